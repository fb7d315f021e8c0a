#region usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Plugin;
using PriveTix;
using static PriveTix.ConfigurationClass;
using MideTec;
#endregion

namespace AdminClient
{
    public partial class SynchronizeWebweaverUsers : Form
    {
        //indicies for the name columns of the input data, given as string
        private int firstNameColumn;
        private int lastNameColumn;
        //if > 0 the passwords are read from this column
        private int passwordColumn;
        //if != -1 the login names are read from this column
        private int loginColumn;

        public int ErrorLine { get; set; }

        public int ErrorType { get; set; }

        //classes and groups, that are new, because the user on this list are new, too
        private static List<string> newGroupsList = new List<string>();

        /// <summary>
        /// Static, so the list is shared by all instances of this dialog and keeps its content
        /// between them.
        /// </summary>
        public static List<string> NewClassesList
        {
            get { return newClassesList; }
            set { newClassesList = value; }
        }

        /// <summary>
        /// Static, so the list is shared by all instances of this dialog and keeps its content
        /// between them.
        /// </summary>
        public static List<string> NewGroupsList
        {
            get { return newGroupsList; }
            set { newGroupsList = value; }
        }

        private static List<string> newClassesList = new List<string>();

        //a list, that contains all classes (stored as string list) for the users, respectivly a list of all groups for every user
        private List<List<string>> allGroupsOrClassesList;

        //a list, that contains all classes (stored as string list) for the users, respectivly a list of all groups for every user
        private List<List<string>> allGroupsOrClassesListForOldUsers;

        /// <summary>
        /// Filled in newUsers order and only when automatic passwords are checked. The password
        /// file pairs entry i with newUsers[i].
        /// </summary>
        private List<string> automaticGeneratedPasswords;

        /// <summary>
        /// A login may appear here several times. Only membership is tested.
        /// </summary>
        private List<string> handledUsers;

        private List<string> inDataBaseDeletedUsers;

        //a list, containing the full names of all new users to import (not all in database)
        private List<string> newUsers;

        //a list, containing the full names of all users, that already exist in database
        private List<string> oldUsers;

        /// <summary>
        /// representation of the imported list of users
        /// </summary>
        private ImportExport.WebWeaverUserListTable importedTable;

        /// <summary>
        /// starts up the synchronize user dialog, to insert new web weaver users in the current institution and
        /// the needed groups and classes
        /// </summary>
        /// <param name="NewImportedList">a list of all rows as string, containing the lines of a *.csv table</param>
        public SynchronizeWebweaverUsers(ImportExport.WebWeaverUserListTable NewImportedList)
        {
            ErrorLine = -1;
            ErrorType = -1;
            firstNameColumn = 1;
            lastNameColumn = 2;
            passwordColumn = -1;
            loginColumn = -1;
            allGroupsOrClassesList = new List<List<string>>();
            allGroupsOrClassesListForOldUsers = new List<List<string>>();
            automaticGeneratedPasswords = new List<string>();
            handledUsers = new List<string>();
            inDataBaseDeletedUsers = new List<string>();
            newUsers = new List<string>();
            oldUsers = new List<string>();
            InitializeComponent();

            //load all possible roles to the combo box
            foreach (RoleEntry role in RoleEntry.RoleEntryList)
            {
                // Only roles with an id below 10 are offered for new accounts.
                if (role.RoleId < 10) //no external users and admins in the list to add
                {
                    RoleComboBox.Items.Add(role.RoleName);
                }
            }
            // now create the gui
            RoleComboBox.SelectedIndex = 0;
            // DropDownList lets the user pick only listed names, so the lookups by RoleName always
            // match a role.
            RoleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            bool externalMemberImport = true;

            importedTable = NewImportedList;
            ImportFileSettings importFileSettings = new ImportFileSettings();
            importFileSettings.ShowDialog();

            // On cancel the member lists stay empty, so the dialog shows nothing and OK creates no
            // users.
            if (importFileSettings.DialogResult == DialogResult.Cancel)
            {
                return;
            }

            if (importFileSettings.DialogResult == DialogResult.OK)
            {
                externalMemberImport = importFileSettings.ExternalMemberImportCheckBox.Checked;
                if (!importFileSettings.ExternalMemberImportCheckBox.Checked)
                {
                    firstNameColumn = importFileSettings.FirstNameComboBox.SelectedIndex;
                    lastNameColumn = importFileSettings.LastNameComboBox.SelectedIndex;
                    // passwordColumn encodes the choice: -1 means no password column, -2 means the
                    // second combo entry, and any larger index is read as a data column.
                    if (importFileSettings.PasswordComboBox.SelectedIndex == 0)
                    {
                        passwordColumn = -1;
                    }
                    else if (importFileSettings.PasswordComboBox.SelectedIndex == 1)
                    {
                        passwordColumn = -2;
                    }
                    else
                    {
                        passwordColumn = importFileSettings.PasswordComboBox.SelectedIndex;
                    }

                    if (importFileSettings.LoginComboBox.SelectedIndex == 0)
                    {
                        loginColumn = -1;
                    }
                    else
                    {
                        // The login combo's first entry means "no login column", so selection
                        // index n maps to data column n + 1. For example, index 2 reads column 3.
                        loginColumn = importFileSettings.LoginComboBox.SelectedIndex + 1;
                    }
                }

                // The header row is removed from the caller's table itself. importedTable refers
                // to the same object, so later loops see only data rows.
                if (importFileSettings.FirstRowAreDefintions)
                {
                    // remove definition row, because it not contains user data
                    NewImportedList.rows.RemoveAt(0);
                }
            }

            // Automatic passwords can only be chosen when no password column is read.
            // OKButtonClick uses the checkbox's Enabled state to decide between an empty and an
            // imported password.
            AutomaticPasswordCheckBox.Enabled = (passwordColumn <= 0); //->not column available or no password generation

            if (externalMemberImport)
            {
                // An external member import needs exactly one column per row. Any other row shape
                // stops the setup with empty lists.
                foreach (List<string> row in NewImportedList.rows)
                {
                    if (row.Count != 1)
                    {
                        return;
                    }
                }

                foreach (List<string> row in NewImportedList.rows)
                {
                    string lineTest = row[0];
                }
            }
            else
            {
                //show a wait dialog, because sometimes imports needs some time
                ImportReadWait showWait = new ImportReadWait();
                // The wait dialog is shown only for imports of more than 20 rows.
                if (NewImportedList.rows.Count > 20)
                {
                    showWait.Show();
                    showWait.Refresh();
                }

                //load the current member list
                MainForm adminForm = PluginClass.GetAdminForm();
                // Reloads the member list first, so the comparison below runs against the current
                // server state.
                if (adminForm.GetMemberList(0, false))
                {
                    adminForm.RenewMemberListView();
                }

                // import information for new login names
                foreach (List<string> row in NewImportedList.rows)
                {
                    string login = string.Empty;
                    if (loginColumn == -1)
                    {
                        // create login from other data: '<firstname>.<lastname>' 
                        login = row[firstNameColumn] + @"." + row[lastNameColumn];
                    }
                    else
                    {
                        login = row[loginColumn];
                    }

                    // A login with '@' must already carry this institution's domain. Any other
                    // domain shows a message and stops the setup, so the lists stay partly filled.
                    if (login.Contains("@")) //check for mail-address syntax
                    {
                        // The institution string must contain '@'. Otherwise IndexOf returns -1
                        // and Substring throws.
                        if (login.Contains(PluginClass.Institution.Substring(PluginClass.Institution.IndexOf("@"))))
                        {
                            //everything is fine, no error
                        }
                        else
                        {
                            MessageBox.Show(WebweaverResources.GetString("Admin.SynchronizeWebweaverUsers.WrongInstitution.Text"));
                            return;
                        }
                    }
                    else
                    {
                        // A login without '@' gets the institution part from '@' onward appended.
                        // For example, "first.last" becomes "first.last" plus that suffix.
                        login += PluginClass.Institution.Substring(PluginClass.Institution.IndexOf("@"));
                    }

                    bool foundUser = false;

                    foreach (WebweaverUser webweaverUser in MainForm.WebweaverUserList)
                    {
                        handledUsers.Add(login);
                        if (webweaverUser.Login == login)
                        {
                            if (!oldUsers.Contains(login))
                            {
                                oldUsers.Add(login);
                            }

                            foundUser = true;
                        }
                    }

                    if (!foundUser)
                    {
                        // A login that appears on several rows is added only once.
                        if (!newUsers.Contains(login))
                        {
                            newUsers.Add(login);
                        }
                    }
                    else
                    {
                        foundUser = false;
                    }
                }

                // mark users for deletion
                foreach (WebweaverUser webweaverUser in MainForm.WebweaverUserList)
                {
                    bool foundEntry = false;

                    for (int i = 0; i < handledUsers.Count; i++)
                    {
                        if (webweaverUser.Login == handledUsers[i])
                        {
                            foundEntry = true;
                        }
                    }
                    // mark user for deletion
                    if ((!foundEntry) && (webweaverUser.RoleNumber != 16) && (webweaverUser.RoleNumber != 18) && (webweaverUser.RoleNumber != 19)
                        && (!webweaverUser.IsExternalMember) && (!inDataBaseDeletedUsers.Contains(webweaverUser.Login)))
                    {
                        inDataBaseDeletedUsers.Add(webweaverUser.Login);
                    }
                }

                foreach (string user in newUsers)
                {
                    //going throw all new users and fetch all groups and classes
                    List<string> imp = new List<string>();

                    foreach (List<string> row in importedTable.rows)
                    {
                        string login = (loginColumn == -1) ? row[firstNameColumn] + "." + row[lastNameColumn] : row[loginColumn];

                        if (!login.Contains("@"))
                        {
                            login += PluginClass.Institution.Substring(PluginClass.Institution.IndexOf("@"));
                        }

                        if (login == user)
                        {
                            //read the groups attached to the user
                            int startIndex = 0;

                            // Group and class columns follow the name columns and the optional
                            // login and password columns. Without login or password they start at
                            // 2, with one of them at 3, and with both at 4. A passwordColumn of -2
                            // counts as no password column here, because only values above 0 do.
                            if ((passwordColumn < 0) && (loginColumn < 0))
                            {
                                startIndex = 2;
                            }

                            if (((passwordColumn < 0) && (loginColumn > 0)) || ((passwordColumn > 0) && (loginColumn < 0)))
                            {
                                startIndex = 3;
                            }

                            if ((passwordColumn > 0) && (loginColumn > 0))
                            {
                                startIndex = 4;
                            }

                            for (int i = startIndex; i < row.Count; i++)
                            {
                                string groupOrClass = row[i];
                                // Group and class entries without a domain get the institution
                                // part from '@' onward, so they compare equal to full logins in
                                // the user list.
                                if (!groupOrClass.Contains("@"))
                                {
                                    groupOrClass += PluginClass.Institution.Substring(PluginClass.Institution.IndexOf("@"));
                                }

                                imp.Add(groupOrClass);
                            }
                        }
                    }

                    // One entry is added per login in newUsers, in the same order. OKButtonClick
                    // and AddUsersToGroupsOrClasses rely on this index pairing. Rows repeating a
                    // login all add their columns to that login's single list.
                    allGroupsOrClassesList.Add(imp);
                }

                //get all broups and class for old users
                foreach (string user in oldUsers)
                {
                    List<string> imp = new List<string>();

                    foreach (List<string> row in importedTable.rows)
                    {
                        string login = (loginColumn == -1) ? row[firstNameColumn] + "." + row[lastNameColumn] : row[loginColumn];

                        if (!login.Contains("@"))
                        {
                            login += PluginClass.Institution.Substring(PluginClass.Institution.IndexOf("@"));
                        }

                        if (login == user)
                        {
                            //read the groups attached to the user
                            int startIndex = 0;

                            if ((passwordColumn < 0) && (loginColumn < 0))
                            {
                                startIndex = 2;
                            }

                            if (((passwordColumn < 0) && (loginColumn > 0)) || ((passwordColumn > 0) && (loginColumn < 0)))
                            {
                                startIndex = 3;
                            }

                            if ((passwordColumn > 0) && (loginColumn > 0))
                            {
                                startIndex = 4;
                            }

                            for (int i = startIndex; i < row.Count; i++)
                            {
                                string groupOrClass = row[i];
                                if (!groupOrClass.Contains("@"))
                                {
                                    groupOrClass += PluginClass.Institution.Substring(PluginClass.Institution.IndexOf("@"));
                                }

                                imp.Add(groupOrClass);
                            }
                        }
                    }
                    // This is parallel to oldUsers: entry i holds the file's groups and classes
                    // for oldUsers[i].
                    allGroupsOrClassesListForOldUsers.Add(imp);
                }
                //create user infos to update
                for (int i = 0; i < oldUsers.Count; i++)
                {
                    bool changes = false;
                    string login = oldUsers[i];
                    List<UserMembershipEntry> memberlist = WebweaverUser.GetUserMemberInformation(login);
                    List<string> groupsOrClasses = allGroupsOrClassesListForOldUsers[i];
                    List<string> memberOf = new List<string>();

                    foreach (UserMembershipEntry membership in memberlist)
                    {
                        // Only memberships of type 18 (groups) and 19 (classes) are compared.
                        // These are the types used when groups and classes are created.
                        if ((membership.MemberOfType == 18) || (membership.MemberOfType == 19))
                        {
                            memberOf.Add(membership.MemberOfLogin);
                        }
                    }

                    // A user counts as changed only when the file names a group or class they are
                    // not yet in. Memberships missing from the file do not mark a change.
                    foreach (string groupOrClass in groupsOrClasses)
                    {
                        if (!memberOf.Contains(groupOrClass))
                        {
                            changes = true;
                        }
                    }

                    if (changes)
                    {
                        ChangedMembersListBox.Items.Add(login);
                    }
                }

                foreach (string i in newUsers)
                {
                    NewMembersListBox.Items.Add(i);
                }

                foreach (string i in inDataBaseDeletedUsers)
                {
                    ForDeletionMarkedUsersListBox.Items.Add(i);
                }
            }
        }

        /// <summary>
        /// Deletes all given logins in one batched request and removes them from
        /// MainForm.WebweaverUserList when it succeeds. On a RETRY answer the list is shortened and
        /// sent again.
        /// </summary>
        public void DeleteUsers(ArrayList userList)
        {
            try
            {
                string[][][] parameter = new string[3 + userList.Count][][];
                parameter[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                parameter[1] = DataTypes.SetOptions(string.Empty);
                parameter[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
                for (int i = 0; i < userList.Count; i++)
                {
                    parameter[3 + i] = new string[2][];
                    parameter[3 + i][0] = new string[] { "method", "delete_user" };
                    parameter[3 + i][1] = new string[] { "login", userList[i].ToString() };
                }

                //do the request
                WebServiceCaller rpcCall = new WebServiceCaller();

                // Make the RPC call
                HandleWebWeaverWebServiceResponse hashTable = new HandleWebWeaverWebServiceResponse(
                  rpcCall.RequestFunctionFromWebServiceResultObject(parameter));
                if (hashTable.GetParameterBoolFromHashTable("result"))
                {
                    foreach (string user in userList)
                    {
                        foreach (WebweaverUser webweaverUser in MainForm.WebweaverUserList)
                        {
                            // Stops after the first match, so the user list is not enumerated
                            // further after it has been changed.
                            if (webweaverUser.Login == user)
                            {
                                MainForm.WebweaverUserList.Remove(webweaverUser);
                                break;
                            }
                        }
                    }
                }
                else if (hashTable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                {
                    // The first three request entries are session, options and focus, so
                    // subtracting 3 gives the number of deletions that already ran. Those logins
                    // are dropped from the front and the rest is sent again. For example, 5 OK
                    // calls means 2 users are removed before the retry.
                    int notAdd = hashTable.GetNumberOfOKCalledFunctions() - 3;
                    userList.RemoveRange(0, notAdd);
                    DeleteUsers(userList);
                }
                else if ((hashTable.GetParameterValueFromHashTable("result").ToString() == "ERROR") ||
                  (hashTable.GetParameterValueFromHashTable("result").ToString() == "FATAL"))
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hashTable.GetParameterValueFromHashTable("error")),
                      WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // DialogResult None keeps a modal form open after an error.
                    DialogResult = DialogResult.None;
                }
            }
            catch (Exception)
            {
                // Connection lost
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DismissButtonClick(object sender, EventArgs e)
        {
            Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Creates the pending classes (type 19) and groups (type 18) as accounts of the
        /// institution. The server returns each created account as a "user_&lt;n&gt;" entry, which
        /// is added to the local user list.
        /// </summary>
        private void InsertNewGroupsAndClasses()
        {
            int numberClassesFailed = 0;
            int numberGroupsFailed = 0;
            if (NewClassesList.Count > 0)
            {
                // Add classes
                try
                {
                    string[][][] parameter = new string[3 + NewClassesList.Count][][];
                    parameter[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                    parameter[1] = DataTypes.SetOptions(string.Empty);
                    parameter[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
                    for (int i = 0; i < NewClassesList.Count; i++)
                    {
                        string createUser = NewClassesList[i];
                        parameter[3 + i] = new string[3][];
                        parameter[3 + i][0] = new string[] { "method", "add_user" };
                        // Each entry must contain '@'. Only the part before it is sent as the
                        // name, and an entry without '@' makes Substring throw, which ends in the
                        // connection-failure message.
                        parameter[3 + i][1] = new string[] { "user_name", createUser.Substring(0, createUser.IndexOf("@")) };
                        parameter[3 + i][2] = new string[] { "type", "19" };
                    }

                    //do the request
                    WebServiceCaller rpcCall = new WebServiceCaller();

                    // Make the RPC call
                    HandleWebWeaverWebServiceResponse hashTable = new HandleWebWeaverWebServiceResponse(
                      rpcCall.RequestFunctionFromWebServiceResultObject(parameter));
                    if (hashTable.GetParameterBoolFromHashTable("result"))
                    {
                        //add only the new users
                        for (int i = 0; i < hashTable.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                // Only Hashtable values are account records. Each entry has its
                                // own catch, so one bad entry does not stop the others from being
                                // added.
                                if (hashTable.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    Hashtable userInformation = (Hashtable)hashTable.GetParameterValueFromHashTable("user_" + i);
                                    WebweaverUser newUser = new WebweaverUser(userInformation);
                                    MainForm.AddWebweaverUser(newUser);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (hashTable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        Hashtable userInformation = null;
                        string returnedUserLogin = null;
                        for (int i = 0; i < hashTable.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (hashTable.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    returnedUserLogin = "user_" + i;
                                    numberClassesFailed++;
                                    userInformation = (Hashtable)hashTable.GetParameterValueFromHashTable(returnedUserLogin);
                                    WebweaverUser newUser = new WebweaverUser(userInformation);
                                    MainForm.AddWebweaverUser(newUser);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if ((hashTable.GetParameterValueFromHashTable("result").ToString() == "ERROR") ||
                      (hashTable.GetParameterValueFromHashTable("result").ToString() == "FATAL"))
                    {
                        MessageBox.Show((string)hashTable.GetParameterValueFromHashTable("error"));
                    }
                }
                catch (Exception)
                {
                    // Connection lost
                    MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                      WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (NewGroupsList.Count > 0)
            {
                //add groups
                try
                {
                    string[][][] parameter = new string[3 + NewGroupsList.Count][][];
                    parameter[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                    parameter[1] = DataTypes.SetOptions(string.Empty);
                    parameter[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
                    for (int i = 0; i < NewGroupsList.Count; i++)
                    {
                        string createUser = NewGroupsList[i];
                        parameter[3 + i] = new string[3][];
                        parameter[3 + i][0] = new string[] { "method", "add_user" };
                        parameter[3 + i][1] = new string[] { "user_name", createUser.Substring(0, createUser.IndexOf("@")) };
                        parameter[3 + i][2] = new string[] { "type", "18" };
                    }

                    //do the request
                    WebServiceCaller rpcCall = new WebServiceCaller();

                    // Make the RPC call
                    HandleWebWeaverWebServiceResponse hashTable = new HandleWebWeaverWebServiceResponse(
                      rpcCall.RequestFunctionFromWebServiceResultObject(parameter));
                    if (hashTable.GetParameterBoolFromHashTable("result"))
                    {
                        //add only the new users
                        for (int i = 0; i < hashTable.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (hashTable.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    string returnedUserLogin = "user_" + i;
                                    Hashtable userInformation = (Hashtable)hashTable.GetParameterValueFromHashTable(returnedUserLogin);
                                    WebweaverUser newUser = new WebweaverUser(userInformation);
                                    MainForm.AddWebweaverUser(newUser);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (hashTable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        for (int i = 0; i < hashTable.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (hashTable.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    numberGroupsFailed++;
                                    string returnedUserLogin = "user_" + i;
                                    Hashtable userInformation = (Hashtable)hashTable.GetParameterValueFromHashTable(returnedUserLogin);
                                    WebweaverUser newUser = new WebweaverUser(userInformation);
                                    MainForm.AddWebweaverUser(newUser);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Connection lost
                    MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                      WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if ((numberGroupsFailed > 0) && (numberClassesFailed == 0))
                {
                    NewGroupsList.RemoveRange(0, numberGroupsFailed); //remove wrong written groups
                    NewClassesList = new List<string>();
                    InsertNewGroupsAndClasses();
                }

                if ((numberGroupsFailed == 0) && (numberClassesFailed > 0))
                {
                    NewClassesList.RemoveRange(0, numberClassesFailed); //remove wrong written classs
                    NewGroupsList = new List<string>();
                    InsertNewGroupsAndClasses();
                }

                if ((numberGroupsFailed > 0) && (numberClassesFailed > 0))
                {
                    NewClassesList.RemoveRange(0, numberClassesFailed); //remove wrong written classs
                    NewGroupsList.RemoveRange(0, numberGroupsFailed); //remove wrong written groups
                    InsertNewGroupsAndClasses();
                }
            }
        }

        /// <summary>
        /// Creates the new accounts first, then any missing groups and classes, then the
        /// memberships. Memberships need both the users and their targets to exist.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            // Hiding first and pumping messages lets the form vanish before the long web requests
            // block the UI thread.
            Hide();
            Application.DoEvents();

            List<WebweaverUser> impUsers = new List<WebweaverUser>();

            foreach (string user in newUsers)
            {
                WebweaverUser webweaverUser = new WebweaverUser();
                webweaverUser.Login = user;
                string impPassword = string.Empty;

                foreach (List<string> row in importedTable.rows)
                {
                    string login = (loginColumn == -1) ? row[firstNameColumn] + "." + row[lastNameColumn] : row[loginColumn];

                    if (!login.Contains("@"))
                    {
                        login += PluginClass.Institution.Substring(PluginClass.Institution.IndexOf("@"));
                    }

                    if (login == webweaverUser.Login)
                    {
                        webweaverUser.FullName = row[firstNameColumn] + " " + row[lastNameColumn];
                        if (passwordColumn > 0)
                        {
                            impPassword = row[passwordColumn];
                        }
                    }
                }

                //the user selection from the gui
                foreach (RoleEntry role in RoleEntry.RoleEntryList)
                {
                    // The role and mappings come from the current selection and are the same for
                    // every new user in this import.
                    if (role.RoleName == RoleComboBox.SelectedItem.ToString())
                    {
                        webweaverUser.RoleNumber = role.RoleId;
                    }
                }
                //load the mappings
                WebweaverUser.GetMappingList();
                //the user selection from the gui
                foreach (MappingEntry mapping in WebweaverUser.MappingList.Values)
                {
                    // SubType 1 feeds mapping A and SubType 2 feeds mapping B. If the "no mapping"
                    // entry is selected, no entry matches and the mapping number is left unset.
                    if ((mapping.SubType == 1) && (mapping.Name == MappingAComboBox.SelectedItem.ToString()))
                    {
                        webweaverUser.MappingANumber = mapping.Id;
                    }

                    if ((mapping.SubType == 2) && (mapping.Name == MappingBComboBox.SelectedItem.ToString()))
                    {
                        webweaverUser.MappingBNumber = mapping.Id;
                    }
                }

                // The checkbox state does not change during this loop. So either every new user
                // gets a generated 8-character password, or none does, which keeps the password
                // list aligned with newUsers.
                if (AutomaticPasswordCheckBox.Checked)
                {
                    webweaverUser.Password = MainForm.ownPasswordGenerator.GeneratePassword(8);
                    automaticGeneratedPasswords.Add(webweaverUser.Password);
                }
                else
                {
                    // An enabled checkbox means no password column was chosen, so an empty
                    // password is sent. Otherwise the password is taken from the file.
                    webweaverUser.Password = (AutomaticPasswordCheckBox.Enabled) ? string.Empty : impPassword;
                }

                impUsers.Add(webweaverUser);
            }

            //the web page requests comes here
            ImportWebweaverUsers(impUsers, 0);

            List<string> notAvaiableGroupOClasses = new List<string>();

            // A target counts as missing when no account in the current user list has that login,
            // including accounts created just above.
            foreach (List<string> groupsOrClasses in allGroupsOrClassesList)
            {
                foreach (string groupOrClass in groupsOrClasses)
                {
                    bool found = false;

                    foreach (WebweaverUser webweaverUser in MainForm.WebweaverUserList)
                    {
                        if (webweaverUser.Login == groupOrClass)
                        {
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        notAvaiableGroupOClasses.Add(groupOrClass);
                    }
                }
            }

            // When creation is switched off, missing targets are dropped from every user's list,
            // so only memberships in existing groups and classes are requested.
            if (!CreateNewGroupsOrClassesCheckBox.Checked)
            {
                foreach (string group in notAvaiableGroupOClasses)
                {
                    foreach (List<string> groupsOrClasses in allGroupsOrClassesList)
                    {
                        if (groupsOrClasses.Contains(group))
                        {
                            groupsOrClasses.Remove(group);
                        }
                    }
                }

                notAvaiableGroupOClasses.Clear();
            }

            bool aborted = false;
            foreach (string groupOrClass in notAvaiableGroupOClasses)
            {
                NotAvaiableGroupOrClass newNotAvaiable = new NotAvaiableGroupOrClass();
                newNotAvaiable.LoginName.Text = groupOrClass;
                newNotAvaiable.SynchronizeModus = true;

                // Abort from the prompt for a missing group or class skips the groups, classes and
                // memberships; the users are already created, so their passwords are still offered.
                if (newNotAvaiable.ShowDialog() == DialogResult.Abort)
                {
                    aborted = true;
                    break;
                }
            }

            if (!aborted)
            {
                InsertNewGroupsAndClasses();
                AddUsersToGroupsOrClasses(impUsers, allGroupsOrClassesList);
            }

            foreach (string user in oldUsers)
            {
                List<UserMembershipEntry> memberList = WebweaverUser.GetUserMemberInformation(user);
            }

            PluginClass.GetAdminForm().RenewMemberListView();

            // save password in new file, if this is available
            if (automaticGeneratedPasswords.Count > 0)
            {
                if (MessageBox.Show(WebweaverResources.GetString("Admin.ShowGeneratedPasswords.Text"),
                  WebweaverResources.GetString("Admin.ShowGeneratedPasswords.Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "Textdateien (*.txt)|*.txt";
                    saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    saveFileDialog.DefaultExt = ".txt";
                    saveFileDialog.FileName = "Webweaver Imported Logins " + System.DateTime.Now.ToShortDateString() + ".txt";

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        StreamWriter save = null;
                        try
                        {
                            save = new StreamWriter(saveFileDialog.FileName);
                            save.WriteLine("--------------------------------------------------------------------------");
                            save.WriteLine("WebWeaver Desktop 6.0 - " + WebweaverResources.GetString("Admin.SaveFileDialog.Titel"));
                            save.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Institition") + " " + PluginClass.Institution);
                            save.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Role") + " " + RoleComboBox.SelectedItem.ToString());
                            save.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Format") + " '" +
                                           WebweaverResources.GetString("Admin.SaveFileDialog.Login") +
                                           "' '" + WebweaverResources.GetString("Admin.SaveFileDialog.Password") + "'");
                            save.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Created") + " " + System.DateTime.Now.ToShortDateString() + " " +
                                           System.DateTime.Now.ToShortTimeString());
                            save.WriteLine("--------------------------------------------------------------------------");
                            // Lines pair each new login with its generated password by index. Both
                            // lists have the same length because a password is generated for every
                            // new user when this branch runs.
                            for (int i = 0; i < newUsers.Count; i++)
                            {
                                save.WriteLine(newUsers[i] + " " + automaticGeneratedPasswords[i]);
                            }

                            save.WriteLine("---END OF FILE-------------------------------------------------------------");
                            save.Close();
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(WebweaverResources.GetString("Admin.SavePasswordsError.Text"),
                              WebweaverResources.GetString("Admin.SavePasswordsError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            if (save != null)
                            {
                                try { save.Close(); }
                                catch (Exception) { }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds both mapping lists for the selected role. Index 0 is always the "no mapping"
        /// entry, so selecting index 0 below never fails.
        /// </summary>
        private void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int id = 0;
            //fill in the mapping comboboxes
            MappingAComboBox.Items.Clear();
            MappingBComboBox.Items.Clear();
            //fill these combo boxes with no role
            MappingAComboBox.Items.Add(WebweaverResources.GetString("Admin.NoMapping.Text"));
            MappingBComboBox.Items.Add(WebweaverResources.GetString("Admin.NoMapping.Text"));

            foreach (RoleEntry role in RoleEntry.RoleEntryList)
            {
                if (role.RoleName == RoleComboBox.SelectedItem.ToString())
                {
                    id = role.RoleId;
                }
            }

            foreach (MappingEntry mapping in WebweaverUser.MappingList.Values)
            {
                // Only mappings whose Type equals the selected role id are offered.
                if (mapping.Type == id)
                {
                    if (mapping.SubType == 1)
                    {
                        MappingAComboBox.Items.Add(mapping.Name);
                    }

                    if (mapping.SubType == 2)
                    {
                        MappingBComboBox.Items.Add(mapping.Name);
                    }
                }
            }

            MappingAComboBox.SelectedIndex = 0;
            MappingBComboBox.SelectedIndex = 0;
            MappingAComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            MappingBComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Adds each imported user to every group or class in the matching list with one batched
        /// request.
        /// </summary>
        private bool AddUsersToGroupsOrClasses(List<WebweaverUser> importedUsers, List<List<string>> importedGroups)
        {
            try
            {
                int numberOfNewRelations = 0;
                foreach (List<string> groups in importedGroups)
                {
                    numberOfNewRelations = numberOfNewRelations + groups.Count;
                }

                // Each membership takes two request entries: a focus on the group or class and a
                // join of the user. The session and options headers add two more. For example,
                // three users with 2, 1 and 0 groups give 3 relations and 8 entries.
                string[][][] parameter = new string[2 + (numberOfNewRelations * 2)][][];
                parameter[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                parameter[1] = DataTypes.SetOptions(string.Empty);

                // Add users to their groups or classes
                int count = 2;
                for (int i = 0; i < importedUsers.Count; i++)
                {
                    // Users and group lists are paired by index, so importedGroups[i] must belong
                    // to importedUsers[i]. Both lists are built in newUsers order.
                    List<string> groups = importedGroups[i];
                    WebweaverUser user = importedUsers[i];

                    //do this operation for every group or class, the user is member of
                    foreach (string group in groups)
                    {
                        parameter[count] = DataTypes.SetFocus("administration", group);
                        parameter[count + 1] = DataTypes.JoinUser(user.Login);
                        count = count + 2;
                    }
                }

                //do the request
                WebServiceCaller rpcCall = new WebServiceCaller();

                // Make the RPC call
                HandleWebWeaverWebServiceResponse hashTable = new HandleWebWeaverWebServiceResponse(
                  rpcCall.RequestFunctionFromWebServiceResultObject(parameter));
                if (hashTable.GetParameterBoolFromHashTable("result"))
                {
                    // A successful join answer carries a session id, which replaces the stored one
                    // for later requests.
                    WebweaverConfiguration.sessionId = (string)hashTable.GetParameterValueFromHashTable("session_id");
                    return true;
                }

                if (hashTable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                {
                    // Two header entries precede the relations, and each relation uses two entries.
                    int notAdd = (hashTable.GetNumberOfOKCalledFunctions() - 2) / 2;
                    // These are the same list objects as the arguments, not copies, so the
                    // removals below also shrink the caller's lists.
                    List<WebweaverUser> remainingUsers = importedUsers;
                    List<List<string>> remainingGroups = importedGroups;
                    bool grenze = true;
                    int index1 = 0;
                    int index2 = 0;

                    // Walks the users in order. Each user adds its group count to index2 while
                    // that stays within notAdd. The first user that does not fit sets grenze to
                    // false and is kept with only its unsent groups.
                    while (grenze && (index1 < importedGroups.Count))
                    {
                        List<string> tmp = importedGroups[index1];

                        if ((index2 + tmp.Count) > notAdd)
                        {
                            grenze = false;
                        }
                        else
                        {
                            index2 += tmp.Count;
                            index1++;
                        }
                    }

                    if (!grenze)
                    {
                        remainingUsers.RemoveRange(0, index1);
                        remainingGroups.RemoveRange(0, index1);

                        //remove the part of a group, that was called
                        List<string> lastPos = remainingGroups[0];
                        lastPos.RemoveRange(0, notAdd - index2);
                        remainingGroups.RemoveAt(0);
                        remainingGroups.Insert(0, lastPos);
                    }
                    else
                    {
                        remainingUsers.RemoveRange(0, index1);
                        remainingGroups.RemoveRange(0, index1);
                    }

                    AddUsersToGroupsOrClasses(remainingUsers, remainingGroups);
                    return true;
                }

                MessageBox.Show((string)hashTable.GetParameterValueFromHashTable("error"));
                return false;
            }
            catch (Exception)
            {
                // Connection lost
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Creates all given users with one batched request. Each user is sent as the login part
        /// before '@' plus role, full name, password and both mappings.
        /// </summary>
        private bool ImportWebweaverUsers(List<WebweaverUser> newUsers, int roleID)
        {
            try
            {
                string[][][] parameter = new string[3 + newUsers.Count][][];
                parameter[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                parameter[1] = DataTypes.SetOptions(string.Empty);
                parameter[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
                for (int i = 0; i < newUsers.Count; i++)
                {
                    WebweaverUser createUser = newUsers[i];
                    parameter[3 + i] = new string[7][];
                    parameter[3 + i][0] = new string[] { "method", "add_user" };
                    // Logins here always carry '@', because the constructor appends the
                    // institution domain when it is missing.
                    parameter[3 + i][1] = new string[] { "user_name", createUser.Login.Substring(0, createUser.Login.IndexOf('@')) };
                    parameter[3 + i][2] = new string[] { "type", "" + createUser.RoleNumber };
                    parameter[3 + i][3] = new string[] { "fullname", createUser.FullName };
                    parameter[3 + i][4] = new string[] { "password", createUser.Password };
                    parameter[3 + i][5] = new string[] { "mapping1", "" + createUser.MappingANumber };
                    parameter[3 + i][6] = new string[] { "mapping2", "" + createUser.MappingBNumber };
                }

                //do the request
                WebServiceCaller rpcCall = new WebServiceCaller();

                // Make the RPC call
                HandleWebWeaverWebServiceResponse hashTable = new HandleWebWeaverWebServiceResponse(
                  rpcCall.RequestFunctionFromWebServiceResultObject(parameter));
                if (!hashTable.GetParameterBoolFromHashTable("result"))
                {
                    if (hashTable.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        MessageBox.Show(WebweaverResources.GetString("Admin.SynchronizeWebweaverUsersForm.Retry.Text"));
                        Hashtable userInformation = null;

                        try
                        {
                            for (int i = 0; i < hashTable.GetNumberOfReturnedParameters(); i++)
                            {
                                if (hashTable.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    userInformation = (Hashtable)hashTable.GetParameterValueFromHashTable("user_" + i);
                                    WebweaverUser newUser = new WebweaverUser(userInformation);
                                    MainForm.AddWebweaverUser(newUser);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // The request starts with three fixed entries (session, options, focus),
                        // so the OK count minus 3 is the number of users already created. For
                        // example, 7 OK calls drops the first 4 users and resends the rest.
                        // The rest is resent from a copy, so the caller's list, which is impUsers
                        // in OKButtonClick, keeps every user.
                        int notAdd = hashTable.GetNumberOfOKCalledFunctions() - 3;
                        List<WebweaverUser> remainingUsers = new List<WebweaverUser>(newUsers);
                        remainingUsers.RemoveRange(0, notAdd);
                        ImportWebweaverUsers(remainingUsers, roleID);
                    }
                    else if ((hashTable.GetParameterValueFromHashTable("result").ToString() == "ERROR") ||
                             (hashTable.GetParameterValueFromHashTable("result").ToString() == "FATAL"))
                    {
                        MessageBox.Show((string)hashTable.GetParameterValueFromHashTable("error"));
                    }
                }
                else
                {
                    //add only the new users
                    for (int i = 0; i < hashTable.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (hashTable.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                Hashtable userInformation = (Hashtable)hashTable.GetParameterValueFromHashTable("user_" + i);
                                WebweaverUser newUser = new WebweaverUser(userInformation);
                                MainForm.AddWebweaverUser(newUser);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Connection lost
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Abort tells the caller of the modal dialog that the import did not complete.
                DialogResult = DialogResult.Abort;
            }

            return true;
        }
    }
}
