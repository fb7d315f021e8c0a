/*
 * Synchronizes calendar entries between a server account and a local PIM for every account checked
 * in CalendarsCheckedListBox. The PIM is either an Outlook folder reached through the MAPI
 * namespace or a Thunderbird iCal file. For each account the method checks the target, loads the
 * server entries into the shared calendarEntriesHashtable and the PIM entries into a local table,
 * and may offer to build the sync database. PimEntry.CheckSyncMode then gives each entry a
 * SyncMode, and the resulting calendarEntriesList, possibly filtered in the ControlSyncItems
 * review dialog, is split by mode into batches that the Add, Delete and Change helpers apply to
 * the server and to the PIM. Progress and counts go to StatusTextBox throughout, and the shared
 * collections are reset for each account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MideTec;
using Plugin;
using Microsoft.Office.Interop.Outlook;

namespace PimSync
{
    public partial class MainSync : Form
    {
        #region CalendarSync
        #region Startups
        /// <summary>
        /// Expects an Outlook Application instance, but it is only used for accounts whose PIM name
        /// is "Outlook". There the folder is looked up again by DestinationFolderId at each stage
        /// instead of being held from one stage to the next.
        /// </summary>
        private void StartCalendarSync(Microsoft.Office.Interop.Outlook.Application outlook)
        {
            // Limits the Outlook-unavailable warning in the outer catch to a single message box
            // per run, however many Outlook accounts fail.
            bool outlookMessageShown = false;
            // Declared outside the loop's try block so that the catch handler at the end can
            // choose the message that fits the PIM of the failing account.
            string pimName = string.Empty;
            // Both shared collections start the run empty; they are cleared again for each account
            // inside the loop.
            calendarEntriesList.Clear();
            calendarEntriesHashtable.Clear();
            
            // Each checked item is cast to SyncObject, which supplies the name, login, PIM name
            // and destination. The destination is an Outlook folder ID for Outlook and an iCal
            // file path for Thunderbird.
            foreach (SyncObject syncObject in CalendarsCheckedListBox.CheckedItems)
            {
                // Any exception escaping this block, including the rethrow from the write phase,
                // lands in the handler at the end of the loop body. That handler shows a
                // PIM-specific warning and lets the loop move on to the next checked account.
                try
                {
                    // StatusTextBox
                    string temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.HandleSync.Text");
                    // The resource text carries the %1 and %2 placeholders, filled here with the
                    // account name and the login; the status lines below use the same Replace
                    // pattern to fill %1 with a count or a path.
                    temp = temp.Replace("%1", syncObject.Name);
                    temp = temp.Replace("%2", syncObject.Login);
                    StatusTextBox.AppendText(temp + Environment.NewLine);

                    // init
                    pimName = syncObject.PIMName;
                    // Reset for each account, so that the counts, the comparison and the write
                    // lists below only see data for the current login and nothing carried over
                    // from the previous account.
                    calendarEntriesList.Clear();
                    calendarEntriesHashtable.Clear();

                    // Prüfen ob ein Ziel und welcher Ordner definiert worden ist
                    if (string.IsNullOrEmpty(syncObject.DestinationFolder) == true)
                    {
                        // A missing destination ends the whole method through the return below,
                        // not just this account. Later checked accounts are not synced, and the
                        // checkbox reset after the loop does not run.
                        MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Text"),
                            WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Title"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        return;
                    }

                    // Ist eine Outlook Anbindung und ist das ein gültiger Outlook-Kalender Ordner ?
                    if (pimName == "Outlook")
                    {
                        // The stored folder ID is resolved through the MAPI namespace so the
                        // target can be checked before any server data is fetched.
                        MAPIFolder folder = outlook.GetNamespace("MAPI").GetFolderFromID(syncObject.DestinationFolderId, null);
                        // A null folder also ends the whole method, silently and without a status
                        // line.
                        if (folder == null)
                        {
                            return;
                        }

                        // Only folders whose default item type is appointments are accepted, so a
                        // mail or contacts folder picked as the target is rejected before anything
                        // is read or written. As above, the return ends the whole method.
                        if (folder.DefaultItemType != OlItemType.olAppointmentItem) 
                        {
                            MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"), 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // Ist eine Thunderbird Anbindung und existiert ein ical file
                    if (pimName == "Thunderbird")
                    {
                        // For Thunderbird, DestinationFolder holds the iCal file path. If that
                        // file is missing the loop is left with break: the remaining accounts are
                        // skipped, but the checkbox reset after the loop still runs.
                        if (File.Exists(syncObject.DestinationFolder) == false)
                        {
                            MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.IcalFileNotFound.Text"), 
                                WebweaverResources.GetString("PimSync.MainSyncForm.IcalFileNotFound.Title"), 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.IcalFileNotFound.Text");
                            temp = temp.Replace("%1", syncObject.DestinationFolder);
                            StatusTextBox.AppendText(temp + Environment.NewLine);
                            StatusTextBox.AppendText(WebweaverResources.GetString("PimSyncMainSyncForm.StatusTextBox.SyncCannotContinued.Text") + Environment.NewLine);
                            break;
                        }
                    }

                    // --------------------------------------
                    // Kalendertermine vom Server holen
                    // --------------------------------------
                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.LoadingCalendarEntriesFromServer.Text");
                    // ScrollToCaret keeps the newest status line visible while the server request
                    // runs.
                    StatusTextBox.AppendText(temp + "..." + Environment.NewLine);
                    StatusTextBox.ScrollToCaret();

                    // fill the server entries to the dictionary
                    if (GetCalendarDatesHashtable(syncObject.Login) == true)
                    {
                        // Reached only when GetCalendarDatesHashtable reports success. The count
                        // printed here is read from the shared calendarEntriesHashtable, which
                        // serves as the server side of the comparison below.
                        temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesFromServerRead.Text");
                        temp = temp.Replace("%1", calendarEntriesHashtable.Count.ToString());
                        StatusTextBox.AppendText(temp + Environment.NewLine);

                        // Termine aus dem Outlook Ordner holen
                        Hashtable itemsFromPimHashtable = null;
                        // itemsFromPimHashtable is filled by one of the two branches below, chosen
                        // by the PIM name; it is the PIM side of the comparison.
                        if (pimName == "Outlook") // Outlook 
                        {
                            temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.ReadingEntriesFromOutlookFolder.Text");
                            StatusTextBox.AppendText(temp + " ..." + Environment.NewLine);

                            // The folder is resolved again from its ID because the variable
                            // checked above was scoped to the validation block.
                            MAPIFolder folder = outlook.GetNamespace("MAPI").GetFolderFromID(syncObject.DestinationFolderId, null);
                            itemsFromPimHashtable = GetItemsInOutlookFolderHashtable(folder, outlook);

                            temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberCalendarEntriesFromOutlookRead.Text");
                            temp = temp.Replace("%1", itemsFromPimHashtable.Count.ToString());
                            StatusTextBox.AppendText(temp + Environment.NewLine);
                        }

                        // Termine aus dem Thunderbird Ical-File holen
                        if (pimName == "Thunderbird") // Thunderbird
                        {
                            StatusTextBox.AppendText("Lese Termine aus Thunderbird ..." + Environment.NewLine);

                            // The iCal file at DestinationFolder is read into a table of PIM
                            // entries, the Thunderbird counterpart of the Outlook folder read
                            // above.
                            itemsFromPimHashtable = GetCalendarEntriesFromThunderbirdHashtable(syncObject.DestinationFolder);
                            temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberCalendarEntriesFromThunderbirdRead.Text");
                            temp = temp.Replace("%1", itemsFromPimHashtable.Count.ToString());
                            StatusTextBox.AppendText(temp + Environment.NewLine);
                        }

                        //--------------------------------
                        // Mögliche Datenbankgenerierung
                        //--------------------------------
                        StatusTextBox.AppendText(WebweaverResources.GetString("PimSyncMainSyncForm.StatusTextBox.CheckDatabase.Text") + Environment.NewLine);

                        // Database generation is offered in three situations: the store file
                        // exists but is empty, the file exists but has no calendar entries for
                        // this login, or the file does not exist. Each case also needs both the
                        // server table and the PIM table to hold at least one entry. For example,
                        // 12 server entries and 0 PIM entries never open the dialog.
                        try
                        {
                            // The path is read from a static member of XMLStore, so every account
                            // is checked against the same store file; entries in it are told apart
                            // by object type and login, as the read below shows.
                            string filePath = XMLStore.filePath;
                            if (File.Exists(filePath) == true)
                            {
                                FileInfo fileInfo = new FileInfo(filePath);
                                // A zero-length file is handled the same way as a missing one,
                                // since it holds nothing for any login.
                                if (fileInfo.Length == 0)
                                {
                                    // Keine Hirarchie-Datei vorhanden
                                    if((calendarEntriesHashtable.Count > 0) && (itemsFromPimHashtable.Count > 0))
                                    {
                                        // In der Datenbank sind keine Einträge vorhanden, daher Datenbank generieren
                                        SingleDatabaseGenerator singleDatabaseGenerator = new SingleDatabaseGenerator(syncObject, pimName, (int)SyncObjectType.CalendarEntry);
                                        // The SingleDatabaseGenerator dialog asks for
                                        // confirmation. Only OK runs
                                        // DatabaseGenerator.GenerateDatabase for "calendar" and
                                        // this account, and the number of entries it returns is
                                        // reported. Any other result skips generation, and the
                                        // sync goes on without it.
                                        if (singleDatabaseGenerator.ShowDialog() == DialogResult.OK)
                                        {
                                            DatabaseGenerator databaseGenerator = new DatabaseGenerator();
                                            StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text") + "... " + Environment.NewLine);
                                            int entries = databaseGenerator.GenerateDatabase("calendar", syncObject);
                                            temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text");
                                            temp = temp.Replace("%1", entries.ToString());
                                            StatusTextBox.AppendText(temp + Environment.NewLine);
                                        }
                                    }
                                }
                                else
                                {
                                    // Hirarchie-Datei vorhanden
                                    XMLStore databaseStore = new XMLStore();

                                    // Only CalendarEntry records for the current login are read,
                                    // so a store already filled by other accounts or other object
                                    // types still leads to generation for this account.
                                    List<SyncDataBaseEntry> databaseEntries = databaseStore.ReadAllEntriesForObjectTypeAndLogin(SyncObjectType.CalendarEntry, syncObject.Login);

                                    // A non-empty result means this account already has database
                                    // entries, and nothing is generated.
                                    if (databaseEntries.Count == 0)
                                    {
                                        // In der Datenbank sind keine Einträge vorhanden, daher Datenbank generieren
                                        if ((calendarEntriesHashtable.Count > 0) && (itemsFromPimHashtable.Count > 0))
                                        {
                                            // Same confirmation and generation steps as in the
                                            // empty-file branch above.
                                            SingleDatabaseGenerator singleDatabaseGenerator = new SingleDatabaseGenerator(syncObject, pimName, (int)SyncObjectType.CalendarEntry);
                                            if (singleDatabaseGenerator.ShowDialog() == DialogResult.OK)
                                            {
                                                DatabaseGenerator databaseGenerator = new DatabaseGenerator();
                                                StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text") + "... " + Environment.NewLine);
                                                int entries = databaseGenerator.GenerateDatabase("calendar", syncObject);
                                                temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text");
                                                temp = temp.Replace("%1", entries.ToString());
                                                StatusTextBox.AppendText(temp + Environment.NewLine);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Keine Hirarchie-Datei vorhanden
                                XMLStore databaseStore = new XMLStore();

                                // Same generation steps again, for the case where no store file
                                // exists at all.
                                if ((calendarEntriesHashtable.Count > 0) && (itemsFromPimHashtable.Count > 0))
                                {
                                    // In der Datenbank sind keine Einträge vorhanden, daher Datenbank generieren
                                    SingleDatabaseGenerator singleDatabaseGenerator = new SingleDatabaseGenerator(syncObject, pimName, (int)SyncObjectType.CalendarEntry);
                                    if (singleDatabaseGenerator.ShowDialog() == DialogResult.OK)
                                    {
                                        DatabaseGenerator databaseGenerator = new DatabaseGenerator();
                                        StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text") + "... " + Environment.NewLine);
                                        int entries = databaseGenerator.GenerateDatabase("calendar", syncObject);
                                        temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text");
                                        temp = temp.Replace("%1", entries.ToString());
                                        StatusTextBox.AppendText(temp + Environment.NewLine);
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            // Any failure while checking or generating the database is shown in a
                            // message box and then swallowed. The comparison below still runs with
                            // whatever database state exists.
                            MessageBox.Show(WebweaverResources.GetString("PimSync.GenerateDatabaseError.Text"), 
                                WebweaverResources.GetString("PimSync.GenerateDatabaseError.Title"), 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Appended in every case, whether a database was generated, skipped or
                        // failed.
                        StatusTextBox.AppendText(WebweaverResources.GetString("PimSyncMainSyncForm.StatusTextBox.DatabaseChecked.Text") + Environment.NewLine);

                        // --------------------------------------
                        // Kalendertermine abgleichen
                        // --------------------------------------
                        temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.CalculateSync.Text");
                        StatusTextBox.AppendText(temp + " ... ");

                        List<SingleSyncObject> tempCalendarEntriesList = new List<SingleSyncObject>();
                        // CheckSyncMode compares the server table with the PIM table for this
                        // login and object type. It returns a list of SingleSyncObject items, and
                        // each item's ActualSyncMode decides below which action it gets.
                        tempCalendarEntriesList = PimEntry.CheckSyncMode(calendarEntriesHashtable, itemsFromPimHashtable, syncObject.Login, 
                            1, SyncObjectType.CalendarEntry);

                        temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.Ready.Text");
                        StatusTextBox.AppendText(temp + Environment.NewLine);

                        // Stays false when no review is requested or when the review list is
                        // empty. It is set only by Cancel in the review dialog, and in that case
                        // nothing is written for this account.
                        bool syncCanceled = false;
                        // With the review option checked, the user can inspect the planned changes
                        // and deselect some of them before any write happens.
                        if (ControlSyncChangesCheckBox.Checked == true)
                        {
                            ControlSyncItems controlSyncItems = new ControlSyncItems(pimName);
                            controlSyncItems.SetForm(tempCalendarEntriesList, syncObject, SyncObjectType.CalendarEntry);
                            // An empty list view means there is nothing to review, so the dialog
                            // is not shown and the computed list is used as is.
                            if (controlSyncItems.PimItemsListView.Items.Count > 0)
                            {
                                if (controlSyncItems.ShowDialog() == DialogResult.Cancel)
                                {
                                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.SyncCanceled.Text");
                                    StatusTextBox.AppendText(temp + Environment.NewLine);
                                    syncCanceled = true;
                                }
                                // Otherwise OkButtonClick has set calendarEntriesList to the
                                // entries to sync, an empty list when all were unchecked.
                                // Refresh repaints the main form after the modal dialog closes,
                                // before the long write phase begins.
                                this.Refresh();
                            }
                            else
                            {
                                calendarEntriesList = tempCalendarEntriesList;
                            }
                            // The dialog is disposed on both paths through this block, whether it
                            // was shown or not.
                            controlSyncItems.Dispose();
                        }
                        else
                        {
                            // Without the review option, every computed entry is applied
                            // unchanged.
                            calendarEntriesList = tempCalendarEntriesList;
                        }

                        //--------------------------------
                        // Sync durchführen
                        //--------------------------------
                        try
                        {
                            if (syncCanceled == false)
                            {
                                // Entries are sorted into one list per action so that each helper
                                // below can take its batch in one call. The lists named for
                                // Outlook also hold the PIM-side entries when the PIM is
                                // Thunderbird.
                                List<SingleSyncObject> syncEntriesAddToCalendarList = new List<SingleSyncObject>();
                                List<SingleSyncObject> syncEntriesDeleteOnServerList = new List<SingleSyncObject>();
                                List<SingleSyncObject> syncEntriesOverrideOnServerList = new List<SingleSyncObject>();
                                List<SingleSyncObject> syncEntriesAddToOutlookList = new List<SingleSyncObject>();
                                List<SingleSyncObject> syncEntriesDeleteFromOutlookList = new List<SingleSyncObject>();
                                List<SingleSyncObject> syncEntriesNoSyncList = new List<SingleSyncObject>();

                                // Counters for the status report. All of them take the return
                                // value of the matching helper, except noSyncCounter and
                                // overridePIMEntriesCounter, which are counted in the loop below.
                                int addedNewEntriesCounter = 0;
                                int addedEntriesCounter = 0;
                                int overridePIMEntriesCounter = 0;
                                int overrideNewEntriesCounter = 0;
                                int deletedNewEntriesCounter = 0;
                                int deleteEntriesCounter = 0;
                                int noSyncCounter = 0;
                                int addedNoSyncDatabaseEntries = 0;

                                foreach (SingleSyncObject pimEntry in calendarEntriesList)
                                {
									// Each entry is stamped with the login of the account being
									// synced before it is sorted, so it carries that login into
									// the helpers below.
									pimEntry.ServerLogin = syncObject.Login;
									
                                    // Counter für nicht veränderte zusammenzählen
                                    if (pimEntry.ActualSyncMode == SyncMode.NoChanged)
                                    {
                                        // Counts only NoChanged entries. NoSync is a separate
                                        // mode; those entries are counted through
                                        // AddNoSyncDatabaseEntries instead.
                                        noSyncCounter++;
                                    }
                                    // Liste für Einträge die nicht synchronisiert werden
                                    if (pimEntry.ActualSyncMode == SyncMode.NoSync)
                                    {
                                        // NoSync entries are not synced, but they are passed to
                                        // AddNoSyncDatabaseEntries, whose return value is reported
                                        // as entries not used for the sync.
                                        syncEntriesNoSyncList.Add(pimEntry);
                                    }
                                    // Liste für Einträge die in Outlook neu gesetzt werden (pimEntry)
                                    if (pimEntry.ActualSyncMode == SyncMode.WriteToPIM)
                                    {
                                        syncEntriesAddToOutlookList.Add(pimEntry);
                                    }
                                    // Override von Kalendereinträgen im PIM
                                    if (pimEntry.ActualSyncMode == SyncMode.OverrideOnPIM)
                                    {
                                        // Ist eine Outlook Anbindung
                                        if (syncObject.PIMName == "Outlook")  // Outlook
                                        {
                                            // Overrides on the PIM are applied here, one entry at
                                            // a time during sorting, so they have already happened
                                            // if the entry-limit check below returns early. The
                                            // folder is looked up again for each overridden entry.
                                            MAPIFolder parentFolder = outlook.GetNamespace("MAPI").GetFolderFromID(syncObject.DestinationFolderId, null);

                                            // An override is a delete followed by an add. The &&
                                            // skips the add when the delete fails, and the counter
                                            // goes up only when both calls return true.
                                            if ((DeleteOutlookCalendarEntry(pimEntry, parentFolder) == true) &&
                                                (AddOutlookCalendarEntry(pimEntry, parentFolder, outlook) == true))
                                            {
                                                overridePIMEntriesCounter++;
                                            }
                                        }

                                        // Ist eine Thunderbird Anbindung
                                        if (syncObject.PIMName == "Thunderbird")  // Thunderbird
                                        {
                                            // The single entry is wrapped in a list so the
                                            // list-based Thunderbird helpers can be reused. Each
                                            // helper returns a count, and the override counts only
                                            // when both report more than zero.
                                            List<SingleSyncObject> singleSyncEntriesList = new List<SingleSyncObject>();
                                            singleSyncEntriesList.Add(pimEntry);

                                            if ((DeleteThunderbirdCalendarEntries(singleSyncEntriesList, syncObject.DestinationFolder) > 0) &&
                                                (AddThunderbirdCalendarEntries(singleSyncEntriesList, syncObject.DestinationFolder) > 0))
                                            {
                                                overridePIMEntriesCounter++;
                                            }
                                        }
                                    }
                                    // Liste für Einträge die neu auf dem Webweaver-Server gesetzt werden
                                    if (pimEntry.ActualSyncMode == SyncMode.WriteToServer)
                                    {
                                        // An entry has exactly one ActualSyncMode, so it matches
                                        // at most one of the tests in this loop; the else-if chain
                                        // only avoids testing again.
                                        syncEntriesAddToCalendarList.Add(pimEntry);
                                    }
                                    // Liste für Einträge die mit Override auf dem Webweaver-Server gesetzt werden
                                    else if (pimEntry.ActualSyncMode == SyncMode.OverrideOnServer)
                                    {
                                        syncEntriesOverrideOnServerList.Add(pimEntry);
                                    }
                                    // Liste für Einträge die im Outlook gelöscht werden
                                    else if (pimEntry.ActualSyncMode == SyncMode.DeleteOnPIM)
                                    {
                                        syncEntriesDeleteFromOutlookList.Add(pimEntry);
                                    }
                                    // Liste für Einträge die auf dem Webweaver-Server gelöscht werden
                                    else if (pimEntry.ActualSyncMode == SyncMode.DeleteOnServer)
                                    {
                                        syncEntriesDeleteOnServerList.Add(pimEntry);
                                    }
                                }

                                // Zu viele Einträge können nicht auf einmal an den Server übergeben werden
                                if (syncEntriesAddToCalendarList.Count > PluginClass.numberOFMaxCalendarEntriesSendingToPlattform)
                                {
                                    // New server entries are capped by
                                    // PluginClass.numberOFMaxCalendarEntriesSendingToPlattform.
                                    // Above the cap the method returns before any server write,
                                    // skipping later accounts and the checkbox reset. For example,
                                    // with a cap of 100, 101 new entries stop here, while exactly
                                    // 100 pass.
                                    MessageBox.Show(WebweaverResources.GetString("PimSync.ErrorForToManyCalendarEntries.Text"), 
                                        WebweaverResources.GetString("PimSync.ErrorForToManyCalendarEntries.Title"), 
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    
                                    return;
                                }
                                
                                // Änderungen durchführen
                                addedEntriesCounter = AddWebWeaverCalendarEntriesInParts(syncEntriesAddToCalendarList, syncObject.Login);
                                deleteEntriesCounter = DeleteWebWeaverCalendarEntries(syncEntriesDeleteOnServerList, syncObject.Login);
                                overrideNewEntriesCounter = ChangeWebWeaverCalendarEntriesInParts(syncEntriesOverrideOnServerList, syncObject.Login);
                                addedNoSyncDatabaseEntries = AddNoSyncDatabaseEntries(syncEntriesNoSyncList);

                                // Ist eine Outlook Anbindung
                                if (syncObject.PIMName == "Outlook") // Outlook
                                {
                                    // The PIM-side adds and deletes run after all server calls,
                                    // against a freshly looked-up folder.
                                    MAPIFolder parentFolder1 = outlook.GetNamespace("MAPI").GetFolderFromID(syncObject.DestinationFolderId, null);

                                    addedNewEntriesCounter = AddOutlookCalendarEntries(syncEntriesAddToOutlookList, parentFolder1, outlook);
                                    deletedNewEntriesCounter = DeleteOutlookCalendarEntries(syncEntriesDeleteFromOutlookList, parentFolder1);
                                }

                                // Ist eine Thunderbird Anbindung
                                if (syncObject.PIMName == "Thunderbird") // Thunderbird
                                {
                                    // The Thunderbird helpers receive the iCal file path and the
                                    // same two lists that Outlook uses.
                                    addedNewEntriesCounter = AddThunderbirdCalendarEntries(syncEntriesAddToOutlookList, syncObject.DestinationFolder);
                                    deletedNewEntriesCounter = DeleteThunderbirdCalendarEntries(syncEntriesDeleteFromOutlookList, syncObject.DestinationFolder);
                                }

                                //----------------
                                // Statusanzeige
                                //----------------
                                if (syncObject.PIMName == "Outlook") // Outlook
                                {
                                    // The report lists the counts for the PIM in use; the lines
                                    // for the other PIM are left out.
                                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesAddedToOutlook.Text");
                                    temp = temp.Replace("%1", addedNewEntriesCounter.ToString());
                                    StatusTextBox.AppendText(temp + Environment.NewLine);

                                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesOverriddenInOutlook.Text");
                                    temp = temp.Replace("%1", overridePIMEntriesCounter.ToString());
                                    StatusTextBox.AppendText(temp + Environment.NewLine);
                                }

                                if (syncObject.PIMName == "Thunderbird") // Thunderbird
                                {
                                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesAddedToThunderbird.Text");
                                    temp = temp.Replace("%1", addedNewEntriesCounter.ToString());
                                    StatusTextBox.AppendText(temp + Environment.NewLine);

                                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesOverriddenInThunderbird.Text");
                                    temp = temp.Replace("%1", overridePIMEntriesCounter.ToString());
                                    StatusTextBox.AppendText(temp + Environment.NewLine);
                                }

                                // Adds and overrides on the server are reported for either PIM.
                                temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesAddedToServer.Text");
                                temp = temp.Replace("%1", addedEntriesCounter.ToString());
                                StatusTextBox.AppendText(temp + Environment.NewLine);

                                temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesOverriddenOnServer.Text");
                                temp = temp.Replace("%1", overrideNewEntriesCounter.ToString());
                                StatusTextBox.AppendText(temp + Environment.NewLine);

                                if (syncObject.PIMName == "Outlook") // Outlook
                                {
                                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesDeletedInOutlook.Text");
                                    temp = temp.Replace("%1", deletedNewEntriesCounter.ToString());
                                    StatusTextBox.AppendText(temp + Environment.NewLine);
                                }

                                // pimName holds the same value as syncObject.PIMName, because it
                                // was set from it at the start of this iteration.
                                if (pimName == "Thunderbird") // Thunderbird
                                {
                                    temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesDeletedInThunderbird.Text");
                                    temp = temp.Replace("%1", deletedNewEntriesCounter.ToString());
                                    StatusTextBox.AppendText(temp + Environment.NewLine);
                                }

                                temp = WebweaverResources.GetString("PimSync.MainSyncFormStatusTextBox.NumberOfCalendarEntriesDeletedOnServer.Text");
                                temp = temp.Replace("%1", deleteEntriesCounter.ToString());
                                StatusTextBox.AppendText(temp + Environment.NewLine);

                                // noSyncCounter is the NoChanged count gathered in the sorting
                                // loop.
                                temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesNotChanged.Text");
                                temp = temp.Replace("%1", noSyncCounter.ToString());
                                StatusTextBox.AppendText(temp + Environment.NewLine);

                                // This is the return value of AddNoSyncDatabaseEntries for the
                                // NoSync list.
                                temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfCalendarEntriesNotUsedSync.Text");
                                temp = temp.Replace("%1", addedNoSyncDatabaseEntries.ToString());
                                StatusTextBox.AppendText(temp + Environment.NewLine);

                                StatusTextBox.ScrollToCaret();
                            }
                        }
                        catch (System.Exception)
                        {
                            // The rethrow hands any write-phase exception to the outer handler,
                            // which shows the PIM-specific warning and goes on with the next
                            // account.
                            throw;
                        }
                    }
                    else
                    {
                        // When the server entries could not be loaded, this account is skipped
                        // without any further status line, and the loop goes on.
                        StatusTextBox.ScrollToCaret();
                    }
                }
                catch (System.Exception)
                {
                    // For Outlook the warning appears at most once per run, through
                    // outlookMessageShown. For Thunderbird the iCal error is shown for each
                    // failing account, and other PIM names get no message.
                    if (pimName == "Outlook") // Outlook
                    {
                        if (outlookMessageShown == false)
                        {
                            MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"), 
                                WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"), 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            outlookMessageShown = true;
                        }
                    }
                    else if (pimName == "Thunderbird") // Thunderbird
                    {
                        MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.ErrorIcalFile.Text"), 
                            WebweaverResources.GetString("PimSync.MainSyncForm.ErrorIcalFile.Title"), 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                
            }

            // Unless the plugin is set to keep selections, all calendar checkboxes are cleared
            // after the run. This step is reached after normal completion and after the break on a
            // missing iCal file, but not after any of the early returns.
            if (PluginClass.saveSelectedSyncsAtClosing == false)
            {
                for (int i = 0; i < CalendarsCheckedListBox.Items.Count; i++)
                {
                    CalendarsCheckedListBox.SetItemChecked(i, false);
                }
            }
        }
        #endregion
        #endregion
    }
}
