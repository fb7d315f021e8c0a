/*
 * Tells the user that client version NewClientVersion is available for the portable edition and
 * shows the configured PortableUpdateURL as a link. The constructor fills the label from a
 * resource text. Clicking the link opens that URL through the shell, but only when the configured
 * OSVersion is "Windows". If the start fails, a warning built from AboutForm's resource strings is
 * shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

namespace Webweaver
{
	/// <summary>
	/// Description of PortableUpdateInfoForm.
	/// </summary>
	public class PortableUpdateInfoForm : System.Windows.Forms.Form
	{

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.LinkLabel PortableDownloadLinkLabel;
		private System.Windows.Forms.Label MainLabel;

		public PortableUpdateInfoForm(string NewClientVersion)
		{
	
			InitializeComponent();

			string _MainLabel = "";

			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(PortableUpdateInfoForm));

			PortableDownloadLinkLabel.Text = MainForm.WebweaverConfiguration.PortableUpdateURL;

			_MainLabel = resources.GetString("Webweaver.PortableUpdateInfoForm.MainLabel.Text");

			// Every "%1" in the resource text is replaced by the passed version string.
			_MainLabel = _MainLabel.Replace("%1", NewClientVersion);

			MainLabel.Text = _MainLabel;
		}
		void OKButtonClick(object sender, EventArgs e)
		{	
			// Hides instead of closing, so the form is not disposed here.
			this.Hide();
		}
		void PortableDownloadLinkLabelLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Any other OSVersion value makes the click do nothing, with no message.
				if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					using (Process p = new Process())
					{
						p.StartInfo.FileName = MainForm.WebweaverConfiguration.PortableUpdateURL;
						// With shell execution the URL is opened by its registered handler rather
						// than run as a program.
						p.StartInfo.UseShellExecute = true;
						p.Start();
					}
				}
			}
			catch (Exception)
			{
				WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(AboutForm));
			
				MessageBox.Show(resources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Text"),resources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Title") , MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortableUpdateInfoForm));
			this.MainLabel = new System.Windows.Forms.Label();
			this.PortableDownloadLinkLabel = new System.Windows.Forms.LinkLabel();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// MainLabel
			//
			this.MainLabel.Location = new System.Drawing.Point(0x10, 0x18);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(360, 56);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = resources.GetString("MainLabel.Text");
			//
			// PortableDownloadLinkLabel
			//
			this.PortableDownloadLinkLabel.Location = new System.Drawing.Point(0x10, 88);
			this.PortableDownloadLinkLabel.Name = "PortableDownloadLinkLabel";
			this.PortableDownloadLinkLabel.Size = new System.Drawing.Size(360, 23);
			this.PortableDownloadLinkLabel.TabIndex = 1;
			this.PortableDownloadLinkLabel.TabStop = true;
			this.PortableDownloadLinkLabel.Text = "Download-Link";
			this.PortableDownloadLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PortableDownloadLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.PortableDownloadLinkLabelLinkClicked);
			//
			// OKButton
			//
			this.OKButton.Location = new System.Drawing.Point(0x90, 0x80);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(0x58, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			//
			// PortableUpdateInfoForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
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
		#endregion
	}
}
