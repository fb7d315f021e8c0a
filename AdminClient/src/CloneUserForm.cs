 /*
  * Creates new accounts as copies of an existing account, called the cloning user here, and joins
  * them to that user's memberships. The constructor shows the cloning user's role, mappings and
  * memberships, and the admin fills the list of new rows by dialog, paste or Ctrl+V. On OK,
  * CreateNewUserAsClone runs once per row: it sends add_user, then set_user with copied flags,
  * quotas and rights, then institution and group joins and, for role numbers 18 or 19, a moderator
  * join. Every server batch starts with set_session and writes the returned session id back to the
  * shared configuration, so the calls must run one after another. DialogResult carries each row's
  * outcome back to OKButtonClick.
  */
 using System;
using System.Resources;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections;

namespace AdminClient
{
	/// <summary>
	/// Description of CloneUserForm.
	/// </summary>
	public class CloneUserForm : System.Windows.Forms.Form
	{
        #region Members
        /// <summary>
        /// Arraylist with logins of existing users.
        /// </summary>
        private System.Collections.ArrayList UserMemberInformationList = null;

        /// <summary>
        /// Arraylist with logins of users in the checked list box.
        /// </summary>
        private System.Collections.ArrayList CheckedListBoxLogins = new System.Collections.ArrayList();

        /// <summary>
        /// User/members which shall be cloned.
        /// </summary>
        private WebweaverUserClass CloningUser = null;

        /// <summary>
        /// Designer container that owns the context menu strip; Dispose releases it together with
        /// the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        /// <summary>
		/// Constructor for the cloning form window.
		/// </summary>
        /// <param name="CloneUser">User/member which shall be cloned.</param>
		public CloneUserForm(WebweaverUserClass CloneUser)
		{
			// InitializeComponent must run first, because every label assignment below and the
			// KeyDown hookup use controls it creates; before this call those fields are null.
			InitializeComponent();

            #region Declarations
            // The resource reader is keyed by this form's type, so the texts below replace the
            // designer defaults before the form is shown.
            Webweaver.WebweaverResourcesClass TextSource = new Webweaver.WebweaverResourcesClass(typeof(CloneUserForm));
            #endregion

            #region Change labels in GUI.
            // Each control text is looked up under a key made of this form's full name, the
            // control name and Text; a renamed control needs its key changed to match.
            NewMembersGroupBox.Text = TextSource.GetString("AdminClient.CloneUserForm.NewMembersGroupBox.Text");
            AutomaticPasswordCheckBox.Text = TextSource.GetString("AdminClient.CloneUserForm.AutomaticPasswordCheckBox.Text");
            SetNewModeratorCheckBox.Text = TextSource.GetString("AdminClient.CloneUserForm.SetModeratorCheckBox.Text");
            ModeratorLabel.Text = TextSource.GetString("AdminClient.CloneUserForm.ModeratorLabel.Text");
            NewMemberButton.Text = TextSource.GetString("AdminClient.CloneUserForm.NewMemberButton.Text");
            ChangeNewUserButton.Text = TextSource.GetString("AdminClient.CloneUserForm.ChangeNewUserButton.Text");
            DeleteUserButton.Text = TextSource.GetString("AdminClient.CloneUserForm.DeleteUserButton.Text");
            LoginColumnHeader.Text = TextSource.GetString("AdminClient.CloneUserForm.LoginColumnHeader.Text");
            NameColumnHeader.Text = TextSource.GetString("AdminClient.CloneUserForm.NameColumnHeader.Text");
            PasswordColumnHeader.Text = TextSource.GetString("AdminClient.CloneUserForm.PasswordColumnHeader.Text");
            CloningUserGroupBox.Text = TextSource.GetString("AdminClient.CloneUserForm.CloningUserGroupBox.Text");
            RoleLabel.Text = TextSource.GetString("AdminClient.CloneUserForm.RoleLabel.Text");
            MappingLabel.Text = TextSource.GetString("AdminClient.CloneUserForm.MappingLabel.Text");
            MappingBLabel.Text = TextSource.GetString("AdminClient.CloneUserForm.MappingBLabel.Text");
            MemberOfGroupBox.Text = TextSource.GetString("AdminClient.CloneUserForm.MemberOfGroupBox.Text");
            InsertIntoToolStripMenuItem.Text = TextSource.GetString("AdminClient.CloneUserForm.InsertIntoToolStripMenuItem.Text");
            // OK and Cancel use shared keys without the form prefix, so they read the same text as
            // other dialogs that use those keys.
            OKButton.Text = TextSource.GetString("OKButton.Text");
            DismissButton.Text = TextSource.GetString("DismissButton.Text");
			// The window title has its own key, separate from the control keys above.
			Text = TextSource.GetString("AdminClient.CloneUserFormTitle.Text");
            #endregion

            // KeyDown is attached in the constructor and routes Ctrl+V to the same paste handler
            // that the context menu item uses.
            NewMembersListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewMembersListViewKeyDown);

            #region Save user/member as cloned.
            // Kept for the whole life of the form: CreateNewUserAsClone copies flags, quotas,
            // rights and the moderator from this object, and SetRightsForModerator reads its
            // Login.
            CloningUser = CloneUser;
            #endregion
            // Fill list with new users
			NewMembersListView.FullRowSelect = true;	      
          
			#region Fill in user and member information in GUI.
            // The role is shown as text, and CreateNewUserAsClone turns this text back into a
            // number with GetUserRoleId, so this box is what carries the role to every new row.
            RoleTextBox.Text = CloneUser.Role;

            // Search mappings
            for (int i = 0; i <= WebweaverUserClass.MappingArrayList.Count - 1; i++)
            {
                // Every entry of the static mapping list is scanned; mapping A is filled only from
                // an entry whose Type equals the user's role number, whose SubType is 1 and whose
                // Id equals MappingNumber.
                MappingEntryClass Mapping = (MappingEntryClass)WebweaverUserClass.MappingArrayList[i];

                // If several entries pass all three tests, the last one in list order decides the
                // shown name.
                if (CloneUser.RoleNumber.Equals(Mapping.Type))
                {
                    if (Mapping.SubType.Equals(1))
                    {
                        if (Mapping.Id.Equals(CloneUser.MappingNumber))
                        {
                            MappingATextBox.Text = Mapping.Name;
                        }
                    }
                }

                // This test sits inside the loop, so it runs once per entry; with MappingNumber 0,
                // each pass writes the no-mapping text. With an empty mapping list the loop body
                // never runs and both boxes stay empty.
                if (CloneUser.MappingNumber.Equals(0))
                {
                    MappingATextBox.Text = TextSource.GetString("Admin.NoMapping.Text");
                }

                // Mapping B matches on Id equal to Mapping2Number and SubType 2 without the
                // role-type test used for A; the last matching entry wins.
                if (Mapping.Id.Equals(CloneUser.Mapping2Number))
                {
                    if (Mapping.SubType.Equals(2))
                    {
                        MappingBTextBox.Text = Mapping.Name;
                    }
                }

                // Same rule as for A: a Mapping2Number of 0 replaces any found name with the
                // no-mapping text.
                if (CloneUser.Mapping2Number.Equals(0))
                {
                    MappingBTextBox.Text = TextSource.GetString("Admin.NoMapping.Text");
                }
            }

            // Fill in member information list
            UserMemberInformationList = WebweaverUserClass.GetUserMemberInformation(CloneUser.Login);

            // The memberships are fetched once and kept in UserMemberInformationList, because
            // CreateNewUserAsClone later reads the rights of each membership from this list
            // instead of asking the server again.
            for (int i = 0; i <= UserMemberInformationList.Count - 1; i++)
            {
                // Each entry gives the name, login and type shown in the checked list below.
                UserMembershipEntryClass MemberOf = (UserMembershipEntryClass)UserMemberInformationList[i];

                // Fill in all memberships except the current institution
                if (MemberOf.MemberOfType.Equals(16))
                {
                    // An entry of type 16 whose login equals the current institution is skipped;
                    // every other entry, of any type, is added to the list.
                    if (MemberOf.MemberOfLogin.Equals(Plugin.PluginClass.Institution))
                    {
                    }
                    else
                    {
                        // CloneUserMemberEntry is built from name, login and type;
                        // CreateNewUserAsClone later casts the checked items back to this class
                        // and reads Login and RoleNumber.
                        CloneUserMemberEntry _CloneUserMemberEntry = new CloneUserMemberEntry(MemberOf.Name, MemberOf.MemberOfLogin, MemberOf.MemberOfType);

                        // Passing true adds the entry already checked, so by default every shown
                        // membership is copied; unchecking one keeps the new accounts out of it.
                        MemberOfListBox.Items.Add(_CloneUserMemberEntry, true);
                        CheckedListBoxLogins.Add(MemberOf.MemberOfLogin);
                    }
                }
                else
                {
                    // Entries of other types are added checked as well, without the institution
                    // test.
                    CloneUserMemberEntry _CloneUserMemberEntry = new CloneUserMemberEntry(MemberOf.Name, MemberOf.MemberOfLogin, MemberOf.MemberOfType);
                    MemberOfListBox.Items.Add(_CloneUserMemberEntry, true);
                }
            }

            // Enable/disable SetModrator-functions if users'/new members role is a moderator
            if (CloneUser.RoleNumber.Equals(18) || CloneUser.RoleNumber.Equals(19))
            {
                // Only role numbers 18 and 19 enable the own-moderator option; the same two
                // numbers decide in CreateNewUserAsClone whether wiki_quota and moderator are sent
                // and whether AddModeratorToNewLogin runs.
                SetNewModeratorCheckBox.Enabled = true;
            }
            else
            {
                // For any other role the check box stays off, so ModeratorTextBox can never be
                // enabled and the new rows inherit the cloning user's moderator.
                SetNewModeratorCheckBox.Enabled = false;
            }
            #endregion
        }
        #endregion

		#region InteractiveStuff
        /// <summary>
        /// Button for confimation of user creation.
        /// </summary>
        private void OKButtonClick(object sender, System.EventArgs e)
        {

            #region Declarations
            // Messages in this handler are looked up under this form's type; the later
            // re-creations in the branches use the same type.
            Webweaver.WebweaverResourcesClass TextSource = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.CloneUserForm));
            bool ModeratorExisting = false;
            #endregion

            // OKButton has DialogResult OK in the designer, and a button sets that result on the
            // form before its Click handler runs; setting None here keeps the dialog open when
            // there are no rows to create.
            if (NewMembersListView.Items.Count.Equals(0))
            {
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
            else
            {
                #region Check if moderator exists
                // The moderator is checked once before any row is created, so an empty or unknown
                // moderator login stops the whole batch before the server is contacted.
                if (SetNewModeratorCheckBox.Checked.Equals(true))
                {
                    // An empty text with the box checked only warns; the rows stay in the list for
                    // another try.
                    if (ModeratorTextBox.Text.Equals(""))
                    {
                        #region Declarations
                        TextSource = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.CloneUserForm));
                        #endregion

                        // Warning icon here, while an unknown login below uses the error icon.
                        System.Windows.Forms.MessageBox.Show(TextSource.GetString("AdminClient.CloneUserForm.NoModeratorEntered.Text"), TextSource.GetString("AdminClient.CloneUserForm.NoModeratorEntered.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        DialogResult = System.Windows.Forms.DialogResult.None;
                        return;
                    }

                    // The moderator must equal the Login of an account in the shared user list on
                    // MainForm exactly; string Equals is ordinal, so case must match too.
                    for (int i = 0; i <= MainForm.WebweaverUserList.Count - 1; i++)
                    {
                        WebweaverUserClass WebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[i];

                        // The search stops at the first match; one match is enough to accept the
                        // moderator.
                        if (WebweaverUser.Login.Equals(ModeratorTextBox.Text))
                        {
                            ModeratorExisting = true;
                            break;
                        }
                    }

                    // An unknown moderator resets the status bar, shows an error and keeps the
                    // dialog open through DialogResult None.
                    if (ModeratorExisting.Equals(false))
                    {
                        #region Declarations
                        TextSource = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.CloneUserForm));
                        #endregion

                        Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                        Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                        // The title key is borrowed from the add-member texts, while the message
                        // key is this form's.
                        System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.CloneUserForm.IncorrectModeratorDataEntered.Text"), TextSource.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        DialogResult = System.Windows.Forms.DialogResult.None;

                        return;
                    }
                }
                #endregion

                // RowFailed gathers failures across all rows, because each CreateNewUserAsClone
                // call overwrites DialogResult and a later success would otherwise hide an earlier
                // failure.
                bool RowFailed = false;
                // A created row leaves the list, so the rows are walked on a copy.
                System.Windows.Forms.ListViewItem[] Rows = new System.Windows.Forms.ListViewItem[NewMembersListView.Items.Count];
                // CopyTo fills the array in list order, so rows are created top to bottom even
                // while successful rows leave the list.
                NewMembersListView.Items.CopyTo(Rows, 0);
                for (int i = 0; i <= Rows.Length - 1; i++)
                {
                    // CreateNewUserAsClone reports through DialogResult: OK on success, None on a
                    // validation or server error, Abort after a failed join, a FATAL add_user
                    // reply or an exception.
                    CreateNewUserAsClone(Rows[i]);

                    // Only None counts as a failed row here; a row ending with Abort does not set
                    // RowFailed.
                    if (DialogResult.Equals(System.Windows.Forms.DialogResult.None))
                    {
                        RowFailed = true;
                    }
                }

                // With one or more rows counted as failed the dialog stays open; created rows have
                // already left the list, so the rows left are the ones to correct.
                if (RowFailed.Equals(true))
                {
                    DialogResult = System.Windows.Forms.DialogResult.None;
                }

                // The dialog closes when the final DialogResult is OK or Abort; the caller can
                // tell the two apart.
                if (!DialogResult.Equals(System.Windows.Forms.DialogResult.None))
                {
                    Close();
                }
            }
        }

		/// <summary>
		/// Dismisses this user creation window without creating a new user.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			// DismissButton has DialogResult Cancel and is the form's CancelButton, so Escape and
			// this click end the dialog with Cancel; no server call is made.
			Close();
		}
		
		/// <summary>
		/// Create new member button.
		/// </summary>
		private void NewMemberButtonClick(object sender, System.EventArgs e)
		{
            #region Declarations
            // The entry dialog receives the automatic-password setting; the row is only added when
            // it returns OK.
            NewCloneUserForm NewCloneUser = new NewCloneUserForm(AutomaticPasswordCheckBox.Checked);
            // Three cells in column order: login, name, password. Every other method reads
            // SubItems 0, 1 and 2 in this order.
            string[] NewMemberString = new string[3];      
			#endregion

            // On Cancel nothing is added and the list stays as it was.
            if (NewCloneUser.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
			{
				NewMemberString[0] = NewCloneUser.LoginTextBox.Text;
                NewMemberString[1] = NewCloneUser.NameTextBox.Text;
				
                // With automatic passwords off, the typed password is stored as entered.
                if (AutomaticPasswordCheckBox.Checked.Equals(false))
				{
                    NewMemberString[2] = NewCloneUser.PasswordTextBox.Text;
				}
				else
				{
                    // With automatic passwords on, any typed password is ignored and a generated
                    // one, requested with 8, is stored.
                    NewMemberString[2] = OwnPasswordGeneratorClass.GeneratePassword(8);
				}
				
				System.Windows.Forms.ListViewItem NewMemberItem = new System.Windows.Forms.ListViewItem(NewMemberString);
				// The new row is appended at the end, so it is created last on OK.
				NewMembersListView.Items.Add(NewMemberItem);
			}
		}

		/// <summary>
		/// Deletes a single user/member from the list.
		/// </summary>
		private void DeleteUserButtonClick(object sender, System.EventArgs e)
		{
            // MultiSelect is off in the designer, so SelectedItems[0] is the only selected row;
            // with nothing selected the click does nothing.
            if (NewMembersListView.SelectedItems.Count.Equals(0))
			{
			}
			else
			{
                // Removing a row here only drops it from the list; nothing on the server is
                // touched.
                NewMembersListView.Items.Remove(NewMembersListView.SelectedItems[0]);
				
				// Both buttons are disabled directly since the removed row was the selection;
				// SelectedIndexChanged enables them again only when another row is selected.
				DeleteUserButton.Enabled = false;
				ChangeNewUserButton.Enabled = false;
			}
		}

		/// <summary>
		/// Toggles the options for selected users.
		/// </summary>
		private void NewMembersListViewSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Delete and Change need a selected row, so both follow the selection count.
			if (NewMembersListView.SelectedItems.Count.Equals(0))
			{
				DeleteUserButton.Enabled = false;
				ChangeNewUserButton.Enabled = false;
			}
			else
			{
				// One selected row is enough, given that MultiSelect is off.
				DeleteUserButton.Enabled = true;
				ChangeNewUserButton.Enabled = true;
			}
		}
		
        /// <summary>
        /// Creates a new user on the server.
        /// </summary>
        private void CreateNewUserAsClone(System.Windows.Forms.ListViewItem SingleUserItem)
        {
            #region Declarations
            // The wait cursor stays until a path that resets it; messages here are looked up under
            // AddNewMemberForm's type, so they share that form's texts.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            Webweaver.WebweaverResourcesClass TextSource = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.AddNewMemberForm));

            // The status bar is refreshed at once, because the server calls below block the UI
            // thread and no repaint would happen before they finish.
            Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.CommunicationWithServer.Text");
            Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

            #region Save parameters in an instance of WebweaverUserClass
            WebweaverUserClass CurrentNewMember = new WebweaverUserClass();

            // A row login without '@' gets the domain of the institution login appended, the part
            // after its first '@'; with institution 'x@y', row 'abc' becomes 'abc@y'.
            if (SingleUserItem.SubItems[0].Text.IndexOf('@').Equals(-1))
            {
                // Substring starts one past '@', so the '@' itself comes from the literal and is
                // not doubled.
                CurrentNewMember.Login = SingleUserItem.SubItems[0].Text + "@" + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf('@') + 1);
            }
            else
            {
                // A login that already holds '@' is taken as typed; the domain test below decides
                // whether it is accepted.
                CurrentNewMember.Login = SingleUserItem.SubItems[0].Text;
            }
            #endregion
            #endregion

			#region Check if member login name is regex-compatible to WebWeaver server
            // Only the part before the first '@' is checked, lowercased; Login and the user_name
            // sent keep the case as typed, so 'Abc@y' is checked as 'abc' but sent as 'Abc'.
            string NewMemberLoginName = CurrentNewMember.Login.Substring(0, CurrentNewMember.Login.IndexOf('@'));
			NewMemberLoginName = NewMemberLoginName.ToLower();
			
            // A failed name check shows an error and sets None, which OKButtonClick counts as a
            // failed row; nothing is sent to the server for it.
            if (WebweaverUserClass.CheckWebweaverUserName(NewMemberLoginName).Equals(false))
			{
                Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
                System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Text"), TextSource.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                // The wait cursor is not reset on this path, only the status bar.
                DialogResult = System.Windows.Forms.DialogResult.None;
			}
			#endregion

            #region Check if member login is in same domain like institution administrator
            else if (!CurrentNewMember.Login.EndsWith(Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf('@'))).Equals(true))
            {
                // This branch runs when Login does not end with '@' plus the institution's domain:
                // with institution 'x@y', 'abc@z' is rejected here and 'abc@y' passes.
                Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.AddNewMemberForm.IncorrectLoginDataEntered.Text"), TextSource.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                // None again keeps the row in the list for correction.
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
            #endregion
            else
            {              
                #region Save user data in WebweaverUserClass together with new login.
                // Name gets the raw first cell, which may lack the domain, while Login holds the
                // completed form.
                CurrentNewMember.Name = SingleUserItem.SubItems[0].Text;
                CurrentNewMember.FullName = SingleUserItem.SubItems[1].Text;

                // Role and mappings come from the read-only boxes that show the cloning user, so
                // every row of one batch gets the same role and mappings.
                CurrentNewMember.Role = RoleTextBox.Text;
                // The role number is looked up from the shown text, not copied from the cloning
                // user's RoleNumber.
                CurrentNewMember.RoleNumber = CurrentNewMember.GetUserRoleId(CurrentNewMember.Role);

                try
                {
                    // A lookup that throws is ignored, and the number keeps whatever value the new
                    // object already holds.
                    CurrentNewMember.Mapping = MappingATextBox.Text;
                    CurrentNewMember.MappingNumber = CurrentNewMember.GetMappingNumber(CurrentNewMember.Mapping, CurrentNewMember.RoleNumber, 1);
                    // MappingNumber and Mapping1Number get the same subtype-1 lookup on mapping
                    // A's text.
                    CurrentNewMember.Mapping1Number = CurrentNewMember.GetMappingNumber(CurrentNewMember.Mapping, CurrentNewMember.RoleNumber, 1);
                }
                catch (System.Exception)
                {
                }

                try
                {
                    // Mapping B is looked up with subtype 2 in its own try block, so a failure on
                    // A does not skip B.
                    CurrentNewMember.Mapping2 = MappingBTextBox.Text;
                    CurrentNewMember.Mapping2Number = CurrentNewMember.GetMappingNumber(CurrentNewMember.Mapping2, CurrentNewMember.RoleNumber, 2);
                }
                catch (System.Exception)
                {
                }

                // The third cell is typed, generated, or null for a pasted line with fewer than
                // three cells while automatic passwords are off.
                CurrentNewMember.Password = SingleUserItem.SubItems[2].Text;

                // Eventually: Save data of new moderator.
                if (SetNewModeratorCheckBox.Checked.Equals(true))
                {
                    // The moderator is looked up again for each row in the shared user list, the
                    // same rule as in OKButtonClick.
                    bool ModeratorExisting = false;

                    for (int i = 0; i <= MainForm.WebweaverUserList.Count - 1; i++)
                    {
                        WebweaverUserClass WebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[i];

                        // An exact, case-sensitive match against Login is needed, as in the
                        // earlier check.
                        if (WebweaverUser.Login.Equals(ModeratorTextBox.Text))
                        {
                            ModeratorExisting = true;
                            break;
                        }
                    }

                    // An unknown moderator stops this row with None before anything is sent to the
                    // server.
                    if (ModeratorExisting.Equals(false))
                    {

                        Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                        Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
                        System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.CloneUserForm.IncorrectModeratorDataEntered.Text"), TextSource.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        DialogResult = System.Windows.Forms.DialogResult.None;

                        return;
                    }

                    // The chosen moderator is sent to the server only for cloning roles 18 or 19,
                    // through set_user and AddModeratorToNewLogin below.
                    CurrentNewMember.Moderator = ModeratorTextBox.Text;
                }
                else
                {
                    // Without an own moderator the new account takes over the cloning user's
                    // moderator.
                    CurrentNewMember.Moderator = CloningUser.Moderator;
                }
                #endregion

                // StringFromServer is reused for each reply, so after the second call it holds the
                // set_user reply that later code reads.
                Webweaver.HandleWebWeaverWebServiceResponseClass StringFromServer = null;

                #region Create new user on server
                try
                {
                    #region Put webservice parameters in an array.
                    string[][][] XmlParam = null;
                    // The request is a jagged array of method blocks; each block is a list of
                    // name/value pairs whose first pair names the method, and the blocks are sent
                    // in order: set_session, set_options, set_focus, add_user.
                    XmlParam = new string[4][][];
                    XmlParam[0] = new string[2][];		// Create session
                    XmlParam[1] = new string[2][];		// Set options
                    XmlParam[2] = new string[3][];		// Set focus
                    XmlParam[3] = new string[8][];		// Create new user

                    #region Parameters
                    XmlParam[0][0] = new string[2];
                    XmlParam[0][0][0] = "method";
                    XmlParam[0][0][1] = "set_session";
                    XmlParam[0][1] = new string[2];
                    XmlParam[0][1][0] = "session_id";
                    // The session id from the last reply is sent, which is why every successful
                    // reply below writes its session_id back to the shared configuration.
                    XmlParam[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                    XmlParam[1][0] = new string[2];
                    XmlParam[1][0][0] = "method";
                    XmlParam[1][0][1] = "set_options";
                    XmlParam[1][1] = new string[2];
                    XmlParam[1][1][0] = "output";
                    // Serialized output is requested in each batch; the reply is then cast to a
                    // Hashtable.
                    XmlParam[1][1][1] = "serialized";

                    XmlParam[2][0] = new string[2];
                    XmlParam[2][0][0] = "method";
                    XmlParam[2][0][1] = "set_focus";
                    XmlParam[2][1] = new string[2];
                    XmlParam[2][1][0] = "login";
                    // Focus goes to the institution login with object administration before
                    // add_user.
                    XmlParam[2][1][1] = Plugin.PluginClass.Institution;
                    XmlParam[2][2] = new string[2];
                    XmlParam[2][2][0] = "object";
                    XmlParam[2][2][1] = "administration";

                    XmlParam[3][0] = new string[2];
                    XmlParam[3][0][0] = "method";
                    XmlParam[3][0][1] = "add_user";
                    XmlParam[3][1] = new string[2];
                    XmlParam[3][1][0] = "user_name";
                    // user_name is the part of Login before '@', not the full login with domain.
                    XmlParam[3][1][1] = CurrentNewMember.Login.Substring(0, CurrentNewMember.Login.IndexOf('@'));
                    XmlParam[3][2] = new string[2];
                    XmlParam[3][2][0] = "type";
                    // Role and mapping numbers go as decimal strings; a mapping that was not found
                    // goes as whatever number the object held.
                    XmlParam[3][2][1] = CurrentNewMember.RoleNumber.ToString();
                    XmlParam[3][3] = new string[2];
                    XmlParam[3][3][0] = "password";
                    XmlParam[3][3][1] = CurrentNewMember.Password;
                    XmlParam[3][4] = new string[2];
                    XmlParam[3][4][0] = "mapping";
                    // mapping and mapping1 carry the same number, from the two equal lookups
                    // above.
                    XmlParam[3][4][1] = CurrentNewMember.MappingNumber.ToString();
                    XmlParam[3][5] = new string[2];
                    XmlParam[3][5][0] = "mapping1";
                    XmlParam[3][5][1] = CurrentNewMember.Mapping1Number.ToString();
                    XmlParam[3][6] = new string[2];
                    XmlParam[3][6][0] = "mapping2";
                    XmlParam[3][6][1] = CurrentNewMember.Mapping2Number.ToString();
                    XmlParam[3][7] = new string[2];
                    XmlParam[3][7][0] = "fullname";
                    // The full name is the second cell, which may be null for a pasted line with a
                    // single cell.
                    XmlParam[3][7][1] = CurrentNewMember.FullName;
                    #endregion
                    #endregion

                    #region Call webservice and get response.
                    Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
                    // The reply is cast to Hashtable before wrapping; a reply of another type
                    // makes the cast throw, which ends in the catch at the end and aborts the row.
                    StringFromServer = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(XmlParam));
                    #endregion

                    #region Handle response.
                    // result is compared with the boolean true; any other value, including the
                    // strings RETRY, RESUME, ERROR or FATAL, goes to the else branch.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals(true))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        // The new session id is stored before building the next batch, which sends
                        // it in its first block.
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

                        #region Put webservice parameters in an array.
                        // Copies data from login the new user should be cloned from.
                        string[][][] XmlParam2 = null;
                        // A second batch copies the cloning user's settings onto the new login
                        // with set_user; its last block holds 12 pairs, or 13 for roles 18 and 19.
                        XmlParam2 = new string[4][][];
                        XmlParam2[0] = new string[2][];		// Create session
                        XmlParam2[1] = new string[2][];		// Set options
                        XmlParam2[2] = new string[3][];		// Set focus

                        // Cloning users need some additional parameters.
                        if (CloningUser.RoleNumber.Equals(18) || CloningUser.RoleNumber.Equals(19))
                        {
                            // Roles 18 and 19 add wiki_quota and moderator at indexes 11 and 12.
                            XmlParam2[3] = new string[13][];
                        }
                        else
                        {
                            // Other roles use index 11 for member_rights and have no moderator
                            // pair.
                            XmlParam2[3] = new string[12][];
                        }

                        XmlParam2[0][0] = new string[2];
                        XmlParam2[0][0][0] = "method";
                        XmlParam2[0][0][1] = "set_session";
                        XmlParam2[0][1] = new string[2];
                        XmlParam2[0][1][0] = "session_id";
                        XmlParam2[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                        XmlParam2[1][0] = new string[2];
                        XmlParam2[1][0][0] = "method";
                        XmlParam2[1][0][1] = "set_options";
                        XmlParam2[1][1] = new string[2];
                        XmlParam2[1][1][0] = "output";
                        XmlParam2[1][1][1] = "serialized";

                        XmlParam2[2][0] = new string[2];
                        XmlParam2[2][0][0] = "method";
                        XmlParam2[2][0][1] = "set_focus";
                        XmlParam2[2][1] = new string[2];
                        XmlParam2[2][1][0] = "login";
                        XmlParam2[2][1][1] = Plugin.PluginClass.Institution;
                        XmlParam2[2][2] = new string[2];
                        XmlParam2[2][2][0] = "object";
                        XmlParam2[2][2][1] = "administration";

                        XmlParam2[3][0] = new string[2];
                        XmlParam2[3][0][0] = "method";
                        XmlParam2[3][0][1] = "set_user";
                        XmlParam2[3][1] = new string[2];
                        XmlParam2[3][1][0] = "login";
                        // set_user addresses the account by its full login with domain, unlike the
                        // user_name of add_user.
                        XmlParam2[3][1][1] = CurrentNewMember.Login;
                        XmlParam2[3][2] = new string[2];
                        XmlParam2[3][2][0] = "is_enabled";
                        // IsEnabled, UseEasyMode and IsProfile are ints, as the ToInt32 reads
                        // further down show, so a value of 1 is sent as '1'.
                        XmlParam2[3][2][1] = CloningUser.IsEnabled.ToString();
                        XmlParam2[3][3] = new string[2];
                        XmlParam2[3][3][0] = "is_easy";
                        XmlParam2[3][3][1] = CloningUser.UseEasyMode.ToString();
                        XmlParam2[3][4] = new string[2];
                        XmlParam2[3][4][0] = "is_profile";
                        XmlParam2[3][4][1] = CloningUser.IsProfile.ToString();

                        // BaseRights
                        string BR = "";
                        // Base rights are joined with commas and the trailing comma is trimmed:
                        // rights 1, 4 and 7 give '1,4,7', and an empty list gives ''.
                        for (int i = 0; i <= CloningUser.BaseRights.Count - 1; i++)
                        {
                            BR = BR + CloningUser.BaseRights[i].ToString() + ",";
                        }

                        // TrimEnd removes every trailing comma, which here is only the last
                        // separator.
                        BR = BR.TrimEnd(',');

                        XmlParam2[3][5] = new string[2];
                        XmlParam2[3][5][0] = "base_rights";
                        XmlParam2[3][5][1] = BR;
                        XmlParam2[3][6] = new string[2];
                        XmlParam2[3][6][0] = "mail_quota";
                        // Quotas are copied from the cloning user, not taken from the new account.
                        XmlParam2[3][6][1] = CloningUser.MailQuota.ToString();
                        XmlParam2[3][7] = new string[2];
                        XmlParam2[3][7][0] = "web_quota";
                        XmlParam2[3][7][1] = CloningUser.WebQuota.ToString();
                        XmlParam2[3][8] = new string[2];
                        XmlParam2[3][8][0] = "file_quota";
                        XmlParam2[3][8][1] = CloningUser.FileQuota.ToString();
                        XmlParam2[3][9] = new string[2];
                        XmlParam2[3][9][0] = "image_quota";
                        XmlParam2[3][9][1] = CloningUser.ImageQuota.ToString();
                        XmlParam2[3][10] = new string[2];
                        XmlParam2[3][10][0] = "external_quota";
                        XmlParam2[3][10][1] = CloningUser.ExternalQuota.ToString();

                        // MemberRights/Wiki_Quota/moderator (depends if user has to cloned or new member.
                        //Extra parameters for user cloning.
                        if (CloningUser.RoleNumber.Equals(18) || CloningUser.RoleNumber.Equals(19))
                        {
                            XmlParam2[3][11] = new string[2];
                            XmlParam2[3][11][0] = "wiki_quota";
                            // Roles 18 and 19 take the cloning user's wiki quota.
                            XmlParam2[3][11][1] = CloningUser.WikiQuota.ToString();
                            XmlParam2[3][12] = new string[2];
                            XmlParam2[3][12][0] = "moderator";
                            // The moderator pair sends the cloning user's Moderator, even when an
                            // own moderator was chosen for the new account.
                            XmlParam2[3][12][1] = CloningUser.Moderator;
                        }
                        // Extra parameters for cloning members.
                        else
                        {
                            // Parse and save member rights as an array.
                            string MR = "";
                            // Member rights use the same comma joining as the base rights.
                            for (int i = 0; i <= CloningUser.MemberRights.Count - 1; i++)
                            {
                                MR = MR + CloningUser.MemberRights[i].ToString() + ",";
                            }
                            // An empty member rights list sends an empty string.
                            MR = MR.TrimEnd(',');

                            XmlParam2[3][11] = new string[2];
                            XmlParam2[3][11][0] = "member_rights";
                            XmlParam2[3][11][1] = MR;
                        }
                        #endregion

                        #region Call webservice and get response.
                        // The same caller instance sends the second batch, carrying the session id
                        // stored after add_user.
                        StringFromServer = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(XmlParam2));
                        #endregion

                        #region Handle response.
                        // Only a true result goes on to the joins; any other result is handled in
                        // the else branch.
                        if (StringFromServer.GetParameterValueFromHashTable("result").Equals(true))
                        {
                            SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                            Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

                            // CheckedItems holds only the ticked memberships, in list order.
                            System.Windows.Forms.CheckedListBox.CheckedItemCollection CheckedMemberOfListBoxList = MemberOfListBox.CheckedItems;
                            ArrayList CheckedMemberOfListBoxListLogins = new System.Collections.ArrayList();
                            ArrayList CheckedMemberOfListBoxListRights = new System.Collections.ArrayList();

                            ArrayList InstitutionListLogins = new System.Collections.ArrayList();

                            ArrayList InstitutionAdminListLogins = new System.Collections.ArrayList();
                            ArrayList InstitutionAdminListRights = new System.Collections.ArrayList();

                            ArrayList NotJoinableInstitutionListLogins = new System.Collections.ArrayList();
                            ArrayList NoRightInstitutionListLogins = new System.Collections.ArrayList();


                            ArrayList UserInstitutionMemberInformaitonList = WebweaverUserClass.GetUserMemberInformation(Webweaver.MainForm.WebweaverConfiguration.Username);


                            // Each checked entry is sorted: one in the admin's own domain goes to
                            // the group list, any other is mapped to an institution login and
                            // handled as a join across institutions.
                            for (int i = 0; i <= CheckedMemberOfListBoxList.Count - 1; i++)
                            {
                                // The cast holds because the constructor adds only
                                // CloneUserMemberEntry items to this list.
                                CloneUserMemberEntry CheckedEntry = (CloneUserMemberEntry)CheckedMemberOfListBoxList[i];

                                // Groups/Classes
                                if (CheckedEntry.Login.Substring(CheckedEntry.Login.IndexOf('@')).Equals(Webweaver.MainForm.WebweaverConfiguration.Username.Substring(Webweaver.MainForm.WebweaverConfiguration.Username.IndexOf('@'))))
                                {
                                    // The domain test compares from the '@' onwards, so 'g@y'
                                    // matches an admin login 'adm@y' and 'g@z' does not.
                                    CheckedMemberOfListBoxListLogins.Add(CheckedEntry.Login);

                                    // Get member rights
                                    for (int j = 0; j <= UserMemberInformationList.Count - 1; j++)
                                    {
                                        // Rights come from the cloning user's membership entry
                                        // with the same login, taken from the list loaded by the
                                        // constructor.
                                        UserMembershipEntryClass MemberRightsList = (UserMembershipEntryClass)UserMemberInformationList[j];


                                        if (MemberRightsList.MemberOfLogin.Equals(CheckedEntry.Login))
                                        {
                                            // Every membership entry with this login adds its
                                            // rights.
                                            CheckedMemberOfListBoxListRights.Add(MemberRightsList.MemberRights);
                                        }
                                    }
                                }
                                // User
                                else
                                {
                                    // UserInstitutionLogin names the institution the entry belongs
                                    // to.
                                    string UserInstitutionLogin = "";

                                    // A type 16 entry is used as it is.
                                    if (CheckedEntry.RoleNumber.Equals(16))
                                    {
                                        UserInstitutionLogin = CheckedEntry.Login;
                                    }
                                    else
                                    {
                                        // Any other entry is mapped to 'info' plus its own domain,
                                        // so group 'g@z' maps to 'info@z'.
                                        UserInstitutionLogin = "info" + CheckedEntry.Login.Substring(CheckedEntry.Login.IndexOf('@'));
                                    }

                                    // If two users have the same institution link
                                    if (!NotJoinableInstitutionListLogins.Contains(UserInstitutionLogin) && !NoRightInstitutionListLogins.Contains(UserInstitutionLogin))
                                    {
                                        // Institutions already refused, for lack of membership or
                                        // of admin rights, are skipped, so several entries of one
                                        // institution show the message only once.
                                        bool BelongsToListBelongings = false;

                                        // The admin's own memberships from the shared
                                        // configuration decide: no matching entry means no join;
                                        // 'admin_admin' in MemberRights allows the join; otherwise
                                        // the admin is told and the institution is noted as
                                        // refused.
                                        for (int j = 0; j <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; j++)
                                        {
                                            Webweaver.MemberOfInstitutionEntryClass InstitutionEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[j];

                                            // The match on Login is exact.
                                            if (InstitutionEntry.Login.Equals(UserInstitutionLogin))
                                            {
                                                InstitutionListLogins.Add(UserInstitutionLogin);
                                                BelongsToListBelongings = true;

                                                // The admin needs 'admin_admin' in that institution
                                                // before the new login can be joined there.
                                                if (InstitutionEntry.MemberRights.Contains("admin_admin"))
                                                {
                                                    // Append institution to list
                                                    if (CheckedEntry.RoleNumber.Equals(16))
                                                    {
                                                        // Get member rights from user in cloned user
                                                        for (int k = 0; k <= UserMemberInformationList.Count - 1; k++)
                                                        {
                                                            UserMembershipEntryClass MemberRightsList = (UserMembershipEntryClass)UserMemberInformationList[k];

                                                            // Use the exact same login.
                                                            if (MemberRightsList.MemberOfLogin.Equals(UserInstitutionLogin))
                                                            {
                                                                // The Contains test keeps each institution at most
                                                                // once, so several checked entries of one
                                                                // institution send a single join.
                                                                if (!InstitutionAdminListLogins.Contains(UserInstitutionLogin))
                                                                {
                                                                    InstitutionAdminListLogins.Add(UserInstitutionLogin);
                                                                    // The rights sent are the cloning user's own member
                                                                    // rights in that institution
                                                                    // (MemberRightsList.MemberRights).
                                                                    InstitutionAdminListRights.Add(MemberRightsList.MemberRights);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Get member rights from user in cloned user
                                                        for (int k = 0; k <= UserMemberInformationList.Count - 1; k++)
                                                        {
                                                            UserMembershipEntryClass MemberRightsList = (UserMembershipEntryClass)UserMemberInformationList[k];

                                                            // Use the exact same login.
                                                            if (MemberRightsList.MemberOfLogin.Equals(UserInstitutionLogin))
                                                            {
                                                                // As in the type 16 branch, each institution is
                                                                // recorded at most once.
                                                                if (!InstitutionAdminListLogins.Contains(UserInstitutionLogin))
                                                                {
                                                                    // info@ could be in the login, but administrator has no rights to add his own institution to it.
                                                                    if (!(UserInstitutionLogin.Substring(UserInstitutionLogin.IndexOf('@')).Equals(Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf('@')))))
                                                                    {
                                                                        // Only this branch skips an institution in the
                                                                        // admin's own domain; the type 16 branch has no such
                                                                        // test.
                                                                        InstitutionAdminListLogins.Add(UserInstitutionLogin);
                                                                        InstitutionAdminListRights.Add(MemberRightsList.MemberRights);
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Add groups and classes
                                                        for (int k = 0; k <= UserMemberInformationList.Count - 1; k++)
                                                        {
                                                            // This pass puts the checked entry itself on the
                                                            // group list with the rights of the cloning user's
                                                            // matching membership, so a group of another
                                                            // institution is joined after that institution.
                                                            UserMembershipEntryClass MemberRightsList = (UserMembershipEntryClass)UserMemberInformationList[k];

                                                            // Login is already in knowledge
                                                            if (MemberRightsList.MemberOfLogin.Equals(CheckedEntry.Login))
                                                            {
                                                                // It's just a new institution, e.g., a new group, add user.
                                                                CheckedMemberOfListBoxListLogins.Add(CheckedEntry.Login);
                                                                // Here the group rights come from the
                                                                // cloning user's membership entry as well.
                                                                // CheckedMemberOfListBoxListLogins and
                                                                // CheckedMemberOfListBoxListRights must grow
                                                                // together, because AddClonedUserToGroupOrClasses
                                                                // pairs them by index.
                                                                CheckedMemberOfListBoxListRights.Add(MemberRightsList.MemberRights);
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // %1 in the message text is replaced with the
                                                    // institution login.
                                                    string Message = TextSource.GetString("Admin.AddNewMemberForm.NoRightToJoinUserInOtherInstitution.Text");
                                                    Message = Message.Replace("%1", UserInstitutionLogin);

                                                    System.Windows.Forms.MessageBox.Show(Message, TextSource.GetString("Admin.AddNewMemberForm.NoRightToJoinUserInOtherInstitution.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                    // Recorded so later entries of the same institution
                                                    // skip the test and the message.
                                                    NoRightInstitutionListLogins.Add(UserInstitutionLogin);
                                                }
                                            }
                                        }

                                        // User is no member of one single institution, so which a join is not possible.
                                        if (BelongsToListBelongings.Equals(false))
                                        {
                                            // Add anyway to a backup list
                                            NotJoinableInstitutionListLogins.Add(UserInstitutionLogin);

                                            // The same %1 replacement, with a text for the case of
                                            // no membership at all.
                                            string Message = TextSource.GetString("Admin.AddNewMemberForm.NoPossibilityBecauseOfNoMembershipToJoinUserInOtherInstitution.Text");
                                            Message = Message.Replace("%1", UserInstitutionLogin);


                                            System.Windows.Forms.MessageBox.Show(Message, TextSource.GetString("Admin.AddNewMemberForm.NoRightToJoinUserInOtherInstitution.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                        }
                                    }
                                }
                            }

                            // Join new institutions
                            if (InstitutionAdminListLogins.Count > 0)
                            {
                                // Institutions are joined before groups; on failure the new
                                // account is deleted through the admin form, DialogResult becomes
                                // Abort and the row stays in the list.
                                if (AddClonedUserToInstitutions(CurrentNewMember.Login, InstitutionAdminListLogins, InstitutionAdminListRights).Equals(false))
                                {
                                    // DeleteUser is given the whole new account object built in
                                    // this method.
                                    Plugin.PluginClass.AdminForm.DeleteUser(CurrentNewMember);

                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

                                    System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.ConnectionFailure.Text"), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                                    // Abort is not counted as a failed row by OKButtonClick, so
                                    // with Abort as the last value the dialog closes.
                                    DialogResult = System.Windows.Forms.DialogResult.Abort;
                                    Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                                    Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                                    return;
                                }
                            }

                            // Join new groups or classes
                            if (CheckedMemberOfListBoxListLogins.Count > 0)
                            {
                                // Groups and classes are joined in one batch, with the same
                                // rollback as for institutions on failure.
                                if (AddClonedUserToGroupOrClasses(CurrentNewMember.Login, CheckedMemberOfListBoxListLogins, CheckedMemberOfListBoxListRights).Equals(false))
                                {
                                    Plugin.PluginClass.AdminForm.DeleteUser(CurrentNewMember);

                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

                                    System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.ConnectionFailure.Text"), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                    DialogResult = System.Windows.Forms.DialogResult.Abort;

                                    Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                                    Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                                    return;
                                }
                            }

                            // Get result hash table.
                            string ResultHash = null;

                            // Keys user_0 to user_15 are probed in the set_user reply; the last
                            // key whose value is a Hashtable wins, and a lookup that throws is
                            // skipped. A reply holding user_3 gives 'user_3'.
                            for (int i = 0; i <= 15; i++)
                            {
                                try
                                {
                                    // Get Hash Table e.g. with key user_1.
                                    if (StringFromServer.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
                                    {
                                        ResultHash = "user_" + i.ToString();
                                    }
                                }
                                catch (System.Exception)
                                {
                                }
                            }

                            // Save result.
                            Hashtable CreatedNewUserHashtable = (Hashtable)StringFromServer.GetParameterValueFromHashTable(ResultHash);
                            // The new account's fields are filled from the server's record, so the
                            // object added to the shared list matches what the server stored.
                            CurrentNewMember.FullName = (string)CreatedNewUserHashtable["fullname"];
                            CurrentNewMember.MailQuota = System.Convert.ToInt32(CreatedNewUserHashtable["mail_quota"]);
                            CurrentNewMember.FileQuota = System.Convert.ToInt32(CreatedNewUserHashtable["file_quota"]);
                            CurrentNewMember.WebQuota = System.Convert.ToInt32(CreatedNewUserHashtable["web_quota"]);
                            CurrentNewMember.ImageQuota = System.Convert.ToInt64(CreatedNewUserHashtable["image_quota"]);
                            CurrentNewMember.ExternalQuota = System.Convert.ToInt64(CreatedNewUserHashtable["external_quota"]);
                            CurrentNewMember.BaseRights = (System.Collections.ArrayList)CreatedNewUserHashtable["base_rights"];
                            CurrentNewMember.MemberRights = (System.Collections.ArrayList)CreatedNewUserHashtable["member_rights"];
                            CurrentNewMember.IsEnabled = System.Convert.ToInt32(CreatedNewUserHashtable["is_enabled"]);
                            CurrentNewMember.IsProfile = System.Convert.ToInt32(CreatedNewUserHashtable["is_profile"]);
                            CurrentNewMember.UseEasyMode = System.Convert.ToInt32(CreatedNewUserHashtable["is_easy"]);
                            // Convert accepts numbers sent as strings or as boxed integers.
                            CurrentNewMember.MappingNumber = System.Convert.ToInt32(CreatedNewUserHashtable["mapping"]);
                            CurrentNewMember.Mapping = CreatedNewUserHashtable["mapping_hr"].ToString();
                            CurrentNewMember.Mapping1Number = System.Convert.ToInt32(CreatedNewUserHashtable["mapping1"]);
                            CurrentNewMember.Mapping2Number = System.Convert.ToInt32(CreatedNewUserHashtable["mapping2"]);
                            // Names for mappings 1 and 2 are worked out locally from the returned
                            // numbers.
                            CurrentNewMember.Mapping1 = CurrentNewMember.GetMappingName(CurrentNewMember.Mapping1Number);
                            CurrentNewMember.Mapping2 = CurrentNewMember.GetMappingName(CurrentNewMember.Mapping2Number);

                            #region Moderator
                            // The moderator is joined only for cloning roles 18 or 19 and a
                            // non-empty Moderator.
                            if (CloningUser.RoleNumber.Equals(18) || CloningUser.RoleNumber.Equals(19))
                            {
                                // Only moderator
                                if (CurrentNewMember.Moderator != "")
                                {
                                    // The result of AddModeratorToNewLogin does not change the
                                    // row's outcome.
                                    if (AddModeratorToNewLogin(CurrentNewMember, CurrentNewMember.Moderator).Equals(true))
                                    {
                                    }
                                }
                            }
                            #endregion
                            #endregion

                            // The new account is added to the shared user list. Moderator checks
                            // for later rows of the same batch then find it. The row leaves the
                            // list, so that OK after a failed row does not create it again.
                            NewMembersListView.Items.Remove(SingleUserItem);
                            // The object added here is the one refreshed from the server reply
                            // above.
                            MainForm.WebweaverUserList.Add(CurrentNewMember);

                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                            Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                            Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
                            // After this Close the flow leaves the try block and reaches the
                            // common success path, which sets OK and closes again.
                            Close();
                        }
                        else
                        {
                            #region Handle webservice error.
                            if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RETRY"))
                            {
                                // At this point add_user has succeeded and set_user has not, so
                                // the account is deleted before the row is created again.
                                Plugin.PluginClass.AdminForm.DeleteUser(CurrentNewMember);

                                // RETRY deletes the new account and creates the current row
                                // again. The other rows of the list are not touched.
                                CreateNewUserAsClone(SingleUserItem);
                                return;
                            }

                            // RESUME does nothing here and falls through; with no later match, the
                            // method reaches the success path and reports OK.
                            if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RESUME"))
                            {
                            }

                            // ERROR and FATAL after set_user delete the account created by
                            // add_user before telling the admin.
                            if (StringFromServer.GetParameterValueFromHashTable("result").Equals("ERROR"))
                            {
                                // DeleteUser is called with the object holding the login sent to
                                // add_user.
                                Plugin.PluginClass.AdminForm.DeleteUser(CurrentNewMember);

                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

                                // The server's error code is turned into a text by the error
                                // message class.
                                string ServerMessageError = (string)StringFromServer.GetParameterValueFromHashTable("error");
                                System.Windows.Forms.MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ServerMessageError), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                // None marks the row as failed, so OKButtonClick keeps the dialog
                                // open.
                                DialogResult = System.Windows.Forms.DialogResult.None;
                                Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                                return;
                            }

                            // FATAL here is handled like ERROR and also ends with None.
                            if (StringFromServer.GetParameterValueFromHashTable("result").Equals("FATAL"))
                            {
                                Plugin.PluginClass.AdminForm.DeleteUser(CurrentNewMember);

                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

                                string ServerMessageError = (string)StringFromServer.GetParameterValueFromHashTable("error");
                                System.Windows.Forms.MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ServerMessageError), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                DialogResult = System.Windows.Forms.DialogResult.None;
                                Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                                return;
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        #region Handle webservice error.
                        // add_user has not created an account yet, so no delete is needed before
                        // the repeat.
                        if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RETRY"))
                        {
                            // On RETRY after add_user, nothing has been created for this row
                            // yet, so only this row is created again.
                            CreateNewUserAsClone(SingleUserItem);
                            return;
                        }

                        // RESUME after add_user also falls through to the success path and reports
                        // OK.
                        if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RESUME"))
                        {
                        }

                        // ERROR sets None, while FATAL below sets Abort; OKButtonClick counts only
                        // None as a failed row.
                        if (StringFromServer.GetParameterValueFromHashTable("result").Equals("ERROR"))
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

                            string ServerMessageError = (string)StringFromServer.GetParameterValueFromHashTable("error");
                            System.Windows.Forms.MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ServerMessageError), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            DialogResult = System.Windows.Forms.DialogResult.None;
                            Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");

                            return;
                        }

                        // FATAL after add_user sets Abort, so the dialog can close even though
                        // this row was not created.
                        if (StringFromServer.GetParameterValueFromHashTable("result").Equals("FATAL"))
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

                            string ServerMessageError = (string)StringFromServer.GetParameterValueFromHashTable("error");
                            System.Windows.Forms.MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ServerMessageError), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            // The row stays in the list, because only a full success removes it.
                            DialogResult = System.Windows.Forms.DialogResult.Abort;
                            Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                            Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                            return;
                        }
                        #endregion
                    }
                    #endregion
                }
                catch (System.Exception ErrorString)
                {
                    // Any exception in building the batches or in the calls ends here, such as a
                    // reply that is not a Hashtable, and the row ends with Abort.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                    System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.ConnectionFailure.Text"), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                    Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                    // An aborting should not succeed, exit function.
                    DialogResult = System.Windows.Forms.DialogResult.Abort;

                    return;
                }
                #endregion
                // Common success path, reached after the set_user branch and after RESUME replies.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                // OK makes OKButtonClick treat the row as done.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                TextSource = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.AddNewMemberForm));
                Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
                Close();
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Adds a cloned user to groups or classes in which the cloning user is member.
        /// </summary>
        /// <param name="NewMemberLogin">Login name of new member.</param>
        /// <param name="GroupOrClassesList">List of groups or classes which cloning user is member.</param>
        /// <param name="GroupsOrClassesRightsList">List of rights which cloning user has in above's groups or classes.</param>
        /// <returns>Adding succeeded yes/no.</returns>
        private bool AddClonedUserToGroupOrClasses(string NewMemberLogin, System.Collections.ArrayList GroupOrClassesList, System.Collections.ArrayList GroupsOrClassesRightsList)
        {
            // Joins the new login to every given group or class with its own rights in one server
            // call and reports true, or false on ERROR, FATAL or an exception.
            Webweaver.HandleWebWeaverWebServiceResponseClass StringFromServer = null;

            try
            {
                #region Join new member to all groups or classes with the given rights in a single webservice call.

                #region Put webservice parameters in an array.
                string[][][] XmlParam = null;
                // The batch holds 2 + 3 × n blocks: set_session and set_options once, then
                // set_focus, join_user and set_user per group; two groups give 8 blocks, 2 to 4
                // for the first and 5 to 7 for the second.
                XmlParam = new string[2 + 3 * GroupOrClassesList.Count][][];
                XmlParam[0] = new string[2][];		// Create session
                XmlParam[1] = new string[2][];		// Set options

                XmlParam[0][0] = new string[2];
                XmlParam[0][0][0] = "method";
                XmlParam[0][0][1] = "set_session";
                XmlParam[0][1] = new string[2];
                XmlParam[0][1][0] = "session_id";
                XmlParam[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                XmlParam[1][0] = new string[2];
                XmlParam[1][0][0] = "method";
                XmlParam[1][0][1] = "set_options";
                XmlParam[1][1] = new string[2];
                XmlParam[1][1][0] = "output";
                XmlParam[1][1][1] = "serialized";

                // k walks the block index in steps of 3 while i walks the two lists.
                int k = 2;
                for (int i = 0; i <= GroupOrClassesList.Count - 1; i++)
                {
                    // Each group gets its own focus, so the join and the rights apply inside that
                    // group.
                    XmlParam[k] = new string[3][];	    // Set focus
                    XmlParam[k + 1] = new string[2][];	// Join user
                    XmlParam[k + 2] = new string[3][];	// Set user

                    XmlParam[k][0] = new string[2];
                    XmlParam[k][0][0] = "method";
                    XmlParam[k][0][1] = "set_focus";
                    XmlParam[k][1] = new string[2];
                    XmlParam[k][1][0] = "login";
                    // ToString on the list item gives the group login stored by
                    // CreateNewUserAsClone.
                    XmlParam[k][1][1] = GroupOrClassesList[i].ToString();
                    XmlParam[k][2] = new string[2];
                    XmlParam[k][2][0] = "object";
                    XmlParam[k][2][1] = "administration";


                    XmlParam[k + 1][0] = new string[2];
                    XmlParam[k + 1][0][0] = "method";
                    // join_user adds the new login to the focused group.
                    XmlParam[k + 1][0][1] = "join_user";
                    XmlParam[k + 1][1] = new string[2];
                    XmlParam[k + 1][1][0] = "login";
                    // The full login with domain is sent.
                    XmlParam[k + 1][1][1] = NewMemberLogin;


                    XmlParam[k + 2][0] = new string[2];
                    XmlParam[k + 2][0][0] = "method";
                    XmlParam[k + 2][0][1] = "set_user";
                    XmlParam[k + 2][1] = new string[2];
                    XmlParam[k + 2][1][0] = "login";
                    XmlParam[k + 2][1][1] = NewMemberLogin;

                    string MemberRights = "";
                    // Rights are read at the same index i as the group login, which pairs the two
                    // lists by position.
                    System.Collections.ArrayList MemberRightsList = (System.Collections.ArrayList)GroupsOrClassesRightsList[i];
                    for (int j = 0; j <= MemberRightsList.Count - 1; j++)
                    {
                        MemberRights = MemberRights + MemberRightsList[j].ToString() + ",";
                    }

                    // Rights 2 and 5 give '2,5'; an empty list gives ''.
                    MemberRights = MemberRights.TrimEnd(',');

                    XmlParam[k + 2][2] = new string[2];
                    XmlParam[k + 2][2][0] = "member_rights";
                    XmlParam[k + 2][2][1] = MemberRights;

                    // Step 3 moves to the next triple of blocks.
                    k = k + 3;
                }
                #endregion

                #region Call webservice and get response.
                Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
                // One call sends all groups, and one reply covers the whole batch.
                StringFromServer = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(XmlParam));
                #endregion

                #region Handle response.
                // On true, only the session id is stored and the method returns true.
                if (StringFromServer.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                }
                else
                {
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // On RETRY the whole batch is sent again with the refreshed session id.
                        // The result of that repeat is passed back.
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return AddClonedUserToGroupOrClasses(NewMemberLogin, GroupOrClassesList, GroupsOrClassesRightsList);
                    }

                    // RESUME stores the session id and then falls through to return true.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    }

                    // ERROR and FATAL store the session id before returning false, so later calls
                    // use the newest session.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

                        return false;
                    }

                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

                        return false;
                    }
                }
                #endregion
                #endregion
            }
            catch (System.Exception ErrorString)
            {
                // An exception, such as a failed cast of the reply or a short rights list, gives
                // false, and the caller then deletes the new account.
                return false;
            }

            // Reached on true, on RESUME and on any result string not handled above.
            return true;
        }

        /// <summary>
        /// Adds a cloned user to institutions in which the cloning user is member.
        /// </summary>
        /// <param name="NewUserLogin">Login name of new user.</param>
        /// <param name="AddUserToInstitutionsList">List of institutions which cloning user is member.</param>
        /// <param name="AddUserToInstitutionsRightsList">List of rights which cloning user has in above's institutions.</param>
        /// <returns>Adding succeeded yes/no.</returns>
        public bool AddClonedUserToInstitutions(string NewUserLogin, System.Collections.ArrayList AddUserToInstitutionsList, System.Collections.ArrayList AddUserToInstitutionsRightsList)
        {
            // Joins the new login to every given institution with its own rights in one server
            // call, in the same layout as the group join.
            Webweaver.HandleWebWeaverWebServiceResponseClass StringFromServer = null;

            try
            {
                #region Join new user to all institutions with the given rights in a single webservice call.

                #region Put webservice parameters in an array.
                string[][][] XmlParam = null;
                // Again 2 + 3 × n blocks; one institution gives 5 blocks, set_session,
                // set_options, set_focus, join_user and set_user.
                XmlParam = new string[2 + 3 * AddUserToInstitutionsList.Count][][];
                XmlParam[0] = new string[2][];		// Create session
                XmlParam[1] = new string[2][];		// Set options

                XmlParam[0][0] = new string[2];
                XmlParam[0][0][0] = "method";
                XmlParam[0][0][1] = "set_session";
                XmlParam[0][1] = new string[2];
                XmlParam[0][1][0] = "session_id";
                XmlParam[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                XmlParam[1][0] = new string[2];
                XmlParam[1][0][0] = "method";
                XmlParam[1][0][1] = "set_options";
                XmlParam[1][1] = new string[2];
                XmlParam[1][1][0] = "output";
                XmlParam[1][1][1] = "serialized";

                int k = 2;
                for (int i = 0; i <= AddUserToInstitutionsList.Count - 1; i++)
                {
                    XmlParam[k] = new string[3][];	// Set focus
                    XmlParam[k + 1] = new string[2][];	// Join user
                    XmlParam[k + 2] = new string[3][];	// Set user

                    XmlParam[k][0] = new string[2];
                    XmlParam[k][0][0] = "method";
                    XmlParam[k][0][1] = "set_focus";
                    XmlParam[k][1] = new string[2];
                    XmlParam[k][1][0] = "login";
                    // Each institution login is focused before the join.
                    XmlParam[k][1][1] = AddUserToInstitutionsList[i].ToString();
                    XmlParam[k][2] = new string[2];
                    XmlParam[k][2][0] = "object";
                    XmlParam[k][2][1] = "administration";


                    XmlParam[k + 1][0] = new string[2];
                    XmlParam[k + 1][0][0] = "method";
                    XmlParam[k + 1][0][1] = "join_user";
                    XmlParam[k + 1][1] = new string[2];
                    XmlParam[k + 1][1][0] = "login";
                    XmlParam[k + 1][1][1] = NewUserLogin;


                    XmlParam[k + 2][0] = new string[2];
                    XmlParam[k + 2][0][0] = "method";
                    XmlParam[k + 2][0][1] = "set_user";
                    XmlParam[k + 2][1] = new string[2];
                    XmlParam[k + 2][1][0] = "login";
                    XmlParam[k + 2][1][1] = NewUserLogin;

                    string MemberRights = "";
                    // Rights are taken by the same index as the institution, pairing the two lists
                    // by position.
                    System.Collections.ArrayList MemberRightsList = (System.Collections.ArrayList)AddUserToInstitutionsRightsList[i];
                    for (int j = 0; j <= MemberRightsList.Count - 1; j++)
                    {
                        MemberRights = MemberRights + MemberRightsList[j].ToString() + ",";
                    }

                    MemberRights = MemberRights.TrimEnd(',');

                    XmlParam[k + 2][2] = new string[2];
                    XmlParam[k + 2][2][0] = "member_rights";
                    XmlParam[k + 2][2][1] = MemberRights;

                    k = k + 3;
                }
                #endregion

                #region Call webservice and get response.
                Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
                // One call and one reply cover all institutions.
                StringFromServer = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(XmlParam));
                #endregion

                #region Handle response.
                // true stores the new session id.
                if (StringFromServer.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                }
                else
                {
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                        // RETRY sends the whole batch again. Its result is passed back.
                        return AddClonedUserToInstitutions(NewUserLogin, AddUserToInstitutionsList, AddUserToInstitutionsRightsList);
                    }

                    // RESUME stores the session id and falls through to return true.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    }

                    // ERROR and FATAL also store the session id before returning false.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

                        return false;
                    }

                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

                        return false;
                    }
                }
                #endregion
                #endregion
            }
            catch (System.Exception ErrorString)
            {
                // Any exception gives false, which makes CreateNewUserAsClone delete the new
                // account.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets/unsets the automatic generation of user passwords.
        /// </summary>
        private void AutomaticPasswordCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            // Turning automatic passwords on replaces the password of every row, typed ones
            // included.
            if (AutomaticPasswordCheckBox.Checked.Equals(true))
            {
                for (int i = 0; i <= NewMembersListView.Items.Count - 1; i++)
                {
                    System.Windows.Forms.ListViewItem CurrentUserItem = NewMembersListView.Items[i];
                    CurrentUserItem.SubItems[2].Text = OwnPasswordGeneratorClass.GeneratePassword(8);
                }
            }
            else
            {
                // Turning it off blanks every password, so each row needs a new password through
                // Change before OK.
                for (int i = 0; i <= NewMembersListView.Items.Count - 1; i++)
                {
                    System.Windows.Forms.ListViewItem CurrentUserItem = NewMembersListView.Items[i];
                    CurrentUserItem.SubItems[2].Text = "";
                }
            }
        }

        /// <summary>
        /// Changes a user choosen out of the list.
        /// </summary>
        private void ChangeNewUserButtonClick(object sender, System.EventArgs e)
        {
            if (NewMembersListView.SelectedItems.Count.Equals(0))
            {
            }
            else
            {
                // MultiSelect is off, so index 0 is the single selected row.
                System.Windows.Forms.ListViewItem SelectedItem = NewMembersListView.SelectedItems[0];

                #region Change user login parameters with dialog box and save them
                // The dialog opens with the row's current login, name and password and the
                // automatic-password setting.
                NewCloneUserForm CurrentNewCloneUser = new NewCloneUserForm(SelectedItem.SubItems[0].Text, SelectedItem.SubItems[1].Text, SelectedItem.SubItems[2].Text, AutomaticPasswordCheckBox.Checked);

                if (CurrentNewCloneUser.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
                {
                    SelectedItem.SubItems[0].Text = CurrentNewCloneUser.LoginTextBox.Text;
                    SelectedItem.SubItems[1].Text = CurrentNewCloneUser.NameTextBox.Text;

                    // With automatic passwords on, the generated password in the row is kept and
                    // only login and name change.
                    if (AutomaticPasswordCheckBox.Checked.Equals(false))
                    {
                        SelectedItem.SubItems[2].Text = CurrentNewCloneUser.PasswordTextBox.Text;
                    }
                }
                #endregion
                // Focus goes back to the list so the row can be worked on further from the
                // keyboard.
                NewMembersListView.Focus();
            }
        }

        /// <summary>
        /// Pastes data out of the clipboard into the listview.
        /// </summary>
        private void InsertIntoToolStripMenuItemClick(object sender, System.EventArgs e)
        {
            // Clipboard.GetText returns an empty string when the clipboard holds no text, which
            // the next test catches.
            string ClipboardContent = Clipboard.GetText();

            // An empty clipboard adds nothing.
            if (ClipboardContent.Equals(""))
            {
            }
            else
            {
                // Lines are split on '\n' only; a '\r' from Windows line ends stays at the line
                // end and is removed by Trim on the last cell.
                string[] EachLogin = ClipboardContent.Split('\n');
                for (int i = 0; i <= EachLogin.Length - 1; i++)
                {
                    if (!EachLogin[i].Trim().Equals(""))
                    {
                        // Cells are split on tabs: 'abc', tab, 'N1' gives login 'abc' and name
                        // 'N1'.
                        string[] LoginString = EachLogin[i].Split('\t');

                        // Split returns at least one element, so this test holds for every line
                        // that reaches it.
                        if (LoginString.Length > 0)
                        {
                            string[] Output = new string[3];

                            // Only the first three cells are used; any further columns are
                            // dropped.
                            for (int j = 0; j <= 2; j++)
                            {
                                // Missing columns stay null. A line holding only a login gives a
                                // row with empty name, and empty password unless generated.
                                if (!(LoginString.Length < j + 1))
                                {
                                    // Each cell is trimmed, which also removes a trailing '\r'.
                                    Output[j] = LoginString[j].Trim();
                                }
                            }

                            // With automatic passwords on, each pasted row gets a generated
                            // password, like rows entered with the dialog.
                            if (AutomaticPasswordCheckBox.Checked.Equals(true))
                            {
                                // A generated password replaces any pasted one.
                                Output[2] = OwnPasswordGeneratorClass.GeneratePassword(8);
                            }

                            // The row is appended at the end of the list, after the rows already
                            // there.
                            System.Windows.Forms.ListViewItem NewMemberItem = new System.Windows.Forms.ListViewItem(Output);
                            NewMembersListView.Items.Add(NewMemberItem);
                        }
                    }
                }
            }
        }
        #endregion
        
		
        #region Keyadmin
        /// <summary>
        /// Adds new member data when CTRL+V is pressed
        /// </summary>
        /// <param name="Sender">Sender.</param>
        /// <param name="EvArgs">Event arguments.</param>
        private void NewMembersListViewKeyDown(object Sender, System.Windows.Forms.KeyEventArgs EvArgs)
        {
            // Ctrl+V with further modifiers such as Shift also matches, since only Control and
            // KeyCode are tested.
            if (EvArgs.Control.Equals(true) && EvArgs.KeyCode.Equals(System.Windows.Forms.Keys.V))
            {
                // The paste handler does not use its event arguments, so new empty arguments are
                // enough.
                InsertIntoToolStripMenuItemClick(Sender, new EventArgs());
            }
        }
        #endregion

        #region More functions
        /// <summary>
        /// Adds a moderator to a new login. One moderator can only be moderator for several many logins. As the moderator is also a member,
        /// the moderators must receive not only moderator rights, but also member rights in the Moderator Login.
        /// </summary>
        /// <param name="NewGroupOrClass">UserClass instance which will be the cloned user in class given above.</param>
        /// <param name="ModeratorLogin">New moderator's entered login.</param>
        /// <returns>Process succeeded yes/no.</returns>
        private bool AddModeratorToNewLogin(WebweaverUserClass NewGroupOrClass, string ModeratorLogin)
        {
            // Joins ModeratorLogin as a member of the new login and then sets its rights there;
            // returns true once the join succeeded.
            Webweaver.HandleWebWeaverWebServiceResponseClass StringFromServer = null;

            try
            {
                #region Put webservice parameters in an array.
                string[][][] XmlParam = null;
                // A four-block batch: session, options, focus on the new login, join_user for the
                // moderator login.
                XmlParam = new string[4][][];
                XmlParam[0] = new string[2][];		// Create session
                XmlParam[1] = new string[2][];		// Set options
                XmlParam[2] = new string[3][];		// Set focus
                XmlParam[3] = new string[2][];		// Join user

                XmlParam[0][0] = new string[2];
                XmlParam[0][0][0] = "method";
                XmlParam[0][0][1] = "set_session";
                XmlParam[0][1] = new string[2];
                XmlParam[0][1][0] = "session_id";
                XmlParam[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                XmlParam[1][0] = new string[2];
                XmlParam[1][0][0] = "method";
                XmlParam[1][0][1] = "set_options";
                XmlParam[1][1] = new string[2];
                XmlParam[1][1][0] = "output";
                XmlParam[1][1][1] = "serialized";

                #region Parameters
                XmlParam[2][0] = new string[2];
                XmlParam[2][0][0] = "method";
                XmlParam[2][0][1] = "set_focus";
                XmlParam[2][1] = new string[2];
                XmlParam[2][1][0] = "login";
                // The focus is the new account itself, so the moderator becomes a member of the
                // new login.
                XmlParam[2][1][1] = NewGroupOrClass.Login;
                XmlParam[2][2] = new string[2];
                XmlParam[2][2][0] = "object";
                XmlParam[2][2][1] = "administration";

                XmlParam[3][0] = new string[2];
                XmlParam[3][0][0] = "method";
                XmlParam[3][0][1] = "join_user";
                XmlParam[3][1] = new string[2];
                XmlParam[3][1][0] = "login";
                // The moderator login is sent as entered or as copied from the cloning user.
                XmlParam[3][1][1] = ModeratorLogin;
                #endregion
                #endregion

                #region Call webservice and get response.
                Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
                StringFromServer = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(XmlParam));
                #endregion

                #region Handle response.
                // On true the session id is stored before the follow-up call, which needs it.
                if (StringFromServer.GetParameterValueFromHashTable("result").Equals(true))
                {
                    #region Save session id for followup calls.
                    string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    #endregion
                    // SetRightsForModerator sets the moderator's member rights in the new login;
                    // its result is not passed on.
                    SetRightsForModerator(NewGroupOrClass, ModeratorLogin);
                    return true;
                }
                else
                {
                    #region Handle webservice error.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // RETRY repeats the whole call without a limit and returns its result.
                        return AddModeratorToNewLogin(NewGroupOrClass, ModeratorLogin);
                    }

                    // RESUME is handled like RETRY here.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        return AddModeratorToNewLogin(NewGroupOrClass, ModeratorLogin);
                    }

                    // ERROR and FATAL give false without a message to the admin.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        return false;
                    }

                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        return false;
                    }
                    #endregion
                }
                #endregion
            }
            catch (System.Exception ErrorString)
            {
                #region Declarations
                // On an exception the cursor is reset and a connection message is shown.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                Webweaver.WebweaverResourcesClass TextSource = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.AddNewMemberForm));
                #endregion

                System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.ConnectionFailure.Text"), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                // DialogResult is set to None before returning false.
                DialogResult = System.Windows.Forms.DialogResult.None;

                // An aborting should not succeed, exit function.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the rights in the moderlogin for a moderator which is a new member. First it gets the rights in a selected login.
        /// Then it sets the rights in the new mod login.
        /// </summary>
        private bool SetRightsForModerator(WebweaverUserClass NewGroupOrClass, string ModeratorLogin)
        {
            // ModeratorLoginMemberRights holds the comma-joined rights sent with set_user.
            string ModeratorLoginMemberRights = "";

            // With an own moderator, the rights are the maximum base rights listed for the new
            // account's role number; otherwise the moderator's member rights in the cloning user's
            // login are read from the server.
            if (SetNewModeratorCheckBox.Checked.Equals(true))
            {
                #region Get max rights
                System.Collections.ArrayList MaxBaseRightsList = new System.Collections.ArrayList();

                // If several entries share the role number, the last one wins; with none, the list
                // stays empty and an empty rights string is sent.
                for (int i = 0; i <= WebweaverUserClass.MaxBaseRightsArrayList.Count - 1; i++)
                {
                    MaxBaseRightsEntryClass MaxBaseRightsEntry = (MaxBaseRightsEntryClass)WebweaverUserClass.MaxBaseRightsArrayList[i];

                    if (MaxBaseRightsEntry.type.Equals(NewGroupOrClass.RoleNumber))
                    {
                        // Clone gives a shallow copy of the list, so the shared static entry is
                        // left as it is.
                        MaxBaseRightsList = (System.Collections.ArrayList)MaxBaseRightsEntry.MaxBaseRightsArrayList.Clone();
                    }
                }

                for (int i = 0; i <= MaxBaseRightsList.Count - 1; i++)
                {
                    ModeratorLoginMemberRights = ModeratorLoginMemberRights + MaxBaseRightsList[i].ToString() + ",";
                }

                // Rights 3 and 9 give '3,9'.
                ModeratorLoginMemberRights = ModeratorLoginMemberRights.TrimEnd(',');
                #endregion
            }
            else
            {
                // Offset 0 starts the user listing at its beginning; GetMemberRightsInGroupOrClass
                // follows RESUME offsets by itself.
                ModeratorLoginMemberRights = GetMemberRightsInGroupOrClass(ModeratorLogin, CloningUser.Login, 0);
            }


            Webweaver.HandleWebWeaverWebServiceResponseClass StringFromServer = null;

            try
            {
                #region Put webservice parameters in an array.
                string[][][] XmlParam = null;
                XmlParam = new string[4][][];
                XmlParam[0] = new string[2][];		// Create session
                XmlParam[1] = new string[2][];		// Set options
                XmlParam[2] = new string[3][];		// Set focus
                XmlParam[3] = new string[3][];		// Set user

                XmlParam[0][0] = new string[2];
                XmlParam[0][0][0] = "method";
                XmlParam[0][0][1] = "set_session";
                XmlParam[0][1] = new string[2];
                XmlParam[0][1][0] = "session_id";
                XmlParam[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                XmlParam[1][0] = new string[2];
                XmlParam[1][0][0] = "method";
                XmlParam[1][0][1] = "set_options";
                XmlParam[1][1] = new string[2];
                XmlParam[1][1][0] = "output";
                XmlParam[1][1][1] = "serialized";

                #region Parameters
                XmlParam[2][0] = new string[2];
                XmlParam[2][0][0] = "method";
                XmlParam[2][0][1] = "set_focus";
                XmlParam[2][1] = new string[2];
                XmlParam[2][1][0] = "login";
                // The focus is the new login, where the moderator was just joined.
                XmlParam[2][1][1] = NewGroupOrClass.Login;
                XmlParam[2][2] = new string[2];
                XmlParam[2][2][0] = "object";
                XmlParam[2][2][1] = "administration";

                XmlParam[3][0] = new string[2];
                XmlParam[3][0][0] = "method";
                XmlParam[3][0][1] = "set_user";
                XmlParam[3][1] = new string[2];
                XmlParam[3][1][0] = "login";
                // set_user addresses the moderator's membership in the focused login.
                XmlParam[3][1][1] = ModeratorLogin;
                XmlParam[3][2] = new string[2];
                XmlParam[3][2][0] = "member_rights";
                // An empty string is sent when no rights were found.
                XmlParam[3][2][1] = ModeratorLoginMemberRights;
                #endregion
                #endregion

                #region Call webservice and get response.
                Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
                StringFromServer = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(XmlParam));
                #endregion

                #region Handle response.
                // On true the session id is stored and the method returns true.
                if (StringFromServer.GetParameterValueFromHashTable("result").Equals(true))
                {
                    #region Save session id for followup calls.
                    string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    #endregion

                    return true;
                }
                else
                {
                    #region Handle webservice error.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // RETRY repeats without a limit and returns the result of the repeat.
                        return SetRightsForModerator(NewGroupOrClass, ModeratorLogin);
                    }

                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        return SetRightsForModerator(NewGroupOrClass, ModeratorLogin);
                    }

                    // ERROR and FATAL give false.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        return false;
                    }

                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        return false;
                    }
                    #endregion
                }
                #endregion
            }
            catch (System.Exception ErrorString)
            {
                #region Declarations
                // On an exception the cursor is reset and a connection message is shown.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                Webweaver.WebweaverResourcesClass TextSource = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.AddNewMemberForm));
                #endregion

                System.Windows.Forms.MessageBox.Show(TextSource.GetString("Admin.ConnectionFailure.Text"), TextSource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                Plugin.PluginClass.AdminForm.MainStatusBar.Text = TextSource.GetString("Admin.Ready.Text");
                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                DialogResult = System.Windows.Forms.DialogResult.None;

                // An aborting should not succeed, exit function.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets member rights in a single user for a single group or class.
        /// </summary>
        /// <param name="MemberLogin">Member's login.</param>
        /// <param name="GroupOrClassLogin">Group or class login in which member existis.</param>
        /// <param name="Offset">Offset.</param>
        /// <returns>string with rights; empty string on error</returns>
        private string GetMemberRightsInGroupOrClass(string MemberLogin, string GroupOrClassLogin, int Offset)
        {
            // Searches the users of GroupOrClassLogin page by page for MemberLogin and returns
            // that user's comma-joined member rights, or '' when not found or on error.
            Webweaver.HandleWebWeaverWebServiceResponseClass StringFromServer = null;

            try
            {
                #region Put webservice parameters in an array.
                string[][][] XmlParam = null;
                // A four-block batch: session, options, focus on GroupOrClassLogin, get_users from
                // Offset.
                XmlParam = new string[4][][];
                XmlParam[0] = new string[2][];		// Create session
                XmlParam[1] = new string[2][];		// Set options
                XmlParam[2] = new string[3][];		// Set focus
                XmlParam[3] = new string[2][];		// Get users

                XmlParam[0][0] = new string[2];
                XmlParam[0][0][0] = "method";
                XmlParam[0][0][1] = "set_session";
                XmlParam[0][1] = new string[2];
                XmlParam[0][1][0] = "session_id";
                XmlParam[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                XmlParam[1][0] = new string[2];
                XmlParam[1][0][0] = "method";
                XmlParam[1][0][1] = "set_options";
                XmlParam[1][1] = new string[2];
                XmlParam[1][1][0] = "output";
                XmlParam[1][1][1] = "serialized";

                #region Parameters
                XmlParam[2][0] = new string[2];
                XmlParam[2][0][0] = "method";
                XmlParam[2][0][1] = "set_focus";
                XmlParam[2][1] = new string[2];
                XmlParam[2][1][0] = "login";
                // The focus decides whose user list get_users returns.
                XmlParam[2][1][1] = GroupOrClassLogin;
                XmlParam[2][2] = new string[2];
                XmlParam[2][2][0] = "object";
                XmlParam[2][2][1] = "administration";

                XmlParam[3][0] = new string[2];
                XmlParam[3][0][0] = "method";
                XmlParam[3][0][1] = "get_users";
                XmlParam[3][1] = new string[2];
                XmlParam[3][1][0] = "offset";
                // The offset goes as a decimal string; 0 starts at the beginning.
                XmlParam[3][1][1] = Offset.ToString();
                #endregion
                #endregion

                #region Call webservice and get response.
                Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
                StringFromServer = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(XmlParam));
                #endregion

                #region Handle response.
                if (StringFromServer.GetParameterValueFromHashTable("result").Equals(true))
                {
                    #region Save session id for followup calls.
                    string SessionId = (string)StringFromServer.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    #endregion

                    // The users value is a list of Hashtables, one per user.
                    System.Collections.ArrayList AllUserList = (System.Collections.ArrayList)StringFromServer.GetParameterValueFromHashTable("users");

                    for (int i = 0; i <= AllUserList.Count - 1; i++)
                    {
                        System.Collections.Hashtable CurrentUser = (System.Collections.Hashtable)AllUserList[i];
                        // Each table is wrapped only to read Login; the rights are read from the
                        // raw table.
                        WebweaverUserClass CurrentNewUser = new WebweaverUserClass(CurrentUser);

                        // The login match is exact and case-sensitive.
                        if (CurrentNewUser.Login.Equals(MemberLogin))
                        {
                            System.Collections.ArrayList MemberRightsAsArrayList = (System.Collections.ArrayList)CurrentUser["member_rights"];
                            string MemberRights = "";

                            for (int j = 0; j <= MemberRightsAsArrayList.Count - 1; j++)
                            {
                                MemberRights = MemberRights + MemberRightsAsArrayList[j].ToString() + ",";
                            }

                            // Rights 1 and 2 give '1,2'.
                            MemberRights = MemberRights.TrimEnd(',');

                            return MemberRights;
                        }
                    }
                }
                else
                {
                    #region Handle webservice error.
                    // RETRY repeats the call with the same offset.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        return GetMemberRightsInGroupOrClass(MemberLogin, GroupOrClassLogin, Offset);
                    }

                    // RESUME means a partial page: the page is searched first, and if the login is
                    // not on it, the call repeats from the offset the server returned.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        int ResumeOffset = 0;

                        System.Collections.ArrayList AllUserList = (System.Collections.ArrayList)StringFromServer.GetParameterValueFromHashTable("users");

                        for (int i = 0; i <= AllUserList.Count - 1; i++)
                        {
                            System.Collections.Hashtable CurrentUser = (System.Collections.Hashtable)AllUserList[i];
                            WebweaverUserClass CurrentNewUser = new WebweaverUserClass(CurrentUser);

                            if (CurrentNewUser.Login.Equals(MemberLogin))
                            {
                                System.Collections.ArrayList MemberRightsAsArrayList = (System.Collections.ArrayList)CurrentUser["member_rights"];
                                string MemberRights = "";

                                for (int j = 0; j <= MemberRightsAsArrayList.Count - 1; j++)
                                {
                                    MemberRights = MemberRights + MemberRightsAsArrayList[j].ToString() + ",";
                                }

                                MemberRights = MemberRights.TrimEnd(',');

                                return MemberRights;
                            }
                        }

                        // The next call starts where the server says; an offset of 50 in the reply
                        // makes the next request start at 50.
                        ResumeOffset = System.Convert.ToInt32(StringFromServer.GetParameterValueFromHashTable("offset"));
                        return GetMemberRightsInGroupOrClass(MemberLogin, GroupOrClassLogin, ResumeOffset);
                    }

                    // ERROR and FATAL give an empty string, the same value as a login that was not
                    // found.
                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        return "";
                    }

                    if (StringFromServer.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        return "";
                    }
                    #endregion
                }
                #endregion

                // A complete page without the login also gives ''.
                return "";
            }
            catch (System.Exception ErrorString)
            {
                // An exception, such as a missing users list, gives ''.
                return "";
            }
        }

        /// <summary>
        /// En-/disables a stringbox for entering the institution's administrator.
        /// </summary>
        private void SetNewModeratorCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            // Label and text box follow the check; the box keeps its text when disabled, but it is
            // read only while the check is set.
            if (SetNewModeratorCheckBox.Checked.Equals(true))
            {
                ModeratorLabel.Enabled = true;
                ModeratorTextBox.Enabled = true;
            }
            else
            {
                ModeratorLabel.Enabled = false;
                ModeratorTextBox.Enabled = false;
            }
        }
        #endregion

        #region Winform Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components exists only after InitializeComponent and holds the context menu strip.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // base.Dispose also disposes the form's child controls.
            base.Dispose(disposing);
        }
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.RoleLabel = new System.Windows.Forms.Label();
            this.RoleTextBox = new System.Windows.Forms.TextBox();
            this.MappingLabel = new System.Windows.Forms.Label();
            this.MappingATextBox = new System.Windows.Forms.TextBox();
            this.MappingBLabel = new System.Windows.Forms.Label();
            this.MappingBTextBox = new System.Windows.Forms.TextBox();
            this.MemberOfGroupBox = new System.Windows.Forms.GroupBox();
            this.MemberOfListBox = new System.Windows.Forms.CheckedListBox();
            this.CloningUserGroupBox = new System.Windows.Forms.GroupBox();
            this.NewMembersGroupBox = new System.Windows.Forms.GroupBox();
            this.ModeratorLabel = new System.Windows.Forms.Label();
            this.ModeratorTextBox = new System.Windows.Forms.TextBox();
            this.SetNewModeratorCheckBox = new System.Windows.Forms.CheckBox();
            this.ChangeNewUserButton = new System.Windows.Forms.Button();
            this.DeleteUserButton = new System.Windows.Forms.Button();
            this.NewMemberButton = new System.Windows.Forms.Button();
            this.AutomaticPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.NewMembersListView = new System.Windows.Forms.ListView();
            this.LoginColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.PasswordColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.MainContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InsertIntoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MemberOfGroupBox.SuspendLayout();
            this.CloningUserGroupBox.SuspendLayout();
            this.NewMembersGroupBox.SuspendLayout();
            this.MainContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // RoleLabel
            // 
            this.RoleLabel.Location = new System.Drawing.Point(6, 16);
            this.RoleLabel.Name = "RoleLabel";
            this.RoleLabel.Size = new System.Drawing.Size(109, 23);
            this.RoleLabel.TabIndex = 1;
            this.RoleLabel.Text = "Rolle";
            this.RoleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RoleTextBox
            // 
            this.RoleTextBox.BackColor = System.Drawing.Color.LightGray;
            this.RoleTextBox.Location = new System.Drawing.Point(121, 19);
            this.RoleTextBox.Name = "RoleTextBox";
            this.RoleTextBox.ReadOnly = true;
            this.RoleTextBox.Size = new System.Drawing.Size(183, 20);
            this.RoleTextBox.TabIndex = 2;
            this.RoleTextBox.TabStop = false;
            // 
            // MappingLabel
            // 
            this.MappingLabel.Location = new System.Drawing.Point(6, 50);
            this.MappingLabel.Name = "MappingLabel";
            this.MappingLabel.Size = new System.Drawing.Size(109, 23);
            this.MappingLabel.TabIndex = 3;
            this.MappingLabel.Text = "Zuordnung A";
            // 
            // MappingATextBox
            // 
            this.MappingATextBox.BackColor = System.Drawing.Color.LightGray;
            this.MappingATextBox.Location = new System.Drawing.Point(121, 50);
            this.MappingATextBox.Name = "MappingATextBox";
            this.MappingATextBox.ReadOnly = true;
            this.MappingATextBox.Size = new System.Drawing.Size(183, 20);
            this.MappingATextBox.TabIndex = 4;
            this.MappingATextBox.TabStop = false;
            // 
            // MappingBLabel
            // 
            this.MappingBLabel.Location = new System.Drawing.Point(6, 82);
            this.MappingBLabel.Name = "MappingBLabel";
            this.MappingBLabel.Size = new System.Drawing.Size(100, 23);
            this.MappingBLabel.TabIndex = 5;
            this.MappingBLabel.Text = "Zuordnung B";
            // 
            // MappingBTextBox
            // 
            this.MappingBTextBox.BackColor = System.Drawing.Color.LightGray;
            this.MappingBTextBox.Location = new System.Drawing.Point(121, 79);
            this.MappingBTextBox.Name = "MappingBTextBox";
            this.MappingBTextBox.ReadOnly = true;
            this.MappingBTextBox.Size = new System.Drawing.Size(183, 20);
            this.MappingBTextBox.TabIndex = 6;
            this.MappingBTextBox.TabStop = false;
            // 
            // MemberOfGroupBox
            // 
            this.MemberOfGroupBox.Controls.Add(this.MemberOfListBox);
            this.MemberOfGroupBox.Location = new System.Drawing.Point(6, 108);
            this.MemberOfGroupBox.Name = "MemberOfGroupBox";
            this.MemberOfGroupBox.Size = new System.Drawing.Size(298, 125);
            this.MemberOfGroupBox.TabIndex = 7;
            this.MemberOfGroupBox.TabStop = false;
            this.MemberOfGroupBox.Text = "Weitere Mitgliedschaften (außer aktuelle Institution)";
            // 
            // MemberOfListBox
            // 
            this.MemberOfListBox.FormattingEnabled = true;
            this.MemberOfListBox.Location = new System.Drawing.Point(6, 19);
            this.MemberOfListBox.Name = "MemberOfListBox";
            this.MemberOfListBox.Size = new System.Drawing.Size(281, 94);
            this.MemberOfListBox.TabIndex = 0;
            // 
            // CloningUserGroupBox
            // 
            this.CloningUserGroupBox.Controls.Add(this.RoleLabel);
            this.CloningUserGroupBox.Controls.Add(this.MemberOfGroupBox);
            this.CloningUserGroupBox.Controls.Add(this.RoleTextBox);
            this.CloningUserGroupBox.Controls.Add(this.MappingBTextBox);
            this.CloningUserGroupBox.Controls.Add(this.MappingLabel);
            this.CloningUserGroupBox.Controls.Add(this.MappingBLabel);
            this.CloningUserGroupBox.Controls.Add(this.MappingATextBox);
            this.CloningUserGroupBox.Location = new System.Drawing.Point(368, 12);
            this.CloningUserGroupBox.Name = "CloningUserGroupBox";
            this.CloningUserGroupBox.Size = new System.Drawing.Size(316, 239);
            this.CloningUserGroupBox.TabIndex = 2;
            this.CloningUserGroupBox.TabStop = false;
            this.CloningUserGroupBox.Text = "Mitgliedseinstellungen";
            // 
            // NewMembersGroupBox
            // 
            this.NewMembersGroupBox.Controls.Add(this.ModeratorLabel);
            this.NewMembersGroupBox.Controls.Add(this.ModeratorTextBox);
            this.NewMembersGroupBox.Controls.Add(this.SetNewModeratorCheckBox);
            this.NewMembersGroupBox.Controls.Add(this.ChangeNewUserButton);
            this.NewMembersGroupBox.Controls.Add(this.DeleteUserButton);
            this.NewMembersGroupBox.Controls.Add(this.NewMemberButton);
            this.NewMembersGroupBox.Controls.Add(this.AutomaticPasswordCheckBox);
            this.NewMembersGroupBox.Controls.Add(this.NewMembersListView);
            this.NewMembersGroupBox.Location = new System.Drawing.Point(12, 12);
            this.NewMembersGroupBox.Name = "NewMembersGroupBox";
            this.NewMembersGroupBox.Size = new System.Drawing.Size(350, 239);
            this.NewMembersGroupBox.TabIndex = 1;
            this.NewMembersGroupBox.TabStop = false;
            this.NewMembersGroupBox.Text = "Neue Mitglieder";
            // 
            // ModeratorLabel
            // 
            this.ModeratorLabel.Enabled = false;
            this.ModeratorLabel.Location = new System.Drawing.Point(21, 169);
            this.ModeratorLabel.Name = "ModeratorLabel";
            this.ModeratorLabel.Size = new System.Drawing.Size(71, 23);
            this.ModeratorLabel.TabIndex = 3;
            this.ModeratorLabel.Text = "Moderator";
            this.ModeratorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ModeratorTextBox
            // 
            this.ModeratorTextBox.Enabled = false;
            this.ModeratorTextBox.Location = new System.Drawing.Point(98, 169);
            this.ModeratorTextBox.Name = "ModeratorTextBox";
            this.ModeratorTextBox.Size = new System.Drawing.Size(241, 20);
            this.ModeratorTextBox.TabIndex = 4;
            // 
            // SetNewModeratorCheckBox
            // 
            this.SetNewModeratorCheckBox.Location = new System.Drawing.Point(6, 148);
            this.SetNewModeratorCheckBox.Name = "SetNewModeratorCheckBox";
            this.SetNewModeratorCheckBox.Size = new System.Drawing.Size(333, 24);
            this.SetNewModeratorCheckBox.TabIndex = 2;
            this.SetNewModeratorCheckBox.Text = "Moderator selbst definieren";
            this.SetNewModeratorCheckBox.UseVisualStyleBackColor = true;
            this.SetNewModeratorCheckBox.CheckedChanged += new System.EventHandler(this.SetNewModeratorCheckBoxCheckedChanged);
            // 
            // ChangeNewUserButton
            // 
            this.ChangeNewUserButton.Enabled = false;
            this.ChangeNewUserButton.Location = new System.Drawing.Point(118, 210);
            this.ChangeNewUserButton.Name = "ChangeNewUserButton";
            this.ChangeNewUserButton.Size = new System.Drawing.Size(99, 23);
            this.ChangeNewUserButton.TabIndex = 6;
            this.ChangeNewUserButton.Text = "Ändern";
            this.ChangeNewUserButton.UseVisualStyleBackColor = true;
            this.ChangeNewUserButton.Click += new System.EventHandler(this.ChangeNewUserButtonClick);
            // 
            // DeleteUserButton
            // 
            this.DeleteUserButton.Enabled = false;
            this.DeleteUserButton.Location = new System.Drawing.Point(247, 210);
            this.DeleteUserButton.Name = "DeleteUserButton";
            this.DeleteUserButton.Size = new System.Drawing.Size(92, 23);
            this.DeleteUserButton.TabIndex = 7;
            this.DeleteUserButton.Text = "Löschen";
            this.DeleteUserButton.UseVisualStyleBackColor = true;
            this.DeleteUserButton.Click += new System.EventHandler(this.DeleteUserButtonClick);
            // 
            // NewMemberButton
            // 
            this.NewMemberButton.Location = new System.Drawing.Point(6, 210);
            this.NewMemberButton.Name = "NewMemberButton";
            this.NewMemberButton.Size = new System.Drawing.Size(87, 23);
            this.NewMemberButton.TabIndex = 5;
            this.NewMemberButton.Text = "Neu";
            this.NewMemberButton.UseVisualStyleBackColor = true;
            this.NewMemberButton.Click += new System.EventHandler(this.NewMemberButtonClick);
            // 
            // AutomaticPasswordCheckBox
            // 
            this.AutomaticPasswordCheckBox.Location = new System.Drawing.Point(6, 127);
            this.AutomaticPasswordCheckBox.Name = "AutomaticPasswordCheckBox";
            this.AutomaticPasswordCheckBox.Size = new System.Drawing.Size(284, 24);
            this.AutomaticPasswordCheckBox.TabIndex = 1;
            this.AutomaticPasswordCheckBox.Text = "Passwörter automatisch generieren";
            this.AutomaticPasswordCheckBox.UseVisualStyleBackColor = true;
            this.AutomaticPasswordCheckBox.CheckedChanged += new System.EventHandler(this.AutomaticPasswordCheckBoxCheckedChanged);
            // 
            // NewMembersListView
            // 
            this.NewMembersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.LoginColumnHeader,
            this.NameColumnHeader,
            this.PasswordColumnHeader});
            this.NewMembersListView.ContextMenuStrip = this.MainContextMenuStrip;
            this.NewMembersListView.GridLines = true;
            this.NewMembersListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.NewMembersListView.Location = new System.Drawing.Point(6, 16);
            this.NewMembersListView.MultiSelect = false;
            this.NewMembersListView.Name = "NewMembersListView";
            this.NewMembersListView.Size = new System.Drawing.Size(333, 102);
            this.NewMembersListView.TabIndex = 0;
            this.NewMembersListView.UseCompatibleStateImageBehavior = false;
            this.NewMembersListView.View = System.Windows.Forms.View.Details;
            this.NewMembersListView.SelectedIndexChanged += new System.EventHandler(this.NewMembersListViewSelectedIndexChanged);
            // 
            // LoginColumnHeader
            // 
            this.LoginColumnHeader.Text = "Login";
            this.LoginColumnHeader.Width = 120;
            // 
            // NameColumnHeader
            // 
            this.NameColumnHeader.Text = "Name";
            this.NameColumnHeader.Width = 120;
            // 
            // PasswordColumnHeader
            // 
            this.PasswordColumnHeader.Text = "Passwort";
            this.PasswordColumnHeader.Width = 68;
            // 
            // MainContextMenuStrip
            // 
            this.MainContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertIntoToolStripMenuItem});
            this.MainContextMenuStrip.Name = "MainContextMenuStrip";
            this.MainContextMenuStrip.Size = new System.Drawing.Size(128, 26);
            // 
            // InsertIntoToolStripMenuItem
            // 
            this.InsertIntoToolStripMenuItem.Name = "InsertIntoToolStripMenuItem";
            this.InsertIntoToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.InsertIntoToolStripMenuItem.Text = "Einfügen";
            this.InsertIntoToolStripMenuItem.Click += new System.EventHandler(this.InsertIntoToolStripMenuItemClick);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(102, 267);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(96, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(461, 267);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(96, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // CloneUserForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(692, 307);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.NewMembersGroupBox);
            this.Controls.Add(this.CloningUserGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloneUserForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mitglied klonen";
            this.MemberOfGroupBox.ResumeLayout(false);
            this.CloningUserGroupBox.ResumeLayout(false);
            this.CloningUserGroupBox.PerformLayout();
            this.NewMembersGroupBox.ResumeLayout(false);
            this.NewMembersGroupBox.PerformLayout();
            this.MainContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        /// <summary>
        /// Holds CloneUserMemberEntry items; CreateNewUserAsClone casts its CheckedItems back to
        /// that class.
        /// </summary>
        private CheckedListBox MemberOfListBox;
        private ColumnHeader LoginColumnHeader;
        private ColumnHeader NameColumnHeader;
        private ColumnHeader PasswordColumnHeader;
        private Label ModeratorLabel;
        /// <summary>
        /// Read by OKButtonClick and CreateNewUserAsClone only while SetNewModeratorCheckBox is
        /// checked.
        /// </summary>
        private TextBox ModeratorTextBox;
        private Label RoleLabel;
        /// <summary>
        /// Read-only; CreateNewUserAsClone reads the role text back from this box.
        /// </summary>
        private TextBox RoleTextBox;
        private GroupBox MemberOfGroupBox;
        private ToolStripMenuItem InsertIntoToolStripMenuItem;
        private ContextMenuStrip MainContextMenuStrip;
        private GroupBox CloningUserGroupBox;
        private Label MappingLabel;
        /// <summary>
        /// Read-only; its text is turned back into the mapping numbers for each new account.
        /// </summary>
        private TextBox MappingATextBox;
        private Label MappingBLabel;
        private TextBox MappingBTextBox;
        /// <summary>
        /// Enabled by the constructor only for cloning roles 18 and 19.
        /// </summary>
        private CheckBox SetNewModeratorCheckBox;
        private Button NewMemberButton;
        private Button DeleteUserButton;
        private Button ChangeNewUserButton;
        /// <summary>
        /// Rows of login, name and password; OKButtonClick creates one account per row, and
        /// successful rows are removed.
        /// </summary>
        private ListView NewMembersListView;
        private GroupBox NewMembersGroupBox;
        private Button DismissButton;
        private Button OKButton;
        #endregion
        /// <summary>
        /// Public, unlike the other controls; its state decides whether passwords are generated.
        /// </summary>
        public CheckBox AutomaticPasswordCheckBox;
	}
}
