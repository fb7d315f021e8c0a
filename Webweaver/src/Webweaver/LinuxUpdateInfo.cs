/*
 * Shows a small fixed dialog with the new client version inside a resource text, plus an update
 * address that opens through an external process chosen by the configured OS string. Label texts
 * are set only after InitializeComponent has created the controls, so that order must stay.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Diagnostics;
using MideTec;

namespace Webweaver
{
	///
	/// <summary>
	/// Form for the Linux's program update text.
	/// </summary>
	///
	public class LinuxUpdateInfo : Form
	{
	///
	/// <summary>
	/// Constructor method of LinuxUpdateInfo class </summary>
	///
		public LinuxUpdateInfo(string newClientVersion)
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();

			string labelText = WebweaverResources.GetString("Webweaver.LinuxUpdateInfoForm.MainLabel.Text");
			// The resource text carries a %1 placeholder; with a text of "Version %1 is ready" and
			// newClientVersion "3.2" the label reads "Version 3.2 is ready".
			labelText = labelText.Replace("%1", newClientVersion);
			UpdateLinkLabel.Text = "http://www.desktop-client.example";

			MainLabel.Text = labelText;
			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.Text = WebweaverResources.GetString("WebWeaver.LinuxUpdateInfoFormTitle.Text");
			this.Cursor = Cursors.Default;
		}

		private void OKButtonClick(object sender, EventArgs e)
		{
			// Hides rather than closes, and DoEvents lets the hide be painted at once; when shown
			// with ShowDialog, the button's DialogResult of Cancel also ends the dialog.
			Hide();
			Application.DoEvents();
		}

		private void UpdateLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process p = new Process();

				// Windows hands the address itself to the shell, while UNIX runs a fixed browser
				// command and MacOS the open command, each with the address as argument. For any
				// other osVersion no file name is set, so Start throws and the catch shows the
				// error box.
				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					p.StartInfo.FileName = "http://www.desktop-client.example";
				}
				else if (WebweaverConfigurationClass.osVersion == "UNIX")
				{
					p.StartInfo.FileName = "firefox";
					p.StartInfo.Arguments = "http://www.desktop-client.example";
				}
				else if (WebweaverConfigurationClass.osVersion == "MacOS")
				{
					p.StartInfo.FileName = "open";
					p.StartInfo.Arguments = "http://www.desktop-client.example";
				}
				p.StartInfo.UseShellExecute = true;
				p.Start();
				p.Dispose();
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				MessageBox.Show(WebweaverResources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Text"), WebweaverResources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
		}

		//
		//  Clean up any resources being used
		//
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

//*************************************************************************************************
#region "Windows-Generated Code"
		//
		//  Required by the Windows Form Designer
		//
		private IContainer components;
		/// <summary>
		//  NOTE: The following procedure is required by the Windows Form Designer
		//  It can be modified using the Windows Form Designer.  
		//  Do not modify it using the code editor.
		/// </summary>

		private Button OKButton;
		private LinkLabel UpdateLinkLabel;
		private Label MainLabel;
		/// <summary>
		/// AcceptButton and CancelButton both point at OKButton, so Enter and Escape both run
		/// OKButtonClick.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainLabel = new System.Windows.Forms.Label();
			this.UpdateLinkLabel = new System.Windows.Forms.LinkLabel();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// MainLabel
			// 
			this.MainLabel.Location = new System.Drawing.Point(22, 9);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(463, 22);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = "MainLabel";
			this.MainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UpdateLinkLabel
			// 
			this.UpdateLinkLabel.Location = new System.Drawing.Point(22, 42);
			this.UpdateLinkLabel.Name = "UpdateLinkLabel";
			this.UpdateLinkLabel.Size = new System.Drawing.Size(445, 29);
			this.UpdateLinkLabel.TabIndex = 1;
			this.UpdateLinkLabel.TabStop = true;
			this.UpdateLinkLabel.Text = "http://www.desktop-client.example";
			this.UpdateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.UpdateLinkLabelLinkClicked);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.OKButton.Location = new System.Drawing.Point(205, 74);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(96, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// LinuxUpdateInfoForm
			// 
			this.AcceptButton = OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = OKButton;
			this.ClientSize = new System.Drawing.Size(510, 108);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.UpdateLinkLabel);
			this.Controls.Add(this.MainLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LinuxUpdateInfoForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop Update-Information";
			this.ResumeLayout(false);


		}

#endregion "Windows Form Designer generated code"
	} // end of the class "LinuxUpdateInfo"
} // end of the namespace "Webweaver"
