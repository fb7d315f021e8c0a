/*
 * Shows a small fixed-size dialog for entering a login, a display name and a password, with its
 * captions replaced at construction by localized strings from the resource class. Callers read the
 * public text boxes after the dialog closes. The OK and Dismiss buttons only close it, and the
 * result comes from each button's DialogResult. Passing true for the automatic-password flag
 * disables the password field so nothing can be typed there.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace AdminClient
{
    public class NewCloneUserForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        /// <summary>
        /// Public so the caller can read the entered password after the dialog closes; the
        /// prefilling constructor also empties it when the password is automatic.
        /// </summary>
        public System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label PasswortLabel;
        public System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label NameLabel;
        public System.Windows.Forms.TextBox LoginTextBox;
        private System.Windows.Forms.Label LoginLabel;
        private System.ComponentModel.IContainer components = null;

        public NewCloneUserForm(System.Boolean AutomaticPassword)
        {
            // Must run first, because the controls do not exist until it creates them, and the
            // resource lookups below overwrite the German design-time captions.
            InitializeComponent();
            Webweaver.WebweaverResourcesClass rm = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.NewCloneUserForm));
            this.LoginLabel.Text = rm.GetString("AdminClient.NewCloneUserForm.LoginLabel.Text");
            this.NameLabel.Text = rm.GetString("AdminClient.NewCloneUserForm.NameLabel.Text");
            this.PasswortLabel.Text = rm.GetString("AdminClient.NewCloneUserForm.PasswortLabel.Text");
            this.OKButton.Text = rm.GetString("OKButton.Text");
            this.DismissButton.Text = rm.GetString("DismissButton.Text");
            this.Text = rm.GetString("AdminClient.NewCloneUserFormTitle.Text");
            if (AutomaticPassword.Equals(true) == true)
            {
                this.PasswortLabel.Enabled = false;
                this.PasswordTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// Same setup as the other constructor, but also prefills the login, name and password
        /// boxes with the given strings.
        /// </summary>
        public NewCloneUserForm(System.String LoginText, 
            System.String NameText,
            System.String PasswordText,
            System.Boolean AutomaticPassword)
        {
            InitializeComponent();
            Webweaver.WebweaverResourcesClass rm = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.NewCloneUserForm));
            this.LoginLabel.Text = rm.GetString("AdminClient.NewCloneUserForm.LoginLabel.Text");
            this.NameLabel.Text = rm.GetString("AdminClient.NewCloneUserForm.NameLabel.Text");
            this.PasswortLabel.Text = rm.GetString("AdminClient.NewCloneUserForm.PasswortLabel.Text");
            this.OKButton.Text = rm.GetString("OKButton.Text");
            this.DismissButton.Text = rm.GetString("DismissButton.Text");
            this.Text = rm.GetString("AdminClient.NewCloneUserFormTitle.Text");
            this.LoginTextBox.Text = LoginText;
            this.NameTextBox.Text = NameText;
            this.PasswordTextBox.Text = PasswordText;
            if (AutomaticPassword.Equals(true) == true)
            {
                this.PasswortLabel.Enabled = false;
                this.PasswordTextBox.Enabled = false;
                // Clears any PasswordText passed in, so an automatic-password dialog never hands a
                // prefilled password back through the text box.
                PasswordTextBox.Text = "";
            }
        }
        /// <summary>
        /// Only closes the dialog; the OK result comes from the button's DialogResult, which the
        /// Enter key also triggers through AcceptButton.
        /// </summary>
        void OKButtonClick(object sender, System.EventArgs e)
        {   
            this.Close();
        }

        void DismissButtonClick(object sender, System.EventArgs e)
        {
            this.Close();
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
            // NewCloneUserForm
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

    }
}
