/*
 * Sends note changes from this form to a WebWeaver server through a batched web-service call and
 * records which local entry matches which server entry in an XML sync store. Each request is a
 * jagged string array: slots 0 to 2 set the session, the options and a "notes" focus for the
 * login, and each later slot holds one method call. After each parsed response, the session id the
 * server returns replaces the stored one, so these calls have to run one after another. The batch
 * add and batch delete handle partial "RETRY"/"RESUME" answers by recording what succeeded and
 * calling themselves again on the rest. The single change and single delete simply resend the same
 * request.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using static PriveTix.ConfigurationClass;
using PriveTix;
using MideTec;
using System.IO;
using DDay.iCal;
using DDay.iCal.DataTypes;
using System.Resources;
using IOFile = System.IO.File;
using System.Collections.Generic;

namespace PimSync
{
	public partial class MainSync : System.Windows.Forms.Form
	{
        /// <summary>
        /// Adds every note in syncObjects in one request and returns how many the server accepted,
        /// counting across any recursive resends; failures show a message box and count as 0.
        /// </summary>
        private int AddWebWeaverNotes(List<SingleSyncObject> syncObjects, string currentLogin)
        {
            // An empty list returns 0 without contacting the server, which also ends the recursion
            // once nothing remains.
            if (syncObjects.Count == 0)
                return 0;

            // The write right for "notes" is checked before any request is built, so a user
            // without it gets one message and nothing is sent.
            if (!CheckWebWeaverRightsForWrite(currentLogin, "notes"))
            {
                MessageBox.Show(
                    WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
                    WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return 0;
            }

            // Holds one record per note in the same order as syncObjects; each record is completed
            // later by position with the server's data for that note.
            List<SyncDataBaseEntry> thisSyncList = new List<SyncDataBaseEntry>();

            // Three header slots plus one per note, e.g. 2 notes give 5 slots: 0 to 2 for the
            // header, 3 and 4 for the notes.
            string[][][] DataToSend = new string[3 + syncObjects.Count][][];

            try
            {
                // The server also counts these three header calls as called functions, which is
                // why the partial-result branches subtract 3.
                DataToSend[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                DataToSend[1] = DataTypes.SetOptions("");
                DataToSend[2] = DataTypes.SetFocus("notes", currentLogin);

                for (int i = 0; i < syncObjects.Count; ++i)
                {
                    SingleSyncObject syncObject = syncObjects[i];

                    // A SyncObject that is not a NoteEntry throws here, and the outer catch
                    // reports it as a connection failure.
                    NoteEntry noteEntry = (NoteEntry)syncObject.SyncObject;

                    // The note goes at offset 3 + i, so request order matches list order. Color is
                    // sent as its string form.
                    DataToSend[3 + i] = DataTypes.AddEntry(noteEntry.Title, noteEntry.Text, noteEntry.Color.ToString());

                    // Only the local side is filled in now; the server id and times are added
                    // after the response.
                    SyncDataBaseEntry newSyncEntry = new SyncDataBaseEntry();
                    newSyncEntry.PIMEntryId = syncObject.PIMEntryId;
                    newSyncEntry.PIMModificationTime = noteEntry.ModifiedData.Date;
                    newSyncEntry.PIMCreationTime = noteEntry.CreatedData.Date;
                    thisSyncList.Add(newSyncEntry);
                }
                    
                // If the result is not a Hashtable, the cast throws and ends in the outer catch.
                WebServiceCaller wsc = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse wwResult = new HandleWebWeaverWebServiceResponse((Hashtable)wsc.RequestFunctionFromWebServiceResultObject(DataToSend));            

                // A true result means the whole batch succeeded.
                if (wwResult.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    string lastReturnedEntry = string.Empty;
                    int syncEntryCount = 0;
                    List<SyncDataBaseEntry> newSyncList = new List<SyncDataBaseEntry>();

                    // Looks up the keys "entry", "entry_1", "entry_2" and so on, one past the
                    // returned parameter count plus two. A key whose value is not a Hashtable, or
                    // whose lookup throws, is skipped by the empty catch.
                    for (int i = 0; i <= wwResult.GetNumberOfReturnedParameters() + 2; ++i)
                    {
                        try 
                        {
                            string key = (i == 0) ? "entry" : "entry_" + i;

                            if (wwResult.GetParameterValueFromHashTable(key).GetType() == typeof(Hashtable))
                            {
                                lastReturnedEntry = key;

                                // Turns the returned Hashtable into a NoteEntry so its server id
                                // and times can be read.
                                NoteEntry noteEntry = NoteEntry.CreateNoteEntry((Hashtable)wwResult.GetParameterValueFromHashTable(lastReturnedEntry));

                                // Pairs by position: the n-th entry found is matched to the n-th
                                // note sent, because syncEntryCount only advances on a match.
                                SyncDataBaseEntry newSyncEntry = thisSyncList[syncEntryCount];
                                newSyncEntry.CreatedUserLogin = WebweaverConfiguration.username;
                                newSyncEntry.SyncItemType = SyncObjectType.NotesEntry;
                                newSyncEntry.ServerLogin = currentLogin;
                                newSyncEntry.ServerEntryId = noteEntry.EntryId.ToString();
                                newSyncEntry.ServerCreationTime = noteEntry.CreatedData.Date;
                                newSyncEntry.ServerModificationTime = noteEntry.ModifiedData.Date;

                                newSyncList.Add(newSyncEntry);
                                syncEntryCount++;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    // Only the paired records are stored. The database file is then written.
                    XMLStore newStore = new XMLStore();
                    newStore.InsertSyncEntries(newSyncList);
                    XMLStore.WriteDataBaseFile(true);
                }
                else
                {
                    // The session id is refreshed even on failure, so the recursive call below
                    // sends the current one.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    // RETRY means only the first calls in the request went through.
                    if (wwResult.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        // Successful header calls are subtracted, e.g. 5 notes sent and 6 OK
                        // functions gives 3 notes added.
                        int noteUpdated = wwResult.GetNumberOfOKCalledFunctions() - 3;
                                
                        string lastReturnedEntry = string.Empty;
                        int syncEntryCount = 0;
                        List<SyncDataBaseEntry> newSyncList = new List<SyncDataBaseEntry>();

                        // Only as many keys as OK functions plus one are looked at, since only the
                        // notes that succeeded have entries.
                        for (int i = 0; i < wwResult.GetNumberOfOKCalledFunctions() + 1; ++i)
                        {
                            try 
                            {
                                string key = (i == 0) ? "entry" : "entry_" + i;

                                if (wwResult.GetParameterValueFromHashTable(key).GetType() == typeof(Hashtable))
                                {
                                    lastReturnedEntry = key;

                                    NoteEntry noteEntry = NoteEntry.CreateNoteEntry((Hashtable)wwResult.GetParameterValueFromHashTable(lastReturnedEntry));

                                    SyncDataBaseEntry newSyncEntry = thisSyncList[syncEntryCount];
                                    newSyncEntry.CreatedUserLogin = WebweaverConfiguration.username;
                                    newSyncEntry.SyncItemType = SyncObjectType.NotesEntry;
                                    newSyncEntry.ServerLogin = currentLogin;
                                    newSyncEntry.ServerEntryId = noteEntry.EntryId.ToString();
                                    newSyncEntry.ServerCreationTime = noteEntry.CreatedData.Date;
                                    newSyncEntry.ServerModificationTime = noteEntry.ModifiedData.Date;

                                    newSyncList.Add(newSyncEntry);
                                    syncEntryCount++;
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        // The partial results are saved before the resend, so they are kept even
                        // if the recursive call fails.
                        XMLStore newStore = new XMLStore();
                        newStore.InsertSyncEntries(newSyncList);
                        XMLStore.WriteDataBaseFile(true);

                        // Resending starts after the number of entries actually paired, e.g. 5
                        // notes with 3 paired resends indexes 3 and 4.
                        List<SingleSyncObject> remainingEntries = new List<SingleSyncObject>();
                        
                        for (int i = newSyncList.Count; i < syncObjects.Count; ++i)
                            remainingEntries.Add(syncObjects[i]);

                        // The count for this round is added to the recursive call's count, which
                        // runs with the refreshed session.
                        return noteUpdated + AddWebWeaverNotes(remainingEntries, currentLogin);
                    }
                    else if (wwResult.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // RESUME is handled the same way as RETRY: record what succeeded, then
                        // resend the rest.
                        int noteUpdated = wwResult.GetNumberOfOKCalledFunctions() - 3;
                                
                        string lastReturnedEntry = string.Empty;
                        int syncEntryCount = 0;
                        List<SyncDataBaseEntry> newSyncList = new List<SyncDataBaseEntry>();

                        for (int i = 0; i < wwResult.GetNumberOfOKCalledFunctions() + 1; ++i)
                        {
                            try 
                            {
                                string key = (i == 0) ? "entry" : "entry_" + i;

                                if (wwResult.GetParameterValueFromHashTable(key).GetType() == typeof(Hashtable))
                                {
                                    lastReturnedEntry = key;

                                    NoteEntry noteEntry = NoteEntry.CreateNoteEntry((Hashtable)wwResult.GetParameterValueFromHashTable(lastReturnedEntry));

                                    SyncDataBaseEntry newSyncEntry = thisSyncList[syncEntryCount];
                                    newSyncEntry.CreatedUserLogin = WebweaverConfiguration.username;
                                    newSyncEntry.SyncItemType = SyncObjectType.NotesEntry;
                                    newSyncEntry.ServerLogin = currentLogin;
                                    newSyncEntry.ServerEntryId = noteEntry.EntryId.ToString();
                                    newSyncEntry.ServerCreationTime = noteEntry.CreatedData.Date;
                                    newSyncEntry.ServerModificationTime = noteEntry.ModifiedData.Date;

                                    newSyncList.Add(newSyncEntry);
                                    syncEntryCount++;
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        XMLStore newStore = new XMLStore();
                        newStore.InsertSyncEntries(newSyncList);
                        XMLStore.WriteDataBaseFile(true);

                        List<SingleSyncObject> remainingEntries = new List<SingleSyncObject>();
                        
                        for (int i = newSyncList.Count; i < syncObjects.Count; ++i)
                            remainingEntries.Add(syncObjects[i]);

                        return noteUpdated + AddWebWeaverNotes(remainingEntries, currentLogin);
                    }
                    else if (wwResult.GetParameterValueFromHashTable("result").ToString() == "ERROR" || wwResult.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // ERROR and FATAL show the server's error text, mapped through
                        // WebweaverErrorMessages.
                        MessageBox.Show(
                            WebweaverErrorMessages.GetErrorMessage(
                                (String)(wwResult.GetParameterValueFromHashTable("error"))),
                            WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Any other result value returns 0 without a message.
                    return 0;
                }
            }
            catch (System.Exception)
            {
                // Any exception in this attempt ends here with a generic connection message.
                // Records saved by earlier partial rounds stay in the store.
                MessageBox.Show(
                    WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                    WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return 0;
            }

            // On full success the number of notes sent is returned, not the number of entries
            // paired.
            return syncObjects.Count;
        }

        /// <summary>
        /// Updates one existing server note by its ServerEntryId and refreshes its sync record.
        /// Returns true only when the server reports success; any exception returns false with no
        /// message.
        /// </summary>
        private bool ChangeWebWeaverNote(SingleSyncObject syncObject, string currentLogin)
        {
            NoteEntry noteEntry = (NoteEntry)syncObject.SyncObject;
            
            try
            {
                string[][][] DataToSend = new string[4][][];

                DataToSend[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                DataToSend[1] = DataTypes.SetOptions("");
                DataToSend[2] = DataTypes.SetFocus("notes", currentLogin);

                // The call carries four name/value pairs: method, id, title and text. The note's
                // color is not sent here.
                DataToSend[3] = new string[4][];
                DataToSend[3][0] = new string[] { "method", "set_entry" };
                DataToSend[3][1] = new string[] { "id", syncObject.ServerEntryId };
                DataToSend[3][2] = new string[] { "title", noteEntry.Title };
                DataToSend[3][3] = new string[] { "text", noteEntry.Text };

                WebServiceCaller wsc = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse wwResult = new HandleWebWeaverWebServiceResponse((Hashtable)wsc.RequestFunctionFromWebServiceResultObject(DataToSend));            

                if (wwResult.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    // The updated entry comes back under the single key "entry".
                    NoteEntry newNoteEntry = NoteEntry.CreateNoteEntry((Hashtable)wwResult.GetParameterValueFromHashTable("entry"));

                    XMLStore store = new XMLStore();
                    // Every existing record for the returned server id, login and user is removed
                    // first, so only one mapping is left after the insert.
                    store.DeleteAllEntriesWithServerId(
                        newNoteEntry.EntryId,
                        currentLogin,
                        ConfigurationClass.WebweaverConfiguration.username);

                    // Server-side values come first (server id, creation time, modification time),
                    // then the local id and times, all times given as strings.
                    store.InsertSyncEntry(
                        WebweaverConfiguration.username,
                        SyncObjectType.NotesEntry,
                        currentLogin,
                        newNoteEntry.EntryId.ToString(),
                        newNoteEntry.CreatedData.Date.ToString(),
                        newNoteEntry.ModifiedData.Date.ToString(),
                        noteEntry.EntryId,
                        noteEntry.CreatedData.Date.ToString(),
                        noteEntry.ModifiedData.Date.ToString());

                    return true;
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    // On RETRY or RESUME the same note is sent again with the refreshed session,
                    // and this repeats for as long as the server gives those answers.
                    if (wwResult.GetParameterValueFromHashTable("result").ToString() == "RETRY" || wwResult.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                        return ChangeWebWeaverNote(syncObject, currentLogin);
                    else if (wwResult.GetParameterValueFromHashTable("result").ToString() == "ERROR" || wwResult.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // ERROR and FATAL show the server error; other values fall through and
                        // return false.
                        MessageBox.Show(
                            WebweaverErrorMessages.GetErrorMessage(
                                (String)(wwResult.GetParameterValueFromHashTable("error"))),
                            WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Deletes one server note by its ServerEntryId and removes its sync records. Returns true
        /// only on server success.
        /// </summary>
        private bool DeleteWebWeaverNote(SingleSyncObject syncObject, string currentLogin)
        {
            NoteEntry noteEntry = (NoteEntry)syncObject.SyncObject;

            try
            {
                string[][][] DataToSend = new string[4][][];

                DataToSend[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                DataToSend[1] = DataTypes.SetOptions("");
                DataToSend[2] = DataTypes.SetFocus("notes", currentLogin);

                // Only the method name and the server id are needed to delete.
                DataToSend[3] = new string[2][];
                DataToSend[3][0] = new string[] { "method", "delete_entry" };
                DataToSend[3][1] = new string[] { "id", syncObject.ServerEntryId };

                WebServiceCaller wsc = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse wwResult = new HandleWebWeaverWebServiceResponse((Hashtable)wsc.RequestFunctionFromWebServiceResultObject(DataToSend));            

                if (wwResult.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    XMLStore store = new XMLStore();
                    // Records are removed by the id that was sent, since a delete returns no
                    // entry.
                    store.DeleteAllEntriesWithServerId(
                        syncObject.ServerEntryId,
                        currentLogin,
                        ConfigurationClass.WebweaverConfiguration.username);

                    // Saves the database file so the removal persists right away.
                    XMLStore.WriteDataBaseFile(true);

                    return true;
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    // RETRY or RESUME sends the same delete again with the new session id.
                    if (wwResult.GetParameterValueFromHashTable("result").ToString() == "RETRY" || wwResult.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                        return DeleteWebWeaverNote(syncObject, currentLogin);
                    else if (wwResult.GetParameterValueFromHashTable("result").ToString() == "ERROR" || wwResult.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // Shows the mapped server error for ERROR or FATAL; the method then
                        // returns false.
                        MessageBox.Show(
                            WebweaverErrorMessages.GetErrorMessage(
                                (String)(wwResult.GetParameterValueFromHashTable("error"))),
                            WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Deletes every note in syncObjects in one request and returns how many were deleted,
        /// counting across recursive resends.
        /// </summary>
        private int DeleteWebWeaverNotes(List<SingleSyncObject> syncObjects, string currentLogin)
        {
            // An empty list returns 0, which also stops the recursion.
            if (syncObjects.Count == 0)
                return 0;

            // Without write rights on notes the user is told once and nothing is deleted.
            if (!CheckWebWeaverRightsForWrite(currentLogin, "notes"))
            {
                MessageBox.Show(
                    WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
                    WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return 0;
            }

            // Server ids in request order, used to drop the matching store records after the
            // response.
            List<string> syncIds = new List<string>();

            try
            {
                string[][][] DataToSend = new string[3 + syncObjects.Count][][];

                DataToSend[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                DataToSend[1] = DataTypes.SetOptions("");
                DataToSend[2] = DataTypes.SetFocus("notes", currentLogin);

                for (int i = 0; i < syncObjects.Count; ++i)
                {
                    SingleSyncObject syncObject = syncObjects[i];

                    NoteEntry noteEntry = (NoteEntry)syncObject.SyncObject;

                    // Each note gets a two-pair delete call at offset 3 + i, after the three
                    // header calls.
                    DataToSend[3 + i] = new string[2][];
                    DataToSend[3 + i][0] = new string[] { "method", "delete_entry" };
                    DataToSend[3 + i][1] = new string[] { "id", syncObject.ServerEntryId };

                    syncIds.Add(syncObject.ServerEntryId);
                }

                WebServiceCaller wsc = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse wwResult = new HandleWebWeaverWebServiceResponse((Hashtable)wsc.RequestFunctionFromWebServiceResultObject(DataToSend));            

                if (wwResult.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    XMLStore store = new XMLStore();
                    // The type filter limits removal to note records for these ids, login and
                    // user.
                    store.DeleteAllEntriesWithServerIds(
                        syncIds,
                        currentLogin,
                        ConfigurationClass.WebweaverConfiguration.username,
                        SyncObjectType.NotesEntry);

                    XMLStore.WriteDataBaseFile(true);
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (String)(wwResult.GetParameterValueFromHashTable("session_id"));

                    // Both RETRY and RESUME mean the first part of the batch was deleted.
                    if (wwResult.GetParameterValueFromHashTable("result").ToString() == "RETRY" || wwResult.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // The three header calls are subtracted, e.g. 4 notes sent and 5 OK
                        // functions means 2 were deleted.
                        int eventsDeleted = wwResult.GetNumberOfOKCalledFunctions() - 3;

                        // Keeps only the ids that were deleted, e.g. RemoveRange(2, 2) leaves the
                        // first two of four.
                        syncIds.RemoveRange(eventsDeleted, syncIds.Count - eventsDeleted);

                        XMLStore store = new XMLStore();
                        store.DeleteAllEntriesWithServerIds(
                            syncIds,
                            currentLogin,
                            ConfigurationClass.WebweaverConfiguration.username,
                            SyncObjectType.NotesEntry);

                        XMLStore.WriteDataBaseFile(true);

                        List<SingleSyncObject> remainingEntries = new List<SingleSyncObject>();

                        // Resending starts right after the deleted ones, since deletes succeed in
                        // request order.
                        for (int i = eventsDeleted; i < syncObjects.Count; ++i)
                            remainingEntries.Add(syncObjects[i]);

                        // Adds this round's count to the result of resending the rest with the
                        // refreshed session.
                        return eventsDeleted + DeleteWebWeaverNotes(remainingEntries, currentLogin);
                    }
                    else if (wwResult.GetParameterValueFromHashTable("result").ToString() == "ERROR" || wwResult.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        MessageBox.Show(
                            WebweaverErrorMessages.GetErrorMessage(
                                (String)(wwResult.GetParameterValueFromHashTable("error"))),
                            WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // ERROR, FATAL or any unknown result ends with 0 deleted in this round.
                    return 0;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including a bad response cast, shows the generic connection
                // failure and returns 0.
                MessageBox.Show(
                    WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                    WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return 0;
            }

            // Full success counts every note sent.
            return syncObjects.Count;
        }
	}
}
