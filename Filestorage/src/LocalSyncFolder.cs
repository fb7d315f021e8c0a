/*
 * Tracks a local folder tree that mirrors a remote file store for one login. It reports what
 * changed locally and applies remote changes to disk. FileSystemWatcher handlers fill the pending
 * lists and the two rename tables under syncLock. GetChangesSinceLastCheck rescans the tree
 * against the sync database and the cached remote entries, then returns copies of everything
 * pending and clears the originals. The methods that apply remote changes act on the disk first
 * and then write the sync database, which each call fetches from a shared dictionary keyed by the
 * configured username. Remote ids are '/'-separated pieces whose text after the first comma is the
 * local name.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using MideTec;
using System.Security.Cryptography;
using System.Net.Sockets;
using Microsoft.Win32;

namespace Filestorage
{
    /// <summary>
    /// One instance per synced root holds the root path, the login, the pending change lists and
    /// the rename tables. Instances made by GetAllLocalDirectories carry only a path and the
    /// configured username, so they can sit in folder lists and be matched by path.
    /// </summary>
    public class LocalSyncFolder
    {
        //## Attributes ##

        public string LocalSyncFolderRootPath { get; set; }
        /// <summary>
        /// Set while RenameFileLocal or RenameFolderLocal does its disk and database work. The
        /// Renamed handler returns at once while it is true.
        /// </summary>
        private bool automaticRename { get; set; }
        /// <summary>
        /// New paths of renames started by this class. The Renamed handler removes a path when its
        /// event arrives and then ignores that event, which still works for events that come after
        /// automaticRename is false again. All access is under syncLock.
        /// </summary>
        private readonly List<string> automaticRenamePaths = new List<string>();
        /// <summary>
        /// Guards the pending lists, the rename tables and automaticRenamePaths, because
        /// FileSystemWatcher raises its events on thread pool threads while
        /// GetChangesSinceLastCheck may be scanning.
        /// </summary>
        private readonly object syncLock = new object();
        /// <summary>
        /// Static, so a call to either Start method on any instance replaces the one shared
        /// reference. Handlers stay attached to whichever watcher they were added to.
        /// </summary>
        public static System.IO.FileSystemWatcher LocalFileSystemWatcher { get; set; }
        /// <summary>
        /// Login used to look up remote entries and sync rows. The sync database itself is chosen
        /// by the configured username, not by this value.
        /// </summary>
        private string remoteFilestorageLogin { get; set; }
        private Dictionary<string, string> renamedFilesHashtable { get; set; } // newPath, oldPath
        private Dictionary<string, string> renamedFoldersHashtable { get; set; } // newPath, oldPath

        /// <summary>
        /// Pending file changes, filled by the watcher handlers and by the scans, and emptied by
        /// GetChangesSinceLastCheck.
        /// </summary>
        public List<LocalSyncFile> ChangedFilesList { get; set; }
        public List<LocalSyncFile> NewFilesList { get; set; }
        public List<LocalSyncFile> RemovedFilesList { get; set; }
        public List<LocalSyncFile> RenamedFilesList { get; set; }

        /// <summary>
        /// Pending folder changes, filled by the scans and the Renamed handler and emptied by
        /// GetChangesSinceLastCheck.
        /// </summary>
        public List<LocalSyncFolder> NewFoldersList { get; set; }
        public List<LocalSyncFolder> RemovedFoldersList { get; set; }
        //## Constructors ##
        public LocalSyncFolder()
        {
            // Starts no watcher. GetAllLocalDirectories calls Init with the real path right after
            // this.
            this.Init(string.Empty, string.Empty);
        }

        /// <summary>
        /// Every instance built with a path starts its own rename watcher. GetAllLocalDirectories
        /// does not use this constructor for the instances it creates.
        /// </summary>
        public LocalSyncFolder(string syncPath, string Login)
        {
            // Init must run first, because the watcher below opens on LocalSyncFolderRootPath.
            this.Init(syncPath, Login);
            this.StartLocalFileSystemWatcherForRenaming();
        }

        //## Methods ##

        public static List<LocalSyncFolder> GetAllLocalDirectories(string path, bool recursive)
        {
            // Lists the subfolders of path, either every level or only the first.
            // Directory.GetDirectories throws if path does not exist.
            List<LocalSyncFolder> result = new List<LocalSyncFolder>();
            string[] folders = Directory.GetDirectories(path, "*.*", recursive ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);

            foreach (string folderPath in folders)
            {
                LocalSyncFolder folder = new LocalSyncFolder();
                // Init is used instead of the two-argument constructor, so these instances do not
                // each start a watcher and replace the static one.
                folder.Init(folderPath, PriveTix.ConfigurationClass.WebweaverConfiguration.username);
                result.Add(folder);
            }

            return result;
        }

        public static List<LocalSyncFile> GetAllLocalFiles(string path)
        {
            // Always searches every level below path. Each entry stores the file's last write time
            // as read during this scan.
            List<LocalSyncFile> result = new List<LocalSyncFile>();
            string[] files = Directory.GetFiles(path, "*.*", System.IO.SearchOption.AllDirectories);

            foreach (string filePath in files)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                result.Add(new LocalSyncFile(filePath, fileInfo.LastWriteTime));
            }

            return result;
        }

        public static List<LocalSyncFile> GetAllLocalFiles(string path, bool recursive)
        {
            // Same as the one-argument form, but it can stay at the top level.
            // GetLocalFilesAndFoldersForPath calls it non-recursively, so each scan step sees only
            // one folder.
            List<LocalSyncFile> result = new List<LocalSyncFile>();
            string[] files = Directory.GetFiles(path, "*.*", recursive?System.IO.SearchOption.AllDirectories:System.IO.SearchOption.TopDirectoryOnly);
            
            foreach (string filePath in files)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                result.Add(new LocalSyncFile(filePath, fileInfo.LastWriteTime));
            }

            return result;
        }

        public static List<string> FindAllNewFilesSinceDate(string searchPath, DateTime lastSyncTime)
        {
            // Walks the tree depth first and collects paths in this order: this level's files,
            // then its folders, then each folder's results. A file is included when its last write
            // or last access time is after lastSyncTime. A folder is included when its own last
            // write time is after it.
            List<string> result = new List<string>();

            //Get all files in top folder
            string[] files = Directory.GetFiles(searchPath);

            //check if file is in the last sync time range
            for (int i = 0; i < files.Length; i++)
            {
                //check if new files
                if (System.IO.File.GetLastWriteTime(files[i]) > lastSyncTime || System.IO.File.GetLastAccessTime(files[i]) > lastSyncTime)
                {
                    result.Add(files[i]);
                }
            }

            //Get all folders in top folder
            string[] folders = Directory.GetDirectories(searchPath);

            //check if folder is in the last sync time range
            for (int i = 0; i < folders.Length; i++)
            {
                if (Directory.GetLastWriteTime(folders[i]) > lastSyncTime)
                {
                    result.Add(folders[i]);
                }
            }

            // Every subfolder is searched even when it was not listed, because a file can change
            // without moving its folder's write time past lastSyncTime.
            foreach (string path in folders)
            {
                List<string> temp = FindAllNewFilesSinceDate(path, lastSyncTime);
                foreach (string item in temp)
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the cached remote entry for a local file by walking the remote folder tree for
        /// login one name at a time. Example: root C:\Sync and file C:\Sync\A\B\f.txt give
        /// folderpath C:\Sync\A\B, pathWithoutRoot \A\B and the pieces "", "A", "B". The loop
        /// starts at index 1 to skip the empty piece before the first separator, descends into A
        /// and then B, and finally matches f.txt by name.
        /// </summary>
        public static FileEntry CheckForRemoteFile(string localFilePath, string login, string localFolderRootPath)
        {
            FileEntry result = null;
            string filename = Path.GetFileName(localFilePath);
            string folderpath = Path.GetDirectoryName(localFilePath);
            FolderData actualFolder = null;

            // A file directly in the root uses the root folder data with no walk.
            if (localFolderRootPath == folderpath)
                actualFolder = RemoteSyncFilestorage.FilestorageDictionary[login];
            else
            {
                FolderData rootFolder = RemoteSyncFilestorage.FilestorageDictionary[login];
                Dictionary<string, FolderData> dic = rootFolder.FolderDataEntries;
                // The root prefix is removed by length, so folderpath is expected to start with
                // localFolderRootPath exactly.
                string pathWithoutRoot = folderpath.Remove(0, localFolderRootPath.Length);
                string[] directories = pathWithoutRoot.Split(System.IO.Path.DirectorySeparatorChar);
                for (int i = 1; i < directories.Length; i++)
                {
                    actualFolder = null;
                    foreach (FolderData f in dic.Values)
                    {
                        // If several child folders share a name, the last one matched wins. If
                        // none matches, there is no remote file for this path.
                        if (f.FolderInformation.FolderName == directories[i])
                            actualFolder = f;
                    }

                    if (actualFolder == null)
                        return null;

                    dic = actualFolder.FolderDataEntries;
                }
            }

            // The first file with a matching name wins. If none matches, result stays null.
            foreach (FileEntry fileEntry in actualFolder.FileEntries.Values)
            {
                if (fileEntry.FileName == filename)
                {
                    result = fileEntry;
                    break;
                }
            }

            return result;
        }

        public static FolderEntry CheckForRemoteFolder(string localFolderPath, string login, string localFolderRootPath)
        {
            // Maps a local folder path to its remote folder entry. It takes the id from the sync
            // database of the configured username, then searches the cached remote folders for
            // login. Returns null when the database has no id or no cached folder carries it. The
            // stored id is trimmed before comparing, so surrounding spaces do not stop a match.
            SyncFolderDataBase syncDatabase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
            string folderId = syncDatabase.GetFolderIdForLocalPath(localFolderPath, login);
            
            if (folderId != string.Empty)
            {
                foreach (FolderEntry folderEntry in RemoteSyncFilestorage.AllRemoteFoldersDictionary[login])
                {
                    if (folderEntry.Id == folderId.Trim())
                        return folderEntry;
                }
            }

            return null;
        }
        
        private static bool FileIsAvaiable(string path)
        {
            // Reports whether the file can be opened for reading with no sharing, which fails
            // while another process holds it open. Any exception counts as not available,
            // including a missing file or denied access. The stream is closed in finally, but the
            // variable keeps its reference, so a successful open returns true.
            System.IO.Stream stream = null;
         
            try
            {
                stream = System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            
            return stream != null;
        }

        public void StartLocalFileSystemWatcher()
        {
            // Watches the whole tree under the root for changes, deletions, renames and creations,
            // and sends each event to the matching handler below. The root path must name an
            // existing directory, or the FileSystemWatcher constructor throws.
            LocalFileSystemWatcher = new System.IO.FileSystemWatcher(this.LocalSyncFolderRootPath);
            LocalFileSystemWatcher.IncludeSubdirectories = true;
            LocalFileSystemWatcher.EnableRaisingEvents = true;
            LocalFileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(this.LocalFileSystemWatcherChanged);
            LocalFileSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(this.LocalFileSystemWatcherDeleted);
            LocalFileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(this.LocalFileSystemWatcherRenamed);
            LocalFileSystemWatcher.Created += new System.IO.FileSystemEventHandler(this.LocalFileSystemWatcherCreated);
        }

        public void StartLocalFileSystemWatcherForRenaming()
        {
            // Watches only renames. It is used by the two-argument constructor and replaces the
            // static watcher reference just as StartLocalFileSystemWatcher does.
            LocalFileSystemWatcher = new System.IO.FileSystemWatcher(this.LocalSyncFolderRootPath);
            LocalFileSystemWatcher.IncludeSubdirectories = true;
            LocalFileSystemWatcher.EnableRaisingEvents = true;
            LocalFileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(this.LocalFileSystemWatcherRenamed);
        }

        public bool ChangeFileLocal(string remoteFileId)
        {
            // Replaces a local file with the current remote copy. It finds the cached remote entry
            // by id, works out its local path, downloads into that file's folder and then swaps
            // the sync row. If several cached entries share the id, the last one wins, because the
            // loop does not break. Returns false when no entry matches.
            SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
            FileEntry fileEntry = null;

            foreach (FileEntry f in (System.Collections.ArrayList)RemoteSyncFilestorage.AllRemoteFilesDictionary[remoteFilestorageLogin])
            {
                if (f.Id == remoteFileId.Trim())
                    fileEntry = f;
            }

            if (fileEntry == null)
                return false;

            string localFilePath = RemoteSyncFilestorage.CheckForSameFileNameInLocalPath(fileEntry, LocalSyncFolderRootPath);

            // Keeps everything before the last separator. Example: C:\Sync\A\f.txt gives
            // C:\Sync\A, the folder the download writes into.
            string path = localFilePath.Substring(0, localFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

            // The && chain stops at the first failure. A failed download leaves the database as it
            // was, and a failed delete skips the insert.
            return RemoteSyncFilestorage.DownloadAndSaveFilesPartial(remoteFilestorageLogin, remoteFileId, path) &&
            syncDataBase.DeleteSyncEntry(localFilePath, remoteFilestorageLogin) &&
            syncDataBase.InsertSyncEntry(localFilePath, remoteFileId, remoteFilestorageLogin);
        }

        public bool CreateIconedFolderInWindows(string folderName, string iconFileUrl)
        {
            // Defaults: icon index 0, a fixed tooltip, sharing not prevented and delete
            // confirmation on.
            return this.CreateIconedFolderInWindows(folderName, iconFileUrl, 0, "WebWeaver Sync Folder", false, true);
        }

        public bool CreateIconedFolderInWindows(string folderName, string iconFileUrl, int iconIndex, string toolTip, bool preventSharing, bool confirmDelete)
        {
            // Turns folderName into a shell folder with a custom icon. It creates the folder if
            // needed, downloads the icon into it as root_icon.ico, writes desktop.ini pointing at
            // that icon, then marks the folder System and both files Hidden. Each stage returns
            // false on any exception and leaves the earlier stages in place.
            // LocalSyncFolderRootPath is set only when all stages succeed.
            DirectoryInfo myDir;

            string ourDesktopFile = "desktop.ini";

            // create folder
            if (!System.IO.Directory.Exists(folderName))
            {
                try
                {

                    Directory.CreateDirectory(folderName);

                }
                catch (Exception)
                {
                    return false;
                }
            }

            //Save Icon file localy
            try
            {
                System.Net.WebClient wc = new WebClient();
                // An explicit proxy is built only when the configuration selects neither the
                // no-proxy option nor the browser proxy settings. Otherwise WebClient keeps its
                // default proxy.
                if (!WebweaverConfigurationClass.UseNoProxyServer && !WebweaverConfigurationClass.UseInternetExplorerProxySettings)
                {
                    string proxyURL = WebweaverConfigurationClass.proxyServerURL;
                    if (proxyURL.ToLower().StartsWith("http://"))
                        proxyURL = proxyURL.Remove(0, 7);

                    wc.Proxy = new WebProxy(proxyURL, WebweaverConfigurationClass.proxyServerPort);

                    // Windows authentication takes priority. A login and password are used only
                    // when both are non-empty. With neither, the proxy gets no credentials.
                    if (WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer)
                        wc.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    else if (!String.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerLogin) &&
                        !String.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerPassword))
                    {
                        wc.UseDefaultCredentials = false;
                        wc.Proxy.Credentials = new NetworkCredential(
                            WebweaverConfigurationClass.proxyServerLogin,
                            WebweaverConfigurationClass.proxyServerPassword);
                    }
                }
                
                // DownloadFile overwrites a root_icon.ico that already exists at that path.
                wc.DownloadFile(iconFileUrl, folderName + WebweaverResources.directorySeparator + "root_icon.ico");
            }
            catch (Exception)
            {
                return false;
            }

            try
            {
                myDir = new DirectoryInfo(folderName);

                ourDesktopFile = Path.Combine(folderName, ourDesktopFile);

                // Writes the [.ShellClassInfo] section that the shell reads for folder settings.
                // IconFile holds the full path of the downloaded icon. The booleans go through
                // {0}, so they are written as True or False.
                using (StreamWriter sw = new StreamWriter(ourDesktopFile))
                {
                    sw.WriteLine("[.ShellClassInfo]");
                    sw.WriteLine("ConfirmFileOp={0}", confirmDelete);
                    sw.WriteLine("NoSharing={0}", preventSharing);
                    sw.WriteLine("IconFile={0}", folderName + WebweaverResources.directorySeparator + "root_icon.ico");
                    sw.WriteLine("IconIndex={0}", iconIndex);
                    sw.WriteLine("InfoTip={0}", toolTip);
                    sw.WriteLine("FolderType=Documents");
                    sw.Close();
                }


                // The shell reads desktop.ini only in folders with the System or ReadOnly
                // attribute, so this step is what makes the icon and tooltip show.
                myDir.Attributes |= FileAttributes.System;
                // make the files hidden
                File.SetAttributes(ourDesktopFile, File.GetAttributes(ourDesktopFile) | FileAttributes.Hidden);
                File.SetAttributes(folderName + WebweaverResources.directorySeparator + "root_icon.ico", File.GetAttributes(folderName + WebweaverResources.directorySeparator + "root_icon.ico") | FileAttributes.Hidden);
                this.LocalSyncFolderRootPath = folderName;

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool CreateNewFileLocal(string remoteFileId)
        {
            // Downloads a remote file into the folder its id describes and records a sync row for
            // it. Index 0 is the root and is skipped, and each middle piece adds its text after
            // the first comma. Example: root/12,Docs/34,report.txt splits into root, 12,Docs and
            // 34,report.txt. Only Docs is added to the path, and report.txt is checked and then
            // used as the file name in the row. A piece with no comma is used whole, because
            // IndexOf returns -1 and the substring starts at 0.
            string[] paths = remoteFileId.Split(new char[] { '/' });
            string path = this.LocalSyncFolderRootPath;
            
            //execpt index 0 (that is the root folder) and the filename all sub folders are added to path
            for (int i = 1; i < paths.Length - 1; i++)
            {
                string segment = paths[i].Substring(paths[i].IndexOf(",") + 1);
                // The whole id is rejected before any download if a piece could step out of its
                // parent folder or name another volume.
                if (!IsSinglePathSegment(segment))
                    return false;

                path += WebweaverResources.directorySeparator + segment;
            }

            if (!IsSinglePathSegment(paths[paths.Length - 1].Substring(paths[paths.Length - 1].IndexOf(",") + 1)))
                return false;

            // path is the parent folder. The download call gets the full remote id and writes the
            // file there.
            if (RemoteSyncFilestorage.DownloadAndSaveFilesPartial(remoteFilestorageLogin, remoteFileId, path))
            {
                SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
                // currentFolderId holds the last piece's name part, the same text checked above,
                // and it is joined to path for the sync row.
                string currentFolderId = paths[paths.Length - 1].Substring(paths[paths.Length - 1].IndexOf(",") + 1);

                return syncDataBase.InsertSyncEntry(path + WebweaverResources.directorySeparator + currentFolderId, remoteFileId, remoteFilestorageLogin);
            }

            // When the download reports failure, this returns false and no sync entry is
            // written.
            return false;
        }

        public bool CreateNewFolderLocal(string remoteFolderId)
        {
            // Creates the local folder for a remote folder id and records it. Unlike
            // CreateNewFileLocal, every piece after index 0 becomes a folder. Example:
            // root/12,Docs/56,Old gives the root path plus \Docs\Old.
            string[] paths = remoteFolderId.Split(new char[] { '/' });
            string path = this.LocalSyncFolderRootPath;

            //execpt index 0 (that is the root folder) all sub folders are added to path
            for (int i = 1; i < paths.Length; i++)
            {
                string segment = paths[i].Substring(paths[i].IndexOf(",") + 1);
                if (!IsSinglePathSegment(segment))
                    return false;

                path += WebweaverResources.directorySeparator + segment;
            }

            try
            {
                // CreateDirectory also makes any missing parents and does nothing if the folder
                // already exists. Running this again for an existing folder still reaches the
                // insert.
                DirectoryInfo dirInfo = Directory.CreateDirectory(path);

                SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];

                return syncDataBase.InsertSyncEntry(path, remoteFolderId, remoteFilestorageLogin);

            }
            catch (Exception ex)
            {
                // Any exception, from the directory call or the database, is shown to the user in
                // a message box and reported as false.
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        public bool DeleteFileLocal(string filePath)
        {
            // Deletes the file first, then its sync row. If the delete throws, the row is kept and
            // false is returned. Otherwise the result is the database call's result.
            try
            {
                File.Delete(filePath);

                SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
                return syncDataBase.DeleteSyncEntry(filePath, remoteFilestorageLogin);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteFolderLocal(string foderPath)
        {
            // Deletes the folder with everything in it. This method then removes only the sync row
            // for foderPath itself.
            try
            {
                Directory.Delete(foderPath, true);

                SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
                return syncDataBase.DeleteSyncEntry(foderPath, remoteFilestorageLogin);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool RenameFileLocal(string oldFilePath, string mewFilePath)
        {
            // Renames a local file and moves its sync row to the new path and id. The flag and the
            // recorded path are set before File.Move, so the resulting watcher event is skipped.
            // The flag is cleared right after the id lookup. The path entry stays in the list
            // until its event arrives.
            try
            {
                this.automaticRename = true;
                lock (this.syncLock)
                    this.automaticRenamePaths.Add(mewFilePath);
                System.IO.File.Move(oldFilePath, mewFilePath);

                SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
                // The row is still stored under oldFilePath, because the database is only updated
                // below.
                string folderId = syncDataBase.GetFileIdForLocalPath(oldFilePath, remoteFilestorageLogin);
                this.automaticRename = false;

                if (syncDataBase.DeleteSyncEntry(oldFilePath, remoteFilestorageLogin))
                {
                    string filename = System.IO.Path.GetFileName(mewFilePath);
                    // Removes as many characters as the old file name has from the end of the id
                    // and appends the new name. Example: root/12,Docs/34,a.txt with a.txt renamed
                    // to b.txt becomes root/12,Docs/34,b.txt. This requires the id to end with the
                    // old file name.
                    string newId = folderId.Remove(folderId.Length - System.IO.Path.GetFileName(oldFilePath).Length) + filename;
                    return syncDataBase.InsertSyncEntry(mewFilePath, newId, remoteFilestorageLogin);
                }

                return false;
            }
            catch (Exception)
            {
                this.automaticRename = false;
                return false;
            }
        }

        public bool RenameFolderLocal(string oldFolderPath, string newFolderPath)
        {
            // Renames a local folder and rewrites the sync rows for it and everything below it.
            // The old folder id is looked up by the old path, which the database still holds after
            // the move. The new id replaces the trailing old name: root/12,Docs renamed to Papers
            // becomes root/12,Papers. File rows under the folder are rewritten first, then the
            // subfolders, and the folder's own row last.
            try
            {
                this.automaticRename = true;
                lock (this.syncLock)
                    this.automaticRenamePaths.Add(newFolderPath);
                System.IO.Directory.Move(oldFolderPath, newFolderPath);

                SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
                string oldFolderId = syncDataBase.GetFolderIdForLocalPath(oldFolderPath, remoteFilestorageLogin);
                string newFolderId = oldFolderId.Remove(oldFolderId.Length - System.IO.Path.GetFileName(oldFolderPath).Length) + System.IO.Path.GetFileName(newFolderPath);

                //Update all file entries under the renamed folder!       

                
                List<string> remoteFileIds = syncDataBase.GetAllRemoteFileIdsForLocalPath(oldFolderPath);
                
                // Each file row under the old path is deleted before its rewritten row is
                // inserted.
                for(int i = 0; i < remoteFileIds.Count; i++)
                {
                    string oldLocalPath = syncDataBase.GetLocalPathForRemoteFileId(remoteFileIds[i],remoteFilestorageLogin);

                    //First Delete
                    syncDataBase.DeleteSyncEntry(oldLocalPath, remoteFileIds[i], remoteFilestorageLogin);

                    
                    // String.Replace changes every occurrence. Example: C:\Sync\Docs\x.txt becomes
                    // C:\Sync\Papers\x.txt, and the remote id gets the same swap of old folder id
                    // for new.
                    string newLocalPath = oldLocalPath.Replace(oldFolderPath, newFolderPath);
                    string newRemoteFileId = remoteFileIds[i].Replace(oldFolderId, newFolderId);

                    //Second insert new
                    syncDataBase.InsertSyncEntry(newLocalPath, newRemoteFileId, remoteFilestorageLogin);
                }

                

                // Each subfolder's descendants are handled by RenameSubfolder before the
                // subfolder's own row changes.
                List<string> remoteFolderIds = syncDataBase.GetAllRemoteFolderIdsForLocalPath(oldFolderPath);

                for (int i = 0; i < remoteFolderIds.Count; i++)
                {
                    string oldLocalPath = syncDataBase.GetLocalPathForRemoteFolderId(remoteFolderIds[i], remoteFilestorageLogin);

                    string newLocalPath = oldLocalPath.Replace(oldFolderPath, newFolderPath);
                    string newRemoteFolderId = remoteFolderIds[i].Replace(oldFolderId, newFolderId);

                    //in this case execute method recursive for all the folders
                    this.RenameSubfolder(remoteFolderIds[i], oldLocalPath, oldFolderPath, newFolderPath, oldFolderId, newFolderId);

                    // The subfolder's own row is rewritten only after RenameSubfolder, because
                    // that method queries the database by this old local path.
                    syncDataBase.DeleteSyncEntry(oldLocalPath, remoteFolderIds[i], remoteFilestorageLogin);
                    syncDataBase.InsertSyncEntry(newLocalPath, newRemoteFolderId, remoteFilestorageLogin);
                }
            
                this.automaticRename = false;

                // The result depends only on the folder's own row. The rewrites in the loops above
                // do not affect it.
                if (syncDataBase.DeleteSyncEntry(oldFolderPath, remoteFilestorageLogin))
                {
                    return syncDataBase.InsertSyncEntry(newFolderPath, newFolderId, remoteFilestorageLogin);
                }

                return false;
            }
            catch (Exception ex)
            {
                // The message box shows the full exception, and the flag is cleared, so later
                // watcher renames are handled normally again.
                MessageBox.Show(ex.ToString());
                this.automaticRename = false;
                return false;
            }
        }

        public FileEntry CheckForRemoteFile(string localFilePath)
        {
            // Looks up the file's remote id in the sync database and returns the cached remote
            // entry with that id, or null. The cached list for the login is cast to ArrayList, so
            // it has to be stored as one.
            SyncFolderDataBase syncDatabase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
            string fileId = syncDatabase.GetFileIdForLocalPath(localFilePath, this.remoteFilestorageLogin);

            if (fileId != string.Empty)
            {
                foreach (FileEntry fileEntry in (System.Collections.ArrayList)RemoteSyncFilestorage.AllRemoteFilesDictionary[remoteFilestorageLogin])
                {
                    if (fileEntry.Id == fileId.Trim())
                        return fileEntry;
                }
            }

            return null;
        }

        public FolderEntry CheckForRemoteFolder(string localFolderPath)
        {
            // The same lookup for folders, against the cached remote folder list for this
            // instance's login.
            SyncFolderDataBase syncDatabase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
            string folderId = syncDatabase.GetFolderIdForLocalPath(localFolderPath, this.remoteFilestorageLogin);

            if (folderId != string.Empty)
            {
                foreach (FolderEntry folderEntry in RemoteSyncFilestorage.AllRemoteFoldersDictionary[remoteFilestorageLogin])
                {
                    if (folderEntry.Id == folderId.Trim())
                        return folderEntry;
                }
            }

            return null;
        }

        public Hashtable GetChangesSinceLastCheck()
        {
            // Scans the root and every subfolder and merges the results with what the watcher
            // handlers collected since the last call. The results are returned as copies under the
            // keys changed, created, deleted, renamed, folder_created, folder_renamed and
            // folder_deleted. Holding syncLock for the whole method keeps watcher events from
            // changing the collections between the scan, the copy and the clear.
            lock (this.syncLock)
            {
                Hashtable result = new Hashtable();
                LocalSyncFolderContent folderContent = this.GetLocalFilesAndFoldersForPath(this.LocalSyncFolderRootPath);

                SyncFolderDataBase syncDatabase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];
                //check all files
                for (int i = 0; i < folderContent.FileList.Count; i++)
                {
                    FileEntry fileEntry = this.CheckForRemoteFile(folderContent.FileList[i].ToString());

                   
                    if (fileEntry == null)
                    {
                        //file is new
                        //ignore temporary files
                        if (!folderContent.FileList[i].ToString().Contains("~"))
                        {
                            // Paths containing ~ are skipped here as temporary files. A path that
                            // is a rename target is left to the renamed table instead of being
                            // reported as new.
                            if (!renamedFilesHashtable.ContainsKey(folderContent.FileList[i].ToString()) && !NewFilesList.Contains(folderContent.FileList[i]))
                                NewFilesList.Add(folderContent.FileList[i]);
                        }
                    }
                    else
                    {
                        //file exists
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(folderContent.FileList[i].ToString());


                        DateTime lastSyncTime = syncDatabase.GetLastSyncTime(folderContent.FileList[i].ToString(), fileEntry.Id);


                        // A known file counts as changed when its size differs, when its local
                        // write time is after the last sync, or when the remote modification time,
                        // converted to local time, is after the last sync. Example: with a last
                        // sync at 10:00, a local write at 10:05 marks the file even if the size is
                        // unchanged.
                        if (fileInfo.Length != fileEntry.FileSize ||
                           (fileInfo.LastWriteTime > lastSyncTime) ||
                           (fileEntry.ModifiedUser.Date.ToLocalTime() > lastSyncTime))
                        {
                            //prove if another program uses file

                            //if file isnt avaiable dont overwrite filestorage file
                            if (FileIsAvaiable(folderContent.FileList[i].ToString()))
                            {
                                // A file that cannot be opened exclusively is left out of this
                                // round and checked again on the next call.
                                if (!ChangedFilesList.Contains(folderContent.FileList[i]))
                                    this.ChangedFilesList.Add(folderContent.FileList[i]);
                            }
                        }
                    }
                }

                //remove deleted Files
                List<LocalSyncFile> allFileentriesForLocalDB = syncDatabase.GetAllLocalFileEntriesForLocalPath(this.LocalSyncFolderRootPath);

                // A file the database lists for the root that is not in the scanned file list is
                // reported as deleted.
                for (int i = 0; i < allFileentriesForLocalDB.Count; i++)
                {
                    if (!folderContent.FileList.Contains(allFileentriesForLocalDB[i]))
                        this.RemovedFilesList.Add(allFileentriesForLocalDB[i]);
                }

                //check all folders
                for (int i = 0; i < folderContent.FolderList.Count; i++)
                {
                    // Each root-level folder is classified, and then ControlLocalSubfolders
                    // applies the same rules to everything under it, whether the folder is new,
                    // renamed or known.
                    FolderEntry folderEntry = this.CheckForRemoteFolder(folderContent.FolderList[i].ToString());

                    if (folderEntry == null)
                    {
                        //folder is new
                        if (!renamedFoldersHashtable.ContainsKey(folderContent.FolderList[i].ToString()))
                        {
                            if (!this.NewFoldersList.Contains(folderContent.FolderList[i]))
                                this.NewFoldersList.Add(folderContent.FolderList[i]);
                        }
                        else
                        {
                            System.IO.DirectoryInfo fileInfo = new System.IO.DirectoryInfo(folderContent.FolderList[i].ToString());
                            // A rename target whose creation time equals its last write time is
                            // dropped from the renamed table and reported as a new folder instead.
                            if (fileInfo.CreationTime == fileInfo.LastWriteTime)
                            {
                                renamedFoldersHashtable.Remove(folderContent.FolderList[i].ToString());
                                this.NewFoldersList.Add(folderContent.FolderList[i]);
                            }

                        }
                    }
                    else
                    {
                        //folder exists
                        System.IO.DirectoryInfo fileInfo = new System.IO.DirectoryInfo(folderContent.FolderList[i].ToString());
                        DateTime lastSyncTime = syncDatabase.GetLastSyncTime(folderContent.FolderList[i].ToString(), folderEntry.Id);
                    }

                    //control subfolders
                    this.ControlLocalSubfolders(folderContent.FolderList[i].ToString());
                }


                //remove deleted Folders
                List<LocalSyncFolder> allFolderentriesForLocalDB = syncDatabase.GetAllLocalFolderEntriesForLocalPath(this.LocalSyncFolderRootPath);

                for (int i = 0; i < allFolderentriesForLocalDB.Count; i++)
                {
                    if (!folderContent.FolderList.Contains(allFolderentriesForLocalDB[i]))
                        this.RemovedFoldersList.Add(allFolderentriesForLocalDB[i]);
                }

                // Each collection is copied before it is cleared, so events after this call do not
                // change what the caller received.
                result.Add("changed", new List<LocalSyncFile>(this.ChangedFilesList));
                this.ChangedFilesList.Clear();

                result.Add("created", new List<LocalSyncFile>(this.NewFilesList));
                this.NewFilesList.Clear();

                result.Add("deleted", new List<LocalSyncFile>(this.RemovedFilesList));
                this.RemovedFilesList.Clear();

                result.Add("renamed", new Dictionary<string, string>(this.renamedFilesHashtable));
                this.renamedFilesHashtable.Clear();

                result.Add("folder_created", new List<LocalSyncFolder>(this.NewFoldersList));
                this.NewFoldersList.Clear();

                result.Add("folder_renamed", new Dictionary<string, string>(this.renamedFoldersHashtable));
                this.renamedFoldersHashtable.Clear();

                result.Add("folder_deleted", new List<LocalSyncFolder>(this.RemovedFoldersList));
                this.RemovedFoldersList.Clear();

                //clear
                renamedFilesHashtable.Clear();

                return result;
            }
            
        }

        /// <summary>
        /// A one-level check. Files unknown remotely and without ~ become new. Known files become
        /// changed when the size differs or the local write time is after the remote modification
        /// time. Unknown folders become new. Unlike the scan in GetChangesSinceLastCheck, it
        /// ignores the rename tables and the last sync times and adds new entries without a
        /// duplicate check.
        /// </summary>
        private void CheckLocalChanges(LocalSyncFolderContent folderContent)
        {
            //check if new files
            for (int i = 0; i < folderContent.FileList.Count; i++)
            {
                FileEntry fileEntry = this.CheckForRemoteFile(folderContent.FileList[i].ToString());

                if (fileEntry == null)
                {
                    //file is new
                    if (!folderContent.FileList[i].ToString().Contains("~"))
                        this.NewFilesList.Add(folderContent.FileList[i]);
                }
                else //file exists
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(folderContent.FileList[i].ToString());

                    if (fileInfo.Length != fileEntry.FileSize || (fileInfo.LastWriteTime > fileEntry.ModifiedUser.Date.ToLocalTime()))
                    {
                        //prove if another program uses file

                        //if file isnt avaiable dont overwrite filestorage file
                        if (FileIsAvaiable(folderContent.FileList[i].ToString()))
                        {
                            if (!ChangedFilesList.Contains(folderContent.FileList[i]))
                                this.ChangedFilesList.Add(folderContent.FileList[i]);
                        }
                    }
                }
            }

            //check if new Folders
            for (int i = 0; i < folderContent.FolderList.Count; i++)
            {
                FolderEntry folderEntry = this.CheckForRemoteFolder(folderContent.FolderList[i].ToString());

                if (folderEntry == null)
                {
                    //folder is new
                    this.NewFoldersList.Add(folderContent.FolderList[i]);
                }
            }
        }

        /// <summary>
        /// Use to control the files and foleders in all sublolders of a given path
        /// </summary>
        /// <param name="localFolderPath"></param>
        private void ControlLocalSubfolders(string localFolderPath)
        {
            // Applies the root-level rules of GetChangesSinceLastCheck to one folder and then
            // calls itself for each subfolder, so the whole tree below localFolderPath is covered
            // depth first. It runs inside that method's lock.
            LocalSyncFolderContent folderContent = this.GetLocalFilesAndFoldersForPath(localFolderPath);

            SyncFolderDataBase syncDatabase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];

            //check all files
            for (int i = 0; i < folderContent.FileList.Count; i++)
            {
                FileEntry fileEntry = this.CheckForRemoteFile(folderContent.FileList[i].ToString());

               
                if (fileEntry == null)
                {
                    //file is new
                    //ignore temporary files
                    if (!folderContent.FileList[i].ToString().Contains("~"))
                    {
                        //If file is not in rename hashtable
                        if (!this.renamedFilesHashtable.ContainsKey(folderContent.FileList[i].ToString()))
                        {
                            //if file is not already in list
                            if (!NewFilesList.Contains(folderContent.FileList[i]))
                                this.NewFilesList.Add(folderContent.FileList[i]);
                        }
                        else
                        {
                            //It stays in the hashtable and is reported as renamed
                        }
                    }
                }
                else
                {
                    //file exists
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(folderContent.FileList[i].ToString());
                    DateTime lastSyncTime = syncDatabase.GetLastSyncTime(folderContent.FileList[i].ToString(), fileEntry.Id);

                    if (fileInfo.Length != fileEntry.FileSize || 
                        (fileInfo.LastWriteTime > lastSyncTime) ||
                        (fileEntry.ModifiedUser.Date.ToLocalTime() > lastSyncTime))
                    {
                        //prove if another program uses file

                        //if file isnt avaiable dont overwrite filestorage file
                        if (FileIsAvaiable(folderContent.FileList[i].ToString()))
                        {
                            if (!ChangedFilesList.Contains(folderContent.FileList[i]))
                                this.ChangedFilesList.Add(folderContent.FileList[i]);
                        }
                    }
                }
            }

            //remove deleted Files
            List<LocalSyncFile> allFileentriesForLocalDB = syncDatabase.GetAllLocalFileEntriesForLocalPath(localFolderPath);

            for (int i = 0; i < allFileentriesForLocalDB.Count; i++)
            {
                if (!folderContent.FileList.Contains(allFileentriesForLocalDB[i]))
                    this.RemovedFilesList.Add(allFileentriesForLocalDB[i]);
            }

            //check all folders
            for (int i = 0; i < folderContent.FolderList.Count; i++)
            {
                FolderEntry folderEntry = this.CheckForRemoteFolder(folderContent.FolderList[i].ToString());

                if (folderEntry == null)
                {
                    //folder is new
                    if (!this.renamedFoldersHashtable.ContainsKey(folderContent.FolderList[i].ToString()))
                    {
                        if (!NewFoldersList.Contains(folderContent.FolderList[i]))
                            this.NewFoldersList.Add(folderContent.FolderList[i]);
                    }
                    else
                    {
                        System.IO.DirectoryInfo fileInfo = new System.IO.DirectoryInfo(folderContent.FolderList[i].ToString());
                        if (fileInfo.CreationTime == fileInfo.LastWriteTime)
                        {
                            this.renamedFoldersHashtable.Remove(folderContent.FolderList[i].ToString());
                            NewFoldersList.Add(folderContent.FolderList[i]);
                        }
                    }
                }

            // The recursion runs for every folder found, so its depth follows the folder tree on
            // disk.
            ControlLocalSubfolders(folderContent.FolderList[i].ToString());
            }

            //remove deleted Folders
            List<LocalSyncFolder> allFolderentriesForLocalDB = syncDatabase.GetAllLocalFolderEntriesForLocalPath(localFolderPath);

            for (int i = 0; i < allFolderentriesForLocalDB.Count; i++)
            {
                if (!folderContent.FolderList.Contains(allFolderentriesForLocalDB[i]))
                    this.RemovedFoldersList.Add(allFolderentriesForLocalDB[i]);
            }
        }
            
        private void Init(string syncPath, string login)
        {
            // Sets the path and login and gives every list and table a fresh empty instance, which
            // drops anything pending.
            this.LocalSyncFolderRootPath = syncPath;
            this.remoteFilestorageLogin = login;

            this.ChangedFilesList = new List<LocalSyncFile>();
            this.NewFilesList = new List<LocalSyncFile>();
            this.NewFoldersList = new List<LocalSyncFolder>();
            this.RemovedFilesList = new List<LocalSyncFile>();
            this.RemovedFoldersList = new List<LocalSyncFolder>();
            this.RenamedFilesList = new List<LocalSyncFile>();
            this.renamedFilesHashtable = new Dictionary<string, string>();
            this.renamedFoldersHashtable = new Dictionary<string, string>();
        }

        private void LocalFileSystemWatcherChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            // Under syncLock, the path is removed from the changed, removed, new and renamed file
            // lists and then added to ChangedFilesList with the current time. A file that is
            // created and then written before the next scan is therefore reported as changed
            // rather than new.
            LocalSyncFile localChangedFile = new LocalSyncFile(e.FullPath, DateTime.Now);

            lock (this.syncLock)
            {

            //If file or folder is in any list, remove it
            if (IsPathInList(localChangedFile.Path, this.ChangedFilesList))
                this.ChangedFilesList = LocalSyncFolder.RemovePathFromList(localChangedFile.Path, this.ChangedFilesList);

            if (IsPathInList(localChangedFile.Path, this.RemovedFilesList))
                this.RemovedFilesList = LocalSyncFolder.RemovePathFromList(localChangedFile.Path, this.RemovedFilesList);

            if (IsPathInList(localChangedFile.Path, this.NewFilesList))
                this.NewFilesList = LocalSyncFolder.RemovePathFromList(localChangedFile.Path, this.NewFilesList);

            if (IsPathInList(localChangedFile.Path, this.RenamedFilesList))
                this.RenamedFilesList = LocalSyncFolder.RemovePathFromList(localChangedFile.Path, this.RenamedFilesList);

            this.ChangedFilesList.Add(localChangedFile);
            }
        }

        private void LocalFileSystemWatcherCreated(object sender, System.IO.FileSystemEventArgs e)
        {
            // Removes the path from the removed, new and renamed lists and adds it as new.
            // ChangedFilesList is not touched, so an earlier changed entry for the same path
            // stays.
            LocalSyncFile localNewFile = new LocalSyncFile(e.FullPath, DateTime.Now);

            lock (this.syncLock)
            {

            //If file or folder is in any list, remove it
            if (IsPathInList(localNewFile.Path, this.RemovedFilesList))
                this.RemovedFilesList = LocalSyncFolder.RemovePathFromList(localNewFile.Path, this.RemovedFilesList);

            if (IsPathInList(localNewFile.Path, this.NewFilesList))
                this.NewFilesList = LocalSyncFolder.RemovePathFromList(localNewFile.Path, this.NewFilesList);

            if (IsPathInList(localNewFile.Path, this.RenamedFilesList))
                this.RenamedFilesList = LocalSyncFolder.RemovePathFromList(localNewFile.Path, this.RenamedFilesList);

            this.NewFilesList.Add(localNewFile);
            }
        }

        private void LocalFileSystemWatcherDeleted(object sender, System.IO.FileSystemEventArgs e)
        {
            // Removes the path from the removed, new and renamed lists and adds it as removed. A
            // file that is created and deleted before the next scan leaves the new list and is
            // reported as deleted.
            LocalSyncFile localRemovedFile = new LocalSyncFile(e.FullPath, DateTime.Now);

            lock (this.syncLock)
            {

            //If file or folder is in any list, remove it
            if (IsPathInList(localRemovedFile.Path, this.RemovedFilesList))
                this.RemovedFilesList = LocalSyncFolder.RemovePathFromList(localRemovedFile.Path, this.RemovedFilesList);

            if (IsPathInList(localRemovedFile.Path, this.NewFilesList))
                this.NewFilesList = LocalSyncFolder.RemovePathFromList(localRemovedFile.Path, this.NewFilesList);

            if (IsPathInList(localRemovedFile.Path, this.RenamedFilesList))
                this.RenamedFilesList = LocalSyncFolder.RemovePathFromList(localRemovedFile.Path, this.RenamedFilesList);

            this.RemovedFilesList.Add(localRemovedFile);
            }
        }

        private void LocalFileSystemWatcherRenamed(object sender, System.IO.RenamedEventArgs e)
        {
            // Renames made by RenameFileLocal and RenameFolderLocal set automaticRename and record
            // the new path first, so their own watcher events are not reported back as user renames.
            if (this.automaticRename)
                return;

            // Files and folders are told apart by whether a file exists at the new path when the
            // event is handled. Anything else goes to the folder table.
            string oldPath = e.OldFullPath;
            string newPath = e.FullPath;

            lock (this.syncLock)
            {
            if (this.automaticRenamePaths.Remove(newPath))
                return;

            //If file is really in filesystem
            if (System.IO.File.Exists(newPath))
            {
                // A file still pending as new is listed again under its new path, because there is
                // no remote copy to rename.
                if (!this.renamedFilesHashtable.ContainsKey(newPath))
                {
                    if (IsPathInList(oldPath, this.NewFilesList))
                    {
                        // RemovePathFromList changes the list in place, so its return value is not
                        // needed here.
                        RemovePathFromList(oldPath, this.NewFilesList);
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(newPath);
                        NewFilesList.Add(new LocalSyncFile(newPath, fileInfo.LastWriteTime));
                    }
                    else
                        this.renamedFilesHashtable.Add(newPath, oldPath);
                }
                // Chains renames within one cycle. A renamed to B records {B: A}. B renamed to C
                // first adds {C: B}, and this step then replaces it with {C: A} and drops B. The
                // table thus maps the latest name to the first old name recorded in this cycle.
                if (this.renamedFilesHashtable.ContainsKey(oldPath))
                {
                    string oldPath2 = this.renamedFilesHashtable[oldPath];
                    this.renamedFilesHashtable.Remove(oldPath);
                    this.renamedFilesHashtable[newPath] = oldPath2;
                }
            }
            else //else edit the new folder name
            {
                if (!this.renamedFoldersHashtable.ContainsKey(newPath))
                {
                    if (IsPathInList(oldPath, this.NewFoldersList))
                    {
                        RemovePathFromList(oldPath, this.NewFoldersList);
                        // The two-argument constructor used here also starts a rename watcher for
                        // that path and replaces the static watcher reference.
                        NewFoldersList.Add(new LocalSyncFolder(newPath, PriveTix.ConfigurationClass.WebweaverConfiguration.username));
                    }
                    else
                        this.renamedFoldersHashtable.Add(newPath, oldPath);
                }
                // The same chaining as for files, applied to the folder table.
                if (this.renamedFoldersHashtable.ContainsKey(oldPath))
                {
                    string oldPath2 = this.renamedFoldersHashtable[oldPath].ToString();
                    this.renamedFoldersHashtable.Remove(oldPath);
                    this.renamedFoldersHashtable[newPath] = oldPath2;
                }
            }
            }
        }

        private void RenameSubfolder(string actualFolderId, string oldLocalPath, string oldFolderPath, string newFolderPath, string oldFolderId, string newFolderId)
        {
            // Rewrites the rows for files and folders directly under oldLocalPath and recurses for
            // deeper levels. Every replacement still uses the top-level oldFolderPath,
            // newFolderPath, oldFolderId and newFolderId.
            SyncFolderDataBase syncDataBase = FolderSyncThread.SyncDataBaseDictionary[PriveTix.ConfigurationClass.WebweaverConfiguration.username];

            List<string> remoteFileIds = syncDataBase.GetAllRemoteFileIdsForLocalPath(oldLocalPath);

            for (int i = 0; i < remoteFileIds.Count; i++)
            {
                 string oldRemoteLocalPath = syncDataBase.GetLocalPathForRemoteFileId(remoteFileIds[i].ToString(), remoteFilestorageLogin);

                    //First Delete
                    syncDataBase.DeleteSyncEntry(oldRemoteLocalPath, remoteFileIds[i].ToString(), remoteFilestorageLogin);


                    // Example: renaming Docs to Papers turns C:\Sync\Docs\Sub\y.txt into
                    // C:\Sync\Papers\Sub\y.txt. Each row is deleted before its replacement is
                    // inserted.
                    string newLocalPath = oldRemoteLocalPath.Replace(oldFolderPath, newFolderPath);
                    string newRemoteFileId = remoteFileIds[i].ToString().Replace(oldFolderId, newFolderId);

                    //Second insert new
                    syncDataBase.InsertSyncEntry(newLocalPath, newRemoteFileId, remoteFilestorageLogin);
            }


            List<string> remoteFolderIds = syncDataBase.GetAllRemoteFolderIdsForLocalPath(oldLocalPath);

            for (int i = 0; i < remoteFolderIds.Count; i++)
            {
                string oldRemoteLocalPath = syncDataBase.GetLocalPathForRemoteFolderId(remoteFolderIds[i].ToString(), remoteFilestorageLogin);

                string newLocalPath = oldRemoteLocalPath.Replace(oldFolderPath, newFolderPath);
                string newRemoteFolderId = remoteFolderIds[i].ToString().Replace(oldFolderId, newFolderId);

                //in this case execute method recursive for all the folders
                this.RenameSubfolder(remoteFolderIds[i].ToString(), oldRemoteLocalPath, oldFolderPath, newFolderPath, oldFolderId, newFolderId);

                // A folder's own row changes only after its descendants, because the recursion
                // above queries them by this old path.
                syncDataBase.DeleteSyncEntry(oldRemoteLocalPath, remoteFolderIds[i].ToString(), remoteFilestorageLogin);
                syncDataBase.InsertSyncEntry(newLocalPath, newRemoteFolderId, remoteFilestorageLogin);
            }
        }

        #region Path Manipulation and Comparison OF LISTS

        /// <summary>
        /// The string == comparison is exact and ordinal, so paths that differ only in letter case
        /// or separator style count as different.
        /// </summary>
        public static bool IsPathInList(string path, List<string> list)
        {
            foreach (string item in list)
            {
                if (item == path)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Matches folder instances by their root path, with the same exact comparison.
        /// </summary>
        public static bool IsPathInList(string path, List<LocalSyncFolder> list)
        {
            foreach (LocalSyncFolder item in list)
            {
                if (item.LocalSyncFolderRootPath == path)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Matches file entries by Path, with the same exact comparison.
        /// </summary>
        public static bool IsPathInList(string path, List<LocalSyncFile> list)
        {
            foreach (LocalSyncFile item in list)
            {
                if (item.Path == path)
                    return true;
            }

            return false;
        }

        public static List<string> RemovePathFromList(string path, List<string> list)
        {
            // Removes only the first equal string and returns the same list instance.
            if (list.Contains(path))
                list.Remove(path);

            return list;
        }

        public static List<LocalSyncFile> RemovePathFromList(string path, List<LocalSyncFile> list)
        {
            // Removes the first item with that path and returns at once, which also stops the
            // foreach from continuing over the changed list. The list is changed in place and
            // returned.
            foreach (LocalSyncFile item in list)
            {
                if (item.Path == path)
                {
                    list.Remove(item);
                    return list;
                }
            }

            return list;
        }

        public static List<LocalSyncFolder> RemovePathFromList(string path, List<LocalSyncFolder> list)
        {
            // The same first-match removal for folder instances, by root path.
            foreach (LocalSyncFolder item in list)
            {
                if (item.LocalSyncFolderRootPath == path)
                {
                    list.Remove(item);
                    return list;
                }
            }

            return list;
        }

        #endregion

        /// <summary>
        /// Returns all Files and Folders as LocalSyncFolderContent object for a given path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private LocalSyncFolderContent GetLocalFilesAndFoldersForPath(string path)
        {
            // Both lists cover one level only. Deeper levels come from the callers' recursion.
            LocalSyncFolderContent result = new LocalSyncFolderContent();
            result.FileList = LocalSyncFolder.GetAllLocalFiles(path, false);
            result.FolderList = LocalSyncFolder.GetAllLocalDirectories(path, false);

            return result;
        }

        private static bool IsSinglePathSegment(string name)
        {
            // True for a name that adds exactly one level under its parent. The name must not be .
            // or .. and must contain neither directory separator nor the volume separator, which
            // is the colon on Windows.
            return name != "." && name != ".." &&
                name.IndexOf(Path.DirectorySeparatorChar) < 0 &&
                name.IndexOf(Path.AltDirectorySeparatorChar) < 0 &&
                name.IndexOf(Path.VolumeSeparatorChar) < 0;
        }

        private string CheckForRemoteFile(string localFilePath, FolderData actualFolder)
        {
            // Returns the id of the first file in actualFolder whose name matches the name in
            // localFilePath, or an empty string when none matches.
            string filename = System.IO.Path.GetFileName(localFilePath);

            foreach (FileEntry f in actualFolder.FileEntries.Values)
            {
                if (f.FileName == filename)
                    return f.Id;
            }

            return string.Empty;
        }
    }
}
