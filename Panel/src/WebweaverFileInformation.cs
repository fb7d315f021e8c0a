/*
 * Loads a login's files and folders from the web service into flat lists, builds one FolderData
 * tree per login from them, and keeps that tree in step with later edits. GetFileStructure pages
 * through replies and fills allFolders, allFiles and quotaList, and CreateLocalFileSystemStructure
 * must run after it to pick the panel root and hang the subtree under rootNodes. Insert, change,
 * remove and move find tree nodes by walking rootNodes and matching '/'-separated id segments.
 * Static methods read and change upload-notification settings and mirror them in the shared
 * allNotifications list. Every reply's session id is stored in the shared configuration for the
 * next request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using PriveTix;
using MideTec;
using System.Diagnostics;
using Plugin;
using System.Linq;

namespace Panel
{
    public class WebweaverFileInformation
    {
        /// <summary>
        /// Flat list of every parsed file entry across all logins; CreateLocalFileSystemStructure
        /// and GetAllEntriesInFolder filter it by Login and by id segments to place files in the
        /// tree.
        /// </summary>
        public List<FileEntry> allFiles = new List<FileEntry>();
        /// <summary>
        /// One FolderData tree per loaded login, rooted at that login's panel folder; every
        /// tree-edit method starts its walk here by matching the login.
        /// </summary>
        public List<FolderData> rootNodes = new List<FolderData>();
        /// <summary>
        /// Flat list of parsed folders for all logins; the chosen panel folder is taken out of it
        /// while its tree exists and put back by RemoveFileStructure.
        /// </summary>
        public List<FolderEntry> allFolders = new List<FolderEntry>();
        /// <summary>
        /// One QuotaEntry is appended per successful final page of GetFileStructure, so the same
        /// login can appear here several times.
        /// </summary>
        public List<QuotaEntry> quotaList = new List<QuotaEntry>();
        /// <summary>
        /// Set when a background load starts and left true here; fileStructureThreadUseEnded goes
        /// false at start and true when HandleThread finishes, whether or not the load worked, so a
        /// caller can poll it.
        /// </summary>
        public bool threadUsedForFileStructure = false;
        public bool fileStructureThreadUseEnded = false;
        public List<RootNotification> allNotifications = new List<RootNotification>();
        /// <summary>
        /// Running count of entries read from RESUME pages; the next page's offset is this count
        /// plus one, and the public GetFileStructure resets it to zero.
        /// </summary>
        private int numberOfReadEntries = 0;
        /// <summary>
        /// Hands the login to the background thread, because HandleThread takes no argument; a
        /// second call before the thread reads it replaces the value.
        /// </summary>
        private string actualLogin = string.Empty;
        public Dictionary<string, FileEntry> allFilesDictionary = new Dictionary<string, FileEntry>();
        /// <summary>
        /// Maps a login to its root node for GetPanelRootFolderId; entries are added by
        /// CreateLocalFileSystemStructure and removed by RemoveFileStructure.
        /// </summary>
        private Dictionary<string, FolderData> rootNodesDictionary = new Dictionary<string, FolderData>();
        public Dictionary<string, FolderEntry> htAllFolders = new Dictionary<string, FolderEntry>();

        public WebweaverFileInformation()
        {
            

        }

        /// <summary>
        /// Runs the fetch and the tree build on a background thread and returns at once. Both flags
        /// are set before Start, so a poller cannot see the ended flag left true by an earlier run
        /// while the new thread is still pending.
        /// </summary>
        public void GetFileStructureAsThread(string login)
        {
            fileStructureThreadUseEnded = false;
            threadUsedForFileStructure = true;
            actualLogin = login;
            Thread threadGetFileStructure = new Thread(HandleThread);
            // A background thread does not keep the process alive if the application exits during
            // the load.
            threadGetFileStructure.IsBackground = true;
            threadGetFileStructure.Start();
        }

        private void HandleThread()
        { 
            // The tree is built only after a successful fetch; on failure the flat lists keep any
            // pages parsed before the failure.
            if (GetFileStructure(actualLogin))
                CreateLocalFileSystemStructure(actualLogin);
            // Set on both paths, so it signals completion, not success; the boolean results are
            // discarded here.
            fileStructureThreadUseEnded = true;
        }

        /// <summary>
        /// Returns true on success; false comes from an unsuccessful "result" reply or from an
        /// exception that was caught and shown.
        /// </summary>
        public bool GetFileStructure(string currentLogin)
        {
            // Resets the page counter so offsets for this load count from its first entry; -1 for
            // both offset and limit sends the unpaged first request.
            numberOfReadEntries = 0;
            return GetFileStructure(currentLogin, -1, -1);
        }

        /// <summary>
        /// Sends one get_entries request and acts on the reply's result value: success parses the
        /// final page and quota, RESUME parses a page and recurses for the next one, and anything
        /// else returns false. Each page adds one level of recursion, so a load of n pages runs n
        /// nested calls.
        /// </summary>
        private bool GetFileStructure(string currentLogin,int offset,int Limit)
        {
            
            try
            {

                // Five parts in order: session, options, focus on the external login, state, then
                // the method's own arguments.
                string[][][] getEntriesParams = new string[5][][];
                getEntriesParams[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                getEntriesParams[1] = DataTypes.SetOptions(string.Empty);
                getEntriesParams[2] = DataTypes.SetFocus("external", currentLogin);
                getEntriesParams[3] = MainDataTypes.GetState();
                // Two argument pairs for the first request, four when paging: offset -1 with limit
                // -1 gives 2 slots, while offset 501 with any limit gives 4, matching the test
                // below that fills slots 2 and 3.
                getEntriesParams[4] = new string[(offset == -1 && Limit== -1) ? 2:4][];
                getEntriesParams[4][0] = new string[] { "method", "get_entries" };
                getEntriesParams[4][1] = new string[] { "get_miniatures", "1" };
                if (offset != -1 ||  Limit!=-1)
                {
                    getEntriesParams[4][2] = new string[] { "offset", offset.ToString() };
                    getEntriesParams[4][3] = new string[] { "limit", Limit.ToString() };
                }

                WebServiceCaller webServiceCaller = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(getEntriesParams));
                if (response.GetParameterBoolFromHashTable("result"))
                {
                    // Stored before any parsing, so a parse failure further down still leaves this
                    // reply's session id in the configuration.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    // A missing or non-list entries value throws here and lands in the catch
                    // below, which returns false.
                    List<Hashtable> allEntries = ((System.Collections.ArrayList)response.GetParameterValueFromHashTable("entries")).Cast<Hashtable>().ToList();
                    // Entries from this final page are appended after those of any RESUME pages
                    // parsed by the outer nested calls.
                    CreateFileAndFolderEntries(allEntries, currentLogin);
                    //Proxy
                    QuotaEntry qe = new QuotaEntry();
                    // The proxy block is read only when proxies are not disabled and the reply's
                    // proxy value is itself a table; otherwise the quota entry keeps its starting
                    // proxy fields.
                    if ((!WebweaverConfigurationClass.ProxyDisabled) 
                        && response.GetParameterValueFromHashTable("proxy").GetType() == typeof(Hashtable))
                    {
                        Hashtable proxy = (Hashtable)response.GetParameterValueFromHashTable("proxy");
                        // Only the text "1" counts as enabled; any other value gives false.
                        qe.IsProxyEnabled = proxy["is_enabled"].ToString() == "1" ? true : false;
                        qe.ProxyPriority = Convert.ToInt64(proxy["is_enabled"].ToString());
                    }
                    //Quota
                    Hashtable quota = (Hashtable)response.GetParameterValueFromHashTable("quota");
                    // The quota values are parsed with Convert.ToInt64 from their text forms; a
                    // missing key or non-numeric text throws into the catch, and then no quota
                    // entry is added.
                    qe.Login = currentLogin;
                    qe.UsedQuota = Convert.ToInt64((quota["usage"]).ToString());
                    qe.FreeQuota = Convert.ToInt64((quota["free"]).ToString());
                    qe.MaxQuota = Convert.ToInt64((quota["limit"]).ToString());
                    // The update time is taken from the reply's top-level updated value, not from
                    // the quota table.
                    qe.Updated = DateTimeHandler.GetLocalDateTimeFromUnix(response.GetParameterValueFromHashTable("updated").ToString());
                    qe.Version = Convert.ToInt64((quota["version"]).ToString());
                    // Appended, not replaced, so a second load of the same login leaves two
                    // entries, and the quota scan in CreateLocalFileSystemStructure visits both.
                    this.quotaList.Add(qe);
                    return true;
                }
                else
                {
                    // The session id is stored on the failure path too, so a resent request or the
                    // next page sends the id from this reply.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    string result = response.GetParameterValueFromHashTable("result").ToString();
                    // RETRY sends the same page request again and returns its result.
                    if (result == "RETRY")
                    {
                        return GetFileStructure(currentLogin, offset, Limit);
                    }
                    if (result == "RESUME")
                    {
                        // A RESUME reply still carries a page of entries, which is parsed and
                        // counted before asking for more.
                        List<Hashtable> allEntries = ((System.Collections.ArrayList)response.GetParameterValueFromHashTable("entries")).Cast<Hashtable>().ToList();
                        CreateFileAndFolderEntries(allEntries, currentLogin);
                        numberOfReadEntries+=allEntries.Count;
                        // With 500 entries read so far, the next request asks for offset 501 and
                        // the configured per-request limit; a reply whose result is true ends the
                        // recursion.
                        return GetFileStructure(currentLogin, numberOfReadEntries + 1, PluginClass.LimitOfFileOrFolderEntriesPerRequest);
                    }
                    // Only ERROR and FATAL show the server's error text; any other unrecognised
                    // result returns false without a message.
                    if (result == "ERROR" || result == "FATAL")
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)response.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

            }
            catch (Exception er)
            {
                // Any exception, whether from the call, a cast or a missing reply key, is logged
                // and shown as a generic connection failure; entries parsed before it stay in the
                // lists.
                Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                                WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// Turns each reply entry into a FolderEntry or FileEntry and appends it to allFolders or
        /// allFiles; entries of any other type are skipped. The name, id, size, description,
        /// readable and writable fields are read outside any try, and a Hashtable returns null for
        /// a missing key, so one missing field ends the whole call with an exception that the
        /// caller's catch handles. The only return is true.
        /// </summary>
        private bool CreateFileAndFolderEntries(List<Hashtable> allEntries, string login)
        {

                foreach (Hashtable item in allEntries)
                {
                    if (item["type"].ToString() == "folder")
                    {
                        FolderEntry folder = new FolderEntry();
                        folder.FolderName = item["name"].ToString();
                        folder.Id = item["id"].ToString();
                        folder.FolderSize = Convert.ToInt64((item["size"]).ToString());
                        folder.Description = item["description"].ToString();
                        // Folder access flags become booleans from the text "1", while files below
                        // keep them as integers.
                        folder.Readable = item["readable"].ToString() == "1" ? true : false;
                        folder.Writeable = item["writable"].ToString() == "1" ? true : false;
                        folder.Login = login;
                        folder.UploadNotificationsList = new List<NotificationUser>();
                       try
                       {
                            // Upload notifications are read only for logins other than the
                            // configured user; for the user's own folders the list stays empty and
                            // OwnerUploadNotification keeps its starting value.
                            if (folder.Login != ConfigurationClass.WebweaverConfiguration.username)
                            {
                                // The outer try covers a missing notification table or a bad me
                                // value; the inner one keeps the users already added when a later
                                // user record is bad.
                                Hashtable notification = (Hashtable)item["upload_notification"];

                                folder.OwnerUploadNotification = Convert.ToInt32(notification["me"].ToString());
                                try
                                {
                                    foreach (Hashtable user in (ArrayList)notification["users"])
                                    {
                                        NotificationUser generalUser = new NotificationUser();
                                        generalUser.Login = user["login"].ToString();
                                        generalUser.FullName = user["name_hr"].ToString();
                                        generalUser.Role = Convert.ToInt32(user["type"].ToString());

                                        folder.UploadNotificationsList.Add(generalUser);
                                    }
                            }
                                catch (Exception er)
                                {
                                    Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                                }
                            }
                       }
                       catch (Exception er)
                       {
                           Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                       }
                        // Creator details are optional: a failure anywhere in this block replaces
                        // the partly filled user with an empty UserEntry, so CreationUser is not
                        // left null.
                        Hashtable created = null;
                        Hashtable userhash = null;
                       try
                       {
                           created = (Hashtable)item["created"];
                           userhash = (Hashtable)created["user"];
                           folder.CreationUser = new UserEntry();
                           folder.CreationUser.Login = userhash["login"].ToString();
                           folder.CreationUser.Name = userhash["name_hr"].ToString();
                           folder.CreationUser.RoleId = Convert.ToInt32(userhash["type"].ToString());
                           folder.Login = login;
                           folder.CreationUser.Date = DateTimeHandler.GetLocalDateTimeFromUnix(created["date"].ToString());
                       }
                       catch (Exception er)
                       {
                           Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                           folder.CreationUser = new UserEntry();
                       }

                        // Same pattern for the last modifier, reusing the userhash variable from
                        // the creator block.
                        Hashtable modified=null;
                       try
                       {
                           modified = (Hashtable)item["modified"];
                           userhash = (Hashtable)modified["user"];

                           folder.ModifiedUser = new UserEntry();
                           folder.ModifiedUser.Login = userhash["login"].ToString();
                           folder.ModifiedUser.Name = userhash["name_hr"].ToString();
                           folder.ModifiedUser.RoleId = Convert.ToInt32(userhash["type"].ToString());
                           folder.ModifiedUser.Date = DateTimeHandler.GetLocalDateTimeFromUnix(modified["date"].ToString());
                       }
                       catch(Exception er)
                       {
                           Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                           folder.ModifiedUser = new UserEntry();
                       }
                        // Folders are appended without an id check, and nothing in this class
                        // clears allFolders, so loading the same login twice lists its folders
                        // twice.
                        allFolders.Add(folder);
                    }
                    
                    if (item["type"].ToString() == "file")
                    {
                        FileEntry file = new FileEntry();
                        file.FileName = item["name"].ToString();
                        file.Id = item["id"].ToString();
                        file.FileSize = Convert.ToInt64((item["size"]).ToString());
                        file.Description = item["description"].ToString();
                        // File access flags keep the parsed integer, so a value other than 0 or 1
                        // is stored as it is.
                        file.Readable = Convert.ToInt32(item["readable"].ToString());
                        file.Writeable = Convert.ToInt32(item["writable"].ToString());
                        file.Login = login;
                        //Miniature
                        try
                        {
                            Hashtable miniature = (Hashtable)item["miniature"];
                            // Thumbnail bytes are set only for base64 data; any other encoding
                            // leaves Data unset, and a missing miniature table or bad base64 text
                            // is logged and skipped.
                            if (miniature["data_encoding"].ToString() == "base64")
                            {
                                string data = miniature["data"].ToString();
                                byte[] b = Convert.FromBase64String(data);
                                file.Data = b;
                            }
                        }
                        catch (Exception er)
                        {
                            Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                        }
                       file.DownloadNotificationsList = new List<NotificationUser>();
                       try
                       {
                            // As for folders, download notifications are read only for logins
                            // other than the configured user.
                            if (file.Login != ConfigurationClass.WebweaverConfiguration.username)
                            {
                                Hashtable notification = (Hashtable)item["download_notification"];

                                file.OwnerDownloadNotification = Convert.ToInt32(notification["me"].ToString());
                                try
                                {
                                    foreach (Hashtable user in (ArrayList)notification["users"])
                                    {
                                        NotificationUser generalUser = new NotificationUser();
                                        generalUser.Login = user["login"].ToString();
                                        generalUser.FullName = user["name_hr"].ToString();
                                        generalUser.Role = Convert.ToInt32(user["type"].ToString());

                                        file.DownloadNotificationsList.Add(generalUser);
                                    }
                                }
                                catch (Exception er)
                                {
                                    Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                                }
                            }
                       }
                       catch (Exception er)
                       {
                           Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                       }
                    Hashtable created = null;
                    Hashtable userhash = null;
                    // Creator and modifier follow the folder pattern: any failure leaves an empty
                    // UserEntry.
                    try
                    {
                        created = (Hashtable)item["created"];
                        userhash = (Hashtable)created["user"];
                        file.CreationUser = new UserEntry();
                        file.CreationUser.Login = userhash["login"].ToString();
                        file.CreationUser.Name = userhash["name_hr"].ToString();
                        file.CreationUser.RoleId = Convert.ToInt32(userhash["type"].ToString());
                        file.Login = login;
                        file.CreationUser.Date = DateTimeHandler.GetLocalDateTimeFromUnix(created["date"].ToString());
                    }
                    catch (Exception er)
                    {
                        Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                        file.CreationUser = new UserEntry();
                    }

                    try
                    {
                        Hashtable modified = (Hashtable)item["modified"];
                        userhash = (Hashtable)modified["user"];

                        file.ModifiedUser = new UserEntry();
                        file.ModifiedUser.Login = userhash["login"].ToString();
                        file.ModifiedUser.Name = userhash["name_hr"].ToString();
                        file.ModifiedUser.RoleId = Convert.ToInt32(userhash["type"].ToString());
                        file.ModifiedUser.Date = DateTimeHandler.GetLocalDateTimeFromUnix(modified["date"].ToString());
                    }
                    catch (Exception er)
                    {
                        Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                        file.ModifiedUser = new UserEntry();
                    }
                        // Appended without a duplicate check, as for folders.
                        allFiles.Add(file);
                    }
                }
            return true;
            
       }
        /// <summary>
        /// Builds the tree for one login from allFolders and allFiles, which GetFileStructure must
        /// have filled first. It picks the login's panel folder as root, or asks
        /// FolderEntry.CreatePanelRootFolder for one when none exists and quota allows, then
        /// attaches the second-level folders with their subtrees and the files directly under the
        /// root. Returns false when no root can be found or made, or when any step throws.
        /// </summary>
        public bool CreateLocalFileSystemStructure(string login)
        {

            try
            {
                FolderData rootFolder = new FolderData();
                rootFolder.FolderInformation = new FolderEntry();
                rootFolder.FolderInformation.Login = login;
                rootFolder.IsRoot = true;

                // The root shows the configured display name for the user's own login, else the
                // FullName of the matching institution; with several matches the last wins, with
                // none FolderName stays unset.
                if (login == ConfigurationClass.WebweaverConfiguration.username)
                {
                    rootFolder.FolderName = ConfigurationClass.WebweaverConfiguration.userNameInReality;
                }
                else
                {
                    foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
                    {
                        if (institution.Login == login)
                        {
                            rootFolder.FolderName = institution.FullName;
                        }
                    }
                }
                bool panelFolderExists = false;
                FolderEntry panelFolder = null;
                // Among top-level folders named StandardPanelPath, the one whose id has the
                // smallest number between the leading '/' and the first ',' is chosen; starting
                // from 999999 means only numbers below it qualify.
                int minLength = 999999;
                foreach (FolderEntry entry in allFolders)
                {
                    if (entry.Login==login&& entry.Id.Contains(PluginClass.StandardPanelPath))
                    {
                        if ((entry.Id.LastIndexOf('/') == 0 
                            && entry.FolderName == PluginClass.StandardPanelPath) )
                        {
                            // Example: ids like "/12,x" and "/7,y" give 12 and 7, so the second is
                            // kept. An id with no comma or a non-numeric prefix throws here, and
                            // the catch returns false.
                            if (minLength > Convert.ToInt32(entry.Id.Substring(1, entry.Id.IndexOf(',') - 1)))
                            {
                                panelFolderExists = true;
                                panelFolder = entry;
                                minLength = Convert.ToInt32(entry.Id.Substring(1, entry.Id.IndexOf(',') - 1));
                            }
                        }
                    }
                }

                // Logins listed in MainForm.errorFileSystems never get a new panel folder and end
                // with false.
                if (!panelFolderExists)
                {

                        //Create new root folder
                    if (!MainForm.errorFileSystems.Contains(login))
                    {
                        // The scan reads the quota list of PluginClass.PanelForm.FileInformation,
                        // which is this list only when that property refers to this instance.
                        // Creation is asked for once per matching entry with room: with 10000 used
                        // and a limit of 14097, 14096 < 14097 passes, while a limit of 14096 does
                        // not.
                        for (int i = 0; i < PluginClass.PanelForm.FileInformation.quotaList.Count; i++)
                        {
                            QuotaEntry q = PluginClass.PanelForm.FileInformation.quotaList[i];
                            if (q.Login == login)
                                if ((q.UsedQuota+4096) < q.MaxQuota)
                                panelFolder = FolderEntry.CreatePanelRootFolder(string.Empty, login, PluginClass.StandardPanelPath);
                        }
                        // No matching quota entry, or none with room, leaves panelFolder null
                        // unless a creation call returned one.
                        if (panelFolder == null)
                            return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    rootFolder.FolderInformation = panelFolder;
                    // The chosen root is taken out of allFolders so the child scans below do not
                    // list it as its own child; RemoveFileStructure puts it back.
                    allFolders.Remove(panelFolder);
                }

                
                // A newly made root has no contents yet, so it is stored without a child scan.
                if (!panelFolderExists)
                {
                    rootFolder.FolderInformation = panelFolder;
                    rootNodes.Add(rootFolder);
                    // The dictionary is keyed by login and Add throws on a key already present, so
                    // RemoveFileStructure must run before the same login is built again; here that
                    // throw is caught and logged below, and false is returned.
                    rootNodesDictionary.Add(rootFolder.Login, rootFolder);
                    return true;
                }

                // Second-level folders have ids that split into three parts on '/', such as
                // "/12,x/5,a" giving "", "12,x" and "5,a"; the test against the root id is a
                // substring match, not a prefix match.
                List<FolderData> folderLevelTwo = new List<FolderData>();
                foreach (FolderEntry folderEntry in allFolders)
                {
                    if (folderEntry.Id.Contains(rootFolder.FolderInformation.Id) && folderEntry.Login == login)
                    {
                        if (folderEntry.Id.Split('/').Length == 3)
                        {
                            FolderData childFolder = new FolderData();
                            childFolder.FolderName = folderEntry.FolderName;
                            childFolder.FolderInformation = folderEntry;
                            childFolder.FolderInformation.Login = login;
                            folderLevelTwo.Add(childFolder);
                        }
                    }
                }
                // Files directly under the root have a three-part id whose middle part equals the
                // root id without its leading '/'.
                foreach (FileEntry fileEntry in allFiles)
                {
                    string[] arr = fileEntry.Id.Split('/');
                    if (arr[1] == rootFolder.FolderInformation.Id.Substring(1) && fileEntry.Login == login && arr.Length == 3)
                        rootFolder.FileEntries.Add(fileEntry);
                }

                // Each second-level folder is expanded with its whole subtree by
                // GetAllEntriesInFolder.
                for (int i = 0; i < folderLevelTwo.Count; i++)
                {
                    FolderData folderTwo = folderLevelTwo[i];
                    rootFolder.FolderEntries.Add(this.GetAllEntriesInFolder(folderTwo.FolderInformation.Id, login));
                }
                // If the dictionary Add below throws, the root is already in rootNodes when the
                // catch returns false.
                rootNodes.Add(rootFolder);
                rootNodesDictionary.Add(rootFolder.Login, rootFolder);

            }
            catch (Exception er)
            {
                Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                return false;
            }
            return true;
        }

        
        /// <summary>
        /// Builds a fresh node for folderId from the flat lists, holding the files whose parent
        /// segment matches and every child folder expanded recursively. It reads only allFolders
        /// and allFiles, never rootNodes, so it reflects the flat lists even after tree edits.
        /// Errors are logged and the partly filled node is returned, never null.
        /// </summary>
        public FolderData GetAllEntriesInFolder(string folderId, string login)
        {
            FolderData folderData = new FolderData();
            List<FolderData> folderEntries = new List<FolderData>();
            string lastPathname = string.Empty;
            string firstPathname = string.Empty;
            bool isBase = false;
            try
            {
           
              // lastPathname keeps the last segment with its '/', so "/12,x/5,a" gives "/5,a";
              // firstPathname is the text between that '/' and the first ',', here "5".
              lastPathname = folderId.Substring(folderId.LastIndexOf("/"));
              firstPathname = lastPathname.Substring(1,lastPathname.IndexOf(",") - 1);
            }
            catch (Exception er)
            {
                Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                // An id without '/', or without ',' after its last '/', throws above, and the
                // login's panel root id is used instead; that is an empty string when the login
                // has no root.
                lastPathname = GetPanelRootFolderId(login);
            }
              try
              {

                  // After the normal path lastPathname has its only '/' at index 0, so this branch
                  // is taken when the segment does not contain StandardPanelPath; a top-level id
                  // that contains it, such as a panel root chosen by
                  // CreateLocalFileSystemStructure, and an empty fallback both go to the else
                  // branch.
                  if ((lastPathname.LastIndexOf("/") != 0 || !lastPathname.Contains(PluginClass.StandardPanelPath)) && lastPathname.Contains("/"))
                  {
                      foreach (FolderEntry folder in allFolders)
                      {
                          // The node takes the flat entry with exactly this id and login; if
                          // several match, the last one wins.
                          if (folder.Id == folderId && folder.Login == login)
                          {
                              folderData.FolderName = folder.FolderName;
                              folderData.FolderInformation = folder;
                          }
                      }
                      
                      // Children are folders whose second-to-last segment equals this folder's
                      // last segment without the '/', so "/12,x/5,a/9,b" is a child of
                      // "/12,x/5,a".
                      for (int i = 0; i < allFolders.Count; i++)
                      {
                          FolderEntry folder = allFolders[i];
                          string[] arr = (folder.Id.Split('/'));
                          if (arr[arr.Length - 2] == lastPathname.Substring(1) && folder.Login == login)
                          {
                              FolderData newFolder = new FolderData();
                              newFolder.FolderName = folder.FolderName;
                              newFolder.FolderInformation = folder;
                              folderEntries.Add(newFolder);
                          }
                      }
                  }
                  else
                  {
                      // The panel root gets a new FolderEntry carrying only the id and login,
                      // named as in CreateLocalFileSystemStructure.
                      if (login == ConfigurationClass.WebweaverConfiguration.username)
                      {
                          folderData.FolderName = ConfigurationClass.WebweaverConfiguration.userNameInReality;
                          folderData.FolderInformation = new FolderEntry();
                          folderData.FolderInformation.Id = lastPathname;
                          folderData.FolderInformation.Login = login;
                      }
                      else
                      {
                          foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
                          {
                              if (institution.Login == login)
                              {
                                  folderData.FolderName = institution.FullName;
                                  folderData.FolderInformation = new FolderEntry();
                                  folderData.FolderInformation.Id = lastPathname;
                                  folderData.FolderInformation.Login = login;
                              }
                          }
                          
                      }
                      // Under the root, every second-level folder of the login is taken as a
                      // child, without a check of its parent segment.
                      foreach (FolderEntry folder in allFolders)
                      {
                          string[] arr = (folder.Id.Split('/'));
                          if (arr != null)
                          {
                              if (arr.Length == 3 && folder.Login == login)
                              {
                                  FolderData newFolder = new FolderData();
                                  newFolder.FolderName = folder.FolderName;
                                  newFolder.FolderInformation = folder;
                                  folderEntries.Add(newFolder);
                              }
                          }
                      }
                  }
                  // For the panel root the node's id is lastPathname, so its last segment is the
                  // root id without '/': "/12,x" gives "12,x", which is the parent segment of a
                  // root-level file "/12,x/3,f".
                  foreach (FileEntry file in allFiles)
                  {
                      string[] arr = (file.Id.Split('/'));
                      string[] arr1 = (folderData.FolderInformation.Id.Split('/'));
                      if (!isBase)
                      {
                          // The match is an equality test of the file's parent segment against
                          // this folder's last segment, and no length check is made on the file id.
                          if (arr[arr.Length - 2] == arr1[arr1.Length - 1] && file.Login == login)
                              folderData.FileEntries.Add(file);
                      }
                      else if (arr.Length == 3 && file.Login == login && lastPathname=="/")
                      {
                          folderData.FileEntries.Add(file);
                      }
                    
                  }
                  // Each level rescans both flat lists, so the cost grows with the depth of the
                  // subtree times the size of the lists.
                  for (int i = 0; i < folderEntries.Count; i++)
                  {
                      FolderData folder = folderEntries[i];
                      folderData.FolderEntries.Add(this.GetAllEntriesInFolder(folder.FolderInformation.Id, login));
                  }

              }
              catch (Exception er)
              {
                  Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
              }
              return folderData;
    }
        /// <summary>
        /// Adds a file to the tree node its id points to. Starting at the login's root, for each id
        /// segment from index 1 on it moves to a child whose last id segment equals it, and stays
        /// put otherwise. Example: "/12,x/5,a/3,f" finds no child "12,x" under the root, moves to
        /// "5,a", finds no "3,f", and adds the file to "/12,x/5,a". If no root has the login, child
        /// is the last root, or null when there are no roots.
        /// </summary>
        public bool InsertIntoFileStructure(FileEntry newFile, string login)
        {
            string[] parts = newFile.Id.Split('/');
            FolderData child = null;
            for (int i = 0; i < rootNodes.Count; i++)
            {
                child = rootNodes[i];
                if (child.FolderInformation.Login == login)
                {
                    for (int j = 1; j < parts.Length; j++)
                    {
                        // The foreach runs over the list of the node held when it began, so a
                        // match only moves the next segment's search down a level; a later match
                        // in the same list replaces an earlier one.
                        foreach (FolderData data in child.FolderEntries)
                        {
                            string[] arr = data.FolderInformation.Id.Split('/');
                            if (arr[arr.Length - 1] == parts[j])
                                child = data;
                        }
                    }
                    // Only the first root with the login is used.
                    break;
                }


            }
            child.FileEntries.Add(newFile);
            return true;
        }

        /// <summary>
        /// Same walk, but it starts at index 0, the empty text before the leading '/', and stops
        /// before the last segment, so the folder's own segment is never matched and the new node
        /// goes under its parent.
        /// </summary>
        public bool InsertIntoFileStructure(FolderEntry newFolder, string login)
        {
            string[] parts = newFolder.Id.Split('/');
            FolderData child = null;
            for (int i = 0; i < rootNodes.Count; i++)
            {
                child = rootNodes[i];
                if (child.Login == login)
                {
                                
                       
                           for (int j = 0; j < parts.Length - 1; j++)
                    {
                            foreach (FolderData data in child.FolderEntries)
                            {
                            string[] arr = data.FolderInformation.Id.Split('/');
                                if (arr[arr.Length - 1] == parts[j])
                            child = data;
                            }
                    }

                    break;
                }
                

            }
            // No children are added to the new node; its files and subfolders are not looked up.
            FolderData newFolderData = new FolderData();
            newFolderData.FolderName = newFolder.FolderName;
            newFolderData.FolderInformation = newFolder;
            child.FolderEntries.Add(newFolderData);
            return true;
        }

        /// <summary>
        /// Inserts an already built node, with whatever subtree it holds, under the parent found by
        /// the same walk as the FolderEntry overload.
        /// </summary>
        public bool InsertIntoFileStructure(FolderData newFolder, string login)
        {
            string[] parts = newFolder.FolderInformation.Id.Split('/');
            FolderData child = null;
            for (int i = 0; i < rootNodes.Count; i++)
            {
                child = rootNodes[i];
                if (child.Login == login)
                {
                    for (int j = 0; j < parts.Length - 1; j++)
                    {
                        foreach (FolderData data in child.FolderEntries)
                        {
                            string[] arr = data.FolderInformation.Id.Split('/');
                            if (arr[arr.Length - 1] == parts[j])
                                child = data;
                        }
                    }
                    break;
                }


            }
            child.FolderEntries.Add(newFolder);
            return true;
        }

        /// <summary>
        /// Finds the parent by the same walk, swaps the node's FolderEntry for changedFolder and
        /// keeps its children. The node is removed and appended again, so it moves to the end of
        /// the parent's list. Returns false when the parent has no child with exactly this id.
        /// </summary>
        public bool ChangeInFileStructure(FolderEntry changedFolder, string login)
        {
            string[] parts = changedFolder.Id.Split('/');
            FolderData child = null;
            for (int i = 0; i < rootNodes.Count; i++)
            {
                child = rootNodes[i];
                if (child.Login == login)
                {
                    for (int j = 0; j < parts.Length - 1; j++)
                    {
                        foreach (FolderData data in child.FolderEntries)
                        {
                            string[] arr = data.FolderInformation.Id.Split('/');
                            if (arr[arr.Length - 1] == parts[j])
                                child = data;
                        }
                    }
                    break;
                }


            }
            FolderData changedFolderData = null;
            foreach (FolderData folder in child.FolderEntries)
            {
                if (folder.FolderInformation.Id == changedFolder.Id)
                {
                    changedFolderData = folder;
                    break;
                }
            }
            if (changedFolderData == null)
                return false;

            child.FolderEntries.Remove(changedFolderData);
            changedFolderData.FolderInformation = changedFolder;
            child.FolderEntries.Add(changedFolderData);
            return true;
        }




        /// <summary>
        /// Removes one file with this id and login from the node reached by walking all but the
        /// last id segment. Returns false when that node has no such file, for instance when a
        /// missing segment stops the walk at a higher folder.
        /// </summary>
        public bool RemoveFromFileStructure(string fileId, string login)
        {
            string[] parts = fileId.Split('/');
            FolderData child = null;
            for (int i = 0; i < rootNodes.Count; i++)
            {
                child = rootNodes[i];
                if (child.FolderInformation.Login == login)
                {
                    for (int j = 0; j < parts.Length - 1; j++)
                    {
                        foreach (FolderData data in child.FolderEntries)
                        {
                            string[] arr = data.FolderInformation.Id.Split('/');
                            if (arr[arr.Length - 1] == parts[j])
                                child = data;
                        }
                    }
                    break;
                }
            }
            // Returns right after the first removal, so the index shift caused by Remove never
            // matters.
            for (int i = 0; i < child.FileEntries.Count; i++)
            {
                FileEntry file = child.FileEntries[i];
                if (file.Id == fileId && file.Login == login)
                {
                    child.FileEntries.Remove(file);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Removes a folder node and everything under it from its parent in the tree; allFolders is
        /// not touched. The walk covers segments 1 up to the second-to-last, so it stops at the
        /// parent.
        /// </summary>
        public bool RemoveFolderFromFileStructure(string folderId, string login)
            {
            string[] parts = folderId.Split('/');
            FolderData child = null;
            for (int i = 0; i < rootNodes.Count; i++)
            {
                child = rootNodes[i];
                if (child.FolderInformation.Login == login)
                {
                      for (int j = 1; j < parts.Length - 1; j++)
                    {
                        foreach (FolderData data in child.FolderEntries)
                        {
                            string[] arr = data.FolderInformation.Id.Split('/');
                            if (arr[arr.Length - 1] == parts[j])
                                child = data;
                        }
                    }
                    break;
                }
            }
            for (int i = 0; i < child.FolderEntries.Count; i++)
            {
                FolderData folder = child.FolderEntries[i];
                if (folder.FolderInformation.Id == folderId && folder.FolderInformation.Login == login)
                {
                    child.FolderEntries.Remove(folder);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks every segment after the leading empty one, including the folder's own, so the walk
        /// ends on the folder itself and reports whether it holds any file or child folder in the
        /// tree. If a segment is missing from the tree, the walk stops higher up and the answer is
        /// about that ancestor.
        /// </summary>
        public bool ContainsElements(string folderId, string login)
        {
            string[] parts = folderId.Split('/');
            FolderData child = null;
            for (int i = 0; i < rootNodes.Count; i++)
            {
                child = rootNodes[i];
                if (child.FolderInformation.Login == login)
                {
                for (int j = 1; j < parts.Length; j++)
                {
                    foreach (FolderData data in child.FolderEntries)
                    {
                        string[] arr = data.FolderInformation.Id.Split('/');
                            if (arr[arr.Length - 1] == parts[j])
                            child = data;
                    }
                }
                break;
            }


            }
            if (child.FileEntries.Count > 0)
                return true;
            if (child.FolderEntries.Count > 0)
                return true;
            return false;

        }

            /// <summary>
            /// Drops the login's roots from rootNodes and the dictionary and returns each root's
            /// FolderEntry to allFolders, undoing the removal made when the root was chosen, so a
            /// later CreateLocalFileSystemStructure for this login can pick it again and its
            /// dictionary Add succeeds. Iterating the ToList copy allows removing from rootNodes
            /// inside the loop. Always returns true.
            /// </summary>
            public bool RemoveFileStructure(string login)
            {
            foreach (FolderData data in rootNodes.ToList())
            {
               if(data.FolderInformation.Login==login)
               {
                    rootNodes.Remove(data);
                    allFolders.Add(data.FolderInformation);
               }
            }
            rootNodesDictionary.Remove(login);
            return true;
            }
            /// <summary>
            /// Fetches the upload-notification settings for a login, appends them as a
            /// RootNotification to the panel's shared list and returns it; returns null when the
            /// reply reports failure or an exception occurs. It appends without removing an earlier
            /// entry for the same login. RETRY and RESUME resend the request with no limit on
            /// attempts, and the wait cursor is reset on every return path.
            /// </summary>
            public static RootNotification GetRootNotificationSettings(string currentLogin)
            {
                try
                {
                
                    string[][][] downloadFolderParams = new string[4][][];
                    downloadFolderParams[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                    downloadFolderParams[1] = DataTypes.SetOptions(string.Empty);
                    downloadFolderParams[2] = DataTypes.SetFocus("external", currentLogin);
                    downloadFolderParams[3] = MainDataTypes.GetSettings();
                
                    PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
                    WebServiceCaller webServiceCaller = new WebServiceCaller();
                    HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(downloadFolderParams));
                    if (response.GetParameterBoolFromHashTable("result"))
                    {
                        ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                        
                        Hashtable settingsTable=null;
                        try
                        {
                            // A failed cast is only logged; settingsTable then stays null, the
                            // next block fails and is logged too, and a notification with starting
                            // values is still stored.
                            settingsTable = (Hashtable)response.GetParameterValueFromHashTable("settings");
                        }
                        catch (Exception er)
                        {
                            Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                        }
                        RootNotification rootNotification = new RootNotification();
                        try
                        {
                            Hashtable notification = (Hashtable)settingsTable["upload_notification"];

                            // Only "0" and "1" set the flag; any other value leaves the value
                            // RootNotification starts with.
                            if (notification["me"].ToString() == "0") rootNotification.uploadNotificationForMe = 0;
                            if (notification["me"].ToString() == "1") rootNotification.uploadNotificationForMe = 1;

                            foreach (Hashtable user in (ArrayList)notification["users"])
                            {
                                NotificationUser generalUser = new NotificationUser();
                                generalUser.Login = user["login"].ToString();
                                generalUser.FullName = user["name_hr"].ToString();
                                generalUser.Role = Convert.ToInt32(user["type"].ToString());

                                rootNotification.notificationList.Add(generalUser);
                            }
                        }
                        catch (Exception er)
                       {
                           Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                        }

                        rootNotification.login = currentLogin;
                        PluginClass.PanelForm.FileInformation.allNotifications.Add(rootNotification);
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        return rootNotification;
                    }
                    else
                    {
                        PluginClass.PanelForm.Cursor = Cursors.Default;

                        ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                        string result = response.GetParameterValueFromHashTable("result").ToString();
                        if (result == "RETRY" || result == "RESUME")
                        {
                            return GetRootNotificationSettings(currentLogin);
                        }
                        if (result == "ERROR" || result == "FATAL")
                            MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)response.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }
                catch (Exception er)
                {
                    Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                                    WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return null;
                }
            }


            /// <summary>
            /// Tells the server to drop deleteLogin from currentLogin's upload notifications, then
            /// mirrors that in the shared list. It needs an entry for currentLogin in
            /// allNotifications, as GetRootNotificationSettings stores: with none, the dereference
            /// below throws, and the catch shows a connection failure and returns false even though
            /// the server accepted the change.
            /// </summary>
            public static bool DeleteNotificationLogin(string currentLogin, string deleteLogin)
        {
            try
            {

                string[][][] setItem = new string[4][][];
                setItem[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                setItem[1] = DataTypes.SetOptions(string.Empty);
                setItem[2] = DataTypes.SetFocus("external", currentLogin);
                setItem[3] = DataTypes.SetSettings("upload_notification_delete_login", deleteLogin);
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
                WebServiceCaller webServiceCaller = new WebServiceCaller();

                HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(setItem));
                if (response.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");

                    RootNotification deleteNotification = null;
                    // Every entry for the login is removed and the last one found is added back
                    // once, so duplicates left by repeated GetRootNotificationSettings calls
                    // collapse to one.
                    foreach (RootNotification notification in PluginClass.PanelForm.FileInformation.allNotifications.ToList())
                    {
                        if (notification.login == currentLogin)
                        {
                            PluginClass.PanelForm.FileInformation.allNotifications.Remove(notification);
                            deleteNotification = notification;
                        }
                    }
                    // A copy is iterated so that every matching user can be removed from the live
                    // list.
                    foreach (NotificationUser user in deleteNotification.notificationList.Cast<NotificationUser>().ToList())
                        if (user.Login == deleteLogin)
                            deleteNotification.notificationList.Remove(user);

                    PluginClass.PanelForm.FileInformation.allNotifications.Add(deleteNotification);
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    string result = response.GetParameterValueFromHashTable("result").ToString();
                    if (result == "RETRY" || result == "RESUME")
                    {
                        return DeleteNotificationLogin(currentLogin, deleteLogin);
                    }
                    if (result == "ERROR" || result == "FATAL")
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)response.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        
                    return false;
                }
            }
            catch (Exception er)
            {
                Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                PluginClass.PanelForm.Cursor = Cursors.Default;

                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                                WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Adds newNotificationLogin on the server and appends a matching user to the local entry,
        /// with the same precondition and retry rules as DeleteNotificationLogin.
        /// </summary>
        public static bool AddNotificationLogin(string currentLogin, string newNotificationLogin)
        {
            try
            {

                string[][][] setItem = new string[4][][];
                setItem[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                setItem[1] = DataTypes.SetOptions(string.Empty);
                setItem[2] = DataTypes.SetFocus("external", currentLogin);
                setItem[3] = DataTypes.SetSettings("upload_notification_add_login", newNotificationLogin);
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCaller webServiceCaller = new WebServiceCaller();

                HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(setItem));
                if (response.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    RootNotification addNotification = null;
                    foreach (RootNotification existingNotification in PluginClass.PanelForm.FileInformation.allNotifications.ToList())
                    {
                        if (existingNotification.login == currentLogin)
                        {
                            PluginClass.PanelForm.FileInformation.allNotifications.Remove(existingNotification);
                            addNotification = existingNotification;
                        }
                    }
                    Hashtable table = (Hashtable)response.GetParameterValueFromHashTable("settings");
                    NotificationUser generalUser = new NotificationUser();
                    Hashtable notification = (Hashtable)table["upload_notification"];

                    // The user's details come from the settings returned with the reply; if the
                    // new login is not in that list, a NotificationUser with unset fields is still
                    // appended.
                    foreach (Hashtable user in (ArrayList)notification["users"])
                    {
                        if (user["login"].ToString() == newNotificationLogin)
                        {
                            generalUser.Login = newNotificationLogin;
                            generalUser.FullName = user["name_hr"].ToString();
                            generalUser.Role = Convert.ToInt32(user["type"].ToString());
                        }
                    }
                    addNotification.notificationList.Add(generalUser);
                    PluginClass.PanelForm.FileInformation.allNotifications.Add(addNotification);
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    string result = response.GetParameterValueFromHashTable("result").ToString();
                    if (result == "RETRY" || result == "RESUME")
                    {
                        return AddNotificationLogin(currentLogin, newNotificationLogin);
                    }
                    if (result == "ERROR" || result == "FATAL")
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)response.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception er)
            {
                Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                PluginClass.PanelForm.Cursor = Cursors.Default;

                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                                WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Sets or clears the current user's own upload notification on the server, sending "1" or
        /// "0", then updates uploadNotificationForMe in the shared list.
        /// </summary>
        public static bool ChangeNotification(string currentLogin,bool notificationValue)
        {
            try
            {

                string[][][] setItem = new string[4][][];
                setItem[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                setItem[1] = DataTypes.SetOptions(string.Empty);
                setItem[2] = DataTypes.SetFocus("external", currentLogin);
                setItem[3] = DataTypes.SetSettings("upload_notification_me", notificationValue?"1":"0");
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCaller webServiceCaller = new WebServiceCaller();

                HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(setItem));
                if (response.GetParameterBoolFromHashTable("result"))
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    RootNotification notificationRoot=null;
                    for (int i = 0; i < PluginClass.PanelForm.FileInformation.allNotifications.Count;i++)
                    {
                        RootNotification tmpRootNotification= PluginClass.PanelForm.FileInformation.allNotifications[i] ;
                        if (tmpRootNotification.login == currentLogin)
                        {
                            PluginClass.PanelForm.FileInformation.allNotifications.Remove(tmpRootNotification);
                            notificationRoot = tmpRootNotification;
                            // Stepping back after Remove keeps the scan from skipping an element:
                            // with entries A, B, C and A removed at index 0, B moves to index 0,
                            // and i-- followed by the loop's i++ checks index 0 again.
                            i--;
                        }
                    }

                    // Like the add and delete methods, this needs an existing entry for the login;
                    // otherwise the null dereference is caught and reported as a connection
                    // failure.
                    notificationRoot.uploadNotificationForMe = notificationValue ? 1 : 0;
                        PluginClass.PanelForm.FileInformation.allNotifications.Add(notificationRoot);
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    string result = response.GetParameterValueFromHashTable("result").ToString();
                    if (result == "RETRY" || result == "RESUME")
                    {
                        return ChangeNotification(currentLogin, notificationValue);
                    }
                    if (result == "ERROR" || result == "FATAL")
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)response.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception er)
            {
                Debug.WriteLine(er.Message + Environment.NewLine + er.StackTrace);
                PluginClass.PanelForm.Cursor = Cursors.Default;

                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                                WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Moves a folder subtree in both the tree and the flat lists to newFolderId and returns
        /// the moved node. It snapshots the subtree, removes the old node, gives sourceFolder the
        /// new id and inserts it, then recurses into each child and re-ids each file as the new
        /// folder id plus the file's own last segment. sourceFolder is changed in place, so every
        /// holder of that object sees the new id. The parent of newFolderId must already be in the
        /// tree for the insert walk to land under it.
        /// </summary>
        public FolderData MoveFolderInFileStructure(FolderEntry sourceFolder, string newFolderId, string login)
        {
            FolderData returnFolderData = new FolderData();
            //Copy the source folder and placehold it
            FolderData pholderFolder = Plugin.PluginClass.PanelForm.FileInformation.GetAllEntriesInFolder(sourceFolder.Id, login);
            // The snapshot above comes from the flat lists, so it still holds the children after
            // this removes the tree node.
            Plugin.PluginClass.PanelForm.FileInformation.RemoveFolderFromFileStructure(sourceFolder.Id, login);
            // Get all files and keep hold of it
            List<FileEntry> files = new List<FileEntry>();
            List<FolderData> newSubFolders = new List<FolderData>();
            for (int i = 0; i < pholderFolder.FileEntries.Count; i++)
                files.Add(pholderFolder.FileEntries[i]);
            //Get also the childfolder
            List<FolderData> children = new List<FolderData>();
            for (int i = 0; i < pholderFolder.FolderEntries.Count; i++)
                children.Add(pholderFolder.FolderEntries[i]);
            // sourceFolder leaves allFolders before its id changes and is added back afterwards,
            // keeping one entry for the folder.
            Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(sourceFolder);
            Plugin.PluginClass.PanelForm.FileInformation.RemoveFolderFromFileStructure(pholderFolder.FolderInformation.Id, login);
            //Create a new destination FolderData
                returnFolderData = new FolderData();
                returnFolderData.FolderInformation = sourceFolder;
                returnFolderData.FolderInformation.Id = newFolderId;
                returnFolderData.FolderName = pholderFolder.FolderName;
                returnFolderData.FolderInformation.Login = login;

            Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(returnFolderData.FolderInformation);
            // InsertIntoFileStructure walks the new id to its parent; during the recursion below,
            // the children are inserted under this node by the same walk.
            Plugin.PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(returnFolderData, login);

            for (int i = 0; i < children.Count; i++)
            {
                FolderData f = children[i];
                string oldtId = f.FolderInformation.Id;
                // Each child keeps its own last segment: "/12,x/5,a/9,b" moved with its parent to
                // "/12,x/7,c" becomes "/12,x/7,c/9,b".
                string pHolderScondPart = oldtId.Substring(oldtId.LastIndexOf("/"));
                string newId = newFolderId+pHolderScondPart;
                newSubFolders.Add(this.MoveFolderInFileStructure(f.FolderInformation, newId, login));
            }

            // Where the recursive inserts reached this node, it already lists the moved children;
            // this replaces the list with the same returned nodes, so each child is listed once.
            returnFolderData.FolderEntries = newSubFolders;

            //Instert the gathered FileEntries
            foreach (FileEntry fileEntry in files)
            {
                // The file is re-added as a copy with the new id, while the old object leaves
                // allFiles and the tree.
                FileEntry newFile = fileEntry.Copy();
                string oldId = fileEntry.Id;
                string pHolderScondPart = oldId.Substring(oldId.LastIndexOf("/"));
                Plugin.PluginClass.PanelForm.FileInformation.allFiles.Remove(fileEntry);
                Plugin.PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(fileEntry.Id, login);
                newFile.Id = newFolderId + pHolderScondPart;
                Plugin.PluginClass.PanelForm.FileInformation.allFiles.Add(newFile);
                Plugin.PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(newFile, login);
            }
            return returnFolderData;
        }

        /// <summary>
        /// Gives an empty string when the login has no root; GetAllEntriesInFolder falls back to
        /// this for ids it cannot split.
        /// </summary>
        public string GetPanelRootFolderId(string login)
        {
            if (rootNodesDictionary.ContainsKey(login))
             return rootNodesDictionary[login].FolderInformation.Id;
            else 
                return string.Empty;
        }

        /// <summary>
        /// Sums file sizes through the subtree and adds 4096 per folder, the same amount the
        /// panel-folder quota check reserves. Example: a folder with files of 100 and 200 and one
        /// empty subfolder gives 100 + 200 + (0 + 4096) + 4096 = 8496. Each level counts only its
        /// direct files, so no file is counted twice.
        /// </summary>
        public static long GetAllFileSizesInFolder(string folderId , string login)
        {
            long size = 0;
            FolderData folderInFolder = Plugin.PluginClass.PanelForm.FileInformation.GetAllEntriesInFolder(folderId, login);
            for (int i = 0; i < folderInFolder.FileEntries.Count; i++)
                size += folderInFolder.FileEntries[i].FileSize;
            for (int i = 0; i < folderInFolder.FolderEntries.Count; i++)
                size += GetAllFileSizesInFolder(folderInFolder.FolderEntries[i].FolderInformation.Id, login);
            return size + 4096;
        }
       
    }
}
