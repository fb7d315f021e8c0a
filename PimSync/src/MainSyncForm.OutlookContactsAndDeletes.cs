/*
 * Moves personal data between the Webweaver web service and Outlook for the main sync form. Notes
 * are fetched from the server into NotesEntriesHashtable. Server address entries become Outlook
 * contacts, and each new contact gets a mapping row in the XML sync store. The delete methods
 * remove Outlook contacts, appointments, notes and tasks by their Outlook entry ID, then remove
 * the matching store rows and write the database file. Webweaver.MainForm.WebweaverConfiguration
 * is state shared by these methods: SessionId is replaced by every handled service response, and
 * Username is the user login for every store row written or deleted here.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using System.Resources;
using DDay.iCal;
using SecurityManager;
using Digionline.Outlook.Interop;

namespace PimSync
{
    public partial class MainSyncForm : Form
    {
        #region Webweaver Methods
        /// <summary>
        /// Builds one request made of four calls: set the session, ask for serialized output, focus
        /// on the notes of the given login, and get the entries. On a result of true, each parsed
        /// note is added to NotesEntriesHashtable under its EntryId. RETRY and RESUME store the new
        /// session id and call this method again with the same login. ERROR and FATAL show a
        /// message box and return false. Any exception returns false. A result value matching none
        /// of these branches also reaches the final return true, with no entries added.
        /// </summary>
        public Boolean GetNotesHashtable(String Login)
        {
            Webweaver.HandleWebWeaverWebServiceResponseClass WebweaverRes = null;
            try
            {
               
                // Each outer element is one service call and each inner array is a name/value
                // pair, with the pair "method" first in every group, so the groups are sized 2, 2,
                // 3 and 1 pairs.
                string[][][] tempXmlsChunks = null;
                tempXmlsChunks = new String[4][][];
                tempXmlsChunks[0] = new String[2][];
                tempXmlsChunks[1] = new String[2][];
                tempXmlsChunks[2] = new String[3][];
                tempXmlsChunks[3] = new String[1][];

                tempXmlsChunks[0][0] = new String[2];
                tempXmlsChunks[0][0][0] = "method";
                tempXmlsChunks[0][0][1] = "set_session";

                tempXmlsChunks[0][1] = new String[2];
                tempXmlsChunks[0][1][0] = "session_id";
                // Sends the session id kept from the last response, and every branch below
                // overwrites it with the session_id the server returns.
                tempXmlsChunks[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                tempXmlsChunks[1][0] = new String[2];
                tempXmlsChunks[1][0][0] = "method";
                tempXmlsChunks[1][0][1] = "set_options";

                tempXmlsChunks[1][1] = new String[2];
                tempXmlsChunks[1][1][0] = "output";
                tempXmlsChunks[1][1][1] = "serialized";

                tempXmlsChunks[2][0] = new String[2];
                tempXmlsChunks[2][0][0] = "method";
                tempXmlsChunks[2][0][1] = "set_focus";

                tempXmlsChunks[2][1] = new String[2];
                tempXmlsChunks[2][1][0] = "object";
                tempXmlsChunks[2][1][1] = "notes";

                tempXmlsChunks[2][2] = new String[2];
                tempXmlsChunks[2][2][0] = "login";
                tempXmlsChunks[2][2][1] = Login;

                tempXmlsChunks[3][0] = new String[2];
                tempXmlsChunks[3][0][0] = "method";
                tempXmlsChunks[3][0][1] = "get_entries";

                Webweaver.WebServiceCallerClass webweaverCaller = new Webweaver.WebServiceCallerClass();
                // The caller's result is cast to Hashtable, so any other return type throws
                // InvalidCastException, which the catch turns into false.
                WebweaverRes = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)webweaverCaller.RequestFunctionFromWebServiceResultObject(tempXmlsChunks));

                // Compares with a boxed boolean, so string results such as "RETRY" fail this test
                // and go on to the string comparisons. If the lookup gives null, calling Equals on
                // it throws and the catch returns false.
                if ((WebweaverRes.GetParameterValueFromHashTable("result")).Equals(true))
                {
                    String session_id;
                    session_id = (String)WebweaverRes.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
                    ArrayList entriesList = (ArrayList)WebweaverRes.GetParameterValueFromHashTable("entries");
                    // Entries are appended to whatever NotesEntriesHashtable already holds.
                    // Hashtable.Add throws on a duplicate EntryId, so a repeated ID ends the
                    // method with false and keeps the notes added before it.
                    for (int i = 0; i <= entriesList.Count - 1 ; i++ )
                    {
                        System.Collections.Hashtable aSingleEntryTable = (System.Collections.Hashtable)entriesList[i];
                        NoteEntryClass newSingleNote = NoteEntryClass.CreateNoteEntry(aSingleEntryTable);
                        // Entries that CreateNoteEntry cannot turn into a note come back as null
                        // and are skipped, not counted as failures.
                        if (newSingleNote != null)
                        {
                            NotesEntriesHashtable.Add(newSingleNote.EntryId, newSingleNote);
                        }
                    }                    
                }
                else if ((WebweaverRes.GetParameterValueFromHashTable("result")).Equals("RETRY"))
                {
                    String session_id;
                    session_id = (String)WebweaverRes.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;

                    // Retries with the refreshed session. The value returned by the nested call
                    // becomes this call's result.
                    return GetNotesHashtable(Login);

                }
                else if ((WebweaverRes.GetParameterValueFromHashTable("result")).Equals("RESUME"))
                {
                    String session_id;
                    session_id = (String)WebweaverRes.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;

                    // Handled the same way as RETRY: store the session, then repeat the whole
                    // request.
                    return GetNotesHashtable(Login); ;
                }
                else if ((WebweaverRes.GetParameterValueFromHashTable("result")).Equals("ERROR"))
                {
                    String session_id;
                    session_id = (String)WebweaverRes.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;

                    // The server's error code is turned into user text by GetErrorMessage. The
                    // dialog title comes from the form's resources.
                    string errorValue = (string)WebweaverRes.GetParameterValueFromHashTable("error");
                    ResourceManager Messages = new Webweaver.WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
                    MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(errorValue),
                        Messages.GetString("Messenger.ConnectionFailure.Title"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return false;
                }
                else if ((WebweaverRes.GetParameterValueFromHashTable("result")).Equals("FATAL"))
                {
                    // Handled the same way as ERROR, including the shared connection-failure
                    // title.
                    String session_id;
                    session_id = (String)WebweaverRes.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;

                    string errorValue = (string)WebweaverRes.GetParameterValueFromHashTable("error");
                    ResourceManager Messages = new Webweaver.WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
                    MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(errorValue),
                        Messages.GetString("Messenger.ConnectionFailure.Title"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            // Reached after a successful load and also after an unmatched result value.
            return true;
        }
            

        #endregion

        #region Outlook Sync Methods
        /// <summary>
        /// Creates one Outlook contact from a server address entry, saves it, records one mapping
        /// row in the XML store and writes the store to disk. On any exception after the item is
        /// created, a contact that was already saved is deleted again, so Outlook does not keep a
        /// contact that has no mapping row, and the method returns false.
        /// </summary>
        private static Boolean AddOutlookContact(SingleSyncObject SingleSyncEntry, MAPIFolder AddressFolder, Digionline.Outlook.Interop.Application Outlook)
        {
            // The item is created before the try so the catch can reach it. An exception from Add
            // itself is not caught here and goes to the caller.
            ContactItem newContact = (ContactItem)AddressFolder.Items.Add(OlItemType.olContactItem);
            AddressEntryClass syncAddress = (AddressEntryClass)SingleSyncEntry.SyncObject;
            try
            {
                newContact.FirstName = syncAddress.FirstName;
                newContact.LastName = syncAddress.LastName;
                // Casts the stored number straight to OlGender, so the server value must use the
                // same numbering as the Outlook enumeration.
                newContact.Gender = (OlGender)syncAddress.Gender;
                // DateTime.MinValue marks a missing birthday. Only a real date is copied to
                // Outlook.
                if (!syncAddress.Birthday.Equals(DateTime.MinValue))
                {
                    newContact.Birthday = syncAddress.Birthday;
                }
                else
                {
                    //leave outlook birthday empty
                }
                newContact.Email1Address = syncAddress.EmailAddress;
                newContact.HomeTelephoneNumber = syncAddress.HomePhone;
                newContact.MobileTelephoneNumber = syncAddress.MobilePhone;

                newContact.HomeFaxNumber = syncAddress.HomeFax;
                // Always joins with a space, so an empty second street gives a trailing space, for
                // example "Main St ". AddOutlookContacts uses a newline and only when the second
                // part is non-empty.
                newContact.HomeAddressStreet = syncAddress.HomeStreet + " " + syncAddress.HomeStreet2;
                newContact.HomeAddressCity = syncAddress.HomeCity;
                newContact.HomeAddressPostalCode = syncAddress.HomePostalCode;
                newContact.HomeAddressState = syncAddress.HomeState;
                newContact.HomeAddressCountry = syncAddress.HomeCountry;

                newContact.Hobby = syncAddress.Hobby;
                newContact.CompanyName = syncAddress.Company;
                newContact.Department = syncAddress.CompanyType;
                newContact.JobTitle = syncAddress.JobTitle + " " + syncAddress.JobTitle2;
                newContact.Subject = syncAddress.Subjects;

                newContact.WebPage = syncAddress.WebPage;
                newContact.Title = syncAddress.Title;
                // Must run before the store insert, because the contact's EntryID, CreationTime
                // and LastModificationTime are read from the saved item.
                newContact.Save();

                XMLStoreClass myXMLStore = new XMLStoreClass();
                // Item type 0 is the same value AddOutlookContacts sets on its contact rows. Here
                // the IDs and times are passed as strings.
                myXMLStore.InsertSyncEntry(Webweaver.MainForm.WebweaverConfiguration.Username,
                    0, 
                    SingleSyncEntry.ServerLogin,
                    syncAddress.EntryID.ToString(),
                    syncAddress.CreatedData.CreatedDate.ToString(),
                    syncAddress.ModifiedData.ModifiedDate.ToString(),
                    newContact.EntryID,
                    newContact.CreationTime.ToString(),
                    newContact.LastModificationTime.ToString());

                // Writes the store right away, so a later failure does not lose this mapping.
                XMLStoreClass.WriteDataBaseFile(true);

                return true;
            }
            catch (Exception)
            {
                // An Outlook item's EntryID stays empty until it is first saved. A failure before
                // Save therefore leaves nothing to delete, while a failure after Save, for example
                // in the store insert, removes the saved contact.
                if (!String.IsNullOrEmpty(newContact.EntryID))
                {
                    newContact.Delete();
                }
                return false;
            }
        }

        /// <summary>
        /// Adds a list of server address entries as Outlook contacts and returns how many succeeded
        /// before the first failure. For example, with 5 entries and an exception at index 3, it
        /// returns 3, and the rows for entries 0 to 2 are still stored. Mapping rows are collected
        /// in memory and inserted and written once, at the end or in the catch.
        /// </summary>
        private static int AddOutlookContacts(ArrayList SyncEntries, MAPIFolder AddressFolder,
            Digionline.Outlook.Interop.Application Outlook)
        {
            // An empty list returns 0 without touching the store file.
            if (SyncEntries.Count.Equals(0))
            {
                return 0;
            }
            // Holds the SyncDataBaseEntry rows for contacts saved so far. They are inserted
            // together so the file is written only once per call.
            ArrayList NewSyncs = new ArrayList();
            XMLStoreClass myXMLStore = new XMLStoreClass();

            for (int i = 0; i <= SyncEntries.Count - 1; i++)
            {
                SingleSyncObject SingleSyncEntry = (SingleSyncObject)SyncEntries[i];
                ContactItem newContact = (ContactItem)AddressFolder.Items.Add(OlItemType.olContactItem);
                AddressEntryClass syncAddress = (AddressEntryClass)SingleSyncEntry.SyncObject;
                try
                {
                    newContact.FirstName = syncAddress.FirstName;
                    newContact.LastName = syncAddress.LastName;
                    newContact.Gender = (OlGender)syncAddress.Gender;
                    if (!syncAddress.Birthday.Equals(DateTime.MinValue))
                    {
                        newContact.Birthday = syncAddress.Birthday;
                    }
                    else
                    {
                        //leave outlook birthday empty
                    }
                    newContact.Email1Address = syncAddress.EmailAddress;
                    newContact.HomeTelephoneNumber = syncAddress.HomePhone;
                    newContact.MobileTelephoneNumber = syncAddress.MobilePhone;

                    newContact.HomeFaxNumber = syncAddress.HomeFax;
                    // The second street line is added on a new line only when it is non-empty. For
                    // example, "Main St" and "Apt 4" become "Main St\nApt 4". A null HomeStreet2
                    // makes Equals throw, and that entry counts as the failure.
                    if(!syncAddress.HomeStreet2.Equals(""))
                    {
                        newContact.HomeAddressStreet = syncAddress.HomeStreet + "\n" + syncAddress.HomeStreet2;
                    }else{
                        newContact.HomeAddressStreet = syncAddress.HomeStreet;
                    }
                    newContact.HomeAddressCity = syncAddress.HomeCity;
                    newContact.HomeAddressPostalCode = syncAddress.HomePostalCode;
                    newContact.HomeAddressState = syncAddress.HomeState;
                    newContact.HomeAddressCountry = syncAddress.HomeCountry;

                    newContact.Hobby = syncAddress.Hobby;
                    newContact.CompanyName = syncAddress.Company;
                    newContact.Department = syncAddress.CompanyType;
                    // Same rule as the street: the second job title goes on its own line only when
                    // it is non-empty.
                    if(!syncAddress.JobTitle2.Equals(""))
                    {
                        newContact.JobTitle = syncAddress.JobTitle + "\n" + syncAddress.JobTitle2;
                    }else{
                        newContact.JobTitle = syncAddress.JobTitle;
                    }
                    newContact.Subject = syncAddress.Subjects;

                    newContact.WebPage = syncAddress.WebPage;
                    newContact.Title = syncAddress.Title;
                    newContact.Save();

                    // The row is built only after Save, so PIMEntryId and the Outlook times are
                    // those of the stored contact. Unlike AddOutlookContact, it keeps DateTime
                    // values instead of strings.
                    SyncDataBaseEntry syncEntry = new SyncDataBaseEntry();
                    syncEntry.CreatedUserLogin = Webweaver.MainForm.WebweaverConfiguration.Username;
                    syncEntry.SyncItemType = 0;
                    syncEntry.ServerLogin = SingleSyncEntry.ServerLogin;
                    syncEntry.ServerEntryId = syncAddress.EntryID;
                    syncEntry.ServerCreationTime = syncAddress.CreatedData.CreatedDate;
                    syncEntry.ServerModificationTime = syncAddress.ModifiedData.ModifiedDate;
                    syncEntry.PIMEntryId = newContact.EntryID;
                    syncEntry.PIMCreationTime = newContact.CreationTime;
                    syncEntry.PIMModificationTime = newContact.LastModificationTime;
                    NewSyncs.Add(syncEntry);

                    // When the entry was deleted in Outlook earlier, the store rows still keyed by
                    // its old PIMEntryId for this server login and user are removed at once. The
                    // new row is still in NewSyncs and is not affected.
                    if (SingleSyncEntry.DeletedOnPIMBefore.Equals(true))
                    {
                        myXMLStore.DeleteAllEntriesWithOutlookId(SingleSyncEntry.PIMEntryId,
                            SingleSyncEntry.ServerLogin,
                            Webweaver.MainForm.WebweaverConfiguration.Username);
                    }
                }
                catch (Exception)
                {
                    // The rows for contacts that saved before the failure are still written, so
                    // their mappings are kept. The return value i equals the number of those
                    // successes.
                    myXMLStore.InsertSyncEntries(NewSyncs);
                    XMLStoreClass.WriteDataBaseFile(true);
                    return i;
                }
            }
            myXMLStore.InsertSyncEntries(NewSyncs);
            XMLStoreClass.WriteDataBaseFile(true);

            // Every entry was saved, so the full count is returned.
            return SyncEntries.Count;
        }

        /// <summary>
        /// Looks up the first contact in the default Contacts folder whose last and first names
        /// match exactly, using an Items.Find filter, and deletes it. Single quotes are doubled so
        /// names stay inside the quoted filter values, for example O'Brien becomes O''Brien. A null
        /// name formats as an empty string. The XML store is not changed.
        /// </summary>
        private static bool DeleteOutlookContact(string lastName, string firstName, Digionline.Outlook.Interop.Application Outlook)
        {
            ContactItem matchItem = Outlook.GetNamespace("MAPI")
                .GetDefaultFolder(OlDefaultFolders.olFolderContacts)
                .Items.Find(string.Format("[LastName]='{0}' AND [FirstName]='{1}'",
                    lastName == null ? null : lastName.Replace("'", "''"),
                    firstName == null ? null : firstName.Replace("'", "''")))
                as ContactItem;
            if (matchItem != null)
            {
                matchItem.Delete();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Outlook Items collections are 1-based, so the scan runs from 1 to Count. Removes the
        /// first contact whose EntryID matches and returns true, or returns false if none does. The
        /// XML store is not changed.
        /// </summary>
        private static bool DeleteOutlookContact(string EntryId, MAPIFolder ContactFolder )
        {
            for (int i = 1; i <= ContactFolder.Items.Count; i++ )
            {
                ContactItem singleContact = (ContactItem)ContactFolder.Items.Item(i);
                if(singleContact.EntryID.Equals(EntryId))
                {
                    ContactFolder.Items.Remove(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the first contact whose last and first names both match with ordinal,
        /// case-sensitive comparison, and returns false when none match. The XML store is not
        /// changed.
        /// </summary>
        private static bool DeleteOutlookContact(string LastName, string FirstName, MAPIFolder ContactFolder)
        {
            for (int i = 1; i <= ContactFolder.Items.Count; i++)
            {
                ContactItem singleContact = (ContactItem)ContactFolder.Items.Item(i);
                if (   singleContact.LastName.Equals(LastName)
                    && singleContact.FirstName.Equals(FirstName))
                {
                    ContactFolder.Items.Remove(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the Outlook contact mapped to this sync object, removes its store rows and
        /// writes the file. If the contact had a birthday, it then deletes the matching recurring
        /// birthday appointment from the default calendar. It returns true whether or not a contact
        /// was found, and the scan does not stop after a match.
        /// </summary>
        private static bool DeleteOutlookContact(SingleSyncObject SyncObject, 
            MAPIFolder ContactFolder, 
            Digionline.Outlook.Interop.Application Outlook)
        {
            AddressEntryClass syncAddress = (AddressEntryClass)SyncObject.SyncObject;

            for (int i = 1; i <= ContactFolder.Items.Count; i++)
            {
                ContactItem singleContact = (ContactItem)ContactFolder.Items.Item(i);
                if (singleContact.EntryID.Equals(SyncObject.PIMEntryId))
                {
                    // These values are read before Remove, because the birthday lookup below still
                    // needs them after the item is gone.
                    DateTime contactBirthday = singleContact.Birthday;
                    string contactFirstName = singleContact.FirstName;
                    string contactLastName = singleContact.LastName;
                    ContactFolder.Items.Remove(i);
                    XMLStoreClass myXMLStore = new XMLStoreClass();
                    myXMLStore.DeleteAllEntriesWithOutlookId(SyncObject.PIMEntryId,
                        SyncObject.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                    XMLStoreClass.WriteDataBaseFile(true);

                    // DateTime.MinValue again means no birthday, so no calendar search is made.
                    if (!contactBirthday.Equals(DateTime.MinValue))
                    {
                        try
                        {
                            NameSpace outlookNM = Outlook.GetNamespace("MAPI");
                            MAPIFolder calendarFolder = outlookNM.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
                            // Limits the calendar to appointments starting no later than the end
                            // of the birthday's day. For example, a birthday of 3/14/1980 in a US
                            // short-date culture gives [Start] <= " 3/14/1980 11:59 PM". The date
                            // text follows the current culture's short date format.
                            string filter = "[Start] <= \" " + contactBirthday.ToShortDateString()
                                + " 11:59 PM\"";
                            Items restrictDayItems = calendarFolder.Items.Restrict(filter);
                            // Sorted by start, descending, so the latest matching appointment is
                            // checked first. Only the first recurring match is deleted, because of
                            // the break.
                            restrictDayItems.Sort("[Start]", true);
                            for (int j = 1; j <= restrictDayItems.Count; j++)
                            {
                                AppointmentItem birthdayItem = (AppointmentItem)restrictDayItems.Item(j);
                                // A birthday appointment is recognised only as a recurring item
                                // whose subject contains both the first and the last name.
                                if (birthdayItem.IsRecurring.Equals(true)
                                    && birthdayItem.Subject.Contains(contactFirstName)
                                    && birthdayItem.Subject.Contains(contactLastName))
                                {
                                    birthdayItem.Delete();
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the first appointment whose EntryID equals the sync object's PIMEntryId, deletes
        /// its store rows and writes the file, then returns true. If nothing matches it returns
        /// false and leaves the store as it is. The cast of SyncObject.SyncObject throws if the
        /// object does not hold a CalendarEntryClass.
        /// </summary>
        private static bool DeleteOutlookCalendarEntry(SingleSyncObject SyncObject, MAPIFolder CalendarFolder)
        {
            CalendarEntryClass syncCalendar = (CalendarEntryClass)SyncObject.SyncObject;

            for (int i = 1; i <= CalendarFolder.Items.Count; i++)
            {
                AppointmentItem singleCalendar = (AppointmentItem)CalendarFolder.Items.Item(i);
                if (singleCalendar.EntryID.Equals(SyncObject.PIMEntryId))
                {
                    CalendarFolder.Items.Remove(i);
                    XMLStoreClass myXMLStore = new XMLStoreClass();
                    myXMLStore.DeleteAllEntriesWithOutlookId(SyncObject.PIMEntryId,
                        SyncObject.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                    XMLStoreClass.WriteDataBaseFile(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For each sync object, scans the whole calendar folder and removes every matching
        /// appointment. The store rows are deleted and the file is written once per match. It
        /// returns the list's count whatever was found, for example 4 objects with 1 match still
        /// returns 4.
        /// </summary>
        private static int DeleteOutlookCalendarEntries(ArrayList SyncObjects, MAPIFolder CalendarFolder)
        {
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }
            for (int i = 0; i <= SyncObjects.Count - 1; i++)
            {
                SingleSyncObject SyncObject = (SingleSyncObject)SyncObjects[i];
                CalendarEntryClass syncCalendar = (CalendarEntryClass)SyncObject.SyncObject;
                // The inner loop keeps scanning after a match instead of stopping at the first
                // one.
                for (int j = 1; j <= CalendarFolder.Items.Count; j++)
                {
                    AppointmentItem singleCalendar = (AppointmentItem)CalendarFolder.Items.Item(j);
                    if (singleCalendar.EntryID.Equals(SyncObject.PIMEntryId))
                    {
                        CalendarFolder.Items.Remove(j);
                        XMLStoreClass myXMLStore = new XMLStoreClass();
                        myXMLStore.DeleteAllEntriesWithOutlookId(SyncObject.PIMEntryId,
                            SyncObject.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                        XMLStoreClass.WriteDataBaseFile(true);
                    }
                }
            }
            return SyncObjects.Count;
        }

        /// <summary>
        /// Same pattern as DeleteOutlookCalendarEntry, applied to Outlook notes: remove the first
        /// match, clear its store rows and write, or return false.
        /// </summary>
        private static bool DeleteOutlookNoteEntry(SingleSyncObject SyncObject, MAPIFolder NoteFolder)
        {
            NoteEntryClass syncNote = (NoteEntryClass)SyncObject.SyncObject;

            for (int i = 1; i <= NoteFolder.Items.Count; i++)
            {
                NoteItem singleNote = (NoteItem)NoteFolder.Items.Item(i);
                if (singleNote.EntryID.Equals(SyncObject.PIMEntryId))
                {
                    NoteFolder.Items.Remove(i);
                    XMLStoreClass myXMLStore = new XMLStoreClass();
                    myXMLStore.DeleteAllEntriesWithOutlookId(SyncObject.PIMEntryId,
                        SyncObject.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                    XMLStoreClass.WriteDataBaseFile(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like the contact overload that takes a SingleSyncObject, but it skips the birthday
        /// cleanup and returns false when no contact matches.
        /// </summary>
        private static bool DeleteOutlookAddressEntry(SingleSyncObject SyncObject, MAPIFolder AddressFolder)
        {
            AddressEntryClass syncAddress = (AddressEntryClass)SyncObject.SyncObject;

            for (int i = 1; i <= AddressFolder.Items.Count; i++)
            {
                ContactItem singleContact = (ContactItem)AddressFolder.Items.Item(i);
                if (singleContact.EntryID.Equals(SyncObject.PIMEntryId))
                {
                    AddressFolder.Items.Remove(i);
                    XMLStoreClass myXMLStore = new XMLStoreClass();
                    myXMLStore.DeleteAllEntriesWithOutlookId(SyncObject.PIMEntryId,
                        SyncObject.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                    XMLStoreClass.WriteDataBaseFile(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same remove-then-clear-store pattern for a single Outlook task. It returns false when no
        /// task has the PIMEntryId.
        /// </summary>
        private static bool DeleteOutlookTaskEntry(SingleSyncObject SyncObject, MAPIFolder TaskFolder)
        {
            TasksEntryClass syncTask = (TasksEntryClass)SyncObject.SyncObject;

            for (int i = 1; i <= TaskFolder.Items.Count; i++)
            {
                TaskItem singleTask = (TaskItem)TaskFolder.Items.Item(i);
                if (singleTask.EntryID.Equals(SyncObject.PIMEntryId))
                {
                    TaskFolder.Items.Remove(i);
                    XMLStoreClass myXMLStore = new XMLStoreClass();
                    myXMLStore.DeleteAllEntriesWithOutlookId(SyncObject.PIMEntryId,
                        SyncObject.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                    XMLStoreClass.WriteDataBaseFile(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Batch form for tasks. It works like DeleteOutlookCalendarEntries, with one store delete
        /// and one write per removed task, and returns the input count.
        /// </summary>
        private static int DeleteOutlookTaskEntries(ArrayList SyncObjects, MAPIFolder TaskFolder)
        {
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }
            for (int i = 0; i <= SyncObjects.Count - 1; i++)
            {
                SingleSyncObject SyncObject = (SingleSyncObject)SyncObjects[i];
                TasksEntryClass syncTask = (TasksEntryClass)SyncObject.SyncObject;

                for (int j = 1; j <= TaskFolder.Items.Count; j++)
                {
                    TaskItem singleTask = (TaskItem)TaskFolder.Items.Item(j);
                    if (singleTask.EntryID.Equals(SyncObject.PIMEntryId))
                    {
                        TaskFolder.Items.Remove(j);
                        XMLStoreClass myXMLStore = new XMLStoreClass();
                        myXMLStore.DeleteAllEntriesWithOutlookId(SyncObject.PIMEntryId,
                            SyncObject.ServerLogin, Webweaver.MainForm.WebweaverConfiguration.Username);
                        XMLStoreClass.WriteDataBaseFile(true);
                    }
                }
            }
            return SyncObjects.Count;
        }

        /// <summary>
        /// Batch form for notes. It collects the IDs of removed notes and clears their store rows
        /// in one call with one write at the end. All IDs are deleted under the server login of the
        /// last object in the list, so the objects are expected to share one login.
        /// </summary>
        private static int DeleteOutlookNoteEntries(ArrayList SyncObjects, MAPIFolder NoteFolder)
        {
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }
            string login = "";
            ArrayList SyncIdList = new ArrayList();

            for (int i = 0; i <= SyncObjects.Count - 1; i++)
            {
                SingleSyncObject SyncObject = (SingleSyncObject)SyncObjects[i];
                login = SyncObject.ServerLogin;
                NoteEntryClass syncNote = (NoteEntryClass)SyncObject.SyncObject;

                for (int j = 1; j <= NoteFolder.Items.Count; j++)
                {
                    NoteItem singleNote = (NoteItem)NoteFolder.Items.Item(j);
                    if (singleNote.EntryID.Equals(SyncObject.PIMEntryId))
                    {
                        NoteFolder.Items.Remove(j);
                        SyncIdList.Add(SyncObject.PIMEntryId);
                    }
                }
            }
            XMLStoreClass myXMLStore = new XMLStoreClass();
            // Runs even when no note matched, in which case it gets an empty ID list and the file
            // is written anyway.
            myXMLStore.DeleteAllEntriesWithOutlookIds(SyncIdList, login, Webweaver.MainForm.WebweaverConfiguration.Username);
            XMLStoreClass.WriteDataBaseFile(true);

            return SyncObjects.Count;
        }

        /// <summary>
        /// Batch form for contacts, built like DeleteOutlookNoteEntries: one store delete under the
        /// last object's server login, one write, and the input count as the result.
        /// </summary>
        private static int DeleteOutlookContacts(ArrayList SyncObjects, MAPIFolder AddressFolder)
        {
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }
            string login = "";
            ArrayList SyncIdList = new ArrayList();

            for (int i = 0; i <= SyncObjects.Count - 1; i++)
            {
                SingleSyncObject SyncObject = (SingleSyncObject)SyncObjects[i];
                login = SyncObject.ServerLogin;
                AddressEntryClass syncAddress = (AddressEntryClass)SyncObject.SyncObject;

                for (int j = 1; j <= AddressFolder.Items.Count; j++)
                {
                    // Uses as instead of a cast, so items in the folder that are not ContactItem
                    // are skipped instead of throwing.
                    ContactItem singleContact = AddressFolder.Items.Item(j) as ContactItem;
                    if (singleContact != null && singleContact.EntryID.Equals(SyncObject.PIMEntryId))
                    {
                        AddressFolder.Items.Remove(j);
                        SyncIdList.Add(SyncObject.PIMEntryId);
                    }
                }
            }
            XMLStoreClass myXMLStore = new XMLStoreClass();
            myXMLStore.DeleteAllEntriesWithOutlookIds(SyncIdList, login, Webweaver.MainForm.WebweaverConfiguration.Username);
            XMLStoreClass.WriteDataBaseFile(true);

            return SyncObjects.Count;

        }

        private static Boolean OverrideOutlookConctact(SingleSyncObject SyncObject,
            MAPIFolder ContactFolder)
        {
            return false;
        }

        /// <summary>
        /// Empties the folder by removing item 1 until Count is 0. Each removal shifts the rest
        /// down, so index 1 always holds the next item. The XML store is not changed, and the
        /// result is always true.
        /// </summary>
        private static Boolean ClearFolder(MAPIFolder SingleFolder)
        {
            while (SingleFolder.Items.Count > 0)
            {
                SingleFolder.Items.Remove(1);
            }
            return true;
        }
        #endregion
    }
}
