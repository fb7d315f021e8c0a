/*
 * Collects an Oracle server address, user name and password in a dialog. The constructor fills the
 * text boxes from the static values on Plugin.PluginClass, then replaces the designer's German
 * captions with localized strings. On OK the fields are checked in order and the dialog stays open
 * while one is empty. Otherwise it hides and, if the save box is ticked, writes the values back to
 * Plugin.PluginClass and saves them.
 */
namespace AdminClient
{
	#region Using directives.
	
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	
	using Webweaver;
	
	#endregion
	
	public class OracleConnectionInformationForm : System.Windows.Forms.Form

	{
		#region Controls
		System.Windows.Forms.Label OracleConnectionLabel;
		System.Windows.Forms.CheckBox SaveSettingsCheckBox;
		System.Windows.Forms.Button DismissButton;
		System.Windows.Forms.Button OKButton;
        System.Windows.Forms.Label ServerAddressLabel;
        System.Windows.Forms.Label UserNameLabel;
        /// <summary>
        /// Public so the code that shows the dialog can read the entries, even when they are not
        /// saved.
        /// </summary>
        public System.Windows.Forms.TextBox UserNameTextBox;
        System.Windows.Forms.Label PasswordLabel;
        public System.Windows.Forms.TextBox PasswordTextBox;
        public System.Windows.Forms.TextBox ServerAddressTextBox;
        System.Windows.Forms.GroupBox MainGroupBox;
		#endregion

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first, because the controls filled and relabelled below are
		/// null until it creates them.
		/// </summary>
		public OracleConnectionInformationForm()
		{
		    InitializeComponent();
		    
		    //fill the form values
            ServerAddressTextBox.Text = Plugin.PluginClass.OracleServerAddress;
            UserNameTextBox.Text = Plugin.PluginClass.OracleUserName;
            PasswordTextBox.Text = Plugin.PluginClass.OraclePassword;
		    
		    //localize the form. 
			WebweaverResourcesClass WRC = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
			// Overwrites the German default captions set in InitializeComponent with the string
			// looked up for each key.
			this.Text = WRC.GetString("Admin.OracleConnectionInformationFormTitle.Text");
			this.OKButton.Text = WRC.GetString("OKButton.Text");
			this.DismissButton.Text = WRC.GetString("DismissButton.Text");
			this.OracleConnectionLabel.Text = WRC.GetString("Admin.OracleConnectionInformationForm.OracleConnectionLabel.Text");
            this.ServerAddressLabel.Text = WRC.GetString("Admin.OracleConnectionInformationForm.ServerAddressLabel.Text");
            this.UserNameLabel.Text = WRC.GetString("Admin.OracleConnectionInformationForm.UserNameLabel.Text");
            this.PasswordLabel.Text = WRC.GetString("Admin.OracleConnectionInformationForm.PasswordLabel.Text");
			this.SaveSettingsCheckBox.Text = WRC.GetString("Admin.OracleConnectionInformationForm.SaveSettingsCheckBox.Text");
			
		}

		/// <summary>
		/// Checks run server address, then user name, then password, and only the first empty field
		/// gets a message. A field holding only spaces is not equal to "" and passes.
		/// </summary>
		void OKButtonClick(object sender, System.EventArgs e)
		{
		    //make sure all information is entered, otherwise, set DialogResult to None
			if(this.ServerAddressTextBox.Text.Equals(""))
			{
				// OKButton carries DialogResult.OK, so the form would close after this handler;
				// resetting to None keeps it open for correction.
				this.DialogResult = DialogResult.None;
				WebweaverResourcesClass WRC = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
				System.Windows.Forms.MessageBox.Show(WRC.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
				                                     WRC.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
				                                     MessageBoxButtons.OK,
				                                     MessageBoxIcon.Error);
			}
			else if(this.UserNameTextBox.Text.Equals(""))
			{
				this.DialogResult = DialogResult.None;
				WebweaverResourcesClass WRC = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
				System.Windows.Forms.MessageBox.Show(WRC.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
				                                     WRC.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
				                                     MessageBoxButtons.OK,
				                                     MessageBoxIcon.Error);
			}
			else if(this.PasswordTextBox.Text.Equals(""))
			{
				this.DialogResult = DialogResult.None;
				WebweaverResourcesClass WRC = new WebweaverResourcesClass(typeof(SqlServerConnectionInformationForm));
				System.Windows.Forms.MessageBox.Show(WRC.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
				                                     WRC.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
				                                     MessageBoxButtons.OK,
				                                     MessageBoxIcon.Error);
			}
			else
			{
				this.Hide();
				// The box starts ticked in InitializeComponent, so by default the entries replace
				// the plugin's stored values.
				if(this.SaveSettingsCheckBox.Checked.Equals(true))
				{
                    Plugin.PluginClass.OracleServerAddress = this.ServerAddressTextBox.Text;
                    Plugin.PluginClass.OracleUserName = this.UserNameTextBox.Text;
                    Plugin.PluginClass.OraclePassword = this.PasswordTextBox.Text;
					Plugin.PluginClass.SaveSettings();
				}
					
			}
		}
		
		/// <summary>
		/// DismissButton carries DialogResult.Cancel, and the plugin's values stay unchanged.
		/// </summary>
		void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}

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
		/// The password box masks input with '*'. AcceptButton and CancelButton map Enter and
		/// Escape to OK and Dismiss, and with ControlBox off the title bar has no close button.
		/// </summary>
		private void InitializeComponent()
		{
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.SaveSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.UserNameTextBox = new System.Windows.Forms.TextBox();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.ServerAddressLabel = new System.Windows.Forms.Label();
            this.ServerAddressTextBox = new System.Windows.Forms.TextBox();
            this.OracleConnectionLabel = new System.Windows.Forms.Label();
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
            this.MainGroupBox.Controls.Add(this.ServerAddressLabel);
            this.MainGroupBox.Controls.Add(this.ServerAddressTextBox);
            this.MainGroupBox.Controls.Add(this.OracleConnectionLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(349, 192);
            this.MainGroupBox.TabIndex = 0;
            this.MainGroupBox.TabStop = false;
            // 
            // SaveSettingsCheckBox
            // 
            this.SaveSettingsCheckBox.Checked = true;
            this.SaveSettingsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SaveSettingsCheckBox.Location = new System.Drawing.Point(111, 150);
            this.SaveSettingsCheckBox.Name = "SaveSettingsCheckBox";
            this.SaveSettingsCheckBox.Size = new System.Drawing.Size(208, 24);
            this.SaveSettingsCheckBox.TabIndex = 9;
            this.SaveSettingsCheckBox.Text = "Verbindunsdaten speichern";
            this.SaveSettingsCheckBox.UseVisualStyleBackColor = true;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(111, 124);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.Size = new System.Drawing.Size(208, 20);
            this.PasswordTextBox.TabIndex = 8;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Location = new System.Drawing.Point(6, 121);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(99, 23);
            this.PasswordLabel.TabIndex = 7;
            this.PasswordLabel.Text = "Passwort";
            this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserNameTextBox
            // 
            this.UserNameTextBox.Location = new System.Drawing.Point(111, 98);
            this.UserNameTextBox.Name = "UserNameTextBox";
            this.UserNameTextBox.Size = new System.Drawing.Size(208, 20);
            this.UserNameTextBox.TabIndex = 6;
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.Location = new System.Drawing.Point(6, 98);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new System.Drawing.Size(99, 23);
            this.UserNameLabel.TabIndex = 5;
            this.UserNameLabel.Text = "Benutzername";
            this.UserNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // OracleConnectionLabel
            // 
            this.OracleConnectionLabel.Location = new System.Drawing.Point(6, 16);
            this.OracleConnectionLabel.Name = "OracleConnectionLabel";
            this.OracleConnectionLabel.Size = new System.Drawing.Size(337, 53);
            this.OracleConnectionLabel.TabIndex = 0;
            this.OracleConnectionLabel.Text = "Bitte geben Sie die Informationen an, um sich mit der gewünschten Oracle Datenban" +
                "k zu verbinden.";
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(41, 223);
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
            this.DismissButton.Location = new System.Drawing.Point(241, 223);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(90, 23);
            this.DismissButton.TabIndex = 2;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // OracleConnectionInformationForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(369, 262);
            this.ControlBox = false;
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MainGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "OracleConnectionInformationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Oracle Verbindungsinformationen";
            this.MainGroupBox.ResumeLayout(false);
            this.MainGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
