/*
 * Shows and edits the upload notification list for the root folder selected in the main
 * file-storage form. SetForm must run after construction and before the dialog is shown: it sets
 * the localized captions, fills the list from the shared notification dictionary and shows the
 * folder name. Each handler then calls the server-side helper first and changes the list only when
 * that call returns true. The checkbox handler and the delete handler share the checkBoxCheckDone
 * flag, and every change that succeeds sets ChangesDone for the caller to read after the dialog
 * closes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;

using static PriveTix.ConfigurationClass;
using MideTec;

namespace Filestorage
{
	public class RootFolderNotification
		:Form
	{
        /// <summary>
        /// One-shot flag. It is set just before a handler reverts the checkbox in code, so the
        /// CheckedChanged event that this raises returns at once and clears the flag instead of
        /// calling the server again.
        /// </summary>
        private bool checkBoxCheckDone { get; set; }
        /// <summary>
        /// SetForm sets this to an empty string and nothing else here assigns it; it is passed as
        /// the first argument of every ChangeFolderNotification call.
        /// </summary>
        private string folderId { get; set; }
        private string filestorageLogin { get; set; }
        /// <summary>
        /// Set to true after each add, removal or own-notification toggle and never reset here.
        /// </summary>
        public bool ChangesDone { get; set; }
		
        #region Init

        public RootFolderNotification()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The login selects the entry in AllNotificationsDictionary whose NotificationList fills
        /// the list box; if there is no such key, the list stays empty.
        /// </summary>
        public void SetForm(string login)
        {
            folderId = String.Empty;
            filestorageLogin = login;

            FolderPathGroupBox.Text =
                WebweaverResources.GetString("Filestorage.RootFolderNotificationForm.FilestoragePathGroupBox.Text");
            NotificationForMeAtUploadCheckBox.Text =
                WebweaverResources.GetString("Filestorage.FolderNotificationForm.NotificationForMeAtUploadCheckBox.Text");
            ExistentNotificationLoginGroupBox.Text =
                WebweaverResources.GetString("Filestorage.FolderNotificationForm.ExistentNotificationLoginGroupBox.Text");
            NewLoginForNotifcationGroupBox.Text =
                WebweaverResources.GetString("Filestorage.FolderNotificationForm.NewLoginForNotificationGroupBox.Text");
            OKButton.Text =
                WebweaverResources.GetString("OKButton.Text");
            DeleteLoginForModificationButton.Text =
                WebweaverResources.GetString(
                    "Filestorage.FolderNotificationForm.DeleteLoginForNotificationButton.Text");

            Dictionary<string, RootNotification> allNotificationsDictionary =
                Plugin.PluginClass.GetFileStorageForm().FileInformation.AllNotificationsDictionary;

            if (allNotificationsDictionary.ContainsKey(filestorageLogin))
            {
                RootNotification rootNotification = allNotificationsDictionary[filestorageLogin];

                foreach (NotificationUser loginName in rootNotification.NotificationList)
                {
                    NotifcationLoginsListBox.Items.Add(loginName);

                    if (loginName.Login == WebweaverConfiguration.username)
                    {
                        NotificationForMeAtUploadCheckBox.Checked = true;
                    }
                }

                // The reply keeps the own notification apart from the listed logins; the flag
                // keeps the handler from asking the server again.
                if (rootNotification.UploadNotificationForMe && !NotificationForMeAtUploadCheckBox.Checked)
                {
                    checkBoxCheckDone = true;
                    NotificationForMeAtUploadCheckBox.Checked = true;
                }
            }

            // Turning Sorted on sorts the items already added. Selecting index 0 when there is at
            // least one item raises SelectedIndexChanged, which enables the delete button; with
            // zero items the index is -1 and the button stays disabled.
            NotifcationLoginsListBox.Sorted = true;
            NotifcationLoginsListBox.SelectedIndex = NotifcationLoginsListBox.Items.Count > 0 ? 0 : -1;

            FolderData folder;
            // The path box is filled only when the selected root login is a key of
            // RootNodesDictionary; otherwise it stays blank. For example, folder "Projects" under
            // login "team" shows "Projects (team)".
            if (Plugin.PluginClass.GetFileStorageForm().FileInformation.RootNodesDictionary.
                ContainsKey(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin))
            {
                folder = Plugin.PluginClass.GetFileStorageForm().FileInformation.RootNodesDictionary[Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin];

                PathTextBox.Text = folder.FolderName + " (" + Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin + ")";
            }
        }

        #endregion

        #region Events

        #region Forms Events

        #region Forms Events

        private void OKButtonClick(object sender, EventArgs e)
        {
            Hide();
            Close();
            // Processes pending window messages before the handler returns.
            Application.DoEvents();
        }

        #endregion Forms Events

        #region Notification Functions

        /// <summary>
        /// Removes the selected login from the folder's notifications. The user's own entry is not
        /// deleted here: unchecking the checkbox lets its handler make the server call and remove
        /// the entry.
        /// </summary>
        private void DeleteLoginForModificationButtonClick(object sender, EventArgs e)
        {
            if (NotifcationLoginsListBox.SelectedIndex == -1)
            {
                return;
            }

            NotificationUser notification = (NotificationUser)NotifcationLoginsListBox.SelectedItem;
            string login = notification.Login;
            // The index is kept from before the server call and is used for RemoveAt if the call
            // succeeds.
            int selectedIndex = NotifcationLoginsListBox.SelectedIndex;

            if (login == WebweaverConfiguration.username)
            {
                NotificationForMeAtUploadCheckBox.Checked = false;
                return;
            }

            if (FolderEntry.DeleteFolderNotificationLogin(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, login))
            {
                NotifcationLoginsListBox.Items.RemoveAt(selectedIndex);
                NotifcationLoginsListBox.Sorted = true;
            }

            // ChangesDone is set even if DeleteFolderNotificationLogin returned false, because
            // only the own-login branch returns early.
            DeleteLoginForModificationButton.Enabled = NotifcationLoginsListBox.Items.Count != 0;

            ChangesDone = true;
        }

        /// <summary>
        /// On success the list is rebuilt from every dictionary value whose Login equals the
        /// dialog's login, so it shows what the shared dictionary holds after the call. On failure
        /// an error box is shown and the typed text is kept.
        /// </summary>
        private void AddNotificationForLoginButtonClick(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(AddLoginForNotificationTextBox.Text))
            {
                return;
            }

            if (WebweaverFileInformation.AddNotificationLogin(
                Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin,
                AddLoginForNotificationTextBox.Text))
            {
                NotifcationLoginsListBox.Items.Clear();

                foreach (RootNotification rootNotification in
                    Plugin.PluginClass.GetFileStorageForm().FileInformation.AllNotificationsDictionary.Values)
                {
                    if (rootNotification.Login == filestorageLogin)
                    {
                        foreach (NotificationUser nameLogin in rootNotification.NotificationList)
                        {
                            NotifcationLoginsListBox.Items.Add(nameLogin);
                        }
                    }
                }

                NotifcationLoginsListBox.Sorted = true;

                AddLoginForNotificationTextBox.Clear();

                ChangesDone = true;
            }
            else
            {
                MessageBox.Show(
                    WebweaverResources.GetString("Filestorage.FileNotificationForm.ErrorAtAddingOfNotificationLogin.Text"),
                    WebweaverResources.GetString("Filestorage.FileNotificationForm.ErrorAtAddingOfNotificationLogin.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddLoginForNotificationTextBoxTextChanged(object sender, EventArgs e)
        {
            // The designer starts this button disabled; it is enabled only while the text box is
            // not empty.
            AddNotificationForLoginButton.Enabled = !String.IsNullOrEmpty(AddLoginForNotificationTextBox.Text);
        }

        /// <summary>
        /// When checked: returns with no server call if the user's login is already listed;
        /// otherwise it asks the server to turn notification on and, on success, adds an entry
        /// built from the configuration values. When unchecked: it asks the server to turn
        /// notification off and removes the first matching entry. If either call fails, the box is
        /// reverted through checkBoxCheckDone.
        /// </summary>
        private void NotificationForMeAtUploadCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCheckDone)
            {
                checkBoxCheckDone = false;
                return;
            }

            if (NotificationForMeAtUploadCheckBox.Checked)
            {
                foreach (NotificationUser notificationUser in NotifcationLoginsListBox.Items)
                {
                    if (notificationUser.Login == WebweaverConfiguration.username)
                    {
                        return;
                    }
                }

                if (FolderEntry.ChangeFolderNotification(folderId, Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, true))
                {
                    NotificationUser nameLoginAtNotification = new NotificationUser();
                    nameLoginAtNotification.Login = WebweaverConfiguration.username;
                    nameLoginAtNotification.FullName = WebweaverConfiguration.userNameInReality;
                    nameLoginAtNotification.Role = WebweaverConfigurationClass.userRoleId;

                    // Sorted is already on, so the new entry is placed in sorted order.
                    NotifcationLoginsListBox.Items.Add(nameLoginAtNotification);

                    ChangesDone = true;
                }
                else
                {
                    checkBoxCheckDone = true;
                    NotificationForMeAtUploadCheckBox.Checked = false;
                }

                return;
            }

            if (FolderEntry.ChangeFolderNotification(folderId, Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, false))
            {
                foreach (NotificationUser notificationUser in NotifcationLoginsListBox.Items)
                {
                    if (notificationUser.Login == WebweaverConfiguration.username)
                    {
                        NotifcationLoginsListBox.Items.Remove(notificationUser);
                        // Leaves the loop right after the removal, so the enumeration does not go
                        // on over a collection that has just changed.
                        break;
                    }
                }
                ChangesDone = true;
            }
            else
            {
                checkBoxCheckDone = true;
                NotificationForMeAtUploadCheckBox.Checked = true;
            }
        }

        #endregion Notification Functions

        private void NotifcationLoginsListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Follows the selection: the button is enabled only while an item is selected, that
            // is, while the index is not -1.
            DeleteLoginForModificationButton.Enabled = NotifcationLoginsListBox.SelectedIndex != -1;
        }

        #endregion Form Client Events

        #endregion Events

        #region Code im InitializeComponent-Bereich

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. The German captions set here are replaced by resource
        /// strings in SetForm, and both the add and delete buttons start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.NotificationForMeAtUploadCheckBox = new System.Windows.Forms.CheckBox();
            this.AddLoginForNotificationTextBox = new System.Windows.Forms.TextBox();
            this.AddNotificationForLoginButton = new System.Windows.Forms.Button();
            this.ExistentNotificationLoginGroupBox = new System.Windows.Forms.GroupBox();
            this.DeleteLoginForModificationButton = new System.Windows.Forms.Button();
            this.NotifcationLoginsListBox = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.NewLoginForNotifcationGroupBox = new System.Windows.Forms.GroupBox();
            this.FolderPathGroupBox = new System.Windows.Forms.GroupBox();
            this.PathTextBox = new System.Windows.Forms.TextBox();
            this.ExistentNotificationLoginGroupBox.SuspendLayout();
            this.NewLoginForNotifcationGroupBox.SuspendLayout();
            this.FolderPathGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // NotificationForMeAtUploadCheckBox
            // 
            this.NotificationForMeAtUploadCheckBox.Location = new System.Drawing.Point(12, 62);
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
            this.AddLoginForNotificationTextBox.TextChanged += new System.EventHandler(this.AddLoginForNotificationTextBoxTextChanged);
            // 
            // AddNotificationForLoginButton
            // 
            this.AddNotificationForLoginButton.Enabled = false;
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
            this.ExistentNotificationLoginGroupBox.Location = new System.Drawing.Point(12, 88);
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
            this.OKButton.Location = new System.Drawing.Point(154, 291);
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
            this.NewLoginForNotifcationGroupBox.Location = new System.Drawing.Point(12, 235);
            this.NewLoginForNotifcationGroupBox.Name = "NewLoginForNotifcationGroupBox";
            this.NewLoginForNotifcationGroupBox.Size = new System.Drawing.Size(361, 50);
            this.NewLoginForNotifcationGroupBox.TabIndex = 5;
            this.NewLoginForNotifcationGroupBox.TabStop = false;
            this.NewLoginForNotifcationGroupBox.Text = "Weitere Benachrichtigung hinzufügen";
            // 
            // FolderPathGroupBox
            // 
            this.FolderPathGroupBox.Controls.Add(this.PathTextBox);
            this.FolderPathGroupBox.Location = new System.Drawing.Point(12, 12);
            this.FolderPathGroupBox.Name = "FolderPathGroupBox";
            this.FolderPathGroupBox.Size = new System.Drawing.Size(361, 44);
            this.FolderPathGroupBox.TabIndex = 6;
            this.FolderPathGroupBox.TabStop = false;
            this.FolderPathGroupBox.Text = "Ordner";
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
            // RootFolderNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 326);
            this.Controls.Add(this.FolderPathGroupBox);
            this.Controls.Add(this.NewLoginForNotifcationGroupBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ExistentNotificationLoginGroupBox);
            this.Controls.Add(this.NotificationForMeAtUploadCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RootFolderNotification";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Benachrichtigungen";
            this.ExistentNotificationLoginGroupBox.ResumeLayout(false);
            this.NewLoginForNotifcationGroupBox.ResumeLayout(false);
            this.NewLoginForNotifcationGroupBox.PerformLayout();
            this.FolderPathGroupBox.ResumeLayout(false);
            this.FolderPathGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Code im InitializeComponent-Bereich

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox FolderPathGroupBox;
        private TextBox PathTextBox;
        private GroupBox NewLoginForNotifcationGroupBox;
        private Button OKButton;
        private ListBox NotifcationLoginsListBox;
        private Button DeleteLoginForModificationButton;
        private GroupBox ExistentNotificationLoginGroupBox;
        private Button AddNotificationForLoginButton;
        private TextBox AddLoginForNotificationTextBox;
        private CheckBox NotificationForMeAtUploadCheckBox;
	}
}
