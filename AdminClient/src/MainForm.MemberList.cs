using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PriveTix;
using static PriveTix.ConfigurationClass;
using MideTec;

namespace AdminClient
{
	/// <summary>
	/// Description of MainForm.
	/// </summary>
	public partial class MainForm : Form
	{
		/// <summary>
		/// Reloads the listview with the members of the
		/// selected institution.
		/// </summary>
		public void RenewMemberListView()
		{
			// A new comparer is built from the last sorted column, so the rebuilt list keeps the
			// user's sort order.
			ChangeMemberListViewItemSorter(new ListViewItemComparer(ListViewItemComparer.LastSortedColumn));
			//clear the member listview
			ClearMemberListViewItems();
			ClassMenuItem.Enabled = false;
			GroupMenuItem.Enabled = false;
			GroupsMenuItem.Visible = false;
			ClassesMenuItem.Visible = false;
			ChangeUserMenuItem.Enabled = false;
			EraseMenuItem.Enabled = false;
			EraseExternalMemberMenuItem.Enabled = false;
			InfoMenuItem.Enabled = false;
			ChangeMappingsForSelectedMembersMenuItem.Enabled = false;

			ChangeContextMenuItem.Enabled = false;
			EraseContextMenuItem.Enabled = false;

			CreateNewUserAsSelectedUserMenuItem.Enabled = false;

			List<ListViewItem> itemList = new List<ListViewItem>();
			// This one array is refilled for every row. Each ListViewItem takes the values at the
			// moment it is built, so later refills do not change rows already added.
			string[] subItems = {null, null, null};
			ListViewItem member = null;

			foreach (WebweaverUser user in WebweaverUserList)
			{
				bool synced = true;
				// The sync test runs only when a sync filter is set and the sync box is shown.
				// Otherwise every user counts as synced and no one is skipped here.
				if (!String.IsNullOrEmpty(syncFilter) && SyncGroupBox.Visible) {
					// An empty UidIndex, or one that holds an '@', always counts as not synced.
					if (String.IsNullOrEmpty(user.UidIndex) || user.UidIndex.Contains("@")) {
						synced = false;
					} else {
						// Each part of the login's local part must appear in the normalised
						// UidIndex. For example, the login "anna.mueller@host" splits into "anna"
						// and "mueller". A UidIndex that contains "anna" and "muelle" still counts
						// as synced.
						var uidIndex = MideTec.StringHandler.NormaliseString(user.UidIndex,".");
						// A login without '@' is taken whole as the local part.
						var mail = user.Login.ToLower();
						var mailLocal = mail.IndexOf('@') < 0 ? mail : mail.Substring(0,mail.IndexOf('@'));
						var parts = mailLocal.Split(new char[] {'.','-'});
						foreach (var part in parts) {
							// a part also matches without its last char
							if (part.Length > 1 && !uidIndex.Contains(part) && !uidIndex.Contains(part.Substring(0,part.Length-1))) {
								synced = false;
								break;
							}
						}
					}
					// && binds tighter than ||. The user is skipped when "sync" is chosen and the
					// user is not synced, or when "nosync" is chosen and the user is synced.
					if (syncFilter == "sync" && !synced || syncFilter == "nosync" && synced)
						continue;
				}
				
				// The role filter is checked first. The mapping filters apply only to users whose
				// role equals the chosen filter entry.
				if (user.Role == FilterComboBoxSelectedItem())
				{
					if (MappingAComboBox.Visible)
					{
						try
						{
							if (OnlyAMappingRadioButton.Checked)
							{
								// Index 0 of the mapping box is the "no mapping" entry. It is
								// matched by text, not by id.
								if (MappingAComboBox.SelectedIndex == 0)
								{
									if (user.MappingA == WebweaverResources.GetString("Admin.NoMapping.Text"))
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
								else
								{
									// Entries after index 0 are MappingEntry objects and are
									// matched by id.
									MappingEntry mappingEntry = (MappingEntry) MappingAComboBox.SelectedItem;
									if (user.MappingANumber == mappingEntry.Id)
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
							}
							else if (OnlyBMappingRadioButton.Checked)
							{
								if (MappingBComboBox.SelectedIndex == 0)
								{
									if (user.MappingB == WebweaverResources.GetString("Admin.NoMapping.Text"))
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
								else
								{
									MappingEntry mappingEntry = (MappingEntry) MappingBComboBox.SelectedItem;
									if (user.MappingBNumber == mappingEntry.Id )
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
							}
						} catch (Exception) {}
						// Casting a selected index of 0 throws, because that item is the textual
						// "none" entry. The catch block below then handles the cases where one or
						// both boxes are set to "no mapping".
						if (BothMappingRadioButton.Checked)
						{
							//filter can throw an exception if we try to cast the first item of combobox items
							//we use none as textual value of the first item of combobox items
							try {
								MappingEntry mappingEntryA = (MappingEntry) MappingAComboBox.SelectedItem;
								MappingEntry mappingEntryB = (MappingEntry) MappingBComboBox.SelectedItem;
								// A negative entry id is compared as 0.
								if (user.MappingANumber == ((mappingEntryA.Id < 0)?0:mappingEntryA.Id))
								{
									if (user.MappingBNumber == ((mappingEntryB.Id < 0)?0:mappingEntryB.Id))
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
								
							} catch (Exception) {
								//test if we have to look for No Mapping at both boxes
								if (MappingBComboBox.SelectedIndex == 0 && MappingAComboBox.SelectedIndex == 0)
								{
									if (user.MappingA == WebweaverResources.GetString("Admin.NoMapping.Text") && user.MappingB == WebweaverResources.GetString("Admin.NoMapping.Text"))
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
								else if (MappingAComboBox.SelectedIndex == 0 && MappingBComboBox.SelectedIndex != 0)
								{
									MappingEntry mappingEntryB = (MappingEntry) MappingBComboBox.SelectedItem;
									if (user.MappingA == WebweaverResources.GetString("Admin.NoMapping.Text") && user.MappingBNumber == mappingEntryB.Id)
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
								else if (MappingBComboBox.SelectedIndex == 0 && MappingAComboBox.SelectedIndex != 0)
								{
									MappingEntry mappingEntryA = (MappingEntry) MappingAComboBox.SelectedItem;
									if (user.MappingB == WebweaverResources.GetString("Admin.NoMapping.Text") && user.MappingANumber == mappingEntryA.Id)
									{
										subItems[0] = user.FullName;
										subItems[1] = user.Login;
										subItems[2] = user.Role;
										member = new ListViewItem(subItems);
										itemList.Add(member);
									}
								}
							}
						}
						// Here the role is compared with the combo box's ToString text, not with
						// FilterComboBoxSelectedItem().
						if (WithoutMappingRadioButton.Checked && (user.Role == FilterComboBox.SelectedItem.ToString()))
						{
							subItems[0] = user.FullName;
							subItems[1] = user.Login;
							subItems[2] = user.Role;
							member = new ListViewItem(subItems);
							itemList.Add(member);
						}
					}
					else
					{
						subItems[0] = user.FullName;
						subItems[1] = user.Login;
						subItems[2] = user.Role;
						member = new ListViewItem(subItems);
						itemList.Add(member);
					}
				}
				else
				{
					// With "no filter" every user whose role did not match is listed. Since no
					// role equals the "no filter" text, this lists all users.
					if (FilterComboBoxSelectedItem() == WebweaverResources.GetString("Admin.MainForm.NoFilter.Text"))
					{
						subItems[0] = user.FullName;
						subItems[1] = user.Login;
						subItems[2] = user.Role;
						member = new ListViewItem(subItems);
						itemList.Add(member);
					}
					// The external filter lists only users flagged as external members, whatever
					// their role.
					if (FilterComboBoxSelectedItem() == WebweaverResources.GetString("Admin.RoleIdExternal.Text"))
					{
						if (user.IsExternalMember)
						{
							subItems[0] = user.FullName;
							subItems[1] = user.Login;
							subItems[2] = user.Role;
							member = new ListViewItem(subItems);
							itemList.Add(member);
						}
					}
				}
			}
			
			ListViewItem[] members = new ListViewItem[itemList.Count];
			//Items must be copied to an array before passing to AddRange() method
			itemList.CopyTo(members);
			AddRangeMemberListViewItems(members);
			
			SortMemberListViewItems();
			
			string memberCountString = WebweaverResources.GetString("Admin.MainForm.NumberOfMembersLabel.Text");
			// %1 is the number of rows shown and %2 is the total number of loaded members. For
			// example, "12 of 340".
			memberCountString = memberCountString.Replace("%1", memberListView.Items.Count.ToString());
			memberCountString = memberCountString.Replace("%2", WebweaverUserList.Count.ToString());
			SetNumberOfMembersLabel(memberCountString);
		}

		/// <summary>
		/// Sets text to the adminstration forms bottom label
		/// to inform the user about status information.
		/// </summary>
		/// <param name="text">Text to show.</param>
		public void SetMainStatusBarText(string text)
		{
			// The text is written to the plugin's admin form, which can be a different instance
			// from this one. This happens only while the plugin state is set.
			if (Plugin.PluginClass.PluginState){
				MainForm adminForm = Plugin.PluginClass.GetAdminForm();
				if (adminForm != null) {
					adminForm.MainStatusBar.Text = text;
				}
			}
			MainStatusStripRefresh();
		}
		
		
		/// <summary>
		/// Shows classes of an pupil.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The System.EventArgs instance containing the event data.</param>
		public void ShowClassesMemberMenuItemClicked(Object sender, EventArgs e)
		{
			if (memberListView.SelectedItems.Count == 0)
			{
				return;
			}

			System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems = memberListView.SelectedItems;

			if (selectedItems.Count > 1)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.MoreThanOneMemberSelected.Text"),
				                WebweaverResources.GetString("Admin.MoreThanOneMemberSelected.Title"));
				return;
			}

			ListViewItem selectedItem = selectedItems[0];
			ListViewItem.ListViewSubItemCollection subItems = selectedItem.SubItems;

			String login = subItems[1].Text;
			// The login is taken from between braces when present. "Name {jdoe}" becomes "jdoe".
			// Without a '{', IndexOf returns -1, so the whole text is kept.
			login = login.Substring(login.IndexOf("{")+1).TrimEnd('}');

			// The dialog opens for the first user whose login matches exactly. If none matches,
			// nothing happens.
			for (int i = 0; i < WebweaverUserList.Count; i++)
			{
				WebweaverUser webweaverUser = (WebweaverUser) WebweaverUserList[i];
				if (webweaverUser.Login == login)
				{
					ShowClassesOrGroups showClassesOrGroups = new ShowClassesOrGroups(webweaverUser);
					showClassesOrGroups.ShowDialog();
					showClassesOrGroups.Dispose();
					break;
				}
			}
		}
		
		/// <summary>
		/// Shows the search results.
		/// </summary>
		/// <param name="searchUsersList">The search users list.</param>
		public void ShowSearchResults(List<WebweaverUser> searchUsersList)
		{
			// The flag stays set while the list and the filter box are changed, and is cleared at
			// the end.
			searchResultsShowing = true;

			ClearMemberListViewItems();
			// The mapping filters do not apply to search results, so their box is hidden.
			MappingGroupBox.Visible = false;

			string[] subItems = {null, null, null};
			ListViewItem member = null;

			List<ListViewItem> itemList = new List<ListViewItem>();
			foreach (WebweaverUser user in searchUsersList)
			{
				subItems[0] = user.FullName;
				subItems[1] = user.Login;
				subItems[2] = user.Role;

				member = new ListViewItem(subItems);
				itemList.Add(member);
			}
			memberListView.Items.AddRange(itemList.ToArray());

			// select the search results entry of FilterComboBox, add it if missing
			bool isResults = false;
			// The "search results" entry is added only once. Later searches just select it again.
			foreach (string item in FilterComboBox.Items) {
				if (item == WebweaverResources.GetString("Admin.MainForm.SearchResults.Text")) {
					isResults = true;
					FilterComboBox.SelectedIndex = FilterComboBox.Items.IndexOf(item);
				}
			}
			if (!isResults) {
				FilterComboBox.Items.Add(WebweaverResources.GetString("Admin.MainForm.SearchResults.Text"));
				FilterComboBox.SelectedIndex = FilterComboBox.Items.Count-1;
			}

			string memberCountString = WebweaverResources.GetString("Admin.MainForm.NumberOfMembersLabel.Text");
			memberCountString = memberCountString.Replace("%1", memberListView.Items.Count.ToString());
			// %2 still counts the full member list, not the search results.
			memberCountString = memberCountString.Replace("%2", WebweaverUserList.Count.ToString());			
			NumberOfMembersLabel.Text = memberCountString;
		
			searchResultsShowing = false;
		}
		
		/// <summary>
		/// Shows groups of an pupil.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The System.EventArgs instance containing the event data.</param>
		public void ShowGroupMemberMenuItemClicked(Object sender, EventArgs e)
		{
			if (memberListView.SelectedItems.Count == 0)
			{
				return;
			}

			System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems = memberListView.SelectedItems;

			if (selectedItems.Count > 1)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.MoreThanOneMemberSelected.Text"),
				                WebweaverResources.GetString("Admin.MoreThanOneMemberSelected.Title"));
				return;
			}

			ListViewItem selectedItem = selectedItems[0];
			ListViewItem.ListViewSubItemCollection subItems = selectedItem.SubItems;

			String login = subItems[1].Text;
			login = login.Substring(login.IndexOf("{")+1).TrimEnd('}');

			for (int i = 0; i < WebweaverUserList.Count; i++)
			{
				WebweaverUser webweaverUser = (WebweaverUser)WebweaverUserList[i];
				if (webweaverUser.Login == login)
				{
					ShowClassesOrGroups showClassesOrGroups = new ShowClassesOrGroups(webweaverUser);
					showClassesOrGroups.ShowDialog();
					showClassesOrGroups.Dispose();
					break;
				}
			}
		}		

		/// <summary>
		/// Deletes the user.
		/// </summary>
		/// <param name="webweaverUser">The webweaver user.</param>
		/// <returns></returns>
		public bool DeleteUser(WebweaverUser webweaverUser)
		{
			// The institution's own login can never be deleted.
			if (webweaverUser.Login == Plugin.PluginClass.Institution)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NoDeleteOfInstitution.Text"),
				                WebweaverResources.GetString("Admin.NoDeleteOfInstitution.Title"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				return false;
			}
			
			Cursor.Current = Cursors.WaitCursor;
			
			
			SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			
			try
			{
				//Fasses Parameter in ein "stringArray" (Array von Strings) zusammen
				string[][][] methodCallObjict = new string[4][][];
				// The request layout is session, options, focus and the method call, in that
				// order.
				methodCallObjict[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				methodCallObjict[1] = DataTypes.SetOptions(string.Empty);
				methodCallObjict[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
				methodCallObjict[3] = new string[2][];
				methodCallObjict[3][0] = new string[] {"method", "delete_user"};
				methodCallObjict[3][1] = new string[] {"login", webweaverUser.Login};

				WebServiceCaller webServiceCaller = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hashtable =
					new HandleWebWeaverWebServiceResponse(webServiceCaller.RequestFunctionFromWebServiceResultObject(methodCallObjict));
				
				//Auswertung der Antwort
				if (hashtable.GetParameterBoolFromHashTable("result") == true)
				{
					// The user is removed from the local list only after the service confirms the
					// deletion.
					WebweaverUserList.Remove(webweaverUser);
					Cursor.Current = Cursors.Default;
					SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
					return true;
				}
				else if (hashtable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
				{
					// The same request is sent again. The recursion goes on for as long as the
					// service answers RETRY.
					return DeleteUser(webweaverUser);
				}
				else if (hashtable.GetParameterValueFromHashTable("result").ToString()  == "ERROR" || hashtable.GetParameterValueFromHashTable("result").ToString()  == "FATAL")
				{
	                Cursor.Current = Cursors.Default;
	                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hashtable.GetParameterValueFromHashTable("error")),
					                WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
				}
			}
			catch (Exception)
			{
				// Exceptions show no message here. Only the status bar is reset and false is
				// returned.
				Cursor.Current = Cursors.Default;
				SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
			}
			
			Cursor.Current = Cursors.Default;
			return false;
		}

		/// <summary>
		/// Deletes an external user or members.
		/// </summary>
		/// <param name="loginList">Login of users to delete.</param>
		/// <param name="modus">If 0, messagebox will be shown, 1 no messagebox.</param>
		/// <returns></returns>
		public bool EraseExternalUsers(List<string> loginList, int modus)
		{
			bool doEraseExternalUsers = false;
			List<string> doEraseExternalUserList = new List<string>();
			// Mode 0 asks about each login separately. Only the confirmed logins are sent.
			if (modus == 0)
			{
				foreach (string login in loginList)
				{
					if (MessageBox.Show(WebweaverResources.GetString("Admin.Erase.ExternalMember.Text").Replace("%1", login),
					                    WebweaverResources.GetString("Admin.Erase.ExternalMember.Title"),
					                    MessageBoxButtons.OKCancel,
					                    MessageBoxIcon.Question) == DialogResult.OK)
					{
						doEraseExternalUserList.Add(login);
						doEraseExternalUsers = true;
					}
				}
			}
			else
			{
				doEraseExternalUsers = true;
				// Mode 1 sends the given list without asking.
				doEraseExternalUserList = loginList;
			}
			// An empty list returns false before any request is sent.
			if (loginList.Count == 0)
			{
				return false;
			}

			if (doEraseExternalUsers)
			{
				try
				{
					//Fasse Parameter von eraseExternalUsers(string[] arrFields) zusammen
					string[][][] methodCallObject = new string[3 + doEraseExternalUserList.Count][][];
					methodCallObject[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
					methodCallObject[1] = DataTypes.SetOptions(string.Empty);
					methodCallObject[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
					for (int i = 0; i < doEraseExternalUserList.Count; i++)
					{
						methodCallObject[3 + i] = DataTypes.LeaveUser(doEraseExternalUserList[i]);
					}

					// Methodenaufruf mit einer beliebigen Anzahl von Parametern
					WebServiceCaller webServiceCaller = new WebServiceCaller();
					HandleWebWeaverWebServiceResponse hashtable =
						new HandleWebWeaverWebServiceResponse(webServiceCaller.RequestFunctionFromWebServiceResultObject(methodCallObject));
				
					//Auswertung der Antwort
					if (hashtable.GetParameterBoolFromHashTable("result") == true)
					{
						foreach (string login in doEraseExternalUserList)
						{
							// The break stops the enumeration right after Remove, so the list is
							// not changed while it is still being iterated.
							foreach (WebweaverUser webweaverUser in WebweaverUserList)
							{
								if (login == webweaverUser.Login)
								{
									WebweaverUserList.Remove(webweaverUser);
									break;
								}
							}
						}
						return true;
					}
					else if (hashtable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
					{
						// The retry uses mode 1 and only the confirmed logins, so the user is not
						// asked again.
						return EraseExternalUsers(doEraseExternalUserList, 1);
					}
					else if (hashtable.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hashtable.GetParameterValueFromHashTable("result").ToString() == "FATAL")
					{
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hashtable.GetParameterValueFromHashTable("error")),
						                WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
						                MessageBoxButtons.OK,
						                MessageBoxIcon.Error);
					}
				}
				catch (Exception)
				{			
					MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
					                WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
				}
			}
			return false;
		}

		/// <summary>
		/// Read all the members (users) names, logins, roles and mappings
		/// from the configured institution.
		/// This list is needed for all the administaration functions in
		/// this class.
		/// </summary>
		/// <param name="offset">At the beginning 0.
		/// If the service answers with RESUME, the method is called
		/// again with the offset returned by the service.
		/// </param>
		/// <param name="bMember">If true all members, not only active ones.</param>
		/// <returns>If true the services returns true.
		/// True means the service answer have got the right format.
		/// That does not sign the correct background/logic of the answer.
		/// </returns>
		public bool GetMemberList(int offset, bool bMember)
		{
			// For initialisation
			if (offset == 0)
			{
				// Offset 0 starts a fresh load. The counters reset and the sync box is shown until
				// the first answer.
				memberCounter = 0;
				notSyncedUser = 0;
				SetSyncGroupBoxVisible(true);
				SetMainStatusBarText(WebweaverResources.GetString("Admin.ReadNewInstitutionData.Text"));
			}
			if (offset == 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				/*
				 * reset user database
				 */
				WebweaverUserList = new List<WebweaverUser>();
				WebweaverUserDictionary = new Dictionary<string, WebweaverUser>();
				WebweaverClassDictionary = new Dictionary<string, WebweaverUser>();
				WebweaverPupilDictionary = new Dictionary<string, WebweaverUser>();
				WebweaverTeacherDictionary = new Dictionary<string, WebweaverUser>();
				
				ClearMemberListViewItems();
			}

			try
			{
				//Fasse Parameter von get_member(string arrFields) zusammen
				string[][][] methodCallObjict = new string[4][][];
				methodCallObjict[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				methodCallObjict[1] = DataTypes.SetOptions(string.Empty);
				methodCallObjict[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
				methodCallObjict[3] = DataTypes.GetUsers(null,offset.ToString(),null,bMember);

				WebServiceCaller webServiceCaller = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hashtable =
					new HandleWebWeaverWebServiceResponse(webServiceCaller.RequestFunctionFromWebServiceResultObject(methodCallObjict));
			
				// Answer evaluation
				if (hashtable.GetParameterBoolFromHashTable("result") == true)
				{
					ReadMemberFromResult(hashtable);
					// The sync box is shown only when some, but not all, members are unsynced.
					SetSyncGroupBoxVisible((notSyncedUser > 0) && (notSyncedUser != memberCounter));
					//fill the list
					RenewMemberListView();
					Cursor.Current = Cursors.Default;
					SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
					return true;
				}
				else if (hashtable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
				{
					// if answer was a RETRY
					return GetMemberList(offset, bMember);
				}
				else if (hashtable.GetParameterValueFromHashTable("result").ToString() == "RESUME")
				{
					// if answer was a RESUME
					
					// read all members of this request
					ReadMemberFromResult(hashtable);
					// The service returns the offset for the next page. It also serves as the
					// progress count shown to the user.
					memberCounter = Convert.ToInt32(hashtable.GetParameterValueFromHashTable("offset"));
					
					// show for the user the progress
					SetMainStatusBarText(WebweaverResources.GetString("Admin.ReadNewInstitutionData.Text") + " " + memberCounter);
					// DoEvents lets the status text repaint between page requests.
					Application.DoEvents();

					// recall this function with the new offset
					return GetMemberList(memberCounter, bMember);
				}
				else if (hashtable.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hashtable.GetParameterValueFromHashTable("result").ToString() == "FATAL")
				{
					// if by the request the background will be detected a "FATAL" OR "ERROR" event
					
				}
			}
			catch (Exception)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
				                WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
			}
			Cursor.Current = Cursors.Default;
			SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
			return false;
		}

		/// <summary>
		/// Event of the mapping radio buttons.
		/// Handled the same way as the OnlyAMappingRadioButton event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The System.EventArgs instance containing the event data.</param>
		void BothMappingRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// This only forwards to the A-mapping handler.
			OnlyAMappingRadioButtonCheckedChanged(sender,e);
		}
		
		/// <summary>
		/// Handles the Click event of the CloseButton control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The System.EventArgs instance containing the event data.</param>
		void CloseButtonClick(object sender, EventArgs e)
		{
			// delete the memory
			WebweaverUser.MappingList = null;
			WebweaverUser.MaxBaseRightsList = null;
			RoleEntry.RoleEntryList = null;
			WebweaverUser.MaxQuotasList = null;
			
			// hide the form
			this.Hide();
			
			// update plugin flag
			Plugin.PluginClass.PluginState = false;
			
			Application.DoEvents();
		}
		
		/// <summary>
		/// Close event of the forms X symbol.
		/// Either resets the lists and releases the form,
		/// or cancels closing and hides the form.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The System.ComponentModel.CancelEventArgs instance containing the event data.</param>
		void CloseWindow(object sender, CancelEventArgs e)
		{
			// When the reset flag is set the close goes ahead and the plugin drops its form
			// reference. Otherwise the close is cancelled and the form is only hidden, so it can
			// be shown again.
			if (Plugin.PluginClass.ResetAdminWindowAfterClosing)
			{
				/*
				 * Reset all Lists if administration window will be deleted!
				 */
				WebweaverUser.MappingList = null;
				WebweaverUser.MaxBaseRightsList = null;
				RoleEntry.RoleEntryList = null;
				WebweaverUser.MaxQuotasList = null;
				
				Plugin.PluginClass.PluginState = false;
				
				// delete the administrationForm
				Plugin.PluginClass.AdminForm = null;
			}
			else
			{
				e.Cancel = true;
				Plugin.PluginClass.PluginState = false;
				this.Hide();
			}
			
			Application.DoEvents();
		}
		
		/// <summary>
		/// Handles the 'Clone User' item click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The System.EventArgs instance containing the event data.</param>
		void CreateNewUserAsSelectedUserMenuItemClicked(object sender, EventArgs e)
		{
			// The "admin" right may not clone users.
			if (MainForm.AdminRightInActualInstitution == "admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"),
	               		WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"),
					   	MessageBoxButtons.OK,
				    	MessageBoxIcon.Exclamation);
	         	return;
			}
			if (memberListView.SelectedItems.Count == 0)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NoMemberSelected.Text"),
	               		WebweaverResources.GetString("Admin.NoMemberSelected.Title"),
					   	MessageBoxButtons.OK,
				     	MessageBoxIcon.Information);
				return;
			}

			System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems = memberListView.SelectedItems;

			if (selectedItems.Count > 1)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.MoreThanOneMemberSelected.Text"),
				                WebweaverResources.GetString("Admin.MoreThanOneMemberSelected.Title"),
							   	MessageBoxButtons.OK,
				     			MessageBoxIcon.Information);
				return;
			}

			ListViewItem selectedItem = selectedItems[0];
			ListViewItem.ListViewSubItemCollection subItems = selectedItem.SubItems;

			String login = subItems[1].Text;
			// The login is taken from between braces in the same way as in the other handlers.
			login = login.Substring(login.IndexOf("{")+1).TrimEnd('}');

			foreach (WebweaverUser webweaverUser in WebweaverUserList)
			{
				if (webweaverUser.Login == login)
				{
					if (webweaverUser.IsExternalMember)
					{
						MessageBox.Show(WebweaverResources.GetString("Admin.FunctionDisabledForExternalMembers.Text"),
						                WebweaverResources.GetString("Admin.FunctionDisabledForExternalMembers.Title"),
									   	MessageBoxButtons.OK,
				     					MessageBoxIcon.Information);
						return;
					}
					
					// Role number 16 is refused with the institution message.
					if (webweaverUser.RoleNumber == 16)
					{
						MessageBox.Show(WebweaverResources.GetString("Admin.FunctionDisabledForInstitution.Text"),
						                WebweaverResources.GetString("Admin.FunctionDisabledForInstitution.Title"),
									   	MessageBoxButtons.OK,
				     					MessageBoxIcon.Information);
						return;
					}
					
					CloneUser cloneUser = new CloneUser(webweaverUser);

					// The list is rebuilt only when the clone dialog ends with OK.
					if (cloneUser.ShowDialog() == DialogResult.OK)
					{
						RenewMemberListView();
					}
					cloneUser.Dispose();
					
					break;
				}
			}
		}

		/// <summary>
		/// Handles the 'Delete external users' item click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The System.EventArgs instance containing the event data.</param>
		void EraseExternalMemberItemClicked(object sender, EventArgs e)
		{
			// Only the "admin_admin" right may erase external members.
			if (MainForm.AdminRightInActualInstitution != "admin_admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"),
	               		WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"),
					   	MessageBoxButtons.OK,
				    	MessageBoxIcon.Exclamation);
	         	return;
			}
			List<string> loginList = new List<string>();
			foreach (ListViewItem listViewItem in memberListView.SelectedItems)
			{
				ListViewItem.ListViewSubItemCollection subItems = listViewItem.SubItems;
				string login = subItems[1].Text;
				login = login.Substring(login.IndexOf("{")+1).TrimEnd('}');
				loginList.Add(login);
			}
			
			// Mode 0 asks the user to confirm each selected login before anything is sent.
			if (EraseExternalUsers(loginList,0))
			{
				RenewMemberListView();
			}
			
			SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
		}
	}
}
