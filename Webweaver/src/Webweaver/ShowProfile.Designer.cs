namespace Webweaver
{
	partial class ShowProfile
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
			this.ProfileListView = new System.Windows.Forms.ListView();
			this.KeyColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.ValueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.OKButton = new System.Windows.Forms.Button();
			this.EditProfileButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			
			this.ProfileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.KeyColumnHeader, this.ValueColumnHeader});
			this.ProfileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ProfileListView.Location = new System.Drawing.Point(12, 12);
			this.ProfileListView.MultiSelect = false;
			this.ProfileListView.Name = "ProfileListView";
			this.ProfileListView.Size = new System.Drawing.Size(338, 344);
			this.ProfileListView.TabIndex = 0;
			this.ProfileListView.TabStop = false;
			this.ProfileListView.UseCompatibleStateImageBehavior = false;
			this.ProfileListView.View = System.Windows.Forms.View.Details;
			
			this.KeyColumnHeader.Text = "";
			this.KeyColumnHeader.Width = 114;
			
			this.ValueColumnHeader.Text = "";
			this.ValueColumnHeader.Width = 209;
			
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(130, 415);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(102, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.Button1Click);
			
			this.EditProfileButton.Location = new System.Drawing.Point(234, 362);
			this.EditProfileButton.Name = "EditProfileButton";
			this.EditProfileButton.Size = new System.Drawing.Size(116, 23);
			this.EditProfileButton.TabIndex = 1;
			this.EditProfileButton.Text = "Profil bearbeiten";
			this.EditProfileButton.UseVisualStyleBackColor = true;
			this.EditProfileButton.Click += new System.EventHandler(this.EditProfileButtonClick);
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(362, 450);
			this.Controls.Add(this.EditProfileButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ProfileListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowProfileForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Profil";
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button EditProfileButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ColumnHeader ValueColumnHeader;
		private System.Windows.Forms.ColumnHeader KeyColumnHeader;
		private System.Windows.Forms.ListView ProfileListView;
		#endregion
	}
}
