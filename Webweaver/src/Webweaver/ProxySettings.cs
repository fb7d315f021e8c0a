/*
 * Shows a dialog that loads the proxy flags, server, port, login and password from
 * WebweaverConfigurationClass into its controls and lets the user change them. The three check
 * boxes decide which controls are enabled through their CheckedChanged handlers, which run both on
 * user clicks and when the constructor applies the loaded states. On OK the three flags go back
 * into WebweaverConfigurationClass, while server, port, login and password go only into the static
 * properties of this class, where code outside the dialog can read them after it closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MideTec;

namespace Webweaver
{
    /// <summary>
    /// Edits the proxy settings kept in WebweaverConfigurationClass. The server and credentials
    /// chosen are also copied into the static properties below.
    /// </summary>
    public class ProxySettings : Form
    {
        IContainer components;
        Label ProxyLoginLabel;
        public TextBox ProxyLoginTextBox;
        Label ProxyPasswordLabel;
        public TextBox ProxyPasswortTextBox;
        public CheckBox UseWindowsCreditialsCheckBox;
        public Button DismissButton;
        Button OKButton;
        public CheckBox UseInternetExplorerSettingsCheckBox;
        public CheckBox UseNoProxyServerCheckBox;
        Label ProxyServerLabel;
        public TextBox ProxyServerURLTextBox;
        Label ProxyServerPortLabel;
        public TextBox ProxyServerPortTextBox;
        GroupBox ProxySettingsGroupBox;
        /// <summary>
        /// These are static, so all instances share them. Each constructor resets name, user and
        /// password to empty but leaves the port.
        /// </summary>
        public static int ProxyServerPort { get; set; }
        /// <summary>
        /// Set on OK only when the port text parses; after Dismiss, or with Internet Explorer
        /// settings or no proxy chosen, it stays empty from the constructor's reset.
        /// </summary>
        public static string ProxyServerName { get; set; }
        /// <summary>
        /// Filled on OK from the login box whenever Internet Explorer settings are off, also when
        /// no proxy is chosen.
        /// </summary>
        public static string ProxyServerUserName { get; set; }
        public static string ProxyServerUserPass { get; set; }

        public ProxySettings()
        {
            // A new dialog that is dismissed leaves these three empty while ProxyServerPort keeps
            // its earlier value; for example, port 8080 from a previous OK survives, but the
            // server name does not.
            ProxyServerName = string.Empty;
            ProxyServerUserName = string.Empty;
            ProxyServerUserPass = string.Empty;
            // Must run first, because the resource lookups below overwrite the designer's default
            // texts.
            InitializeComponent();
            // Keys follow Desktop.ProxySettingsForm.<control>.Text, except that the login and
            // password labels use the ProxyServerLoginLabel and ProxyServerPasswordLabel keys
            // rather than their field names.
            ProxySettingsGroupBox.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.ProxySettingsGroupBox.Text");
            ProxyServerPortLabel.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.ProxyServerPortLabel.Text");
            UseWindowsCreditialsCheckBox.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.UseWindowsCreditialsCheckBox.Text");
            ProxyPasswordLabel.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.ProxyServerPasswordLabel.Text");
            ProxyLoginLabel.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.ProxyServerLoginLabel.Text");
            ProxyServerPortLabel.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.ProxyServerPortLabel.Text");
            ProxyServerLabel.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.ProxyServerLabel.Text");
            UseNoProxyServerCheckBox.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.UseNoProxyServerCheckBox.Text");
            UseInternetExplorerSettingsCheckBox.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.UseInternetExplorerSettingsCheckBox.Text");
            OKButton.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.DismissButton.Text");
            Text = WebweaverResources.GetString("Desktop.ProxySettingsForm.Title.Text");
            // Setting Checked raises the CheckedChanged handlers wired by the designer, so the
            // enabled state of the controls follows the loaded settings.
            UseInternetExplorerSettingsCheckBox.Checked = MideTec.WebweaverConfigurationClass.UseInternetExplorerProxySettings;
            // CheckedChanged fires only when the value changes, and all boxes start unchecked. A
            // stored false therefore raises no handler and the designer's enabled state stays,
            // while a stored true disables the server and port fields and both labels.
            UseNoProxyServerCheckBox.Checked = MideTec.WebweaverConfigurationClass.UseNoProxyServer;
            if (!string.IsNullOrEmpty(MideTec.WebweaverConfigurationClass.proxyServerURL))
            {
                ProxyServerURLTextBox.Text = MideTec.WebweaverConfigurationClass.proxyServerURL;
            }
            // A stored port of 0 leaves the box empty.
            if(MideTec.WebweaverConfigurationClass.proxyServerPort != 0)
            {
                ProxyServerPortTextBox.Text = MideTec.WebweaverConfigurationClass.proxyServerPort.ToString();
            }
            if(!string.IsNullOrEmpty(MideTec.WebweaverConfigurationClass.proxyServerLogin))
            {
                ProxyLoginTextBox.Text = MideTec.WebweaverConfigurationClass.proxyServerLogin;
            }
            if(!string.IsNullOrEmpty(MideTec.WebweaverConfigurationClass.proxyServerPassword))
            {
                // Masks the loaded password; the box also has UseSystemPasswordChar from the
                // designer.
                ProxyPasswortTextBox.PasswordChar = '*';
                ProxyPasswortTextBox.Text =MideTec.WebweaverConfigurationClass.proxyServerPassword;
            }
            // Set last, so its handler runs after the no-proxy one, and its checked state decides
            // whether the login and password text boxes are enabled.
            UseWindowsCreditialsCheckBox.Checked = (MideTec.WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer);
        }

        /// <summary>
        /// The three check box states are saved before the port is validated, so they persist even
        /// when the port is rejected.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            MideTec.WebweaverConfigurationClass.UseInternetExplorerProxySettings = (UseInternetExplorerSettingsCheckBox.Checked);
            MideTec.WebweaverConfigurationClass.UseNoProxyServer = (UseNoProxyServerCheckBox.Checked);
            MideTec.WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer = (UseWindowsCreditialsCheckBox.Checked);
            // The result stays None unless a branch below sets OK. Close runs unless the port is
            // rejected, which keeps the dialog open.
            DialogResult = DialogResult.None;
            // With Internet Explorer settings on, only the three flags are saved. The static
            // server, user and password stay empty from the constructor, the port keeps its old
            // value, and the result stays None before Close.
            if (!MideTec.WebweaverConfigurationClass.UseInternetExplorerProxySettings)
            {
                // With no proxy and Windows authentication off, the login and password are still
                // copied below, but the result remains None.
                if (!MideTec.WebweaverConfigurationClass.UseNoProxyServer)
                {
                    int port = 0;
                    // Any value int.TryParse accepts is stored, for example "-1" or "70000". Empty
                    // or non-numeric text leaves ProxyServerPort and ProxyServerName unchanged.
                    if (int.TryParse(ProxyServerPortTextBox.Text, out port))
                    {
                        ProxyServerPort = port;
                        ProxyServerName = ProxyServerURLTextBox.Text;
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Both boxes were copied into the flags tested above, so in this branch
                        // neither is checked and the error is shown, for example for port text
                        // "80a" or an empty box.
                        if(!UseNoProxyServerCheckBox.Checked && !UseInternetExplorerSettingsCheckBox.Checked)
                        {
                            MessageBox.Show(MideTec.WebweaverResources.GetString("Desktop.ProxySettingsForm.NoCorrectPortEntered.Text"),
                                MideTec.WebweaverResources.GetString("Desktop.ProxySettingsForm.NoCorrectPortEntered.Title"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                // Runs when the port was accepted or no proxy is used. The login and password are
                // taken in any case; with Windows authentication the result becomes OK also without
                // a proxy.
                ProxyServerUserName = ProxyLoginTextBox.Text;
                ProxyServerUserPass = ProxyPasswortTextBox.Text;
                if (MideTec.WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer)
                {
                    DialogResult = DialogResult.OK;
                }
            }
            Close();
        }

        /// <summary>
        /// DismissButton carries DialogResult.Cancel from the designer and is the form's
        /// CancelButton, so a click or Escape gives the caller Cancel before Close ends the dialog.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disables the whole group, including the no-proxy box. The children keep their own states
        /// and show them again when this is unchecked.
        /// </summary>
        private void UseInternetExplorerSettingsCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ProxySettingsGroupBox.Enabled = !UseInternetExplorerSettingsCheckBox.Checked;
        }

        /// <summary>
        /// The login and password text boxes are left to
        /// UseWindowsCreditialsCheckBoxCheckedChanged. Unchecking here re-enables both labels even
        /// while Windows credentials are on.
        /// </summary>
        private void UseNoProxyServerCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ProxyServerLabel.Enabled = !UseNoProxyServerCheckBox.Checked;
            ProxyServerURLTextBox.Enabled = !UseNoProxyServerCheckBox.Checked;
            ProxyServerPortLabel.Enabled = !UseNoProxyServerCheckBox.Checked;
            ProxyServerPortTextBox.Enabled = !UseNoProxyServerCheckBox.Checked;
            ProxyLoginLabel.Enabled = !UseNoProxyServerCheckBox.Checked;
            ProxyPasswordLabel.Enabled = !UseNoProxyServerCheckBox.Checked;
            // Disabling the Windows box does not clear it, so a checked box keeps the login and
            // password text boxes disabled.
            UseWindowsCreditialsCheckBox.Enabled = !UseNoProxyServerCheckBox.Checked;
        }

        /// <summary>
        /// While Windows credentials are chosen, the explicit login and password fields are
        /// disabled.
        /// </summary>
        private void UseWindowsCreditialsCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ProxyLoginLabel.Enabled = !UseWindowsCreditialsCheckBox.Checked;
            ProxyPasswordLabel.Enabled = !UseWindowsCreditialsCheckBox.Checked;
            ProxyLoginTextBox.Enabled = !UseWindowsCreditialsCheckBox.Checked;
            ProxyPasswortTextBox.Enabled = !UseWindowsCreditialsCheckBox.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls with default texts that the constructor replaces. The group holds
        /// every control except the Internet Explorer box and the two buttons, so disabling the
        /// group leaves those usable. OKButton is the AcceptButton, so Enter runs OKButtonClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.ProxySettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.UseWindowsCreditialsCheckBox = new System.Windows.Forms.CheckBox();
            this.ProxyPasswortTextBox = new System.Windows.Forms.TextBox();
            this.ProxyPasswordLabel = new System.Windows.Forms.Label();
            this.ProxyLoginTextBox = new System.Windows.Forms.TextBox();
            this.ProxyLoginLabel = new System.Windows.Forms.Label();
            this.ProxyServerPortTextBox = new System.Windows.Forms.TextBox();
            this.ProxyServerPortLabel = new System.Windows.Forms.Label();
            this.ProxyServerURLTextBox = new System.Windows.Forms.TextBox();
            this.ProxyServerLabel = new System.Windows.Forms.Label();
            this.UseNoProxyServerCheckBox = new System.Windows.Forms.CheckBox();
            this.UseInternetExplorerSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.ProxySettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ProxySettingsGroupBox
            // 
            this.ProxySettingsGroupBox.Controls.Add(this.UseWindowsCreditialsCheckBox);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyPasswortTextBox);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyPasswordLabel);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyLoginTextBox);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyLoginLabel);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerPortTextBox);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerPortLabel);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerURLTextBox);
            this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerLabel);
            this.ProxySettingsGroupBox.Controls.Add(this.UseNoProxyServerCheckBox);
            this.ProxySettingsGroupBox.Location = new System.Drawing.Point(12, 42);
            this.ProxySettingsGroupBox.Name = "ProxySettingsGroupBox";
            this.ProxySettingsGroupBox.Size = new System.Drawing.Size(307, 193);
            this.ProxySettingsGroupBox.TabIndex = 0;
            this.ProxySettingsGroupBox.TabStop = false;
            this.ProxySettingsGroupBox.Text = "Eigenbe Proxy-Server verwenden ";
            // 
            // UseWindowsCreditialsCheckBox
            // 
            this.UseWindowsCreditialsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.UseWindowsCreditialsCheckBox.Location = new System.Drawing.Point(18, 153);
            this.UseWindowsCreditialsCheckBox.Name = "UseWindowsCreditialsCheckBox";
            this.UseWindowsCreditialsCheckBox.Size = new System.Drawing.Size(283, 24);
            this.UseWindowsCreditialsCheckBox.TabIndex = 9;
            this.UseWindowsCreditialsCheckBox.Text = "Windows-Authentifizierung verwenden";
            this.UseWindowsCreditialsCheckBox.UseVisualStyleBackColor = true;
            this.UseWindowsCreditialsCheckBox.CheckedChanged += new System.EventHandler(this.UseWindowsCreditialsCheckBoxCheckedChanged);
            // 
            // ProxyPasswortTextBox
            // 
            this.ProxyPasswortTextBox.Location = new System.Drawing.Point(124, 127);
            this.ProxyPasswortTextBox.Name = "ProxyPasswortTextBox";
            this.ProxyPasswortTextBox.Size = new System.Drawing.Size(177, 20);
            this.ProxyPasswortTextBox.TabIndex = 8;
            this.ProxyPasswortTextBox.UseSystemPasswordChar = true;
            // 
            // ProxyPasswordLabel
            // 
            this.ProxyPasswordLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ProxyPasswordLabel.Location = new System.Drawing.Point(18, 127);
            this.ProxyPasswordLabel.Name = "ProxyPasswordLabel";
            this.ProxyPasswordLabel.Size = new System.Drawing.Size(100, 23);
            this.ProxyPasswordLabel.TabIndex = 7;
            this.ProxyPasswordLabel.Text = "Passwort";
            this.ProxyPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProxyLoginTextBox
            // 
            this.ProxyLoginTextBox.Location = new System.Drawing.Point(124, 101);
            this.ProxyLoginTextBox.Name = "ProxyLoginTextBox";
            this.ProxyLoginTextBox.Size = new System.Drawing.Size(177, 20);
            this.ProxyLoginTextBox.TabIndex = 6;
            // 
            // ProxyLoginLabel
            // 
            this.ProxyLoginLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ProxyLoginLabel.Location = new System.Drawing.Point(18, 101);
            this.ProxyLoginLabel.Name = "ProxyLoginLabel";
            this.ProxyLoginLabel.Size = new System.Drawing.Size(100, 23);
            this.ProxyLoginLabel.TabIndex = 5;
            this.ProxyLoginLabel.Text = "Benutzername";
            this.ProxyLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProxyServerPortTextBox
            // 
            this.ProxyServerPortTextBox.Location = new System.Drawing.Point(124, 75);
            this.ProxyServerPortTextBox.Name = "ProxyServerPortTextBox";
            this.ProxyServerPortTextBox.Size = new System.Drawing.Size(67, 20);
            this.ProxyServerPortTextBox.TabIndex = 4;
            // 
            // ProxyServerPortLabel
            // 
            this.ProxyServerPortLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ProxyServerPortLabel.Location = new System.Drawing.Point(18, 72);
            this.ProxyServerPortLabel.Name = "ProxyServerPortLabel";
            this.ProxyServerPortLabel.Size = new System.Drawing.Size(100, 23);
            this.ProxyServerPortLabel.TabIndex = 3;
            this.ProxyServerPortLabel.Text = "Server-Port";
            this.ProxyServerPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProxyServerURLTextBox
            // 
            this.ProxyServerURLTextBox.Location = new System.Drawing.Point(124, 49);
            this.ProxyServerURLTextBox.Name = "ProxyServerURLTextBox";
            this.ProxyServerURLTextBox.Size = new System.Drawing.Size(177, 20);
            this.ProxyServerURLTextBox.TabIndex = 2;
            // 
            // ProxyServerLabel
            // 
            this.ProxyServerLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ProxyServerLabel.Location = new System.Drawing.Point(18, 46);
            this.ProxyServerLabel.Name = "ProxyServerLabel";
            this.ProxyServerLabel.Size = new System.Drawing.Size(100, 23);
            this.ProxyServerLabel.TabIndex = 1;
            this.ProxyServerLabel.Text = "Server-Name";
            this.ProxyServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UseNoProxyServerCheckBox
            // 
            this.UseNoProxyServerCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.UseNoProxyServerCheckBox.Location = new System.Drawing.Point(18, 19);
            this.UseNoProxyServerCheckBox.Name = "UseNoProxyServerCheckBox";
            this.UseNoProxyServerCheckBox.Size = new System.Drawing.Size(283, 24);
            this.UseNoProxyServerCheckBox.TabIndex = 0;
            this.UseNoProxyServerCheckBox.Text = "Keinen Proxy-Server verweben";
            this.UseNoProxyServerCheckBox.UseVisualStyleBackColor = true;
            this.UseNoProxyServerCheckBox.CheckedChanged += new System.EventHandler(this.UseNoProxyServerCheckBoxCheckedChanged);
            // 
            // UseInternetExplorerSettingsCheckBox
            // 
            this.UseInternetExplorerSettingsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.UseInternetExplorerSettingsCheckBox.Location = new System.Drawing.Point(12, 12);
            this.UseInternetExplorerSettingsCheckBox.Name = "UseInternetExplorerSettingsCheckBox";
            this.UseInternetExplorerSettingsCheckBox.Size = new System.Drawing.Size(307, 24);
            this.UseInternetExplorerSettingsCheckBox.TabIndex = 1;
            this.UseInternetExplorerSettingsCheckBox.Text = "Verwende Eibstellung des Internet Explorers";
            this.UseInternetExplorerSettingsCheckBox.UseVisualStyleBackColor = true;
            this.UseInternetExplorerSettingsCheckBox.CheckedChanged += new System.EventHandler(this.UseInternetExplorerSettingsCheckBoxCheckedChanged);
            // 
            // OKButton
            // 
            this.OKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OKButton.Location = new System.Drawing.Point(30, 254);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DismissButton.Location = new System.Drawing.Point(220, 254);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // ProxySettings
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(331, 297);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.UseInternetExplorerSettingsCheckBox);
            this.Controls.Add(this.ProxySettingsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxySettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Webweaver Desktop - Verbindungseinstellungen";
            this.ProxySettingsGroupBox.ResumeLayout(false);
            this.ProxySettingsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
