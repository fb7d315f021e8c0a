/*
 * A Windows Forms dialog that creates or edits a login profile kept as an XML file in the
 * "profiles" folder of the configuration store. The parameterless constructor starts with empty
 * fields, while the constructor taking a profile name loads that file through GetProfileItems
 * before the labels are localized. On OK the login must pass IsEmail, becomes the file name, and
 * needs confirmation if that file exists; WriteProfile then stores server, login, encrypted
 * password and HTTPS flag. Setting DialogResult to None keeps the dialog open after rejected input
 * or a failed save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;

namespace Webweaver
{
	/// <summary>
	/// Description of NewProfileDialog.
	/// </summary>
	public class NewProfileDialogClass : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.CheckBox UseHTTPSCheckBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.TextBox PasswordTextBox;
		private System.Windows.Forms.TextBox LoginTextBox;
		private System.Windows.Forms.Label LoginLabel;
		private string ActualProfileName = "";
		/// <summary>
		/// Filled from the ServerName element in GetProfileItems and written back unchanged by
		/// WriteProfile; no control edits it, so a new profile writes it empty.
		/// </summary>
		private string ServerURL = "";
		/// <summary>
		/// Public so the caller can read the chosen name after the dialog closes; it is set only
		/// when the login passes validation.
		/// </summary>
		public string NewProfileName = "";

		public NewProfileDialogClass()
		{
			//
			// Der Konstruktor veranlasst Windows Forms, um
			// unterstützt zu werden.
			//
			InitializeComponent();

			PasswordTextBox.UseSystemPasswordChar = true;

			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(NewProfileDialogClass));

			PasswordLabel.Text = resources.GetString("Desktop.NewProfileDialog.PasswordLabel.Text");
			LoginLabel.Text = resources.GetString("Desktop.NewProfileDialogClass.LoginLabel.Text");
			UseHTTPSCheckBox.Text = resources.GetString("Desktop.NewProfileDialogClass.UseHTTPSCheckBox.Text");
			OKButton.Text = resources.GetString("Desktop.NewProfileDialogClass.OkButton.Text");
			DismissButton.Text = resources.GetString("DismissButton.Text");

			this.Text = resources.GetString("Desktop.NewProfileDialogClassTitle.Text");


		}
		public NewProfileDialogClass(string ProfileName)
		{

			InitializeComponent();

			PasswordTextBox.UseSystemPasswordChar = true;

			// Must be set before GetProfileItems, which builds the file path from it.
			ActualProfileName = ProfileName;

			// GetProfileItems catches nothing, so a missing or malformed profile file throws out
			// of this constructor.
			GetProfileItems();

			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(NewProfileDialogClass));

			PasswordLabel.Text = resources.GetString("Desktop.NewProfileDialog.PasswordLabel.Text");
			LoginLabel.Text = resources.GetString("Desktop.NewProfileDialogClass.LoginLabel.Text");
			UseHTTPSCheckBox.Text = resources.GetString("Desktop.NewProfileDialogClass.UseHTTPSCheckBox.Text");
			OKButton.Text = resources.GetString("Desktop.NewProfileDialogClass.OkButton.Text");
			DismissButton.Text = resources.GetString("DismissButton.Text");

			this.Text = resources.GetString("Desktop.HandleProfileDialogClassTitle.Text");


		}
		void OKButtonClick(object sender, EventArgs e)
		{
			string ConfigFitlePath = "";

			if ( IsEmail(LoginTextBox.Text) )
			{
				// Trimming happens only after validation because the pattern accepts surrounding
				// whitespace; the trimmed text becomes the file name.
				LoginTextBox.Text = LoginTextBox.Text.Trim();

				if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					ConfigFitlePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "profiles";
				}
				else
				{
					ConfigFitlePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "/profiles";
			}
				// The file name is the login itself, so changing the login while editing writes to
				// a file of the new name.
				ActualProfileName = LoginTextBox.Text;
				NewProfileName = LoginTextBox.Text;

		
				if ( File.Exists(ConfigFitlePath + Path.DirectorySeparatorChar + ActualProfileName + ".xml").Equals(true) )
				{
					WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
				
					if ( MessageBox.Show(resources.GetString("NewProfileDialog.ProfileIsAvaiable.Text"),resources.GetString("NewProfileDialog.ProfileIsAvaiable.Title") ,MessageBoxButtons.OKCancel, MessageBoxIcon.Question).Equals(DialogResult.OK) )
					{
						// DialogResult is set before WriteProfile so that a failed save can reset
						// it to None in its catch block.
						DialogResult = DialogResult.OK;
						WriteProfile();
					}
					else
					{
						// Cancel in the confirmation box keeps the dialog open without touching
						// the existing file.
						DialogResult = DialogResult.None;
					}
				}
				else
				{
					DialogResult = DialogResult.OK;
					WriteProfile();
				}

	

				

			}

			else
			{
				WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
				
				MessageBox.Show(resources.GetString("NewProfileDialog.NoCorrectLogin.Text"),resources.GetString("NewProfileDialog.NoCorrectLogin.Title") ,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// OKButton carries DialogResult.OK from the designer, so without resetting to None
				// the form would close despite the invalid login.
				DialogResult = DialogResult.None;
			}

		}

		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Close();
		}


		public bool IsEmail(String text)
		{
			string pattern = @"^\s*\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\s*$";
			Match match = Regex.Match(text, pattern);

			return match.Success;
		}

		public void WriteProfile()
		{

			string ProfilePath = "";
			

			try
			{
				if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					ProfilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "profiles";
				}
				else
				{
					ProfilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "/profiles";
				}


				XmlTextWriter xmlDoc = null;


				// XmlTextWriter creates the file or overwrites an existing one.
				xmlDoc = new XmlTextWriter(ProfilePath + Path.DirectorySeparatorChar + ActualProfileName + ".xml", System.Text.Encoding.UTF8);
			
			// With no automatic formatting, the explicit "\n" strings below put each child element
			// on its own line.
			xmlDoc.Formatting = Formatting.None;
				xmlDoc.WriteStartElement("WebWeaverProfile");
					//WebWeaverProfil

					xmlDoc.WriteString("\n");

					xmlDoc.WriteStartElement("ServerName");
					xmlDoc.WriteString(ServerURL);
				xmlDoc.WriteEndElement();

			xmlDoc.WriteString("\n");

					xmlDoc.WriteStartElement("UserName");
					xmlDoc.WriteString(LoginTextBox.Text);
				xmlDoc.WriteEndElement();

			xmlDoc.WriteString("\n");

			xmlDoc.WriteStartElement("Password");
				// The algorithm name and KeyForCrypting must match those in GetProfileItems so
				// that Decrypt can reverse this value.
				SymCryptographyClass SymCrypto = new SymCryptographyClass("Rijndael");
				SymCrypto.Key = MainForm.WebweaverConfiguration.KeyForCrypting;

				xmlDoc.WriteString(SymCrypto.Encrypt(PasswordTextBox.Text));
			xmlDoc.WriteEndElement();

			xmlDoc.WriteString("\n");

			xmlDoc.WriteStartElement("UseHTTPS");
				// bool.ToString gives "True" or "False", lowered here; Convert.ToBoolean reads
				// either case back.
				xmlDoc.WriteString(this.UseHTTPSCheckBox.Checked.ToString().ToLower());
			xmlDoc.WriteEndElement();

			xmlDoc.WriteString("\n");

		xmlDoc.WriteEndElement();

		xmlDoc.Flush();
		xmlDoc.Close();

	}
	catch (Exception e)
	{

		WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(NewProfileDialogClass));

		MessageBox.Show(resources.GetString("NewProfileDialog.ProfileSaveFailure.Text"),resources.GetString("NewProfileDialog.ProfileSaveFailure.Title") , MessageBoxButtons.OK, MessageBoxIcon.Hand);
		// Keeps the dialog open so the user can retry after the save error.
		DialogResult = DialogResult.None;
	}

		}

		public void GetProfileItems()
		{
			string ProfilePath = "";

			if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				ProfilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "\\profiles";
			}
			else
			{
				ProfilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "/profiles";
			}

			XmlTextReader xmlDoc = new XmlTextReader (ProfilePath + Path.DirectorySeparatorChar + ActualProfileName + ".xml");
			// With no resolver, external resources referenced by the file are not fetched.
			xmlDoc.XmlResolver = null;

			while (xmlDoc.Read())
			{
				// Elements are matched by local name at any depth, and ReadString returns the text
				// content of the current element.
				if (xmlDoc.NodeType == XmlNodeType.Element)
				{
				
					if (xmlDoc.LocalName.Equals("ServerName"))
					{
						ServerURL = xmlDoc.ReadString();
					}
					if (xmlDoc.LocalName.Equals("UserName"))
					{
						LoginTextBox.Text =  xmlDoc.ReadString();
					}
					if (xmlDoc.LocalName.Equals("Password"))
					{
						SymCryptographyClass SymCrypto = new SymCryptographyClass("Rijndael");
						SymCrypto.Key = MainForm.WebweaverConfiguration.KeyForCrypting;

						PasswordTextBox.Text = SymCrypto.Decrypt(xmlDoc.ReadString());
					}
					if (xmlDoc.LocalName.Equals("UseHTTPS"))
					{
						// Any text other than true or false throws a FormatException out of this
						// method.
						UseHTTPSCheckBox.Checked = Convert.ToBoolean(xmlDoc.ReadString());
					}

				}
			}

			xmlDoc.Close();
		}

		/// <summary>
		/// Any exception gives false; File.Delete does not throw for a file that does not exist, so
		/// that case returns true.
		/// </summary>
		bool DeleteProfile(string ProfileName)
		{

			string ProfilePath = "";

			if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				ProfilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "\\profiles";
			}
			else
			{
				ProfilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "/profiles";
			}

				try
			{
				File.Delete(ProfilePath + Path.DirectorySeparatorChar + ProfileName + ".xml");

				return true;
			}
			catch (Exception e)
			{
				return false;	
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
	{
			this.LoginLabel = new System.Windows.Forms.Label();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.UseHTTPSCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			// LoginLabel
			//
			this.LoginLabel.Location = new System.Drawing.Point(0x0c,0x12);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(0x49,0x17);
			this.LoginLabel.TabIndex = 0;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// PasswordLabel
			//
			this.PasswordLabel.Location = new System.Drawing.Point(0x0c,0x37);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(0x49,0x17);
			this.PasswordLabel.TabIndex = 2;
			this.PasswordLabel.Text = "Passwort";
			//
			// LoginTextBox
			//
			this.LoginTextBox.Location = new System.Drawing.Point(0x5b,0x12);
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new System.Drawing.Size(0x10c,0x14);
			this.LoginTextBox.TabIndex = 1;
			//
			// PasswordTextBox
			//
			this.PasswordTextBox.Location = new System.Drawing.Point(0x5b,0x34);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size(0x10c,0x14);
			this.PasswordTextBox.TabIndex = 3;
			//
			// OKButton
			//
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(0x21,0x6f);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(0x5b,0x1a);
			this.OKButton.TabIndex = 5;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			//
			// DismissButton
			//
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(0xf0,0x6f);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(0x5b,0x1a);
			this.DismissButton.TabIndex = 6;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			//
			// UseHTTPSCheckBox
			//
			this.UseHTTPSCheckBox.Location = new System.Drawing.Point(0x0c,0x51);
			this.UseHTTPSCheckBox.Name = "UseHTTPSCheckBox";
			this.UseHTTPSCheckBox.Size = new System.Drawing.Size(0x15b,0x18);
			this.UseHTTPSCheckBox.TabIndex = 4;
			this.UseHTTPSCheckBox.Text = "Verbindung per https aufbauen";
			this.UseHTTPSCheckBox.UseVisualStyleBackColor = true;
			//
			// NewProfileDialogClass
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f,13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(0x171,0x96);
			this.Controls.Add(this.UseHTTPSCheckBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.LoginTextBox);
			this.Controls.Add(this.LoginLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewProfileDialogClass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Neues Profil anlegen";
			this.ResumeLayout(false);
			this.PerformLayout();
		}





		#endregion
	}
}
