/*
 * Asks for the password of the current profile in a small fixed dialog. The constructor builds the
 * controls, then replaces the built-in German texts with localized strings. OK and Dismiss end the
 * dialog with OK or Cancel. The caller reads the entered value from the public PasswordTextBox.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Webweaver
{
	public class EnterPaswordDialogForm : Form
	{
		private IContainer components;
		public TextBox PasswordTextBox;
		private Label PasswordLabel;
		private Label EnterPasswortLabel;
		private Button DismissButton;
		private Button OKButton;

		public EnterPaswordDialogForm()
		{
			this.InitializeComponent();
			
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(EnterPaswordDialogForm));

			this.Text  = resources.GetString("Main.EnterPasswordDialogFormTitle.Text");
			this.EnterPasswortLabel.Text = resources.GetString("Main.EnterPasswordDialogForm.EnterPasswordLabel.Text");
			this.PasswordLabel.Text = resources.GetString("Main.EnterPasswordDialogForm.PasswordLabel.Text");
			OKButton.Text      = resources.GetString("OKButton.Text");
			DismissButton.Text = resources.GetString("DismissButton.Text");

			// This must run after the localized text is set, because "%1" in the resource string
			// becomes the current profile name. If it ran earlier, the localized text would
			// overwrite the substitution.
			this.EnterPasswortLabel.Text = this.EnterPasswortLabel.Text.Replace("%1",MainForm.WebweaverConfiguration.Profile);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (this.components != null))
				this.components.Dispose();
			
			base.Dispose(disposing);
	    }

		private void InitializeComponent()
		{
			this.OKButton = new Button();
			this.DismissButton = new Button();
			this.EnterPasswortLabel = new Label();
			this.PasswordLabel = new Label();
			this.PasswordTextBox = new TextBox();
			this.SuspendLayout();
			this.OKButton.DialogResult = DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(45, 105);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.DismissButton.DialogResult = DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(220, 105);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 4;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.EnterPasswortLabel.Location = new System.Drawing.Point(20, 9);
			this.EnterPasswortLabel.Name = "EnterPasswortLabel";
			this.EnterPasswortLabel.Size = new System.Drawing.Size(325, 36);
			this.EnterPasswortLabel.TabIndex = 0;
			this.EnterPasswortLabel.Text = "Zu dem gewählten Profil %1 wurde kein Passwort angegeben. Um sich anzumelden geben Sie bitte das zugehörige Passwort an.";
			this.PasswordLabel.Location = new System.Drawing.Point(20, 57);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(81, 23);
			this.PasswordLabel.TabIndex = 3;
			this.PasswordLabel.Text = "Paswort";
			this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PasswordTextBox.Location = new System.Drawing.Point(107, 57);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.PasswordChar = '*';
			this.PasswordTextBox.Size = new System.Drawing.Size(238, 20);
			this.PasswordTextBox.TabIndex = 1;
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(357, 140);
			this.ControlBox = false;
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.EnterPasswortLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EnterPaswordDialogForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Passwort eingeben";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
