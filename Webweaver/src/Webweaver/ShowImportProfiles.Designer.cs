namespace Webweaver
{
	partial class ShowImportProfiles
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.ProfilesListBox = new System.Windows.Forms.ListBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MainLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			
			this.ProfilesListBox.FormattingEnabled = true;
			this.ProfilesListBox.HorizontalScrollbar = true;
			this.ProfilesListBox.Location = new System.Drawing.Point(12, 62);
			this.ProfilesListBox.Name = "ProfilesListBox";
			this.ProfilesListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.ProfilesListBox.Size = new System.Drawing.Size(268, 160);
			this.ProfilesListBox.Sorted = true;
			this.ProfilesListBox.TabIndex = 1;
			
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(26, 240);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(93, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "Importieren";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(169, 240);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(96, 23);
			this.DismissButton.TabIndex = 3;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			
			this.MainLabel.Location = new System.Drawing.Point(12, 9);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(268, 42);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = "Im gewünschten Pfad wurden folgende WebWeaver Desktop Profile gefunden. Sollen die" +
				"se Profile in WebWeaver Desktop PE importiert werden?";
			
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(292, 275);
			this.Controls.Add(this.MainLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ProfilesListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowImportProfilesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Gefundene Profile";
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox ProfilesListBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Label MainLabel;
		#endregion
	}
}
