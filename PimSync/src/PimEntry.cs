/*
 * Works out what each address, calendar, note or task entry needs during one sync between the PIM
 * and the server, and returns the result as a list of SingleSyncObject items. CheckSyncMode reads
 * the stored sync records for one object type from an XMLStore and matches them against two
 * Hashtables, one for server entries and one for PIM entries, each keyed by entry id. It then
 * makes three passes. Records found on only one side become deletions or writes, and entries on
 * either side without a record become new writes. Records found on both sides are settled by
 * comparing modification times with a 2 s tolerance. Most writes and deletes toward the server are
 * filtered through the right string that CheckActualRight picks for the login, and through who
 * created the server copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriveTix;

namespace PimSync
{
    /// <summary>
    /// PimEntry beinhaltet eine Creation und eine Modification Data für jeden PimEntry
    /// </summary>
    public class PimEntry
    {
        #region Properties

        /// <summary>
        /// Typ des Objektes in PIMSync
        /// </summary>
        public int PIMType { get; set; }

        /// <summary>
        /// PIM Id-Typ des Objektes in PIMSync
        /// </summary>
        public int PIMId { get; set; }

        /// <summary>
        /// Informationen über die Erstellung eines PIMEntries
        /// </summary>
        public PimSyncData CreatedData { get; set; }

        /// <summary>
        /// Informationen über die Änderung eines PIMEntries
        /// </summary>
        public PimSyncData ModifiedData { get; set; }

        #endregion Properties

        #region Helper Methods

        /// <summary>
        /// Gibt den entsprechenden Eintrag zu einer EntryId eines Eintrages aus den serverseitigen PIM-Daten zurück.
        /// </summary>
        /// <param name="pimEntryId">EntryID-Wert eines PIM-Eintrages</param>
        /// <param name="pimEntries">List&lt;object&gt; der PIM-Einträge</param>
        /// <returns>PimEntry oder null</returns>
        private static PimEntry GetEntryOnPIMSide(string pimEntryId, List<object> pimEntries)
        {
            // Walks the list in order and returns the first element of one of the four entry types
            // whose id equals pimEntryId; elements of any other runtime type are passed over. The
            // type test is GetType() equality, so an instance of a subclass of one of the four
            // types never matches. An empty list or an unmatched id returns null.
            foreach (object x in pimEntries)
            {
                if (x.GetType() == typeof(AddressEntry))
                {
                    AddressEntry y = (AddressEntry)x;
                    // AddressEntry exposes its id as EntryID, while the other three types use
                    // EntryId. String == is an ordinal, case-sensitive comparison, so ids
                    // differing only in case do not match, and a null pimEntryId matches an entry
                    // whose id is also null.
                    if (y.EntryID == pimEntryId)
                        return y;
                }
                else if (x.GetType() == typeof(CalendarEntry))
                {
                    CalendarEntry y = (CalendarEntry)x;
                    if (y.EntryId == pimEntryId)
                        return y;
                }
                else if (x.GetType() == typeof(NoteEntry))
                {
                    NoteEntry y = (NoteEntry)x;
                    if (y.EntryId == pimEntryId)
                        return y;
                }
                else if (x.GetType() == typeof(TasksEntry))
                {
                    TasksEntry y = (TasksEntry)x;
                    if (y.EntryId == pimEntryId)
                        return y;
                }
            }

            // Reached for an empty list and when no element of the four types carries the id.
            return null;
        }

        /// <summary>
        /// Gibt den entsprechenden Eintrag zur PimEntryId eines Eintrages aus den
        /// serverseitigen PIM-Daten zurück.
        /// </summary>
        /// <param name="pimEntryId">PimEntryId-Wert eines PIM-Eintrages</param>
        /// <param name="pimEntries">ArrayList der PIM-Einträge</param>
        /// <returns>PimEntry oder null</returns>
        private static PimEntry GetEntryOnPIMSide(string pimEntryId, Hashtable pimEntries)
        {
            // Hashtable.Contains tests keys only, so pimEntryId must be the exact key under which
            // the PIM entry was stored, and the match follows the key's Equals. A null key makes
            // Contains throw ArgumentNullException instead of returning null.
            if (pimEntries.Contains(pimEntryId))
            {
                // The indexer returns object, so the stored value is cast to PimEntry; a stored
                // value of an unrelated type would throw InvalidCastException here, and a stored
                // null comes back as null.
                return (PimEntry)pimEntries[pimEntryId];
            }
            // CheckSyncMode treats this null as the entry being gone on the PIM side.
            return null;
        }

        /// <summary>
        /// Gibt den entsprechenden Eintrag zu einer EntryId eines Eintrages aus den clientseitigen PIM-Daten zurück.
        /// </summary>
        /// <param name="serverEntryId">EntryId-Wert eines PIM-Eintrages</param>
        /// <param name="serverEntries">ArrayList der PIM-Einträge</param>
        /// <returns>PimEntry oder null</returns>
        private static PimEntry GetEntryOnServerSide(string serverEntryId, List<object> serverEntries)
        {
            // Same first-match search as the List<object> overload for the PIM side, applied to
            // server entries: exact runtime type, then the id property of that type, with the
            // first match winning.
            foreach (object x in serverEntries)
            {
                if (x.GetType() == typeof(AddressEntry))
                {
                    AddressEntry y = (AddressEntry)x;

                    // Ordinal, case-sensitive comparison of the server id; AddressEntry again uses
                    // EntryID where the others use EntryId.
                    if (y.EntryID == serverEntryId)
                        return y;
                }
                else if (x.GetType() == typeof(CalendarEntry))
                {
                    CalendarEntry y = (CalendarEntry)x;

                    if (y.EntryId == serverEntryId)
                        return y;
                }
                else if (x.GetType() == typeof(NoteEntry))
                {
                    NoteEntry y = (NoteEntry)x;

                    if (y.EntryId == serverEntryId)
                        return y;
                }
                else if (x.GetType() == typeof(TasksEntry))
                {
                    TasksEntry y = (TasksEntry)x;

                    if (y.EntryId == serverEntryId)
                        return y;
                }
            }
            // An empty list or no matching id of the four types gives null.
            return null;
        }

        /// <summary>
        /// Gibt den entsprechenden Eintrag zur EntryId eines Eintrages aus den
        /// clientseitigen PIM-Daten zurück.
        /// </summary>
        /// <param name="serverEntryId">ServerEntryId-Wert eines PIM-Eintrages</param>
        /// <param name="serverEntries">ArrayList der PIM-Einträge</param>
        /// <returns>PimEntry oder null</returns>
        private static PimEntry GetEntryOnServerSide(string serverEntryId, Hashtable serverEntries)
        {
            // Key lookup as in the PIM-side Hashtable overload; serverEntries must be keyed by
            // server entry id, which is how CheckSyncMode passes serverPIMEntries. A null id
            // throws ArgumentNullException from Contains.
            if (serverEntries.Contains(serverEntryId))
            {
                return (PimEntry)serverEntries[serverEntryId];
            }
            // CheckSyncMode treats this null as the entry being gone on the server side.
            return null;
        }

        /// <summary>
        /// Methode überprüft, zwischen PimEntries wo Synchronisiert werden soll
        /// </summary>
        /// <param name="serverPIMEntries">Detaillierte PimEntry - Informationen der Server-Einträge</param>
        /// <param name="outlookPIMEntries">Detaillierte PimEntry - Informationen der PIM-Einträge</param>
        /// <param name="login">Login des Benutzers</param>
        /// <param name="mode">Modus in welchem Synchronisiert werden soll</param>
        /// <param name="objectType">Objekt-Typ</param>
        /// <returns>Liste mit PimEntry zum synchronisieren</returns>
        public static List<SingleSyncObject> CheckSyncMode(Hashtable serverPIMEntries, Hashtable outlookPIMEntries, string login, int mode, SyncObjectType objectType)
        {
            // Items are appended in pass order and never removed. The order is: records matched on
            // only one side, then server entries without a record, then PIM entries without a
            // record, then records matched on both sides. Two stored records that share an id can
            // therefore produce two items for the same entry.
            List<SingleSyncObject> entrysToSyncList = new List<SingleSyncObject>();

            //In welchem Mode kann synchronisiert werden?
            string actualRight = PimEntry.CheckActualRight(login, objectType);

            // The XMLStore holds one SyncDataBaseEntry per pair of server and PIM ids, along with
            // the stored server and PIM modification times, ServerLogin and CreatedUserLogin.
            // Those records are the only link this method has between the two id spaces.
            XMLStore store = new XMLStore();

            //Übergebene Werte aus XML-Datei lesen

            List<SyncDataBaseEntry> singleFileList = store.ReadAllEntriesForObjectType(objectType);

            //Alle SyncDataEntrys in dem Format [Erstellt von[meine Daten eher oben]]
            singleFileList = XMLStore.SortDataBaseEntriesForLogin(login, singleFileList);

            //PimEntries zum vergleichen vorbereiten. Nur für den aktuellen Benutzer
            //die bereits syncronisiert wurden
            List<SyncDataBaseEntry> onlyIntersectedEntrys = new List<SyncDataBaseEntry>();
            // Server ids listed here are skipped in pass 2. An id is added when its record matched
            // both sides, or when the PIM copy was gone and the record's ServerLogin equals login.
            List<string> removedServerPIMEntryIds = new List<string>();
            // PIM ids listed here are skipped in pass 2. The list also stops pass 1 from queuing a
            // second WriteToServer for a PIM id that an earlier record already handled.
            List<string> removedOutlookPIMEntryIds = new List<string>();

            //Step 1: loop over all entries in XML-File

            foreach (SyncDataBaseEntry singleEntrySyncData in singleFileList)
            {
                //Is the first found SingleEntrySyncData entry on the server avaiable?
                if (serverPIMEntries.Contains(singleEntrySyncData.ServerEntryId))
                {
                    //Is the first found SingleEntrySyncData Entry in the PIM available?
                    if (outlookPIMEntries.Contains(singleEntrySyncData.PIMEntryId))
                    {
                        // Records present on both sides get no item yet; pass 3 decides their
                        // outcome by comparing modification times. A record whose ids are found on
                        // neither side produces no item in any pass.
                        onlyIntersectedEntrys.Add(singleEntrySyncData);
                        removedServerPIMEntryIds.Add(singleEntrySyncData.ServerEntryId);
                        removedOutlookPIMEntryIds.Add(singleEntrySyncData.PIMEntryId);
                    }
                    //Nein, das Element wurde im Smartphone gelöscht und muss auf dem Server gelöscht werden
                    else
                    {
                        // Only records whose ServerLogin equals login are handled here. For any
                        // other login no item is added and the server id is not listed in
                        // removedServerPIMEntryIds, so pass 2 treats that server entry as having
                        // no record and queues it as WriteToClient, or as WriteToServerManual for
                        // a same-named address.
                        if (singleEntrySyncData.ServerLogin == login)
                        {
                            //The entry was created on the server in the actual session and should be deleted now in the server.

                            SingleSyncObject singleSyncObject = new SingleSyncObject();
                            singleSyncObject.SyncObject = serverPIMEntries[singleEntrySyncData.ServerEntryId];

                            // Copies the requested objectType onto the item one for one. A
                            // SyncObjectType outside these four leaves ObjectType unset by this
                            // chain, so none of the type branches under the write right below
                            // would add the item.
                            if (objectType == SyncObjectType.AddressEntry)
                                singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                            else if (objectType == SyncObjectType.CalendarEntry)
                                singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                            else if (objectType == SyncObjectType.NotesEntry)
                                singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                            else if (objectType == SyncObjectType.TaskEntry)
                                singleSyncObject.ObjectType = SyncObjectType.TaskEntry;

                            // The item carries both ids and the record's ServerLogin, so whichever
                            // mode it ends with can be applied to either side.
                            singleSyncObject.ServerEntryId = singleEntrySyncData.ServerEntryId;
                            singleSyncObject.ServerLogin = singleEntrySyncData.ServerLogin;
                            // The PIM counterpart disappeared since the stored sync, so the
                            // starting outcome is deletion of the server copy. The rights check
                            // below may change it to WriteToPIM, which sends the server copy to
                            // the PIM instead.
                            singleSyncObject.ActualSyncMode = SyncMode.DeleteOnServer;
                            singleSyncObject.SyncObject = PimEntry.GetEntryOnServerSide(singleEntrySyncData.ServerEntryId, serverPIMEntries);
                            singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;
                            // The flag stays true when the mode is later switched to WriteToPIM,
                            // so the item still records that the PIM copy had been removed.
                            singleSyncObject.DeletedOnPIMBefore = true;

                            // Rights are matched by suffix only. A right ending in _admin always
                            // deletes. One ending in _write deletes only server entries created by
                            // the configured user name. Anything else, including the empty string
                            // CheckActualRight returns when no right matches, takes the final else
                            // and becomes WriteToPIM.
                            if (actualRight.EndsWith("_admin"))
                            {
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            else if (actualRight.EndsWith("_write"))
                            {
                                // The SyncObject is cast to the type named by ObjectType. The cast
                                // relies on serverPIMEntries holding entries of that type under
                                // this key.
                                if (singleSyncObject.ObjectType == SyncObjectType.AddressEntry)
                                {
                                    AddressEntry x = ((AddressEntry)singleSyncObject.SyncObject);

                                    // The creator is compared with
                                    // ConfigurationClass.WebweaverConfiguration.username, not with
                                    // the login parameter. A record handled under another member's
                                    // login is therefore judged by whether the configured user
                                    // created the server copy.
                                    if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        // The server copy belongs to someone else, so instead of
                                        // deleting it the item becomes WriteToPIM.
                                        singleSyncObject.ActualSyncMode = SyncMode.WriteToPIM;

                                        singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                }
                                else if (singleSyncObject.ObjectType == SyncObjectType.CalendarEntry)
                                {
                                    CalendarEntry x = ((CalendarEntry)singleSyncObject.SyncObject);

                                    if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.WriteToPIM;

                                        singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                }
                                else if (singleSyncObject.ObjectType == SyncObjectType.NotesEntry)
                                {
                                    NoteEntry x = ((NoteEntry)singleSyncObject.SyncObject);

                                    // Same creator test as for addresses; a note created by the
                                    // configured user name is deleted on the server, any other
                                    // note goes back to the PIM.
                                    if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.WriteToPIM;

                                        singleSyncObject.DeletedOnPIMBefore = true;

                                        singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                }
                                else if (singleSyncObject.ObjectType == SyncObjectType.TaskEntry)
                                {
                                    TasksEntry x = ((TasksEntry)singleSyncObject.SyncObject);

                                    if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.WriteToPIM;

                                        singleSyncObject.DeletedOnPIMBefore = true;

                                        singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                }
                            }
                            else
                            {
                                // Neither an admin nor a write right applies, so the server copy
                                // is kept and queued as WriteToPIM.
                                singleSyncObject.ActualSyncMode = SyncMode.WriteToPIM;

                                singleSyncObject.DeletedOnPIMBefore = true;

                                singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;

                                entrysToSyncList.Add(singleSyncObject);
                            }

                            // Listed after every rights outcome, so pass 2 never queues this
                            // server entry again as WriteToClient.
                            removedServerPIMEntryIds.Add(singleEntrySyncData.ServerEntryId);
                        }
                    }
                }
                else if (outlookPIMEntries.Contains(singleEntrySyncData.PIMEntryId))
                {
                    //If the actual user has created this entry on the server. So this entry should be deleted on the PIM
                    if (singleEntrySyncData.ServerLogin == login)
                    {
                        // The server copy is gone but the PIM copy is present. When the record's
                        // ServerLogin equals login, the PIM copy is deleted with no rights check.
                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                        singleSyncObject.SyncObject = outlookPIMEntries[singleEntrySyncData.PIMEntryId];

                        if (objectType == SyncObjectType.AddressEntry)
                            singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                        else if (objectType == SyncObjectType.CalendarEntry)
                            singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                        else if (objectType == SyncObjectType.NotesEntry)
                            singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                        else if (objectType == SyncObjectType.TaskEntry)
                            singleSyncObject.ObjectType = SyncObjectType.TaskEntry;

                        singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;
                        // DeleteOnPIM items carry only the PIM id; ServerEntryId and ServerLogin
                        // stay unset because no server entry exists.
                        singleSyncObject.ActualSyncMode = SyncMode.DeleteOnPIM;
                        entrysToSyncList.Add(singleSyncObject);
                        // Listing the PIM id keeps pass 2 from offering this entry to the server
                        // as new.
                        removedOutlookPIMEntryIds.Add(singleEntrySyncData.PIMEntryId);
                    }
                    else
                    {
                        // The record belongs to another login, so the PIM copy is offered to the
                        // server instead of being deleted.
                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                        // Skips a PIM id already handled by an earlier record in singleFileList.
                        // When two records point to one PIM entry, the order returned by
                        // SortDataBaseEntriesForLogin decides which record produces the item.
                        if (!removedOutlookPIMEntryIds.Contains(singleEntrySyncData.PIMEntryId))
                        {
                            singleSyncObject.SyncObject = outlookPIMEntries[singleEntrySyncData.PIMEntryId];

                            if (objectType == SyncObjectType.AddressEntry)
                                singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                            else if (objectType == SyncObjectType.CalendarEntry)
                                singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                            else if (objectType == SyncObjectType.NotesEntry)
                                singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                            else if (objectType == SyncObjectType.TaskEntry)
                                singleSyncObject.ObjectType = SyncObjectType.TaskEntry;

                            singleSyncObject.PIMEntryId = singleEntrySyncData.PIMEntryId;
                            // WriteToServer is the starting mode; the rights test below keeps it
                            // or changes it.
                            singleSyncObject.ActualSyncMode = SyncMode.WriteToServer;

                            // A write or admin right lets the PIM copy go to the server. Without
                            // one, the item is still queued but marked NotWriteableToServer.
                            if (actualRight.EndsWith("_write") || actualRight.EndsWith("_admin"))
                            {
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            else
                            {
                                singleSyncObject.ActualSyncMode = SyncMode.NotWriteableToServer;

                                entrysToSyncList.Add(singleSyncObject);
                            }

                            // Listed whatever the rights outcome, so pass 2 does not produce a
                            // second item for this PIM id.
                            removedOutlookPIMEntryIds.Add(singleEntrySyncData.PIMEntryId);
                        }
                    }
                }
            }

            //Step 2: loop over all entries on server, not found in XML-File - So this entries should be added to the PIM-Client - WriteToClient

            {
                //List off all created Entrys to server an client

                List<AddressEntry> lastAdressEntrys = new List<AddressEntry>();
                // Pass 2, server side. Keys are tested with ToString() but cast with (string)
                // further down, so serverPIMEntries must be keyed by strings or the cast throws
                // InvalidCastException. Items are appended in the Hashtable's enumeration order,
                // which is not defined.
                foreach (DictionaryEntry entry in serverPIMEntries)
                {
                    //If serverside entry not found in xml-File => Neuer Eintrag auf dem Server und soll synchronisiert werden
                    if (!removedServerPIMEntryIds.Contains(entry.Key.ToString()))
                    {
                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                        // isJustChanged marks a server address whose name also appears among the
                        // PIM addresses, which changes its mode from WriteToClient to
                        // WriteToServerManual.
                        bool isJustChanged = false;

                        if (objectType == SyncObjectType.AddressEntry)
                        {
                            // CheckForAddressNameInHashtable casts every value of
                            // outlookPIMEntries to AddressEntry, which holds here only because
                            // objectType is AddressEntry for this call. Each server address with a
                            // name match is remembered in lastAdressEntrys, so the PIM-side loop
                            // below can skip its counterpart.
                            if (PimEntry.CheckForAddressNameInHashtable((AddressEntry)entry.Value, outlookPIMEntries))
                            {
                                isJustChanged = true;
                                lastAdressEntrys.Add((AddressEntry)entry.Value);
                            }

                            singleSyncObject.SyncObject = (AddressEntry)entry.Value;
                            singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                        }
                        else if (objectType == SyncObjectType.CalendarEntry)
                        {
                            singleSyncObject.SyncObject = (CalendarEntry)entry.Value;
                            singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                        }
                        else if (objectType == SyncObjectType.NotesEntry)
                        {
                            singleSyncObject.SyncObject = (NoteEntry)entry.Value;
                            singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                        }
                        else if (objectType == SyncObjectType.TaskEntry)
                        {
                            singleSyncObject.SyncObject = (TasksEntry)entry.Value;
                            singleSyncObject.ObjectType = SyncObjectType.TaskEntry;
                        }

                        singleSyncObject.ServerEntryId = (string)entry.Key;
                        // No rights check applies in this loop: both WriteToClient and
                        // WriteToServerManual are queued whatever CheckActualRight returned.
                        singleSyncObject.ActualSyncMode = isJustChanged ? SyncMode.WriteToServerManual : SyncMode.WriteToClient;
                        // ServerLogin is set to the login parameter, since there is no stored
                        // record to take it from.
                        singleSyncObject.ServerLogin = login;

                        entrysToSyncList.Add(singleSyncObject);
                    }
                }
                //List off all entries on PIM, not found in xml-File
                //These entries were last time not synchronized with the server because of connection problems
                //These entries should be added to the server - WriteToServer
                foreach (DictionaryEntry entry in outlookPIMEntries)
                {
                    // Pass 2, PIM side: PIM entries not claimed in pass 1 have no stored record.
                    // The key is tested with ToString() and cast with (string) below, so
                    // outlookPIMEntries must also be keyed by strings.
                    if (!removedOutlookPIMEntryIds.Contains(entry.Key.ToString()))
                    {
                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                        bool previouslySyncronized = false;

                        if (objectType == SyncObjectType.AddressEntry)
                        {
                            // A PIM address whose FirstName and LastName equal those of a server
                            // address collected above is dropped, because the server side already
                            // queued WriteToServerManual for that name. Example: with no record, a
                            // server address and a PIM address both named FirstName "X", LastName
                            // "Y" give one WriteToServerManual item and none for the PIM copy.
                            if (CheckDoubleAddresses((AddressEntry)entry.Value, lastAdressEntrys))
                            {
                                previouslySyncronized = true;
                            }

                            singleSyncObject.SyncObject = ((AddressEntry)entry.Value);
                            singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                        }
                        else if (objectType == SyncObjectType.CalendarEntry)
                        {
                            singleSyncObject.SyncObject = ((CalendarEntry)entry.Value);
                            singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                        }
                        else if (objectType == SyncObjectType.NotesEntry)
                        {
                            singleSyncObject.SyncObject = ((NoteEntry)entry.Value);
                            singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                        }
                        else if (objectType == SyncObjectType.TaskEntry)
                        {
                            singleSyncObject.SyncObject = ((TasksEntry)entry.Value);
                            singleSyncObject.ObjectType = SyncObjectType.TaskEntry;
                        }

                        // Only the PIM id is set; ServerEntryId stays empty because no server
                        // entry is linked yet.
                        singleSyncObject.PIMEntryId = (string)entry.Key;
                        singleSyncObject.ActualSyncMode = SyncMode.WriteToServer;
                        singleSyncObject.ServerLogin = login;

                        // A skipped PIM address gets no item at all in this run.
                        if (!previouslySyncronized)
                        {
                            // Same rights split as pass 1: a write or admin right keeps
                            // WriteToServer, anything else queues the item as
                            // NotWriteableToServer.
                            if (actualRight.EndsWith("_write") || actualRight.EndsWith("_admin"))
                            {
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            else
                            {
                                singleSyncObject.ActualSyncMode = SyncMode.NotWriteableToServer;

                                entrysToSyncList.Add(singleSyncObject);
                            }
                        }
                    }
                }
            }

            //Step 3: Loop over all intersected entries

            foreach (SyncDataBaseEntry syncData in onlyIntersectedEntrys)
            {
                // Pass 3 covers records whose ids exist on both sides. Address, calendar and note
                // records are evaluated only when CreatedUserLogin contains the configured user
                // name, and a record failing the test yields no item. Contains is a substring
                // test, so a user name that forms part of a longer CreatedUserLogin also passes.
                if (syncData.CreatedUserLogin.Contains(ConfigurationClass.WebweaverConfiguration.username))
                {
                    #region Adressen

                    // Every lookup in this pass goes through the Hashtable overloads, which means
                    // a key lookup by the stored id. The result is then cast to the record's own
                    // type.
                    if (syncData.SyncItemType == SyncObjectType.AddressEntry)
                    {
                        // A server lookup of null counts as deletion on the server, and the PIM
                        // copy is then deleted with no rights check.
                        if ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)) == null)
                        {
                            #region Eintrag wurde auf dem Server gelöscht - es wurde gemerkt welche Einträge bereits syncronisiert wurden
                            SingleSyncObject singleSyncObject = new SingleSyncObject();
                            singleSyncObject.ActualSyncMode = SyncMode.DeleteOnPIM;
                            singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                            // The PIM entry must be present here, because EntryID is read from it
                            // on the next line without a null check.
                            singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                            singleSyncObject.PIMEntryId = ((AddressEntry)(singleSyncObject.SyncObject)).EntryID;
                            entrysToSyncList.Add(singleSyncObject);
                            #endregion
                        }
                        else if ((AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries)) == null)
                        {
                            #region Eintrag wurde auf dem Client gelöscht, soll jetzt vom Server gelöscht werden
                            SingleSyncObject singleSyncObject = new SingleSyncObject();
                            // The PIM lookup gave null, so the server copy is to be deleted,
                            // subject to rights.
                            singleSyncObject.ActualSyncMode = SyncMode.DeleteOnServer;
                            singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                            singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                            // ServerEntryId is read from the server entry itself, not from the
                            // stored record.
                            singleSyncObject.ServerEntryId = ((AddressEntry)(singleSyncObject.SyncObject)).EntryID;

                            // admin deletes; write deletes only server entries created by the
                            // configured user name. In all other cases, unlike pass 1, a refused
                            // deletion is marked NotEarsableOnServer rather than WriteToPIM.
                            if (actualRight.EndsWith("_admin"))
                            {
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            else if (actualRight.EndsWith("_write"))
                            {
                                if (singleSyncObject.ObjectType == SyncObjectType.AddressEntry)
                                {
                                    AddressEntry x = ((AddressEntry)singleSyncObject.SyncObject);

                                    // Same creator test as in pass 1, against the configured user
                                    // name rather than the login parameter.
                                    if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                }
                            }
                            else
                            {
                                // No admin or write right, so the deletion is refused and the item
                                // is kept as NotEarsableOnServer.
                                singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                                entrysToSyncList.Add(singleSyncObject);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Zeitverlgich der Timestamps im XML mit den echten PIM- und Serverdaten
                            // clientDifference is the PIM copy's current modification time minus
                            // the PIM time stored in the record. Example: a stored time T and a
                            // current time of T + 5 s give 5 s, above the 2 s tolerance, so the
                            // PIM copy counts as changed. T + 1 s, or any earlier time, counts as
                            // unchanged and goes to the server-only test.
                            TimeSpan clientDifference = ((AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(syncData.PIMModificationTime);
                            if (clientDifference.TotalSeconds > 2)
                            {
                                #region Der Client wurde geändert
                                // A positive value means the PIM copy is newer than the server
                                // copy. In that case, or when the server copy is not more than 2 s
                                // past the one of the last sync (unchanged, whatever time the PC's
                                // clock gave the PIM edit), the PIM version is pushed to the
                                // server, subject to rights.
                                TimeSpan serverDifference = ((AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date);
                                // Equal timestamps (0 s) of a server copy that changed too are not
                                // positive, so they fall to the else branch, where the server wins.
                                if (serverDifference.TotalSeconds > 0 || ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime).TotalSeconds <= 2)
                                {
                                    #region Der Server wurde nicht geändert oder ist älter
                                    // OverrideOnServer with the PIM copy is the starting outcome;
                                    // the rights checks below can reverse it.
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnServer;
                                    singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                    singleSyncObject.PIMEntryId = ((AddressEntry)(singleSyncObject.SyncObject)).EntryID;
                                    singleSyncObject.ServerEntryId = ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryID;
                                    singleSyncObject.ObjectType = SyncObjectType.AddressEntry;


                                    // write pushes the PIM copy only over a server entry created
                                    // by the configured user name; admin always pushes; anything
                                    // else makes the server copy override the PIM. Here the write
                                    // test comes before the admin test, the reverse of the
                                    // calendar, note and task branches. Since one suffix excludes
                                    // the other, the order does not change the outcome.
                                    if (actualRight.EndsWith("_write"))
                                    {
                                        if (singleSyncObject.ObjectType == SyncObjectType.AddressEntry)
                                        {
                                            AddressEntry x = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));

                                            if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                            {
                                                entrysToSyncList.Add(singleSyncObject);
                                            }
                                            else
                                            {
                                                // The PIM edit is not sent. The item now carries the
                                                // server copy as OverrideOnPIM with
                                                // NotDeleteableOnServer set, while PIMEntryId and
                                                // ServerEntryId still name both sides.
                                                singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                                singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));

                                                singleSyncObject.NotDeleteableOnServer = true;

                                                entrysToSyncList.Add(singleSyncObject);
                                            }
                                        }
                                    }
                                    else if (actualRight.EndsWith("_admin"))
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        //the PIM-Entry is younger than the server-entry
                                        singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                        // Same reversal as the not-creator case under the write
                                        // right.
                                        singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));

                                        singleSyncObject.NotDeleteableOnServer = true;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region Server wurde auch geändert
                                    // Reached when the server copy moved more than 2 s past its
                                    // stored time and the PIM copy is not later than it. The
                                    // server copy then overrides the PIM with no rights check.
                                    // Example: stored server time S, server now S + 10 s, PIM now
                                    // S + 8 s gives serverDifference −2 s, so the server wins.
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                    singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                                    singleSyncObject.PIMEntryId = ((AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryID;
                                    singleSyncObject.ServerEntryId = ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryID;
                                    singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                    entrysToSyncList.Add(singleSyncObject);
                                    #endregion
                                }
                                #endregion
                            }
                            else
                            {
                                // The PIM copy is unchanged within the tolerance, so only the
                                // server copy's drift since its stored time is tested.
                                TimeSpan serverDifference = ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                                // A drift in the half-open range from 0 up to 2 s means unchanged
                                // and gives a NothingToDo item. A drift of exactly 2 s, or a
                                // negative one, matches neither this test nor the > 2 test below,
                                // so the record yields no item in this run.
                                if (serverDifference.TotalSeconds < 2 && serverDifference.TotalSeconds >= 0)
                                {
                                    #region Der Server wurde nicht geändert
                                    // NothingToDo items are still added, carrying both ids and the
                                    // server copy.
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.NothingToDo;
                                    singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                                    singleSyncObject.PIMEntryId = ((AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryID;
                                    singleSyncObject.ServerEntryId = ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryID;
                                    singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                    entrysToSyncList.Add(singleSyncObject);
                                    #endregion
                                }
                                else if (serverDifference.TotalSeconds > 2)
                                {
                                    #region Der Server wurde geändert
                                    // Only the server changed, so its copy replaces the PIM copy.
                                    // It is weighed against the server time of the last sync, not
                                    // against the PIM copy's time: that comes from the PIM's clock
                                    // and the last sync's own write, and a newer server edit can
                                    // carry an earlier time.
                                    TimeSpan clientServerDifference = ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                                    // The server copy leads the one of the last sync by more than
                                    // 2 s, so it overwrites the PIM.
                                    if (clientServerDifference.TotalSeconds > 2)
                                    {
                                        #region Konflikt: Beide Einträge wurden zwischenzeitlich geändert => Server gewinnt immer
                                        // Reached when only the server copy changed by more than 2
                                        // s; it overrides the PIM with no rights check.
                                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                                        singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                        singleSyncObject.ObjectType = SyncObjectType.AddressEntry;
                                        singleSyncObject.PIMEntryId = ((AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryID;
                                        singleSyncObject.ServerEntryId = ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryID;
                                        singleSyncObject.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                        entrysToSyncList.Add(singleSyncObject);
                                        #endregion
                                    }
                                    else
                                    {
                                        SingleSyncObject singleSyncObject2 = new SingleSyncObject();
                                        // The PIM copy is offered to the server, subject to the
                                        // same creator and rights rules as above.
                                        singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnServer;
                                        singleSyncObject2.SyncObject = (AddressEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                        singleSyncObject2.PIMEntryId = ((AddressEntry)(singleSyncObject2.SyncObject)).EntryID;
                                        singleSyncObject2.ServerEntryId = ((AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryID;
                                        singleSyncObject2.ObjectType = SyncObjectType.AddressEntry;


                                        if (actualRight.EndsWith("_write"))
                                        {
                                            if (singleSyncObject2.ObjectType == SyncObjectType.AddressEntry)
                                            {

                                                AddressEntry x = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));

                                                if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                                {
                                                    entrysToSyncList.Add(singleSyncObject2);
                                                }
                                                else
                                                {
                                                    singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                                    singleSyncObject2.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));

                                                    singleSyncObject2.NotDeleteableOnServer = true;

                                                    entrysToSyncList.Add(singleSyncObject2);
                                                }
                                            }
                                        }
                                        else if (actualRight.EndsWith("_admin"))
                                        {
                                            entrysToSyncList.Add(singleSyncObject2);
                                        }
                                        else
                                        {
                                            singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                            singleSyncObject2.SyncObject = (AddressEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));

                                            singleSyncObject2.NotDeleteableOnServer = true;

                                            entrysToSyncList.Add(singleSyncObject2);
                                        }
                                    }
                                    #endregion
                                }
                            }
                            #endregion
                        }
                    }

                    #endregion

                    #region Termine
                    // Calendar records follow the address logic. They use EntryId instead of
                    // EntryID, wrap the server-deleted case in try/catch, and test the admin right
                    // before the write right.
                    if (syncData.SyncItemType == SyncObjectType.CalendarEntry)
                    {
                        // A null server lookup counts as deletion on the server, and the PIM copy
                        // is deleted with no rights check.
                        if ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)) == null)
                        {
                            #region Eintrag wurde auf dem Server gelöscht - es wurde gemerkt welche Einträge bereits syncronisiert wurden
                            SingleSyncObject singleSyncObject = new SingleSyncObject();
                            singleSyncObject.ActualSyncMode = SyncMode.DeleteOnPIM;
                            singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                            // If anything in this block throws, such as reading EntryId after a
                            // null PIM lookup, the exception is swallowed and no item is added for
                            // the record.
                            try
                            {
                                singleSyncObject.SyncObject = (CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                singleSyncObject.PIMEntryId = ((CalendarEntry)(singleSyncObject.SyncObject)).EntryId;
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            catch (Exception)
                            {
                            }
                            #endregion
                        }
                        else if ((CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries)) == null)
                        {
                            #region Eintrag wurde auf dem Client gelöscht, soll jetzt vom Server gelöscht werden
                            // The PIM copy is gone, so the server copy is to be deleted, subject
                            // to the rights rule below.
                            SingleSyncObject singleSyncObject = new SingleSyncObject();
                            singleSyncObject.ActualSyncMode = SyncMode.DeleteOnServer;
                            singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                            singleSyncObject.SyncObject = (CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                            singleSyncObject.ServerEntryId = ((CalendarEntry)(singleSyncObject.SyncObject)).EntryId;

                            // admin deletes; write deletes only calendar entries created by the
                            // configured user name; all other cases become NotEarsableOnServer.
                            if (actualRight.EndsWith("_admin"))
                            {
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            else if (actualRight.EndsWith("_write"))
                            {
                                if (singleSyncObject.ObjectType == SyncObjectType.CalendarEntry)
                                {
                                    CalendarEntry x = ((CalendarEntry)singleSyncObject.SyncObject);

                                    if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                }
                            }
                            else
                            {
                                singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                                entrysToSyncList.Add(singleSyncObject);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Zeitverlgich der Timestamps im XML mit den echten PIM- und Serverdaten
                            // Same 2 s tolerance as for addresses: the PIM copy counts as changed
                            // only if its modification time is more than 2 s past the stored PIM
                            // time.
                            TimeSpan clientDifference = ((CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(syncData.PIMModificationTime);
                            if (clientDifference.TotalSeconds > 2)
                            {
                                #region Der Client wurde geändert
                                TimeSpan serverDifference = ((CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date);
                                // The PIM copy is pushed when it is strictly later than the server
                                // copy, or when the server copy moved at most 2 s past its stored
                                // time. Example: a stored server time S and a server time of S + 1
                                // s satisfy the second test, so the PIM copy is pushed whatever
                                // the first test gives.
                                if (serverDifference.TotalSeconds > 0 || ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime).TotalSeconds <= 2)
                                {
                                    #region Der Server wurde nicht geändert oder ist älter
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnServer;
                                    singleSyncObject.SyncObject = (CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                    singleSyncObject.PIMEntryId = ((CalendarEntry)(singleSyncObject.SyncObject)).EntryId;
                                    singleSyncObject.ServerEntryId = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;


                                    // admin pushes the PIM copy; write pushes it only over a
                                    // server entry created by the configured user name; anything
                                    // else lets the server copy override the PIM, with
                                    // NotDeleteableOnServer set.
                                    if (actualRight.EndsWith("_admin"))
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else if (actualRight.EndsWith("_write"))
                                    {
                                        if (singleSyncObject.ObjectType == SyncObjectType.CalendarEntry)
                                        {
                                            CalendarEntry x = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                            if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                            {
                                                entrysToSyncList.Add(singleSyncObject);
                                            }
                                            else
                                            {
                                                // A write right does not cover another user's server
                                                // entry, so the item is reversed to carry the server
                                                // copy to the PIM.
                                                singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                                singleSyncObject.SyncObject = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                                singleSyncObject.NotDeleteableOnServer = true;

                                                entrysToSyncList.Add(singleSyncObject);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                        singleSyncObject.SyncObject = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                        singleSyncObject.NotDeleteableOnServer = true;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region Server wurde auch geändert
                                    // The server copy also moved more than 2 s and the PIM copy is
                                    // not later than it, so the server wins with no rights check.
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                    singleSyncObject.SyncObject = (CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                    singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                                    singleSyncObject.PIMEntryId = ((CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                    singleSyncObject.ServerEntryId = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    entrysToSyncList.Add(singleSyncObject);
                                    #endregion
                                }
                                #endregion
                            }
                            else
                            {
                                // The PIM copy is unchanged within 2 s, so the outcome depends
                                // only on the server copy's drift since its stored time.
                                TimeSpan serverDifference = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                                // Same window as for addresses: a drift from 0 up to but excluding
                                // 2 s gives NothingToDo, while exactly 2 s or a negative drift
                                // adds no item.
                                if (serverDifference.TotalSeconds < 2 && serverDifference.TotalSeconds >= 0)
                                {
                                    #region Der Server wurde nicht geändert
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.NothingToDo;
                                    singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                                    singleSyncObject.PIMEntryId = ((CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                    singleSyncObject.ServerEntryId = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    singleSyncObject.SyncObject = (CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                    entrysToSyncList.Add(singleSyncObject);
                                    #endregion
                                }
                                else if (serverDifference.TotalSeconds > 2)
                                {
                                    #region Der Server wurde geändert
                                    TimeSpan clientServerDifference = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                                    if (clientServerDifference.TotalSeconds > 2)
                                    {
                                        #region Konflikt: Beide Einträge wurden zwischenzeitlich geändert => Server gewinnt immer
                                        // The server copy moved more than 2 s, so it overrides the
                                        // PIM copy with no rights check.
                                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                                        singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                        singleSyncObject.ObjectType = SyncObjectType.CalendarEntry;
                                        singleSyncObject.PIMEntryId = ((CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                        singleSyncObject.ServerEntryId = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                        singleSyncObject.SyncObject = (CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                        entrysToSyncList.Add(singleSyncObject);
                                        #endregion
                                    }
                                    else
                                    {
                                        SingleSyncObject singleSyncObject2 = new SingleSyncObject();
                                        singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnServer;
                                        singleSyncObject2.SyncObject = (CalendarEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                        singleSyncObject2.PIMEntryId = ((CalendarEntry)(singleSyncObject2.SyncObject)).EntryId;
                                        singleSyncObject2.ServerEntryId = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                        singleSyncObject2.ObjectType = SyncObjectType.CalendarEntry;


                                        if (actualRight.EndsWith("_admin"))
                                        {
                                            entrysToSyncList.Add(singleSyncObject2);
                                        }
                                        else if (actualRight.EndsWith("_write"))
                                        {
                                            if (singleSyncObject2.ObjectType == SyncObjectType.CalendarEntry)
                                            {
                                                CalendarEntry x = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                                if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                                {
                                                    entrysToSyncList.Add(singleSyncObject2);
                                                }
                                                else
                                                {
                                                    singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                                    singleSyncObject2.SyncObject = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                                    singleSyncObject2.NotDeleteableOnServer = true;

                                                    entrysToSyncList.Add(singleSyncObject2);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                            singleSyncObject2.SyncObject = ((CalendarEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                            singleSyncObject2.NotDeleteableOnServer = true;

                                            entrysToSyncList.Add(singleSyncObject2);
                                        }
                                    }
                                    #endregion
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion

                    #region Notizen
                    // Note records repeat the calendar logic with NoteEntry and its EntryId
                    // property.
                    if (syncData.SyncItemType == SyncObjectType.NotesEntry)
                    {
                        // A null server lookup counts as deletion on the server, and the PIM copy
                        // is deleted with no rights check.
                        if ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)) == null)
                        {
                            #region Eintrag wurde auf dem Server gelöscht - es wurde gemerkt welche Einträge bereits syncronisiert wurden
                            SingleSyncObject singleSyncObject = new SingleSyncObject();
                            singleSyncObject.ActualSyncMode = SyncMode.DeleteOnPIM;
                            singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                            // As with calendar entries, an exception here, for example from a null
                            // PIM lookup, discards the DeleteOnPIM item without a trace.
                            try
                            {
                                singleSyncObject.SyncObject = (NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                singleSyncObject.PIMEntryId = ((NoteEntry)(singleSyncObject.SyncObject)).EntryId;
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            catch (Exception)
                            {
                            }

                            #endregion
                        }
                        else if ((NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries)) == null)
                        {
                            #region Eintrag wurde auf dem Client gelöscht, soll jetzt vom Server gelöscht werden
                            // The PIM copy is gone, so the note is to be deleted on the server,
                            // subject to rights.
                            SingleSyncObject singleSyncObject = new SingleSyncObject();
                            singleSyncObject.ActualSyncMode = SyncMode.DeleteOnServer;
                            singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                            singleSyncObject.SyncObject = (NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                            singleSyncObject.ServerEntryId = ((NoteEntry)(singleSyncObject.SyncObject)).EntryId;

                            // admin deletes; write deletes only notes created by the configured
                            // user name; all other cases become NotEarsableOnServer.
                            if (actualRight.EndsWith("_admin"))
                            {
                                entrysToSyncList.Add(singleSyncObject);
                            }
                            else if (actualRight.EndsWith("_write"))
                            {
                                if (singleSyncObject.ObjectType == SyncObjectType.NotesEntry)
                                {
                                    NoteEntry x = ((NoteEntry)singleSyncObject.SyncObject);

                                    if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                }
                            }
                            else
                            {
                                singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                                entrysToSyncList.Add(singleSyncObject);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Zeitverlgich der Timestamps im XML mit den echten PIM- und Serverdaten
                            // Notes follow the same timestamp thresholds: more than 2 s for a
                            // client change, and a strictly positive difference for the PIM copy
                            // to beat a server copy that changed too.
                            TimeSpan clientDifference = ((NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(syncData.PIMModificationTime);
                            if (clientDifference.TotalSeconds > 2)
                            {
                                #region Der Client wurde geändert
                                // Example: stored PIM time P with the PIM now at P + 30 s, and the
                                // server still at its stored time S. The PIM copy changed and the
                                // server copy did not, so an OverrideOnServer item is built and
                                // then filtered by rights.
                                TimeSpan serverDifference = ((NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date);
                                if (serverDifference.TotalSeconds > 0 || ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime).TotalSeconds <= 2)
                                {
                                    #region Der Server wurde nicht geändert oder ist älter
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnServer;
                                    singleSyncObject.SyncObject = (NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                    singleSyncObject.PIMEntryId = ((NoteEntry)(singleSyncObject.SyncObject)).EntryId;
                                    singleSyncObject.ServerEntryId = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    singleSyncObject.ObjectType = SyncObjectType.NotesEntry;

                                    // admin pushes the PIM note; write pushes it only over a
                                    // server note created by the configured user name; anything
                                    // else sends the server note to the PIM with
                                    // NotDeleteableOnServer set.
                                    if (actualRight.EndsWith("_admin"))
                                    {
                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    else if (actualRight.EndsWith("_write"))
                                    {
                                        if (singleSyncObject.ObjectType == SyncObjectType.NotesEntry)
                                        {
                                            NoteEntry x = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                            if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                            {
                                                entrysToSyncList.Add(singleSyncObject);
                                            }
                                            else
                                            {
                                                // A write right over another user's note is not
                                                // enough, so the server note overrides the PIM copy.
                                                singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                                singleSyncObject.SyncObject = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                                singleSyncObject.NotDeleteableOnServer = true;

                                                entrysToSyncList.Add(singleSyncObject);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                        singleSyncObject.SyncObject = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                        singleSyncObject.NotDeleteableOnServer = true;

                                        entrysToSyncList.Add(singleSyncObject);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region Server wurde auch geändert
                                    // Both notes changed and the PIM copy is not later than the
                                    // server copy, so the server copy wins with no rights check.
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                    singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                                    singleSyncObject.PIMEntryId = ((NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                    singleSyncObject.ServerEntryId = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    singleSyncObject.SyncObject = (NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                    entrysToSyncList.Add(singleSyncObject);
                                    #endregion
                                }
                                #endregion
                            }
                            else
                            {
                                // The PIM note is unchanged, so only the server note's drift since
                                // its stored time decides.
                                TimeSpan serverDifference = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                                // A drift from 0 up to but excluding 2 s gives NothingToDo;
                                // exactly 2 s or a negative drift adds no item for this record.
                                if (serverDifference.TotalSeconds < 2 && serverDifference.TotalSeconds >= 0)
                                {
                                    #region Der Server wurde nicht geändert
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.NothingToDo;
                                    singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                                    singleSyncObject.PIMEntryId = ((NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                    singleSyncObject.ServerEntryId = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    singleSyncObject.SyncObject = (NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                    entrysToSyncList.Add(singleSyncObject);
                                    #endregion
                                }
                                else if (serverDifference.TotalSeconds > 2)
                                {
                                    #region Der Server wurde geändert
                                    TimeSpan clientServerDifference = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                                    if (clientServerDifference.TotalSeconds > 2)
                                    {
                                        #region Konflikt: Beide Einträge wurden zwischenzeitlich geändert => Server gewinnt immer
                                        // The server note moved more than 2 s and overrides the
                                        // PIM copy with no rights check.
                                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                                        singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                        singleSyncObject.ObjectType = SyncObjectType.NotesEntry;
                                        singleSyncObject.PIMEntryId = ((NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                        singleSyncObject.ServerEntryId = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                        singleSyncObject.SyncObject = (NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                        entrysToSyncList.Add(singleSyncObject);
                                        #endregion
                                    }
                                    else
                                    {
                                        SingleSyncObject singleSyncObject2 = new SingleSyncObject();
                                        singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnServer;
                                        singleSyncObject2.SyncObject = (NoteEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                        singleSyncObject2.PIMEntryId = ((NoteEntry)(singleSyncObject2.SyncObject)).EntryId;
                                        singleSyncObject2.ServerEntryId = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                        singleSyncObject2.ObjectType = SyncObjectType.NotesEntry;

                                        if (actualRight.EndsWith("_admin"))
                                        {
                                            entrysToSyncList.Add(singleSyncObject2);
                                        }
                                        else if (actualRight.EndsWith("_write"))
                                        {
                                            if (singleSyncObject2.ObjectType == SyncObjectType.NotesEntry)
                                            {
                                                NoteEntry x = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                                if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                                {
                                                    entrysToSyncList.Add(singleSyncObject2);
                                                }
                                                else
                                                {
                                                    singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                                    singleSyncObject2.SyncObject = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                                    singleSyncObject2.NotDeleteableOnServer = true;

                                                    entrysToSyncList.Add(singleSyncObject2);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                            singleSyncObject2.SyncObject = ((NoteEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                            singleSyncObject2.NotDeleteableOnServer = true;

                                            entrysToSyncList.Add(singleSyncObject2);
                                        }
                                    }
                                    #endregion
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion
                }

                #region Todos
                // This region sits outside the CreatedUserLogin test above, so every intersected
                // record of type TaskEntry is evaluated here, whoever created it. The logic
                // otherwise matches the calendar and note branches.
                if (syncData.SyncItemType == SyncObjectType.TaskEntry)
                {
                    // A null server lookup counts as deletion on the server, and the PIM task is
                    // deleted with no rights check.
                    if ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)) == null)
                    {
                        #region Eintrag wurde auf dem Server gelöscht - es wurde gemerkt welche Einträge bereits syncronisiert wurden
                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                        singleSyncObject.ActualSyncMode = SyncMode.DeleteOnPIM;
                        singleSyncObject.ObjectType = SyncObjectType.TaskEntry;
                        // Any exception in this block, such as reading EntryId after a null PIM
                        // lookup, is swallowed and the record yields no item.
                        try
                        {
                            singleSyncObject.SyncObject = (TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                            singleSyncObject.PIMEntryId = ((TasksEntry)(singleSyncObject.SyncObject)).EntryId;
                            entrysToSyncList.Add(singleSyncObject);
                        }
                        catch (Exception)
                        {
                        }
                        #endregion
                    }
                    else if ((TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries)) == null)
                    {
                        #region Eintrag wurde auf dem Client gelöscht, soll jetzt vom Server gelöscht werden
                        // The PIM task is gone, so the server task is to be deleted, subject to
                        // rights.
                        SingleSyncObject singleSyncObject = new SingleSyncObject();
                        singleSyncObject.ActualSyncMode = SyncMode.DeleteOnServer;
                        singleSyncObject.ObjectType = SyncObjectType.TaskEntry;
                        singleSyncObject.SyncObject = (TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                        singleSyncObject.ServerEntryId = ((TasksEntry)(singleSyncObject.SyncObject)).EntryId;

                        // admin deletes; write deletes only tasks created by the configured user
                        // name; all other cases become NotEarsableOnServer.
                        if (actualRight.EndsWith("_admin"))
                        {
                            entrysToSyncList.Add(singleSyncObject);
                        }
                        else if (actualRight.EndsWith("_write"))
                        {
                            if (singleSyncObject.ObjectType == SyncObjectType.TaskEntry)
                            {
                                TasksEntry x = ((TasksEntry)singleSyncObject.SyncObject);

                                if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                {
                                    entrysToSyncList.Add(singleSyncObject);
                                }
                                else
                                {
                                    singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                                    entrysToSyncList.Add(singleSyncObject);
                                }
                            }
                        }
                        else
                        {
                            singleSyncObject.ActualSyncMode = SyncMode.NotEarsableOnServer;

                            entrysToSyncList.Add(singleSyncObject);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Zeitverlgich der Timestamps im XML mit den echten PIM- und Serverdaten
                        // The PIM task counts as changed only if its modification time is more
                        // than 2 s past the stored PIM time.
                        TimeSpan clientDifference = ((TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(syncData.PIMModificationTime);
                        if (clientDifference.TotalSeconds > 2)
                        {
                            #region Der Client wurde geändert
                            TimeSpan serverDifference = ((TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).ModifiedData.Date.Subtract(((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date);
                            // The PIM task is pushed when it is strictly later than the server
                            // task, or when the server task moved at most 2 s past its stored
                            // time. Otherwise the server task wins.
                            if (serverDifference.TotalSeconds > 0 || ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime).TotalSeconds <= 2)
                            {
                                #region Der Server wurde nicht geändert oder ist älter
                                SingleSyncObject singleSyncObject = new SingleSyncObject();
                                singleSyncObject.ActualSyncMode = SyncMode.OverrideOnServer;
                                singleSyncObject.SyncObject = (TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                singleSyncObject.PIMEntryId = ((TasksEntry)(singleSyncObject.SyncObject)).EntryId;
                                singleSyncObject.ServerEntryId = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                singleSyncObject.ObjectType = SyncObjectType.TaskEntry;

                                // admin pushes; write pushes only over a server task created by
                                // the configured user name; anything else sends the server task to
                                // the PIM with NotDeleteableOnServer set.
                                if (actualRight.EndsWith("_admin"))
                                {
                                    entrysToSyncList.Add(singleSyncObject);
                                }
                                else if (actualRight.EndsWith("_write"))
                                {
                                    if (singleSyncObject.ObjectType == SyncObjectType.TaskEntry)
                                    {
                                        TasksEntry x = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                        if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                        {
                                            entrysToSyncList.Add(singleSyncObject);
                                        }
                                        else
                                        {
                                            // A write right over another user's task is not
                                            // enough, so the direction is reversed.
                                            singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                            singleSyncObject.SyncObject = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                            singleSyncObject.NotDeleteableOnServer = true;

                                            entrysToSyncList.Add(singleSyncObject);
                                        }
                                    }
                                }
                                else
                                {
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;

                                    singleSyncObject.SyncObject = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                    singleSyncObject.NotDeleteableOnServer = true;

                                    entrysToSyncList.Add(singleSyncObject);
                                }
                                #endregion
                            }
                            else
                            {
                                #region Server wurde auch geändert
                                // Both tasks changed and the PIM copy is not later, so the server
                                // copy overrides the PIM with no rights check.
                                SingleSyncObject singleSyncObject = new SingleSyncObject();
                                singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                singleSyncObject.ObjectType = SyncObjectType.TaskEntry;
                                singleSyncObject.PIMEntryId = ((TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                singleSyncObject.ServerEntryId = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                singleSyncObject.SyncObject = (TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                entrysToSyncList.Add(singleSyncObject);
                                #endregion
                            }
                            #endregion
                        }
                        else
                        {
                            // The PIM task is unchanged within 2 s, so the server task's drift
                            // since its stored time decides.
                            TimeSpan serverDifference = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                            // A drift from 0 up to but excluding 2 s gives NothingToDo; exactly 2
                            // s or a negative drift adds no item.
                            if (serverDifference.TotalSeconds < 2 && serverDifference.TotalSeconds >= 0)
                            {
                                #region Der Server wurde nicht geändert
                                SingleSyncObject singleSyncObject = new SingleSyncObject();
                                singleSyncObject.ActualSyncMode = SyncMode.NothingToDo;
                                singleSyncObject.ObjectType = SyncObjectType.TaskEntry;
                                singleSyncObject.PIMEntryId = ((TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                singleSyncObject.ServerEntryId = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                singleSyncObject.SyncObject = (TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                entrysToSyncList.Add(singleSyncObject);
                                #endregion
                            }
                            else if (serverDifference.TotalSeconds > 2)
                            {
                                #region Der Server wurde geändert
                                TimeSpan clientServerDifference = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).ModifiedData.Date.Subtract(syncData.ServerModificationTime);
                                if (clientServerDifference.TotalSeconds > 2)
                                {
                                    #region Konflikt: Beide Einträge wurden zwischenzeitlich geändert => Server gewinnt immer
                                    // The server task moved more than 2 s and overrides the PIM
                                    // copy with no rights check.
                                    SingleSyncObject singleSyncObject = new SingleSyncObject();
                                    singleSyncObject.ActualSyncMode = SyncMode.OverrideOnPIM;
                                    singleSyncObject.ObjectType = SyncObjectType.TaskEntry;
                                    singleSyncObject.PIMEntryId = ((TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries))).EntryId;
                                    singleSyncObject.ServerEntryId = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    singleSyncObject.SyncObject = (TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries));
                                    entrysToSyncList.Add(singleSyncObject);
                                    #endregion
                                }
                                else
                                {
                                    SingleSyncObject singleSyncObject2 = new SingleSyncObject();
                                    singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnServer;
                                    singleSyncObject2.SyncObject = (TasksEntry)(PimEntry.GetEntryOnPIMSide(syncData.PIMEntryId, outlookPIMEntries));
                                    singleSyncObject2.PIMEntryId = ((TasksEntry)(singleSyncObject2.SyncObject)).EntryId;
                                    singleSyncObject2.ServerEntryId = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries))).EntryId;
                                    singleSyncObject2.ObjectType = SyncObjectType.TaskEntry;

                                    if (actualRight.EndsWith("_admin"))
                                    {
                                        entrysToSyncList.Add(singleSyncObject2);
                                    }
                                    else if (actualRight.EndsWith("_write"))
                                    {
                                        if (singleSyncObject2.ObjectType == SyncObjectType.TaskEntry)
                                        {
                                            TasksEntry x = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                            if (x.CreatedData.Login == ConfigurationClass.WebweaverConfiguration.username)
                                            {
                                                entrysToSyncList.Add(singleSyncObject2);
                                            }
                                            else
                                            {
                                                singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                                singleSyncObject2.SyncObject = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                                singleSyncObject2.NotDeleteableOnServer = true;

                                                entrysToSyncList.Add(singleSyncObject2);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        singleSyncObject2.ActualSyncMode = SyncMode.OverrideOnPIM;

                                        singleSyncObject2.SyncObject = ((TasksEntry)(PimEntry.GetEntryOnServerSide(syncData.ServerEntryId, serverPIMEntries)));

                                        singleSyncObject2.NotDeleteableOnServer = true;

                                        entrysToSyncList.Add(singleSyncObject2);
                                    }
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            // Empty inputs give an empty list. NothingToDo items are included, so the count of
            // items is not the number of changes to apply.
            return entrysToSyncList;
        }

        #endregion Helper Methods

    #region SyncManager Methods

        /// <summary>
        /// Checks if an address with the same name already exists in the previously downloaded data.
        /// </summary>
        /// <param name="singleEntry">AddressEntry to be checked.</param>
        /// <param name="addressEntryList">AddressEntries from previously downloaded data.</param>
        /// <returns>True if an address with the same name exists.</returns>
        private static bool CheckForAddressNameInList(AddressEntry singleEntry, List<AddressEntry> addressEntryList)
        {
            // Linear scan returning true at the first entry whose LastName and FirstName both
            // equal those of singleEntry. String == is ordinal, so "abc" and "ABC" differ and two
            // null names are equal. An empty list gives false.
            foreach (AddressEntry x in addressEntryList)
            {
                if (x.LastName == singleEntry.LastName && x.FirstName == singleEntry.FirstName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if an address with the same name already exists in the previously downloaded data.
        /// </summary>
        /// <param name="singleEntry">AddressEntry to be checked.</param>
        /// <param name="addressEntryHashtable">AddressEntries from previously downloaded data.</param>
        /// <returns>True if an address with the same name exists.</returns>
        private static bool CheckForAddressNameInHashtable(AddressEntry singleEntry, Hashtable addressEntryHashtable)
        {
            // Copies the Hashtable's key/value pairs into an array and scans the values in the
            // table's enumeration order. Every value is cast to AddressEntry, so the table must
            // hold only addresses or the cast throws InvalidCastException. An empty table gives
            // false.
            System.Collections.DictionaryEntry[] myArr = new System.Collections.DictionaryEntry[addressEntryHashtable.Count];
            addressEntryHashtable.CopyTo(myArr, 0);
            for (int i = 0; i < myArr.Length; i++)
            {
                AddressEntry x = (AddressEntry)myArr[i].Value;

                // Same ordinal name test as CheckForAddressNameInList; the first match ends the
                // scan.
                if (x.LastName == singleEntry.LastName && x.FirstName == singleEntry.FirstName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if an address with the same name already exists in the previously downloaded data.
        /// </summary>
        /// <param name="singleEntry">AddressEntry to be checked.</param>
        /// <param name="addressEntrylist">AddressEntries from previously downloaded data.</param>
        /// <returns>True if an address with the same name exists.</returns>
        private static bool CheckDoubleAddresses(AddressEntry singleEntry, List<AddressEntry> addressEntrylist)
        {
            // Same name test as CheckForAddressNameInList. Pass 2 uses it to drop PIM addresses
            // whose name matched a server address already queued as WriteToServerManual.
            foreach (AddressEntry x in addressEntrylist)
            {
                if (x.LastName == singleEntry.LastName && x.FirstName == singleEntry.FirstName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Überprüft welcher Synschronisationsmodus für einen Benutzer gilt
        /// </summary>
        /// <param name="login">Login des Benutzers</param>
        /// <param name="objectType">SyncObjectType welcher angefragt wird</param>
        /// <returns>Recht des Benutzers für den Objekt-Typ oder string.Empty</returns>
        public static string CheckActualRight(string login, SyncObjectType objectType)
        {
            // The configured user's own rights come from userBaseRights. Any other login is looked
            // up among the memberOfInstitutionsList entries with an equal Login, compared with
            // ordinal ==.
            if (login == ConfigurationClass.WebweaverConfiguration.username)
            {
                // The first right starting with the prefix for objectType is returned unchanged,
                // and CheckSyncMode then reads only its suffix. Example: for CalendarEntry with
                // rights "address_admin" and "calendar_write", the first is passed over and
                // "calendar_write" is returned, which counts as a write right. StartsWith is
                // case-sensitive here.
                foreach (string x in ConfigurationClass.WebweaverConfiguration.userBaseRights)
                {
                    if (objectType == SyncObjectType.AddressEntry && x.StartsWith("address"))
                        return x;
                    if (objectType == SyncObjectType.CalendarEntry && x.StartsWith("calendar"))
                        return x;
                    if (objectType == SyncObjectType.NotesEntry && x.StartsWith("notes"))
                        return x;
                    if (objectType == SyncObjectType.TaskEntry && x.StartsWith("tasks"))
                        return x;
                }
            }
            else
            {
                // Member entries are searched in list order. If several share the login, the
                // search continues past one that holds no matching right until another does.
                foreach (MideTec.MemberOfInstitutionEntry y in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
                {
                    if (y.Login == login)
                    {
                        // Same prefix test as for the configured user; the first matching right of
                        // this member is returned.
                        foreach (string x in y.MemberRights)
                        {
                            if (objectType == SyncObjectType.AddressEntry && x.StartsWith("address"))
                                return x;
                            if (objectType == SyncObjectType.CalendarEntry && x.StartsWith("calendar"))
                                return x;
                            if (objectType == SyncObjectType.NotesEntry && x.StartsWith("notes"))
                                return x;
                            if (objectType == SyncObjectType.TaskEntry && x.StartsWith("tasks"))
                                return x;
                        }
                    }
                }
            }


            // An unknown login, or no right with the needed prefix, gives string.Empty. That ends
            // in neither _admin nor _write, so CheckSyncMode takes its most restrictive branch.
            return string.Empty;
        }

    #endregion
    }
}
