using System;
using System.Collections;
using System.Collections.Generic;
using PriveTix;
using MideTec;
using Plugin;

namespace Filestorage
{
    /// <summary>
    /// One folder of a file storage and the server calls for folders (focus files). The id is the
    /// path of the folder, e.g. "/12,Docs"; the root of a storage has the id "".
    /// </summary>
    public class FolderEntry
    {
        public string Id { get; set; }
        public string FolderName { get; set; }
        /// <summary>Login of the storage (user or group) that holds the folder.</summary>
        public string Login { get; set; }
        public string Description { get; set; }
        public long FolderSize { get; set; }
        public bool Readable { get; set; }
        public bool Writeable { get; set; }
        public UserEntry CreationUser { get; set; }
        public UserEntry ModifiedUser { get; set; }
        public List<NotificationUser> UploadNotificationsList { get; set; }
        /// <summary>True if the own user is notified on uploads into the folder.</summary>
        public bool OwnerUploadNotification { get; set; }
        public string InternalLink { get; set; }
        public string URL { get; set; }

        public FolderEntry()
        {
            Id = string.Empty;
            FolderName = string.Empty;
            Login = string.Empty;
            Description = string.Empty;
            InternalLink = string.Empty;
            URL = string.Empty;
            CreationUser = new UserEntry();
            ModifiedUser = new UserEntry();
            UploadNotificationsList = new List<NotificationUser>();
        }

        /// <summary>A folder from an entry of get_entries or from the folder of add_folder / set_folder.</summary>
        public static FolderEntry FromHashtable(Hashtable entry, string login)
        {
            FolderEntry folder = new FolderEntry();
            folder.Login = login;
            folder.SetFromHashtable(entry);
            return folder;
        }

        private void SetFromHashtable(Hashtable entry)
        {
            Id = entry["id"].ToString();
            FolderName = entry["name"] != null ? entry["name"].ToString() : Id.Substring(Id.LastIndexOf(',') + 1);
            if (entry["size"] != null)
                FolderSize = Convert.ToInt64(entry["size"].ToString());
            if (entry["description"] != null)
                Description = entry["description"].ToString();
            if (entry["readable"] != null)
                Readable = entry["readable"].ToString() == "1";
            if (entry["writable"] != null)
                Writeable = entry["writable"].ToString() == "1";
            if (entry["created"] is Hashtable)
                CreationUser = FileEntry.GetUserEntry((Hashtable)entry["created"]);
            if (entry["modified"] is Hashtable)
                ModifiedUser = FileEntry.GetUserEntry((Hashtable)entry["modified"]);
            if (entry["upload_notification"] is Hashtable)
            {
                Hashtable notification = (Hashtable)entry["upload_notification"];
                OwnerUploadNotification = notification["me"].ToString() == "1";
                UploadNotificationsList = FileEntry.GetNotificationUsers(notification);
            }
            InternalLink = "{{files|" + Login + "|" + Id + "|" + WebweaverResources.GetString("FilesLabel.Text") + "}}";
        }

        /// <summary>
        /// Creates a folder in the folder currentFolderId ("" = root). Returns the new folder, which
        /// is taken into AllFolderEntries, or null.
        /// </summary>
        public static FolderEntry CreateFolder(string currentFolderId, string login, string newFolderName, string description)
        {
            HandleWebWeaverWebServiceResponse response = WebweaverFileInformation.CallFileService("files", login,
                WebweaverFileInformation.Call("add_folder", "folder_id", currentFolderId, "name", newFolderName, "description", description ?? string.Empty));
            if (response == null || !(response.GetParameterValueFromHashTable("folder") is Hashtable))
            {
                return null;
            }
            FolderEntry folder = FromHashtable((Hashtable)response.GetParameterValueFromHashTable("folder"), login);
            folder.Readable = true;
            folder.Writeable = true;
            Hashtable created = new Hashtable();
            created["date"] = response.GetParameterValueFromHashTable("date") is string ? response.GetParameterValueFromHashTable("date") : "0";
            folder.CreationUser = FileEntry.GetUserEntry(created);
            folder.CreationUser.Login = ConfigurationClass.WebweaverConfiguration.username;
            folder.CreationUser.Name = ConfigurationClass.WebweaverConfiguration.userNameInReality;
            folder.ModifiedUser = folder.CreationUser;
            WebweaverFileInformation.AllFolderEntries[folder.Id] = folder;
            return folder;
        }

        /// <summary>Deletes a folder with its contents and removes them from the loaded structure.</summary>
        public static bool DeleteFolder(string folderId, string login)
        {
            if (WebweaverFileInformation.CallFileService("files", login, WebweaverFileInformation.Call("delete_folder", "id", folderId)) == null)
            {
                return false;
            }
            RemoveFromFileStructure(folderId, login);
            return true;
        }

        /// <summary>Removes a folder and everything in it from AllFolderEntries and AllFileEntries.</summary>
        private static void RemoveFromFileStructure(string folderId, string login)
        {
            foreach (string id in new List<string>(WebweaverFileInformation.AllFileEntries.Keys))
            {
                if (WebweaverFileInformation.AllFileEntries[id].Login == login && id.StartsWith(folderId + "/"))
                {
                    if (QuotaEntryData.QuotaList.ContainsKey(login))
                    {
                        QuotaEntryData.QuotaList[login].UsedQuota -= WebweaverFileInformation.AllFileEntries[id].FileSize;
                        QuotaEntryData.QuotaList[login].FreeQuota += WebweaverFileInformation.AllFileEntries[id].FileSize;
                    }
                    WebweaverFileInformation.AllFileEntries.Remove(id);
                }
            }
            foreach (string id in new List<string>(WebweaverFileInformation.AllFolderEntries.Keys))
            {
                if (WebweaverFileInformation.AllFolderEntries[id].Login == login && (id == folderId || id.StartsWith(folderId + "/")))
                {
                    WebweaverFileInformation.AllFolderEntries.Remove(id);
                }
            }
        }

        /// <summary>
        /// Sends set_folder with changes. A rename or move changes the ids of the folder and of
        /// everything in it, so the storage is read again then.
        /// </summary>
        private static bool ChangeFolder(string login, string folderId, params string[] namesAndValues)
        {
            string[] arguments = new string[namesAndValues.Length + 2];
            arguments[0] = "id";
            arguments[1] = folderId;
            Array.Copy(namesAndValues, 0, arguments, 2, namesAndValues.Length);
            HandleWebWeaverWebServiceResponse response = WebweaverFileInformation.CallFileService("files", login, WebweaverFileInformation.Call("set_folder", arguments));
            if (response == null)
            {
                return false;
            }
            if (response.GetParameterValueFromHashTable("folder") is Hashtable)
            {
                Hashtable folder = (Hashtable)response.GetParameterValueFromHashTable("folder");
                if (folder["id"].ToString() != folderId)
                {
                    PluginClass.GetFileStorageForm().FileInformation.GetFileStructure(login);
                    PluginClass.GetFileStorageForm().FileInformation.CreateLocalFileSystemStructure(login);
                    return true;
                }
                if (WebweaverFileInformation.AllFolderEntries.ContainsKey(folderId))
                {
                    WebweaverFileInformation.AllFolderEntries[folderId].SetFromHashtable(folder);
                }
            }
            return true;
        }

        /// <summary>Changes the description of a folder.</summary>
        public static bool ChangeFolderDescription(string login, string folderId, string newDescription)
        {
            return ChangeFolder(login, folderId, "description", newDescription);
        }

        /// <summary>Renames a folder.</summary>
        public static bool ChangeFolderName(string login, string folderId, string newName)
        {
            return ChangeFolder(login, folderId, "name", newName);
        }

        /// <summary>Moves a folder with its contents into another folder of the same storage.</summary>
        public static bool MoveFolderDirectly(string login, string folderId, string newFolderId)
        {
            return ChangeFolder(login, folderId, "folder_id", newFolderId);
        }

        /// <summary>Sets who may read and write in a folder.</summary>
        public static bool ChangeReadableOrWriteable(string login, string folderId, bool newReadableStatus, bool newWriteableStatus)
        {
            return ChangeFolder(login, folderId, "readable", newReadableStatus ? "1" : "0", "writable", newWriteableStatus ? "1" : "0");
        }

        /// <summary>Adds a login that is notified on uploads into the folder.</summary>
        public static bool AddFolderNotificationLogin(string login, string folderId, string newNotificationLogin)
        {
            return ChangeFolder(login, folderId, "upload_notification_add_login", newNotificationLogin);
        }

        /// <summary>Removes a login from the upload notification of the folder.</summary>
        public static bool DeleteFolderNotificationLogin(string login, string folderId, string deleteNotificationLogin)
        {
            return ChangeFolder(login, folderId, "upload_notification_delete_login", deleteNotificationLogin);
        }

        /// <summary>Removes a login from the upload notification of the storage root (set_settings).</summary>
        public static bool DeleteFolderNotificationLogin(string login, string deleteNotificationLogin)
        {
            return WebweaverFileInformation.ChangeRootNotification(login, "upload_notification_delete_login", deleteNotificationLogin);
        }

        /// <summary>
        /// Switches the upload notification of the own user on or off, for the storage root when
        /// folderId is "".
        /// </summary>
        public static bool ChangeFolderNotification(string folderId, string login, bool notificationValue)
        {
            if (string.IsNullOrEmpty(folderId))
            {
                return WebweaverFileInformation.ChangeRootNotification(login, "upload_notification_me", notificationValue ? "1" : "0");
            }
            return ChangeFolder(login, folderId, "upload_notification_me", notificationValue ? "1" : "0");
        }
    }
}
