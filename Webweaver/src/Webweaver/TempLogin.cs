/*
 * Shows a dialog that takes a login and password for a temporary sign-in. OK is enabled only when
 * a password is present and the login passes IsEmail. On OK the form asks a web service for the
 * host of the lower-cased login, and an empty answer keeps the dialog open with an error.
 * Otherwise it hides itself and either starts another copy of the program or writes the
 * credentials into the shared configuration and calls DoLogin. The shared startNewInstance flag
 * picks the branch, and the constructor resets it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using MideTec;

namespace Webweaver
{
    public class TempLogin : Form
    {
        /// <summary>
        /// Whether the login box holds text.
        /// </summary>
        bool LoginTextEntered;
        IContainer components;
        GroupBox MainGroupBox;
        Button DismissButton;
        Button OKButton;
        TextBox PasswordTextBox;
        Label PasswordLabel;
        TextBox LoginTextBox;
        Label LoginLabel;
        Label MainLabel;
        CheckBox StartNewInstanceCheckBox;

        public TempLogin()
        {
            InitializeComponent();
            // The check box is created hidden and disabled. Its state goes straight into the
            // shared configuration, reset on every opening as in LoginAs, so a new-window "Log in
            // as" does not carry over.
            PriveTix.ConfigurationClass.WebweaverConfiguration.startNewInstance = false;
            StartNewInstanceCheckBox.CheckedChanged += new System.EventHandler(this.StartNewInstanceCheckBox_CheckedChanged);
            StartNewInstanceCheckBox.Text = WebweaverResources.GetString("Desktop.LoginAsForm.StartNewInstanceCheckBox.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            LoginLabel.Text = WebweaverResources.GetString("Webweaver.TempLoginForm.LoginLabel.Text");
            MainLabel.Text = WebweaverResources.GetString("Webweaver.TempLoginForm.MainLabel.Text");
            OKButton.Text = WebweaverResources.GetString("Webweaver.TempLoginForm.OKButtonText");
            PasswordLabel.Text = WebweaverResources.GetString("Webweaver.TempLoginForm.PasswordLabel.Text");
            Text = WebweaverResources.GetString("Webweaver.TempLoginFormTitle.Text");
        }

        /// <summary>
        /// DismissButton also carries DialogResult.Cancel and is the form's CancelButton, so a
        /// click or Escape ends a modal dialog with Cancel.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Starts this executable again as a separate process, without waiting for it. A failure to
        /// start is written to Debug output and shown as an error box, and is not rethrown.
        /// </summary>
        private void LoginInANewInstance()
        {
            try
            {
                Process LoginProcess = new Process();
                // Only the exact string "Windows" runs the executable directly; any other value
                // launches it through mono, with the path quoted so spaces survive.
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    LoginProcess.StartInfo.FileName = Application.ExecutablePath;
                }
                else
                {
                    LoginProcess.StartInfo.FileName = "mono";
                    LoginProcess.StartInfo.Arguments = "\"" + Application.ExecutablePath + "\"";
                    LoginProcess.StartInfo.UseShellExecute = true;
                }
                LoginProcess.Start();
                // Disposing frees only the Process object; the started program keeps running.
                LoginProcess.Dispose();
            }
            catch (Exception e){
                Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
                MessageBox.Show(WebweaverResources.GetString("Desktop.LoginAsForm.StartOfNewInstanceError.Text"),
                    WebweaverResources.GetString("Desktop.StartOfNewInstanceError.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoginTextBoxTextChanged(object sender, EventArgs e)
        {
            LoginTextEntered = !string.IsNullOrEmpty(LoginTextBox.Text);
            // A login edit re-runs the password check, so either box changing re-evaluates the OK
            // button.
            PasswordTextBoxTextChanged(sender, e);
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            PriveTix.WebServiceCaller WebService = new PriveTix.WebServiceCaller();

            // None keeps the dialog open. The OK button carries no DialogResult: under Mono a
            // button's result closes the dialog before Click runs.
            if (string.IsNullOrEmpty(LoginTextBox.Text) || string.IsNullOrEmpty(PasswordTextBox.Text))
            {
                DialogResult = DialogResult.None;
                return;
            }
            string username = LoginTextBox.Text.ToLower();
            string password = PasswordTextBox.Text;
            string ServerAddress = WebService.GetRemoteInformationService("host", username);
            if (string.IsNullOrEmpty(ServerAddress))
            {
                // Anmliegung wurde mit einem Fehlercode beantwortet!
                DialogResult = DialogResult.None;
                MessageBox.Show(WebweaverResources.GetString("Desktop.ConnectionError404.Text"),
                    WebweaverResources.GetString("Desktop.ConnectionError404.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The window is hidden and pending messages are processed before the logout and login
            // work, so the dialog vanishes first.
            Hide();
            Application.DoEvents();
            // An existing single-server session is ended only when logging in within this
            // instance; the new-instance path leaves it open.
            if (PriveTix.ConfigurationClass.SingleServerAuthentification.IsInSystem &&
                !PriveTix.ConfigurationClass.WebweaverConfiguration.startNewInstance)
            {
                MainForm.StartForm.DoLogout();
            }
            if (PriveTix.ConfigurationClass.WebweaverConfiguration.startNewInstance)
            {
                // This branch stores no credentials and sets no DialogResult.
                LoginInANewInstance();
            }
            else
            {
                // All these configuration values are written before DoLogin is called; profile
                // takes the lower-cased login as well.
                PriveTix.ConfigurationClass.WebweaverConfiguration.username = username;
                PriveTix.ConfigurationClass.WebweaverConfiguration.password = password;
                PriveTix.ConfigurationClass.WebweaverConfiguration.passwordKey = string.Empty;
                WebweaverConfigurationClass.ServerAddress = ServerAddress;
                PriveTix.ConfigurationClass.WebweaverConfiguration.profile = username;
                PriveTix.ConfigurationClass.WebweaverConfiguration.TempLoginUsed = true;
                // The DoLogin result alone chooses OK or Cancel. On success, single-server setups
                // get modules enabled, and other setups get their appearance reset.
                if (MainForm.StartForm.DoLogin())
                {
                    DialogResult = DialogResult.OK;
                    if (PriveTix.ConfigurationClass.SingleServerAuthentification.IsInSystem)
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
                    DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// Runs on password and login edits. OK needs a password and a login that passes IsEmail.
        /// </summary>
        private void PasswordTextBoxTextChanged(object sender, EventArgs e)
        {
            // Starting disabled means every case that fails a condition leaves OK off. For
            // example, login "ann" with password "x" enters the if, but IsEmail decides.
            OKButton.Enabled = false;
            if (!string.IsNullOrEmpty(PasswordTextBox.Text) && LoginTextEntered)
            {
                OKButton.Enabled = MideTec.StringHandler.IsEmail(LoginTextBox.Text)  ;
            }
        }

        /// <summary>
        /// Writes the choice straight into the shared configuration. The box is created hidden and
        /// disabled, so the user cannot change it.
        /// </summary>
        private void StartNewInstanceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            PriveTix.ConfigurationClass.WebweaverConfiguration.startNewInstance = StartNewInstanceCheckBox.Checked;
        }

        /// <summary>
        /// Components are disposed only on an explicit Dispose, not from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls with German default texts, which the constructor replaces with
        /// resource strings after this runs. OK is the AcceptButton, so Enter clicks it only while
        /// it is enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainLabel = new System.Windows.Forms.Label();
            this.LoginLabel = new System.Windows.Forms.Label();
            this.LoginTextBox = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.StartNewInstanceCheckBox = new System.Windows.Forms.CheckBox();
            this.MainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(428, 29);
            this.MainLabel.TabIndex = 0;
            this.MainLabel.Text = "WebWeaver Desktop ermöglicht Ihnen sich temporär an Ihrer Plattform anzumelden. I" +
    "hre Zugangsdaten werden nicht auf dem System gespeichert.";
            // 
            // LoginLabel
            // 
            this.LoginLabel.Location = new System.Drawing.Point(7, 16);
            this.LoginLabel.Name = "LoginLabel";
            this.LoginLabel.Size = new System.Drawing.Size(99, 23);
            this.LoginLabel.TabIndex = 1;
            this.LoginLabel.Text = "Login";
            this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LoginTextBox
            // 
            this.LoginTextBox.Location = new System.Drawing.Point(111, 16);
            this.LoginTextBox.Name = "LoginTextBox";
            this.LoginTextBox.Size = new System.Drawing.Size(311, 20);
            this.LoginTextBox.TabIndex = 2;
            this.LoginTextBox.TextChanged += new System.EventHandler(this.LoginTextBoxTextChanged);
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Location = new System.Drawing.Point(6, 47);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(99, 23);
            this.PasswordLabel.TabIndex = 3;
            this.PasswordLabel.Text = "Passwort";
            this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(111, 47);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(311, 20);
            this.PasswordTextBox.TabIndex = 4;
            this.PasswordTextBox.UseSystemPasswordChar = true;
            this.PasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBoxTextChanged);
            // 
            // OKButton
            // 
            this.OKButton.Enabled = false;
            this.OKButton.Location = new System.Drawing.Point(70, 167);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(107, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "Verbinden";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(275, 167);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(107, 23);
            this.DismissButton.TabIndex = 7;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.LoginLabel);
            this.MainGroupBox.Controls.Add(this.LoginTextBox);
            this.MainGroupBox.Controls.Add(this.PasswordTextBox);
            this.MainGroupBox.Controls.Add(this.PasswordLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 41);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(428, 78);
            this.MainGroupBox.TabIndex = 0;
            this.MainGroupBox.TabStop = false;
            // 
            // StartNewInstanceCheckBox
            // 
            this.StartNewInstanceCheckBox.Enabled = false;
            this.StartNewInstanceCheckBox.Location = new System.Drawing.Point(15, 125);
            this.StartNewInstanceCheckBox.Name = "StartNewInstanceCheckBox";
            this.StartNewInstanceCheckBox.Size = new System.Drawing.Size(272, 24);
            this.StartNewInstanceCheckBox.TabIndex = 8;
            this.StartNewInstanceCheckBox.Text = "In neuer Instanz einloggen";
            this.StartNewInstanceCheckBox.UseVisualStyleBackColor = true;
            this.StartNewInstanceCheckBox.Visible = false;
            // 
            // TempLogin
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(452, 202);
            this.Controls.Add(this.StartNewInstanceCheckBox);
            this.Controls.Add(this.MainLabel);
            this.Controls.Add(this.MainGroupBox);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TempLoginForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebWeaver Desktop - Temporärer Login";
            this.MainGroupBox.ResumeLayout(false);
            this.MainGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
