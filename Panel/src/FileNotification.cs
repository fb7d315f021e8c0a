/*
 * A modal dialog that shows and edits the list of logins notified when one file is downloaded,
 * including the current user's own notification. After construction, SetForm must be called with a
 * file id: it sets captions from resources and loads users from the matching entry in the panel's
 * shared file list. The add and delete handlers call static FileEntry methods and, on success,
 * rebuild the list box from that shared list, while the check box handler toggles the user's own
 * entry locally. The caller can read ChangesDone after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static PriveTix.ConfigurationClass;
using MideTec;

namespace Panel {
	public class FileNotification : Form {
		/// <summary>
		/// Set after every add or delete attempt that passes the input check, even when the
		/// FileEntry call returns false, and after a successful toggle of the own check box.
		/// </summary>
		public bool ChangesDone { get; set; }

		/// <summary>
		/// One-shot flag set just before the handler reverts the check box itself, so the
		/// CheckedChanged raised by that revert is swallowed instead of calling
		/// ChangeFileNotification again.
		/// </summary>
		private bool checkBoxCheckDone;
		private string fileId;
		private CheckBox NotificationForMeAtDownloadCheckBox;
		private GroupBox NewLoginForNotifcationGroupBox;
		private Button OKButton;
		private ListBox NotifcationLoginsListBox;
		private Button DeleteLoginForModificationButton;
		private GroupBox ExistentNotificationLoginGroupBox;
		private Button AddNotificationForLoginButton;
		private TextBox AddLoginForNotificationTextBox;

		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FileNotification() {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}


		/// <summary>
		/// An entry matches only when both its Id equals the given id and its Login equals the
		/// selected folder login. If several entries match, their users are all appended and the
		/// check box reflects the last one.
		/// </summary>
		public void SetForm(string Id) {
			fileId = Id;

			NotificationForMeAtDownloadCheckBox.Text = WebweaverResources.GetString("Filestorage.FileNotificationForm.NotificationForMeAtDownloadCheckBox.Text");
			ExistentNotificationLoginGroupBox.Text = WebweaverResources.GetString("Filestorage.FileNotificationForm.ExistentNotificationLoginGroupBox.Text");
			NewLoginForNotifcationGroupBox.Text = WebweaverResources.GetString("Filestorage.FileNotificationForm.NewLoginForNotificationGroupBox.Text");
			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			DeleteLoginForModificationButton.Text = WebweaverResources.GetString("Filestorage.FileNotificationForm.DeleteLoginForNotificationButton.Text");


			foreach (FileEntry currentFileEntry in Plugin.PluginClass.PanelForm.FileInformation.allFiles)
				if (currentFileEntry.Id == fileId
				    && currentFileEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin) {
					foreach (NotificationUser currentNotificationUser in
					         currentFileEntry.DownloadNotificationsList)
						NotifcationLoginsListBox.Items.Add(currentNotificationUser);

					// The handler is detached while the stored state is applied, so loading the
					// form does not send a notification change.
					NotificationForMeAtDownloadCheckBox.CheckedChanged -= NotificationForMeAtUploadCheckBoxCheckedChanged;
					NotificationForMeAtDownloadCheckBox.Checked =
						currentFileEntry.OwnerDownloadNotification == 1 ? true : false;
					NotificationForMeAtDownloadCheckBox.CheckedChanged += NotificationForMeAtUploadCheckBoxCheckedChanged;
				}

			// Selecting the first item raises SelectedIndexChanged, which enables the Delete
			// button that starts disabled.
			if (NotifcationLoginsListBox.Items.Count > 0)
				NotifcationLoginsListBox.SelectedIndex = 0;
		}

		void OKButtonClick(object sender, EventArgs e) {
			// Setting DialogResult ends ShowDialog; Mono leaves the owner disabled when a modal form is only hidden.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Hide();
			Close();
			Application.DoEvents();
		}

		void DeleteLoginForModificationButtonClick(object sender, EventArgs e) {
			// An index of -1 means nothing is selected, so only a message is shown.
			if (NotifcationLoginsListBox.SelectedIndex == -1)
				MessageBox.Show(
					WebweaverResources.GetString("Panel.NoLogin.Text"));
			else {
				var currentNotificationUser = (NotificationUser)NotifcationLoginsListBox.SelectedItem;

				if (FileEntry.DeleteFileNotificationLogin(Plugin.PluginClass.PanelForm.SelectedFolderLogin,
				                                          fileId,
				                                          currentNotificationUser.Login)) {
					// The list is rebuilt from the shared file list with the same filter as
					// SetForm, rather than removing the item locally.
					NotifcationLoginsListBox.Items.Clear();

					// Refresh NotificationUsers!
					foreach (FileEntry currentFileEntry in Plugin.PluginClass.PanelForm.FileInformation.allFiles)
						if (currentFileEntry.Id == fileId
						    && currentFileEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin) {
							foreach (NotificationUser currentNotificationUserRefresh in
							         currentFileEntry.DownloadNotificationsList)
								NotifcationLoginsListBox.Items.Add(currentNotificationUserRefresh);
						}
				}

				ChangesDone = true;
			}

			// The button stays enabled whenever items exist, even if the rebuild left none
			// selected; a click then lands in the -1 branch above.
			DeleteLoginForModificationButton.Enabled = NotifcationLoginsListBox.Items.Count == 0 ? false : true;
		}

		void AddNotificationForLoginButtonClick(object sender, EventArgs e) {
			// Only null or empty text is rejected; whitespace is passed on to
			// AddFileNotificationLogin.
			if (string.IsNullOrEmpty(AddLoginForNotificationTextBox.Text))
				MessageBox.Show(
					WebweaverResources.GetString("Panel.NoLoginEntered.Text"));
			else {
				if (FileEntry.AddFileNotificationLogin(Plugin.PluginClass.PanelForm.SelectedFolderLogin,
				                                       fileId,
				                                       AddLoginForNotificationTextBox.Text)) {
					NotifcationLoginsListBox.Items.Clear();

					// Refresh NotificationUsers!
					foreach (FileEntry currentFileEntry in Plugin.PluginClass.PanelForm.FileInformation.allFiles)
						if (currentFileEntry.Id == fileId
						    && currentFileEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin) {
							foreach (NotificationUser currentNotificationUser in
							         currentFileEntry.DownloadNotificationsList)
								NotifcationLoginsListBox.Items.Add(currentNotificationUser);
						}
				}

				// The text box is cleared whether or not the add succeeded.
				AddLoginForNotificationTextBox.Clear();
				ChangesDone = true;
			}
		}

		/// <summary>
		/// Example: the user ticks the box and ChangeFileNotification returns false. The flag is
		/// set and Checked is reset to false, which re-enters this handler; the first branch clears
		/// the flag. The box ends unchecked after one server call.
		/// </summary>
		void NotificationForMeAtUploadCheckBoxCheckedChanged(object sender, EventArgs e) {
			if (checkBoxCheckDone)
				checkBoxCheckDone = false;
			else if (NotificationForMeAtDownloadCheckBox.Checked) {
				// Turn ON file notification as ME
				if (FileEntry.ChangeFileNotification(fileId,
				                                     Plugin.PluginClass.PanelForm.SelectedFolderLogin,
				                                     true)) {
					// The user's own entry is built from configuration values and appended
					// locally, not reloaded from the file list.
					var currentNotificationUser = new NotificationUser();
					currentNotificationUser.Login = WebweaverConfiguration.username;
					currentNotificationUser.FullName = WebweaverConfiguration.userNameInReality;
					currentNotificationUser.Role = WebweaverConfigurationClass.userRoleId;

					NotifcationLoginsListBox.Items.Add(currentNotificationUser);
					ChangesDone = true;
				}
				else {
					checkBoxCheckDone = true;
					NotificationForMeAtDownloadCheckBox.Checked = false;
				}
			}
			else {
				// Turn OFF file notification as ME
				if (FileEntry.ChangeFileNotification(fileId,
				                                     Plugin.PluginClass.PanelForm.SelectedFolderLogin,
				                                     false)) {
					// Only the first item whose Login equals the configured username is removed.
					// The break ends enumeration right after the collection changes.
					foreach (NotificationUser currentNotificationUser in NotifcationLoginsListBox.Items)
						if (currentNotificationUser.Login == WebweaverConfiguration.username) {
							// It has to be found else something is rally wrong...
							NotifcationLoginsListBox.Items.Remove(currentNotificationUser);

							break;
						}

					ChangesDone = true;
				}
				else {
					checkBoxCheckDone = true;
					NotificationForMeAtDownloadCheckBox.Checked = true;
				}
			}
		}

		/// <summary>
		/// Delete is usable only while an item is selected; clearing the list yields -1 and
		/// disables it.
		/// </summary>
		void NotifcationLoginsListBoxSelectedIndexChanged(object sender, EventArgs e) {
			DeleteLoginForModificationButton.Enabled = NotifcationLoginsListBox.SelectedIndex == -1 ? false : true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Components are disposed only on an explicit Dispose, not from a finalizer.
			if (disposing) {
				if (components != null) {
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
			NotificationForMeAtDownloadCheckBox = new CheckBox();
			AddLoginForNotificationTextBox = new TextBox();
			AddNotificationForLoginButton = new Button();
			ExistentNotificationLoginGroupBox = new GroupBox();
			DeleteLoginForModificationButton = new Button();
			NotifcationLoginsListBox = new ListBox();
			OKButton = new Button();
			NewLoginForNotifcationGroupBox = new GroupBox();
			ExistentNotificationLoginGroupBox.SuspendLayout();
			NewLoginForNotifcationGroupBox.SuspendLayout();
			SuspendLayout();
			//
			// NotificationForMeAtDownloadCheckBox
			//
			NotificationForMeAtDownloadCheckBox.Location = new Point(12, 12);
			NotificationForMeAtDownloadCheckBox.Name = "NotificationForMeAtDownloadCheckBox";
			NotificationForMeAtDownloadCheckBox.Size = new Size(350, 24);
			NotificationForMeAtDownloadCheckBox.TabIndex = 0;
			NotificationForMeAtDownloadCheckBox.Text = "bei Download benachrichtigen";
			NotificationForMeAtDownloadCheckBox.UseVisualStyleBackColor = true;
			NotificationForMeAtDownloadCheckBox.CheckedChanged += NotificationForMeAtUploadCheckBoxCheckedChanged;
			//
			// AddLoginForNotificationTextBox
			//
			AddLoginForNotificationTextBox.Location = new Point(6, 19);
			AddLoginForNotificationTextBox.Name = "AddLoginForNotificationTextBox";
			AddLoginForNotificationTextBox.Size = new Size(245, 20);
			AddLoginForNotificationTextBox.TabIndex = 1;
			//
			// AddNotificationForLoginButton
			//
			AddNotificationForLoginButton.Location = new Point(257, 16);
			AddNotificationForLoginButton.Name = "AddNotificationForLoginButton";
			AddNotificationForLoginButton.Size = new Size(96, 23);
			AddNotificationForLoginButton.TabIndex = 2;
			AddNotificationForLoginButton.Text = "Hinzufügen";
			AddNotificationForLoginButton.UseVisualStyleBackColor = true;
			AddNotificationForLoginButton.Click += AddNotificationForLoginButtonClick;
			//
			// ExistentNotificationLoginGroupBox
			//
			ExistentNotificationLoginGroupBox.Controls.Add(DeleteLoginForModificationButton);
			ExistentNotificationLoginGroupBox.Controls.Add(NotifcationLoginsListBox);
			ExistentNotificationLoginGroupBox.Location = new Point(12, 42);
			ExistentNotificationLoginGroupBox.Name = "ExistentNotificationLoginGroupBox";
			ExistentNotificationLoginGroupBox.Size = new Size(361, 141);
			ExistentNotificationLoginGroupBox.TabIndex = 3;
			ExistentNotificationLoginGroupBox.TabStop = false;
			ExistentNotificationLoginGroupBox.Text = "Benachrichtigungen für";
			//
			// DeleteLoginForModificationButton
			//
			DeleteLoginForModificationButton.Enabled = false;
			DeleteLoginForModificationButton.Location = new Point(257, 104);
			DeleteLoginForModificationButton.Name = "DeleteLoginForModificationButton";
			DeleteLoginForModificationButton.Size = new Size(93, 23);
			DeleteLoginForModificationButton.TabIndex = 4;
			DeleteLoginForModificationButton.Text = "Entfernen";
			DeleteLoginForModificationButton.UseVisualStyleBackColor = true;
			DeleteLoginForModificationButton.Click += DeleteLoginForModificationButtonClick;
			//
			// NotifcationLoginsListBox
			//
			NotifcationLoginsListBox.FormattingEnabled = true;
			NotifcationLoginsListBox.Location = new Point(6, 19);
			NotifcationLoginsListBox.Name = "NotifcationLoginsListBox";
			NotifcationLoginsListBox.Size = new Size(245, 108);
			NotifcationLoginsListBox.TabIndex = 3;
			NotifcationLoginsListBox.SelectedIndexChanged += NotifcationLoginsListBoxSelectedIndexChanged;
			//
			// OKButton
			//
			OKButton.Location = new Point(152, 257);
			OKButton.Name = "OKButton";
			OKButton.Size = new Size(75, 23);
			OKButton.TabIndex = 4;
			OKButton.Text = "OK";
			OKButton.UseVisualStyleBackColor = true;
			OKButton.Click += OKButtonClick;
			//
			// NewLoginForNotifcationGroupBox
			//
			NewLoginForNotifcationGroupBox.Controls.Add(AddLoginForNotificationTextBox);
			NewLoginForNotifcationGroupBox.Controls.Add(AddNotificationForLoginButton);
			NewLoginForNotifcationGroupBox.Location = new Point(12, 189);
			NewLoginForNotifcationGroupBox.Name = "NewLoginForNotifcationGroupBox";
			NewLoginForNotifcationGroupBox.Size = new Size(361, 50);
			NewLoginForNotifcationGroupBox.TabIndex = 5;
			NewLoginForNotifcationGroupBox.TabStop = false;
			NewLoginForNotifcationGroupBox.Text = "Weitere Benachrichtigung hinzufügen";
			//
			// FileNotificationForm
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(385, 292);
			Controls.Add(NewLoginForNotifcationGroupBox);
			Controls.Add(OKButton);
			Controls.Add(ExistentNotificationLoginGroupBox);
			Controls.Add(NotificationForMeAtDownloadCheckBox);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FileNotificationForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Benachrichtigungen";
			ExistentNotificationLoginGroupBox.ResumeLayout(false);
			NewLoginForNotifcationGroupBox.ResumeLayout(false);
			NewLoginForNotifcationGroupBox.PerformLayout();
			ResumeLayout(false);
		}
	}
}
