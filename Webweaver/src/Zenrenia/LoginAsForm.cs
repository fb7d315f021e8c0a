/*
 * Lets the user switch to another stored profile, either in this process or in a newly started
 * instance. The constructor lists the unlocked .xml files in the profiles folder under
 * ConfigFileStorePath and preselects the current profile. It disables the new-instance option when
 * no one is logged in or fewer than two profiles exist. OK either starts a new process with the
 * chosen profile, or logs out through MainForm.StartForm, loads that profile and logs in again.
 * All state is read from and written to MainForm.ZenreniaConfiguration and
 * MainForm.ServerAuthentification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

namespace Zenrenia {

    public class LoginAsForm : Form {

        private IContainer components;
        private CheckBox StartNewInstanceCheckBox;
        private Button DismissButton;
        private Button OKButton;
        private ComboBox ProfileComboBox;

        public LoginAsForm() {
            InitializeComponent();

            #region Set Text's and Co.

            ZenreniaResourcesClass Resources = new ZenreniaResourcesClass(typeof(LoginAsForm));

            Text = Resources.GetString("Desktop.LoginAsFormTitle.Text");
            StartNewInstanceCheckBox.Text = Resources.GetString("Desktop.LoginAsForm.StartNewInstanceCheckBox.Text");
            OKButton.Text = Resources.GetString("Desktop.LoginAsForm.OkButton.Text");
            DismissButton.Text = Resources.GetString("DismissButton.Text");

            #endregion

            string ProfilesPath = null;

            // Only the exact string "Windows" gets a backslash separator; any other OSVersion
            // value uses "/".
            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                ProfilesPath = MainForm.ZenreniaConfiguration.ConfigFileStorePath + "\\profiles";
            }
            else {
                ProfilesPath = MainForm.ZenreniaConfiguration.ConfigFileStorePath + "/profiles";
            }

            // An exception while listing, such as a missing profiles folder, stops the loop and
            // shows the no-profiles message. Items added before the failure stay in the list.
            try {

                // Get available Profiles and put them into our Combo-Box
                int x = 0;
                System.IO.FileInfo FileInfo;
                foreach (string ProfileFiles in System.IO.Directory.GetFiles(ProfilesPath)) {
                    FileInfo = new FileInfo(ProfileFiles);
                    // The extension check is case-sensitive, so "work.XML" is skipped. The
                    // Substring drops the last four characters, so "work.xml" is listed as "work".
                    // Files that FileLockClass.IsLocked reports as locked are left out.
                    if (FileInfo.Extension.Equals(".xml")) {
                        if (FileLockClass.IsLocked(FileInfo.FullName).Equals(false)) {
                            ProfileComboBox.Items.Insert(x, FileInfo.Name.Substring(0, FileInfo.Name.Length - 4));
                            x += 1;
                        }
                    }
                }
                ProfileComboBox.Sorted = true;
                // IndexOf gives -1 when the current profile is not listed, which clears the
                // selection. The next check then falls back to the first sorted entry if the list
                // has any.
                ProfileComboBox.SelectedIndex = ProfileComboBox.Items.IndexOf(MainForm.ZenreniaConfiguration.Profile);

                if (ProfileComboBox.Items.IndexOf(MainForm.ZenreniaConfiguration.Profile).Equals(-1) && ProfileComboBox.Items.Count > 0) {
                    ProfileComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception) {
                MessageBox.Show(Resources.GetString("Desktop.LoginAsForm.NoProfilesAvaiable.Text"), Resources.GetString("Desktop.LoginAsForm.NoProfilesAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);                
            }

            // Starting a new instance is only offered while logged in and with at least two
            // profiles to choose from.
            if (MainForm.ServerAuthentification.IsInSystem.Equals(false) || ProfileComboBox.Items.Count < 2) {
                StartNewInstanceCheckBox.Enabled = false;
            }

            // On MacOS the dialog is centered on the screen instead of on its parent, as set in
            // InitializeComponent.
            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("MacOS")) {
                StartPosition = FormStartPosition.CenterScreen;
            }
        }



        /// <summary>
        /// When the checkbox is set, this only launches a new process and leaves the current
        /// session and this form as they are.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e) {

            // StartNewInstance is Checked 
            if (StartNewInstanceCheckBox.Checked.Equals(true)) {
                LoginInANewInstance();
                return;
            }

            // StartNewInstance is not checked
            else {
                // The SelectedIndex test comes first so SelectedItem is never dereferenced when
                // nothing is selected. Choosing the already active profile while logged in does
                // nothing.
                if (!ProfileComboBox.SelectedIndex.Equals(-1) && ProfileComboBox.SelectedItem.ToString().Equals(MainForm.ZenreniaConfiguration.Profile) && MainForm.ServerAuthentification.IsInSystem.Equals(true)) {
                    return;
                } else {
                    // Logout first
                    if (MainForm.ServerAuthentification.IsInSystem.Equals(true)) {
                        MainForm.StartForm.DoLogout();
                    }

                    // New Login as a diferent user
                    if (MainForm.ServerAuthentification.IsInSystem.Equals(false)) {
                        if (!ProfileComboBox.SelectedIndex.Equals(-1)) {
                            Hide();
                            
                            MainForm.StartForm.Refresh();
                            // The chosen profile is loaded and recorded as Profile before DoLogin
                            // runs. The outcome then decides whether platform modules are enabled
                            // or the appearance is reset.
                            MainForm.ZenreniaConfiguration.GetUserProfile(ProfileComboBox.SelectedItem.ToString());
                            MainForm.ZenreniaConfiguration.Profile = ProfileComboBox.SelectedItem.ToString();

                            MainForm.StartForm.DoLogin();

                            if (MainForm.ServerAuthentification.IsInSystem.Equals(true)) {
                                MainForm.StartForm.EnableModulesPerPlattform();
                            }
                            else {
                                MainForm.StartForm.ResetWeabweaverAppereance();
                            }
                        }
                        else {
                            ZenreniaResourcesClass Resources = new ZenreniaResourcesClass(typeof(LoginAsForm));
                            MessageBox.Show(Resources.GetString("Desktop.LoginAsForm.NoProfileSelected.Text"), Resources.GetString("Desktop.LoginAsForm.NoProfileSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// DismissButton is also the CancelButton, so pressing Escape closes the form through this
        /// path too.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e) {            
            Close();
        }


        /// <summary>
        /// Builds the new process's arguments by splitting CommandLineParameters on '/'. Segments
        /// starting with "p" (any case) are dropped, as is every other segment not starting with
        /// "configpath". A configpath segment is replaced by a quoted
        /// MainForm.ConfigPathFromCommandLine without its trailing separator. That separator would
        /// otherwise sit before the closing quote, where Windows argument parsing reads a backslash
        /// as escaping it. Example: CommandLineParameters "/ConfigPath:x /p:old",
        /// ConfigPathFromCommandLine "C:\cfg\" and selection "work" give " /ConfigPath:"C:\cfg"
        /// /p:"work" /NewInstance".
        /// </summary>
        private void LoginInANewInstance() {
            // Carry the config path argument over from the command line
            string CArguments = MainForm.ZenreniaConfiguration.CommandLineParameters;
            string[] ArgumentArray = CArguments.Split('/');

            string Parameters = "";
            for (int x = 0; x <= ArgumentArray.Length - 1; x++) {
                if (!ArgumentArray[x].Equals("")) {
                    if (!ArgumentArray[x].ToLower().StartsWith("p")) {
                        if (ArgumentArray[x].ToLower().StartsWith("configpath")) {
                            string Path = MainForm.ConfigPathFromCommandLine;
                            if (Path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) {
                                Path = Path.Remove(Path.Length - 1, 1);
                            }
                            Parameters = Parameters + " /ConfigPath:" + '\u0022' + Path + '\u0022';
                        }
                    }
                }
            }

            // Add new login profile
            Parameters = Parameters + " /p:" + '\u0022' + ProfileComboBox.SelectedItem.ToString() + '\u0022';
            // The /NewInstance argument is always appended after the profile argument.
            Parameters = Parameters + " /NewInstance";

            // TrimStart with an empty array trims whitespace, which removes the leading space. On
            // Windows the executable is started directly. On other systems it is run through mono,
            // with the executable path as the first argument.
            try {
                Process LinkProcess = new Process();

                if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                    LinkProcess.StartInfo.FileName = System.Windows.Forms.Application.ExecutablePath;
                    LinkProcess.StartInfo.Arguments = Parameters.TrimStart(new char[0]);
                }
                else {
                    LinkProcess.StartInfo.FileName = "mono";
                    LinkProcess.StartInfo.Arguments = System.Windows.Forms.Application.ExecutablePath + " " + Parameters.TrimStart(new char[0]);
                    LinkProcess.StartInfo.UseShellExecute = true;
                }

                LinkProcess.Start();
                LinkProcess.Dispose();
            }
            catch (Exception) {
                ZenreniaResourcesClass Resources = new ZenreniaResourcesClass(typeof(LoginAsForm));
                MessageBox.Show(Resources.GetString("Desktop.LoginAsForm.StartOfNewInstanceError.Text"), Resources.GetString("Desktop.StartOfNewInstanceError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ProfileComboBox = new ComboBox();
            OKButton = new Button();
            DismissButton = new Button();
            StartNewInstanceCheckBox = new CheckBox();
            SuspendLayout();
            // 
            // ProfileComboBox
            // 
            ProfileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ProfileComboBox.FormattingEnabled = true;
            ProfileComboBox.Location = new Point(16, 12);
            ProfileComboBox.Name = "ProfileComboBox";
            ProfileComboBox.Size = new Size(274, 21);
            ProfileComboBox.Sorted = true;
            ProfileComboBox.TabIndex = 0;
            // 
            // OKButton
            // 
            OKButton.DialogResult = DialogResult.OK;
            OKButton.Location = new Point(12, 59);
            OKButton.Name = "OKButton";
            OKButton.Size = new Size(96, 23);
            OKButton.TabIndex = 2;
            OKButton.Text = "Login als ...";
            OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += new EventHandler(OKButtonClick);
            // 
            // DismissButton
            // 
            DismissButton.DialogResult = DialogResult.Cancel;
            DismissButton.Location = new Point(192, 59);
            DismissButton.Name = "DismissButton";
            DismissButton.Size = new Size(96, 23);
            DismissButton.TabIndex = 3;
            DismissButton.Text = "Abbrechen";
            DismissButton.UseVisualStyleBackColor = true;
            DismissButton.Click += new EventHandler(DismissButtonClick);
            // 
            // StartNewInstanceCheckBox
            // 
            StartNewInstanceCheckBox.Location = new Point(16, 34);
            StartNewInstanceCheckBox.Name = "StartNewInstanceCheckBox";
            StartNewInstanceCheckBox.Size = new Size(272, 24);
            StartNewInstanceCheckBox.TabIndex = 1;
            StartNewInstanceCheckBox.Text = "In neuer Instanz einloggen";
            StartNewInstanceCheckBox.UseVisualStyleBackColor = true;
            // 
            // LoginAsForm
            // 
            AcceptButton = OKButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = DismissButton;
            ClientSize = new Size(300, 89);
            Controls.Add(StartNewInstanceCheckBox);
            Controls.Add(DismissButton);
            Controls.Add(OKButton);
            Controls.Add(ProfileComboBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LoginAsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Login als ...";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
