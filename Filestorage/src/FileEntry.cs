using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PriveTix;
using MideTec;
using Plugin;

namespace Filestorage
{
    /// <summary>
    /// One file of a file storage and the server calls for files (focus files, for chunked
    /// uploads session_files). The id is the path of the file, e.g. "/12,Docs/15,a.txt".
    /// </summary>
    public class FileEntry
    {
        /// <summary>Characters a local file name may not hold are replaced by this one.</summary>
        public static char InvalidFileCharReplace = '_';

        /// <summary>Failed tries of the current upload; UploadThread resets it before each file.</summary>
        public static int UploadAttempts { get; set; }

        public string Id { get; set; }
        public string FileName { get; set; }
        /// <summary>Login of the storage (user or group) that holds the file.</summary>
        public string Login { get; set; }
        public string Description { get; set; }
        public long FileSize { get; set; }
        public bool Readable { get; set; }
        public bool Writeable { get; set; }
        public UserEntry CreationUser { get; set; }
        public UserEntry ModifiedUser { get; set; }
        public List<NotificationUser> DownloadNotificationsList { get; set; }
        /// <summary>1 if the own user is notified on downloads, else 0.</summary>
        public int OwnerDownloadNotification { get; set; }
        /// <summary>Link for texts on the server: {{files|login|id|label}}.</summary>
        public string InternalLink { get; set; }
        public string URL { get; set; }

        public FileEntry()
        {
            Id = string.Empty;
            FileName = string.Empty;
            Login = string.Empty;
            Description = string.Empty;
            InternalLink = string.Empty;
            URL = string.Empty;
            CreationUser = new UserEntry();
            ModifiedUser = new UserEntry();
            DownloadNotificationsList = new List<NotificationUser>();
        }

        #region Reading server entries

        /// <summary>A file from an entry of get_entries or from the file of add_file / import_session_file.</summary>
        public static FileEntry FromHashtable(Hashtable entry, string login)
        {
            FileEntry file = new FileEntry();
            file.Login = login;
            file.SetFromHashtable(entry);
            return file;
        }

        private void SetFromHashtable(Hashtable entry)
        {
            Id = entry["id"].ToString();
            FileName = entry["name"] != null ? entry["name"].ToString() : Id.Substring(Id.LastIndexOf(',') + 1);
            if (entry["size"] != null)
                FileSize = Convert.ToInt64(entry["size"].ToString());
            if (entry["description"] != null)
                Description = entry["description"].ToString();
            if (entry["readable"] != null)
                Readable = entry["readable"].ToString() == "1";
            if (entry["writable"] != null)
                Writeable = entry["writable"].ToString() == "1";
            if (entry["created"] is Hashtable)
                CreationUser = GetUserEntry((Hashtable)entry["created"]);
            if (entry["modified"] is Hashtable)
                ModifiedUser = GetUserEntry((Hashtable)entry["modified"]);
            if (entry["download_notification"] is Hashtable)
            {
                Hashtable notification = (Hashtable)entry["download_notification"];
                OwnerDownloadNotification = notification["me"].ToString() == "1" ? 1 : 0;
                DownloadNotificationsList = GetNotificationUsers(notification);
            }
            InternalLink = "{{files|" + Login + "|" + Id + "|" + WebweaverResources.GetString("FilesLabel.Text") + "}}";
        }

        /// <summary>The user and the date (Unix seconds, kept as UTC) of a created / modified hash.</summary>
        public static UserEntry GetUserEntry(Hashtable dated)
        {
            UserEntry userEntry = new UserEntry();
            if (dated["user"] is Hashtable)
            {
                Hashtable user = (Hashtable)dated["user"];
                userEntry.Login = user["login"].ToString();
                userEntry.Name = user["name_hr"].ToString();
                userEntry.RoleId = Convert.ToInt32(user["type"].ToString());
            }
            if (dated["date"] != null)
                userEntry.Date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Convert.ToDouble(dated["date"].ToString()));
            return userEntry;
        }

        /// <summary>The users of an upload_notification / download_notification hash.</summary>
        public static List<NotificationUser> GetNotificationUsers(Hashtable notification)
        {
            List<NotificationUser> users = new List<NotificationUser>();
            if (notification["users"] is ArrayList)
            {
                foreach (Hashtable user in (ArrayList)notification["users"])
                {
                    NotificationUser notificationUser = new NotificationUser();
                    notificationUser.Login = user["login"].ToString();
                    notificationUser.FullName = user["name_hr"].ToString();
                    notificationUser.Role = Convert.ToInt32(user["type"].ToString());
                    users.Add(notificationUser);
                }
            }
            return users;
        }

        /// <summary>The modification by the own user at the date of a reply.</summary>
        private static UserEntry OwnModification(HandleWebWeaverWebServiceResponse response)
        {
            Hashtable dated = new Hashtable();
            dated["date"] = response.GetParameterValueFromHashTable("date") is string ? response.GetParameterValueFromHashTable("date") : "0";
            UserEntry userEntry = GetUserEntry(dated);
            userEntry.Login = ConfigurationClass.WebweaverConfiguration.username;
            userEntry.Name = ConfigurationClass.WebweaverConfiguration.userNameInReality;
            userEntry.RoleId = WebweaverConfigurationClass.userRoleId;
            return userEntry;
        }

        #endregion

        #region Local files

        /// <summary>
        /// A new local path for a file of the storage: TempPath/user/random folder/file name, or ""
        /// if the file is not known.
        /// </summary>
        public static string CreateLocalTempPath(string fileId, string login)
        {
            if (!WebweaverFileInformation.AllFileEntries.ContainsKey(fileId) || WebweaverFileInformation.AllFileEntries[fileId].Login != login)
            {
                return string.Empty;
            }
            return PluginClass.TempPath + Path.DirectorySeparatorChar + ConfigurationClass.WebweaverConfiguration.username
                + Path.DirectorySeparatorChar + Guid.NewGuid().ToString() + Path.DirectorySeparatorChar
                + RemoveSpecialCharactersFromFileName(WebweaverFileInformation.AllFileEntries[fileId].FileName);
        }

        /// <summary>Replaces the characters a local file name may not hold (and all above 255).</summary>
        public static string RemoveSpecialCharactersFromFileName(string fileName)
        {
            foreach (char restrictedCharacter in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(restrictedCharacter, InvalidFileCharReplace);
            }
            for (int i = 0; i < fileName.Length; i++)
            {
                if (fileName[i] > 255)
                {
                    fileName = fileName.Replace(fileName[i], InvalidFileCharReplace);
                }
            }
            return fileName;
        }

        /// <summary>
        /// Downloads a file (in parts) and saves it as localFilePath. With askBeforeOverwrite an
        /// existing local file is only replaced after the user agreed.
        /// </summary>
        public static bool DownloadAndSaveFile(string login, string fileId, string localFilePath, bool askBeforeOverwrite)
        {
            if (askBeforeOverwrite && File.Exists(localFilePath))
            {
                if (MessageBox.Show(WebweaverResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text").Replace("%1", localFilePath),
                    WebweaverResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }

            string downloadedPath = DownloadThread.DownloadFile(fileId, login, 0, MainFileEntry.upAndDownloadPartSize);
            if (string.IsNullOrEmpty(downloadedPath))
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(localFilePath));
                if (File.Exists(localFilePath))
                {
                    File.Delete(localFilePath);
                }
                File.Move(downloadedPath, localFilePath);
                Directory.Delete(Path.GetDirectoryName(downloadedPath));
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion

        #region Upload

        /// <summary>
        /// Checks a local file before an upload: the folder must be writeable (or the user
        /// files_admin), the file readable, not empty and not above PluginClass.MaxFileSize.
        /// </summary>
        private static bool CheckUpload(string filePath, string folderId, string login)
        {
            if (WebweaverFileInformation.AllFolderEntries.ContainsKey(folderId) && !WebweaverFileInformation.AllFolderEntries[folderId].Writeable
                && !WebweaverFileInformation.GetFilesRight(login).Contains("admin"))
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Text"), WebweaverResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            FileInfo fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.FileEntryClass.FileReadingError.Text"), WebweaverResources.GetString("Filestorage.FileEntryClass.FileReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (fileInfo.Length == 0)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Text"), WebweaverResources.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (fileInfo.Length > PluginClass.MaxFileSize)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.FileEntryClass.FileUploadLimitExceeded.Text").Replace("%1", fileInfo.Name), WebweaverResources.GetString("Filestorage.FileEntryClass.FileUploadLimitExceeded.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uploads a local file in one request (add_file). An existing file of that name gets the
        /// new content. Returns the new entry, which is taken into the loaded structure.
        /// </summary>
        public static FileEntry UploadFile(string filePath, string folderId, string login, string description, bool refreshView)
        {
            if (!CheckUpload(filePath, folderId, login))
            {
                return null;
            }
            string data;
            try
            {
                data = Convert.ToBase64String(File.ReadAllBytes(filePath));
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.FileEntryClass.FileReadingError.Text"), WebweaverResources.GetString("Filestorage.FileEntryClass.FileReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            HandleWebWeaverWebServiceResponse response = WebweaverFileInformation.CallFileService("files", login,
                WebweaverFileInformation.Call("add_file", "folder_id", folderId, "name", Path.GetFileName(filePath), "data", data, "description", description ?? string.Empty));
            return TakeUploadedFile(response, login, refreshView);
        }

        /// <summary>
        /// Uploads a local file: up to partSize bytes with add_file, a larger file part by part into
        /// a session file (session_files add_file, append_file) that is then imported into the
        /// folder (import_session_file). Returns the new entry or null.
        /// </summary>
        public static FileEntry UploadFileSessionFile(string filePath, string description, string folderId, string login, long partSize)
        {
            if (!File.Exists(filePath) || new FileInfo(filePath).Length <= partSize)
            {
                return UploadFile(filePath, folderId, login, description, true);
            }
            if (!CheckUpload(filePath, folderId, login))
            {
                return null;
            }

            string sessionFileId = string.Empty;
            try
            {
                using (FileStream stream = File.OpenRead(filePath))
                {
                    PluginClass.GetFileStorageForm().SetMaximumMainProgressBar((int)(stream.Length / partSize) + 1);
                    PluginClass.SetFileStorageFormMainProgressBarValue(0);
                    while (stream.Position < stream.Length)
                    {
                        byte[] part = new byte[Math.Min(partSize, stream.Length - stream.Position)];
                        int count = 0;
                        while (count < part.Length)
                        {
                            count += stream.Read(part, count, part.Length - count);
                        }
                        HandleWebWeaverWebServiceResponse partResponse = sessionFileId.Length == 0
                            ? WebweaverFileInformation.CallFileService("session_files", string.Empty, WebweaverFileInformation.Call("add_file", "name", Path.GetFileName(filePath), "data", Convert.ToBase64String(part)))
                            : WebweaverFileInformation.CallFileService("session_files", string.Empty, WebweaverFileInformation.Call("append_file", "id", sessionFileId, "data", Convert.ToBase64String(part)));
                        if (partResponse == null)
                        {
                            // the whole file is sent again, at most three times
                            UploadAttempts++;
                            return UploadAttempts < 3 ? UploadFileSessionFile(filePath, description, folderId, login, partSize) : null;
                        }
                        if (sessionFileId.Length == 0)
                        {
                            sessionFileId = ((Hashtable)partResponse.GetParameterValueFromHashTable("file"))["id"].ToString();
                        }
                        PluginClass.GetFileStorageForm().IncrementMainProgressBar();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.FileEntryClass.FileReadingError.Text"), WebweaverResources.GetString("Filestorage.FileEntryClass.FileReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            HandleWebWeaverWebServiceResponse response = WebweaverFileInformation.CallFileService("files", login,
                WebweaverFileInformation.Call("import_session_file", "id", sessionFileId, "folder_id", folderId, "description", description ?? string.Empty));
            WebweaverFileInformation.CallFileService("session_files", string.Empty, WebweaverFileInformation.Call("delete_file", "id", sessionFileId));
            return TakeUploadedFile(response, login, true);
        }

        /// <summary>Enters the file of an upload reply into the loaded structure (and the used quota).</summary>
        private static FileEntry TakeUploadedFile(HandleWebWeaverWebServiceResponse response, string login, bool refreshView)
        {
            if (response == null || !(response.GetParameterValueFromHashTable("file") is Hashtable))
            {
                return null;
            }
            FileEntry newFile = FromHashtable((Hashtable)response.GetParameterValueFromHashTable("file"), login);
            newFile.CreationUser = OwnModification(response);
            newFile.ModifiedUser = OwnModification(response);
            if (WebweaverFileInformation.AllFileEntries.ContainsKey(newFile.Id) && QuotaEntryData.QuotaList.ContainsKey(login))
            {
                QuotaEntryData.QuotaList[login].UsedQuota -= WebweaverFileInformation.AllFileEntries[newFile.Id].FileSize;
                QuotaEntryData.QuotaList[login].FreeQuota += WebweaverFileInformation.AllFileEntries[newFile.Id].FileSize;
            }
            WebweaverFileInformation.AllFileEntries[newFile.Id] = newFile;
            if (QuotaEntryData.QuotaList.ContainsKey(login))
            {
                QuotaEntryData.QuotaList[login].UsedQuota += newFile.FileSize;
                QuotaEntryData.QuotaList[login].FreeQuota -= newFile.FileSize;
            }
            if (refreshView)
            {
                RefreshView(login, WebweaverFileInformation.ParentId(newFile.Id));
            }
            return newFile;
        }

        /// <summary>Shows the folder again if it is the one on screen.</summary>
        private static void RefreshView(string login, string folderId)
        {
            try
            {
                MainForm form = PluginClass.GetFileStorageForm();
                if (form.SelectedRootFolderLogin == login && form.IdOfCurrentShowedFolder == folderId)
                {
                    form.ShowFiles(folderId, false);
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Delete, rename, move

        /// <summary>Deletes one file.</summary>
        public static bool DeleteFile(string fileId, string login)
        {
            return DeleteFiles(new List<string> { fileId }, login, true);
        }

        /// <summary>Deletes files (one delete_file per id in one request) and removes them from the loaded structure.</summary>
        public static bool DeleteFiles(List<string> fileIdList, string login, bool refreshView)
        {
            if (fileIdList.Count == 0)
            {
                return true;
            }
            string[][][] calls = new string[fileIdList.Count][][];
            for (int i = 0; i < fileIdList.Count; i++)
            {
                calls[i] = WebweaverFileInformation.Call("delete_file", "id", fileIdList[i]);
            }
            if (WebweaverFileInformation.CallFileService("files", login, calls) == null)
            {
                return false;
            }
            foreach (string fileId in fileIdList)
            {
                if (WebweaverFileInformation.AllFileEntries.ContainsKey(fileId))
                {
                    if (QuotaEntryData.QuotaList.ContainsKey(login))
                    {
                        QuotaEntryData.QuotaList[login].UsedQuota -= WebweaverFileInformation.AllFileEntries[fileId].FileSize;
                        QuotaEntryData.QuotaList[login].FreeQuota += WebweaverFileInformation.AllFileEntries[fileId].FileSize;
                    }
                    WebweaverFileInformation.AllFileEntries.Remove(fileId);
                }
            }
            if (refreshView)
            {
                RefreshView(login, WebweaverFileInformation.ParentId(fileIdList[0]));
            }
            return true;
        }

        /// <summary>Sends set_file with one change and takes the changed file into the loaded structure.</summary>
        private static FileEntry ChangeFile(string login, string fileId, string name, string value)
        {
            HandleWebWeaverWebServiceResponse response = WebweaverFileInformation.CallFileService("files", login, WebweaverFileInformation.Call("set_file", "id", fileId, name, value));
            if (response == null)
            {
                return null;
            }
            FileEntry fileEntry = WebweaverFileInformation.AllFileEntries.ContainsKey(fileId) ? WebweaverFileInformation.AllFileEntries[fileId] : new FileEntry();
            fileEntry.Login = login;
            if (response.GetParameterValueFromHashTable("file") is Hashtable)
            {
                WebweaverFileInformation.AllFileEntries.Remove(fileId);
                fileEntry.SetFromHashtable((Hashtable)response.GetParameterValueFromHashTable("file"));
                WebweaverFileInformation.AllFileEntries[fileEntry.Id] = fileEntry;
            }
            fileEntry.ModifiedUser = OwnModification(response);
            return fileEntry;
        }

        /// <summary>Changes the description of a file.</summary>
        public static bool ChangeFileDescription(string login, string fileId, string newDescription)
        {
            return ChangeFile(login, fileId, "description", newDescription) != null;
        }

        /// <summary>Renames a file; the id keeps its number and gets the new name.</summary>
        public static FileEntry ChangeFileName(string login, string fileId, string newName)
        {
            return ChangeFile(login, fileId, "name", newName);
        }

        /// <summary>Moves a file into another folder of the same storage; the file gets a new id.</summary>
        public static FileEntry MoveFileDirectly(string login, string fileId, string newFolderId)
        {
            return ChangeFile(login, fileId, "folder_id", newFolderId);
        }

        #endregion

        #region Notifications

        /// <summary>Adds a login that is notified when the file is downloaded.</summary>
        public static bool AddFileNotificationLogin(string login, string fileId, string newNotificationLogin)
        {
            return ChangeFile(login, fileId, "download_notification_add_login", newNotificationLogin) != null;
        }

        /// <summary>Removes a login from the download notification of the file.</summary>
        public static bool DeleteFileNotificationLogin(string login, string fileId, string deleteNotificationLogin)
        {
            return ChangeFile(login, fileId, "download_notification_delete_login", deleteNotificationLogin) != null;
        }

        /// <summary>Switches the download notification of the own user on or off.</summary>
        public static bool ChangeFileNotification(string fileId, string login, bool notificationValue)
        {
            return ChangeFile(login, fileId, "download_notification_me", notificationValue ? "1" : "0") != null;
        }

        #endregion
    }
}
