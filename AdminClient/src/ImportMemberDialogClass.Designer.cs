namespace AdminClient
{
	partial class ImportMemberDialogClass
	{
		#region Windows Form Designer generated code
		
		public static System.Collections.ArrayList NotAvaiableClassesArrayList = new System.Collections.ArrayList();
		public static System.Collections.ArrayList NotAvaiableGroupsArrayList = new System.Collections.ArrayList();

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.RoleComboBox = new System.Windows.Forms.ComboBox();
			this.MappingGroupBox = new System.Windows.Forms.GroupBox();
			this.MappingBComboBox = new System.Windows.Forms.ComboBox();
			this.MappingComboBox = new System.Windows.Forms.ComboBox();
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
			this.MappingGroupBox.Controls.Add(this.MappingComboBox);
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
			// MappingComboBox
			// 
			this.MappingComboBox.Enabled = false;
			this.MappingComboBox.FormattingEnabled = true;
			this.MappingComboBox.Location = new System.Drawing.Point(78, 22);
			this.MappingComboBox.Name = "MappingComboBox";
			this.MappingComboBox.Size = new System.Drawing.Size(176, 21);
			this.MappingComboBox.TabIndex = 3;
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
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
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
