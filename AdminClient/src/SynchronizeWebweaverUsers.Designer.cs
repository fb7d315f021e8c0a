namespace AdminClient
{
    public partial class SynchronizeWebweaverUsers
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox CreateNewGroupsOrClassesCheckBox;
        private System.Windows.Forms.GroupBox CommonSettingsGroupBox;
        private System.Windows.Forms.CheckBox AutomaticPasswordCheckBox;
        private System.Windows.Forms.ComboBox MappingBComboBox;
        private System.Windows.Forms.Label MappingALabel;
        private System.Windows.Forms.ComboBox MappingAComboBox;
        private System.Windows.Forms.Label MappingBLabel;
        private System.Windows.Forms.GroupBox MappingGroupBox;
        private System.Windows.Forms.ComboBox RoleComboBox;
        private System.Windows.Forms.Label RoleLabel;
        private System.Windows.Forms.GroupBox ChangedMembersGroupBox;
        private System.Windows.Forms.ListBox ChangedMembersListBox;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.ListBox ForDeletionMarkedUsersListBox;
        private System.Windows.Forms.GroupBox ForDeletionMarkedUsersGroupBox;
        private System.Windows.Forms.ListBox NewMembersListBox;
        private System.Windows.Forms.GroupBox NewMembersGroupBox;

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
            this.NewMembersGroupBox = new System.Windows.Forms.GroupBox();
            this.AutomaticPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.MappingGroupBox = new System.Windows.Forms.GroupBox();
            this.MappingBLabel = new System.Windows.Forms.Label();
            this.MappingAComboBox = new System.Windows.Forms.ComboBox();
            this.MappingALabel = new System.Windows.Forms.Label();
            this.MappingBComboBox = new System.Windows.Forms.ComboBox();
            this.RoleLabel = new System.Windows.Forms.Label();
            this.RoleComboBox = new System.Windows.Forms.ComboBox();
            this.NewMembersListBox = new System.Windows.Forms.ListBox();
            this.ChangedMembersGroupBox = new System.Windows.Forms.GroupBox();
            this.ChangedMembersListBox = new System.Windows.Forms.ListBox();
            this.ForDeletionMarkedUsersGroupBox = new System.Windows.Forms.GroupBox();
            this.ForDeletionMarkedUsersListBox = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.CommonSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.CreateNewGroupsOrClassesCheckBox = new System.Windows.Forms.CheckBox();
            this.NewMembersGroupBox.SuspendLayout();
            this.MappingGroupBox.SuspendLayout();
            this.ChangedMembersGroupBox.SuspendLayout();
            this.ForDeletionMarkedUsersGroupBox.SuspendLayout();
            this.CommonSettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // NewMembersGroupBox
            // 
            this.NewMembersGroupBox.Controls.Add(this.AutomaticPasswordCheckBox);
            this.NewMembersGroupBox.Controls.Add(this.MappingGroupBox);
            this.NewMembersGroupBox.Controls.Add(this.RoleLabel);
            this.NewMembersGroupBox.Controls.Add(this.RoleComboBox);
            this.NewMembersGroupBox.Controls.Add(this.NewMembersListBox);
            this.NewMembersGroupBox.Location = new System.Drawing.Point(12, 12);
            this.NewMembersGroupBox.Name = "NewMembersGroupBox";
            this.NewMembersGroupBox.Size = new System.Drawing.Size(208, 392);
            this.NewMembersGroupBox.TabIndex = 0;
            this.NewMembersGroupBox.TabStop = false;
            this.NewMembersGroupBox.Text = "Neue Mitglieder";
            // 
            // AutomaticPasswordCheckBox
            // 
            this.AutomaticPasswordCheckBox.Location = new System.Drawing.Point(6, 356);
            this.AutomaticPasswordCheckBox.Name = "AutomaticPasswordCheckBox";
            this.AutomaticPasswordCheckBox.Size = new System.Drawing.Size(186, 24);
            this.AutomaticPasswordCheckBox.TabIndex = 8;
            this.AutomaticPasswordCheckBox.Text = "Passwort automatisch";
            this.AutomaticPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // MappingGroupBox
            // 
            this.MappingGroupBox.Controls.Add(this.MappingBLabel);
            this.MappingGroupBox.Controls.Add(this.MappingAComboBox);
            this.MappingGroupBox.Controls.Add(this.MappingALabel);
            this.MappingGroupBox.Controls.Add(this.MappingBComboBox);
            this.MappingGroupBox.Location = new System.Drawing.Point(18, 266);
            this.MappingGroupBox.Name = "MappingGroupBox";
            this.MappingGroupBox.Size = new System.Drawing.Size(174, 79);
            this.MappingGroupBox.TabIndex = 7;
            this.MappingGroupBox.TabStop = false;
            this.MappingGroupBox.Text = "Zuordnung";
            // 
            // MappingBLabel
            // 
            this.MappingBLabel.Location = new System.Drawing.Point(6, 45);
            this.MappingBLabel.Name = "MappingBLabel";
            this.MappingBLabel.Size = new System.Drawing.Size(26, 23);
            this.MappingBLabel.TabIndex = 6;
            this.MappingBLabel.Text = "B";
            this.MappingBLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MappingAComboBox
            // 
            this.MappingAComboBox.FormattingEnabled = true;
            this.MappingAComboBox.Location = new System.Drawing.Point(38, 19);
            this.MappingAComboBox.Name = "MappingAComboBox";
            this.MappingAComboBox.Size = new System.Drawing.Size(121, 21);
            this.MappingAComboBox.TabIndex = 3;
            // 
            // MappingALabel
            // 
            this.MappingALabel.Location = new System.Drawing.Point(6, 19);
            this.MappingALabel.Name = "MappingALabel";
            this.MappingALabel.Size = new System.Drawing.Size(26, 23);
            this.MappingALabel.TabIndex = 4;
            this.MappingALabel.Text = "A";
            this.MappingALabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MappingBComboBox
            // 
            this.MappingBComboBox.FormattingEnabled = true;
            this.MappingBComboBox.Location = new System.Drawing.Point(38, 47);
            this.MappingBComboBox.Name = "MappingBComboBox";
            this.MappingBComboBox.Size = new System.Drawing.Size(121, 21);
            this.MappingBComboBox.TabIndex = 5;
            // 
            // RoleLabel
            // 
            this.RoleLabel.Location = new System.Drawing.Point(6, 239);
            this.RoleLabel.Name = "RoleLabel";
            this.RoleLabel.Size = new System.Drawing.Size(65, 23);
            this.RoleLabel.TabIndex = 2;
            this.RoleLabel.Text = "Rolle";
            this.RoleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RoleComboBox
            // 
            this.RoleComboBox.FormattingEnabled = true;
            this.RoleComboBox.Location = new System.Drawing.Point(71, 239);
            this.RoleComboBox.Name = "RoleComboBox";
            this.RoleComboBox.Size = new System.Drawing.Size(121, 21);
            this.RoleComboBox.TabIndex = 1;
            this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
            // 
            // NewMembersListBox
            // 
            this.NewMembersListBox.FormattingEnabled = true;
            this.NewMembersListBox.Location = new System.Drawing.Point(6, 19);
            this.NewMembersListBox.Name = "NewMembersListBox";
            this.NewMembersListBox.Size = new System.Drawing.Size(196, 199);
            this.NewMembersListBox.TabIndex = 0;
            // 
            // ChangedMembersGroupBox
            // 
            this.ChangedMembersGroupBox.Controls.Add(this.ChangedMembersListBox);
            this.ChangedMembersGroupBox.Location = new System.Drawing.Point(248, 12);
            this.ChangedMembersGroupBox.Name = "ChangedMembersGroupBox";
            this.ChangedMembersGroupBox.Size = new System.Drawing.Size(208, 224);
            this.ChangedMembersGroupBox.TabIndex = 1;
            this.ChangedMembersGroupBox.TabStop = false;
            this.ChangedMembersGroupBox.Text = "Geänderte Mitglieder";
            // 
            // ChangedMembersListBox
            // 
            this.ChangedMembersListBox.FormattingEnabled = true;
            this.ChangedMembersListBox.Location = new System.Drawing.Point(6, 19);
            this.ChangedMembersListBox.Name = "ChangedMembersListBox";
            this.ChangedMembersListBox.Size = new System.Drawing.Size(196, 199);
            this.ChangedMembersListBox.TabIndex = 0;
            // 
            // ForDeletionMarkedUsersGroupBox
            // 
            this.ForDeletionMarkedUsersGroupBox.Controls.Add(this.ForDeletionMarkedUsersListBox);
            this.ForDeletionMarkedUsersGroupBox.Location = new System.Drawing.Point(485, 12);
            this.ForDeletionMarkedUsersGroupBox.Name = "ForDeletionMarkedUsersGroupBox";
            this.ForDeletionMarkedUsersGroupBox.Size = new System.Drawing.Size(208, 224);
            this.ForDeletionMarkedUsersGroupBox.TabIndex = 2;
            this.ForDeletionMarkedUsersGroupBox.TabStop = false;
            this.ForDeletionMarkedUsersGroupBox.Text = "Zu löschende Mitglieder";
            // 
            // ForDeletionMarkedUsersListBox
            // 
            this.ForDeletionMarkedUsersListBox.FormattingEnabled = true;
            this.ForDeletionMarkedUsersListBox.Location = new System.Drawing.Point(6, 19);
            this.ForDeletionMarkedUsersListBox.Name = "ForDeletionMarkedUsersListBox";
            this.ForDeletionMarkedUsersListBox.Size = new System.Drawing.Size(196, 199);
            this.ForDeletionMarkedUsersListBox.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(145, 410);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(497, 410);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // CommonSettingsGroupBox
            // 
            this.CommonSettingsGroupBox.Controls.Add(this.CreateNewGroupsOrClassesCheckBox);
            this.CommonSettingsGroupBox.Location = new System.Drawing.Point(491, 251);
            this.CommonSettingsGroupBox.Name = "CommonSettingsGroupBox";
            this.CommonSettingsGroupBox.Size = new System.Drawing.Size(200, 153);
            this.CommonSettingsGroupBox.TabIndex = 5;
            this.CommonSettingsGroupBox.TabStop = false;
            this.CommonSettingsGroupBox.Text = "Allgemein";
            // 
            // CreateNewGroupsOrClassesCheckBox
            // 
            this.CreateNewGroupsOrClassesCheckBox.Checked = true;
            this.CreateNewGroupsOrClassesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CreateNewGroupsOrClassesCheckBox.Location = new System.Drawing.Point(6, 19);
            this.CreateNewGroupsOrClassesCheckBox.Name = "CreateNewGroupsOrClassesCheckBox";
            this.CreateNewGroupsOrClassesCheckBox.Size = new System.Drawing.Size(188, 38);
            this.CreateNewGroupsOrClassesCheckBox.TabIndex = 0;
            this.CreateNewGroupsOrClassesCheckBox.Text = "Erstelle neue Gruppen und Klassen automatisch";
            this.CreateNewGroupsOrClassesCheckBox.UseVisualStyleBackColor = true;
            // 
            // SynchronizeWebweaverUsers
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(707, 454);
            this.ControlBox = false;
            this.Controls.Add(this.CommonSettingsGroupBox);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ForDeletionMarkedUsersGroupBox);
            this.Controls.Add(this.ChangedMembersGroupBox);
            this.Controls.Add(this.NewMembersGroupBox);
            this.Name = "SynchronizeWebweaverUsersForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SynchronizeWebweaverUsersForm";
            this.NewMembersGroupBox.ResumeLayout(false);
            this.MappingGroupBox.ResumeLayout(false);
            this.ChangedMembersGroupBox.ResumeLayout(false);
            this.ForDeletionMarkedUsersGroupBox.ResumeLayout(false);
            this.CommonSettingsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
