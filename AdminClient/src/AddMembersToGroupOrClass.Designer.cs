#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;

using MideTec;

#endregion

namespace AdminClient
{
   partial class AddMembersToGroupOrClass
   {
		#region Variables

		private RadioButton InsertMembersFromClipboardRadioButton;
      private Label GroupOrClassLabel;
      private GroupBox GroupOrClassGroupBox;
      private RadioButton WithoutMappingRadioButton;
      private ListBox MemberListBox;
      private GroupBox MemberGroupBox;
      private RadioButton OnlyAMappingRadioButton;
      private RadioButton OnlyBMappingRadioButton;
      private RadioButton BothMappingRadioButton;
      private ComboBox MappingAComboBox;
      private ComboBox MappingBComboBox;
      private GroupBox MappingGroupBox;
      private GroupBox RoleGroupBox;
      private ComboBox RoleComboBox;
      private TextBox SingleLoginTextBox;
      private Button DismissButton;
      private Button OKButton;
      private Label LoginLabel;
      private RadioButton ChooseNewMemberFromTextBoxRadioButton;
      private RadioButton ChoseNewMemberFromListRadioButton;
      private System.ComponentModel.IContainer components;
      
      #endregion
      
      #region Initialize / Dispose
      
      protected override void Dispose(bool disposing)
      {
         if (disposing) 
         {
            if ((components != null)) 
            {
               components.Dispose();
            }
         }
         
         base.Dispose(disposing);
      }
      
      private void InitializeComponent()
      {
         this.ChoseNewMemberFromListRadioButton = new System.Windows.Forms.RadioButton();
         this.ChooseNewMemberFromTextBoxRadioButton = new System.Windows.Forms.RadioButton();
         this.SingleLoginTextBox = new System.Windows.Forms.TextBox();
         this.LoginLabel = new System.Windows.Forms.Label();
         this.OKButton = new System.Windows.Forms.Button();
         this.DismissButton = new System.Windows.Forms.Button();
         this.RoleComboBox = new System.Windows.Forms.ComboBox();
         this.RoleGroupBox = new System.Windows.Forms.GroupBox();
         this.MappingGroupBox = new System.Windows.Forms.GroupBox();
         this.WithoutMappingRadioButton = new System.Windows.Forms.RadioButton();
         this.MappingBComboBox = new System.Windows.Forms.ComboBox();
         this.MappingAComboBox = new System.Windows.Forms.ComboBox();
         this.BothMappingRadioButton = new System.Windows.Forms.RadioButton();
         this.OnlyBMappingRadioButton = new System.Windows.Forms.RadioButton();
         this.OnlyAMappingRadioButton = new System.Windows.Forms.RadioButton();
         this.MemberGroupBox = new System.Windows.Forms.GroupBox();
         this.MemberListBox = new System.Windows.Forms.ListBox();
         this.GroupOrClassGroupBox = new System.Windows.Forms.GroupBox();
         this.GroupOrClassLabel = new System.Windows.Forms.Label();
         this.InsertMembersFromClipboardRadioButton = new System.Windows.Forms.RadioButton();
         this.RoleGroupBox.SuspendLayout();
         this.MappingGroupBox.SuspendLayout();
         this.MemberGroupBox.SuspendLayout();
         this.GroupOrClassGroupBox.SuspendLayout();
         this.SuspendLayout();
         // 
         // ChoseNewMemberFromListRadioButton
         // 
         this.ChoseNewMemberFromListRadioButton.Location = new System.Drawing.Point(12, 73);
         this.ChoseNewMemberFromListRadioButton.Name = "ChoseNewMemberFromListRadioButton";
         this.ChoseNewMemberFromListRadioButton.Size = new System.Drawing.Size(531, 24);
         this.ChoseNewMemberFromListRadioButton.TabIndex = 1;
         this.ChoseNewMemberFromListRadioButton.TabStop = true;
         this.ChoseNewMemberFromListRadioButton.Text = "Neue Mitglieder aus Liste auswählen";
         this.ChoseNewMemberFromListRadioButton.UseVisualStyleBackColor = true;
         this.ChoseNewMemberFromListRadioButton.CheckedChanged += new System.EventHandler(ChoseNewMemberFromListRadioButtonCheckedChanged);
         // 
         // ChooseNewMemberFromTextBoxRadioButton
         // 
         this.ChooseNewMemberFromTextBoxRadioButton.Location = new System.Drawing.Point(12, 277);
         this.ChooseNewMemberFromTextBoxRadioButton.Name = "ChooseNewMemberFromTextBoxRadioButton";
         this.ChooseNewMemberFromTextBoxRadioButton.Size = new System.Drawing.Size(531, 24);
         this.ChooseNewMemberFromTextBoxRadioButton.TabIndex = 5;
         this.ChooseNewMemberFromTextBoxRadioButton.TabStop = true;
         this.ChooseNewMemberFromTextBoxRadioButton.Text = "Neues Mitglied aus Login hinzufügen";
         this.ChooseNewMemberFromTextBoxRadioButton.UseVisualStyleBackColor = true;
         this.ChooseNewMemberFromTextBoxRadioButton.CheckedChanged += new System.EventHandler(ChooseNewMemberFromTextBoxRadioButtonCheckedChanged);
         // 
         // SingleLoginTextBox
         // 
         this.SingleLoginTextBox.Enabled = false;
         this.SingleLoginTextBox.Location = new System.Drawing.Point(114, 307);
         this.SingleLoginTextBox.Name = "SingleLoginTextBox";
         this.SingleLoginTextBox.Size = new System.Drawing.Size(261, 20);
         this.SingleLoginTextBox.TabIndex = 7;
         // 
         // LoginLabel
         // 
         this.LoginLabel.Enabled = false;
         this.LoginLabel.Location = new System.Drawing.Point(42, 304);
         this.LoginLabel.Name = "LoginLabel";
         this.LoginLabel.Size = new System.Drawing.Size(69, 23);
         this.LoginLabel.TabIndex = 6;
         this.LoginLabel.Text = "Login";
         this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // OKButton
         // 
         this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.OKButton.Location = new System.Drawing.Point(75, 405);
         this.OKButton.Name = "OKButton";
         this.OKButton.Size = new System.Drawing.Size(91, 23);
         this.OKButton.TabIndex = 8;
         this.OKButton.Text = "Hinzufügen";
         this.OKButton.UseVisualStyleBackColor = true;
         this.OKButton.Click += new System.EventHandler(OKButtonClick);
         // 
         // DismissButton
         // 
         this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.DismissButton.Location = new System.Drawing.Point(386, 405);
         this.DismissButton.Name = "DismissButton";
         this.DismissButton.Size = new System.Drawing.Size(91, 23);
         this.DismissButton.TabIndex = 9;
         this.DismissButton.Text = "Abbrechen";
         this.DismissButton.UseVisualStyleBackColor = true;
         this.DismissButton.Click += new System.EventHandler(DismissButtonClick);
         // 
         // RoleComboBox
         // 
         this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.RoleComboBox.FormattingEnabled = true;
         this.RoleComboBox.Location = new System.Drawing.Point(6, 19);
         this.RoleComboBox.Name = "RoleComboBox";
         this.RoleComboBox.Size = new System.Drawing.Size(248, 21);
         this.RoleComboBox.TabIndex = 0;
         this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(RoleComboBoxSelectedIndexChanged);
         // 
         // RoleGroupBox
         // 
         this.RoleGroupBox.Controls.Add(this.RoleComboBox);
         this.RoleGroupBox.Location = new System.Drawing.Point(36, 103);
         this.RoleGroupBox.Name = "RoleGroupBox";
         this.RoleGroupBox.Size = new System.Drawing.Size(274, 48);
         this.RoleGroupBox.TabIndex = 2;
         this.RoleGroupBox.TabStop = false;
         this.RoleGroupBox.Text = "Rolle";
         // 
         // MappingGroupBox
         // 
         this.MappingGroupBox.Controls.Add(this.WithoutMappingRadioButton);
         this.MappingGroupBox.Controls.Add(this.MappingBComboBox);
         this.MappingGroupBox.Controls.Add(this.MappingAComboBox);
         this.MappingGroupBox.Controls.Add(this.BothMappingRadioButton);
         this.MappingGroupBox.Controls.Add(this.OnlyBMappingRadioButton);
         this.MappingGroupBox.Controls.Add(this.OnlyAMappingRadioButton);
         this.MappingGroupBox.Enabled = false;
         this.MappingGroupBox.Location = new System.Drawing.Point(36, 157);
         this.MappingGroupBox.Name = "MappingGroupBox";
         this.MappingGroupBox.Size = new System.Drawing.Size(274, 107);
         this.MappingGroupBox.TabIndex = 3;
         this.MappingGroupBox.TabStop = false;
         this.MappingGroupBox.Text = "Zuordnung";
         // 
         // WithoutMappingRadioButton
         // 
         this.WithoutMappingRadioButton.Checked = true;
         this.WithoutMappingRadioButton.Location = new System.Drawing.Point(6, 75);
         this.WithoutMappingRadioButton.Name = "WithoutMappingRadioButton";
         this.WithoutMappingRadioButton.Size = new System.Drawing.Size(109, 24);
         this.WithoutMappingRadioButton.TabIndex = 4;
         this.WithoutMappingRadioButton.TabStop = true;
         this.WithoutMappingRadioButton.Text = "Ohne";
         this.WithoutMappingRadioButton.UseVisualStyleBackColor = true;
         this.WithoutMappingRadioButton.CheckedChanged += new System.EventHandler(WithoutMappingRadioButtonCheckedChanged);
         // 
         // MappingBComboBox
         // 
         this.MappingBComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.MappingBComboBox.Enabled = false;
         this.MappingBComboBox.FormattingEnabled = true;
         this.MappingBComboBox.Location = new System.Drawing.Point(78, 49);
         this.MappingBComboBox.Name = "MappingBComboBox";
         this.MappingBComboBox.Size = new System.Drawing.Size(176, 21);
         this.MappingBComboBox.TabIndex = 3;
         this.MappingBComboBox.SelectedIndexChanged += new System.EventHandler(MappingBComboBoxSelectedIndexChanged);
         // 
         // MappingAComboBox
         // 
         this.MappingAComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.MappingAComboBox.Enabled = false;
         this.MappingAComboBox.FormattingEnabled = true;
         this.MappingAComboBox.Location = new System.Drawing.Point(78, 22);
         this.MappingAComboBox.Name = "MappingComboBox";
         this.MappingAComboBox.Size = new System.Drawing.Size(176, 21);
         this.MappingAComboBox.TabIndex = 1;
         this.MappingAComboBox.SelectedIndexChanged += new System.EventHandler(MappingComboBoxSelectedIndexChanged);
         // 
         // BothMappingRadioButton
         // 
         this.BothMappingRadioButton.Location = new System.Drawing.Point(145, 77);
         this.BothMappingRadioButton.Name = "BothMappingRadioButton";
         this.BothMappingRadioButton.Size = new System.Drawing.Size(109, 24);
         this.BothMappingRadioButton.TabIndex = 5;
         this.BothMappingRadioButton.Text = "A und B";
         this.BothMappingRadioButton.UseVisualStyleBackColor = true;
         this.BothMappingRadioButton.CheckedChanged += new System.EventHandler(BothMappingRadioButtonCheckedChanged);
         // 
         // OnlyBMappingRadioButton
         // 
         this.OnlyBMappingRadioButton.Location = new System.Drawing.Point(6, 46);
         this.OnlyBMappingRadioButton.Name = "OnlyBMappingRadioButton";
         this.OnlyBMappingRadioButton.Size = new System.Drawing.Size(66, 24);
         this.OnlyBMappingRadioButton.TabIndex = 2;
         this.OnlyBMappingRadioButton.Text = "nur B";
         this.OnlyBMappingRadioButton.UseVisualStyleBackColor = true;
         this.OnlyBMappingRadioButton.CheckedChanged += new System.EventHandler(OnlyBMappingRadioButtonCheckedChanged);
         // 
         // OnlyAMappingRadioButton
         // 
         this.OnlyAMappingRadioButton.Location = new System.Drawing.Point(6, 19);
         this.OnlyAMappingRadioButton.Name = "OnlyAMappingRadioButton";
         this.OnlyAMappingRadioButton.Size = new System.Drawing.Size(66, 24);
         this.OnlyAMappingRadioButton.TabIndex = 0;
         this.OnlyAMappingRadioButton.Text = "nur A";
         this.OnlyAMappingRadioButton.UseVisualStyleBackColor = true;
         this.OnlyAMappingRadioButton.CheckedChanged += new System.EventHandler(OnlyAMappingRadioButtonCheckedChanged);
         // 
         // MemberGroupBox
         // 
         this.MemberGroupBox.Controls.Add(this.MemberListBox);
         this.MemberGroupBox.Enabled = false;
         this.MemberGroupBox.Location = new System.Drawing.Point(316, 103);
         this.MemberGroupBox.Name = "MemberGroupBox";
         this.MemberGroupBox.Size = new System.Drawing.Size(227, 161);
         this.MemberGroupBox.TabIndex = 4;
         this.MemberGroupBox.TabStop = false;
         this.MemberGroupBox.Text = "Mitglieder auswählen";
         // 
         // MemberListBox
         // 
         this.MemberListBox.FormattingEnabled = true;
         this.MemberListBox.Location = new System.Drawing.Point(6, 19);
         this.MemberListBox.Name = "MemberListBox";
         this.MemberListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
         this.MemberListBox.Size = new System.Drawing.Size(215, 134);
         this.MemberListBox.TabIndex = 0;
         // 
         // GroupOrClassGroupBox
         // 
         this.GroupOrClassGroupBox.Controls.Add(this.GroupOrClassLabel);
         this.GroupOrClassGroupBox.Location = new System.Drawing.Point(12, 15);
         this.GroupOrClassGroupBox.Name = "GroupOrClassGroupBox";
         this.GroupOrClassGroupBox.Size = new System.Drawing.Size(531, 52);
         this.GroupOrClassGroupBox.TabIndex = 0;
         this.GroupOrClassGroupBox.TabStop = false;
         this.GroupOrClassGroupBox.Text = "Mitglieder hinzufügen zu";
         // 
         // GroupOrClassLabel
         // 
         this.GroupOrClassLabel.Location = new System.Drawing.Point(6, 16);
         this.GroupOrClassLabel.Name = "GroupOrClassLabel";
         this.GroupOrClassLabel.Size = new System.Drawing.Size(519, 33);
         this.GroupOrClassLabel.TabIndex = 0;
         this.GroupOrClassLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // InsertMembersFromClipboardRadioButton
         // 
         this.InsertMembersFromClipboardRadioButton.Location = new System.Drawing.Point(12, 344);
         this.InsertMembersFromClipboardRadioButton.Name = "InsertMembersFromClipboardRadioButton";
         this.InsertMembersFromClipboardRadioButton.Size = new System.Drawing.Size(531, 24);
         this.InsertMembersFromClipboardRadioButton.TabIndex = 10;
         this.InsertMembersFromClipboardRadioButton.TabStop = true;
         this.InsertMembersFromClipboardRadioButton.Text = "Neue Mitglieder aus den Logins der Zwischenablage hinzufügen";
         this.InsertMembersFromClipboardRadioButton.UseVisualStyleBackColor = true;
         this.InsertMembersFromClipboardRadioButton.CheckedChanged += new System.EventHandler(InsertMembersFromClipboardRadioButtonCheckedChanged);
         // 
         // AddMembersToGroupOrClass
         // 
         this.AcceptButton = this.OKButton;
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.CancelButton = this.DismissButton;
         this.ClientSize = new System.Drawing.Size(555, 450);
         this.Controls.Add(this.InsertMembersFromClipboardRadioButton);
         this.Controls.Add(this.GroupOrClassGroupBox);
         this.Controls.Add(this.MemberGroupBox);
         this.Controls.Add(this.MappingGroupBox);
         this.Controls.Add(this.RoleGroupBox);
         this.Controls.Add(this.DismissButton);
         this.Controls.Add(this.OKButton);
         this.Controls.Add(this.LoginLabel);
         this.Controls.Add(this.SingleLoginTextBox);
         this.Controls.Add(this.ChooseNewMemberFromTextBoxRadioButton);
         this.Controls.Add(this.ChoseNewMemberFromListRadioButton);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AddMembersToGroupOrClassForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Mitglieder hinzufügen";
         this.RoleGroupBox.ResumeLayout(false);
         this.MappingGroupBox.ResumeLayout(false);
         this.MemberGroupBox.ResumeLayout(false);
         this.GroupOrClassGroupBox.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }
	   #endregion
   }
}
