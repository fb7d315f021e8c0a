/*
 * Modal dialog for picking one member as moderator, filtered by role. The constructor fills
 * RoleComboBox with the roles that pass its filter and records their ids in roleList, then puts a
 * prompt entry at index 0. Selecting that entry raises the selection handler, which fills
 * MemberListBox from MainForm.WebweaverUserList. The OK button, or a double-click on a member,
 * stores the chosen login in SelectedModeratorLogin and hides the form, so the caller reads that
 * property after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
    public class ChooseModerator : Form
    {
        #region Private members

        /// <summary>
        /// Ids of every role offered in the combo box; while the prompt entry is selected, members
        /// with any of these roles are listed.
        /// </summary>
        private List<Int32> roleList;

        #endregion

        #region Control declarations

        private IContainer components;
        private ComboBox RoleComboBox;
        private Label SelectRoleLabel;
        private Button DismissButton;
        private Button OKButton;
        private ListBox MemberListBox;
        private Label MainLabel;

        #endregion

        #region Public methods and properties

        /// <summary>
        /// Login of the chosen member; it stays empty unless OK is accepted with a member selected.
        /// </summary>
        public String SelectedModeratorLogin { get; set; }

        #endregion

        #region Constructors

        public ChooseModerator()
        {
            this.SelectedModeratorLogin = String.Empty;
            this.roleList = new List<Int32>();
            this.InitializeComponent();
            // Localized texts are set after InitializeComponent because the controls exist only
            // from then on, and they replace the designer's default captions.
            this.MainLabel.Text = WebweaverResources.GetString("Admin.ChooseModeratorForm.MainLabel.Text");
            this.SelectRoleLabel.Text = WebweaverResources.GetString("Admin.ChooseModeratorForm.SelectRoleLabel.Text");
            this.OKButton.Text = WebweaverResources.GetString("AssumeButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text = WebweaverResources.GetString("Admin.ChooseModeratorFormTitle.Text");

            // A double-click runs the same handler as the OK button, so it accepts the selected
            // member in the same way.
            this.MemberListBox.DoubleClick += this.OKButtonClick;

            foreach (RoleEntry roleEntry in RoleEntry.RoleEntryList)
            {
                // Offers only roles whose CanHaveModerator is false, leaving out ids 16 and 17.
                if (!roleEntry.CanHaveModerator && roleEntry.RoleId != 16 && roleEntry.RoleId != 17)
                {
                    this.roleList.Add(roleEntry.RoleId);
                    this.RoleComboBox.Items.Add(roleEntry);
                }
            }

            // The prompt is inserted after the roles, so role entries start at index 1 and the
            // handler can treat index 0 as "all offered roles".
            RoleComboBox.Items.Insert(0, WebweaverResources.GetString("Admin.ChooseModeratorForm.SelectText.Text"));
            // Moving from no selection to index 0 raises SelectedIndexChanged, which fills the
            // member list for the first time.
            this.RoleComboBox.SelectedIndex = 0;
        }

        #endregion

        #region Private methods

        private void DismissButtonClick(object sender, EventArgs e)
        {
            this.Hide();
            Application.DoEvents();
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            // With nothing selected, DialogResult stays None (the OK button carries none: under
            // Mono a button's result closes the dialog before Click runs), so the dialog stays open.
            if (this.MemberListBox.SelectedIndex != -1)
            {
                // This cast holds because the selection handler adds only ModeratorListItem
                // objects.
                ModeratorListItem item = (ModeratorListItem)MemberListBox.SelectedItem;
                this.SelectedModeratorLogin = item.Login;
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }
            else
            {
                this.DialogResult = DialogResult.None;
            }
            Application.DoEvents();
        }

        private void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch on every change, so it shows only the current
            // filter.
            this.MemberListBox.Items.Clear();

            // Index 0 is the prompt: for example, with roleList {3, 5}, members with role 3 or
            // role 5 are listed.
            if (this.RoleComboBox.SelectedIndex == 0)
            {
                foreach (WebweaverUser webweaverUser in MainForm.WebweaverUserList)
                {
                    if (this.roleList != null)
                    {
                        if (this.roleList.Contains(webweaverUser.RoleNumber))
                        {
                            ModeratorListItem moderator = new ModeratorListItem();
                            moderator.Login = webweaverUser.Login;
                            moderator.Name = webweaverUser.Name;
                            moderator.Role = webweaverUser.RoleNumber;
                            this.MemberListBox.Items.Add(moderator);
                        }
                    }
                }
            }
            else
            {
                // Any other index holds a RoleEntry; the two checks below run independently for
                // each member.
                RoleEntry selectedRole = (RoleEntry)this.RoleComboBox.SelectedItem;
                foreach (WebweaverUser webweaverUser in MainForm.WebweaverUserList)
                {
                    if (selectedRole.RoleId == webweaverUser.RoleNumber)
                    {
                        ModeratorListItem moderator = new ModeratorListItem();
                        moderator.Login = webweaverUser.Login;
                        moderator.Name = webweaverUser.Name;
                        moderator.Role = webweaverUser.RoleNumber;
                        this.MemberListBox.Items.Add(moderator);
                    }
                    if (selectedRole.RoleId == 99) // Nicht Webweaver-Mitarbeiter
                    {
                        if (webweaverUser.IsExternalMember)
                        {
                            ModeratorListItem moderator = new ModeratorListItem();
                            moderator.Login = webweaverUser.Login;
                            moderator.Name = webweaverUser.Name;
                            moderator.Role = webweaverUser.RoleNumber;
                            this.MemberListBox.Items.Add(moderator);
                        }
                    }
                }
            }
            // The list is ordered alphabetically by each item's display text.
            this.MemberListBox.Sorted = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MainLabel = new System.Windows.Forms.Label();
            this.MemberListBox = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.SelectRoleLabel = new System.Windows.Forms.Label();
            this.RoleComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(387, 36);
            this.MainLabel.TabIndex = 0;
            this.MainLabel.Text = "Bitte wählen Sie den gewünschten Moderator aus der Mitgliederliste aus.";
            this.MainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MemberListBox
            // 
            this.MemberListBox.FormattingEnabled = true;
            this.MemberListBox.HorizontalScrollbar = true;
            this.MemberListBox.Location = new System.Drawing.Point(12, 98);
            this.MemberListBox.Name = "MemberListBox";
            this.MemberListBox.Size = new System.Drawing.Size(387, 251);
            this.MemberListBox.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(35, 366);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(97, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "Übernehmen";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(262, 366);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(97, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // SelectRoleLabel
            // 
            this.SelectRoleLabel.Location = new System.Drawing.Point(12, 62);
            this.SelectRoleLabel.Name = "SelectRoleLabel";
            this.SelectRoleLabel.Size = new System.Drawing.Size(133, 23);
            this.SelectRoleLabel.TabIndex = 4;
            this.SelectRoleLabel.Text = "Nach Rolle filtern";
            this.SelectRoleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RoleComboBox
            // 
            this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RoleComboBox.FormattingEnabled = true;
            this.RoleComboBox.Location = new System.Drawing.Point(162, 62);
            this.RoleComboBox.Name = "RoleComboBox";
            this.RoleComboBox.Size = new System.Drawing.Size(237, 21);
            this.RoleComboBox.TabIndex = 5;
            this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
            // 
            // ChooseModeratorForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(411, 401);
            this.Controls.Add(this.RoleComboBox);
            this.Controls.Add(this.SelectRoleLabel);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MemberListBox);
            this.Controls.Add(this.MainLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseModeratorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Moderator auswählen";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
