/*
 * Confirmation dialog listing the profile files found for import, each shown by its file name
 * minus the last four characters. Import and Cancel both just hide the form; the buttons'
 * DialogResult values carry the choice back to the caller.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;
using MideTec;

#endregion

namespace Webweaver
{
	public partial class ShowImportProfiles : Form
	{
		public ShowImportProfiles(StringCollection profiles)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			this.MainLabel.Text = WebweaverResources.GetString("ShowImportProfilesForm.MainLabel.Text");
			this.OKButton.Text = WebweaverResources.GetString("ShowImportProfilesForm.OKButton.Text");
			this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			this.Text = WebweaverResources.GetString("ShowImportProfilesFormTitle.Text");
			
			foreach (string profile in profiles) {
				string tempProfile = Path.GetFileName(profile);
				// For "C:\data\home.ini", GetFileName gives "home.ini" and Substring(0, 8 - 4)
				// gives "home"; the list box keeps the entries sorted.
				this.ProfilesListBox.Items.Add(tempProfile.Substring(0,tempProfile.Length-4));
			}
		}

		void OKButtonClick(object sender, EventArgs e)
		{
			this.Hide();
			Application.DoEvents();
		}
		
		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Hide();
			Application.DoEvents();
		}		
	}
}
