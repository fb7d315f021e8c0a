/*
 * Runs a modal Windows Forms dialog that creates new users on the web service as copies of an
 * existing user. Each copy takes over the template's role, mappings, flags, quotas, rights,
 * moderator or base user, and every membership still ticked in the list. The constructor fills the
 * read-only template fields and the membership list. Rows of login, name and password are then
 * entered through a sub-dialog, edited, deleted or pasted from the clipboard. OK checks the
 * moderator and calls CreateNewUserAsClone for each row, which sends add_user, then set_user, then
 * batched join requests through AddClonedUserToInstitutions and AddClonedUserToGroupOrClasses.
 * Every request carries the shared WebweaverConfiguration.sessionId, which successful responses
 * replace, so the requests have to run one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Plugin;
using static PriveTix.ConfigurationClass;
using MideTec;

namespace AdminClient
{
    /// <summary>
    /// Keeps the template user and its membership data for the dialog's lifetime. DialogResult and
    /// Close are set from inside CreateNewUserAsClone as well as from the button handlers, and
    /// OKButtonClick reads DialogResult afterwards to decide whether to close.
    /// </summary>
    public class CloneUser : Form
    {
        #region Windows Forms
        private Button ChooseModeratorButton;
        private CheckBox SetNewModeratorCheckBox;
        /// <summary>
        /// Takes free text or the login picked with ChooseModeratorButton. OK accepts it only if it
        /// equals, case included, the Login of a user in MainForm.WebweaverUserList.
        /// </summary>
        private TextBox ModeratorTextBox;
        private Label ModeratorLabel;
        private ToolStripMenuItem InsertIntoToolStripMenuItem;
        /// <summary>
        /// Owns the context menu strip created with it in InitializeComponent, so Dispose releases
        /// the menu through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip MainContextMenuStrip;
        private Button ChangeNewUserButton;
        private Button DismissButton;
        private Button OKButton;
        private ColumnHeader PasswordColumnHeader;
        private ColumnHeader NameColumnHeader;
        private ColumnHeader LoginColumnHeader;
        /// <summary>
        /// Every row holds three sub-items in a fixed order: login (index 0), full name (1) and
        /// password (2). The add, edit, paste, password and create code all index rows this way.
        /// </summary>
        private ListView NewMembersListView;
        /// <summary>
        /// This control is public, unlike the others. When it is checked, rows get an 8-character
        /// generated password instead of a typed one.
        /// </summary>
        public CheckBox AutomaticPasswordCheckBox;
        
        private Button NewMemberButton;
        private Button DeleteUserButton;
        private GroupBox NewMembersGroupBox;
        private GroupBox CloningUserGroupBox;
        /// <summary>
        /// Holds CloneUserMemberEntry objects, all ticked when the dialog opens. Only the entries
        /// still ticked when a row is created are joined for the new user.
        /// </summary>
        private CheckedListBox MemberOfListBox;
        private GroupBox MemberOfGroupBox;
        /// <summary>
        /// Shows the template's second mapping name. CreateNewUserAsClone turns this text back into
        /// a number with subtype 2.
        /// </summary>
        private TextBox MappingBTextBox;
        private Label MappingBLabel;
        /// <summary>
        /// Shows the template's first mapping name, or the no-mapping text. CreateNewUserAsClone
        /// turns this text back into a number with subtype 1.
        /// </summary>
        private TextBox MappingATextBox;
        private Label MappingLabel;
        /// <summary>
        /// This box is read-only, but its text is also data: CreateNewUserAsClone reads it back to
        /// work out the new user's role id.
        /// </summary>
        private TextBox RoleTextBox;
        private Label RoleLabel;

        #endregion

        /// <summary>
        /// Collects the logins of institutions other than the current one that the template belongs
        /// to. The constructor fills it.
        /// </summary>
        private List<string> checkedListBoxLogins;
        /// <summary>
        /// Holds the template user's memberships as the server returned them. CreateNewUserAsClone
        /// searches it for the rights the template has in each ticked institution or group.
        /// </summary>
        private List<UserMembershipEntry> userMemberInformationList;
        /// <summary>
        /// The user being copied. Its flags, quotas, rights, moderator and base user are read again
        /// for every new row.
        /// </summary>
        private WebweaverUser cloningUser;

        /// <summary>
        /// Releases the component container only on an explicit dispose, not when called from a
        /// finalizer. The base Form then disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds, places and wires every control; the constructor overwrites most captions set
        /// here with WebweaverResources strings. Layout is suspended while children are added and
        /// resumed once at the end. Only DismissButton carries a DialogResult (Cancel), and it is
        /// also the CancelButton, so Escape closes with Cancel. OKButton is the AcceptButton but
        /// sets its result in code.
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
            this.ChooseModeratorButton = new System.Windows.Forms.Button();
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
            this.NewMembersGroupBox.Controls.Add(this.ChooseModeratorButton);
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
            // ChooseModeratorButton
            // 
            this.ChooseModeratorButton.Enabled = false;
            this.ChooseModeratorButton.Location = new System.Drawing.Point(269, 167);
            this.ChooseModeratorButton.Name = "ChooseModeratorButton";
            this.ChooseModeratorButton.Size = new System.Drawing.Size(70, 23);
            this.ChooseModeratorButton.TabIndex = 5;
            this.ChooseModeratorButton.Text = "Wählen";
            this.ChooseModeratorButton.UseVisualStyleBackColor = true;
            this.ChooseModeratorButton.Click += new System.EventHandler(this.ChooseModeratorButtonClick);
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
            this.ModeratorTextBox.Size = new System.Drawing.Size(166, 20);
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
            this.ChangeNewUserButton.TabIndex = 7;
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
            this.DeleteUserButton.TabIndex = 8;
            this.DeleteUserButton.Text = "Löschen";
            this.DeleteUserButton.UseVisualStyleBackColor = true;
            this.DeleteUserButton.Click += new System.EventHandler(this.DeleteUserButtonClick);
            // 
            // NewMemberButton
            // 
            this.NewMemberButton.Location = new System.Drawing.Point(6, 210);
            this.NewMemberButton.Name = "NewMemberButton";
            this.NewMemberButton.Size = new System.Drawing.Size(87, 23);
            this.NewMemberButton.TabIndex = 6;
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

        #region Konstruktoren
        /// <summary>
        /// Needs a non-null template user, because its Role, RoleNumber, mapping numbers and Login
        /// are read straight away.
        /// </summary>
        public CloneUser(WebweaverUser cloneUser)
        {
            checkedListBoxLogins = new List<string>();
            // The controls have to exist before the resource captions below are assigned to them.
            InitializeComponent();
            NewMembersGroupBox.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.NewMembersGroupBox.Text");
            AutomaticPasswordCheckBox.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.AutomaticPasswordCheckBox.Text");
            SetNewModeratorCheckBox.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.SetModeratorCheckBox.Text");
            ModeratorLabel.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.ModeratorLabel.Text");
            ChooseModeratorButton.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.ChooseModeratorButton.Text");
            NewMemberButton.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.NewMemberButton.Text");
            ChangeNewUserButton.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.ChangeNewUserButton.Text");
            DeleteUserButton.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.DeleteUserButton.Text");
            LoginColumnHeader.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.LoginColumnHeader.Text");
            NameColumnHeader.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.NameColumnHeader.Text");
            PasswordColumnHeader.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.PasswordColumnHeader.Text");
            CloningUserGroupBox.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.CloningUserGroupBox.Text");
            RoleLabel.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.RoleLabel.Text");
            MappingLabel.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.MappingLabel.Text");
            MappingBLabel.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.MappingBLabel.Text");
            MemberOfGroupBox.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.MemberOfGroupBox.Text");
            InsertIntoToolStripMenuItem.Text = WebweaverResources.GetString("AdminClient.CloneUserForm.InsertIntoToolStripMenuItem.Text");
            // The OK and cancel captions use shared resource keys without the form prefix.
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            Text = WebweaverResources.GetString("AdminClient.CloneUserFormTitle.Text");
            // The key handler is attached here rather than in InitializeComponent. It gives the
            // list a Ctrl+V paste shortcut that goes through the same code as the context menu.
            NewMembersListView.KeyDown += NewMembersListViewKeyDown;

            // Kept in a field because every row created later copies settings from this user.
            cloningUser = cloneUser;

            //Ansicht der Liste
            NewMembersListView.FullRowSelect = true;
            // The role name is shown read-only and later turned back into an id for the new users.
            RoleTextBox.Text = cloneUser.Role;

            //Zuordnungen setzen
            WebweaverUser.GetMappingList();

            // Each pass can overwrite the text boxes, so the last matching entry wins. Mapping A
            // must match the template's role number, subtype 1 and id, while mapping B matches
            // only subtype 2 and id. If MappingList has no values, the body never runs and both
            // boxes stay empty.
            foreach (MappingEntry singleEntry in WebweaverUser.MappingList.Values)
            {
                if (cloneUser.RoleNumber == singleEntry.Type && singleEntry.SubType == 1 && singleEntry.Id == cloneUser.MappingANumber)
                {
                    MappingATextBox.Text = singleEntry.Name;
                }
                // This is tested on every pass and after the match above it. So with
                // MappingANumber 0, even an entry with id 0 that matched is replaced by the
                // no-mapping text in the same pass.
                if (cloneUser.MappingANumber == 0)
                {
                    MappingATextBox.Text = WebweaverResources.GetString("Admin.NoMapping.Text");
                }
                if (singleEntry.Id == cloneUser.MappingBNumber && singleEntry.SubType == 2)
                {
                    MappingBTextBox.Text = singleEntry.Name;
                }
                // Works the same way for mapping B: a number of 0 always ends with the no-mapping
                // text once the list has at least one entry.
                if (cloneUser.MappingBNumber == 0)
                {
                    MappingBTextBox.Text = WebweaverResources.GetString("Admin.NoMapping.Text");
                }
            }
            // Kept in the field so that CreateNewUserAsClone can find the template's rights in
            // each ticked institution or group without asking the server again.
            userMemberInformationList = WebweaverUser.GetUserMemberInformation(cloneUser.Login);
            foreach (UserMembershipEntry userEntry in userMemberInformationList)
            {
                // For institution memberships, the current institution (PluginClass.Institution)
                // is left out, because new users are created in that institution anyway. Other
                // institutions are listed ticked and their logins collected.
                if (userEntry.MemberOfType == (int)MemberRole.Institution) //dann Institution
                {
                    if (userEntry.MemberOfLogin != PluginClass.Institution)
                    {
                        CloneUserMemberEntry institutionEntry = new CloneUserMemberEntry(userEntry.Name, userEntry.MemberOfLogin, userEntry.MemberOfType);
                        MemberOfListBox.Items.Add(institutionEntry, true);
                        checkedListBoxLogins.Add(userEntry.MemberOfLogin);
                    }
                }
                else //keine Institution (ggf. eigene Institution)
                {
                    // Every membership that is not an institution is listed ticked, including
                    // groups of the current institution.
                    CloneUserMemberEntry stuffEntry = new CloneUserMemberEntry(userEntry.Name, userEntry.MemberOfLogin, userEntry.MemberOfType);
                    MemberOfListBox.Items.Add(stuffEntry, true);
                }
            }
            // Only teacher and student templates can be given another moderator. For other roles
            // the checkbox stays disabled, so Checked remains false and the template's moderator
            // is used.
            SetNewModeratorCheckBox.Enabled = (cloneUser.RoleNumber == (int)MemberRole.Teacher || cloneUser.RoleNumber == (int)MemberRole.Student);
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Joins one user to several institutions in a single batched request. The two lists are
        /// parallel: entry i of the rights list holds the rights for institution i. The request has
        /// 2 + 3·n parts: session, options, then for each institution a focus on its
        /// administration, a join and a set_user carrying the rights string. Returns true only when
        /// the result is true. A RETRY answer resends the batch, and every other answer or
        /// exception gives false.
        /// </summary>
        public bool AddClonedUserToInstitutions(string newUserLogin, List<string> addUserToInstitutionsList, List<List<string>> addUserToInstitutionsRightsList)
        {
            try
            {
                // Sizes the request from the institution count. Example: two institutions give 8
                // parts, with the first using indices 2 to 4 and the second 5 to 7.
                string[][][] request = new string[2 + 3 * addUserToInstitutionsList.Count][][];
                request[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                request[1] = DataTypes.SetOptions(string.Empty);
                int index = 2;

                for (int count = 0; count < addUserToInstitutionsList.Count; count++)
                {
                    // Inside each triple the order is always focus, then join, then set, and index
                    // moves on by 3 after every institution.
                    request[index] = DataTypes.SetFocus("administration", addUserToInstitutionsList[count]);
                    request[index + 1] = DataTypes.JoinUser(newUserLogin);
                    // BuildRightString turns the rights list into the string form that set_user
                    // receives.
                    request[index + 2] = DataTypes.SetUser(newUserLogin, string.Empty, StringHandler.BuildRightString(addUserToInstitutionsRightsList[count]));
                    index += 3;
                }

                PriveTix.WebServiceCaller webServiceCaller = new PriveTix.WebServiceCaller();
                PriveTix.HandleWebWeaverWebServiceResponse handleWebWeaverWebService = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(request));
                if (handleWebWeaverWebService.GetParameterBoolFromHashTable("result"))
                {
                    // The new session id from the response replaces the shared one that later
                    // requests use.
                    WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                
                // The session id is taken over before the retry decision, so a resent batch
                // already carries the id the server just returned.
                WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");
                
                if (handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                {
                    // Resends the whole batch for each RETRY answer, as long as the server keeps
                    // answering that way.
                    return AddClonedUserToInstitutions(newUserLogin, addUserToInstitutionsList, addUserToInstitutionsRightsList);
                }
            }
            catch (Exception)
            {

            }
            // Reached after ERROR, FATAL or any other non-true answer, and after an exception,
            // which the empty catch swallows without any message.
            return false;
        }

        #endregion

        #region Events
        /// <summary>
        /// OKButton carries no DialogResult (under Mono a button's result closes the dialog before
        /// Click runs): a created user sets OK, and None keeps the dialog open after a validation
        /// failure.
        /// </summary>
        void OKButtonClick(object sender, EventArgs e)
        {
            // With no rows there is nothing to create: no message is shown and the dialog stays
            // open.
            if (NewMembersListView.Items.Count == 0)
            {
                DialogResult = DialogResult.None;
                return;
            }

            // The moderator is checked once for the whole batch before any row is sent, so a wrong
            // login stops every row. CreateNewUserAsClone repeats the existence check for each
            // row.
            if (SetNewModeratorCheckBox.Checked)
            {
                if (string.IsNullOrEmpty(ModeratorTextBox.Text))
                {
                    MessageBox.Show(WebweaverResources.GetString("AdminClient.CloneUserForm.NoModeratorEntered.Text"), WebweaverResources.GetString("AdminClient.CloneUserForm.NoModeratorEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                    return;
                }

                bool exists = false;
                // Uses an exact, case-sensitive comparison against the logins of users already
                // loaded in the main form. A moderator not loaded there is rejected.
                foreach (WebweaverUser singleUser in MainForm.WebweaverUserList)
                {
                    if (singleUser.Login == ModeratorTextBox.Text)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    // Resets the status bar before the message, in the same way as the other
                    // validation failures.
                    PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                    MessageBox.Show(WebweaverResources.GetString("Admin.CloneUserForm.IncorrectModeratorDataEntered.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            // Iterates over a copy, because each successful CreateNewUserAsClone removes its row
            // from the list view while the loop is still running.
            foreach (ListViewItem listviewItem in NewMembersListView.Items.Cast<ListViewItem>().ToList())
            {
                CreateNewUserAsClone(listviewItem);
            }
            // Every call sets DialogResult again, so this tests the value left by the last row
            // processed. OK or Abort closes the dialog. None, from a rejected row, keeps it open
            // with the rows that failed still listed.
            if (DialogResult != DialogResult.None)
            {
                Close();
            }
        }

        void DismissButtonClick(object sender, EventArgs e)
        {
        	// Because DismissButton carries DialogResult.Cancel, the dialog reports Cancel to its
        	// caller.
        	Close();
        }
        
        void NewMemberButtonClick(object sender, EventArgs e)
        {
            // Hands the automatic-password setting to the entry dialog.
            NewCloneUser newCloneUserForm = new NewCloneUser(AutomaticPasswordCheckBox.Checked);
            if (newCloneUserForm.ShowDialog() == DialogResult.OK)
            {
                string[] userInfo = new string[3];
                // The login is stored lowercased and the name as typed.
                userInfo[0] = newCloneUserForm.LoginTextBox.Text.ToLower();
                userInfo[1] = newCloneUserForm.NameTextBox.Text;
                // With automatic passwords on, any typed password is ignored and an 8-character
                // one is generated.
                userInfo[2] = AutomaticPasswordCheckBox.Checked ? MainForm.ownPasswordGenerator.GeneratePassword(8) : newCloneUserForm.PasswordTextBox.Text;

                // A row without a password is not added at all, and the message explains why.
                if (string.IsNullOrEmpty(userInfo[2]))
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                ListViewItem newUserItem = new ListViewItem(userInfo);
                NewMembersListView.Items.Add(newUserItem);
            }
        }
        
        void DeleteUserButtonClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row can be selected. Once it is removed, nothing
            // is selected and both row buttons are disabled.
            if (NewMembersListView.SelectedItems.Count == 1)
            {
                NewMembersListView.Items.Remove(NewMembersListView.SelectedItems[0]);
                DeleteUserButton.Enabled = false;
                ChangeNewUserButton.Enabled = false;
            }
        }

        void NewMembersListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and delete are enabled exactly while a row is selected.
            DeleteUserButton.Enabled = !(NewMembersListView.SelectedItems.Count == 0);
            ChangeNewUserButton.Enabled = !(NewMembersListView.SelectedItems.Count == 0);
        }
        #region Create User in MainInstitution
        /// <summary>
        /// Creates the user for one row in the current institution and copies the template onto it.
        /// The steps run in order: build and check the login, add_user, set_user with the
        /// template's settings, join the ticked memberships, read the stored user back, then attach
        /// the moderator or base user. The outcome is given through DialogResult: None for rejected
        /// input or a set_user error, OK after success, and Abort for failed joins and for the path
        /// at the end. A RETRY answer starts the whole row again.
        /// </summary>
        private void CreateNewUserAsClone(ListViewItem singleUserItem)
        {
            // The wait cursor and the status text are reset on each exit path below.
            Cursor.Current = Cursors.WaitCursor;
            PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
            WebweaverUser newUser = new WebweaverUser();

            // A login without '@' is given the domain of the current institution. Example: row
            // "u1" under institution "inst@dom" becomes "u1@dom". A login that already has '@' is
            // taken as it is and checked below.
            if (singleUserItem.SubItems[0].Text.IndexOf('@') == -1)
            {
                newUser.Login = singleUserItem.SubItems[0].Text + "@" + PluginClass.Institution.Substring(PluginClass.Institution.IndexOf('@') + 1);
            }
            else
            {
                newUser.Login = singleUserItem.SubItems[0].Text;
            }

            // Only the part before '@', lowercased, goes through CheckWebweaverUserName.
            string newUserName = newUser.Login.Substring(0, newUser.Login.IndexOf('@')).ToLower();
            if (!WebweaverUser.CheckWebweaverUserName(newUserName))
            {
                PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // None marks this row as rejected, and OKButtonClick still tries the rows after
                // it. A later successful row replaces the None with OK.
                DialogResult = DialogResult.None;
                return;
            }
            // The login must end with the current institution's "@domain" part. Pasted logins from
            // another domain stop here.
            if (!newUser.Login.EndsWith(PluginClass.Institution.Substring(PluginClass.Institution.IndexOf('@'))))
            {
                PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectLoginDataEntered.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				DialogResult = DialogResult.None;
                return;
            }

            // Name gets the login cell as entered, which may lack the domain that Login now has.
            newUser.Name = singleUserItem.SubItems[0].Text; //login
            newUser.FullName = singleUserItem.SubItems[1].Text;
            newUser.Role = RoleTextBox.Text;
            // The role id and both mapping numbers are worked out again from the texts shown for
            // the template. The mapping lookups depend on the role id, so it has to be set first.
            newUser.RoleNumber = newUser.GetUserRoleId(newUser.Role);

            newUser.MappingA = MappingATextBox.Text;
            newUser.MappingANumber = newUser.GetMappingNumber(newUser.MappingA, newUser.RoleNumber, 1);

            newUser.MappingB = MappingBTextBox.Text;
            newUser.MappingBNumber = newUser.GetMappingNumber(newUser.MappingB,newUser.RoleNumber,2);

            // Pasted rows with fewer than three columns have an empty password (unless generated)
            // and are rejected here.
            if (!string.IsNullOrEmpty(singleUserItem.SubItems[2].Text))
            {
                newUser.Password = singleUserItem.SubItems[2].Text;
            }
            else
            {
                MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.Password.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                DialogResult = DialogResult.None;
                return;
            }

            // Repeats the moderator existence check for this row, with the same exact login
            // comparison as in OKButtonClick.
            if (SetNewModeratorCheckBox.Checked)
            {
                bool exists = false;
                foreach (WebweaverUser singleUser in MainForm.WebweaverUserList)
                {
                    if (singleUser.Login == ModeratorTextBox.Text)
                {
                        exists = true;
                        break;
                    }
                }
                
                if (!exists)
                {
                    PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                    MessageBox.Show(WebweaverResources.GetString("Admin.CloneUserForm.IncorrectModeratorDataEntered.Text"), WebweaverResources.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    DialogResult = DialogResult.None;
                    return;
                }
                // The chosen moderator login replaces the template's moderator.
                newUser.Moderator = ModeratorTextBox.Text;
            }
            else
            {
                // Without an own moderator, the template's moderator is copied, which may be
                // empty.
                newUser.Moderator = cloningUser.Moderator;
            }

            // Shares the template's base user object; the base user is attached on the server
            // further down.
            newUser.BaseUser = cloningUser.BaseUser;

            //Web Query zur Erstellung des Nutzers
            try
            {
                // The add_user request has four parts: session, options, a focus on the current
                // institution's administration, and the method with its seven fields. user_name is
                // only the part before '@', and the numbers are sent as decimal strings.
                string[][][] context = new string[4][][];
                context[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                context[1] = DataTypes.SetOptions(string.Empty);
                context[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
                context[3] = new string[7][];
                context[3][0] = new string[2] { "method", "add_user" };
                context[3][1] = new string[2] { "user_name",   newUser.Login.Substring(0, newUser.Login.IndexOf('@')) };
                context[3][2] = new string[2] { "type",        string.Empty + newUser.RoleNumber };
                context[3][3] = new string[2] { "password",    newUser.Password };
                context[3][4] = new string[2] { "mapping1",    string.Empty + newUser.MappingANumber };
                context[3][5] = new string[2] { "mapping2",    string.Empty + newUser.MappingBNumber };
                context[3][6] = new string[2] { "fullname",    newUser.FullName };
                
                PriveTix.WebServiceCaller webServiceCaller = new PriveTix.WebServiceCaller();
                PriveTix.HandleWebWeaverWebServiceResponse handleWebWeaverWebService = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(context));
                // Once add_user has succeeded, the user exists on the server. This is why the
                // set_user and join failures below delete it again.
                if (handleWebWeaverWebService.GetParameterBoolFromHashTable("result"))
                {
                    PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");

                    context = new string[4][][];
                    context[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                    context[1] = DataTypes.SetOptions(string.Empty);
                    context[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
                    // Teachers and students get 18 fields, ending with wiki_quota and moderator.
                    // Other roles get 17, where index 16 holds member_rights.
                    if(cloningUser.RoleNumber == (int)MemberRole.Teacher || cloningUser.RoleNumber == (int)MemberRole.Student)
                    {
                        context[3] = new string[18][];
                    }
                    else
                    {
                        context[3] = new string[17][];
                    }
                    context[3][0] = new string[2] { "method", "set_user" };
                    context[3][1] = new string[2] { "login", newUser.Login };
                    // Flags are sent as "1" or "0". base_user is sent empty when the template has
                    // none.
                    context[3][2] = new string[2] { "is_enabled", cloningUser.IsEnabled ? "1" : "0" };
                    context[3][3] = new string[2] { "is_easy", cloningUser.UseEasyMode ? "1" : "0" };
                    context[3][4] = new string[2] { "is_profile", cloningUser.IsProfile ? "1" : "0" };
                    context[3][5] = new string[2] { "base_user", cloningUser.BaseUser == null ? string.Empty : cloningUser.BaseUser.Login };
                    context[3][6] = new string[2] { "base_rights", StringHandler.BuildRightString(cloningUser.BaseRights) };
                    // Quotas are copied one by one from the template and sent as decimal strings.
                    context[3][7] = new string[2] { "mail_quota", string.Empty + cloningUser.MailQuota };
                    context[3][8] = new string[2] { "web_quota", string.Empty + cloningUser.WebQuota };
                    context[3][9] = new string[2] { "file_quota", string.Empty + cloningUser.FileQuota };
                    context[3][10] = new string[2] { "image_quota", string.Empty + cloningUser.ImageQuota };
                    context[3][11] = new string[2] { "external_quota", string.Empty + cloningUser.ExternalQuota };
                    context[3][12] = new string[2] { "courselets_quota", string.Empty + cloningUser.CourseletsQuota };
                    context[3][13] = new string[2] { "learning_log_quota", string.Empty + cloningUser.LearningLogQuota };
                    context[3][14] = new string[2] { "forum_quota", string.Empty + cloningUser.ForumQuota };
                    context[3][15] = new string[2] { "blog_quota", string.Empty + cloningUser.BlogQuota };
                    if (cloningUser.RoleNumber == (int)MemberRole.Teacher || cloningUser.RoleNumber == (int)MemberRole.Student)
                    {
                        context[3][16] = new string[2] { "wiki_quota", string.Empty + cloningUser.WikiQuota };
                        // Uses the text box only when the checkbox is ticked, and that login was
                        // already checked against the loaded users.
                        context[3][17] = new string[2] { "moderator", SetNewModeratorCheckBox.Checked ? ModeratorTextBox.Text : cloningUser.Moderator };
                    }
                    else
                    {
                        context[3][16] = new string[2] { "member_rights", StringHandler.BuildRightString(cloningUser.MemberRights) };
                    }

                    // This set_user response stays in handleWebWeaverWebService and is read again
                    // further down for the stored user data. The join calls use response objects
                    // of their own.
                    handleWebWeaverWebService = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(context));
                    if (handleWebWeaverWebService.GetParameterBoolFromHashTable("result"))
                    {
                        WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");

                        // Only the ticked entries count: unticking one in the list keeps the new
                        // user out of that institution or group.
                        CheckedListBox.CheckedItemCollection usersMemberShipMembership = MemberOfListBox.CheckedItems;
                        List<List<string>> administrationRights = new List<List<string>>();
                        List<List<string>> multiRights = new List<List<string>>();
                        List<string> multiGroupLogin = new List<string>();  //alle mitzuverknüpfenden Gruppen
                        List<string> administrationGroupLogin = new List<string>(); //alle mitzuverknüpfenden Administrationen
                        List<string> includedGroup = new List<string>(); //alle gefundenen Institutionen
                        // Institution logins that the administrator is not a member of, or has no
                        // admin rights in, are recorded here and in the next list. The test below
                        // skips them, so each message appears once per login per row.
                        List<string> notIncludedGroup = new List<string>();
                        List<string> notRightsToJoinGroup = new List<string>();

                        //In Loginhauptinstitution laden, um aktuelle Rechte abzufragen
                        WebweaverUser.GetUserMemberInformation(WebweaverConfiguration.username);

                        for (int count = 0; count < usersMemberShipMembership.Count; count ++)
                        {
                            CloneUserMemberEntry multiUserEntry = (CloneUserMemberEntry)usersMemberShipMembership[count];
                            //Wenn in eigener Institution
                            if (multiUserEntry.login.Substring(multiUserEntry.login.IndexOf('@')) == WebweaverConfiguration.username.Substring(WebweaverConfiguration.username.IndexOf('@')))
                            {
                                multiGroupLogin.Add(multiUserEntry.login);

                                //Entry zu Login finden
                                foreach (UserMembershipEntry singleUserEntry in userMemberInformationList)
                                {
                                    // Each membership entry with this login adds its rights. The
                                    // two lists stay parallel only while every login appears once
                                    // in userMemberInformationList.
                                    if (singleUserEntry.MemberOfLogin == multiUserEntry.login)
                                    {
                                        multiRights.Add(singleUserEntry.MemberRights);
                                    }
                                }
                            }
                            //Sonst Login für InstitutionInformation finden
                            else
                            {
                                // For another domain, permission is decided on an institution
                                // login. That is the entry itself for institutions, and the
                                // domain's "info" login otherwise. Example: group "g1@dom2" is
                                // checked against "info@dom2".
                                string infoInstitutionMultiGroupLogin = string.Empty;
                                //Wenn Institution zu holen ist
                                if(multiUserEntry.roleNumber == (int)MemberRole.Institution)
                                {
                                    infoInstitutionMultiGroupLogin = multiUserEntry.login;
                                }
                                else //sonst Info-Gruppe der zugehörigen Institution holen
                                {
                                    infoInstitutionMultiGroupLogin = "info" + multiUserEntry.login.Substring(multiUserEntry.login.IndexOf('@'));
                                }
                                if (notRightsToJoinGroup.Contains(infoInstitutionMultiGroupLogin) || notIncludedGroup.Contains(infoInstitutionMultiGroupLogin))
                                {
                                    continue;
                                }

                                bool userInInstitution = false;
                                // Looks the institution up among those the logged-in administrator
                                // belongs to. Being a member is not enough: the entry's rights
                                // must contain admin_admin.
                                foreach(MemberOfInstitutionEntry singleEntry in WebweaverConfiguration.memberOfInstitutionsList)
                                {
                                    if(singleEntry.Login == infoInstitutionMultiGroupLogin)
                                    {
                                        includedGroup.Add(infoInstitutionMultiGroupLogin);
                                        userInInstitution = true;
                                        if (singleEntry.MemberRights.Contains("admin_admin"))
                                        {
                                            //Wenn Institution verknüpft werden soll
                                            if (multiUserEntry.roleNumber == (int)MemberRole.Institution)
                                            {
                                                //In administrationGroups einfügen
                                                foreach (UserMembershipEntry userInInfoInstitutionMultiGroupEntry in userMemberInformationList)
                                                {
                                                    // An institution is added only once, with the rights
                                                    // the template has in that institution.
                                                    if (userInInfoInstitutionMultiGroupEntry.MemberOfLogin == infoInstitutionMultiGroupLogin && !administrationGroupLogin.Contains(infoInstitutionMultiGroupLogin))
                                                    {
                                                        administrationGroupLogin.Add(infoInstitutionMultiGroupLogin);
                                                        administrationRights.Add(userInInfoInstitutionMultiGroupEntry.MemberRights); 
                                                        break;
                                                    }
                                                }
                                            }
                                            else //sonst Gruppe der anderen Institution verknüpfen
                                            {
                                                //alle administrierten Besondere einfügen
                                                foreach (UserMembershipEntry userInInfoInstitutionAdministrationEntry in userMemberInformationList)
                                                {
                                                    // For a group in another domain, the domain's info
                                                    // institution is joined first with the template's
                                                    // rights there. This happens only once, and only
                                                    // when its domain differs from the current
                                                    // institution's.
                                                    if (userInInfoInstitutionAdministrationEntry.MemberOfLogin == infoInstitutionMultiGroupLogin &&
                                                        !administrationGroupLogin.Contains(infoInstitutionMultiGroupLogin) &&
                                                        infoInstitutionMultiGroupLogin.Substring(infoInstitutionMultiGroupLogin.IndexOf('@')) !=
                                                        PluginClass.Institution.Substring(PluginClass.Institution.IndexOf('@')))
                                                    {
                                                        administrationGroupLogin.Add(infoInstitutionMultiGroupLogin);
                                                        administrationRights.Add(userInInfoInstitutionAdministrationEntry.MemberRights);
                                                        break;
                                                    }
                                                }

                                                //eigene Besondere bzw. Admin-Gruppen hinzufügen
                                                foreach (UserMembershipEntry userInInfoInstitutionOwnGroupEntry in userMemberInformationList)
                                                {
                                                    if (userInInfoInstitutionOwnGroupEntry.MemberOfLogin == multiUserEntry.login)
                                                    {
                                                        // The group itself is joined later through
                                                        // AddClonedUserToGroupOrClasses, with the template's
                                                        // rights in it.
                                                        multiGroupLogin.Add(multiUserEntry.login);
                                                        multiRights.Add(userInInfoInstitutionOwnGroupEntry.MemberRights);
                                                    }
                                                }
                                            }
                                        }
                                        else //ansonsten wenn Mitglied aber kein Administrator
                                        {
                                            // The %1 placeholder in the message text is replaced
                                            // by the institution login that was refused.
                                            MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.NoRightToJoinUserInOtherInstitution.Text").Replace("%1", infoInstitutionMultiGroupLogin), WebweaverResources.GetString("Admin.AddNewMemberForm.NoRightToJoinUserInOtherInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            notRightsToJoinGroup.Add(infoInstitutionMultiGroupLogin);
                                        }
                                    }
                                }
                                //Wenn Benutzer nicht Mitglied ist
                                if (!userInInstitution)
                                {
                                    // Here the administrator is not a member of that institution
                                    // at all, so the entry is skipped and reported once.
                                    notIncludedGroup.Add(infoInstitutionMultiGroupLogin);
                                    MessageBox.Show(WebweaverResources.GetString("Admin.AddNewMemberForm.NoPossibilityBecauseOfNoMembershipToJoinUserInOtherInstitution.Text").Replace("%1", infoInstitutionMultiGroupLogin), WebweaverResources.GetString("Admin.AddNewMemberForm.NoRightToJoinUserInOtherInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                        // Institutions are joined before groups, so a group in another domain is
                        // joined after its info institution.
                        if (administrationGroupLogin.Count > 0)
                        {
                            //Nutzer dem anderen Institution hinzufügen
                            if(!AddClonedUserToInstitutions(newUser.Login, administrationGroupLogin, administrationRights))
                            {
                                // Removes the user that add_user created, reports a connection
                                // failure, and returns Abort so the dialog closes.
                                PluginClass.GetAdminForm().DeleteUser(newUser);
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                DialogResult = DialogResult.Abort;
                                PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                                return;
                            }
                        }
                        if (multiGroupLogin.Count > 0)
                        {
                            //Nutzer den Gruppen dieser Institution hinzufügen
                            if(!AddClonedUserToGroupOrClasses(newUser.Login, multiGroupLogin, multiRights))
                            {
                                // Handles a failed group or class join the same way: the user is
                                // deleted and the result is Abort.
                                PluginClass.GetAdminForm().DeleteUser(newUser);
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                DialogResult = DialogResult.Abort;
                                PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                                return;
                            }
                        }
                        
                        Hashtable userInformation = null;
                        string response = null;
                        // Scans the response keys user_0 to user_15 and keeps the last key whose
                        // value is a Hashtable. A lookup that throws for a key is ignored.
                        // Example: if only user_2 holds a Hashtable, response becomes "user_2".
                        for (int count = 0; count <= 15; count++)
                        {
                            try
                            {
                                if (handleWebWeaverWebService.GetParameterValueFromHashTable("user_" + count).GetType() == typeof(Hashtable))
                                {
                                    response = "user_" + count;
                                }
                            }
                            catch (Exception) { }
                        }
                        // Reads back the values the server stored, so newUser shows the server's
                        // quotas, rights and flags rather than only what was sent.
                        userInformation = (Hashtable)handleWebWeaverWebService.GetParameterValueFromHashTable(response);

                        newUser.FullName = (string)userInformation["fullname"];
                        newUser.MailQuota = Convert.ToInt64(userInformation["mail_quota"]);
                        newUser.FileQuota = Convert.ToInt64(userInformation["file_quota"]);
                        newUser.WebQuota = Convert.ToInt64(userInformation["web_quota"]);
                        newUser.WikiQuota = Convert.ToInt64(userInformation["wiki_quota"]);
                        newUser.ImageQuota = Convert.ToInt64(userInformation["image_quota"]);
                        newUser.ExternalQuota = Convert.ToInt64(userInformation["external_quota"]);
                        newUser.CourseletsQuota = Convert.ToInt64(userInformation["courselets_quota"]);
                        newUser.LearningLogQuota = Convert.ToInt64(userInformation["learning_log_quota"]);
                        newUser.ForumQuota = Convert.ToInt64(userInformation["forum_quota"]);
                        newUser.BlogQuota = Convert.ToInt64(userInformation["blog_quota"]);
                        newUser.BaseRights = ((ArrayList)userInformation["base_rights"]).Cast<string>().ToList();
                        // member_rights may be absent from the reply. MemberRights is replaced
                        // only when it is present.
                        if(userInformation["member_rights"] != null)
                        {
                            newUser.MemberRights = ((ArrayList)userInformation["member_rights"]).Cast<string>().ToList();
                        }
                        // Flags arrive as numbers, and only 1 counts as true.
                        newUser.IsEnabled = Convert.ToInt32(userInformation["is_enabled"]) == 1;
                        newUser.IsProfile = Convert.ToInt32(userInformation["is_profile"]) == 1;
                        newUser.UseEasyMode = Convert.ToInt32(userInformation["is_easy"]) == 1;

                        newUser.MappingANumber = Convert.ToInt32(userInformation["mapping1"]);
                        newUser.MappingA = newUser.GetMappingName(newUser.MappingANumber);
                        // When the mapping number has no known name, the server's readable
                        // mapping_hr text is used as the name instead.
                        if (string.IsNullOrEmpty(newUser.MappingA))
                        {
                            newUser.MappingANumber = Convert.ToInt32(userInformation["mapping1"]);
                            newUser.MappingA = userInformation["mapping_hr"].ToString();
                        }

                        newUser.MappingBNumber = Convert.ToInt32(userInformation["mapping2"]);
                        newUser.MappingB = newUser.GetMappingName(newUser.MappingBNumber);

                        // Teacher and student copies get their moderator attached. Other roles get
                        // the template's base user, unless it is the current institution itself.
                        if (cloningUser.RoleNumber == (int)MemberRole.Teacher || cloningUser.RoleNumber == (int)MemberRole.Student)
                        {
                            if (!string.IsNullOrEmpty(newUser.Moderator))
                            {
                                // Moderator richtig verknüpfen bzw. aus Institution holen
                                if (!AddNewMember.AddModeratorToNewLogin(newUser, newUser.Moderator, SetNewModeratorCheckBox.Checked, cloningUser.Login))
                                {
                                    // A moderator that could not be attached is cleared on the new
                                    // user, which is kept and added to the main list anyway.
                                    newUser.Moderator = string.Empty;
                                    MessageBox.Show(WebweaverResources.GetString("Admin.ModeratorCannotBeAddedToGroupOrClass.Text"), WebweaverResources.GetString("Admin.ModeratorLoginCannotBeAddedToGroupOrClass.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                        }
                        else if(cloningUser.BaseUser != null && cloningUser.BaseUser.Login != PluginClass.Institution)
                        {
                            //Basisbenutzer einfügen
                            AddNewBaseUserToNewLogin(newUser.Login, cloningUser.BaseUser.Login);
                        }
                        //login zu Liste hinzufügen
                        NewMembersListView.Items.Remove(singleUserItem);
                        // Only a fully created user is added to the main form's list. Its row has
                        // just been removed from the dialog.
                        MainForm.AddWebweaverUser(newUser);
                        Cursor.Current = Cursors.Default;
                        PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                        // OK tells OKButtonClick that this row succeeded. The rows still queued
                        // there are processed afterwards and may set DialogResult again.
                        DialogResult = DialogResult.OK;
                        Close();
                        return;
                    }
                    // On RETRY after set_user, the user created by add_user is deleted before this
                    // row is created again.
                    if (handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        PluginClass.GetAdminForm().DeleteUser(newUser);
                        CreateNewUserAsClone(singleUserItem);
                        return;
                    }
                    else if(handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "ERROR" || handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // On an ERROR or FATAL answer to set_user, the user from add_user is
                        // removed and the server's error code is turned into a message. None keeps
                        // the dialog open.
                        PluginClass.GetAdminForm().DeleteUser(newUser);
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)handleWebWeaverWebService.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        DialogResult = DialogResult.None;
                        PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                        return;
                    }
                }
                else if (handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                {
                    // add_user answered RETRY: nothing was created yet, so the row is simply tried
                    // again.
                    CreateNewUserAsClone(singleUserItem);
                    return;
                }
                else if (handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "ERROR" || handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                {
                    // On an ERROR or FATAL answer to add_user, the message is shown and the end
                    // path below then sets Abort and closes the dialog.
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)handleWebWeaverWebService.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception)
            {
                // Any exception ends here, including one from reading response values, and then
                // falls through to the end path.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The end path for every case not returned above: default cursor, Abort, ready status,
            // and Close.
            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.Abort;
            PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
            Close();
        }
        #endregion
        /// <summary>
        /// Passwords are generated for every row only when the box is switched on. Switching it off
        /// keeps them, and rows pasted while it is off get none.
        /// </summary>
        private void AutomaticPasswordCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (AutomaticPasswordCheckBox.Checked)
            {
                foreach (ListViewItem singleSubItem in NewMembersListView.Items)
                {
                    // Overwrites every row's password, typed ones included, with a fresh
                    // 8-character password.
                    singleSubItem.SubItems[2].Text = MainForm.ownPasswordGenerator.GeneratePassword(8);
                }
            }
        }

        void ChangeNewUserButtonClick(object sender, EventArgs e)
        {
            if (NewMembersListView.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem singleItem = NewMembersListView.SelectedItems[0];
            // Opens the entry dialog filled with the selected row's cells and the
            // automatic-password setting.
            NewCloneUser changeNewCloneUserForm = new NewCloneUser(singleItem.SubItems[0].Text, singleItem.SubItems[1].Text, singleItem.SubItems[2].Text, AutomaticPasswordCheckBox.Checked);
            if (changeNewCloneUserForm.ShowDialog() == DialogResult.OK)
            {
                // The login is lowercased again after editing, the same as for new rows.
                singleItem.SubItems[0].Text = changeNewCloneUserForm.LoginTextBox.Text.ToLower();
                singleItem.SubItems[1].Text = changeNewCloneUserForm.NameTextBox.Text;
                // With automatic passwords on, the row keeps its generated password whatever the
                // dialog returns.
                if (!AutomaticPasswordCheckBox.Checked)
                {
                    singleItem.SubItems[2].Text = changeNewCloneUserForm.PasswordTextBox.Text;
                }
            }
            // Gives focus back to the list so Ctrl+V and the selection keep working.
            NewMembersListView.Focus();
        }

        void InsertIntoToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The clipboard text is read as rows separated by '\n' and cells separated by tab, in
            // the order login, name, password.
            string clipboardText = Clipboard.GetText();
            if (string.IsNullOrEmpty(clipboardText))
            {
                return;
            }

            string[] entries = clipboardText.Split(new[] { '\n' });
            foreach (string entryLine in entries)
            {
                // Empty lines, such as the one after a trailing newline, add no row.
                if (!string.IsNullOrEmpty(entryLine))
                {
                    string[] segments = entryLine.Split(new[] { '\t' });
                    if (segments.Length > 0)
                    {
                        string[] userInfo = new string[3];

                        for (int count = 0; count <= 2; count++)
                        {
                            if (segments.Length >= count + 1)
                            {
                                // Trimming also removes the '\r' left by Windows line ends.
                                // Example: "u1\tName\tpw\r" gives "u1", "Name" and "pw". Cells
                                // beyond the third are ignored, missing ones stay null, and pasted
                                // logins are not lowercased.
                                userInfo[count] = segments[count].Trim();
                            }
                        }
                        // With automatic passwords on, each pasted row gets a generated
                        // password, like rows entered with the dialog.
                        if (AutomaticPasswordCheckBox.Checked)
                        {
                            // Replaces any pasted password in the row.
                            userInfo[2] = MainForm.ownPasswordGenerator.GeneratePassword(8);
                        }
                        ListViewItem newUserItem = new ListViewItem(userInfo);
                        NewMembersListView.Items.Add(newUserItem);
                    }
                }
            }
        }

        void NewMembersListViewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V in the list view runs the same paste code as the context menu entry.
            if (e.Control && e.KeyCode == Keys.V)
            {
                InsertIntoToolStripMenuItemClick(sender, new EventArgs());
            }
        }

        void SetNewModeratorCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The moderator label, text box and choose button are enabled together and only while
            // the checkbox is ticked.
            ModeratorLabel.Enabled = SetNewModeratorCheckBox.Checked;
            ModeratorTextBox.Enabled = SetNewModeratorCheckBox.Checked;
            ChooseModeratorButton.Enabled = SetNewModeratorCheckBox.Checked;
        }

        void ChooseModeratorButtonClick(object sender, EventArgs e)
        {
            ChooseModerator chooseModeratorForm = new ChooseModerator();
            if (chooseModeratorForm.ShowDialog() == DialogResult.OK)
            {
                // Only a confirmed choice replaces the text; cancelling leaves the typed value as
                // it is.
                ModeratorTextBox.Text = chooseModeratorForm.SelectedModeratorLogin;
            }
        }

        #region web-queries
        /// <summary>
        /// Joins the new user to groups or classes with the same batched focus, join and set
        /// triples as AddClonedUserToInstitutions. The group list and the rights list are parallel.
        /// Example: three groups give 2 + 3·3 = 11 parts. Returns true only when the result is
        /// true, resends on RETRY, and returns false for ERROR, FATAL, any other answer or an
        /// exception.
        /// </summary>
        private bool AddClonedUserToGroupOrClasses(string newMemberLogin, List<string> groupOrClassesList, List<List<string>> groupsOrClassesRightsList)
        {
            try
            {
                string[][][] context = new string[2 + 3 * groupOrClassesList.Count][][];
                context[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                context[1] = DataTypes.SetOptions(string.Empty);
                int index = 2;

                for (int count = 0; count < groupOrClassesList.Count; count++)
                {
                    context[index] = DataTypes.SetFocus("administration", groupOrClassesList[count]);
                    context[index + 1] = DataTypes.JoinUser(newMemberLogin);
                    context[index + 2] = DataTypes.SetUser(newMemberLogin, string.Empty, StringHandler.BuildRightString(groupsOrClassesRightsList[count]));
                    index += 3;
                }

                PriveTix.WebServiceCaller webServiceCaller = new PriveTix.WebServiceCaller();
                PriveTix.HandleWebWeaverWebServiceResponse handleWebWeaverWebService = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(context));
                if (handleWebWeaverWebService.GetParameterBoolFromHashTable("result"))
                {
                    WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                // The session id is taken over before the retry decision, so the resent batch uses
                // the id just returned.
                WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");
                if (handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                {
                    return AddClonedUserToGroupOrClasses(newMemberLogin, groupOrClassesList, groupsOrClassesRightsList);
                }
                if (handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "ERROR" || handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                {
                    return false;
                }
            }
            catch (Exception) 
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Adds base user login to new login
        /// </summary>
        /// <param name="newMemberLogin">login of new member</param>
        /// <param name="baseUserLogin">base user login</param>
        private bool AddNewBaseUserToNewLogin(string newMemberLogin, string baseUserLogin)
        {
            try
            {
                // The request has four parts, and the method sends only login and base_user,
                // focused on the current institution's administration. No other user attribute is
                // changed by it.
                string[][][] request = new string[4][][];
                request[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
                request[1] = DataTypes.SetOptions(string.Empty);
                request[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
                request[3] = new string[3][];
                request[3][0] = new string[2] { "method", "set_user" };
                request[3][1] = new string[2] { "login", newMemberLogin };
                request[3][2] = new string[2] { "base_user", baseUserLogin };

                PriveTix.WebServiceCaller webServiceCaller = new PriveTix.WebServiceCaller();
                PriveTix.HandleWebWeaverWebServiceResponse handleWebWeaverWebService = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(request));
                // On success the returned session id becomes the shared one.
                if (handleWebWeaverWebService.GetParameterBoolFromHashTable("result"))
                {
                    WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                // Unlike the other requests, a RESUME answer is resent as well, and here the
                // session id is not taken from a response that is not true.
                if (handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "RETRY" || handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                {
                    return AddNewBaseUserToNewLogin(newMemberLogin, baseUserLogin);
                }
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                // A connection failure message is shown only for exceptions. Other failed answers
                // return false without a message.
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Sets None on every path that is not a success. The caller sets OK right after this
            // call, which replaces the None.
            DialogResult = DialogResult.None;
            return false;
        }
        #endregion
        #endregion
    }
}
