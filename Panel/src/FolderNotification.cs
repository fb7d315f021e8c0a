/*
 * A modal dialog that edits who is notified when a file is uploaded to one folder. SetForm must
 * run before the dialog is shown. It stores the folder id, loads localized captions and fills the
 * list from PluginClass.PanelForm.FileInformation.allFolders. The add and delete buttons call
 * static FolderEntry methods; on success they rebuild the list from that shared collection. The
 * checkbox switches the current user's own notification, and CheckBoxCheckDone keeps the code's
 * own changes to the box from calling the server again. ChangesDone records that an edit was
 * attempted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Security.Permissions;
using Webweaver;
using Plugin;
using MideTec;
using PluginClass = Plugin.PluginClass;

namespace Panel
{
	public class FolderNotification : System.Windows.Forms.Form
	{
		private string FolderId;
		/// <summary>
		/// Public flag set to true by the add and delete handlers and by successful checkbox
		/// changes; nothing in this class resets it.
		/// </summary>
		public bool ChangesDone = false;
		/// <summary>
		/// When true, the next CheckedChanged event only clears this flag, so setting Checked from
		/// code does not call ChangeFolderNotification again.
		/// </summary>
		private bool CheckBoxCheckDone = false;
		private System.ComponentModel.IContainer components = null;

		public FolderNotification()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Every handler reads FolderId and PanelForm.SelectedFolderLogin, so this must be called
		/// before the user can interact with the form.
		/// </summary>
		public void SetForm(string Id)
		{
			FolderId = Id;
			
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(FolderNotification));
			NotificationForMeAtUploadCheckBox.Text = resources.GetString("Panel.FolderNotificationForm.NotificationForMeAtUploadCheckBox.Text");
			ExistentNotificationLoginGroupBox.Text = resources.GetString("Panel.FolderNotificationForm.ExistentNotificationLoginGroupBox.Text");
			NewLoginForNotifcationGroupBox.Text = resources.GetString("Panel.FolderNotificationForm.NewLoginForNotificationGroupBox.Text");
			OKButton.Text = resources.GetString("OKButton.Text");
			DeleteLoginForModificationButton.Text = resources.GetString("Panel.FolderNotificationForm.DeleteLoginForNotificationButton.Text");
			
			// An entry is used only when both its Id and its Login match. If several entries
			// match, their notification lists are appended in order.
			for (int AllFoldersCounter = 0; AllFoldersCounter <= (PluginClass.PanelForm.FileInformation.allFolders.Count - 1); AllFoldersCounter++)
			{
				FolderEntry TempFolder = PluginClass.PanelForm.FileInformation.allFolders[AllFoldersCounter];
				
				if (TempFolder.Id.Equals(FolderId) && (TempFolder.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin)))
				{
					for (int NotificationUserCounter = 0; NotificationUserCounter <= (TempFolder.UploadNotificationsList.Count - 1); NotificationUserCounter++)
					{
						NotificationUser TempUploadNotification = TempFolder.UploadNotificationsList[NotificationUserCounter];
						NotifcationLoginsListBox.Items.Add(TempUploadNotification);
					}
					
					if (TempFolder.OwnerUploadNotification.Equals(1))
					{
						// The flag is set only if the box was unchecked, because setting Checked
						// to true on a checked box raises no CheckedChanged event. Without this
						// check the flag would stay set and swallow the user's first click.
						CheckBoxCheckDone = !NotificationForMeAtUploadCheckBox.Checked;
						NotificationForMeAtUploadCheckBox.Checked = true;
					}
					else
						NotificationForMeAtUploadCheckBox.Checked = false;
				}
			}
			
			// Selecting index 0 raises SelectedIndexChanged, which enables the delete button that
			// the designer disables.
			if (NotifcationLoginsListBox.Items.Count > 0)
				NotifcationLoginsListBox.SelectedIndex = 0;
			else
				NotifcationLoginsListBox.SelectedIndex = -1;
		}
		
		void OKButtonClick(object sender, System.EventArgs e)
		{
			// Setting DialogResult ends ShowDialog; Mono leaves the owner disabled when a modal form is only hidden.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Hide();
			Close();
		}
		
		void DeleteLoginForModificationButtonClick(object sender, System.EventArgs e)
		{
			// -1 means no row is selected, which the message box reports instead of casting a null
			// item.
			if (NotifcationLoginsListBox.SelectedIndex.Equals(-1))
				System.Windows.Forms.MessageBox.Show("Kein Login ausgewählt!");
			else
			{
				NotificationUser NotificationUser = (NotificationUser) NotifcationLoginsListBox.SelectedItem;
				string LoginForDelete = NotificationUser.Login;
				
				// On success the list is cleared and refilled from allFolders rather than having
				// the item removed, so it shows whatever the delete call left in the shared data.
				if (FolderEntry.DeleteFolderNotificationLogin(PluginClass.PanelForm.SelectedFolderLogin, FolderId, LoginForDelete).Equals(true))
				{
					NotifcationLoginsListBox.Items.Clear();
					
					for (int AllFoldersCounter = 0; AllFoldersCounter <= (PluginClass.PanelForm.FileInformation.allFolders.Count - 1); AllFoldersCounter++)
					{
						FolderEntry TempFolder = PluginClass.PanelForm.FileInformation.allFolders[AllFoldersCounter];
						if (TempFolder.Id.Equals(FolderId) && (TempFolder.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin)))
						{
							for (int NotificationUserCounter = 0; NotificationUserCounter <= (TempFolder.UploadNotificationsList.Count - 1); NotificationUserCounter++)
							{
								NotificationUser TempUploadNotification = TempFolder.UploadNotificationsList[NotificationUserCounter];
								NotifcationLoginsListBox.Items.Add(TempUploadNotification);
							}
						}
					}
				}
				
				// This runs whether or not the delete succeeded.
				if (NotifcationLoginsListBox.Items.Count.Equals(0))
					DeleteLoginForModificationButton.Enabled = false;
				else
					DeleteLoginForModificationButton.Enabled = true;
				
				ChangesDone = true;
			}
		}
		
		void AddNotificationForLoginButtonClick(object sender, System.EventArgs e)
		{
			// Only an exactly empty string is rejected; text with only spaces is passed on.
			if (AddLoginForNotificationTextBox.Text.Equals(""))
				System.Windows.Forms.MessageBox.Show("Kein Login eingetragen!");
			else
			{
				if (FolderEntry.AddFolderNotificationLogin(PluginClass.PanelForm.SelectedFolderLogin, FolderId, AddLoginForNotificationTextBox.Text).Equals(true))
				{
					NotifcationLoginsListBox.Items.Clear();
					
					for (int AllFoldersCounter = 0; AllFoldersCounter <= (PluginClass.PanelForm.FileInformation.allFolders.Count - 1); AllFoldersCounter++)
					{
						FolderEntry TempFolder = PluginClass.PanelForm.FileInformation.allFolders[AllFoldersCounter];
						if (TempFolder.Id.Equals(FolderId) && (TempFolder.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin)))
						{
							for (int NotificationUserCounter = 0; NotificationUserCounter <= (TempFolder.UploadNotificationsList.Count - 1); NotificationUserCounter++)
							{
								NotificationUser TempUploadNotification = TempFolder.UploadNotificationsList[NotificationUserCounter];
								NotifcationLoginsListBox.Items.Add(TempUploadNotification);
							}
						}
					}
				}
				
				// The text box is cleared whether or not the add succeeded.
				AddLoginForNotificationTextBox.Clear();
				ChangesDone = true;
			}
		}
		
		void NotificationForMeAtUploadCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
			if (CheckBoxCheckDone.Equals(true))
				CheckBoxCheckDone = false;
			else
			{
				if (NotificationForMeAtUploadCheckBox.Checked.Equals(true))
				{
					// The argument order here is folder id, then login, the reverse of the Add and
					// Delete calls. On success the current user is appended locally from
					// WebweaverConfiguration instead of reloading the list.
					if (FolderEntry.ChangeFolderNotification(FolderId, PluginClass.PanelForm.SelectedFolderLogin, true).Equals(true))
					{
						NotificationUser NotificationUser = new NotificationUser();
						NotificationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
						NotificationUser.FullName = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						NotificationUser.Role = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
						NotifcationLoginsListBox.Items.Add(NotificationUser);
						
						ChangesDone = true;
					}
					else
					{
						// Removes list entries whose Login equals the configured Username before
						// the box is unchecked again.
						for (int NotifcationLoginsListBoxCounter = 0; NotifcationLoginsListBoxCounter <= (NotifcationLoginsListBox.Items.Count - 1); NotifcationLoginsListBoxCounter++)
						{
							NotificationUser NotificationUser = (NotificationUser) NotifcationLoginsListBox.Items[NotifcationLoginsListBoxCounter];
							
							if (NotificationUser.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
								NotifcationLoginsListBox.Items.Remove(NotificationUser);
						}
						
						// The flag is set first so that unchecking from code skips the handler on
						// re-entry.
						CheckBoxCheckDone = true;
						NotificationForMeAtUploadCheckBox.Checked = false;
					}
				}
				else
				{
					if (FolderEntry.ChangeFolderNotification(FolderId, PluginClass.PanelForm.SelectedFolderLogin, false).Equals(true))
						ChangesDone = true;
					else
					{
						// If turning notification off fails, the box is checked again, and the
						// flag again suppresses the resulting event.
						CheckBoxCheckDone = true;
						NotificationForMeAtUploadCheckBox.Checked = true;
					}
				}
			}
		}
		
		void NotifcationLoginsListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The delete button is enabled only while a row is selected.
			if (NotifcationLoginsListBox.SelectedIndex.Equals(-1))
				DeleteLoginForModificationButton.Enabled = false;
			else
				DeleteLoginForModificationButton.Enabled = true;
		}
		
		protected override void Dispose( bool disposing )
		{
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
		/// Designer-built layout. SetForm replaces the German captions of the checkbox, both group
		/// boxes, OK and delete with resource strings. The delete button starts disabled.
		/// </summary>
		void InitializeComponent()
		{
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
			// FolderNotification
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
			this.Name = "FolderNotificationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Benachrichtigungen";
			this.ExistentNotificationLoginGroupBox.ResumeLayout(false);
			this.NewLoginForNotifcationGroupBox.ResumeLayout(false);
			this.NewLoginForNotifcationGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		private ListBox NotifcationLoginsListBox;
		private Button DeleteLoginForModificationButton;
		private GroupBox ExistentNotificationLoginGroupBox;
		private Button AddNotificationForLoginButton;
		private TextBox AddLoginForNotificationTextBox;
		private CheckBox NotificationForMeAtUploadCheckBox;
		private Button OKButton;
		private GroupBox NewLoginForNotifcationGroupBox;
	}
}
