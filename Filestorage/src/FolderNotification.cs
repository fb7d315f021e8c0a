/*
 * Shows and edits the upload notification settings of one folder in a fixed-size dialog. A caller
 * must call one of the SetForm overloads before the dialog is used. SetForm reads the folder's
 * cached FolderEntry, lists the logins to be notified, sets the own-notification check box and
 * builds a readable path. Each handler then sends one change to the server through FolderEntry's
 * static methods and updates the list only when that call returns true. The current user's own
 * notification always goes through the check box, and ChangesDone is only ever set true, never
 * reset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Filestorage
{
    /// <summary>
    /// Derives from Form. InitializeComponent places the controls with default captions, and
    /// SetForm replaces those captions with resource strings.
    /// </summary>
    public class FolderNotification : Form
    {
        #region Window style
        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check finds it null unless
            // other code sets it.
            if (disposing)
            {
                if (components != null)
                {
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
            // FolderNotificationForm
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
            this.Name = "FolderNotificationForm";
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
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox FolderPathGroupBox;
        private System.Windows.Forms.TextBox PathTextBox;
        private System.Windows.Forms.GroupBox NewLoginForNotifcationGroupBox;
        private System.Windows.Forms.Button OKButton;
        /// <summary>
        /// Holds MideTec.NotificationUser objects, not strings. The handlers cast SelectedItem back
        /// and compare each item's Login.
        /// </summary>
        private System.Windows.Forms.ListBox NotifcationLoginsListBox;
        private System.Windows.Forms.Button DeleteLoginForModificationButton;
        private System.Windows.Forms.GroupBox ExistentNotificationLoginGroupBox;
        private System.Windows.Forms.Button AddNotificationForLoginButton;
        private System.Windows.Forms.TextBox AddLoginForNotificationTextBox;
        private System.Windows.Forms.CheckBox NotificationForMeAtUploadCheckBox;
        #endregion

        /// <summary>
        /// Set just before the code changes the check box's Checked value itself, so the
        /// CheckedChanged event that follows is swallowed instead of calling the server. The
        /// handler clears it.
        /// </summary>
        private bool checkBoxCheckDone { get; set; }
        /// <summary>
        /// Id of the shown folder, set by SetForm. Every server call in the handlers passes it, so
        /// a handler run before SetForm passes null.
        /// </summary>
        private string folderId { get; set; }
        private string filestorageLogin { get; set; }

        /// <summary>
        /// Set to true by the handlers after a change and never reset in this class.
        /// </summary>
        public bool ChangesDone { get; set; }

        public FolderNotification()
        {
            InitializeComponent();
        }

        #region public methodes
        public void SetForm(string id)
        {
            this.folderId = id;
            // Replaces the designer captions with localized strings. The same six lines appear in
            // the other overload.
            this.FolderPathGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.FolderPathGroupBox.Text");
            this.NotificationForMeAtUploadCheckBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.NotificationForMeAtUploadCheckBox.Text");
            this.ExistentNotificationLoginGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.ExistentNotificationLoginGroupBox.Text");
            this.NewLoginForNotifcationGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.NewLoginForNotificationGroupBox.Text");
            this.OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
            this.DeleteLoginForModificationButton.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.DeleteLoginForNotificationButton.Text");
            
            // If the id is not cached, or the entry belongs to a login other than the selected
            // root folder's, the list, check box and path stay empty and only the selection step
            // at the end runs.
            if (WebweaverFileInformation.AllFolderEntries.ContainsKey(id))
            {
                FolderEntry folderEntry = WebweaverFileInformation.AllFolderEntries[this.folderId];
                if (folderEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
                {
                    foreach (MideTec.NotificationUser notificationUser in folderEntry.UploadNotificationsList)
                        this.NotifcationLoginsListBox.Items.Add(notificationUser);
                    // Setting Sorted after the loop sorts the items just added by their displayed
                    // text. From then on, Add inserts items in order, so the handlers' later
                    // Sorted = true calls keep that order.
                    this.NotifcationLoginsListBox.Sorted = true;
                    // Setting Checked raises CheckedChanged. The reply keeps the own notification
                    // apart from the listed logins; the flag keeps the handler from asking the
                    // server again.
                    this.checkBoxCheckDone = folderEntry.OwnerUploadNotification != this.NotificationForMeAtUploadCheckBox.Checked;
                    this.NotificationForMeAtUploadCheckBox.Checked = folderEntry.OwnerUploadNotification;

                    string tmpString = string.Empty;
                    // Drops the first '/'-separated segment of the id and keeps, of each later
                    // segment, the text after its first comma; for "a/b,c/d,e" this gives "/c/e".
                    // A segment without a comma is kept whole, because IndexOf returns -1 and
                    // Substring(0) follows. An id with no '/' gives an empty string, shown as "/".
                    string[] folders = folderEntry.Id.Split('/');
                    for (int i = 1; i < folders.Length; i++)
                        tmpString += "/" + folders[i].Substring(folders[i].IndexOf(",") + 1);
                    if (string.IsNullOrEmpty(tmpString))
                        tmpString = "/";
                    this.PathTextBox.Text = tmpString;
                }
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which enables the delete button
            // when a first item exists.
            this.NotifcationLoginsListBox.SelectedIndex = (this.NotifcationLoginsListBox.Items.Count > 0) ? 0 : -1;
        }

        /// <summary>
        /// With writeRightMode true, the add section is disabled and the rest repeats
        /// SetForm(string) step for step, so a change to one copy needs the same change in the
        /// other. With false, the call simply delegates.
        /// </summary>
        public void SetForm(string folderID, bool writeRightMode)
        {
            if (writeRightMode)
            {
                this.AddLoginForNotificationTextBox.Enabled = false;
                this.NewLoginForNotifcationGroupBox.Enabled = false;

                this.folderId = folderID;
                this.FolderPathGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.FolderPathGroupBox.Text");
                this.NotificationForMeAtUploadCheckBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.NotificationForMeAtUploadCheckBox.Text");
                this.ExistentNotificationLoginGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.ExistentNotificationLoginGroupBox.Text");
                this.NewLoginForNotifcationGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.NewLoginForNotificationGroupBox.Text");
                this.OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
                this.DeleteLoginForModificationButton.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderNotificationForm.DeleteLoginForNotificationButton.Text");
            
                if (WebweaverFileInformation.AllFolderEntries.ContainsKey(folderID))
                {
                    FolderEntry folderEntry = WebweaverFileInformation.AllFolderEntries[folderID];
                    if (folderEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
                    {
                        foreach (MideTec.NotificationUser notificationUser in folderEntry.UploadNotificationsList)
                            this.NotifcationLoginsListBox.Items.Add(notificationUser);
                        this.NotifcationLoginsListBox.Sorted = true;
                        // The flag is set only when the assignment below really changes Checked.
                        // If it stayed set without an event, it would swallow the user's first
                        // click on the box.
                        this.checkBoxCheckDone = folderEntry.OwnerUploadNotification != this.NotificationForMeAtUploadCheckBox.Checked;
                        this.NotificationForMeAtUploadCheckBox.Checked = folderEntry.OwnerUploadNotification;

                        string tmpString = string.Empty;
                        string[] folders = folderEntry.Id.Split('/');
                        for (int i = 1; i < folders.Length; i++)
                            tmpString += "/" + folders[i].Substring(folders[i].IndexOf(",") + 1);
                        if (tmpString == string.Empty)
                            tmpString = "/";
                        this.PathTextBox.Text = tmpString;
                    }
                }
                this.NotifcationLoginsListBox.SelectedIndex = (this.NotifcationLoginsListBox.Items.Count > 0) ? 0 : -1;
            }
            else
                this.SetForm(folderID);
        }
        #endregion

        #region SelectionEvents
        void OKButtonClick(object sender, EventArgs e)
        {
            // Hides and closes the dialog, then processes pending window messages before
            // returning.
            this.Hide();
            Close();
            Application.DoEvents();
        }

        void DeleteLoginForModificationButtonClick(object sender, System.EventArgs e)
        {
            // An index of -1 means nothing is selected, so there is nothing to delete.
            if (this.NotifcationLoginsListBox.SelectedIndex == -1)
                return;
            MideTec.NotificationUser deleteUser = (MideTec.NotificationUser)this.NotifcationLoginsListBox.SelectedItem;
            string deleteUsername = deleteUser.Login;
            int deleteIndex = this.NotifcationLoginsListBox.SelectedIndex;

            // The user's own entry is removed through the check box: unchecking it raises
            // CheckedChanged, whose handler calls the server, removes the entry and sets
            // ChangesDone. If the box is already unchecked, no event fires and nothing changes.
            if (deleteUsername == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
            {
                this.NotificationForMeAtUploadCheckBox.Checked = false;
                return;
            }
            else if (FolderEntry.DeleteFolderNotificationLogin(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, this.folderId, deleteUsername))
            {
                // Removes the item by the index taken before the call, and only when the server
                // call, which takes the root folder login before the folder id, returns true.
                this.NotifcationLoginsListBox.Items.RemoveAt(deleteIndex);
                this.NotifcationLoginsListBox.Sorted = true;
            }
            // This checks the item count, not the selection. After RemoveAt the button can stay
            // enabled with nothing selected, and a click then stops at the -1 check above.
            this.DeleteLoginForModificationButton.Enabled = this.NotifcationLoginsListBox.Items.Count == 0 ? false : true;
            // ChangesDone is set here whether or not the server call returned true.
            this.ChangesDone = true;
        }

        void AddNotificationForLoginButtonClick(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(this.AddLoginForNotificationTextBox.Text))
                return;
            // Typing the current user's own login checks the box instead, so the own notification
            // goes through CheckedChanged. Clear then raises TextChanged, which disables the add
            // button.
            if (this.AddLoginForNotificationTextBox.Text == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
            {
                this.NotificationForMeAtUploadCheckBox.Checked = true;
                this.AddLoginForNotificationTextBox.Clear();
                return;
            }
            else if (FolderEntry.AddFolderNotificationLogin(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, this.folderId, this.AddLoginForNotificationTextBox.Text))
            {
                // The list is filled from the cached entries, not from the typed text. Only
                // NotificationUser objects in the matching entry's UploadNotificationsList whose
                // Login equals the text are added, so nothing appears if the cache lacks that
                // login.
                foreach (FolderEntry fe in WebweaverFileInformation.AllFolderEntries.Values)
                {
                    if (fe.Id == this.folderId && fe.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
                    {
                        foreach (MideTec.NotificationUser notificationUser in fe.UploadNotificationsList)
                        {
                            if (notificationUser.Login == AddLoginForNotificationTextBox.Text)
                                this.NotifcationLoginsListBox.Items.Add(notificationUser);
                        }
                    }
                }
                this.NotifcationLoginsListBox.Sorted = true;
                this.AddLoginForNotificationTextBox.Clear();
                this.ChangesDone = true;
            }
            else
            {
                // On a false return the text box keeps its text, so the login can be corrected and
                // added again.
                MessageBox.Show(MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.ErrorAtAddingOfNotificationLogin.Text"),
                    MideTec.WebweaverResources.GetString("Filestorage.FileNotificationForm.ErrorAtAddingOfNotificationLogin.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void AddLoginForNotificationTextBoxTextChanged(object sender, System.EventArgs e)
        {
            // Keeps the add button usable only while the text box holds text.
            this.AddNotificationForLoginButton.Enabled = string.IsNullOrEmpty(this.AddLoginForNotificationTextBox.Text) ? false : true;
        }

        void NotificationForMeAtUploadCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // SetForm, and reverting Checked after a failed server call, raise CheckedChanged. This
            // flag makes that call return without a server request, and it is cleared there so the
            // next real click is handled.
            if (this.checkBoxCheckDone)
            {
                this.checkBoxCheckDone = false;
                return;
            }
            // When checking, if the own login is already listed, the handler returns without a
            // server call and without setting ChangesDone.
            if (this.NotificationForMeAtUploadCheckBox.Checked)
            {
                foreach (MideTec.NotificationUser user in this.NotifcationLoginsListBox.Items)
                {
                    if (user.Login == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
                        return;
                }
                // ChangeFolderNotification takes the folder id first and the root folder login
                // second, the reverse of the add and delete calls.
                if (FolderEntry.ChangeFolderNotification(this.folderId, Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, true))
                {
                    // The own entry is built from configuration values rather than read back from
                    // the server.
                    MideTec.NotificationUser user = new MideTec.NotificationUser();
                    user.Login = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                    user.FullName = PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
                    user.Role = MideTec.WebweaverConfigurationClass.userRoleId;
                    this.NotifcationLoginsListBox.Items.Add(user);
                    this.ChangesDone = true;
                }
                else
                {
                    this.checkBoxCheckDone = true;
                    this.NotificationForMeAtUploadCheckBox.Checked = false;
                }
            }
            else
            {
                if (FolderEntry.ChangeFolderNotification(this.folderId, Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, false))
                {
                    // Removes only the first list item with the own login. The break leaves the
                    // loop right after Remove, so enumeration does not continue over the changed
                    // collection.
                    foreach (MideTec.NotificationUser user in this.NotifcationLoginsListBox.Items)
                    {
                        if (user.Login == PriveTix.ConfigurationClass.WebweaverConfiguration.username)
                        {
                            this.NotifcationLoginsListBox.Items.Remove(user);
                            break;
                        }
                    }
                    this.ChangesDone = true;
                }
                else
                {
                    this.checkBoxCheckDone = true;
                    NotificationForMeAtUploadCheckBox.Checked = true;
                }
            }
        }

        void NotifcationLoginsListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // The delete button follows the selection here, whereas
            // DeleteLoginForModificationButtonClick sets it from the item count.
            this.DeleteLoginForModificationButton.Enabled = (this.NotifcationLoginsListBox.SelectedIndex == -1) ? false : true;
        }
        #endregion
    }
}
