/*
 * Queues file uploads and works them off on a single background worker. Each constructor call adds
 * an UploadInformation to the shared static queue and starts a worker only when singleUploadThread
 * is null. The worker waits while downloads run and uploads each queued file. After each file it
 * may delete older versions, refresh the visible list and, for a failed automatic upload, offer to
 * move the local file. When the queue is empty it resets the status display and then either hands
 * over to a fresh worker or clears singleUploadThread. Queue access and the worker check go
 * through uploadLock.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using MideTec;
using Plugin;

namespace Panel
{
    /// <summary>
    /// Queue of uploads into a panel, worked off by one thread at a time.
    /// </summary>
    public class UploadThread
    {

        /// <summary>
        /// Set true before each file is taken and false only after the queue has drained and the
        /// display was reset.
        /// </summary>
        public static bool IsUploading { get; set; }
        public static Queue<UploadInformation> UnhandledUploads
        {
            get { return unhandledUploads; }
            set { unhandledUploads = value; }
        }
        /// <summary>
        /// Non-null while a worker owns the queue; in this class it is read and written under
        /// uploadLock, so at most one worker runs.
        /// </summary>
        public static Thread singleUploadThread { get; set; }
        /// <summary>
        /// 10 is only the initial capacity; the queue grows past it.
        /// </summary>
        static Queue<UploadInformation> unhandledUploads = new Queue<UploadInformation>(10);
        private static readonly object uploadLock = new object();

        /// <summary>
        /// Counted under the lock because a constructor on another thread may be enqueueing at the
        /// same moment.
        /// </summary>
        private static bool HasPendingUploads()
        {
            lock (uploadLock)
            {
                return UnhandledUploads.Count > 0;
            }
        }
        delegate void HandleLocalSavingAfterErrorDelegate(string LocalFilePath);

        /// <summary>
        /// An automatic upload of a changed file failed: the user may keep the local copy.
        /// </summary>
        private void HandleLocalSavingAfterError(string LocalFilePath)
        {

            // Runs on the panel form's thread, posted there by the worker through BeginInvoke.
            FolderBrowserDialog folderForSaving = new FolderBrowserDialog();
            folderForSaving.Description = WebweaverResources.GetString("Filestorage.UploadThreadClass.SaveLocalFileDialog.Description.Text");
            folderForSaving.RootFolder = System.Environment.SpecialFolder.Desktop;
            if (folderForSaving.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is moved, not copied, and keeps its name; a failing move, such as a
                    // file of that name already in the folder, shows the error and leaves the file
                    // in place.
                    File.Move(LocalFilePath, folderForSaving.SelectedPath + WebweaverResources.directorySeparator + Path.GetFileName(LocalFilePath));
                }
                catch (Exception)
                {
                    MessageBox.Show(WebweaverResources.GetString("Filestorage.UploadThreadClass.LocalFileSaveError.Text"), WebweaverResources.GetString("Filestorage.UploadThreadClass.LocalFileSaveError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// numberOfVersionsForDeletionAfterUpload -99 keeps all older versions of the file.
        /// </summary>
        public UploadThread(string fileName, string login, string folderId, string description, int numberOfVersionsForDeletionAfterUpload, bool isAutomaticUpload)
        {
            // Enqueued before the worker check, so a running worker picks it up either in its loop
            // or in its final locked step.
            InitUploadInformation(fileName, login, folderId, description, isAutomaticUpload, numberOfVersionsForDeletionAfterUpload);

            Thread worker = null;
            // Only the caller that finds no worker creates one, and it is started after the lock
            // is released.
            lock (uploadLock)
            {
                if (singleUploadThread == null)
                    worker = singleUploadThread = new Thread(new ThreadStart(HandleUpload));
            }
            if (worker != null)
            {
                try
                {
                    // A failure to reach the progress bar is ignored so the upload still starts.
                    PluginClass.GetPanelForm().GetMainProgressBar().Visible = true;
                }
                catch (Exception) { }
                worker.Start();
            }
        }

        private void HandleUpload()
        {
            while (HasPendingUploads())
            {
                // Checked again before every file, so a download started mid-batch delays the next
                // upload in steps of 250 ms.
                while (DownloadThread.IsDownloading)// Downloads haben Vorrang
                {
                    Thread.Sleep(250);
                }
                IsUploading = true;

                UploadInformation uploadInfo;
                lock (uploadLock)
                {
                    // In this class only the worker dequeues, so the entry counted just above is
                    // still there.
                    uploadInfo = UnhandledUploads.Dequeue();
                }

                FileEntry uploadedFileEntry = FileEntry.UploadFileSessionFiles(uploadInfo.FileName, uploadInfo.FolderId, uploadInfo.Login, Convert.ToInt32(PriveTix.MainFileEntry.upAndDownloadPartSize), uploadInfo.Description);

                // A value of 3 passes 3 with the new file's id; -99, or a failed upload giving
                // null, skips the call.
                if (uploadedFileEntry != null && uploadInfo.DeleteOlderVersions != -99)
                    FileChangeCheck.DeleteOldVersionsOfFile(uploadInfo.Login, uploadedFileEntry.Id, uploadInfo.DeleteOlderVersions);

                // Only the list of the folder on screen is shown again.
                if (PluginClass.GetPanelForm().SelectedFolderLogin == uploadInfo.Login &&
                    PluginClass.GetPanelForm().IdOfCurrentShowedFolder == uploadInfo.FolderId)
                    PluginClass.GetPanelForm().GetFileListView().RaiseNewFildesUploadedEvent();

                // BeginInvoke does not wait, so the worker goes on with the next file while the
                // folder dialog is open.
                if (uploadedFileEntry == null && uploadInfo.IsAutomaticUpload)
                    PluginClass.GetPanelForm().BeginInvoke(new HandleLocalSavingAfterErrorDelegate(HandleLocalSavingAfterError), uploadInfo.FileName);
            }
            if (DownloadThread.UnhandledDownloads.Count == 0)
            {
                // Invoke blocks until the UI thread has run the reset.
                PluginClass.GetPanelForm().Invoke(new MethodInvoker(delegate
                {
                    PluginClass.GetPanelForm().GetMainProgressBar().Visible = false;
                    PluginClass.SetPanelFormMainProgressBarValue(0);
                    PluginClass.GetPanelForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.Ready.Text");
                }));
            }
            // The next batch asks for descriptions again.
            EnterDescription.EnterNoFurtherDescriptionsthisUploadSession = false;
            IsUploading = false;
            // An upload queued after the loop ended gets a fresh worker here.
            lock (uploadLock)
            {
                if (UnhandledUploads.Count > 0)
                {
                    // The new thread is stored inside the lock, so singleUploadThread never reads
                    // null while uploads remain and no constructor starts a second worker.
                    singleUploadThread = new Thread(new ThreadStart(HandleUpload));
                    singleUploadThread.Start();
                }
                else
                    singleUploadThread = null;
            }
        }

        private static void InitUploadInformation(string fileName, string login, string folderId, string description, bool isAutomaticUpload, int numberOfVersionsForDeletionAfterUpload)
        {
            UploadInformation uploadInfo = new UploadInformation();
            uploadInfo.FileName = fileName;
            uploadInfo.Login = login;
            uploadInfo.FolderId = folderId;
            // A null or empty description leaves Description at the UploadInformation default.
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
