/*
 * Sends new address entries to the Webweaver server and records the server's ids for them in the
 * local sync database. AddWebWeaverAddresses packs one batched request: three header calls
 * (session, options, focus on the given login's addresses), then one add_entry call per item. It
 * pairs each returned entry with the item at the same position and stores those pairs through
 * XMLStore. When the server answers RETRY or RESUME, the pairs already made are stored and the
 * unpaired items are sent again by a recursive call. The two InParts methods cut a list into
 * slices of numberOfActualEntries items, pass each slice to the add or change method and sum the
 * counts they return.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

using DDay.iCal;

using PriveTix;
using static PriveTix.ConfigurationClass;
using MideTec;

namespace PimSync
{
	public partial class MainSync : Form
	{
        #region Webweaver entries manipulations

        /// <summary>
        /// This function expects a list of SingleSyncObjects which needs to hold
        /// AddressEntry objects and adds each entry to the webweaver server.
        /// After successfull storage the responsed entryids will be stored within the syncdatabase.
        /// </summary>
        /// <param name="syncObjects"></param>
        private int AddWebWeaverAddresses(List<SingleSyncObject> syncObjects, string currentLogin)
        {
            // An empty list returns 0 before any rights check or request; this is also where the
            // recursive resend stops once no items are left.
            if (syncObjects.Count == 0) return 0;
            // Without write rights on address objects for this login, the user sees a message and
            // nothing is sent, so the result is 0.
            if (!CheckWebWeaverRightsForWrite(currentLogin, "address")){
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);                
                return 0;
            }

            //build the complete data tables for the request            
            List<SyncDataBaseEntry> syncDataBaseHelperList = new List<SyncDataBaseEntry>();
            // Slots 0 to 2 hold the header calls and slot 3+i holds item i, so the table has three
            // more slots than there are items; for example, 4 items give 7 slots. The three
            // sub-arrays made here are replaced by the calls just below.
            string[][][] tableToDelivertoServer = new string[3 + syncObjects.Count][][];
            tableToDelivertoServer[0] = new string[2][];
            tableToDelivertoServer[1] = new string[2][];
            tableToDelivertoServer[2] = new string[3][];

            // Any exception raised inside this block ends in the connection-failure message and a
            // result of 0. That covers building the table, the service call, parsing the response
            // and writing the database.
            try
            {
                tableToDelivertoServer[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                tableToDelivertoServer[1] = DataTypes.SetOptions(string.Empty);
                // The focus sends the add_entry calls that follow to currentLogin's addresses. The
                // configured username is kept apart and is written later as CreatedUserLogin.
                tableToDelivertoServer[2] = DataTypes.SetFocus("addresses", currentLogin);

                for (int i = 0; i < syncObjects.Count; i++)
                {
                    SingleSyncObject singleSyncObject = syncObjects[i];
                    AddressEntry currentEntry = (AddressEntry)singleSyncObject.SyncObject;

                    // Each item becomes 25 name/value pairs with the method name first. A new
                    // field needs this size raised and a free index.
                    tableToDelivertoServer[3 + i] = new string[25][];							// we need 25 parameters for this function
                    tableToDelivertoServer[3 + i][0] = new string[] { "method", "add_entry" };	// the first parameter has to be the method name
                    // A null title becomes an empty string, and it is written back onto the entry
                    // object itself, not only into the request.
                    currentEntry.Title = (string.IsNullOrEmpty(currentEntry.Title))?string.Empty:currentEntry.Title;
                    tableToDelivertoServer[3 + i][1] = new string[] { "title", currentEntry.Title };
                    tableToDelivertoServer[3 + i][2] = new string[] { "gender", currentEntry.Gender.ToString() };
                    tableToDelivertoServer[3 + i][3] = new string[] { "firstname", currentEntry.FirstName };
                    tableToDelivertoServer[3 + i][4] = new string[] { "lastname", currentEntry.LastName };
                    tableToDelivertoServer[3 + i][5] = new string[] { "homestreet", currentEntry.HomeStreet };
                    tableToDelivertoServer[3 + i][6] = new string[] { "homestreet2", currentEntry.HomeStreet2 };
                    tableToDelivertoServer[3 + i][7] = new string[] { "homepostalcode", currentEntry.HomePostalCode };
                    tableToDelivertoServer[3 + i][8] = new string[] { "homecity", currentEntry.HomeCity };
                    tableToDelivertoServer[3 + i][9] = new string[] { "homestate", currentEntry.HomeState };
                    tableToDelivertoServer[3 + i][10] = new string[] { "homecountry", currentEntry.HomeCountry };
                    tableToDelivertoServer[3 + i][11] = new string[] { "homecoords", currentEntry.HomeCoords };
                    tableToDelivertoServer[3 + i][12] = new string[] { "homephone", currentEntry.HomePhone };
                    tableToDelivertoServer[3 + i][13] = new string[] { "homefax", currentEntry.HomeFax };
                    tableToDelivertoServer[3 + i][14] = new string[] { "mobilephone", currentEntry.MobilePhone };
                    tableToDelivertoServer[3 + i][15] = new string[] { "birthday", string.Empty };
                    // DateTime.MinValue marks a missing birthday and sends an empty value.
                    // Otherwise ToShortDateString formats the date with the current culture's
                    // short pattern.
                    if (currentEntry.Birthday != DateTime.MinValue) tableToDelivertoServer[3 + i][15][1] = currentEntry.Birthday.ToShortDateString();
                    tableToDelivertoServer[3 + i][16] = new string[] { "emailaddress", currentEntry.EmailAddress };
                    tableToDelivertoServer[3 + i][17] = new string[] { "hobby", currentEntry.Hobby };
                    tableToDelivertoServer[3 + i][18] = new string[] { "notes", currentEntry.Notes };
                    tableToDelivertoServer[3 + i][19] = new string[] { "webpage", currentEntry.WebPage };
                    tableToDelivertoServer[3 + i][20] = new string[] { "company", currentEntry.Company };
                    tableToDelivertoServer[3 + i][21] = new string[] { "companytype", currentEntry.CompanyType };
                    tableToDelivertoServer[3 + i][22] = new string[] { "subjects", currentEntry.Subjects };
                    tableToDelivertoServer[3 + i][23] = new string[] { "jobtitle", currentEntry.JobTitle };
                    tableToDelivertoServer[3 + i][24] = new string[] { "jobtitle2", currentEntry.JobTitle2 };

                    // Helpers are added in the same order as syncObjects; the response is later
                    // matched to them by position, not by id. Only the date part of the PIM times
                    // is kept.
                    SyncDataBaseEntry tmpHelperInfoObject = new SyncDataBaseEntry();
                    tmpHelperInfoObject.PIMEntryId = singleSyncObject.PIMEntryId;                
                    tmpHelperInfoObject.PIMModificationTime = currentEntry.ModifiedData.Date;
                    tmpHelperInfoObject.PIMCreationTime = currentEntry.CreatedData.Date;
                    syncDataBaseHelperList.Add(tmpHelperInfoObject);
                }

                //fire webservice call
                WebServiceCaller webservice = new WebServiceCaller();

                // The whole table goes to the server in one call, and the raw result is wrapped
                // for lookups by parameter name.
                HandleWebWeaverWebServiceResponse resultResponse = new HandleWebWeaverWebServiceResponse(webservice.RequestFunctionFromWebServiceResultObject(tableToDelivertoServer));
                // A true "result" means the batch succeeded. Otherwise the result's text is
                // compared below against RETRY, RESUME, ERROR and FATAL.
                if (resultResponse.GetParameterBoolFromHashTable("result"))
                {
                    // The session id from the response replaces the stored one, so the next
                    // request, including a recursive resend, uses it.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)resultResponse.GetParameterValueFromHashTable("session_id");                
                    string parameterName = string.Empty;

                    //build the new sync entries list to store (needs pim entry id and server returned entry id)
                    int syncDataBaseHelperListCount = 0;
                    List<SyncDataBaseEntry> entries = new List<SyncDataBaseEntry>();
                    // Keys "entry", "entry_1", "entry_2" and so on are probed up to the
                    // returned-parameter count plus two. A missing key makes GetType throw, and
                    // the empty catch swallows it. Values that are not Hashtables are skipped.
                    // Only real entries move the helper counter, so entries found under "entry"
                    // and "entry_2" pair with helpers 0 and 1.
                    for (int i = 0; i <= resultResponse.GetNumberOfReturnedParameters()+2; i++)
                    {
                        try
                        {
                            string baseName = i == 0 ? "entry" : "entry_" + i;
                            if (resultResponse.GetParameterValueFromHashTable(baseName).GetType() != typeof(Hashtable)) continue;
                            parameterName = baseName;

                            AddressEntry tmpRetrievedAddressEntry = AddressEntry.CreateAddressEntry((Hashtable)resultResponse.GetParameterValueFromHashTable(parameterName));
                            // The nth entry found is paired with the nth item sent. Returned
                            // entries must come back in request order, or ids get attached to the
                            // wrong PIM items.
                            SyncDataBaseEntry tmpHelperInfoObject = syncDataBaseHelperList[syncDataBaseHelperListCount];
                            tmpHelperInfoObject.CreatedUserLogin = ConfigurationClass.WebweaverConfiguration.username;
                            tmpHelperInfoObject.SyncItemType = SyncObjectType.AddressEntry;
                            tmpHelperInfoObject.ServerLogin = currentLogin;
                            tmpHelperInfoObject.ServerEntryId = tmpRetrievedAddressEntry.EntryID;
                            tmpHelperInfoObject.ServerCreationTime = tmpRetrievedAddressEntry.CreatedData.Date;
                            tmpHelperInfoObject.ServerModificationTime = tmpRetrievedAddressEntry.ModifiedData.Date;
                            entries.Add(tmpHelperInfoObject);
                            syncDataBaseHelperListCount++;
                        }
                        catch (Exception) { }
                    }

                    // The pairs are added to the sync store and the database file is written
                    // before the method returns.
                    XMLStore sync = new XMLStore();
                    sync.InsertSyncEntries(entries);
                    XMLStore.WriteDataBaseFile(true);

                    // Returns the number of items sent, not the number of entries paired above.
                    return syncObjects.Count;
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)resultResponse.GetParameterValueFromHashTable("session_id");

                    // RETRY means the server carried out only part of the batch; what it did
                    // finish is stored and the rest is sent again.
                    if (resultResponse.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        // The OK-called count includes the three header calls, so subtracting 3
                        // gives the number of addresses added. For example, 5 OK calls mean 2
                        // addresses.
                        int numberOfAlreadyBuildEntries = resultResponse.GetNumberOfOKCalledFunctions() - 3;
                        string parameterName = string.Empty;

                        int syncDataBaseHelperListCount = 0;
                        List<SyncDataBaseEntry> entries = new List<SyncDataBaseEntry>();
                        // Probes keys from "entry" up to "entry_" plus the OK count, with the same
                        // skip-and-pair rules as the success branch.
                        for (int i = 0; i < resultResponse.GetNumberOfOKCalledFunctions() + 1; i++)
                        {
                            try
                            {
                                string baseName = i == 0 ? "entry" : "entry_" + i;
                                if (resultResponse.GetParameterValueFromHashTable(baseName).GetType() != typeof(Hashtable)) continue;
                                parameterName = baseName;

                                AddressEntry tmpRetrievedAddressEntry = AddressEntry.CreateAddressEntry((Hashtable)resultResponse.GetParameterValueFromHashTable(parameterName));
                                SyncDataBaseEntry tmpHelperInfoObject = syncDataBaseHelperList[syncDataBaseHelperListCount];
                                tmpHelperInfoObject.CreatedUserLogin = ConfigurationClass.WebweaverConfiguration.username;
                                tmpHelperInfoObject.SyncItemType = SyncObjectType.AddressEntry;
                                tmpHelperInfoObject.ServerLogin = currentLogin;
                                tmpHelperInfoObject.ServerEntryId = tmpRetrievedAddressEntry.EntryID.ToString();
                                tmpHelperInfoObject.ServerCreationTime = tmpRetrievedAddressEntry.CreatedData.Date;
                                tmpHelperInfoObject.ServerModificationTime = tmpRetrievedAddressEntry.ModifiedData.Date;
                                entries.Add(tmpHelperInfoObject);
                                syncDataBaseHelperListCount++;
                            }
                            catch (Exception) { }
                        }

                        // Pairs found so far are stored before the resend, so they are kept even
                        // if the resend fails.
                        XMLStore sync = new XMLStore();
                        sync.InsertSyncEntries(entries);
                        XMLStore.WriteDataBaseFile(true);

                        //try again
                        List<SingleSyncObject> syncObjectsForStorage = new List<SingleSyncObject>();
                        // Items after the paired ones are sent again. With 5 items and 2 entries
                        // paired, items 2, 3 and 4 form the new list.
                        for (int i = entries.Count; i < syncObjects.Count; i++)
                        {
                            syncObjectsForStorage.Add(syncObjects[i]);
                        }

                        // Adds the count reported for this batch to the recursive call's result.
                        // Recursion goes on for as long as the server keeps answering RETRY or
                        // RESUME.
                        return numberOfAlreadyBuildEntries +  AddWebWeaverAddresses(syncObjectsForStorage, currentLogin);

                    }
                    else if (resultResponse.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // RESUME is handled like RETRY, except that the key probe runs up to the
                        // OK count plus two, inclusive.
                        int syncDataBaseHelperListCount = 0;
                        int numberOfAlreadyBuildEntries = resultResponse.GetNumberOfOKCalledFunctions() - 3;
                        string parameterName = string.Empty;

                        List<SyncDataBaseEntry> entries = new List<SyncDataBaseEntry>();
                        for (int i = 0; i <= resultResponse.GetNumberOfOKCalledFunctions() + 2; i++)
                        {
                            try
                            {
                                string baseName = i == 0 ? "entry" : "entry_" + i;
                                if (resultResponse.GetParameterValueFromHashTable(baseName).GetType() != typeof(Hashtable)) continue;
                                parameterName = baseName;

                                AddressEntry tmpRetrievedAddressEntry = AddressEntry.CreateAddressEntry((Hashtable)resultResponse.GetParameterValueFromHashTable(parameterName));
                                SyncDataBaseEntry tmpHelperInfoObject = syncDataBaseHelperList[syncDataBaseHelperListCount];
                                tmpHelperInfoObject.CreatedUserLogin = ConfigurationClass.WebweaverConfiguration.username;
                                tmpHelperInfoObject.SyncItemType = SyncObjectType.AddressEntry;
                                tmpHelperInfoObject.ServerLogin = currentLogin;
                                tmpHelperInfoObject.ServerEntryId = tmpRetrievedAddressEntry.EntryID.ToString();
                                tmpHelperInfoObject.ServerCreationTime = tmpRetrievedAddressEntry.CreatedData.Date;
                                tmpHelperInfoObject.ServerModificationTime = tmpRetrievedAddressEntry.ModifiedData.Date;
                                entries.Add(tmpHelperInfoObject);
                                syncDataBaseHelperListCount++;
                            }
                            catch (Exception) { }
                        }

                        XMLStore sync = new XMLStore();
                        sync.InsertSyncEntries(entries);
                        XMLStore.WriteDataBaseFile(true);

                        //try again
                        List<SingleSyncObject> syncObjectsForStorage = new List<SingleSyncObject>();
                        // As with RETRY, the items not yet paired are collected for a new request.
                        for (int i = entries.Count; i < syncObjects.Count; i++)
                        {
                            syncObjectsForStorage.Add(syncObjects[i]);
                        }

                        return numberOfAlreadyBuildEntries + AddWebWeaverAddresses(syncObjectsForStorage, currentLogin);
                    }
                    else if ((resultResponse.GetParameterValueFromHashTable("result").ToString() == "ERROR") || (resultResponse.GetParameterValueFromHashTable("result").ToString() == "FATAL"))
                    {
                        // For ERROR or FATAL, the server's error code is turned into a message by
                        // WebweaverErrorMessages. Any other result text shows nothing.
                        MessageBox.Show( WebweaverErrorMessages.GetErrorMessage((string)resultResponse.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    // A failed batch stores no sync entries and counts as zero added.
                    return 0;
                }
            }
            catch (Exception)
            {
                // Reached from any exception in the block above, including one thrown after the
                // server has already accepted the batch.
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return 0;
            }
        }

        /// <summary>
        /// This function adds Webweaver Addresses to the webweaver server like the function AddWebWeaverAddresses,
        /// but it adds entries in parts if the list is too huge. This helps us to avoid a timeout exception.
        /// </summary>
        /// <param name="syncObjects"></param>
        /// <param name="login"></param>
        /// <returns></returns>
        private int AddWebWeaverAddressesInParts(List<SingleSyncObject> syncObjects, string login)
        {
            // An empty list returns 0 without asking for rights or opening a request.
            if (syncObjects.Count == 0) return 0;
            // Rights are checked here and again inside every AddWebWeaverAddresses call for each
            // slice.
            if (!CheckWebWeaverRightsForWrite(login, "address")){
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);                
                return 0;
            }

            // helperCount is the start index of the next slice, and effectedItems is the running
            // sum returned by the slices.
            int helperCount = 0;
            int effectedItems = 0;
            // An exception from any slice stops further slicing; the sum from the slices before it
            // is still returned.
            try
            {
                while (helperCount < syncObjects.Count)
                {
                    List<SingleSyncObject> tmpItemStorage = new List<SingleSyncObject>();
                    // Takes the rest of the list when a full slice would reach its last index.
                    // With 10 items and numberOfActualEntries 4, the slices are 0 to 3, 4 to 7,
                    // then 8 to 9, because 8+4 > 9. With 8 items the second slice has 4+4 > 7, so
                    // it also just takes the last 4.
                    if (helperCount + numberOfActualEntries > syncObjects.Count - 1)
                    {
                        tmpItemStorage = syncObjects.GetRange(helperCount, syncObjects.Count - helperCount);
                    }
                    else
                    {
                        tmpItemStorage = syncObjects.GetRange(helperCount, numberOfActualEntries);
                    }
                    // Each slice is its own request, so RETRY or RESUME handling and its resends
                    // stay within that slice.
                    effectedItems += AddWebWeaverAddresses(tmpItemStorage, login);
                    // The index moves by the real slice size, which is smaller than
                    // numberOfActualEntries only for the last slice.
                    helperCount += tmpItemStorage.Count;
                }
            }
            catch (Exception exc)
            {
            }

            return effectedItems;
        }

        /// <summary>
        /// Changes the SyncObjects within webweaver
        /// </summary>
        /// <param name="syncObjects"></param>
        /// <returns></returns>
        private int ChangeWebWeaverAddressesInParts(List<SingleSyncObject> syncObjects, string login)
        {
            // Uses the same guards and slicing as AddWebWeaverAddressesInParts, but passes each
            // slice to ChangeWebWeaverAddresses.
            if (syncObjects.Count == 0) return 0;
            if (!CheckWebWeaverRightsForWrite(login, "address"))
            {
                MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return 0;
            }

            // helperCount marks where the next slice starts, and effectedItems sums the counts the
            // slices return.
            int helperCount = 0;
            int effectedItems = 0;
            // An exception from one slice stops the loop, and the items counted so far are
            // returned.
            try
            {
                while (helperCount < syncObjects.Count)
                {
                    List<SingleSyncObject> tmpItemStorage = new List<SingleSyncObject>();
                    // Same bound as the add version: the last slice takes whatever is left, even
                    // when fewer than numberOfActualEntries items remain.
                    if (helperCount + numberOfActualEntries > syncObjects.Count - 1)
                    {
                        tmpItemStorage = syncObjects.GetRange(helperCount, syncObjects.Count - helperCount);
                    }
                    else
                    {
                        tmpItemStorage = syncObjects.GetRange(helperCount, numberOfActualEntries);
                    }
                    // The result is the sum of what ChangeWebWeaverAddresses returns for each
                    // slice.
                    effectedItems += ChangeWebWeaverAddresses(tmpItemStorage, login);
                    helperCount += tmpItemStorage.Count;
                }
            }
            catch (Exception exc)
            {
            }

            return effectedItems;
        }
        #endregion
    }
}
