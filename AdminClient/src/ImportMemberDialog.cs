/*
 * Imports members from a parsed table through a modal dialog. The constructor asks for the column
 * layout, validates every row, builds logins and passwords, settles duplicates and unknown groups
 * with helper dialogs, and fills MemberListView for review. OKButtonClick sorts the rows into
 * updates, supplements, new members and external members, and sends each kind to the server in
 * batches with a pause after each batch. Every server call puts session, options and focus ahead
 * of its method calls. On RETRY or RESUME it drops the finished head of its list and calls itself
 * for the rest. Errors gather in errorLogList, which decides on rollback, the error log and the
 * password file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PriveTix;
using MideTec;

using ImportExport;


namespace AdminClient
{
    /// <summary>
    /// A modal form whose constructor does all the parsing and can throw. The caller must catch
    /// that exception when a row fails after MainForm.ImportErrorHandled was set, and then read
    /// ErrorLine and ErrorType. The fields below carry results from the constructor into
    /// OKButtonClick, and from OKButtonClick into the server helpers, so each instance serves
    /// exactly one import.
    /// </summary>
    public class ImportMemberDialog : Form
    {
        private CheckBox ShowLoginsAfterImportCheckBox;
        private ColumnHeader LoginColumnHeader;
        private ColumnHeader NameColumn;
        private ColumnHeader FirstNameColumnHeader;
        private ColumnHeader PasswordColumn;
        private CheckBox SetQuotasForNewUsersCheckBox;
        private Button DismissButton;
        private Button OKButton;
        public ListView MemberListView;
        private GroupBox NewMemberGroupBox;
        private Button QuotasButton;
        private GroupBox QuotasGroupBox;
        private Button MemberRightsButton;
        private Button BaseRightsButton;
        private CheckBox SetRightsForNewUsersCheckBox;
        private GroupBox RightsGroupBox;
        private ComboBox MappingBComboBox;
        private ComboBox MappingAComboBox;
        private RadioButton BothMappingRadioButton;
        private RadioButton OnlyBMappingRadioButton;
        private RadioButton OnlyAMappingRadioButton;
        private GroupBox MappingGroupBox;
        private ComboBox RoleComboBox;
        private GroupBox MainGroupBox;

        /// <summary>
        /// Names of classes and groups that still have to be created. They are static and public,
        /// so any code can add to them through the properties below. The constructor and the end of
        /// OKButtonClick swap in fresh empty lists, so nothing carries over from one import to the
        /// next. OKButtonClick creates the listed entries before any member is sent, so joins can
        /// find them.
        /// </summary>
        private static List<string> notAvaiableClassesList = new List<string>();
        private static List<string> notAvaiableGroupsList = new List<string>();

        /// <summary>
        /// The setter replaces the whole list, so a reference taken earlier keeps pointing at the
        /// old list.
        /// </summary>
        public static List<string> NotAvaiableClassesList
        {
            get
            {
                return ImportMemberDialog.notAvaiableClassesList;
            }
            set
            {
                ImportMemberDialog.notAvaiableClassesList = value;
            }
        }

        public static List<string> NotAvaiableGroupsList
        {
            get
            {
                return ImportMemberDialog.notAvaiableGroupsList;
            }
            set
            {
                ImportMemberDialog.notAvaiableGroupsList = value;
            }
        }

        /// <summary>
        /// Position of the row that failed, or -1 while nothing has failed. Paths that show a
        /// message store j + 1, the row number counted from 1. Rows that are skipped silently store
        /// j. The caller reads this after the constructor has thrown.
        /// </summary>
        public int ErrorLine
        {
            get;
            set;
        }

        /// <summary>
        /// Stays -1 unless a row fails with a shown message, which sets it to 0.
        /// </summary>
        public int ErrorType
        {
            get;
            set;
        }

        /// <summary>
        /// Set as soon as any row receives a generated eight-character password. It makes
        /// ImportWebweaverUsers copy each row's password onto the users the server returns and keep
        /// them in importedUsers for rollback. It also makes OKButtonClick offer the password file.
        /// </summary>
        private bool automaticGeneratedPasswordUsed;
        /// <summary>
        /// Turns true with the first row whose login already exists. From then on, every further
        /// duplicate must have the same role as userFoundRoleId, and the constructor narrows
        /// RoleComboBox to that role.
        /// </summary>
        private bool duplicatesFound;
        /// <summary>
        /// True when the settings dialog named an external mail column. Every ListView row then
        /// carries the address at index 4, which moves the first group cell from index 4 to 5 and
        /// adds authentication_emailaddress to add_user calls.
        /// </summary>
        private bool externalMailAddressUse;
        /// <summary>
        /// Role of the first existing user found as a duplicate. CreateWebweaverLogin also writes
        /// it whenever a built login collides with a stored one.
        /// </summary>
        private int userFoundRoleId;
        /// <summary>
        /// Running sum, over all ImportWebweaverUsers responses, of the successful calls minus the
        /// three header calls.
        /// </summary>
        private int numberOfHandledUsers;
        /// <summary>
        /// Role id cached by SetRoleComboBox and SetRoleComboBoxForDuplicates. The checks against
        /// 18, 19 and 99 in the handlers read this field, not the combo box. Picking another role
        /// in RoleComboBox updates it through RoleComboBoxSelectedIndexChanged.
        /// </summary>
        private int selectedRole;

        /// <summary>
        /// Maps a login to the group and class logins it should join. OKButtonClick fills it for
        /// new members, and UpdateWebweaverUsers and SupplementWebweaverUsers fill it for changed
        /// users. Dictionary.Add throws on a repeated key, so each login may enter through only one
        /// of these paths.
        /// </summary>
        private Dictionary<string, List<string>> groupsAndClassesForLogin;
        /// <summary>
        /// Default rights and quotas per role. These are references to WebweaverUser's static
        /// lists. RoleComboBoxSelectedIndexChanged copies the entries for the chosen role into
        /// dummyUser.
        /// </summary>
        private List<DefaultBaseRightsEntry> defaultBaseRightsList;
        private List<DefaultMemberRightsEntry> defaultMemberRightsList;
        private List<DefaultQuotasEntry> defaultQuotasList;
        /// <summary>
        /// Every row built by the constructor, in file order. They are added to MemberListView in a
        /// single AddRange at the end.
        /// </summary>
        private List<ListViewItem> allListViewItems;
        /// <summary>
        /// Unknown group or class names the admin has already answered in NotAvaiableGroupOrClass.
        /// The question is therefore asked only once per name, even when many rows use it.
        /// </summary>
        private List<string> checkedNotAvaiableGroupOrClassList;
        /// <summary>
        /// Unknown names the admin turned down. Their cells are left empty in every row that names
        /// them.
        /// </summary>
        private List<string> discargedNewGroupsOrClassList;
        private List<string> errorLogList;
        /// <summary>
        /// Logins of existing users with role 18 or 19, the types that InsertNewGroups and
        /// InsertNewClasses create. A group cell that is neither in this list nor already answered
        /// opens the NotAvaiableGroupOrClass dialog.
        /// </summary>
        private List<string> groupOrClassUserList;
        private List<string> notAvaiableGroupOrClassList;
        /// <summary>
        /// Rows marked update or supplement, each paired in a UserData with the existing user it
        /// changes. OKButtonClick fills these lists and then sends them in batches.
        /// </summary>
        private List<UserData> newUpdatingUsers;
        private List<UserData> supplementingUsers;
        /// <summary>
        /// Memberships of the user currently being processed.
        /// WebweaverUser.GetUserMemberInformation replaces the list for each user.
        /// IsMemberOfGroupOrClass reads only this list, so it must first be loaded for the right
        /// user.
        /// </summary>
        private List<UserMembershipEntry> memberOfList;
        /// <summary>
        /// actualImportedUsers records users the server created. actualSupplementedUsers holds the
        /// users returned in the RETRY branch of SupplementWebweaverUsers, where they are matched
        /// by position against the batch being sent.
        /// </summary>
        private List<WebweaverUser> actualImportedUsers;
        private List<WebweaverUser> actualSupplementedUsers;
        /// <summary>
        /// Created users that received a generated password. These, together with
        /// newCreatedGroupsOrClassesList, are what the rollback in OKButtonClick deletes.
        /// </summary>
        private List<WebweaverUser> importedUsers;
        /// <summary>
        /// Groups and classes created during this import, kept so that a rollback can delete them
        /// again.
        /// </summary>
        private List<WebweaverUser> newCreatedGroupsOrClassesList;
        /// <summary>
        /// Built from the reviewed rows. newExternUsers holds role-99 members, which carry only a
        /// login. newImportingUsers holds every other role, with name, password, mappings and
        /// optional mail. Later code reads newImportingUsers by position, so its order must stay
        /// the order of the rows.
        /// </summary>
        private List<WebweaverUser> newExternUsers;
        private List<WebweaverUser> newImportingUsers;
        /// <summary>
        /// Template account that is never sent to the server. The role, base rights, member rights
        /// and quotas chosen in this dialog collect here. SetRightsForNewUsers and
        /// SetQuotasForNewUsers then apply them to every imported login.
        /// </summary>
        private WebweaverUser dummyUser;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Does all the preparation before the form is shown. It can return early with an empty
        /// list: when the settings are cancelled, when logins are unknown, or for an external
        /// import with wider rows. It can also throw, which the caller has to catch.
        /// </summary>
        public ImportMemberDialog(WebWeaverUserListTable importedUserList)
        {
            // Turns true when duplicate choice 5 or 6 gives the row a fresh login, and changes
            // where currentIndex places the group cells. It is reset only when the duplicate
            // dialog is shown again, so under DoubleMember.UseSettingForAll it keeps its value
            // into later rows.
            bool firstExecuted = false;
            this.ErrorLine = -1;
            this.ErrorType = -1;

            this.allListViewItems = new List<ListViewItem>();
            this.checkedNotAvaiableGroupOrClassList = new List<string>();            
            this.discargedNewGroupsOrClassList = new List<string>();
            this.errorLogList = new List<string>();
            this.groupOrClassUserList = new List<string>();            
            this.notAvaiableGroupOrClassList = new List<string>();
            this.newUpdatingUsers = new List<UserData>();
            this.supplementingUsers = new List<UserData>();
            this.actualImportedUsers = new List<WebweaverUser>();
            this.actualSupplementedUsers = new List<WebweaverUser>();
            this.importedUsers = new List<WebweaverUser>();
            this.newCreatedGroupsOrClassesList = new List<WebweaverUser>();
            this.newExternUsers = new List<WebweaverUser>();
            this.newImportingUsers = new List<WebweaverUser>();
            this.memberOfList = new List<UserMembershipEntry>();
            // These assign references to WebweaverUser's static lists; they are not copies.
            this.defaultQuotasList = WebweaverUser.DefaultQuotasList;
            this.defaultBaseRightsList = WebweaverUser.DefaultBaseRightsList;
            this.defaultMemberRightsList = WebweaverUser.DefaultMemberRightsList;
            
            this.groupsAndClassesForLogin = new Dictionary<string, List<string>>();

            // InitializeComponent must run first, because the controls used below are created
            // there.
            InitializeComponent();

            // Resource strings replace the German designer texts, so the dialog follows the
            // resource language.
            this.MainGroupBox.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClass.MainGroupBox.Text");
            this.MappingAComboBox.Text = WebweaverResources.GetString("MappingComboBox.Text");
            this.MappingBComboBox.Text = WebweaverResources.GetString("MappingBComboBox.Text");
            this.BothMappingRadioButton.Text = WebweaverResources.GetString("BothMappingRadioButton.Text");
            this.OnlyAMappingRadioButton.Text = WebweaverResources.GetString("OnlyAMappingRadioButton.Text");
            this.OnlyBMappingRadioButton.Text = WebweaverResources.GetString("OnlyBMappingRadioButton.Text");
            this.FirstNameColumnHeader.Text = WebweaverResources.GetString("FirstNameColumnHeader.Text");
            this.NameColumn.Text = WebweaverResources.GetString("NameColumn.Text");
            this.PasswordColumn.Text = WebweaverResources.GetString("PasswordColumn.Text");
            this.RightsGroupBox.Text = WebweaverResources.GetString("RightsGroupBox.Text");
            this.SetRightsForNewUsersCheckBox.Text = WebweaverResources.GetString("SetRightsForNewUsersCheckBox.Text");
            this.BaseRightsButton.Text = WebweaverResources.GetString("BaseRightsButton.Text");
            this.MemberRightsButton.Text = WebweaverResources.GetString("MemberRightsButton.Text");
            this.QuotasGroupBox.Text = WebweaverResources.GetString("QuotasGroupBox.Text");
            this.SetQuotasForNewUsersCheckBox.Text = WebweaverResources.GetString("SetQuotasForNewUsersCheckBox.Text");
            this.QuotasButton.Text = WebweaverResources.GetString("QuotasButton.Text");
            this.NewMemberGroupBox.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClass.NewMemberGroupBox.Text");
            this.ShowLoginsAfterImportCheckBox.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClass.ShowLoginsAfterImportCheckBox.Text");
            this.OKButton.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClass.OkButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClassTitle.Text");

            // Fresh static lists for each import, so names collected by an earlier dialog are not
            // created a second time.
            AdminClient.ImportMemberDialog.NotAvaiableClassesList = new List<string>();
            AdminClient.ImportMemberDialog.NotAvaiableGroupsList = new List<string>();

            // Default layout: first name in cell 1, last name in cell 2, and -1 for any column the
            // file lacks. An external import keeps these defaults but reads only cell 0.
            bool isExternalUserImporting = true;
            int firstNameIndex = 1, lastNameIndex = 2, 
            passwordIndex = -1, loginIndex = -1, 
            externalMailIndex = -1;
            // DropDownList blocks free text, so SelectedItem is always a listed mapping or the
            // no-mapping entry. GetMappingNumber relies on this later.
            this.MappingAComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MappingBComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            // Role 0 with empty rights until a role is selected. RoleComboBoxSelectedIndexChanged
            // then overwrites role, rights and quotas.
            this.dummyUser = new WebweaverUser();
            this.dummyUser.BaseRights = new List<string>();
            this.dummyUser.MemberRights = new List<string>();
            this.dummyUser.RoleNumber = 0;
            this.dummyUser.Role = WebweaverResources.GetString("Admin.RoleId0.Text");

            // Only an admin whose right string is admin_admin may set rights and quotas. For
            // anyone else both group boxes stay disabled and their checkboxes stay unticked, so no
            // rights or quota calls are made.
            if (MainForm.AdminRightInActualInstitution != "admin_admin")
            {
                this.QuotasGroupBox.Enabled = false;
                this.RightsGroupBox.Enabled = false;
            }

            // The column settings come first because every later step depends on them. On Cancel
            // the constructor returns with an empty RoleComboBox and no rows.
            ImportFileSettings importFileSettingDialog = new ImportFileSettings();
            importFileSettingDialog.ShowDialog();
            if (importFileSettingDialog.DialogResult == DialogResult.Cancel)
            {
                return ;
            }
            else if (importFileSettingDialog.DialogResult == DialogResult.OK)
            {
                // An external import ignores the name, login and password columns, and quotas stay
                // off for it.
                if (importFileSettingDialog.ExternalMemberImportCheckBox.Checked)
                {
                    isExternalUserImporting = true;
                    this.SetQuotasForNewUsersCheckBox.Enabled = false;
                }
                else
                {
                    isExternalUserImporting = false;
                    // The selected positions are used directly as cell indexes, so combo entry n
                    // means cell n.
                    firstNameIndex = importFileSettingDialog.FirstNameComboBox.SelectedIndex;
                    lastNameIndex = importFileSettingDialog.LastNameComboBox.SelectedIndex;
                    
                    // Password choice. Entry 0 gives -1, which generates a password per row. Entry
                    // 1 gives -2, which sends no password and is allowed only when every login
                    // already exists. Any later entry is itself the cell index; for example, entry
                    // 3 reads the password from cell 3.
                    if (importFileSettingDialog.PasswordComboBox.SelectedIndex == 0)
                    {
                        passwordIndex = -1;
                    }
                    else if (importFileSettingDialog.PasswordComboBox.SelectedIndex == 1)
                    {
                        passwordIndex = -2;
                    }
                    else
                    {
                        passwordIndex = importFileSettingDialog.PasswordComboBox.SelectedIndex;
                    }

                    // Login choice. Entry 0 gives -1, which builds the login from the names. Entry
                    // n gives cell n + 1; for example, entry 2 reads the login from cell 3.
                    if (importFileSettingDialog.LoginComboBox.SelectedIndex == 0)
                    {
                        loginIndex = -1;
                    }
                    else
                    {
                        loginIndex = importFileSettingDialog.LoginComboBox.SelectedIndex + 1;
                    }
                }

                // Removing the header row changes the caller's table. It must happen before any
                // row is checked or counted.
                if (importFileSettingDialog.FirstRowAreDefintions)
                {
                    importedUserList.rows.RemoveAt(0);
                }

                // The external mail column follows the same n + 1 rule as the login column and
                // also switches on externalMailAddressUse.
                if (importFileSettingDialog.ExternalMailComboBox.SelectedIndex == 0)
                {
                    externalMailIndex = -1;
                }
                else
                {
                    externalMailIndex = importFileSettingDialog.ExternalMailComboBox.SelectedIndex + 1;
                    externalMailAddressUse = true;
                }
            }

            // Fills RoleComboBox before any SetRoleComboBox call. An external import offers only
            // role 99; otherwise every role allowed to create users is listed.
            this.CreateRoleEntriesForRoleComboBox(isExternalUserImporting);

            // Existing groups and classes are told apart from other accounts by role 18 or 19, and
            // only their logins are collected.
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == 18 || user.RoleNumber == 19)
                {
                    this.groupOrClassUserList.Add(user.Login);
                }
            }

            // Mode -2 sends no password, so every login cell must exactly match a stored login,
            // including the part from '@' on. Each unknown login gets its own message. After all
            // rows are checked, the constructor returns with an empty list if any login was
            // unknown.
            if (passwordIndex == -2)
            {
                if (loginIndex == -1)
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return ;
                }

                bool unknownLoginFound = false;
                foreach (List<string> row in importedUserList.rows)
                {
                    bool loginFound = false;
                    foreach (WebweaverUser existingUser in MainForm.WebweaverUserList)
                    {
                        if (row[loginIndex] == existingUser.Login)
                        {
                            loginFound = true;
                            break;
                        }
                    }

                    if (!loginFound)
                    {
                        unknownLoginFound = true;
                        MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Text") + " " + row[loginIndex], WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                if (unknownLoginFound)
                {
                    return ;
                }
            }

            // External members are listed only when every row has exactly one cell. In that case
            // the list gets a single column and role 99 is selected. If any row is wider, the
            // constructor returns with no rows. Either way the rest of the constructor is skipped.
            if (isExternalUserImporting)
            {
                bool onlySingleColumnRows = true;
                foreach (List<string> val in importedUserList.rows)
                {
                    if (val.Count != 1)
                    {
                        onlySingleColumnRows = false;
                        break;
                    }
                }

                if (onlySingleColumnRows)
                {
                    // The four designer columns are dropped, so each external row shows its single
                    // cell.
                    this.MemberListView.Columns.Clear();
                    ColumnHeader memberColumnHeader = new ColumnHeader();
                    memberColumnHeader.Width = 200;
                    memberColumnHeader.Text = WebweaverResources.GetString("Admin.ImportMemberDialog.ExternalMemberListColumn");
                    this.MemberListView.Columns.Add(memberColumnHeader);
                    // Selects role 99 and stores it in selectedRole. OKButtonClick reads that
                    // value to treat column 0 as the login.
                    SetRoleComboBox(99);
                    foreach (List<string> externUser in importedUserList.rows)
                    {
                        string[] importingExternMember = new string[1];
                        importingExternMember[0] = externUser[0];
                        ListViewItem member = new ListViewItem(importingExternMember);
                        this.MemberListView.Items.Add(member);
                    }
                }
                return ;
            }

            // Application.DoEvents lets the window repaint before the long loop. Every failure
            // path hides this wait form before showing its message.
            ImportReadWait importReadDialog = new ImportReadWait();
            Application.DoEvents();

            // Index of the first group column in MemberListView. The designer adds four columns
            // (first name, name, login, password), and a mail column makes it five.
            int mailColumnNumber = 4;
            if (externalMailIndex != -1)
            {
                mailColumnNumber = 5;
            }

            // Find out, how many columns the ListView must have.
            int maxNumberOfGroups = 0;
            foreach (List<string> val in importedUserList.rows)
            {
                if (maxNumberOfGroups < val.Count)
                {
                    maxNumberOfGroups = val.Count;
                }
            }

            // Each value the file does not supply adds a column: one for a generated login, one
            // for a generated or omitted password. Branch by branch, the mail variant adds one
            // more than the plain one.
            if(externalMailIndex == -1)
            {
                if ((passwordIndex == -1 || passwordIndex == -2) && loginIndex == -1)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 2;
                }
                else if ((passwordIndex == -1 || passwordIndex == -2) && loginIndex != -1)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 1;
                }
                else if (passwordIndex == -1 || passwordIndex == -2)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 1;
                }
                else if (loginIndex == -1)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 1;
                }
            }
            else
            {
                if ((passwordIndex == -1 || passwordIndex == -2) && loginIndex == -1)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 3;
                }
                else if ((passwordIndex == -1 || passwordIndex == -2) && loginIndex != -1)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 2;
                }
                else if (passwordIndex == -1 || passwordIndex == -2)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 2;
                }
                else if (loginIndex == -1)
                {
                    maxNumberOfGroups = maxNumberOfGroups + 2;
                }
            }

            // Add Columns.
            if (externalMailIndex == -1)
            {
                // Group columns fill the range from mailColumnNumber up to the total count, each
                // titled with the same resource text.
                for (int i = mailColumnNumber; i < maxNumberOfGroups; i++)
                {
                    ColumnHeader importGroupOrClassHeader = new ColumnHeader();
                    importGroupOrClassHeader.Width = 100;
                    importGroupOrClassHeader.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClass.GroupOrClassColumn.Text");
                    this.MemberListView.Columns.Add(importGroupOrClassHeader);
                }
            }
            else
            {
                // The mail column must sit at index 4, right after the password column, because
                // items[4] holds the address and group cells start at 5.
                ColumnHeader importMailAddressHeader = new ColumnHeader();
                importMailAddressHeader.Width = 140;
                importMailAddressHeader.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClass.ExternalMailColumn.Text");
                this.MemberListView.Columns.Add(importMailAddressHeader);
                for (int i = mailColumnNumber; i < maxNumberOfGroups; i++)
                {
                    ColumnHeader importGroupOrClassHeader = new ColumnHeader();
                    importGroupOrClassHeader.Width = 100;
                    importGroupOrClassHeader.Text = WebweaverResources.GetString("Admin.ImportMemberDialogClass.GroupOrClassColumn.Text");
                    this.MemberListView.Columns.Add(importGroupOrClassHeader);
                }
            }
            // The data to insert is then filled into the ListView.

            for (int j = 0; j < importedUserList.rows.Count; j++)
            {
                mailColumnNumber = 3;
                if (externalMailIndex != -1)
                {
                    mailColumnNumber = 4;
                }

                List<String> val = importedUserList.rows[j];
                string[] items = null;
                
                // Number of slots for this row: the file cells plus one for each value the file
                // does not supply. Example: a 6-cell row with generated login and password and no
                // mail gets 8 slots.
                if (externalMailIndex == -1)
                {
                    if (passwordIndex == -1 && loginIndex == -1)
                    {
                        items = new string[val.Count + 2];
                    }
                    else if (passwordIndex == -1 || passwordIndex == -2 && loginIndex != -1)
                    {
                        items = new string[val.Count + 1];
                    }
                    else if (passwordIndex == -1 || passwordIndex == -2)
                    {
                        items = new string[val.Count + 1];
                    }
                    else if (loginIndex == -1)
                    {
                        items = new string[val.Count + 1];
                    }
                    else
                    {
                        items = new string[val.Count];
                    }
                }
                else
                {
                    if (passwordIndex == -1 && loginIndex == -1)
                    {
                        items = new string[val.Count + 3];
                    }
                    else if (passwordIndex == -1 || passwordIndex == -2 && loginIndex != -1)
                    {
                        items = new string[val.Count + 2];
                    }
                    else if (passwordIndex == -1 || passwordIndex == -2)
                    {
                        items = new string[val.Count + 2];
                    }
                    else if (loginIndex == -1)
                    {
                        items = new string[val.Count + 2];
                    }
                    else
                    {
                        items = new string[val.Count + 1];
                    }
                }

                // Errors caught here either skip the row or end the constructor with an exception.
                // They end it once a message has been shown and MainForm.ImportErrorHandled is
                // set.
                try
                {
                    // A row whose first cell starts with one of these characters is skipped
                    // without a message. ErrorLine is set, and the throw goes to the catch below,
                    // which moves on to the next row.
                    if (val[0].StartsWith("/") || val[0].StartsWith("\\") ||
                        val[0].StartsWith("'") || val[0].StartsWith("#") ||
                        val[0].StartsWith("=") || val[0].StartsWith("~") ||
                        val[0].StartsWith("<") || val[0].StartsWith(">") ||
                        val[0].StartsWith("|") || val[0].StartsWith("^") ||
                        val[0].StartsWith("*"))
                    {
                        this.ErrorLine = j;
                        throw new Exception();
                    }
                    // Names are trimmed both for display and for building the login, so
                    // surrounding spaces never reach the server.
                    items[0] = val[firstNameIndex].Trim();
                    items[1] = val[lastNameIndex].Trim();

                    if (loginIndex == -1)
                    {
                        // The built login can come back in several forms: a plain login with the
                        // institution suffix, '0' for a row to drop, '++' or '+++' in front of an
                        // existing login, or an empty string when building failed.
                        items[2] = this.CreateWebweaverLogin(val[firstNameIndex].Trim(), val[lastNameIndex].Trim(), 0, 0);
                    }
                    else
                    {
                        // A file login without '@' gets the part of Plugin.PluginClass.Institution
                        // from its '@' onward appended. Every login therefore ends in the
                        // institution's domain part.
                        items[2] = val[loginIndex];
                        if (!items[2].Contains("@"))
                        {
                            items[2] = items[2] + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
                        }
                        else if (!items[2].Contains(Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf('@'))))
                        {
                            // ErrorLine is j + 1 because the messages count rows from 1.
                            this.ErrorLine = j + 1;
                            this.ErrorType = 0;
                            MainForm.ImportErrorHandled = true;
                            importReadDialog.Hide();
                            Application.DoEvents();
                            MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureWrongInstituionInUserName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            throw new Exception();
                        }

                        // Only the part before '@' goes through
                        // WebweaverUser.CheckWebweaverUserName. A name that fails stops the
                        // import.
                        if (!WebweaverUser.CheckWebweaverUserName(items[2].Substring(0, items[2].IndexOf('@'))))
                        {
                            this.ErrorLine = j + 1;
                            this.ErrorType = 0;
                            MainForm.ImportErrorHandled = true;
                            importReadDialog.Hide();
                            Application.DoEvents();
                            MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureUserName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            throw new Exception();
                        }

                        // The login is lowercased for the comparison. The first duplicate fixes
                        // userFoundRoleId. A later duplicate with a different role stops the
                        // import, because the role box will be narrowed to a single role.
                        bool duplicatedLoginFound = false;
                        foreach (WebweaverUser user in MainForm.WebweaverUserList)
                        {
                            if (user.Login == items[2].ToLower())
                            {
                                duplicatedLoginFound = true;
                                if (!this.duplicatesFound)
                                {
                                    this.userFoundRoleId = user.RoleNumber;
                                }
                                else if (userFoundRoleId != user.RoleNumber)
                                {
                                    this.ErrorLine = j + 1;
                                    this.ErrorType = 0;
                                    MainForm.ImportErrorHandled = true;
                                    importReadDialog.Hide();
                                    Application.DoEvents();
                                    MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureUserName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    throw new Exception();
                                }
                                this.duplicatesFound = true;
                            }
                        }

                        // DoubleMember asks what to do with the existing login, unless
                        // DoubleMember.UseSettingForAll repeats the last choice. Choice 1 drops
                        // the row, 2 marks it for update, 3 for supplement, 5 builds a numbered
                        // login, and 6 uses a login typed in the dialog. The prefixes '++' and
                        // '+++' carry choices 2 and 3 to the end of the loop.
                        if (duplicatedLoginFound)
                        {
                            DoubleMember doubMember = new DoubleMember(items[2]);
                            if (!DoubleMember.UseSettingForAll)
                            {
                                firstExecuted = false;
                                doubMember.ShowDialog();
                            }

                            if (DoubleMember.CheckedFunction == 1)
                            {
                                items[2] = "0";
                            }

                            if (DoubleMember.CheckedFunction == 2)
                            {
                                items[2] = "++" + items[2];
                                duplicatesFound = true;
                            }

                            if (DoubleMember.CheckedFunction == 3)
                            {
                                items[2] = "+++" + items[2];
                                duplicatesFound = true;
                            }

                            // functionType 1 makes CreateWebweaverLogin take choice 5 by itself
                            // and count up until it finds a free name, without showing the dialog
                            // again.
                            if (DoubleMember.CheckedFunction == 5)
                            {
                                // Neuer Login.
                                string firstName = items[0];
                                string name = items[1];
                                items[2] = items[2] = this.CreateWebweaverLogin(firstName, name, 1, 0);
                                firstExecuted = true;
                            }

                            // The typed login gets the institution's domain part appended, just
                            // like a file login without '@'.
                            if (DoubleMember.CheckedFunction == 6)
                            {
                                // Neuer Login.
                                items[2] = doubMember.CreatedLogin + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
                                firstExecuted = true;
                            }
                            doubMember.Dispose();
                        }
                    }

                    // An empty login means CreateWebweaverLogin failed, so the row is skipped
                    // silently.
                    if (items[2] == string.Empty)
                    {
                        importReadDialog.Hide();
                        Application.DoEvents();
                        this.ErrorLine = j;
                        throw new Exception();
                    }

                    // A two-cell row holds names only, so a password slot is appended at index 3.
                    // It holds a generated eight-character password, or stays empty in mode -2. A
                    // generated password also sets automaticGeneratedPasswordUsed.
                    if (val.Count == 2)
                    {
                        string[] newItems = new string[items.Length + 1];

                        newItems[0] = items[0];
                        newItems[1] = items[1];
                        newItems[2] = items[2];
                        newItems[3] = String.Empty;
                        if (passwordIndex != -2)
                        {
                            newItems[3] = MainForm.ownPasswordGenerator.GeneratePassword(8);
                            this.automaticGeneratedPasswordUsed = true;
                        }

                        items = newItems;
                    }

                    // Rows with three or more cells: in generate or omit mode, a password slot is
                    // added at index 3 as above; otherwise index 3 is filled from cell
                    // passwordIndex.
                    if (val.Count >= 3)
                    {
                        if (passwordIndex == -1 || passwordIndex == -2)
                        {
                            if (loginIndex == -1)
                            {
                                mailColumnNumber = 2;
                            }
                            else
                            {
                                mailColumnNumber = 3;
                            }
                            string[] newItems = new string[items.Length + 1];
                            newItems[0] = items[0];
                            newItems[1] = items[1];
                            newItems[2] = items[2];
                            newItems[3] = String.Empty;
                            if (passwordIndex != -2)
                            {
                                newItems[3] = MainForm.ownPasswordGenerator.GeneratePassword(8);
                                this.automaticGeneratedPasswordUsed = true;
                            }

                            items = newItems;
                        }
                        else
                        {
                            if (loginIndex == -1)
                            {
                                mailColumnNumber = 3;
                            }
                            else
                            {
                                mailColumnNumber = 4;
                            }

                            items[3] = passwordIndex == -2 ? String.Empty : val[passwordIndex];
                        }
                    }
                }
                catch (Exception)
                {
                    if (MainForm.ImportErrorHandled)
                    {
                        throw new Exception();
                    }

                    continue;
                }

                // With a mail column, a row without a valid address in that cell stops the whole
                // import. A valid address goes to items[4].
                if (externalMailIndex != -1)
                {
                    if (val.Count > externalMailIndex && StringHandler.IsEmail(val[externalMailIndex].Trim()))
                    {
                        items[4] = val[externalMailIndex].Trim();
                    }
                    else
                    {
                        this.ErrorLine = j + 1;
                        this.ErrorType = 0;
                        MainForm.ImportErrorHandled = true;
                        importReadDialog.Hide();
                        Application.DoEvents();
                        MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureExternalEmailAddress.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw new Exception();
                    }
                }

                // currentIndex is the first cell of the row that holds a group or class, worked
                // out from which values the file supplies. Example: login from the file, password
                // generated, no mail, no new login chosen: cells 0 to 2 are names and login, so
                // groups start at cell 3.
                int currentIndex = 0;
                if (externalMailIndex == -1)
                {
                    if ((passwordIndex == -1 || passwordIndex == -2) && loginIndex == -1)
                    {
                        if (firstExecuted == false)
                        {
                            currentIndex = 2;
                        }
                    }
                    else if ((passwordIndex == -1 || passwordIndex == -2))
                    {
                        currentIndex = firstExecuted ? 4 : 3;
                    }
                    else if (loginIndex == -1)
                    {
                        if (firstExecuted == false)
                        {
                            currentIndex = 3;
                        }
                    }
                    else
                    {
                        currentIndex = 4;
                    }
                }
                else
                {
                    if ((passwordIndex == -1 || passwordIndex == -2) && loginIndex == -1)
                    {
                        if (firstExecuted == false)
                        {
                            currentIndex = 3;
                        }
                    }
                    else if ((passwordIndex == -1 || passwordIndex == -2))
                    {
                        currentIndex = firstExecuted ? 5 : 4;
                    }
                    else if (loginIndex == -1)
                    {
                        if (firstExecuted == false)
                        {
                            currentIndex = 4;
                        }
                    }
                    else
                    {
                        currentIndex = 5;
                    }
                }

                // Each group cell is lowercased and trimmed, and gets the institution's domain
                // part if it has none. It is then checked, and any failed check stops the whole
                // import with the row number.
                for (int jt = currentIndex; jt < val.Count; jt++)
                {
                    string group = val[jt].ToLower().Trim();
                    if (group != string.Empty)
                    {
                        if (!group.Contains("@"))
                        {
                            group = group + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@")).Trim();
                        }

                        // A group from another institution is rejected by comparing everything
                        // from '@' onward with the institution's domain part.
                        if (group.Substring(group.IndexOf("@")) != Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@")))
                        {
                            this.ErrorLine = j + 1;
                            this.ErrorType = 0;
                            MainForm.ImportErrorHandled = true;
                            importReadDialog.Hide();
                            Application.DoEvents();
                            MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            throw new Exception();
                        }

                        // Spaces, underscores and the umlauts ä, ö and ü are refused in group and
                        // class names. The final IsEmail check then rejects anything else that
                        // does not look like an address.
                        if (group.Contains(" "))
                        {
                            this.ErrorLine = j + 1;
                            this.ErrorType = 0;
                            MainForm.ImportErrorHandled = true;
                            importReadDialog.Hide();
                            Application.DoEvents();
                            MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            throw new Exception();
                        }

                        if (group.Contains("_"))
                        {
                            this.ErrorLine = j + 1;
                            this.ErrorType = 0;
                            MainForm.ImportErrorHandled = true;
                            importReadDialog.Hide();
                            Application.DoEvents();
                            MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            throw new Exception();
                        }

                        if (group.ToLower().Contains("ä") || group.ToLower().Contains("ö") || group.ToLower().Contains("ü"))
                        {
                            this.ErrorLine = j + 1;
                            this.ErrorType = 0;
                            MainForm.ImportErrorHandled = true;
                            importReadDialog.Hide();
                            Application.DoEvents();
                            MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            throw new Exception();
                        }

                        if (!StringHandler.IsEmail(group))
                        {
                            this.ErrorLine = j + 1;
                            this.ErrorType = 0;
                            MainForm.ImportErrorHandled = true;
                            importReadDialog.Hide();
                            Application.DoEvents();
                            MessageBox.Show(WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Text").Replace("%1", ErrorLine.ToString()), WebweaverResources.GetString("Admin.ImportFailureClassOrGroupName.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            throw new Exception();
                        }

                        // An unknown name that has not been answered yet opens
                        // NotAvaiableGroupOrClass. Cancel discards the name for all rows. Abort
                        // throws out of the constructor. Any other result records the name as
                        // answered.
                        if (!this.groupOrClassUserList.Contains(group) && !checkedNotAvaiableGroupOrClassList.Contains(group))
                        {
                            notAvaiableGroupOrClassList.Add(group);
                            NotAvaiableGroupOrClass createNewGroupOrClass = new NotAvaiableGroupOrClass();
                            createNewGroupOrClass.LoginName.Text = group;
                            createNewGroupOrClass.ShowDialog();
                            if (createNewGroupOrClass.DialogResult == DialogResult.Cancel)
                            {
                                discargedNewGroupsOrClassList.Add(group);
                                checkedNotAvaiableGroupOrClassList.Add(group);
                            }
                            else if (createNewGroupOrClass.DialogResult == DialogResult.Abort)
                            {
                                importReadDialog.Hide();
                                Application.DoEvents();
                                throw new Exception();
                            }
                            else
                            {
                                notAvaiableGroupOrClassList.Add(group);
                                checkedNotAvaiableGroupOrClassList.Add(group);
                            }
                        }

                        // A discarded name leaves an empty cell, which OKButtonClick skips when it
                        // collects groups.
                        if (discargedNewGroupsOrClassList.Contains(group))
                        {
                            group = String.Empty;
                        }

                        // Target slot in items: group cells start at 4, or at 5 with mail, in file
                        // order. Example: currentIndex 3, cell 5, no mail gives 4 + 5 - 3 = 6.
                        int valIndex = 4 + jt - currentIndex;
                        if (externalMailIndex != -1)
                        {
                            valIndex = valIndex + 1;
                        }
                        items[valIndex] = group;

                        if (group == String.Empty)
                        {
                            val.RemoveAt(jt);
                            jt--;
                        }
                    }
                }
                
                // Rows marked '0' are never listed and never imported.
                if (items[2] != "0")
                {
                    // '+++' rows are supplements. The prefix is removed, a Remarks column is added
                    // once, the row is padded with empty cells, and the word 'supplement' goes in
                    // the last column. OKButtonClick and SupplementWebweaverUsers recognise the
                    // row's kind by that text.
                    if (items[2].StartsWith("+++"))
                    {
                        items[2] = items[2].Substring(3);
                        bool columnExist = false;

                        // The Remarks column is created only once, when the first marked row
                        // appears; it is found by its resource text.
                        for (int i = 0; i < this.MemberListView.Columns.Count; i++)
                        {
                            if (this.MemberListView.Columns[i].Text == WebweaverResources.GetString("Admin.Remarks.Text"))
                            {
                                columnExist = true;
                            }
                        }

                        if (!columnExist)
                        {
                            ColumnHeader freeStyleHeader;
                            freeStyleHeader = new ColumnHeader();
                            freeStyleHeader.Width = 100;
                            freeStyleHeader.Text = WebweaverResources.GetString("Admin.Remarks.Text");
                            this.MemberListView.Columns.Add(freeStyleHeader);
                        }

                        ListViewItem item = new ListViewItem(items);
                        this.allListViewItems.Add(item);
                        ListViewItem emptyItem = new ListViewItem(string.Empty);
                        // Padding up to maxNumberOfGroups + 1 makes the item wide enough for the
                        // marker to land in the Remarks column, the last one.
                        for (int k = items.Length; k <= maxNumberOfGroups + 1; k++)
                        {
                            item.SubItems.Insert(k, emptyItem.SubItems[0]);
                        }
                        // The marker is inserted at the last column index, which is the Remarks
                        // column because that column was added last.
                        emptyItem = new ListViewItem("supplement");
                        item.SubItems.Insert(MemberListView.Columns.Count - 1, emptyItem.SubItems[0]);
                    }
                    else if (items[2].StartsWith("++"))
                    {
                        items[2] = items[2].Substring(2);
                        bool columnExist = false;
                        for (int i = 0; i < this.MemberListView.Columns.Count; i++)
                        {
                            if (this.MemberListView.Columns[i].Text == WebweaverResources.GetString("Admin.Remarks.Text"))
                            {
                                columnExist = true;
                            }
                        }

                        if (!columnExist)
                        {
                            ColumnHeader freeStyleHeader = new ColumnHeader();
                            freeStyleHeader.Width = 100;
                            freeStyleHeader.Text = WebweaverResources.GetString("Admin.Remarks.Text");
                            this.MemberListView.Columns.Add(freeStyleHeader);
                        }

                        ListViewItem item = new ListViewItem(items);
                        this.allListViewItems.Add(item);
                        ListViewItem emptyItem = new ListViewItem(string.Empty);
                        for (int k = items.Length; k <= maxNumberOfGroups + 1; k++)
                        {
                            item.SubItems.Insert(k, emptyItem.SubItems[0]);
                        }
                        emptyItem = new ListViewItem("update");
                        item.SubItems.Insert(MemberListView.Columns.Count - 1, emptyItem.SubItems[0]);
                    }
                    else
                    {
                        // Rows without a prefix become new members and carry no marker.
                        ListViewItem item = new ListViewItem(items);
                        this.allListViewItems.Add(item);
                    }
                }
            }

            // Adding all items at once avoids a redraw for every row.
            ListViewItem[] itemsArray = new ListViewItem[allListViewItems.Count];
            allListViewItems.CopyTo(itemsArray);
            MemberListView.Items.AddRange(itemsArray);

            importReadDialog.Hide();
            Application.DoEvents();

            // Two rows with the same login text would collide on the server and in
            // groupsAndClassesForLogin, so the import stops before the dialog is shown.
            bool existCompareSuccess = this.TestForDoubleLoginNames(this.allListViewItems);
            if (!existCompareSuccess)
            {
                MessageBox.Show(WebweaverResources.GetString("Admin.DoubleLoginsInImportListFound.Text"), WebweaverResources.GetString("Admin.DoubleLoginsInImportListFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new Exception();
            }

            // Clearing the shared flag makes the next import ask about duplicates again.
            AdminClient.DoubleMember.UseSettingForAll = false;

            // With duplicates, only their role is left in RoleComboBox. SetRoleComboBox(-1) then
            // selects it, which fires RoleComboBoxSelectedIndexChanged and loads that role's
            // defaults.
            if (duplicatesFound)
            {
                SetRoleComboBoxForDuplicates(userFoundRoleId);
            }

            SetRoleComboBox(-1);
        }

        /// <summary>
        /// Deletes the given logins in one request; the rollback uses it. On RETRY, the calls the
        /// server finished are cut from the head of the list and the rest is sent again. Other
        /// results are ignored, and an exception shows the connection failure message and returns false. Example: 10 logins and 7 OK calls: 7 - 3 = 4
        /// deleted, 6 sent again.
        /// </summary>
        public bool RemoveImportedUsersAtFailure(List<WebweaverUser> userList)
        {
            try
            {
                // Request layout shared by most calls here: slot 0 is the session, slot 1 the
                // options, slot 2 the focus on the institution's administration, then one method
                // call per entry. That is why counts of OK calls are reduced by 3.
                string[][][] requestParameters = new string[3 + userList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);

                for (int i = 0; i < userList.Count; i++)
                {
                    requestParameters[3 + i] = new string[2][];
                    requestParameters[3 + i][0] = new string[2] { "method", "delete_user" };
                    requestParameters[3 + i][1] = new string[2] { "login", userList[i].Login };
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                {
                    int callAmount = handler.GetNumberOfOKCalledFunctions() - 3;
                    // Cutting from the head assumes the server works through the calls in request
                    // order.
                    userList.RemoveRange(0, callAmount);
                    return RemoveImportedUsersAtFailure(userList);
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins each user to the groups at the same index of importedGroups, so the two lists must
        /// be parallel. Each membership needs two slots, a focus on the group and a join. There is
        /// no institution focus, so the size is 2 + 2 × memberships. Example: two users with 2 and
        /// 3 groups give 2 + 10 = 12 slots.
        /// </summary>
        private bool AddUserToGroupOrClass(List<WebweaverUser> importedUsers, List<List<string>> importedGroups)
        {
            try
            {
                int numberOfUserGroupEntries = 0;
                int currentArrayAccess = 2;
                foreach (List<String> val in importedGroups)
                {
                    numberOfUserGroupEntries = numberOfUserGroupEntries + val.Count;
                }

                string[][][] requestParameters = new string[2 + numberOfUserGroupEntries * 2][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);

                for (int i = 0; i < importedUsers.Count; i++)
                {
                    List<string> groupOrClassList = importedGroups[i];
                    WebweaverUser user = importedUsers[i];
                    foreach (String groupOrClass in groupOrClassList)
                    {
                        requestParameters[currentArrayAccess] = DataTypes.SetFocus("administration", groupOrClass);
                        requestParameters[currentArrayAccess + 1] = DataTypes.JoinUser(user.Login);
                        currentArrayAccess = currentArrayAccess + 2;
                    }
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    // A successful response returns a new session id, which later requests must
                    // use.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)handler.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        // On RETRY it walks the users and adds each one's group count to
                        // functionNum, to find the first user the server did not finish. Finished
                        // users are removed, a partly finished user keeps only its open groups,
                        // and the rest is sent again.
                        bool userCanComplety = true;
                        int functionNum = 0;
                        int realCalledCallNumber = handler.GetNumberOfOKCalledFunctions() - 3;
                        int currentUserIndex = 0;
                        List<WebweaverUser> listOfImportedUsers = importedUsers;
                        List<List<string>> listOfGroupsAndClasses  = importedGroups;
                        while (functionNum <= realCalledCallNumber)
                        {
                            List<string> groupsOrClassesFromOneUser = importedGroups[currentUserIndex];
                            if (functionNum + groupsOrClassesFromOneUser.Count > realCalledCallNumber)
                            {
                                userCanComplety = false;
                            }
                            else
                            {
                                functionNum = functionNum + groupsOrClassesFromOneUser.Count;
                            }
                            
                            functionNum = functionNum + 1;
                            currentUserIndex = currentUserIndex + 1;
                        }

                        if (!userCanComplety)
                        {
                            listOfImportedUsers.RemoveRange(0, currentUserIndex - 1);
                            listOfGroupsAndClasses.RemoveRange(0, currentUserIndex - 1);
                            List<string> editingGroupList = listOfGroupsAndClasses[0];
                            editingGroupList.RemoveRange(0, realCalledCallNumber - (functionNum - 1));
                            listOfGroupsAndClasses.RemoveAt(0);
                            listOfGroupsAndClasses.Insert(0, editingGroupList);
                        }
                        else
                        {
                            listOfImportedUsers.RemoveRange(0, currentUserIndex);
                            listOfGroupsAndClasses.RemoveRange(0, currentUserIndex);
                        }

                        AddUserToGroupOrClass(listOfImportedUsers, listOfGroupsAndClasses);
                        return true;
                    }
                    else
                    {
                        // The position in the message counts from 1 after the header calls.
                        int errorMsgPosition = handler.GetNumberOfOKCalledFunctions() - 3;
                        string errorMessage = (string)handler.GetParameterValueFromHashTable("error");
                        errorLogList.Add("CLASS/GROUP (Login " + (errorMsgPosition + 1).ToString() + ")" + WebweaverErrorMessages.GetErrorMessage(errorMessage));
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Opens MemberRights in base-rights mode for the dummy user, starting from the defaults of
        /// the selected role. The edited rights are kept only when the dialog ends with OK. The
        /// login shown is a resource text, not a real account.
        /// </summary>
        private void BaseRightsButtonClick(object sender, EventArgs e)
        {
            foreach (DefaultBaseRightsEntry defaultBaseRights in this.defaultBaseRightsList)
            {
                if (defaultBaseRights.RoleId == this.dummyUser.RoleNumber)
                {
                    this.dummyUser.BaseRights = defaultBaseRights.BaseRights;
                }
            }

            this.dummyUser.Login = " " + WebweaverResources.GetString("Admin.NewImportUsersNameInRightsDialog.Text");
            MemberRights changeRights = new MemberRights(0);
            changeRights.SetBaseRights(this.dummyUser);
            if (changeRights.ShowDialog() == DialogResult.OK)
            {
                this.dummyUser.BaseRights = changeRights.NewSetRights;
            }
        }

        /// <summary>
        /// All three mapping radio buttons go through one handler, so both combo boxes are enabled
        /// from the same rule.
        /// </summary>
        private void BothMappingRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            this.OnlyAMappingRadioButtonCheckedChanged(sender, e);
        }

        /// <summary>
        /// Creates classes, type 19, from the part of each name before '@', all in one request.
        /// Every returned user_i hashtable is added to the local user list and to
        /// newCreatedGroupsOrClassesList for rollback. On RETRY or RESUME the created count is cut
        /// from the head and the rest is sent again, unless none was created. ERROR and FATAL are logged.
        /// </summary>
        private void InsertNewClasses(List<string> newClassesList)
        {
            try
            {
                string[][][] requestParameters = new string[3 + newClassesList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (int i = 0; i < newClassesList.Count; i++)
                {
                    string newClassName = newClassesList[i];
                    requestParameters[3 + i] = new string[3][];
                    requestParameters[3 + i][0] = new string[2] { "method", "add_user" };
                    requestParameters[3 + i][1] = new string[2] { "user_name", newClassName.Substring(0, newClassName.IndexOf("@")) };
                    requestParameters[3 + i][2] = new string[2] { "type", "19" };
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));

                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    Hashtable generatedUserInfos = null;
                    string generatedUserInfoStructName = null;
                    // The response numbers created accounts user_0, user_1 and so on. Entries that
                    // are missing or are not hashtables fall into the empty catch and are skipped.
                    for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser newClass = new WebweaverUser(generatedUserInfos);
                                MainForm.AddWebweaverUser(newClass);
                                this.newCreatedGroupsOrClassesList.Add(newClass);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        int enteredUserEntries = 0;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    enteredUserEntries++;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser newClass = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(newClass);
                                    this.newCreatedGroupsOrClassesList.Add(newClass);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Assumes the server creates entries in request order, so the first
                        // enteredUserEntries names are done.
                        newClassesList.RemoveRange(0, enteredUserEntries);
                        if (enteredUserEntries > 0)
                        {
                            this.InsertNewClasses(newClassesList);
                        }
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        this.errorLogList.Add("CLASS - " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates everything in the static class list (type 19) and the static group list (type
        /// 18), with one request each. A successful request clears its list. On RETRY the created
        /// count is cut from the head and the method runs again for what is left. ERROR and FATAL
        /// are logged.
        /// </summary>
        private void InsertNewGroupsAndClasses()
        {
            int anotherCallGroup = 0;
            int anotherCallClass = 0;
            if (AdminClient.ImportMemberDialog.NotAvaiableClassesList.Count > 0)
            {
                try
                {
                    string[][][] requestParameters = new string[3 + AdminClient.ImportMemberDialog.NotAvaiableClassesList.Count][][];
                    requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                    requestParameters[1] = DataTypes.SetOptions(String.Empty);
                    requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                    for (int i = 0; i < AdminClient.ImportMemberDialog.NotAvaiableClassesList.Count; i++)
                    {
                        string newClassName = AdminClient.ImportMemberDialog.NotAvaiableClassesList[i];
                        requestParameters[3 + i] = new string[3][];
                        requestParameters[3 + i][0] = new string[2] { "method", "add_user" };
                        requestParameters[3 + i][1] = new string[2] { "user_name", newClassName.Substring(0, newClassName.IndexOf("@")) };
                        requestParameters[3 + i][2] = new string[2] { "type", "19" };
                    }

                    WebServiceCaller requester = new WebServiceCaller();
                    HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));

                    if (handler.GetParameterBoolFromHashTable("result"))
                    {
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser newClass = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(newClass);
                                    this.newCreatedGroupsOrClassesList.Add(newClass);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        MessageBox.Show(this.newCreatedGroupsOrClassesList.Count.ToString());

                        AdminClient.ImportMemberDialog.NotAvaiableClassesList.Clear();
                    }
                    else
                    {
                        if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                        {
                            Hashtable generatedUserInfos = null;
                            string generatedUserInfoStructName = null;
                            for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                            {
                                try
                                {
                                    if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                    {
                                        generatedUserInfoStructName = "user_" + i;
                                        anotherCallClass++;
                                        generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                        WebweaverUser newClass = new WebweaverUser(generatedUserInfos);
                                        MainForm.AddWebweaverUser(newClass);
                                        this.newCreatedGroupsOrClassesList.Add(newClass);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                            handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                        {
                            this.errorLogList.Add("CLASS - " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                        }
                    }
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (AdminClient.ImportMemberDialog.NotAvaiableGroupsList.Count > 0)
            {
                try
                {
                    string[][][] requestParameters = new string[3 + AdminClient.ImportMemberDialog.NotAvaiableGroupsList.Count][][];
                    requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                    requestParameters[1] = DataTypes.SetOptions(String.Empty);
                    requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                    for (int i = 0; i < AdminClient.ImportMemberDialog.NotAvaiableGroupsList.Count; i++)
                    {
                        string newGroupName = AdminClient.ImportMemberDialog.NotAvaiableGroupsList[i];
                        requestParameters[3 + i] = new string[3][];
                        requestParameters[3 + i][0] = new string[2] { "method", "add_user" };
                        requestParameters[3 + i][1] = new string[2] { "user_name", newGroupName.Substring(0, newGroupName.IndexOf("@")) };
                        requestParameters[3 + i][2] = new string[2] { "type", "18" };
                    }

                    WebServiceCaller requester = new WebServiceCaller();
                    HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));

                    if (handler.GetParameterBoolFromHashTable("result"))
                    {
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser newClass = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(newClass);
                                    this.newCreatedGroupsOrClassesList.Add(newClass);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        AdminClient.ImportMemberDialog.NotAvaiableGroupsList.Clear();
                    }
                    else
                    {
                        if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                        {
                            Hashtable generatedUserInfos = null;
                            string generatedUserInfoStructName = null;
                            for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                            {
                                try
                                {
                                    if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                    {
                                        generatedUserInfoStructName = "user_" + i;
                                        anotherCallGroup++;
                                        generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                        WebweaverUser newClass = new WebweaverUser(generatedUserInfos);
                                        MainForm.AddWebweaverUser(newClass);
                                        this.newCreatedGroupsOrClassesList.Add(newClass);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        if (handler.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                        {
                            this.errorLogList.Add("GROUP - " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                        }

                        if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                            handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                        {
                            this.errorLogList.Add("GROUP - " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                        }
                    }
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Runs again only with the lists that still have entries. A list whose request did
                // not return RETRY is replaced by an empty one, so it is not sent twice.
                if (anotherCallGroup > 0 && anotherCallClass == 0)
                {
                    ImportMemberDialog.NotAvaiableGroupsList.RemoveRange(0, anotherCallGroup);
                    ImportMemberDialog.NotAvaiableClassesList = new List<string>();
                    this.InsertNewGroupsAndClasses();
                }

                if (anotherCallGroup == 0 && anotherCallClass > 0)
                {
                    ImportMemberDialog.NotAvaiableClassesList.RemoveRange(0, anotherCallClass);
                    ImportMemberDialog.NotAvaiableGroupsList = new List<string>();
                    this.InsertNewGroupsAndClasses();
                }

                if (anotherCallGroup > 0 && anotherCallClass > 0)
                {
                    ImportMemberDialog.NotAvaiableClassesList.RemoveRange(0, anotherCallClass);
                    ImportMemberDialog.NotAvaiableGroupsList.RemoveRange(0, anotherCallGroup);
                    this.InsertNewGroupsAndClasses();
                }
            }
        }

        /// <summary>
        /// Same flow as InsertNewClasses, but creates groups with type 18.
        /// </summary>
        private void InsertNewGroups(List<string> newGroupList)
        {
            try
            {
                string[][][] requestParameters = new string[3 + newGroupList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (int i = 0; i < newGroupList.Count; i++)
                {
                    string newGroupName = newGroupList[i];
                    requestParameters[3 + i] = new string[3][];
                    requestParameters[3 + i][0] = new string[2] { "method", "add_user" };
                    requestParameters[3 + i][1] = new string[2] { "user_name", newGroupName.Substring(0, newGroupName.IndexOf("@")) };
                    requestParameters[3 + i][2] = new string[2] { "type", "18" };
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));

                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    Hashtable generatedUserInfos = null;
                    string generatedUserInfoStructName = null;
                    for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser newGroup = new WebweaverUser(generatedUserInfos);
                                MainForm.AddWebweaverUser(newGroup);
                                this.newCreatedGroupsOrClassesList.Add(newGroup);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        int enteredUserEntries = 0;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    enteredUserEntries++;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser newClass = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(newClass);
                                    this.newCreatedGroupsOrClassesList.Add(newClass);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        newGroupList.RemoveRange(0, enteredUserEntries);
                        if (enteredUserEntries > 0)
                        {
                            this.InsertNewGroups(newGroupList);
                        }
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        this.errorLogList.Add("CLASS - " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens MemberRights in member-rights mode. The institution's own user entry is passed as
        /// the one granting rights. The defaults are the entries whose MemberType equals the dummy
        /// role and whose RoleId is 16.
        /// </summary>
        private void MemberRightsButtonClick(object sender, EventArgs e)
        {
            WebweaverUser rightsSetter = null;
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (Plugin.PluginClass.Institution == user.Login)
                {
                    rightsSetter = user;
                }
            }

            this.dummyUser.Login = " " + WebweaverResources.GetString("Admin.NewImportUsersNameInRightsDialog.Text");
            foreach (DefaultMemberRightsEntry defaultMemberRights in this.defaultMemberRightsList)
            {
                if (defaultMemberRights.MemberType == this.dummyUser.RoleNumber && defaultMemberRights.RoleId == 16)
                {
                    this.dummyUser.MemberRights = defaultMemberRights.MemberRights;
                }
            }

            MemberRights changeRights = new MemberRights(1);
            changeRights.SetMemberRights(this.dummyUser, rightsSetter);
            if (changeRights.ShowDialog() == DialogResult.OK)
            {
                this.dummyUser.MemberRights = changeRights.NewSetRights;
            }

            // The dialog is disposed whether or not the rights were accepted.
            changeRights.Dispose();
        }

        /// <summary>
        /// Runs the import for all listed rows. It sorts them into updates, supplements, new
        /// members and external members, creates pending groups and classes, sends each kind in
        /// batches, and then handles errors, rollback, the password file and the login list. Groups
        /// and classes must exist before members are asked to join them.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            bool errorFound = false;
            bool userExist = false;
            string selectedRole = string.Empty;
            ImportWait waitForImport = new ImportWait();
            WebweaverUser newUserInfo = new WebweaverUser();

            // The wait form and DoEvents keep the window painted while the batches run on the UI
            // thread.
            Cursor.Current = Cursors.WaitCursor;

            waitForImport.Show();
            waitForImport.Refresh();
            Application.DoEvents();

            foreach (ListViewItem member in MemberListView.Items)
            {
                errorFound = false;
                userExist = false;
                
                // The role is read from RoleComboBox for every row. New members get its id and
                // name, and update or supplement rows must match it.
                ImportRoleComboBoxItem roleComboBoxItem = (ImportRoleComboBoxItem)this.RoleComboBox.SelectedItem;
                int roleId = roleComboBoxItem.RoleId;
                selectedRole = roleComboBoxItem.RoleName;
                bool updateInfo = false;
                bool supplementInfo = false;

                // The markers written by the constructor decide the row's kind; any cell is
                // searched for them.
                for (int i = 0; i < member.SubItems.Count; i++)
                {
                    if (member.SubItems[i].Text == "update")
                    {
                        updateInfo = true;
                    }

                    if (member.SubItems[i].Text == "supplement")
                    {
                        supplementInfo = true;
                    }
                }

                // An update applies only to the existing user with the same lowercased login and
                // the same role name. With mail, the address cell is removed so UserData sees the
                // same layout as without mail. Example: first name, name, login, password, mail,
                // group1 becomes first name, name, login, password, group1.
                if (updateInfo)
                {
                    try
                    {
                        foreach (WebweaverUser user in MainForm.WebweaverUserList)
                        {
                            if (user.Login == member.SubItems[2].Text.ToLower() && user.Role == selectedRole)
                            {
                                if (!this.externalMailAddressUse)
                                {
                                    UserData updateUserInfo = new UserData(user, member);
                                    this.newUpdatingUsers.Add(updateUserInfo);
                                    errorFound = true;
                                    userExist = true;
                                }
                                else
                                {
                                    string[] items = new string[member.SubItems.Count - 1];
                                    for (int i = 0; i < member.SubItems.Count; i++)
                                    {
                                        if (i < 4)
                                        {
                                            items[i] = member.SubItems[i].Text;
                                        }

                                        if (i > 4)
                                        {
                                            items[i - 1] = member.SubItems[i].Text;
                                        }
                                    }
                                    ListViewItem updatingItem = new ListViewItem(items);
                                    UserData updateUserInfo = new UserData(user, updatingItem);
                                    this.newUpdatingUsers.Add(updateUserInfo);
                                    errorFound = true;
                                    userExist = true;
                                }
                            }
                            else if (user.Login == member.SubItems[2].Text.ToLower() && user.Role != selectedRole)
                            {
                                MessageBox.Show(WebweaverResources.GetString("Admin.UpdateNotPossible.Text1").Replace("%1", user.FullName), WebweaverResources.GetString("Admin.UpdateNotPossible.Title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                                errorFound = true;
                            }
                        }
                        // Update rows never fall through to creating a new member, even when no
                        // matching user was found.
                        continue;
                    }
                    catch (Exception)
                    {
                        errorFound = true;
                        continue;
                    }
                }

                // Supplement rows follow the same matching and mail-cell removal as updates, but
                // go to supplementingUsers.
                if (supplementInfo)
                {
                    try
                    {
                        foreach (WebweaverUser user in MainForm.WebweaverUserList)
                        {
                            if (user.Login == member.SubItems[2].Text.ToLower() && user.Role == selectedRole)
                            {
                                if (!this.externalMailAddressUse)
                                {
                                    UserData supplementUserInfo = new UserData(user, member);
                                    this.supplementingUsers.Add(supplementUserInfo);
                                }
                                else
                                {
                                    string[] items = new string[member.SubItems.Count - 1];
                                    for (int i = 0; i < member.SubItems.Count; i++)
                                    {
                                        if (i < 4)
                                        {
                                            items[i] = member.SubItems[i].Text;
                                        }

                                        if (i > 4)
                                        {
                                            items[i - 1] = member.SubItems[i].Text;
                                        }
                                    }
                                    ListViewItem supplementItem = new ListViewItem(items);
                                    UserData supplementingUserInfo = new UserData(user, supplementItem);
                                    this.supplementingUsers.Add(supplementingUserInfo);
                                }
                                userExist = true;
                            }
                            else if (user.Login == member.SubItems[2].Text.ToLower() && user.Role != selectedRole)
                            {
                                MessageBox.Show(WebweaverResources.GetString("Admin.SupplementNotPossible.Text1").Replace("%1", user.FullName), WebweaverResources.GetString("Admin.SupplementNotPossible.Title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                                userExist = true;
                            }
                        }
                        // Supplement rows never fall through to creating a new member.
                        continue;
                    }
                    catch (Exception)
                    {
                        userExist = true;
                        continue;
                    }
                }

                WebweaverUser userInfo = new WebweaverUser();

                // selectedRole 99 means external members: column 0 holds the login, and nothing
                // else about the row is sent.
                if (this.selectedRole == 99)
                {
                    userInfo.Login = member.SubItems[0].Text;
                    this.newExternUsers.Add(userInfo);
                }
                else
                {
                    // The login is lowercased, and the full name is the first name and name joined
                    // with a space.
                    userInfo.Login = member.SubItems[2].Text.ToLower();
                    userInfo.FullName = member.SubItems[0].Text + " " + member.SubItems[1].Text;
                    userInfo.RoleNumber = roleId;
                    userInfo.Role = selectedRole;
                    userInfo.Password = member.SubItems[3].Text;

                    // Mapping numbers come from the chosen names, with subtype 1 for A and 2 for
                    // B. Each is set only while its combo box is enabled.
                    if (this.MappingAComboBox.Enabled)
                    {
                        userInfo.MappingANumber = newUserInfo.GetMappingNumber(this.MappingAComboBox.SelectedItem.ToString(), roleId, 1);
                    }
                    if (this.MappingBComboBox.Enabled)
                    {
                        userInfo.MappingBNumber = newUserInfo.GetMappingNumber(this.MappingBComboBox.SelectedItem.ToString(), roleId, 2);
                    }

                    if (this.externalMailAddressUse)
                    {
                        userInfo.ExternalMailAddress = member.SubItems[4].Text;
                    }

                    this.newImportingUsers.Add(userInfo);

                    // Group cells start at column 5 with mail, otherwise at 4. Empty cells, from
                    // discarded names or padding, are skipped. The list is stored under the login
                    // for AddUserToGroupOrClass.
                    List<string> classOrGroupList = new List<string>();

                    if (this.externalMailAddressUse)
                    {
                        for (int jr = 5; jr < member.SubItems.Count; jr++)
                        {
                            if (member.SubItems[jr].Text != string.Empty)
                            {
                                classOrGroupList.Add(member.SubItems[jr].Text.ToLower());
                            }
                        }
                        this.groupsAndClassesForLogin.Add(userInfo.Login, classOrGroupList);
                    }
                    else
                    {
                        for (int jr = 4; jr < member.SubItems.Count; jr++)
                        {
                            if (member.SubItems[jr].Text != string.Empty)
                            {
                                classOrGroupList.Add(member.SubItems[jr].Text.ToLower());
                            }
                        }
                        this.groupsAndClassesForLogin.Add(userInfo.Login, classOrGroupList);
                    }

                    errorFound = false;
                    userExist = false;
                }
            }

            // Pending groups, then classes, go out in slices of
            // MainForm.maxNumberOfLoginsForTransmission, with a pause after each slice. Example: 5
            // names in slices of 3: i = 0 sends 0 to 2, i = 3 sends 3 and 4, and i = 6 ends the
            // loop.
            if (AdminClient.ImportMemberDialog.NotAvaiableClassesList.Count > 0 || AdminClient.ImportMemberDialog.NotAvaiableGroupsList.Count > 0)
            {
                waitForImport.StatusLabel.Text = WebweaverResources.GetString("Admin.ImportWaitFormNewClassesAndGroups.Text");
                waitForImport.StatusLabel.Refresh();
                List<string> insertingNewGroup = new List<string>();
                int newGroupLength = AdminClient.ImportMemberDialog.NotAvaiableGroupsList.Count;
                for (int i = 0; i <= newGroupLength; i = i + MainForm.maxNumberOfLoginsForTransmission)
                {
                    if (i + MainForm.maxNumberOfLoginsForTransmission - 1 >= newGroupLength)
                    {
                        for (int k = i; k < AdminClient.ImportMemberDialog.NotAvaiableGroupsList.Count; k++)
                        {
                            insertingNewGroup.Add(AdminClient.ImportMemberDialog.NotAvaiableGroupsList[k]);
                        }
                    }
                    else
                    {
                        for (int k = i; k < i + MainForm.maxNumberOfLoginsForTransmission; k++)
                        {
                            insertingNewGroup.Add(AdminClient.ImportMemberDialog.NotAvaiableGroupsList[k]);
                        }
                    }
                    this.InsertNewGroups(insertingNewGroup);
                    Thread.Sleep(MainForm.waitTimeAfterTransmission);
                    insertingNewGroup.Clear();
                }

                List<string> insertingNewClass = new List<string>();
                int newClassLength = AdminClient.ImportMemberDialog.NotAvaiableClassesList.Count;
                for (int i = 0; i <= newClassLength; i = i + MainForm.maxNumberOfLoginsForTransmission)
                {
                    if (i + MainForm.maxNumberOfLoginsForTransmission - 1 >= newClassLength)
                    {
                        for (int k = i; k < AdminClient.ImportMemberDialog.NotAvaiableClassesList.Count; k++)
                        {
                            insertingNewClass.Add(AdminClient.ImportMemberDialog.NotAvaiableClassesList[k]);
                        }
                    }
                    else
                    {
                        for (int k = i; k < i + MainForm.maxNumberOfLoginsForTransmission; k++)
                        {
                            insertingNewClass.Add(AdminClient.ImportMemberDialog.NotAvaiableClassesList[k]);
                        }
                    }
                    this.InsertNewClasses(insertingNewClass);
                    Thread.Sleep(MainForm.waitTimeAfterTransmission);
                    insertingNewClass.Clear();
                }
            }

            // Updates go out in slices the same way; the last slice takes whatever is left.
            if (this.newUpdatingUsers.Count > 0)
            {
                waitForImport.StatusLabel.Text = WebweaverResources.GetString("Admin.ImportWaitFormUpdateUsers.Text");
                waitForImport.StatusLabel.Refresh();
                List<UserData> updateUser = new List<UserData>();
                int updateUserLength = this.newUpdatingUsers.Count;
                for (int i = 0; i <= updateUserLength; i = i + MainForm.maxNumberOfLoginsForTransmission)
                {
                    if (i + MainForm.maxNumberOfLoginsForTransmission - 1 >= this.newUpdatingUsers.Count)
                    {
                        for (int k = i; k < this.newUpdatingUsers.Count; k++)
                        {
                            updateUser.Add(this.newUpdatingUsers[k]);
                        }
                    }
                    else
                    {
                        for (int k = i; k < i + MainForm.maxNumberOfLoginsForTransmission; k++)
                        {
                            updateUser.Add(this.newUpdatingUsers[k]);
                        }
                    }
                    this.UpdateWebweaverUsers(updateUser);
                    Thread.Sleep(MainForm.waitTimeAfterTransmission);
                    updateUser.Clear();
                }
            }

            // Supplements follow in slices, after all updates.
            if (this.supplementingUsers.Count > 0)
            {
                waitForImport.StatusLabel.Text = WebweaverResources.GetString("Admin.ImportWaitFormSupplementUsers.Text");
                waitForImport.StatusLabel.Refresh();
                List<UserData> supplementUser = new List<UserData>();
                int updateUserLength = this.supplementingUsers.Count;
                for (int i = 0; i <= updateUserLength; i = i + MainForm.maxNumberOfLoginsForTransmission)
                {
                    if (i + MainForm.maxNumberOfLoginsForTransmission - 1 >= this.supplementingUsers.Count)
                    {
                        for (int k = i; k < this.supplementingUsers.Count; k++)
                        {
                            supplementUser.Add(this.supplementingUsers[k]);
                        }
                    }
                    else
                    {
                        for (int k = i; k < i + MainForm.maxNumberOfLoginsForTransmission; k++)
                        {
                            supplementUser.Add(this.supplementingUsers[k]);
                        }
                    }
                    this.SupplementWebweaverUsers(supplementUser);
                    Thread.Sleep(MainForm.waitTimeAfterTransmission);
                    supplementUser.Clear();
                }
            }

            // New members follow in slices. DoEvents between slices keeps the window responsive
            // during long imports.
            if (this.newImportingUsers.Count > 0)
            {
                waitForImport.StatusLabel.Text = WebweaverResources.GetString("Admin.ImportWaitFormNewUsers.Text");
                waitForImport.StatusLabel.Refresh();
                List<WebweaverUser> importingUser = new List<WebweaverUser>();
                int newUserLength = this.newImportingUsers.Count;
                for (int i = 0; i < newUserLength; i = i + MainForm.maxNumberOfLoginsForTransmission)
                {
                    if (i + MainForm.maxNumberOfLoginsForTransmission - 1 >= this.newImportingUsers.Count)
                    {
                        for (int k = i; k < this.newImportingUsers.Count; k++)
                        {
                            importingUser.Add(this.newImportingUsers[k]);
                        }
                    }
                    else
                    {
                        for (int k = i; k < i + MainForm.maxNumberOfLoginsForTransmission; k++)
                        {
                            importingUser.Add(this.newImportingUsers[k]);
                        }
                    }
                    this.ImportWebweaverUsers(importingUser);
                    Application.DoEvents();
                    Thread.Sleep(MainForm.waitTimeAfterTransmission);
                    importingUser.Clear();
                }
            }

            // External members follow in slices, without a pause.
            if (this.newExternUsers.Count > 0)
            {
                waitForImport.StatusLabel.Text = WebweaverResources.GetString("Admin.ImportWaitFormNewExternUsers.Text");
                waitForImport.StatusLabel.Refresh();
                List<WebweaverUser> importingExternUser = new List<WebweaverUser>();
                int newExternUserLength = this.newExternUsers.Count;
                for (int i = 0; i <= newExternUserLength; i = i + MainForm.maxNumberOfLoginsForTransmission)
                {
                    if (i + MainForm.maxNumberOfLoginsForTransmission - 1 >= this.newExternUsers.Count)
                    {
                        for (int k = i; k < this.newExternUsers.Count; k++)
                        {
                            importingExternUser.Add(this.newExternUsers[k]);
                        }
                    }
                    else
                    {
                        for (int k = i; k < i + MainForm.maxNumberOfLoginsForTransmission; k++)
                        {
                            importingExternUser.Add(this.newExternUsers[k]);
                        }
                    }
                    this.ImportExternWebweaverUsers(importingExternUser);
                    importingExternUser.Clear();
                }
            }

            Plugin.PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
            waitForImport.Hide();
            Cursor.Current = Cursors.Default;
            Application.DoEvents();

            // rollBack suppresses the password file and the login list once imported accounts have
            // been deleted again.
            bool rollBack = false;
            List<WebweaverUser> usersToDelete = new List<WebweaverUser>();

            // errorFound and userExist keep the values from the last row processed. A rollback is
            // offered only when errors were logged and both flags are false.
            if(this.errorLogList.Count > 0 && !userExist && !errorFound)
            {
                if (MessageBox.Show(WebweaverResources.GetString("Admin.ImportMemberDialogClass.RemoveUsersAfterError.Text"), WebweaverResources.GetString("Admin.ImportMemberDialogClass.RemoveUsersAfterError.Title"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The rollback removes the users in importedUsers, which is filled only when
                    // generated passwords were used, plus all newly created groups and classes.
                    // They are removed first from the local list and then on the server.
                    foreach (WebweaverUser user in this.importedUsers)
                    {
                        MainForm.WebweaverUserList.Remove(user);
                        usersToDelete.Add(user);
                    }

                    foreach(WebweaverUser newClassOrGroup in this.newCreatedGroupsOrClassesList)
                    {
                        MainForm.WebweaverUserList.Remove(newClassOrGroup);
                        usersToDelete.Add(newClassOrGroup);
                    }

                    rollBack = this.RemoveImportedUsersAtFailure(usersToDelete);     
                }
                // The error log is offered after the rollback question, and its result becomes the
                // dialog result.
                if (System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ImportErrors.Text"), WebweaverResources.GetString("Admin.ImportErrors.Title"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    ImportErrorLog errorLog = new ImportErrorLog(errorLogList);
                    this.DialogResult = (errorLog.ShowDialog() == DialogResult.OK) ? DialogResult.OK : DialogResult.Abort;
                }

                // If every listed row produced an error entry, the import counts as aborted.
                if (this.errorLogList.Count == MemberListView.Items.Count)
                {
                    this.DialogResult = DialogResult.Abort;
                }
            }

            // The password file is offered only when generated passwords were used, nothing was
            // rolled back, and no supplement rows were sent.
            if (this.automaticGeneratedPasswordUsed && (!rollBack && this.supplementingUsers.Count == 0))
            {
                if (System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ShowGeneratedPasswords.Text"), 
                    WebweaverResources.GetString("Admin.ShowGeneratedPasswords.Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "Textdateien (*.txt)|*.txt";
                    saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    saveFileDialog.DefaultExt = ".txt";
                    // The default file name includes today's date in the current short date
                    // format, its '/' (e.g. 12/18/2026) made '-' so that it names no folder.
                    saveFileDialog.FileName = "Webweaver Imported Logins " + DateTime.Now.ToShortDateString().Replace('/', '-') + ".txt";

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // Writes a header, then one line per listed row with the login and
                            // password separated by a space, in list order.
                            using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName))
                            {
                            streamWriter.WriteLine("--------------------------------------------------------------------------");
                            streamWriter.WriteLine("WebWeaver Desktop 6.0 - " + WebweaverResources.GetString("Admin.SaveFileDialog.Titel"));
                            streamWriter.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Institition") + " " + Plugin.PluginClass.Institution);
                            streamWriter.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Role") + " " + selectedRole);
                            streamWriter.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Format") +
                                " '" + WebweaverResources.GetString("Admin.SaveFileDialog.Login") + 
                                "' '" + WebweaverResources.GetString("Admin.SaveFileDialog.Password") + "'");
                            streamWriter.WriteLine(WebweaverResources.GetString("Admin.SaveFileDialog.Created") + " " +
                                DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                            streamWriter.WriteLine("--------------------------------------------------------------------------");

                            // Every row in MemberListView is written, including updates and rows
                            // that failed on the server.
                            for (int i = 0; i < MemberListView.Items.Count; i++)
                            {
                                streamWriter.WriteLine(MemberListView.Items[i].SubItems[2].Text + " " + MemberListView.Items[i].SubItems[3].Text);
                            }
                            streamWriter.WriteLine("---END OF FILE-------------------------------------------------------------");
                            streamWriter.Close();
                            }
                        }
                        catch (Exception)
                        {
                            System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.SavePasswordsError.Text"), WebweaverResources.GetString("Admin.SavePasswordsError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }

            // The login list appears only when the box is ticked, nothing was rolled back and no
            // errors were logged. External imports list column 0; other imports list column 2.
            if (this.ShowLoginsAfterImportCheckBox.Checked && !rollBack)
            {
                if (newExternUsers.Count > 0)
                {
                    if (this.errorLogList.Count == 0)
                    {
                        List<string> newMemberList = new List<string>();
                        for (int i = 0; i < this.MemberListView.Items.Count; i++)
                        {
                            newMemberList.Add(this.MemberListView.Items[i].SubItems[0].Text);
                        }

                        ShowImportedLogin importedLoginDialog = new ShowImportedLogin(newMemberList);
                        importedLoginDialog.ShowDialog();
                    }
                }
                else
                {
                    if (this.errorLogList.Count == 0)
                    {
                        List<string> newMemberList = new List<string>();
                        for (int i = 0; i < this.MemberListView.Items.Count; i++)
                        {
                            newMemberList.Add(this.MemberListView.Items[i].SubItems[2].Text);
                        }

                        ShowImportedLogin importedLoginDialog = new ShowImportedLogin(newMemberList);
                        importedLoginDialog.ShowDialog();
                    }
                }
            }

            // Clears the shared lists and reloads the member list from the server, so the main
            // window shows the result of the import.
            ImportMemberDialog.NotAvaiableClassesList = new List<string>();
            ImportMemberDialog.NotAvaiableGroupsList = new List<string>();
            Plugin.PluginClass.GetAdminForm().GetMemberList(0, false);

            // An import set to Abort above keeps that result.
            if (DialogResult != DialogResult.Abort)
            {
                DialogResult = DialogResult.OK;
            }
            this.Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// A is enabled for 'only A' or 'both', and B for 'only B' or 'both'; all three radio
        /// buttons come through here.
        /// </summary>
        private void OnlyAMappingRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            this.MappingAComboBox.Enabled = this.OnlyAMappingRadioButton.Checked || this.BothMappingRadioButton.Checked;
            this.MappingBComboBox.Enabled = this.OnlyBMappingRadioButton.Checked || this.BothMappingRadioButton.Checked;
        }

        private void OnlyBMappingRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            this.OnlyAMappingRadioButtonCheckedChanged(sender, e);
        }

        /// <summary>
        /// Shows the quota dialog for the dummy role. Defaults are stored in bytes and shown in kB
        /// by integer division: 10485760 becomes 10240. Limits come from
        /// WebweaverUser.MaxQuotasList for the same role. On OK each value is multiplied by 1024
        /// and capped: 5000 kB gives 5120000 bytes, cut to a limit of 4096000.
        /// </summary>
        private void QuotasButtonClick(object sender, EventArgs e)
        {
            ChangeQuotas quotaChanger = new ChangeQuotas();
            long mailQuota = 0, fileQuota = 0, webQuota = 0,
                wikiQuota = 0, imageQuota = 0, externalQuota = 0,
                courseletsQuota = 0, learningLogQuota = 0,
                forumQuota = 0, blogQuota = 0;
            foreach (DefaultQuotasEntry defaultQuotas in this.defaultQuotasList)
            {
                if (defaultQuotas.RoleId == this.dummyUser.RoleNumber)
                {
                    mailQuota = defaultQuotas.MailQuota / 1024;
                    webQuota = defaultQuotas.WebQuota / 1024;
                    fileQuota = defaultQuotas.FileQuota / 1024;
                    imageQuota = defaultQuotas.ImageQuota / 1024;
                    externalQuota = defaultQuotas.ExternalQuota / 1024;
                    courseletsQuota = defaultQuotas.CorseletsQuota / 1024;
                    learningLogQuota = defaultQuotas.LerntagebuchQuota / 1024;
                    forumQuota = defaultQuotas.ForumQuota / 1024;
                    blogQuota = defaultQuotas.BlogQuota / 1024;

                    // WikiQuota is read in its own try, so a failure leaves only the wiki default
                    // at 0 while the other values stay.
                    try
                    {
                        wikiQuota = defaultQuotas.WikiQuota / 1024;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            quotaChanger.MailQuotaTextBox.Text = mailQuota.ToString();
            quotaChanger.FileQuotaTextBox.Text = fileQuota.ToString();
            quotaChanger.WebQuotaTextBox.Text = webQuota.ToString();
            quotaChanger.ImageQuotaTextBox.Text = imageQuota.ToString();
            quotaChanger.ExternalQuotaTextBox.Text = externalQuota.ToString();
            quotaChanger.CourseletsQuotaTextBox.Text = courseletsQuota.ToString();
            quotaChanger.LerntagebuchQuotaTextBox.Text = learningLogQuota.ToString();
            quotaChanger.ForumQuotaTextBox.Text = forumQuota.ToString();
            quotaChanger.BlogQuotaTextBox.Text = blogQuota.ToString();

            // Only roles 18 and 19 can edit the wiki quota. For every other role its box stays
            // disabled and keeps its designer text.
            if (this.dummyUser.RoleNumber == 18 || this.dummyUser.RoleNumber == 19)
            {
                quotaChanger.WikiKiloByteLabel.Enabled = true;
                quotaChanger.WikiQuotaLabel.Enabled = true;
                quotaChanger.WikiQuotaTextBox.Enabled = true;
                quotaChanger.WikiQuotaTextBox.Text = wikiQuota.ToString();
            }
            else
            {
                quotaChanger.WikiKiloByteLabel.Enabled = false;
                quotaChanger.WikiQuotaLabel.Enabled = false;
                quotaChanger.WikiQuotaTextBox.Enabled = false;
            }

            MaxQuotasEntry currentMaxQuotas = null;
            foreach (MaxQuotasEntry maxQuotas in WebweaverUser.MaxQuotasList)
            {
                if (this.dummyUser.RoleNumber == maxQuotas.Type)
                {
                    currentMaxQuotas = maxQuotas;
                }
            }

            string kiloByteText = WebweaverResources.GetString("Admin.ChangeQuotasForm.MaxKiloBytesText");
            quotaChanger.MailKiloBytesLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxMailQuota / 1024).ToString());
            quotaChanger.FileKiloBytesLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxFileQuota / 1024).ToString());
            quotaChanger.WebKiloBytesLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxWebQuota / 1024).ToString());
            quotaChanger.WikiKiloByteLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxWikiQuota / 1024).ToString());
            quotaChanger.ImageKiloByteLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxImageQuota / 1024).ToString());
            quotaChanger.ExternalKiloByteLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxExternalQuota / 1024).ToString());
            quotaChanger.CourseletsKiloByteLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxCourseletsQuota / 1024).ToString());
            quotaChanger.LerntagebuchKiloByteLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxLerntagebuchQuota / 1024).ToString());
            quotaChanger.ForumKiloByteLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxForumQuota / 1024).ToString());
            quotaChanger.BlogKiloByteLabel.Text = kiloByteText.Replace("%1", (currentMaxQuotas.MaxBlogQuota / 1024).ToString());

            // The typed values are converted only after OK. A value that is not a number ends the
            // method with a message. All conversions run before any assignment, so dummyUser stays
            // unchanged in that case.
            if (quotaChanger.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    long newMailQuota = System.Convert.ToInt64(quotaChanger.MailQuotaTextBox.Text) * 1024;
                    long newWebQuota = System.Convert.ToInt64(quotaChanger.WebQuotaTextBox.Text) * 1024;
                    long newFileQuota = System.Convert.ToInt64(quotaChanger.FileQuotaTextBox.Text) * 1024;
                    long newWikiQuota = System.Convert.ToInt64(quotaChanger.WikiQuotaTextBox.Text) * 1024;
                    long newImageQuota = System.Convert.ToInt64(quotaChanger.ImageQuotaTextBox.Text) * 1024;
                    long newExternalQuota = System.Convert.ToInt64(quotaChanger.ExternalQuotaTextBox.Text) * 1024;
                    long newCourseletsQuota = System.Convert.ToInt64(quotaChanger.CourseletsQuotaTextBox.Text) * 1024;
                    long newLerntagebuchQuota = System.Convert.ToInt64(quotaChanger.LerntagebuchQuotaTextBox.Text) * 1024;
                    long newForumQuota = System.Convert.ToInt64(quotaChanger.ForumQuotaTextBox.Text) * 1024;
                    long newBlogQuota = System.Convert.ToInt64(quotaChanger.BlogQuotaTextBox.Text) * 1024;

                    if (this.dummyUser.RoleNumber == 16 || this.dummyUser.RoleNumber == 18
                        || this.dummyUser.RoleNumber == 19)
                    {
                        newWikiQuota = System.Convert.ToInt64(quotaChanger.WikiQuotaTextBox.Text) * 1024;
                        quotaChanger.WikiKiloByteLabel.Text = quotaChanger.WikiKiloByteLabel.Text + " (maximal " + (currentMaxQuotas.MaxWikiQuota / 1024).ToString() + " kB)";
                    }

                    this.dummyUser.MailQuota = (newMailQuota > currentMaxQuotas.MaxMailQuota) ? currentMaxQuotas.MaxMailQuota : newMailQuota;
                    this.dummyUser.WebQuota = (newWebQuota > currentMaxQuotas.MaxWebQuota) ? currentMaxQuotas.MaxWebQuota : newWebQuota;
                    this.dummyUser.FileQuota = (newFileQuota > currentMaxQuotas.MaxFileQuota) ? currentMaxQuotas.MaxFileQuota : newFileQuota;
                    this.dummyUser.WikiQuota = (newWikiQuota > currentMaxQuotas.MaxWikiQuota) ? currentMaxQuotas.MaxWikiQuota : newWikiQuota;
                    this.dummyUser.ImageQuota = (newImageQuota > currentMaxQuotas.MaxImageQuota) ? currentMaxQuotas.MaxImageQuota : newImageQuota;
                    this.dummyUser.ExternalQuota = (newExternalQuota > currentMaxQuotas.MaxExternalQuota) ? currentMaxQuotas.MaxExternalQuota : newExternalQuota;
                    this.dummyUser.CourseletsQuota = (newCourseletsQuota > currentMaxQuotas.MaxCourseletsQuota) ? currentMaxQuotas.MaxCourseletsQuota : newCourseletsQuota;
                    this.dummyUser.LearningLogQuota = (newLerntagebuchQuota > currentMaxQuotas.MaxLerntagebuchQuota) ? currentMaxQuotas.MaxLerntagebuchQuota : newLerntagebuchQuota;
                    this.dummyUser.ForumQuota = (newForumQuota > currentMaxQuotas.MaxForumQuota) ? currentMaxQuotas.MaxForumQuota : newForumQuota;
                    this.dummyUser.BlogQuota = (newBlogQuota > currentMaxQuotas.MaxBlogQuota) ? currentMaxQuotas.MaxBlogQuota : newBlogQuota;
                }
                catch (Exception)
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                quotaChanger.Dispose();
            }
        }

        /// <summary>
        /// Loads the chosen role into dummyUser: quotas in bytes, base rights and member rights
        /// from the defaults. It then rebuilds the mapping boxes and sets the column widths. It
        /// also updates selectedRole.
        /// </summary>
        private void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            ImportRoleComboBoxItem RoleComboBoxItem = (ImportRoleComboBoxItem)this.RoleComboBox.SelectedItem;
            this.dummyUser.RoleNumber = RoleComboBoxItem.RoleId;
            this.dummyUser.Role = RoleComboBoxItem.RoleName;
            this.selectedRole = RoleComboBoxItem.RoleId;

            foreach (DefaultQuotasEntry defaultQuotas in this.defaultQuotasList)
            {
                if (defaultQuotas.RoleId == this.dummyUser.RoleNumber)
                {
                    this.dummyUser.MailQuota = defaultQuotas.MailQuota;
                    this.dummyUser.WebQuota = defaultQuotas.WebQuota;
                    this.dummyUser.FileQuota = defaultQuotas.FileQuota;
                    this.dummyUser.ImageQuota = defaultQuotas.ImageQuota;
                    this.dummyUser.ExternalQuota = defaultQuotas.ExternalQuota;
                    this.dummyUser.WikiQuota = defaultQuotas.WikiQuota;
                    this.dummyUser.LearningLogQuota = defaultQuotas.LerntagebuchQuota;
                    this.dummyUser.ForumQuota = defaultQuotas.ForumQuota;
                    this.dummyUser.BlogQuota = defaultQuotas.BlogQuota;
                    this.dummyUser.CourseletsQuota = defaultQuotas.CorseletsQuota;
                }
            }

            foreach (DefaultBaseRightsEntry defaultBaseRights in this.defaultBaseRightsList)
            {
                if (defaultBaseRights.RoleId == this.dummyUser.RoleNumber)
                {
                    this.dummyUser.BaseRights = defaultBaseRights.BaseRights;
                }
            }

            foreach (DefaultMemberRightsEntry defaultMemberRights in this.defaultMemberRightsList)
            {
                if (defaultMemberRights.MemberType == this.dummyUser.RoleNumber && defaultMemberRights.RoleId == 16)
                {
                    this.dummyUser.MemberRights = defaultMemberRights.MemberRights;
                }
            }

            // Mappings are shown only for roles whose RoleEntry allows them, and the role is
            // matched by name.
            bool hasMapping = false;
            foreach (RoleEntry roleEntry in RoleEntry.RoleEntryList)
            {
                if (roleEntry.RoleName == RoleComboBoxItem.RoleName && roleEntry.CanHaveMappings)
                {
                    hasMapping = true;
                }
            }

            if (hasMapping)
            {
                this.MappingAComboBox.Visible = true;
                this.MappingGroupBox.Visible = true;

                // The boxes are refilled from WebweaverUser.MappingList: A with subtype 1 and B
                // with subtype 2 entries for this role, sorted by name.
                this.MappingAComboBox.Items.Clear();
                this.MappingAComboBox.Text = String.Empty;
                this.MappingAComboBox.Sorted = true;

                this.MappingBComboBox.Items.Clear();
                this.MappingBComboBox.Text = String.Empty;
                this.MappingBComboBox.Sorted = true;
                int newUserRoleId = RoleComboBoxItem.RoleId;

                WebweaverUser.GetMappingList();
                foreach (MappingEntry mapping in WebweaverUser.MappingList.Values)
                {
                    if (mapping.Type == newUserRoleId)
                    {
                        if (mapping.SubType == 1)
                        {
                            this.MappingAComboBox.Items.Add(mapping.Name);
                        }

                        if (mapping.SubType == 2)
                        {
                            this.MappingBComboBox.Items.Add(mapping.Name);
                        }
                    }
                }

                // Sorting is turned off before the no-mapping entry is inserted, so that entry
                // stays at index 0 and is selected by default.
                this.MappingAComboBox.Sorted = false;
                this.MappingBComboBox.Sorted = false;

                this.MappingAComboBox.Items.Insert(0, new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));
                this.MappingBComboBox.Items.Insert(0, new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));
                this.MappingAComboBox.SelectedIndex = 0;

                // B and the three radio buttons are usable only when B has real entries, and 'only
                // A' is checked every time.
                if (this.MappingBComboBox.Items.Count > 1)
                { 
                    this.MappingBComboBox.Visible = true;
                }
                else
                {
                    this.MappingBComboBox.Visible = false;
                }

                this.OnlyAMappingRadioButton.Enabled = this.MappingBComboBox.Items.Count > 1;
                this.OnlyAMappingRadioButton.Checked = true;
                this.OnlyBMappingRadioButton.Enabled = this.MappingBComboBox.Items.Count > 1;
                this.BothMappingRadioButton.Enabled = this.MappingBComboBox.Items.Count > 1;
                if (this.MappingBComboBox.Items.Count > 1)
                {
                    this.MappingBComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                this.MappingAComboBox.Visible = false;
                this.MappingGroupBox.Visible = false;
            }

            // For roles 18 and 19, the group columns from index 4 on shrink to width 0, because
            // ImportWebweaverUsers skips joining groups for those roles. Other roles show them at
            // width 100.
            if (RoleComboBoxItem.RoleId == 18 || RoleComboBoxItem.RoleId == 19)
            {
                for (int k = 4; k < MemberListView.Columns.Count; k++)
                {
                    MemberListView.Columns[k].Width = 0;
                }
            }
            else
            {
                for (int k = 4; k < MemberListView.Columns.Count; k++)
                {
                    MemberListView.Columns[k].Width = 100;
                }
            }

            // Unticking both boxes also runs their handlers, which disable the buttons, so rights
            // and quotas must be confirmed again for the new role.
            this.SetQuotasForNewUsersCheckBox.Checked = false;
            this.SetRightsForNewUsersCheckBox.Checked = false;
        }

        /// <summary>
        /// Sends the dummy user's quotas to each login with set_user, and the returned users
        /// replace the cached entries. RETRY and RESUME cut the finished logins from the head and
        /// repeat. ERROR and FATAL log the raw error text.
        /// </summary>
        private void SetQuotasForNewUsers(List<string> loginList)
        {
            try
            {
                string[][][] requestParameters = new string[3 + loginList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (int i = 0; i < loginList.Count; i++)
                {
                    // Roles 18 and 19 get 13 parameters: wiki_quota, plus courselets_quota a
                    // second time, after the 11 shared ones.
                    requestParameters[3 + i] = new string[this.dummyUser.RoleNumber == 18 || this.dummyUser.RoleNumber == 19 ? 13 : 11][];
                    requestParameters[3 + i][0] = new string[2] { "method", "set_user" };
                    requestParameters[3 + i][1] = new string[2] { "login", loginList[i] };
                    requestParameters[3 + i][2] = new string[2] { "mail_quota", this.dummyUser.MailQuota.ToString() }; 
                    requestParameters[3 + i][3] = new string[2] { "web_quota", this.dummyUser.WebQuota.ToString() };
                    requestParameters[3 + i][4] = new string[2] { "file_quota", this.dummyUser.FileQuota.ToString() };
                    requestParameters[3 + i][5] = new string[2] { "image_quota", this.dummyUser.ImageQuota.ToString() };
                    requestParameters[3 + i][6] = new string[2] { "external_quota", this.dummyUser.ExternalQuota.ToString() };
                    requestParameters[3 + i][7] = new string[2] { "courselets_quota", this.dummyUser.CourseletsQuota.ToString() };
                    requestParameters[3 + i][8] = new string[2] { "learning_log_quota", this.dummyUser.LearningLogQuota.ToString() };
                    requestParameters[3 + i][9] = new string[2] { "forum_quota", this.dummyUser.ForumQuota.ToString() };
                    requestParameters[3 + i][10] = new string[2] { "blog_quota", this.dummyUser.BlogQuota.ToString() };

                    if (this.dummyUser.RoleNumber == 18 || this.dummyUser.RoleNumber == 19)
                    {
                        requestParameters[3 + i][11] = new string[2] { "wiki_quota", this.dummyUser.WikiQuota.ToString() };
                        requestParameters[3 + i][12] = new string[2] { "courselets_quota", this.dummyUser.CourseletsQuota.ToString() };
                    }
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    string generatedUserInfoStructName = null;
                    for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                Hashtable generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                // Removing inside the foreach works only because break follows at
                                // once. The entry leaves both the list and the dictionary before
                                // the fresh one is added.
                                foreach (WebweaverUser userInfo in MainForm.WebweaverUserList)
                                {
                                    if (userInfo.Login == user.Login)
                                    {
                                        MainForm.WebweaverUserList.Remove(userInfo);
                                        MainForm.WebweaverUserDictionary.Remove(userInfo.Login);
                                        MainForm.AddWebweaverUser(user);
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        string generatedUserInfoStructName = null;
                        int enteredUserEntries = 0;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    enteredUserEntries++;
                                    Hashtable generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    foreach (WebweaverUser userInfo in MainForm.WebweaverUserList)
                                    {
                                        if (userInfo.Login == user.Login)
                                        {
                                            MainForm.WebweaverUserList.Remove(userInfo);
                                            MainForm.WebweaverUserDictionary.Remove(userInfo.Login);
                                            MainForm.AddWebweaverUser(user);
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        loginList.RemoveRange(0, enteredUserEntries);
                        this.SetQuotasForNewUsers(loginList);
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        string generatedUserInfoStructName = null;
                        int enteredUserEntries = 0;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    enteredUserEntries++;
                                    Hashtable generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    foreach (WebweaverUser userInfo in MainForm.WebweaverUserList)
                                    {
                                        if (userInfo.Login == user.Login)
                                        {
                                            MainForm.WebweaverUserList.Remove(userInfo);
                                            MainForm.WebweaverUserDictionary.Remove(userInfo.Login);
                                            MainForm.AddWebweaverUser(user);
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        loginList.RemoveRange(0, enteredUserEntries);
                        this.SetQuotasForNewUsers(loginList);
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        this.errorLogList.Add("USER_QUOTA - " + (string)handler.GetParameterValueFromHashTable("error"));
                    }
                    return ;
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Role 99 never enables the quota button.
        /// </summary>
        private void SetQuotasForNewUsersCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if(this.selectedRole != 99)
            {
                this.QuotasButton.Enabled = this.SetQuotasForNewUsersCheckBox.Checked;
            }
        }

        /// <summary>
        /// Sends the dummy user's base and member rights, built as strings by
        /// StringHandler.BuildRightString, to every login. Role 99 goes through DataTypes.SetUser
        /// with empty base rights and the member rights only. Responses are handled as in
        /// SetQuotasForNewUsers, with RETRY and RESUME treated alike.
        /// </summary>
        private void SetRightsForNewUsers(List<string> loginList)
        {
            string baseRightsString = StringHandler.BuildRightString(this.dummyUser.BaseRights);
            string memberRightsString = StringHandler.BuildRightString(this.dummyUser.MemberRights);

            try
            {
                string[][][] requestParameters = new string[3 + loginList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                if (this.selectedRole != 99)
                {
                    for (int i = 0; i < loginList.Count; i++)
                    {
                        requestParameters[3 + i] = new string[4][];
                        requestParameters[3 + i][0] = new string[2] { "method", "set_user" };
                        requestParameters[3 + i][1] = new string[2] { "login", loginList[i] };
                        requestParameters[3 + i][2] = new string[2] { "base_rights", baseRightsString };
                        requestParameters[3 + i][3] = new string[2] { "member_rights", memberRightsString };
                    }
                }
                else
                {
                    for (int i = 0; i < loginList.Count; i++)
                    {
                        requestParameters[3 + i] = DataTypes.SetUser(loginList[i], String.Empty, memberRightsString, null);
                    }
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    string generatedUserInfoStructName = null;
                    for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                Hashtable generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                foreach (WebweaverUser userInfo in MainForm.WebweaverUserList)
                                {
                                    if (userInfo.Login == user.Login)
                                    {
                                        MainForm.WebweaverUserList.Remove(userInfo);
                                        MainForm.WebweaverUserDictionary.Remove(userInfo.Login);
                                        MainForm.AddWebweaverUser(user);
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        string generatedUserInfoStructName = null;
                        int enteredUserEntries = 0;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    enteredUserEntries++;
                                    Hashtable generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    foreach (WebweaverUser userInfo in MainForm.WebweaverUserList)
                                    {
                                        if (userInfo.Login == user.Login)
                                        {
                                            MainForm.WebweaverUserList.Remove(userInfo);
                                            MainForm.WebweaverUserDictionary.Remove(userInfo.Login);
                                            MainForm.AddWebweaverUser(user);
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        loginList.RemoveRange(0, enteredUserEntries);
                        this.SetRightsForNewUsers(loginList);
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        this.errorLogList.Add("USER_RIGHTS - " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                    }
                    return ;
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The base rights button follows the checkbox. The member rights button needs the box
        /// ticked and a role other than 18, 19 and 99; unticking always disables it.
        /// </summary>
        private void SetRightsForNewUsersCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            this.BaseRightsButton.Enabled = this.SetRightsForNewUsersCheckBox.Checked;
            if(this.SetRightsForNewUsersCheckBox.Checked)
            {
                if (this.selectedRole != 99)
                {
                    this.MemberRightsButton.Enabled = (this.selectedRole != 18 && this.selectedRole != 19);
                }
            }
            else
            {
                this.MemberRightsButton.Enabled = false;
            }
        }

        /// <summary>
        /// Joins logins to the groups stored for them in groupsAndClassesForLogin. In a batch of
        /// several, a login with more than five groups is sent alone first, followed by a pause of
        /// a third of the usual wait. Example: a with 2 groups, b with 7, c with 1: b goes alone,
        /// then a and c go together in 2 + 2 × 3 = 8 slots.
        /// </summary>
        private bool AddUserToGroupOrClass(List<String> importedUsers)
        {
            try
            {
                int numberOfUserGroupEntries = 0;
                List<string> toMuchUser = new List<string>();
                foreach (string user in importedUsers)
                {
                    // Every login passed in must have an entry in groupsAndClassesForLogin;
                    // otherwise the lookup throws and ends in the connection message.
                    List<string> userGroupsAndClasses = this.groupsAndClassesForLogin[user];
                    if (userGroupsAndClasses.Count > 5 && importedUsers.Count > 1)
                    {
                        List<string> removeSingleUser = new List<string>();
                        removeSingleUser.Add(user);

                        this.AddUserToGroupOrClass(removeSingleUser);
                        Thread.Sleep(MainForm.waitTimeAfterTransmission / 3);
                        toMuchUser.Add(user);
                    }
                    else
                    {
                        numberOfUserGroupEntries = numberOfUserGroupEntries + userGroupsAndClasses.Count;
                    }
                }

                foreach (string user in toMuchUser)
                {
                    importedUsers.Remove(user);
                }

                // There is no institution focus, because each pair carries its own focus on the
                // group.
                string[][][] requestParameters = new string[2 + numberOfUserGroupEntries * 2][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);

                int currentArrayAccess = 2;
                for (int i = 0; i < importedUsers.Count; i++)
                {
                    string userLogin = importedUsers[i];
                    List<string> groupOrClassList = this.groupsAndClassesForLogin[userLogin];
                    foreach (String groupOrClass in groupOrClassList)
                    {
                        requestParameters[currentArrayAccess] = DataTypes.SetFocus("administration", groupOrClass);
                        requestParameters[currentArrayAccess + 1] = DataTypes.JoinUser(userLogin);
                        currentArrayAccess = currentArrayAccess + 2;
                    }
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    // A successful response returns a new session id, which later requests must
                    // use.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)handler.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // On RETRY or RESUME, the focus/join pairs the server finished are taken
                        // from the head: finished logins are dropped, a partly finished login
                        // keeps only its open groups, and the rest is sent again.
                        int finishedPairs = (handler.GetNumberOfOKCalledFunctions() - 2) / 2;
                        while (importedUsers.Count > 0 && finishedPairs > 0)
                        {
                            List<string> openGroups = this.groupsAndClassesForLogin[importedUsers[0]];
                            if (openGroups.Count > finishedPairs)
                            {
                                openGroups.RemoveRange(0, finishedPairs);
                                finishedPairs = 0;
                            }
                            else
                            {
                                finishedPairs = finishedPairs - openGroups.Count;
                                importedUsers.RemoveAt(0);
                            }
                        }
                        this.AddUserToGroupOrClass(importedUsers);
                        return true;
                    }
                    else
                    {
                        // The logged position counts from 1 after the header calls.
                        int errorMsgPosition = handler.GetNumberOfOKCalledFunctions() - 3;
                        string errorMessage = (string)handler.GetParameterValueFromHashTable("error");
                        this.errorLogList.Add("CLASS/GROUP (Login " + (errorMsgPosition + 1).ToString() + ")" + WebweaverErrorMessages.GetErrorMessage(errorMessage));
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// An external import gets only role 99; otherwise every role whose RoleEntry may create
        /// users is listed. Both branches return true.
        /// </summary>
        private bool CreateRoleEntriesForRoleComboBox(bool isExternalUserImporting)
        {
            if (isExternalUserImporting)
            {
                foreach (RoleEntry roleEntry in RoleEntry.RoleEntryList)
                {
                    if (roleEntry.RoleId == 99)
                    {
                        ImportRoleComboBoxItem RoleComboBoxEntry = new ImportRoleComboBoxItem(roleEntry.RoleId, roleEntry.RoleName);
                        this.RoleComboBox.Items.Add(RoleComboBoxEntry);
                    }
                }
                return true;
            }
            else
            {
                foreach (RoleEntry roleEntry in RoleEntry.RoleEntryList)
                {
                    if (roleEntry.CanCreateUsers)
                    {
                        ImportRoleComboBoxItem RoleComboBoxEntry = new ImportRoleComboBoxItem(roleEntry.RoleId, roleEntry.RoleName);
                        this.RoleComboBox.Items.Add(RoleComboBoxEntry);
                    }
                }
                return true;
            }
        }
        
        /// <summary>
        /// Removes each [group, user] pair, where entry 0 is the group or class login and entry 1
        /// the user. Each pair takes two slots, a focus and then a leave. On RETRY the finished
        /// pairs are cut and the rest is resent. ERROR and FATAL are logged.
        /// </summary>
        private bool DeleteUsersFromGroupOrClass(List<List<string>> deletingList)
        {
            try
            {
                string[][][] requestParameters = new string[2 + deletingList.Count * 2][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);

                int currentArrayAccess = 2;
                foreach (List<String> val in deletingList)
                {
                    requestParameters[currentArrayAccess] = DataTypes.SetFocus("administration", val[0]);
                    requestParameters[currentArrayAccess + 1] = DataTypes.LeaveUser(val[1]);
                    currentArrayAccess = currentArrayAccess + 2;
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    return true;
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        int realCalledCallNumber = (handler.GetNumberOfOKCalledFunctions() - 2) / 2;
                        deletingList.RemoveRange(0, realCalledCallNumber);
                        return this.DeleteUsersFromGroupOrClass(deletingList);
                    }
                    else
                    {
                        if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                          handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                        {
                            this.errorLogList.Add(WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                        }
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// Reports whether memberOfList contains a membership in the given login. The result is
        /// meaningful only after memberOfList was loaded for that member.
        /// </summary>
        private bool IsMemberOfGroupOrClass(string groupOrClassLogin, WebweaverUser member)
        {
            foreach (UserMembershipEntry membership in this.memberOfList)
            {
                if (membership.MemberOfLogin == groupOrClassLogin)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Joins external logins to the institution with one join call each. Created users are
        /// added to the local list and, if the box is ticked, given the dummy rights. On RETRY the
        /// created count is removed from the batch and the rest is sent again. ERROR and
        /// FATAL are logged and return false.
        /// </summary>
        private bool ImportExternWebweaverUsers(List<WebweaverUser> externUsersList)
        {
            try
            {
                string[][][] requestParameters = new string[3 + externUsersList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (int i = 0; i < externUsersList.Count; i++)
                {
                    requestParameters[3 + i] = DataTypes.JoinUser(externUsersList[i].Login);
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    string generatedUserInfoStructName = null;
                    List<string> mailList = new List<string>();
                    for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                Hashtable generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                MainForm.AddWebweaverUser(user);
                                mailList.Add(user.Login);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (this.SetRightsForNewUsersCheckBox.Checked)
                    {
                        this.SetRightsForNewUsers(mailList);
                    }
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        string generatedUserInfoStructName = null;
                        int enteredUserEntries = 0;
                        List<string> mailList = new List<string>();
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    enteredUserEntries++;
                                    Hashtable generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(user);
                                    mailList.Add(user.Login);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (this.SetRightsForNewUsersCheckBox.Checked)
                        {
                            this.SetRightsForNewUsers(mailList);
                        }
                        externUsersList.RemoveRange(0, enteredUserEntries);
                        this.ImportExternWebweaverUsers(externUsersList);
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        this.errorLogList.Add("USER_EXTERNAL - " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a batch of new members with add_user. For those created, it then joins groups,
        /// sets rights and quotas, and sends mail. On RETRY it resends what is left after the
        /// created users; on RESUME, what is left after the OK calls. ERROR and FATAL log every
        /// batch member the server did not return.
        /// </summary>
        private bool ImportWebweaverUsers(List<WebweaverUser> webweaverUserList)
        {
            List<string> groupOrClassUsers = new List<string>();
            WebweaverUser newUserInfo = new WebweaverUser();

            ImportRoleComboBoxItem RoleComboBoxItem = (ImportRoleComboBoxItem)this.RoleComboBox.SelectedItem;
            int roleNumber = RoleComboBoxItem.RoleId;
            string roleType = RoleComboBoxItem.RoleName;

            try
            {
                string[][][] requestParameters = new string[3 + webweaverUserList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                
                for (int i = 0; i < webweaverUserList.Count; i++)
                {
                    WebweaverUser user = webweaverUserList[i];
                    // Seven parameters per member, eight with the authentication mail address.
                    // Only the part of the login before '@' is sent as user_name.
                    requestParameters[3 + i] = new string[this.externalMailAddressUse ? 8 : 7][];
                    requestParameters[3 + i][0] = new string[2] { "method", "add_user" };
                    requestParameters[3 + i][1] = new string[2] { "user_name", (user.Login).Substring(0, user.Login.IndexOf('@')) };
                    requestParameters[3 + i][2] = new string[2] { "type", user.RoleNumber.ToString() };
                    requestParameters[3 + i][3] = new string[2] { "password", user.Password };
                    requestParameters[3 + i][4] = new string[2] { "mapping1", user.MappingANumber.ToString() };
                    requestParameters[3 + i][5] = new string[2] { "mapping2", user.MappingBNumber.ToString() };
                    requestParameters[3 + i][6] = new string[2] { "fullname", user.FullName };
                     if (this.externalMailAddressUse)
                     {
                         requestParameters[3 + i][7] = new string[2] { "authentication_emailaddress", user.ExternalMailAddress };
                     }
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    Hashtable generatedUserInfos = null;
                    string generatedUserInfoStructName = null;
                    List<string> addedUser = new List<string>();
                    int importingUser = 0;
                    for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                MainForm.AddWebweaverUser(user);
                                // With generated passwords, the password is copied from
                                // newImportingUsers by the member's position in this response. The
                                // user is also kept in importedUsers for a possible rollback.
                                if (this.automaticGeneratedPasswordUsed)
                                {
                                    WebweaverUser automaticPasswordUser = this.newImportingUsers[importingUser];
                                    importingUser++;
                                    user.Password = automaticPasswordUser.Password;
                                    this.importedUsers.Add(user);
                                }
                                this.actualImportedUsers.Add(user);
                                addedUser.Add(user.Login);
                                // Only logins that have a group list are queued for joining.
                                if (this.groupsAndClassesForLogin.ContainsKey(user.Login))
                                {
                                    groupOrClassUsers.Add(user.Login);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Joining is skipped for roles 18 and 19, which is also why their group
                    // columns are hidden.
                    if (this.selectedRole != 18 && this.selectedRole != 19)
                    {
                        this.AddUserToGroupOrClass(groupOrClassUsers);
                    }

                    if (this.SetRightsForNewUsersCheckBox.Checked)
                    {
                        this.SetRightsForNewUsers(addedUser);
                    }

                    if (this.SetQuotasForNewUsersCheckBox.Checked)
                    {
                        this.SetQuotasForNewUsers(addedUser);
                    }

                    // Access mails go to the whole batch, using the passwords from the request
                    // objects.
                    if(this.externalMailAddressUse)
                    {
                        this.SendUserCreationMailToExternalMailAddresses(webweaverUserList);
                    }

                    // numberOfHandledUsers grows by the OK calls beyond the three header calls.
                    int realCalledCallNumber = handler.GetNumberOfOKCalledFunctions() - 3;
                    numberOfHandledUsers = numberOfHandledUsers + realCalledCallNumber;
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        List<string> addedUser = new List<string>();
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        int importingUser = 0;
                        try
                        {
                            for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(user);
                                    if (this.automaticGeneratedPasswordUsed)
                                    {
                                        WebweaverUser automaticPasswordUser = this.newImportingUsers[importingUser];
                                        importingUser++;
                                        user.Password = automaticPasswordUser.Password;
                                        this.importedUsers.Add(user);
                                        this.actualImportedUsers.Add(user);
                                    }
                                    addedUser.Add(user.Login);
                                    if (this.groupsAndClassesForLogin.ContainsKey(user.Login))
                                    {
                                        groupOrClassUsers.Add(user.Login);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                        if (this.selectedRole != 18 && this.selectedRole != 19)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.AddUserToGroupOrClass(groupOrClassUsers);
                        }

                        if (this.SetRightsForNewUsersCheckBox.Checked)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.SetRightsForNewUsers(addedUser);
                        }

                        if (this.SetQuotasForNewUsersCheckBox.Checked)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.SetQuotasForNewUsers(addedUser);
                        }

                        if (this.externalMailAddressUse)
                        {
                            List<WebweaverUser> sendingMailUser = new List<WebweaverUser>();
                            // Mails go to the first addedUser.Count members of the batch, on the
                            // assumption that the server created them in request order.
                            for (int k = 0; k < addedUser.Count; k++)
                            {
                                sendingMailUser.Add(webweaverUserList[k]);
                            }
                            this.SendUserCreationMailToExternalMailAddresses(sendingMailUser);
                        }

                        int realCalledCallNumber = handler.GetNumberOfOKCalledFunctions() - 3;
                        numberOfHandledUsers = numberOfHandledUsers + realCalledCallNumber;

                        // The created users are cut from the head, and the rest of the batch is
                        // sent again after a pause.
                        webweaverUserList.RemoveRange(0, addedUser.Count);
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.ImportWebweaverUsers(webweaverUserList);
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        List<string> addedUser = new List<string>();
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        int importingUser = 0;
                        try
                        {
                            for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(user);
                                    if (this.automaticGeneratedPasswordUsed)
                                    {
                                        WebweaverUser automaticPasswordUser = this.newImportingUsers[importingUser];
                                        importingUser++;
                                        user.Password = automaticPasswordUser.Password;
                                        this.importedUsers.Add(user);
                                        this.actualImportedUsers.Add(user);
                                    }
                                    addedUser.Add(user.Login);
                                    if (this.groupsAndClassesForLogin.ContainsKey(user.Login))
                                    {
                                        groupOrClassUsers.Add(user.Login);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            
                        }

                        if (this.selectedRole != 18 && this.selectedRole != 19)
                        {
                            this.AddUserToGroupOrClass(groupOrClassUsers);
                        }

                        if (this.SetRightsForNewUsersCheckBox.Checked)
                        {
                            this.SetRightsForNewUsers(addedUser);
                        }

                        if (this.SetQuotasForNewUsersCheckBox.Checked)
                        {
                            this.SetQuotasForNewUsers(addedUser);
                        }

                        if (this.externalMailAddressUse)
                        {
                            this.SendUserCreationMailToAddedUsers(webweaverUserList, addedUser);
                        }

                        int realCalledCallNumber = handler.GetNumberOfOKCalledFunctions() - 3;
                        numberOfHandledUsers = numberOfHandledUsers + realCalledCallNumber;

                        // On RESUME the cut uses the OK call count instead of the created count.
                        webweaverUserList.RemoveRange(0, realCalledCallNumber);
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.ImportWebweaverUsers(webweaverUserList);
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        List<string> addedUser = new List<string>();
                        int importingUser = 0;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(user);
                                    if (this.automaticGeneratedPasswordUsed)
                                    {
                                        WebweaverUser automaticPasswordUser = this.newImportingUsers[importingUser];
                                        importingUser++;
                                        user.Password = automaticPasswordUser.Password;
                                        this.importedUsers.Add(user);
                                    }
                                    this.actualImportedUsers.Add(user);
                                    addedUser.Add(user.Login);
                                    if (this.groupsAndClassesForLogin.ContainsKey(user.Login))
                                    {
                                        groupOrClassUsers.Add(user.Login);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        
                        if (this.selectedRole != 18 && this.selectedRole != 19)
                        {
                            this.AddUserToGroupOrClass(groupOrClassUsers);
                        }

                        if (this.SetRightsForNewUsersCheckBox.Checked)
                        {
                            this.SetRightsForNewUsers(addedUser);
                        }
                        
                        if (this.SetQuotasForNewUsersCheckBox.Checked)
                        {
                            this.SetQuotasForNewUsers(addedUser);
                        }

                        if (this.externalMailAddressUse)
                        {
                            this.SendUserCreationMailToAddedUsers(webweaverUserList, addedUser);
                        }

                        int realCalledCallNumber = handler.GetNumberOfOKCalledFunctions() - 3;
                        numberOfHandledUsers = numberOfHandledUsers + realCalledCallNumber;

                        int webweaverUserListLength = webweaverUserList.Count;
                        // Every member of the batch missing from the response is logged with its
                        // position, counted from 1, in newImportingUsers. Example:
                        // newImportingUsers holds a, b and c, and only c is missing: 'USER (Login
                        // 3)' followed by the error text.
                        foreach(WebweaverUser user in webweaverUserList)
                        {
                            if(!addedUser.Contains(user.Login))
                            {
                                int errorMsgPosition = 0;
                                for (int i = 0; i < newImportingUsers.Count; i++)
                                {
                                    if (newImportingUsers[i].Login == user.Login)
                                    {
                                        errorMsgPosition = i + 1;
                                        break;
                                    }
                                }

                                this.errorLogList.Add("USER (Login " + errorMsgPosition.ToString() + ") " + WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A connection failure sets the dialog result to Abort; the method still returns
                // true.
                this.DialogResult = DialogResult.Abort;
            }
            return true;
        }

        /// <summary>
        /// True when the value parses as a number in invariant culture with any number style:
        /// '12.5' and ' 7 ' pass, 'abc' does not.
        /// </summary>
        private bool IsNumeric(object expression)
        {
            double number;
            return double.TryParse(Convert.ToString(expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out number);
        }

        /// <summary>
        /// Sends the creation mail to the members of the batch whose logins the server returned,
        /// matched by login; nothing is sent when it returned none.
        /// </summary>
        private void SendUserCreationMailToAddedUsers(List<WebweaverUser> webweaverUserList, List<string> addedUser)
        {
            List<WebweaverUser> sendingMailUser = webweaverUserList.FindAll(batchUser => addedUser.Contains(batchUser.Login));
            if (sendingMailUser.Count > 0)
            {
                this.SendUserCreationMailToExternalMailAddresses(sendingMailUser);
            }
        }

        /// <summary>
        /// Mails login data to each user from the admin's mailbox. Subject and body come from
        /// per-institution, per-role text files when both files exist, otherwise from the role's
        /// standard texts. The first user's role chooses the texts for everyone, so the list must
        /// not be empty.
        /// </summary>
        private bool SendUserCreationMailToExternalMailAddresses(List<WebweaverUser> webweaverUserList)
        {
            WebweaverUser informationUser = webweaverUserList[0];
            RoleEntry informationUserRole = null;
            foreach (RoleEntry roleEntry in RoleEntry.RoleEntryList)
            {
                if (roleEntry.RoleId == informationUser.RoleNumber)
                {
                    informationUserRole = roleEntry;
                }
            }

            string subjectName = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator +
                Plugin.PluginClass.Institution + WebweaverResources.directorySeparator +
                "mailsubjecttext_role_" + informationUser.RoleNumber.ToString() + ".txt";
            string bodyName = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator +
                Plugin.PluginClass.Institution + WebweaverResources.directorySeparator +
                "mailtext_role_" + informationUser.RoleNumber.ToString() + ".txt";

            string subject;
            string body = String.Empty;
            // If either file is missing, both texts come from the role. A read error also falls
            // back to the standard texts, after a message.
            if (File.Exists(bodyName) && File.Exists(subjectName))
            {
                try
                {
                    subject = File.ReadAllText(subjectName);
                    body = File.ReadAllText(bodyName);                    
                }
                catch (Exception)
                {
                    subject = informationUserRole.ExternalMailStandardSubjectText;
                    body = informationUserRole.ExternalMailStandardBodyText;
                    System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Text"),
                        WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                subject = informationUserRole.ExternalMailStandardSubjectText;
                body = informationUserRole.ExternalMailStandardBodyText;
            }

            try
            {
                string[][][] requestParameters = new string[3 + webweaverUserList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                // The focus is the logged-in admin's mailbox, so the mails are sent as that
                // account.
                requestParameters[2] = DataTypes.SetFocus("mailbox", ConfigurationClass.WebweaverConfiguration.username);
                                
                for (int i = 0; i < webweaverUserList.Count; i++)
                {
                    WebweaverUser currentUser = webweaverUserList[i];
                    requestParameters[3 + i] = new string[4][];
                    requestParameters[3 + i][0] = new string[2] { "method", "send_mail" };
                    requestParameters[3 + i][1] = new string[2] { "to", currentUser.ExternalMailAddress };
                    requestParameters[3 + i][2] = new string[2] { "subject", subject };

                    // The placeholders ~fullname~, ~login~, ~password~ and ~username~ (the login
                    // before '@') are replaced for each user, and <br> becomes a line break.
                    String textToSend = body;
                    textToSend = textToSend.Replace("~fullname~", currentUser.FullName);
                    textToSend = textToSend.Replace("~login~", currentUser.Login);
                    textToSend = textToSend.Replace("~password~", currentUser.Password);
                    textToSend = textToSend.Replace("~username~", currentUser.Login.Substring(0, currentUser.Login.IndexOf("@")));
                    textToSend = textToSend.Replace("<br>", System.Environment.NewLine);
                    requestParameters[3 + i][3] = new string[2] { "text", textToSend };
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)handler.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                else
                {
                    // On failure, the users after the OK calls are sent again, with the start
                    // clamped at 0. Example: 5 users and 5 OK calls: 5 - 3 = 2 sent, users 2 to 4
                    // resent. When no call succeeded or no user is left, the method returns false.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)handler.GetParameterValueFromHashTable("session_id");
                    int currentCall = handler.GetNumberOfOKCalledFunctions() - 3;
                    if (currentCall > 0 && currentCall < webweaverUserList.Count)
                    {
                        int alreadySent = Math.Max(currentCall, 0);
                        List<WebweaverUser> restWeaverUserList = new List<WebweaverUser>();
                        restWeaverUserList.AddRange(webweaverUserList.GetRange(alreadySent, webweaverUserList.Count - alreadySent));
                        return this.SendUserCreationMailToExternalMailAddresses(restWeaverUserList);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// roleId -1 selects the first entry, and any other id selects the matching entry. Both set
        /// selectedRole, and both return false when nothing matches. A change of SelectedIndex
        /// fires RoleComboBoxSelectedIndexChanged, which loads the defaults for the role.
        /// </summary>
        private bool SetRoleComboBox(int roleId)
        {
            if (roleId == -1)
            {
                if (this.RoleComboBox.Items.Count > 0)
                {
                    this.RoleComboBox.SelectedIndex = 0;
                    ImportRoleComboBoxItem RoleComboBoxEntry = (ImportRoleComboBoxItem)this.RoleComboBox.Items[0];
                    this.selectedRole = RoleComboBoxEntry.RoleId;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                foreach (ImportRoleComboBoxItem item in this.RoleComboBox.Items)
                {
                    if (item.RoleId == roleId)
                    {
                        this.RoleComboBox.SelectedIndex = this.RoleComboBox.Items.IndexOf(item);
                        this.selectedRole = roleId;
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Leaves only the item with the duplicates' role but does not select it. The constructor's
        /// SetRoleComboBox(-1) that follows does the selecting, so that call must come after this
        /// one.
        /// </summary>
        private bool SetRoleComboBoxForDuplicates(int roleId)
        {
            foreach (ImportRoleComboBoxItem item in this.RoleComboBox.Items)
            {
                if(item.RoleId == roleId)
                {
                    this.selectedRole = roleId;
                    this.RoleComboBox.Items.Clear();
                    this.RoleComboBox.Items.Add(item);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes the full name, the mappings and, when the row has one, the password of existing
        /// users. It then joins only the listed groups they are not yet in, and sets rights and
        /// quotas if ticked. Unlike UpdateWebweaverUsers, it keeps existing memberships.
        /// </summary>
        private bool SupplementWebweaverUsers(List<UserData> supplementItemList)
        {
            int roleNumber = 0;
            WebweaverUser newUserInfo = new WebweaverUser();

            ImportRoleComboBoxItem RoleComboBoxItem = (ImportRoleComboBoxItem)this.RoleComboBox.SelectedItem;
            roleNumber = RoleComboBoxItem.RoleId;
            string RoleFromCombobox = RoleComboBoxItem.RoleName;
            
            try
            {
                string[][][] requestParameters = new string[3 + supplementItemList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (int i = 0; i < supplementItemList.Count; i++)
                {
                    newUserInfo = supplementItemList[i].WebweaverUserEntry;
                    ListViewItem newUserListViewInfo = supplementItemList[i].ListViewItemEntry;
                    // Five parameters, or six when the row has a password. mapping2 is '0' unless
                    // mapping box B is enabled.
                    requestParameters[3 + i] = new string[newUserListViewInfo.SubItems[3].Text == String.Empty ? 5 : 6][];
                    requestParameters[3 + i][0] = new string[2] { "method", "set_user" };
                    requestParameters[3 + i][1] = new string[2] { "login", newUserInfo.Login };
                    requestParameters[3 + i][2] = new string[2] { "fullname", newUserListViewInfo.SubItems[0].Text + " " + newUserListViewInfo.SubItems[1].Text };
                    requestParameters[3 + i][3] = new string[2] { "mapping1", newUserInfo.GetMappingNumber(this.MappingAComboBox.SelectedItem.ToString(), roleNumber, 1).ToString() };
                    requestParameters[3 + i][4] = new string[2] { "mapping2", "0" };
                    if (this.MappingBComboBox.Enabled)
                    {
                        requestParameters[3 + i][4] = new string[2] { "mapping2", newUserInfo.GetMappingNumber(this.MappingBComboBox.SelectedItem.ToString(), roleNumber, 2).ToString() };
                    }
                    if (newUserListViewInfo.SubItems[3].Text != String.Empty)
                    {
                        requestParameters[3 + i][5] = new string[2] { "password", newUserListViewInfo.SubItems[3].Text };
                    }
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    List<string> changedLogins = new List<string>();
                    // The old cached entries go first, and the users returned by the server take
                    // their place.
                    foreach (UserData userInfo in supplementItemList)
                    {
                        MainForm.WebweaverUserList.Remove(userInfo.WebweaverUserEntry);
                    }

                    Hashtable generatedUserInfos = null;
                    string generatedUserInfoStructName = null;
                    for (int i = 0; i <= handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                MainForm.AddWebweaverUser(user);
                                changedLogins.Add(user.Login);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // For each user, the memberships are loaded first. Group cells from index 4 up
                    // to the one before the marker column are then compared, and only groups the
                    // user is not yet in are joined.
                    List<string> supplementingItems = new List<string>();
                    foreach (UserData userInfo in supplementItemList)
                    {
                        newUserInfo = userInfo.WebweaverUserEntry;
                        this.memberOfList = WebweaverUser.GetUserMemberInformation(newUserInfo.Login);
                        ListViewItem newUserListViewInfo = userInfo.ListViewItemEntry;
                        List<string> groupOrClassList = new List<string>();
                        for (int i = 4; i < newUserListViewInfo.SubItems.Count - 1; i++)
                        {
                            if (newUserListViewInfo.SubItems[i].Text != String.Empty && newUserListViewInfo.SubItems[i].Text != "supplement")
                            {
                                if (!this.IsMemberOfGroupOrClass(newUserListViewInfo.SubItems[i].Text, newUserInfo))
                                {
                                    groupOrClassList.Add(newUserListViewInfo.SubItems[i].Text);     
                                }
                            }
                        }

                        if (groupOrClassList.Count > 0)
                        {
                            this.groupsAndClassesForLogin.Add(newUserInfo.Login, groupOrClassList);
                            supplementingItems.Add(newUserInfo.Login);
                        }
                    }

                    if (supplementingItems.Count > 0)
                    {
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.AddUserToGroupOrClass(supplementingItems);
                    }

                    // Rights and quotas apply to every login the server returned, each after a
                    // pause.
                    if (this.SetRightsForNewUsersCheckBox.Checked)
                    {
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.SetRightsForNewUsers(changedLogins);
                    }

                    if (this.SetQuotasForNewUsersCheckBox.Checked)
                    {
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.SetQuotasForNewUsers(changedLogins);
                    }
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        List<string> changedLogins = new List<string>();
                        int enteredUserEntries = 0;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    enteredUserEntries++;
                                    generatedUserInfoStructName = "user_" + i;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(user);
                                    this.actualSupplementedUsers.Add(user);
                                    changedLogins.Add(user.Login);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // On RETRY the returned users are matched by position with
                        // the batch and their missing groups are joined. The finished
                        // count is then removed before the rest is sent again, unless the
                        // server returned none.
                        foreach (UserData userInfo in this.supplementingUsers)
                        {
                            MainForm.WebweaverUserList.Remove(userInfo.WebweaverUserEntry);
                        }

                        List<string> supplementingItems = new List<string>();
                        for (int i = 0; i < enteredUserEntries; i++)
                        {
                            WebweaverUser changedUser = this.actualSupplementedUsers[i];
                            WebweaverUser oldUserInfo = supplementItemList[i].WebweaverUserEntry;
                            this.memberOfList = WebweaverUser.GetUserMemberInformation(oldUserInfo.Login);
                            List<string> groupOrClassList = new List<string>();
                            ListViewItem oldUserListViewInfo = supplementItemList[i].ListViewItemEntry;
                            for (int j = 4; j < oldUserListViewInfo.SubItems.Count - 1; j++)
                            {
                                if (oldUserListViewInfo.SubItems[j].Text != String.Empty && oldUserListViewInfo.SubItems[j].Text != "supplement")
                                {
                                    if (!this.IsMemberOfGroupOrClass(oldUserListViewInfo.SubItems[j].Text, oldUserInfo))
                                    {
                                        groupOrClassList.Add(oldUserListViewInfo.SubItems[j].Text);
                                    }
                                }
                            }

                            if (groupOrClassList.Count > 0)
                            {
                                this.groupsAndClassesForLogin.Add(oldUserInfo.Login, groupOrClassList);
                                supplementingItems.Add(oldUserInfo.Login);
                            }
                        }

                        if (supplementingItems.Count > 0)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.AddUserToGroupOrClass(supplementingItems);
                        }

                        if (this.SetRightsForNewUsersCheckBox.Checked)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.SetRightsForNewUsers(changedLogins);
                        }

                        if (this.SetQuotasForNewUsersCheckBox.Checked)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.SetQuotasForNewUsers(changedLogins);
                        }

                        supplementItemList.RemoveRange(0, enteredUserEntries);
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        if (enteredUserEntries > 0)
                        {
                            this.SupplementWebweaverUsers(supplementItemList);
                        }
                    }

                    // ERROR and FATAL log the message and return false; other results fall through
                    // to true.
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        this.errorLogList.Add(WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Abort;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false at the first login text seen twice. The comparison ignores case, as
        /// OKButtonClick lowercases the logins.
        /// </summary>
        private bool TestForDoubleLoginNames(List<ListViewItem> listViewItems)
        {
            Dictionary<string, string> testDictionary = new Dictionary<string, string>();
            foreach (ListViewItem item in listViewItems)
            {
                if (!testDictionary.ContainsKey(item.SubItems[2].Text.ToLower()))
                {
                    testDictionary.Add(item.SubItems[2].Text.ToLower(), item.SubItems[2].Text);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Like SupplementWebweaverUsers, except that memberships are replaced. After set_user, the
        /// user leaves every group (role 18) and class (role 19) it belongs to, then joins the
        /// groups listed in its row.
        /// </summary>
        private bool UpdateWebweaverUsers(List<UserData> updateItemList)
        {
            WebweaverUser newUserInfo = new WebweaverUser();

            ImportRoleComboBoxItem RoleComboBoxItem = (ImportRoleComboBoxItem)this.RoleComboBox.SelectedItem;
            int roleNumber = RoleComboBoxItem.RoleId;
            string RoleFromCombobox = RoleComboBoxItem.RoleName;

            try
            {
                string[][][] requestParameters = new string[3 + updateItemList.Count][][];
                requestParameters[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                requestParameters[1] = DataTypes.SetOptions(String.Empty);
                requestParameters[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);

                for (int i = 0; i < updateItemList.Count; i++)
                {
                    newUserInfo = updateItemList[i].WebweaverUserEntry;
                    ListViewItem newUserListViewInfo = updateItemList[i].ListViewItemEntry;
                    // Five parameters, or six when the row has a password, in the same layout as
                    // the supplement request.
                    requestParameters[i + 3] = new string[newUserListViewInfo.SubItems[3].Text == String.Empty ? 5 : 6][];
                    requestParameters[i + 3][0] = new string[2] { "method", "set_user" };
                    requestParameters[i + 3][1] = new string[2] { "login", newUserInfo.Login };
                    requestParameters[i + 3][2] = new string[2] { "fullname", newUserListViewInfo.SubItems[0].Text + " " + newUserListViewInfo.SubItems[1].Text };
                    requestParameters[i + 3][3] = new string[2] { "mapping1", newUserInfo.GetMappingNumber(this.MappingAComboBox.SelectedItem.ToString(), roleNumber, 1).ToString() };
                    requestParameters[i + 3][4] = new string[2] { "mapping2", "0" };
                    if (this.MappingBComboBox.Enabled)
                    {
                        requestParameters[i + 3][4] = new string[2] { "mapping2", newUserInfo.GetMappingNumber(this.MappingBComboBox.SelectedItem.ToString(), roleNumber, 2).ToString() };
                    }
                    if (newUserListViewInfo.SubItems[3].Text != String.Empty)
                    {
                        requestParameters[i + 3][5] = new string[2] { "password", newUserListViewInfo.SubItems[3].Text };
                    }
                }

                WebServiceCaller requester = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handler = new HandleWebWeaverWebServiceResponse(requester.RequestFunctionFromWebServiceResultObject(requestParameters));
                if (handler.GetParameterBoolFromHashTable("result"))
                {
                    // The old cached entries go first, and the users returned by the server take
                    // their place.
                    foreach (UserData userInfo in updateItemList)
                    {
                        MainForm.WebweaverUserList.Remove(userInfo.WebweaverUserEntry);
                    }

                    Hashtable generatedUserInfos = null;
                    string generatedUserInfoStructName = null;
                    for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                generatedUserInfoStructName = "user_" + i;
                                generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                MainForm.AddWebweaverUser(user);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Pairs of [group or class, user] to leave, found by testing every local role
                    // 18 and 19 account against the user's loaded memberships.
                    List<List<string>> toDeleteGroupOrClassList = new List<List<string>>();
                    foreach (UserData userInfo in updateItemList)
                    {
                        newUserInfo = userInfo.WebweaverUserEntry;
                        this.memberOfList = WebweaverUser.GetUserMemberInformation(newUserInfo.Login);
                        foreach (WebweaverUser tmpUser in MainForm.WebweaverUserList)
                        {
                            if (tmpUser.GetUserRoleId(tmpUser.Role) == 18)
                            {
                                if (this.IsMemberOfGroupOrClass(tmpUser.Login, newUserInfo))
                                {
                                    List<string> deleteGroup = new List<string>();
                                    deleteGroup.Add(tmpUser.Login);
                                    deleteGroup.Add(newUserInfo.Login);
                                    toDeleteGroupOrClassList.Add(deleteGroup);
                                }
                            }

                            if (tmpUser.GetUserRoleId(tmpUser.Role) == 19)
                            {
                                if (this.IsMemberOfGroupOrClass(tmpUser.Login, newUserInfo))
                                {
                                    List<string> deleteClass = new List<string>();
                                    deleteClass.Add(tmpUser.Login);
                                    deleteClass.Add(newUserInfo.Login);
                                    toDeleteGroupOrClassList.Add(deleteClass);
                                }
                            }
                        }
                    }

                    // All memberships are removed before any new join, so a group listed in the
                    // row ends up joined again.
                    Thread.Sleep(MainForm.waitTimeAfterTransmission);
                    this.DeleteUsersFromGroupOrClass(toDeleteGroupOrClassList);
                    
                    List<string> updatedItems = new List<string>();
                    List<string> updatingItems = new List<string>();
                    foreach (UserData userInfo in updateItemList)
                    {
                        newUserInfo = userInfo.WebweaverUserEntry;
                        ListViewItem newUserListViewInfo = userInfo.ListViewItemEntry;
                        List<string> groupOrClassList = new List<string>();
                        // Group cells run from index 4 to the one before the last; the 'update'
                        // marker and empty cells are skipped.
                        for (int i = 4; i < newUserListViewInfo.SubItems.Count - 1; i++)
                        {
                            if (newUserListViewInfo.SubItems[i].Text != String.Empty && newUserListViewInfo.SubItems[i].Text != "update")
                            {
                                groupOrClassList.Add(newUserListViewInfo.SubItems[i].Text);
                            }
                        }

                        // Each updated login is stored in groupsAndClassesForLogin even when it
                        // has no groups, but only logins with groups are joined.
                        this.groupsAndClassesForLogin.Add(newUserInfo.Login, groupOrClassList);

                        updatedItems.Add(newUserInfo.Login);
                        if (groupOrClassList.Count > 0)
                        {
                            updatingItems.Add(newUserInfo.Login);
                        }
                    }

                    if (updatingItems.Count > 0)
                    {
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.AddUserToGroupOrClass(updatingItems);
                    }

                    if (this.SetRightsForNewUsersCheckBox.Checked)
                    {
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.SetRightsForNewUsers(updatedItems);
                    }

                    if (this.SetQuotasForNewUsersCheckBox.Checked)
                    {
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.SetQuotasForNewUsers(updatedItems);
                    }
                }
                else
                {
                    if (handler.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        int enteredUserEntries = 0;
                        Hashtable generatedUserInfos = null;
                        string generatedUserInfoStructName = null;
                        for (int i = 0; i < handler.GetNumberOfReturnedParameters(); i++)
                        {
                            try
                            {
                                if (handler.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                                {
                                    generatedUserInfoStructName = "user_" + i;
                                    enteredUserEntries++;
                                    generatedUserInfos = (Hashtable)handler.GetParameterValueFromHashTable(generatedUserInfoStructName);
                                    WebweaverUser user = new WebweaverUser(generatedUserInfos);
                                    MainForm.AddWebweaverUser(user);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // On RETRY the cached entries of all pending updates are removed, not just
                        // those the server returned.
                        foreach (UserData userInfo in this.newUpdatingUsers)
                        {
                            MainForm.WebweaverUserList.Remove(userInfo.WebweaverUserEntry);
                        }

                        List<List<string>> toDeleteGroupOrClassList = new List<List<string>>();
                        foreach (UserData userInfo in updateItemList)
                        {
                            newUserInfo = userInfo.WebweaverUserEntry;
                            this.memberOfList = WebweaverUser.GetUserMemberInformation(newUserInfo.Login);
                            foreach (WebweaverUser tmpUser in MainForm.WebweaverUserList)
                            {
                                if (tmpUser.GetUserRoleId(tmpUser.Role) == 18)
                                {
                                    if (this.IsMemberOfGroupOrClass(tmpUser.Login, newUserInfo))
                                    {
                                        List<string> deleteGroup = new List<string>();
                                        deleteGroup.Add(tmpUser.Login);
                                        deleteGroup.Add(newUserInfo.Login);
                                        toDeleteGroupOrClassList.Add(deleteGroup);
                                    }
                                }

                                if (tmpUser.GetUserRoleId(tmpUser.Role) == 19)
                                {
                                    if (this.IsMemberOfGroupOrClass(tmpUser.Login, newUserInfo))
                                    {
                                        List<string> deleteClass = new List<string>();
                                        deleteClass.Add(tmpUser.Login);
                                        deleteClass.Add(newUserInfo.Login);
                                        toDeleteGroupOrClassList.Add(deleteClass);
                                    }
                                }
                            }
                        }

                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        this.DeleteUsersFromGroupOrClass(toDeleteGroupOrClassList);

                        List<string> updatedItems = new List<string>();
                        List<string> updatingItems = new List<string>();
                        for (int i = 0; i < enteredUserEntries; i++)
                        {
                            newUserInfo = updateItemList[i].WebweaverUserEntry;
                            ListViewItem newUserListViewInfo = updateItemList[i].ListViewItemEntry;
                            List<string> groupOrClassList = new List<string>();
                            for (int j = 4; j < newUserListViewInfo.SubItems.Count - 1; j++)
                            {
                                if (newUserListViewInfo.SubItems[j].Text != String.Empty && newUserListViewInfo.SubItems[j].Text != "update")
                                {
                                    groupOrClassList.Add(newUserListViewInfo.SubItems[j].Text);
                                }
                            }

                            this.groupsAndClassesForLogin.Add(newUserInfo.Login, groupOrClassList);

                            updatedItems.Add(newUserInfo.Login);
                            if (groupOrClassList.Count > 0)
                            {
                                updatingItems.Add(newUserInfo.Login);
                            }
                        }

                        if (updatingItems.Count > 0)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.AddUserToGroupOrClass(updatingItems);
                        }

                        if (this.SetRightsForNewUsersCheckBox.Checked)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.SetRightsForNewUsers(updatedItems);
                        }
                        if (this.SetQuotasForNewUsersCheckBox.Checked)
                        {
                            Thread.Sleep(MainForm.waitTimeAfterTransmission);
                            this.SetQuotasForNewUsers(updatedItems);
                        }


                        // The finished entries are cut from the head, and the method runs again
                        // after a pause, unless the server returned none.
                        updateItemList.RemoveRange(0, enteredUserEntries);
                        Thread.Sleep(MainForm.waitTimeAfterTransmission);
                        if (enteredUserEntries > 0)
                        {
                            this.UpdateWebweaverUsers(updateItemList);
                        }
                    }

                    if (handler.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                        handler.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        this.errorLogList.Add(WebweaverErrorMessages.GetErrorMessage((string)handler.GetParameterValueFromHashTable("error")));
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Abort;
            }
            return true;
        }

        /// <summary>
        /// Builds 'first.last' plus the institution's domain part from the normalised names, with a
        /// number after the last name when index &gt; 0. If the local part already exists, the
        /// result depends on the duplicate choice: '0', '++' or '+++' plus the existing login, a
        /// numbered login, or the login typed in DoubleMember. Any exception gives an empty string.
        /// </summary>
        private string CreateWebweaverLogin(string firstName, string name, int functionType, int index)
        {
            string login = string.Empty;
            try
            {
                name = StringHandler.NormaliseString(name, String.Empty);                         
                firstName = StringHandler.NormaliseString(firstName, String.Empty);
                // The institution suffix is everything from the '@' of
                // Plugin.PluginClass.Institution onward.
                string institution = Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
                
                bool sameLoginFound = false;
                string UserFound = null;
                // Example with choice 5, where 'x.y' is taken and 'x.y1' is free: the first pass
                // finds 'x.y', the loop further down finds it again and recurses with index 1,
                // where 'x.y1' is free and 'x.y1' plus the suffix is returned.
                login = name;
                if (index > 0)
                {
                    login = name + index.ToString();
                }

                foreach (WebweaverUser user in MainForm.WebweaverUserList)
                {
                    // This first check compares case as stored. It also records the found user's
                    // role in userFoundRoleId, which the constructor's duplicate role check uses.
                    if (user.Login.Substring(0, user.Login.IndexOf("@")) == firstName + "." + login)
                    {
                        sameLoginFound = true;
                        userFoundRoleId = user.RoleNumber;
                        UserFound = user.Login;
                        break;
                    }
                }

                if (sameLoginFound)
                {
                    DoubleMember doubMember = new DoubleMember(firstName + " " + name);
                    // functionType 1 forces choice 5 without the dialog. functionType 0 shows the
                    // dialog unless the last choice is to be reused.
                    if (functionType == 1)
                    {
                        DoubleMember.CheckedFunction = 5;
                    }
                    if (!DoubleMember.UseSettingForAll && functionType == 0)
                    {
                        doubMember.ShowDialog();
                    }

                    if (DoubleMember.CheckedFunction == 1)
                    {
                        return "0";
                    }

                    if (DoubleMember.CheckedFunction == 2)
                    {
                        this.duplicatesFound = true;
                        // UserFound is the full existing login, so the prefix marks that login for
                        // update or supplement.
                        return "++" + UserFound;
                    }

                    if (DoubleMember.CheckedFunction == 3)
                    {
                        this.duplicatesFound = true;
                        return "+++" + UserFound;
                    }

                    if (DoubleMember.CheckedFunction == 5)
                    {
                        if (index > 0)
                        {
                            login = name + index.ToString();
                        }

                        foreach (WebweaverUser user in MainForm.WebweaverUserList)
                        {
                            // This check lowercases the stored local part before comparing.
                            if (user.Login.Substring(0, user.Login.IndexOf("@")).ToLower() == firstName + "." + login)
                            {
                                return CreateWebweaverLogin(firstName, name, 1, ++index);
                            }
                        }
                    }

                    if (DoubleMember.CheckedFunction == 6)
                    {
                        return doubMember.CreatedLogin + institution;
                    }
                }
                // Reached when the name is free, or when choice 5 found no taken numbered name.
                return firstName + "." + login + institution;
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources are released when disposing; components is null unless the
            // designer created some.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();

                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.RoleComboBox = new System.Windows.Forms.ComboBox();
            this.MappingGroupBox = new System.Windows.Forms.GroupBox();
            this.MappingBComboBox = new System.Windows.Forms.ComboBox();
            this.MappingAComboBox = new System.Windows.Forms.ComboBox();
            this.BothMappingRadioButton = new System.Windows.Forms.RadioButton();
            this.OnlyBMappingRadioButton = new System.Windows.Forms.RadioButton();
            this.OnlyAMappingRadioButton = new System.Windows.Forms.RadioButton();
            this.RightsGroupBox = new System.Windows.Forms.GroupBox();
            this.MemberRightsButton = new System.Windows.Forms.Button();
            this.BaseRightsButton = new System.Windows.Forms.Button();
            this.SetRightsForNewUsersCheckBox = new System.Windows.Forms.CheckBox();
            this.QuotasGroupBox = new System.Windows.Forms.GroupBox();
            this.QuotasButton = new System.Windows.Forms.Button();
            this.SetQuotasForNewUsersCheckBox = new System.Windows.Forms.CheckBox();
            this.NewMemberGroupBox = new System.Windows.Forms.GroupBox();
            this.MemberListView = new System.Windows.Forms.ListView();
            this.FirstNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.LoginColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.PasswordColumn = new System.Windows.Forms.ColumnHeader();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.ShowLoginsAfterImportCheckBox = new System.Windows.Forms.CheckBox();
            this.MainGroupBox.SuspendLayout();
            this.MappingGroupBox.SuspendLayout();
            this.RightsGroupBox.SuspendLayout();
            this.QuotasGroupBox.SuspendLayout();
            this.NewMemberGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.RoleComboBox);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(230, 65);
            this.MainGroupBox.TabIndex = 0;
            this.MainGroupBox.TabStop = false;
            this.MainGroupBox.Text = "Rolle";
            // 
            // RoleComboBox
            // 
            this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RoleComboBox.FormattingEnabled = true;
            this.RoleComboBox.Location = new System.Drawing.Point(16, 28);
            this.RoleComboBox.Name = "RoleComboBox";
            this.RoleComboBox.Size = new System.Drawing.Size(195, 21);
            this.RoleComboBox.TabIndex = 0;
            this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
            // 
            // MappingGroupBox
            // 
            this.MappingGroupBox.Controls.Add(this.MappingBComboBox);
            this.MappingGroupBox.Controls.Add(this.MappingAComboBox);
            this.MappingGroupBox.Controls.Add(this.BothMappingRadioButton);
            this.MappingGroupBox.Controls.Add(this.OnlyBMappingRadioButton);
            this.MappingGroupBox.Controls.Add(this.OnlyAMappingRadioButton);
            this.MappingGroupBox.Location = new System.Drawing.Point(257, 12);
            this.MappingGroupBox.Name = "MappingGroupBox";
            this.MappingGroupBox.Size = new System.Drawing.Size(274, 107);
            this.MappingGroupBox.TabIndex = 1;
            this.MappingGroupBox.TabStop = false;
            this.MappingGroupBox.Text = "Zuordnung";
            this.MappingGroupBox.Visible = false;
            // 
            // MappingBComboBox
            // 
            this.MappingBComboBox.Enabled = false;
            this.MappingBComboBox.FormattingEnabled = true;
            this.MappingBComboBox.Location = new System.Drawing.Point(78, 49);
            this.MappingBComboBox.Name = "MappingBComboBox";
            this.MappingBComboBox.Size = new System.Drawing.Size(176, 21);
            this.MappingBComboBox.TabIndex = 4;
            // 
            // MappingAComboBox
            // 
            this.MappingAComboBox.Enabled = false;
            this.MappingAComboBox.FormattingEnabled = true;
            this.MappingAComboBox.Location = new System.Drawing.Point(78, 22);
            this.MappingAComboBox.Name = "MappingComboBox";
            this.MappingAComboBox.Size = new System.Drawing.Size(176, 21);
            this.MappingAComboBox.TabIndex = 3;
            // 
            // BothMappingRadioButton
            // 
            this.BothMappingRadioButton.Location = new System.Drawing.Point(6, 76);
            this.BothMappingRadioButton.Name = "BothMappingRadioButton";
            this.BothMappingRadioButton.Size = new System.Drawing.Size(109, 24);
            this.BothMappingRadioButton.TabIndex = 2;
            this.BothMappingRadioButton.TabStop = true;
            this.BothMappingRadioButton.Text = "A und B";
            this.BothMappingRadioButton.UseVisualStyleBackColor = true;
            this.BothMappingRadioButton.CheckedChanged += new System.EventHandler(this.BothMappingRadioButtonCheckedChanged);
            // 
            // OnlyBMappingRadioButton
            // 
            this.OnlyBMappingRadioButton.Location = new System.Drawing.Point(6, 46);
            this.OnlyBMappingRadioButton.Name = "OnlyBMappingRadioButton";
            this.OnlyBMappingRadioButton.Size = new System.Drawing.Size(66, 24);
            this.OnlyBMappingRadioButton.TabIndex = 1;
            this.OnlyBMappingRadioButton.TabStop = true;
            this.OnlyBMappingRadioButton.Text = "nur B";
            this.OnlyBMappingRadioButton.UseVisualStyleBackColor = true;
            this.OnlyBMappingRadioButton.CheckedChanged += new System.EventHandler(this.OnlyBMappingRadioButtonCheckedChanged);
            // 
            // OnlyAMappingRadioButton
            // 
            this.OnlyAMappingRadioButton.Location = new System.Drawing.Point(6, 19);
            this.OnlyAMappingRadioButton.Name = "OnlyAMappingRadioButton";
            this.OnlyAMappingRadioButton.Size = new System.Drawing.Size(66, 24);
            this.OnlyAMappingRadioButton.TabIndex = 0;
            this.OnlyAMappingRadioButton.TabStop = true;
            this.OnlyAMappingRadioButton.Text = "nur A";
            this.OnlyAMappingRadioButton.UseVisualStyleBackColor = true;
            this.OnlyAMappingRadioButton.CheckedChanged += new System.EventHandler(this.OnlyAMappingRadioButtonCheckedChanged);
            // 
            // RightsGroupBox
            // 
            this.RightsGroupBox.Controls.Add(this.MemberRightsButton);
            this.RightsGroupBox.Controls.Add(this.BaseRightsButton);
            this.RightsGroupBox.Controls.Add(this.SetRightsForNewUsersCheckBox);
            this.RightsGroupBox.Location = new System.Drawing.Point(547, 19);
            this.RightsGroupBox.Name = "RightsGroupBox";
            this.RightsGroupBox.Size = new System.Drawing.Size(131, 100);
            this.RightsGroupBox.TabIndex = 2;
            this.RightsGroupBox.TabStop = false;
            this.RightsGroupBox.Text = "Rechteverwaltung";
            // 
            // MemberRightsButton
            // 
            this.MemberRightsButton.Enabled = false;
            this.MemberRightsButton.Location = new System.Drawing.Point(6, 71);
            this.MemberRightsButton.Name = "MemberRightsButton";
            this.MemberRightsButton.Size = new System.Drawing.Size(119, 23);
            this.MemberRightsButton.TabIndex = 2;
            this.MemberRightsButton.Text = "Mitgliedsrechte";
            this.MemberRightsButton.UseVisualStyleBackColor = true;
            this.MemberRightsButton.Click += new System.EventHandler(this.MemberRightsButtonClick);
            // 
            // BaseRightsButton
            // 
            this.BaseRightsButton.Enabled = false;
            this.BaseRightsButton.Location = new System.Drawing.Point(6, 42);
            this.BaseRightsButton.Name = "BaseRightsButton";
            this.BaseRightsButton.Size = new System.Drawing.Size(119, 23);
            this.BaseRightsButton.TabIndex = 1;
            this.BaseRightsButton.Text = "Basis-Rechte";
            this.BaseRightsButton.UseVisualStyleBackColor = true;
            this.BaseRightsButton.Click += new System.EventHandler(this.BaseRightsButtonClick);
            // 
            // SetRightsForNewUsersCheckBox
            // 
            this.SetRightsForNewUsersCheckBox.Location = new System.Drawing.Point(6, 18);
            this.SetRightsForNewUsersCheckBox.Name = "SetRightsForNewUsersCheckBox";
            this.SetRightsForNewUsersCheckBox.Size = new System.Drawing.Size(119, 24);
            this.SetRightsForNewUsersCheckBox.TabIndex = 0;
            this.SetRightsForNewUsersCheckBox.Text = "Aktivieren";
            this.SetRightsForNewUsersCheckBox.UseVisualStyleBackColor = true;
            this.SetRightsForNewUsersCheckBox.CheckedChanged += new System.EventHandler(this.SetRightsForNewUsersCheckBoxCheckedChanged);
            // 
            // QuotasGroupBox
            // 
            this.QuotasGroupBox.Controls.Add(this.QuotasButton);
            this.QuotasGroupBox.Controls.Add(this.SetQuotasForNewUsersCheckBox);
            this.QuotasGroupBox.Location = new System.Drawing.Point(697, 19);
            this.QuotasGroupBox.Name = "QuotasGroupBox";
            this.QuotasGroupBox.Size = new System.Drawing.Size(131, 100);
            this.QuotasGroupBox.TabIndex = 3;
            this.QuotasGroupBox.TabStop = false;
            this.QuotasGroupBox.Text = "Quoten";
            // 
            // QuotasButton
            // 
            this.QuotasButton.Enabled = false;
            this.QuotasButton.Location = new System.Drawing.Point(6, 71);
            this.QuotasButton.Name = "QuotasButton";
            this.QuotasButton.Size = new System.Drawing.Size(119, 23);
            this.QuotasButton.TabIndex = 2;
            this.QuotasButton.Text = "Quoten";
            this.QuotasButton.UseVisualStyleBackColor = true;
            this.QuotasButton.Click += new System.EventHandler(this.QuotasButtonClick);
            // 
            // SetQuotasForNewUsersCheckBox
            // 
            this.SetQuotasForNewUsersCheckBox.Location = new System.Drawing.Point(6, 18);
            this.SetQuotasForNewUsersCheckBox.Name = "SetQuotasForNewUsersCheckBox";
            this.SetQuotasForNewUsersCheckBox.Size = new System.Drawing.Size(119, 24);
            this.SetQuotasForNewUsersCheckBox.TabIndex = 0;
            this.SetQuotasForNewUsersCheckBox.Text = "Aktivieren";
            this.SetQuotasForNewUsersCheckBox.UseVisualStyleBackColor = true;
            this.SetQuotasForNewUsersCheckBox.CheckedChanged += new System.EventHandler(this.SetQuotasForNewUsersCheckBoxCheckedChanged);
            // 
            // NewMemberGroupBox
            // 
            this.NewMemberGroupBox.Controls.Add(this.MemberListView);
            this.NewMemberGroupBox.Location = new System.Drawing.Point(12, 134);
            this.NewMemberGroupBox.Name = "NewMemberGroupBox";
            this.NewMemberGroupBox.Size = new System.Drawing.Size(816, 213);
            this.NewMemberGroupBox.TabIndex = 4;
            this.NewMemberGroupBox.TabStop = false;
            this.NewMemberGroupBox.Text = "Zu importierende Mitglieder";
            // 
            // MemberListView
            // 
            this.MemberListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FirstNameColumnHeader,
            this.NameColumn,
            this.LoginColumnHeader,
            this.PasswordColumn});
            this.MemberListView.GridLines = true;
            this.MemberListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.MemberListView.Location = new System.Drawing.Point(6, 19);
            this.MemberListView.MultiSelect = false;
            this.MemberListView.Name = "MemberListView";
            this.MemberListView.ShowGroups = false;
            this.MemberListView.Size = new System.Drawing.Size(804, 181);
            this.MemberListView.TabIndex = 0;
            this.MemberListView.UseCompatibleStateImageBehavior = false;
            this.MemberListView.View = System.Windows.Forms.View.Details;
            // 
            // FirstNameColumnHeader
            // 
            this.FirstNameColumnHeader.Text = "Vorname";
            this.FirstNameColumnHeader.Width = 100;
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 100;
            // 
            // LoginColumnHeader
            // 
            this.LoginColumnHeader.Text = "Login";
            this.LoginColumnHeader.Width = 130;
            // 
            // PasswordColumn
            // 
            this.PasswordColumn.Text = "Passwort";
            this.PasswordColumn.Width = 70;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(188, 386);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(117, 24);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "Importieren";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(555, 386);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(117, 24);
            this.DismissButton.TabIndex = 6;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            // 
            // ShowLoginsAfterImportCheckBox
            // 
            this.ShowLoginsAfterImportCheckBox.Location = new System.Drawing.Point(12, 353);
            this.ShowLoginsAfterImportCheckBox.Name = "ShowLoginsAfterImportCheckBox";
            this.ShowLoginsAfterImportCheckBox.Size = new System.Drawing.Size(399, 24);
            this.ShowLoginsAfterImportCheckBox.TabIndex = 7;
            this.ShowLoginsAfterImportCheckBox.Text = "Logins am Ende des Importvorgangs anzeigen";
            this.ShowLoginsAfterImportCheckBox.UseVisualStyleBackColor = true;
            // 
            // ImportMemberDialogClass
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(840, 422);
            this.Controls.Add(this.ShowLoginsAfterImportCheckBox);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.NewMemberGroupBox);
            this.Controls.Add(this.QuotasGroupBox);
            this.Controls.Add(this.RightsGroupBox);
            this.Controls.Add(this.MappingGroupBox);
            this.Controls.Add(this.MainGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportMemberDialogClass";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mitglieder importieren";
            this.MainGroupBox.ResumeLayout(false);
            this.MappingGroupBox.ResumeLayout(false);
            this.RightsGroupBox.ResumeLayout(false);
            this.QuotasGroupBox.ResumeLayout(false);
            this.NewMemberGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
