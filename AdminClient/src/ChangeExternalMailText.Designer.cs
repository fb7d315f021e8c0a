namespace AdminClient
{
	partial class ChangeExternalMailText
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Die zu ersetzende Methode aufrufen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		#region Vom Windows Form-Designer generierter Code
		
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.RoleLabel = new System.Windows.Forms.Label();
			this.SubjectLabel = new System.Windows.Forms.Label();
			this.SubjectTextBox = new System.Windows.Forms.TextBox();
			this.TextLabel = new System.Windows.Forms.Label();
			this.TextTextBox = new System.Windows.Forms.TextBox();
			this.ReplacementTextLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.ResetButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.RoleComboBoxLabel = new System.Windows.Forms.Label();
			this.RoleComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// RoleLabel
			// 
			this.RoleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RoleLabel.Location = new System.Drawing.Point(12, 9);
			this.RoleLabel.Name = "RoleLabel";
			this.RoleLabel.Size = new System.Drawing.Size(349, 23);
			this.RoleLabel.TabIndex = 0;
			this.RoleLabel.Text = "Rolle %1";
			this.RoleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SubjectLabel
			// 
			this.SubjectLabel.Location = new System.Drawing.Point(12, 45);
			this.SubjectLabel.Name = "SubjectLabel";
			this.SubjectLabel.Size = new System.Drawing.Size(87, 23);
			this.SubjectLabel.TabIndex = 1;
			this.SubjectLabel.Text = "Betreff";
			this.SubjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SubjectTextBox
			// 
			this.SubjectTextBox.Location = new System.Drawing.Point(97, 48);
			this.SubjectTextBox.Name = "SubjectTextBox";
			this.SubjectTextBox.Size = new System.Drawing.Size(315, 20);
			this.SubjectTextBox.TabIndex = 2;
			this.SubjectTextBox.TextChanged += new System.EventHandler(this.SubjectTextBoxTextChanged);
			// 
			// TextLabel
			// 
			this.TextLabel.Location = new System.Drawing.Point(12, 81);
			this.TextLabel.Name = "TextLabel";
			this.TextLabel.Size = new System.Drawing.Size(87, 23);
			this.TextLabel.TabIndex = 3;
			this.TextLabel.Text = "Text";
			this.TextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextTextBox
			// 
			this.TextTextBox.AcceptsReturn = true;
			this.TextTextBox.Location = new System.Drawing.Point(97, 84);
			this.TextTextBox.Multiline = true;
			this.TextTextBox.Name = "TextTextBox";
			this.TextTextBox.Size = new System.Drawing.Size(315, 157);
			this.TextTextBox.TabIndex = 4;
			this.TextTextBox.TextChanged += new System.EventHandler(this.TextTextBoxTextChanged);
			// 
			// ReplacementTextLabel
			// 
			this.ReplacementTextLabel.Location = new System.Drawing.Point(12, 244);
			this.ReplacementTextLabel.Name = "ReplacementTextLabel";
			this.ReplacementTextLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ReplacementTextLabel.Size = new System.Drawing.Size(400, 37);
			this.ReplacementTextLabel.TabIndex = 5;
			this.ReplacementTextLabel.Text = "(Ersetzungsmarken: ~login~, ~username~, ~password~, ~fullname~)";
			this.ReplacementTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(25, 295);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(100, 23);
			this.OKButton.TabIndex = 6;
			this.OKButton.Text = "Speichern";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// ResetButton
			// 
			this.ResetButton.Location = new System.Drawing.Point(163, 295);
			this.ResetButton.Name = "ResetButton";
			this.ResetButton.Size = new System.Drawing.Size(100, 23);
			this.ResetButton.TabIndex = 7;
			this.ResetButton.Text = "Zurücksetzen";
			this.ResetButton.UseVisualStyleBackColor = true;
			this.ResetButton.Click += new System.EventHandler(this.ResetButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(295, 295);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(100, 23);
			this.DismissButton.TabIndex = 8;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// RoleComboBoxLabel
			// 
			this.RoleComboBoxLabel.Location = new System.Drawing.Point(12, 9);
			this.RoleComboBoxLabel.Name = "RoleComboBoxLabel";
			this.RoleComboBoxLabel.Size = new System.Drawing.Size(87, 23);
			this.RoleComboBoxLabel.TabIndex = 9;
			this.RoleComboBoxLabel.Text = "Rolle";
			this.RoleComboBoxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RoleComboBox
			// 
			this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RoleComboBox.FormattingEnabled = true;
			this.RoleComboBox.Location = new System.Drawing.Point(97, 12);
			this.RoleComboBox.Name = "RoleComboBox";
			this.RoleComboBox.Size = new System.Drawing.Size(204, 21);
			this.RoleComboBox.TabIndex = 10;
			this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
			// 
			// ChangeExternalMailTextForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(424, 331);
			this.Controls.Add(this.RoleComboBox);
			this.Controls.Add(this.RoleComboBoxLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.ResetButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ReplacementTextLabel);
			this.Controls.Add(this.TextTextBox);
			this.Controls.Add(this.TextLabel);
			this.Controls.Add(this.SubjectTextBox);
			this.Controls.Add(this.SubjectLabel);
			this.Controls.Add(this.RoleLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeExternalMailTextForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "E-Mail Vorlage bearbeiten";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private System.Windows.Forms.ComboBox RoleComboBox;
		private System.Windows.Forms.Label RoleComboBoxLabel;
		private System.Windows.Forms.Label ReplacementTextLabel;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button ResetButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.TextBox TextTextBox;
		private System.Windows.Forms.Label TextLabel;
		private System.Windows.Forms.TextBox SubjectTextBox;
		private System.Windows.Forms.Label SubjectLabel;
		private System.Windows.Forms.Label RoleLabel;
	}
}
