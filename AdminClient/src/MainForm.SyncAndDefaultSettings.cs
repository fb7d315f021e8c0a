/*
 * Handles the main admin form's member-list actions: adding one user to several groups or classes
 * in one web-service batch, importing members from a database table, opening the synchronisation
 * and default-settings dialogs, copying logins to the clipboard, and handling list keys and
 * filters. Each web-service batch starts with a session entry and an options entry. The session id
 * in the response replaces the stored one before any resend. Handlers that act on list rows take
 * the login from the second column's text between braces. The sync filter radio buttons set
 * syncFilter first, because RenewMemberListView reads it when rebuilding the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Plugin;
using PriveTix;
using MideTec;
using ImportExport;
using System.Data.OleDb;

namespace AdminClient {
    /// <summary>
    /// Main administration form.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form {
		// maximum number of login names transmitted in an argument of a webService function-call
		public static int maxNumberOfLoginsForTransmission=18;
		
		// time to wait after ending the transmission to the web-server
		public static int waitTimeAfterTransmission = 850;
		
		/// <summary>
		/// A single static generator, shared by every MainForm instance.
		/// </summary>
		public static OwnPasswordGenerator ownPasswordGenerator=new OwnPasswordGenerator();
		
        /// <summary>
        /// Sends one batch that joins the login to every listed group or class, and returns true
        /// only when the server reports a boolean success. RETRY resends the same list through
        /// recursion. RESUME trims the list and then recurses. ERROR and FATAL show the server's
        /// error message. Any other text result falls through to false without a message. The list
        /// is changed in place, so the caller sees the trimmed list afterwards.
        /// </summary>
        private bool InsertSeveralUsersIntoGroupsOrClasses(string login, List<string> insertGroupsOrClassesList)
        {
			SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			try {
				// Two header entries plus a focus/join pair for each target, e.g. 3 groups give
				// 2+3*2 = 8 entries.
				string[][][] carrierArray=new string[2+insertGroupsOrClassesList.Count*2][][];
				carrierArray[0]=DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
				carrierArray[1]=DataTypes.SetOptions("");
				// Slot index starting after the two header entries; each target fills slots i and
				// i+1, so 3 groups use slots 2 to 7.
				int i=2;
				for (int loop=0;loop<insertGroupsOrClassesList.Count;loop++) {
					// The focus entry must come before its join entry so that the join applies to
					// that group or class.
					carrierArray[i]=DataTypes.SetFocus("administration",insertGroupsOrClassesList[loop]);
					carrierArray[i+1]=DataTypes.JoinUser(login);
					i=i+2;
				}
				
				WebServiceCaller webServiceCaller=new WebServiceCaller();
				
				HandleWebWeaverWebServiceResponse responseValue = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(carrierArray));
				
				if (responseValue.GetParameterBoolFromHashTable("result")) {
					// The returned session id is stored before any further call, so later batches
					// carry the current session.
					ConfigurationClass.WebweaverConfiguration.sessionId=(string)responseValue.GetParameterValueFromHashTable("session_id");
					Cursor.Current = Cursors.Default;
					SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
					return true;
				} else {
					// Stored here as well, so that a RETRY or RESUME resend uses the session id
					// the server just returned.
					ConfigurationClass.WebweaverConfiguration.sessionId=(string)responseValue.GetParameterValueFromHashTable("session_id");
					// On failure, "result" is not a boolean, so it is compared as text.
					if (responseValue.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
						return InsertSeveralUsersIntoGroupsOrClasses(login, insertGroupsOrClassesList);
					}
					if (responseValue.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
						// RESUME drops from the front of the list one entry per group whose focus and
						// join both succeeded: the reported count of successful functions minus the 2
						// header calls, halved; a count of 5 removes 1. This shortens the caller's
						// list in place.
						for (int loop=0;loop<(responseValue.GetNumberOfOKCalledFunctions()-2)/2;loop++) {
							insertGroupsOrClassesList.RemoveAt(0);
						}
						return InsertSeveralUsersIntoGroupsOrClasses(login, insertGroupsOrClassesList);
					}
					if (responseValue.GetParameterValueFromHashTable("result").ToString() == "ERROR" || responseValue.GetParameterValueFromHashTable("result").ToString() == "FATAL") {
						Cursor.Current = Cursors.Default;
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)responseValue.GetParameterValueFromHashTable("error")),WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
			} catch(Exception)	{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),WebweaverResources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			// Reached after a failure, so the status bar returns to ready as on success.
			Cursor.Current = Cursors.Default;
			SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
			return false;
		}

		public void ImportODBCMenuItemClicked(object sender, EventArgs e)
		{
          	 string selectedInstitutionLogin=string.Empty;
			
			 // Finds the entry whose full name equals the combo box's display text; when several
			 // match, the last one wins.
			 foreach (MemberOfInstitutionEntry memberEntry in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList) {
				 if (memberEntry.FullName==InstitutionComboBox.SelectedItem.ToString()) {
					 selectedInstitutionLogin=memberEntry.Login;
                  }
             }

             // The standard licence check runs first, and the premium check only if it fails;
             // either one passing lets the import continue.
             bool licenceOk=LicenseKey.LicenceCheck(ConfigurationClass.WebweaverConfiguration.username);
             if (!licenceOk) {
                 licenceOk=WebweaverConfigurationClass.LicenceCheckPremium(ConfigurationClass.WebweaverConfiguration.username);
             }
             if (!licenceOk) {
                 MessageBox.Show(WebweaverResources.GetString("Admin.NoLicensesForInstitutionFound.Text"), WebweaverResources.GetString("Admin.NoLicensesForInstitutionFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                 return;
             }
			
             // A rights value of exactly "admin" is refused for this function; any other value
             // continues.
             if (AdminRightInActualInstitution=="admin") {
                 MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                 return;
             }

                ImportMemberDialog importMemberDialog=null;
                OleDbConnection msSqlOleDbConnection=null;
                SelectODBCTable selectODBCTable=null;
                OpenFileDialog openMdbFileDialog = new OpenFileDialog();
                openMdbFileDialog.Filter = "Access DB (*.mdb)|*.mdb";
                // Nothing is opened unless the file dialog is confirmed with OK.
                if (openMdbFileDialog.ShowDialog() == DialogResult.OK) {
                    try  {
                        msSqlOleDbConnection=OleDBMSSQL.OpenMSSQLDataBase("dbserver.example", "<user>","<password>", "<database>");
                        
                        selectODBCTable = new SelectODBCTable(msSqlOleDbConnection);
						
                        string tableName=string.Empty;
                        // On OK the table name is read before the table dialog is disposed. On
                        // cancel the dialog is disposed and the connection closed before
                        // returning, because the catch block is not reached on that path.
                        if (selectODBCTable.ShowDialog() == DialogResult.OK) {
                            tableName=selectODBCTable.TableComboBox.SelectedItem.ToString();
                            selectODBCTable.Dispose();
                        } else {
                            selectODBCTable.Dispose();
                            msSqlOleDbConnection.Close();
                            return;
                        }

                        // All rows are read into memory before the connection is closed, so the
                        // import dialog works without an open connection.
                        List<List<string>> readResult=MdbOldb.GetAllTableRowsOfODBCConnection(tableName, msSqlOleDbConnection);
                        msSqlOleDbConnection.Close();

                        ImportExport.WebWeaverUserListTable readMemberList=new ImportExport.WebWeaverUserListTable(readResult);
                        if (readMemberList!=null) {
                            importMemberDialog=new ImportMemberDialog(readMemberList);
                            // The dialog fills its list view when constructed; an empty view means
                            // no importable rows, so only an information box is shown.
                            if (importMemberDialog.MemberListView.Items.Count==0) {
                                MessageBox.Show(WebweaverResources.GetString("Admin.NoMembersForImportFound.Text"), WebweaverResources.GetString("Admin.NoMembersForImportFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            } else {
                                if(importMemberDialog.ShowDialog() == DialogResult.OK) {
                                    // The member list is rebuilt only when the import dialog ends
                                    // with OK.
                                    RenewMemberListView();
                                }
                            }
                        } else {
                            if (importMemberDialog.ErrorLine==-1) {
                                MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailure.Text"), WebweaverResources.GetString("Admin.ImportFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            } else {
								MessageBox.Show(importMemberDialog.ErrorLine.ToString());
                            }
                        }
                        openMdbFileDialog.Dispose();
                        if (importMemberDialog!=null) importMemberDialog.Dispose();
                    } catch (Exception)	 {
                        if (selectODBCTable!=null) selectODBCTable.Dispose();
                        if (msSqlOleDbConnection!=null) msSqlOleDbConnection.Close();
						if (!ImportErrorHandled) {
							MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailure.Text"), WebweaverResources.GetString("Admin.ImportFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
                        openMdbFileDialog.Dispose();
                        if (importMemberDialog!=null) importMemberDialog.Dispose();
                    }
              }
		}
		
		/// <summary>
		/// Synchronisation is refused for the rights value "admin", and also when the main user has
		/// a non-empty Uid without '@'. A user missing from the dictionary, or one with an empty
		/// Uid, passes.
		/// </summary>
		private void SynchronizeMemberListMenuItemClicked(object sender, EventArgs e)
		{
             if (AdminRightInActualInstitution=="admin") {
                 MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                 return;
             }

			string mainUsername=ConfigurationClass.WebweaverConfiguration.username;
			
			if (WebweaverUserDictionary.ContainsKey(mainUsername)) {
				WebweaverUser mainUser=WebweaverUserDictionary[mainUsername];
				if (!string.IsNullOrEmpty(mainUser.Uid)) {
					if (!mainUser.Uid.Contains("@")) {
						MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelection.SyncNotPosible.Text"), WebweaverResources.GetString("Admin.LusdSynchronizeSelection.SyncNotPosible.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
                    }
                }
			}

			LusdSynchronizeSelection=new LusdSynchronizeSelection();
            // Only an OK result reloads the members from the server and then rebuilds the view.
            if (LusdSynchronizeSelection.ShowDialog()==DialogResult.OK) {
                GetMemberList(0,false);
                RenewMemberListView();
            }
		}
		
		/// <summary>
		/// Copies the login of each selected row, one per line, with a newline after the last one
		/// as well. With nothing selected, the clipboard is left untouched.
		/// </summary>
		private void CopyLoginNamesToClipboardMenuItemClicked(object sender, EventArgs e)
		{
			List<string> loginsOfSelectedListItems=new List<string>();
			string loginsForClipBoard=string.Empty;
			
			 System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems=this.memberListView.SelectedItems;
			 if (selectedItems.Count>0) {
				 foreach (ListViewItem item in selectedItems) {
					System.Windows.Forms.ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
					string loginString=subItems[1].Text;
					// Keeps the text after the first '{' and trims trailing '}', e.g. "Name {abc}"
					// gives "abc". Without a '{', IndexOf returns -1, so the whole text is kept.
					loginString=loginString.Substring(loginString.IndexOf("{")+1);
					loginString=loginString.TrimEnd(new char[]{'}'});
					loginsOfSelectedListItems.Add(loginString);
				 }
				 
				 for (int loop=0; loop<loginsOfSelectedListItems.Count;loop++) {
					 loginsForClipBoard=loginsForClipBoard+loginsOfSelectedListItems[loop]+Environment.NewLine;
				 }
				 // The clipboard is cleared first so that no other formats stay next to the new
				 // text.
				 Clipboard.Clear();
				 Clipboard.SetText(loginsForClipBoard);
			 }
		}
		
		/// <summary>
		/// Keys act only when at least one row is selected: Return opens the row as a double-click
		/// would, Ctrl+S opens the search, and Delete picks an erase handler.
		/// </summary>
		private void MemberListViewKeyDown(object sender, KeyEventArgs e)
		{
			if (memberListView.SelectedItems.Count>0) {
				if (e.KeyCode==Keys.Return) {
					MemberListViewDoubleClick(sender, new EventArgs());
				} else if (e.KeyCode==Keys.S && e.Control)  {
					SearchMemberListMenuItemClicked(sender, new EventArgs());
				} else if (e.KeyCode==Keys.Delete)  {
					bool existsExternalMember=false;
					// Each selected login is matched against every user. One external member among
					// the selection is enough to send the whole Delete to the external-member
					// erase handler.
					for (int i=0; i<memberListView.SelectedItems.Count;i++) {
						System.Windows.Forms.ListViewItem.ListViewSubItemCollection subItems = memberListView.SelectedItems[i].SubItems;
						string loginString=subItems[1].Text;
						loginString=loginString.Substring(loginString.IndexOf("{")+1);
						loginString=loginString.TrimEnd(new char[]{'}'});
					
						foreach (WebweaverUser user in WebweaverUserList) {
							if (user.Login==loginString) {
								if (user.IsExternalMember) {
									existsExternalMember=true;
								}
							}
						}
					}
					if (existsExternalMember) {
						EraseExternalMemberItemClicked(sender, new EventArgs());
					} else {
						EraseContextMenuItemClicked(sender, new EventArgs());
					}
				}
			}
		}
		
		private void InstitutionDefaultSettingsMenuItemClicked(object sender, EventArgs e)
		{
			DefaultRightsAndQuotes defaultRightsAndQuotes=new DefaultRightsAndQuotes();
			// The dialog result is not checked, so nothing on this form is refreshed afterwards.
			defaultRightsAndQuotes.ShowDialog();
		}
		
		private void GroupOrClassDefaultSettingsMenuItemClicked(object sender, EventArgs e)
		{
			string selectedGroupLogin=string.Empty;
			
			System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems=this.memberListView.SelectedItems;
			
			// With several rows selected, the last one's login is used. With none selected, an
			// empty login is passed to the dialog.
			foreach (ListViewItem item in selectedItems) {
				System.Windows.Forms.ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
				selectedGroupLogin=subItems[1].Text;
				selectedGroupLogin=selectedGroupLogin.Substring(selectedGroupLogin.IndexOf("{")+1);
				selectedGroupLogin=selectedGroupLogin.TrimEnd(new char[]{'}'});
			}
			
			DefaultRightsInGroupsOrClasses defaultRightsInGroupsOrClasses=new DefaultRightsInGroupsOrClasses(selectedGroupLogin);
			defaultRightsInGroupsOrClasses.ShowDialog();
		}

		private void MemberListContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			 // Cancelling the menu when nothing is selected lets its item handlers assume at least
			 // one selected row.
			 if (memberListView.SelectedItems.Count==0) {
				 e.Cancel=true;
			 }
		}
		
		private void ShowAllMembersRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// An empty syncFilter means no filtering; "sync" and "nosync" are set by the other two
			// buttons.
			this.syncFilter=string.Empty;
			RenewMemberListView();
		}

		private void ShowSynchronisedMembersRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			this.syncFilter="sync";
			RenewMemberListView();
		}
		
		private void ShowNotSynchronisedMembersRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			this.syncFilter="nosync";
			RenewMemberListView();
		}

		/// <summary>
		/// Delegate types each shaped for one control operation: the getters return a count, text
		/// or index, and the setters take the value to apply.
		/// </summary>
		private delegate int InstitutionComboBoxItemsCountCallBack();
		private delegate void SetSyncGroupBoxVisibleCallBack(bool syncGroupBoxVisible);
		private delegate string FilterComboBoxSelectedItemCallBack();
		private delegate int FilterComboBoxSelectedIndexCallBack();
		private delegate void ClearMemberListViewItemsCallBack();
		private delegate void AddRangeMemberListViewItemsCallBack(ListViewItem[] allItems);
		private delegate void SortMemberListViewItemsCallBack();
		private delegate void ChangeListViewItemSorterCallBack(ListViewItemComparer itemSorter);
		private delegate void SetNumberOfMembersLabelCallBack(string strLabel);
		private delegate void MainStatusStripRefreshCallBack();
	}
}
