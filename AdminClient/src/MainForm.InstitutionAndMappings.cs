/*
 * Handles the main form's events for choosing an institution, reacting to the mapping and filter
 * controls and opening member dialogs. It also sends batched user deletions and mapping changes to
 * the web service. Selecting an institution clears the cached mapping, rights, role and user
 * lists, reloads them, rebuilds the role filter and sets AdminRightInActualInstitution. Later
 * handlers compare that right against "admin", "admin_write" and "admin_admin" to gate actions.
 * The batch methods build a parameter array whose first three slots hold session, options and
 * focus, followed by one method call per user. They store the returned session id and, on a
 * partial result, send the batch again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Linq;



using PriveTix;
using MideTec;

using AdminClient;

namespace AdminClient{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Takes one of three paths. The first change after plugin start only clears the cached
		/// lists and returns. Index 0 clears the lists, disables the member, import/export,
		/// mapping, group and class menus and empties the admin right. Any other index loads the
		/// selected institution's data, but only while the plugin state is on.
		/// </summary>
		void InstitutionComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// PluginStart is reset here, so only the first change after startup takes this path;
			// the default rights, quotas and member-rights lists are cleared only on this path.
			if(PluginStart == true){
				PluginStart = false;
				WebweaverUser.MappingList = null;
				WebweaverUser.MaxBaseRightsList = null;
				RoleEntry.RoleEntryList = null;
				WebweaverUser.MaxQuotasList = null;
				WebweaverUser.DefaultBaseRightsList = null;
				WebweaverUser.DefaultQuotasList = null;
				WebweaverUser.DefaultMemberRightsList = null;
				WebweaverUserList = null;
				
				MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
				return;
			}
			else{
				if(InstitutionComboBox.SelectedIndex == 0){
					WebweaverUser.MappingList = null;
					WebweaverUser.MaxBaseRightsList = null;
					RoleEntry.RoleEntryList = null;
					WebweaverUser.MaxQuotasList = null;
					WebweaverUserList = null;
					
					MembersMenuItem.Enabled = false;
					ImportExportMenuItem.Enabled = false;
					MappingsMenuItem.Enabled = false;
					GroupMenuItem.Enabled = false;
					ClassMenuItem.Enabled = false;
					MappingGroupBox.Visible = false;
					FilterComboBox.Enabled = false;
					SyncGroupBox.Visible = false;
					
					NumberOfMembersLabel.Text = string.Empty;
					
					FilterComboBox.SelectedIndex = 0;
					MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
					
					ClearMemberListViewItems();
					// Cleared so that a right from the previous institution is not carried over.
					AdminRightInActualInstitution = string.Empty;
					return;
				}
				if(Plugin.PluginClass.PluginState == true){
					FilterGroupBox.Enabled = true;
					FilterComboBox.Enabled = true;
					
					// Maps the displayed full name back to a login; the loop does not break, so if
					// several entries share the name, the last one wins.
					foreach (MideTec.MemberOfInstitutionEntry mio in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList) {
						if(InstitutionComboBox.SelectedItem.ToString() == mio.FullName){
							Plugin.PluginClass.Institution = mio.Login;
						}
					}
					
					// The caches are cleared so that nothing from the previous institution stays
					// in the lists before the reload.
					WebweaverUser.MappingList = null;
					WebweaverUser.MaxBaseRightsList = null;
					RoleEntry.RoleEntryList = null;
					WebweaverUser.MaxQuotasList = null;
					WebweaverUserList = null;
					
					ClearMemberListViewItems();
					memberListView.Refresh();
					
					
					
					// The same name-to-login lookup as above, kept in a local for the licence
					// checks.
					string login = string.Empty;
					foreach (MideTec.MemberOfInstitutionEntry mio in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList) {
						if(mio.FullName == InstitutionComboBox.SelectedItem.ToString()){
							login = mio.Login;
						}
					}
					
					// The premium check runs only when the first check fails, so proLicence ends
					// true if either check passes.
					bool proLicence = MideTec.LicenseKey.LicenceCheck(login);
					if(proLicence == false){
						proLicence = MideTec.WebweaverConfigurationClass.LicenceCheckPremium(login);
					}
					
					this.MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.ReadNewInstitutionData.Text");
					WebweaverUser.GetMappingList();
					
					// On failure the filter offers only the default entry and the view is renewed,
					// while the menus keep their previous enabled state.
					bool result = GetMemberList(0,false);
					if(!result){
						FilterComboBox.Items.Clear();
						FilterComboBox.Items.Add(MideTec.WebweaverResources.GetString("FilterComboBox.Items"));
						FilterComboBox.SelectedIndex = 0;
						RenewMemberListView();
						return;
					}
					
					FilterComboBox.Items.Clear();
					FilterComboBox.Items.Add(MideTec.WebweaverResources.GetString("FilterComboBox.Items"));
					
					// This loop needs RoleEntryList to be non-null after a successful
					// GetMemberList; each role name becomes a filter entry after the default one
					// at index 0.
					foreach (RoleEntry re in RoleEntry.RoleEntryList) {
						FilterComboBox.Items.Add(re.RoleName);
					}
					FilterComboBox.SelectedIndex = 0;
					MembersMenuItem.Enabled = true;
					ImportExportMenuItem.Enabled = true;
					MappingsMenuItem.Enabled = true;
					
					// Takes the member right that starts with "admin" for the selected
					// institution; if several match, the last one wins.
					foreach (MideTec.MemberOfInstitutionEntry mio in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList) {
						if(mio.FullName == InstitutionComboBox.SelectedItem.ToString()){
							
							foreach (string memberRight in mio.MemberRights) {
								if(memberRight.StartsWith("admin")){
									AdminRightInActualInstitution = memberRight;
								}
							}
						}
					}
					
					// Without either licence the right is forced to plain "admin", whatever the
					// institution grants.
					if(proLicence == false){
						AdminRightInActualInstitution = "admin";
					}
					
					MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
				}
			}
		}
		
		void MappingComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			RenewMemberListView();
		}

		
		/// <summary>
		/// Picks the action for a double click. On macOS, or with the right "admin" or
		/// "admin_write", it shows info. With several rows selected it only enables the bulk-insert
		/// menu item. Otherwise it looks up the clicked user and opens either the change dialog or
		/// the info view, depending on the user's role.
		/// </summary>
		void MemberListViewDoubleClick(object sender, EventArgs Ev)
		{
			if(WebweaverConfigurationClass.osVersion == "MacOS"){
				InfoContextMenuItemClicked(sender, Ev);
				return;
			}
			
			if(AdminRightInActualInstitution == "admin" || AdminRightInActualInstitution == "admin_write"){
				InfoContextMenuItemClicked(sender, Ev);
				return;
			}
			
			ListView.SelectedListViewItemCollection slvic;
			slvic = memberListView.SelectedItems;
			
			if(slvic.Count > 1){
				InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = true;
				return;
			}
			
			ListViewItem.ListViewSubItemCollection listViewSubItemCollection;
			listViewSubItemCollection = slvic[0].SubItems;
			
			// Column 1 holds the login wrapped in braces: taking the text after the first "{" and
			// trimming trailing "}" turns "Ann {ann01}" into "ann01". Without a "{", IndexOf
			// returns -1, so the substring starts at 0 and the whole text is kept.
			string login = listViewSubItemCollection[1].Text;
			//removing the login brackets
			login = login.Substring(login.IndexOf("{") + 1);
			login = login.TrimEnd(new char[]{'}'});
			
			foreach (WebweaverUser user in WebweaverUserList) {
				if(user.Login == login){
					
					bool sameClassFound = false;
					
					// The role whose RoleId matches decides: CanChangeUsers opens the change
					// dialog, otherwise the info view opens. A user whose role is not in
					// RoleEntryList falls through to the change dialog.
					foreach (RoleEntry re in RoleEntry.RoleEntryList) {
						if (re.RoleId == user.RoleNumber) {
							sameClassFound = true;
							if (re.CanChangeUsers) {
								ChangeUserItemClicked(sender, Ev);
							}
							else {
								InfoContextMenuItemClicked(sender, Ev);
							}
							return;
						}
					}
					if (!sameClassFound) {
						ChangeUserItemClicked(sender, Ev);
					}
					return;
				}
			}
		}
		
		
		void NewMemberMenuItemClicked(object sender, EventArgs e)
		{
			// Only the plain "admin" right is refused here.
			if(AdminRightInActualInstitution == "admin"){
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"),
				                MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			AddNewMember anm = new AddNewMember();
			
			// The list is renewed only when the dialog returns OK; the dialog is disposed either
			// way.
			DialogResult dr = anm.ShowDialog();
			if(dr == DialogResult.OK){
				RenewMemberListView();
			}
			anm.Dispose();
		}
		
		
		void OnlyAMappingRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			
			// Mapping A's combo box is enabled for "only A" or "both", and B's for "only B" or
			// "both", so choosing both enables both boxes.
			MappingAComboBox.Enabled = OnlyAMappingRadioButton.Checked || BothMappingRadioButton.Checked;
			MappingBComboBox.Enabled = OnlyBMappingRadioButton.Checked || BothMappingRadioButton.Checked;
			
			RenewMemberListView();
		}
		void OnlyBMappingRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// Shares the A handler, because its enabling rule already covers both buttons.
			OnlyAMappingRadioButtonCheckedChanged(sender, e);
		}
		/// <summary>
		/// Stores the new session id and the users list from a response, then hands off to
		/// ProcessUser. The casts throw if "users" or "admin_types" holds a value of another type.
		/// </summary>
		private void ReadMemberFromResult(HandleWebWeaverWebServiceResponse result){
			ConfigurationClass.WebweaverConfiguration.sessionId = (string) result.GetParameterValueFromHashTable("session_id");
			this.userArrayList = ((System.Collections.ArrayList)result.GetParameterValueFromHashTable("users")).Cast<System.Collections.Hashtable>().ToList();
			
			
			// The role list is built from "admin_types" only when none is cached, so clearing
			// RoleEntryList beforehand forces a rebuild.
			if(RoleEntry.RoleEntryList == null){
				RoleEntry.CreateRoleList(((System.Collections.ArrayList)result.GetParameterValueFromHashTable("admin_types")).Cast<int>().ToList());
			}
			
			ProcessUser();
		}

		
		/// <summary>
		/// Reloads the current institution: clears the caches, fetches members, rebuilds the filter
		/// with the no-filter entry and the role names, then renews the view and the status strip.
		/// Any exception removes the selected institution from the combo box and selects entry 0.
		/// </summary>
		void RenewMemberListItemClicked(object sender, EventArgs e)
		{
			try{
				SetMainStatusBarText(MideTec.WebweaverResources.GetString("Admin.ReadNewInstitutionData.Text"));
				
				WebweaverUser.MappingList = null;
				WebweaverUser.MaxBaseRightsList = null;
				RoleEntry.RoleEntryList = null;
				WebweaverUser.MaxQuotasList = null;
				WebweaverUserList = null;
				// The result is not checked here; a null RoleEntryList makes the loop below throw,
				// which the catch handles.
				GetMemberList(0,false);
				
				FilterComboBox.Items.Clear();
				FilterComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.MainForm.NoFilter.Text"));
				
				foreach (RoleEntry re in RoleEntry.RoleEntryList) {
					FilterComboBox.Items.Add(re.RoleName);
				}
				FilterComboBox.SelectedIndex = 0;
				
				RenewMemberListView();
				MainStatusStripRefresh();
			}
			catch(Exception){
				InstitutionComboBox.Items.Remove(InstitutionComboBox.SelectedItem);
				InstitutionComboBox.SelectedIndex = 0;
			}
		}
		
		void SearchMemberListMenuItemClicked(object sender, EventArgs e)
		{
			SearchMember sm = new SearchMember();
			// The search is restricted to earlier results when the filter currently shows the
			// search-results entry.
			if(FilterComboBox.SelectedItem.ToString() == MideTec.WebweaverResources.GetString("Admin.MainForm.SearchResults.Text")){
				sm.SearchInSearchResults = true;
			}
			sm.SetForm();
			sm.ShowDialog();
			
			sm.Dispose();
		}
		
		void WithoutMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			// Both mapping combo boxes stay disabled while the without-mapping option is checked.
			MappingAComboBox.Enabled = !WithoutMappingRadioButton.Checked;
			MappingBComboBox.Enabled = !WithoutMappingRadioButton.Checked;
		}
		
		
		/// <summary>
		/// Deletes users in one batched request. Regular members each get a delete_user call, while
		/// external members are handed to EraseExternalUsers after a successful response. The
		/// method returns false on every path, success included.
		/// </summary>
		private bool DeleteUsers(List<WebweaverUser> deleteList){
			Cursor.Current = Cursors.WaitCursor;
			
			SetMainStatusBarText(MideTec.WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			
			List<WebweaverUser> deleteListWebweaverUser = new List<WebweaverUser>();
			List<WebweaverUser> deleteListExternalUser = new List<WebweaverUser>();
			// Splits the users by IsExternalMember; only non-external users become calls in the
			// server request.
			for (int i = 0; i < deleteList.Count; i++) {
				WebweaverUser wu = deleteList[i];
				
				if(wu.IsExternalMember == false){
					deleteListWebweaverUser.Add(wu);
				}
				else{
					deleteListExternalUser.Add(wu);
				}
			}
			
			
			try{
				string[][][] parameters;
				// Three fixed slots precede the per-user calls, so two regular users give an array
				// of five.
				parameters = new string[3+deleteListWebweaverUser.Count][][];
				parameters[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
				parameters[1] = MideTec.DataTypes.SetOptions(string.Empty);
				parameters[2] = MideTec.DataTypes.SetFocus("administration",Plugin.PluginClass.Institution);
				
				for (int i = 0; i < deleteListWebweaverUser.Count; i++) {
					WebweaverUser wu = deleteListWebweaverUser[i];
					// Returns before any request is sent if the institution's own login is in the
					// list, so nothing is deleted then.
					if(wu.Login == Plugin.PluginClass.Institution) {
						MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NoDeleteOfInstitution.Text"),
						                MideTec.WebweaverResources.GetString("Admin.NoDeleteOfInstitution.Title"),
						                MessageBoxButtons.OK,MessageBoxIcon.Stop);
						return false;
					}
					parameters[3+i] = new string[][]{new string[]{"method","delete_user"},
						new string[]{"login",wu.Login}};
				}
				
				PriveTix.WebServiceCaller xmlRpcRequest = new PriveTix.WebServiceCaller();
				
				PriveTix.HandleWebWeaverWebServiceResponse responseParameters
					= new PriveTix.HandleWebWeaverWebServiceResponse(
					(System.Collections.Hashtable)xmlRpcRequest.RequestFunctionFromWebServiceResultObject(parameters));
				
				
				// On success the deleted users leave the cached list, and the external logins are
				// collected for erasure.
				if(responseParameters.GetParameterBoolFromHashTable("result") == true){
					ConfigurationClass.WebweaverConfiguration.sessionId = (string)responseParameters.GetParameterValueFromHashTable("session_id");
					
					for (int i = 0; i < deleteListWebweaverUser.Count; i++) {
						WebweaverUserList.Remove(deleteListWebweaverUser[i]);
					}
					
					List<string> externalUserLoginList = new List<string>();
					for (int i = 0; i < deleteListExternalUser.Count; i++) {
						externalUserLoginList.Add(deleteListExternalUser[i].Login);
					}
					EraseExternalUsers(externalUserLoginList,1);
					
					// The pause follows the transmission here and also before the batch is sent
					// again on RETRY.
					Thread.Sleep(waitTimeAfterTransmission);
					
					Cursor.Current = Cursors.Default;
					SetMainStatusBarText(MideTec.WebweaverResources.GetString("Admin.Ready.Text"));
				}
				else{
					// RETRY means the server ran only part of the batch. The number of OK calls
					// minus the three fixed slots is how many deletions succeeded: 7 OK calls
					// leave 4 done. Those 4 leave the cache and the list, and the rest is sent
					// again.
					if(responseParameters.GetParameterValueFromHashTable("result").ToString() == "RETRY"){
						ConfigurationClass.WebweaverConfiguration.sessionId = (string)responseParameters.GetParameterValueFromHashTable("session_id");
						int okItemsCount = responseParameters.GetNumberOfOKCalledFunctions() - 3;
						
						for (int i = 0; i < okItemsCount; i++) {
							WebweaverUserList.Remove(deleteListWebweaverUser[i]);
						}
						
						deleteListWebweaverUser.RemoveRange(0, okItemsCount);
						
						Thread.Sleep(waitTimeAfterTransmission);
						// The external members are passed along again, so they are erased by the
						// call that finally returns true.
						deleteListWebweaverUser.AddRange(deleteListExternalUser);
						// The recursive call splits the list again by IsExternalMember, so the
						// appended external members go back to the external list rather than into
						// the request.
						return DeleteUsers(deleteListWebweaverUser);
					}
					else if(responseParameters.GetParameterValueFromHashTable("result").ToString() == "ERROR"
					        || responseParameters.GetParameterValueFromHashTable("result").ToString() == "FATAL"){
						
						Cursor.Current = Cursors.Default;
						MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)responseParameters.GetParameterValueFromHashTable("error")),
						                MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
			}
			catch(Exception){
				// Any exception, including a failed cast of the response, shows the generic
				// connection failure.
				Cursor.Current = Cursors.Default;
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
				                MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			
			Cursor.Current = Cursors.Default;
			return false;
		}
		
		void HelpMenuItemClicked(object sender, EventArgs e)
		{
			
			int dots = 0;
			string domainName = string.Empty;
			
			for (int i = 0; i < WebweaverConfigurationClass.ServerAddress.Length; i++) {
				if(WebweaverConfigurationClass.ServerAddress[i].ToString() == "."){
					dots++;
				}
			}
			
			if(dots > 1){
				domainName = WebweaverConfigurationClass.ServerAddress;
				
				domainName = domainName.Remove(0, domainName.IndexOf(".")+1);
			}
			
			
			
			
			
			domainName = "www." + domainName;
			
			
			if(ConfigurationClass.SingleServerAuthentification.IsInSystem == false){
				domainName = "www.groupware-portal.example";
			}
			
			// Windows uses the built-in HelpViewer form; other systems start an external process.
			if(WebweaverConfigurationClass.osVersion == "Windows"){
				HelpViewer helpViewer = new HelpViewer();
				helpViewer.LoadHelpFromLocation("https://"+domainName+"/wws/399425.php?sid="+ConfigurationClass.WebweaverConfiguration.sessionId);
				helpViewer.Show();
			}
			else {
				string ver = Environment.OSVersion.ToString();
				
				// macOS opens the page with "open"; other systems call "firefox".
				if (WebweaverConfigurationClass.osVersion == "MacOS") {
					Process helpViewer = new Process();
					helpViewer.StartInfo.FileName = "open";
					helpViewer.StartInfo.Arguments = "https://"+domainName+"/wws/399425.php?sid="
						+ ConfigurationClass.WebweaverConfiguration.sessionId;
					helpViewer.StartInfo.UseShellExecute = true;
					helpViewer.Start();
					return;
				}
				else {
					Process helpViewer = new Process();
					helpViewer.StartInfo.FileName = "firefox";
					helpViewer.StartInfo.Arguments = "https://"+domainName+"/wws/399425.php?sid="
						+ ConfigurationClass.WebweaverConfiguration.sessionId;
					helpViewer.StartInfo.UseShellExecute = true;
					// Start failures are ignored on this path, so nothing appears if the browser
					// cannot be started; the macOS path has no such catch.
					try{
						helpViewer.Start();
					}
					catch(Exception){
					}
					return;
				}
			}
		}

		
		/// <summary>
		/// Requires the "admin_admin" right. Collects the logins of all selected rows and refuses
		/// if any of them has role number 16, 18 or 19. For each login it then adds only the chosen
		/// groups and classes the user is not yet a member of, and skips users who already belong
		/// to all of them.
		/// </summary>
		void InsertSeveralMembersIntoGroupOrClassMenuItemClicked(object sender, EventArgs e)
		{
			if(AdminRightInActualInstitution != "admin_admin"){
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"),
				                MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			bool allUsersChangeable = true;
			ListView.SelectedListViewItemCollection selectedItems = memberListView.SelectedItems;
			List<string> selectedUsersList = new List<string>();
			
			foreach (ListViewItem item in selectedItems) {
				ListViewItem.ListViewSubItemCollection listViewSubItemCollection;
				listViewSubItemCollection = item.SubItems;
				
				string login = listViewSubItemCollection[1].Text;
				//removing the login brackets
				login = login.Substring(login.IndexOf("{") + 1);
				login = login.TrimEnd(new char[]{'}'});
				
				selectedUsersList.Add(login);
				
				// The loop does not stop at the first match, so every cached entry with this login
				// is checked.
				foreach (WebweaverUser user in WebweaverUserList) {
					if(user.Login == login && (user.RoleNumber == 18 || user.RoleNumber == 19 || user.RoleNumber == 16)) {
						allUsersChangeable = false;
					}
				}
			}
			
			if(allUsersChangeable == false) {
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.MainForm.FunctionNotAvaiableForSelectedGroupsClassesInstitution.Text"),
				                MideTec.WebweaverResources.GetString("Admin.MainForm.FunctionNotAvaiableForSelectedGroupsClassesInstitution.Title"),
				                MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			
			
			using(SelectSeveralGroupsOrClasses selectSeveralGroups = new SelectSeveralGroupsOrClasses()){
				if(selectSeveralGroups.ShowDialog() == DialogResult.OK){
					Cursor.Current = Cursors.WaitCursor;
					
					for (int i = 0; i < selectedUsersList.Count; i++) {
						
						// A fresh copy for each user keeps the removals made for one user from
						// affecting the next.
						List<string> memberOfGroupsAndClasses = new List<string>();
						memberOfGroupsAndClasses.AddRange(selectSeveralGroups.SelectedGroupsAndClasses);
						
						List<UserMembershipEntry> listUserMembershipEntry = WebweaverUser.GetUserMemberInformation(selectedUsersList[i]);
						
						foreach (UserMembershipEntry ume in listUserMembershipEntry) {
							//Wenn der User bereits Mitglied ist, dann brauch er natürlich nicht mehr
							if(selectSeveralGroups.SelectedGroupsAndClasses.Contains(ume.MemberOfLogin)){
								memberOfGroupsAndClasses.Remove(ume.MemberOfLogin);
							}
						}
						
						if(memberOfGroupsAndClasses.Count > 0){
							InsertSeveralUsersIntoGroupsOrClasses(selectedUsersList[i], memberOfGroupsAndClasses);
						}
					}
					
					Cursor.Current = Cursors.Default;
				}
				else{
					selectSeveralGroups.Dispose();
					return;
				}
			}
		}

		
		/// <summary>
		/// Requires "admin_admin". Collects the selected users found in the cached list, and
		/// refuses if the selection includes the logged-in user, mixes role numbers, includes role
		/// 16 or includes an external member. Otherwise it opens a dialog seeded with one user's
		/// role and mappings and applies the chosen mappings to all collected logins.
		/// </summary>
		void ChangeMappingsForSelectedMembersMenuItemClicked(object sender, EventArgs e)
		{
			if(AdminRightInActualInstitution != "admin_admin"){
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"),
				                MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			//Bool for checking if an external member is selected
			bool isExternalMember = false;
			
			int roleNumber = 0;
			int mappingA = 0;
			int mappingB = 0;
			List<int> roleNumberList = new List<int>();
			List<string> userList = new List<string>();
			
			ListView.SelectedListViewItemCollection selectedItems = memberListView.SelectedItems;
			
			foreach (ListViewItem item in selectedItems) {
				ListViewItem.ListViewSubItemCollection listViewSubItemCollection = item.SubItems;
				
				string login = listViewSubItemCollection[1].Text;
				//removing the login brackets
				login = login.Substring(login.IndexOf("{") + 1);
				login = login.TrimEnd(new char[]{'}'});
				
				foreach (WebweaverUser user in WebweaverUserList) {
					if(user.Login == login){
						userList.Add(user.Login);
						// These three values are overwritten on each match, so the last matched
						// user's role and mappings seed the dialog.
						roleNumber = user.RoleNumber;
						mappingA = user.MappingANumber;
						mappingB = user.MappingBNumber;
						
						//Adding the roleNumber to a List
						roleNumberList.Add(user.RoleNumber);
						
						// This check returns at once, before the role and external-member checks
						// below.
						if(user.Login == ConfigurationClass.WebweaverConfiguration.username){
							MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.CannotChangeMappingForHimself.Text"),
							                MideTec.WebweaverResources.GetString("Admin.CannotChangeMappingForHimself.Title"),
							                MessageBoxButtons.OK,MessageBoxIcon.Information);
							return;
						}
						
						//Checking if the user is an external member
						if(user.IsExternalMember == true){
							isExternalMember = true;
						}
						break;
					}
				}
			}
			
			// Comparing each role with the one before it finds any mix: roles 5, 5, 7 fail at the
			// third. Rows whose login is not in the cache add neither a role nor a login.
			for (int i = 1; i < roleNumberList.Count; i++) {
				int actualRoleValue = roleNumberList[i-1];
				int nextRoleValue = roleNumberList[i];
				
				if(actualRoleValue.ToString() !=  nextRoleValue.ToString()){
					
					MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.DifferentRolesSelected.Text"),
					                MideTec.WebweaverResources.GetString("Admin.DifferentRolesSelected.Title"),
					                MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			
			
			if(roleNumberList.Contains(16)){
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.MappingsCannotChangedForInstitutions.Text"),
				                MideTec.WebweaverResources.GetString("Admin.MappingsCannotChangedForInstitutions.Title"),
				                MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			
			if(isExternalMember == true){
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ExternalMembersCannotGetMappings.Text"),
				                MideTec.WebweaverResources.GetString("Admin.ExternalMembersCannotGetMappings.Title"),
				                MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			
			ChangeMappingsForSeveralUsers mappingsForSeveralUsers = new ChangeMappingsForSeveralUsers(roleNumber,mappingA,mappingB);
			if(mappingsForSeveralUsers.ShowDialog() == DialogResult.OK){
				ChangeMappingsForSeveralMembers(mappingsForSeveralUsers.MappingANumber,
				                                mappingsForSeveralUsers.MappingBNumber,userList);
				mappingsForSeveralUsers.Dispose();
				
			}
			else{
				mappingsForSeveralUsers.Dispose();
				return;
			}
		}
		
		/// <summary>
		/// Sends one set_user call per login, carrying both mapping numbers, after the three fixed
		/// slots. On success the changed users are replaced in the cache by the returned copies and
		/// the view is renewed. RETRY sends the whole list again. RESUME keeps the users already
		/// done and sends the rest. The method returns false on every path.
		/// </summary>
		private bool ChangeMappingsForSeveralMembers(int mappingA, int mappingB, List<string> selectedLoginList){
			
			
			SetMainStatusBarText(MideTec.WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			
			Cursor.Current = Cursors.WaitCursor;
			try{
				string[][][] parameters;
				parameters = new string[3+selectedLoginList.Count][][];
				parameters[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
				parameters[1] = MideTec.DataTypes.SetOptions(string.Empty);
				parameters[2] = MideTec.DataTypes.SetFocus("administration",Plugin.PluginClass.Institution);
				
				// The slot index starts after the session, options and focus slots.
				int count = 3;
				for (int i = 0; i < selectedLoginList.Count; i++) {
					
					parameters[count] = new string[][]{
						new string[]{"method","set_user"},
						new string[]{"login",selectedLoginList[i]},
						new string[]{"mapping1",mappingA.ToString()},
						new string[]{"mapping2",mappingB.ToString()}
						
					};
					count++;
				}
				
				PriveTix.WebServiceCaller xmlRpcRequest = new PriveTix.WebServiceCaller();
				
				PriveTix.HandleWebWeaverWebServiceResponse responseParameters
					= new PriveTix.HandleWebWeaverWebServiceResponse(
					(System.Collections.Hashtable)xmlRpcRequest.RequestFunctionFromWebServiceResultObject(parameters));
				
				
				if(responseParameters.GetParameterBoolFromHashTable("result") == true){
					
					ConfigurationClass.WebweaverConfiguration.sessionId = (string)responseParameters.GetParameterValueFromHashTable("session_id");
					
					// Removing a user here and adding the server's copy below replaces the stale
					// cache entry; the break right after Remove stops the foreach, which would
					// otherwise throw because the list changed.
					foreach (string login in selectedLoginList) {
						foreach (WebweaverUser wu in WebweaverUserList) {
							if(login == wu.Login){
								WebweaverUserList.Remove(wu);
								break;
							}
						}
					}
					
					System.Collections.Hashtable parameter = null;
					string keyString = null;
					
					// Tries keys "user_0" up to one below the number of returned parameters. A key
					// that is missing or not a Hashtable throws or fails the type test and is
					// skipped by the empty catch, so other parameters are passed over.
					for (int i = 0; i  < responseParameters.GetNumberOfReturnedParameters(); i++) {
						
						//Filtert \"users\" als Parameter Aus
						try{
							if(responseParameters.GetParameterValueFromHashTable("user_"+i).GetType() == typeof(System.Collections.Hashtable)){
								keyString = "user_"+i;
								
								parameter = (System.Collections.Hashtable)responseParameters.GetParameterValueFromHashTable(keyString);
								
								WebweaverUser wu = new WebweaverUser(parameter);
								AddWebweaverUser(wu);
							}
						}
						catch(Exception){
						}
					}
					
					RenewMemberListView();
				}
				else{
					if(responseParameters.GetParameterValueFromHashTable("result").ToString() == "RETRY"){
						
						ChangeMappingsForSeveralMembers(mappingA,mappingB, selectedLoginList);
					}
					
					//Fortsetzen
					if(responseParameters.GetParameterValueFromHashTable("result").ToString() == "RESUME"){
						ConfigurationClass.WebweaverConfiguration.sessionId = (string)responseParameters.GetParameterValueFromHashTable("session_id");
						
						// The OK count minus the three fixed slots is how many logins the server
						// finished; those users leave the cache before the returned copies are
						// added.
						for (int i = 0; i < responseParameters.GetNumberOfOKCalledFunctions()-3; i++) {
							foreach (WebweaverUser wu in WebweaverUserList) {
								if(selectedLoginList[i] == wu.Login){
									WebweaverUserList.Remove(wu);
									break;
								}
							}
						}
						
						
						System.Collections.Hashtable parameter = null;
						string keyString = null;
						
						// count is reused here to count the users actually returned, and that many
						// logins are removed from the front of the list before it is sent again.
						count = 0;
						for (int i = 0; i  < responseParameters.GetNumberOfReturnedParameters(); i++) {
							//Filtert \"users\" als Parameter Aus
							try{
								if(responseParameters.GetParameterValueFromHashTable("user_"+i).GetType() == typeof(System.Collections.Hashtable)){
									keyString = "user_"+i;
									
									parameter = (System.Collections.Hashtable)responseParameters.GetParameterValueFromHashTable(keyString);
									
									WebweaverUser wu = new WebweaverUser(parameter);
									AddWebweaverUser(wu);
									count ++;
								}
							}
							catch(Exception){
							}
						}
						
						// RemoveRange changes the caller's list in place, because the same list
						// object is passed to the recursive call.
						selectedLoginList.RemoveRange(0, count);
						ChangeMappingsForSeveralMembers(mappingA,mappingB, selectedLoginList);
						
					}
					if(responseParameters.GetParameterValueFromHashTable("result").ToString() == "ERROR"
					   || responseParameters.GetParameterValueFromHashTable("result").ToString() == "FATAL"){
						
						Cursor.Current = Cursors.Default;
						MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)responseParameters.GetParameterValueFromHashTable("error")),
						                MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
			}
			catch(Exception){
				Cursor.Current = Cursors.Default;
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
				                MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			
			Cursor.Current = Cursors.Default;
			SetMainStatusBarText(MideTec.WebweaverResources.GetString("Admin.Ready.Text"));
			return false;
		}
	}
}
