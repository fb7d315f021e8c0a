/*
 * Shows and edits who is notified when one stored file is downloaded. SetForm must be called after
 * construction: it stores the file id, loads localized captions, and fills the list from the
 * shared AllFiles collection with entries whose Id and Login match the selected folder login. The
 * add and delete buttons call static FileEntryClass methods and then rebuild the list from that
 * same collection. The checkbox toggles the current user's own notification and edits the list
 * locally. ChangesDone records that one of these actions ran.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Plugin;
using Webweaver;

namespace Panel
{
    public class FileNotificationForm : Form
    {
        /// <summary>
        /// Id of the file being edited. SetForm sets it and every FileEntryClass call passes it, so
        /// the handlers assume SetForm ran first.
        /// </summary>
        private string FileId;

        private CheckBox NotificationForMeAtDownloadCheckBox;
        /// <summary>
        /// Guard flag for the checkbox handler. Code sets it to true just before it changes the
        /// checkbox itself, so the CheckedChanged event that follows is swallowed instead of
        /// sending another change request.
        /// </summary>
        private bool CheckBoxCheckDone = false;
        private GroupBox NewLoginForNotifcationGroupBox;
        private Button OKButton;
        private ListBox NotifcationLoginsListBox;
        private Button DeleteLoginForModificationButton;
        private GroupBox ExistentNotificationLoginGroupBox;
        private Button AddNotificationForLoginButton;
        private TextBox AddLoginForNotificationTextBox;

        /// <summary>
        /// Public so code outside the form can read it after the dialog closes. The add, delete and
        /// checkbox handlers set it to true.
        /// </summary>
        public bool ChangesDone = false;

        private System.ComponentModel.IContainer components = null;

        public FileNotificationForm()
        {
            InitializeComponent();
        }

        public void SetForm(string Id)
        {
            FileId = Id;

            // Captions are looked up by key. The designer's German texts remain only on controls
            // not relabelled here, such as the add button and the window title.
            WebweaverResourcesClass wrc = new WebweaverResourcesClass(typeof(FileNotificationForm));

            NotificationForMeAtDownloadCheckBox.Text = wrc.GetString("Filestorage.FileNotificationForm.NotificationForMeAtDownloadCheckBox.Text");
            ExistentNotificationLoginGroupBox.Text = wrc.GetString("Filestorage.FileNotificationForm.ExistentNotificationLoginGroupBox.Text");
            NewLoginForNotifcationGroupBox.Text = wrc.GetString("Filestorage.FileNotificationForm.NewLoginForNotificationGroupBox.Text");
            OKButton.Text = wrc.GetString("OKButton.Text");
            DeleteLoginForModificationButton.Text = wrc.GetString("Filestorage.FileNotificationForm.DeleteLoginForNotificationButton.Text");

            // Scans all known files. An entry matches only when its Id equals FileId and its Login
            // equals the selected folder login, and every match adds its notification users.
            for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count - 1; i++)
            {
                FileEntryClass thisFile = (FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[i];

                if (thisFile.Id.Equals(FileId) && thisFile.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
                {
                    for (int d = 0; d <= thisFile.DownloadNotificationsList.Count - 1; d++)
                    {
                        NotificationUserClass thisUser = (NotificationUserClass)thisFile.DownloadNotificationsList[d];
                        NotifcationLoginsListBox.Items.Add(thisUser);
                    }

                    if (thisFile.OwnerDownloadNotification.Equals(1))
                    {
                        // Setting Checked to true fires CheckedChanged only when the box was
                        // unchecked, so the flag is raised exactly in that case. For example, an
                        // unchecked box sets the flag to true, and the handler then clears it and
                        // makes no call. If the box is already checked, no event fires and the
                        // flag stays false.
                        CheckBoxCheckDone = !NotificationForMeAtDownloadCheckBox.Checked;
                        NotificationForMeAtDownloadCheckBox.Checked = true;
                    }
                    else
                    {
                        // Unchecking raises no event when the box is already unchecked, as it is
                        // after InitializeComponent.
                        NotificationForMeAtDownloadCheckBox.Checked = false;
                    }
                }
            }

            // Preselecting the first entry fires SelectedIndexChanged, which enables the delete
            // button that the designer leaves disabled.
            if (NotifcationLoginsListBox.Items.Count > 0)
            {
                NotifcationLoginsListBox.SelectedIndex = 0;
            }
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            this.Hide();
            this.Close();
        }

        private void DeleteLoginForModificationButtonClick(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            if (NotifcationLoginsListBox.SelectedIndex.Equals(-1))
            {
                MessageBox.Show("Kein Login ausgewählt!");
            }
            else
            {
                NotificationUserClass thisUser = (NotificationUserClass)NotifcationLoginsListBox.SelectedItem;
                string loginToDelete = thisUser.Login;
                // The list is rebuilt from AllFiles instead of removing the item, so it shows
                // whatever that collection holds after the delete call.
                if (FileEntryClass.DeleteFileNotificationLogin(Plugin.PluginClass.PanelForm.SelectedFolderLogin, FileId, loginToDelete).Equals(true))
                {
                    NotifcationLoginsListBox.Items.Clear();

                    for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count - 1; i++)
                    {
                        FileEntryClass thisFile = (FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[i];

                        if (thisFile.Id.Equals(FileId) && thisFile.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
                        {
                            for (int d = 0; d <= thisFile.DownloadNotificationsList.Count - 1; d++)
                            {
                                NotificationUserClass thisUser1 = (NotificationUserClass)thisFile.DownloadNotificationsList[d];
                                NotifcationLoginsListBox.Items.Add(thisUser1);
                            }
                        }
                    }
                }

                ChangesDone = true;

            }

            // After the rebuild nothing is selected, so the button state follows the item count
            // instead of the selection.
            if (NotifcationLoginsListBox.Items.Count.Equals(0))
            {
                DeleteLoginForModificationButton.Enabled = false;
            }
            else
            {
                DeleteLoginForModificationButton.Enabled = true;
            }
        }

        private void AddNotificationForLoginButtonClick(object sender, EventArgs e)
        {
            // Only an exactly empty box is rejected. Text made of spaces is passed on to
            // AddFileNotificationLogin.
            if (AddLoginForNotificationTextBox.Text.Equals(""))
            {
                MessageBox.Show("Kein Login eingetragen!");

            }
            else
            {
                // When the call returns true, the list is rebuilt from AllFiles the same way as
                // after a delete.
                if (FileEntryClass.AddFileNotificationLogin(Plugin.PluginClass.PanelForm.SelectedFolderLogin, FileId, AddLoginForNotificationTextBox.Text).Equals(true))
                {
                    NotifcationLoginsListBox.Items.Clear();

                    for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count - 1; i++)
                    {
                        FileEntryClass thisFile = (FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[i];

                        if (thisFile.Id.Equals(FileId) && thisFile.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
                        {
                            for (int d = 0; d <= thisFile.DownloadNotificationsList.Count - 1; d++)
                            {
                                NotificationUserClass thisUser = (NotificationUserClass)thisFile.DownloadNotificationsList[d];
                                NotifcationLoginsListBox.Items.Add(thisUser);
                            }
                        }
                    }
                }

                // The input box is cleared after every attempt that got past the empty check.
                AddLoginForNotificationTextBox.Clear();

                ChangesDone = true;
            }
        }

        private void NotificationForMeAtUploadCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // A raised flag means code made the change, not the user, so the handler clears the
            // flag and does nothing else.
            if (CheckBoxCheckDone.Equals(true))
            {
                CheckBoxCheckDone = false;
            }
            else
            {

                if (NotificationForMeAtDownloadCheckBox.Checked.Equals(true))
                {
                    // Checking asks for the owner's notification to be enabled. If that returns
                    // true, the current user is added to the list locally from the configuration
                    // instead of reloading AllFiles.
                    if (FileEntryClass.ChangeFileNotification(FileId, Plugin.PluginClass.PanelForm.SelectedFolderLogin, true).Equals(true))
                    {
                        NotificationUserClass loginToAdd = new NotificationUserClass();
                        loginToAdd.Login = MainForm.WebweaverConfiguration.Username;
                        loginToAdd.FullName = MainForm.WebweaverConfiguration.UserNameInReality;
                        loginToAdd.Role = MainForm.WebweaverConfiguration.UserRoleId;

                        NotifcationLoginsListBox.Items.Add(loginToAdd);
                        ChangesDone = true;
                    }
                    else
                    {
                        // If the call returns false, the box is set back. Raising the flag first
                        // stops that reversal from triggering a second ChangeFileNotification
                        // call.
                        CheckBoxCheckDone = true;
                        NotificationForMeAtDownloadCheckBox.Checked = false;
                    }
                }
                else
                {
                    if (FileEntryClass.ChangeFileNotification(FileId, Plugin.PluginClass.PanelForm.SelectedFolderLogin, false).Equals(true))
                    {
                        // Walks backwards so that removing an item does not shift the indices
                        // still to be visited. Every entry whose Login equals the configured
                        // username is removed, not just the first.
                        for (int d = NotifcationLoginsListBox.Items.Count - 1; d >= 0; d--)
                        {
                            NotificationUserClass loginIn = (NotificationUserClass)NotifcationLoginsListBox.Items[d];
                            if (loginIn.Login.Equals(MainForm.WebweaverConfiguration.Username))
                            {
                                NotifcationLoginsListBox.Items.Remove(loginIn);

                            }
                        }
                        ChangesDone = true;
                    }
                    else
                    {
                        // Same rollback as in the checking branch, restoring the checked state.
                        CheckBoxCheckDone = true;
                        NotificationForMeAtDownloadCheckBox.Checked = true;
                    }
                }
            }
        }

        private void NotifcationLoginsListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // The delete button stays usable only while a login is selected.
            if (NotifcationLoginsListBox.SelectedIndex.Equals(-1))
            {
                DeleteLoginForModificationButton.Enabled = false;
            }
            else
            {
                DeleteLoginForModificationButton.Enabled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.ExistentNotificationLoginGroupBox.SuspendLayout();
            this.NewLoginForNotifcationGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            //NotificationForMeAtDownloadCheckBox
            //
            this.NotificationForMeAtDownloadCheckBox.Location = new System.Drawing.Point(12, 12);
            this.NotificationForMeAtDownloadCheckBox.Name = "NotificationForMeAtDownloadCheckBox";
            this.NotificationForMeAtDownloadCheckBox.Size = new System.Drawing.Size(350, 24);
            this.NotificationForMeAtDownloadCheckBox.TabIndex = 0;
            this.NotificationForMeAtDownloadCheckBox.Text = "bei Download benachrichtigen";
            this.NotificationForMeAtDownloadCheckBox.UseVisualStyleBackColor = true;
            this.NotificationForMeAtDownloadCheckBox.CheckedChanged += new System.EventHandler(this.NotificationForMeAtUploadCheckBoxCheckedChanged);
            //
            //AddLoginForNotificationTextBox
            //
            this.AddLoginForNotificationTextBox.Location = new System.Drawing.Point(6, 19);
            this.AddLoginForNotificationTextBox.Name = "AddLoginForNotificationTextBox";
            this.AddLoginForNotificationTextBox.Size = new System.Drawing.Size(245, 20);
            this.AddLoginForNotificationTextBox.TabIndex = 1;
            //
            //AddNotificationForLoginButton
            //
            this.AddNotificationForLoginButton.Location = new System.Drawing.Point(257, 16);
            this.AddNotificationForLoginButton.Name = "AddNotificationForLoginButton";
            this.AddNotificationForLoginButton.Size = new System.Drawing.Size(96, 23);
            this.AddNotificationForLoginButton.TabIndex = 2;
            this.AddNotificationForLoginButton.Text = "Hinzufügen";
            this.AddNotificationForLoginButton.UseVisualStyleBackColor = true;
            this.AddNotificationForLoginButton.Click += new System.EventHandler(this.AddNotificationForLoginButtonClick);
            //
            //ExistentNotificationLoginGroupBox
            //
            this.ExistentNotificationLoginGroupBox.Controls.Add(this.DeleteLoginForModificationButton);
            this.ExistentNotificationLoginGroupBox.Controls.Add(this.NotifcationLoginsListBox);
            this.ExistentNotificationLoginGroupBox.Location = new System.Drawing.Point(12, 42);
            this.ExistentNotificationLoginGroupBox.Name = "ExistentNotificationLoginGroupBox";
            this.ExistentNotificationLoginGroupBox.Size = new System.Drawing.Size(361, 141);
            this.ExistentNotificationLoginGroupBox.TabIndex = 3;
            this.ExistentNotificationLoginGroupBox.TabStop = false;
            this.ExistentNotificationLoginGroupBox.Text = "Benachrichtigungen für";
            //
            //DeleteLoginForModificationButton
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
            //NotifcationLoginsListBox
            //
            this.NotifcationLoginsListBox.FormattingEnabled = true;
            this.NotifcationLoginsListBox.Location = new System.Drawing.Point(6, 19);
            this.NotifcationLoginsListBox.Name = "NotifcationLoginsListBox";
            this.NotifcationLoginsListBox.Size = new System.Drawing.Size(245, 108);
            this.NotifcationLoginsListBox.TabIndex = 3;
            this.NotifcationLoginsListBox.SelectedIndexChanged += new System.EventHandler(this.NotifcationLoginsListBoxSelectedIndexChanged);
            //
            //OKButton
            //
            this.OKButton.Location = new System.Drawing.Point(152, 257);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            //
            //NewLoginForNotifcationGroupBox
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
            //FileNotificationForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 292);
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
            this.ResumeLayout(false);
        }

        #endregion
    }
}
