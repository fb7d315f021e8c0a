/*
 * Lets the user switch to another saved profile, either in the running client or in a newly
 * started process. The constructor fills the drop-down from unlocked .xml files in the profiles
 * folder under the config store path and resets the shared startNewInstance flag, which the
 * checkbox then mirrors. On OK, OKButtonClick reads that flag and the login state from
 * SingleServerAuthentification. It launches a new instance through LoginInANewInstance, or else
 * logs out any other active profile first, because the in-process login branch runs only while no
 * session is active.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Diagnostics;
using static PriveTix.ConfigurationClass;
using System.IO;
using MideTec;

namespace Webweaver
{
	///
	/// <summary>
	/// Form for logging in with another profile.
	/// </summary>
	///
	public class LoginAs : Form
	{
	///
	/// <summary>
	/// Constructor method of LoginAs class </summary>
	///
		public LoginAs()
		{
			//
			// This call is required by the Windows Form Designer.
			//
			InitializeComponent();

			// Reset so a value left from an earlier use of the dialog does not carry over while
			// the checkbox starts unchecked.
			WebweaverConfiguration.startNewInstance = false;

			StartNewInstanceCheckBox.Text = WebweaverResources.GetString("Desktop.LoginAsForm.StartNewInstanceCheckBox.Text");
			this.Text = WebweaverResources.GetString("Desktop.LoginAsFormTitle.Text");

			OKButton.Text = WebweaverResources.GetString("Desktop.LoginAsForm.OkButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			try
			{
				int counter = 0;
				// Directory.GetFiles throws if the profiles folder is missing, which lands in the
				// catch below and leaves the list empty.
				foreach (string file in System.IO.Directory.GetFiles(WebweaverConfigurationClass.ConfigFileStorePath + "profiles"))
				{
					FileInfo fileinfo = new FileInfo(file);
					// The extension test is case-sensitive, so only lowercase .xml files are
					// listed, and files FileLock reports as locked are left out.
					if (fileinfo.Extension == ".xml")
					{
						if (!FileLock.IsLocked(fileinfo.FullName))
						{
							// Drops the four characters of ".xml", so "work.xml" is listed as
							// "work".
							ProfileComboBox.Items.Insert(counter, fileinfo.Name.Substring(0, fileinfo.Name.Length - 4));
							counter += 1;
						}
					}
				}
				ProfileComboBox.Sorted = true;
				// IndexOf gives -1 when the current profile is not listed, which clears the
				// selection; the next check then falls back to the first entry if there is one.
				ProfileComboBox.SelectedIndex = ProfileComboBox.Items.IndexOf(WebweaverConfiguration.profile);
				if (ProfileComboBox.Items.IndexOf(WebweaverConfiguration.profile) == -1 && ProfileComboBox.Items.Count > 0)
				{
					ProfileComboBox.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				MessageBox.Show(WebweaverResources.GetString("Desktop.LoginAsForm.NoProfilesAvaiable.Text"), WebweaverResources.GetString("Desktop.LoginAsForm.NoProfilesAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// The new-instance option is forced off unless a session is active and there is at
			// least one other profile to pick.
			if (!SingleServerAuthentification.IsInSystem || ProfileComboBox.Items.Count < 2)
			{
				StartNewInstanceCheckBox.Checked = false;
				StartNewInstanceCheckBox.Enabled = false;
				WebweaverConfiguration.startNewInstance = false;
			}

			if (WebweaverConfigurationClass.osVersion == "MacOS")
			{
				StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			}
		}

		private void OKButtonClick(object sender, EventArgs e)
		{
			WebweaverConfiguration.TempLoginUsed = false;

			// Trace: with the flag set, only the new process is started and the final block is
			// skipped. Logged in with the same profile selected, nothing happens. Logged in with
			// another profile, DoLogout runs and, if it leaves IsInSystem false, the login block
			// follows. Not logged in, the login block runs directly.
			if (WebweaverConfiguration.startNewInstance == true) // new Instance of the web weaver client should be opened
			{
				LoginInANewInstance();
			}
			else if (ProfileComboBox.SelectedIndex != -1 && ProfileComboBox.SelectedItem.ToString() == WebweaverConfiguration.profile && (SingleServerAuthentification.IsInSystem == true))
			{
				// wants to login again with the same profile --> will be ignored
			}
			else if (SingleServerAuthentification.IsInSystem == true) // already connected on another profile
			{
				MainForm.StartForm.DoLogout();
			}

			if (SingleServerAuthentification.IsInSystem == false && WebweaverConfiguration.startNewInstance == false)
			{
				if (ProfileComboBox.SelectedIndex != -1)
				{
					// The dialog is hidden and pending messages processed before DoLogin, so the
					// main form repaints without it.
					Hide();
					Application.DoEvents();
					MainForm.StartForm.Refresh();

					WebweaverConfiguration.GetUserProfile(ProfileComboBox.SelectedItem.ToString());
					WebweaverConfiguration.profile = ProfileComboBox.SelectedItem.ToString();

					MainForm.StartForm.DoLogin(); // do not change anything here! --- hardcoded!!!
					// IsInSystem is read again after DoLogin to choose between enabling modules
					// and resetting the main form's appearance.
					if (SingleServerAuthentification.IsInSystem == true)
					{
						MainForm.StartForm.EnableModulesPerPlattform();
					}
					else
					{
						MainForm.StartForm.ResetWeabweaverAppereance();
					}
				}
				else
				{
					MessageBox.Show(WebweaverResources.GetString("Desktop.LoginAsForm.NoProfileSelected.Text"), WebweaverResources.GetString("Desktop.LoginAsForm.NoProfileSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		private void DismissButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		private void LoginInANewInstance()
		{
			// Splitting on '/' yields segments such as "ConfigPath:...", "p:work" and
			// "NewInstance"; only a ConfigPath segment is carried over and every other segment is
			// dropped.
			string[] startUpOptions = WebweaverConfiguration.commandLineParameters.Split('/');
			string runningParameters = string.Empty;

			foreach (string line in startUpOptions)
			{
				if (!string.IsNullOrEmpty(line) && !line.ToLower().StartsWith("p")) // also skips the "Password/" parameter if it was entered in lowercase
				{
					if (line.ToLower().StartsWith("configpath"))
					{
						// The value comes from configPathFromCommandLine rather than the split
						// segment, so a path containing '/' stays whole.
						string configPath = WebweaverConfigurationClass.configPathFromCommandLine;

						if (configPath.EndsWith(WebweaverResources.directorySeparator))
						{
							// Removing the trailing separator keeps a backslash from sitting just
							// before the closing quote, where Windows argument parsing would read
							// it as an escaped quote.
							configPath = configPath.Remove(configPath.Length - 1, 1);
						}
						runningParameters += " /ConfigPath:" + @"""" + configPath + @"""";
					}
				}
			}
			runningParameters = runningParameters + " /p:" + ProfileComboBox.SelectedItem.ToString();
			// With config path "C:\cfg" and profile "work" the arguments become
			// /ConfigPath:"C:\cfg" /p:work /NewInstance once TrimStart removes the leading space.
			runningParameters = runningParameters + " /NewInstance";

			try
			{
				Process p = new Process();
				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					p.StartInfo.FileName = Application.ExecutablePath;
					p.StartInfo.Arguments = runningParameters.TrimStart();
				}
				else
				{
					// Outside Windows the executable is run through mono, with its path as the
					// first argument.
					p.StartInfo.FileName = "mono";
					p.StartInfo.Arguments = Application.ExecutablePath + " " + runningParameters.TrimStart();
					p.StartInfo.UseShellExecute = true;
				}
				p.Start();
				p.Dispose();
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				MessageBox.Show(WebweaverResources.GetString("Desktop.LoginAsForm.StartOfNewInstanceError.Text"), WebweaverResources.GetString("Desktop.StartOfNewInstanceError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
		}

		private void StartNewInstanceCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// OKButtonClick reads this shared flag to choose the new-instance path.
			WebweaverConfiguration.startNewInstance = StartNewInstanceCheckBox.Checked;
		}

		#region "Windows Generated Stuff Here Do not change anything !!!!!"
		
		//Required by the Windows Form Designer
		private IContainer components;

		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private System.Windows.Forms.CheckBox StartNewInstanceCheckBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ComboBox ProfileComboBox;
		
		//Clean up any resources being used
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

		/// <summary>
		/// The German texts set here are replaced from WebweaverResources in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ProfileComboBox = new System.Windows.Forms.ComboBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.StartNewInstanceCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ProfileComboBox
			// 
			this.ProfileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ProfileComboBox.FormattingEnabled = true;
			this.ProfileComboBox.Location = new System.Drawing.Point(16, 12);
			this.ProfileComboBox.Name = "ProfileComboBox";
			this.ProfileComboBox.Size = new System.Drawing.Size(274, 21);
			this.ProfileComboBox.Sorted = true;
			this.ProfileComboBox.TabIndex = 0;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(12, 59);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(96, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "Login als ...";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(192, 59);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(96, 23);
			this.DismissButton.TabIndex = 3;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// StartNewInstanceCheckBox
			// 
			this.StartNewInstanceCheckBox.Location = new System.Drawing.Point(16, 34);
			this.StartNewInstanceCheckBox.Name = "StartNewInstanceCheckBox";
			this.StartNewInstanceCheckBox.Size = new System.Drawing.Size(272, 24);
			this.StartNewInstanceCheckBox.TabIndex = 1;
			this.StartNewInstanceCheckBox.Text = "In neuer Instanz einloggen";
			this.StartNewInstanceCheckBox.UseVisualStyleBackColor = true;
			this.StartNewInstanceCheckBox.CheckedChanged += new System.EventHandler(this.StartNewInstanceCheckBox_CheckedChanged);
			// 
			// LoginAs
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(300, 89);
			this.Controls.Add(this.StartNewInstanceCheckBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ProfileComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginAs";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Login als ...";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
} // end of the namespace "Webweaver"
