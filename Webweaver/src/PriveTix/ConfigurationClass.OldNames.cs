using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using MideTec;

namespace PriveTix
{
	/// <summary>
	/// The member names of the older configuration class (Webweaver.MainForm.WebweaverConfiguration),
	/// which module files still use, over the one state held here and in WebweaverConfigurationClass.
	/// </summary>
	public partial class ConfigurationClass
	{
		private Random randomNumberGenerator = new Random();

		public string SessionId {
			get { return sessionId; }
			set { sessionId = value; }
		}

		public string Username {
			get { return username; }
			set { username = value; }
		}

		public string UserNameInReality {
			get { return userNameInReality; }
			set { userNameInReality = value; }
		}

		public int UserRoleId {
			get { return WebweaverConfigurationClass.userRoleId; }
			set { WebweaverConfigurationClass.userRoleId = value; }
		}

		public string OSVersion {
			get { return WebweaverConfigurationClass.osVersion; }
		}

		public string ApplicationPath {
			get { return WebweaverConfigurationClass.applicationPath; }
		}

		public string ConfigFileStorePath {
			get { return WebweaverConfigurationClass.ConfigFileStorePath; }
		}

		public string Profile {
			get { return profile; }
		}

		public string PortableUpdateURL {
			get { return WebweaverConfigurationClass.PortableUpdateURL; }
		}

		public StringCollection UserBaseRights {
			get { return userBaseRights; }
		}

		public List<LicenseKeyEntry> ServerLicensesKeys {
			get { return serverLicensesKeys; }
		}

		/// <summary>
		/// The memberships of the login in the old entry type (rights as ArrayList).
		/// </summary>
		public Webweaver.MemberOfInstitutionEntryClass[] MemberOfInstitutionsList {
			get {
				if (memberOfInstitutionsList == null)
				{
					return null;
				}
				Webweaver.MemberOfInstitutionEntryClass[] entries = new Webweaver.MemberOfInstitutionEntryClass[memberOfInstitutionsList.Length];
				for (int i = 0; i < entries.Length; i++)
				{
					entries[i] = new Webweaver.MemberOfInstitutionEntryClass();
					entries[i].Login = memberOfInstitutionsList[i].Login;
					entries[i].FullName = memberOfInstitutionsList[i].FullName;
					entries[i].Type = memberOfInstitutionsList[i].Type;
					entries[i].MemberRights = new System.Collections.ArrayList(memberOfInstitutionsList[i].MemberRights);
					entries[i].BaseRights = new System.Collections.ArrayList(memberOfInstitutionsList[i].BaseRights);
				}
				return entries;
			}
		}

		/// <summary>
		/// Random number between 0 and int.MaxValue
		/// </summary>
		public int GetNextRandomNumber()
		{
			return randomNumberGenerator.Next();
		}

		/// <summary>
		/// Random number from startValue up to (not including) endValue
		/// </summary>
		public int GetNextRandomNumber(int startValue, int endValue)
		{
			return randomNumberGenerator.Next(startValue, endValue);
		}
	}
}
