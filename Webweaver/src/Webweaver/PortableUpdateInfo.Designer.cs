namespace Webweaver
{
	partial class PortableUpdateInfo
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
			this.PortableDownloadLinkLabel = new System.Windows.Forms.LinkLabel();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			
			this.MainLabel.Location = new System.Drawing.Point(16, 24);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(360, 56);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = MideTec.WebweaverResources.GetString("MainLabel.Text");
			
			this.PortableDownloadLinkLabel.Location = new System.Drawing.Point(16, 88);
			this.PortableDownloadLinkLabel.Name = "PortableDownloadLinkLabel";
			this.PortableDownloadLinkLabel.Size = new System.Drawing.Size(360, 23);
			this.PortableDownloadLinkLabel.TabIndex = 1;
			this.PortableDownloadLinkLabel.TabStop = true;
			this.PortableDownloadLinkLabel.Text = "Download-Link";
			this.PortableDownloadLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PortableDownloadLinkLabel.LinkClicked +=
				new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.PortableDownloadLinkLabelLinkClicked);
			
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(144, 128);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(88, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(385, 163);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.PortableDownloadLinkLabel);
			this.Controls.Add(this.MainLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PortableUpdateInfoForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop Portable - Updatehinweis";
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.LinkLabel PortableDownloadLinkLabel;
		private System.Windows.Forms.Label MainLabel;
		#endregion
	}
}
