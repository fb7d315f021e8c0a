/*
 * Writes sync results into Outlook folders and keeps the local XMLStore mapping in step with them.
 * The delete methods find Outlook items whose EntryID equals a sync object's PIMEntryId, remove
 * them, drop their XMLStore records and persist through XMLStore.WriteDataBaseFile. The add
 * methods create appointments or tasks from server entries, turn an RRULE string into an Outlook
 * recurrence pattern, and record the pairing of server id and Outlook EntryID. Single-item methods
 * return whether they acted, and list methods return a count. Two form handlers hide the window
 * instead of closing it, and rebuild or save the four sync selection lists when its visibility
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PriveTix;
using Outlook = Microsoft.Office.Interop.Outlook;
using static PriveTix.ConfigurationClass;
using MideTec;
using Plugin;

namespace PimSync
{
    public partial class MainSync
        : Form
    {
        #region Methods

        /// <summary>
        /// Walks the folder by 1-based index, as Outlook Items collections are numbered. It removes
        /// the first contact whose EntryID equals PIMEntryId, deletes that id's XMLStore records
        /// for this server login and user, persists, and returns true. With no match it returns
        /// false and leaves the store untouched.
        /// </summary>
        private static bool DeleteOutlookAddressEntry(SingleSyncObject syncObject, Outlook.MAPIFolder addressFolder)
        {
            // The cast throws InvalidCastException when SyncObject is not an AddressEntry, so only
            // address sync objects may be passed here.
            AddressEntry syncAddressEntry = (AddressEntry)(syncObject.SyncObject);

            // Count is read again on every pass, and the loop ends on the first match, so at most
            // one item is removed per call.
            for (int i = 1; i <= (addressFolder.Items).Count; i++)
            {
                // Each item is cast directly to ContactItem, so the folder is expected to hold
                // only contacts. A different item type throws here.
                Outlook.ContactItem contact = (Outlook.ContactItem)(addressFolder.Items)[i];
                if (contact.EntryID == syncObject.PIMEntryId)
                {
                    (addressFolder.Items).Remove(i);
                    // The records are dropped only after Remove has returned. If Remove throws,
                    // the method exits and the mapping stays as it was.
                    XMLStore database = new XMLStore();
                    database.DeleteAllEntriesWithOutlookId(syncObject.PIMEntryId, syncObject.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    XMLStore.WriteDataBaseFile(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Task counterpart of DeleteOutlookAddressEntry. It removes the first task whose EntryID
        /// equals PIMEntryId, clears and persists its XMLStore records, and returns true, or
        /// returns false when no task matches.
        /// </summary>
        private static bool DeleteOutlookTaskEntry(SingleSyncObject syncObject, Outlook.MAPIFolder taskFolder)
        {
            // Throws InvalidCastException unless SyncObject is a TasksEntry.
            TasksEntry syncTaskEntry = (TasksEntry)(syncObject.SyncObject);

            for (int i = 1; i <= (taskFolder.Items).Count; i++)
            {
                // A direct cast, so any item in the folder that is not a TaskItem raises an
                // exception.
                Outlook.TaskItem task = (Outlook.TaskItem)(taskFolder.Items)[i];
                if (task.EntryID == syncObject.PIMEntryId)
                {

                    (taskFolder.Items).Remove(i);
                    XMLStore database = new XMLStore();
                    database.DeleteAllEntriesWithOutlookId(syncObject.PIMEntryId, syncObject.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    XMLStore.WriteDataBaseFile(true);
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// For each sync object it walks the whole folder and removes every task whose EntryID
        /// matches. It deletes and persists the XMLStore records once per removed task. The result
        /// is the number of objects passed in, not the number of tasks actually found. An empty
        /// list returns 0 without reading the folder.
        /// </summary>
        private static int DeleteOutlookTaskEntries(List<SingleSyncObject> syncObjects, Outlook.MAPIFolder taskFolder)
        {
            if (syncObjects.Count == 0)
            {
                return 0;
            }

            foreach (SingleSyncObject singleSyncEntry in syncObjects)
            {
                TasksEntry syncTaskEntry = (TasksEntry)(singleSyncEntry.SyncObject);

                // The bound is re-read after each Remove, so it shrinks as items leave the folder.
                for (int i = 1; i <= (taskFolder.Items).Count; i++)
                {
                    Outlook.TaskItem task = (Outlook.TaskItem)(taskFolder.Items)[i];
                    if (task.EntryID == singleSyncEntry.PIMEntryId)
                    {

                        (taskFolder.Items).Remove(i);
                        // Store work runs per match, so three matching tasks mean three deletes
                        // and three writes of the store.
                        XMLStore database = new XMLStore();
                        database.DeleteAllEntriesWithOutlookId(singleSyncEntry.PIMEntryId, singleSyncEntry.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                        XMLStore.WriteDataBaseFile(true);
                    }

                }
            }
            return syncObjects.Count;
        }

        /// <summary>
        /// Removes matching notes, but gathers their ids and updates XMLStore once for the whole
        /// batch instead of once per note. It returns the count of objects passed in, or 0 for an
        /// empty list before any folder access.
        /// </summary>
        private static int DeleteOutlookNoteEntries(List<SingleSyncObject> syncObjects, Outlook.MAPIFolder noteFolder)
        {
            if (syncObjects.Count == 0)
            {
                return 0;
            }

            // Overwritten on every pass, so the batch delete below uses the ServerLogin of the
            // last object in the list for every collected id.
            string serverLogin = String.Empty;
            // Only ids whose note was found and removed are collected. Objects with no matching
            // note add nothing.
            List<string> outlookEntryIDsToDelete = new List<string>();

            foreach (SingleSyncObject singleSyncEntry in syncObjects)
            {
                serverLogin = singleSyncEntry.ServerLogin;
                NoteEntry syncNoteEntry = (NoteEntry)(singleSyncEntry.SyncObject);

                for (int i = 1; i <= (noteFolder.Items).Count; i++)
                {
                    // A direct cast: each item in the folder must be a NoteItem.
                    Outlook.NoteItem note = (Outlook.NoteItem)(noteFolder.Items)[i];
                    if (note.EntryID == singleSyncEntry.PIMEntryId)
                    {
                        (noteFolder.Items).Remove(i);
                        outlookEntryIDsToDelete.Add(singleSyncEntry.PIMEntryId);
                    }
                }
            }

            // Runs even when no note matched, passing an empty id list, and the store is still
            // written.
            XMLStore database = new XMLStore();
            database.DeleteAllEntriesWithOutlookIds(outlookEntryIDsToDelete, serverLogin, ConfigurationClass.WebweaverConfiguration.username);
            XMLStore.WriteDataBaseFile(true);
            return syncObjects.Count;
        }


        /// <summary>
        /// Contact version of the batch pattern used for notes. Matching contacts are removed,
        /// their ids are collected, and one XMLStore delete uses the last object's ServerLogin. It
        /// returns the list's count, or 0 for an empty list.
        /// </summary>
        private static int DeleteOutlookContacts(List<SingleSyncObject> syncObjects, Outlook.MAPIFolder addressFolder)
        {
            if (syncObjects.Count == 0)
            {
                return 0;
            }

            string serverLogin = String.Empty;
            List<string> outlookEntryIDsToDelete = new List<string>();

            foreach (SingleSyncObject singleSyncEntry in syncObjects)
            {
                serverLogin = singleSyncEntry.ServerLogin;
                // Throws InvalidCastException unless every SyncObject is an AddressEntry, even
                // though only PIMEntryId is compared.
                AddressEntry syncAddressEntry = (AddressEntry)(singleSyncEntry.SyncObject);

                for (int i = 1; i <= (addressFolder.Items).Count; i++)
                {
                    // Here 'as' gives null for an item that is not a ContactItem, and the null
                    // check then skips it. That lets this method pass over other item types in a
                    // contacts folder.
                    Outlook.ContactItem contact = (addressFolder.Items)[i] as Outlook.ContactItem;
                    if (contact != null && contact.EntryID == singleSyncEntry.PIMEntryId)
                    {
                        (addressFolder.Items).Remove(i);
                        outlookEntryIDsToDelete.Add(singleSyncEntry.PIMEntryId);
                    }
                }
            }
            XMLStore database = new XMLStore();
            database.DeleteAllEntriesWithOutlookIds(outlookEntryIDsToDelete, serverLogin, ConfigurationClass.WebweaverConfiguration.username);
            XMLStore.WriteDataBaseFile(true);
            return syncObjects.Count;
        }

        /// <summary>
        /// Empties the folder by always removing index 1 until Count reaches 0. Removing the first
        /// item each time avoids indexes shifting under a forward loop. It returns true whenever it
        /// finishes, and an exception from Remove reaches the caller.
        /// </summary>
        private static bool ClearFolder(Outlook.MAPIFolder singleFolder)
        {
            while ((singleFolder.Items).Count > 0)
            {
                (singleFolder.Items).Remove(1);
            }
            return true;
        }

        /// <summary>
        /// Handler taking CancelEventArgs for the form's closing. Setting Cancel keeps the form
        /// instance and its controls alive, so the same form can be shown again. Hide makes it
        /// disappear as if closed.
        /// </summary>
        private void AddressSyncFormClosed(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();

            // The shared PluginClass flag is cleared, then DoEvents processes pending window
            // messages before the handler returns.
            PluginClass.pimSyncPluginState = false;
            Application.DoEvents();
        }

        /// <summary>
        /// On becoming visible, it rebuilds the four checked lists from
        /// PluginClass.syncConfigurationList. On becoming hidden with selection saving on, it
        /// stores the current selection. Hiding with saving off does nothing.
        /// </summary>
        private void AddressSyncFormVisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                if (PluginClass.saveSelectedSyncsAtClosing == true)
                {
                    // Reloading happens before the lists are built, so they are filled from
                    // whatever ReadSettings leaves in the shared configuration.
                    PluginClass.ReadSettings();
                }
                this.NormalViewModus = true;
                // All four lists are cleared first, so each showing starts fresh and no
                // configuration appears twice.
                AddressBooksCheckedListBox.Items.Clear();
                CalendarsCheckedListBox.Items.Clear();
                NotesCheckedListBox.Items.Clear();
                TasksCheckedListBox.Items.Clear();
                // The checkbox is set from the shared plugin state on every showing, whatever it
                // was when the form was hidden.
                ControlSyncChangesCheckBox.Checked = PluginClass.controlSyncChangesCheckBoxState;
                // Each configuration goes to the list matching its ObjectType string, compared
                // case-sensitively. Types other than address, calendar, notes and tasks are not
                // shown. An item is added checked only when selections are saved and its Selected
                // flag is true; otherwise it appears unchecked.
                foreach (SyncObject obj in PluginClass.syncConfigurationList)
                {
                    if (obj.ObjectType == "address")
                    {
                        if (PluginClass.saveSelectedSyncsAtClosing == true)
                        {
                            if (obj.Selected == true)
                            {
                                AddressBooksCheckedListBox.Items.Add(obj, true);
                            }
                            else
                            {
                                AddressBooksCheckedListBox.Items.Add(obj);
                            }
                        }
                        else
                        {
                            AddressBooksCheckedListBox.Items.Add(obj);
                        }
                    }
                    else if (obj.ObjectType == "calendar")
                    {
                        if (PluginClass.saveSelectedSyncsAtClosing == true)
                        {
                            if (obj.Selected == true)
                            {
                                CalendarsCheckedListBox.Items.Add(obj, true);
                            }
                            else
                            {
                                CalendarsCheckedListBox.Items.Add(obj);
                            }
                        }
                        else
                        {
                            CalendarsCheckedListBox.Items.Add(obj);
                        }
                    }
                    else if (obj.ObjectType == "notes")
                    {
                        if (PluginClass.saveSelectedSyncsAtClosing == true)
                        {
                            if (obj.Selected == true)
                            {
                                NotesCheckedListBox.Items.Add(obj, true);
                            }
                            else
                            {
                                NotesCheckedListBox.Items.Add(obj);
                            }
                        }
                        else
                        {
                            NotesCheckedListBox.Items.Add(obj);
                        }
                    }
                    else if (obj.ObjectType == "tasks")
                    {
                        if (PluginClass.saveSelectedSyncsAtClosing == true)
                        {
                            if (obj.Selected == true)
                            {
                                TasksCheckedListBox.Items.Add(obj, true);
                            }
                            else
                            {
                                TasksCheckedListBox.Items.Add(obj);
                            }
                        }
                        else
                        {
                            TasksCheckedListBox.Items.Add(obj);
                        }
                    }          
                }
                this.GotIntialized = true;
            }
            else if (PluginClass.saveSelectedSyncsAtClosing == true)
            {
                // Runs on hiding, and only when selections are kept.
                // CheckForSelectedSyncConfigurations comes before SaveSettings, so the saved
                // settings follow its result.
                CheckForSelectedSyncConfigurations();
                PluginClass.SaveSettings();
            }
        }

        /// <summary>
        /// Creates one appointment from a CalendarEntry unless the folder already holds one with
        /// the same subject, start and end. Unlike the SingleSyncObject overload, it records
        /// nothing in XMLStore. It returns true once the appointment is saved, and false for a
        /// duplicate or for any exception while filling it.
        /// </summary>
        private static bool AddOutlookCalendarEntry(CalendarEntry singleCalendarEntry, Outlook.MAPIFolder calendarFolder, Outlook.Application outlook)
        {
            // The foreach casts every item to AppointmentItem. A duplicate needs all three values
            // to be exactly equal, so a start differing by one second counts as a new entry.
            foreach (Outlook.AppointmentItem calendar in calendarFolder.Items)
            {
                if (calendar.Subject == singleCalendarEntry.Title && calendar.Start == singleCalendarEntry.StartDate && calendar.End == singleCalendarEntry.EndDate)
                {
                    return false;
                }
            }
            // The item is created before the try block. If a later step throws, it is left unsaved
            // and the method returns false.
            Outlook.AppointmentItem newAppointment = (Outlook.AppointmentItem)(calendarFolder.Items).Add(Outlook.OlItemType.olAppointmentItem);
            try
            {
                newAppointment.Subject = singleCalendarEntry.Title;
                newAppointment.Start = singleCalendarEntry.StartDate;
                newAppointment.End = singleCalendarEntry.EndDate;
                // Every created appointment is marked free, whatever the entry holds.
                newAppointment.BusyStatus = Outlook.OlBusyStatus.olFree;
                newAppointment.Location = singleCalendarEntry.Location;
                // An empty RRule gives a single appointment. A non-empty one is split on ';' into
                // NAME=VALUE parts, such as FREQ=WEEKLY;INTERVAL=2;BYDAY=MO, and names are
                // compared in lower case.
                if (singleCalendarEntry.RRule != string.Empty)
                {
                    Outlook.RecurrencePattern rPattern = newAppointment.GetRecurrencePattern();

                    string[] splitRec = singleCalendarEntry.RRule.Split(new char[] { ';' });


                    for (int i = 0; i < splitRec.Length; i++)
                    {
                        // FREQ is matched by how it ends, so FREQ=WEEKLY sets olRecursWeekly. A
                        // value other than the four leaves the pattern's type unchanged.
                        if (splitRec[i].ToLower().StartsWith("freq"))
                        {
                            if (splitRec[i].ToLower().EndsWith("daily"))
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursDaily; //olRecursDaily
                            }
                            else if (splitRec[i].ToLower().EndsWith("weekly"))
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                            }
                            else if (splitRec[i].ToLower().EndsWith("monthly"))
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursMonthly;
                            }
                            else if (splitRec[i].ToLower().EndsWith("yearly"))//Yearly
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursYearly;
                            }
                        }
                        // For INTERVAL=2 the text after '=' is "2", so the series repeats every
                        // second period. A non-numeric value throws, and the method returns false.
                        if (splitRec[i].ToLower().StartsWith("interval"))
                        {
                                 string interval =   splitRec[i].Substring(splitRec[i].IndexOf("=") + 1);
                                 rPattern.Interval = Convert.ToInt32(interval);
                        }
                        // A BYDAY part switches the pattern to weekly on the days it names;
                        // a monthly or yearly rule keeps its type.
                        if (splitRec[i].ToLower().StartsWith("byday") && !singleCalendarEntry.RRule.ToLower().Contains("monthly") && !singleCalendarEntry.RRule.ToLower().Contains("yearly"))
                        {
                            rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                            rPattern.DayOfWeekMask = GetDayOfWeekMask(splitRec[i]);

                        }
                        // UNTIL is read by fixed offsets: year at 0-3, month at 4-5, day at 6-7,
                        // then hour, minute and second at 9, 11 and 13, skipping the character at
                        // 8. A value shorter than 15 characters, such as a plain date, leaves
                        // hour, minute and second at zero.
                        if (splitRec[i].ToLower().StartsWith("until"))
                        {
                                 string repeatUntil = splitRec[i].Substring(splitRec[i].IndexOf("=") + 1);
                                 int repeatYear = Convert.ToInt32(repeatUntil.Substring(0, 4));
                                 int repeatMonth = Convert.ToInt32(repeatUntil.Substring(4, 2));
                                 int repeatDay = Convert.ToInt32(repeatUntil.Substring(6, 2));
                                int repeatHour = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(9, 2)) : 0;
                                int repeatMinute = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(11, 2)) : 0;
                                int repeatSeconde = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(13, 2)) : 0;

                                // The pattern starts at midnight of the entry's start day. The end
                                // date carries only the parsed year, month and day, so no time of
                                // day from UNTIL reaches the pattern.
                                rPattern.PatternStartDate = new DateTime(singleCalendarEntry.StartDate.Year, singleCalendarEntry.StartDate.Month, singleCalendarEntry.StartDate.Day);
                                rPattern.PatternEndDate = new DateTime(repeatYear, repeatMonth, repeatDay);
                        }
                        // Start and end times are assigned again for every part. Whatever order
                        // the parts come in, the pattern ends up with the entry's own times.
                        rPattern.StartTime = singleCalendarEntry.StartDate;
                        rPattern.EndTime = singleCalendarEntry.EndDate;
                    }
                }
                // The description goes through StringHandler.ReplaceNewline with
                // Environment.NewLine. Save then writes the finished item into the folder.
                newAppointment.Body = StringHandler.ReplaceNewline(singleCalendarEntry.Description, Environment.NewLine);
                newAppointment.Save();
                return true;
            }
            catch (System.Exception exceptionData)
            {
                return false;
            }
        }

        /// <summary>
        /// Same duplicate check, field copy and RRULE handling as the CalendarEntry overload. After
        /// saving, it also records the pairing of server entry and new appointment in XMLStore and
        /// persists it. It returns false for a duplicate or for any exception, including one from
        /// the store.
        /// </summary>
        private static bool AddOutlookCalendarEntry(SingleSyncObject singleSyncEntry, Outlook.MAPIFolder calendarFolder, Outlook.Application outlook)
        {
            // Throws InvalidCastException, before the try block, unless SyncObject is a
            // CalendarEntry.
            CalendarEntry singleCalendarEntry = (CalendarEntry)singleSyncEntry.SyncObject;

            foreach (Outlook.AppointmentItem calendar in calendarFolder.Items)
            {
                if (calendar.Subject == singleCalendarEntry.Title && calendar.Start == singleCalendarEntry.StartDate && calendar.End == singleCalendarEntry.EndDate)
                {
                    return false;
                }
            }
            Outlook.AppointmentItem newAppointment = (Outlook.AppointmentItem)(calendarFolder.Items).Add(Outlook.OlItemType.olAppointmentItem);
            try
            {
                newAppointment.Subject = singleCalendarEntry.Title;
                newAppointment.Start = singleCalendarEntry.StartDate;
                newAppointment.End = singleCalendarEntry.EndDate;
                newAppointment.BusyStatus = Outlook.OlBusyStatus.olFree;
                newAppointment.Location = singleCalendarEntry.Location;

                if (singleCalendarEntry.RRule != string.Empty)
                {
                    Outlook.RecurrencePattern rPattern = newAppointment.GetRecurrencePattern();

                    // Parts are handled exactly as in the other overload: FREQ, INTERVAL, BYDAY
                    // unless the rule mentions monthly or yearly, and UNTIL.
                    string[] splitRec = singleCalendarEntry.RRule.Split(new char[] { ';' });


                    for (int i = 0; i < splitRec.Length; i++)
                    {
                        if (splitRec[i].ToLower().StartsWith("freq"))
                        {
                            if (splitRec[i].ToLower().EndsWith("daily"))
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursDaily; //olRecursDaily
                            }
                            else if (splitRec[i].ToLower().EndsWith("weekly"))
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                            }
                            else if (splitRec[i].ToLower().EndsWith("monthly"))
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursMonthly;
                            }
                            else if (splitRec[i].ToLower().EndsWith("yearly"))//Yearly
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursYearly;
                            }
                        }
                        if (splitRec[i].ToLower().StartsWith("interval"))
                        {
                            string interval = splitRec[i].Substring(splitRec[i].IndexOf("=") + 1);
                            rPattern.Interval = Convert.ToInt32(interval);
                        }
                        if (splitRec[i].ToLower().StartsWith("byday") && !singleCalendarEntry.RRule.ToLower().Contains("monthly") && !singleCalendarEntry.RRule.ToLower().Contains("yearly"))
                        {
                            rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                            rPattern.DayOfWeekMask = GetDayOfWeekMask(splitRec[i]);

                        }
                        if (splitRec[i].ToLower().StartsWith("until"))
                        {
                            string repeatUntil = splitRec[i].Substring(splitRec[i].IndexOf("=") + 1);
                            int repeatYear = Convert.ToInt32(repeatUntil.Substring(0, 4));
                            int repeatMonth = Convert.ToInt32(repeatUntil.Substring(4, 2));
                            int repeatDay = Convert.ToInt32(repeatUntil.Substring(6, 2));
                            int repeatHour = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(9, 2)) : 0;
                            int repeatMinute = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(11, 2)) : 0;
                            int repeatSeconde = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(13, 2)) : 0;

                            rPattern.PatternStartDate = new DateTime(singleCalendarEntry.StartDate.Year, singleCalendarEntry.StartDate.Month, singleCalendarEntry.StartDate.Day);
                            rPattern.PatternEndDate = new DateTime(repeatYear, repeatMonth, repeatDay);
                        }
                        rPattern.StartTime = singleCalendarEntry.StartDate;
                        rPattern.EndTime = singleCalendarEntry.EndDate;
                    }
                }
                newAppointment.Body = StringHandler.ReplaceNewline(singleCalendarEntry.Description, Environment.NewLine);
                // Save must come before reading EntryID, CreationTime and LastModificationTime,
                // because Outlook assigns the EntryID when an item is first saved.
                newAppointment.Save();
                XMLStore database = new XMLStore();
                // The server's created and modified values keep only their date part, while the
                // Outlook times are stored in full. All of them are turned into strings with the
                // current culture's formatting.
                database.InsertSyncEntry(ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.CalendarEntry, singleSyncEntry.ServerLogin, singleCalendarEntry.EntryId.ToString(), singleCalendarEntry.CreatedData.Date.ToString(), singleCalendarEntry.ModifiedData.Date.ToString(), newAppointment.EntryID, newAppointment.CreationTime.ToString(), newAppointment.LastModificationTime.ToString());
                XMLStore.WriteDataBaseFile(true);
                return true;
            }
            catch (System.Exception exceptionData)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates one task from the entry unless a task with the same subject, start date and due
        /// date exists. It records the server/Outlook pairing in XMLStore and persists it. It
        /// returns true on success, and false for a duplicate or any exception after the item is
        /// added.
        /// </summary>
        private static bool AddOutlookTaskEntry(SingleSyncObject SingleSyncEntry, Outlook.MAPIFolder TaskFolder, Outlook.Application outlook)
        {
            TasksEntry singleTaskEntry = (TasksEntry)SingleSyncEntry.SyncObject;
            // Every folder item is cast to TaskItem during the duplicate scan.
            foreach (Outlook.TaskItem task in TaskFolder.Items)
            {
                if (task.Subject == singleTaskEntry.Title && task.StartDate == singleTaskEntry.StartDate && task.DueDate == singleTaskEntry.DueDate)
                {
                    return false;
                }
            }
            Outlook.TaskItem newTask = (Outlook.TaskItem)(TaskFolder.Items).Add(Outlook.OlItemType.olTaskItem);
            try
            {
                newTask.Subject = singleTaskEntry.Title;
                // A date equal to DateTime.MinValue is not copied, leaving that Outlook field at
                // its default. The duplicate check above still compares the raw values.
                if (singleTaskEntry.StartDate != DateTime.MinValue)
                {
                    newTask.StartDate = singleTaskEntry.StartDate;
                }
                if (singleTaskEntry.DueDate != DateTime.MinValue)
                {
                    newTask.DueDate = singleTaskEntry.DueDate;
                }
                // Convert.ToBoolean throws for a value it cannot read, and that path ends in the
                // catch with a false result.
                newTask.Complete = Convert.ToBoolean(singleTaskEntry.Completed);
                newTask.Body = StringHandler.ReplaceNewline(singleTaskEntry.Description, Environment.NewLine);
                newTask.Save();
                XMLStore database = new XMLStore();
                database.InsertSyncEntry(ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.TaskEntry, SingleSyncEntry.ServerLogin, singleTaskEntry.EntryId.ToString(), singleTaskEntry.CreatedData.Date.ToString(), singleTaskEntry.ModifiedData.Date.ToString(), newTask.EntryID, newTask.CreationTime.ToString(), newTask.LastModificationTime.ToString());
                XMLStore.WriteDataBaseFile(true);
                return true;
            }
            catch (System.Exception exceptionData)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds every task in the list without the duplicate check that AddOutlookTaskEntry makes.
        /// It records and persists each task in XMLStore as it goes. It returns how many entries
        /// were saved and recorded without an exception; a failing entry is skipped and the loop
        /// moves on.
        /// </summary>
        private static int AddOutlookTaskEntries(List<SingleSyncObject> syncObjects, Outlook.MAPIFolder taskFolder, Outlook.Application outlook)
        {
            if (syncObjects.Count == 0)
            {
                return 0;
            }

            int successCounter = 0;
            for (int i = 0; i < syncObjects.Count; i++)
            {
                SingleSyncObject singleSyncEntry = syncObjects[i];
                TasksEntry singleTaskEntry = (TasksEntry)singleSyncEntry.SyncObject;

                // The item is added before the try, so an exception while filling it leaves that
                // unsaved item behind and moves to the next entry.
                Outlook.TaskItem newTask = (Outlook.TaskItem)(taskFolder.Items).Add(Outlook.OlItemType.olTaskItem);
                try
                {
                    newTask.Subject = singleTaskEntry.Title;
                    if (singleTaskEntry.StartDate != DateTime.MinValue)
                    {
                        newTask.StartDate = singleTaskEntry.StartDate;
                    }
                    if (singleTaskEntry.DueDate != DateTime.MinValue)
                    {
                        newTask.DueDate = singleTaskEntry.DueDate;
                    }
                    newTask.Complete = Convert.ToBoolean(singleTaskEntry.Completed);
                    newTask.Body = StringHandler.ReplaceNewline(singleTaskEntry.Description, Environment.NewLine);
                    newTask.Save();
                    XMLStore database = new XMLStore();
                    database.InsertSyncEntry(ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.TaskEntry, singleSyncEntry.ServerLogin, singleTaskEntry.EntryId.ToString(), singleTaskEntry.CreatedData.Date.ToString(), singleTaskEntry.ModifiedData.Date.ToString(), newTask.EntryID, newTask.CreationTime.ToString(), newTask.LastModificationTime.ToString());
                    // For an object flagged DeletedOnPIMBefore, records stored under its earlier
                    // PIMEntryId are removed. The new record, keyed by the new task's EntryID, has
                    // already been inserted.
                    if (singleSyncEntry.DeletedOnPIMBefore)
                    {
                        database.DeleteAllEntriesWithOutlookId(singleSyncEntry.PIMEntryId, singleSyncEntry.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    }
                    XMLStore.WriteDataBaseFile(true);
                    // The count rises only after the store write succeeds, so an exception
                    // anywhere in an entry leaves it uncounted.
                    successCounter++;
                }
                catch (System.Exception exceptionData)
                {
                }
            }
            return successCounter;
        }

        /// <summary>
        /// Batch counterpart of the calendar add. There is no duplicate check; each appointment
        /// gets the same field copy and RRULE translation, is saved, and is recorded in XMLStore.
        /// Old records are dropped for DeletedOnPIMBefore objects, and the store is persisted per
        /// entry. It returns the number of entries that completed without an exception.
        /// </summary>
        private static int AddOutlookCalendarEntries(List<SingleSyncObject> syncObjects, Outlook.MAPIFolder calendarFolder, Outlook.Application outlook)
        {
            if (syncObjects.Count == 0)
            {
                return 0;
            }
            int successCounter = 0;
            for (int i = 0; i < syncObjects.Count; i++)
            {
                SingleSyncObject singleSyncEntry = syncObjects[i];
                CalendarEntry singleCalendarEntry = (CalendarEntry)singleSyncEntry.SyncObject;

                // Created outside the try, so a failure leaves this appointment unsaved and the
                // loop continues with the next entry.
                Outlook.AppointmentItem newAppointment = (Outlook.AppointmentItem)(calendarFolder.Items).Add(Outlook.OlItemType.olAppointmentItem);
                try
                {
                    newAppointment.Subject = singleCalendarEntry.Title;
                    newAppointment.Start = singleCalendarEntry.StartDate;
                    newAppointment.End = singleCalendarEntry.EndDate;
                    newAppointment.BusyStatus = Outlook.OlBusyStatus.olFree;
                    newAppointment.Location = singleCalendarEntry.Location;

                    if (singleCalendarEntry.RRule != string.Empty)
                    {
                        Outlook.RecurrencePattern rPattern = newAppointment.GetRecurrencePattern();

                        string[] splitRec = singleCalendarEntry.RRule.Split(new char[] { ';' });


                        // The inner index is a, because i already indexes syncObjects.
                        for (int a = 0; a < splitRec.Length; a++)
                        {
                            if (splitRec[a].ToLower().StartsWith("freq"))
                            {
                                if (splitRec[a].ToLower().EndsWith("daily"))
                                {
                                    rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursDaily; //olRecursDaily
                                }
                                else if (splitRec[a].ToLower().EndsWith("weekly"))
                                {
                                    rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                                }
                                else if (splitRec[a].ToLower().EndsWith("monthly"))
                                {
                                    rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursMonthly;
                                }
                                else if (splitRec[a].ToLower().EndsWith("yearly"))//Yearly
                                {
                                    rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursYearly;
                                }
                            }
                            if (splitRec[a].ToLower().StartsWith("interval"))
                            {
                                string interval = splitRec[a].Substring(splitRec[a].IndexOf("=") + 1);
                                rPattern.Interval = Convert.ToInt32(interval);
                            }
                            if (splitRec[a].ToLower().StartsWith("byday") && !singleCalendarEntry.RRule.ToLower().Contains("monthly") && !singleCalendarEntry.RRule.ToLower().Contains("yearly"))
                            {
                                rPattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                                rPattern.DayOfWeekMask = GetDayOfWeekMask(splitRec[a]);

                            }
                            if (splitRec[a].ToLower().StartsWith("until"))
                            {
                                string repeatUntil = splitRec[a].Substring(splitRec[a].IndexOf("=") + 1);
                                int repeatYear = Convert.ToInt32(repeatUntil.Substring(0, 4));
                                int repeatMonth = Convert.ToInt32(repeatUntil.Substring(4, 2));
                                int repeatDay = Convert.ToInt32(repeatUntil.Substring(6, 2));
                                int repeatHour = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(9, 2)) : 0;
                                int repeatMinute = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(11, 2)) : 0;
                                int repeatSeconde = repeatUntil.Length >= 15 ? Convert.ToInt32(repeatUntil.Substring(13, 2)) : 0;

                                rPattern.PatternStartDate = new DateTime(singleCalendarEntry.StartDate.Year, singleCalendarEntry.StartDate.Month, singleCalendarEntry.StartDate.Day);
                                rPattern.PatternEndDate = new DateTime(repeatYear, repeatMonth, repeatDay);
                            }
                            rPattern.StartTime = singleCalendarEntry.StartDate;
                            rPattern.EndTime = singleCalendarEntry.EndDate;
                        }
                    }
                    newAppointment.Body = StringHandler.ReplaceNewline(singleCalendarEntry.Description, Environment.NewLine);
                    newAppointment.Save();
                    XMLStore database = new XMLStore();
                    database.InsertSyncEntry(ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.CalendarEntry, singleSyncEntry.ServerLogin, singleCalendarEntry.EntryId.ToString(), singleCalendarEntry.CreatedData.Date.ToString(), singleCalendarEntry.ModifiedData.Date.ToString(), newAppointment.EntryID, newAppointment.CreationTime.ToString(), newAppointment.LastModificationTime.ToString());
                    // Runs after InsertSyncEntry, so the records removed are those stored under
                    // the object's earlier PIMEntryId.
                    if (singleSyncEntry.DeletedOnPIMBefore)
                    {
                        database.DeleteAllEntriesWithOutlookId(singleSyncEntry.PIMEntryId, singleSyncEntry.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    }
                    XMLStore.WriteDataBaseFile(true);
                    // Counted after the store is written. An entry whose RRULE or store work
                    // throws is not counted.
                    successCounter++;
                }
                catch (System.Exception exceptionData)
                {

                }
            }
            return successCounter;
        }

        /// <summary>
        /// Outlook's day mask for the weekdays named in a BYDAY part, such as BYDAY=MO,WE; a
        /// number before a day, as in 2TU, is passed over.
        /// </summary>
        private static Outlook.OlDaysOfWeek GetDayOfWeekMask(string byDay)
        {
            // Array position gives the bit number: SU is bit 0 (1), MO bit 1 (2) and so on up to
            // SA bit 6 (64). These are the values of Outlook's OlDaysOfWeek.
            string[] dayNames = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };
            // The text after '=' is upper-cased, so lower-case day names also match.
            string days = byDay.Substring(byDay.IndexOf("=") + 1).ToUpper();
            int dayMask = 0;
            for (int i = 0; i < 7; i++)
            {
                // Contains finds a name anywhere in the value. BYDAY=MO,WE sets bits 1 and 3 and
                // returns 2 + 8 = 10, that is olMonday | olWednesday. A value naming no known day
                // returns 0.
                if (days.Contains(dayNames[i]))
                {
                    dayMask |= 1 << i;
                }
            }
            return (Outlook.OlDaysOfWeek)dayMask;
        }
        #endregion Methods
    }
}
