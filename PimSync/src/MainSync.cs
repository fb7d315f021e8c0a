/*
 * Fetches calendar, task and note entries from a remote web service into the form's collections.
 * It also writes server address entries into an Outlook contacts folder and removes Outlook
 * contacts, appointments and notes, keeping a local XML record store of server-to-Outlook pairings
 * in step. Each fetch builds a four-part request from the shared session id and stores the session
 * id returned in every response. On a RETRY or RESUME answer, a fetch returns the result of a
 * further call. The button handler attaches to the running Outlook, turns off object-model
 * warnings and calls the sync for each list that has checked items, in a fixed order, updating a
 * progress dialog in automatic mode. The add and delete helpers pair each Outlook change with an
 * insert or removal in the XML store, followed by writing the store file.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using PriveTix;
using MideTec;
using AddinExpress.Outlook;
using System.Runtime.InteropServices;
using DDay.iCal;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Threading;

namespace PimSync
{
    /// <summary>
    /// Main Dialog to synchronize entries from the remote server into outlook
    /// </summary>
    public partial class MainSync : System.Windows.Forms.Form
    {
        /// <summary>
        /// Requests all calendar entries for currentLogin and merges them into
        /// calendarEntriesHashtable keyed by EntryId, so a later entry with the same id overwrites
        /// the earlier one. Returns true only when the service reports success. Any thrown
        /// exception is swallowed and yields false, including a cast failure when "entries" is not
        /// an ArrayList, and entries read before the failure stay in the table.
        /// </summary>
        public bool GetCalendarDatesHashtable(string currentLogin)
        {
            try
            {
                //set request data to request web service answer
                string[][][] request = new string[4][][];

                // The request has four slots in a fixed order: the current session id, empty
                // options, the focus (module name plus the login whose data is read), and the
                // method name/value pair.
                request[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                request[1] = MideTec.DataTypes.SetOptions(string.Empty);
                request[2] = MideTec.DataTypes.SetFocus("calendar", currentLogin);
                request[3] = new string[1][];

                // Slot 3 holds one key/value pair naming the remote method; get_entries asks for
                // the entries of the focused module.
                request[3][0] = new string[] { "method", "get_entries" };

                WebServiceCaller webServiceCaller = new WebServiceCaller();
                // The raw result is cast to a Hashtable; a result of another type throws
                // InvalidCastException, which the catch below turns into false.
                HandleWebWeaverWebServiceResponse webServiceCreator = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(request));

                //Read data from web service call
                if (webServiceCreator.GetParameterBoolFromHashTable("result"))
                {
                    // The server can return a session id with every answer; storing it here makes
                    // the next request from any of these methods send it.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    // Entries arrive as an ArrayList of Hashtables, one per entry; an empty list
                    // leaves the table unchanged and still returns true.
                    foreach (Hashtable hashTable in (ArrayList)webServiceCreator.GetParameterValueFromHashTable("entries"))
                    {
                        // CreateCalendarEntry returns null for entries it cannot build, and those
                        // are skipped.
                        CalendarEntry calendarEntry = CalendarEntry.CreateCalendarEntry(hashTable);

                        //only handle the reading if we have a valid end date / start date
                        if (calendarEntry != null)
                        {
                            //only add new entry if not already in list containing the entry id
                            if (!calendarEntriesHashtable.ContainsKey(calendarEntry.EntryId))
                            {
                                calendarEntriesHashtable.Add(calendarEntry.EntryId, calendarEntry);
                            }
                            else
                            {
                                //replace entry - or to be more accurate - update entry
                                calendarEntriesHashtable[calendarEntry.EntryId] = calendarEntry;
                            }
                        }
                    }

                    return true;
                }
                else
                {
                    //Save new session id - maybe new login required
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    //New login required
                    if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RETRY" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // The session id stored just above is the one the follow-up call sends;
                        // its result becomes this method's result.
                        return GetCalendarDates(currentLogin);
                    }
                    else if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "ERROR" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // Only ERROR and FATAL show a dialog, with text looked up from the
                        // server's error code; any other non-success result falls through to
                        // return false without a message.
                        MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)webServiceCreator.GetParameterValueFromHashTable("error")),
                                        WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached after an error dialog, an unrecognised result, or any caught exception.
            return false;
        }

        /// <summary>
        /// Same request and response flow as the calendar fetch, for the "tasks" module, filling
        /// tasksEntriesHashtable. It uses Add, which throws ArgumentException when an EntryId is
        /// already in the table; the catch below then makes the method return false, with the tasks
        /// added before it kept.
        /// </summary>
        public bool GetTasksHashtable(string currentLogin)
        {
            try
            {
                //set request data to request web service answer
                string[][][] request = new string[4][][];

                request[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                request[1] = MideTec.DataTypes.SetOptions(string.Empty);
                // Only the focus module differs from the calendar request.
                request[2] = MideTec.DataTypes.SetFocus("tasks", currentLogin);
                request[3] = new string[1][];

                request[3][0] = new string[] { "method", "get_entries" };

                WebServiceCaller webServiceCaller = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse webServiceCreator = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(request));

                //Read data from web service call
                if (webServiceCreator.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    foreach (Hashtable hashTable in (ArrayList)webServiceCreator.GetParameterValueFromHashTable("entries"))
                    {
                        // Null from CreateTaskEntry means the entry could not be built, and it is
                        // left out.
                        TasksEntry tasksEntry = TasksEntry.CreateTaskEntry(hashTable);

                        //only handle the reading if we have a valid end date / start date
                        if (tasksEntry != null)
                        {
                            tasksEntriesHashtable.Add(tasksEntry.EntryId, tasksEntry);
                        }
                    }

                    return true;
                }
                else
                {
                    //Save new session id - maybe new login required
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    //New login required
                    if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RETRY" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // Calls itself again with the session id stored above; each further RETRY
                        // or RESUME answer nests one more call.
                        return GetTasksHashtable(currentLogin);
                    }
                    else if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "ERROR" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // Error text comes from the server's error code; results other than ERROR
                        // or FATAL return false silently.
                        MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)webServiceCreator.GetParameterValueFromHashTable("error")),
                                        WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Start Sync and Close Modal Box
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods", Justification = "User triggered code")]
        private void StartSyncButtonClick(object sender, System.EventArgs e)
        {
            // Everything runs inside this try, so any exception ends the sync without a message
            // and leaves the later sections unrun.
            try
            {
                //Don't allow 0 selected objects
                if (this.AddressBooksCheckedListBox.CheckedItems.Count == 0 && this.CalendarsCheckedListBox.CheckedItems.Count == 0 && this.NotesCheckedListBox.CheckedItems.Count == 0 && this.TasksCheckedListBox.CheckedItems.Count == 0)
                {
                    // When nothing is checked in any of the four lists, the handler warns and
                    // returns before touching Outlook.
                    MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncsSelected.Text"),
                                    WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncsSelected.Title"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);

                    return;
                }

                // These stay null when the lookup below fails, and the sync methods are then
                // called with a null Outlook application.
                AutomaticSyncProgressForm progressDialog = null;

                Microsoft.Office.Interop.Outlook.Application OutlookApp = null;

                AddinExpress.Outlook.SecurityManager securityManager = null;

                try
                {
                    // GetActiveObject attaches to an Outlook instance that is already running,
                    // through the COM running object table. It throws when Outlook is not running,
                    // and the empty catch leaves OutlookApp null.
                    OutlookApp = (Microsoft.Office.Interop.Outlook.Application)Marshal.GetActiveObject("Outlook.Application");

                    Thread.Sleep(1000);
                    securityManager = new AddinExpress.Outlook.SecurityManager();
                    securityManager.ConnectTo(OutlookApp);
                    Thread.Sleep(100);
                    // Setting DisableOOMWarnings to true suppresses Outlook's object-model
                    // security prompts while items are read and written; it is set back to false
                    // after the sync.
                    securityManager.DisableOOMWarnings = true;
                }
                catch
                {
                }

                if (this.AutomaticSyncModusActive)
                {
                    // Progress is counted in checked items, not sections. The maximum is the total
                    // checked across all four lists, and each section adds its own count when
                    // done. Example: 2 address books, 1 calendar, 0 notes and 3 tasks give a
                    // maximum of 6, with values 2, 3 and 6 after the address, calendar and task
                    // syncs.
                    int maxSelected = (this.AddressBooksCheckedListBox.CheckedItems.Count + 
                                this.CalendarsCheckedListBox.CheckedItems.Count + 
                                this.NotesCheckedListBox.CheckedItems.Count + 
                                this.TasksCheckedListBox.CheckedItems.Count);

                    progressDialog = new AutomaticSyncProgressForm();

                    progressDialog.MainProgressBar.Maximum = maxSelected;

                    progressDialog.Show();

                    // Refresh paints the dialog right away, before the sync calls below run on
                    // this same thread.
                    progressDialog.Refresh();
                }

                //Fill Address Book
                if (this.AddressBooksCheckedListBox.CheckedItems.Count > 0)
                {
                    // Sections run in a fixed order (address books, calendars, notes, tasks), and
                    // each is skipped when its list has nothing checked.
                    StartAddressSync(OutlookApp);

                    if (progressDialog !=  null)
                    {
                        // The value never exceeds Maximum, because each list's count is added once
                        // and Maximum is their total.
                        progressDialog.MainProgressBar.Value = (progressDialog.MainProgressBar.Value + this.AddressBooksCheckedListBox.CheckedItems.Count);
                    }
                }

                if (this.CalendarsCheckedListBox.CheckedItems.Count > 0)
                {
                    StartCalendarSync(OutlookApp);

                    if (progressDialog != null)
                    {
                        progressDialog.MainProgressBar.Value = (progressDialog.MainProgressBar.Value + this.CalendarsCheckedListBox.CheckedItems.Count);
                    }
                }

                if (this.NotesCheckedListBox.CheckedItems.Count > 0)
                {
                    StartNotesSync(OutlookApp);

                    if (progressDialog != null)
                    {
                        progressDialog.MainProgressBar.Value = (progressDialog.MainProgressBar.Value + this.NotesCheckedListBox.CheckedItems.Count);
                    }
                }

                if (this.TasksCheckedListBox.CheckedItems.Count > 0)
                {
                    StartTasksSync(OutlookApp);

                    if (progressDialog != null)
                    {
                        progressDialog.MainProgressBar.Value = (progressDialog.MainProgressBar.Value + this.TasksCheckedListBox.CheckedItems.Count);
                    }
                }

                if (progressDialog != null)
                {
                    // The half-second pause keeps the full bar on screen before the dialog is
                    // hidden.
                    Thread.Sleep(500);

                    progressDialog.Hide();

                    // DoEvents lets the hide be processed before the form is disposed.
                    Application.DoEvents();

                    progressDialog.Dispose();
                }

                if (OutlookApp != null)
                {
                    // Warnings are switched back on and ConnectTo is called again with the same
                    // application.
                    securityManager.DisableOOMWarnings = false;
                    securityManager.ConnectTo(OutlookApp);

                    OutlookApp = null;
                    securityManager = null;
                }

                // Dropping both references just above lets this forced collection reclaim their
                // runtime wrappers.
                GC.Collect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fetches all notes for currentLogin in the same way as the other fetches, but wraps each
        /// note as a SingleSyncObject and appends it to notesEntriesList. Because the target is a
        /// list, entries with the same id are kept side by side and nothing is overwritten.
        /// </summary>
        private bool GetNotes(string currentLogin)
        {
            try
            {
                //set request data to request web service answer
                string[][][] request = new string[4][][];

                request[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                request[1] = MideTec.DataTypes.SetOptions(string.Empty);
                request[2] = MideTec.DataTypes.SetFocus("notes", currentLogin);
                request[3] = new string[1][];

                request[3][0] = new string[] { "method", "get_entries" };

                WebServiceCaller webServiceCaller = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse webServiceCreator = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(request));

                //Read data from web service call
                if (webServiceCreator.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    foreach (Hashtable hashTable in (ArrayList)webServiceCreator.GetParameterValueFromHashTable("entries"))
                    {
                        // Null means the note could not be built, and it is skipped.
                        NoteEntry noteEntry = NoteEntry.CreateNoteEntry(hashTable);

                        //only handle the reading if we have a valid end date / start date
                        if (noteEntry != null)
                        {
                            // The wrapper carries the note into the sync pipeline.
                            SingleSyncObject syncObject = new SingleSyncObject(noteEntry);

                            this.notesEntriesList.Add(syncObject);
                        }
                    }

                    return true;
                }
                else
                {
                    //Save new session id - maybe new login required
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    //New login required
                    if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RETRY" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // Calls itself again with the session id stored above.
                        return GetNotes(currentLogin);
                    }
                    else if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "ERROR" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)webServiceCreator.GetParameterValueFromHashTable("error")),
                                        WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Sends the same notes request as GetNotes, but puts the results into
        /// notesEntriesHashtable keyed by EntryId. Add throws on a repeated EntryId, and the catch
        /// turns that into false.
        /// </summary>
        public bool GetNotesHashtable(string currentLogin)
        {
            try
            {
                //set request data to request web service answer
                string[][][] request = new string[4][][];

                request[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                request[1] = MideTec.DataTypes.SetOptions(string.Empty);
                request[2] = MideTec.DataTypes.SetFocus("notes", currentLogin);
                request[3] = new string[1][];

                request[3][0] = new string[] { "method", "get_entries" };

                WebServiceCaller webServiceCaller = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse webServiceCreator = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(request));

                //Read data from web service call
                if (webServiceCreator.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    foreach (Hashtable hashTable in (ArrayList)webServiceCreator.GetParameterValueFromHashTable("entries"))
                    {
                        NoteEntry noteEntry = NoteEntry.CreateNoteEntry(hashTable);

                        //only handle the reading if we have a valid end date / start date
                        if (noteEntry != null)
                        {
                            // A duplicate EntryId throws here and ends the loop, with earlier
                            // notes kept.
                            notesEntriesHashtable.Add(noteEntry.EntryId, noteEntry);
                        }
                    }

                    return true;
                }
                else
                {
                    //Save new session id - maybe new login required
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webServiceCreator.GetParameterValueFromHashTable("session_id");

                    //New login required
                    if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RETRY" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        return GetNotesHashtable(currentLogin);
                    }
                    else if (webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "ERROR" || webServiceCreator.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)webServiceCreator.GetParameterValueFromHashTable("error")),
                                        WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Creates one Outlook contact from an AddressEntry, saves it, and records the
        /// server-to-Outlook pairing in the XML store, writing the file immediately. Returns true
        /// on success; on any failure inside the try it returns false after trying to delete the
        /// new item.
        /// </summary>
        private static bool AddOutlookContact(SingleSyncObject singleSyncEntry, Microsoft.Office.Interop.Outlook.MAPIFolder addressFolder, Microsoft.Office.Interop.Outlook.Application outlook)
        {
            // The item is created in the folder before any field is set, which is why the catch
            // below has something to delete; this call is outside the try, so a failure here
            // reaches the caller.
            Microsoft.Office.Interop.Outlook.ContactItem contactItem = (Microsoft.Office.Interop.Outlook.ContactItem)addressFolder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olContactItem);

            AddressEntry addressEntry = (AddressEntry)singleSyncEntry.SyncObject;

            try
            {
                contactItem.FirstName = addressEntry.FirstName;
                contactItem.LastName = addressEntry.LastName;
                // The numeric Gender value is cast straight to OlGender, so the server's numbering
                // has to match Outlook's enum values.
                contactItem.Gender = (Microsoft.Office.Interop.Outlook.OlGender)addressEntry.Gender;

                // DateTime.MinValue marks a missing birthday, and Birthday is then left at
                // Outlook's own unset value.
                if (addressEntry.Birthday != DateTime.MinValue)
                {
                    contactItem.Birthday = addressEntry.Birthday;
                }

                contactItem.Email1Address = addressEntry.EmailAddress;
                contactItem.HomeTelephoneNumber = addressEntry.HomePhone;
                contactItem.MobileTelephoneNumber = addressEntry.MobilePhone;
                contactItem.HomeFaxNumber = addressEntry.HomeFax;
                // Both street parts are joined with a space even when the second is empty, which
                // leaves a trailing space; AddOutlookContacts uses a newline, and only when the
                // second part is set.
                contactItem.HomeAddressStreet = addressEntry.HomeStreet + " " + addressEntry.HomeStreet2;
                contactItem.HomeAddressCity = addressEntry.HomeCity;
                contactItem.HomeAddressPostalCode = addressEntry.HomePostalCode;
                contactItem.HomeAddressState = addressEntry.HomeState;
                contactItem.HomeAddressCountry = addressEntry.HomeCountry;
                contactItem.Hobby = addressEntry.Hobby;
                contactItem.CompanyName = addressEntry.Company;
                contactItem.Department = addressEntry.CompanyType;
                contactItem.JobTitle = addressEntry.JobTitle + " " + addressEntry.JobTitle2;
                contactItem.Subject = addressEntry.Subjects;
                contactItem.WebPage = addressEntry.WebPage;
                contactItem.Title = addressEntry.Title;

                contactItem.Save();

                XMLStore xmlStore = new XMLStore();
                // The store row pairs the server entry (login, id, and the date parts of its
                // created and modified times, as strings) with the saved Outlook item's EntryID
                // and times. Outlook assigns the EntryID on Save, so this has to follow it.
                xmlStore.InsertSyncEntry(ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.AddressEntry, singleSyncEntry.ServerLogin, addressEntry.EntryID.ToString(), addressEntry.CreatedData.Date.ToString(), addressEntry.ModifiedData.Date.ToString(), contactItem.EntryID, contactItem.CreationTime.ToString(), contactItem.LastModificationTime.ToString());
                
                XMLStore.WriteDataBaseFile(true);

                return true;
            }
            catch(Exception)
            {
                // On failure the contact may already be saved. The item added to the folder is
                // deleted again.
                try
                {
                    contactItem.Delete();
                }
                catch (Exception)
                {
                }
            }

            return false;
        }

        /// <summary>
        /// Adds contacts in list order. Returns how many entries were processed before the first
        /// failure, or syncEntries.Count when all succeed; an empty list returns 0 without touching
        /// the store. Records are collected in memory and inserted and written in one go.
        /// </summary>
        private static int AddOutlookContacts(List<SingleSyncObject> syncEntries, Microsoft.Office.Interop.Outlook.MAPIFolder addressFolder, Microsoft.Office.Interop.Outlook.Application outlook)
        {
            if (syncEntries.Count == 0)
            {
                return 0;
            }

            List<SyncDataBaseEntry> dataBaseEntrie = new List<SyncDataBaseEntry>();

            XMLStore xmlStore = new XMLStore();

            for (int index = 0; index < syncEntries.Count; index++)
            {
                SingleSyncObject singleSyncEntry = syncEntries[index];

                // Add is outside the try, so a failure creating the item reaches the caller
                // without storing the records of entries already saved.
                Microsoft.Office.Interop.Outlook.ContactItem contactItem = (Microsoft.Office.Interop.Outlook.ContactItem)addressFolder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olContactItem);

                AddressEntry addressEntry = (AddressEntry)singleSyncEntry.SyncObject;

                try
                {
                    contactItem.FirstName = addressEntry.FirstName;
                    contactItem.LastName = addressEntry.LastName;
                    contactItem.Gender = (Microsoft.Office.Interop.Outlook.OlGender)addressEntry.Gender;

                    if (addressEntry.Birthday != DateTime.MinValue)
                    {
                        contactItem.Birthday = addressEntry.Birthday;
                    }

                    contactItem.Email1Address = addressEntry.EmailAddress;
                    contactItem.HomeTelephoneNumber = addressEntry.HomePhone;
                    contactItem.MobileTelephoneNumber = addressEntry.MobilePhone;
                    contactItem.HomeFaxNumber = addressEntry.HomeFax;

                    // The second street line is appended on a new line only when present, so a
                    // one-line street gets no trailing separator.
                    if (!string.IsNullOrEmpty(addressEntry.HomeStreet2))
                    {
                        contactItem.HomeAddressStreet = addressEntry.HomeStreet + System.Environment.NewLine + addressEntry.HomeStreet2;
                    }
                    else
                    {
                        contactItem.HomeAddressStreet = addressEntry.HomeStreet;
                    }

                    contactItem.HomeAddressCity = addressEntry.HomeCity;
                    contactItem.HomeAddressPostalCode = addressEntry.HomePostalCode;
                    contactItem.HomeAddressState = addressEntry.HomeState;
                    contactItem.HomeAddressCountry = addressEntry.HomeCountry;
                    contactItem.Hobby = addressEntry.Hobby;
                    contactItem.CompanyName = addressEntry.Company;
                    contactItem.Department = addressEntry.CompanyType;

                    // The same rule applies to the second job title.
                    if (!string.IsNullOrEmpty(addressEntry.JobTitle2))
                    {
                        contactItem.JobTitle = (addressEntry.JobTitle + Environment.NewLine + addressEntry.JobTitle2);
                    }
                    else
                    {
                        contactItem.JobTitle = addressEntry.JobTitle;
                    }

                    contactItem.Subject = addressEntry.Subjects;
                    contactItem.WebPage = addressEntry.WebPage;
                    contactItem.Title = addressEntry.Title;

                    contactItem.Save();

                    // The record holds typed ids and DateTimes, where AddOutlookContact passes
                    // strings; server times are cut to their date part.
                    SyncDataBaseEntry dataBaseEntry = new SyncDataBaseEntry();
                    dataBaseEntry.CreatedUserLogin = ConfigurationClass.WebweaverConfiguration.username;
                    dataBaseEntry.SyncItemType = SyncObjectType.AddressEntry;
                    dataBaseEntry.ServerLogin = singleSyncEntry.ServerLogin;
                    dataBaseEntry.ServerEntryId = addressEntry.EntryID;
                    dataBaseEntry.ServerCreationTime = addressEntry.CreatedData.Date;
                    dataBaseEntry.ServerModificationTime = addressEntry.ModifiedData.Date;
                    dataBaseEntry.PIMEntryId = contactItem.EntryID;
                    dataBaseEntry.PIMCreationTime = contactItem.CreationTime;
                    dataBaseEntry.PIMModificationTime = contactItem.LastModificationTime;

                    dataBaseEntrie.Add(dataBaseEntry);

                    // For entries flagged DeletedOnPIMBefore, store records under the entry's
                    // earlier Outlook id are removed. This runs after the new record is queued, so
                    // a failure here leaves that record in the list.
                    if (singleSyncEntry.DeletedOnPIMBefore)
                    {
                        xmlStore.DeleteAllEntriesWithOutlookId(singleSyncEntry.PIMEntryId, singleSyncEntry.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    }
                }
                catch (Exception)
                {
                    // The record count shows where the failure happened. If it equals index, this
                    // entry's record was never added, so its item is deleted. If the failure came
                    // after the record was added, the count is index + 1 and the saved contact is
                    // kept. Example: the third entry (index 2) failing at Save leaves 2 records,
                    // so its item is deleted and 2 is returned.
                    if (dataBaseEntrie.Count == index)
                    {
                        try
                        {
                            contactItem.Delete();
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // The records of entries saved before the failure are still inserted and
                    // written before returning.
                    xmlStore.InsertSyncEntries(dataBaseEntrie);
                    XMLStore.WriteDataBaseFile(true);

                    return index;
                }
            }

            // Records are inserted and written to disk once every entry has been added. If an
            // entry fails, the records of the entries saved before it are stored at that point.
            xmlStore.InsertSyncEntries(dataBaseEntrie);
            XMLStore.WriteDataBaseFile(true);

            return syncEntries.Count;
        }

        /// <summary>
        /// Finds a contact in the default Contacts folder whose last and first names both match and
        /// deletes it. Only the item Find returns is removed, and the method returns false when
        /// nothing matches.
        /// </summary>
        private static bool DeleteOutlookContact(string lastName, string firstName, Microsoft.Office.Interop.Outlook.Application outlook)
        {
            Microsoft.Office.Interop.Outlook.NameSpace outlookNamespace = outlook.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook.MAPIFolder contactFolder = outlookNamespace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);

            // Single quotes are doubled so that a name containing an apostrophe stays inside the
            // quoted filter value; null names are searched as empty strings.
            Microsoft.Office.Interop.Outlook.ContactItem cItem = contactFolder.Items.Find(string.Format("[LastName]='{0}' AND [FirstName]='{1}'", (lastName ?? string.Empty).Replace("'", "''"), (firstName ?? string.Empty).Replace("'", "''"))) as Microsoft.Office.Interop.Outlook.ContactItem;
            
            if (cItem != null)
            {
                cItem.Delete();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans the folder from index 1, because Outlook item collections are 1-based, and removes
        /// the first contact with this EntryID. The as-cast makes other item types null, so they
        /// are passed over. The XML store is not touched here.
        /// </summary>
        private static bool DeleteOutlookContact(string entryId, Microsoft.Office.Interop.Outlook.MAPIFolder contactFolder)
        {
            for (int index = 1; index <= contactFolder.Items.Count; index++)
            {
                Microsoft.Office.Interop.Outlook.ContactItem contactItem = contactFolder.Items[index] as Microsoft.Office.Interop.Outlook.ContactItem;

                if (contactItem != null && contactItem.EntryID == entryId)
                {
                    contactFolder.Items.Remove(index);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the first item whose last and first names equal the arguments exactly, using
        /// case-sensitive ==. This overload casts directly, so a non-contact item in the folder
        /// throws InvalidCastException to the caller.
        /// </summary>
        private static bool DeleteOutlookContact(string lastName, string firstName, Microsoft.Office.Interop.Outlook.MAPIFolder contactFolder)
        {
            for (int index = 1; index <= contactFolder.Items.Count; index++)
            {
                Microsoft.Office.Interop.Outlook.ContactItem contactItem = (Microsoft.Office.Interop.Outlook.ContactItem)contactFolder.Items[index];

                if (contactItem.LastName == lastName && contactItem.FirstName == firstName)
                {
                    contactFolder.Items.Remove(index);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the Outlook contact paired with this sync object and its store records. When the
        /// contact has a birthday, it also removes one matching recurring appointment. Returns true
        /// whether or not a contact with the EntryID was found.
        /// </summary>
        private static bool DeleteOutlookContact(SingleSyncObject syncObject, Microsoft.Office.Interop.Outlook.MAPIFolder contactFolder, Microsoft.Office.Interop.Outlook.Application outlook)
        {
            AddressEntry addressEntry = (AddressEntry)syncObject.SyncObject;

            for (int index = 1; index <= contactFolder.Items.Count; index++)
            {
                Microsoft.Office.Interop.Outlook.ContactItem contactItem = contactFolder.Items[index] as Microsoft.Office.Interop.Outlook.ContactItem;

                if (contactItem != null && contactItem.EntryID == syncObject.PIMEntryId)
                {
                    XMLStore xmlStore = new XMLStore();
                    // The store records are removed and written before the contact itself, so a
                    // failure later in this method leaves the pairing already gone.
                    xmlStore.DeleteAllEntriesWithOutlookId(syncObject.PIMEntryId, syncObject.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    XMLStore.WriteDataBaseFile(true);

                    // The contact is read here for its birthday and names before it is removed. A
                    // birthday of DateTime.MinValue means none is set, so no calendar lookup is
                    // done.
                    if (contactItem.Birthday != DateTime.MinValue)
                    {
                        try
                        {
                            Microsoft.Office.Interop.Outlook.MAPIFolder calendarFolder = outlook.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderCalendar);
                            // The filter keeps appointments starting on or before the end of the
                            // birthday's date, with the date written in the current culture's
                            // short date format. Sorting by Start descending puts the latest of
                            // these first.
                            string filteredResults = "[Start] <= \" " + contactItem.Birthday.ToShortDateString() + " 11:59 PM\"";
                            Microsoft.Office.Interop.Outlook.Items appointmentItems = calendarFolder.Items.Restrict(filteredResults);

                            appointmentItems.Sort("[Start]", true);

                            foreach (Microsoft.Office.Interop.Outlook.AppointmentItem appointmentItem in appointmentItems)
                            {
                                //Find birthday entry in calendar
                                if (appointmentItem.IsRecurring && appointmentItem.Subject.Contains(contactItem.FirstName) && appointmentItem.Subject.Contains(contactItem.LastName))
                                {
                                    appointmentItem.Delete();

                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    contactFolder.Items.Remove(index);

                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes the first appointment whose EntryID equals the sync object's Outlook id, then
        /// deletes its store records and writes the file. Every folder item is cast to
        /// AppointmentItem, so another item type there throws to the caller. Returns false when
        /// nothing matches.
        /// </summary>
        private static bool DeleteOutlookCalendarEntry(SingleSyncObject syncObject, Microsoft.Office.Interop.Outlook.MAPIFolder calendarFolder)
        {
            CalendarEntry calendarEntry = (CalendarEntry)syncObject.SyncObject;

            for (int index = 1; index <= calendarFolder.Items.Count; index++)
            {
                Microsoft.Office.Interop.Outlook.AppointmentItem appointmentItem = (Microsoft.Office.Interop.Outlook.AppointmentItem)calendarFolder.Items[index];

                if (appointmentItem.EntryID == syncObject.PIMEntryId)
                {
                    // The Outlook item is removed first; if the store update then fails, the item
                    // is gone but its records remain.
                    calendarFolder.Items.Remove(index);
                    XMLStore xmlStore = new XMLStore();
                    xmlStore.DeleteAllEntriesWithOutlookId(syncObject.PIMEntryId, syncObject.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    XMLStore.WriteDataBaseFile(true);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For each sync object, scans the calendar folder, removes matching appointments and
        /// clears and writes the store for each match. The returned count is the number of sync
        /// objects passed in, not the number removed, and an empty list returns 0.
        /// </summary>
        private static int DeleteOutlookCalendarEntries(List<SingleSyncObject> syncObjects, Microsoft.Office.Interop.Outlook.MAPIFolder calendarFolder)
        {
            if (syncObjects.Count == 0)
            {
                return 0;
            }

            foreach (SingleSyncObject singleSyncEntry in syncObjects)
            {
                CalendarEntry calendarEntry = (CalendarEntry)singleSyncEntry.SyncObject;

                // The scan continues after a removal rather than stopping at the first match.
                for (int index = 1; index <= calendarFolder.Items.Count; index++)
                {
                    Microsoft.Office.Interop.Outlook.AppointmentItem appointmentItem = (Microsoft.Office.Interop.Outlook.AppointmentItem)calendarFolder.Items[index];

                    if (appointmentItem.EntryID == singleSyncEntry.PIMEntryId)
                    {
                        calendarFolder.Items.Remove(index);
                        XMLStore xmlStore = new XMLStore();
                        xmlStore.DeleteAllEntriesWithOutlookId(singleSyncEntry.PIMEntryId, singleSyncEntry.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                        XMLStore.WriteDataBaseFile(true);
                    }
                }
            }

            return syncObjects.Count;
        }

        /// <summary>
        /// Follows the same pattern for notes: removes the first note with the paired EntryID, then
        /// its store records, and writes the file. Returns false when nothing matches. A non-note
        /// item throws on the direct cast.
        /// </summary>
        private static bool DeleteOutlookNoteEntry(SingleSyncObject syncObject, Microsoft.Office.Interop.Outlook.MAPIFolder noteFolder)
        {
            NoteEntry calendarEntry = (NoteEntry)syncObject.SyncObject;

            for (int index = 1; index <= noteFolder.Items.Count; index++)
            {
                Microsoft.Office.Interop.Outlook.NoteItem noteItem = (Microsoft.Office.Interop.Outlook.NoteItem)noteFolder.Items[index];

                if (noteItem.EntryID == syncObject.PIMEntryId)
                {
                    noteFolder.Items.Remove(index);
                    XMLStore xmlStore = new XMLStore();
                    xmlStore.DeleteAllEntriesWithOutlookId(syncObject.PIMEntryId, syncObject.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
                    XMLStore.WriteDataBaseFile(true);

                    return true;
                }
            }

            return false;
        }
    }
}
