/*
 * Sends calendar deletions and calendar edits to a WebWeaver server as batched web-service calls,
 * and mirrors each confirmed change in the local XML sync store. Every batch starts with three
 * fixed calls (set_session, set_options, set_focus), followed by one call per sync object. The
 * server's reply carries a result value and a fresh session id, which is written back into
 * MainForm.WebweaverConfiguration.SessionId so the next batch uses it. A RESUME reply means only
 * the first part of the batch ran: that part is recorded locally and the rest is sent again by
 * recursion, while RETRY resends everything. The InParts methods cut long lists into chunks of
 * NumberOfActualEntries and add up the counts their per-chunk workers return.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using Digionline.Framework.Collectionclasses;
using Webweaver;

// For iCal
using DDay.iCal;
using DDay.iCal.Serialization.iCalendar;

namespace PimSync
{
    /// <summary>
    /// Description of MainSyncForm.
    /// </summary>
    public partial class MainSyncForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Deletes the server calendar entries named by each SingleSyncObject's ServerEntryId for
        /// the given login and returns how many were deleted, with 0 for empty input, missing
        /// rights, an ERROR or FATAL reply, or an exception.
        /// </summary>
        private int DeleteWebWeaverCalendarEntries(ArrayList SyncObjects, string Login)
        {
            // An empty list returns before the rights check, so the user sees no message box and
            // no server round trip happens.
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }

            // Without write rights on this login's calendar the user sees a message, and nothing
            // is sent or removed locally.
            if (CheckWebWeaverRightsForWrite(Login, "calendar").Equals(false))
            {
                WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                MessageBox.Show(rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
                                rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                return 0;
            }

            // Holds the server ids in the same order as the delete calls, so that a partial RESUME
            // result can be mapped back to the ids that were really deleted.
            ArrayList DeletedEntries = new ArrayList();

            HandleWebWeaverWebServiceResponseClass rh = null;

            try
            {
                // WebWeaver-Funktionsaufrufe 
                string[][][] functions = null;

                // Allocates three prefix slots plus one per object; for example, 4 objects give 7
                // function entries, with indices 3 to 6 holding the deletes.
                functions = new string[3+SyncObjects.Count][][];
                functions[0] = new string[2][];
                functions[1] = new string[2][];
                functions[2] = new string[3][];

                // The fixed prefix sends the current shared session id, asks for serialized
                // output, and points the following calls at the calendar of Login. This order
                // matters because the resume arithmetic below subtracts exactly these three calls.
                functions[0][0] = new string[2] { "method", "set_session" };
                functions[0][1] = new string[2] { "session_id", MainForm.WebweaverConfiguration.SessionId };
                functions[1][0] = new string[2] { "method", "set_options" };
                functions[1][1] = new string[2] { "output", "serialized" };
                functions[2][0] = new string[2] { "method", "set_focus" };
                functions[2][1] = new string[2] { "object", "calendar" };
                functions[2][2] = new string[2] { "login", Login};

                // Object i becomes function 3+i, so a delete's position in the batch equals its
                // index in SyncObjects.
                for (int i = 0; i <= SyncObjects.Count - 1; i++)
                {
                    // Funktion ein Ziel-Objekt löschen
                    SingleSyncObject actSyncObject = (SingleSyncObject)SyncObjects[i];
                    CalendarEntryClass targetSyncObject = ((CalendarEntryClass)(actSyncObject.SyncObject));

                    functions[3+i] = new string[2][];
                    functions[3+i][0] = new string[2] { "method", "delete_entry" };
                    functions[3+i][1] = new string[2] { "id", actSyncObject.ServerEntryId };

                    DeletedEntries.Add(actSyncObject.ServerEntryId);
                }

                WebServiceCallerClass ws = new WebServiceCallerClass();
                // One request carries the whole batch; the returned Hashtable is wrapped so that
                // values can be read by key, such as "result", "session_id" and "error".
                rh = new HandleWebWeaverWebServiceResponseClass((Hashtable)ws.RequestFunctionFromWebServiceResultObject(functions));

                // Boolean true means the batch succeeded. The other outcomes are the strings
                // "RETRY", "RESUME", "ERROR" and "FATAL", tested one after another below.
                if (((object)rh.GetParameterValueFromHashTable("result")).Equals(true))
                {
                    string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");

                    // Every reply branch stores the returned session id, because the next batch's
                    // set_session call reads it from this shared configuration.
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // Also von der dbase loschen
                    XMLStoreClass xD = new XMLStoreClass();

                    // Removes the sync-store records of all deleted server ids for this login and
                    // the configured user, with item type 1, then persists the store file.
                    xD.DeleteAllEntriesWithServerIds(DeletedEntries, Login, MainForm.WebweaverConfiguration.Username, 1);

                    XMLStoreClass.WriteDataBaseFile(true);
                }
                else
		        {
			        // The session had expired, so the whole unchanged list is sent again with the
			        // new session id; nothing was removed locally in this pass.
			        if (((object)rh.GetParameterValueFromHashTable("result")).Equals("RETRY"))
			        {
				        // Session abgelaufen, neue ID extrahieren
				        string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;

                        return DeleteWebWeaverCalendarEntries(SyncObjects, Login);
			        }
			        else
			        {
				        // Only the first part of the batch ran on the server: those deletions are
				        // recorded locally and the remaining objects are sent again.
				        if (((object)rh.GetParameterValueFromHashTable("result")).Equals("RESUME"))
				        {
                            // Extrahiere Session-Id
                            string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");
                            MainForm.WebweaverConfiguration.SessionId = SessionId;
                            // Extrahiere Anzahl der OK abgeschlossenen Funktionsaufrufe - Offset
                            int NumberOfCompletedFunctions = rh.GetNumberOfOKCalledFunctions() - 3;
                            
                            // Entferne die bereits Abgearbeiteten
                            SyncObjects.RemoveRange(0, NumberOfCompletedFunctions);
                            // Worked example: with 5 objects and 6 calls reported OK, 6 - 3 = 3
                            // deletes completed. The removal just above drops the first 3 objects
                            // from SyncObjects itself, so the caller's list shrinks to 2, and this
                            // line cuts DeletedEntries down to its first 3 ids.
                            DeletedEntries.RemoveRange(NumberOfCompletedFunctions, DeletedEntries.Count - NumberOfCompletedFunctions);

                            // Schreibe Dateien
                            XMLStoreClass xD = new XMLStoreClass();

                            // Only the ids the server confirmed are removed from the store, and
                            // the file is written before recursing so that a later failure keeps
                            // this progress. The method then returns the completed count plus the
                            // recursive result, for example 3 + 2 = 5 when the rest succeeds.
                            xD.DeleteAllEntriesWithServerIds(DeletedEntries, Login, MainForm.WebweaverConfiguration.Username, 1);

                            XMLStoreClass.WriteDataBaseFile(true);

                            // Aufruf zum erstellen mit den verbleibenden variablen
                            return NumberOfCompletedFunctions + DeleteWebWeaverCalendarEntries(SyncObjects, Login);
				        }
				        else
				        {
                            // ERROR keeps the new session id, shows the server's error text
                            // through WebweaverErrorMessagesClass and returns 0 for this call; a
                            // RESUME level above it still adds its own completed count.
                            if (((object)rh.GetParameterValueFromHashTable("result")).Equals("ERROR"))
                            {
                                string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");
                                MainForm.WebweaverConfiguration.SessionId = SessionId;

                                string ErrorMessage = (string)rh.GetParameterValueFromHashTable("error");

                                WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                                MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage),
                                                rm.GetString("Messenger.ConnectionFailure.Title"),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);

                                return 0;
				            }
				            else
				            {
                                // FATAL is handled exactly like ERROR; only the result string
                                // differs.
                                if (((object)rh.GetParameterValueFromHashTable("result")).Equals("FATAL"))
                                {
                                    string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");
                                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                                    string ErrorMessage = (string)rh.GetParameterValueFromHashTable("error");

                                    WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage),
                                                    rm.GetString("Messenger.ConnectionFailure.Title"),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);

                                    return 0;
					            }
				            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the batch or reading the reply ends the deletion
                // with 0 and shows no message.
                return 0;
                
            }
       
            // Reached after a full success, this gives the number of objects in this batch.
            return SyncObjects.Count;
        }

        /// <summary>
        /// Change Calendar-Entries in parts of a certain size.
        /// </summary>
        private int ChangeWebWeaverCalendarEntriesInParts(ArrayList SyncObjects, string Login)
        {
            // Splits the list into chunks of this.NumberOfActualEntries and sends each through
            // ChangeWebWeaverCalendarEntries, so one request carries at most that many set_entry
            // calls.
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }

            // Rights are checked here for an early exit, and each chunk call checks them again.
            if (CheckWebWeaverRightsForWrite(Login, "calendar").Equals(false))
            {
                WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                MessageBox.Show(rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
                                rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                return 0;
            }

            int offset = 0;
            // Holds the sum of the counts returned by the chunks; a chunk that reports failure
            // adds 0 and the loop goes on to the next one.
            int TotalFunctionsCount = 0;
                
            try
            {
                while (offset <= SyncObjects.Count - 1)
                {
                    ArrayList Entries = new ArrayList();

                    // Takes a full chunk when one fits, otherwise the tail. For example, 25
                    // objects with a chunk size of 10 give ranges 0-9, 10-19 and then a 5-item
                    // tail 20-24, after which offset 30 ends the loop.
                    if (offset + this.NumberOfActualEntries <= SyncObjects.Count - 1)
                    {
                        // ArrayList.GetRange returns a view on SyncObjects, not a copy; the worker
                        // only reads it and builds its own copy for a resume.
                        Entries = SyncObjects.GetRange(offset, this.NumberOfActualEntries);
                    }
                    else
                    {
                        Entries = SyncObjects.GetRange(offset, SyncObjects.Count - offset);
                    }

                    TotalFunctionsCount = TotalFunctionsCount + ChangeWebWeaverCalendarEntries(Entries, Login);

                    // Advancing by the full chunk size also ends the loop after a shorter tail,
                    // since offset then passes Count - 1.
                    offset = offset + this.NumberOfActualEntries;
                }
            }
            catch (Exception e)
            {
            }

            // An exception in any chunk stops the loop silently, so the total covers only the
            // chunks that finished before it.
            return TotalFunctionsCount;
        }

        /// <summary>
        /// Change Calendar-Entries.
        /// </summary>
        private int ChangeWebWeaverCalendarEntries(ArrayList SyncObjects, string Login)
        {
            // Sends one set_entry call per object to overwrite the title, start, end and
            // description of the server entry with that ServerEntryId. It then rebuilds the local
            // sync-store records for those ids from the server's reply and returns how many were
            // changed, or 0 on failure.
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }

            if (CheckWebWeaverRightsForWrite(Login, "calendar").Equals(false))
            {
                WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                MessageBox.Show(rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
                                rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                return 0;
            }

            HandleWebWeaverWebServiceResponseClass rh = null;
            // Holds the server ids in batch order; after a RESUME it is trimmed to the ids of
            // completed calls only.
            ArrayList arrayEntryIds = new ArrayList();

            try
            {
                // WebWeaver-Funktionsaufrufe 
                string[][][] functions = null;

                functions = new string[3+SyncObjects.Count][][];
                functions[0] = new string[2][];
                functions[1] = new string[2][];
                functions[2] = new string[3][];
                functions[3] = new string[4][];

                functions[0][0] = new string[2] { "method", "set_session" };
                functions[0][1] = new string[2] { "session_id", MainForm.WebweaverConfiguration.SessionId };
                functions[1][0] = new string[2] { "method", "set_options" };
                functions[1][1] = new string[2] { "output", "serialized" };
                functions[2][0] = new string[2] { "method", "set_focus" };
                functions[2][1] = new string[2] { "object", "calendar" };
                functions[2][2] = new string[2] { "login", Login };

                for (int i = 0; i <= SyncObjects.Count - 1; i++)
                {
                    // Funktion um einen Bestehend Eintrag zu ändern
                    SingleSyncObject actSyncObject = (SingleSyncObject)SyncObjects[i];
                    CalendarEntryClass targetSyncObject = ((CalendarEntryClass)(actSyncObject.SyncObject));

                    // Dates go to the server as whole Unix seconds: the local time is converted to
                    // UTC and measured from 1970-01-01, and the cast cuts off any fraction. For
                    // example, 1970-01-02 00:00 UTC becomes 86400.
                    DateTime Startdate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    TimeSpan Time1 = (targetSyncObject.StartDate.ToUniversalTime() - Startdate);
                    long StartDateInUnix = (long)Time1.TotalSeconds;
                    TimeSpan Time2 = (targetSyncObject.EndDate.ToUniversalTime() - Startdate);
                    long EndDateInUnix = (long)Time2.TotalSeconds;
                    
                    // Each call has six name/value pairs: method, id, title, start_date, end_date
                    // and description, all as strings.
                    functions[3+i] = new string[6][];
                    functions[3+i][0] = new string[2] { "method", "set_entry" };
                    functions[3+i][1] = new string[2] { "id", actSyncObject.ServerEntryId };
                    functions[3+i][2] = new string[2] { "title", targetSyncObject.Title };
                    functions[3+i][3] = new string[2] { "start_date", StartDateInUnix.ToString() };
                    functions[3+i][4] = new string[2] { "end_date", EndDateInUnix.ToString() };
                    functions[3+i][5] = new string[2] { "description", targetSyncObject.Description };

					arrayEntryIds.Add(actSyncObject.ServerEntryId);
                }

                WebServiceCallerClass ws = new WebServiceCallerClass();
                // Sent as the same single request per batch as the deletion.
                rh = new HandleWebWeaverWebServiceResponseClass((Hashtable)ws.RequestFunctionFromWebServiceResultObject(functions));

                // On full success the old records for all changed ids are deleted first and then
                // rebuilt from the reply, so the insert below does not add a second record for an
                // id already in the store.
                if (((object)rh.GetParameterValueFromHashTable("result")).Equals(true))
                {
                    // Extrahiere Session-Id
                    string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");

                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // Also von der dbase loschen
                    XMLStoreClass xD = new XMLStoreClass();

                    // Vorher löschen für den Fall, dass es bereits existiert
                    xD.DeleteAllEntriesWithServerIds(arrayEntryIds, Login, MainForm.WebweaverConfiguration.Username, 1);

                    // Strukturobjekt in die Datenbank schreiben
                    string WW_Entry = "";
                    // offset counts the entry tables found in the reply and indexes SyncObjects,
                    // so the nth table found is paired with the nth object of the batch.
                    int offset = 0;
                    ArrayList Entries = new ArrayList();

                    // Teste zunächst ob der gelieferte Eintrag einfach oder mehrfach ist
                    for (int i = 0; i <= rh.GetNumberOfReturnedParameters() + 2; i++)
                    {
                        // The loop tries the reply names "entry", "entry_1", "entry_2" and on up
                        // to GetNumberOfReturnedParameters() + 2. A name that is absent or holds a
                        // non-Hashtable value ends in an exception from the cast or from GetType,
                        // and the empty catch moves on to the next name.
                        try
                        {
                            string param = "";
                            if (i.Equals(0))
                            {
                                param = "entry";
                            }
                            else
                            {
                                param = "entry_" + i.ToString();
                            }

                            if (((Hashtable)rh.GetParameterValueFromHashTable(param)).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                WW_Entry = param;

                                // The server's version of the entry supplies the server-side id
                                // and the creation and modification times.
                                CalendarEntryClass CalEntry = CalendarEntryClass.CreateCalendarEntry((Hashtable)rh.GetParameterValueFromHashTable(WW_Entry));

                                SyncDataBaseEntry NewDBEntry = new SyncDataBaseEntry();
                                NewDBEntry.CreatedUserLogin = MainForm.WebweaverConfiguration.Username;
                                NewDBEntry.SyncItemType = 1;
                                NewDBEntry.ServerLogin = Login;
                                NewDBEntry.ServerEntryId = CalEntry.EntryId.ToString();
                                NewDBEntry.ServerCreationTime = CalEntry.CreatedData.CreatedDate;
                                NewDBEntry.ServerModificationTime = CalEntry.ModifiedData.ModifiedDate;

                                // The PIM side of the record comes from the paired object: its
                                // PIMEntryId and its own creation and modification dates.
                                SingleSyncObject actSyncObject = (SingleSyncObject)SyncObjects[offset];
                                CalendarEntryClass targetSyncObject = ((CalendarEntryClass)(actSyncObject.SyncObject));

                                NewDBEntry.PIMEntryId = actSyncObject.PIMEntryId;
                                NewDBEntry.PIMCreationTime = targetSyncObject.CreatedData.CreatedDate;
                                NewDBEntry.PIMModificationTime = targetSyncObject.ModifiedData.ModifiedDate;

                                Entries.Add(NewDBEntry);

                                // offset advances only when a record was built, keeping the
                                // pairing aligned. If more tables than objects are found,
                                // SyncObjects[offset] throws and the catch skips that table.
                                offset++;
                            }
                        }
                        catch (Exception e) { }
                    }

                    // All rebuilt records are inserted in one call, and the store file is written
                    // once.
                    xD.InsertSyncEntries(Entries);
                    XMLStoreClass.WriteDataBaseFile(true);
                }
                else
                {
                    // The session had expired, so the same objects are resent with the new id;
                    // nothing was written locally in this pass.
                    if (((object)rh.GetParameterValueFromHashTable("result")).Equals("RETRY"))
                    {
                        // Session Abgelaufen, extrahieren der neuen Session-Id
                        string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;

                        // Aufruf zum erstellen mit den verbleibenden variablen
                        return ChangeWebWeaverCalendarEntries(SyncObjects, Login);
                    }
                    else
                    {
                        // On partial success the completed calls are recorded like a full success,
                        // limited to the first NumberOfCompletedFunctions objects, and the rest
                        // are resent.
                        if (((object)rh.GetParameterValueFromHashTable("result")).Equals("RESUME"))
                        {
                            // Extrahiere Session-Id
                            string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");

                            MainForm.WebweaverConfiguration.SessionId = SessionId;

                            // Extrahiere Anzahl der OK abgeschlossenen Funktionsaufrufe - Offset
                            int NumberOfCompletedFunctions = rh.GetNumberOfOKCalledFunctions() - 3;

                            // Entferne die bereits abgearbeiteten.
                            arrayEntryIds.RemoveRange(NumberOfCompletedFunctions, arrayEntryIds.Count - NumberOfCompletedFunctions);
                            
                            // Von der dbase loschen
                            // Vorher löschen für den Fall, dass es bereits existiert
                            XMLStoreClass xD = new XMLStoreClass();

                            // Worked example: 4 objects and 5 OK calls give 5 - 3 = 2 completed.
                            // arrayEntryIds, trimmed just above, keeps its first 2 ids, and only
                            // their records are deleted.
                            xD.DeleteAllEntriesWithServerIds(arrayEntryIds, Login, MainForm.WebweaverConfiguration.Username, 1);

                            // Strukturobjekt in die Datenbank schreiben
                            string WW_Entry = "";
                            int offset = 0;
                            ArrayList Entries = new ArrayList();

                            // Teste zunächst ob der gelieferte Eintrag einfach oder mehrfach ist
                            for (int i = 0; i <= NumberOfCompletedFunctions + 2; i++)
                            {
                                // Here the probe ends at NumberOfCompletedFunctions + 2, so with 2
                                // completed the names "entry" through "entry_4" are tried. offset
                                // still pairs the found tables with the first objects in order.
                                try
                                {
                                    string param = "";
                                    if (i.Equals(0))
                                    {
                                        param = "entry";
                                    }
                                    else
                                    {
                                        param = "entry_" + i.ToString();
                                    }

                                    if (((Hashtable)rh.GetParameterValueFromHashTable(param)).GetType().ToString().Equals("System.Collections.Hashtable"))
                                    {
                                        WW_Entry = param;

                                        CalendarEntryClass CalEntry = CalendarEntryClass.CreateCalendarEntry((Hashtable)rh.GetParameterValueFromHashTable(WW_Entry));

                                        SyncDataBaseEntry NewDBEntry = new SyncDataBaseEntry();
                                        NewDBEntry.CreatedUserLogin = MainForm.WebweaverConfiguration.Username;
                                        NewDBEntry.SyncItemType = 1;
                                        NewDBEntry.ServerLogin = Login;
                                        NewDBEntry.ServerEntryId = CalEntry.EntryId.ToString();
                                        NewDBEntry.ServerCreationTime = CalEntry.CreatedData.CreatedDate;
                                        NewDBEntry.ServerModificationTime = CalEntry.ModifiedData.ModifiedDate;

                                        SingleSyncObject actSyncObject = (SingleSyncObject)SyncObjects[offset];
                                        CalendarEntryClass targetSyncObject = ((CalendarEntryClass)(actSyncObject.SyncObject));

                                        NewDBEntry.PIMEntryId = actSyncObject.PIMEntryId;
                                        NewDBEntry.PIMCreationTime = targetSyncObject.CreatedData.CreatedDate;
                                        NewDBEntry.PIMModificationTime = targetSyncObject.ModifiedData.ModifiedDate;

                                        Entries.Add(NewDBEntry);

                                        offset++;
                                    }
                                }
                                catch (Exception e) { }
                            }

                            xD.InsertSyncEntries(Entries);
                            XMLStoreClass.WriteDataBaseFile(true);

                            // Aufruf zum ändern mit den verbleibenden Einträgen
                            ArrayList RemainingObjects = new ArrayList(SyncObjects.GetRange(NumberOfCompletedFunctions, SyncObjects.Count - NumberOfCompletedFunctions));
                            // The remaining objects are copied into a new list before recursing,
                            // so SyncObjects and the caller's list keep all their items. The
                            // return adds the completed count to the recursive result, for example
                            // 2 + 2 = 4.
                            return NumberOfCompletedFunctions + ChangeWebWeaverCalendarEntries(RemainingObjects, Login);
                        }
                        else
                        {
                            // ERROR stores the new session id, shows the server's error text and
                            // returns 0 for this call.
                            if (((object)rh.GetParameterValueFromHashTable("result")).Equals("ERROR"))
                            {
                                string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");
                                MainForm.WebweaverConfiguration.SessionId = SessionId;

                                string ErrorMessage = (string)rh.GetParameterValueFromHashTable("error");

                                WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                                MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage),
                                                rm.GetString("Messenger.ConnectionFailure.Title"),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);

                                return 0;
                            }
                            else
                            {
                                // FATAL is handled exactly like ERROR.
                                if (((object)rh.GetParameterValueFromHashTable("result")).Equals("FATAL"))
                                {
                                    string SessionId = (string)rh.GetParameterValueFromHashTable("session_id");
                                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                                    string ErrorMessage = (string)rh.GetParameterValueFromHashTable("error");

                                    WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage),
                                                    rm.GetString("Messenger.ConnectionFailure.Title"),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);

                                    return 0;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while building the batch or handling the reply shows a generic
                // connection-failure message and returns 0.
                WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                MessageBox.Show(rm.GetString("Admin.ConnectionFailure.Text"),
                                rm.GetString("Admin.ConnectionFailure.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                return 0;
            }

            // Reached after a full success, this gives the batch size as the changed count.
            return SyncObjects.Count;
        }

        /// <summary>
        /// Change Notes in parts of a certain size.
        /// </summary>
        private int ChangeWebWeaverNotesInParts(ArrayList SyncObjects, string Login)
        {
            // Chunks notes the same way as the calendar version, but checks write rights on
            // "notes" and hands each chunk to ChangeWebWeaverNotes.
            if (SyncObjects.Count.Equals(0))
            {
                return 0;
            }

            if (CheckWebWeaverRightsForWrite(Login, "notes").Equals(false))
            {
                WebweaverResourcesClass rm = new WebweaverResourcesClass(typeof(MainSyncForm));

                MessageBox.Show(rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
                                rm.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                return 0;
            }

            int offset = 0;
            int TotalFunctionsCount = 0;

            try
            {
                // The chunk bounds match the calendar version: 7 objects with a chunk size of 3
                // give ranges 0-2, 3-5 and a 1-item tail at 6.
                while (offset <= SyncObjects.Count - 1)
                {
                    ArrayList Entries = new ArrayList();

                    if (offset + this.NumberOfActualEntries <= SyncObjects.Count - 1)
                    {
                        Entries = SyncObjects.GetRange(offset, this.NumberOfActualEntries);
                    }
                    else
                    {
                        Entries = SyncObjects.GetRange(offset, SyncObjects.Count - offset);
                    }

                    // Each chunk's returned count is added even when it is 0, so the total
                    // reflects only the chunks reported as done.
                    TotalFunctionsCount = TotalFunctionsCount + ChangeWebWeaverNotes(Entries, Login);

                    offset = offset + this.NumberOfActualEntries;
                }
            }
            catch (Exception e)
            {
            }

            // An exception in any chunk is swallowed, and the total reached so far is returned.
            return TotalFunctionsCount;
        }
    }
}
