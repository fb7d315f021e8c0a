/*
 * Lets the user link each sync login to an Outlook folder for four kinds of data: address books,
 * calendars, notes and tasks, one tab each. SetForm fills each tab's login combo box from the
 * rights in MainForm.WebweaverConfiguration. Choosing a login shows the folder already stored for
 * it in Plugin.PluginClass.SyncConfigurationList. The select buttons attach to a running Outlook,
 * open its folder picker and check the folder's default item type; a matching folder's path and
 * EntryID become a new SyncObjectClass in TempSyncConfigurationList, saved at once. The delete
 * buttons remove a matching stored entry and save, while OK and Cancel only hide the form, Cancel
 * also rerunning SetForm. The constructor sets only texts, so the combo boxes stay empty until
 * SetForm runs.
 */
using System;
using System.Collections.Generic;
using Webweaver;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PimSync
{
    /// <summary>
    /// The buttons hide this dialog rather than close it, so one instance can be shown again and
    /// keeps its controls and state between showings.
    /// </summary>
    public class OutlookSettingsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Guards only the address-book picker: while it is true, a click on that tab's select
        /// button does nothing. The handler sets it back to false after a picker run ends in a
        /// cancel, a stored folder or a wrong-type message.
        /// </summary>
        private Boolean OutlookWindowOpened = false;

        #region Einstellungsdialog erstellen
        // Dialog erstellen und Texte zuweisen
        public OutlookSettingsForm()
        {
            // Must run before the text assignments below, because it creates every control they
            // write to; without it each of those lines would hit a null field.
            InitializeComponent();

            // Text der einzelnen Controle aus Resourcedatei laden
            WebweaverResourcesClass LanguageString = new WebweaverResourcesClass(typeof(PimSync.OutlookSettingsForm));
            // Every tab title, label and button is overwritten from localized resources, replacing
            // the German texts set in InitializeComponent. Keys are matched by their exact string,
            // so renaming one here needs the same change wherever the resources are defined.
            this.AdressBookTabPage.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.AddressBookTabPage.Text");
            this.LoginLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.LoginLabel.Text");
            this.AdressBookOutlookLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.AddressBookOutlookLabel.Text");
            this.SelectOutlookAdressBookPathButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.SelectOutlookAddressBookPathButton.Text");
            this.DeleteAdressBookSettingButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.DeleteAddressBookSettingsButton.Text");

            this.CalendarTabPage.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.CalendarTabPage.Text");
            this.CalendarLoginLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.CalendarLoginLabel.Text");
            this.CalendarOutlookLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.CalendarOutlookLabel.Text");
            this.SelectOutlookCalendarPathButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.SelectOutlookCalendarPathButton.Text");
            this.DeleteCalendarSettingButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.DeleteCalendarSettingsButton.Text");

            this.NotesTabPage.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.NotesTabPage.Text");
            this.NotesLoginLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.NotesLoginLabel.Text");
            this.NotesOutlookLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.NotesOutlookLabel.Text");
            this.SelectOutlookNotesPathButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.SelectOutlookNotesPathButton.Text");
            this.DeleteNotesSettingButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.DeleteNotesSettingsButton.Text");

            this.TasksTabPage.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.TasksTabPage.Text");
            this.TasksLoginLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.TasksLoginLabel.Text");
            this.TasksOutlookLabel.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.TasksOutlookLabel.Text");
            this.SelectOutlookTasksPathButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.SelectOutlookTasksPathButton.Text");
            // The key ends in DeleteTasksSettingsButton although the control is
            // DeleteTasksOutlookPathButton; key names follow their own pattern and need not match
            // field names.
            this.DeleteTasksOutlookPathButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.DeleteTasksSettingsButton.Text");

            // The title key joins the form name and "Title" with no dot, unlike the control keys
            // above, which all contain ".OutlookSettingsForm.".
            this.Text = LanguageString.GetString("PimSync.OutlookSettingsFormTitle.Text");
            this.OKButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.OkButton.Text");
            this.DismissButton.Text = LanguageString.GetString("PimSync.OutlookSettingsForm.DismissButton.Text");

            // Falls das Gerät Mac OS verwendet die Dialoggröße anpassen
            if (MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
            {
                // On macOS the outer window is made 15 pixels taller and keeps its width, so a
                // height of H becomes H + 15. The test is an exact, case-sensitive match on the
                // string "MacOS"; any other value leaves the size as designed.
                Size = new Size(Size.Width, Size.Height + 15);
            }

        }
        #endregion


        #region Webweaverlogin wechseln
        // Funktion zum Setzen des Dialogs
        public void SetForm()
        {
            // Werte für das Adressbuch löschen
            this.AdressBookLoginComboBox.Items.Clear();

            // zu synchronisierende Adressbüccher heraussuchen
            for (int i = 0; i < MainForm.WebweaverConfiguration.UserBaseRights.Count; i++)
            {
                // Rights are matched by prefix, so any right whose text begins with "address"
                // counts, and each match adds its own entry. With two rights such as
                // "address_read" and "address_write", the user's own login appears in the list
                // twice.
                if (MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("address"))
                {
                    AddressBookComboBoxEntryClass FolderEntry = new AddressBookComboBoxEntryClass();

                    // Logininformationen in den Login-Container schreiben
                    FolderEntry.Login = MainForm.WebweaverConfiguration.Username;
                    // Entries for the user's own account pair the configured Username as login
                    // with UserNameInReality as the name.
                    FolderEntry.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                    this.AdressBookLoginComboBox.Items.Add(FolderEntry);
                }
            }

            // After the user's own rights, every institution the user belongs to is scanned with
            // the same prefix rule. Institution entries therefore always follow the user's own,
            // and index 0 is the user's own login whenever that login has a matching right.
            for (Int32 i = 0; i < MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length; i++)
            {
                // MemberOfInstitutionsList is an array walked by Length, while the rights
                // collections use Count; the array must not be null for this loop to run.
                MemberOfInstitutionEntryClass MemberOfInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];

                for (Int32 j = 0; j < MemberOfInstitution.MemberRights.Count; j++)
                {
                    if (MemberOfInstitution.MemberRights[j].ToString().StartsWith("address"))
                    {
                        AddressBookComboBoxEntryClass FolderEntry = new AddressBookComboBoxEntryClass();

                        // Logininformationen in den Login-Container schreiben
                        FolderEntry.Login = MemberOfInstitution.Login;
                        // Institution entries carry the institution's Login and FullName, so a
                        // folder picked while one is selected is stored under that institution's
                        // login.
                        FolderEntry.Name = MemberOfInstitution.FullName;
                        this.AdressBookLoginComboBox.Items.Add(FolderEntry);
                    }
                }
            }

            // erstes Element auswählen
            if (AdressBookLoginComboBox.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills the folder text box
                // from the stored configuration; this is how the tab shows its current link right
                // after SetForm.
                AdressBookLoginComboBox.SelectedIndex = 0;
            }

            // With no matching right, the whole tab is disabled, so the select and delete handlers
            // cannot run without a SelectedItem to cast.
            if (AdressBookLoginComboBox.Items.Count.Equals(0))
            {
                AdressBookLoginComboBox.Enabled = false;
                OutlookAdressBookTextBox.Enabled = false;
                SelectOutlookAdressBookPathButton.Enabled = false;
                DeleteAdressBookSettingButton.Enabled = false;
            }

            // Werte für den Kalender löschen
            this.CalendarLoginComboBox.Items.Clear();

            // zu synchronisierende Kalender heraussuchen
            for (int i = 0; i < MainForm.WebweaverConfiguration.UserBaseRights.Count; i++)
            {
                // Same prefix rule as for address books, here with "calendar": own account first,
                // then each institution.
                if (MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("calendar"))
                {
                    CalendarComboBoxEntryClass FolderEntry = new CalendarComboBoxEntryClass();

                    // Logininformationen in den Login-Container schreiben
                    FolderEntry.Login = MainForm.WebweaverConfiguration.Username;
                    FolderEntry.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                    this.CalendarLoginComboBox.Items.Add(FolderEntry);
                }
            }

            // Institution calendars are collected exactly as institution address books above, each
            // matching right adding one entry.
            for (Int32 i = 0; i < MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length; i++)
            {
                MemberOfInstitutionEntryClass MemberOfInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];

                for (Int32 j = 0; j < MemberOfInstitution.MemberRights.Count; j++)
                {
                    if (MemberOfInstitution.MemberRights[j].ToString().StartsWith("calendar"))
                    {
                        CalendarComboBoxEntryClass FolderEntry = new CalendarComboBoxEntryClass();

                        // Logininformationen in den Login-Container schreiben
                        FolderEntry.Login = MemberOfInstitution.Login;
                        FolderEntry.Name = MemberOfInstitution.FullName;
                        this.CalendarLoginComboBox.Items.Add(FolderEntry);
                    }
                }
            }

            // erstes Element auswählen
            if (CalendarLoginComboBox.Items.Count > 0)
            {
                // Raises CalendarLoginComboBoxSelectedIndexChanged, which shows the calendar
                // folder stored for the first login.
                CalendarLoginComboBox.SelectedIndex = 0;
            }

            // Without any calendar right, the combo box, text box and both buttons of this tab are
            // disabled.
            if (CalendarLoginComboBox.Items.Count.Equals(0))
            {
                CalendarLoginComboBox.Enabled = false;
                OutlookCalendarTextBox.Enabled = false;
                SelectOutlookCalendarPathButton.Enabled = false;
                DeleteCalendarSettingButton.Enabled = false;
            }

            // Werte für die Notizen löschen
            this.NotesLoginComboBox.Items.Clear();

            // zu synchronisierende Notizen heraussuchen
            for (int i = 0; i < MainForm.WebweaverConfiguration.UserBaseRights.Count; i++)
            {
                // Notes are offered only for the user's own account: no institution rights are
                // scanned here, unlike for address books and calendars, so only the own login can
                // appear, once per matching right.
                if (MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("notes"))
                {
                    NotesComboBoxEntryClass FolderEntry = new NotesComboBoxEntryClass();

                    // Logininformationen in den Login-Container schreiben
                    FolderEntry.Login = MainForm.WebweaverConfiguration.Username;
                    FolderEntry.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                    this.NotesLoginComboBox.Items.Add(FolderEntry);
                }
            }

            // erstes Element auswählen
            if (NotesLoginComboBox.Items.Count > 0)
            {
                // Raises NotesLoginComboBoxSelectedIndexChanged to show the stored notes folder.
                NotesLoginComboBox.SelectedIndex = 0;
            }

            // Without a notes right, every control on the notes tab is disabled.
            if (NotesLoginComboBox.Items.Count.Equals(0))
            {
                NotesLoginComboBox.Enabled = false;
                OutlookNotesTextBox.Enabled = false;
                SelectOutlookNotesPathButton.Enabled = false;
                DeleteNotesSettingButton.Enabled = false;
            }

            // Werte für die Aufgaben löschen
            this.TasksLoginComboBox.Items.Clear();

            // zu synchronisierende Aufgaben heraussuchen
            for (int i = 0; i < MainForm.WebweaverConfiguration.UserBaseRights.Count; i++)
            {
                // Tasks follow the notes rule: only the user's own rights starting with "tasks"
                // are checked, with no institutions.
                if (MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("tasks"))
                {
                    TasksComboBoxEntryClass FolderEntry = new TasksComboBoxEntryClass();

                    // Logininformationen in den Login-Container schreiben
                    FolderEntry.Login = MainForm.WebweaverConfiguration.Username;
                    FolderEntry.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                    this.TasksLoginComboBox.Items.Add(FolderEntry);
                }
            }

            // erstes Element auswählen
            if (TasksLoginComboBox.Items.Count > 0)
            {
                // Raises TasksLoginComboBoxSelectedIndexChanged to show the stored task folder.
                TasksLoginComboBox.SelectedIndex = 0;
            }

            // Without a tasks right, the tasks tab's controls are disabled.
            if (TasksLoginComboBox.Items.Count.Equals(0))
            {
                TasksLoginComboBox.Enabled = false;
                OutlookTasksPathTextBox.Enabled = false;
                SelectOutlookTasksPathButton.Enabled = false;
                DeleteTasksOutlookPathButton.Enabled = false;
            }
        }
        #endregion


        #region Schaltflächenaktionen
        // Dialog bestätigen
        private void OKButtonClick(object sender, EventArgs e)
        {
            // The dialog is hidden before SaveSettings runs. The folder links themselves were
            // already added and saved as each folder was picked, so OK only saves once more.
            this.Hide();

            Plugin.PluginClass.SaveSettings();
        }

        // Dialog abbrechen
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // Cancel hides the form and rebuilds all four combo boxes through SetForm, resetting
            // each selection to its first entry.
            this.Hide();

            // SetForm touches only the combo boxes, their text boxes and enabled states, so links
            // that the select and delete handlers already saved stay in place.
            SetForm();
        }
        #endregion


        #region Einstellungen
        /// <summary>
        /// Shows the Outlook folder linked to the chosen login. The text box is cleared, then every
        /// SyncConfigurationList entry with the same login, type "address" and PIM name "Outlook"
        /// writes its DestinationFolder. The loop has no break, so the last match wins; with no
        /// match the box stays empty.
        /// </summary>
        private void AdressBookLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Texbox auszufüllen falls bei der gewählten Wemweaveradresse schon ein Outlookordner angegeben ist
            OutlookAdressBookTextBox.Text = "";

            // Combobox auslesen
            AddressBookComboBoxEntryClass SelectedWebweaverLogin = (AddressBookComboBoxEntryClass)AdressBookLoginComboBox.SelectedItem;

            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                // The login test is exact and case-sensitive, so entries for "abc" and "abc2" stay
                // distinct here, unlike in the delete handler's substring test.
                if (WorkingObject.Login.Equals(SelectedWebweaverLogin.Login) && WorkingObject.ObjectType.Equals("address") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookAdressBookTextBox.Text = WorkingObject.DestinationFolder;
                }
            }
        }

        /// <summary>
        /// Removes the first SyncConfigurationList entry of type "address" and PIM "Outlook" whose
        /// login occurs in the combo box's displayed text, clears the text box and saves at once.
        /// </summary>
        private void DeleteAdressBookSettingButtonClick(object sender, EventArgs e)
        {
            // Einstellung löschen
            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                // Contains is a substring test on the displayed text: if that text holds "abc2",
                // an entry for login "abc" also matches, and whichever such entry comes first in
                // the list is the one removed.
                if (AdressBookLoginComboBox.Text.Contains(WorkingObject.Login) && WorkingObject.ObjectType.Equals("address") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookAdressBookTextBox.Text = "";
                    Plugin.PluginClass.SyncConfigurationList.Remove(WorkingObject);
                    Plugin.PluginClass.SaveSettings();
                    // Leaving the loop right after Remove matters: the list shrinks by one, so
                    // continuing by index would skip the entry that moved into the freed slot.
                    // Exactly one entry is removed per click.
                    break;
                }
            }
        }

        /// <summary>
        /// Links the selected address-book login to an Outlook contacts folder; same steps as the
        /// calendar, notes and tasks handlers, plus the OutlookWindowOpened guard around them.
        /// </summary>
        private void SelectOutlookAdressBookPathButtonClick(object sender, EventArgs e)
        {
            // Minimieren des Setting Dialoges verhindern falls "die Aurfüllung der Textbox" und "setze die Breite" beide true sind,
            // andernfalls wird der Dialog mehrfach geöffnet solange  der Outlookmanager offen ist
            if (OutlookWindowOpened.Equals(true))
            {
            }
            else
            {
                // Outlook initialisieren
                Rendavio.Outlook.Interop.Application SelectedOutlookApplication = null;
                String CompleteOutlookFolderPathName = "";
                String OutlookFolderId = "";
                WebweaverResourcesClass LanguageString = new WebweaverResourcesClass(typeof(OutlookSettingsForm));


                // GetActiveObject attaches to an Outlook instance that is already running and does
                // not start one. If none is running it throws, which shows a message and returns
                // with nothing changed.
                try
                {
                    SelectedOutlookApplication = (Rendavio.Outlook.Interop.Application)Marshal.GetActiveObject("Outlook.Application");
                }
                catch (System.Exception Ex)
                {
                    MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"), LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // PickFolder blocks until the user closes Outlook's picker; the settings form is
                // hidden for that time and shown and raised again right after, whatever the
                // result.
                this.Hide();

                // Outlookmanager öffnen
                Rendavio.Outlook.Interop.NameSpace PIMNameSpac = (Rendavio.Outlook.Interop.NameSpace)SelectedOutlookApplication.GetNamespace("MAPI");
                // PickFolder returns null when the user cancels the picker, which the check below
                // turns into a return with nothing stored.
                Rendavio.Outlook.Interop.MAPIFolder SelectedOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PIMNameSpac.PickFolder();

                this.Visible = true;
                this.BringToFront();

                // prüfen ob ein Outlookordner ausgewählt wurde
                if (SelectedOutlookFolder == null)
                {
                    OutlookWindowOpened = false;
                    return;
                }
                else
                {
                    // prüfen ob der gewählte Ordner ein Adressbuch ist
                    if (SelectedOutlookFolder.DefaultItemType.Equals(Rendavio.Outlook.Interop.OlItemType.olContactItem))
                    {
                        // The path starts at the picked folder and gets one "\name" prepended per
                        // ancestor: picking Contacts under a store named Personal yields
                        // "\Personal\Contacts".
                        Rendavio.Outlook.Interop.MAPIFolder PathGettingOutlookFolder = SelectedOutlookFolder;
                        CompleteOutlookFolderPathName = "\\" + SelectedOutlookFolder.Name;

                        try
                        {
                            // The loop has no exit condition; it ends only when reading Parent or
                            // casting it to MAPIFolder throws. The empty catch makes that
                            // exception the normal end of the walk and keeps the path built so
                            // far.
                            while (true)
                            {
                                PathGettingOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PathGettingOutlookFolder.Parent;
                                CompleteOutlookFolderPathName = "\\" + PathGettingOutlookFolder.Name + CompleteOutlookFolderPathName;
                            }
                        }
                        catch (System.Exception Ex)
                        {
                        }

                        OutlookAdressBookTextBox.Text = CompleteOutlookFolderPathName;
                        // The folder's EntryID is saved as DestinationFolderId beside the readable
                        // path; only the path is shown in the text box.
                        OutlookFolderId = SelectedOutlookFolder.EntryID;

                        // A new entry is built on every successful pick; nothing here looks for or
                        // replaces an older link of the same login and type.
                        SyncObjectClass WorkingObject = new SyncObjectClass();
                        WorkingObject.DestinationFolder = CompleteOutlookFolderPathName;
                        WorkingObject.DestinationFolderId = OutlookFolderId;
                        WorkingObject.ObjectType = "address";
                        WorkingObject.PIMName = "Outlook";

                        // Login aus dem Webweaverlogin-Feld lesen
                        AddressBookComboBoxEntryClass WebweaverLogin = (AddressBookComboBoxEntryClass)AdressBookLoginComboBox.SelectedItem;
                        // The cast needs a selected entry; SetForm disables this button when the
                        // address-book list is empty.
                        WorkingObject.Login =WebweaverLogin.Login;
                        WorkingObject.Name = WebweaverLogin.Name;
                        // The entry goes into TempSyncConfigurationList, not
                        // SyncConfigurationList, which the lookup and delete handlers scan;
                        // SaveSettings is called straight after.
                        Plugin.PluginClass.TempSyncConfigurationList.Add(WorkingObject);

                        // Einstellungen speichern
                        Plugin.PluginClass.SaveSettings();
                        OutlookWindowOpened = false;
                    }
                    else
                    {
                        // A folder of another item type is rejected with a message; no entry is
                        // created and the text box keeps its previous text.
                        MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"), LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        OutlookWindowOpened = false;
                    }
                }
            }
        }

        /// <summary>
        /// Wired to the calendar text box's TextChanged event in InitializeComponent; its body is
        /// empty, so text changes have no effect.
        /// </summary>
        private void OutlookCalendarTextBoxTextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same flow as the address-book picker without the OutlookWindowOpened guard: attach to
        /// running Outlook, pick, require an appointment folder, build the path, add a "calendar"
        /// entry to TempSyncConfigurationList and save.
        /// </summary>
        private void SelectOutlookCalendarPathButtonClick(object sender, EventArgs e)
        {
            // Outlook initialisieren
            Rendavio.Outlook.Interop.Application SelectedOutlookApplication = null;
            String CompleteOutlookFolderPathName = "";
            String OutlookFolderId = "";
            WebweaverResourcesClass LanguageString = new WebweaverResourcesClass(typeof(OutlookSettingsForm));

            try
            {
                // Fails when no Outlook is running; the message below is shown and the method
                // returns before the form is hidden.
                SelectedOutlookApplication = (Rendavio.Outlook.Interop.Application)Marshal.GetActiveObject("Outlook.Application");
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"), LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.Hide();

            // Outlookmanager öffnen
            Rendavio.Outlook.Interop.NameSpace PIMNameSpac = (Rendavio.Outlook.Interop.NameSpace)SelectedOutlookApplication.GetNamespace("MAPI");
            Rendavio.Outlook.Interop.MAPIFolder SelectedOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PIMNameSpac.PickFolder();

            this.Visible = true;
            this.BringToFront();

            // prüfen ob ein Outlookordner ausgewählt wurde
            if (SelectedOutlookFolder == null)
            {
                // A cancelled picker returns here with the text box and the configuration
                // unchanged.
                return;
            }

            // prüfen ob der gewählte Ordner ein Kalender ist
            if (SelectedOutlookFolder.DefaultItemType.Equals(Rendavio.Outlook.Interop.OlItemType.olAppointmentItem))
            {
                Rendavio.Outlook.Interop.MAPIFolder PathGettingOutlookFolder = SelectedOutlookFolder;
                CompleteOutlookFolderPathName = "\\" + SelectedOutlookFolder.Name;

                try
                {
                    while (true)
                    {
                        // Walks upward one parent per pass until the read or cast throws,
                        // prepending each name as in the address-book handler.
                        PathGettingOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PathGettingOutlookFolder.Parent;
                        CompleteOutlookFolderPathName = "\\" + PathGettingOutlookFolder.Name + CompleteOutlookFolderPathName;
                    }
                }
                catch (System.Exception Ex)
                {
                }

                OutlookCalendarTextBox.Text = CompleteOutlookFolderPathName;
                OutlookFolderId = SelectedOutlookFolder.EntryID;

                SyncObjectClass WorkingObject = new SyncObjectClass();
                WorkingObject.DestinationFolder = CompleteOutlookFolderPathName;
                WorkingObject.DestinationFolderId = OutlookFolderId;
                // The type string must be exactly "calendar", because the lookup and delete
                // handlers compare it with Equals.
                WorkingObject.ObjectType = "calendar";
                WorkingObject.PIMName = "Outlook";


                // Login aus dem Webweaverlogin-Feld lesen
                CalendarComboBoxEntryClass WebweaverLogin = (CalendarComboBoxEntryClass)CalendarLoginComboBox.SelectedItem;
                WorkingObject.Login = WebweaverLogin.Login;
                WorkingObject.Name = WebweaverLogin.Name;
                // As with address books, the new link lands in TempSyncConfigurationList and is
                // saved at once.
                Plugin.PluginClass.TempSyncConfigurationList.Add(WorkingObject);

                // Einstellungen speichern
                Plugin.PluginClass.SaveSettings();
            }
            else
            {
                MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"), LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Calendar counterpart of the address-book lookup: clears the box, then the last
        /// "calendar"/"Outlook" entry with an exactly equal login supplies the path.
        /// </summary>
        private void CalendarLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Texbox auszufüllen falls bei der gewählten Webweaveradresse schon ein Outlookordner angegeben ist
            OutlookCalendarTextBox.Text = "";

            // Combobox auslesen
            CalendarComboBoxEntryClass SelectedWebweaverLogin = (CalendarComboBoxEntryClass)CalendarLoginComboBox.SelectedItem;

            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                if (WorkingObject.Login.Equals(SelectedWebweaverLogin.Login) && WorkingObject.ObjectType.Equals("calendar") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookCalendarTextBox.Text = WorkingObject.DestinationFolder;
                }
            }
        }

        /// <summary>
        /// Removes the first calendar entry whose login is a substring of the combo text, clears
        /// the box, saves and stops; the break keeps the index loop from skipping an entry after
        /// Remove.
        /// </summary>
        private void DeleteCalendarSettingButtonClick(object sender, EventArgs e)
        {
            // Einstellung löschen
            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                if (CalendarLoginComboBox.Text.Contains(WorkingObject.Login) && WorkingObject.ObjectType.Equals("calendar") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookCalendarTextBox.Text = "";
                    Plugin.PluginClass.SyncConfigurationList.Remove(WorkingObject);
                    Plugin.PluginClass.SaveSettings();
                    break;
                }
            }
        }


        /// <summary>
        /// Notes lookup: clears the box, then the last "notes"/"Outlook" entry with an exactly
        /// equal login supplies the shown path.
        /// </summary>
        private void NotesLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Texbox auszufüllen falls bei der gewählten Wemweaveradresse schon ein Outlookordner angegeben ist
            OutlookNotesTextBox.Text = "";

            // Combobox auslesen
            NotesComboBoxEntryClass SelectedWebweaverLogin = (NotesComboBoxEntryClass)NotesLoginComboBox.SelectedItem;

            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                if (WorkingObject.Login.Equals(SelectedWebweaverLogin.Login) && WorkingObject.ObjectType.Equals("notes") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookNotesTextBox.Text = WorkingObject.DestinationFolder;
                }
            }
        }

        /// <summary>
        /// Notes picker: same attach, pick and path steps, accepting only folders whose default
        /// item type is olNoteItem and storing a "notes" entry.
        /// </summary>
        private void SelectOutlookNotesPathButtonClick(object sender, EventArgs e)
        {
            // Outlook initialisieren
            Rendavio.Outlook.Interop.Application SelectedOutlookApplication = null;
            String CompleteOutlookFolderPathName = "";
            String OutlookFolderId = "";
            WebweaverResourcesClass LanguageString = new WebweaverResourcesClass(typeof(OutlookSettingsForm));

            try
            {
                SelectedOutlookApplication = (Rendavio.Outlook.Interop.Application)Marshal.GetActiveObject("Outlook.Application");
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"), LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.Hide();

            // Outlookmanager öffnen
            Rendavio.Outlook.Interop.NameSpace PIMNameSpac = (Rendavio.Outlook.Interop.NameSpace)SelectedOutlookApplication.GetNamespace("MAPI");
            Rendavio.Outlook.Interop.MAPIFolder SelectedOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PIMNameSpac.PickFolder();

            this.Visible = true;
            this.BringToFront();

            // prüfen ob ein Outlookordner ausgewählt wurde
            if (SelectedOutlookFolder == null)
            {
                return;
            }

            // prüfen ob der gewählte Ordner ein Notizenbuch ist
            if (SelectedOutlookFolder.DefaultItemType.Equals(Rendavio.Outlook.Interop.OlItemType.olNoteItem))
            {
                Rendavio.Outlook.Interop.MAPIFolder PathGettingOutlookFolder = SelectedOutlookFolder;
                CompleteOutlookFolderPathName = "\\" + SelectedOutlookFolder.Name;

                try
                {
                    while (true)
                    {
                        // Same parent walk as above, ended by the first exception from Parent or
                        // the cast.
                        PathGettingOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PathGettingOutlookFolder.Parent;
                        CompleteOutlookFolderPathName = "\\" + PathGettingOutlookFolder.Name + CompleteOutlookFolderPathName;
                    }
                }
                catch (System.Exception Ex)
                {
                }

                OutlookNotesTextBox.Text = CompleteOutlookFolderPathName;
                OutlookFolderId = SelectedOutlookFolder.EntryID;

                SyncObjectClass WorkingObject = new SyncObjectClass();
                WorkingObject.DestinationFolder = CompleteOutlookFolderPathName;
                WorkingObject.DestinationFolderId = OutlookFolderId;
                // "notes" must match the string the notes lookup and delete handlers compare
                // against.
                WorkingObject.ObjectType = "notes";
                WorkingObject.PIMName = "Outlook";

                // Login aus dem Webweaverlogin-Feld lesen
                NotesComboBoxEntryClass WebweaverLogin = (NotesComboBoxEntryClass)NotesLoginComboBox.SelectedItem;
                WorkingObject.Login = WebweaverLogin.Login;
                WorkingObject.Name = WebweaverLogin.Name;
                // The notes link is added to TempSyncConfigurationList and saved immediately.
                Plugin.PluginClass.TempSyncConfigurationList.Add(WorkingObject);

                // Einstellungen speichern
                Plugin.PluginClass.SaveSettings();
            }
            else
            {
                MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"), LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Removes the first notes entry whose login occurs in the combo text, saves and breaks, so
        /// one click removes one entry.
        /// </summary>
        private void DeleteNotesSettingButtonClick(object sender, EventArgs e)
        {
            // Einstellung löschen
            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                if (NotesLoginComboBox.Text.Contains(WorkingObject.Login) && WorkingObject.ObjectType.Equals("notes") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookNotesTextBox.Text = "";
                    Plugin.PluginClass.SyncConfigurationList.Remove(WorkingObject);
                    Plugin.PluginClass.SaveSettings();
                    break;
                }
            }
        }

        /// <summary>
        /// Tasks lookup: clears the box, then the last "tasks"/"Outlook" entry with an exactly
        /// equal login supplies the shown path.
        /// </summary>
        private void TasksLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Texbox auszufüllen falls bei der gewählten Wemweaveradresse schon ein Outlookordner angegeben ist
            OutlookTasksPathTextBox.Text = "";

            // Combobox auslesen
            TasksComboBoxEntryClass SelectedWebweaverLogin = (TasksComboBoxEntryClass)TasksLoginComboBox.SelectedItem;

            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                if (WorkingObject.Login.Equals(SelectedWebweaverLogin.Login) && WorkingObject.ObjectType.Equals("tasks") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookTasksPathTextBox.Text = WorkingObject.DestinationFolder;
                }
            }
        }

        /// <summary>
        /// Tasks picker: same flow as the notes picker, accepting only olTaskItem folders and
        /// storing a "tasks" entry.
        /// </summary>
        private void SelectOutlookTasksPathButtonClick(object sender, EventArgs e)
        {
            // Outlook initialisieren
            Rendavio.Outlook.Interop.Application SelectedOutlookApplication = null;
            String CompleteOutlookFolderPathName = "";
            String OutlookFolderId = "";
            WebweaverResourcesClass LanguageString = new WebweaverResourcesClass(typeof(OutlookSettingsForm));

            try
            {
                SelectedOutlookApplication = (Rendavio.Outlook.Interop.Application)Marshal.GetActiveObject("Outlook.Application");
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"), LanguageString.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.Hide();

            // Outlookmanager öffnen
            Rendavio.Outlook.Interop.NameSpace PIMNameSpac = (Rendavio.Outlook.Interop.NameSpace)SelectedOutlookApplication.GetNamespace("MAPI");
            Rendavio.Outlook.Interop.MAPIFolder SelectedOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PIMNameSpac.PickFolder();

            this.Visible = true;
            this.BringToFront();

            // prüfen ob ein Outlookordner ausgewählt wurde
            if (SelectedOutlookFolder == null)
            {
                return;
            }

            // prüfen ob der gewählte Ordner eine Aufgabenliste ist
            if (SelectedOutlookFolder.DefaultItemType.Equals(Rendavio.Outlook.Interop.OlItemType.olTaskItem))
            {
                Rendavio.Outlook.Interop.MAPIFolder PathGettingOutlookFolder = SelectedOutlookFolder;
                CompleteOutlookFolderPathName = "\\" + SelectedOutlookFolder.Name;

                try
                {
                    while (true)
                    {
                        // Same parent walk; the catch below ends it and keeps the path built so
                        // far.
                        PathGettingOutlookFolder = (Rendavio.Outlook.Interop.MAPIFolder)PathGettingOutlookFolder.Parent;
                        CompleteOutlookFolderPathName = "\\" + PathGettingOutlookFolder.Name + CompleteOutlookFolderPathName;
                    }
                }
                catch (System.Exception Ex)
                {
                }

                OutlookTasksPathTextBox.Text = CompleteOutlookFolderPathName;
                OutlookFolderId = SelectedOutlookFolder.EntryID;

                SyncObjectClass WorkingObject = new SyncObjectClass();
                WorkingObject.DestinationFolder = CompleteOutlookFolderPathName;
                WorkingObject.DestinationFolderId = OutlookFolderId;
                // "tasks" must match the type string used by the tasks lookup and delete handlers.
                WorkingObject.ObjectType = "tasks";
                WorkingObject.PIMName = "Outlook";

                // Login aus dem Webweaverlogin-Feld lesen
                TasksComboBoxEntryClass WebweaverLogin = (TasksComboBoxEntryClass)TasksLoginComboBox.SelectedItem;
                WorkingObject.Login = WebweaverLogin.Login;
                WorkingObject.Name = WebweaverLogin.Name;
                // The tasks link goes into TempSyncConfigurationList and is saved right away.
                Plugin.PluginClass.TempSyncConfigurationList.Add(WorkingObject);

                // Einstellungen speichern
                Plugin.PluginClass.SaveSettings();
            }
            else
            {
                MessageBox.Show(LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"), LanguageString.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Removes the first tasks entry whose login occurs in the combo text, clears the box,
        /// saves and breaks after one removal.
        /// </summary>
        private void DeleteTasksOutlookPathButtonClick(object sender, EventArgs e)
        {
            // Einstellung löschen
            for (Int32 i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
            {
                SyncObjectClass WorkingObject = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];

                if (TasksLoginComboBox.Text.Contains(WorkingObject.Login) && WorkingObject.ObjectType.Equals("tasks") && WorkingObject.PIMName.Equals("Outlook"))
                {
                    OutlookTasksPathTextBox.Text = "";
                    Plugin.PluginClass.SyncConfigurationList.Remove(WorkingObject);
                    Plugin.PluginClass.SaveSettings();
                    break;
                }
            }
        }
        #endregion







        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call disposes the designer container; the finalizer path
            // skips to the base class.
            if (disposing)
            {
                // InitializeComponent here never assigns components, so it stays null and this
                // check keeps Dispose from throwing.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The base call must always run, on both paths, so the form releases its window and
            // child controls.
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.AdressBookTabPage = new System.Windows.Forms.TabPage();
            this.DeleteAdressBookSettingButton = new System.Windows.Forms.Button();
            this.SelectOutlookAdressBookPathButton = new System.Windows.Forms.Button();
            this.OutlookAdressBookTextBox = new System.Windows.Forms.TextBox();
            this.AdressBookOutlookLabel = new System.Windows.Forms.Label();
            this.LoginLabel = new System.Windows.Forms.Label();
            this.AdressBookLoginComboBox = new System.Windows.Forms.ComboBox();
            this.CalendarTabPage = new System.Windows.Forms.TabPage();
            this.DeleteCalendarSettingButton = new System.Windows.Forms.Button();
            this.SelectOutlookCalendarPathButton = new System.Windows.Forms.Button();
            this.OutlookCalendarTextBox = new System.Windows.Forms.TextBox();
            this.CalendarOutlookLabel = new System.Windows.Forms.Label();
            this.CalendarLoginLabel = new System.Windows.Forms.Label();
            this.CalendarLoginComboBox = new System.Windows.Forms.ComboBox();
            this.NotesTabPage = new System.Windows.Forms.TabPage();
            this.DeleteNotesSettingButton = new System.Windows.Forms.Button();
            this.SelectOutlookNotesPathButton = new System.Windows.Forms.Button();
            this.OutlookNotesTextBox = new System.Windows.Forms.TextBox();
            this.NotesOutlookLabel = new System.Windows.Forms.Label();
            this.NotesLoginLabel = new System.Windows.Forms.Label();
            this.NotesLoginComboBox = new System.Windows.Forms.ComboBox();
            this.TasksTabPage = new System.Windows.Forms.TabPage();
            this.DeleteTasksOutlookPathButton = new System.Windows.Forms.Button();
            this.SelectOutlookTasksPathButton = new System.Windows.Forms.Button();
            this.OutlookTasksPathTextBox = new System.Windows.Forms.TextBox();
            this.TasksOutlookLabel = new System.Windows.Forms.Label();
            this.TasksLoginLabel = new System.Windows.Forms.Label();
            this.TasksLoginComboBox = new System.Windows.Forms.ComboBox();
            this.MainTabControl.SuspendLayout();
            this.AdressBookTabPage.SuspendLayout();
            this.CalendarTabPage.SuspendLayout();
            this.NotesTabPage.SuspendLayout();
            this.TasksTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(64, 224);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.Location = new System.Drawing.Point(329, 224);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 1;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.AdressBookTabPage);
            this.MainTabControl.Controls.Add(this.CalendarTabPage);
            this.MainTabControl.Controls.Add(this.NotesTabPage);
            this.MainTabControl.Controls.Add(this.TasksTabPage);
            this.MainTabControl.Location = new System.Drawing.Point(3, 12);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(453, 206);
            this.MainTabControl.TabIndex = 2;
            // 
            // AdressBookTabPage
            // 
            this.AdressBookTabPage.Controls.Add(this.DeleteAdressBookSettingButton);
            this.AdressBookTabPage.Controls.Add(this.SelectOutlookAdressBookPathButton);
            this.AdressBookTabPage.Controls.Add(this.OutlookAdressBookTextBox);
            this.AdressBookTabPage.Controls.Add(this.AdressBookOutlookLabel);
            this.AdressBookTabPage.Controls.Add(this.LoginLabel);
            this.AdressBookTabPage.Controls.Add(this.AdressBookLoginComboBox);
            this.AdressBookTabPage.Location = new System.Drawing.Point(4, 22);
            this.AdressBookTabPage.Name = "AdressBookTabPage";
            this.AdressBookTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AdressBookTabPage.Size = new System.Drawing.Size(445, 180);
            this.AdressBookTabPage.TabIndex = 0;
            this.AdressBookTabPage.Text = "Adressbuch";
            this.AdressBookTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteAdressBookSettingButton
            // 
            this.DeleteAdressBookSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteAdressBookSettingButton.Name = "DeleteAdressBookSettingButton";
            this.DeleteAdressBookSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteAdressBookSettingButton.TabIndex = 5;
            this.DeleteAdressBookSettingButton.Text = "Einstellung löschen";
            this.DeleteAdressBookSettingButton.UseVisualStyleBackColor = true;
            this.DeleteAdressBookSettingButton.Click += new System.EventHandler(this.DeleteAdressBookSettingButtonClick);
            // 
            // SelectOutlookAdressBookPathButton
            // 
            this.SelectOutlookAdressBookPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookAdressBookPathButton.Name = "SelectOutlookAdressBookPathButton";
            this.SelectOutlookAdressBookPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookAdressBookPathButton.TabIndex = 4;
            this.SelectOutlookAdressBookPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookAdressBookPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookAdressBookPathButton.Click += new System.EventHandler(this.SelectOutlookAdressBookPathButtonClick);
            // 
            // OutlookAdressBookTextBox
            // 
            this.OutlookAdressBookTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookAdressBookTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookAdressBookTextBox.Name = "OutlookAdressBookTextBox";
            this.OutlookAdressBookTextBox.ReadOnly = true;
            this.OutlookAdressBookTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookAdressBookTextBox.TabIndex = 3;
            // 
            // AdressBookOutlookLabel
            // 
            this.AdressBookOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.AdressBookOutlookLabel.Name = "AdressBookOutlookLabel";
            this.AdressBookOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.AdressBookOutlookLabel.TabIndex = 2;
            this.AdressBookOutlookLabel.Text = "Adressbuch-Ordner";
            this.AdressBookOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LoginLabel
            // 
            this.LoginLabel.Location = new System.Drawing.Point(3, 14);
            this.LoginLabel.Name = "LoginLabel";
            this.LoginLabel.Size = new System.Drawing.Size(110, 23);
            this.LoginLabel.TabIndex = 1;
            this.LoginLabel.Text = "Adressbuch";
            this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AdressBookLoginComboBox
            // 
            this.AdressBookLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AdressBookLoginComboBox.FormattingEnabled = true;
            this.AdressBookLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.AdressBookLoginComboBox.Name = "AdressBookLoginComboBox";
            this.AdressBookLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.AdressBookLoginComboBox.TabIndex = 0;
            this.AdressBookLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.AdressBookLoginComboBoxSelectedIndexChanged);
            // 
            // CalendarTabPage
            // 
            this.CalendarTabPage.Controls.Add(this.DeleteCalendarSettingButton);
            this.CalendarTabPage.Controls.Add(this.SelectOutlookCalendarPathButton);
            this.CalendarTabPage.Controls.Add(this.OutlookCalendarTextBox);
            this.CalendarTabPage.Controls.Add(this.CalendarOutlookLabel);
            this.CalendarTabPage.Controls.Add(this.CalendarLoginLabel);
            this.CalendarTabPage.Controls.Add(this.CalendarLoginComboBox);
            this.CalendarTabPage.Location = new System.Drawing.Point(4, 22);
            this.CalendarTabPage.Name = "CalendarTabPage";
            this.CalendarTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CalendarTabPage.Size = new System.Drawing.Size(445, 180);
            this.CalendarTabPage.TabIndex = 1;
            this.CalendarTabPage.Text = "Kalender";
            this.CalendarTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteCalendarSettingButton
            // 
            this.DeleteCalendarSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteCalendarSettingButton.Name = "DeleteCalendarSettingButton";
            this.DeleteCalendarSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteCalendarSettingButton.TabIndex = 11;
            this.DeleteCalendarSettingButton.Text = "Einstellung löschen";
            this.DeleteCalendarSettingButton.UseVisualStyleBackColor = true;
            this.DeleteCalendarSettingButton.Click += new System.EventHandler(this.DeleteCalendarSettingButtonClick);
            // 
            // SelectOutlookCalendarPathButton
            // 
            this.SelectOutlookCalendarPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookCalendarPathButton.Name = "SelectOutlookCalendarPathButton";
            this.SelectOutlookCalendarPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookCalendarPathButton.TabIndex = 10;
            this.SelectOutlookCalendarPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookCalendarPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookCalendarPathButton.Click += new System.EventHandler(this.SelectOutlookCalendarPathButtonClick);
            // 
            // OutlookCalendarTextBox
            // 
            this.OutlookCalendarTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookCalendarTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookCalendarTextBox.Name = "OutlookCalendarTextBox";
            this.OutlookCalendarTextBox.ReadOnly = true;
            this.OutlookCalendarTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookCalendarTextBox.TabIndex = 9;
            this.OutlookCalendarTextBox.TextChanged += new System.EventHandler(this.OutlookCalendarTextBoxTextChanged);
            // 
            // CalendarOutlookLabel
            // 
            this.CalendarOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.CalendarOutlookLabel.Name = "CalendarOutlookLabel";
            this.CalendarOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.CalendarOutlookLabel.TabIndex = 8;
            this.CalendarOutlookLabel.Text = "Kalender-Ordner";
            this.CalendarOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CalendarLoginLabel
            // 
            this.CalendarLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.CalendarLoginLabel.Name = "CalendarLoginLabel";
            this.CalendarLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.CalendarLoginLabel.TabIndex = 7;
            this.CalendarLoginLabel.Text = "Kalender";
            this.CalendarLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CalendarLoginComboBox
            // 
            this.CalendarLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CalendarLoginComboBox.FormattingEnabled = true;
            this.CalendarLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.CalendarLoginComboBox.Name = "CalendarLoginComboBox";
            this.CalendarLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.CalendarLoginComboBox.TabIndex = 6;
            this.CalendarLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.CalendarLoginComboBoxSelectedIndexChanged);
            // 
            // NotesTabPage
            // 
            this.NotesTabPage.Controls.Add(this.DeleteNotesSettingButton);
            this.NotesTabPage.Controls.Add(this.SelectOutlookNotesPathButton);
            this.NotesTabPage.Controls.Add(this.OutlookNotesTextBox);
            this.NotesTabPage.Controls.Add(this.NotesOutlookLabel);
            this.NotesTabPage.Controls.Add(this.NotesLoginLabel);
            this.NotesTabPage.Controls.Add(this.NotesLoginComboBox);
            this.NotesTabPage.Location = new System.Drawing.Point(4, 22);
            this.NotesTabPage.Name = "NotesTabPage";
            this.NotesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.NotesTabPage.Size = new System.Drawing.Size(445, 180);
            this.NotesTabPage.TabIndex = 2;
            this.NotesTabPage.Text = "Notizen";
            this.NotesTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteNotesSettingButton
            // 
            this.DeleteNotesSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteNotesSettingButton.Name = "DeleteNotesSettingButton";
            this.DeleteNotesSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteNotesSettingButton.TabIndex = 17;
            this.DeleteNotesSettingButton.Text = "Einstellung löschen";
            this.DeleteNotesSettingButton.UseVisualStyleBackColor = true;
            this.DeleteNotesSettingButton.Click += new System.EventHandler(this.DeleteNotesSettingButtonClick);
            // 
            // SelectOutlookNotesPathButton
            // 
            this.SelectOutlookNotesPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookNotesPathButton.Name = "SelectOutlookNotesPathButton";
            this.SelectOutlookNotesPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookNotesPathButton.TabIndex = 16;
            this.SelectOutlookNotesPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookNotesPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookNotesPathButton.Click += new System.EventHandler(this.SelectOutlookNotesPathButtonClick);
            // 
            // OutlookNotesTextBox
            // 
            this.OutlookNotesTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookNotesTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookNotesTextBox.Name = "OutlookNotesTextBox";
            this.OutlookNotesTextBox.ReadOnly = true;
            this.OutlookNotesTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookNotesTextBox.TabIndex = 15;
            // 
            // NotesOutlookLabel
            // 
            this.NotesOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.NotesOutlookLabel.Name = "NotesOutlookLabel";
            this.NotesOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.NotesOutlookLabel.TabIndex = 14;
            this.NotesOutlookLabel.Text = "Notizen-Ordner";
            this.NotesOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NotesLoginLabel
            // 
            this.NotesLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.NotesLoginLabel.Name = "NotesLoginLabel";
            this.NotesLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.NotesLoginLabel.TabIndex = 13;
            this.NotesLoginLabel.Text = "Notizen";
            this.NotesLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NotesLoginComboBox
            // 
            this.NotesLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NotesLoginComboBox.FormattingEnabled = true;
            this.NotesLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.NotesLoginComboBox.Name = "NotesLoginComboBox";
            this.NotesLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.NotesLoginComboBox.TabIndex = 12;
            this.NotesLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.NotesLoginComboBoxSelectedIndexChanged);
            // 
            // TasksTabPage
            // 
            this.TasksTabPage.Controls.Add(this.DeleteTasksOutlookPathButton);
            this.TasksTabPage.Controls.Add(this.SelectOutlookTasksPathButton);
            this.TasksTabPage.Controls.Add(this.OutlookTasksPathTextBox);
            this.TasksTabPage.Controls.Add(this.TasksOutlookLabel);
            this.TasksTabPage.Controls.Add(this.TasksLoginLabel);
            this.TasksTabPage.Controls.Add(this.TasksLoginComboBox);
            this.TasksTabPage.Location = new System.Drawing.Point(4, 22);
            this.TasksTabPage.Name = "TasksTabPage";
            this.TasksTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.TasksTabPage.Size = new System.Drawing.Size(445, 180);
            this.TasksTabPage.TabIndex = 3;
            this.TasksTabPage.Text = "Aufgaben";
            this.TasksTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteTasksOutlookPathButton
            // 
            this.DeleteTasksOutlookPathButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteTasksOutlookPathButton.Name = "DeleteTasksOutlookPathButton";
            this.DeleteTasksOutlookPathButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteTasksOutlookPathButton.TabIndex = 23;
            this.DeleteTasksOutlookPathButton.Text = "Einstellung löschen";
            this.DeleteTasksOutlookPathButton.UseVisualStyleBackColor = true;
            this.DeleteTasksOutlookPathButton.Click += new System.EventHandler(this.DeleteTasksOutlookPathButtonClick);
            // 
            // SelectOutlookTasksPathButton
            // 
            this.SelectOutlookTasksPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookTasksPathButton.Name = "SelectOutlookTasksPathButton";
            this.SelectOutlookTasksPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookTasksPathButton.TabIndex = 22;
            this.SelectOutlookTasksPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookTasksPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookTasksPathButton.Click += new System.EventHandler(this.SelectOutlookTasksPathButtonClick);
            // 
            // OutlookTasksPathTextBox
            // 
            this.OutlookTasksPathTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookTasksPathTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookTasksPathTextBox.Name = "OutlookTasksPathTextBox";
            this.OutlookTasksPathTextBox.ReadOnly = true;
            this.OutlookTasksPathTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookTasksPathTextBox.TabIndex = 21;
            // 
            // TasksOutlookLabel
            // 
            this.TasksOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.TasksOutlookLabel.Name = "TasksOutlookLabel";
            this.TasksOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.TasksOutlookLabel.TabIndex = 20;
            this.TasksOutlookLabel.Text = "Aufgaben-Ordner";
            this.TasksOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TasksLoginLabel
            // 
            this.TasksLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.TasksLoginLabel.Name = "TasksLoginLabel";
            this.TasksLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.TasksLoginLabel.TabIndex = 19;
            this.TasksLoginLabel.Text = "Aufgaben";
            this.TasksLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TasksLoginComboBox
            // 
            this.TasksLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TasksLoginComboBox.FormattingEnabled = true;
            this.TasksLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.TasksLoginComboBox.Name = "TasksLoginComboBox";
            this.TasksLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.TasksLoginComboBox.TabIndex = 18;
            this.TasksLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.TasksLoginComboBoxSelectedIndexChanged);
            // 
            // OutlookSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 251);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutlookSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Outlookeinstellungen";
            this.MainTabControl.ResumeLayout(false);
            this.AdressBookTabPage.ResumeLayout(false);
            this.AdressBookTabPage.PerformLayout();
            this.CalendarTabPage.ResumeLayout(false);
            this.CalendarTabPage.PerformLayout();
            this.NotesTabPage.ResumeLayout(false);
            this.NotesTabPage.PerformLayout();
            this.TasksTabPage.ResumeLayout(false);
            this.TasksTabPage.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Designer-created controls: each is created in InitializeComponent and relabeled from
        /// resources in the constructor.
        /// </summary>
        private Button OKButton;
        private Button DismissButton;

        /// <summary>
        /// The folder text boxes are read-only in the designer, so their text changes only through
        /// the select, lookup and delete handlers.
        /// </summary>
        private TextBox OutlookTasksPathTextBox;
        private Button SelectOutlookTasksPathButton;
        private Button DeleteTasksOutlookPathButton;

        /// <summary>
        /// Each login combo box is a drop-down list filled only by SetForm; its selection drives
        /// the text box of its tab.
        /// </summary>
        private ComboBox TasksLoginComboBox;
        private Label TasksLoginLabel;
        private Label TasksOutlookLabel;

        private ComboBox NotesLoginComboBox;
        private Label NotesLoginLabel;
        private Label NotesOutlookLabel;
        private TextBox OutlookNotesTextBox;
        private Button SelectOutlookNotesPathButton;
        private Button DeleteNotesSettingButton;
        private TextBox OutlookCalendarTextBox;

        private ComboBox CalendarLoginComboBox;
        private Label CalendarLoginLabel;
        private Label CalendarOutlookLabel;
        private Button SelectOutlookCalendarPathButton;
        private Button DeleteCalendarSettingButton;

        private TabPage TasksTabPage;
        private TabPage NotesTabPage;
        private TabPage CalendarTabPage;

        private ComboBox AdressBookLoginComboBox;
        private Label LoginLabel;
        private Label AdressBookOutlookLabel;
        private TextBox OutlookAdressBookTextBox;
        private Button SelectOutlookAdressBookPathButton;
        private Button DeleteAdressBookSettingButton;

        private TabPage AdressBookTabPage;

        /// <summary>
        /// Holds the four tab pages in the order address book, calendar, notes, tasks, set by the
        /// Controls.Add calls in InitializeComponent.
        /// </summary>
        private TabControl MainTabControl;
    }
}
