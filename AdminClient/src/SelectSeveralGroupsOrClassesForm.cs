/*
 * Lets the user tick users from MainForm.WebweaverUserList whose role number is 18 or 19, and
 * turns the ticked entries back into logins. The constructor builds one display string per such
 * user from the full name and a localized role label. The OK handler recovers logins by rebuilding
 * the same strings and comparing them with the checked items. Nothing but this text links an entry
 * to a user, so both methods must build it from the same resource keys in the same format.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Xml.Serialization;
using System.Linq;
using System.Resources;
using Webweaver;

namespace AdminClient
{
    public class SelectSeveralGroupsOrClassesForm : Form
    {
        /// <summary>
        /// Filled by OKButtonClick with the logins of users matching checked entries, in the order
        /// the checked entries and then the user list are scanned.
        /// </summary>
        public ArrayList SelectedGroupsAndClasses = new ArrayList();
        public ArrayList ShowedGroupLogins = new ArrayList();
        public ArrayList ShowedClassesLogins = new ArrayList();
		private CheckedListBox GroupOrClassCheckedListBox; 
        private GroupBox GroupOrClassGroupBox;
        private Label SelectSeveralGroupsAndClassesLabel;
        private Button DismissButton;
        private Button OKButton;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Replaces the designer's fixed texts with localized strings, then fills the list; if
        /// MainForm.WebweaverUserList holds no users, the list stays empty.
        /// </summary>
        public SelectSeveralGroupsOrClassesForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            WebweaverResourcesClass W_Resource = new WebweaverResourcesClass(typeof (SelectSeveralGroupsOrClassesForm));
            this.Text = W_Resource.GetString("Admin.SelectSeveralGroupsOrClassesFormTitle.Text");
            SelectSeveralGroupsAndClassesLabel.Text = W_Resource.GetString("Admin.SelectServeralGroupsOrClassesForm.SelectSeveralGroupsAndClassesLabel.Text");
            OKButton.Text = W_Resource.GetString("OKButton.Text");
            DismissButton.Text = W_Resource.GetString("DismissButton.Text");
            // Role 18 and role 19 entries are collected apart so each kind is sorted on its own,
            // and all role 18 entries are shown before any role 19 entry.
            ArrayList TempGroupList = new ArrayList();
            ArrayList TempClassList = new ArrayList();
            for (int WebweaverUserIndex = 0; WebweaverUserIndex <= MainForm.WebweaverUserList.Count-1; WebweaverUserIndex++)
            {
                WebweaverUserClass TempUser = (WebweaverUserClass)MainForm.WebweaverUserList[WebweaverUserIndex];
                if (TempUser.RoleNumber.Equals(18))
                {
                    TempGroupList.Add(TempUser.FullName + " (" + W_Resource.GetString("Admin.RoleId18.Text") + ")");
                }
                if (TempUser.RoleNumber.Equals(19))
                {
                    TempClassList.Add(TempUser.FullName + " (" + W_Resource.GetString("Admin.RoleId19.Text") + ")");
                }
            }
            // Every string in one list ends with the same role label, so sorting the whole text
            // orders entries by full name; users sharing a name and role give identical entries.
            TempGroupList.Sort();
            TempClassList.Sort();
            for (int GroupIndex = 0; GroupIndex <= TempGroupList.Count-1; GroupIndex++)
            {
				GroupOrClassCheckedListBox.Items.Add(TempGroupList[GroupIndex].ToString());
            }
            for (int ClassIndex = 0; ClassIndex <= TempClassList.Count-1; ClassIndex++)
            {
                GroupOrClassCheckedListBox.Items.Add(TempClassList[ClassIndex].ToString());
            }
        }
		 
        /// <summary>
        /// Compares every checked entry with every user's rebuilt text, so the work grows with
        /// checked entries times users. Two users with the same full name and role produce
        /// identical text, so ticking an entry for one of them adds both of their logins.
        /// </summary>
        void OKButtonClick(object sender, EventArgs e)
        {
            this.Hide();
			// Created per click, so repeated logins are dropped only within this one confirmation.
			ArrayList AlreadyInserted = new ArrayList();
			CheckedListBox.CheckedItemCollection CheckedLists = GroupOrClassCheckedListBox.CheckedItems;
            WebweaverResourcesClass LocalizationStrings = new WebweaverResourcesClass(typeof(SelectSeveralGroupsOrClassesForm));
            for (int LastCheckedItemIndex = 0; LastCheckedItemIndex <= CheckedLists.Count-1; LastCheckedItemIndex++)
            {
                for (int WebweaverUserIndex = 0; WebweaverUserIndex <=  MainForm.WebweaverUserList.Count-1; WebweaverUserIndex++)
                {
                    WebweaverUserClass TempUser = (WebweaverUserClass)MainForm.WebweaverUserList[WebweaverUserIndex];
                    // An entry matches any user whose full name plus a role label equals its display
                    // text, so the role checks below narrow the match to users of the kind named
                    // by the entry's label.
                    if (CheckedLists[LastCheckedItemIndex].ToString().Equals(TempUser.FullName + " (" + LocalizationStrings.GetString("Admin.RoleId19.Text") + ")") || CheckedLists[LastCheckedItemIndex].ToString().Equals(TempUser.FullName + " (" + LocalizationStrings.GetString("Admin.RoleId18.Text") + ")"))
                    {
                        // A user passes at most one of these two blocks, because its role number
                        // is either 19 or 18.
                        if (CheckedLists[LastCheckedItemIndex].ToString().Contains(LocalizationStrings.GetString("Admin.RoleId19.Text")) && TempUser.RoleNumber.Equals(19))
                        {
                            // A login seen before is skipped and the scan of the remaining users
                            // for this checked entry goes on, so each login is added at most once.
                            if (AlreadyInserted.Contains(TempUser.Login)) continue;
                            SelectedGroupsAndClasses.Add(TempUser.Login);
                            AlreadyInserted.Add(TempUser.Login);
                        }
                        if (CheckedLists[LastCheckedItemIndex].ToString().Contains(LocalizationStrings.GetString("Admin.RoleId18.Text")) && TempUser.RoleNumber.Equals(18))
                        {
                            if (AlreadyInserted.Contains(TempUser.Login)) continue;
                            SelectedGroupsAndClasses.Add(TempUser.Login);
                            AlreadyInserted.Add(TempUser.Login);
                        }
                    }
                }
            }
		}
 
        /// <summary>
        /// Adds nothing to SelectedGroupsAndClasses; the Cancel DialogResult set on this button
        /// tells a modal caller the choice was dismissed.
        /// </summary>
        void DismissButtonClick(object sender, EventArgs e)
        {
            this.Hide();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on an explicit Dispose, while base.Dispose runs in both
            // cases.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
 
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.SelectSeveralGroupsAndClassesLabel = new System.Windows.Forms.Label();
            this.GroupOrClassGroupBox = new System.Windows.Forms.GroupBox();
            this.GroupOrClassCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.GroupOrClassGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(50, 404);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(178, 404);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 1;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // SelectSeveralGroupsAndClassesLabel
            // 
            this.SelectSeveralGroupsAndClassesLabel.Location = new System.Drawing.Point(12, 9);
            this.SelectSeveralGroupsAndClassesLabel.Name = "SelectSeveralGroupsAndClassesLabel";
            this.SelectSeveralGroupsAndClassesLabel.Size = new System.Drawing.Size(289, 50);
            this.SelectSeveralGroupsAndClassesLabel.TabIndex = 2;
            this.SelectSeveralGroupsAndClassesLabel.Text = "Bitte wählen sie die gewünschten Gruppen und Klassen aus, in die sie die markierte" +
                "n Mitglieder einfügen möchten.";
            // 
            // GroupOrClassGroupBox
            // 
            this.GroupOrClassGroupBox.Controls.Add(this.GroupOrClassCheckedListBox);
            this.GroupOrClassGroupBox.Location = new System.Drawing.Point(12, 62);
            this.GroupOrClassGroupBox.Name = "GroupOrClassGroupBox";
            this.GroupOrClassGroupBox.Size = new System.Drawing.Size(289, 326);
            this.GroupOrClassGroupBox.TabIndex = 3;
            this.GroupOrClassGroupBox.TabStop = false;
            // 
            // GroupOrClassCheckedListBox
            // 
            this.GroupOrClassCheckedListBox.CheckOnClick = true;
            this.GroupOrClassCheckedListBox.FormattingEnabled = true;
            this.GroupOrClassCheckedListBox.Location = new System.Drawing.Point(6, 13);
            this.GroupOrClassCheckedListBox.Name = "GroupOrClassCheckedListBox";
            this.GroupOrClassCheckedListBox.Size = new System.Drawing.Size(276, 304);
            this.GroupOrClassCheckedListBox.TabIndex = 0;
            // 
            // SelectSeveralGroupsOrClassesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 445);
            this.ControlBox = false;
            this.Controls.Add(this.GroupOrClassGroupBox);
            this.Controls.Add(this.SelectSeveralGroupsAndClassesLabel);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SelectSeveralGroupsOrClassesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gruppen und Klassen auswählen";
            this.GroupOrClassGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
