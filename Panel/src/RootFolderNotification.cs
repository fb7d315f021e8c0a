/*
 * Edits upload notifications for one root-folder login in a modal dialog. SetForm copies the
 * matching RootNotification from the panel's shared allNotifications list into the list box and
 * the checkbox. The add and delete buttons call WebweaverFileInformation and then rebuild the list
 * from that shared list. Toggling the checkbox switches upload notification on or off for the
 * current user. checkBoxCheckDone lets code change the checkbox without the change handler calling
 * the server.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PriveTix;
using MideTec;
using Plugin;
using System.Collections.Generic;

namespace Panel
{
	public class RootFolderNotification : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox NewLoginForNotifcationGroupBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ListBox NotifcationLoginsListBox;
		private System.Windows.Forms.Button DeleteLoginForModificationButton;
		private System.Windows.Forms.GroupBox ExistentNotificationLoginGroupBox;
		private System.Windows.Forms.Button AddNotificationForLoginButton;
		private System.Windows.Forms.TextBox AddLoginForNotificationTextBox;
		private System.Windows.Forms.CheckBox NotificationForMeAtUploadCheckBox;
		
		/// <summary>
		/// This is the login whose RootNotification is shown. SetForm sets it, and it selects which
		/// entry the list is rebuilt from.
		/// </summary>
		private string panelLogin;
		
		/// <summary>
		/// Public so a caller can read, once the dialog has closed, whether add or delete ran or a
		/// toggle succeeded.
		/// </summary>
		public bool changesDone = false;
		/// <summary>
		/// When true, the next CheckedChanged event is swallowed and the flag is cleared. It is
		/// used for checkbox changes made by code.
		/// </summary>
		private bool checkBoxCheckDone = false;

		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public RootFolderNotification()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		public void SetForm(string login)
		{
			panelLogin = login;
			
			foreach (RootNotification rn in Plugin.PluginClass.PanelForm.FileInformation.allNotifications)
			{
				if (rn.login == panelLogin)
				{
					foreach (NotificationUser nu in rn.notificationList)
					{
						NotifcationLoginsListBox.Items.Add(nu);
					}
					if (rn.uploadNotificationForMe == 1)
					{
						// Setting Checked raises CheckedChanged only when the value really
						// changes. The flag is therefore raised only when the box was unchecked,
						// since otherwise no event would arrive to clear it.
						checkBoxCheckDone = !NotificationForMeAtUploadCheckBox.Checked;
						NotificationForMeAtUploadCheckBox.Checked = true;
					}
					else
					{
						NotificationForMeAtUploadCheckBox.Checked = false;
					}
				}
			}
			// Selecting the first item raises SelectedIndexChanged, which enables the delete
			// button.
			if (NotifcationLoginsListBox.Items.Count > 0)
			{
				NotifcationLoginsListBox.SelectedIndex = 0;
			}
			else
			{
				NotifcationLoginsListBox.SelectedIndex = -1;
			}
		}
		
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			
			// Hidden first so the window disappears at once. DoEvents then processes the pending
			// messages.
			// Setting DialogResult ends ShowDialog; Mono leaves the owner disabled when a modal form is only hidden.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Hide();
			this.Close();
			Application.DoEvents();
		}
		
		private void DeleteLoginForModificationButtonClick(object sender, System.EventArgs e)
		{
			// Without a selection there is nothing to delete, so a message is shown and no server
			// call is made.
			if (NotifcationLoginsListBox.SelectedIndex == -1)
			{
				System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Panel.NoLogin.Text"));
				return;
			}
			
			NotificationUser notify = (NotificationUser)NotifcationLoginsListBox.SelectedItem;
			string login = notify.Login;
			
			// The server call uses the panel's selected folder login. On success the list box is
			// rebuilt from the shared allNotifications entry for panelLogin, so it shows whatever
			// that list holds after the call.
			if (WebweaverFileInformation.DeleteNotificationLogin(Plugin.PluginClass.PanelForm.SelectedFolderLogin, login))
			{
				NotifcationLoginsListBox.Items.Clear();
				foreach (RootNotification rn in Plugin.PluginClass.PanelForm.FileInformation.allNotifications)
				{
					if (rn.login == panelLogin)
					{
						foreach (NotificationUser nu in rn.notificationList)
						{
							NotifcationLoginsListBox.Items.Add(nu);
						}
					}
				}
			}
			
			// The delete button stays enabled only while entries remain in the list.
			if (NotifcationLoginsListBox.Items.Count == 0) DeleteLoginForModificationButton.Enabled = false;
			else DeleteLoginForModificationButton.Enabled = true;
			
			changesDone = true;
		}
		
		private void AddNotificationForLoginButtonClick(object sender, System.EventArgs e)
		{
			if (string.IsNullOrEmpty(AddLoginForNotificationTextBox.Text))
			{
				System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Panel.NoLoginEntered.Text"));
				return;	
			}
			
			if (WebweaverFileInformation.AddNotificationLogin(Plugin.PluginClass.PanelForm.SelectedFolderLogin, AddLoginForNotificationTextBox.Text))
			{
				NotifcationLoginsListBox.Items.Clear();
				foreach (RootNotification rn in Plugin.PluginClass.PanelForm.FileInformation.allNotifications)
				{
					if (rn.login == panelLogin)
					{
						foreach (NotificationUser nu in rn.notificationList)
						{
							NotifcationLoginsListBox.Items.Add(nu);
						}
					}
				}
			}
			
			// The text box is cleared whether or not the add call returned true.
			AddLoginForNotificationTextBox.Clear();
			
			changesDone = true;
		}
		
		private void NotificationForMeAtUploadCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
			// This consumes one event caused by code, either from SetForm or from a rollback
			// below, without contacting the server.
			if (checkBoxCheckDone)
			{
				checkBoxCheckDone = false;
			}
			else if (NotificationForMeAtUploadCheckBox.Checked)
			{
				// On success, an entry for the current user is built from configuration and added
				// to the list box directly, rather than rebuilding the list from allNotifications.
				if (WebweaverFileInformation.ChangeNotification(Plugin.PluginClass.PanelForm.SelectedFolderLogin, true))
				{
					NotificationUser tn = new NotificationUser();
					tn.Login = ConfigurationClass.WebweaverConfiguration.username;
					tn.FullName = ConfigurationClass.WebweaverConfiguration.userNameInReality;
					tn.Role = WebweaverConfigurationClass.userRoleId;
					NotifcationLoginsListBox.Items.Add(tn);
					changesDone = true;
				}
				else
				{
					// The call returned false, so the box is unchecked again. The flag keeps that
					// change from starting another server call.
					checkBoxCheckDone = true;
					NotificationForMeAtUploadCheckBox.Checked = false;
				}
			}
			else
			{
				if (WebweaverFileInformation.ChangeNotification(Plugin.PluginClass.PanelForm.SelectedFolderLogin, false))
				{
					// Only the first entry with the current username is removed. The loop stops at
					// once because the collection it enumerates has just changed.
					foreach (NotificationUser tn in NotifcationLoginsListBox.Items)
					{
						if (tn.Login == ConfigurationClass.WebweaverConfiguration.username)
						{
							NotifcationLoginsListBox.Items.Remove(tn);
							break;
						}
					}
					changesDone = true;
				}
				else
				{
					// The call returned false, so the box is checked again, guarded by the flag
					// like the rollback above.
					checkBoxCheckDone = true;
					NotificationForMeAtUploadCheckBox.Checked = true;
				}
			}
		}
		
		private void NotifcationLoginsListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (NotifcationLoginsListBox.SelectedIndex == -1)
			{
				DeleteLoginForModificationButton.Enabled = false;	
			}
			else
			{
				DeleteLoginForModificationButton.Enabled = true;	
			}
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.NotificationForMeAtUploadCheckBox = new System.Windows.Forms.CheckBox();
			this.AddLoginForNotificationTextBox = new System.Windows.Forms.TextBox();
			this.AddNotificationForLoginButton = new System.Windows.Forms.Button();
			this.ExistentNotificationLoginGroupBox = new System.Windows.Forms.GroupBox();
			this.DeleteLoginForModificationButton = new System.Windows.Forms.Button();
			this.NotifcationLoginsListBox = new System.Windows.Forms.ListBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.NewLoginForNotifcationGroupBox = new System.Windows.Forms.GroupBox();
			this.ExistentNotificationLoginGroupBox.SuspendLayout();
			this.NewLoginForNotifcationGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// NotificationForMeAtUploadCheckBox
			// 
			this.NotificationForMeAtUploadCheckBox.Location = new System.Drawing.Point(12, 12);
			this.NotificationForMeAtUploadCheckBox.Name = "NotificationForMeAtUploadCheckBox";
			this.NotificationForMeAtUploadCheckBox.Size = new System.Drawing.Size(350, 24);
			this.NotificationForMeAtUploadCheckBox.TabIndex = 0;
			this.NotificationForMeAtUploadCheckBox.Text = "Bei neu hochgeladener Datei benachrichtigen";
			this.NotificationForMeAtUploadCheckBox.UseVisualStyleBackColor = true;
			this.NotificationForMeAtUploadCheckBox.CheckedChanged += new System.EventHandler(this.NotificationForMeAtUploadCheckBoxCheckedChanged);
			// 
			// AddLoginForNotificationTextBox
			// 
			this.AddLoginForNotificationTextBox.Location = new System.Drawing.Point(6, 19);
			this.AddLoginForNotificationTextBox.Name = "AddLoginForNotificationTextBox";
			this.AddLoginForNotificationTextBox.Size = new System.Drawing.Size(245, 20);
			this.AddLoginForNotificationTextBox.TabIndex = 1;
			// 
			// AddNotificationForLoginButton
			// 
			this.AddNotificationForLoginButton.Location = new System.Drawing.Point(257, 16);
			this.AddNotificationForLoginButton.Name = "AddNotificationForLoginButton";
			this.AddNotificationForLoginButton.Size = new System.Drawing.Size(96, 23);
			this.AddNotificationForLoginButton.TabIndex = 2;
			this.AddNotificationForLoginButton.Text = "Hinzufügen";
			this.AddNotificationForLoginButton.UseVisualStyleBackColor = true;
			this.AddNotificationForLoginButton.Click += new System.EventHandler(this.AddNotificationForLoginButtonClick);
			// 
			// ExistentNotificationLoginGroupBox
			// 
			this.ExistentNotificationLoginGroupBox.Controls.Add(this.DeleteLoginForModificationButton);
			this.ExistentNotificationLoginGroupBox.Controls.Add(this.NotifcationLoginsListBox);
			this.ExistentNotificationLoginGroupBox.Location = new System.Drawing.Point(12, 42);
			this.ExistentNotificationLoginGroupBox.Name = "ExistentNotificationLoginGroupBox";
			this.ExistentNotificationLoginGroupBox.Size = new System.Drawing.Size(361, 141);
			this.ExistentNotificationLoginGroupBox.TabIndex = 3;
			this.ExistentNotificationLoginGroupBox.TabStop = false;
			this.ExistentNotificationLoginGroupBox.Text = "Benachrichtigungen für andere Logins";
			// 
			// DeleteLoginForModificationButton
			// 
			this.DeleteLoginForModificationButton.Enabled = false;
			this.DeleteLoginForModificationButton.Location = new System.Drawing.Point(257, 104);
			this.DeleteLoginForModificationButton.Name = "DeleteLoginForModificationButton";
			this.DeleteLoginForModificationButton.Size = new System.Drawing.Size(93, 23);
			this.DeleteLoginForModificationButton.TabIndex = 4;
			this.DeleteLoginForModificationButton.Text = "Entfernen";
			this.DeleteLoginForModificationButton.UseVisualStyleBackColor = true;
			this.DeleteLoginForModificationButton.Click += new System.EventHandler(this.DeleteLoginForModificationButtonClick);
			// 
			// NotifcationLoginsListBox
			// 
			this.NotifcationLoginsListBox.FormattingEnabled = true;
			this.NotifcationLoginsListBox.Location = new System.Drawing.Point(6, 19);
			this.NotifcationLoginsListBox.Name = "NotifcationLoginsListBox";
			this.NotifcationLoginsListBox.Size = new System.Drawing.Size(245, 108);
			this.NotifcationLoginsListBox.TabIndex = 3;
			this.NotifcationLoginsListBox.SelectedIndexChanged += new System.EventHandler(this.NotifcationLoginsListBoxSelectedIndexChanged);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(152, 257);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 4;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// NewLoginForNotifcationGroupBox
			// 
			this.NewLoginForNotifcationGroupBox.Controls.Add(this.AddLoginForNotificationTextBox);
			this.NewLoginForNotifcationGroupBox.Controls.Add(this.AddNotificationForLoginButton);
			this.NewLoginForNotifcationGroupBox.Location = new System.Drawing.Point(12, 189);
			this.NewLoginForNotifcationGroupBox.Name = "NewLoginForNotifcationGroupBox";
			this.NewLoginForNotifcationGroupBox.Size = new System.Drawing.Size(361, 50);
			this.NewLoginForNotifcationGroupBox.TabIndex = 5;
			this.NewLoginForNotifcationGroupBox.TabStop = false;
			this.NewLoginForNotifcationGroupBox.Text = "Weitere Benachrichtigung hinzufügen";
			// 
			// RootFolderNotification
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(385, 292);
			this.Controls.Add(this.NewLoginForNotifcationGroupBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ExistentNotificationLoginGroupBox);
			this.Controls.Add(this.NotificationForMeAtUploadCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RootFolderNotificationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Benachrichtigungen";
			this.ExistentNotificationLoginGroupBox.ResumeLayout(false);
			this.NewLoginForNotifcationGroupBox.ResumeLayout(false);
			this.NewLoginForNotifcationGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
