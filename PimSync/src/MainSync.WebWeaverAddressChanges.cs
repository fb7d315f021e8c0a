/*
 * Pushes changed or deleted address entries from the PIM side to the WebWeaver server, then
 * rewrites the XML sync store that links PIM entry ids to server entry ids. Both methods follow
 * one pattern. They check write rights, build a request of three header rows plus one call row per
 * object, send it in one web-service call and read the overall result. On a RETRY or RESUME answer
 * they record only the calls that succeeded and call themselves with the unprocessed tail, so the
 * returned counts add up across calls. The shared session id in the WebWeaver configuration is
 * read for each request and overwritten from every response, so each recursive call sends the
 * refreshed session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;

namespace PimSync
{
    public partial class MainSync : Form
    {
        /// <summary>
        /// Sends one set_entry call per object and returns how many objects the server processed,
        /// or 0 when nothing was done or an error was shown. Each object must hold an AddressEntry
        /// in SyncObject and the server id it updates. The list order is later used to pair server
        /// replies with PIM entries.
        /// </summary>
        private int ChangeWebWeaverAddresses(List<SingleSyncObject> syncObjects, string currentLogin)
        {
            // An empty list needs no request, and it also ends the recursion below once the last
            // chunk has been processed.
            if (syncObjects.Count == 0) return 0;

            // When the rights check fails, the user is told and nothing is sent; each recursive
            // call repeats this check.
            if(!CheckWebWeaverRightsForWrite(currentLogin, "address"))
            {
                MessageBox.Show(MideTec.WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), MideTec.WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            // Server ids are kept in the same order as syncObjects, so a prefix of this list
            // matches the prefix of objects the server finished.
            List<string> serverIds = new List<string>();

            try
            {

                // Three header rows come first, then one row per object. For 4 objects the request
                // has 7 rows, and row 3 + i belongs to syncObjects[i].
                string[][][] requestString = new string[3 + syncObjects.Count][][];

                // The session id is taken from the shared configuration and replaced from the
                // response below, whatever the result.
                requestString[0] = MideTec.DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
                requestString[1] = MideTec.DataTypes.SetOptions(String.Empty);
                // Scopes the following calls to the address book of currentLogin, which is also
                // stored as ServerLogin in the new relations.
                requestString[2] = MideTec.DataTypes.SetFocus("addresses", currentLogin);

                for (int i = 0; i < syncObjects.Count; ++i)
                {
                    SingleSyncObject singleSyncObject = syncObjects[i];
                    AddressEntry addressEntry = (AddressEntry)singleSyncObject.SyncObject;

                    // Each call row holds 26 name/value pairs: the method name, the id to
                    // overwrite and 24 address fields.
                    requestString[3 + i] = new string[26][];
                    requestString[3 + i][0] = new String[] { "method", "set_entry" };
                    // The id names the existing server entry that this row overwrites.
                    requestString[3 + i][1] = new String[] { "id", singleSyncObject.ServerEntryId };
                    requestString[3 + i][2] = new String[] { "gender", addressEntry.Gender.ToString() };
                    requestString[3 + i][3] = new String[] { "title", addressEntry.Title };
                    requestString[3 + i][4] = new String[] { "firstname", addressEntry.FirstName };
                    requestString[3 + i][5] = new String[] { "lastname", addressEntry.LastName };
                    requestString[3 + i][6] = new String[] { "homestreet", addressEntry.HomeStreet };
                    requestString[3 + i][7] = new String[] { "homestreet2", addressEntry.HomeStreet2 };
                    requestString[3 + i][8] = new String[] { "homepostalcode", addressEntry.HomePostalCode };
                    requestString[3 + i][9] = new String[] { "homecity", addressEntry.HomeCity };
                    requestString[3 + i][10] = new String[] { "homestate", addressEntry.HomeState };
                    requestString[3 + i][11] = new String[] { "homecountry", addressEntry.HomeCountry };
                    requestString[3 + i][12] = new String[] { "homecoords", addressEntry.HomeCoords };
                    requestString[3 + i][13] = new String[] { "homephone", addressEntry.HomePhone };
                    requestString[3 + i][14] = new String[] { "homefax", addressEntry.HomeFax };
                    requestString[3 + i][15] = new String[] { "mobilephone", addressEntry.MobilePhone };
                    
                    // Birthday defaults to an empty value, so an entry without a birthday sends an
                    // empty string rather than a date.
                    requestString[3 + i][16] = new String[] { "birthday", string.Empty};
                    
                    // DateTime.MinValue marks a missing birthday; any other value is sent in the
                    // short date format of the current culture.
                    if(addressEntry.Birthday != DateTime.MinValue)
                        requestString[3 + i][16] = new String[] { "birthday", addressEntry.Birthday.ToShortDateString() };
                    
                    requestString[3 + i][17] = new String[] { "emailaddress", addressEntry.EmailAddress };
                    requestString[3 + i][18] = new String[] { "hobby", addressEntry.Hobby };
                    requestString[3 + i][19] = new String[] { "notes", addressEntry.Notes };
                    requestString[3 + i][20] = new String[] { "webpage", addressEntry.WebPage };
                    requestString[3 + i][21] = new String[] { "company", addressEntry.Company };
                    requestString[3 + i][22] = new String[] { "companytype", addressEntry.CompanyType };
                    requestString[3 + i][23] = new String[] { "subjects", addressEntry.Subjects };
                    requestString[3 + i][24] = new String[] { "jobtitle", addressEntry.JobTitle };
                    requestString[3 + i][25] = new String[] { "jobtitle2", addressEntry.JobTitle2 };

                    serverIds.Add(singleSyncObject.ServerEntryId);
                }

                PriveTix.WebServiceCaller webserviceCaller = new PriveTix.WebServiceCaller();

                // The raw result is cast to Hashtable; a result of another type throws
                // InvalidCastException, which the outer catch reports as a connection failure.
                PriveTix.HandleWebWeaverWebServiceResponse answer = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webserviceCaller.RequestFunctionFromWebServiceResultObject(requestString));

                

                // A true result means every call succeeded, so relations are rebuilt for all
                // objects.
                if (answer.GetParameterBoolFromHashTable("result"))
                {
                    PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string) answer.GetParameterValueFromHashTable("session_id");


                    string hashTargetWithResult = string.Empty;
                    // Index into syncObjects for the next parsed server entry. It advances only
                    // when a key holds a Hashtable, so the n-th entry found pairs with the n-th
                    // object.
                    int createdEntryPosInList = 0;

                    List<SyncDataBaseEntry> newlyCreatedSyncEntries = new List<SyncDataBaseEntry>();

                    // Probes the keys entry, entry_1, entry_2 and so on, up to and including
                    // GetNumberOfReturnedParameters() + 2. With 5 returned parameters it tries
                    // entry through entry_7.
                    for (int numberOfCalledFunctions = 0; numberOfCalledFunctions <= answer.GetNumberOfReturnedParameters() + 2; ++numberOfCalledFunctions)
                    {
                        // Any exception while reading or converting one key skips that key and
                        // keeps the loop going; the pairing index does not advance.
                        try
                        {
                            string target = (numberOfCalledFunctions == 0) ? "entry" : "entry_" + numberOfCalledFunctions.ToString();

                            // Only keys whose value is a Hashtable count as returned address
                            // entries.
                            if (answer.GetParameterValueFromHashTable(target).GetType() == typeof(Hashtable))
                            {
                                hashTargetWithResult = target;

                                // The server's copy supplies the server id and server times, while
                                // the matching PIM object supplies the PIM side below.
                                AddressEntry serverAddressEntry = AddressEntry.CreateAddressEntry((Hashtable)answer.GetParameterValueFromHashTable(hashTargetWithResult));

                                SyncDataBaseEntry newSyncDataBaseEntry = new SyncDataBaseEntry();

                                // CreatedUserLogin is the configured WebWeaver username and
                                // ServerLogin is the focused login; the same two values select
                                // which relations are deleted below.
                                newSyncDataBaseEntry.CreatedUserLogin = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                                newSyncDataBaseEntry.SyncItemType = SyncObjectType.AddressEntry;
                                newSyncDataBaseEntry.ServerLogin = currentLogin;
                                newSyncDataBaseEntry.ServerEntryId = serverAddressEntry.EntryID.ToString();
                                // Only the date part of each time is stored, so changes within the
                                // same day give equal values.
                                newSyncDataBaseEntry.ServerCreationTime = serverAddressEntry.CreatedData.Date;
                                newSyncDataBaseEntry.ServerModificationTime = serverAddressEntry.ModifiedData.Date;

                                // The n-th Hashtable found is paired with syncObjects[n], whatever
                                // entry the server sent. A Hashtable beyond the object count
                                // throws here, and the catch swallows it.
                                SingleSyncObject syncObject = syncObjects[createdEntryPosInList];

                                AddressEntry pimAddressEntry = (AddressEntry)syncObject.SyncObject;

                                newSyncDataBaseEntry.PIMEntryId = syncObject.PIMEntryId;
                                newSyncDataBaseEntry.PIMCreationTime = pimAddressEntry.CreatedData.Date;
                                newSyncDataBaseEntry.PIMModificationTime = pimAddressEntry.ModifiedData.Date;

                                newlyCreatedSyncEntries.Add(newSyncDataBaseEntry);

                                ++createdEntryPosInList;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    //Delete all old relations in database
                    XMLStore xs = new XMLStore();
                    // Old relations for every sent id are cleared for this login, user and address
                    // type, then the rebuilt ones are inserted and the store is written to disk.
                    xs.DeleteAllEntriesWithServerIds(serverIds, currentLogin, PriveTix.ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.AddressEntry);
                    xs.InsertSyncEntries(newlyCreatedSyncEntries);

                    XMLStore.WriteDataBaseFile(true);
                }
                else
                {
                    // The session id is refreshed even when the batch did not fully succeed, so
                    // the retry call uses the new one.
                    PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string) answer.GetParameterValueFromHashTable("session_id");

                    // RETRY reports that the server stopped part way; the calls that did succeed
                    // are recorded and the rest are sent again.
                    if (answer.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        // The three header calls count as OK calls, so they are subtracted: if 5
                        // calls succeeded, 2 objects were processed. Fewer than three OK calls
                        // give a negative count, and RemoveRange then throws into the outer catch.
                        int numberOfCreatedEntries = (answer.GetNumberOfOKCalledFunctions() - 3);

                        string hashTargetWithResult = string.Empty;
                        int createdEntryPosInList = 0;

                        List<SyncDataBaseEntry> newlyCreatedSyncEntries = new List<SyncDataBaseEntry>();

                        // Probes entry through entry_(n + 2) for n processed objects, so with 2 it
                        // tries entry through entry_4.
                        for (int numberOfCalledFunctions = 0; numberOfCalledFunctions <= numberOfCreatedEntries + 2; ++numberOfCalledFunctions)
                        {
                            try
                            {
                                string target = (numberOfCalledFunctions == 0) ? "entry" : "entry_" + numberOfCalledFunctions.ToString();

                                if (answer.GetParameterValueFromHashTable(target).GetType() == typeof(Hashtable))
                                {
                                    hashTargetWithResult = target;

                                    AddressEntry serverAddressEntry = AddressEntry.CreateAddressEntry((Hashtable)answer.GetParameterValueFromHashTable(hashTargetWithResult));

                                    SyncDataBaseEntry newSyncDataBaseEntry = new SyncDataBaseEntry();

                                    newSyncDataBaseEntry.CreatedUserLogin = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                                    newSyncDataBaseEntry.SyncItemType = SyncObjectType.AddressEntry;
                                    newSyncDataBaseEntry.ServerLogin = currentLogin;
                                    newSyncDataBaseEntry.ServerEntryId = serverAddressEntry.EntryID.ToString();
                                    newSyncDataBaseEntry.ServerCreationTime = serverAddressEntry.CreatedData.Date;
                                    newSyncDataBaseEntry.ServerModificationTime = serverAddressEntry.ModifiedData.Date;

                                    SingleSyncObject syncObject = syncObjects[createdEntryPosInList];

                                    AddressEntry pimAddressEntry = (AddressEntry)syncObject.SyncObject;

                                    newSyncDataBaseEntry.PIMEntryId = syncObject.PIMEntryId;
                                    newSyncDataBaseEntry.PIMCreationTime = pimAddressEntry.CreatedData.Date;
                                    newSyncDataBaseEntry.PIMModificationTime = pimAddressEntry.ModifiedData.Date;

                                    newlyCreatedSyncEntries.Add(newSyncDataBaseEntry);

                                    ++createdEntryPosInList;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        //Delete all old relations in database
                        XMLStore xs = new XMLStore();

                        //keep only the first created entries (which were created already) in serverids
                        serverIds.RemoveRange(numberOfCreatedEntries, serverIds.Count - numberOfCreatedEntries);

                        // Only relations for the processed prefix of ids are replaced; unprocessed
                        // objects keep their old relations until their own call succeeds.
                        xs.DeleteAllEntriesWithServerIds(serverIds, currentLogin, PriveTix.ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.AddressEntry);
                        xs.InsertSyncEntries(newlyCreatedSyncEntries);

                        // The store is written before recursing, so recorded progress survives a
                        // failure in the later call.
                        XMLStore.WriteDataBaseFile(true);

                        //recall with remaining sync items

                        List<SingleSyncObject> remainingSyncObjects = new List<SingleSyncObject>();

                        // Copies the unprocessed tail: with 5 objects and 2 processed, it takes
                        // syncObjects[2] to syncObjects[4].
                        for (int i = numberOfCreatedEntries; i < syncObjects.Count; ++i)
                        {
                            remainingSyncObjects.Add(syncObjects[i]);
                        }

                        // The total is the processed count plus whatever the recursive call
                        // reports; a failing recursive call adds 0 and shows its own message.
                        return numberOfCreatedEntries + this.ChangeWebWeaverAddresses(remainingSyncObjects, currentLogin);
                    }
                    else if (answer.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // RESUME is handled exactly like RETRY: record the processed prefix, then
                        // resend the rest.
                        int numberOfCreatedEntries = (answer.GetNumberOfOKCalledFunctions() - 3);

                        string hashTargetWithResult = string.Empty;
                        int createdEntryPosInList = 0;

                        List<SyncDataBaseEntry> newlyCreatedSyncEntries = new List<SyncDataBaseEntry>();

                        // Same key probing as in the RETRY branch, bounded by the processed count
                        // plus 2.
                        for (int numberOfCalledFunctions = 0; numberOfCalledFunctions <= numberOfCreatedEntries + 2; ++numberOfCalledFunctions)
                        {
                            try
                            {
                                string target = (numberOfCalledFunctions == 0) ? "entry" : "entry_" + numberOfCalledFunctions.ToString();

                                if (answer.GetParameterValueFromHashTable(target).GetType() == typeof(Hashtable))
                                {
                                    hashTargetWithResult = target;

                                    AddressEntry serverAddressEntry = AddressEntry.CreateAddressEntry((Hashtable)answer.GetParameterValueFromHashTable(hashTargetWithResult));

                                    SyncDataBaseEntry newSyncDataBaseEntry = new SyncDataBaseEntry();

                                    newSyncDataBaseEntry.CreatedUserLogin = PriveTix.ConfigurationClass.WebweaverConfiguration.username;
                                    newSyncDataBaseEntry.SyncItemType = SyncObjectType.AddressEntry;
                                    newSyncDataBaseEntry.ServerLogin = currentLogin;
                                    newSyncDataBaseEntry.ServerEntryId = serverAddressEntry.EntryID.ToString();
                                    newSyncDataBaseEntry.ServerCreationTime = serverAddressEntry.CreatedData.Date;
                                    newSyncDataBaseEntry.ServerModificationTime = serverAddressEntry.ModifiedData.Date;

                                    SingleSyncObject syncObject = syncObjects[createdEntryPosInList];

                                    AddressEntry pimAddressEntry = (AddressEntry)syncObject.SyncObject;

                                    newSyncDataBaseEntry.PIMEntryId = syncObject.PIMEntryId;
                                    newSyncDataBaseEntry.PIMCreationTime = pimAddressEntry.CreatedData.Date;
                                    newSyncDataBaseEntry.PIMModificationTime = pimAddressEntry.ModifiedData.Date;

                                    newlyCreatedSyncEntries.Add(newSyncDataBaseEntry);

                                    ++createdEntryPosInList;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        //keep only the first created entries (which were created already) in serverids
                        serverIds.RemoveRange(numberOfCreatedEntries, serverIds.Count - numberOfCreatedEntries);

                        //Delete all old relations in database
                        XMLStore xs = new XMLStore();
                        // Uses the trimmed list, so only relations of processed objects are
                        // deleted before the new ones are inserted.
                        xs.DeleteAllEntriesWithServerIds(serverIds, currentLogin, PriveTix.ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.AddressEntry);
                        xs.InsertSyncEntries(newlyCreatedSyncEntries);

                        XMLStore.WriteDataBaseFile(true);

                        //recall with remaining sync items

                        List<SingleSyncObject> remainingSyncObjects = new List<SingleSyncObject>();

                        for (int i = numberOfCreatedEntries; i < syncObjects.Count; ++i)
                        {
                            remainingSyncObjects.Add(syncObjects[i]);
                        }

                        // The recursion ends when a call fully succeeds, gets an empty list or
                        // receives a result other than RETRY or RESUME.
                        return numberOfCreatedEntries + this.ChangeWebWeaverAddresses(remainingSyncObjects, currentLogin);
                    }

                    else if (answer.GetParameterValueFromHashTable("result").ToString() == "ERROR" || answer.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // For ERROR and FATAL results, the server's error code is turned into a
                        // readable message.
                        MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)answer.GetParameterValueFromHashTable("error")), MideTec.WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // Every other unsuccessful result, including an unrecognised one, returns 0
                    // without touching the sync store.
                    return 0;
                }
            }
            catch (Exception)
            {
                // Any exception from building, sending, parsing or storing ends up here; the user
                // sees a connection failure and 0 is returned.
                MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                        MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return 0;
            }

            // Reached only after a fully successful batch, so every object counts as processed.
            return syncObjects.Count;
        }

        /// <summary>
        /// Sends one delete_entry call per object and returns how many deletions the server
        /// processed. For processed deletions, the local relations of those server ids are removed
        /// too.
        /// </summary>
        private int DeleteWebWeaverAddresses(List<SingleSyncObject> syncObjects, string currentLogin)
        {
            // An empty list returns 0 and also ends the recursion on the remaining tail.
            if (syncObjects.Count == 0) return 0;

            // Deleting needs the same address write right as changing; without it the user is told
            // and nothing is sent.
            if (!CheckWebWeaverRightsForWrite(currentLogin, "address"))
            {
                MessageBox.Show(MideTec.WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), MideTec.WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            List<string> serverIds = new List<string>();

            try
            {
                // Same layout as the change request: three header rows, then row 3 + i for
                // syncObjects[i].
                string[][][] requestString = new string[3 + syncObjects.Count][][];

                requestString[0] = MideTec.DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
                requestString[1] = MideTec.DataTypes.SetOptions(String.Empty);
                requestString[2] = MideTec.DataTypes.SetFocus("addresses", currentLogin);

                for (int i = 0; i < syncObjects.Count; ++i)
                {
                    SingleSyncObject singleSyncObject = syncObjects[i];
                    AddressEntry addressEntry = (AddressEntry)singleSyncObject.SyncObject;

                    requestString[3 + i] = new string[2][];
                    // A delete call carries only the method name and the server id.
                    requestString[3 + i][0] = new String[] { "method", "delete_entry" };
                    requestString[3 + i][1] = new String[] { "id", singleSyncObject.ServerEntryId };

                    // Kept in object order so that a processed prefix can be cut off by count.
                    serverIds.Add(singleSyncObject.ServerEntryId);
                }

                PriveTix.WebServiceCaller webserviceCaller = new PriveTix.WebServiceCaller();

                PriveTix.HandleWebWeaverWebServiceResponse answer = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webserviceCaller.RequestFunctionFromWebServiceResultObject(requestString));


                // A true result means all deletions succeeded, so relations for every sent id are
                // removed.
                if (answer.GetParameterBoolFromHashTable("result"))
                {
                    PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string) answer.GetParameterValueFromHashTable("session_id");

                    //Delete all old relations in database
                    XMLStore xs = new XMLStore();
                    // No new relations are inserted; removing the old ones is the whole local
                    // change.
                    xs.DeleteAllEntriesWithServerIds(serverIds, currentLogin, PriveTix.ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.AddressEntry);
                    XMLStore.WriteDataBaseFile(true);
                }
                else
                {
                    // Refreshed before the result is inspected, so the recursive call below sends
                    // the new session.
                    PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string) answer.GetParameterValueFromHashTable("session_id");
                    // Here RETRY and RESUME share one branch: record the processed prefix and
                    // resend the rest.
                    if (answer.GetParameterValueFromHashTable("result").ToString() == "RETRY" || answer.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // Subtracts the three header calls. With 6 OK calls and 5 objects, 3
                        // deletions were processed and serverIds keeps its first 3 ids.
                        int numberOfDeletedEntries = answer.GetNumberOfOKCalledFunctions() - 3;
                        serverIds.RemoveRange(numberOfDeletedEntries, serverIds.Count - numberOfDeletedEntries);

                        //Delete all old relations in database
                        XMLStore xs = new XMLStore();
                        xs.DeleteAllEntriesWithServerIds(serverIds, currentLogin, PriveTix.ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.AddressEntry);
                        // Written before recursing, so the completed deletions stay recorded if
                        // the next call fails.
                        XMLStore.WriteDataBaseFile(true);

                        //recall with remaining sync items

                        List<SingleSyncObject> remainingSyncObjects = new List<SingleSyncObject>();

                        // The tail starts at the first unprocessed object; in the example above,
                        // that is objects 3 and 4.
                        for (int i = numberOfDeletedEntries; i < syncObjects.Count; ++i)
                        {
                            remainingSyncObjects.Add(syncObjects[i]);
                        }

                        // Adds the processed count to what the call on the tail reports.
                        return numberOfDeletedEntries + this.DeleteWebWeaverAddresses(remainingSyncObjects, currentLogin);
                    }
                    else if (answer.GetParameterValueFromHashTable("result").ToString() == "ERROR" || answer.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // ERROR and FATAL show the server's error text; other results fall through
                        // to return 0.
                        MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)answer.GetParameterValueFromHashTable("error")), MideTec.WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    return 0;
                }
            }
            catch (Exception)
            {
                // Unlike the change method, any exception here returns 0 without a message to the
                // user.
                return 0;
            }
            // Only full success reaches this line.
            return syncObjects.Count;
        }
    }
}
