/*
 * Holds one license key together with the login, name and role number of its user.
 */
using System;
using System.Collections.Generic;
namespace MideTec
{
	public class LicenseKeyEntry
	{
		public LicenseKeyEntry ()
		{

		}

		/// <summary>
		/// Throws KeyNotFoundException if a key is missing, and FormatException if "type" is not an
		/// integer.
		/// </summary>
		public LicenseKeyEntry(Dictionary<string, string> license, Dictionary<string, string> userInfo)
		{
			LicenseKeyFor = license["name"];
			Key =license["key"];
			Login = userInfo["login"];
			Name = userInfo["name_hr"];
			RoleNumber = Convert.ToInt32(userInfo["type"]);
		}

		#region Public Properties

		public int RoleNumber {
			get; set;
		}
		public string Key {
			get; set;
		}

		public string LicenseKeyFor {
			get; set;
		}

		public string Login {
			get; set;
		}

		public string Name {
			get; set;
		}

		#endregion Public Properties
	}
}
