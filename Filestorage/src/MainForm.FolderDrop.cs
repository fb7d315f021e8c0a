/*
 * Turns a local folder dropped onto the file list into a remote folder, then uploads its contents
 * recursively. It may first ask for a description in a NewFolder dialog, creates the remote
 * folder, uploads each file after a per-user quota check, and then calls itself for each
 * subdirectory with the new folder's id. The static NewFolder.NoFileDescriptionEntering flag is
 * shared by every recursion level, so each level saves and restores it around child calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Plugin;
using PriveTix;
using MideTec;

namespace Filestorage
{
    partial class MainForm
    {
        #region Variables

        #endregion

        #region Methods

        /// <summary>
        /// Returns the created folder, or null if dialog setup throws, the dialog is cancelled or
        /// CreateFolder returns null; a quota stop still returns the folder.
        /// </summary>
        private FolderEntry FolderDragedIntoFileListView(string folderPath, string descriptionText, string folderId, string folderLogin)
        {
            NewFolder newFolderDataForm = null;

            // Once NoFileDescriptionEntering is true, no dialog is shown and descriptionText is
            // used as passed in.
            if (PluginClass.AlwaysEnterFileDescriptionBeforeUpload && !NewFolder.NoFileDescriptionEntering)
            {
                newFolderDataForm = new NewFolder();

                try
                {
                    newFolderDataForm.DragMode = true;
                    newFolderDataForm.DropedFolder = Path.GetFileName(folderPath);
                    newFolderDataForm.Description = descriptionText;
                    newFolderDataForm.SetForm(folderId, folderLogin);
                }
                catch (Exception)
                {
                    newFolderDataForm.Dispose();
                    return null;
                }

                // Cancelling returns before CreateFolder, so nothing is created for this folder.
                if (newFolderDataForm.ShowDialog() == DialogResult.Cancel)
                {
                    newFolderDataForm.Dispose();
                    return null;
                }

                descriptionText = newFolderDataForm.GetDescriptionTextBoxText();
                newFolderDataForm.Dispose();
            }

            var newFolder = FolderEntry.CreateFolder(folderId, folderLogin, Path.GetFileName(folderPath), descriptionText);
            if (newFolder != null)
            {
                string[] directoryFileNames = Directory.GetFiles(folderPath);
                string[] directoryNames = Directory.GetDirectories(folderPath);

                foreach (string file in directoryFileNames)
                {
                    // With no quota entry for this login, files upload without any quota check.
                    QuotaEntry currentDirQuotaEntry = null;
                    //Find current quota for this user
                    if (QuotaEntryData.QuotaList.ContainsKey(folderLogin))
                        currentDirQuotaEntry = QuotaEntryData.QuotaList[folderLogin];

                    FileInfo fileInfo = new FileInfo(file); //Get file size
                    // Example: used 90, max 100, file 15 gives 105 > 100, so the method stops.
                    // Files already uploaded stay, and subfolders are skipped.
                    if (currentDirQuotaEntry != null && currentDirQuotaEntry.UsedQuota + fileInfo.Length > currentDirQuotaEntry.MaxQuota)
                    {
                        MessageBox.Show(WebweaverResources.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Text"), WebweaverResources.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        mainProgressBar.Visible = false;
                        NewFolder.NoFileDescriptionEntering = false;
                        return newFolder;
                    }

                    // Only files strictly larger than the part size go through the session upload,
                    // in parts of that size. A file of exactly that size uses the single upload.
                    if (fileInfo.Length > MainFileEntry.upAndDownloadPartSize)
                    {
                        FileEntry.UploadFileSessionFile(file, string.Empty, newFolder.Id, folderLogin, MainFileEntry.upAndDownloadPartSize);
                    }
                    else
                    {
                        FileEntry.UploadFile(file, newFolder.Id, folderLogin, string.Empty, true);
                    }
                }

                // Each child call sets the flag to false when it finishes. Restoring the saved
                // value keeps this level's choice for the next sibling.
                bool noFileDescriptionEntering = NewFolder.NoFileDescriptionEntering;
                for (int index = 0; index < directoryNames.Length; index++)
                {                    
                    // This folder's description becomes the default description for the subfolder.
                    FolderDragedIntoFileListView(directoryNames[index], newFolder.Description, newFolder.Id, folderLogin);
                    NewFolder.NoFileDescriptionEntering = noFileDescriptionEntering;
                }
                
                mainProgressBar.Visible = false;
                NewFolder.NoFileDescriptionEntering = false;
                // Lets pending UI messages run so the hidden progress bar repaints.
                Application.DoEvents();
                return newFolder;
            }

            mainProgressBar.Visible = false;
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.Ready.Text"));
            Application.DoEvents();
            return null;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
