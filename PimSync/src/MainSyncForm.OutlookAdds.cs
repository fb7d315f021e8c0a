/*
 * Handles the sync form's close and show/hide events, writes server calendar, task and note
 * entries into Outlook folders, and reads Outlook folder contents back into entry objects. Closing
 * the form only hides it. Hiding raises the visibility handler, which saves the checked sync
 * configurations when SaveSelectedSyncsAtClosing is on. Showing the form rebuilds the four checked
 * list boxes from Plugin.PluginClass.SyncConfigurationList. Each add method saves a new Outlook
 * item and then records it against its server entry in the XMLStoreClass sync database.
 * Single-entry adds return whether an item was saved, and batch adds return how many were.
 * GetItemsInOutlookFolder goes the other way, turning each Outlook item into a calendar, address,
 * note or task entry by trying those item types in turn.
 */
namespace PimSync
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;


	public partial class MainSyncForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Closing handler. It cancels the close so the form object stays alive, then hides it.
        /// Hide sets Visible to false, which raises VisibleChanged, so the save branch of
        /// AddressSyncFormVisibleChanged runs as part of every close.
        /// </summary>
        private void AddressSyncFormClosed(object Sender, System.ComponentModel.CancelEventArgs EvArgs)
		{
            EvArgs.Cancel = true;

            this.Hide();

            // Marks the plugin as inactive while its form is hidden.
            Plugin.PluginClass.PluginState = false;
		}//private void AddressSyncFormClosed(object Sender, System.ComponentModel.CancelEventArgs EvArgs) 


        /// <summary>
        /// Runs on every show and every hide. Showing reloads settings and refills the four checked
        /// list boxes. Hiding stores the current check marks and saves settings. Both branches act
        /// only through Plugin.PluginClass state, so that state must be loaded before the form is
        /// first shown.
        /// </summary>
        private void AddressSyncFormVisibleChanged(object Sender, System.EventArgs EvArgs)
        {
            if (this.Visible.Equals(true))
            {
                // Settings are reloaded before the configuration list is walked, so whatever
                // ReadSettings loads is in place when the loop below reads each Selected flag.
                if (Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
                {
                    Plugin.PluginClass.ReadSettings();
                }

                // Resets the view mode on every show, whatever mode the form was left in last
                // time.
                NormalViewModus = true;
                // All four lists are emptied first because the loop adds every matching
                // configuration again on each show. Without the clears, showing the form twice
                // would list each configuration twice.
                AddressBooksCheckedListBox.Items.Clear();
                CalendarsCheckedListBox.Items.Clear();
                NotesCheckedListBox.Items.Clear();
                TasksCheckedListBox.Items.Clear();

                // Restores the checkbox from the state kept in PluginClass, so it survives hiding
                // and showing.
                ControlSyncChangesCheckBox.Checked = Plugin.PluginClass.ControlSyncChangesCheckBoxState;

                // Each configuration goes into at most one list, chosen by an exact,
                // case-sensitive match of ObjectType against "address", "calendar", "notes" or
                // "tasks". Any other ObjectType, including "Calendar", is not shown in any list.
                for (int i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count - 1; i++)
                {
                    SyncObjectClass SyncConfiguration = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
                    if (SyncConfiguration.ObjectType.Equals("address"))
                    {
                        // With saved selections on, an item is checked exactly when its Selected
                        // flag is true. With saved selections off, every item starts unchecked,
                        // whatever Selected holds.
                        if (Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
                        {
                            if (SyncConfiguration.Selected.Equals(true))
                            {
                                AddressBooksCheckedListBox.Items.Add(SyncConfiguration, true);
                            }
                            else
                            {
                                AddressBooksCheckedListBox.Items.Add(SyncConfiguration);
                            }
                        }
                        else
                        {
                            AddressBooksCheckedListBox.Items.Add(SyncConfiguration);
                        }
                    }
                    // Same check-state rule as for address books, applied to calendar
                    // configurations.
                    if (SyncConfiguration.ObjectType.Equals("calendar"))
                    {
                        if (Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
                        {
                            if (SyncConfiguration.Selected.Equals(true))
                            {
                                CalendarsCheckedListBox.Items.Add(SyncConfiguration, true);
                            }
                            else
                            {
                                CalendarsCheckedListBox.Items.Add(SyncConfiguration);
                            }
                        }
                        else
                        {
                            CalendarsCheckedListBox.Items.Add(SyncConfiguration);
                        }
                    }
                    // Same rule for note configurations.
                    if (SyncConfiguration.ObjectType.Equals("notes"))
                    {
                        if (Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
                        {
                            if (SyncConfiguration.Selected.Equals(true))
                            {
                                NotesCheckedListBox.Items.Add(SyncConfiguration, true);
                            }
                            else
                            {
                                NotesCheckedListBox.Items.Add(SyncConfiguration);
                            }
                        }
                        else
                        {
                            NotesCheckedListBox.Items.Add(SyncConfiguration);
                        }

                    }
                    // Same rule for task configurations.
                    if (SyncConfiguration.ObjectType.Equals("tasks"))
                    {
                        if (Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
                        {
                            if (SyncConfiguration.Selected.Equals(true))
                            {
                                TasksCheckedListBox.Items.Add(SyncConfiguration, true);
                            }
                            else
                            {
                                TasksCheckedListBox.Items.Add(SyncConfiguration);
                            }
                        }
                        else
                        {
                            TasksCheckedListBox.Items.Add(SyncConfiguration);
                        }

                    }
                }

                // Set only after all four lists are filled, so code that reads this flag sees
                // fully populated lists.
                GotIntialized = true;
            }
            else
            {
                // Hide path. Nothing is saved when SaveSelectedSyncsAtClosing is off, so check
                // marks made in that mode are lost on close.
                if (Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
                {
                    // The current check marks are collected before SaveSettings runs, so the saved
                    // settings include the selections made while the form was visible.
                    CheckForSelectedSyncConfigurations();
                    Plugin.PluginClass.SaveSettings();
                }
            }
        }//private void AddressSyncFormVisibleChanged(object Sender, System.EventArgs EvArgs) 


        /// <summary>
        /// Adds one calendar entry to the given Outlook folder without recording it in the sync
        /// database. It first scans the folder for an appointment with the same subject, start and
        /// end, and returns false if one exists. Otherwise it creates, fills and saves a new
        /// appointment and returns true. A duplicate and a failure inside the try both return
        /// false, so false alone does not say which happened.
        /// </summary>
        private static bool AddOutlookCalendarEntry(CalendarEntryClass SingleCalendarEntry, Rendavio.Outlook.Interop.MAPIFolder CalendarFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            // Outlook item collections are indexed from 1, so the scan runs from 1 to Count
            // inclusive. All three fields must match exactly. A same-titled entry whose start is
            // one minute later counts as new.
            for (int Position = 1; Position <= CalendarFolder.Items.Count; Position++)
            {
                Rendavio.Outlook.Interop.AppointmentItem AppointmentItem = (Rendavio.Outlook.Interop.AppointmentItem)CalendarFolder.Items.Item(Position);
                if (AppointmentItem.Subject.Equals(SingleCalendarEntry.Title) && AppointmentItem.Start.Equals(SingleCalendarEntry.StartDate) && AppointmentItem.End.Equals(SingleCalendarEntry.EndDate))
                {
                    //If exists already --> break here
                    return false;
                }
            }//for (int Position = 1; Position <= CalendarFolder.Items.Count; Position++)

            // The appointment is created through the target folder's own Items collection, so it
            // is placed in that calendar rather than the default one.
            Rendavio.Outlook.Interop.AppointmentItem AppointmentItemNew = (Rendavio.Outlook.Interop.AppointmentItem)CalendarFolder.Items.Add(Rendavio.Outlook.Interop.OlItemType.olAppointmentItem);
            try
            {
                AppointmentItemNew.Subject = SingleCalendarEntry.Title;
                AppointmentItemNew.Start = SingleCalendarEntry.StartDate;
                AppointmentItemNew.End = SingleCalendarEntry.EndDate;
                // Every appointment written here is marked free, whatever busy state the source
                // entry had.
                AppointmentItemNew.BusyStatus = Rendavio.Outlook.Interop.OlBusyStatus.olFree;
                string OldInitaiteSyncOldPhoneBodyText = SingleCalendarEntry.Description;

                //Have to do this shit!!! --> because outlooks use not 13,10 for line feeding they use 10,13 --> have to do conversion
                string NewSyncOldPhoneBodyText = "";
                for (int i = 0; i <= OldInitaiteSyncOldPhoneBodyText.Length - 1; i++)
                {
                    if (OldInitaiteSyncOldPhoneBodyText[i].Equals(13))
                    {
                        NewSyncOldPhoneBodyText = String.Concat(NewSyncOldPhoneBodyText, Convert.ToChar(10), Convert.ToChar(13));
                    }
                    else
                    {
                        NewSyncOldPhoneBodyText += OldInitaiteSyncOldPhoneBodyText[i];
                    }
                }
                AppointmentItemNew.Body = NewSyncOldPhoneBodyText;

                // The item is persisted only by this Save. Any exception thrown while setting
                // fields or saving makes the method return false.
                AppointmentItemNew.Save();
                return true;
            }
            catch (Exception ErrorOccured)
            {
                return false;
            }
        }

        /// <summary>
        /// Overload for a wrapped sync object. It adds the appointment as the other overload does,
        /// then records a mapping between the server entry and the new Outlook item in the sync
        /// database and writes the database file. Returns true only if the save, the insert and the
        /// file write all complete.
        /// </summary>
        private static bool AddOutlookCalendarEntry(SingleSyncObject SingleSyncEntry, Rendavio.Outlook.Interop.MAPIFolder CalendarFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            // The cast runs outside the try. If SyncObject is not a CalendarEntryClass, the
            // InvalidCastException goes to the caller instead of becoming a false result.
            CalendarEntryClass SingleCalendarEntry = (CalendarEntryClass)SingleSyncEntry.SyncObject;

            for (int Position = 1; Position <= CalendarFolder.Items.Count; Position++)
            {
                Rendavio.Outlook.Interop.AppointmentItem AppointmentItem = (Rendavio.Outlook.Interop.AppointmentItem)CalendarFolder.Items.Item(Position);
                if (AppointmentItem.Subject.Equals(SingleCalendarEntry.Title) && AppointmentItem.Start.Equals(SingleCalendarEntry.StartDate) && AppointmentItem.End.Equals(SingleCalendarEntry.EndDate))
                {
                    //If exists already --> break here
                    return false;
                }
            }//for (int Position = 1; Position <= CalendarFolder.Items.Count; Position++)

            Rendavio.Outlook.Interop.AppointmentItem AppointmentItemNew = (Rendavio.Outlook.Interop.AppointmentItem)CalendarFolder.Items.Add(Rendavio.Outlook.Interop.OlItemType.olAppointmentItem);
            try
            {
                AppointmentItemNew.Subject = SingleCalendarEntry.Title;
                AppointmentItemNew.Start = SingleCalendarEntry.StartDate;
                AppointmentItemNew.End = SingleCalendarEntry.EndDate;
                AppointmentItemNew.BusyStatus = Rendavio.Outlook.Interop.OlBusyStatus.olFree;
                string OldInitaiteSyncOldPhoneBodyText = SingleCalendarEntry.Description;

                //Have to do this shit!!! --> because outlooks use not 13,10 for line feeding they use 10,13 --> have to do conversion
                string NewSyncOldPhoneBodyText = "";
                for (int i = 0; i <= OldInitaiteSyncOldPhoneBodyText.Length - 1; i++)
                {
                    if(OldInitaiteSyncOldPhoneBodyText[i].Equals(13))
                    {
                        NewSyncOldPhoneBodyText = String.Concat(NewSyncOldPhoneBodyText, Convert.ToChar(10), Convert.ToChar(13));
                    }
                    else
                    {
                        NewSyncOldPhoneBodyText += OldInitaiteSyncOldPhoneBodyText[i];
                    }
                }
                AppointmentItemNew.Body = NewSyncOldPhoneBodyText;

                // Save must come before the mapping insert, because the new item's EntryID,
                // CreationTime and LastModificationTime are read from the saved item.
                AppointmentItemNew.Save();
                XMLStoreClass XMLStore = new XMLStoreClass();
                // Arguments, in order: current user, item type 1 (the value calendar entries pass
                // here; notes pass 2, tasks 3), server login, then the server id, creation and
                // modification times, then the Outlook id, creation and modification times, all as
                // strings.
                XMLStore.InsertSyncEntry(Webweaver.MainForm.WebweaverConfiguration.Username, 1, SingleSyncEntry.ServerLogin,
                                         SingleCalendarEntry.EntryId.ToString(),   SingleCalendarEntry.CreatedData.CreatedDate.ToString(), SingleCalendarEntry.ModifiedData.ModifiedDate.ToString(),
                                         AppointmentItemNew.EntryID, AppointmentItemNew.CreationTime.ToString(), AppointmentItemNew.LastModificationTime.ToString());

                // The database file is written after this single entry, so the mapping is stored
                // on disk even if later entries fail.
                XMLStoreClass.WriteDataBaseFile(true);
                return true;
            }
            catch (Exception ErrorOccured)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one server task to the given Outlook task folder and records the mapping under item
        /// type 3. Returns false if a task with the same subject, start date and due date already
        /// exists, or if any step inside the try throws. Returns true after the save, insert and
        /// file write.
        /// </summary>
        private static bool AddOutlookTaskEntry(SingleSyncObject SingleSyncEntry, Rendavio.Outlook.Interop.MAPIFolder TaskFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            TasksEntryClass SingleTasksEntry = (TasksEntryClass)SingleSyncEntry.SyncObject;

            for (int Position = 1; Position <= TaskFolder.Items.Count; Position++)
            {
                Rendavio.Outlook.Interop.TaskItem TaskItem = (Rendavio.Outlook.Interop.TaskItem)TaskFolder.Items.Item(Position);
                // Duplicate test for tasks. It compares StartDate and DueDate where calendar
                // entries compare Start and End.
                if (TaskItem.Subject.Equals(SingleTasksEntry.Title) && TaskItem.StartDate.Equals(SingleTasksEntry.StartDate) && TaskItem.DueDate.Equals(SingleTasksEntry.DueDate))
                {
                    //If exists already --> break here
                    return false;
                }
            }//for (int Position = 1; Position <= TaskFolder.Items.Count; Position++)

            Rendavio.Outlook.Interop.TaskItem TaskItemNew = (Rendavio.Outlook.Interop.TaskItem)TaskFolder.Items.Add(Rendavio.Outlook.Interop.OlItemType.olTaskItem);
            try
            {
                TaskItemNew.Subject = SingleTasksEntry.Title;
                // DateTime.MinValue marks a missing date in the source entry. Such dates are not
                // assigned, so the Outlook task keeps its own default instead of being given year
                // 1.
                if (!SingleTasksEntry.StartDate.Equals(DateTime.MinValue))
                {
                    TaskItemNew.StartDate = SingleTasksEntry.StartDate;
                }

                // Same rule for the due date. A task with neither date gets only its subject,
                // completion flag and body.
                if (!SingleTasksEntry.DueDate.Equals(DateTime.MinValue))
                {
                    TaskItemNew.DueDate = SingleTasksEntry.DueDate;
                }
                // Completed is converted with Convert.ToBoolean, so its value must be something
                // that conversion accepts. Otherwise it throws and the method returns false.
                TaskItemNew.Complete = Convert.ToBoolean(SingleTasksEntry.Completed);
                string OldInitaiteSyncOldPhoneBodyText = SingleTasksEntry.Description;

                //Have to do this shit!!! --> because outlooks use not 13,10 for line feeding they use 10,13 --> have to do conversion
                string NewSyncOldPhoneBodyText = "";
                for (int i = 0; i <= OldInitaiteSyncOldPhoneBodyText.Length - 1; i++)
                {
                    if (OldInitaiteSyncOldPhoneBodyText[i].Equals(13))
                    {
                        NewSyncOldPhoneBodyText = String.Concat(NewSyncOldPhoneBodyText, Convert.ToChar(10), Convert.ToChar(13));
                    }
                    else
                    {
                        NewSyncOldPhoneBodyText += OldInitaiteSyncOldPhoneBodyText[i];
                    }
                }
                TaskItemNew.Body = NewSyncOldPhoneBodyText;

                // Saved before the mapping insert so that EntryID and the timestamps read below
                // belong to the stored item.
                TaskItemNew.Save();

                XMLStoreClass XMLStore = new XMLStoreClass();
                XMLStore.InsertSyncEntry(Webweaver.MainForm.WebweaverConfiguration.Username, 3, SingleSyncEntry.ServerLogin,
                                         SingleTasksEntry.EntryId.ToString(), SingleTasksEntry.CreatedData.CreatedDate.ToString(), SingleTasksEntry.ModifiedData.ModifiedDate.ToString(),
                                         TaskItemNew.EntryID, TaskItemNew.CreationTime.ToString(), TaskItemNew.LastModificationTime.ToString());

                // Written per entry, as in the calendar overload.
                XMLStoreClass.WriteDataBaseFile(true);
                return true;
            }
            catch (Exception ErrorOccured)
            {
                return false;
            }
        }

        /// <summary>
        /// Batch version of the task add. An empty list returns 0 without touching the folder.
        /// Otherwise it creates one Outlook task per sync object and returns how many were saved,
        /// recorded and written. An exception inside an entry's try skips that entry and the loop
        /// continues.
        /// </summary>
        private static int AddOutlookTaskEntries(ArrayList SyncObjects, Rendavio.Outlook.Interop.MAPIFolder TaskFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }
            else
            {
                int CountWritten = 0;
                for (int Count = 0; Count <= SyncObjects.Count - 1; Count++)
                {
                    // Both casts run outside the try. An element that is not a SingleSyncObject
                    // wrapping a TasksEntryClass ends the whole batch with an exception to the
                    // caller.
                    SingleSyncObject SingleSyncEntry = (SingleSyncObject)SyncObjects[Count];
                    TasksEntryClass SingleTasksEntry = (TasksEntryClass)SingleSyncEntry.SyncObject;

                    for (int Position = 1; Position <= TaskFolder.Items.Count; Position++)
                    {
                        Rendavio.Outlook.Interop.TaskItem TaskItem = (Rendavio.Outlook.Interop.TaskItem)TaskFolder.Items.Item(Position);
                        if (TaskItem.Subject.Equals(SingleTasksEntry.Title) && TaskItem.StartDate.Equals(SingleTasksEntry.StartDate) && TaskItem.DueDate.Equals(SingleTasksEntry.DueDate))
                        {
                        }
                    }//for (int Position = 1; Position <= TaskFolder.Items.Count; Position++)

                    Rendavio.Outlook.Interop.TaskItem TaskItemNew = (Rendavio.Outlook.Interop.TaskItem)TaskFolder.Items.Add(Rendavio.Outlook.Interop.OlItemType.olTaskItem);
                    try
                    {
                        // Field rules match AddOutlookTaskEntry: dates equal to MinValue are left
                        // unset.
                        TaskItemNew.Subject = SingleTasksEntry.Title;
                        if (!SingleTasksEntry.StartDate.Equals(DateTime.MinValue))
                        {
                            TaskItemNew.StartDate = SingleTasksEntry.StartDate;
                        }

                        if (!SingleTasksEntry.DueDate.Equals(DateTime.MinValue))
                        {
                            TaskItemNew.DueDate = SingleTasksEntry.DueDate;
                        }
                        TaskItemNew.Complete = Convert.ToBoolean(SingleTasksEntry.Completed);
                        string OldInitaiteSyncOldPhoneBodyText = SingleTasksEntry.Description;

                        //Have to do this shit!!! --> because outlooks use not 13,10 for line feeding they use 10,13 --> have to do conversion
                        string NewSyncOldPhoneBodyText = "";
                        for (int i = 0; i <= OldInitaiteSyncOldPhoneBodyText.Length - 1; i++)
                        {
                            if (OldInitaiteSyncOldPhoneBodyText[i].Equals(13))
                            {
                                NewSyncOldPhoneBodyText = String.Concat(NewSyncOldPhoneBodyText, Convert.ToChar(10), Convert.ToChar(13));
                            }
                            else
                            {
                                NewSyncOldPhoneBodyText += OldInitaiteSyncOldPhoneBodyText[i];
                            }
                        }
                        TaskItemNew.Body = NewSyncOldPhoneBodyText;

                        TaskItemNew.Save();

                        XMLStoreClass XMLStore = new XMLStoreClass();
                        // The mapping for the new task is inserted before any old entries are
                        // removed, both through the same XMLStore instance.
                        XMLStore.InsertSyncEntry(Webweaver.MainForm.WebweaverConfiguration.Username, 3, SingleSyncEntry.ServerLogin,
                                                 SingleTasksEntry.EntryId.ToString(), SingleTasksEntry.CreatedData.CreatedDate.ToString(), SingleTasksEntry.ModifiedData.ModifiedDate.ToString(),
                                                 TaskItemNew.EntryID, TaskItemNew.CreationTime.ToString(), TaskItemNew.LastModificationTime.ToString());
                        // When the entry was deleted on the PIM side before, every database entry
                        // tied to its earlier PIMEntryId for this server login and user is
                        // removed. The new task's EntryID is used only in the insert above.
                        if (SingleSyncEntry.DeletedOnPIMBefore.Equals(true))
                        {
                            XMLStore.DeleteAllEntriesWithOutlookId(SingleSyncEntry.PIMEntryId, SingleSyncEntry.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                        }
                        // The database file is written once per entry rather than once per batch.
                        XMLStoreClass.WriteDataBaseFile(true);
                        // Counted only when the save, insert, optional delete and file write all
                        // succeed. For example, with 5 objects where the 2nd throws during Save,
                        // the loop still handles the other 4 and returns 4.
                        CountWritten++;
                    }
                    catch (Exception ErrorOccured)
                    {
                    }
                }
                return CountWritten;
            }
        }

        /// <summary>
        /// Batch version of the calendar add, with the same flow as AddOutlookTaskEntries. It
        /// returns 0 for an empty list and otherwise the number of appointments that were saved and
        /// recorded under item type 1. Entries that throw inside the try are skipped and the loop
        /// goes on.
        /// </summary>
        private static int AddOutlookCalendarEntries(ArrayList SyncObjects, Rendavio.Outlook.Interop.MAPIFolder CalendarFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }
            else
            {
                int CountWritten = 0;
                for (int Count = 0; Count <= SyncObjects.Count - 1; Count++)
                {
                    SingleSyncObject SingleSyncEntry = (SingleSyncObject)SyncObjects[Count];
                    // Cast outside the try. An element of the wrong type aborts the batch with an
                    // exception.
                    CalendarEntryClass SingleCalendarEntry = (CalendarEntryClass)SingleSyncEntry.SyncObject;

                    for (int Position = 1; Position <= CalendarFolder.Items.Count; Position++)
                    {
                        Rendavio.Outlook.Interop.AppointmentItem AppointmentItem = (Rendavio.Outlook.Interop.AppointmentItem)CalendarFolder.Items.Item(Position);
                        if (AppointmentItem.Subject.Equals(SingleCalendarEntry.Title) && AppointmentItem.Start.Equals(SingleCalendarEntry.StartDate) && AppointmentItem.End.Equals(SingleCalendarEntry.EndDate))
                        {
                        }//if (AppointmentItem.Subject.Equals(SingleCalendarEntry.Title) && AppointmentItem.Start.Equals(SingleCalendarEntry.StartDate) && AppointmentItem.End.Equals(SingleCalendarEntry.EndDate))
                    }//for (int Position = 1; Position <= CalendarFolder.Items.Count; Position++)
                    Rendavio.Outlook.Interop.AppointmentItem AppointmentItemNew = (Rendavio.Outlook.Interop.AppointmentItem)CalendarFolder.Items.Add(Rendavio.Outlook.Interop.OlItemType.olAppointmentItem);
                    try
                    {
                        AppointmentItemNew.Subject = SingleCalendarEntry.Title;
                        AppointmentItemNew.Start = SingleCalendarEntry.StartDate;
                        AppointmentItemNew.End = SingleCalendarEntry.EndDate;
                        // As in the single-entry version, each appointment is marked free.
                        AppointmentItemNew.BusyStatus = Rendavio.Outlook.Interop.OlBusyStatus.olFree;
                        string OldInitaiteSyncOldPhoneBodyText = SingleCalendarEntry.Description;

                        //Have to do this shit!!! --> because outlooks use not 13,10 for line feeding they use 10,13 --> have to do conversion
                        string NewSyncOldPhoneBodyText = "";
                        for (int i = 0; i <= OldInitaiteSyncOldPhoneBodyText.Length - 1; i++)
                        {
                            if (OldInitaiteSyncOldPhoneBodyText[i].Equals(13))
                            {
                                NewSyncOldPhoneBodyText = String.Concat(NewSyncOldPhoneBodyText, Convert.ToChar(10), Convert.ToChar(13));
                            }
                            else
                            {
                                NewSyncOldPhoneBodyText += OldInitaiteSyncOldPhoneBodyText[i];
                            }
                        }
                        AppointmentItemNew.Body = NewSyncOldPhoneBodyText;

                        AppointmentItemNew.Save();

                        XMLStoreClass XMLStore = new XMLStoreClass();
                        XMLStore.InsertSyncEntry(Webweaver.MainForm.WebweaverConfiguration.Username, 1, SingleSyncEntry.ServerLogin,
                                                 SingleCalendarEntry.EntryId.ToString(), SingleCalendarEntry.CreatedData.CreatedDate.ToString(), SingleCalendarEntry.ModifiedData.ModifiedDate.ToString(),
                                                 AppointmentItemNew.EntryID, AppointmentItemNew.CreationTime.ToString(), AppointmentItemNew.LastModificationTime.ToString());
                        // Removes the database entries tied to the entry's earlier Outlook id once
                        // the new mapping is in place.
                        if (SingleSyncEntry.DeletedOnPIMBefore.Equals(true))
                        {
                            XMLStore.DeleteAllEntriesWithOutlookId(SingleSyncEntry.PIMEntryId, SingleSyncEntry.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                        }
                        XMLStoreClass.WriteDataBaseFile(true);
                        // Example: 3 objects, all succeeding, give 3. If the last one throws on
                        // Save, the result is 2.
                        CountWritten++;
                    }
                    catch (Exception ErrorOccured)
                    {
                    }
                }
                return CountWritten;
            }
        }

        /// <summary>
        /// Batch note add that records mappings differently from the task and calendar batches. It
        /// builds one SyncDataBaseEntry per saved note and inserts them all at the end with a
        /// single InsertSyncEntries call and one file write. The first failure stops the loop.
        /// Notes saved before the failure are still inserted, and the returned count equals how
        /// many were collected.
        /// </summary>
        private static int AddOutlookNoteEntries(ArrayList SyncObjects, Rendavio.Outlook.Interop.MAPIFolder NoteFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }
            else
            {
                // Collects mapping rows for all notes saved in this call. It is inserted only
                // after the loop, so nothing is recorded for this batch until the loop ends.
                ArrayList NotationArray = new ArrayList();
                // One store instance serves both the per-entry deletes inside the loop and the
                // final batch insert.
                XMLStoreClass XMLStore = new XMLStoreClass();
                for (int Count = 0; Count <= SyncObjects.Count - 1; Count++)
                {
                    SingleSyncObject SingleSyncEntry = (SingleSyncObject)SyncObjects[Count];
                    NoteEntryClass SingleNoteEntry = (NoteEntryClass)SingleSyncEntry.SyncObject;

                    // Notes are added with no duplicate check, so repeating the same batch adds
                    // the notes again.
                    Rendavio.Outlook.Interop.NoteItem NoteItemNew = (Rendavio.Outlook.Interop.NoteItem)NoteFolder.Items.Add(Rendavio.Outlook.Interop.OlItemType.olNoteItem);

                    try
                    {
                        // An Outlook note has only a body here, so the title becomes the first
                        // line and the text follows after Environment.NewLine.
                        NoteItemNew.Body = SingleNoteEntry.Title + Environment.NewLine + SingleNoteEntry.Text;
                        // Maps the source color code to an Outlook note color: 0 blue, 1 green, 2
                        // pink, 3 yellow, 4 white. Any other value, for example 7 or -1, also
                        // gives yellow.
                        switch (SingleNoteEntry.Color)
                        {
                            case 0:
                                {
                                    NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olBlue;
                                    break;
                                }
                            case 1:
                                {
                                    NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olGreen;
                                    break;
                                }
                            case 2:
                                {
                                    NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olPink;
                                    break;
                                }
                            case 3:
                                {
                                    NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olYellow;
                                    break;
                                }
                            case 4:
                                {
                                    NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olWhite;
                                    break;
                                }
                            default:
                                {
                                    NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olYellow;
                                    break;
                                }
                        }//switch (SingleNoteEntry.Color)

                        // Saved before the mapping row is built, so the row gets the stored note's
                        // EntryID and timestamps.
                        NoteItemNew.Save();
                        // Unlike InsertSyncEntry, this row takes the ids and times as their own
                        // values rather than strings. Item type 2 marks it as a note.
                        SyncDataBaseEntry NotationEntry = new SyncDataBaseEntry();
                        NotationEntry.CreatedUserLogin = Webweaver.MainForm.WebweaverConfiguration.Username;
                        NotationEntry.SyncItemType = 2;
                        NotationEntry.ServerLogin = SingleSyncEntry.ServerLogin;
                        NotationEntry.ServerEntryId = SingleNoteEntry.EntryId;
                        NotationEntry.ServerCreationTime = SingleNoteEntry.CreatedData.CreatedDate;
                        NotationEntry.ServerModificationTime = SingleNoteEntry.ModifiedData.ModifiedDate;
                        NotationEntry.PIMEntryId = NoteItemNew.EntryID;
                        NotationEntry.PIMCreationTime = NoteItemNew.CreationTime;
                        NotationEntry.PIMModificationTime = NoteItemNew.LastModificationTime;
                        NotationArray.Add(NotationEntry);

                        // This delete runs immediately, inside the loop. The insert of the new
                        // rows waits until after the loop, so for a while the old entries are gone
                        // and the new ones are not yet stored.
                        if (SingleSyncEntry.DeletedOnPIMBefore.Equals(true))
                        {
                            XMLStore.DeleteAllEntriesWithOutlookId(SingleSyncEntry.PIMEntryId, SingleSyncEntry.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                        }
                    }
                    catch (Exception ErrorOccurred)
                    {
                        // Any exception inside the try ends the whole loop rather than skipping
                        // one entry. Example: with 5 objects where the 3rd fails, notes 1 and 2
                        // are saved and recorded, 3 to 5 are not attempted, and the method returns
                        // 2.
                        break;
                    }
                }//for (int Count = 0; Count <= SyncObjects.Count - 1; Count++)

                // All collected rows are inserted together and the file is written once, even when
                // the loop ended early.
                XMLStore.InsertSyncEntries(NotationArray);
                XMLStoreClass.WriteDataBaseFile(true);
                // The count is the number of rows collected, which equals the number of notes
                // saved without an exception.
                return NotationArray.Count;
            }
        }

        /// <summary>
        /// Adds one server note to the given folder and records its mapping under item type 2. Body
        /// and color follow the same rules as AddOutlookNoteEntries. There is no duplicate check,
        /// so every call adds a note. Returns true after the save, insert and file write, and false
        /// if any of these throws.
        /// </summary>
        private static bool AddOutlookNoteEntry(SingleSyncObject SingleSyncEntry, Rendavio.Outlook.Interop.MAPIFolder NoteFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            NoteEntryClass SingleNoteEntry = (NoteEntryClass)SingleSyncEntry.SyncObject;

            // The cast above and this Items.Add run outside the try, so failures there go to the
            // caller rather than returning false.
            Rendavio.Outlook.Interop.NoteItem NoteItemNew = (Rendavio.Outlook.Interop.NoteItem)NoteFolder.Items.Add(Rendavio.Outlook.Interop.OlItemType.olNoteItem);
            try
            {
                NoteItemNew.Body = SingleNoteEntry.Title + Environment.NewLine + SingleNoteEntry.Text;
                switch (SingleNoteEntry.Color)
                {
                    case 0:
                        {
                            NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olBlue;
                            break;
                        }
                    case 1:
                        {
                            NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olGreen;
                            break;
                        }
                    case 2:
                        {
                            NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olPink;
                            break;
                        }
                    case 3:
                        {
                            NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olYellow;
                            break;
                        }
                    case 4:
                        {
                            NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olWhite;
                            break;
                        }
                    default:
                        {
                            NoteItemNew.Color = Rendavio.Outlook.Interop.OlNoteColor.olYellow;
                            break;
                        }
                }//switch (SingleNoteEntry.Color)

                NoteItemNew.Save();
                XMLStoreClass XMLStore = new XMLStoreClass();
                XMLStore.InsertSyncEntry(Webweaver.MainForm.WebweaverConfiguration.Username, 2, SingleSyncEntry.ServerLogin,
                                         SingleNoteEntry.EntryId.ToString(), SingleNoteEntry.CreatedData.CreatedDate.ToString(), SingleNoteEntry.ModifiedData.ModifiedDate.ToString(),
                                         NoteItemNew.EntryID, NoteItemNew.CreationTime.ToString(), NoteItemNew.LastModificationTime.ToString());

                // Written immediately for this one note, unlike the single write at the end of the
                // batch method.
                XMLStoreClass.WriteDataBaseFile(true);
                return true;
            }
            catch (Exception ErrorOccured)
            {
                return false;
            }
        }
        /// <summary>
        /// No Maximum Unique Ids List.
        /// </summary>
        private ArrayList GetItemsInOutlookFolder(Rendavio.Outlook.Interop.MAPIFolder OutlookFolder, Rendavio.Outlook.Interop.Application Outlook)
        {
            // Reads an Outlook folder into entry objects. For each item it tries, in order,
            // appointment, contact, note and task. Each failed cast throws and falls through to
            // the next type, and an item matching none of the four is skipped. Appointments are
            // included only when they start fewer than 10 whole days before now. Contacts, notes
            // and tasks are included regardless of date.
            ArrayList RetArrayList = new ArrayList();

            // The folder is fetched again from the session by its EntryID, and its Items are read
            // from that fresh reference rather than from the passed-in object.
            Rendavio.Outlook.Interop.Items Items = Outlook.Session.GetFolderFromID(OutlookFolder.EntryID, null).Items;
            int i = 1;
            // Indexes run from 1 to Count because Outlook collections are 1-based. Count is read
            // again on each pass.
            while (i <= Items.Count)
            {
                //Never add objects older thatn 10 days before now 
                try
                {
                    // A non-appointment item makes this cast throw, which moves on to the contact
                    // attempt. An exception thrown inside CreateCalendarEntry for a real
                    // appointment also moves on, and then the later casts fail too, so that item
                    // is skipped.
                    Rendavio.Outlook.Interop.AppointmentItem AppointmentItem = (Rendavio.Outlook.Interop.AppointmentItem)Items.Item(i);
                    // TimeSpan.Days is the whole-day count, truncated. An appointment that started
                    // 9 days 23 hours ago gives 9 and is kept, one that started 10 days 2 hours
                    // ago gives 10 and is left out, and a future appointment gives a negative
                    // value and is kept.
                    if (DateTime.Now.Subtract(AppointmentItem.Start).Days < 10)
                    {
                        RetArrayList.Add(CalendarEntryClass.CreateCalendarEntry(AppointmentItem));
                    }
                }//try
                catch (Exception AnError)
                {
                    try
                    {
                        // Second attempt. It is reached only after the appointment attempt threw.
                        Rendavio.Outlook.Interop.ContactItem ContactItem = (Rendavio.Outlook.Interop.ContactItem)Items.Item(i);
                        RetArrayList.Add(AddressEntryClass.CreateAddressEntry(ContactItem));
                        ContactItem = null;
                    }//try
                    catch (Exception AnotherError)
                    {
                        try
                        {
                            // Third attempt, for items that are neither appointments nor contacts.
                            Rendavio.Outlook.Interop.NoteItem NoteItem = (Rendavio.Outlook.Interop.NoteItem)Items.Item(i);
                            RetArrayList.Add(NoteEntryClass.CreateNoteEntry(NoteItem));
                        }//try
                        catch (Exception AnExtraError)
                        {
                            try
                            {
                                // Last attempt. If this cast also fails, the empty catch below
                                // drops the item without any record.
                                Rendavio.Outlook.Interop.TaskItem TasksItem = (Rendavio.Outlook.Interop.TaskItem)Items.Item(i);
                                RetArrayList.Add(TasksEntryClass.CreateTaskEntry(TasksItem));
                            }//try
                            catch (Exception AnUnknownItemError)
                            {
                            }
                        }//catch (Exception AnExtraError)
                    }//catch (Exception AnotherError)
                }//catch (Exception AnError)
                // Advanced outside every try, so each index is visited once whether or not an
                // entry was added.
                i++;
            }//while (i <= Items.Count)
            return RetArrayList;
        }

    }
}
