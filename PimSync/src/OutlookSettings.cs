/*
 * Lets the user map each available login to an Outlook folder for four kinds of data: address
 * book, calendar, notes and tasks. SetForm builds one combo box per kind from the user's own
 * rights and, for address book and calendar, from institution membership rights; choosing an entry
 * looks up a stored mapping in Plugin.PluginClass.syncConfigurationList and shows its folder path.
 * Each Select button attaches to a running Outlook, lets the user pick a folder of the matching
 * item type, builds a backslash path by walking its parents, adds a new SyncObject to
 * tempSyncConfigurationList and saves. Each Delete button removes one matching mapping from
 * syncConfigurationList and saves at once. OK and Cancel both hide the form, and Cancel also
 * rebuilds it with SetForm.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;

using MideTec;

#endregion

namespace PimSync
{
    public partial class OutlookSettings : Form
    {
        /// <summary>
        /// Read only by the address book folder picker, which returns at once while it is true;
        /// that handler sets it back to false on the cancel, wrong-type and success paths after the
        /// picker closes.
        /// </summary>
        private bool outlookWindowOpened;

        /// <summary>
        /// InitializeComponent has to run before the text assignments, because it creates the
        /// controls whose Text is then replaced. The German designer texts are overwritten here by
        /// resource lookups keyed by name.
        /// </summary>
        public OutlookSettings()
        {
            InitializeComponent();
            //Labels & Text initialisieren
            this.AdressBookTabPage.Text     = WebweaverResources.GetString("PimSync.OutlookSettingsForm.AddressBookTabPage.Text");
            // Resource keys spell "Address" while the control fields spell "Adress". A key has to
            // match its resource entry exactly, so renaming a control must not change the key.
            this.LoginLabel.Text            = WebweaverResources.GetString("PimSync.OutlookSettingsForm.LoginLabel.Text");
            this.AdressBookOutlookLabel.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.AddressBookOutlookLabel.Text");
            this.SelectOutlookAdressBookPathButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.SelectOutlookAddressBookPathButton.Text");
            this.DeleteAdressBookSettingButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.DeleteAddressBookSettingsButton.Text");            
            this.CalendarTabPage.Text       = WebweaverResources.GetString("PimSync.OutlookSettingsForm.CalendarTabPage.Text");
            this.CalendarLoginLabel.Text    = WebweaverResources.GetString("PimSync.OutlookSettingsForm.CalendarLoginLabel.Text");
            this.CalendarOutlookLabel.Text  = WebweaverResources.GetString("PimSync.OutlookSettingsForm.CalendarOutlookLabel.Text");
            this.SelectOutlookCalendarPathButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.SelectOutlookCalendarPathButton.Text");
            this.DeleteCalendarSettingButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.DeleteCalendarSettingsButton.Text");
            this.NotesTabPage.Text          = WebweaverResources.GetString("PimSync.OutlookSettingsForm.NotesTabPage.Text");
            this.NotesLoginLabel.Text       = WebweaverResources.GetString("PimSync.OutlookSettingsForm.NotesLoginLabel.Text");
            this.NotesOutlookLabel.Text     = WebweaverResources.GetString("PimSync.OutlookSettingsForm.NotesOutlookLabel.Text");
            this.SelectOutlookNotesPathButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.SelectOutlookNotesPathButton.Text");
            this.DeleteNotesSettingButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.DeleteNotesSettingsButton.Text");
            this.TasksTabPage.Text          = WebweaverResources.GetString("PimSync.OutlookSettingsForm.TasksTabPage.Text");
            this.TasksLoginLabel.Text       = WebweaverResources.GetString("PimSync.OutlookSettingsForm.TasksLoginLabel.Text");
            this.TasksOutlookLabel.Text     = WebweaverResources.GetString("PimSync.OutlookSettingsForm.TasksOutlookLabel.Text");
            this.SelectOutlookTasksPathButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.SelectOutlookTasksPathButton.Text");
            // The tasks delete button is named after the path, but its key follows the same
            // DeleteXxxSettingsButton pattern as the other three tabs.
            this.DeleteTasksOutlookPathButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsForm.DeleteTasksSettingsButton.Text");            
            // The title key has no dot before "Title", unlike the per-control keys that use
            // "OutlookSettingsForm." as a prefix.
            this.Text                       = WebweaverResources.GetString("PimSync.OutlookSettingsFormTitle.Text");
            this.OKButton.Text              = WebweaverResources.GetString("PimSync.OutlookSettingsForm.OkButton.Text");
            this.DismissButton.Text         = WebweaverResources.GetString("PimSync.OutlookSettingsForm.DismissButton.Text");
            //Größe skalieren
            if (WebweaverConfigurationClass.osVersion == "MacOS")
            {
                // Only the outer height grows, by 15 pixels; the width is kept. With the
                // designer's 451x251 client area this gives the tab control and buttons more
                // vertical room when osVersion holds the checked value.
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 15);
            }
        }

        /// <summary>
        /// Rebuilds all four combo boxes from the current configuration and selects the first entry
        /// of each. Because every section starts with Items.Clear, it can be called again, as
        /// Cancel does, without stacking duplicate entries from earlier calls.
        /// </summary>
        public void SetForm()
        {
            #region Addressbuch
            // Clearing resets the selection to -1, so setting SelectedIndex to 0 below counts as a
            // change and raises SelectedIndexChanged. That event fills the path text box for the
            // first login.
            AdressBookLoginComboBox.Items.Clear();
            ComboBoxEntry tempEntry;
            // One entry is added for each matching right, not one per user. A user holding both
            // "address" and "addressWrite", for example, gets two identical entries for the same
            // login.
            foreach (string currentRights in PriveTix.ConfigurationClass.WebweaverConfiguration.userBaseRights)
            {
                // StartsWith is case-sensitive, so only rights that begin with exactly lowercase
                // "address" match.
                if (currentRights.StartsWith("address"))
                {
                    tempEntry = new ComboBoxEntry();
                    tempEntry.Login = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                    tempEntry.Name = PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
                    AdressBookLoginComboBox.Items.Add(tempEntry);
                }
            };
            ComboBoxEntry instTempEntry;
            // Each institution contributes its own Login and FullName. Like the user's own rights,
            // it adds one entry per right that starts with "address".
            foreach (MemberOfInstitutionEntry instEntry in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
            {
                foreach (string currentRights in instEntry.MemberRights)
                {
                    if (currentRights.StartsWith("address"))
                    {
                        instTempEntry = new ComboBoxEntry();
                        instTempEntry.Login = instEntry.Login;
                        instTempEntry.Name = instEntry.FullName;
                        AdressBookLoginComboBox.Items.Add(instTempEntry);
                    }
                }
            };
            // SelectedIndex is set only when the list has items, because setting index 0 on an
            // empty ComboBox throws ArgumentOutOfRangeException.
            if (AdressBookLoginComboBox.Items.Count > 0) AdressBookLoginComboBox.SelectedIndex = 0;
            // With no entries, every input on the tab is disabled, so the Select and Delete
            // handlers that read SelectedItem can't be reached from this tab. SetForm itself never
            // sets Enabled back to true.
            if (AdressBookLoginComboBox.Items.Count == 0)
            {
                AdressBookLoginComboBox.Enabled = false;
                OutlookAdressBookTextBox.Enabled = false;
                SelectOutlookAdressBookPathButton.Enabled = false;
                DeleteAdressBookSettingButton.Enabled = false;
            }
            #endregion
            #region Kalender
            // Same steps as the address book section, with the "calendar" prefix for both the
            // user's own rights and institution rights.
            CalendarLoginComboBox.Items.Clear();
            ComboBoxEntry calendarTempEntry;
            foreach (string currentRights in PriveTix.ConfigurationClass.WebweaverConfiguration.userBaseRights)
            {
                if (currentRights.StartsWith("calendar"))
                {
                    calendarTempEntry = new ComboBoxEntry();
                    calendarTempEntry.Login = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                    calendarTempEntry.Name = PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
                    CalendarLoginComboBox.Items.Add(calendarTempEntry);
                }
            };
            ComboBoxEntry calendarInstTempEntry;
            foreach (MemberOfInstitutionEntry instEntry in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
            {
                foreach (string currentRights in instEntry.MemberRights)
                {
                    if (currentRights.StartsWith("calendar"))
                    {
                        calendarInstTempEntry = new ComboBoxEntry();
                        calendarInstTempEntry.Login = instEntry.Login;
                        calendarInstTempEntry.Name = instEntry.FullName;
                        CalendarLoginComboBox.Items.Add(calendarInstTempEntry);
                    }
                }
            };
            if (CalendarLoginComboBox.Items.Count > 0) CalendarLoginComboBox.SelectedIndex = 0;
            if (CalendarLoginComboBox.Items.Count == 0)
            {
                CalendarLoginComboBox.Enabled = false;
                OutlookCalendarTextBox.Enabled = false;
                SelectOutlookCalendarPathButton.Enabled = false;
                DeleteCalendarSettingButton.Enabled = false;
            }
            #endregion
            #region Notizen
            // Only the user's own rights are scanned here. Institution memberships add no notes
            // entries, unlike the address book and calendar sections.
            NotesLoginComboBox.Items.Clear();
            ComboBoxEntry NotesTempEntry;
            foreach (string currentRights in PriveTix.ConfigurationClass.WebweaverConfiguration.userBaseRights)
            {
                if (currentRights.StartsWith("notes"))
                {
                    NotesTempEntry = new ComboBoxEntry();
                    NotesTempEntry.Login = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                    NotesTempEntry.Name = PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
                    NotesLoginComboBox.Items.Add(NotesTempEntry);
                }
            };
            if (NotesLoginComboBox.Items.Count > 0) NotesLoginComboBox.SelectedIndex = 0;
            if (NotesLoginComboBox.Items.Count == 0)
            {
                NotesLoginComboBox.Enabled = false;
                OutlookNotesTextBox.Enabled = false;
                SelectOutlookNotesPathButton.Enabled = false;
                DeleteNotesSettingButton.Enabled = false;
            }
            #endregion
            #region Aufgaben
            // Built like the notes section: only the user's own rights whose names start with
            // "tasks", and no institution entries.
            TasksLoginComboBox.Items.Clear();
            ComboBoxEntry tasksTempEntry;
            foreach (string currentRights in PriveTix.ConfigurationClass.WebweaverConfiguration.userBaseRights)
            {
                if (currentRights.StartsWith("tasks"))
                {
                    tasksTempEntry = new ComboBoxEntry();
                    tasksTempEntry.Login = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                    tasksTempEntry.Name = PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
                    TasksLoginComboBox.Items.Add(tasksTempEntry);
                }
            };
            if (TasksLoginComboBox.Items.Count > 0) TasksLoginComboBox.SelectedIndex = 0;
            if (TasksLoginComboBox.Items.Count == 0)
            {
                TasksLoginComboBox.Enabled = false;
                OutlookTasksPathTextBox.Enabled = false;
                SelectOutlookTasksPathButton.Enabled = false;
                DeleteTasksOutlookPathButton.Enabled = false;
            }
            #endregion        
        }

        #region Buttons

        /// <summary>
        /// The form is hidden before saving. Application.DoEvents then handles pending window
        /// messages so the hidden window disappears from screen. Mappings added or removed earlier
        /// were already saved by their own handlers, so this saves again.
        /// </summary>
        void OKButtonClick(object sender, EventArgs e)
        {
            Hide();
            Plugin.PluginClass.SaveSettings();
            Application.DoEvents();
        }

        /// <summary>
        /// Hides the form and rebuilds its lists, so the selections and path boxes reset to what
        /// the stored mappings show. Mappings already picked or deleted stay in effect, because
        /// those handlers saved them immediately.
        /// </summary>
        void DismissButtonClick(object sender, EventArgs e)
        {
            Hide();
            SetForm();
            Application.DoEvents();
        }

        #endregion

        #region Addressbuch

        /// <summary>
        /// Clears the box first so a login with no mapping shows empty. Every matching entry is
        /// visited and the last one wins. Login comparison here is exact, as in the delete
        /// handler.
        /// </summary>
        void AdressBookLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            OutlookAdressBookTextBox.Text = string.Empty;
            // The cast holds because SetForm puts only ComboBoxEntry objects into this box.
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)AdressBookLoginComboBox.SelectedItem;
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                // The ObjectType and PIMName strings must be the same ones the Select handler
                // writes ("address", "Outlook"), or a stored mapping is never shown.
                if ((syncObject.Login == comboBoxEntry.Login) && (syncObject.ObjectType == "address") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookAdressBookTextBox.Text = syncObject.DestinationFolder;
                }
            }

        }

        /// <summary>
        /// Removes only the first matching mapping. A mapping matches when its stored login equals
        /// the login of the selected entry. Returning right after Remove keeps the index loop from
        /// continuing over the shifted list.
        /// </summary>
        void DeleteAdressBookSettingButtonClick(object sender, EventArgs e)
        {
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                // The is-check comes first, so when nothing is selected no entry matches and
                // nothing is removed or saved.
                if ((AdressBookLoginComboBox.SelectedItem is ComboBoxEntry) && (((ComboBoxEntry)AdressBookLoginComboBox.SelectedItem).Login == syncObject.Login) && (syncObject.ObjectType == "address") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookAdressBookTextBox.Text = string.Empty;
                    Plugin.PluginClass.syncConfigurationList.Remove(syncObject);
                    // The removal is saved right away, so the deletion persists even if the dialog
                    // is later cancelled.
                    Plugin.PluginClass.SaveSettings();
                    return;
                }
            }
        }

        /// <summary>
        /// Attaches to Outlook, lets the user pick a contact folder and records it as a new address
        /// book mapping for the selected login. On any early return no mapping is stored.
        /// </summary>
        void SelectOutlookAdressBookPathButtonClick(object sender, EventArgs e)
        {
            //Wenn Outlook Fenster geöffnet ist nichts machen
            if (outlookWindowOpened) return;
            //checken ob Outlook vorhanden ist
            Outlook.Application outlookApplication = null;
            string folderPath = string.Empty;
            string entryId = string.Empty;
            try
            {
                // GetActiveObject attaches only to an Outlook instance that is already running and
                // does not start one. If none is registered it throws, and the warning below is
                // shown instead.
                outlookApplication = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            };
            // The form is hidden before the picker opens so it doesn't sit in front of Outlook's
            // dialog. DoEvents lets the hide take effect first.
            Hide();
            Application.DoEvents();
            Outlook.NameSpace outlookSession = outlookApplication.GetNamespace("MAPI");
            // PickFolder shows Outlook's modal folder dialog and returns null when the user
            // cancels it.
            Outlook.MAPIFolder folder = outlookSession.PickFolder();
            // The form becomes visible again before any checks, so it is back on screen whether
            // the pick is cancelled, rejected or accepted.
            Visible = true;
            BringToFront();
            if (folder == null)
            {
                outlookWindowOpened = false;
                return;
            }
            // Only folders whose default item type is contacts are accepted. Any other folder
            // shows an error and stores nothing.
            if (folder.DefaultItemType != Outlook.OlItemType.olContactItem)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                outlookWindowOpened = false;
                return;
            }
            Outlook.MAPIFolder tempFolder = folder;
            // The path starts with the picked folder's own name. For example, picking Contacts
            // gives "\Contacts" at this point.
            folderPath = @"\" + folder.Name;
            while (true)
            {
                try
                {
                    // Above a store's top folder, Parent is no longer a MAPIFolder, so the as-cast
                    // yields null. Reading Name on null then throws, and the catch ends the loop.
                    // For Contacts in a store named Mailbox, the path becomes "\Mailbox\Contacts"
                    // before the walk stops.
                    tempFolder = tempFolder.Parent as Outlook.MAPIFolder;
                    folderPath = @"\" + tempFolder.Name + folderPath;
                }
                catch (Exception)
                {
                    break;
                }
            }
            OutlookAdressBookTextBox.Text = folderPath;
            // The EntryID identifies the folder inside its store and is kept next to the readable
            // path.
            entryId = folder.EntryID;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = folderPath;
            syncObject.DestinationFolderId = entryId;
            // These type and PIM strings are the keys the lookup and delete handlers match on.
            syncObject.ObjectType = "address";
            syncObject.PIMName = "Outlook";
            // This cast has no type check, unlike the delete handler. It relies on the button
            // being disabled whenever the list is empty.
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)AdressBookLoginComboBox.SelectedItem;
            syncObject.Login = comboBoxEntry.Login;
            syncObject.Name = comboBoxEntry.Name;
            // The new mapping goes into tempSyncConfigurationList, while the lookup and delete
            // handlers read syncConfigurationList. Nothing already stored for this login is
            // removed here, so picking twice adds two entries.
            Plugin.PluginClass.tempSyncConfigurationList.Add(syncObject);
            Plugin.PluginClass.SaveSettings();
            outlookWindowOpened = false;
        }

        #endregion        

        #region Kalender

        /// <summary>
        /// Follows the address book picker's steps but accepts only appointment folders and tags
        /// the mapping "calendar". It neither checks nor resets outlookWindowOpened.
        /// </summary>
        void SelectOutlookCalendarPathButtonClick(object sender, EventArgs e)
        {
            //checken ob Outlook vorhanden ist
            Outlook.Application outlookApplication = null;
            string folderPath = string.Empty;
            string entryId = string.Empty;
            try
            {
                outlookApplication = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            };
            // Hiding before PickFolder keeps Outlook's dialog from opening behind this form.
            Hide();
            Application.DoEvents();
            Outlook.NameSpace outlookSession = outlookApplication.GetNamespace("MAPI");
            Outlook.MAPIFolder folder = outlookSession.PickFolder();
            Visible = true;
            BringToFront();
            // A cancelled pick returns with the form already shown again and no mapping stored.
            if (folder == null) return;
            // Any folder whose default item type is not appointments is rejected with an error.
            if (folder.DefaultItemType != Outlook.OlItemType.olAppointmentItem)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }
            Outlook.MAPIFolder tempFolder = folder;
            folderPath = @"\" + folder.Name;
            while (true)
            {
                try
                {
                    // The same parent walk as for the address book: it stops at the first Parent
                    // that is not a MAPIFolder.
                    tempFolder = tempFolder.Parent as Outlook.MAPIFolder;
                    folderPath = @"\" + tempFolder.Name + folderPath;
                }
                catch (Exception)
                {
                    break;
                }
            }
            OutlookCalendarTextBox.Text = folderPath;
            entryId = folder.EntryID;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = folderPath;
            syncObject.DestinationFolderId = entryId;
            // "calendar" matches the prefix SetForm tests and the type the lookup and delete
            // handlers compare.
            syncObject.ObjectType = "calendar";
            syncObject.PIMName = "Outlook";
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)CalendarLoginComboBox.SelectedItem;
            syncObject.Login = comboBoxEntry.Login;
            syncObject.Name = comboBoxEntry.Name;
            // Like the address book picker, it adds to tempSyncConfigurationList and saves
            // immediately.
            Plugin.PluginClass.tempSyncConfigurationList.Add(syncObject);
            Plugin.PluginClass.SaveSettings();
        }

        void CalendarLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first means a login without a calendar mapping shows an empty box. If
            // several mappings match, the last one in the list is shown.
            OutlookCalendarTextBox.Text = string.Empty;
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)CalendarLoginComboBox.SelectedItem;
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                if ((syncObject.Login == comboBoxEntry.Login) && (syncObject.ObjectType == "calendar") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookCalendarTextBox.Text = syncObject.DestinationFolder;
                }
            }
        }

        /// <summary>
        /// Removes the first mapping whose login equals the selected entry's login, then
        /// returns; the match rule is the same as for the address book.
        /// </summary>
        void DeleteCalendarSettingButtonClick(object sender, EventArgs e)
        {
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                // A mapping matches only when login, the "calendar" type and the "Outlook" PIM
                // name all agree. Without a selected entry the is-check skips every entry.
                if ((CalendarLoginComboBox.SelectedItem is ComboBoxEntry) && (((ComboBoxEntry)CalendarLoginComboBox.SelectedItem).Login == syncObject.Login) && (syncObject.ObjectType == "calendar") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookCalendarTextBox.Text = string.Empty;
                    Plugin.PluginClass.syncConfigurationList.Remove(syncObject);
                    // Saved at once, before the loop is left.
                    Plugin.PluginClass.SaveSettings();
                    return;
                }
            }
        }

        #endregion

        #region Notizen

        /// <summary>
        /// Same lookup as the other tabs, keyed on type "notes". It clears first, and the last
        /// match in the list wins.
        /// </summary>
        void NotesLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            OutlookNotesTextBox.Text = string.Empty;
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)NotesLoginComboBox.SelectedItem;
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                if ((syncObject.Login == comboBoxEntry.Login) && (syncObject.ObjectType == "notes") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookNotesTextBox.Text = syncObject.DestinationFolder;
                }
            }
        }

        /// <summary>
        /// Picker for notes folders, with the same steps as the calendar picker. Only folders whose
        /// default item type is notes are accepted.
        /// </summary>
        void SelectOutlookNotesPathButtonClick(object sender, EventArgs e)
        {
            //checken ob Outlook vorhanden ist
            Outlook.Application outlookApplication = null;
            string folderPath = string.Empty;
            string entryId = string.Empty;
            try
            {
                outlookApplication = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            };
            Hide();
            Application.DoEvents();
            Outlook.NameSpace outlookSession = outlookApplication.GetNamespace("MAPI");
            // A null result means the user cancelled. The form is shown again before that check.
            Outlook.MAPIFolder folder = outlookSession.PickFolder();
            Visible = true;
            BringToFront();
            if (folder == null) return;
            // Any folder whose default item type is not notes shows the error and stores nothing.
            if (folder.DefaultItemType != Outlook.OlItemType.olNoteItem)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }
            Outlook.MAPIFolder tempFolder = folder;
            folderPath = @"\" + folder.Name;
            while (true)
            {
                try
                {
                    // Walks upward until Parent is no longer a folder. Each step puts the parent's
                    // name and a backslash in front of the path.
                    tempFolder = tempFolder.Parent as Outlook.MAPIFolder;
                    folderPath = @"\" + tempFolder.Name + folderPath;
                }
                catch (Exception)
                {
                    break;
                }
            }
            OutlookNotesTextBox.Text = folderPath;
            entryId = folder.EntryID;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = folderPath;
            syncObject.DestinationFolderId = entryId;
            // "notes" has to match SetForm's prefix and the type compared by the notes lookup and
            // delete handlers.
            syncObject.ObjectType = "notes";
            syncObject.PIMName = "Outlook";
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)NotesLoginComboBox.SelectedItem;
            syncObject.Login = comboBoxEntry.Login;
            syncObject.Name = comboBoxEntry.Name;
            // Stored in tempSyncConfigurationList and saved right away. An earlier notes mapping
            // for the same login stays in place.
            Plugin.PluginClass.tempSyncConfigurationList.Add(syncObject);
            Plugin.PluginClass.SaveSettings();
        }

        /// <summary>
        /// Removes the first mapping whose login equals the selected entry's login, then
        /// returns before the loop continues over the shifted list.
        /// </summary>
        void DeleteNotesSettingButtonClick(object sender, EventArgs e)
        {
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                // Removal also needs the "notes" type and the "Outlook" PIM name to match, so
                // mappings of other kinds for the same login are left alone.
                if ((NotesLoginComboBox.SelectedItem is ComboBoxEntry) && (((ComboBoxEntry)NotesLoginComboBox.SelectedItem).Login == syncObject.Login) && (syncObject.ObjectType == "notes") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookNotesTextBox.Text = string.Empty;
                    Plugin.PluginClass.syncConfigurationList.Remove(syncObject);
                    Plugin.PluginClass.SaveSettings();
                    return;
                }
            }
        }

        #endregion

        #region Aufgaben

        /// <summary>
        /// Tasks lookup keyed on type "tasks". The box is emptied first, so a login with no mapping
        /// shows nothing.
        /// </summary>
        void TasksLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            OutlookTasksPathTextBox.Text = string.Empty;
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)TasksLoginComboBox.SelectedItem;
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                if ((syncObject.Login == comboBoxEntry.Login) && (syncObject.ObjectType == "tasks") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookTasksPathTextBox.Text = syncObject.DestinationFolder;
                }
            }
        }

        /// <summary>
        /// Picker for task folders, with the same steps as the notes and calendar pickers.
        /// </summary>
        void SelectOutlookTasksPathButtonClick(object sender, EventArgs e)
        {
            //checken ob Outlook vorhanden ist
            Outlook.Application outlookApplication = null;
            string folderPath = string.Empty;
            string entryId = string.Empty;
            try
            {
                outlookApplication = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            };
            Hide();
            Application.DoEvents();
            Outlook.NameSpace outlookSession = outlookApplication.GetNamespace("MAPI");
            Outlook.MAPIFolder folder = outlookSession.PickFolder();
            Visible = true;
            BringToFront();
            if (folder == null) return;
            // Only folders whose default item type is tasks are accepted.
            if (folder.DefaultItemType != Outlook.OlItemType.olTaskItem)
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }
            Outlook.MAPIFolder tempFolder = folder;
            folderPath = @"\" + folder.Name;
            while (true)
            {
                try
                {
                    // Same parent walk as the other pickers: the NullReferenceException raised
                    // after the top folder ends the loop.
                    tempFolder = tempFolder.Parent as Outlook.MAPIFolder;
                    folderPath = @"\" + tempFolder.Name + folderPath;
                }
                catch (Exception)
                {
                    break;
                }
            }
            OutlookTasksPathTextBox.Text = folderPath;
            entryId = folder.EntryID;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = folderPath;
            syncObject.DestinationFolderId = entryId;
            // "tasks" has to match SetForm's prefix and the type compared by the tasks lookup and
            // delete handlers.
            syncObject.ObjectType = "tasks";
            syncObject.PIMName = "Outlook";
            ComboBoxEntry comboBoxEntry = (ComboBoxEntry)TasksLoginComboBox.SelectedItem;
            syncObject.Login = comboBoxEntry.Login;
            syncObject.Name = comboBoxEntry.Name;
            // The new mapping is added to tempSyncConfigurationList and saved immediately.
            Plugin.PluginClass.tempSyncConfigurationList.Add(syncObject);
            Plugin.PluginClass.SaveSettings();
        }

        /// <summary>
        /// Removes the first mapping whose login equals the selected entry's login, then
        /// returns before the loop continues over the shifted list.
        /// </summary>
        void DeleteTasksOutlookPathButtonClick(object sender, EventArgs e)
        {
            for (int i = 0; i < Plugin.PluginClass.syncConfigurationList.Count; i++)
            {
                SyncObject syncObject = Plugin.PluginClass.syncConfigurationList[i];
                // Login, the "tasks" type and the "Outlook" PIM name must all match, and a
                // selected entry is required.
                if ((TasksLoginComboBox.SelectedItem is ComboBoxEntry) && (((ComboBoxEntry)TasksLoginComboBox.SelectedItem).Login == syncObject.Login) && (syncObject.ObjectType == "tasks") && (syncObject.PIMName == "Outlook"))
                {
                    OutlookTasksPathTextBox.Text = string.Empty;
                    Plugin.PluginClass.syncConfigurationList.Remove(syncObject);
                    Plugin.PluginClass.SaveSettings();
                    // Returning right after Remove avoids reading the list again after it has
                    // shifted.
                    return;
                }
            }
        }


        #endregion
    }
}
