/*
 * Event handlers of the administration main form: erasing selected members, sorting member list
 * columns, importing members from files or databases, and switching menu items to fit the current
 * selection, plus a routine that turns received user hashtables into WebweaverUser objects. The
 * erase and selection handlers find a member the same way: they take the login from the second
 * column of the selected list view row, between braces, and look it up in WebweaverUserList.
 * ProcessUser is what fills WebweaverUserList and the class, pupil and teacher dictionaries, and
 * it also counts users whose uid does not match their login in notSyncedUser. Erasing needs the
 * right "admin_admin" in AdminRightInActualInstitution, while import is refused for the right
 * "admin" and also needs a license. Import runs in a fixed order: license and right checks, choice
 * of source, a fresh member list, reading into a WebWeaverUserListTable, then ImportMemberDialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MideTec;

namespace AdminClient
{
    //
    //
    // Methods associated to controls:
    //
    //

    public partial class MainForm : Form
    {

        /// <summary>
        /// Erases the members selected in memberListView after confirmation.
        /// </summary>
        public void EraseContextMenuItemClicked(object sender, EventArgs e)
        {
            // Only the right value "admin_admin" may erase members. Any other value, including
            // plain "admin", gets the warning and nothing is deleted.
            if (AdminRightInActualInstitution != "admin_admin")
            {
                MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"),
                WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // With an empty selection the handler does nothing, so it can be wired to a menu item
            // that is still enabled.
            if (memberListView.SelectedItems.Count != 0)
            {
               
                
                System.Windows.Forms.ListView.SelectedListViewItemCollection listViewItems = this.memberListView.SelectedItems;
                
                // More than one selected row uses the bulk path with an optional single
                // confirmation. Exactly one row uses the per-user path below.
                if (listViewItems.Count > 1) // several users were selected
                {
                    // everythingOkay records the answer to the bulk question. Yes gathers every
                    // matching user for batched deletion. No does not cancel: the loop below then
                    // asks about each selected member one at a time.
                    bool everythingOkay = false;
                    if (MessageBox.Show(WebweaverResources.GetString("Admin.EraseAllSelectedMembers.Text"),
                        WebweaverResources.GetString("Admin.EraseAllSelectedMembers.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.Yes)
                    {
                        everythingOkay = true;
                    }
                    // The status text is set before any server call, whatever the answer to the
                    // bulk question was.
                    this.SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithSever.Text"));
                    
                    List<WebweaverUser>
                    temporaryUserList = new List<WebweaverUser>();
                    foreach (System.Windows.Forms.ListViewItem listViewItem in listViewItems)
                    {
                        ListViewItem.ListViewSubItemCollection listViewSubItems = listViewItem.SubItems;
                        
                        // The login is cut out of the display text. For "Doe, Jane {jdoe}" the
                        // Substring after the first "{" gives "jdoe}" and TrimEnd removes the
                        // trailing brace, giving "jdoe". Text without "{" gives IndexOf -1, so
                        // Substring(0) keeps the whole text.
                        String login = listViewSubItems[1].Text;
                        String subItemText = login.Substring(login.IndexOf("{") + 1);
                        login = subItemText.TrimEnd(new Char[1] {'}'});
                        // The loop does not break, so every user in WebweaverUserList with this
                        // login is collected or asked about.
                        foreach(WebweaverUser user in WebweaverUserList)
                        {
                            if (user.Login == login)
                            {
                                if (everythingOkay == true)
                                {
                                    temporaryUserList.Add(user);
                                }
                                else if (MessageBox.Show(WebweaverResources.GetString("Admin.EraseSingleUser.Text1").Replace("%1", login),
                                    WebweaverResources.GetString("Admin.EraseSingleUser.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                   == DialogResult.Yes)
                                {
                                    // On the per-user path each confirmed user is deleted at once
                                    // through DeleteUser, one call per user, and its result is not
                                    // checked here.
                                    this.DeleteUser(user);
                                }
                            }
                        }
                    }
                    // Collected users are sent to DeleteUsers in chunks of at most
                    // maxNumberOfLoginsForTransmission logins. temporarilyUserList holds the chunk
                    // being built.
                    if (everythingOkay == true)
                    {
                        List<WebweaverUser>
                        temporarilyUserList = new List<WebweaverUser>();
                        int limit = temporaryUserList.Count;
                        // Worked example with 5 collected users and a chunk size of 2: i = 0 adds
                        // indices 0 and 1, i = 2 adds 2 and 3, and i = 4 reaches the final-chunk
                        // branch and adds index 4. The next value, i = 6, exceeds 5 and the loop
                        // ends.
                        for (int i = 0; i <= limit; i = i + maxNumberOfLoginsForTransmission)
                        {
                            // This is true when a full chunk would reach past the end of the list,
                            // so only the remaining users from i to the end are taken.
                            if (i + maxNumberOfLoginsForTransmission - 1 >= limit)
                            {
                                for (int j = i; j < temporaryUserList.Count; j++)
                                {
                                     temporarilyUserList.Add(temporaryUserList[j]);
                                }
                            }
                            else
                            {
                                for (int j = i; j < i + maxNumberOfLoginsForTransmission; j++)
                                {
                                     temporarilyUserList.Add(temporaryUserList[j]);
                                }
                            }
                            // Each chunk is sent in its own DeleteUsers call. Clearing afterwards
                            // is needed because the same list object is reused; without it, later
                            // calls would send earlier logins again.
                            this.DeleteUsers(temporarilyUserList);
                            temporarilyUserList.Clear();
                        }
                        
                    }
                    // The list view is rebuilt after the bulk path in every case, even when
                    // nothing was deleted.
                    this.RenewMemberListView();
                }
                else //only one user was selected
                {
                    // Exactly one row is selected here, so index 0 exists.
                    System.Windows.Forms.ListViewItem listViewItem = listViewItems[0];
                    ListViewItem.ListViewSubItemCollection listViewSubItems = listViewItem.SubItems;
                    
                    String login = listViewSubItems[1].Text;
                    String subItemText = login.Substring(login.IndexOf("{") + 1);
                    login = subItemText.TrimEnd(new Char[1] { '}' });
                    foreach(WebweaverUser user in WebweaverUserList)
                    {
                        if (user.Login == login)
                        {
                            if (MessageBox.Show(WebweaverResources.GetString("Admin.EraseSingleUser.Text1").Replace("%1", login),
                                WebweaverResources.GetString("Admin.EraseSingleUser.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                            == DialogResult.Yes)
                            {
                                // The list is renewed and the search stopped only when DeleteUser
                                // returns true. On false, or when the question is answered No, the
                                // loop goes on through the remaining users.
                                if (this.DeleteUser(user) == true)
                                {
                                    this.RenewMemberListView();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts columns in memberListView.
        /// </summary>
        public void ListViewColumnClicked(object sender, ColumnClickEventArgs e)
        {
            // Sorting state lives in static fields of ListViewItemComparer, so it is shared by
            // every list view using this handler. CurrentSortedWay is taken from LastSortedWay
            // before the comparer is built and the sort runs.
            ListViewItemComparer.CurrentSortedWay = ListViewItemComparer.LastSortedWay;
            ListView listView = (ListView)sender;
            // Setting ListViewItemSorter to a comparer for the clicked column, then calling Sort,
            // reorders the items with that comparer.
            listView.ListViewItemSorter = new ListViewItemComparer(e.Column);
            listView.Sort();
            // A second click on the same column flips LastSortedWay. That flipped value becomes
            // CurrentSortedWay on the next click, so repeated clicks on one column alternate the
            // direction.
            if (ListViewItemComparer.LastSortedColumn == e.Column)
            {
                // the same column was clicked as before
                ListViewItemComparer.LastSortedWay = ! ListViewItemComparer.LastSortedWay;
            }
            else
            {
                // A different column resets the stored state after sorting. The next click on this
                // same column then flips LastSortedWay to false.
                ListViewItemComparer.LastSortedWay = true;
                ListViewItemComparer.CurrentSortedWay = false;
            }
            // The column is stored after the sort so the next click can be compared with this one.
            ListViewItemComparer.LastSortedColumn = e.Column;
        }

        /// <summary>
        /// Handles the import of users from external sources. 
        /// </summary>
        public void ImportMemberListMenuItemClicked(object sender, EventArgs e)
        {
            
            // Check if the installation has at least one license. Otherwise the import is not allowed.
            bool licenceExists = MideTec.LicenseKey.LicenceCheck(PriveTix.ConfigurationClass.WebweaverConfiguration.username);
            // Import needs a license: first the normal license check for the configured user name,
            // then the premium check as a fallback. Only when both return false is the import
            // refused.
            if (licenceExists == false)
            {
                licenceExists = MideTec.WebweaverConfigurationClass.LicenceCheckPremium(PriveTix.ConfigurationClass.WebweaverConfiguration.username);
            }
            if (licenceExists == false)
            {
                MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NoLicensesForInstitutionFound.Text"),
                    MideTec.WebweaverResources.GetString("Admin.NoLicensesForInstitutionFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            // Import of users not allowed if user has only the admin role.
            if (AdminRightInActualInstitution == "admin")
            {
                // Only the exact right value "admin" is refused here. Other values, including
                // "admin_admin", pass on to the import.
                MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"),
                MideTec.WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            
            // SelectImportMethod returns a method string. The branches below handle "EXCEL",
            // "ACCESS", "SQLSERVER" and "ORACLE". Closing the dialog without OK ends the import
            // before anything is read.
            SelectImportMethod selectImportMethod = new SelectImportMethod();
            string importMethodSelected = string.Empty;
            if (selectImportMethod.ShowDialog() == DialogResult.OK)
            {
                importMethodSelected = selectImportMethod.SelectedImportMethod;
            }
            else
            {
                return;
            }
            
            // Both are declared outside the try so that the catch block can still dispose the
            // dialog.
            ImportMemberDialog importMemberDialog = null;
            ImportExport.WebWeaverUserListTable webWeaverUserListTable = null;
            

            // The member list is fetched before the import.
            this.GetMemberList(0, false);


            // Any exception in the import, including the plain exceptions thrown below when a
            // connection cannot be opened, is handled by the catch at the end with a generic
            // failure message.
            try
            {
                if (importMethodSelected == "EXCEL")
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    // The filter offers only .xlsx files. The name check still sends .ods names to
                    // the ODF reader, and any other ending leaves webWeaverUserListTable null,
                    // which leads to the file error message.
                    openFileDialog.Filter = "Excel 2007 (*.xlsx)|*.xlsx";
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (openFileDialog.FileName.EndsWith(".xlsx"))
                        {
                            webWeaverUserListTable = ImportExport.Excel2007ImportExport.
  GetUserListfromExcelFile(openFileDialog.FileName);
                        }
                        else if (openFileDialog.FileName.EndsWith(".ods"))
                        {
                            webWeaverUserListTable = ImportExport.ODFImportExport.GetUserListFromODFFile
                                (openFileDialog.FileName);
                        }
                        // A null table means the file could not be read into a member table. The
                        // user gets the file error and the method returns after disposing the
                        // dialog.
                        if (webWeaverUserListTable == null)
                        {
                            MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ImportFileError.Text"),
                                MideTec.WebweaverResources.GetString("Admin.ImportFileError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            openFileDialog.Dispose();
                            return;
                        }
                        openFileDialog.Dispose();
                    }
                    else
                    {
                        openFileDialog.Dispose();
                        return;
                    }
                }
                else if (importMethodSelected == "ACCESS")
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "Access DB (*.mdb)|*.mdb";
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // A null connection is turned into an exception, so the user sees the
                        // generic import failure from the catch block.
                        OleDbConnection dbCon = MdbOldb.OpenMDBDataBase(openFileDialog.FileName);
                        if (dbCon == null)
                        {
                            throw new Exception();
                        }
                        // The inner try/finally closes the connection on every way out, including
                        // when the table choice is cancelled and the method returns.
                        try
                        {
                            SelectODBCTable selectODBCTable = new SelectODBCTable(dbCon);
                            string tableToUse = string.Empty;
                            if (selectODBCTable.ShowDialog() == DialogResult.OK)
                            {
                                // The table name picked in the combo box decides which table's
                                // rows are read.
                                tableToUse = selectODBCTable.TableComboBox.SelectedItem.ToString();
                                selectODBCTable.Dispose();
                            }
                            else
                            {
                                selectODBCTable.Dispose();
                                return;
                            }
                            // The form is repainted after the modal table dialog closes and before
                            // the rows are read.
                            this.Refresh();
                            // Each row comes back as a list of cell strings. The whole list of
                            // rows is wrapped in a WebWeaverUserListTable for the import dialog.
                            List<List<string>> rowContentList = MdbOldb.GetAllTableRowsOfODBCConnection(tableToUse, dbCon);
                            dbCon.Close();
                            webWeaverUserListTable = new ImportExport.WebWeaverUserListTable(rowContentList);
                        }
                        finally
                        {
                            dbCon.Close();
                        }
                    }
                    else
                    {
                        openFileDialog.Dispose();
                        return;
                    }
                }
                else if (importMethodSelected == "SQLSERVER")
                {
                    // The SQL Server dialog collects server address, database name, user name and
                    // password. These are passed unchanged to OpenMSSQLDataBase.
                    SqlServerConnectionInformation sqlServerConnectionInformation
                        = new SqlServerConnectionInformation();
                    if (sqlServerConnectionInformation.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    OleDbConnection dbCon = OleDBMSSQL.OpenMSSQLDataBase
                        (sqlServerConnectionInformation.ServerAddressTextBox.Text,
                         sqlServerConnectionInformation.DataBaseNameTextBox.Text,
                         sqlServerConnectionInformation.UserNameTextBox.Text,
                         sqlServerConnectionInformation.PasswordTextBox.Text);
                    // As with Access, a failed connection becomes an exception that the outer
                    // catch reports as a generic import failure.
                    if (dbCon == null)
                    {
                        throw new Exception();
                    }
                    sqlServerConnectionInformation.Dispose();
                    this.Refresh();
                    // The connection is closed in finally, whether the table choice is cancelled
                    // or the rows are read.
                    try
                    {
                        SelectODBCTable selectODBCTable = new SelectODBCTable(dbCon);
                        string tableToUse = string.Empty;
                        if (selectODBCTable.ShowDialog() == DialogResult.OK)
                        {
                            tableToUse = selectODBCTable.TableComboBox.SelectedItem.ToString();
                            selectODBCTable.Dispose();
                        }
                        else
                        {
                            selectODBCTable.Dispose();
                            return;
                        }
                        this.Refresh();
                        List<List<string>> rowContentList = OleDBMSSQL.GetAllTableRowsOfODBCConnection(tableToUse, dbCon);
                        dbCon.Close();
                        webWeaverUserListTable = new ImportExport.WebWeaverUserListTable(rowContentList);
                    }
                    finally
                    {
                        dbCon.Close();
                    }
                }
                else if (importMethodSelected == "ORACLE")
                {
                    // The Oracle dialog has no database name field. Only server address, user name
                    // and password go to OpenOracleDataBase.
                    OracleConnectionInformation oracleConnectionInformation
                        = new OracleConnectionInformation();
                    if (oracleConnectionInformation.ShowDialog() != DialogResult.OK)
                    {
                        oracleConnectionInformation.Dispose();
                        return;
                    }
                    OleDbConnection dbCon = OleDBOracle.OpenOracleDataBase
                        (oracleConnectionInformation.ServerAddressTextBox.Text,
                         oracleConnectionInformation.UserNameTextBox.Text,
                         oracleConnectionInformation.PasswordTextBox.Text);
                    if (dbCon == null)
                    {
                        throw new Exception();
                    }
                    oracleConnectionInformation.Dispose();
                    this.Refresh();
                    try
                    {
                        SelectODBCTable selectODBCTable = new SelectODBCTable(dbCon);
                        string tableToUse = string.Empty;
                        if (selectODBCTable.ShowDialog() == DialogResult.OK)
                        {
                            tableToUse = selectODBCTable.TableComboBox.SelectedItem.ToString();
                            selectODBCTable.Dispose();
                        }
                        else
                        {
                            selectODBCTable.Dispose();
                            return;
                        }
                        this.Refresh();
                        // Rows are read through OleDBMSSQL.GetAllTableRowsOfODBCConnection, the
                        // same helper the SQL Server branch uses, on the Oracle connection.
                        List<List<string>> rowContentList = OleDBMSSQL.GetAllTableRowsOfODBCConnection(tableToUse, dbCon);
                        dbCon.Close();
                        webWeaverUserListTable = new ImportExport.WebWeaverUserListTable(rowContentList);
                    }
                    finally
                    {
                        dbCon.Close();
                    }
                }
                // The import dialog is built from the table. It is shown only when it lists at
                // least one member; otherwise the user is told that no members were found.
                if (webWeaverUserListTable != null)
                {
                    importMemberDialog = new ImportMemberDialog(webWeaverUserListTable);
                    if (importMemberDialog.MemberListView.Items.Count == 0)
                    {
                        MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NoMembersForImportFound.Text"),
                            MideTec.WebweaverResources.GetString("Admin.NoMembersForImportFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        importMemberDialog.ShowDialog();
                    }
                }
                else if (importMemberDialog.ErrorLine == -1)
                {
                    MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ImportFailure.Text"),
                        MideTec.WebweaverResources.GetString("Admin.ImportFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(importMemberDialog.ErrorLine.ToString());
                }
                // The dialog is disposed on the normal path. The catch block disposes it again if
                // an exception ended the import.
                if (importMemberDialog != null)
                {
                    importMemberDialog.Dispose();
                }
            }
            catch (Exception)
            {
                // When ImportErrorHandled is true, the generic failure message is not shown, so no
                // second error dialog appears.
                if (ImportErrorHandled == false)
                {
                    MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ImportFailure.Text"),
                    MideTec.WebweaverResources.GetString("Admin.ImportFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (importMemberDialog != null)
                {
                    importMemberDialog.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Is called when selection of items in member ListView has changed, to set enabled status of buttons.
        /// </summary>
        public void MemberListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            // Copying login names to the clipboard is possible whenever at least one row is
            // selected, with one or many rows.
            if (memberListView.SelectedItems.Count == 0)
            {
                CopyLoginNamesToClipboardMenuItem.Enabled = false;
            }
            else
            {
                CopyLoginNamesToClipboardMenuItem.Enabled = true;
            }
            
            // With nothing selected, member actions are disabled and the role-specific menu texts
            // go back to their generic resource strings. The single-selection path below rewrites
            // these texts with role names.
            if (memberListView.SelectedItems.Count == 0)
            {
                this.ChangeUserMenuItem.Enabled = false;
                this.EraseMenuItem.Enabled = false;
                this.InfoMenuItem.Enabled = false;
                this.EraseContextMenuItem.Enabled = false;
                this.ChangeContextMenuItem.Enabled = false;
                this.GroupMenuItem.Enabled = false;
                this.ClassMenuItem.Enabled = false;
                this.CreateNewUserAsSelectedUserMenuItem.Enabled = false;
                this.ClassesMenuItem.Visible = false;
                this.GroupsMenuItem.Visible = false;
                this.InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = false;
                this.ChangeMappingsForSelectedMembersMenuItem.Enabled = false;
                ChangeContextMenuItem.Text = WebweaverResources.GetString("ChangeContextMenuItem.Text");
                CreateNewUserAsSelectedUserMenuItem.Text =
                    WebweaverResources.GetString("Admin.CreateNewUserAsSelectedUserMenuItem.Text");
                EraseContextMenuItem.Text =
                        WebweaverResources.GetString("EraseContextMenuItem.Text");
                InstitutionDefaultSettingsMenuItem.Visible = false;
                GroupOrClassDefaultSettingsMenuItem.Visible = false;
                return;
            }
            else
            {
                // These are the defaults for any non-empty selection. The single-selection code
                // below changes them by member type and role, and the order of those changes
                // matters because later assignments win.
                this.ChangeUserMenuItem.Enabled = true;
                this.EraseMenuItem.Enabled = true; 
                this.InfoMenuItem.Enabled = true;
                this.EraseContextMenuItem.Enabled = true;
                this.EraseContextMenuItem.Visible = true;
                this.ChangeContextMenuItem.Enabled = true;
                this.GroupMenuItem.Enabled = false;
                this.ClassMenuItem.Enabled = false;
                this.CreateNewUserAsSelectedUserMenuItem.Enabled = true;
                this.CreateNewUserAsSelectedUserMenuItem.Visible = true;
                this.ClassesMenuItem.Visible = false;
                this.GroupsMenuItem.Visible = false;
                this.InstitutionMenuItem.Visible = false;
                this.InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = false;
                this.ChangeMappingsForSelectedMembersMenuItem.Enabled = true;
                this.ChangeMappingsForSelectedMembersMenuItem.Visible = true;
                this.EraseExternalMemberContextMenuItem.Visible = false;
                InstitutionDefaultSettingsMenuItem.Visible = false;
                GroupOrClassDefaultSettingsMenuItem.Visible = false;
                System.Windows.Forms.ListView.SelectedListViewItemCollection listViewItems = this.memberListView.SelectedItems;
                // With several rows selected, only bulk insertion into a group or class is enabled
                // in addition. The method returns before any role-specific text or visibility is
                // applied.
                if (listViewItems.Count > 1)
                {
                    this.InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = true;
                    return;
                }
                System.Windows.Forms.ListViewItem listViewItem = listViewItems[0];
                ListViewItem.ListViewSubItemCollection listViewSubItems = listViewItem.SubItems;
                
                // The login is extracted the same way as in the erase handler, from the braces in
                // the second column.
                String login = listViewSubItems[1].Text;
                String subItemText = login.Substring(login.IndexOf("{") + 1);
                login = subItemText.TrimEnd(new Char[1] {'}'});
                // If no user has this login, the defaults set above stay in place. If several
                // users match, each one applies its settings in turn and the last one wins.
                foreach(WebweaverUser user in WebweaverUserList)
                {
                    if (user.Login == login)
                    {
                        // External members can be changed and removed as external members, but not
                        // erased as normal users or used as a template for new users.
                        if (user.IsExternalMember == true)
                        {
                            ChangeContextMenuItem.Enabled = true;
                            EraseContextMenuItem.Enabled = false;
                            this.ChangeUserMenuItem.Enabled = true;
                            this.EraseMenuItem.Enabled = false;
                            this.EraseContextMenuItem.Visible = false;
                            this.EraseExternalMemberContextMenuItem.Enabled = true;
                            this.EraseExternalMemberContextMenuItem.Visible = true;
                            this.EraseExternalMemberMenuItem.Enabled = true;
                            this.AddExternalMemberMenuItem.Enabled = true;
                            this.ShowGroupMembersMenuItem.Enabled = false;
                            this.GroupMenuItem.Enabled = false;
                            this.ShowClassesMemberMenuItem.Enabled = false;
                            this.ClassMenuItem.Enabled = false;
                            this.CreateNewUserAsSelectedUserMenuItem.Enabled = false;
                            this.CreateNewUserAsSelectedUserMenuItem.Visible = false;
                            this.GroupsMenuItem.Visible = false;
                            this.ClassesMenuItem.Visible = false;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = true;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Visible = true;
                            this.ChangeMappingsForSelectedMembersMenuItem.Enabled = false;
                            this.ChangeMappingsForSelectedMembersMenuItem.Visible = false;
                            // In French a special template is filled with a dedicated word for
                            // external members. Other languages fill the generic "%1" template
                            // with the external member label.
                            if (WebweaverResources.ProgramLanguage == "French")
                            {
                                string frenchTranslation = WebweaverResources.GetString("Admin.MainForm.ChangeContextMenuItemSpecialFrench.Text");
                                ChangeContextMenuItem.Text = frenchTranslation.Replace("%1",
                                    WebweaverResources.GetString("Admin.RoleIdExternalSpecialForMenu.Text"));
                            }
                            else
                            {
                                string allQuestionsWithTextForFrenchTranslation = WebweaverResources.GetString("Admin.MainForm.ChangeContextMenuItem.Text");
                                ChangeContextMenuItem.Text = allQuestionsWithTextForFrenchTranslation.Replace("%1", WebweaverResources.GetString("ExternalMemberLabel.Text"));
                            }
                            CreateNewUserAsSelectedUserMenuItem.Text =
                                WebweaverResources.GetString("Admin.CreateNewUserAsSelectedUserMenuItem.Text");
                            EraseContextMenuItem.Text =
                                WebweaverResources.GetString("EraseContextMenuItem.Text");
                        }
                        else
                        {
                            // For normal members, erasing and creating a new user like the
                            // selected one are enabled, and the removal items for external members
                            // are disabled.
                            AddExternalMemberMenuItem.Enabled = true;
                            ChangeContextMenuItem.Enabled = true;
                            ChangeUserMenuItem.Enabled = true;
                            ClassMenuItem.Enabled = false;
                            ClassesMenuItem.Visible = false;
                            CreateNewUserAsSelectedUserMenuItem.Enabled = true;
                            CreateNewUserAsSelectedUserMenuItem.Visible = true;
                            EraseContextMenuItem.Enabled = true;
                            EraseExternalMemberContextMenuItem.Enabled = false;
                            EraseExternalMemberMenuItem.Enabled = false;
                            EraseMenuItem.Enabled = true;
                            GroupMenuItem.Enabled = false;
                            GroupsMenuItem.Visible = false;
                            InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = true;
                            InsertSeveralMembersIntoGroupOrClassMenuItem.Visible = true;
                            ShowClassesMemberMenuItem.Enabled = false;
                            ShowGroupMembersMenuItem.Enabled = false;

                            // frenchTranslation first holds the generic template with a "%1"
                            // placeholder. In French, roles 1, 2, 18 and 19 switch to a special
                            // French template filled with a role-specific word. Every other role,
                            // and every other language, fills the generic template with user.Role.
                            string frenchTranslation = WebweaverResources.GetString("Admin.MainForm.ChangeContextMenuItem.Text");
                            if (WebweaverResources.ProgramLanguage == "French")
                            {
                                if (user.RoleNumber == 1)
                                {
                                    frenchTranslation = WebweaverResources.GetString("Admin.MainForm.ChangeContextMenuItemSpecialFrench.Text");
                                    ChangeContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId1SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 18)
                                {
                                    frenchTranslation = WebweaverResources.GetString("Admin.MainForm.ChangeContextMenuItemSpecialFrench.Text");
                                    ChangeContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId18SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 19)
                                {
                                    frenchTranslation = WebweaverResources.GetString("Admin.MainForm.ChangeContextMenuItemSpecialFrench.Text");
                                    ChangeContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId19SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 2)
                                {
                                    frenchTranslation = WebweaverResources.GetString("Admin.MainForm.ChangeContextMenuItemSpecialFrench.Text");
                                    ChangeContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId2SpecialForMenu.Text"));
                                }
                                else
                                {
                                    ChangeContextMenuItem.Text = frenchTranslation.Replace
                                        ("%1", user.Role);
                                }
                            }
                            else
                            {
                                ChangeContextMenuItem.Text = frenchTranslation.Replace
                                    ("%1", user.Role);
                            }
                            // The "create new user like the selected one" label is built the same
                            // way: a special French wording for roles 1, 2, 18 and 19, and the
                            // generic template with user.Role otherwise.
                            frenchTranslation = WebweaverResources.GetString
                                ("Admin.MainForm.CreateNewUserAsSelectedUserMenuItem.Text");
                            if (WebweaverResources.ProgramLanguage == "French")
                            {
                                if (user.RoleNumber == 1)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.CreateNewUserAsSelectedUserMenuItemSpecialFrench.Text");
                                    CreateNewUserAsSelectedUserMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId1SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 2)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.CreateNewUserAsSelectedUserMenuItemSpecialFrench.Text");
                                    CreateNewUserAsSelectedUserMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId2SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 18)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.CreateNewUserAsSelectedUserMenuItemSpecialFrench.Text");
                                    CreateNewUserAsSelectedUserMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId18SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 19)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.CreateNewUserAsSelectedUserMenuItemSpecialFrench.Text");
                                    CreateNewUserAsSelectedUserMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId19SpecialForMenu.Text"));
                                }
                                else
                                {
                                    CreateNewUserAsSelectedUserMenuItem.Text = frenchTranslation.Replace("%1",
                                        user.Role);
                                }
                            }
                            else
                            {
                                CreateNewUserAsSelectedUserMenuItem.Text = frenchTranslation.Replace
                                    ("%1", user.Role);
                            }
                            // The erase label follows the same pattern, using the erase-specific
                            // templates.
                            frenchTranslation = WebweaverResources.GetString
                                ("Admin.MainForm.EraseContextMenuItem.Text");
                            if (WebweaverResources.ProgramLanguage == "French")
                            {
                                if (user.RoleNumber == 1)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.EraseContextMenuItemSpecialFrench.Text");
                                    EraseContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId1SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 2)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.EraseContextMenuItemSpecialFrench.Text");
                                    EraseContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId2SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 18)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.EraseContextMenuItemSpecialFrench.Text");
                                    EraseContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId18SpecialForMenu.Text"));
                                }
                                else if (user.RoleNumber == 19)
                                {
                                    frenchTranslation = WebweaverResources.GetString
                                        ("Admin.MainForm.EraseContextMenuItemSpecialFrench.Text");
                                    EraseContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        WebweaverResources.GetString("Admin.RoleId19SpecialForMenu.Text"));
                                }
                                else
                                {
                                    EraseContextMenuItem.Text = frenchTranslation.Replace("%1",
                                        user.Role);
                                }
                            }
                            else
                            {
                                EraseContextMenuItem.Text = frenchTranslation.Replace("%1",
                                    user.Role);
                            }
                        }
                        // These role checks run after the external and normal branches and
                        // override their settings. Role 18 enables group actions and hides bulk
                        // insertion into a group or class.
                        if (user.RoleNumber == 18) // Group
                        {
                            this.ShowGroupMembersMenuItem.Enabled = true;
                            this.GroupMenuItem.Enabled = true;
                            this.ClassMenuItem.Enabled = false;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = false;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Visible = false;
                            this.GroupsMenuItem.Visible = true;
                            this.ClassesMenuItem.Visible = false;
                            this.GroupOrClassDefaultSettingsMenuItem.Visible = true;
                        }
                        // Role 19 enables class actions in the same way and disables the group
                        // members item.
                        if (user.RoleNumber == 19) // Class
                        {
                            this.ShowClassesMemberMenuItem.Enabled = true;
                            this.ClassMenuItem.Enabled = true;
                            this.ShowGroupMembersMenuItem.Enabled = false;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = false;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Visible = false;
                            this.GroupsMenuItem.Visible = false;
                            this.ClassesMenuItem.Visible = true;
                            this.GroupOrClassDefaultSettingsMenuItem.Visible = true;
                        }
                        // For role 16 erasing, creating a user like the selected one, and changing
                        // mappings are switched off and hidden, and the institution items are
                        // shown instead.
                        if (user.RoleNumber == 16) // Institution
                        {
                            this.CreateNewUserAsSelectedUserMenuItem.Enabled = false;
                            this.InstitutionMenuItem.Visible = true;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = false;
                            this.InsertSeveralMembersIntoGroupOrClassMenuItem.Visible = false;
                            this.CreateNewUserAsSelectedUserMenuItem.Enabled = false;
                            this.CreateNewUserAsSelectedUserMenuItem.Visible = false;
                            this.ChangeMappingsForSelectedMembersMenuItem.Enabled = false;
                            this.ChangeMappingsForSelectedMembersMenuItem.Visible = false;
                            this.EraseContextMenuItem.Enabled = false;
                            this.EraseContextMenuItem.Visible = false;
                            this.InstitutionDefaultSettingsMenuItem.Visible = true;
                        }
                        // The visibility of the change-user items comes from the role table. The
                        // CanChangeUsers flag of the entry whose RoleId matches decides it; with
                        // no match, the current visibility is kept.
                        foreach (RoleEntry role in RoleEntry.RoleEntryList)
                        {
                            if (role.RoleId == user.RoleNumber) // user has the role
                            {
                                ChangeUserMenuItem.Visible = role.CanChangeUsers;
                                ChangeContextMenuItem.Visible = role.CanChangeUsers;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the mapping management dialog modally and disposes it once it has closed.
        /// </summary>
        public void ManageMappingMenuItemClicked(object sender, EventArgs e)
        {
            ManageMapping manageMapping = new ManageMapping();
            manageMapping.ShowDialog();
            manageMapping.Dispose();
        }

        /// <summary>
        /// Converts each hashtable in userArrayList into a WebweaverUser, adds it to
        /// WebweaverUserList and, for classes, pupils and teachers, to the dictionary for that role
        /// keyed by UidIndex. It also increments notSyncedUser for users whose uid does not fit
        /// their login.
        /// </summary>
        private void ProcessUser()
        {
            // The mapping list is loaded before any WebweaverUser is built from the received data.
            WebweaverUser.GetMappingList();
            foreach (Hashtable user in userArrayList)
            {
                // An exception in the uid check, for example a "uid" or "login" value that is not
                // a string or a null login, is swallowed by the outer catch. That user is then
                // skipped entirely and not added anywhere.
                try 
                {
                    // The cast gives null when the key is missing and throws when the value is not
                    // a string.
                    String uid =     (String)    user[ "uid"]; 
                    // An empty uid, or one containing "@", counts as not synced without any
                    // comparison with the login.
                    if (String.IsNullOrEmpty(uid) || uid.Contains("@"))
                    {
                        this.notSyncedUser++;
                    }
                    else
                    {
						// The uid is lowercased and passed through NormaliseString with "." before
						// the name parts of the login are looked for in it.
						uid = StringHandler.NormaliseString(uid.ToLower(), ".");
						String login = ((String)user["login"]).ToLower();
						// Takes the local part of the login before "@" and splits it at "." and
						// "-" into name parts. A login without "@" is split as a whole.
						String[] nameItems = (login.IndexOf('@') < 0 ? login : login.Substring(0, login.IndexOf('@'))).Split(new Char[2] {'.', '-'});
						// Worked example: login "jo.smith@host" gives the parts "jo" and "smith".
						// With uid "jsmith", "jo" is not found, but without its last letter "j"
						// is, so it passes; "smith" is found, so the user is not counted.
						for (int i = 0; i < nameItems.Length; i++)
						{
							// A part is a mismatch only if it has more than one character and
							// neither the whole part nor the part without its last character
							// occurs in the uid. Parts of one character are never checked.
							if (nameItems[i].Length > 1 && 
							    uid.Contains(nameItems[i]) == false &&
							    uid.Contains(nameItems[i].Substring(0, nameItems[i].Length - 1)) == false)
							{
								// A missing part is still accepted when it joined with the next
								// part, or that joined text without its last character, occurs in
								// the uid. This covers uids that write two name parts as one word.
								if (i + 1 < nameItems.Length)
                                {
									String combinedNameItem = nameItems[i] + nameItems[i+1];
									if (uid.Contains(combinedNameItem) ||
									    uid.Contains(combinedNameItem.Substring(0, combinedNameItem.Length - 1)))
									{
										continue;
									}
                                }
								// The first part that fails all checks counts the user once, and
								// the break ends the scan so one user never adds more than 1.
								this.notSyncedUser++;
								break;
							}
						}
                    }
                    // A failure while building or registering the user shows an error message for
                    // that user, and processing continues with the next hashtable.
                    try
                    {
                        // SingleWebweaverUser is a field, so after the loop it holds the last user
                        // that was built.
                        SingleWebweaverUser = new WebweaverUser(user);

                        String[] webweaverUserString = new String[4];
                        webweaverUserString[0] = SingleWebweaverUser.Name;
                        webweaverUserString[1] = SingleWebweaverUser.FullName;
                        webweaverUserString[2] = SingleWebweaverUser.Login;
                        webweaverUserString[3] = SingleWebweaverUser.Role;
                        new ListViewItem(webweaverUserString);

                        // The user is added only if List.Contains does not already find an equal
                        // one, so received duplicates are not added twice.
                        if (WebweaverUserList.Contains(SingleWebweaverUser) == false)
                        {
                            AddWebweaverUser(SingleWebweaverUser);
                        }
                        // Classes (19), pupils (1) and teachers (0) are also indexed by UidIndex,
                        // but only when Uid is not empty. The first user with a given UidIndex is
                        // kept and later ones are not added.
                        if (SingleWebweaverUser.RoleNumber == 19) // class
                        {
                            if (String.IsNullOrEmpty(SingleWebweaverUser.Uid) == false &&
                                WebweaverClassDictionary.ContainsKey(SingleWebweaverUser.UidIndex) == false)
                            {
                                WebweaverClassDictionary.Add(SingleWebweaverUser.UidIndex, SingleWebweaverUser);
                            }
                        }
                        else if (SingleWebweaverUser.RoleNumber == 1) // pupil
                        {
                            if (String.IsNullOrEmpty(SingleWebweaverUser.Uid) == false &&
                                WebweaverPupilDictionary.ContainsKey(SingleWebweaverUser.UidIndex) == false)
                            {
                                WebweaverPupilDictionary.Add(SingleWebweaverUser.UidIndex, SingleWebweaverUser);
                            }
                        }
                        else if (SingleWebweaverUser.RoleNumber == 0) // teacher
                        {
                            if (String.IsNullOrEmpty(SingleWebweaverUser.Uid) == false &&
                                WebweaverTeacherDictionary.ContainsKey(SingleWebweaverUser.UidIndex) == false)
                            {
                                WebweaverTeacherDictionary.Add(SingleWebweaverUser.UidIndex, SingleWebweaverUser);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // This message is shown once for every user that fails, so bad data for
                        // several users gives several dialogs.
                        MessageBox.Show(WebweaverResources.GetString("Admin.IncorrectUserDataRecieved.Text"),
                            WebweaverResources.GetString("Admin.IncorrectUserDataRecieved.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception)
                {
                }
            }
        }    
    }
}
