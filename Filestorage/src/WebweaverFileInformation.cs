using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using PriveTix;
using MideTec;
using Plugin;

namespace Filestorage
{
    /// <summary>
    /// Holds what the server sent for every loaded file storage: all files and folders by id, one
    /// tree (FolderData) per storage login and the upload notification settings per storage.
    /// Sends the requests of the file storage (focus files / session_files).
    /// </summary>
    public class WebweaverFileInformation
    {
        private static Dictionary<string, FileEntry> allFileEntries = new Dictionary<string, FileEntry>();
        private static Dictionary<string, FolderEntry> allFolderEntries = new Dictionary<string, FolderEntry>();

        /// <summary>All files of all loaded storages, by id (the ids are unique over all storages).</summary>
        public static Dictionary<string, FileEntry> AllFileEntries
        {
            get { return allFileEntries; }
            set { allFileEntries = value; }
        }

        /// <summary>All folders of all loaded storages, by id.</summary>
        public static Dictionary<string, FolderEntry> AllFolderEntries
        {
            get { return allFolderEntries; }
            set { allFolderEntries = value; }
        }

        /// <summary>The root folder of each loaded storage, by storage login.</summary>
        public Dictionary<string, FolderData> RootNodesDictionary { get; set; }

        /// <summary>The upload notification settings of each storage root, by storage login.</summary>
        public Dictionary<string, RootNotification> AllNotificationsDictionary { get; set; }

        private MainForm fileStorageForm;

        public WebweaverFileInformation(MainForm form)
        {
            fileStorageForm = form;
            RootNodesDictionary = new Dictionary<string, FolderData>();
            AllNotificationsDictionary = new Dictionary<string, RootNotification>();
        }

        #region Server requests

        /// <summary>
        /// Sends set_session, set_options, set_focus(focusObject, login) and the given calls as one
        /// request and stores the new session id. RETRY sends the request again. ERROR and FATAL
        /// show the server's error text, a failed connection the connection message; both return
        /// null. The reply's keys are flat (file, folder, entries, quota, date ...).
        /// </summary>
        public static HandleWebWeaverWebServiceResponse CallFileService(string focusObject, string login, params string[][][] calls)
        {
            string[][][] request = new string[calls.Length + 3][][];
            request[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
            request[1] = DataTypes.SetOptions(string.Empty);
            request[2] = DataTypes.SetFocus(focusObject, login);
            Array.Copy(calls, 0, request, 3, calls.Length);

            try
            {
                WebServiceCaller webServiceCaller = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse(webServiceCaller.RequestFunctionFromWebServiceResultObject(request));
                if (response.GetParameterValueFromHashTable("session_id") is string)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                }
                if (response.GetParameterBoolFromHashTable("result"))
                {
                    return response;
                }
                string result = response.GetParameterValueFromHashTable("result").ToString();
                if (result == "RETRY")
                {
                    return CallFileService(focusObject, login, calls);
                }
                if (result == "ERROR" || result == "FATAL")
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(response.GetParameterValueFromHashTable("error").ToString()), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>One call {{"method", method}, {name, value} ...} from name/value pairs.</summary>
        public static string[][] Call(string method, params string[] namesAndValues)
        {
            string[][] call = new string[namesAndValues.Length / 2 + 1][];
            call[0] = new string[] { "method", method };
            for (int i = 0; i < namesAndValues.Length / 2; i++)
            {
                call[i + 1] = new string[] { namesAndValues[2 * i], namesAndValues[2 * i + 1] };
            }
            return call;
        }

        #endregion

        #region Read file and folder structure

        /// <summary>
        /// Reads all entries and the quota of one storage (get_entries, get_state) and replaces the
        /// storage's entries in AllFileEntries / AllFolderEntries. Pages through the entries when
        /// PluginClass.LimitOfFileOrFolderEntriesPerRequest is set.
        /// </summary>
        public bool GetFileStructure(string login)
        {
            RemoveFileStructure(login);

            int offset = 0;
            while (true)
            {
                string[][] getEntries = PluginClass.LimitOfFileOrFolderEntriesPerRequest > 0
                    ? Call("get_entries", "offset", offset.ToString(), "limit", PluginClass.LimitOfFileOrFolderEntriesPerRequest.ToString())
                    : Call("get_entries");
                HandleWebWeaverWebServiceResponse response = CallFileService("files", login, getEntries, MainDataTypes.GetState());
                if (response == null)
                {
                    return false;
                }

                ArrayList entries = response.GetParameterValueFromHashTable("entries") as ArrayList;
                if (entries != null)
                {
                    foreach (Hashtable entry in entries)
                    {
                        if (entry["type"].ToString() == "folder")
                        {
                            FolderEntry folder = FolderEntry.FromHashtable(entry, login);
                            AllFolderEntries[folder.Id] = folder;
                        }
                        else if (entry["type"].ToString() == "file")
                        {
                            FileEntry file = FileEntry.FromHashtable(entry, login);
                            AllFileEntries[file.Id] = file;
                        }
                    }
                }

                Hashtable quota = response.GetParameterValueFromHashTable("quota") as Hashtable;
                if (quota != null)
                {
                    QuotaEntry quotaEntry = new QuotaEntry();
                    quotaEntry.Login = login;
                    quotaEntry.UsedQuota = Convert.ToInt64(quota["usage"].ToString());
                    quotaEntry.FreeQuota = Convert.ToInt64(quota["free"].ToString());
                    quotaEntry.MaxQuota = Convert.ToInt64(quota["limit"].ToString());
                    QuotaEntry.AddSetQuota(login, quotaEntry);
                }

                // a page shorter than the limit is the last one
                if (PluginClass.LimitOfFileOrFolderEntriesPerRequest <= 0 || entries == null || entries.Count < PluginClass.LimitOfFileOrFolderEntriesPerRequest)
                {
                    return true;
                }
                offset = offset + entries.Count;
            }
        }

        /// <summary>
        /// Builds the tree of one storage from AllFolderEntries / AllFileEntries and keeps it in
        /// RootNodesDictionary. The root is named after the user or the group.
        /// </summary>
        public FolderData CreateLocalFileSystemStructure(string login)
        {
            FolderEntry rootEntry = new FolderEntry();
            rootEntry.Login = login;
            rootEntry.Readable = true;
            rootEntry.Writeable = true;
            FolderData root = new FolderData(rootEntry);
            root.IsReaded = true;
            root.FolderName = login;
            if (login == ConfigurationClass.WebweaverConfiguration.username)
            {
                root.FolderName = ConfigurationClass.WebweaverConfiguration.userNameInReality;
            }
            else
            {
                foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
                {
                    if (institution.Login == login)
                    {
                        root.FolderName = institution.FullName;
                    }
                }
            }
            rootEntry.FolderName = root.FolderName;

            FillFolder(root, string.Empty, login);
            RootNodesDictionary[login] = root;
            return root;
        }

        /// <summary>Puts the files and (recursively) the folders lying directly in folderId into folder.</summary>
        private void FillFolder(FolderData folder, string folderId, string login)
        {
            foreach (FolderEntry folderEntry in AllFolderEntries.Values)
            {
                if (folderEntry.Login == login && ParentId(folderEntry.Id) == folderId)
                {
                    FolderData subFolder = new FolderData(folderEntry);
                    subFolder.FolderName = folderEntry.FolderName;
                    subFolder.IsReaded = true;
                    FillFolder(subFolder, folderEntry.Id, login);
                    folder.FolderDataEntries[folderEntry.Id] = subFolder;
                }
            }
            foreach (FileEntry fileEntry in AllFileEntries.Values)
            {
                if (fileEntry.Login == login && ParentId(fileEntry.Id) == folderId)
                {
                    folder.FileEntries[fileEntry.Id] = fileEntry;
                }
            }
        }

        /// <summary>Removes all entries of one storage.</summary>
        public void RemoveFileStructure(string login)
        {
            foreach (string id in new List<string>(AllFileEntries.Keys))
            {
                if (AllFileEntries[id].Login == login)
                {
                    AllFileEntries.Remove(id);
                }
            }
            foreach (string id in new List<string>(AllFolderEntries.Keys))
            {
                if (AllFolderEntries[id].Login == login)
                {
                    AllFolderEntries.Remove(id);
                }
            }
            RootNodesDictionary.Remove(login);
        }

        /// <summary>The folder of an id: "/12,Docs/15,a.txt" gives "/12,Docs", a root entry "".</summary>
        public static string ParentId(string id)
        {
            return id.Substring(0, Math.Max(0, id.LastIndexOf('/')));
        }

        /// <summary>
        /// The right of the user in a storage: files_admin in the own one, else the group's member
        /// right starting with "files" (files, files_write, files_admin), "" without any.
        /// </summary>
        public static string GetFilesRight(string login)
        {
            if (login == ConfigurationClass.WebweaverConfiguration.username)
            {
                return "files_admin";
            }
            string filesRight = string.Empty;
            foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
            {
                if (institution.Login == login && institution.MemberRights != null)
                {
                    foreach (string right in institution.MemberRights)
                    {
                        if (right.StartsWith("files"))
                        {
                            filesRight = right;
                        }
                    }
                }
            }
            return filesRight;
        }

        /// <summary>The size of all files in a folder and its subfolders.</summary>
        public static long GetAllFileSizesInFolder(string folderId, string login)
        {
            long size = 0;
            foreach (FileEntry fileEntry in AllFileEntries.Values)
            {
                if (fileEntry.Login == login && fileEntry.Id.StartsWith(folderId + "/"))
                {
                    size = size + fileEntry.FileSize;
                }
            }
            return size;
        }

        #endregion

        #region Root notifications

        /// <summary>Reads the upload notification of a storage root (get_settings) into AllNotificationsDictionary.</summary>
        public RootNotification GetRootNotificationSettings(string login)
        {
            HandleWebWeaverWebServiceResponse response = CallFileService("files", login, MainDataTypes.GetSettings());
            if (response == null)
            {
                return null;
            }
            return SetRootNotification(login, response);
        }

        private RootNotification SetRootNotification(string login, HandleWebWeaverWebServiceResponse response)
        {
            RootNotification rootNotification = new RootNotification();
            rootNotification.Login = login;
            Hashtable settings = response.GetParameterValueFromHashTable("settings") as Hashtable;
            if (settings != null && settings["upload_notification"] is Hashtable)
            {
                Hashtable notification = (Hashtable)settings["upload_notification"];
                rootNotification.UploadNotificationForMe = notification["me"].ToString() == "1";
                rootNotification.NotificationList = FileEntry.GetNotificationUsers(notification);
            }
            AllNotificationsDictionary[login] = rootNotification;
            return rootNotification;
        }

        /// <summary>Adds a login to the upload notification of a storage root (set_settings).</summary>
        public static bool AddNotificationLogin(string login, string newNotificationLogin)
        {
            return ChangeRootNotification(login, "upload_notification_add_login", newNotificationLogin);
        }

        /// <summary>Changes the upload notification of a storage root and keeps the new settings.</summary>
        public static bool ChangeRootNotification(string login, string name, string value)
        {
            HandleWebWeaverWebServiceResponse response = CallFileService("files", login, Call("set_settings", name, value));
            if (response == null)
            {
                return false;
            }
            PluginClass.GetFileStorageForm().FileInformation.SetRootNotification(login, response);
            return true;
        }

        #endregion
    }
}
