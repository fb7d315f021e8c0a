/*
 * Queues file uploads and runs them one at a time on a background worker thread. Each constructor
 * adds a request to the shared queue under UploadLock and starts a worker only if UploadThread is
 * null, so callers never run uploads themselves. The worker waits for downloads to finish, uploads
 * each request, can prune older versions, and refreshes the file list when the target folder is on
 * screen. When the queue drains, the worker resets the progress UI and then either hands off to a
 * new worker or clears UploadThread.
 */
namespace Filestorage
{
    using Plugin;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using Webweaver;

    public class UploadThreadClass
    {
        /// <summary>
        /// Set true before each dequeue and false only after the queue has drained.
        /// </summary>
        public static bool IsUploading = false;
        /// <summary>
        /// Every write in this class happens under UploadLock, and together with the null check
        /// this keeps a single worker dequeuing at a time.
        /// </summary>
        public static System.Threading.Thread UploadThread = null;
        /// <summary>
        /// Shared across threads under UploadLock; the constructors enqueue while HandleUpload
        /// dequeues.
        /// </summary>
        public static Queue<UploadInformationClass> UnhandledUploads = new Queue<UploadInformationClass>(10);
        private static readonly object UploadLock = new object();

        /// <summary>
        /// The worker uses this count as its loop test; because it is the sole consumer, the count
        /// cannot drop between this check and its Dequeue.
        /// </summary>
        private static int QueuedUploadCount()
        {
            lock (UploadLock)
            {
                return UnhandledUploads.Count;
            }
        }

        /// <summary>
        /// Queues a request with an empty Description and DeleteOlderVersions left at -99, so no
        /// old versions are deleted after this upload.
        /// </summary>
        public UploadThreadClass(string FileName, string Login, string FolderId)
        {
            UploadInformationClass class2 = new UploadInformationClass();
            class2.FileName = FileName;
            class2.Login = Login;
            class2.FolderId = FolderId;
            lock (UploadLock)
            {
                UnhandledUploads.Enqueue(class2);
                // A request arriving while a worker runs is only enqueued; two calls in a row
                // start one thread, which uploads both in FIFO order.
                if (UploadThread == null)
                {
                    // The progress bar is shown only when a new worker starts and the OS is not
                    // MacOS.
                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        PluginClass.FileStorageForm.MainProgressBar.Visible = true;
                    }
                    UploadThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.HandleUpload));
                    UploadThread.Start();
                }
            }
        }

        /// <summary>
        /// Works like the three-argument form but also stores a description; version pruning stays
        /// off.
        /// </summary>
        public UploadThreadClass(string FileName, string Login, string FolderId, string Description)
        {
            UploadInformationClass class2 = new UploadInformationClass();
            class2.FileName = FileName;
            class2.Login = Login;
            class2.FolderId = FolderId;
            class2.Description = Description;
            lock (UploadLock)
            {
                UnhandledUploads.Enqueue(class2);
                if (UploadThread == null)
                {
                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        PluginClass.FileStorageForm.MainProgressBar.Visible = true;
                    }
                    UploadThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.HandleUpload));
                    UploadThread.Start();
                }
            }
        }

        /// <summary>
        /// Also stores the count later passed on; passing 3, for instance, leads to
        /// DeleteOldVersionsOfFile(login, newId, 3) after a successful upload.
        /// </summary>
        public UploadThreadClass(string FileName, string Login, string FolderId, string Description, int NumberOfVersionsForDeletionAfterUpload)
        {
            UploadInformationClass class2 = new UploadInformationClass();
            class2.FileName = FileName;
            class2.Login = Login;
            class2.FolderId = FolderId;
            class2.Description = Description;
            class2.DeleteOlderVersions = NumberOfVersionsForDeletionAfterUpload;
            lock (UploadLock)
            {
                UnhandledUploads.Enqueue(class2);
                if (UploadThread == null)
                {
                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        PluginClass.FileStorageForm.MainProgressBar.Visible = true;
                    }
                    UploadThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.HandleUpload));
                    UploadThread.Start();
                }
            }
        }

        private void HandleUpload()
        {
            // Loops until the queue is empty, so requests added during processing are handled in
            // the same run.
            while (QueuedUploadCount() > 0)
            {
                // Uploads wait, polling every 10 ms, while a download is in progress.
                while (DownloadThreadClass.IsDownloading)
                {
                    System.Threading.Thread.Sleep(10);
                }
                IsUploading = true;
                UploadInformationClass class2;
                lock (UploadLock)
                {
                    class2 = UnhandledUploads.Dequeue();
                }
                // Uploads in parts of PluginClass.UploadPartSize; a null result skips version
                // pruning, but the visible folder is still refreshed below.
                FileEntryClass class3 = FileEntryClass.UploadFileSessionFiles(class2.FileName, class2.FolderId, class2.Login, PluginClass.UploadPartSize);
                if (class3 != null)
                {
                    // The returned entry's Id identifies the file whose older versions are pruned.
                    if (class2.DeleteOlderVersions != -99)
                    {
                        FileChangeCheckClass.DeleteOldVersionsOfFile(class2.Login, class3.Id, class2.DeleteOlderVersions);
                    }
                    // The list is refreshed only if the user is still viewing the login and folder
                    // that received the file.
                    if (PluginClass.FileStorageForm.SelectedFolderLogin.Equals(class2.Login) && PluginClass.FileStorageForm.IdOfCurrentShowedFolder.Equals(class2.FolderId))
                    {
                        if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                        {
                            PluginClass.FileStorageForm.FileListView.RaiseNewFildesUploadedEvent();
                        }
                        if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
                        {
                            PluginClass.FileStorageForm.FileListView.RaiseNewFildesUploadedEvent();
                        }
                        if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX") && (class2.FolderId.Equals(PluginClass.FileStorageForm.IdOfCurrentShowedFolder) && class2.Login.Equals(PluginClass.FileStorageForm.SelectedFolderLogin)))
                        {
                            PluginClass.FileStorageForm.FileListView.RaiseNewFildesUploadedEvent();
                            // On UNIX the refresh is followed by DoEvents so pending window
                            // messages get processed.
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                }
                else if (PluginClass.FileStorageForm.SelectedFolderLogin.Equals(class2.Login) && PluginClass.FileStorageForm.IdOfCurrentShowedFolder.Equals(class2.FolderId))
                {
                    PluginClass.FileStorageForm.FileListView.RaiseNewFildesUploadedEvent();
                }
            }
            // The UI reset is skipped while downloads are queued and on MacOS; Invoke runs it on
            // the form's thread.
            if (DownloadThreadClass.UnhandledDownloads.Count.Equals(0) && !Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
            {
                PluginClass.FileStorageForm.Invoke((MethodInvoker)delegate
                {
                    PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                    PluginClass.FileStorageForm.MainProgressBar.Value = 0;
                    System.Resources.ResourceManager manager = new Webweaver.WebweaverResourcesClass(typeof(MainForm));
                    PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = manager.GetString("Filestorage.Ready.Text");
                });
            }
            // Resets the per-session description flag once the whole queue has been handled.
            EnterDescriptionForm.EnterNoFurtherDescriptionsthisUploadSession = false;
            IsUploading = false;
            // Cleared last so a new constructor call starts a fresh thread; entries queued
            // meanwhile get a new thread here.
            lock (UploadLock)
            {
                if (UnhandledUploads.Count > 0)
                {
                    UploadThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.HandleUpload));
                    UploadThread.Start();
                }
                else
                {
                    UploadThread = null;
                }
            }
        }
    }
}
