/*
 * Builds an admin-side user model from the Hashtable records a remote web service returns, and
 * wraps the service calls that read and change mappings, quotas, rights and default values. Each
 * request is a jagged string array holding a session block, an options block, a focus block and
 * one or more method blocks. WebServiceCaller sends it, and HandleWebWeaverWebServiceResponse
 * reads the result. Several static lists (mappings, maximum quotas, maximum base rights and the
 * defaults) are shared by every instance. The first constructor fills them lazily, and later
 * lookups such as GetMappingName depend on that having happened. Most calls refresh the shared
 * session id on success, call themselves again when the server answers "RETRY", and patch the
 * cached user list on MainForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using PriveTix;
using static PriveTix.ConfigurationClass;
using MideTec;
using Plugin;

namespace AdminClient {
	/// <summary>
	/// One instance holds one account as the admin client sees it: identity, role, two mappings,
	/// per-service quotas, rights and memberships. The static members are caches shared by all
	/// instances and by the static service helpers below.
	/// </summary>
	public class WebweaverUser {
		#region attributes
		/// <summary>
		/// The bool flags are set from server integers, where 1 means true and any other value
		/// means false.
		/// </summary>
		public bool IsEnabled { get; set; }
		public bool IsExternalMember { get; set; }
		public bool IsProfile { get; set; }
		public bool UseEasyMode { get; set; }

		/// <summary>
		/// Mapping numbers are server mapping ids. The value 0 stands for "no mapping", and
		/// GetMappingName turns it into the localized no-mapping text.
		/// </summary>
		public int MappingANumber { get; set; }
		public int MappingBNumber { get; set; }
		/// <summary>
		/// Role number as the server sends it in "type". Role holds the matching RoleEntry name, or
		/// a localized role text for the institution login.
		/// </summary>
		public int RoleNumber { get; set; }

		/// <summary>
		/// Quotas are long values read straight from the server record. A quota key missing in the
		/// record leaves its property at 0.
		/// </summary>
		public long BlogQuota { get; set; }
		public long CourseletsQuota { get; set; }
		public long ExternalQuota { get; set; }
		public long FileQuota { get; set; }
		public long ForumQuota { get; set; }
		public long ImageQuota { get; set; }
		public long LearningLogQuota { get; set; }
		public long MailQuota { get; set; }
		public long WebQuota { get; set; }
		public long WikiQuota { get; set; }

		public string ExternalMailAddress { get; set; }
		public string FullName { get; set; }
		public string Login { get; set; }
		public string MappingA { get; set; }
		public string MappingB { get; set; }
		/// <summary>
		/// Login of the moderator, filled only for users whose role matches the RoleId18 or
		/// RoleId19 text.
		/// </summary>
		public string Moderator { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// Filled only by copying another user. None of the server parsing in this class sets it.
		/// </summary>
		public string Password { get; set; }
		public string Role { get; set; }
		public string Uid { get; set; }

		/// <summary>
		/// Normalized key for comparing uids: lower-cased and trimmed, so "  AB12 " becomes "ab12".
		/// A null or empty Uid gives an empty string.
		/// </summary>
		public string UidIndex {
			get {
				if (!String.IsNullOrEmpty(this.Uid)) {
					return (this.Uid.ToLower().Trim());
				}
				else {
					return string.Empty;
				}
			}
		}
		/// <summary>
		/// Part of Login before the first '@', so "ab@cd" gives "ab". Login must contain '@':
		/// otherwise IndexOf returns -1 and Substring throws.
		/// </summary>
		public string UserName {
			get {
				if (!String.IsNullOrEmpty(this.Login)) {
					return (this.Login.Substring(0, this.Login.IndexOf('@')));
				}
				else {
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Every mapping known to the server, keyed by mapping id. GetMappingName and
		/// GetMappingNumber both read it, so it must be loaded before either is called.
		/// </summary>
		public static Dictionary<int, MappingEntry> MappingList { get; set; }
		/// <summary>
		/// Per-role maximum quotas from "get_max_quotas". Any key missing in the server reply is
		/// stored as 0.
		/// </summary>
		public static List<MaxQuotasEntry> MaxQuotasList { get; set; }
		/// <summary>
		/// Per-role default quotas. The constructor replaces this list through GetDefaultValues,
		/// and GetDefaultRightsAndQuotas and SetNewDefaultQuotasForRole add to it.
		/// </summary>
		public static List<DefaultQuotasEntry> DefaultQuotasList { get; set; }
		public static List<DefaultBaseRightsEntry> DefaultBaseRightsList { get; set; }
		/// <summary>
		/// Default member rights per role and member type. GetDefaultRightsForRoleInGroupOrClass
		/// replaces this list with one scoped to a single group or class login.
		/// </summary>
		public static List<DefaultMemberRightsEntry> DefaultMemberRightsList { get; set; }
		public static List<MaxBaseRightsEntry> MaxBaseRightsList { get; set; }

		/// <summary>
		/// Linked base account, present only when the server record contains "base_user".
		/// </summary>
		public BaseUser BaseUser { get; set; }
		public List<string> BaseRights { get; set; }
		public List<string> MemberRights { get; set; }
		/// <summary>
		/// Memberships read from the record's "member" array by the Hashtable constructor.
		/// </summary>
		public List<UserMembershipEntry> MemberOf { get; set; }
		/// <summary>
		/// Memberships attached later by GetAllUserMemberInformation, which swaps the user in
		/// MainForm's list for the updated one.
		/// </summary>
		public List<UserMembershipEntry> UserMemberInformationList { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Builds a user from one server record. Shared caches are loaded first, then fields are
		/// read. The mapping keys decide between a full record and a reduced record. Role-dependent
		/// parts come last because they read Role, which is set earlier in this constructor.
		/// </summary>
		public WebweaverUser(Hashtable singleUser) {
			// Each cache loads only while it is still null. A failed load leaves MappingList or
			// MaxQuotasList null, so the next construction tries again. GetDefaultValues instead
			// sets empty lists before its request, so after a failure it is not tried again.
			if (WebweaverUser.MappingList == null) {
				GetMappingList();
			}
			if (WebweaverUser.MaxBaseRightsList == null) {
				GetMaxBaseRightsList();
			}
			if (WebweaverUser.MaxQuotasList == null) {
				GetMaxQuotas();
			}
			var roleEntryList = RoleEntry.RoleEntryList;
			if (WebweaverUser.DefaultQuotasList == null) {
				GetDefaultValues();
			}

			this.Name = singleUser["name_hr"].ToString();
			this.Login = singleUser["login"].ToString();
			this.FullName = singleUser["fullname"].ToString();
			// "type" is parsed through its string form, so a missing key throws a
			// NullReferenceException out of the constructor.
			this.RoleNumber = Convert.ToInt32(singleUser["type"].ToString());

			#region Read member entries
			this.MemberOf = new List<UserMembershipEntry>();
			// Any bad member entry ends the loop silently. Entries added before the failure stay
			// in MemberOf, and the rest are dropped.
			try {
				if ((ArrayList)singleUser["member"] != null) {
					foreach (Hashtable memberEntry in (ArrayList)singleUser["member"]) {
						UserMembershipEntry singleMember = new UserMembershipEntry();
						singleMember.Name = memberEntry["name_hr"].ToString();
						singleMember.MemberOfLogin = memberEntry["login"].ToString();
						singleMember.MemberOfType = Convert.ToInt32(memberEntry["type"]);
						// The rights list of a membership stays unset when the server sends no
						// "member_rights".
						if (memberEntry["member_rights"] != null) {
							singleMember.MemberRights = ((ArrayList)memberEntry["member_rights"]).Cast<string>().ToList();
						}
						this.MemberOf.Add(singleMember);
					}
				}
			}
			catch (Exception exception) {
			}
			#endregion
			
			#region Member rights
			if (singleUser["member_rights"] != null) {
				this.MemberRights = ((ArrayList)singleUser["member_rights"]).Cast<string>().ToList();
			}			
			#endregion

			// Needs RoleNumber to be set already. The result is empty when RoleEntry.RoleEntryList
			// has no entry with that id.
			this.Role = this.GetUserRoleString();

			// Only records that carry both mapping keys are read in full. Records without them are
			// treated as external members in the else branch.
			if (singleUser.ContainsKey("mapping1") && singleUser.ContainsKey("mapping2")) {
				this.Name = singleUser["name_hr"].ToString();
				this.MappingANumber = Convert.ToInt32(singleUser["mapping1"].ToString());
				this.MappingA = this.GetMappingName(this.MappingANumber);
				this.MappingBNumber = Convert.ToInt32(singleUser["mapping2"].ToString());
				this.MappingB = this.GetMappingName(this.MappingBNumber);
				#region Read mapping entries
				// GetMappingName returns empty only for a non-zero id missing from MappingList. In
				// that case the server's own "mapping_hr" text is used. Id 0 yields the no-mapping
				// text, so it never falls back. MappingB has no such fallback and can stay empty.
				if (string.IsNullOrEmpty(this.MappingA)) {
					this.MappingA = singleUser["mapping_hr"].ToString();
					this.MappingANumber = Convert.ToInt32(singleUser["mapping1"].ToString());
				}				
				#endregion

				#region Get base rights
				// "base_rights" is required here. If it is missing, ToList throws on the null
				// sequence and construction fails.
				this.BaseRights = ((ArrayList)singleUser["base_rights"]).Cast<string>().ToList();
				#endregion
				this.UseEasyMode = (Convert.ToInt32(singleUser["is_easy"]) == 1);
				this.IsEnabled = (Convert.ToInt32(singleUser["is_enabled"]) == 1);
				this.IsProfile = (Convert.ToInt32(singleUser["is_profile"]) == 1);
				this.WebQuota = Convert.ToInt64(singleUser["web_quota"]);
				this.MailQuota = Convert.ToInt64(singleUser["mail_quota"]);
				this.FileQuota = Convert.ToInt64(singleUser["file_quota"]);
				// The optional quota keys are read only when present, so older records leave those
				// quotas at 0.
				if (singleUser.ContainsKey("image_quota")) {
					this.ImageQuota = Convert.ToInt64(singleUser["image_quota"]);
				}
				if (singleUser.ContainsKey("external_quota")) {
					this.ExternalQuota = Convert.ToInt64(singleUser["external_quota"]);
				}
				if (singleUser.ContainsKey("courselets_quota")) {
					this.CourseletsQuota = Convert.ToInt64(singleUser["courselets_quota"]);
				}
				if (singleUser.ContainsKey("learning_log_quota")) {
					this.LearningLogQuota = Convert.ToInt64(singleUser["learning_log_quota"]);
				}
				if (singleUser.ContainsKey("forum_quota")) {
					this.ForumQuota = Convert.ToInt64(singleUser["forum_quota"]);
				}
				if (singleUser.ContainsKey("blog_quota")) {
					this.BlogQuota = Convert.ToInt64(singleUser["blog_quota"]);
				}
				if (singleUser.ContainsKey("uid")) {
					this.Uid = singleUser["uid"].ToString();
				}
			}
			else {
				// Reduced record: the account is marked as an external member, disabled, with no
				// mappings, no base rights and zero quotas. The ImageQuota and ExternalQuota
				// properties are not reset here and stay at their default 0.
				this.Name = this.FullName;
				this.MappingA = WebweaverResources.GetString("Admin.NoMapping.Text");
				this.MappingANumber = 0;
				this.MappingB = this.MappingA;
				this.MappingBNumber = this.MappingANumber;
				this.BaseRights = null;
				this.UseEasyMode = true;
				this.IsEnabled = false;
				this.IsExternalMember = true;
				this.WebQuota = 0;
				this.MailQuota = 0;
				this.FileQuota = 0;
				this.CourseletsQuota = 0;
				this.LearningLogQuota = 0;
				this.ForumQuota = 0;
				this.BlogQuota = 0;
				
				#region Revert mention
				WebweaverConfigurationClass.DetectOS();
				// Logins accepted by CheckExcludedLogins get their real name, mapping text, flags
				// and quotas from the record. IsExternalMember stays true for them.
				if (MainDataTypes.CheckExcludedLogins(this.Login)) {
					this.Name = singleUser["name_hr"].ToString();
					if (singleUser.ContainsKey("mapping_hr")) {
						this.MappingA = singleUser["mapping_hr"].ToString();
					}
					else {
						this.MappingA = WebweaverResources.GetString("Admin.NoMapping.Text");
						// Without "mapping_hr" the number is forced to 0 so that it agrees with
						// the no-mapping text.
						this.MappingANumber = 0;
					}
					this.MappingB = this.MappingA;
					this.MappingBNumber = this.MappingANumber;
					this.UseEasyMode = (Convert.ToInt32(singleUser["is_easy"]) == 1);
					this.IsEnabled = (Convert.ToInt32(singleUser["is_enabled"]) == 1);
					this.WebQuota = Convert.ToInt64(singleUser["web_quota"]);
					this.MailQuota = Convert.ToInt64(singleUser["mail_quota"]);
					this.FileQuota = Convert.ToInt64(singleUser["file_quota"]);
					if (singleUser.ContainsKey("image_quota")) {
						this.ImageQuota = Convert.ToInt64(singleUser["image_quota"]);
					}
					if (singleUser.ContainsKey("external_quota")) {
						this.ExternalQuota = Convert.ToInt64(singleUser["external_quota"]);
					}
					// This branch reads the key "courselets_quota", the same key the mapped branch
					// above reads.
					if (singleUser.ContainsKey("courselets_quota")) {
						this.CourseletsQuota = Convert.ToInt64(singleUser["courselets_quota"]);
					}
					if (singleUser.ContainsKey("learning_log_quota")) {
						this.LearningLogQuota = Convert.ToInt64(singleUser["learning_log_quota"]);
					}
					if (singleUser.ContainsKey("forum_quota")) {
						this.ForumQuota = Convert.ToInt64(singleUser["forum_quota"]);
					}
					if (singleUser.ContainsKey("blog_quota")) {
						this.BlogQuota = Convert.ToInt64(singleUser["blog_quota"]);
					}
				}
				#endregion
			}

			#region Administrative Login
			// The institution's own login is always shown with role 16, whatever "type" the server
			// sent.
			if (this.Login == PluginClass.Institution) {
				this.Role = WebweaverResources.GetString("Admin.RoleId16.Text");
				this.RoleNumber = 16;
			}
			#endregion

			#region Wiki quota
			// Roles are compared by their localized text, so this works only while the RoleEntry
			// names equal these resource strings. For these three roles "wiki_quota" must be
			// present, because Convert.ToInt64(null) yields 0 only for a missing value and not for
			// a value of another type.
			if (this.Role == WebweaverResources.GetString("Admin.RoleId16.Text") || this.Role == WebweaverResources.GetString("Admin.RoleId18.Text") || this.Role == WebweaverResources.GetString("Admin.RoleId19.Text")) {
				this.WikiQuota = Convert.ToInt64(singleUser["wiki_quota"]);
			}
			#endregion

			#region author, moderator or externer user
			if (this.Role == WebweaverResources.GetString("Admin.RoleId18.Text") || this.Role == WebweaverResources.GetString("Admin.RoleId19.Text")) {
				// A missing "moderator" entry casts to null and fails on the indexer. The catch
				// turns that, and any other failure, into an empty Moderator.
				try {
					Hashtable moderatorHashTable = (Hashtable)singleUser["moderator"];
					this.Moderator = moderatorHashTable["login"].ToString();
				}
				catch (Exception exception) {
					this.Moderator = string.Empty;
				}
			}
			#endregion

			#region Base user
			// "base_user" must be a Hashtable with "login", "name_hr" and "type". A missing key
			// throws out of the constructor.
			if (singleUser.ContainsKey("base_user")) {
				Hashtable baseUserHashtable = (Hashtable)singleUser["base_user"];
				this.BaseUser = new BaseUser();
				this.BaseUser.Login = baseUserHashtable["login"].ToString();
				this.BaseUser.Name = baseUserHashtable["name_hr"].ToString();
				this.BaseUser.Role = Convert.ToInt32(baseUserHashtable["type"].ToString());
			}
			#endregion
		}

		/// <summary>
		/// Empty user for building new accounts. Only the two rights lists are created; every other
		/// reference stays null.
		/// </summary>
		public WebweaverUser() {
			MemberRights = new List<string>();
			BaseRights = new List<String>();
		}

		/// <summary>
		/// Field-by-field copy. BaseRights, MemberRights and BaseUser are assigned by reference, so
		/// the copy and the source share those objects. MemberOf and UserMemberInformationList are
		/// not copied and stay null.
		/// </summary>
		public WebweaverUser(WebweaverUser user) {
			this.Name = user.Name;
			this.Login = user.Login;
			this.FullName = user.FullName;
			this.Role = user.Role;
			this.MappingA = user.MappingA;
			this.MappingB = user.MappingB;
			this.Password = user.Password;
			this.Moderator = user.Moderator;
			this.MappingANumber = user.MappingANumber;
			this.MappingBNumber = user.MappingBNumber;
			this.RoleNumber = user.RoleNumber;
			this.UseEasyMode = user.UseEasyMode;
			this.IsEnabled = user.IsEnabled;
			this.IsProfile = user.IsProfile;
			this.MailQuota = user.MailQuota;
			this.WebQuota = user.WebQuota;
			this.FileQuota = user.FileQuota;
			this.WikiQuota = user.WikiQuota;
			this.ImageQuota = user.ImageQuota;
			this.ExternalQuota = user.ExternalQuota;
			this.CourseletsQuota = user.CourseletsQuota;
			this.LearningLogQuota = user.LearningLogQuota;
			this.ForumQuota = user.ForumQuota;
			this.BlogQuota = user.BlogQuota;
			this.IsExternalMember = user.IsExternalMember;
			this.BaseRights = user.BaseRights;
			this.MemberRights = user.MemberRights;
			this.BaseUser = user.BaseUser;
			this.Uid = user.Uid;
		}

		#endregion 

		#region methods

		/// <summary>
		/// Linear search of the role table by id. The first match wins, and an empty string means
		/// the id is unknown.
		/// </summary>
		public string GetUserRoleString() {
			foreach (RoleEntry entry in RoleEntry.RoleEntryList) {
				if (entry.RoleId == this.RoleNumber) {
					return entry.RoleName;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Reverse of GetUserRoleString: finds the first role with exactly this name and returns -1
		/// when there is none.
		/// </summary>
		public int GetUserRoleId(string role) {
			foreach (RoleEntry entry in RoleEntry.RoleEntryList) {
				if (entry.RoleName == role) {
					return (entry.RoleId);
				}
			}
			return (-1);
		}

		/// <summary>
		/// All three of name, sub-type and type must match. The roleId argument is compared with
		/// the mapping's Type. A return of 0 means no match, the same value that GetMappingName
		/// treats as "no mapping".
		/// </summary>
		public int GetMappingNumber(string mappingName, int roleId, int mappingSubType) {
			foreach (MappingEntry entry in WebweaverUser.MappingList.Values) {
				if (mappingName == entry.Name && entry.SubType == mappingSubType && entry.Type == roleId) {
					return entry.Id;
				}
			}
			return 0;
		}

		/// <summary>
		/// Request layout shared by the calls below: block 0 carries the session id, block 1 the
		/// options, block 2 the focus on the institution, and block 3 the method. On success the
		/// dictionary is rebuilt from scratch. A duplicate id makes Dictionary.Add throw, so the
		/// catch shows the connection error and leaves a partly filled dictionary.
		/// </summary>
		public static void GetMappingList() {
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				returnValues[3] = new string[1][];
				returnValues[3][0] = new string[2] { "method", "get_mappings" };
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverUser.MappingList = new Dictionary<int, MappingEntry>();
					foreach (Hashtable mapping in ((ArrayList)hwwsr.GetParameterValueFromHashTable("mappings"))) {
						MappingEntry singleMapping = new MappingEntry();
						singleMapping.Id = Convert.ToInt32(mapping["id"].ToString());
						singleMapping.Name = mapping["name"].ToString();
						singleMapping.Type = Convert.ToInt32(mapping["type"].ToString());
						singleMapping.SubType = Convert.ToInt32(mapping["sub_type"].ToString());
						WebweaverUser.MappingList.Add(singleMapping.Id, singleMapping);
					}
				}
				else {
					// The method calls itself for each "RETRY" answer until the server replies
					// with another result. On "ERROR" or "FATAL" the server's error code is turned
					// into a message box. Any other result changes nothing.
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						GetMappingList();
					}
					else if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hwwsr.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hwwsr.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception e) {
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Instance method that fills the static MaxBaseRightsList, one entry per role type with
		/// that type's allowed base rights. Each entry must carry "base_rights", or the cast fails
		/// and the catch reports a connection failure.
		/// </summary>
		public void GetMaxBaseRightsList() {
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				returnValues[3] = new string[1][];
				returnValues[3][0] = new string[2] { "method", "get_max_base_rights" };
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverUser.MaxBaseRightsList = new List<MaxBaseRightsEntry>();
					foreach (Hashtable mapping in ((ArrayList)hwwsr.GetParameterValueFromHashTable("max_base_rights"))) {
						MaxBaseRightsEntry singleQuotaSet = new MaxBaseRightsEntry();
						singleQuotaSet.type = Convert.ToInt32(mapping["type"].ToString());
						singleQuotaSet.MaxBaseRightsList = ((ArrayList)mapping["base_rights"]).Cast<string>().ToList();

						WebweaverUser.MaxBaseRightsList.Add(singleQuotaSet);
					}
				}
				else {
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						GetMaxBaseRightsList();
					}
					else if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hwwsr.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hwwsr.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception e) {
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Fills the static MaxQuotasList with one entry per role type. A quota key missing from an
		/// entry is stored as 0, so "0" can mean either an explicit zero or an absent value.
		/// </summary>
		public void GetMaxQuotas() {
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				returnValues[3] = new string[1][];
				returnValues[3][0] = new string[2] { "method", "get_max_quotas" };
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverUser.MaxQuotasList = new List<MaxQuotasEntry>();
					foreach (Hashtable mapping in ((ArrayList)hwwsr.GetParameterValueFromHashTable("max_quotas"))) {
						MaxQuotasEntry singleQuotaSet = new MaxQuotasEntry();
						singleQuotaSet.Type = Convert.ToInt32(mapping["type"].ToString());
						if (mapping.ContainsKey("mail_quota")) {
							singleQuotaSet.MaxMailQuota = Convert.ToInt64(mapping["mail_quota"]);
						}
						else {
							singleQuotaSet.MaxMailQuota = 0;
						}
						if (mapping.ContainsKey("web_quota")) {
							singleQuotaSet.MaxWebQuota = Convert.ToInt64(mapping["web_quota"]);
						}
						else {
							singleQuotaSet.MaxWebQuota = 0;
						}
						if (mapping.ContainsKey("file_quota")) {
							singleQuotaSet.MaxFileQuota = Convert.ToInt64(mapping["file_quota"]);
						}
						else {
							singleQuotaSet.MaxFileQuota = 0;
						}
						if (mapping.ContainsKey("wiki_quota")) {
							singleQuotaSet.MaxWikiQuota = Convert.ToInt64(mapping["wiki_quota"]);
						}
						else {
							singleQuotaSet.MaxWikiQuota = 0;
						}
						if (mapping.ContainsKey("image_quota")) {
							singleQuotaSet.MaxImageQuota = Convert.ToInt64(mapping["image_quota"]);
						}
						else {
							singleQuotaSet.MaxImageQuota = 0;
						}
						if (mapping.ContainsKey("external_quota")) {
							singleQuotaSet.MaxExternalQuota = Convert.ToInt64(mapping["external_quota"]);
						}
						else {
							singleQuotaSet.MaxExternalQuota = 0;
						}
						if (mapping.ContainsKey("courselets_quota")) {
							singleQuotaSet.MaxCourseletsQuota = Convert.ToInt64(mapping["courselets_quota"]);
						}
						else {
							singleQuotaSet.MaxCourseletsQuota = 0;
						}
						if (mapping.ContainsKey("learning_log_quota")) {
							singleQuotaSet.MaxLerntagebuchQuota = Convert.ToInt64(mapping["learning_log_quota"]);
						}
						else {
							singleQuotaSet.MaxLerntagebuchQuota = 0;
						}
						if (mapping.ContainsKey("forum_quota")) {
							singleQuotaSet.MaxForumQuota = Convert.ToInt64(mapping["forum_quota"]);
						}
						else {
							singleQuotaSet.MaxForumQuota = 0;
						}
						if (mapping.ContainsKey("blog_quota")) {
							singleQuotaSet.MaxBlogQuota = Convert.ToInt64(mapping["blog_quota"]);
						}
						else {
							singleQuotaSet.MaxBlogQuota = 0;
						}
						WebweaverUser.MaxQuotasList.Add(singleQuotaSet);
					}
				}
				else {
					// Unlike the other loaders, the error check is a separate if. A "RETRY" answer
					// never also matches "ERROR" or "FATAL", so both checks can run without both
					// firing.
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						GetMaxQuotas();
					}
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hwwsr.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hwwsr.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception e) {
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Id 0 always gives the localized no-mapping text, even before MappingList is loaded. Any
		/// other id needs MappingList and gives an empty string when the id is unknown.
		/// </summary>
		public string GetMappingName(int mappingNumber) {
			if (mappingNumber == 0) {
				return WebweaverResources.GetString("Admin.NoMapping.Text");
			}
			foreach (MappingEntry entry in WebweaverUser.MappingList.Values) {
				if (entry.Id == mappingNumber) {
					return entry.Name;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Accepts one or more ASCII letters, digits, dots or hyphens and nothing else. "a.b-1"
		/// passes, while "a_b" and "" fail. A null name makes IsMatch throw.
		/// </summary>
		public static bool CheckWebweaverUserName(string userName) {
			Regex textPattern = new Regex("^[A-Za-z0-9.-]+$");
			return (textPattern.IsMatch(userName));
		}

		/// <summary>
		/// With modus 0 the logins are taken from MainForm's user list, skipping roles 18 and 19
		/// and external members. Any other modus uses userList itself, the same list object, which
		/// the RESUME branch shrinks. All logins go into one request with one "get_user" block per
		/// login.
		/// </summary>
		public static List<UserMembershipEntry> GetAllUserMemberInformation(int modus, List<string> userList) {
			List<UserMembershipEntry> returnList = new List<UserMembershipEntry>();
			List<string> userNameList = new List<string>();
			if (modus == 0) {
				foreach (WebweaverUser user in MainForm.WebweaverUserList) {
					if (user.RoleNumber != 18 && user.RoleNumber != 19 && !user.IsExternalMember) {
						userNameList.Add(user.Login);
					}
				}
			}
			else {
				userNameList = userList;
			}
			try {
				// Three fixed blocks plus one per login. For example, two logins give five blocks,
				// with the method blocks at indexes 3 and 4.
				string[][][] returnValues = new string[3 + userNameList.Count][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				for (int counter = 0; counter < userNameList.Count; counter++) {
					returnValues[3 + counter] = new string[2][];
					returnValues[3 + counter][0] = new string[2] { "method", "get_user" };
					returnValues[3 + counter][1] = new string[2] { "login", userNameList[counter] };
				}
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					int counterCopy = 0;
					string actualLogin = string.Empty;
					// Each pass below builds a new list, so the method returns the memberships of
					// the last user it processed. If no pass succeeds it returns null.
					returnList = null;
					for (int maxUserCounter = 1; maxUserCounter <= hwwsr.GetNumberOfReturnedParameters(); maxUserCounter++) {
						List<Hashtable> memberOf = null;
						try {
							// The first pass reads the keys "member" and "user_10". Each later
							// pass n reads "member_n" and the user at index n-1. A pass that
							// throws is skipped without changing actualLogin.
							if (String.IsNullOrEmpty(actualLogin)) {
								memberOf = ((ArrayList)hwwsr.GetParameterValueFromHashTable("member")).Cast<Hashtable>().ToList();
								Hashtable userEntry = (Hashtable)hwwsr.GetParameterValueFromHashTable("user_10");
								actualLogin = (string)userEntry["login"];
							}
							else {
								memberOf = ((ArrayList)hwwsr.GetParameterValueFromHashTable("member_" + maxUserCounter.ToString())).Cast<Hashtable>().ToList();
								Hashtable userEntry = (Hashtable)hwwsr.GetParameterValueFromHashTable("user_" + (maxUserCounter - 1).ToString());
								actualLogin = (string)userEntry["login"];
							}
							returnList = new List<UserMembershipEntry>();
							foreach (Hashtable query in memberOf) {
								UserMembershipEntry singleMember = new UserMembershipEntry();
								singleMember.Name = query["name_hr"].ToString();
								singleMember.MemberOfLogin = query["login"].ToString();
								singleMember.MemberOfType = Convert.ToInt32(query["type"].ToString());
								if (query["member_rights"] != null) {
									singleMember.MemberRights = ((ArrayList)query["member_rights"]).Cast<string>().ToList();
								}
								returnList.Add(singleMember);
							}
							// The matching user is removed and then put back through
							// MainForm.AddWebweaverUser with the new memberships. The loop breaks
							// at once because the list being enumerated has just changed.
							foreach (WebweaverUser user in MainForm.WebweaverUserList) {
								if (user.Login == actualLogin) {
									MainForm.WebweaverUserList.Remove(user);
									user.UserMemberInformationList = returnList;
									MainForm.AddWebweaverUser(user);
									break;
								}
							}
							counterCopy++;
						}
						catch (Exception exception) {
						}
					}
				}
				else {
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						return (WebweaverUser.GetAllUserMemberInformation(modus, userList));
					}
					else if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
						int counterCopy = 0;
						string actualLogin = string.Empty;
						returnList = null;
						for (int maxUserCounter = 1; maxUserCounter <= hwwsr.GetNumberOfReturnedParameters(); maxUserCounter++) {
							List<Hashtable> memberOf = null;
							try {
								if (String.IsNullOrEmpty(actualLogin)) {
									memberOf = ((ArrayList)hwwsr.GetParameterValueFromHashTable("member")).Cast<Hashtable>().ToList();
									Hashtable userEntry = (Hashtable)hwwsr.GetParameterValueFromHashTable("user_10");
									actualLogin = (string)userEntry["login"];
								}
								else {
									memberOf = ((ArrayList)hwwsr.GetParameterValueFromHashTable("member_" + maxUserCounter.ToString())).Cast<Hashtable>().ToList();
									Hashtable userEntry = (Hashtable)hwwsr.GetParameterValueFromHashTable("user_" + (maxUserCounter - 1).ToString());
									actualLogin = (string)userEntry["login"];
								}
								returnList = new List<UserMembershipEntry>();
								foreach (Hashtable query in memberOf) {
									UserMembershipEntry singleMember = new UserMembershipEntry();
									singleMember.Name = query["name_hr"].ToString();
									singleMember.MemberOfLogin = query["login"].ToString();
									singleMember.MemberOfType = Convert.ToInt32(query["type"].ToString());
									if (query["member_rights"] != null) {
										singleMember.MemberRights = ((ArrayList)query["member_rights"]).Cast<string>().ToList();
									}
									returnList.Add(singleMember);
								}
								foreach (WebweaverUser user in MainForm.WebweaverUserList) {
									if (user.Login == actualLogin) {
										MainForm.WebweaverUserList.Remove(user);
										user.UserMemberInformationList = returnList;
										MainForm.AddWebweaverUser(user);
										userNameList.Remove(actualLogin);
										break;
									}
								}
								counterCopy++;
							}
							catch (Exception exception) {
							}
						}
						return (WebweaverUser.GetAllUserMemberInformation(1, userNameList));
					}
					else if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hwwsr.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hwwsr.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				// After "ERROR" or "FATAL" the list is still the empty one created at the start,
				// so the caller gets an empty list and not null.
				return (returnList);
			}
			catch (Exception e) {
				return (new List<UserMembershipEntry>());
			}
		}

		/// <summary>
		/// Convenience wrapper that requests memberships only, without statistics, and updates the
		/// status bar.
		/// </summary>
		public static List<UserMembershipEntry> GetUserMemberInformation(string loginName) {
			UserInformation returnStruct = GetUserInformation(loginName, false, true);
			return (returnStruct.UserMemberShipList);
		}

		/// <summary>
		/// Same as the one-argument overload, but the caller decides whether the status bar text
		/// changes.
		/// </summary>
		public static List<UserMembershipEntry> GetUserMemberInformation(string loginName, bool statusLineUsed) {
			UserInformation returnStruct = GetUserInformation(loginName, false, statusLineUsed);
			return (returnStruct.UserMemberShipList);
		}

		/// <summary>
		/// Requests one user with memberships, and with login statistics when withStatistics is
		/// true. The returned struct always carries the login. It stays otherwise empty when the
		/// server result is false or the call fails.
		/// </summary>
		public static UserInformation GetUserInformation(string loginName, bool withStatistics, bool statusLineUsed) {
			if (statusLineUsed) {
				PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.CommunicationWithServer.Text");
			}
			UserInformation returnStruct = new UserInformation();
			returnStruct.Login = loginName;
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				// A fourth pair asking for statistics is added only when needed, so the method
				// block has 3 or 4 pairs.
				returnValues[3] = new string[withStatistics ? 4 : 3][];
				returnValues[3][0] = new string[2] { "method", "get_user" };
				returnValues[3][1] = new string[2] { "login", loginName };
				returnValues[3][2] = new string[2] { "member", "1" };
				if (withStatistics) {
					returnValues[3][3] = new string[2] { "statistics", "1" };
				}
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					// Memberships are read only when the raw result table has a "member" key, so a
					// user without memberships keeps an empty list.
					if (wsc.resultHashTable.ContainsKey("member")) {
						foreach (Hashtable query in (ArrayList)hwwsr.GetParameterValueFromHashTable("member")) {
							UserMembershipEntry singleMember = new UserMembershipEntry();
							singleMember.Name = query["name_hr"].ToString();
							singleMember.MemberOfLogin = query["login"].ToString();
							singleMember.MemberOfType = Convert.ToInt32(query["type"].ToString());
							if (query["member_rights"] != null) {
								singleMember.MemberRights = ((ArrayList)query["member_rights"]).Cast<string>().ToList();
							}
							returnStruct.UserMemberShipList.Add(singleMember);
						}
					}
					if (withStatistics) {
						// "statistics" must be present once it was asked for. If it is missing,
						// the ContainsKey call on null throws and the catch reports a connection
						// failure.
						Hashtable statisticsEntry = (Hashtable)hwwsr.GetParameterValueFromHashTable("statistics");
						// All statistic entries are checked and read on the nested statistics table.
						if (statisticsEntry.ContainsKey("first_login")) {
							Hashtable firstLoginEntry = (Hashtable)statisticsEntry["first_login"];
							returnStruct.FirstLoginDate = DateTimeHandler.GetLocalDateTimeFromUnix(firstLoginEntry["date"].ToString());
						}
						else {
							// DateTime.MinValue marks a user who has never logged in. The same
							// holds for LastLoginDate below.
							returnStruct.FirstLoginDate = DateTime.MinValue;
						}
						// CreationInformation is filled only when the server sends "created". The
						// creating user's login, role and name come from its nested "user" table.
						if (statisticsEntry.ContainsKey("created")) {
							Hashtable createdEntry = (Hashtable)statisticsEntry["created"];
							Hashtable createdByEntry = (Hashtable)createdEntry["user"];
							returnStruct.CreationInformation.Login = createdByEntry["login"].ToString();
							returnStruct.CreationInformation.RoleId = Convert.ToInt32(createdByEntry["type"].ToString());
							returnStruct.CreationInformation.Name = createdByEntry["name_hr"].ToString();
							returnStruct.CreationInformation.CreationTime = DateTimeHandler.GetLocalDateTimeFromUnix(createdEntry["date"].ToString());
						}
						if (statisticsEntry.ContainsKey("last_login")) {
							Hashtable lastLoginEntry = (Hashtable)statisticsEntry["last_login"];
							returnStruct.LastLoginDate = DateTimeHandler.GetLocalDateTimeFromUnix(lastLoginEntry["date"].ToString());
						}
						else {
							returnStruct.LastLoginDate = DateTime.MinValue;
						}
						if (statisticsEntry.ContainsKey("total_logins")) {
							Hashtable totalLoginsEntry = (Hashtable)statisticsEntry["total_logins"];
							returnStruct.TotalLogins = Convert.ToInt64(totalLoginsEntry["count"].ToString());
							long duration = Convert.ToInt64(totalLoginsEntry["duration"].ToString());
							// The server duration is in seconds, and a TimeSpan tick is 100 ns, so
							// seconds are multiplied by 10,000,000. For example, 90 becomes
							// 900,000,000 ticks, that is 1 minute 30 seconds.
							returnStruct.DurationTime = new TimeSpan(duration * 10000000);
						}
					}
				}
				if (statusLineUsed) {
					PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				}
				return (returnStruct);
			}
			catch (Exception e) {
				// The status bar is reset here even when statusLineUsed is false.
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				return (returnStruct);
			}
		}
	    
		/// <summary>
		/// Loads the default quotas, base rights and member rights for every role into the three
		/// static lists. The lists are replaced with empty ones before the request, so they end up
		/// non-null even on failure. That also stops the constructor from calling this again.
		/// </summary>
		private bool GetDefaultValues() {
			WebweaverUser.DefaultQuotasList = new List<DefaultQuotasEntry>();
			WebweaverUser.DefaultBaseRightsList = new List<DefaultBaseRightsEntry>();
			WebweaverUser.DefaultMemberRightsList = new List<DefaultMemberRightsEntry>();
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				returnValues[3] = DataTypes.GetDefaults();
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					foreach (Hashtable parameter in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_quotas")) {
						DefaultQuotasEntry defaultQuotas = new DefaultQuotasEntry();
						defaultQuotas.RoleId = Convert.ToInt32(parameter["type"].ToString());
						// Mail, web and file quotas are required in every entry. The other quotas
						// are read only when present.
						defaultQuotas.MailQuota = Convert.ToInt64(parameter["mail_quota"].ToString());
						defaultQuotas.WebQuota = Convert.ToInt64(parameter["web_quota"].ToString());
						defaultQuotas.FileQuota = Convert.ToInt64(parameter["file_quota"].ToString());
						if (parameter.ContainsKey("wiki_quota")) {
							defaultQuotas.WikiQuota = Convert.ToInt64(parameter["wiki_quota"].ToString());
						}
						if (parameter.ContainsKey("image_quota")) {
							defaultQuotas.ImageQuota = Convert.ToInt64(parameter["image_quota"].ToString());
						}
						if (parameter.ContainsKey("external_quota")) {
							defaultQuotas.ExternalQuota = Convert.ToInt64(parameter["external_quota"].ToString());
						}
						if (parameter.ContainsKey("courselets_quota")) {
							defaultQuotas.CorseletsQuota = Convert.ToInt64(parameter["courselets_quota"].ToString());
						}
						if (parameter.ContainsKey("learning_log_quota")) {
							defaultQuotas.LerntagebuchQuota = Convert.ToInt64(parameter["learning_log_quota"].ToString());
						}
						if (parameter.ContainsKey("forum_quota")) {
							defaultQuotas.ForumQuota = Convert.ToInt64(parameter["forum_quota"].ToString());
						}
						if (parameter.ContainsKey("blog_quota")) {
							defaultQuotas.BlogQuota = Convert.ToInt64(parameter["blog_quota"].ToString());
						}
						WebweaverUser.DefaultQuotasList.Add(defaultQuotas);
					}
					foreach (Hashtable parameter1 in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_base_rights")) {
						DefaultBaseRightsEntry defaultRights = new DefaultBaseRightsEntry();
						defaultRights.RoleId = Convert.ToInt32(parameter1["type"].ToString());
						defaultRights.BaseRights = ((ArrayList)parameter1["base_rights"]).Cast<string>().ToList();
						WebweaverUser.DefaultBaseRightsList.Add(defaultRights);
					}
					// Member-right defaults are parsed inside their own catch. A bad entry stops
					// that loop only, and the method still returns true with the entries read so
					// far.
					try {
						foreach (Hashtable memberRights in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_member_rights")) {
							DefaultMemberRightsEntry defaultRights = new DefaultMemberRightsEntry();
							defaultRights.RoleId = Convert.ToInt32(memberRights["type"].ToString());
							defaultRights.MemberType = Convert.ToInt32(memberRights["member_type"].ToString());
							if (memberRights["member_rights"] != null) {
								defaultRights.MemberRights = ((ArrayList)memberRights["member_rights"]).Cast<string>().ToList();
							}
							WebweaverUser.DefaultMemberRightsList.Add(defaultRights);
						}
					}
					catch (Exception exception) {
					}
					return true;
				}
				else {
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						// The retry empties the three lists again before reading the new answer,
						// so entries never pile up across retries.
						return (GetDefaultValues());
					}
					return false;
				}
			}
			catch (Exception e) {
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return false;
		}

		/// <summary>
		/// Reads the defaults with the focus on currentLogin instead of the institution. It
		/// publishes them through the static lists of RightsAndQuotas and returns an empty
		/// RightsAndQuotas, or null when the server does not report success.
		/// </summary>
		public static RightsAndQuotas GetDefaultRightsAndQuotas(string currentLogin) {
			Cursor.Current = Cursors.WaitCursor;
			RightsAndQuotas returnStruct = new RightsAndQuotas();
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", currentLogin);
				returnValues[3] = DataTypes.GetDefaults();
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)hwwsr.GetParameterValueFromHashTable("session_id");
					// Entries are added to the existing static lists, which are not cleared here.
					// Those lists must already exist, as GetDefaultValues leaves them; if they are
					// null, Add throws and the method ends with a message and null.
					foreach (Hashtable parameter in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_quotas")) {
						DefaultQuotasEntry defaultQuotas = new DefaultQuotasEntry();
						defaultQuotas.RoleId = Convert.ToInt32(parameter["type"].ToString());
						// The indexer returns null for a missing key, so each quota is read only
						// when present and otherwise stays 0.
						if (parameter["web_quota"] != null) {
							defaultQuotas.WebQuota = Convert.ToInt64(parameter["web_quota"].ToString());
						}
						if (parameter["file_quota"] != null) {
							defaultQuotas.FileQuota = Convert.ToInt64(parameter["file_quota"].ToString());
						}
						if (parameter["mail_quota"] != null) {
							defaultQuotas.MailQuota = Convert.ToInt64(parameter["mail_quota"].ToString());
						}
						if (parameter["wiki_quota"] != null) {
							defaultQuotas.WikiQuota = Convert.ToInt64(parameter["wiki_quota"].ToString());
						}
						if (parameter["image_quota"] != null) {
							defaultQuotas.ImageQuota = Convert.ToInt64(parameter["image_quota"].ToString());
						}
						if (parameter["external_quota"] != null) {
							defaultQuotas.ExternalQuota = Convert.ToInt64(parameter["external_quota"].ToString());
						}
						if (parameter["courselets_quota"] != null) {
							defaultQuotas.CorseletsQuota = Convert.ToInt64(parameter["courselets_quota"].ToString());
						}
						if (parameter["learning_log_quota"] != null) {
							defaultQuotas.LerntagebuchQuota = Convert.ToInt64(parameter["learning_log_quota"].ToString());
						}
						if (parameter["forum_quota"] != null) {
							defaultQuotas.ForumQuota = Convert.ToInt64(parameter["forum_quota"].ToString());
						}
						if (parameter["blog_quota"] != null) {
							defaultQuotas.BlogQuota = Convert.ToInt64(parameter["blog_quota"].ToString());
						}
						WebweaverUser.DefaultQuotasList.Add(defaultQuotas);
					}
					// The RightsAndQuotas lists are set to the same list objects, not copies, so
					// later changes to the WebweaverUser lists also show there.
					RightsAndQuotas.DefaultQuotasList = WebweaverUser.DefaultQuotasList;
					foreach (Hashtable parameter1 in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_base_rights")) {
						DefaultBaseRightsEntry defaultRights = new DefaultBaseRightsEntry();
						defaultRights.RoleId = Convert.ToInt32(parameter1["type"].ToString());
						defaultRights.BaseRights = ((ArrayList)parameter1["base_rights"]).Cast<string>().ToList();
						WebweaverUser.DefaultBaseRightsList.Add(defaultRights);
					}
					RightsAndQuotas.DefaultBaseRightsList = WebweaverUser.DefaultBaseRightsList;
					try {
						foreach (Hashtable memberRights in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_member_rights")) {
							DefaultMemberRightsEntry defaultRights = new DefaultMemberRightsEntry();
							defaultRights.RoleId = Convert.ToInt32(memberRights["type"].ToString());
							defaultRights.MemberType = Convert.ToInt32(memberRights["member_type"].ToString());
							if (memberRights["member_rights"] != null) {
								defaultRights.MemberRights = ((ArrayList)memberRights["member_rights"]).Cast<string>().ToList();
							}
							WebweaverUser.DefaultMemberRightsList.Add(defaultRights);
						}
					}
					catch (Exception exception) {
					}
					RightsAndQuotas.DefaultMemberRightsList = WebweaverUser.DefaultMemberRightsList;
					Cursor.Current = Cursors.Default;
					return returnStruct;
				}
				else {
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						return (WebweaverUser.GetDefaultRightsAndQuotas(currentLogin));
					}
				}
			}
			catch (Exception e) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			Cursor.Current = Cursors.Default;
			return null;
		}

		/// <summary>
		/// Sends one "set_defaults" call for the role's default quotas. The quotas dictionary must
		/// hold all ten quota keys; a missing key throws and the method quietly returns false.
		/// </summary>
		public static bool SetNewDefaultQuotasForRole(int role, Dictionary<string, long> quotas) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				// Thirteen pairs: method, property, ten quotas and, in the last slot, the role
				// type. The type pair is written first in the code, but its index 12 keeps it last
				// in the request.
				returnValues[3] = new string[13][];
				returnValues[3][0] = new string[2] { "method", "set_defaults" };
				returnValues[3][1] = new string[2] { "property", "default_quotas" };
				returnValues[3][12] = new string[2] { "type", role.ToString() };
				returnValues[3][2] = new string[2] { "mail_quota", quotas["mail_quota"].ToString() };
				returnValues[3][3] = new string[2] { "web_quota", quotas["web_quota"].ToString() };
				returnValues[3][4] = new string[2] { "file_quota", quotas["file_quota"].ToString() };
				returnValues[3][5] = new string[2] { "wiki_quota", quotas["wiki_quota"].ToString() };
				returnValues[3][6] = new string[2] { "image_quota", quotas["image_quota"].ToString() };
				returnValues[3][7] = new string[2] { "external_quota", quotas["external_quota"].ToString() };
				returnValues[3][8] = new string[2] { "courselets_quota", quotas["courselets_quota"].ToString() };
				returnValues[3][9] = new string[2] { "learning_log_quota", quotas["learning_log_quota"].ToString() };
				returnValues[3][10] = new string[2] { "forum_quota", quotas["forum_quota"].ToString() };
				returnValues[3][11] = new string[2] { "blog_quota", quotas["blog_quota"].ToString() };
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)hwwsr.GetParameterValueFromHashTable("session_id");
					DefaultQuotasEntry defaultQuotas = new DefaultQuotasEntry();
					defaultQuotas.RoleId = role;
					defaultQuotas.MailQuota = Convert.ToInt64(quotas["mail_quota"]);
					defaultQuotas.WebQuota = Convert.ToInt64(quotas["web_quota"]);
					defaultQuotas.FileQuota = Convert.ToInt64(quotas["file_quota"]);
					defaultQuotas.WikiQuota = Convert.ToInt64(quotas["wiki_quota"]);
					defaultQuotas.ImageQuota = Convert.ToInt64(quotas["image_quota"]);
					defaultQuotas.ExternalQuota = Convert.ToInt64(quotas["external_quota"]);
					defaultQuotas.CorseletsQuota = Convert.ToInt64(quotas["courselets_quota"]);
					defaultQuotas.LerntagebuchQuota = Convert.ToInt64(quotas["learning_log_quota"]);
					defaultQuotas.ForumQuota = Convert.ToInt64(quotas["forum_quota"]);
					defaultQuotas.BlogQuota = Convert.ToInt64(quotas["blog_quota"]);
					// The cached entry for the role is replaced: the first entry with that RoleId
					// is removed, and the new one is added at the end. The break is needed because
					// the list was just changed during enumeration.
					foreach (DefaultQuotasEntry entry in WebweaverUser.DefaultQuotasList) {
						if (entry.RoleId == role) {
							WebweaverUser.DefaultQuotasList.Remove(entry);
							break;
						}
					}
					WebweaverUser.DefaultQuotasList.Add(defaultQuotas);
					Cursor.Current = Cursors.Default;
					return true;
				}
			}
			catch (Exception exception) {
			}
			Cursor.Current = Cursors.Default;
			return false;
		}

		/// <summary>
		/// Saves a role's default base rights on the server as one string built by
		/// StringHandler.BuildRightString. The local DefaultBaseRightsList is not updated. Any
		/// failure returns false without a message.
		/// </summary>
		public static bool SetNewDefaultBaseRightsForRole(int role, List<string> baseRights) {
			Cursor.Current = Cursors.WaitCursor;
			string rightsToSet = StringHandler.BuildRightString(baseRights);
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				returnValues[3] = new string[4][];
				returnValues[3][0] = new string[2] { "method", "set_defaults" };
				returnValues[3][1] = new string[2] { "property", "default_base_rights" };
				returnValues[3][2] = new string[2] { "type", role.ToString() };
				returnValues[3][3] = new string[2] { "base_rights", rightsToSet };
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)hwwsr.GetParameterValueFromHashTable("session_id");
					Cursor.Current = Cursors.Default;
					return true;
				}
			}
			catch (Exception exception) {
			}
			Cursor.Current = Cursors.Default;
			return false;
		}

		/// <summary>
		/// Returns true only when the server result is true. The session id is updated on
		/// success.
		/// </summary>
		public static bool SetNewDefaultMemberRightsForRole(int role, int inRole, List<string> memberRights) {
			Cursor.Current = Cursors.WaitCursor;
			// The rights string is built before the try, so an exception from BuildRightString is
			// not caught here.
			string rightsToSet = StringHandler.BuildRightString(memberRights);
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				returnValues[3] = new string[5][];
				returnValues[3][0] = new string[2] { "method", "set_defaults" };
				returnValues[3][1] = new string[2] { "property", "default_member_rights" };
				returnValues[3][2] = new string[2] { "type", role.ToString() };
				// inRole is sent as "member_type", the role the member holds inside the group or
				// class, while role is sent as "type".
				returnValues[3][3] = new string[2] { "member_type", inRole.ToString() };
				returnValues[3][4] = new string[2] { "member_rights", rightsToSet };
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)hwwsr.GetParameterValueFromHashTable("session_id");
					Cursor.Current = Cursors.Default;
					return true;
				}
			}
			catch (Exception exception) {
			}
			Cursor.Current = Cursors.Default;
			return false;
		}

		/// <summary>
		/// Replaces the static DefaultMemberRightsList with the member-right defaults seen from
		/// currentLogin and returns that list. RoleId is not set on these entries. A result other
		/// than success or "RETRY" returns null without a message.
		/// </summary>
		public static List<DefaultMemberRightsEntry> GetDefaultRightsForRoleInGroupOrClass(string currentLogin) {
			Cursor.Current = Cursors.WaitCursor;
			WebweaverUser.DefaultMemberRightsList = new List<DefaultMemberRightsEntry>();
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", currentLogin);
				returnValues[3] = DataTypes.GetDefaults();
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)hwwsr.GetParameterValueFromHashTable("session_id");
					try {
						foreach (Hashtable memberRights in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_member_rights")) {
							DefaultMemberRightsEntry defaultRights = new DefaultMemberRightsEntry();
							// The server flag is an integer string: "0" gives false and any other
							// number gives true.
							defaultRights.DefaultsFromRoot = Convert.ToBoolean(Convert.ToInt32(memberRights["defaults_from_root"].ToString()));
							defaultRights.MemberType = Convert.ToInt32(memberRights["member_type"].ToString());
							if (memberRights["member_rights"] != null) {
								defaultRights.MemberRights = ((ArrayList)memberRights["member_rights"]).Cast<string>().ToList();
							}
							WebweaverUser.DefaultMemberRightsList.Add(defaultRights);
						}
					}
					catch (Exception exception) {
					}
					Cursor.Current = Cursors.Default;
					return (WebweaverUser.DefaultMemberRightsList);
				}
				else {
					if (hwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						return (WebweaverUser.GetDefaultRightsForRoleInGroupOrClass(currentLogin));
					}
				}
			}
			catch (Exception e) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			Cursor.Current = Cursors.Default;
			return null;
		}

		/// <summary>
		/// Asks the server to reset the member-right defaults for one member type within
		/// currentLogin's group or class. It returns the first entry in the reply whose MemberType
		/// equals role, or null when none matches or anything fails. The static lists are not
		/// touched.
		/// </summary>
		public static DefaultMemberRightsEntry ResetDefaultMemberRightsForRoleInGroupOrClass(string currentLogin, int role) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", currentLogin);
				returnValues[3] = DataTypes.SetGroupClassDefaults(string.Empty, role.ToString());
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)hwwsr.GetParameterValueFromHashTable("session_id");
					try {
						foreach (Hashtable memberRights in (ArrayList)hwwsr.GetParameterValueFromHashTable("default_member_rights")) {
							DefaultMemberRightsEntry defaultRights = new DefaultMemberRightsEntry();
							defaultRights.DefaultsFromRoot = Convert.ToBoolean(Convert.ToInt32(memberRights["defaults_from_root"].ToString()));
							defaultRights.MemberType = Convert.ToInt32(memberRights["member_type"].ToString());
							if (memberRights["member_rights"] != null) {
								defaultRights.MemberRights = ((ArrayList)memberRights["member_rights"]).Cast<string>().ToList();
							}
							if (defaultRights.MemberType == role) {
								Cursor.Current = Cursors.Default;
								return (defaultRights);
							}
						}
					}
					catch (Exception exception) {
					}
				}
			}
			catch (Exception e) {
			}
			Cursor.Current = Cursors.Default;
			return null;
		}

		/// <summary>
		/// Links login to baseUser on the server and then updates the cached MainForm user.
		/// baseUser must not be null, since its Login is read while the request is built. The
		/// finally block restores the cursor on every path, including the early return.
		/// </summary>
		public static bool SetBaseUserForLogin(string login, BaseUser baseUser) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				string[][][] returnValues = new string[4][][];
				returnValues[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				returnValues[1] = DataTypes.SetOptions(string.Empty);
				returnValues[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				returnValues[3] = new string[3][];
				returnValues[3][0] = new string[2] { "method", "set_user" };
				returnValues[3][1] = new string[2] { "login", login };
				returnValues[3][2] = new string[2] { "base_user", baseUser.Login };
				WebServiceCaller wsc = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwsr = new HandleWebWeaverWebServiceResponse(wsc.RequestFunctionFromWebServiceResultObject(returnValues));
				if (hwwsr.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)hwwsr.GetParameterValueFromHashTable("session_id");
					// The user is removed and added again at the end of MainForm's list with the
					// new BaseUser. The break ends the loop right after the list changes. A login
					// not in the cache still returns true.
					foreach (WebweaverUser user in MainForm.WebweaverUserList) {
						if (user.Login == login) {
							MainForm.WebweaverUserList.Remove(user);
							user.BaseUser = baseUser;
							MainForm.WebweaverUserList.Add(user);
							break;
						}
					}
					return true;
				}
			}
			catch (Exception exception) {
			}
			finally {
				Cursor.Current = Cursors.Default;
			}
			return false;
		}

		#endregion
	}
}
