/*
 * Collects a new member's login, name and password in a fixed-size modal dialog, without checking
 * or sending them. Each constructor first runs InitializeComponent, then replaces the designer's
 * German texts with localized resource strings. The second constructor also prefills the boxes.
 * Both constructors can disable password entry. OK and Abbrechen only close the form. Enter and
 * Escape act as OK and Cancel because the form's AcceptButton and CancelButton point at these
 * buttons.
 */
using System;
using System.Windows.Forms;

namespace AdminClient
{
	/// <summary>
	/// Interaktiver Dialog, der die Eingabe eines neuen Mitglieds ermoeglicht.
	/// </summary>
	public class NewCloneUser : System.Windows.Forms.Form
	{
		// Required designer variable.
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Carries DialogResult.Cancel from the designer, so closing by this button or by Escape
		/// reports Cancel to the caller.
		/// </summary>
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		/// <summary>
		/// Callers read the login, name and password from these boxes after the dialog closes. This
		/// dialog neither checks nor sends them.
		/// </summary>
		public System.Windows.Forms.TextBox PasswordTextBox;
		private System.Windows.Forms.Label PasswortLabel;
		public System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.Label NameLabel;
		public System.Windows.Forms.TextBox LoginTextBox;
		private System.Windows.Forms.Label LoginLabel;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only when disposing is true; on the finalizer path managed
			// objects may already be gone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.LoginLabel = new System.Windows.Forms.Label();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.NameLabel = new System.Windows.Forms.Label();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.PasswortLabel = new System.Windows.Forms.Label();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LoginLabel
			// 
			this.LoginLabel.Location = new System.Drawing.Point(12, 12);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(100, 23);
			this.LoginLabel.TabIndex = 0;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LoginTextBox
			// 
			this.LoginTextBox.Location = new System.Drawing.Point(118, 12);
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new System.Drawing.Size(217, 20);
			this.LoginTextBox.TabIndex = 1;
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(12, 35);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(100, 23);
			this.NameLabel.TabIndex = 2;
			this.NameLabel.Text = "Name";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NameTextBox
			// 
			this.NameTextBox.Location = new System.Drawing.Point(118, 38);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.Size = new System.Drawing.Size(217, 20);
			this.NameTextBox.TabIndex = 3;
			// 
			// PasswortLabel
			// 
			this.PasswortLabel.Location = new System.Drawing.Point(12, 62);
			this.PasswortLabel.Name = "PasswortLabel";
			this.PasswortLabel.Size = new System.Drawing.Size(100, 23);
			this.PasswortLabel.TabIndex = 4;
			this.PasswortLabel.Text = "Passwort";
			this.PasswortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Location = new System.Drawing.Point(118, 64);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size(217, 20);
			this.PasswordTextBox.TabIndex = 5;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(49, 95);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(85, 23);
			this.OKButton.TabIndex = 6;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(219, 95);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(85, 23);
			this.DismissButton.TabIndex = 7;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// NewCloneUser
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(356, 130);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.PasswortLabel);
			this.Controls.Add(this.NameTextBox);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.LoginTextBox);
			this.Controls.Add(this.LoginLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewCloneUserForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Neues Mitglied";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        /// <summary>
        /// The DialogResult of OK comes from the button's designer setting, so this handler only
        /// closes.
        /// </summary>
        private void OKButtonClick(object sender, System.EventArgs e)
        {						
			Close();
        }

        /// <summary>
        /// The designer setting supplies the Cancel result, so this handler only closes.
        /// </summary>
        private void DismissButtonClick(object sender, System.EventArgs e)
        {
			Close();
        }

		/// <summary>
		/// Used for a blank entry: the three text boxes start empty.
		/// </summary>
		public NewCloneUser(bool automaticPassword)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		
			// These assignments must follow InitializeComponent, which creates the controls they
			// write to and sets the defaults they overwrite.
			LoginLabel.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserForm.LoginLabel.Text");
			NameLabel.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserForm.NameLabel.Text");
			PasswortLabel.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserForm.PasswortLabel.Text");
			OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
			
			this.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserFormTitle.Text");
			

			// With an automatic password, entry is disabled and the box stays empty.
			if(automaticPassword == true)
			{
				PasswortLabel.Enabled = false;
				PasswordTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// Repeats the localization of the other constructor, then fills the boxes from the
		/// arguments, so a null argument leaves an empty box.
		/// </summary>
		public NewCloneUser(string loginText, string nameText, string passwordText, bool automaticPassword)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		
			LoginLabel.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserForm.LoginLabel.Text");
			NameLabel.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserForm.NameLabel.Text");
			PasswortLabel.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserForm.PasswortLabel.Text");
			OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
			
			this.Text = MideTec.WebweaverResources.GetString("AdminClient.NewCloneUserFormTitle.Text");
			
			this.LoginTextBox.Text = loginText;
			this.NameTextBox.Text = nameText;
			// The password is prefilled as given, like login and name.
			this.PasswordTextBox.Text = passwordText;

			if(automaticPassword == true)
			{
				PasswortLabel.Enabled = false;
				PasswordTextBox.Enabled = false;
				// The prefilled password is cleared so callers read an empty one when it is
				// generated automatically.
				PasswordTextBox.Text = string.Empty;
			}
		}	
	}
}
