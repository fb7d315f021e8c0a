/*
 * Shows a modal picker of base users narrowed to given role IDs. The constructor overrides the
 * designer's German texts with localized resources, then fills the list box with one
 * BaseUserListItem per matching membership and sorts it. OK, Enter or a double-click copies the
 * selected item into SelectedBaseUser, sets DialogResult OK and hides the form. With no selection,
 * the form stays open. The caller reads SelectedBaseUser after the modal returns.
 */
#region Using Directives....
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
#endregion

namespace AdminClient
{
    public class ChooseBaseUser : Form
    {
        #region Manually Added Code...

        /// <summary>
        /// Stays null unless OK is pressed with an item selected.
        /// </summary>
        public BaseUserListItem SelectedBaseUser { get; set; }

        /// <summary>
        /// Lists only memberships whose MemberOfType is in roleIdList. An empty roleIdList gives an
        /// empty list, so OK can never succeed.
        /// </summary>
        public ChooseBaseUser(List<int> roleIdList, List<UserMembershipEntry> membershipList)
        {
            // InitializeComponent must run first because it creates MainLabel, OKButton,
            // DismissButton and MemberListBox, which the following lines use.
            InitializeComponent();

            this.MainLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChooseBaseUserForm.MainLabel.Text");
            this.OKButton.Text = MideTec.WebweaverResources.GetString("AssumeButton.Text");
            this.DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
            this.Text = MideTec.WebweaverResources.GetString("Admin.ChooseBaseUserFormTitle.Text");

            // Double-click runs the same handler, so it follows the same no-selection rule.
            this.MemberListBox.DoubleClick += new EventHandler(this.OKButtonClick);

            // A duplicate entry in membershipList gives a duplicate item in the list, because
            // nothing here removes repeats.
            foreach (UserMembershipEntry umEntry in membershipList)
            {
                if (roleIdList.Contains(umEntry.MemberOfType))
                {
                    BaseUserListItem buEntry = new BaseUserListItem();

                    buEntry.Login = umEntry.MemberOfLogin;
                    buEntry.Name = umEntry.Name;
                    // Role keeps the raw MemberOfType value that passed the filter.
                    buEntry.Role = umEntry.MemberOfType;

                    this.MemberListBox.Items.Add(buEntry);
                }
            }

            // Set after filling, so the items already added are sorted by their display text.
            this.MemberListBox.Sorted = true;
        }

        /// <summary>
        /// DismissButton carries DialogResult.Cancel and is the form's CancelButton, so Esc also
        /// ends here, and SelectedBaseUser is not changed.
        /// </summary>
        void DismissButtonClick(object sender, EventArgs e)
        {
            this.Hide();
            Application.DoEvents();

        }

        void OKButtonClick(object sender, EventArgs e)
        {
            // The OK button carries no DialogResult (under Mono a button's result closes the dialog
            // before Click runs), so None keeps the modal open when nothing is selected.
            if (this.MemberListBox.SelectedIndex != -1)
            {
                this.SelectedBaseUser = (BaseUserListItem)this.MemberListBox.SelectedItem;
                this.DialogResult = DialogResult.OK;
                // Hide rather than Close keeps the instance, so the caller can read
                // SelectedBaseUser afterwards.
                this.Hide();
            }
            else DialogResult = DialogResult.None;

            Application.DoEvents();
        }

        #endregion
        #region Visual Studio Designer Generated Code...
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.ListBox MemberListBox;
        private System.Windows.Forms.Label MainLabel;

        /// <summary>
        /// Releases the designer container when disposing is true, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets fixed pixel positions and sizes; AutoScaleMode.Font rescales them against a 6x13
        /// base font size.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainLabel = new System.Windows.Forms.Label();
            this.MemberListBox = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(264, 36);
            this.MainLabel.TabIndex = 0;
            this.MainLabel.Text = "Bitte wählen Sie die gewünschte Hauptinstitution aus.";
            this.MainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MemberListBox
            // 
            this.MemberListBox.FormattingEnabled = true;
            this.MemberListBox.HorizontalScrollbar = true;
            this.MemberListBox.Location = new System.Drawing.Point(12, 48);
            this.MemberListBox.Name = "MemberListBox";
            this.MemberListBox.Size = new System.Drawing.Size(264, 147);
            this.MemberListBox.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(39, 210);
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
            this.DismissButton.Location = new System.Drawing.Point(152, 210);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(97, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // ChooseBaseUserForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(289, 250);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MemberListBox);
            this.Controls.Add(this.MainLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseBaseUserForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hauptinstitution auswählen";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
