/*
 * Implements a modal Windows Forms dialog that creates a new member login in the current
 * institution through the web service. On creation it can also attach a moderator and email the
 * new password to an outside address. The OK handler validates the entries and calls
 * CreateNormalNewUser, which sends an add_user request, copies the server's reply into a
 * WebweaverUser and adds that user to MainForm's list. The static helpers on the moderator path
 * (AddModerator, AddModeratorToNewLogin, SetRightsForModerator, GetMemberList,
 * GetMemberRightsInGroupOrClass) each send one request. Each reads and replaces the shared
 * WebweaverConfiguration.sessionId, so they must run one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MideTec;
using PriveTix;
using static PriveTix.ConfigurationClass;
using Plugin;

namespace AdminClient {
	/// <summary>
	/// Dialog for adding one member; the static moderator helpers are public or private statics so
	/// they can be used without an open form.
	/// </summary>
	public class AddNewMember : Form
	{
		/// <summary>
		/// Collects server error texts keyed by their errno from failed rights requests; it is
		/// static, so entries from every dialog instance accumulate and a later error with the same
		/// errno overwrites the earlier text.
		/// </summary>
		private static Dictionary<string, string> plattformErrorMessages = new Dictionary<string, string>();
		
		/// <summary>
		/// Set by GeneratePasswordButtonClick and cleared by PasswordTextBoxTextChanged; no other
		/// member in this class reads it.
		/// </summary>
		private bool automaticPassword = false;
		
		/// <summary>
		/// Designer container released in Dispose; it stays null unless the designer adds
		/// components to it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Controls below are created and laid out in InitializeComponent; the constructor replaces
		/// their designer texts with resource strings.
		/// </summary>
		private Button ChangeExternalMailTextButton;
		private TextBox ExternalMailAddressTextBox;
		private Label ExternalMailAddressLabel;
		private CheckBox SendPasswordToExternalEmailAddress;
		private Button ChooseModeratorButton;
		private TextBox ModeratorTextBox;
		private Label ModeratorLabel;
		private Button DismissButton;
		private Button OKButton;
		private ComboBox MappingBComboBox;
		private Label MappingBLabel;
		private ComboBox MappingAComboBox;
		private Label MappingALabel;
		private Button GeneratePasswordButton;
		private TextBox PasswordTextBox;
		private Label PasswordLabel;
		private TextBox FullNameTextBox;
		private Label FullNameLabel;
		private ComboBox RoleComboBox;
		private Label RoleLabel;
		private TextBox LoginTextBox;
		private Label LoginLabel;
		private Label InstitutionLabel;
		private GroupBox InstitutionGroupBox;
		
		/// <summary>
		/// Sends a set-user request for the new login under the institution's administration focus,
		/// passing moderatorLogin as the last SetUser argument. A true result stores the returned
		/// session id and returns true. RETRY or RESUME sends the same request again by recursion,
		/// and any other result returns false without a message. Only an exception shows the
		/// connection-failure box and resets the main status bar.
		/// </summary>
		public static bool AddModerator(WebweaverUser newGroupOrClass, string moderatorLogin)
		{
			try {
				// Every request here is four parameter groups in this order: session, options,
				// focus (area and target login) and the method with its own arguments.
				string[][][] parameters;
				parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				parameters[3] = DataTypes.SetUser(newGroupOrClass.Login, string.Empty, string.Empty, moderatorLogin);
				
				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					// The server hands out a new session id with each successful reply; the next
					// request must use it, which is why every success branch stores it.
					WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
					return true;
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RETRY" ||
				           webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					// Recursion repeats the call with unchanged arguments until the server answers
					// with something other than RETRY or RESUME.
					return AddModerator(newGroupOrClass, moderatorLogin);
				}
			} catch (Exception) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
			}
			return false;
		}
		
		/// <summary>
		/// Makes moderatorLogin a member of the new group or class and gives it rights there. If it
		/// is already a member, only the rights are set, always with the full base rights for the
		/// role. Otherwise a join request is sent first, and the rights follow with the caller's
		/// setNewModerator and cloningUserLogin. When setting the rights fails, AddModerator is
		/// called with an empty login and false is returned. The one exception is the join path,
		/// where the result of that call is returned.
		/// </summary>
		public static bool AddModeratorToNewLogin(WebweaverUser newGroupOrClass, string moderatorLogin, bool setNewModerator, string cloningUserLogin)
		{
			// Membership is checked by fetching the whole member list page by page, so this costs
			// one or more requests before any change is made.
			if (IsMemberOfGroupOrClass(newGroupOrClass.Login, moderatorLogin)) {
				if (SetRightsForModerator(newGroupOrClass, moderatorLogin, true, string.Empty)) {
					return true;
				} else {
					// Sends the AddModerator request again with an empty moderator login after the
					// rights could not be granted.
					AddModerator(newGroupOrClass, string.Empty);
					return false;
				}
			}
			
			try {
				string[][][] parameters;
				parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", newGroupOrClass.Login);
				// The join targets the new login through the focus, so the moderator joins the new
				// group or class rather than the institution.
				parameters[3] = DataTypes.JoinUser(moderatorLogin);
				
				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
					if (SetRightsForModerator(newGroupOrClass, moderatorLogin, setNewModerator, cloningUserLogin)) {
						return true;
					} else {
						return AddModerator(newGroupOrClass, string.Empty);
					}
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RETRY" ||
				           webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					return AddModeratorToNewLogin(newGroupOrClass, moderatorLogin, setNewModerator, cloningUserLogin);
				}
			} catch (Exception) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
			}
			// Reached on any result other than true, RETRY or RESUME, and after a caught
			// exception; it restores the normal cursor before returning false.
			Cursor.Current = Cursors.Default;
			return false;
		}
		
		/// <summary>
		/// Builds a rights string and sends it as the moderator's rights inside the new login. With
		/// setNewModerator the rights are the maximum base rights for the new login's RoleNumber.
		/// Otherwise they are copied from the moderator's member rights in the group named by
		/// cloningUserLogin. ERROR and FATAL results record the server's message in
		/// plattformErrorMessages and return false.
		/// </summary>
		private static bool SetRightsForModerator(WebweaverUser newGroupOrClass, string moderatorLogin, bool setNewModerator, string cloningUserLogin)
		{
			string rightsString = string.Empty;
			
			List<string> rightsList = new List<string>();
			if (setNewModerator) {
				// When several entries share the role type the last one wins; with no match
				// rightsList stays empty and an empty list is passed to BuildRightString.
				foreach (MaxBaseRightsEntry rightsEntry in WebweaverUser.MaxBaseRightsList) {
					if (rightsEntry.type == newGroupOrClass.RoleNumber) {
						rightsList = new List<string>(rightsEntry.MaxBaseRightsList);
					}
				}
				
				rightsString = StringHandler.BuildRightString(rightsList);
			} else {
				// Arguments map as member = moderatorLogin and group = cloningUserLogin, starting
				// at offset 0; an empty string comes back if the moderator is not found there or
				// the lookup fails.
				rightsString = GetMemberRightsInGroupOrClass(moderatorLogin, cloningUserLogin, 0);
			}
			
			try {
				string[][][] parameters;
				parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", newGroupOrClass.Login);
				// The fourth SetUser argument is null here, unlike AddModerator which passes a
				// login in that position.
				parameters[3] = DataTypes.SetUser(moderatorLogin, string.Empty, rightsString, null);
				
				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
					return true;
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RETRY" ||
				           webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					return SetRightsForModerator(newGroupOrClass, moderatorLogin, setNewModerator, cloningUserLogin);
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
				           webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
					// The errno key and error text are cast straight to string from the reply.
					plattformErrorMessages[(string)webServiceResponseObject.GetParameterValueFromHashTable("errno")] = (string)webServiceResponseObject.GetParameterValueFromHashTable("error");
				}
			} catch (Exception) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
			}
			return false;
		}
		
		/// <summary>
		/// Returns true as soon as a member's Login equals moderatorLogin exactly; the comparison
		/// is case-sensitive.
		/// </summary>
		private static bool IsMemberOfGroupOrClass(string groupOrClassLogin, string moderatorLogin)
		{
			List<WebweaverUser> memberList = GetMemberList(groupOrClassLogin, 0);
			if (memberList.Count > 0) {
				foreach (WebweaverUser member in memberList) {
					if (member.Login == moderatorLogin) {
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Searches the member list of groupOrClassLogin for memberLogin and returns that member's
		/// rights as a string built by StringHandler.BuildRightString. A true result is treated as
		/// the last page, while RESUME means more pages follow. In both cases the current page is
		/// searched first. Empty string is returned when the member is missing, on ERROR or FATAL,
		/// or after any exception, which is swallowed without a message.
		/// </summary>
		private static string GetMemberRightsInGroupOrClass(string memberLogin, string groupOrClassLogin, int offset)
		{
			try {
				string[][][] parameters;
				parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", groupOrClassLogin);
				parameters[3] = DataTypes.GetUsers(null, offset.ToString(), null, false);
				
				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
					foreach (Hashtable webserviceUser in (ArrayList)webServiceResponseObject.GetParameterValueFromHashTable("users")) {
						WebweaverUser user = new WebweaverUser(webserviceUser);
						
						if (user.Login == memberLogin) {
							List<string> rightsList = new List<string>();
							// A member without member_rights gets an empty list, so
							// BuildRightString receives an empty list rather than null.
							if (webserviceUser["member_rights"] != null) {
								rightsList = ((ArrayList)webserviceUser["member_rights"]).Cast<string>().ToList();
							}
							
							return StringHandler.BuildRightString(rightsList);
						}
					}
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
					// RETRY repeats the same page; unlike the other helpers this method treats
					// RETRY and RESUME differently.
					return GetMemberRightsInGroupOrClass(memberLogin, groupOrClassLogin, offset);
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					int returnOffset = 0;
					foreach (Hashtable webserviceUser in (ArrayList)webServiceResponseObject.GetParameterValueFromHashTable("users")) {
						WebweaverUser user = new WebweaverUser(webserviceUser);

						if (user.Login == memberLogin) {
							List<string> rightsList = new List<string>();
							if ((ArrayList)webserviceUser["member_rights"] != null) {
								rightsList = ((ArrayList)webserviceUser["member_rights"]).Cast<string>().ToList();
							}
							
							return StringHandler.BuildRightString(rightsList);
						}
					}
					// The server's offset tells where the next page starts; for example a RESUME
					// page ending at member 50 may return offset 50, and the next call asks from
					// there.
					returnOffset = Convert.ToInt32(webServiceResponseObject.GetParameterValueFromHashTable("offset"));
					
					return GetMemberRightsInGroupOrClass(memberLogin, groupOrClassLogin, returnOffset);
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
				           webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
					return string.Empty;
				}
			} catch (Exception) {
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Returns all members of currentLogin by following RESUME pages recursively and
		/// concatenating them in server order. It shows the wait cursor and the communication
		/// status while working. Only the true-result branch sets the status back to Ready.
		/// Exceptions are swallowed, and the members collected so far by this call are returned.
		/// </summary>
		private static List<WebweaverUser> GetMemberList(string currentLogin, int offset)
		{
			List<WebweaverUser> returnList = new List<WebweaverUser>();
			Cursor.Current = Cursors.WaitCursor;
			PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.CommunicationWithServer.Text");
			
			try {
				string[][][] parameters;
				parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", currentLogin);
				parameters[3] = DataTypes.GetUsers(null, offset.ToString(), null, false);
				
				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
					// WebweaverUser.GetMappingList is called before the final page's users are
					// converted; the RESUME branch does not call it.
					WebweaverUser.GetMappingList();
					foreach (Hashtable webserviceUser in (ArrayList)webServiceResponseObject.GetParameterValueFromHashTable("users")) {
						WebweaverUser user = new WebweaverUser(webserviceUser);
						returnList.Add(user);
					}
					
					PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
					// RETRY repeats the same offset and appends that result to this call's empty
					// list.
					returnList.AddRange(GetMemberList(currentLogin, offset));
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					int returnOffset = 0;
					foreach (Hashtable webserviceUser in (ArrayList)webServiceResponseObject.GetParameterValueFromHashTable("users")) {
						WebweaverUser user = new WebweaverUser(webserviceUser);
						returnList.Add(user);
					}
					returnOffset = Convert.ToInt32(webServiceResponseObject.GetParameterValueFromHashTable("offset"));
					
					// Each RESUME page is added before the recursive call, so the final list keeps
					// page order.
					returnList.AddRange(GetMemberList(currentLogin, returnOffset));
				}
			} catch (Exception) {
			}
			return returnList;
		}
		
		public AddNewMember()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Overrides the Font scaling mode the designer set in InitializeComponent, so the form
			// scales by screen DPI instead.
			this.AutoScaleMode = AutoScaleMode.Dpi;
			
			// Designer texts are placeholders; each visible text is replaced from the resource
			// strings after InitializeComponent has built the controls.
			InstitutionGroupBox.Text = WebweaverResources.GetString("InstitutionGroupBox.Text");
			LoginLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.UserNameLabel.Text");
			RoleLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.RoleLabel.Text");
			FullNameLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.FullNameLabel.Text");
			PasswordLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.PasswordLabel.Text");
			GeneratePasswordButton.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.PasswordButton.Text");
			MappingALabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.MappingLabel.Text");
			MappingBLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.MappingBLabel.Text");
			ModeratorLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.ModeratorLabel.Text");
			ChooseModeratorButton.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.ChooseModeratorButton.Text");
			SendPasswordToExternalEmailAddress.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.SendPasswordToExternalEmailAddressCheckBox.Text");
			ExternalMailAddressLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.ExternalMailAddressLabel.Text");
			ChangeExternalMailTextButton.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.ChangeExternalMailTextButton.Text");
			OKButton.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.OkButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			this.Text = WebweaverResources.GetString("Admin.AddNewMemberFormTitle.Text");
			
			// Shows the part after the first '@' of the institution login; without an '@' IndexOf
			// returns -1, so the whole login is shown.
			InstitutionLabel.Text = PluginClass.Institution.Substring(PluginClass.Institution.IndexOf('@')+1);
			
			// Every matching institution entry appends its full name in parentheses, so the label
			// reads as domain (full name).
			foreach (MemberOfInstitutionEntry institution in WebweaverConfiguration.memberOfInstitutionsList) {
				if (institution.Login == PluginClass.Institution) {
					InstitutionLabel.Text = InstitutionLabel.Text + " (" + institution.FullName + ")";
				}
			}
			
			RoleComboBox.Items.Clear();
			MappingAComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			MappingBComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			RoleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			
			// Only roles that can create users are offered; with no such role the list stays empty
			// and setting SelectedIndex to 0 below throws.
			foreach (RoleEntry role in RoleEntry.RoleEntryList) {
				if (role.CanCreateUsers) {
					RoleComboBox.Items.Add(role.RoleName);
				}
			}
			
			bool roleFilterMatch = false;
			// Only when the main form's filter index is above 0, a role whose name equals the
			// filter's selected item is preselected; if several match, the last one stays
			// selected.
			if (PluginClass.GetAdminForm().FilterComboBoxSelectedIndex() > 0) {
				for (int i = 0; i < RoleComboBox.Items.Count; i++) {
					if (RoleComboBox.Items[i].ToString() == PluginClass.GetAdminForm().FilterComboBoxSelectedItem()) {
						RoleComboBox.SelectedIndex = i;
						roleFilterMatch = true;
					}
				}
			}
			
			if (!roleFilterMatch) {
				// Setting SelectedIndex raises RoleComboBoxSelectedIndexChanged, which fills both
				// mapping lists and sets the moderator and mail controls for the first role.
				RoleComboBox.SelectedIndex = 0;
			}
		}
		
		/// <summary>
		/// Checks run in this order: a valid external address when sending is ticked, then a
		/// non-empty password. The login and its domain are checked later inside
		/// CreateNormalNewUser. Each failed check sets DialogResult to None and returns, leaving
		/// the form open for correction.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			if (SendPasswordToExternalEmailAddress.Checked && !StringHandler.IsEmail(ExternalMailAddressTextBox.Text)) {
				MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectExternalMailAddressEntered.Text"),WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectExternalMailAddressEntered.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
				return;
			}
			
			// If the password text box is empty, notify the user
			if (string.IsNullOrEmpty(PasswordTextBox.Text)) {
				MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
				return;
			}
			
			CreateNormalNewUser();
		}
		
		void GeneratePasswordButtonClick(object sender, EventArgs e)
		{
			// Setting Text below raises TextChanged, whose handler clears this flag again.
			automaticPassword = true;
			// A null PasswordChar shows the generated password in plain text so it can be read and
			// passed on.
			PasswordTextBox.PasswordChar = '\0';
			PasswordTextBox.Text = MainForm.ownPasswordGenerator.GeneratePassword(8);
		}
		
		void DismissButtonClick(object sender, EventArgs e)
		{
			Close();
		}
		
		void PasswordTextBoxTextChanged(object sender, EventArgs e)
		{
			// Any change to the password text clears the flag, including the change made by the
			// generate button.
			if (automaticPassword) {
				automaticPassword = false;
			}
		}
		
		/// <summary>
		/// Rebuilds both mapping lists for the selected role and enables or disables the moderator
		/// and mail controls. The role id is found by matching the displayed name; with no match it
		/// stays -1. In that case no mapping has its type and only the no-mapping entries are
		/// shown.
		/// </summary>
		void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			int newRoleId = -1;
			foreach (RoleEntry role in RoleEntry.RoleEntryList) {
				if (role.RoleName == RoleComboBox.SelectedItem.ToString()) {
					newRoleId = role.RoleId;
				}
			}
			
			MappingAComboBox.Items.Clear();
			MappingBComboBox.Items.Clear();
			
			MappingAComboBox.Text = string.Empty;
			
			// Index 0 of both lists is always the no-mapping entry, which the SelectedIndex = 0
			// lines below select by default.
			MappingAComboBox.Items.Add(WebweaverResources.GetString("Admin.NoMapping.Text"));
			MappingBComboBox.Items.Add(WebweaverResources.GetString("Admin.NoMapping.Text"));
			
			WebweaverUser.GetMappingList();
			foreach (MappingEntry mapping in WebweaverUser.MappingList.Values) {
				if (newRoleId == mapping.Type) {
					// Subtype 1 mappings feed list A and subtype 2 list B; other subtypes are not
					// shown. GetMappingNumber in CreateNormalNewUser uses the same 1 and 2.
					if (mapping.SubType == 1) {
						MappingAComboBox.Items.Add(mapping.Name);
					} else if (mapping.SubType == 2) {
						MappingBComboBox.Items.Add(mapping.Name);
					}
				}
			}
			
			MappingAComboBox.SelectedIndex = 0;
			MappingBComboBox.SelectedIndex = 0;
			// List B is disabled when it holds only the no-mapping entry, that is when the role
			// has no subtype 2 mapping.
			MappingBComboBox.Enabled = !(MappingBComboBox.Items.Count == 1);
			MappingBLabel.Enabled = !(MappingBComboBox.Items.Count == 1);
			
			foreach (RoleEntry role in RoleEntry.RoleEntryList) {
				if (role.RoleId == newRoleId) {
					ModeratorLabel.Enabled = role.CanHaveModerator;
					ModeratorTextBox.Enabled = role.CanHaveModerator;
					ChooseModeratorButton.Enabled = role.CanHaveModerator;
					SendPasswordToExternalEmailAddress.Enabled= !role.CanHaveModerator;
					
					// Roles that can have a moderator cannot send the password by mail, so the box
					// is unticked and the address cleared; unticking also disables the address
					// controls through SendPasswordToExternalEmailAddressCheckedChanged.
					if (role.CanHaveModerator) {
						SendPasswordToExternalEmailAddress.Checked = false;
						SendPasswordToExternalEmailAddress.Enabled = false;
						ExternalMailAddressTextBox.Text = string.Empty;
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the new user from the form, validates the login, and sends add_user to the
		/// institution. On success it copies the server's copy of the user into the WebweaverUser
		/// and runs the optional moderator steps. It then adds the user to MainForm and optionally
		/// mails the password. The form is closed at the end, except where a validation check or
		/// the RETRY branch returns early.
		/// </summary>
		private void CreateNormalNewUser()
		{
			Cursor.Current = Cursors.WaitCursor;
			PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			
			WebweaverUser webweaverUser = new WebweaverUser();
			
			// Login
			if (LoginTextBox.Text.IndexOf('@') == -1) {
				// A login typed without '@' gets the institution's domain appended; one typed with
				// '@' is kept as it is.
				webweaverUser.Login = LoginTextBox.Text + "@" + PluginClass.Institution.Substring(PluginClass.Institution.IndexOf('@') + 1);
			} else {
				webweaverUser.Login = LoginTextBox.Text;
			}
			
			// Test Username of the login data for correctness
			string tempUsername = webweaverUser.Login.Substring(0, webweaverUser.Login.IndexOf('@'));
			tempUsername = tempUsername.ToLower();
			if (!WebweaverUser.CheckWebweaverUserName(tempUsername)) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Text"),WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
				PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				return;
			}
			
			// The search text includes the '@', so the login must contain '@' followed by the
			// institution's domain somewhere in it, or it is rejected.
			if (!webweaverUser.Login.Contains(PluginClass.Institution.Substring(PluginClass.Institution.IndexOf('@')))) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectLoginDataEntered.Text"),WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
				PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				return;
			}
			
			// Role and RoleNumber
			webweaverUser.Role = RoleComboBox.SelectedItem.ToString();
			webweaverUser.RoleNumber = webweaverUser.GetUserRoleId(webweaverUser.Role);
			
			// Name
			webweaverUser.Name = LoginTextBox.Text.ToLower();
			
			// Fullname
			webweaverUser.FullName = FullNameTextBox.Text;
			
			// MappingA and MappingB
			webweaverUser.MappingA = MappingAComboBox.SelectedItem.ToString();
			webweaverUser.MappingB = MappingBComboBox.SelectedItem.ToString();
			
			// MappingANumber and MappingBNumber
			webweaverUser.MappingANumber = webweaverUser.GetMappingNumber(webweaverUser.MappingA, webweaverUser.RoleNumber, 1);
			webweaverUser.MappingBNumber = webweaverUser.GetMappingNumber(webweaverUser.MappingB, webweaverUser.RoleNumber, 2);
			
			// Password
			webweaverUser.Password = PasswordTextBox.Text;
			
			try {
				string[][][] parameters;
				parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				// Seven method arguments normally, eight when the password is also mailed, because
				// the authentication address is added last.
				parameters[3] = new string[SendPasswordToExternalEmailAddress.Checked ? 8 : 7][];
				parameters[3][0] = new string[2] { "method", "add_user"};
				parameters[3][1] = new string[2] { "user_name", webweaverUser.Login.Substring(0, webweaverUser.Login.IndexOf('@')) };
				parameters[3][2] = (new string[2] { "type", webweaverUser.RoleNumber.ToString()});
				parameters[3][3] = new string[2] { "password", webweaverUser.Password };
				parameters[3][4] = (new string[2] { "mapping1", webweaverUser.MappingANumber.ToString()});
				parameters[3][5] = (new string[2] { "mapping2", webweaverUser.MappingBNumber.ToString()});
				parameters[3][6] = new string[2] { "fullname", webweaverUser.FullName };
				if (SendPasswordToExternalEmailAddress.Checked) {
					parameters[3][7] = new string[2] { "authentication_emailaddress", ExternalMailAddressTextBox.Text };
				}
				
				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					string userString = null;
					// Probes user_0 to user_15 and keeps the last key whose value is a Hashtable;
					// keys that are missing or throw are skipped by the inner catch.
					for (int i = 0; i <= 15; i++) {
						try {
							if ((webServiceResponseObject.GetParameterValueFromHashTable("user_" + i.ToString())).GetType() == typeof(Hashtable)) {
								userString = "user_" + i.ToString();
							}
						} catch (Exception) {
						}
					}
					Hashtable webweaverUserReturn = (Hashtable)webServiceResponseObject.GetParameterValueFromHashTable(userString);
					
					// From here the server's values replace the local ones, including the full
					// name and the mapping numbers that were sent.
					webweaverUser.FullName = (string)webweaverUserReturn["fullname"];
					webweaverUser.MailQuota = Convert.ToInt64(webweaverUserReturn["mail_quota"]);
					webweaverUser.FileQuota =  Convert.ToInt64(webweaverUserReturn["file_quota"]);
					webweaverUser.WebQuota = Convert.ToInt64(webweaverUserReturn["web_quota"]);
					webweaverUser.WikiQuota =  Convert.ToInt64(webweaverUserReturn["wiki_quota"]);
					webweaverUser.ImageQuota =  Convert.ToInt64(webweaverUserReturn["image_quota"]);
					webweaverUser.ExternalQuota =  Convert.ToInt64(webweaverUserReturn["external_quota"]);
					webweaverUser.CourseletsQuota =  Convert.ToInt64(webweaverUserReturn["courselets_quota"]);
					webweaverUser.LearningLogQuota =  Convert.ToInt64(webweaverUserReturn["learning_log_quota"]);
					webweaverUser.ForumQuota =  Convert.ToInt64(webweaverUserReturn["forum_quota"]);
					webweaverUser.BlogQuota =  Convert.ToInt64(webweaverUserReturn["blog_quota"]);
					// base_rights is cast without a null check, unlike member_rights just below,
					// which may be absent.
					webweaverUser.BaseRights = ((ArrayList)webweaverUserReturn["base_rights"]).Cast<string>().ToList();
					if (webweaverUserReturn["member_rights"] != null) {
						webweaverUser.MemberRights = ((ArrayList)webweaverUserReturn["member_rights"]).Cast<string>().ToList();
					}
					// The server's flags arrive as numbers; only 1 counts as true, so 0 or any
					// other value gives false.
					webweaverUser.IsEnabled = Convert.ToInt32(webweaverUserReturn["is_enabled"]) == 1;
					webweaverUser.IsProfile = Convert.ToInt32(webweaverUserReturn["is_profile"]) == 1;
					webweaverUser.UseEasyMode = Convert.ToInt32(webweaverUserReturn["is_easy"]) == 1;
					webweaverUser.MappingANumber = Convert.ToInt32(webweaverUserReturn["mapping1"]);
					
					webweaverUser.MappingA = webweaverUserReturn["mapping_hr"].ToString();
					// When the server sends no readable mapping name, the name is looked up from
					// the mapping number instead.
					if (string.IsNullOrEmpty(webweaverUser.MappingA)) {
						webweaverUser.MappingA = webweaverUser.GetMappingName(webweaverUser.MappingANumber);
					}
					
					webweaverUser.MappingBNumber = Convert.ToInt32(webweaverUserReturn["mapping2"]);
					webweaverUser.MappingB = webweaverUser.GetMappingName(webweaverUser.MappingBNumber);
					
					// base_user is optional; a missing hash or key ends the block silently,
					// leaving BaseUser filled only as far as it got.
					try {
						Hashtable baseUserHash = (Hashtable)webweaverUserReturn["base_user"];
						webweaverUser.BaseUser = new BaseUser();
						webweaverUser.BaseUser.Login = baseUserHash["login"].ToString();
						webweaverUser.BaseUser.Name = baseUserHash["name_hr"].ToString();
						webweaverUser.BaseUser.Role = Convert.ToInt32(baseUserHash["type"].ToString());
					} catch (Exception) {}
					
					// Only runs when the role allows a moderator and a login was entered. The
					// moderator must appear in MainForm.WebweaverUserList by exact login. Then it
					// is set on the new user first and afterwards joined into the new login with
					// full rights. Each failure shows its own message, but the user stays created
					// either way.
					if (ModeratorTextBox.Enabled && !string.IsNullOrEmpty(ModeratorTextBox.Text)) {
						bool moderatorFound = false;
						foreach (WebweaverUser compareUser in MainForm.WebweaverUserList) {
							if (compareUser.Login == ModeratorTextBox.Text) {
								moderatorFound = true;
								break;
							}
						}
						
						if (moderatorFound) {
							if (AddModerator(webweaverUser, ModeratorTextBox.Text)) {
								webweaverUser.Moderator = ModeratorTextBox.Text;
								
								if (!AddModeratorToNewLogin(webweaverUser, ModeratorTextBox.Text, true, string.Empty)) {
									// If joining or granting rights fails, the moderator is
									// removed from the local user and the text box is cleared.
									webweaverUser.Moderator = string.Empty;
									ModeratorTextBox.Text = string.Empty;
									
									Cursor.Current = Cursors.Default;
									PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
									MessageBox.Show(WebweaverResources.GetString("Admin.ModeratorCannotBeAddedToGroupOrClass.Text"), WebweaverResources.GetString("Admin.ModeratorLoginCannotBeAddedToGroupOrClass.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							} else {
								Cursor.Current = Cursors.Default;
								PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
								MessageBox.Show(WebweaverResources.GetString("Admin.ModeratorCannotBeAddedToUser.Text"), WebweaverResources.GetString("Admin.ModeratorLoginCannotBeAddedToUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						} else {
							Cursor.Current = Cursors.Default;
							PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
							MessageBox.Show(WebweaverResources.GetString("Admin.ModeratorLoginNotFoundInInstitution.Text"), WebweaverResources.GetString("Admin.ModeratorLoginNotFoundInInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					
					// The new user is added to the main list even when a moderator step above
					// failed, since the server account already exists.
					MainForm.AddWebweaverUser(webweaverUser);
					
					if (SendPasswordToExternalEmailAddress.Checked) {
						// The mail result is not checked here; a failed send gives no message.
						SendUserCreationMailToExternalMailAddress(ExternalMailAddressTextBox.Text, webweaverUser);
					}
					
					DialogResult = DialogResult.OK;
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
					// RETRY runs the whole OK handler again, including validation and a new
					// add_user request, and returns so that this call does not also close the
					// form.
					OKButtonClick(OKButton, new EventArgs());
					return;
				} else if (webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
				           webServiceResponseObject.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)webServiceResponseObject.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.AddNewMemberForm.Error.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
					DialogResult = DialogResult.None;
				}
			} catch (Exception) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
			}
			
			Cursor.Current = Cursors.Default;
			PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
			// Closing here also happens after an ERROR, FATAL or connection failure, after the
			// message has been shown.
			Close();
		}
		
		// Launches the ChooseModerator dialogue form
		void ChooseModeratorButtonClick(object sender, EventArgs e)
		{
			// Only an OK result copies the chosen login; cancelling keeps whatever was typed in
			// the box.
			ChooseModerator moderatorDialog = new ChooseModerator();
			if (moderatorDialog.ShowDialog() == DialogResult.OK) {
				ModeratorTextBox.Text = moderatorDialog.SelectedModeratorLogin;
			}
		}
		
		/// <summary>
		/// Sends the new member's login data by mail to SenderAddress, which is used as the
		/// recipient. The subject and body come from per-institution template files for the
		/// member's role when both files exist. Otherwise the role's standard texts are used.
		/// Returns true only when the send request reports success.
		/// </summary>
		private bool SendUserCreationMailToExternalMailAddress(string SenderAddress, WebweaverUser webweaverUser)
		{
			RoleEntry matchingRole = null;
			foreach (RoleEntry roleEntry in RoleEntry.RoleEntryList) {
				if (roleEntry.RoleId == webweaverUser.RoleNumber) {
					matchingRole = roleEntry;
				}
			}
			
			string subject = string.Empty;
			string body = string.Empty;
			
			// For role number 3, for example, the files are mailsubjecttext_role_3.txt and
			// mailtext_role_3.txt under external_mail_text and the institution login.
			string subjectTextFile = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + PluginClass.Institution + WebweaverResources.directorySeparator + "mailsubjecttext_role_" + webweaverUser.RoleNumber.ToString() + ".txt";
			string bodyTextFile = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + PluginClass.Institution + WebweaverResources.directorySeparator + "mailtext_role_" + webweaverUser.RoleNumber.ToString() + ".txt";
			
			
			// Both files must exist, otherwise the standard texts are used for both subject and
			// body, even if one custom file is present.
			if (System.IO.File.Exists(bodyTextFile) && System.IO.File.Exists(subjectTextFile)) {
				try {
					subject = System.IO.File.ReadAllText(subjectTextFile);
					body = System.IO.File.ReadAllText(bodyTextFile);
				} catch (Exception) {
					subject = matchingRole.ExternalMailStandardSubjectText;
					body = matchingRole.ExternalMailStandardBodyText;
					
					MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Text"), WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} else {
				subject = matchingRole.ExternalMailStandardSubjectText;
				body = matchingRole.ExternalMailStandardBodyText;
			}
			
			// Placeholders are replaced only in the body, not in the subject; ~username~ is the
			// login part before '@', and <br> becomes a line break.
			body = body.Replace("~fullname~", webweaverUser.FullName);
			body = body.Replace("~login~", webweaverUser.Login);
			body = body.Replace("~password~", webweaverUser.Password);
			body = body.Replace("~username~", webweaverUser.Login.Substring(0, webweaverUser.Login.IndexOf("@")));
			body = body.Replace("<br>", Environment.NewLine);
			
			try {
				string[][][] parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				// The mail is sent from the mailbox of the logged-in administrator named by
				// WebweaverConfiguration.username.
				parameters[2] = DataTypes.SetFocus("mailbox", WebweaverConfiguration.username);
				parameters[3] = new string[4][];
				parameters[3][0] = new string[2] { "method", "send_mail" };
				parameters[3][1] = new string[2] { "to", SenderAddress };
				parameters[3][2] = new string[2] { "subject", subject };
				parameters[3][3] = new string[2] { "text", body };
				
				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				// The session id is stored before the result is checked, so a failed reply also
				// replaces it.
				WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					return true;
				}
			} catch (Exception) {}
			return false;
		}
		
		/// <summary>
		/// The address box, its label and the template button follow the check box, so they are
		/// usable only while sending is ticked.
		/// </summary>
		void SendPasswordToExternalEmailAddressCheckedChanged(object sender, EventArgs e)
		{
			ExternalMailAddressLabel.Enabled = SendPasswordToExternalEmailAddress.Checked;
			ExternalMailAddressTextBox.Enabled = SendPasswordToExternalEmailAddress.Checked;
			ChangeExternalMailTextButton.Enabled = SendPasswordToExternalEmailAddress.Checked;
		}
		
		/// <summary>
		/// Opens the template editor for the role whose name matches the current selection, the
		/// last match if several; with no match nothing opens.
		/// </summary>
		void ChangeExternalMailTextButtonClick(object sender, EventArgs e)
		{
			RoleEntry selectedRoleEntry = null;
			foreach (RoleEntry roleEntry in RoleEntry.RoleEntryList) {
				if (roleEntry.RoleName == RoleComboBox.SelectedItem.ToString()) {
					selectedRoleEntry = roleEntry;
				}
			}
			
			if (selectedRoleEntry != null) {
				ChangeExternalMailText changeText = new ChangeExternalMailText(selectedRoleEntry);
				changeText.ShowDialog();
			}
		}
		
		/// <summary>
		/// Releases the designer container if one was created, then lets the base form dispose its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds and lays out all controls and wires their events. The designer texts are replaced
		/// in the constructor. OKButton is the accept button, so Enter triggers OKButtonClick.
		/// DismissButton is the cancel button with a Cancel result, so Esc closes the form. The
		/// moderator and external mail controls start disabled until the role or check box enables
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
			this.InstitutionGroupBox = new GroupBox();
			this.InstitutionLabel = new Label();
			this.LoginLabel = new Label();
			this.LoginTextBox = new TextBox();
			this.RoleLabel = new Label();
			this.RoleComboBox = new ComboBox();
			this.FullNameLabel = new Label();
			this.FullNameTextBox = new TextBox();
			this.PasswordLabel = new Label();
			this.PasswordTextBox = new TextBox();
			this.GeneratePasswordButton = new Button();
			this.MappingALabel = new Label();
			this.MappingAComboBox = new ComboBox();
			this.MappingBLabel = new Label();
			this.MappingBComboBox = new ComboBox();
			this.OKButton = new Button();
			this.DismissButton = new Button();
			this.ModeratorLabel = new Label();
			this.ModeratorTextBox = new TextBox();
			this.ChooseModeratorButton = new Button();
			this.SendPasswordToExternalEmailAddress = new CheckBox();
			this.ExternalMailAddressTextBox = new TextBox();
			this.ExternalMailAddressLabel = new Label();
			this.ChangeExternalMailTextButton = new Button();
			this.InstitutionGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// InstitutionGroupBox
			// 
			this.InstitutionGroupBox.Controls.Add(this.InstitutionLabel);
			this.InstitutionGroupBox.Location = new Point(12, 12);
			this.InstitutionGroupBox.Name = "InstitutionGroupBox";
			this.InstitutionGroupBox.Size = new Size(361, 48);
			this.InstitutionGroupBox.TabIndex = 0;
			this.InstitutionGroupBox.TabStop = false;
			this.InstitutionGroupBox.Text = "Institution";
			// 
			// InstitutionLabel
			// 
			this.InstitutionLabel.Location = new Point(6, 16);
			this.InstitutionLabel.Name = "InstitutionLabel";
			this.InstitutionLabel.Size = new Size(313, 23);
			this.InstitutionLabel.TabIndex = 0;
			this.InstitutionLabel.Text = "Institutionsname";
			this.InstitutionLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// LoginLabel
			// 
			this.LoginLabel.Location = new Point(18, 75);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new Size(104, 23);
			this.LoginLabel.TabIndex = 1;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// LoginTextBox
			// 
			this.LoginTextBox.Location = new Point(121, 78);
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new Size(252, 20);
			this.LoginTextBox.TabIndex = 2;
			// 
			// RoleLabel
			// 
			this.RoleLabel.Location = new Point(18, 101);
			this.RoleLabel.Name = "RoleLabel";
			this.RoleLabel.Size = new Size(104, 23);
			this.RoleLabel.TabIndex = 3;
			this.RoleLabel.Text = "Rolle";
			this.RoleLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// RoleComboBox
			// 
			this.RoleComboBox.FormattingEnabled = true;
			this.RoleComboBox.Location = new Point(121, 101);
			this.RoleComboBox.Name = "RoleComboBox";
			this.RoleComboBox.Size = new Size(252, 21);
			this.RoleComboBox.TabIndex = 4;
			this.RoleComboBox.SelectedIndexChanged += new EventHandler(this.RoleComboBoxSelectedIndexChanged);
			// 
			// FullNameLabel
			// 
			this.FullNameLabel.Location = new Point(18, 125);
			this.FullNameLabel.Name = "FullNameLabel";
			this.FullNameLabel.Size = new Size(104, 23);
			this.FullNameLabel.TabIndex = 5;
			this.FullNameLabel.Text = "Name";
			this.FullNameLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// FullNameTextBox
			// 
			this.FullNameTextBox.Location = new Point(121, 127);
			this.FullNameTextBox.Name = "FullNameTextBox";
			this.FullNameTextBox.Size = new Size(252, 20);
			this.FullNameTextBox.TabIndex = 6;
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.Location = new Point(18, 150);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new Size(104, 23);
			this.PasswordLabel.TabIndex = 7;
			this.PasswordLabel.Text = "Passwort";
			this.PasswordLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Location = new Point(121, 152);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new Size(120, 20);
			this.PasswordTextBox.TabIndex = 8;
			this.PasswordTextBox.TextChanged += new EventHandler(this.PasswordTextBoxTextChanged);
			// 
			// GeneratePasswordButton
			// 
			this.GeneratePasswordButton.Location = new Point(247, 150);
			this.GeneratePasswordButton.Name = "GeneratePasswordButton";
			this.GeneratePasswordButton.Size = new Size(126, 23);
			this.GeneratePasswordButton.TabIndex = 9;
			this.GeneratePasswordButton.Text = "Passwort generieren";
			this.GeneratePasswordButton.UseVisualStyleBackColor = true;
			this.GeneratePasswordButton.Click += new EventHandler(this.GeneratePasswordButtonClick);
			// 
			// MappingALabel
			// 
			this.MappingALabel.Location = new Point(18, 177);
			this.MappingALabel.Name = "MappingALabel";
			this.MappingALabel.Size = new Size(104, 23);
			this.MappingALabel.TabIndex = 10;
			this.MappingALabel.Text = "Zuordnung A";
			this.MappingALabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// MappingAComboBox
			// 
			this.MappingAComboBox.FormattingEnabled = true;
			this.MappingAComboBox.Location = new Point(121, 179);
			this.MappingAComboBox.Name = "MappingAComboBox";
			this.MappingAComboBox.Size = new Size(252, 21);
			this.MappingAComboBox.TabIndex = 11;
			// 
			// MappingBLabel
			// 
			this.MappingBLabel.Location = new Point(18, 204);
			this.MappingBLabel.Name = "MappingBLabel";
			this.MappingBLabel.Size = new Size(104, 23);
			this.MappingBLabel.TabIndex = 12;
			this.MappingBLabel.Text = "Zuordnung B";
			this.MappingBLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// MappingBComboBox
			// 
			this.MappingBComboBox.FormattingEnabled = true;
			this.MappingBComboBox.Location = new Point(121, 206);
			this.MappingBComboBox.Name = "MappingBComboBox";
			this.MappingBComboBox.Size = new Size(252, 21);
			this.MappingBComboBox.TabIndex = 13;
			// 
			// OKButton
			// 
			this.OKButton.Location = new Point(41, 361);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new Size(97, 23);
			this.OKButton.TabIndex = 21;
			this.OKButton.Text = "Speichern";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = DialogResult.Cancel;
			this.DismissButton.Location = new Point(247, 361);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new Size(97, 23);
			this.DismissButton.TabIndex = 22;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new EventHandler(this.DismissButtonClick);
			// 
			// ModeratorLabel
			// 
			this.ModeratorLabel.Enabled = false;
			this.ModeratorLabel.Location = new Point(18, 230);
			this.ModeratorLabel.Name = "ModeratorLabel";
			this.ModeratorLabel.Size = new Size(104, 23);
			this.ModeratorLabel.TabIndex = 14;
			this.ModeratorLabel.Text = "Moderator";
			this.ModeratorLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ModeratorTextBox
			// 
			this.ModeratorTextBox.Enabled = false;
			this.ModeratorTextBox.Location = new Point(121, 233);
			this.ModeratorTextBox.Name = "ModeratorTextBox";
			this.ModeratorTextBox.Size = new Size(155, 20);
			this.ModeratorTextBox.TabIndex = 15;
			// 
			// ChooseModeratorButton
			// 
			this.ChooseModeratorButton.Enabled = false;
			this.ChooseModeratorButton.Location = new Point(282, 233);
			this.ChooseModeratorButton.Name = "ChooseModeratorButton";
			this.ChooseModeratorButton.Size = new Size(91, 23);
			this.ChooseModeratorButton.TabIndex = 16;
			this.ChooseModeratorButton.Text = "Auswählen";
			this.ChooseModeratorButton.UseVisualStyleBackColor = true;
			this.ChooseModeratorButton.Click += new EventHandler(this.ChooseModeratorButtonClick);
			// 
			// SendPasswordToExternalEmailAddress
			// 
			this.SendPasswordToExternalEmailAddress.Location = new Point(18, 262);
			this.SendPasswordToExternalEmailAddress.Name = "SendPasswordToExternalEmailAddress";
			this.SendPasswordToExternalEmailAddress.Size = new Size(355, 24);
			this.SendPasswordToExternalEmailAddress.TabIndex = 17;
			this.SendPasswordToExternalEmailAddress.Text = "Passwort des Mitglieds an externe E-Mail-Adresse versenden";
			this.SendPasswordToExternalEmailAddress.UseVisualStyleBackColor = true;
			this.SendPasswordToExternalEmailAddress.CheckedChanged += new EventHandler(this.SendPasswordToExternalEmailAddressCheckedChanged);
			// 
			// ExternalMailAddressTextBox
			// 
			this.ExternalMailAddressTextBox.Enabled = false;
			this.ExternalMailAddressTextBox.Location = new Point(121, 292);
			this.ExternalMailAddressTextBox.Name = "ExternalMailAddressTextBox";
			this.ExternalMailAddressTextBox.Size = new Size(252, 20);
			this.ExternalMailAddressTextBox.TabIndex = 19;
			// 
			// ExternalMailAddressLabel
			// 
			this.ExternalMailAddressLabel.Enabled = false;
			this.ExternalMailAddressLabel.Location = new Point(18, 290);
			this.ExternalMailAddressLabel.Name = "ExternalMailAddressLabel";
			this.ExternalMailAddressLabel.Size = new Size(97, 23);
			this.ExternalMailAddressLabel.TabIndex = 18;
			this.ExternalMailAddressLabel.Text = "Mail-Adresse";
			this.ExternalMailAddressLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ChangeExternalMailTextButton
			// 
			this.ChangeExternalMailTextButton.Enabled = false;
			this.ChangeExternalMailTextButton.Location = new Point(223, 318);
			this.ChangeExternalMailTextButton.Name = "ChangeExternalMailTextButton";
			this.ChangeExternalMailTextButton.Size = new Size(150, 23);
			this.ChangeExternalMailTextButton.TabIndex = 22;
			this.ChangeExternalMailTextButton.Text = "Vorlage bearbeiten";
			this.ChangeExternalMailTextButton.UseVisualStyleBackColor = true;
			this.ChangeExternalMailTextButton.Click += new EventHandler(this.ChangeExternalMailTextButtonClick);
			// 
			// AddNewMember
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new Size(385, 396);
			this.Controls.Add(this.ChangeExternalMailTextButton);
			this.Controls.Add(this.ExternalMailAddressLabel);
			this.Controls.Add(this.ExternalMailAddressTextBox);
			this.Controls.Add(this.SendPasswordToExternalEmailAddress);
			this.Controls.Add(this.ChooseModeratorButton);
			this.Controls.Add(this.ModeratorTextBox);
			this.Controls.Add(this.ModeratorLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MappingBComboBox);
			this.Controls.Add(this.MappingBLabel);
			this.Controls.Add(this.MappingAComboBox);
			this.Controls.Add(this.MappingALabel);
			this.Controls.Add(this.GeneratePasswordButton);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.FullNameTextBox);
			this.Controls.Add(this.FullNameLabel);
			this.Controls.Add(this.RoleComboBox);
			this.Controls.Add(this.RoleLabel);
			this.Controls.Add(this.LoginTextBox);
			this.Controls.Add(this.LoginLabel);
			this.Controls.Add(this.InstitutionGroupBox);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddNewMemberForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "AddNewMemberForm";
			this.InstitutionGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
