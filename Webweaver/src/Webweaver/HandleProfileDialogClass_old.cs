/*
 * Edits one saved login profile, stored as an XML file named after the profile in a "profiles"
 * folder under the configured store path. The constructor sets the profile name before anything
 * else, because GetProfileItems builds the file path from it to fill the fields. OK validates the
 * login and normalizes the server text. It then writes the profile under the login as its new name
 * and deletes the old file when the name changed. WriteProfile reports a failed save by resetting
 * DialogResult to None, which OkButtonClick checks before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;


namespace Webweaver
{
	public class HandleProfileDialogClass_old : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.TextBox ServerTextBox;
		private System.Windows.Forms.Label ServerLabel;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.TextBox LoginTextBox;
		private System.Windows.Forms.TextBox PasswortTextBox;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.CheckBox UseHTTPSCheckBox;
		/// <summary>
		/// Profile file name without ".xml"; it is replaced by the trimmed login when OK succeeds.
		/// </summary>
		private string ActualProfileName = "";

		public HandleProfileDialogClass_old(string ProfileName)
		{
			this.InitializeComponent();

			this.ActualProfileName = ProfileName;
			// Must run after ActualProfileName is set. Any read or decrypt exception is not caught
			// here and leaves the constructor.
			this.GetProfileItems();

			WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(HandleProfileDialogClass_old));
		
			this.PasswordLabel.Text = rm.GetString("Desktop.HandleProfileDialogClass.PasswordLabel.Text");
			this.ServerLabel.Text = rm.GetString("ServerLabel.Text");
			this.LoginLabel.Text = rm.GetString("LoginLabel.Text");
			this.UseHTTPSCheckBox.Text = rm.GetString("Desktop.HandleProfileDialogClass.UseHTTPSCheckBox.Text");
			this.Text = rm.GetString("Desktop.HandleProfileDialogClassTitle.Text");

			this.OkButton.Text = rm.GetString("Desktop.HandleProfileDialogClass.OkButton.Text");
			this.DismissButton.Text = rm.GetString("DismissButton.Text");

			// Only the height changes, by 25 pixels; the width is kept.
			if(MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS")){
				this.Size = new System.Drawing.Size(this.Size.Width,this.Size.Height+25);
			};

		}

		#region Vom System "Windows Form-Designer" generierter Code
		/// <summary>
		/// DismissButton carries DialogResult.Cancel and is the CancelButton, so Escape and its
		/// click return Cancel. OkButton has no DialogResult of its own, so OkButtonClick sets it.
		/// </summary>
		private void InitializeComponent()
		{
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.PasswortTextBox = new System.Windows.Forms.TextBox();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.DismissButton = new System.Windows.Forms.Button();
			this.OkButton = new System.Windows.Forms.Button();
			this.ServerLabel = new System.Windows.Forms.Label();
			this.ServerTextBox = new System.Windows.Forms.TextBox();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.UseHTTPSCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PasswordLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PasswordLabel.Location = new System.Drawing.Point(24, 64);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(56, 24);
			this.PasswordLabel.TabIndex = 6;
			this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// 
			// PasswortTextBox
			// 
			this.PasswortTextBox.Location = new System.Drawing.Point(96, 64);
			this.PasswortTextBox.Name = "PasswortTextBox";
			this.PasswortTextBox.PasswordChar = '*';
			this.PasswortTextBox.Size = new System.Drawing.Size(152, 20);
			this.PasswortTextBox.TabIndex = 3;
			// 
			// LoginTextBox
			// 
			this.LoginTextBox.Location = new System.Drawing.Point(96, 40);
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new System.Drawing.Size(152, 20);
			this.LoginTextBox.TabIndex = 2;
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DismissButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.DismissButton.Location = new System.Drawing.Point(167, 121);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(64, 24);
			this.DismissButton.TabIndex = 5;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// OkButton
			// 
			this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OkButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.OkButton.Location = new System.Drawing.Point(24, 121);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(64, 24);
			this.OkButton.TabIndex = 4;
			this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// ServerLabel
			// 
			this.ServerLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ServerLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ServerLabel.Location = new System.Drawing.Point(24, 16);
			this.ServerLabel.Name = "ServerLabel";
			this.ServerLabel.Size = new System.Drawing.Size(48, 24);
			this.ServerLabel.TabIndex = 8;
			this.ServerLabel.Text = "Url:";
			this.ServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ServerTextBox
			// 
			this.ServerTextBox.Location = new System.Drawing.Point(96, 16);
			this.ServerTextBox.Name = "ServerTextBox";
			this.ServerTextBox.Size = new System.Drawing.Size(152, 20);
			this.ServerTextBox.TabIndex = 1;
			// 
			// LoginLabel
			// 
			this.LoginLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LoginLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LoginLabel.Location = new System.Drawing.Point(24, 40);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(56, 24);
			this.LoginLabel.TabIndex = 7;
			this.LoginLabel.Text = "Server:";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;	

			this.UseHTTPSCheckBox.Location = new System.Drawing.Point(24, 91);
			this.UseHTTPSCheckBox.Name = "UseHTTPSCheckBox";
			this.UseHTTPSCheckBox.Size = new System.Drawing.Size(224, 24);
			this.UseHTTPSCheckBox.TabIndex = 9;
			this.UseHTTPSCheckBox.Text = "Verbindung mit https";
			this.UseHTTPSCheckBox.UseVisualStyleBackColor = true;
			// 
			// HandleProfileDialogClass
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(266, 160);
			this.ControlBox = false;
			this.Controls.Add(this.UseHTTPSCheckBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.PasswortTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.LoginTextBox);
			this.Controls.Add(this.LoginLabel);
			this.Controls.Add(this.ServerTextBox);
			this.Controls.Add(this.ServerLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.Name = "HandleProfileDialogClass";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void OkButtonClick(object sender, System.EventArgs e)
		{
			// The trimmed login is tested; the pattern is anchored, so extra characters around the
			// address do not pass.
			if(this.IsEmail(this.LoginTextBox.Text.Trim())){
				this.ServerTextBox.Text = ServerTextBox.Text.Trim();
				this.LoginTextBox.Text = LoginTextBox.Text.Trim();

				if(this.ServerTextBox.Text.StartsWith("http://")){					
				  	this.ServerTextBox.Text = this.ServerTextBox.Text.Substring(7);
				}
				
				// The old file is deleted only after the new one was written and only when the name
				// changed; DeleteProfile swallows errors and its result is not checked.
				string OldProfileName = this.ActualProfileName;

				this.ActualProfileName = this.LoginTextBox.Text;

				// Set before the write so that WriteProfile can downgrade it to None on failure.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.WriteProfile();
				if(this.DialogResult == System.Windows.Forms.DialogResult.OK){
					// Names differing only in letter case are not deleted, so on a
					// case-insensitive file system the file just written is not removed.
					if(!string.Equals(OldProfileName, this.ActualProfileName, StringComparison.OrdinalIgnoreCase)){
						this.DeleteProfile(OldProfileName);
					}
					this.Close();
				}else{
					// Restores the name, so a later OK retry still knows which file to delete.
					this.ActualProfileName = OldProfileName;
				}
			}else{
				WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
				System.Windows.Forms.MessageBox.Show(rm.GetString("NewProfileDialog.NoCorrectLogin.Text"), rm.GetString("NewProfileDialog.NoCorrectLogin.Title"), 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				// None keeps the modal dialog open so the user can correct the login.
				this.DialogResult = System.Windows.Forms.DialogResult.None;
			}
		}

		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public bool IsEmail(string text) { 
			string stringPattern = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\z"; 
			return System.Text.RegularExpressions.Regex.Match(text, stringPattern).Success; 
		}

		public void WriteProfile(){

			try{

				string ProfilestorePath = "";
				
				if(MainForm.WebweaverConfiguration.OSVersion.Equals("Windows")){
					ProfilestorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"\\profiles";
				}else{
					ProfilestorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"/profiles";
				}

				XmlTextWriter myXmlTextWriter = null;

				// Opening by path creates or overwrites the file.
				myXmlTextWriter = new XmlTextWriter(ProfilestorePath+Path.DirectorySeparatorChar.ToString()+this.ActualProfileName+".xml",System.Text.Encoding.UTF8);
				try{
				myXmlTextWriter.Formatting = Formatting.None;
				myXmlTextWriter.WriteStartElement("WebWeaverProfile");
				// With Formatting.None, these literal newlines are the only line breaks between
				// elements.
				myXmlTextWriter.WriteString("\n");
				myXmlTextWriter.WriteStartElement("ServerName");
				myXmlTextWriter.WriteString(this.ServerTextBox.Text);
				myXmlTextWriter.WriteEndElement();
				myXmlTextWriter.WriteString("\n");
				myXmlTextWriter.WriteStartElement("UserName");
				myXmlTextWriter.WriteString(this.LoginTextBox.Text);
				myXmlTextWriter.WriteEndElement();
				myXmlTextWriter.WriteString("\n");
				myXmlTextWriter.WriteStartElement("Password");



				// GetProfileItems decrypts with the same algorithm name and configuration key, so
				// both must stay in step.
				SymCryptographyClass myCrypto = new SymCryptographyClass("Rijndael");
				myCrypto.Key = MainForm.WebweaverConfiguration.KeyForCrypting;
				myXmlTextWriter.WriteString(myCrypto.Encrypt(this.PasswortTextBox.Text));
				myXmlTextWriter.WriteEndElement();
				myXmlTextWriter.WriteString("\n");
				myXmlTextWriter.WriteStartElement("UseHTTPS");
				// Stored as "true" or "false", which Convert.ToBoolean reads back.
				myXmlTextWriter.WriteString(this.UseHTTPSCheckBox.Checked.ToString().ToLower());
				myXmlTextWriter.WriteEndElement();
				myXmlTextWriter.WriteString("\n");

				myXmlTextWriter.WriteEndElement();
				}finally{
					// Releases the file even when a write throws; the exception still reaches the
					// outer catch.
					myXmlTextWriter.Close();
				}


			}catch(Exception){

				WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
				System.Windows.Forms.MessageBox.Show(rm.GetString("NewProfileDialog.ProfileSaveFailure.Text"), rm.GetString("NewProfileDialog.ProfileSaveFailure.Title"), 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				// This resets the OK result that OkButtonClick sets before this call, so a failed
				// save is not reported as OK to the caller.
				this.DialogResult = System.Windows.Forms.DialogResult.None;
			}
		}

		/// <summary>
		/// Scans every element and matches it by local name only, so nesting and element order do
		/// not matter and unknown elements are skipped. ReadString takes the element's text.
		/// </summary>
		public void GetProfileItems(){

			string ProfilestorePath = "";
				
			if(MainForm.WebweaverConfiguration.OSVersion.Equals("Windows")){
				ProfilestorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"\\profiles";
			}else{
				ProfilestorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"/profiles";
			}
		                  
			XmlTextReader myXmlTextReader = new XmlTextReader(ProfilestorePath+Path.DirectorySeparatorChar.ToString()+this.ActualProfileName+".xml");
			// External resources such as DTDs are not fetched while reading.
			myXmlTextReader.XmlResolver = null;
			try{
			
			while(myXmlTextReader.Read()){
				if(myXmlTextReader.NodeType == XmlNodeType.Element){
					if(myXmlTextReader.LocalName.Equals("ServerName")){
						this.ServerTextBox.Text = myXmlTextReader.ReadString();
					}
					if(myXmlTextReader.LocalName.Equals("UserName")){						
						this.LoginTextBox.Text = myXmlTextReader.ReadString();
					}			
					if(myXmlTextReader.LocalName.Equals("Password")){	
						SymCryptographyClass myCrypto = new SymCryptographyClass("Rijndael");
						myCrypto.Key = MainForm.WebweaverConfiguration.KeyForCrypting;
						
						this.PasswortTextBox.Text = myCrypto.Decrypt(myXmlTextReader.ReadString());
					}	
					if(myXmlTextReader.LocalName.Equals("UseHTTPS")){	
							this.UseHTTPSCheckBox.Checked = System.Convert.ToBoolean(myXmlTextReader.ReadString());
					}	
				}		
			}
			
			}finally{
				myXmlTextReader.Close();
			}

		}



		/// <summary>
		/// Returns false on any exception. File.Delete does not throw for a missing file, so that
		/// case returns true.
		/// </summary>
		private bool DeleteProfile(string ProfileName){
			string ProfilestorePath = "";
				
			if(MainForm.WebweaverConfiguration.OSVersion.Equals("Windows")){
				ProfilestorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"\\profiles";
			}else{
				ProfilestorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"/profiles";
			}

			try {
				File.Delete(ProfilestorePath+Path.DirectorySeparatorChar.ToString()+ProfileName+".xml");
				return true;
			} catch (Exception) {
				return false;
			}
		}

	}
}
