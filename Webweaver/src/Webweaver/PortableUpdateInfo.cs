/*
 * Dialog that tells the user a newer portable client version exists and shows a download link. The
 * constructor puts the version number into the message text. Clicking the link opens the page
 * through the shell, but only when the configured OS is Windows.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using MideTec;

#endregion

namespace Webweaver
{
	public partial class PortableUpdateInfo : Form
	{
		public PortableUpdateInfo(string newClientVersion)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			this.PortableDownloadLinkLabel.Text = "http://www.portable-client.example";
			string textOut = WebweaverResources.GetString("Webweaver.PortableUpdateInfoForm.MainLabel.Text");
			// Every "%1" in the resource text is replaced, so "Version %1 is out" with "2.1"
			// becomes "Version 2.1 is out".
			textOut = textOut.Replace("%1", newClientVersion);
			this.MainLabel.Text = textOut;
		}

		void OKButtonClick(object sender, EventArgs e)
		{
			this.Hide();
			Application.DoEvents();
		}		
		
		void PortableDownloadLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (WebweaverConfigurationClass.osVersion=="Windows")
				{				
					using (Process process = new Process())
					{
					process.StartInfo.FileName = "http://www.portable-client.example";
					// With UseShellExecute the shell opens the URL in the registered browser
					// instead of starting it as an executable.
					process.StartInfo.UseShellExecute = true;
					process.Start();				
					}
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.Message+Environment.NewLine+ex.StackTrace);
				MessageBox.Show(WebweaverResources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Text"),WebweaverResources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Title"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}

		}
	}
}
