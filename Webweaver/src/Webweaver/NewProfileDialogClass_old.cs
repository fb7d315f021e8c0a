/*
 * Shows a modal form that collects a login, a password and an HTTPS flag, then saves them as an
 * XML profile named after the login in the profiles folder under the configured store path. The
 * constructor replaces the designer texts with localized strings. Pressing OK checks the login
 * with IsEmail, asks before overwriting an existing profile, and then calls WriteProfile, which
 * encrypts the password with the configured key. A failed check, a declined overwrite or a failed
 * save each set DialogResult to None, so the form stays open.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Text;
using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace Webweaver
{
	public class NewProfileDialogClass_old : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.TextBox LoginTextBox;
		private System.Windows.Forms.TextBox PasswortTextBox;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.CheckBox UseHTTPSCheckBox;
		/// <summary>
		/// Set by OkButtonClick from the trimmed login before WriteProfile runs; WriteProfile reads
		/// it to build the file name.
		/// </summary>
		string ActualProfileName = "";
		public NewProfileDialogClass_old()
		{
			InitializeComponent();

			//Internationalization
			WebweaverResourcesClass WRC = new WebweaverResourcesClass(typeof(NewProfileDialogClass));

			this.PasswordLabel.Text = WRC.GetString("Desktop.NewProfileDialog.PasswordLabel.Text");
			this.LoginLabel.Text = WRC.GetString("Desktop.NewProfileDialogClass.LoginLabel.Text");
			this.UseHTTPSCheckBox.Text = WRC.GetString("Desktop.NewProfileDialogClass.UseHTTPSCheckBox.Text");
			this.OkButton.Text = WRC.GetString("Desktop.NewProfileDialogClass.OkButton.Text");
			this.DismissButton.Text = WRC.GetString("DismissButton.Text");
			this.Text = WRC.GetString("Desktop.NewProfileDialogClassTitle.Text");
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				// Only when the configured OS is "MacOS" does the form grow by 25 in height.
				this.Size = new System.Drawing.Size(this.Size.Width,this.Size.Height+25);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProfileDialogClass));
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.PasswortTextBox = new System.Windows.Forms.TextBox();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.DismissButton = new System.Windows.Forms.Button();
			this.OkButton = new System.Windows.Forms.Button();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.UseHTTPSCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.AccessibleDescription = null;
			this.PasswordLabel.AccessibleName = null;
			this.PasswordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PasswordLabel.Anchor")));
			this.PasswordLabel.AutoSize = ((bool)(resources.GetObject("PasswordLabel.AutoSize")));
			this.PasswordLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("PasswordLabel.BackgroundImageLayout")));
			this.PasswordLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PasswordLabel.Dock")));
			this.PasswordLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PasswordLabel.Font = null;
			this.PasswordLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PasswordLabel.ImageAlign")));
			this.PasswordLabel.ImageIndex = ((int)(resources.GetObject("PasswordLabel.ImageIndex")));
			this.PasswordLabel.ImageKey = resources.GetString("PasswordLabel.ImageKey");
			this.PasswordLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PasswordLabel.ImeMode")));
			this.PasswordLabel.Location = ((System.Drawing.Point)(resources.GetObject("PasswordLabel.Location")));
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PasswordLabel.RightToLeft")));
			this.PasswordLabel.Size = ((System.Drawing.Size)(resources.GetObject("PasswordLabel.Size")));
			this.PasswordLabel.TabIndex = ((int)(resources.GetObject("PasswordLabel.TabIndex")));
			this.PasswordLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PasswordLabel.TextAlign")));
			// 
			// PasswortTextBox
			// 
			this.PasswortTextBox.AccessibleDescription = null;
			this.PasswortTextBox.AccessibleName = null;
			this.PasswortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PasswortTextBox.Anchor")));
			this.PasswortTextBox.BackgroundImage = null;
			this.PasswortTextBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("PasswortTextBox.BackgroundImageLayout")));
			this.PasswortTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PasswortTextBox.Dock")));
			this.PasswortTextBox.Font = null;
			this.PasswortTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PasswortTextBox.ImeMode")));
			this.PasswortTextBox.Location = ((System.Drawing.Point)(resources.GetObject("PasswortTextBox.Location")));
			this.PasswortTextBox.MaxLength = ((int)(resources.GetObject("PasswortTextBox.MaxLength")));
			this.PasswortTextBox.Multiline = ((bool)(resources.GetObject("PasswortTextBox.Multiline")));
			this.PasswortTextBox.Name = "PasswortTextBox";
			this.PasswortTextBox.PasswordChar = ((char)(resources.GetObject("PasswortTextBox.PasswordChar")));
			this.PasswortTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PasswortTextBox.RightToLeft")));
			this.PasswortTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("PasswortTextBox.ScrollBars")));
			this.PasswortTextBox.Size = ((System.Drawing.Size)(resources.GetObject("PasswortTextBox.Size")));
			this.PasswortTextBox.TabIndex = ((int)(resources.GetObject("PasswortTextBox.TabIndex")));
			this.PasswortTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PasswortTextBox.TextAlign")));
			this.PasswortTextBox.WordWrap = ((bool)(resources.GetObject("PasswortTextBox.WordWrap")));
			// 
			// LoginTextBox
			// 
			this.LoginTextBox.AccessibleDescription = null;
			this.LoginTextBox.AccessibleName = null;
			this.LoginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LoginTextBox.Anchor")));
			this.LoginTextBox.BackgroundImage = null;
			this.LoginTextBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LoginTextBox.BackgroundImageLayout")));
			this.LoginTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LoginTextBox.Dock")));
			this.LoginTextBox.Font = null;
			this.LoginTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LoginTextBox.ImeMode")));
			this.LoginTextBox.Location = ((System.Drawing.Point)(resources.GetObject("LoginTextBox.Location")));
			this.LoginTextBox.MaxLength = ((int)(resources.GetObject("LoginTextBox.MaxLength")));
			this.LoginTextBox.Multiline = ((bool)(resources.GetObject("LoginTextBox.Multiline")));
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.PasswordChar = ((char)(resources.GetObject("LoginTextBox.PasswordChar")));
			this.LoginTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LoginTextBox.RightToLeft")));
			this.LoginTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("LoginTextBox.ScrollBars")));
			this.LoginTextBox.Size = ((System.Drawing.Size)(resources.GetObject("LoginTextBox.Size")));
			this.LoginTextBox.TabIndex = ((int)(resources.GetObject("LoginTextBox.TabIndex")));
			this.LoginTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("LoginTextBox.TextAlign")));
			this.LoginTextBox.WordWrap = ((bool)(resources.GetObject("LoginTextBox.WordWrap")));
			// 
			// DismissButton
			// 
			this.DismissButton.AccessibleDescription = null;
			this.DismissButton.AccessibleName = null;
			this.DismissButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DismissButton.Anchor")));
			this.DismissButton.AutoSize = ((bool)(resources.GetObject("DismissButton.AutoSize")));
			this.DismissButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("DismissButton.AutoSizeMode")));
			this.DismissButton.BackgroundImage = null;
			this.DismissButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("DismissButton.BackgroundImageLayout")));
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DismissButton.Dock")));
			this.DismissButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DismissButton.FlatStyle")));
			this.DismissButton.Font = null;
			this.DismissButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissButton.ImageAlign")));
			this.DismissButton.ImageIndex = ((int)(resources.GetObject("DismissButton.ImageIndex")));
			this.DismissButton.ImageKey = resources.GetString("DismissButton.ImageKey");
			this.DismissButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DismissButton.ImeMode")));
			this.DismissButton.Location = ((System.Drawing.Point)(resources.GetObject("DismissButton.Location")));
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DismissButton.RightToLeft")));
			this.DismissButton.Size = ((System.Drawing.Size)(resources.GetObject("DismissButton.Size")));
			this.DismissButton.TabIndex = ((int)(resources.GetObject("DismissButton.TabIndex")));
			this.DismissButton.Text = resources.GetString("DismissButton.Text");
			this.DismissButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissButton.TextAlign")));
			this.DismissButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("DismissButton.TextImageRelation")));
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// OkButton
			// 
			this.OkButton.AccessibleDescription = null;
			this.OkButton.AccessibleName = null;
			this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OkButton.Anchor")));
			this.OkButton.AutoSize = ((bool)(resources.GetObject("OkButton.AutoSize")));
			this.OkButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("OkButton.AutoSizeMode")));
			this.OkButton.BackgroundImage = null;
			this.OkButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("OkButton.BackgroundImageLayout")));
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OkButton.Dock")));
			this.OkButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OkButton.FlatStyle")));
			this.OkButton.Font = null;
			this.OkButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OkButton.ImageAlign")));
			this.OkButton.ImageIndex = ((int)(resources.GetObject("OkButton.ImageIndex")));
			this.OkButton.ImageKey = resources.GetString("OkButton.ImageKey");
			this.OkButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OkButton.ImeMode")));
			this.OkButton.Location = ((System.Drawing.Point)(resources.GetObject("OkButton.Location")));
			this.OkButton.Name = "OkButton";
			this.OkButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OkButton.RightToLeft")));
			this.OkButton.Size = ((System.Drawing.Size)(resources.GetObject("OkButton.Size")));
			this.OkButton.TabIndex = ((int)(resources.GetObject("OkButton.TabIndex")));
			this.OkButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OkButton.TextAlign")));
			this.OkButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("OkButton.TextImageRelation")));
			this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// LoginLabel
			// 
			this.LoginLabel.AccessibleDescription = null;
			this.LoginLabel.AccessibleName = null;
			this.LoginLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LoginLabel.Anchor")));
			this.LoginLabel.AutoSize = ((bool)(resources.GetObject("LoginLabel.AutoSize")));
			this.LoginLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LoginLabel.BackgroundImageLayout")));
			this.LoginLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LoginLabel.Dock")));
			this.LoginLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LoginLabel.Font = null;
			this.LoginLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LoginLabel.ImageAlign")));
			this.LoginLabel.ImageIndex = ((int)(resources.GetObject("LoginLabel.ImageIndex")));
			this.LoginLabel.ImageKey = resources.GetString("LoginLabel.ImageKey");
			this.LoginLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LoginLabel.ImeMode")));
			this.LoginLabel.Location = ((System.Drawing.Point)(resources.GetObject("LoginLabel.Location")));
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LoginLabel.RightToLeft")));
			this.LoginLabel.Size = ((System.Drawing.Size)(resources.GetObject("LoginLabel.Size")));
			this.LoginLabel.TabIndex = ((int)(resources.GetObject("LoginLabel.TabIndex")));
			this.LoginLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LoginLabel.TextAlign")));
			// 
			// UseHTTPSCheckBox
			// 
			this.UseHTTPSCheckBox.AccessibleDescription = null;
			this.UseHTTPSCheckBox.AccessibleName = null;
			this.UseHTTPSCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UseHTTPSCheckBox.Anchor")));
			this.UseHTTPSCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("UseHTTPSCheckBox.Appearance")));
			this.UseHTTPSCheckBox.AutoSize = ((bool)(resources.GetObject("UseHTTPSCheckBox.AutoSize")));
			this.UseHTTPSCheckBox.BackgroundImage = null;
			this.UseHTTPSCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("UseHTTPSCheckBox.BackgroundImageLayout")));
			this.UseHTTPSCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UseHTTPSCheckBox.CheckAlign")));
			this.UseHTTPSCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UseHTTPSCheckBox.Dock")));
			this.UseHTTPSCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("UseHTTPSCheckBox.FlatStyle")));
			this.UseHTTPSCheckBox.Font = null;
			this.UseHTTPSCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UseHTTPSCheckBox.ImageAlign")));
			this.UseHTTPSCheckBox.ImageIndex = ((int)(resources.GetObject("UseHTTPSCheckBox.ImageIndex")));
			this.UseHTTPSCheckBox.ImageKey = resources.GetString("UseHTTPSCheckBox.ImageKey");
			this.UseHTTPSCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UseHTTPSCheckBox.ImeMode")));
			this.UseHTTPSCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("UseHTTPSCheckBox.Location")));
			this.UseHTTPSCheckBox.Name = "UseHTTPSCheckBox";
			this.UseHTTPSCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UseHTTPSCheckBox.RightToLeft")));
			this.UseHTTPSCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("UseHTTPSCheckBox.Size")));
			this.UseHTTPSCheckBox.TabIndex = ((int)(resources.GetObject("UseHTTPSCheckBox.TabIndex")));
			this.UseHTTPSCheckBox.Text = resources.GetString("UseHTTPSCheckBox.Text");
			this.UseHTTPSCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UseHTTPSCheckBox.TextAlign")));
			this.UseHTTPSCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("UseHTTPSCheckBox.TextImageRelation")));
			this.UseHTTPSCheckBox.UseVisualStyleBackColor = true;
			// 
			// NewProfileDialogClass
			// 
			this.AcceptButton = this.OkButton;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoSize = ((bool)(resources.GetObject("$this.AutoSize")));
			this.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("$this.AutoSizeMode")));
			this.BackgroundImage = null;
			this.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("$this.BackgroundImageLayout")));
			this.CancelButton = this.DismissButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.UseHTTPSCheckBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.PasswortTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.LoginTextBox);
			this.Controls.Add(this.LoginLabel);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.Name = "NewProfileDialogClass";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.RightToLeftLayout = ((bool)(resources.GetObject("$this.RightToLeftLayout")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// OkButton carries DialogResult.OK, so the form closes with OK unless this handler resets
		/// DialogResult to None.
		/// </summary>
		private void OkButtonClick(object sender, System.EventArgs e)
		{
            string ProfileDirectory;
            WebweaverResourcesClass WRC;
            WebweaverResourcesClass WRC2;
			//at first, validate whether it is an email adress or not
			if (IsEmail(LoginTextBox.Text))
			{
				// IsEmail trims internally, so a login with surrounding spaces passes; trimming
				// here keeps the file name and the stored UserName free of those spaces.
				this.LoginTextBox.Text = LoginTextBox.Text.Trim();
				ProfileDirectory = "";
				//determine the profiles directory
				if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					// The Windows branch appends "profiles" with no separator, while the other
					// branch adds "/".
					ProfileDirectory = MainForm.WebweaverConfiguration.ConfigFileStorePath+"profiles";
				}
				else
				{
					ProfileDirectory = MainForm.WebweaverConfiguration.ConfigFileStorePath+"/profiles";
				}

				this.ActualProfileName = LoginTextBox.Text;
                if (File.Exists(ProfileDirectory + Path.DirectorySeparatorChar + ActualProfileName + ".xml").Equals(true))
				{
					//Internationalization
					WRC = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
					if (MessageBox.Show(WRC.GetString("NewProfileDialog.ProfileIsAvaiable.Text"),WRC.GetString("NewProfileDialog.ProfileIsAvaiable.Title"),MessageBoxButtons.OKCancel,MessageBoxIcon.Question).Equals(DialogResult.OK))
					{
						WriteProfile();
						// WriteProfile sets DialogResult to None when the save fails, so Close is
						// skipped and the user can retry.
						if (this.DialogResult != DialogResult.None) this.Close();
					}
					else
					{
						// Declining the overwrite cancels the pending OK close, so the user can
						// edit the login.
						this.DialogResult = DialogResult.None;
					}
				}
				else
				{
					WriteProfile();
					if (this.DialogResult != DialogResult.None) this.Close();
				}
			}
			else
			{
				//Internationalization
				WRC2 = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
				MessageBox.Show(WRC2.GetString("NewProfileDialog.NoCorrectLogin.Text"),WRC2.GetString("NewProfileDialog.NoCorrectLogin.Title"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
			}
		}

		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public bool IsEmail(string text)
		{
			// The whole trimmed text must match, so surrounding characters make it fail.
			string pattern = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
			Match match = Regex.Match(text.Trim(),pattern);
			return match.Success;
		}

		public void WriteProfile()
		{
			string DirectoryofIdentitymanagementfile;
			XmlTextWriter FileWriter = null;
			SymCryptographyClass CryptClass;
            WebweaverResourcesClass WRC;
			try
			{
				DirectoryofIdentitymanagementfile = "";
				//determine the profiles directory
				if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					DirectoryofIdentitymanagementfile = MainForm.WebweaverConfiguration.ConfigFileStorePath+"profiles";
				}
				else
				{
					DirectoryofIdentitymanagementfile = MainForm.WebweaverConfiguration.ConfigFileStorePath+"/profiles";
				}

				// XmlTextWriter creates the file or truncates an existing one, so a confirmed
				// overwrite replaces the old profile.
				FileWriter = new XmlTextWriter(DirectoryofIdentitymanagementfile + Path.DirectorySeparatorChar +ActualProfileName + ".xml",  System.Text.Encoding.UTF8);
				FileWriter.Formatting = Formatting.None;
				FileWriter.WriteStartElement("WebWeaverProfile");
				// Formatting is None, so these explicit newline text nodes are what put each
				// element on its own line.
				FileWriter.WriteString("\n");
				FileWriter.WriteStartElement("ServerName");
				FileWriter.WriteString("");
				FileWriter.WriteEndElement();
				FileWriter.WriteString("\n");
				FileWriter.WriteStartElement("UserName");
				FileWriter.WriteString(LoginTextBox.Text);
				FileWriter.WriteEndElement();
				FileWriter.WriteString("\n");
				FileWriter.WriteStartElement("Password");
				// Only the Rijndael ciphertext produced with the configured key is written; the
				// plain password never reaches the file.
				CryptClass = new SymCryptographyClass("Rijndael");
				CryptClass.Key = MainForm.WebweaverConfiguration.KeyForCrypting;
				FileWriter.WriteString(CryptClass.Encrypt(PasswortTextBox.Text));
				FileWriter.WriteEndElement();
				FileWriter.WriteString("\n");
				FileWriter.WriteStartElement("UseHTTPS");
				// The flag is stored as lowercase "true" or "false".
				FileWriter.WriteString(UseHTTPSCheckBox.Checked.ToString().ToLower());
				FileWriter.WriteEndElement();
				FileWriter.WriteString("\n");
				FileWriter.WriteEndElement();
				FileWriter.Close();
			}
			catch(System.Exception)
			{
				if (FileWriter != null)
				{
					// Closing again inside its own catch releases the file handle without letting
					// a second exception hide the message below.
					try { FileWriter.Close(); } catch(System.Exception) { }
				}
				//Internationalization
				WRC = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
				MessageBox.Show(WRC.GetString("NewProfileDialog.ProfileSaveFailure.Text"),WRC.GetString("NewProfileDialog.ProfileSaveFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				// Cancels the pending OK close and tells OkButtonClick not to call Close.
				this.DialogResult = DialogResult.None;
			}
		}
	}
}
