/*
 * Takes a temporary login and password, looks up the server host for that login, and logs in again
 * with them. Typing in either text box enables the connect button only when the password is filled
 * and the login looks like an e-mail address. On confirm, the form writes the credentials, HTTPS
 * choice, host and profile into the shared MainForm configuration. It marks the login as
 * temporary, logs out any active session first, and then calls DoLogin. The login result decides
 * the dialog result and which StartForm method restores the interface.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Webweaver
{
	public class TempLoginForm : Form
	{
		/// <summary>
		/// Records whether the login box is non-empty, so the password handler can check it without
		/// rereading.
		/// </summary>
		private bool LoginTextEntered;
		private IContainer components;
		private GroupBox MainGroupBox;
		private CheckBox UseHTTPSCheckBox;
		private Button DismissButton;
		private Button OKButton;
		private TextBox PasswordTextBox;
		private Label PasswordLabel;
		private TextBox LoginTextBox;
		private Label LoginLabel;
		private Label MainLabel;

		public TempLoginForm()
		{
			InitializeComponent();
			
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(TempLoginForm));

			this.MainLabel.Text      = resources.GetString("Webweaver.TempLoginForm.MainLabel.Text");
			this.LoginLabel.Text     = resources.GetString("Webweaver.TempLoginForm.LoginLabel.Text");
			this.PasswordLabel.Text  = resources.GetString("Webweaver.TempLoginForm.PasswordLabel.Text");
			this.UseHTTPSCheckBox.Text = resources.GetString("Webweaver.TempLoginForm.UseHTTPSCheckBOx.Text");
			this.OKButton.Text       = resources.GetString("Webweaver.TempLoginForm.OKButtonText");
			this.DismissButton.Text  = resources.GetString("DismissButton.Text");
			this.Text				 = resources.GetString("Webweaver.TempLoginFormTitle.Text");

		}

		/// <summary>
		/// Setting DialogResult to None cancels the button's own OK result, so the dialog stays
		/// open on empty input or an unknown host.
		/// </summary>
		private void OKButtonClick(object sender, EventArgs e)
		{
			if(this.LoginTextBox.Text.Equals(""))
			{
				this.DialogResult = DialogResult.None;
				return;
			}

			if(this.PasswordTextBox.Text.Equals(""))
			{
				this.DialogResult = DialogResult.None;
				return;
			}

			string login    = this.LoginTextBox.Text;
			string password = this.PasswordTextBox.Text;
			// The host comes from remote information keyed by the login. An empty result means no
			// server is known for it.
			string host		= MainForm.WebweaverConfiguration.GetRemoteInformation("host", login);

			if(host.Equals(""))
			{
				this.DialogResult = DialogResult.None;
				return;
			}

			// Any active session is logged out before the shared configuration is overwritten, so
			// DoLogin starts from the new credentials.
			this.Hide();

			if(MainForm.ServerAuthentification.IsInSystem.Equals(true))
				MainForm.StartForm.DoLogout();

			MainForm.WebweaverConfiguration.Username = login;
			MainForm.WebweaverConfiguration.Password = password;
			MainForm.WebweaverConfiguration.UseHTTPSConnection = this.UseHTTPSCheckBox.Checked;
			MainForm.WebweaverConfiguration.ServerAddress = host;
			MainForm.WebweaverConfiguration.Profile = login;
			MainForm.WebweaverConfiguration.TempLoginUsed = true;

			if(MainForm.StartForm.DoLogin().Equals(true))
			{			
				this.DialogResult = DialogResult.OK;

				// Modules are enabled only if the login really produced a session. Otherwise the
				// appearance is reset.
				if(MainForm.ServerAuthentification.IsInSystem.Equals(true))
					MainForm.StartForm.EnableModulesPerPlattform();
				else
					MainForm.StartForm.ResetWeabweaverAppereance();
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}

		}

		private void DismissButtonClick(object sender, EventArgs e)
		{
			this.Hide();			
		}

		private void LoginTextBoxTextChanged(object sender, EventArgs e)
		{
			// The password check is called again so the OK button's state also follows changes to
			// the login.
			this.LoginTextEntered = !this.LoginTextBox.Text.Equals("");
			this.PasswordTextBoxTextChanged(sender, e);
		}

		private void PasswordTextBoxTextChanged(object sender, EventArgs e)
		{
			// OK is enabled only if all three hold: the password is non-empty, the login is
			// non-empty, and the login passes IsEmail.
			if(!this.PasswordTextBox.Text.Equals(""))
			{
				if(this.LoginTextEntered.Equals(true))
				{
					if(this.IsEmail(this.LoginTextBox.Text))
					{
						this.OKButton.Enabled = true;
					}
					else
					{
						this.OKButton.Enabled = false;
					}
				}
				else
				{
					this.OKButton.Enabled = false;
				}
			}
			else
				this.OKButton.Enabled = false;
		}

		public bool IsEmail(string text)
		{
			string pattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";

			return System.Text.RegularExpressions.Regex.Match(text, pattern).Success;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (this.components != null))
				this.components.Dispose();
			
			base.Dispose(disposing);
	    }

		private void InitializeComponent()
		{
			this.MainLabel = new Label();
			this.LoginLabel = new Label();
			this.LoginTextBox = new TextBox();
			this.PasswordLabel = new Label();
			this.PasswordTextBox = new TextBox();
			this.OKButton = new Button();
			this.DismissButton = new Button();
			this.UseHTTPSCheckBox = new CheckBox();
			this.MainGroupBox = new GroupBox();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			this.MainLabel.Location = new System.Drawing.Point(12, 9);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(428, 29);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = "WebWeaver Desktop ermöglicht Ihnen sich temporär an Ihrer Plattform anzumelden. Ihre Zugangsdaten werden nicht auf dem System gespeichert.";
			this.LoginLabel.Location = new System.Drawing.Point(7, 16);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(99, 23);
			this.LoginLabel.TabIndex = 1;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LoginTextBox.Location = new System.Drawing.Point(111, 16);
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new System.Drawing.Size(311, 20);
			this.LoginTextBox.TabIndex = 2;
			this.LoginTextBox.TextChanged += new EventHandler(this.LoginTextBoxTextChanged);
			this.PasswordLabel.Location = new System.Drawing.Point(6, 47);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(99, 23);
			this.PasswordLabel.TabIndex = 3;
			this.PasswordLabel.Text = "Passwort";
			this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PasswordTextBox.Location = new System.Drawing.Point(111, 47);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size(311, 20);
			this.PasswordTextBox.TabIndex = 4;
			this.PasswordTextBox.UseSystemPasswordChar = true;
			this.PasswordTextBox.TextChanged += new EventHandler(this.PasswordTextBoxTextChanged);
			this.OKButton.DialogResult = DialogResult.OK;
			this.OKButton.Enabled = false;
			this.OKButton.Location = new System.Drawing.Point(64, 164);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(107, 23);
			this.OKButton.TabIndex = 6;
			this.OKButton.Text = "Verbinden";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new EventHandler(this.OKButtonClick);
			this.DismissButton.DialogResult = DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(269, 164);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(107, 23);
			this.DismissButton.TabIndex = 7;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new EventHandler(this.DismissButtonClick);
			this.UseHTTPSCheckBox.Location = new System.Drawing.Point(7, 73);
			this.UseHTTPSCheckBox.Name = "UseHTTPSCheckBox";
			this.UseHTTPSCheckBox.Size = new System.Drawing.Size(415, 24);
			this.UseHTTPSCheckBox.TabIndex = 5;
			this.UseHTTPSCheckBox.Text = "Verbindung per https aufbauen";
			this.UseHTTPSCheckBox.UseVisualStyleBackColor = true;
			this.MainGroupBox.Controls.Add(this.LoginLabel);
			this.MainGroupBox.Controls.Add(this.LoginTextBox);
			this.MainGroupBox.Controls.Add(this.UseHTTPSCheckBox);
			this.MainGroupBox.Controls.Add(this.PasswordTextBox);
			this.MainGroupBox.Controls.Add(this.PasswordLabel);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 41);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(428, 106);
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(452, 198);
			this.Controls.Add(this.MainLabel);
			this.Controls.Add(this.MainGroupBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TempLoginForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop - Temporärer Login";
			this.MainGroupBox.ResumeLayout(false);
			this.MainGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
