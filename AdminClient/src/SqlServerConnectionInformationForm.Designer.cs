using System;
using System.Drawing;
using System.Windows.Forms;
using Webweaver;

namespace AdminClient
{
	public class SqlServerConnectionInformationForm : System.Windows.Forms.Form
	{
        #region Private Elements
		
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox SaveSettingsCheckBox;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label ServerAddressLabel;
        private System.Windows.Forms.Label DataBaseNameLabel;
        private System.Windows.Forms.Label UserNameLabel;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.Label SQLServerConnectionLabel;
        private System.Windows.Forms.GroupBox MainGroupBox;

        #endregion

        #region Public Elements
        
        public System.Windows.Forms.TextBox DataBaseNameTextBox;
		public System.Windows.Forms.TextBox UserNameTextBox;
        public System.Windows.Forms.TextBox PasswordTextBox;
        public System.Windows.Forms.TextBox ServerAddressTextBox;

        #endregion

        #region Constructor

		public SqlServerConnectionInformationForm()
		{
			InitializeComponent();
			
			ServerAddressTextBox.Text = Plugin.PluginClass.SQLServerAddress;
			DataBaseNameTextBox.Text = Plugin.PluginClass.SQLServerDataBase;
			UserNameTextBox.Text = Plugin.PluginClass.SQLServerUserName;
			PasswordTextBox.Text = Plugin.PluginClass.SQLServerPassword;

			WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));

			this.Text = res.GetString("Admin.SqlServerConnectionInformationFormTitle.Text");

			OKButton.Text = res.GetString("OKButton.Text");
			DismissButton.Text = res.GetString("DismissButton.Text");
			SQLServerConnectionLabel.Text = res.GetString("Admin.SqlServerConnectionInformationForm.SQLServerConnectionLabel.Text");
			ServerAddressLabel.Text = res.GetString("Admin.SqlServerConnectionInformationForm.ServerAddressLabel.Text");
			DataBaseNameLabel.Text = res.GetString("Admin.SqlServerConnectionInformationForm.DataBaseNameLabel.Text");
			UserNameLabel.Text = res.GetString("Admin.SqlServerConnectionInformationForm.UserNameLabel.Text");
			PasswordLabel.Text = res.GetString("Admin.SqlServerConnectionInformationForm.PasswordLabel.Text");
			SaveSettingsCheckBox.Text = res.GetString("Admin.SqlServerConnectionInformationForm.SaveSettingsCheckBox.Text");

		}

        #endregion

        #region Privat Methods

        private void OKButtonClick(object sender, System.EventArgs e)
		{
			if (ServerAddressTextBox.Text.Equals(""))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
				System.Windows.Forms.MessageBox.Show(
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (DataBaseNameTextBox.Text.Equals(""))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
				System.Windows.Forms.MessageBox.Show(
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (UserNameTextBox.Text.Equals(""))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
				System.Windows.Forms.MessageBox.Show(
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (PasswordTextBox.Text.Equals(""))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
				System.Windows.Forms.MessageBox.Show(
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
					res.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Save setting if selected
			if (SaveSettingsCheckBox.Checked.Equals(true))
			{
				Plugin.PluginClass.SQLServerAddress = ServerAddressTextBox.Text;
				Plugin.PluginClass.SQLServerDataBase = DataBaseNameTextBox.Text;
				Plugin.PluginClass.SQLServerUserName = UserNameTextBox.Text;
				Plugin.PluginClass.SQLServerPassword = PasswordTextBox.Text;
				Plugin.PluginClass.SaveSettings();
			}
			this.Hide();
		}

		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}

        #endregion
        #region Windows Forms Designer Generated Code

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
            this.SQLServerConnectionLabel.Text = "Bitte geben Sie die Informationen an, um sich mit der gewünschten Microsoft SQLSer" +
                "ver Datenbank zu verbinden.";
            //
            // OKButton
            //
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            // SqlServerConnectionInformationForm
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

        #endregion 
    }
}
