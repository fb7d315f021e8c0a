/*
 * Watches a local working copy of a server file from a System.Threading.Timer and uploads a new
 * version when the copy has changed. The timer runs DoThread with a ThreadObject as state, and the
 * object's ExclusiveCheck flag picks the mode. In the exclusive mode a write lock on the file
 * means it is still being edited, and unlocking it triggers the decision. In the other mode, a
 * changed write time is confirmed by an MD5 comparison. Both modes share static lists on MainForm
 * with the UI and remove their entry when tracking ends. DeleteOldVersionsOfFile trims older
 * server versions, and a shell interop structure is declared alongside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using MideTec;
using Plugin;

namespace Filestorage
{
    /// <summary>
    /// This class is used for checking File changes
    /// </summary>
    public class FileChangeCheck : IDisposable
    {
        /// <summary>
        /// 10,000,000 ticks of 100 ns each is one second. DoThread uses it as the window in which a
        /// backward shift of the write time counts as no edit.
        /// </summary>
        private static int ticksForTimeSlot = 10 * 1000 * 1000; //as most times only the timestamp resolution of the file system is available

        /// <summary>
        /// List of deleted files.
        /// </summary>
        public static List<string> DeleteFileList
        {
            get
            {
                return deleteFileList;
            }
            // Replacing the list is not guarded by deleteFileListLock, so any code that swaps it
            // races with the locked Add in DoThread.
            set
            {
                deleteFileList = value;
            }
        }

        /// <summary>
        /// Static and shared by every watched file, so it lives for the whole process.
        /// </summary>
        private static List<string> deleteFileList = new List<string>();

        /// <summary>
        /// Serialises additions to DeleteFileList, because timer callbacks for different files run
        /// on thread-pool threads at the same time.
        /// </summary>
        private static readonly object deleteFileListLock = new object();

        /// <summary>
        /// Standard constructor
        /// </summary>
        public FileChangeCheck()
        {

        }

        /// <summary>
        /// Thread.
        /// </summary>
        public static void DoThread(object Obj)
        {
            // Obj is the state object handed to the Timer, so every tick for one file sees and
            // mutates the same ThreadObject.
            ThreadObject threadObject = (ThreadObject)Obj;
            // Takes everything before the last '/', so "a/b/c" gives "a/b". ServerFileId must
            // contain a '/', otherwise Substring(0, -1) throws before any check runs.
            string parentFolder = threadObject.ServerFileId.Substring(0, threadObject.ServerFileId.LastIndexOf('/'));

            // Exclusive mode relies on the editing application holding a write lock while the file
            // is open.
            if (threadObject.ExclusiveCheck)
            {
                try
                {
                    // A missing file means the copy is gone, so the else branch drops it from
                    // FileCheckList and stops its timer.
                    if (File.Exists(threadObject.FilePath))
                    {
                        FileStream fs = null;
                        try
                        {
                            try
                            {
                                // Opening for write is only a probe for the lock; the stream is
                                // closed at once in the finally block.
                                fs = new FileStream(threadObject.FilePath, FileMode.Open, FileAccess.Write);
                            }
                            catch
                            {
                                // The file is still locked, so the object stays in exclusive mode
                                // and the next tick probes again. FirstUse is cleared so a later
                                // unlock is treated as the end of editing.
                                threadObject.FirstUse = false;
                                threadObject.ExclusiveCheck = true;
                                return;
                            }
                        }
                        finally
                        {
                            if (fs != null)
                            {
                                fs.Close();
                            }
                        }

                        // On the very first tick the file was already unlocked, so the editor does
                        // not hold a lock. The object switches to timestamp and hash polling for
                        // later ticks.
                        if (threadObject.FirstUse)
                        {
                            threadObject.FirstUse = false;
                            threadObject.ExclusiveCheck = false;
                            return;
                        }
                        else
                        {
                            // An unchanged write time skips the upload entirely and falls to the
                            // cleanup below, which leaves the local file on disk.
                            if (threadObject.LastWriteTime != File.GetLastWriteTime(threadObject.FilePath))
                            {
                                // The timer is stopped before any dialog or deletion, so no
                                // further tick runs for this file while the decision is pending.
                                threadObject.FileTimer.Dispose();

                                // The stored time minus the current time is positive only when the
                                // file now reports an earlier time. For example, stored 12.5 s and
                                // current 12.0 s gives 5,000,000 ticks.
                                TimeSpan timeDifference = threadObject.LastWriteTime - File.GetLastWriteTime(threadObject.FilePath);

                                // A small backward shift inside one second is taken as timestamp
                                // rounding, not an edit, so the copy is discarded without upload.
                                // A later current time gives a negative difference and goes on to
                                // the hash check.
                                if ((timeDifference.Ticks < ticksForTimeSlot) && (timeDifference.Ticks > 0))
                                {
                                    File.Delete(threadObject.FilePath);
                                    Directory.Delete(Path.GetDirectoryName(threadObject.FilePath));

                                    // The break right after Remove is required, because continuing
                                    // a foreach over a list that was just modified throws.
                                    foreach (string filePath in MainForm.OpenFileList)
                                    {
                                        if (filePath == threadObject.FilePath)
                                        {
                                            MainForm.OpenFileList.Remove(filePath);
                                            break;
                                        }
                                    }

                                    // SynchronizeFileList only holds entries when the plugin
                                    // synchronises its own temp path, so it is only searched then.
                                    if (Plugin.PluginClass.SynchronizeOwnFilestorageTempPath)
                                    {
                                        foreach (SynchronizeFileEntry file in MainForm.SynchronizeFileList)
                                        {
                                            if (file.LocalFilePath == threadObject.FilePath)
                                            {
                                                MainForm.SynchronizeFileList.Remove(file);
                                                break;
                                            }
                                        }

                                    }
                                    return;
                                }

                                // If hashing throws, the exception is swallowed and control goes
                                // on to the upload path as if the content had changed.
                                try
                                {
                                    // Identical MD5 means only the timestamp moved. The local copy
                                    // and its directory are deleted with no upload.
                                    if (threadObject.MD5Hash == Hash.Md5HashFromFile(threadObject.FilePath))
                                    {
                                        File.Delete(threadObject.FilePath);
                                        Directory.Delete(Path.GetDirectoryName(threadObject.FilePath));


                                        foreach (string filePath in MainForm.OpenFileList)
                                        {
                                            if (filePath == threadObject.FilePath)
                                            {
                                                MainForm.OpenFileList.Remove(filePath);
                                                break;
                                            }
                                        }


                                        if (Plugin.PluginClass.SynchronizeOwnFilestorageTempPath)
                                        {
                                            foreach (SynchronizeFileEntry file in MainForm.SynchronizeFileList)
                                            {
                                                if (file.LocalFilePath == threadObject.FilePath)
                                                {
                                                    MainForm.SynchronizeFileList.Remove(file);
                                                    break;
                                                }
                                            }

                                        }
                                        return;
                                    }
                                }
                                catch (Exception exception)
                                {
                                }

                                // OK is the default, so when no dialog is configured the change is
                                // uploaded without asking.
                                DialogResult res = DialogResult.OK;
                                SaveNewVersion saveversion = null;

                                if (WebweaverConfigurationClass.AlwaysAskBeforeAutomaticUploadAfterChange)
                                {
                                    saveversion = new SaveNewVersion();
                                    saveversion.SetForm(threadObject.FilePath);

                                    saveversion.TopMost = true;
                                    saveversion.BringToFront();

                                    // Users who do not own the file cannot choose to keep only the
                                    // newest version; the checkbox is forced off and disabled.
                                    if (threadObject.IsOwnerOfFile == false)
                                    {
                                        saveversion.SetKeepOnlyNewestVersionCheckBoxEnabled(false);
                                        saveversion.SetKeepOnlyNewestVersionCheckBoxChecked(false);
                                    }
                                    res = saveversion.ShowDialog();
                                }

                                // Declining discards the edited copy and its directory and ends
                                // tracking, so the changes are not uploaded.
                                if (res == DialogResult.No)
                                {
                                    if (File.Exists(threadObject.FilePath))
                                    {
                                        File.Delete(threadObject.FilePath);
                                    }
                                    if (Directory.Exists(Path.GetDirectoryName(threadObject.FilePath)))
                                    {
                                        Directory.Delete(Path.GetDirectoryName(threadObject.FilePath));
                                    }
                                    threadObject.FileTimer.Dispose();

                                    // Every matching entry is removed by index instead of stopping
                                    // at the first, as the foreach loops do.
                                    for (int i = 0; i < MainForm.OpenFileList.Count; i++)
                                    {
                                        if (MainForm.OpenFileList[i] == threadObject.FilePath)
                                        {
                                            MainForm.OpenFileList.RemoveAt(i);
                                        }
                                    }

                                    if (Plugin.PluginClass.SynchronizeOwnFilestorageTempPath)
                                    {
                                        foreach (SynchronizeFileEntry file in MainForm.SynchronizeFileList)
                                        {
                                            if (file.LocalFilePath == threadObject.FilePath)
                                            {
                                                MainForm.SynchronizeFileList.Remove(file);
                                                break;
                                            }
                                        }

                                    }
                                    return;
                                }


                                // The timer callback runs off the UI thread, so the status strip
                                // is updated through Invoke on the file storage form.
                                Plugin.PluginClass.GetFileStorageForm().Invoke((MethodInvoker)delegate
                                {
                                    Plugin.PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.FileIsUploading.Text");
                                    Plugin.PluginClass.GetFileStorageForm().MainStatusStripRefresh();
                                });

                                // saveversion is null when no dialog was shown, so the configured
                                // number of kept old versions applies then.
                                if ((saveversion != null) && saveversion.GetKeepOnlyNewestVersionCheckBoxChecked())
                                {
                                    new UploadThread(threadObject.FilePath, threadObject.ServerLogin, parentFolder, threadObject.Description, 0, true);
                                }
                                else
                                {
                                    new UploadThread(threadObject.FilePath, threadObject.ServerLogin, parentFolder, threadObject.Description, MideTec.WebweaverConfigurationClass.NumberOfKeepedOldVersions, true);
                                }

                                // The uploaded path is queued in the shared list instead of being
                                // deleted here.
                                lock (deleteFileListLock)
                                {
                                    DeleteFileList.Add(threadObject.FilePath);
                                }
                            }
                            // Reached after an upload and also when the write time did not change;
                            // in both cases tracking of this file ends.
                            for (int i = 0; i < MainForm.OpenFileList.Count; i++)
                            {
                                if (MainForm.OpenFileList[i] == threadObject.FilePath)
                                {
                                    MainForm.OpenFileList.RemoveAt(i);
                                }
                            }

                            if (Plugin.PluginClass.SynchronizeOwnFilestorageTempPath)
                            {
                                foreach (SynchronizeFileEntry file in MainForm.SynchronizeFileList)
                                {
                                    if (file.LocalFilePath == threadObject.FilePath)
                                    {
                                        MainForm.SynchronizeFileList.Remove(file);
                                        break;
                                    }
                                }

                            }

                            // Removing the object and disposing its timer ends all further ticks
                            // for this file.
                            MainForm.FileCheckList.Remove(threadObject);
                            threadObject.FileTimer.Dispose();
                            threadObject = null;
                        }
                    }
                    else
                    {
                        MainForm.FileCheckList.Remove(threadObject);
                        threadObject.FileTimer.Dispose();
                        threadObject = null;
                    }
                }
                catch (Exception exception)
                {
                    // Any failure, such as an I/O error while deleting or uploading, leaves the
                    // object in exclusive mode so a later tick can retry.
                    threadObject.FirstUse = false;
                    threadObject.ExclusiveCheck = true;
                }
            }
            else
            {
                
                // In polling mode a vanished file also ends tracking.
                if (File.Exists(threadObject.FilePath) == false)
                {
                    MainForm.FileCheckList.Remove(threadObject);
                    threadObject.FileTimer.Dispose();
                    threadObject = null;
                    return;
                }

                // The write time is a cheap first filter; the MD5 comparison decides whether the
                // content really changed.
                if (threadObject.LastWriteTime != File.GetLastWriteTime(threadObject.FilePath))
                {
                    bool hashChanged;
                    try
                    {
                        hashChanged = threadObject.MD5Hash != Hash.Md5HashFromFile(threadObject.FilePath);
                    }
                    catch (Exception)
                    {
                        // If hashing fails, for example while the file is still being written,
                        // this tick is skipped and the stored time is left alone, so the next tick
                        // tries again.
                        return;
                    }
                    if (hashChanged)
                    {
                        // The timer is stopped so the dialog and upload cannot overlap with
                        // further ticks; a new timer is created afterwards.
                        threadObject.FileTimer.Dispose();

                        DialogResult res = DialogResult.OK;
                        SaveNewVersion saveversion = null;

                        if (MideTec.WebweaverConfigurationClass.AlwaysAskBeforeAutomaticUploadAfterChange)
                        {
                            saveversion = new SaveNewVersion();
                            saveversion.SetForm(threadObject.FilePath);

                            if (threadObject.IsOwnerOfFile == false)
                            {
                                saveversion.SetKeepOnlyNewestVersionCheckBoxEnabled(false);
                                saveversion.SetKeepOnlyNewestVersionCheckBoxChecked(false);
                            }

                            res = saveversion.ShowDialog();
                        }

                        if (res == DialogResult.No)
                        {
                            // Only the write time is updated, not the hash, so later ticks still
                            // compare against the content of the last upload.
                            threadObject.LastWriteTime = File.GetLastWriteTime(threadObject.FilePath);
                            TimerCallback timerDelegateForVersion = new TimerCallback(DoThread);
                            // Polling restarts after one second and then runs every four seconds.
                            threadObject.FileTimer = new System.Threading.Timer(timerDelegateForVersion, threadObject, 1000, 4000);
                            return;
                        }

                        if ((saveversion != null) && saveversion.GetKeepOnlyNewestVersionCheckBoxChecked())
                        {
                            new UploadThread(threadObject.FilePath, threadObject.ServerLogin, parentFolder, threadObject.Description, 0, true);
                        }
                        else
                        {
                            new UploadThread(threadObject.FilePath, threadObject.ServerLogin, parentFolder, threadObject.Description, MideTec.WebweaverConfigurationClass.NumberOfKeepedOldVersions, true);
                        }
                        // Time and hash are refreshed after the upload starts, so the uploaded
                        // state becomes the new baseline.
                        threadObject.LastWriteTime = File.GetLastWriteTime(threadObject.FilePath);
                        threadObject.MD5Hash = Hash.Md5HashFromFile(threadObject.FilePath);

                        TimerCallback timerDelegate = new TimerCallback(DoThread);
                        threadObject.FileTimer = new System.Threading.Timer(timerDelegate, threadObject, 1000, 4000);

                        // The file list is only redrawn when the user is currently viewing the
                        // folder that received the new version.
                        if (Plugin.PluginClass.GetFileStorageForm().IdOfCurrentShowedFolder == parentFolder)
                        {
                            Plugin.PluginClass.GetFileStorageForm().ShowFiles(parentFolder, false);
                        }
                    }
                    else
                    {

                        // The content is the same despite a new write time, so only the baseline
                        // time moves forward and polling restarts.
                        threadObject.LastWriteTime = File.GetLastWriteTime(threadObject.FilePath);

                        threadObject.FileTimer.Dispose();
                        TimerCallback timerDelegate = new TimerCallback(DoThread);
                        threadObject.FileTimer = new System.Threading.Timer(timerDelegate, threadObject, 1000, 4000);
                        
                    }
                }
                
            }
        }

        /// <summary>
        /// Deletes all old versions of a specified file.
        /// </summary>
        /// <param name="login">Username</param>
        /// <param name="fileId">FileID of the file</param>
        /// <param name="numberOfKeepedOldVersions">Number of recent version that should remain</param>
        public static bool DeleteOldVersionsOfFile(string login, string fileId, int numberOfKeepedOldVersions)
        {
            // If several entries share the id, the last match wins.
            string fileName = string.Empty;

            foreach (FileEntry fileEntry in WebweaverFileInformation.AllFileEntries.Values)
            {
                if (fileEntry.Id == fileId)
                {
                    fileName = fileEntry.FileName;
                }
            }

            // Same parent rule as in DoThread: the id up to its last '/', which must exist.
            string parentFolder = fileId.Substring(0, fileId.LastIndexOf('/'));

            List<string> deletionids = new List<string>();
            List<FileEntry> fileentries = new List<FileEntry>();
            foreach (FileEntry f in WebweaverFileInformation.AllFileEntries.Values)
            {
                // Versions are entries with the same file name, the same login and the same parent
                // folder.
                if (f.FileName == fileName && f.Login == login && f.Id.Substring(0, f.Id.LastIndexOf('/')) == parentFolder)
                {
                    fileentries.Add(f);
                }
            }
            deletionids.Sort();

            FileDeletionComparer comparer = new FileDeletionComparer();
            // The order comes from FileDeletionComparer, and the trimming below takes the entries
            // at the end of this order as the ones to keep.
            fileentries.Sort(comparer);

            for (int i = 0; i < fileentries.Count; i++)
            {
                deletionids.Add(fileentries[i].Id);
            }

            // A single matching entry leaves nothing to delete.
            if (deletionids.Count == 1) //orig version always in list
            {
                return true;
            }
            else
            {
                try
                {
                    // The entry sorted last is always kept.
                    deletionids.RemoveAt(deletionids.Count - 1);
                    // This also keeps the numberOfKeepedOldVersions entries before it. With five
                    // ids [a,b,c,d,e] and a count of 2, removing e leaves [a,b,c,d], then
                    // RemoveRange(2,2) leaves [a,b] for deletion. A count of 0 deletes all but the
                    // last.
                    deletionids.RemoveRange(deletionids.Count - numberOfKeepedOldVersions, numberOfKeepedOldVersions);
                }
                catch (Exception exception)
                {
                    // When fewer entries exist than should be kept, or nothing matched, RemoveAt
                    // or RemoveRange throws and the method returns without deleting. The result is
                    // true on every path.
                    return true;
                }

                // Only the ids left in the list are passed for deletion.
                FileEntry.DeleteFiles(deletionids, login, true);
                return true;
            }
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        public void Dispose()
        {

        }

    }

    /// <summary>
    /// Sequential layout with CharSet.Auto matches the Win32 SHFILEINFO structure filled by
    /// SHGetFileInfo, with strings marshalled as Unicode on Windows NT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// 260 characters is the Win32 MAX_PATH length of the display name buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        /// <summary>
        /// The type name buffer is a fixed 80 characters, as in the native structure.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    };
}
