/*
 * Asks for SQL Server connection details: the constructor prefills four text boxes from the static
 * PluginClass settings, and OK checks each for emptiness, then sets DialogResult.OK, optionally
 * writes the values back to PluginClass and calls SaveSettings, and hides the form. Dismiss hides
 * it with the Cancel result of its button. Because both paths hide rather than close, the caller
 * can read the public text boxes afterwards, and those values can differ from PluginClass when
 * saving was unchecked.
 */
#region
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Plugin;
using MideTec;
#endregion

namespace AdminClient
{
    /// <summary>
    /// Dialog for SQL Server connection details, prefilled from PluginClass. OK requires all four
    /// fields to be non-empty, and writes them back only when the save box is checked.
    /// </summary>
    public class SqlServerConnectionInformation : Form
    {
        private IContainer components;
        private CheckBox SaveSettingsCheckBox;
        private Button DismissButton;
        private Button OKButton;
        private Label ServerAddressLabel;
        private Label DataBaseNameLabel;
        /// <summary>
        /// These text boxes are public, so their values stay readable from outside the form even
        /// when the save box is unchecked.
        /// </summary>
        public TextBox DataBaseNameTextBox;
        private Label UserNameLabel;
        /// <summary>
        /// UserNameTextBox, PasswordTextBox and ServerAddressTextBox are public for the same
        /// reason, so the password is readable as plain text from outside the form.
        /// </summary>
        public TextBox UserNameTextBox;
        private Label PasswordLabel;
        public TextBox PasswordTextBox;
        public TextBox ServerAddressTextBox;
        private Label SQLServerConnectionLabel;
        private GroupBox MainGroupBox;

        /// <summary>
        /// Fields are filled before the labels are localized. The password is shown masked by
        /// PasswordChar.
        /// </summary>
        public SqlServerConnectionInformation()
        {
            this.InitializeComponent();
            this.ServerAddressTextBox.Text = PluginClass.SQLServerAddress;
            this.DataBaseNameTextBox.Text = PluginClass.SQLServerDataBase;
            this.UserNameTextBox.Text = PluginClass.SQLServerUserName;
            this.PasswordTextBox.Text = PluginClass.SQLServerPassword;
            // The title and every label come from resources; the German texts set in
            // InitializeComponent are only defaults.
            this.Text = WebweaverResources.GetString("Admin.SqlServerConnectionInformationFormTitle.Text");
            this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.SQLServerConnectionLabel.Text = WebweaverResources.GetString("Admin.SqlServerConnectionInformationForm.SQLServerConnectionLabel.Text");
            this.ServerAddressLabel.Text = WebweaverResources.GetString("Admin.SqlServerConnectionInformationForm.ServerAddressLabel.Text");
            this.DataBaseNameLabel.Text = WebweaverResources.GetString("Admin.SqlServerConnectionInformationForm.DataBaseNameLabel.Text");
            this.UserNameLabel.Text = WebweaverResources.GetString("Admin.SqlServerConnectionInformationForm.UserNameLabel.Text");
            this.PasswordLabel.Text = WebweaverResources.GetString("Admin.SqlServerConnectionInformationForm.PasswordLabel.Text");
            this.SaveSettingsCheckBox.Text = WebweaverResources.GetString("Admin.SqlServerConnectionInformationForm.SaveSettingsCheckBox.Text");
        }
        private void OKButtonClick(object sender, EventArgs e)
        {
            // Fields are checked in order, and the first empty one stops with the same message.
            // Setting DialogResult to None keeps a modal dialog open; OKButton carries no
            // DialogResult (under Mono a button's result closes the dialog before Click runs).
            if (string.IsNullOrEmpty(this.ServerAddressTextBox.Text))
            {
                this.DialogResult = DialogResult.None;
                MessageBox.Show(WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"), WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (string.IsNullOrEmpty(this.DataBaseNameTextBox.Text))
            {
                this.DialogResult = DialogResult.None;
                MessageBox.Show(WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"), WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (string.IsNullOrEmpty(this.UserNameTextBox.Text))
            {
                this.DialogResult = DialogResult.None;
                MessageBox.Show(WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"), WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (string.IsNullOrEmpty(this.PasswordTextBox.Text))
            {
                this.DialogResult = DialogResult.None;
                MessageBox.Show(WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"), WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                // For a form shown with ShowDialog, assigning a result other than None ends the
                // modal loop with OK once this handler returns.
                this.DialogResult = DialogResult.OK;
                // When unchecked, PluginClass keeps its old values and the entries live only in
                // the text boxes.
                if (this.SaveSettingsCheckBox.Checked)
                {
                    // Each value is stored exactly as typed, with no trimming, so a field holding
                    // only spaces passes the emptiness check and is saved.
                    PluginClass.SQLServerAddress = this.ServerAddressTextBox.Text;
                    PluginClass.SQLServerDataBase = this.DataBaseNameTextBox.Text;
                    PluginClass.SQLServerUserName = this.UserNameTextBox.Text;
                    PluginClass.SQLServerPassword = this.PasswordTextBox.Text;
                    // All four values are assigned before SaveSettings, so the saved state
                    // includes every one of them.
                    PluginClass.SaveSettings();
                }
            }
            // Hide keeps the form and its text boxes alive. DoEvents processes pending messages so
            // the window disappears at once.
            this.Hide();
            // Reached only after valid input, because every empty-field branch returns before it.
            Application.DoEvents();
        }
        /// <summary>
        /// Dismiss never touches PluginClass. The result comes from the button's Cancel
        /// DialogResult.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // Escape reaches this handler as well, since the form's CancelButton is DismissButton.
            this.Hide();
            Application.DoEvents();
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
        /// Enter is wired to OKButton through AcceptButton and Escape to DismissButton through
        /// CancelButton, and the control box is turned off, so the title bar offers no close box
        /// and the dialog is left through these buttons or their keys. The save box starts checked,
        /// so OK stores the values unless the user unchecks it.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.SaveSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.UserNameTextBox = new System.Windows.Forms.TextBox();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.DataBaseNameTextBox = new System.Windows.Forms.TextBox();
            this.DataBaseNameLabel = new System.Windows.Forms.Label();
            this.ServerAddressLabel = new System.Windows.Forms.Label();
            this.ServerAddressTextBox = new System.Windows.Forms.TextBox();
            this.SQLServerConnectionLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.SaveSettingsCheckBox);
            this.MainGroupBox.Controls.Add(this.PasswordTextBox);
            this.MainGroupBox.Controls.Add(this.PasswordLabel);
            this.MainGroupBox.Controls.Add(this.UserNameTextBox);
            this.MainGroupBox.Controls.Add(this.UserNameLabel);
            this.MainGroupBox.Controls.Add(this.DataBaseNameTextBox);
            this.MainGroupBox.Controls.Add(this.DataBaseNameLabel);
            this.MainGroupBox.Controls.Add(this.ServerAddressLabel);
            this.MainGroupBox.Controls.Add(this.ServerAddressTextBox);
            this.MainGroupBox.Controls.Add(this.SQLServerConnectionLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(349, 221);
            this.MainGroupBox.TabIndex = 0;
            this.MainGroupBox.TabStop = false;
            // 
            // SaveSettingsCheckBox
            // 
            this.SaveSettingsCheckBox.Checked = true;
            this.SaveSettingsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SaveSettingsCheckBox.Location = new System.Drawing.Point(111, 190);
            this.SaveSettingsCheckBox.Name = "SaveSettingsCheckBox";
            this.SaveSettingsCheckBox.Size = new System.Drawing.Size(208, 24);
            this.SaveSettingsCheckBox.TabIndex = 9;
            this.SaveSettingsCheckBox.Text = "Verbindunsdaten speichern";
            this.SaveSettingsCheckBox.UseVisualStyleBackColor = true;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(111, 150);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.Size = new System.Drawing.Size(208, 20);
            this.PasswordTextBox.TabIndex = 8;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Location = new System.Drawing.Point(6, 147);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(99, 23);
            this.PasswordLabel.TabIndex = 7;
            this.PasswordLabel.Text = "Passwort";
            this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserNameTextBox
            // 
            this.UserNameTextBox.Location = new System.Drawing.Point(111, 124);
            this.UserNameTextBox.Name = "UserNameTextBox";
            this.UserNameTextBox.Size = new System.Drawing.Size(208, 20);
            this.UserNameTextBox.TabIndex = 6;
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.Location = new System.Drawing.Point(6, 124);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new System.Drawing.Size(99, 23);
            this.UserNameLabel.TabIndex = 5;
            this.UserNameLabel.Text = "Benutzername";
            this.UserNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DataBaseNameTextBox
            // 
            this.DataBaseNameTextBox.Location = new System.Drawing.Point(111, 98);
            this.DataBaseNameTextBox.Name = "DataBaseNameTextBox";
            this.DataBaseNameTextBox.Size = new System.Drawing.Size(208, 20);
            this.DataBaseNameTextBox.TabIndex = 4;
            // 
            // DataBaseNameLabel
            // 
            this.DataBaseNameLabel.Location = new System.Drawing.Point(6, 98);
            this.DataBaseNameLabel.Name = "DataBaseNameLabel";
            this.DataBaseNameLabel.Size = new System.Drawing.Size(99, 23);
            this.DataBaseNameLabel.TabIndex = 3;
            this.DataBaseNameLabel.Text = "Datenbank";
            this.DataBaseNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ServerAddressLabel
            // 
            this.ServerAddressLabel.Location = new System.Drawing.Point(6, 70);
            this.ServerAddressLabel.Name = "ServerAddressLabel";
            this.ServerAddressLabel.Size = new System.Drawing.Size(99, 23);
            this.ServerAddressLabel.TabIndex = 2;
            this.ServerAddressLabel.Text = "Serveradresse";
            this.ServerAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ServerAddressTextBox
            // 
            this.ServerAddressTextBox.Location = new System.Drawing.Point(111, 72);
            this.ServerAddressTextBox.Name = "ServerAddressTextBox";
            this.ServerAddressTextBox.Size = new System.Drawing.Size(208, 20);
            this.ServerAddressTextBox.TabIndex = 1;
            // 
            // SQLServerConnectionLabel
            // 
            this.SQLServerConnectionLabel.Location = new System.Drawing.Point(6, 16);
            this.SQLServerConnectionLabel.Name = "SQLServerConnectionLabel";
            this.SQLServerConnectionLabel.Size = new System.Drawing.Size(337, 53);
            this.SQLServerConnectionLabel.TabIndex = 0;
            this.SQLServerConnectionLabel.Text = "Bitte geben Sie die Informationen an, um sich mit der gewünschten Microsoft SQLSe" +
                "rver Datenbank zu verbinden.";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(41, 248);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(90, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(241, 248);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(90, 23);
            this.DismissButton.TabIndex = 2;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // SqlServerConnectionInformation
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(369, 279);
            this.ControlBox = false;
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MainGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SqlServerConnectionInformationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Microsoft SQLServer Verbindungsinformationen";
            this.MainGroupBox.ResumeLayout(false);
            this.MainGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
