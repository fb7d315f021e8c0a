/*
 * Synchronizes notes between a server account and an Outlook notes folder, and writes the pairing
 * of server and Outlook entries into an XML sync database. StartNotesSync handles each checked
 * account in turn. It loads the server notes and the Outlook folder items into hashtables and
 * offers to build an initial database when none exists for that account. It then asks
 * PimEntry.CheckSyncMode for a sync mode per entry, optionally lets the user review those modes,
 * and sorts the entries into add, override and delete batches. AddWebWeaverNotesInParts sends
 * server additions in chunks, and AddOutlookNoteEntries and AddOutlookNoteEntry create the Outlook
 * notes and record each new pairing through XMLStore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DDay.iCal;

using Microsoft.Office.Interop.Outlook;
using MideTec;
using Exception = System.Exception;
using Application = Microsoft.Office.Interop.Outlook.Application;


namespace PimSync
{
    public partial class MainSync : System.Windows.Forms.Form
    {
        /// <summary>
        /// Creates one Outlook note per sync object, then inserts all the new database entries in
        /// one batch and writes the database file once. It returns the number of notes created:
        /// syncObjects.Count on full success, or the number saved before the first failure.
        /// </summary>
        private static int AddOutlookNoteEntries(List<SingleSyncObject> syncObjects, MAPIFolder noteFolder, Application outlook)
        {
            // An empty batch returns 0 at once, so no database write happens.
            if (syncObjects.Count == 0)
                return 0;
            
            // Collects the pairings so they can be inserted together after the loop, not one write
            // per note.
            List<SyncDataBaseEntry> syncEntryList = new List<SyncDataBaseEntry>();
            XMLStore dataBase = new XMLStore();
            
            foreach(SingleSyncObject currentEntry in syncObjects)
            {
                //Read server note entry
                NoteEntry webweaverNote = (NoteEntry)currentEntry.SyncObject;
                
                //Create new Outlook note item
                NoteItem outlookNote = (NoteItem)noteFolder.Items.Add(OlItemType.olNoteItem);
                // Items.Add has already created the Outlook item before this try block, so a
                // failure below can leave an unsaved item behind and ends the whole batch.
                try
                {	
                    //Copy WebweaverNote to Outlook note
                    outlookNote.Body = webweaverNote.Title + Environment.NewLine + webweaverNote.Text;
                    // Maps the server color code 0 to 4 onto the Outlook palette. Code 3 and any
                    // unknown code, such as 7 or -1, both give yellow.
                    switch(webweaverNote.Color)
                    {
                        case 0 :
                            outlookNote.Color = OlNoteColor.olBlue;
                            break;
                        case 1 :
                            outlookNote.Color = OlNoteColor.olGreen;
                            break;
                        case 2 :
                            outlookNote.Color = OlNoteColor.olPink;
                            break;
                        case 3 :
                            outlookNote.Color = OlNoteColor.olYellow;
                            break;
                        case 4 :
                            outlookNote.Color = OlNoteColor.olWhite;
                            break;		
                        default :
                            outlookNote.Color = OlNoteColor.olYellow;
                            break;	
                    }	

                    // Must run before EntryID, CreationTime and LastModificationTime are read
                    // below, so the stored pairing refers to the saved item.
                    outlookNote.Save();
                    
                    SyncDataBaseEntry newSyncEntry = new SyncDataBaseEntry();
                    // The pairing records the configured local user, the server account, and the
                    // server and Outlook ids and timestamps. Later runs use this record to match
                    // the two entries again.
                    newSyncEntry.CreatedUserLogin = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                    newSyncEntry.SyncItemType = SyncObjectType.NotesEntry;
                    newSyncEntry.ServerLogin = currentEntry.ServerLogin;
                    newSyncEntry.ServerEntryId = webweaverNote.EntryId;
                    // Only the .Date part of the server timestamps is stored, so the time of day
                    // is dropped from the server side.
                    newSyncEntry.ServerCreationTime = webweaverNote.CreatedData.Date;
                    newSyncEntry.ServerModificationTime = webweaverNote.ModifiedData.Date;
                    newSyncEntry.PIMEntryId = outlookNote.EntryID;
                    newSyncEntry.PIMCreationTime = outlookNote.CreationTime;
                    newSyncEntry.PIMModificationTime = outlookNote.LastModificationTime;

                    // The entry is queued only after Save has succeeded, so the batch insert in
                    // the catch block covers only notes that exist in Outlook.
                    syncEntryList.Add(newSyncEntry);
                    
                    //If Entry was delete on pim, delete old entry from dataBase
                    if (currentEntry.DeletedOnPIMBefore == true)
                        dataBase.DeleteAllEntriesWithOutlookId(currentEntry.PIMEntryId, currentEntry.ServerLogin, PriveTix.ConfigurationClass.WebweaverConfiguration.username);
                }
                catch(Exception)
                { 
                    // Any failure aborts the rest of the batch; the sync entries of notes already
                    // saved in Outlook are still inserted, and their number is returned.
                    if (syncEntryList.Count > 0)
                    {
                        dataBase.InsertSyncEntries(syncEntryList);
                        XMLStore.WriteDataBaseFile(true);
                    }
                    return syncEntryList.Count;
                }
            }
            // Reached only when every note was created. The whole batch is inserted, and the
            // database file is written once.
            dataBase.InsertSyncEntries(syncEntryList);
            
            XMLStore.WriteDataBaseFile(true);
            return syncObjects.Count;
        }
        
        /// <summary>
        /// Creates a single Outlook note from one sync object, then inserts and writes its database
        /// pairing right away. It returns true only if the save, the insert and the file write all
        /// succeed.
        /// </summary>
        private static bool AddOutlookNoteEntry(SingleSyncObject singleSyncEntry, MAPIFolder noteFolder, Application outlook)
        {
            //Read server note entry
            NoteEntry webweaverNote = (NoteEntry)singleSyncEntry.SyncObject;
            
            //Create new Outlook note item
            NoteItem outlookNote = (NoteItem)noteFolder.Items.Add(OlItemType.olNoteItem);
            // Every step, including the database write, sits inside this try. A false result can
            // therefore mean the note was saved in Outlook but its pairing was not recorded.
            try
            {	
                //Copy WebweaverNote to Outlook note
                outlookNote.Body = webweaverNote.Title + Environment.NewLine + webweaverNote.Text;
                // Same color mapping as in AddOutlookNoteEntries: codes 0 to 4 map to blue, green,
                // pink, yellow and white, and anything else becomes yellow.
                switch(webweaverNote.Color)
                {
                    case 0 :
                        outlookNote.Color = OlNoteColor.olBlue;
                        break;
                    case 1 :
                        outlookNote.Color = OlNoteColor.olGreen;
                        break;
                    case 2 :
                        outlookNote.Color = OlNoteColor.olPink;
                        break;
                    case 3 :
                        outlookNote.Color = OlNoteColor.olYellow;
                        break;
                    case 4 :
                        outlookNote.Color = OlNoteColor.olWhite;
                        break;		
                    default :
                        outlookNote.Color = OlNoteColor.olYellow;
                        break;	
                }	

                // The note is saved first so that its EntryID and timestamps exist for the
                // database row below.
                outlookNote.Save();
                
                XMLStore dataBase = new XMLStore();
                
                // This overload takes every field as a string, so ids and dates are passed through
                // ToString here. The batch path passes typed SyncDataBaseEntry objects instead.
                dataBase.InsertSyncEntry(PriveTix.ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.NotesEntry,
                                         singleSyncEntry.ServerLogin, webweaverNote.EntryId.ToString(),
                                         webweaverNote.CreatedData.Date.ToString(), webweaverNote.ModifiedData.Date.ToString(), outlookNote.EntryID, outlookNote.CreationTime.ToString(), outlookNote.LastModificationTime.ToString() );
				
				// The file is rewritten after each single note, unlike the batch method, which
				// writes once per batch.
				XMLStore.WriteDataBaseFile(true);
				
                return true;
            }
            catch (Exception)
            { 
                return false;
            }
        }
        
        /// <summary>
        /// Turns the items of an Outlook folder into the program's entry objects in a list,
        /// whatever item types the folder holds.
        /// </summary>
        private List<object> GetItemsInOutlookFolder(MAPIFolder outlookFolder, Application outlook)
        {
            List <object> entryList = new List<object>();

            // The folder is opened again through the session by its EntryID, and its Items
            // collection is read from that fresh folder object.
            Items outlookItems = outlook.Session.GetFolderFromID(outlookFolder.EntryID, null).Items;
            // Outlook's Items collection is indexed from 1, so the loop runs from 1 up to Count
            // inclusive.
            for (int i = 1; i <= outlookItems.Count; i++)
            {
                // Each try block casts the item to one Outlook type. A wrong type throws, and the
                // empty catch passes control on to the next candidate type.
                try
                {
                    AppointmentItem currentItem = (AppointmentItem)outlookItems[i];

                    TimeSpan entryDelta = DateTime.Now.Subtract(currentItem.Start);

                    // TimeSpan.Days truncates toward zero. A start 3.5 days ago gives 3 and is
                    // kept, 10.2 days ago gives 10 and is skipped. Any future start gives a
                    // negative value and is always kept.
                    if (entryDelta.Days < 10)
                    {
                        CalendarEntry calendarEntry = CalendarEntry.CreateCalendarEntry(currentItem);
                        entryList.Add(calendarEntry);
                    }

                    // The continue skips the other casts once the item has been recognised as an
                    // appointment, including appointments filtered out by date.
                    continue;
                }
                catch {}

                // If a converter throws after a successful cast, the item also reaches the later
                // casts. Those fail as well, so the item is left out of the list.
                try
                {
                    ContactItem contactItem = (ContactItem)outlookItems[i];
					
                    AddressEntry addressEntry = AddressEntry.CreateAddressEntry(contactItem);
                    entryList.Add(addressEntry);
                    
                    continue;
                }
                catch {}

                try
                {
                    NoteItem noteItem = (NoteItem)outlookItems[i];
                    NoteEntry noteEntry = NoteEntry.CreateNoteEntry(noteItem);
                    entryList.Add(noteEntry);

                    continue;
                }
                catch {}

                try
                {
                    TaskItem taskItem = (TaskItem)outlookItems[i];

                    TasksEntry taskEntry = TasksEntry.CreateTaskEntry(taskItem);
                    entryList.Add(taskEntry);
                }
                catch {}
            }

            return entryList;
        }
        
        /// <summary>
        /// Same type detection as GetItemsInOutlookFolder. Here the converted entries are keyed by
        /// Outlook EntryID in a Hashtable, and the sync calculation compares that table with the
        /// server table.
        /// </summary>
        public Hashtable GetItemsInOutlookFolderHashtable(MAPIFolder outlookFolder, Application outlook)
        {
            Hashtable entryHashTable = new Hashtable();

            Items outlookItems = outlook.Session.GetFolderFromID(outlookFolder.EntryID, null).Items;
            
            for (int i = 1; i <= outlookItems.Count; i++)
            {
                try
                {
                    AppointmentItem currentAppointmentItem = (AppointmentItem)outlookItems[i];
                    
                    // Only appointments starting after the current moment are taken. Past
                    // appointments are recognised but not added.
                    if (currentAppointmentItem.Start > DateTime.Now)
                    {
                        // Hashtable.Add throws on a duplicate EntryID. The empty catch then hands
                        // the item on to the remaining casts, which fail, so the duplicate is left
                        // out.
                        entryHashTable.Add(currentAppointmentItem.EntryID ,CalendarEntry.CreateCalendarEntry(currentAppointmentItem));
                    }
                    
                    bool actual = currentAppointmentItem.IsRecurring;

                    continue;
                }
                catch {}

                try
                {
                    ContactItem contactItem = (ContactItem)outlookItems[i];
					
                    AddressEntry addressEntry = AddressEntry.CreateAddressEntry(contactItem);
                    // Contacts, notes and tasks are added without any date filter.
                    entryHashTable.Add(contactItem.EntryID ,addressEntry);
                    
                    continue;
                }
                catch {}

                try
                {
                    NoteItem noteItem = (NoteItem)outlookItems[i];
                    NoteEntry noteEntry = NoteEntry.CreateNoteEntry(noteItem);
                    entryHashTable.Add(noteItem.EntryID ,noteEntry);

                    continue;
                }
                catch {}

                try
                {
                    TaskItem taskItem = (TaskItem)outlookItems[i];

                    TasksEntry taskEntry = TasksEntry.CreateTaskEntry(taskItem);
                    entryHashTable.Add(taskItem.EntryID ,taskEntry);
                }
                catch {}
            }

            return entryHashTable;
        }
        
        /// <summary>
        /// Runs the notes sync for every account checked in NotesCheckedListBox and reports each
        /// stage in StatusTextBox.
        /// </summary>
        private void StartNotesSync(Application outlook)
        {
            // The shared fields notesEntriesList and notesEntriesHashtable are emptied here and
            // again for each account. No data from an earlier run or an earlier account is carried
            // into a calculation.
            notesEntriesList.Clear();
            notesEntriesHashtable.Clear();
            
            // Makes sure the warning in the outer catch is shown at most once per run, even if
            // several accounts fail.
            bool firstExcaption = false;
            
            foreach (SyncObject currentSelectedSyncItem in NotesCheckedListBox.CheckedItems)
            {
                try
                {
                    #region HandleNotesAndTasks
                    string statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.HandleSync.Text");
                    string ziel = "Outlook";
                    // The resource text holds placeholders: %1 is replaced by the sync item's name
                    // and %2 by its login.
                    statusText = statusText.Replace("%1", currentSelectedSyncItem.Name);
                    statusText = statusText.Replace("%2", currentSelectedSyncItem.Login);
                    StatusTextBox.AppendText(statusText + Environment.NewLine);
                    
                    notesEntriesList.Clear();
                    notesEntriesHashtable.Clear();
                    
                    // These returns leave the whole method, not just this account. The remaining
                    // checked accounts are not processed, and the deselection step at the end is
                    // skipped.
                    if (string.IsNullOrEmpty(currentSelectedSyncItem.DestinationFolder))
                    {
                        MessageBox.Show(	WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Text"),
                                             WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Title"),
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Information);
                        
                        return;
                    }
                    
                    // The folder is looked up by DestinationFolderId, while the check above only
                    // tests DestinationFolder for an empty value.
                    MAPIFolder actualFolder = outlook.GetNamespace("MAPI").GetFolderFromID(currentSelectedSyncItem.DestinationFolderId);
                    
                    if (actualFolder == null)
                        return;
                    
                    // Only a folder whose default item type is notes is accepted. Any other folder
                    // stops the run with an error message.
                    if (actualFolder.DefaultItemType != OlItemType.olNoteItem)
                    {
                        MessageBox.Show(	WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"),
                                             WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"),
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Error);
                        
                        return;
                    }

                    statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.LoadingNotesFrom Server");
                    StatusTextBox.AppendText(statusText + "...");
                    StatusTextBox.ScrollToCaret();
                    
                    // On success the server notes are expected in notesEntriesHashtable, because
                    // the count reported next is read from that table.
                    if (GetNotesHashtable(currentSelectedSyncItem.Login) == true)
                    {
                        statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesFrom ServerRead.Text");
                        statusText = statusText.Replace("%1", notesEntriesHashtable.Count.ToString());
                        StatusTextBox.AppendText(statusText+ Environment.NewLine);
                        
                        statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.ReadingEntriesFromOutlookFolder.Text");
                        StatusTextBox.AppendText(statusText + " ..." + Environment.NewLine);
                        
                        Hashtable outlookEntries = GetItemsInOutlookFolderHashtable(actualFolder, outlook);
                        
                        statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesFromOutlookRead.Text");
                        statusText = statusText.Replace("%1", outlookEntries.Count.ToString());
                        StatusTextBox.AppendText(statusText + Environment.NewLine);

                        StatusTextBox.AppendText(WebweaverResources.GetString("PimSyncMainSyncForm.StatusTextBox.CheckDatabase.Text") + Environment.NewLine);

                        // Checks whether the sync database already holds pairings for this
                        // account. If it does not, and both the server and Outlook have entries,
                        // the user is offered a dialog to generate an initial database before the
                        // sync is calculated.
                        try
                        {
                            String path = XMLStore.filePath;
                            if (File.Exists(path))
                            {
                                FileInfo fi = new FileInfo(path);
                                
                                // First case: the database file exists but is empty, so there can
                                // be no pairings.
                                if (fi.Length == 0)
                                {
                                    if(notesEntriesHashtable.Count > 	0 &&
                                        outlookEntries.Count > 0)
                                    {
                                        SingleDatabaseGenerator generateDatabaseForm = new SingleDatabaseGenerator(currentSelectedSyncItem, ziel, (int)SyncObjectType.NotesEntry);
                                        if (generateDatabaseForm.ShowDialog() == DialogResult.OK)
                                        {
                                            DatabaseGenerator generateDatabase = new DatabaseGenerator();
                                            StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text") + "... " + Environment.NewLine);

                                            int numberOfEntries = generateDatabase.GenerateDatabase("notes", currentSelectedSyncItem);

                                            statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text");
                                            statusText = statusText.Replace("%1", numberOfEntries.ToString());
                                            StatusTextBox.AppendText(statusText + Environment.NewLine);
                                        }
                                    }
                                }
                                else
                                {
                                    // Second case: the file has content, but a dialog is offered
                                    // only when it holds no notes entries for this login.
                                    XMLStore dataBase = new XMLStore();
                                    
                                    List <SyncDataBaseEntry> dataBaseEntryList = dataBase.ReadAllEntriesForObjectTypeAndLogin(SyncObjectType.NotesEntry, currentSelectedSyncItem.Login);

                                    if(dataBaseEntryList.Count == 0 &&
                                        notesEntriesHashtable.Count > 	0 &&
                                        outlookEntries.Count > 0)

                                    {
                                        SingleDatabaseGenerator generateDatabaseForm = new SingleDatabaseGenerator(currentSelectedSyncItem, ziel, (int)SyncObjectType.NotesEntry);
                                        
                                        if (generateDatabaseForm.ShowDialog() == DialogResult.OK)
                                        {
                                            DatabaseGenerator generateDatabase = new DatabaseGenerator();
                                            StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text") + "... " + Environment.NewLine);
                                            
                                            int numberOfEntries = generateDatabase.GenerateDatabase("notes", currentSelectedSyncItem);
                                            
                                            statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text");
                                            statusText = statusText.Replace("%1", numberOfEntries.ToString());
                                            StatusTextBox.AppendText(statusText + Environment.NewLine);
                                        }
                                    }
                                    
                                }
                            }
                            else
                            {
                                // Third case: no database file exists at all. The XMLStore created
                                // here is not used afterwards.
                                XMLStore dataBase = new XMLStore();

                                if(	notesEntriesHashtable.Count > 0 &&
                                    outlookEntries.Count > 0)

                                {
                                    
                                    SingleDatabaseGenerator generateDatabaseForm = new SingleDatabaseGenerator(currentSelectedSyncItem, ziel, (int)SyncObjectType.NotesEntry);
                                    
                                    if (generateDatabaseForm.ShowDialog() == DialogResult.OK)
                                    {
                                        DatabaseGenerator generateDatabase = new DatabaseGenerator();

                                        
                                        StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text") + "... " + Environment.NewLine);

                                        int numberOfEntries = generateDatabase.GenerateDatabase("notes", currentSelectedSyncItem);

                                        statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text");
                                        statusText = statusText.Replace("%1", numberOfEntries.ToString());
                                        StatusTextBox.AppendText(statusText + Environment.NewLine);
                                        
                                    }
                                    
                                }
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(	WebweaverResources.GetString("PimSync.GenerateDatabaseError.Text"),
                                             WebweaverResources.GetString("PimSync.GenerateDatabaseError.Title"),
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Error);
                        }
                        
                        StatusTextBox.AppendText(WebweaverResources.GetString("PimSyncMainSyncForm.StatusTextBox.DatabaseChecked.Text") + Environment.NewLine);
                        
                        statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.CalculateSync.Text");
                        StatusTextBox.AppendText(statusText + " ... ");
                        
                        List<SingleSyncObject> notesEntriesListTemp = new List<SingleSyncObject>();

                        // If CheckSyncMode throws, notesEntriesListTemp stays an empty list, so no
                        // changes are applied for this account.
                        try
                        {
                            notesEntriesListTemp =	PimEntry.CheckSyncMode(notesEntriesHashtable, outlookEntries,
                                                                        currentSelectedSyncItem.Login, 1, SyncObjectType.NotesEntry);
						}
						catch( Exception )
						{
						}
						
						statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.Ready.Text");
						StatusTextBox.AppendText(statusText + Environment.NewLine);
						
						// Stays true unless the user cancels the review dialog. The changes below
						// are applied only while it is true.
						bool modifySyncModesAborted = true;
						
						// With the review option unchecked, or when the review view has no items,
						// the calculated modes are used exactly as returned.
						if (ControlSyncChangesCheckBox.Checked == true)
						{
							ControlSyncItems modifySyncModes = new ControlSyncItems();
							modifySyncModes.SetForm(notesEntriesListTemp, currentSelectedSyncItem,  SyncObjectType.NotesEntry);
							if (modifySyncModes.PimItemsListView.Items.Count > 0)
							{
								if(modifySyncModes.ShowDialog() == DialogResult.Cancel)
								{
									statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.SyncCanceled.Text");
									StatusTextBox.AppendText(statusText + Environment.NewLine);
									
									modifySyncModesAborted = false;
								}
								else if (notesEntriesList.Count == 0)
								{
									notesEntriesList = notesEntriesListTemp;
								}
								
								this.Refresh();
							}
							else
							{
								notesEntriesList = notesEntriesListTemp;
							}
							modifySyncModes.Dispose();
						}
						else
						{
							notesEntriesList = notesEntriesListTemp;
						}
						
						try
						{
							if(modifySyncModesAborted == true)
							{
								List <SingleSyncObject> objectsToAddOnServer = new List <SingleSyncObject>();
								List <SingleSyncObject> objectsToDeleteOnServer = new List <SingleSyncObject>();
								List <SingleSyncObject> objectsToOverrideOnServer = new List <SingleSyncObject>();
								List <SingleSyncObject> objectsToAddOnPIM = new List <SingleSyncObject>();
								List <SingleSyncObject> objectsToOverrideOnPIM = new List <SingleSyncObject>();
								List <SingleSyncObject> objectsToDeleteOnPIM = new List <SingleSyncObject>();
								List <SingleSyncObject> objectsToNoSync = new List <SingleSyncObject>();
								
								int numAddItemsOnPIM = 0;
								int numAddItemsOnServer = 0;
								int numOverrideItemPIM = 0;
								int numOverrideItemsServer = 0;
								int numDeletedOnPIM = 0;
								int numDeletedOnServer = 0;
								int numNoSyncItems = 0;
								int numNoWriteItems = 0;
								
								// Sorts each entry by its mode. Ok entries are only counted as
								// unchanged. OverrideOnPIM is handled right away, one entry at a
								// time, and every other mode is collected into a batch list that
								// is processed after the loop.
								foreach(SingleSyncObject singleSyncItem in notesEntriesList)
								{
									// Every entry is stamped with the account login, because later
									// steps store it in the database rows as ServerLogin.
									singleSyncItem.ServerLogin = currentSelectedSyncItem.Login;
									if (singleSyncItem.ActualSyncMode == SyncMode.Ok)
									{
										numNoWriteItems++;
									}
									else if (singleSyncItem.ActualSyncMode == SyncMode.NoSync)
									{
										objectsToNoSync.Add(singleSyncItem);
									}
									else if (singleSyncItem.ActualSyncMode == SyncMode.WriteToPIM)
									{
										objectsToAddOnPIM.Add(singleSyncItem);
									}
									else if (singleSyncItem.ActualSyncMode == SyncMode.OverrideOnPIM)
									{
										// An Outlook override is a delete followed by a recreate.
										// The add runs only if the delete succeeded, and the entry
										// is counted only when both steps succeed.
										bool deleteOk = DeleteOutlookNoteEntry(singleSyncItem, actualFolder);
										bool addOk = false;
										if (deleteOk == true)
										{
											//Add Webweaver entries to outlook
											addOk = AddOutlookNoteEntry(singleSyncItem, actualFolder, outlook);
											
											if (addOk == true)
												numOverrideItemPIM++;
										}
									}
									else if (singleSyncItem.ActualSyncMode == SyncMode.WriteToServer)
									{
										objectsToAddOnServer.Add(singleSyncItem);
									}
									else if (singleSyncItem.ActualSyncMode == SyncMode.OverrideOnServer)
									{
										objectsToOverrideOnServer.Add(singleSyncItem);
									}
									else if (singleSyncItem.ActualSyncMode == SyncMode.DeleteOnPIM)
									{
										objectsToDeleteOnPIM.Add(singleSyncItem);
									}
									else if (singleSyncItem.ActualSyncMode == SyncMode.DeleteOnServer)
									{
										objectsToDeleteOnServer.Add(singleSyncItem);
									}
								}
								
								//Add webweaver Entries to Server
								numAddItemsOnServer = AddWebWeaverNotesInParts(objectsToAddOnServer, currentSelectedSyncItem.Login);
								numDeletedOnServer = DeleteWebWeaverNotes(objectsToDeleteOnServer, currentSelectedSyncItem.Login);
								numOverrideItemsServer = ChangeWebWeaverNotesInParts(objectsToOverrideOnServer, currentSelectedSyncItem.Login);
								numNoSyncItems = AddNoSyncDatabaseEntries(objectsToNoSync);
								
								//Add Webweaver entries to outlook
								numAddItemsOnPIM = AddOutlookNoteEntries(objectsToAddOnPIM, actualFolder, outlook);
								numDeletedOnPIM = DeleteOutlookNoteEntries(objectsToDeleteOnPIM, actualFolder);
								
								// Each report line replaces %1 in a resource text with the
								// matching counter.
								statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesAddedToOutlook.Text");
								statusText = statusText.Replace("%1", numAddItemsOnPIM.ToString());
								StatusTextBox.AppendText(statusText + Environment.NewLine);
								
								statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesOverriddenInOutlook.Text");
								statusText  = statusText.Replace("%1", numOverrideItemPIM.ToString());
								StatusTextBox.AppendText(statusText + Environment.NewLine);
								
								statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesAddedToServer.Text");
								statusText = statusText.Replace("%1", numAddItemsOnServer.ToString());
								StatusTextBox.AppendText(statusText + Environment.NewLine);
								
								statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesOverriddenOnServer.Text");
								statusText = statusText.Replace("%1", numOverrideItemsServer.ToString());
								StatusTextBox.AppendText(statusText + Environment.NewLine);
								
								statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesDeletedInOutlook.Text");
								statusText = statusText.Replace("%1", numDeletedOnPIM.ToString());
								StatusTextBox.AppendText(statusText + Environment.NewLine);
								
								statusText = WebweaverResources.GetString("PimSync.MainSyncFormStatusTextBox.NumberOfNotesDeletedOnServer.Text");
								statusText = statusText.Replace("%1", numDeletedOnServer.ToString());
								StatusTextBox.AppendText(statusText);
								
								statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesNotChanged.Text");
								statusText = statusText.Replace("%1", numNoWriteItems.ToString());
								StatusTextBox.AppendText(statusText + Environment.NewLine);
								
								
								statusText = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesNotUsedSync.Text");
								statusText = statusText.Replace("%1", numNoSyncItems.ToString());
								StatusTextBox.AppendText(statusText + Environment.NewLine);
								
								StatusTextBox.ScrollToCaret();
								
							}
						}
						catch(Exception ex)
						{
							StatusTextBox.AppendText(ex.Message + Environment.NewLine);
							StatusTextBox.ScrollToCaret();
						}
                    }
                    else
                    {
						StatusTextBox.ScrollToCaret();
                    }
                    #endregion
                }
                catch (Exception)
                {
                    if (firstExcaption == false)
                        {
                            MessageBox.Show(	WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"),
                                                WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                            firstExcaption = true;
                        }
                }
                
            }//end foreach
            
            //Deselect notes, so they don't need to be deselected manually.
            if (Plugin.PluginClass.saveSelectedSyncsAtClosing == false)
            {
                for (int currentNoteItem = 0; currentNoteItem < NotesCheckedListBox.Items.Count; currentNoteItem++)
                {
                    NotesCheckedListBox.SetItemChecked(currentNoteItem, false);
                }
            }
        }
        
        /// <summary>
        /// Sends the notes to be created on the server in slices of numberOfActualEntries, and
        /// returns how many the server side reports as added.
        /// </summary>
        private int AddWebWeaverNotesInParts(List<SingleSyncObject> syncObjects, string login)
        {
            if (syncObjects.Count == 0)
                return 0;
            
            // Without write rights for notes on this login, the user is shown an error and nothing
            // is sent.
            if (!CheckWebWeaverRightsForWrite(login, "notes"))
            {
                MessageBox.Show(	WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
                                WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            
            int currentIndex = 0;
            int numberOfEntriesAdded = 0;
            
            try
            {
                while(currentIndex < syncObjects.Count)
                {
                    
                    List<SingleSyncObject> temp = new List<SingleSyncObject>();
                    
                    // Chooses the slice length. With 25 objects and a slice size of 10, the ranges
                    // are (0,10), then (10,10), then (20,5), because at index 20 the sum 30
                    // exceeds the last index 24.
                    if (currentIndex + numberOfActualEntries >
                        (syncObjects.Count -1))
                    {
                        temp = syncObjects.GetRange(currentIndex, (syncObjects.Count-currentIndex));
                    }
                    else
                    {
                        temp = syncObjects.GetRange(currentIndex, numberOfActualEntries);
                    }

                    // Adds the number reported by AddWebWeaverNotes, not the slice length. The
                    // index still advances by the full slice, so a partly failed slice is not
                    // retried.
                    numberOfEntriesAdded+= AddWebWeaverNotes(temp, login);
                    currentIndex += temp.Count;
                }			
            }
            catch(Exception)
            {
                return numberOfEntriesAdded;
            }
            return numberOfEntriesAdded;
        }

    } //Class MainSync
} //Namespace PimSync
