namespace Webweaver
{
	partial class SelectTempLoginVersionInPortableVersion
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
			this.MainLabel = new System.Windows.Forms.Label();
			this.NormalEditionRadioButton = new System.Windows.Forms.RadioButton();
			this.TempEditionRadioButton = new System.Windows.Forms.RadioButton();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			
			this.MainLabel.Location = new System.Drawing.Point(12, 9);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(372, 44);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = "Sie können jetzt bestimmen, ob Sie aus Gründen des Datenschutzes Ihren Benutzernamen und Ihr Passwort nicht auf dem USB-Stick für den automatischen Login speichern wollen.";
			
			this.NormalEditionRadioButton.Location = new System.Drawing.Point(12, 56);
			this.NormalEditionRadioButton.Name = "NormalEditionRadioButton";
			this.NormalEditionRadioButton.Size = new System.Drawing.Size(401, 24);
			this.NormalEditionRadioButton.TabIndex = 1;
			this.NormalEditionRadioButton.Text = "Profil auf dem USB-Stick für automatischen Login speichern";
			this.NormalEditionRadioButton.UseVisualStyleBackColor = true;
			
			this.TempEditionRadioButton.Checked = true;
			this.TempEditionRadioButton.Location = new System.Drawing.Point(12, 86);
			this.TempEditionRadioButton.Name = "TempEditionRadioButton";
			this.TempEditionRadioButton.Size = new System.Drawing.Size(401, 24);
			this.TempEditionRadioButton.TabIndex = 2;
			this.TempEditionRadioButton.TabStop = true;
			this.TempEditionRadioButton.Text = "Profil nicht auf dem USB-Stick speichern und bei jedem Start eingeben";
			this.TempEditionRadioButton.UseVisualStyleBackColor = true;
			
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(42, 128);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(94, 23);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(270, 128);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(94, 23);
			this.DismissButton.TabIndex = 4;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(417, 167);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.TempEditionRadioButton);
			this.Controls.Add(this.NormalEditionRadioButton);
			this.Controls.Add(this.MainLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectTempLoginVersionInPortableVersionFormClass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop PE - Verwendungsart";
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.RadioButton TempEditionRadioButton;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.RadioButton NormalEditionRadioButton;
		private System.Windows.Forms.Label MainLabel;
		#endregion
	}
}
