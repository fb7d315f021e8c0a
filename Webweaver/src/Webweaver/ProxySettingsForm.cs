/*
 * Shows a dialog for choosing how proxy access is set up: take Internet Explorer's settings, use
 * no proxy, or give a server, port and credentials. The constructor builds the controls, fills
 * their captions from localized resources, then copies the shared MainForm.WebweaverConfiguration
 * into the check boxes and text boxes. Three CheckedChanged handlers enable or disable the
 * dependent controls. The OK handler checks the port and writes the proxy flags back to that same
 * configuration object before closing.
 */
using System;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Webweaver
{
	/// <summary>
	/// This class implements the proxy settings form.
	/// It extends the standard Windows Form Object.
	/// </summary>
	public class ProxySettingsForm : System.Windows.Forms.Form
	{	
		/// <summary>
		/// InitializeComponent here never assigns it, so Dispose's null check skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		// declaration of the used controls
		private System.Windows.Forms.Label ProxyLoginLabel;
		/// <summary>
		/// The text boxes are public, so code holding the form can read the entered values;
		/// OKButtonClick itself writes back only the flags.
		/// </summary>
		public System.Windows.Forms.TextBox ProxyLoginTextBox;
		private System.Windows.Forms.Label ProxyPasswordLabel;
		public System.Windows.Forms.TextBox ProxyPasswortTextBox;
		public System.Windows.Forms.CheckBox UseWindowsCreditialsCheckBox;
		public System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		public System.Windows.Forms.CheckBox UseInternetExplorerSettingsCheckBox;
		public System.Windows.Forms.CheckBox UseNoProxyServerCheckBox;
		private System.Windows.Forms.Label ProxyServerLabel;
		public System.Windows.Forms.TextBox ProxyServerURLTextBox;
		private System.Windows.Forms.Label ProxyServerPortLabel;
		public System.Windows.Forms.TextBox ProxyServerPortTextBox;
		private System.Windows.Forms.GroupBox ProxySettingsGroupBox;

		/// <summary>
		/// This is the Constructor of the class.
		/// </summary>
		public ProxySettingsForm()
			
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			//
			// Retrieve the resource-strings for this form in the current selected language
			//
			WebweaverResourcesClass resourceManager = new WebweaverResourcesClass(typeof(ProxySettingsForm));
			// Captions are set after InitializeComponent because the controls exist only from then
			// on.
			ProxySettingsGroupBox.Text = resourceManager.GetString("Desktop.ProxySettingsForm.ProxySettingsGroupBox.Text");
			ProxyServerPortLabel.Text = resourceManager.GetString("Desktop.ProxySettingsForm.ProxyServerPortLabel.Text");
			UseWindowsCreditialsCheckBox.Text = resourceManager.GetString("Desktop.ProxySettingsForm.UseWindowsCreditialsCheckBox.Text");
			ProxyPasswordLabel.Text = resourceManager.GetString("Desktop.ProxySettingsForm.ProxyServerPasswordLabel.Text");
			ProxyLoginLabel.Text = resourceManager.GetString("Desktop.ProxySettingsForm.ProxyServerLoginLabel.Text");
			ProxyServerPortLabel.Text = resourceManager.GetString("Desktop.ProxySettingsForm.ProxyServerPortLabel.Text");
			ProxyServerLabel.Text = resourceManager.GetString("Desktop.ProxySettingsForm.ProxyServerLabel.Text");
			UseNoProxyServerCheckBox.Text = resourceManager.GetString("Desktop.ProxySettingsForm.UseNoProxyServerCheckBox.Text");
			UseInternetExplorerSettingsCheckBox.Text = resourceManager.GetString("Desktop.ProxySettingsForm.UseInternetExplorerSettingsCheckBox.Text");
			OKButton.Text = resourceManager.GetString("Desktop.ProxySettingsForm.OKButton.Text");
			DismissButton.Text = resourceManager.GetString("Desktop.ProxySettingsForm.DismissButton.Text");
			Text = resourceManager.GetString("Desktop.ProxySettingsForm.Title.Text");
			
			// configure the form based on the configuration instance
			if (MainForm.WebweaverConfiguration.UseInternetExplorerProxySettings.Equals(true))
			{
				// CheckedChanged is already wired by InitializeComponent. Setting true here
				// therefore runs the handler at once and disables the dependent controls. Setting
				// false matches the designer default, so no event is raised.
				UseInternetExplorerSettingsCheckBox.Checked = true;
			} 
			else
			{
				UseInternetExplorerSettingsCheckBox.Checked = false;
			}
			if (MainForm.WebweaverConfiguration.UseNoProxyServer.Equals(true)) 
			{
				UseNoProxyServerCheckBox.Checked = true;
			} 
			else
			{
				UseNoProxyServerCheckBox.Checked = false;
			}
			// An empty stored value leaves the box with its empty designer text.
			if (!MainForm.WebweaverConfiguration.ProxyServerURL.Equals(""))
			{
				ProxyServerURLTextBox.Text = MainForm.WebweaverConfiguration.ProxyServerURL;
			}
			if (!MainForm.WebweaverConfiguration.ProxyServerPort.Equals(""))
			{
				ProxyServerPortTextBox.Text = MainForm.WebweaverConfiguration.ProxyServerPort.ToString();
			}
			if (!MainForm.WebweaverConfiguration.ProxyServerLogin.Equals("")) 
			{
				ProxyLoginTextBox.Text = MainForm.WebweaverConfiguration.ProxyServerLogin;
			}                              
			if (!MainForm.WebweaverConfiguration.ProxyServerPassword.Equals(""))
			{
				ProxyPasswortTextBox.PasswordChar= '*';
				ProxyPasswortTextBox.Text = MainForm.WebweaverConfiguration.ProxyServerPassword;
			}                         
			if (MainForm.WebweaverConfiguration.UseWindowsAuthentificationForProxyServer.Equals(true))
			{
				UseWindowsCreditialsCheckBox.Checked = true;
			}
			else
			{
				UseWindowsCreditialsCheckBox.Checked = false;
			}			
		}
		/// <summary>
		/// The port is checked only when no-proxy is unchecked. For example, with the port "8080"
		/// the try block succeeds, UseNoProxyServer becomes false, and the Internet Explorer flag
		/// is copied from its check box below. With the port "abc" the catch decides the outcome.
		/// </summary>
		private void OKButtonClick(object sender, EventArgs e)
		{
			// Retrieve the resource-strings for this form in the current selected language
			WebweaverResourcesClass resourceManager = new WebweaverResourcesClass(typeof(ProxySettingsForm));

			// Store the configuration changes in the configuration instance.
			// Note: the checkboxes and textboxes are configured in a way that only certain combinations
			// of settings can be chosen. This avoids illegal configurations
			try
			{
if(UseNoProxyServerCheckBox.Checked.Equals(true))
{
	MainForm.WebweaverConfiguration.UseNoProxyServer = true;
} 
else
{
	// The parsed number is discarded; this call only validates. Text such as "abc" or "" throws
	// FormatException and "99999999999" throws OverflowException, and both go to the catch.
	Convert.ToInt32(ProxyServerPortTextBox.Text);
	MainForm.WebweaverConfiguration.UseNoProxyServer = false;
} 
DialogResult = DialogResult.OK;
			}
			catch(Exception)
			{
// A bad port is refused only when both check boxes are clear. Otherwise it is ignored and Internet
// Explorer settings are forced on.
if(UseNoProxyServerCheckBox.Checked.Equals(false) && UseInternetExplorerSettingsCheckBox.Checked.Equals(false))
{ 
	MessageBox.Show(resourceManager.GetString("Desktop.ProxySettingsForm.NoCorrectPortEntered.Text"), 
		resourceManager.GetString("Desktop.ProxySettingsForm.NoCorrectPortEntered.Title"), 
		MessageBoxButtons.OK, MessageBoxIcon.Error);
	// None keeps the form open so the user can correct the port.
	DialogResult = DialogResult.None;
	return;
}
MainForm.WebweaverConfiguration.UseNoProxyServer = false;
MainForm.WebweaverConfiguration.UseInternetExplorerProxySettings = true;
DialogResult = DialogResult.OK;
return;
		}

		// This is reached only after the try block succeeded without an exception.
		if (UseInternetExplorerSettingsCheckBox.Checked.Equals(true))
			{
				MainForm.WebweaverConfiguration.UseInternetExplorerProxySettings = true;
			}
			else
			{
				MainForm.WebweaverConfiguration.UseInternetExplorerProxySettings = false;
			}		 
			Close();
		}
		private void DismissButtonClick(object sender, EventArgs e)
		{
			// DismissButton is also the form's CancelButton with DialogResult.Cancel, so Escape
			// ends up here as well.
			Close();
		}
		private void UseInternetExplorerSettingsCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			if(UseInternetExplorerSettingsCheckBox.Checked.Equals(true))
			{
				// Disabling the group box disables all of its children, including the no-proxy and
				// Windows credential check boxes.
				ProxySettingsGroupBox.Enabled = false;
			} 
			else 
			{
				ProxySettingsGroupBox.Enabled = true;
			}
		}

		private void UseNoProxyServerCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Only the server and port fields follow this box; login and password stay as they
			// were.
			if (UseNoProxyServerCheckBox.Checked.Equals(false))
			{
				ProxyServerURLTextBox.Enabled = true;
				ProxyServerPortTextBox.Enabled = true;
			} 
			else
			{
				ProxyServerURLTextBox.Enabled = false;
				ProxyServerPortTextBox.Enabled = false;
			}
		}
		private void UseWindowsCreditialsCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Windows credentials make the login and password fields and their labels inactive.
			if (UseWindowsCreditialsCheckBox.Checked.Equals(true))
			{
				ProxyLoginLabel.Enabled = false;
				ProxyPasswordLabel.Enabled = false;
				ProxyLoginTextBox.Enabled = false;
				ProxyPasswortTextBox.Enabled = false;
			}
			else
			{
				ProxyLoginLabel.Enabled = true;
				ProxyPasswordLabel.Enabled = true;
				ProxyLoginTextBox.Enabled = true;
				ProxyPasswortTextBox.Enabled = true;
			}		
		}
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs whether or not disposing is true, so the form's own handle is
			// released in both cases.
			base.Dispose( disposing );
		}
		
		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
			this.ProxySettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.UseWindowsCreditialsCheckBox = new System.Windows.Forms.CheckBox();
			this.ProxyPasswortTextBox = new System.Windows.Forms.TextBox();
			this.ProxyPasswordLabel = new System.Windows.Forms.Label();
			this.ProxyLoginTextBox = new System.Windows.Forms.TextBox();
			this.ProxyLoginLabel = new System.Windows.Forms.Label();
			this.ProxyServerPortTextBox = new System.Windows.Forms.TextBox();
			this.ProxyServerPortLabel = new System.Windows.Forms.Label();
			this.ProxyServerURLTextBox = new System.Windows.Forms.TextBox();
			this.ProxyServerLabel = new System.Windows.Forms.Label();
			this.UseNoProxyServerCheckBox = new System.Windows.Forms.CheckBox();
			this.UseInternetExplorerSettingsCheckBox = new System.Windows.Forms.CheckBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.ProxySettingsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ProxySettingsGroupBox
			// 
			this.ProxySettingsGroupBox.Controls.Add(this.UseWindowsCreditialsCheckBox);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyPasswortTextBox);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyPasswordLabel);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyLoginTextBox);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyLoginLabel);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerPortTextBox);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerPortLabel);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerURLTextBox);
			this.ProxySettingsGroupBox.Controls.Add(this.ProxyServerLabel);
			this.ProxySettingsGroupBox.Controls.Add(this.UseNoProxyServerCheckBox);
			this.ProxySettingsGroupBox.Location = new System.Drawing.Point(12, 42);
			this.ProxySettingsGroupBox.Name = "ProxySettingsGroupBox";
			this.ProxySettingsGroupBox.Size = new System.Drawing.Size(307, 193);
			this.ProxySettingsGroupBox.TabIndex = 0;
			this.ProxySettingsGroupBox.TabStop = false;
			// 
			// UseWindowsCreditialsCheckBox
			// 
			this.UseWindowsCreditialsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.UseWindowsCreditialsCheckBox.Location = new System.Drawing.Point(18, 153);
			this.UseWindowsCreditialsCheckBox.Name = "UseWindowsCreditialsCheckBox";
			this.UseWindowsCreditialsCheckBox.Size = new System.Drawing.Size(283, 24);
			this.UseWindowsCreditialsCheckBox.TabIndex = 9;
			this.UseWindowsCreditialsCheckBox.UseVisualStyleBackColor = true;
			this.UseWindowsCreditialsCheckBox.CheckedChanged += new System.EventHandler(this.UseWindowsCreditialsCheckBoxCheckedChanged);
			// 
			// ProxyPasswortTextBox
			// 
			this.ProxyPasswortTextBox.Location = new System.Drawing.Point(124, 127);
			this.ProxyPasswortTextBox.Name = "ProxyPasswortTextBox";
			this.ProxyPasswortTextBox.Size = new System.Drawing.Size(177, 20);
			this.ProxyPasswortTextBox.TabIndex = 8;
			this.ProxyPasswortTextBox.UseSystemPasswordChar = true;
			// 
			// ProxyPasswordLabel
			// 
			this.ProxyPasswordLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProxyPasswordLabel.Location = new System.Drawing.Point(18, 127);
			this.ProxyPasswordLabel.Name = "ProxyPasswordLabel";
			this.ProxyPasswordLabel.Size = new System.Drawing.Size(100, 23);
			this.ProxyPasswordLabel.TabIndex = 7;
			this.ProxyPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProxyLoginTextBox
			// 
			this.ProxyLoginTextBox.Location = new System.Drawing.Point(124, 101);
			this.ProxyLoginTextBox.Name = "ProxyLoginTextBox";
			this.ProxyLoginTextBox.Size = new System.Drawing.Size(177, 20);
			this.ProxyLoginTextBox.TabIndex = 6;
			// 
			// ProxyLoginLabel
			// 
			this.ProxyLoginLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProxyLoginLabel.Location = new System.Drawing.Point(18, 101);
			this.ProxyLoginLabel.Name = "ProxyLoginLabel";
			this.ProxyLoginLabel.Size = new System.Drawing.Size(100, 23);
			this.ProxyLoginLabel.TabIndex = 5;
			this.ProxyLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProxyServerPortTextBox
			// 
			this.ProxyServerPortTextBox.Location = new System.Drawing.Point(124, 75);
			this.ProxyServerPortTextBox.Name = "ProxyServerPortTextBox";
			this.ProxyServerPortTextBox.Size = new System.Drawing.Size(67, 20);
			this.ProxyServerPortTextBox.TabIndex = 4;
			// 
			// ProxyServerPortLabel
			// 
			this.ProxyServerPortLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProxyServerPortLabel.Location = new System.Drawing.Point(18, 72);
			this.ProxyServerPortLabel.Name = "ProxyServerPortLabel";
			this.ProxyServerPortLabel.Size = new System.Drawing.Size(100, 23);
			this.ProxyServerPortLabel.TabIndex = 3;
			this.ProxyServerPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProxyServerURLTextBox
			// 
			this.ProxyServerURLTextBox.Location = new System.Drawing.Point(124, 49);
			this.ProxyServerURLTextBox.Name = "ProxyServerURLTextBox";
			this.ProxyServerURLTextBox.Size = new System.Drawing.Size(177, 20);
			this.ProxyServerURLTextBox.TabIndex = 2;
			// 
			// ProxyServerLabel
			// 
			this.ProxyServerLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProxyServerLabel.Location = new System.Drawing.Point(18, 46);
			this.ProxyServerLabel.Name = "ProxyServerLabel";
			this.ProxyServerLabel.Size = new System.Drawing.Size(100, 23);
			this.ProxyServerLabel.TabIndex = 1;
			this.ProxyServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UseNoProxyServerCheckBox
			// 
			this.UseNoProxyServerCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.UseNoProxyServerCheckBox.Location = new System.Drawing.Point(18, 19);
			this.UseNoProxyServerCheckBox.Name = "UseNoProxyServerCheckBox";
			this.UseNoProxyServerCheckBox.Size = new System.Drawing.Size(283, 24);
			this.UseNoProxyServerCheckBox.TabIndex = 0;
			this.UseNoProxyServerCheckBox.UseVisualStyleBackColor = true;
			this.UseNoProxyServerCheckBox.CheckedChanged += new System.EventHandler(this.UseNoProxyServerCheckBoxCheckedChanged);
			// 
			// UseInternetExplorerSettingsCheckBox
			// 
			this.UseInternetExplorerSettingsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.UseInternetExplorerSettingsCheckBox.Location = new System.Drawing.Point(12, 12);
			this.UseInternetExplorerSettingsCheckBox.Name = "UseInternetExplorerSettingsCheckBox";
			this.UseInternetExplorerSettingsCheckBox.Size = new System.Drawing.Size(307, 24);
			this.UseInternetExplorerSettingsCheckBox.TabIndex = 1;
			this.UseInternetExplorerSettingsCheckBox.UseVisualStyleBackColor = true;
			this.UseInternetExplorerSettingsCheckBox.CheckedChanged += new System.EventHandler(this.UseInternetExplorerSettingsCheckBoxCheckedChanged);
			// 
			// OKButton
			// 
			this.OKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.OKButton.Location = new System.Drawing.Point(30, 254);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.DismissButton.Location = new System.Drawing.Point(220, 254);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 3;
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// ProxySettingsForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(331, 297);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.UseInternetExplorerSettingsCheckBox);
			this.Controls.Add(this.ProxySettingsGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProxySettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ProxySettingsGroupBox.ResumeLayout(false);
			this.ProxySettingsGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
