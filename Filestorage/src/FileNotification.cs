/*
 * Shows and edits the download-notification logins of one cached file entry. SetForm must run
 * first. It stores the file id that every handler sends to the server. It also fills the list from
 * WebweaverFileInformation.AllFileEntries, but only when the entry's login equals the file storage
 * form's SelectedRootFolderLogin. The add, delete and checkbox handlers call the static FileEntry
 * methods with that root folder login, and they change the list box only when the call returns
 * true. The user's own login is never added or removed by the buttons themselves: both route it
 * through the checkbox, whose handler uses checkBoxCheckDone to skip events the code raises
 * itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Filestorage
{

	/// <summary>
	/// Dialog for one stored file that shows its path and the logins notified when it is
	/// downloaded. Every add, remove or checkbox change goes to the server at once.
	/// </summary>
	public class FileNotification : Form
	{
		
		
		private System.ComponentModel.IContainer components;
		private GroupBox FilePathGroupBox;
		private TextBox PathTextBox;
		private CheckBox NotificationForMeAtDownloadCheckBox;
		private GroupBox NewLoginForNotifcationGroupBox;
		private Button OKButton;
		private ListBox NotifcationLoginsListBox;
		private Button DeleteLoginForModificationButton;
		private GroupBox ExistentNotificationLoginGroupBox;
		private Button AddNotificationForLoginButton;
		private TextBox AddLoginForNotificationTextBox;
		/// <summary>
		/// Set just before SetForm sets the checkbox or the handler flips it back itself, so the
		/// CheckedChanged event raised by that change is skipped once.
		/// </summary>
		private bool checkBoxCheckDone {get; set;}
		/// <summary>
		/// Key into AllFileEntries and the id sent with each server call. It is set by SetForm and
		/// read by every handler, so it is null until SetForm runs.
		/// </summary>
		private string fileId {get; set;}
		/// <summary>
		/// Read by the caller after the dialog closes to see whether anything was saved.
		/// </summary>
		public bool ChangesDone{get; set;}
		
		/// <summary>
		/// Only builds the controls. The localized labels and the data come from SetForm, so until
		/// then the designer texts are shown.
		/// </summary>
		public FileNotification()
		{
		
			
			
			InitializeComponent();	
		}
		
		
		/// <summary>
		/// Items are appended without clearing the list box, so a second call on the same form
		/// lists each login again. When the id is not cached, only the labels change, yet fileId is
		/// still stored and later server calls use it.
		/// </summary>
		public void SetForm(string id)
		{
			fileId = id;
			
			FilePathGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.FilePathGroupBox.Text");
			NotificationForMeAtDownloadCheckBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.NotificationForMeAtDownloadCheckBox.Text");
			ExistentNotificationLoginGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.ExistentNotificationLoginGroupBox.Text");
			NewLoginForNotifcationGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.NewLoginForNotificationGroupBox.Text");
			OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
			DeleteLoginForModificationButton.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.DeleteLoginForNotificationButton.Text");
			
			if (WebweaverFileInformation.AllFileEntries.ContainsKey(id))
			{
				FileEntry fileEntry = WebweaverFileInformation.AllFileEntries[fileId];			
				
				// The list, checkbox state and path are filled only when the file's login matches
				// the selected root folder login. Otherwise the form stays empty.
				if (fileEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
				{
				
					// With no DisplayMember set, the list box shows each NotificationUser through
					// its ToString.
					foreach(MideTec.NotificationUser el in fileEntry.DownloadNotificationsList)
					{
						NotifcationLoginsListBox.Items.Add(el);
						
					}
					
					// Setting Checked raises CheckedChanged. The reply keeps the own notification
					// apart from the listed logins; the flag keeps the handler from asking the
					// server again.
					checkBoxCheckDone = (fileEntry.OwnerDownloadNotification == 1) != NotificationForMeAtDownloadCheckBox.Checked;
					NotificationForMeAtDownloadCheckBox.Checked = (fileEntry.OwnerDownloadNotification == 1);	
					{string newIdForUi = string.Empty;
					string id1 = fileEntry.Id;
					{
						// Element 0 of the id is dropped, and each later element keeps only the
						// text after its first comma. With no comma, IndexOf gives -1, so the
						// whole element is kept. Example: "x/1,Docs/2,a.txt" gives "/Docs/a.txt",
						// and an id without '/' gives "/".
						string[] fileIdFolderElements = id1.Split(new char[] {'/'});						
						
						for(int i = 1; i < fileIdFolderElements.Length; i++)
						{
							newIdForUi = newIdForUi + "/"+fileIdFolderElements[i].Substring(fileIdFolderElements[i].IndexOf(",")+1);
						}
						if (string.IsNullOrEmpty(newIdForUi))
							newIdForUi = "/";

						this.PathTextBox.Text = newIdForUi;}}
				}
			}	
			// Selecting the first item raises SelectedIndexChanged, which enables the delete
			// button.
			if (NotifcationLoginsListBox.Items.Count > 0)
				NotifcationLoginsListBox.SelectedIndex = 0;
			
		}
		
		/// <summary>
		/// In write-right mode adding logins is disabled. Otherwise this is the same as
		/// SetForm(id).
		/// </summary>
		public void SetForm(string id, bool writeRightMode)
		{
			// Disabling the group box also disables the text box and add button inside it. The
			// checkbox and the delete button stay usable.
			if (writeRightMode)
			{
				AddLoginForNotificationTextBox.Enabled = false;
				NewLoginForNotifcationGroupBox.Enabled = false;
				
				// From here on this repeats SetForm(id) step for step, so a change to one copy
				// needs the same change in the other.
				fileId = id;
				
				FilePathGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.FilePathGroupBox.Text");
				NotificationForMeAtDownloadCheckBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.NotificationForMeAtDownloadCheckBox.Text");
				ExistentNotificationLoginGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.ExistentNotificationLoginGroupBox.Text");
				NewLoginForNotifcationGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.NewLoginForNotificationGroupBox.Text");
				OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
				DeleteLoginForModificationButton.Text = MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.DeleteLoginForNotificationButton.Text");
				
				if (WebweaverFileInformation.AllFileEntries.ContainsKey(id))
				{
					FileEntry fileEntry = WebweaverFileInformation.AllFileEntries[fileId];			
					
					if (fileEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
					{
					
						foreach(MideTec.NotificationUser el in fileEntry.DownloadNotificationsList)
						{
							NotifcationLoginsListBox.Items.Add(el);
						}
						
						// Trace: with OwnerDownloadNotification 1 and the box unchecked, the flag
						// becomes true, the next line raises CheckedChanged, and the handler
						// clears the flag and returns. With the box already matching, the flag
						// stays false and no event is raised, since CheckedChanged fires only on a
						// real change.
						checkBoxCheckDone = (fileEntry.OwnerDownloadNotification == 1) != NotificationForMeAtDownloadCheckBox.Checked;
						NotificationForMeAtDownloadCheckBox.Checked = (fileEntry.OwnerDownloadNotification == 1);	
						{string newIdForUi = string.Empty;
						string id1 = fileEntry.Id;
						{
							string[] fileIdFolderElements = id1.Split(new char[] {'/'});						
							
							for(int i = 1; i < fileIdFolderElements.Length; i++)
							{
								newIdForUi = newIdForUi + "/"+fileIdFolderElements[i].Substring(fileIdFolderElements[i].IndexOf(",")+1);
							}
							if (string.IsNullOrEmpty(newIdForUi))
								newIdForUi = "/";
	
							this.PathTextBox.Text = newIdForUi;}}
					}
				}	
				if (NotifcationLoginsListBox.Items.Count > 0)
					NotifcationLoginsListBox.SelectedIndex = 0;
			}
			else
			{
				// Without write-right mode all controls keep their designer enabled state.
				SetForm(id);	
			}
		}
	
		
		
		/// <summary>
		/// Nothing is saved here, since every change already went to the server when it was made;
		/// the caller reads ChangesDone afterwards. DoEvents lets pending window messages run
		/// before the handler returns.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			
			this.Hide();
			this.Close();
			Application.DoEvents();
		}
		void DeleteLoginForModificationButtonClick(object sender, EventArgs e)
		{
			// The delete button is also disabled while nothing is selected, through the
			// SelectedIndexChanged handler.
			if (NotifcationLoginsListBox.SelectedIndex == -1)		
				return;
			
			// The cast holds because every item added in this form is a NotificationUser.
			MideTec.NotificationUser notificationUser = (MideTec.NotificationUser) NotifcationLoginsListBox.SelectedItem;
			
			string userToDelete = notificationUser.Login;
			// The index is read before the server call, and the item is removed only if that call
			// succeeds.
			int indexOfErased = NotifcationLoginsListBox.SelectedIndex;
			
			// The own login is not deleted directly. Unchecking the box runs the checkbox handler,
			// which makes the server call and removes the entry.
			if (userToDelete == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
			{
				// If the box is already unchecked, no CheckedChanged is raised and the list stays
				// as it is.
				NotificationForMeAtDownloadCheckBox.Checked = false;
				return;	
			}
			
			// The root folder login comes first here, while ChangeFileNotification takes the file
			// id first.
			if (FileEntry.DeleteFileNotificationLogin(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, fileId, userToDelete))
			{
				NotifcationLoginsListBox.Items.RemoveAt(indexOfErased);			
				// While Sorted is true, the ListBox also places later additions in sorted order.
				NotifcationLoginsListBox.Sorted = true;
			}
			
			ChangesDone = true;
			
			// Enabled follows the item count, not the selection. A click with no selection ends at
			// the first check.
			DeleteLoginForModificationButton.Enabled = NotifcationLoginsListBox.Items.Count == 0? false : true;
		}
		
		void AddNotificationForLoginButtonClick(object sender, EventArgs e)
		{
			// The TextChanged handler disables the button for empty text, but the button starts
			// enabled, so this check also covers a click before any typing.
			if (AddLoginForNotificationTextBox.Text == string.Empty)
				return;
			
			// Entering one's own login only ticks the checkbox, and the checkbox handler makes the
			// server call.
			if (AddLoginForNotificationTextBox.Text == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
			{
				NotificationForMeAtDownloadCheckBox.Checked = true;
				AddLoginForNotificationTextBox.Clear();
				return;
			}
			
			// The text is sent exactly as typed, with no trimming. It stays in the box when the
			// call fails, so it can be corrected.
			if (FileEntry.AddFileNotificationLogin(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, fileId, AddLoginForNotificationTextBox.Text))
			{
				if (WebweaverFileInformation.AllFileEntries.ContainsKey(fileId))
				{
					FileEntry fileEntry = WebweaverFileInformation.AllFileEntries[fileId];			
					
					if (fileEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
					{
					
						// The list box gets the NotificationUser from the cached entry whose login
						// matches the entered text. If none matches, the list box is left
						// unchanged.
						foreach(MideTec.NotificationUser el in fileEntry.DownloadNotificationsList)
						{
							if (el.Login == AddLoginForNotificationTextBox.Text)
							{
								NotifcationLoginsListBox.Items.Add(el);
							}
						}
					}
				}
				
				
				// Setting Sorted to true also sorts the items already present, so the new entry
				// moves into order.
				NotifcationLoginsListBox.Sorted = true;
				AddLoginForNotificationTextBox.Clear();
				ChangesDone = true;
			}
			else
			{
				MessageBox.Show(MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.ErrorAtAddingOfNotificationLogin.Text"),MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.ErrorAtAddingOfNotificationLogin.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Wired to NotificationForMeAtDownloadCheckBox.CheckedChanged in InitializeComponent.
		/// Checking adds the own login on the server and to the list, and unchecking removes it;
		/// when the server call fails, the box is set back.
		/// </summary>
		void NotificationForMeAtUploadCheckBoxCheckedChanged(object sender, EventArgs e)
		{	
			// The event being skipped came from SetForm or from a revert after a failed server call.
			// Clearing the flag and returning keeps that change from being sent again.
			if (checkBoxCheckDone)
			{
				checkBoxCheckDone = false;
				return;
			}
			
			if (NotificationForMeAtDownloadCheckBox.Checked)
			{
				// If the own login is already listed, the server is not called.
				foreach (MideTec.NotificationUser notificationUser in NotifcationLoginsListBox.Items)
				{
					// With the own login already listed, the box stays checked and the server is
					// not called.
					if (notificationUser.Login == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
						return;
				}
			
				// Argument order here is the file id, then the root folder login.
				if (FileEntry.ChangeFileNotification(fileId, Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, true))
				{
					// The own entry is built from the configuration values, not read back from the
					// cache.
					MideTec.NotificationUser notificationUser = new MideTec.NotificationUser();
					notificationUser.Login = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
					notificationUser.FullName = PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
					notificationUser.Role = MideTec.WebweaverConfigurationClass.userRoleId;
					
					
					NotifcationLoginsListBox.Items.Add(notificationUser);
					NotifcationLoginsListBox.Sorted = true;
					ChangesDone = true;
				}
				else
				{
					checkBoxCheckDone = true;
					NotificationForMeAtDownloadCheckBox.Checked = false;
				}
			}
			else
			{
				// The server is called even when the own login is not in the list. After success
				// the first matching item, if any, is removed.
				if (FileEntry.ChangeFileNotification(fileId,Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, false))
				{
					// The loop ends right after the removal, so the changed collection is not
					// enumerated further.
					foreach (MideTec.NotificationUser notificationUser in NotifcationLoginsListBox.Items)
					{
						if (notificationUser.Login == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
						{
							NotifcationLoginsListBox.Items.Remove(notificationUser);
							break;
						}
					}
					
					ChangesDone = true;
				}
				else
				{
					checkBoxCheckDone = true;
					NotificationForMeAtDownloadCheckBox.Checked = true;
				}
			}
		}
		
		/// <summary>
		/// Keeps the delete button in step with the selection. Setting SelectedIndex in SetForm
		/// runs this too.
		/// </summary>
		void NotifcationLoginsListBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			DeleteLoginForModificationButton.Enabled = NotifcationLoginsListBox.SelectedIndex == -1? false : true;
		}
		/// <summary>
		/// Any non-empty text enables the add button, whitespace included.
		/// </summary>
		void AddLoginForNotificationTextBoxTextChanged(object sender, EventArgs e)
		{
			AddNotificationForLoginButton.Enabled = AddLoginForNotificationTextBox.Text != string.Empty;
		}
		


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The form caption and the add button keep these designer texts, since SetForm replaces
		/// only the group titles and the checkbox, OK and delete labels. The delete button starts
		/// disabled until an item is selected.
		/// </summary>
		private void InitializeComponent()
		{
			this.NotificationForMeAtDownloadCheckBox = new System.Windows.Forms.CheckBox();
			this.AddLoginForNotificationTextBox = new System.Windows.Forms.TextBox();
			this.AddNotificationForLoginButton = new System.Windows.Forms.Button();
			this.ExistentNotificationLoginGroupBox = new System.Windows.Forms.GroupBox();
			this.DeleteLoginForModificationButton = new System.Windows.Forms.Button();
			this.NotifcationLoginsListBox = new System.Windows.Forms.ListBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.NewLoginForNotifcationGroupBox = new System.Windows.Forms.GroupBox();
			this.PathTextBox = new System.Windows.Forms.TextBox();
			this.FilePathGroupBox = new System.Windows.Forms.GroupBox();
			this.ExistentNotificationLoginGroupBox.SuspendLayout();
			this.NewLoginForNotifcationGroupBox.SuspendLayout();
			this.FilePathGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// NotificationForMeAtDownloadCheckBox
			// 
			this.NotificationForMeAtDownloadCheckBox.Location = new System.Drawing.Point(15, 62);
			this.NotificationForMeAtDownloadCheckBox.Name = "NotificationForMeAtDownloadCheckBox";
			this.NotificationForMeAtDownloadCheckBox.Size = new System.Drawing.Size(350, 24);
			this.NotificationForMeAtDownloadCheckBox.TabIndex = 1;
			this.NotificationForMeAtDownloadCheckBox.Text = "bei Download benachrichtigen";
			this.NotificationForMeAtDownloadCheckBox.CheckedChanged += new System.EventHandler(this.NotificationForMeAtUploadCheckBoxCheckedChanged);
			this.NotificationForMeAtDownloadCheckBox.UseVisualStyleBackColor = true;
			// 
			// AddLoginForNotificationTextBox
			// 
			this.AddLoginForNotificationTextBox.Location = new System.Drawing.Point(6, 19);
			this.AddLoginForNotificationTextBox.Name = "AddLoginForNotificationTextBox";
			this.AddLoginForNotificationTextBox.Size = new System.Drawing.Size(245, 20);
			this.AddLoginForNotificationTextBox.TabIndex = 0;
			this.AddLoginForNotificationTextBox.TextChanged += new System.EventHandler(this.AddLoginForNotificationTextBoxTextChanged);
			// 
			// AddNotificationForLoginButton
			// 
			this.AddNotificationForLoginButton.Location = new System.Drawing.Point(257, 16);
			this.AddNotificationForLoginButton.Name = "AddNotificationForLoginButton";
			this.AddNotificationForLoginButton.Size = new System.Drawing.Size(96, 23);
			this.AddNotificationForLoginButton.TabIndex = 1;
			this.AddNotificationForLoginButton.Text = "Hinzufügen";
			this.AddNotificationForLoginButton.UseVisualStyleBackColor = true;
			this.AddNotificationForLoginButton.Click += new System.EventHandler(this.AddNotificationForLoginButtonClick);
			// 
			// ExistentNotificationLoginGroupBox
			// 
			this.ExistentNotificationLoginGroupBox.Controls.Add(this.DeleteLoginForModificationButton);
			this.ExistentNotificationLoginGroupBox.Controls.Add(this.NotifcationLoginsListBox);
			this.ExistentNotificationLoginGroupBox.Location = new System.Drawing.Point(12, 92);
			this.ExistentNotificationLoginGroupBox.Name = "ExistentNotificationLoginGroupBox";
			this.ExistentNotificationLoginGroupBox.Size = new System.Drawing.Size(361, 141);
			this.ExistentNotificationLoginGroupBox.TabIndex = 2;
			this.ExistentNotificationLoginGroupBox.TabStop = false;
			this.ExistentNotificationLoginGroupBox.Text = "Benachrichtigungen für";
			// 
			// DeleteLoginForModificationButton
			// 
			this.DeleteLoginForModificationButton.Enabled = false;
			this.DeleteLoginForModificationButton.Location = new System.Drawing.Point(257, 104);
			this.DeleteLoginForModificationButton.Name = "DeleteLoginForModificationButton";
			this.DeleteLoginForModificationButton.Size = new System.Drawing.Size(93, 23);
			this.DeleteLoginForModificationButton.TabIndex = 1;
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
			this.NotifcationLoginsListBox.TabIndex = 0;
			this.NotifcationLoginsListBox.SelectedIndexChanged += new System.EventHandler(this.NotifcationLoginsListBoxSelectedIndexChanged);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(151, 295);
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
			this.NewLoginForNotifcationGroupBox.Location = new System.Drawing.Point(12, 239);
			this.NewLoginForNotifcationGroupBox.Name = "NewLoginForNotifcationGroupBox";
			this.NewLoginForNotifcationGroupBox.Size = new System.Drawing.Size(361, 50);
			this.NewLoginForNotifcationGroupBox.TabIndex = 3;
			this.NewLoginForNotifcationGroupBox.TabStop = false;
			this.NewLoginForNotifcationGroupBox.Text = "Weitere Benachrichtigung hinzufügen";
			// 
			// PathTextBox
			// 
			this.PathTextBox.Location = new System.Drawing.Point(6, 19);
			this.PathTextBox.Name = "PathTextBox";
			this.PathTextBox.ReadOnly = true;
			this.PathTextBox.Size = new System.Drawing.Size(349, 20);
			this.PathTextBox.TabIndex = 0;
			this.PathTextBox.TabStop = false;
			// 
			// FilePathGroupBox
			// 
			this.FilePathGroupBox.Controls.Add(this.PathTextBox);
			this.FilePathGroupBox.Location = new System.Drawing.Point(12, 12);
			this.FilePathGroupBox.Name = "FilePathGroupBox";
			this.FilePathGroupBox.Size = new System.Drawing.Size(361, 44);
			this.FilePathGroupBox.TabIndex = 0;
			this.FilePathGroupBox.TabStop = false;
			this.FilePathGroupBox.Text = "Datei";
			// 
			// FileNotificationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(385, 330);
			this.Controls.Add(this.FilePathGroupBox);
			this.Controls.Add(this.NewLoginForNotifcationGroupBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ExistentNotificationLoginGroupBox);
			this.Controls.Add(this.NotificationForMeAtDownloadCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileNotificationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Benachrichtigungen";
			this.ExistentNotificationLoginGroupBox.ResumeLayout(false);
			this.NewLoginForNotifcationGroupBox.ResumeLayout(false);
			this.NewLoginForNotifcationGroupBox.PerformLayout();
			this.FilePathGroupBox.ResumeLayout(false);
			this.FilePathGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		
	}
}
