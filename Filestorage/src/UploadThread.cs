/*
 * Queues file uploads and runs them one at a time on a single background worker thread. Each
 * constructor call adds an UploadInformation to a static queue under a shared lock, and starts a
 * worker only when none exists. The worker drains the queue, waits while downloads run, uploads
 * each file, optionally deletes older versions, and refreshes the file list when the user is
 * viewing the target folder. When the queue is empty it may reset the progress UI, then clears the
 * worker reference, or starts a new worker if items arrived in the meantime.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using MideTec;
using Plugin;

namespace Filestorage
{
    public class UploadThread
    {

        /// <summary>
        /// Set true before each dequeued item and false once the queue is drained; it is written
        /// outside the lock.
        /// </summary>
        public static bool IsUploading { get; set; }
        /// <summary>
        /// The setter replaces the whole queue reference. The queue reads and writes in this class
        /// go through this property or its field while uploadLock is held.
        /// </summary>
        public static Queue<UploadInformation> UnhandledUploads
        {
            get { return unhandledUploads; }
            set { unhandledUploads = value; }
        }
        public static Thread SingleUploadThread { get; set; }
        /// <summary>
        /// Capacity 10 is only the initial size; the queue grows past it.
        /// </summary>
        static Queue<UploadInformation> unhandledUploads = new Queue<UploadInformation>(10);
        /// <summary>
        /// Guards both the queue and SingleUploadThread, so that checking for a worker and creating
        /// one happen as one step.
        /// </summary>
        private static readonly object uploadLock = new object();

        private static bool HasPendingUploads()
        {
            lock (uploadLock)
            {
                return UnhandledUploads.Count > 0;
            }
        }
        delegate void HandleLocalSavingAfterErrorDelegate(string LocalFilePath);

        /// <summary>
        /// Runs on the UI thread via BeginInvoke. It moves the failed file into a user-chosen
        /// folder under its original name; if the dialog is cancelled, the file stays where it is.
        /// </summary>
        private void HandleLocalSavingAfterError(string LocalFilePath)
        {

            FolderBrowserDialog folderForSaving = new FolderBrowserDialog();
            folderForSaving.Description = WebweaverResources.GetString("Filestorage.UploadThreadClass.SaveLocalFileDialog.Description.Text");
            folderForSaving.RootFolder = System.Environment.SpecialFolder.Desktop;
            if (folderForSaving.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The target path is built by concatenating the folder, the separator and the
                    // file name. Any exception from File.Move, for example an existing target
                    // file, ends in the error box.
                    File.Move(LocalFilePath, folderForSaving.SelectedPath + WebweaverResources.directorySeparator + Path.GetFileName(LocalFilePath));
                }
                catch (Exception)
                {
                    MessageBox.Show(WebweaverResources.GetString("Filestorage.UploadThreadClass.LocalFileSaveError.Text"), WebweaverResources.GetString("Filestorage.UploadThreadClass.LocalFileSaveError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Sollte n√§chster Upload nach Pr√ºfung der Dateigr√∂√üe ermittelt werden, muss numberOfVersionsForDeletionAfterUpload -99 sein
        /// </summary>
        public UploadThread(string fileName, string login, string folderId, string description, int numberOfVersionsForDeletionAfterUpload, bool isAutomaticUpload)
        {
            // The item is enqueued before the worker check, so a running loop that rechecks the
            // queue will find it.
            InitUploadInformation(fileName, login, folderId, description, isAutomaticUpload, numberOfVersionsForDeletionAfterUpload);

            // Only one worker runs at a time. A new upload is just queued when the thread already
            // exists; the running loop picks it up because it rechecks the queue count before each
            // file.
            // The progress bar is shown outside the lock: from a worker thread (FileChangeCheck) it
            // waits for the UI thread, which may itself be waiting for the lock here.
            Thread worker = null;
            lock (uploadLock)
            {
                if (SingleUploadThread == null)
                    worker = SingleUploadThread = new Thread(new ThreadStart(HandleUpload));
            }
            if (worker != null)
            {
                try
                {
                    // Exceptions from showing the progress bar are swallowed, so the worker is
                    // still started.
                    if (WebweaverConfigurationClass.osVersion != "MacOS")
                    {
                        PluginClass.GetFileStorageForm().MainProgressBarVisible(true);
                    }
                }
                catch (Exception) { }
                worker.Start();
            }
        }

        private void HandleUpload()
        {
            while (HasPendingUploads())
            {
                // Polls every 250 ms until no download is active, then continues with the next
                // upload.
                while (DownloadThread.IsDownloading)// Downloads haben Vorrang
                {
                    Thread.Sleep(250);
                }
                IsUploading = true;

                UploadInformation uploadInfo;
                lock (uploadLock)
                {
                    // Within this class only the worker dequeues, and the earlier count check
                    // means the queue is not empty here.
                    uploadInfo = UnhandledUploads.Dequeue();
                }

                // The attempt counter is reset for each file, so retries from the previous upload
                // do not carry over.
                FileEntry.UploadAttempts = 0;
                // A null result is treated as a failed upload and handled in the else branch.
                FileEntry uploadedFileEntry = FileEntry.UploadFileSessionFile(uploadInfo.FileName, uploadInfo.Description, uploadInfo.FolderId, uploadInfo.Login,PriveTix.MainFileEntry.upAndDownloadPartSize);

                if (uploadedFileEntry != null)
                {

                    // The value -99 means no older versions are deleted; any other value is passed
                    // on as the number to delete.
                    if (uploadInfo.DeleteOlderVersions != -99)
                        FileChangeCheck.DeleteOldVersionsOfFile(uploadInfo.Login, uploadedFileEntry.Id, uploadInfo.DeleteOlderVersions);

                    /*
                     * Diese Abfrage wird verwendet, um FileEntries nur anzuzeigen, 
                     * wenn man sich gerade im entsprechenden Ordner befindet
                     */
                    if (PluginClass.GetFileStorageForm().SelectedRootFolderLogin == uploadInfo.Login &&
                        PluginClass.GetFileStorageForm().IdOfCurrentShowedFolder == uploadInfo.FolderId)
                    {                        
                        if (WebweaverConfigurationClass.osVersion == "MacOS" || WebweaverConfigurationClass.osVersion == "Windows")
                            PluginClass.GetFileStorageForm().GetFileListView().RaiseNewFildesUploadedEvent();

                        //—————————————————————————————— Eigene Dateiliste anzeigen wenn Upload in Linux fertig ist ———————————————————
                        if (WebweaverConfigurationClass.osVersion == "UNIX" && uploadInfo.FolderId == PluginClass.GetFileStorageForm().IdOfCurrentShowedFolder  && uploadInfo.Login == PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
                        {
                            // On UNIX the refresh is raised again and pending window messages are
                            // pumped so that the list updates.
                            PluginClass.GetFileStorageForm().GetFileListView().RaiseNewFildesUploadedEvent();
                            Application.DoEvents();
                        }
                        
                    }
                    
                }
                else
                {
                    // Even after a failure, the list for the viewed folder is refreshed.
                    if (PluginClass.GetFileStorageForm().SelectedRootFolderLogin == uploadInfo.Login &&
                        PluginClass.GetFileStorageForm().IdOfCurrentShowedFolder == uploadInfo.FolderId)
                        PluginClass.GetFileStorageForm().GetFileListView().RaiseNewFildesUploadedEvent();

                    // BeginInvoke does not wait, so the worker continues with the queue while the
                    // folder dialog is open. Only automatic uploads offer the local save.
                    if (uploadInfo.IsAutomaticUpload)
                        PluginClass.GetFileStorageForm().BeginInvoke(new HandleLocalSavingAfterErrorDelegate(HandleLocalSavingAfterError), uploadInfo.FileName);
                }
                
            }
            // Invoke blocks until the UI thread has reset the bar, the value and the status text.
            // This is skipped while downloads are still queued.
            if (DownloadThread.UnhandledDownloads.Count == 0 && WebweaverConfigurationClass.osVersion != "MacOS")
            {
                PluginClass.GetFileStorageForm().Invoke(new MethodInvoker(delegate
                {
                    PluginClass.GetFileStorageForm().MainProgressBarVisible(false);
                    PluginClass.SetFileStorageFormMainProgressBarValue(0);
                    PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.Ready.Text");
                }));
            }
            EnterDescription.EnterNoFurtherDescriptionsthisUploadSession = false;
            IsUploading = false;
            // An upload enqueued after the loop's last check saw a non-null SingleUploadThread and
            // started no thread, so a new worker is started for it here. Otherwise the reference
            // is cleared, and the next constructor call will start a worker.
            lock (uploadLock)
            {
                if (UnhandledUploads.Count > 0)
                {
                    SingleUploadThread = new Thread(new ThreadStart(HandleUpload));
                    SingleUploadThread.Start();
                }
                else
                    SingleUploadThread = null;
            }
        }

        /// <summary>
        /// A null or empty description leaves the Description property at its default.
        /// </summary>
        private static void InitUploadInformation(string fileName, string login, string folderId, string description, bool isAutomaticUpload, int numberOfVersionsForDeletionAfterUpload)
        {
            UploadInformation uploadInfo = new UploadInformation();
            uploadInfo.FileName = fileName;
            uploadInfo.Login = login;
            uploadInfo.FolderId = folderId;
            if (!String.IsNullOrEmpty(description))
                uploadInfo.Description = description;
            uploadInfo.IsAutomaticUpload = isAutomaticUpload;
            uploadInfo.DeleteOlderVersions = numberOfVersionsForDeletionAfterUpload;
            lock (uploadLock)
            {
                UnhandledUploads.Enqueue(uploadInfo);
            }
        }
    }
}
