/*
 * Queues file downloads from a remote server, works them off one by one on a single background
 * thread, and also offers a synchronous call that fetches one file in parts into a temporary
 * folder. Each constructor fills a DownloadInformationClass record, enqueues it under a lock on
 * the shared static queue and shows the panel progress bar. It starts HandleDownloads on a new
 * thread only while DownloadThread is null. HandleDownloads dequeues records until
 * HasPendingDownloads finds the queue empty, which also clears DownloadThread and IsDownloading so
 * the next enqueue starts a fresh thread. Depending on the record's flags a record is saved to a
 * folder, opened, or saved for a drag; the transfer itself is done by DownloadFile, which requests
 * the first part through get_file and the rest through AppendLocalFile.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.IO;
using System.Resources;
using System.Drawing;
using System.Collections.Specialized;
using System.Collections.Generic;
using Webweaver;
using WebweaverMainForm = Webweaver.MainForm;

namespace Panel
{
    using Plugin;

    /// <summary>
    /// The queue, the worker thread reference and the flags are static, so every instance shares
    /// one queue and at most one worker thread; an instance mainly serves to enqueue a request.
    /// </summary>
    public class DownloadThreadClass
    {
        #region Constructors

        /// <summary>
        /// Constructor for full file downloads to local
        /// </summary>
        /// <param name="ServerLogin">Name of the server containing the file</param>
        /// <param name="IdList">Id list of the files to download</param>
        /// <param name="Path">Local path for storing the downloaded file</param>
        public DownloadThreadClass(string ServerLogin, ArrayList IdList, string Path)
        {
            // Saving record: OpenFile and DragFile keep their defaults, so HandleDownloads sends
            // this record down the plain save route as long as Path is not empty.
            DownloadInformationClass SingleDownload = new DownloadInformationClass();
            SingleDownload.Login = ServerLogin;
            SingleDownload.FileIdList = IdList;
            SingleDownload.LocalPath = Path;

            // The member rights of the currently selected folder are captured at enqueue time, so
            // selecting another folder before the worker reaches this record does not change it;
            // OpenFile later reads this value.
            SingleDownload.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
            // Locked because the worker thread dequeues from the same queue at the same time.
            lock (UnhandledDownloads)
            {
                UnhandledDownloads.Enqueue(SingleDownload);
            }

            // A running worker picks up the new record on its next loop, so only the progress bar
            // needs to be shown.
            if (DownloadThread != null)
            {
                PluginClass.PanelForm.MainProgressBar.Visible = true;                
            }
            else
            {   
                // Any failure while creating or starting the thread is swallowed; the record then
                // stays queued until a later constructor starts a worker.
                try{
                    // The thread runs this instance's HandleDownloads, but that method only uses
                    // static state, so it works off records enqueued by any instance.
                    DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
                    PluginClass.PanelForm.MainProgressBar.Visible = true;
                    DownloadThread.Start();
                }catch(Exception){}
            }
        }

        /// <summary>
        /// Constructor for full file downloads followed by a drag of those files
        /// </summary>
        /// <param name="ServerLogin">Name of the server containing the file</param>
        /// <param name="IdList">Id list of the files to download</param>
        /// <param name="LocalFilePathListForDrag">List containing the file paths for the local drag files</param>
        public DownloadThreadClass(string ServerLogin, ArrayList IdList, ArrayList LocalFilePathListForDrag)
        {
            // Drag record: LocalPath is left empty, and the target folder of each file is taken
            // from the entry at the same index in LocalFilePathListForDrag, so both lists must
            // have matching lengths.
            DownloadInformationClass SingleDownload = new DownloadInformationClass();
            SingleDownload.Login = ServerLogin;
            SingleDownload.FileIdList = IdList;
            SingleDownload.LocalPath = "";
            SingleDownload.LocalPathListForDragFiles = LocalFilePathListForDrag;
            // DragFile sends the record down the drag route of HandleDownloads, which saves each
            // file into the folder of its drag path.
            SingleDownload.DragFile = true;

            SingleDownload.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
            lock (UnhandledDownloads)
            {
                UnhandledDownloads.Enqueue(SingleDownload);
            }

            if (DownloadThread != null)
            {
                PluginClass.PanelForm.MainProgressBar.Visible = true;
            }
            else
            {
                try
                {
                    DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
                    PluginClass.PanelForm.MainProgressBar.Visible = true;
                    DownloadThread.Start();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Constructor for partial file download to local
        /// </summary>
        /// <param name="ServerLogin">Name of the server containing the file</param>
        /// <param name="FileId">Id of the file to download</param>
        /// <param name="PartSize">Size in bytes of the partial download</param>
        public DownloadThreadClass(string ServerLogin, string FileId, long PartSize)
        {
            // Partial record with no LocalPath: HandleDownloads passes it to DownloadFile, stores
            // the returned temporary path in the record and, with OpenFile false, leaves the file
            // in its temporary folder.
            DownloadInformationClass SingleDownload = new DownloadInformationClass();
            SingleDownload.Login = ServerLogin;
            SingleDownload.FileIdList = new ArrayList();
            SingleDownload.FileIdList.Add(FileId);
            // PartSize becomes the limit of every get_file request for this file.
            SingleDownload.PartSize = PartSize;
            SingleDownload.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
            lock (UnhandledDownloads)
            {
                UnhandledDownloads.Enqueue(SingleDownload);
            }
            // Same thread start logic as the other constructors with the branches in reverse
            // order.
            if (DownloadThread == null)
            {
                try
                {
                    DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
                    PluginClass.PanelForm.MainProgressBar.Visible = true;
                    DownloadThread.Start();
                }
                catch (Exception) { }
            }
            else
            {
                PluginClass.PanelForm.MainProgressBar.Visible = true;
            }
        }

        /// <summary>
        /// Constructor for partial file download with optional file open afterwards
        /// </summary>
        /// <param name="ServerLogin">Name of the server containing the file</param>
        /// <param name="FileId">Id of the file to download</param>
        /// <param name="PartSize">Size in bytes of the partial download</param>
        /// <param name="OpenFile">Flag for opening the file after downloading</param>
        public DownloadThreadClass(string ServerLogin, string FileId, long PartSize, bool OpenFile)
        {
            // Same as the previous constructor except that OpenFile, when true, makes
            // HandleDownloads open the file once it is downloaded.
            DownloadInformationClass SingleDownload = new DownloadInformationClass();
            SingleDownload.Login = ServerLogin;
            SingleDownload.FileIdList = new ArrayList();
            SingleDownload.FileIdList.Add(FileId);
            SingleDownload.PartSize = PartSize;
            SingleDownload.OpenFile = OpenFile;
            SingleDownload.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
            lock (UnhandledDownloads)
            {
                UnhandledDownloads.Enqueue(SingleDownload);
            }
            if (DownloadThread == null)
            {
                try
                {
                    DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
                    PluginClass.PanelForm.MainProgressBar.Visible = true;
                    DownloadThread.Start();
                }
                catch (Exception) { }
            }
            else
            {
                PluginClass.PanelForm.MainProgressBar.Visible = true;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Synchronous request to download a file from the mounted server
        /// </summary>
        /// <param name="FileId">Id of the file to download</param>
        /// <param name="Login">Name of the server containing the file</param>
        /// <param name="Offset">Offset in bytes in the file for a partial download</param>
        /// <param name="PartSize">Size in bytes of the partial download</param>
        /// <returns>Local path to the downloaded file</returns>
        public static string DownloadFile(string FileId, string Login, Int64 Offset, Int64 PartSize)
        {
            // String resources are looked up relative to FileEntryClass for all messages shown
            // here.
            WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(FileEntryClass));

            // Progress setup and the read-rights check run only for the first request of a file,
            // that is with Offset 0; part requests come through AppendLocalFile instead.
            if (Offset.Equals(0))
            {
                try
                {
                    // A maximum of 1 covers a single-part download; it is raised below for large
                    // files.
                    PluginClass.PanelForm.MainProgressBar.Value = 0;
                    PluginClass.PanelForm.MainProgressBar.Maximum = 1;
                    PluginClass.PanelForm.MainStatusStrip.Items[0].Text = res.GetString("Filestorage.FileIsDownloading.Text");
                }
                catch (Exception) { }

                // The loop condition is the same as i < Count, so an empty file list runs no
                // iteration.
                for (int i = 0; !(i > (PluginClass.PanelForm.FileInformation.AllFiles.Count - 1)); i++)
                {
                    FileEntryClass CurrentFile = (FileEntryClass)PluginClass.PanelForm.FileInformation.AllFiles[i];
                    string FileNameAtServer = CurrentFile.FileName;
                    if ((CurrentFile.Id.Equals(FileId)) && (CurrentFile.Login.Equals(Login)))
                    {
                        // For files above the single-part limit the maximum is the number of extra
                        // parts; e.g. FileSize 10500000 and PartSize 1000000 give 10, matching the
                        // ten increments of the part loop below (offsets 1000000 to 10000000).
                        if (CurrentFile.FileSize > PluginClass.MaxSizeForSinglePartDownload)
                        {
                            PluginClass.PanelForm.MainProgressBar.Maximum = Convert.ToInt32(CurrentFile.FileSize / PartSize);
                        }
                    }

                    if ((CurrentFile.Id.Equals(FileId)) && (CurrentFile.Login.Equals(Login)))
                    {
                        // A Readable value of 0 means the entry may only be downloaded with an
                        // admin client right, so the rights of the current user for this login are
                        // collected.
                        if (CurrentFile.Readable.Equals(0))
                        {
                            // Stays empty when no institution entry matches the login, which makes
                            // the check below refuse the download.
                            string MemberRights = "";
                            for (int m = 0; !(m > (WebweaverMainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1)); m++)
                            {
                                MemberOfInstitutionEntryClass MemberOfInstitution = WebweaverMainForm.WebweaverConfiguration.MemberOfInstitutionsList[m];
                                if (MemberOfInstitution.Login.Equals(Login))
                                {
                                    ArrayList MemberRightList = new ArrayList();
                                    // The user's own login is always treated as client_admin.
                                    if (Login.Equals(WebweaverMainForm.WebweaverConfiguration.Username))
                                    {
                                        MemberRightList = new ArrayList();
                                        MemberRightList.Add("client_admin");
                                    }
                                    else
                                    {
                                        MemberRightList = MemberOfInstitution.MemberRights;
                                    }

                                    // The last right starting with "client" wins; e.g. ["client",
                                    // "client_admin"] leaves "client_admin".
                                    for (int n = 0; !(n > (MemberRightList.Count - 1)); n++)
                                    {
                                        if (MemberRightList[n].ToString().StartsWith("client"))
                                        {
                                            MemberRights = MemberRightList[n].ToString();
                                        }
                                    }
                                }
                            }

                            // Only a right containing "admin", such as "client_admin", passes; the
                            // user is told and an empty path is returned, which callers treat as
                            // failure.
                            if (!MemberRights.Contains("admin"))
                            {
                                MessageBox.Show(res.GetString("Filestorage.NoDownloadRightForFileAvaiable.Text"), res.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return "";
                            }
                        }
                    }
                }
            }
            HandleWebWeaverWebServiceResponseClass result = null;
            try
            {
                // The request is a batch of four function calls, each a list of name/value pairs
                // starting with "method": set_session with the stored session id, set_options for
                // serialized output, set_focus on the external login, and get_file with id, byte
                // offset and byte limit.
                string[][][] functionsData = null;
                functionsData = new string[4][][];

                functionsData[0] = new string[2][];
                functionsData[1] = new string[2][];
                functionsData[2] = new string[3][];
                functionsData[3] = new string[4][];

                functionsData[0][0] = new string[2];
                functionsData[0][0][0] = "method";
                functionsData[0][0][1] = "set_session";
                functionsData[0][1] = new string[2];
                functionsData[0][1][0] = "session_id";
                functionsData[0][1][1] = WebweaverMainForm.WebweaverConfiguration.SessionId;

                functionsData[1][0] = new string[2];
                functionsData[1][0][0] = "method";
                functionsData[1][0][1] = "set_options";
                functionsData[1][1] = new string[2];
                functionsData[1][1][0] = "output";
                functionsData[1][1][1] = "serialized";

                functionsData[2][0] = new string[2];
                functionsData[2][0][0] = "method";
                functionsData[2][0][1] = "set_focus";
                functionsData[2][1] = new string[2];
                functionsData[2][1][0] = "object";
                functionsData[2][1][1] = "external";
                functionsData[2][2] = new string[2];
                functionsData[2][2][0] = "login";
                functionsData[2][2][1] = Login; //Name of remote server

                functionsData[3][0] = new string[2];
                functionsData[3][0][0] = "method";
                functionsData[3][0][1] = "get_file";
                functionsData[3][1] = new string[2];
                functionsData[3][1][0] = "id";
                functionsData[3][1][1] = FileId; //Id of the file to download
                functionsData[3][2] = new string[2];
                functionsData[3][2][0] = "offset";
                functionsData[3][2][1] = Offset.ToString(); //Offset for byte start
                functionsData[3][3] = new string[2];
                functionsData[3][3][0] = "limit";
                functionsData[3][3][1] = PartSize.ToString(); //Size in bytes to download

                // The wait cursor is reset on every path that leaves the web service handling.
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                result = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(functionsData));
                // A boolean true result means the file part was delivered; other results arrive as
                // status strings.
                if (result.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // Each response carries a new session id, which is stored globally so the next
                    // request sends it.
                    string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                    WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;

                    Hashtable Data = (Hashtable)result.GetParameterValueFromHashTable("file");
                    string FileName = Data["name"].ToString();
                    // The server's file name is cleaned before it is used as a local file name.
                    FileName = FileEntryClass.RemoveSpecialCharactersFromFileName(FileName);
                    long FileSize = System.Convert.ToInt64(Data["size"].ToString());

                    // The buffer holds the whole file in memory so each later part can be copied
                    // to its own offset.
                    byte[] FileContent = new byte[FileSize];

                    string Base64String = Data["data"].ToString();
                    byte[] ConvertedContent = System.Convert.FromBase64String(Base64String);

                    // The first part always starts at byte 0 of the buffer.
                    System.Array.Copy(ConvertedContent, 0, FileContent, 0, ConvertedContent.Length);
                    ConvertedContent = null;

                    // A random folder number from 0 to 9999 under TempPath is drawn until no such
                    // folder exists, so files with the same name never collide.
                    Random RandomPath = new Random((int)DateTime.Now.Ticks);
                    string TempFilePath;
                    do
                    {
                        TempFilePath = MainForm.TempPath + Path.DirectorySeparatorChar + RandomPath.Next(0, 10000).ToString();
                        // Collapses a doubled backslash that appears when TempPath already ends
                        // with a separator.
                        TempFilePath = TempFilePath.Replace("\\\\", @"\");
                    }
                    while (Directory.Exists(TempFilePath));

                    string LocalFilePath = TempFilePath + Path.DirectorySeparatorChar + FileName;

                    // Requests the remaining parts; e.g. PartSize 1000 and FileSize 2500 fetch
                    // parts at offsets 1000 and 2000, then stop because 3000 is not below 2500.
                    while ((Offset + PartSize) < FileSize)
                    {
                        Offset = (Int64)(Offset + PartSize);
                        PluginClass.PanelForm.MainProgressBar.Value++;
                        byte[] NextPart = AppendLocalFile(FileId, Login, Convert.ToInt32(Offset), PartSize);

                        // A null part means AppendLocalFile failed; the exception is caught by the
                        // outer handler, which shows its message and returns an empty path.
                        if (NextPart == null)
                        {
                            throw new Exception();
                        }
                        System.Array.Copy(NextPart, 0, FileContent, (long)Offset, (long)NextPart.Length);
                        // Forces collection after each part so the decoded base64 buffers are
                        // released before the next one.
                        GC.Collect();
                    }

                    try
                    {
                        // The temporary folder is created only after every part is in memory.
                        Directory.CreateDirectory(TempFilePath);
                        using (FileStream WriteLocalFile = new FileStream(LocalFilePath, FileMode.Create))
                        {
                            WriteLocalFile.Write(FileContent, 0, FileContent.Length);
                            WriteLocalFile.Close();
                        }
                        PluginClass.PanelForm.MainProgressBar.Value = PluginClass.PanelForm.MainProgressBar.Maximum;
                        // The progress bar is hidden only when no download or upload is still
                        // queued; the status text is reset once no download is waiting.
                        if (UnhandledDownloads.Count.Equals(0))
                        {
                            if (UploadThreadClass.UnhandledUploads.Count.Equals(0))
                            {
                                PluginClass.PanelForm.MainProgressBar.Visible = false;
                            }
                            PluginClass.PanelForm.MainStatusStrip.Items[0].Text = res.GetString("Filestorage.Ready.Text");
                        }
                        PluginClass.PanelForm.MainProgressBar.Value = 0;
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        // The result is a path inside the temporary folder; callers move, copy or
                        // open it from there.
                        return LocalFilePath;
                    }
                    catch (Exception e)
                    {
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        MessageBox.Show(res.GetString("Filestorage.ErrorOnLocalFileCreation.Text"),
                          res.GetString("Filestorage.ErrorOnLocalFileCreation.Title"),
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
                        // An empty path tells every caller that the download failed.
                        return "";
                    }
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    // RETRY repeats the whole request with the new session id, recursing as long
                    // as the server answers RETRY.
                    if (result.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                        WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;
                        return DownloadFile(FileId, Login, Offset, PartSize);
                    }

                    // RESUME ends the download without a message, returning an empty path.
                    if (result.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                        WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;
                        return "";
                    }
                }

                // ERROR and FATAL are reached only after a non-true result and both show the
                // message for the returned error code.
                if (result.GetParameterValueFromHashTable("result").Equals("ERROR"))
                {
                    string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                    WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;

                    string Error = (string)result.GetParameterValueFromHashTable("error");
                    WebweaverResourcesClass resource = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),
                      resource.GetString("Messenger.ConnectionFailure.Title"),
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                    return "";
                }

                if (result.GetParameterValueFromHashTable("result").Equals("FATAL"))
                {
                    string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                    WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;

                    string Error = (string)result.GetParameterValueFromHashTable("error");
                    WebweaverResourcesClass resource = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),
                      resource.GetString("Messenger.ConnectionFailure.Title"),
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                    return "";
                }
                // Any other result value is treated as failure.
                return "";
            }
            catch (Exception e)
            {
                // Any exception, including a failed part, resets the cursor and reports its
                // message.
                PluginClass.PanelForm.Cursor = Cursors.Default;
                WebweaverResourcesClass resource = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                MessageBox.Show(e.Message,
                  resource.GetString("Messenger.ConnectionFailure.Title"),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
                return "";
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Works through the queue of unhandled downloads
        /// </summary>
        private void HandleDownloads()
        {
            // Runs until HasPendingDownloads finds the queue empty; that call also clears
            // DownloadThread, so this thread then ends.
            while (HasPendingDownloads())
            {
                // Polls every 10 ms while an upload is running, so a download never starts during
                // an upload.
                while (UploadThreadClass.IsUploading)
                {
                    Thread.Sleep(10);
                }
                IsDownloading = true;
                try
                {
                    DownloadInformationClass SingleDownload;
                    lock (UnhandledDownloads)
                    {
                        SingleDownload = UnhandledDownloads.Dequeue();
                    }
                    // Plain save route: neither flag is set and a target folder exists, so all ids
                    // are saved into LocalPath.
                    if (SingleDownload.OpenFile.Equals(false) && SingleDownload.DragFile.Equals(false) && !string.IsNullOrEmpty(SingleDownload.LocalPath))
                    {
                        DownloadAndSaveFilesPartial(SingleDownload.Login, SingleDownload.FileIdList, SingleDownload.LocalPath);
                    }
                    else
                    {
                        if (SingleDownload.DragFile.Equals(false))
                        {
                            // Open route: only the first id is downloaded, from offset 0; the
                            // returned path, empty on failure, is stored in the record for
                            // OpenFile.
                            SingleDownload.LocalPath = DownloadFile(SingleDownload.FileIdList[0].ToString(), SingleDownload.Login, 0, SingleDownload.PartSize);
                            if (SingleDownload.OpenFile.Equals(true))
                            {
                                OpenFile(SingleDownload);
                            }
                        }
                        else
                        {
                            // Drag route: FileDrag makes DownloadAndSaveFilesPartial skip the
                            // overwrite prompts and copy instead of move.
                            DownloadingForDrag = true;
                            FileDrag = true;
                            // Each id is saved separately into the folder of the drag path at the
                            // same index, with the progress bar reset before each file.
                            for (int i = 0; !(i > (SingleDownload.FileIdList.Count - 1)); i++)
                            {
                                PluginClass.PanelForm.MainProgressBar.Value = 0;
                                PluginClass.PanelForm.MainProgressBar.Maximum = 1;
                                DownloadAndSaveFilesPartial(SingleDownload.Login, new ArrayList(new object[] { SingleDownload.FileIdList[i] }), Path.GetDirectoryName(SingleDownload.LocalPathListForDragFiles[i].ToString()));
                            }
                            FileDrag = false;
                            DownloadingForDrag = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The error is shown and the loop goes on with the next queued record.
                    MessageBox.Show(e.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Checks for queued downloads and clears the thread reference when none are left
        /// </summary>
        private static bool HasPendingDownloads()
        {
            // Checking the count and clearing DownloadThread under the same lock used for
            // enqueueing means a record added after this check finds DownloadThread null and
            // starts a new worker.
            lock (UnhandledDownloads)
            {
                if (UnhandledDownloads.Count > 0)
                {
                    return true;
                }
                IsDownloading = false;
                DownloadThread = null;
                return false;
            }
        }

        /// <summary>
        /// Downloads the files and moves them into the local path
        /// </summary>
        /// <param name="Login">Name of the server containing the files</param>
        /// <param name="FileIdList">Id list of the files to download</param>
        /// <param name="LocalPath">Local path for storing the downloaded files</param>
        private void DownloadAndSaveFilesPartial(string Login, ArrayList FileIdList, string LocalPath)
        {
            // Result reports the outcome, since the method returns nothing.
            WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(FileEntryClass));
            ArrayList FilesToDownload = new ArrayList();

            // The read-rights check looks at the entry of the first id only; DownloadFile repeats
            // the same check for each file it downloads.
            for (int i = 0; !(i > (PluginClass.PanelForm.FileInformation.AllFiles.Count - 1)); i++)
            {
                FileEntryClass CurrentFile = (FileEntryClass)PluginClass.PanelForm.FileInformation.AllFiles[i];
                if ((CurrentFile.Id.Equals(FileIdList[0].ToString())) && (CurrentFile.Login.Equals(Login)) && (CurrentFile.Readable.Equals(0)))
                {
                    // Same rights lookup as in DownloadFile: the own login counts as client_admin,
                    // otherwise the last right starting with "client" is used.
                    string MemberRights = "";
                    for (int m = 0; !(m > (WebweaverMainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1)); m++)
                    {
                        MemberOfInstitutionEntryClass MemberOfInstitution = WebweaverMainForm.WebweaverConfiguration.MemberOfInstitutionsList[m];
                        if (MemberOfInstitution.Login.Equals(Login))
                        {
                            ArrayList MemberRightList = null;
                            if (Login.Equals(WebweaverMainForm.WebweaverConfiguration.Username))
                            {
                                MemberRightList = new ArrayList();
                                MemberRightList.Add("client_admin");
                            }
                            else
                            {
                                MemberRightList = MemberOfInstitution.MemberRights;
                            }

                            for (int n = 0; !(n > (MemberRightList.Count - 1)); n++)
                            {
                                if (MemberRightList[n].ToString().StartsWith("client"))
                                {
                                    MemberRights = MemberRightList[n].ToString();
                                }
                            }
                        }
                    }

                    // Without an admin right nothing is downloaded and Result is set to false.
                    if (!MemberRights.Contains("admin"))
                    {
                        MessageBox.Show(res.GetString("Filestorage.NoReadableRightForFilesAvaiable.Text"), res.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Result = false;
                        return;
                    }
                }
            }

            // Outside a drag, each file whose target already exists is downloaded only if the user
            // confirms overwriting it.
            if (FileDrag.Equals(false))
            {
                for (int i = 0; !(i > (FileIdList.Count - 1)); i++)
                {
                    // The local name is the id text after its last "/", cut after its first ",";
                    // e.g. "a/b/12,report.pdf" gives "/12,report.pdf" and then "report.pdf".
                    string FileName = FileIdList[i].ToString().Substring(FileIdList[i].ToString().LastIndexOf("/"));
                    FileName = FileName.Substring(FileName.IndexOf(",") + 1);
                    if (File.Exists(LocalPath + Path.DirectorySeparatorChar + FileName))
                    {
                        string QuestionText = res.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text");
                        QuestionText = QuestionText.Replace("%1", LocalPath + Path.DirectorySeparatorChar + FileName);
                        if (MessageBox.Show(QuestionText, res.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
                        {
                            FilesToDownload.Add(FileIdList[i].ToString());
                        }
                    }
                    else
                    {
                        FilesToDownload.Add(FileIdList[i].ToString());
                    }
                }
                // Later indexing uses the filtered list, so declined files are skipped.
                FileIdList = FilesToDownload;
            }
            else
            {
                FilesToDownload = FileIdList;
            }

            // If the user declined every file, nothing is downloaded and the call still counts as
            // successful.
            if (FilesToDownload.Count.Equals(0))
            {
                Result = true;
            }
            else
            {
                for (int i = 0; !(i > (FilesToDownload.Count - 1)); i++)
                {
                    // Every file is requested in parts of the plugin's configured size.
                    long PartSize = PluginClass.DownloadPartSize;
                    string DownloadedFilePath = DownloadFile(FileIdList[i].ToString(), Login, 0, PartSize);
                    // An empty path means DownloadFile failed and has already informed the user;
                    // the file is skipped and the loop continues, leaving Result true at the end.
                    if (!DownloadedFilePath.Equals(""))
                    {
                        try
                        {
                            // The target name comes from the downloaded file, that is the cleaned
                            // server name, not from the id.
                            string TargetPath = LocalPath + Path.DirectorySeparatorChar + Path.GetFileName(DownloadedFilePath);
                            if (FileDrag.Equals(false))
                            {
                                if (File.Exists(TargetPath))
                                {
                                    // The existing file was confirmed for overwriting above; it is
                                    // deleted so the move onto it does not fail.
                                    File.Delete(TargetPath);
                                }
                                File.Move(DownloadedFilePath, TargetPath);
                                // Removes the now empty random temporary folder created by
                                // DownloadFile.
                                Directory.Delete(Path.GetDirectoryName(DownloadedFilePath));
                            }
                            else
                            {
                                // For a drag the file is copied with overwrite and the temporary
                                // file deleted; its temporary folder stays.
                                File.Copy(DownloadedFilePath, TargetPath, true);
                                File.Delete(DownloadedFilePath);
                            }
                        }
                        catch (Exception)
                        {
                            // On a failed move or copy the temporary file is removed, the user is
                            // told, and the remaining files are not processed.
                            PluginClass.PanelForm.Cursor = Cursors.Default;
                            try
                            {
                                File.Delete(DownloadedFilePath);
                            }
                            catch (Exception) { }
                            MessageBox.Show(res.GetString("Filestorage.ErrorOnLocalFileCreation.Text"),
                              res.GetString("Filestorage.ErrorOnLocalFileCreation.Title"),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
                            Result = false;
                            return;
                        }
                    }
                }
                Result = true;
            }
        }

        /// <summary>
        /// Fetches one part of a file with the same four-call get_file request that DownloadFile
        /// uses and returns the decoded bytes, or null when the server does not deliver the part or
        /// an exception occurs; DownloadFile treats null as a failed download.
        /// </summary>
        private static byte[] AppendLocalFile(string FileId, string Login, int Offset, long PartSize)
        {
            HandleWebWeaverWebServiceResponseClass result = null;
            try
            {
                string[][][] functionsData = null;
                functionsData = new string[4][][];
                functionsData[0] = new string[2][];
                functionsData[1] = new string[2][];
                functionsData[2] = new string[3][];
                functionsData[3] = new string[4][];
                functionsData[0][0] = new string[2];
                functionsData[0][0][0] = "method";
                functionsData[0][0][1] = "set_session";
                functionsData[0][1] = new string[2];
                functionsData[0][1][0] = "session_id";
                functionsData[0][1][1] = WebweaverMainForm.WebweaverConfiguration.SessionId;

                functionsData[1][0] = new string[2];
                functionsData[1][0][0] = "method";
                functionsData[1][0][1] = "set_options";
                functionsData[1][1] = new string[2];
                functionsData[1][1][0] = "output";
                functionsData[1][1][1] = "serialized";

                functionsData[2][0] = new string[2];
                functionsData[2][0][0] = "method";
                functionsData[2][0][1] = "set_focus";
                functionsData[2][1] = new string[2];
                functionsData[2][1][0] = "object";
                functionsData[2][1][1] = "external";
                functionsData[2][2] = new string[2];
                functionsData[2][2][0] = "login";
                functionsData[2][2][1] = Login;

                functionsData[3][0] = new string[2];
                functionsData[3][0][0] = "method";
                functionsData[3][0][1] = "get_file";
                functionsData[3][1] = new string[2];
                functionsData[3][1][0] = "id";
                functionsData[3][1][1] = FileId; //Id of the file to download
                functionsData[3][2] = new string[2];
                functionsData[3][2][0] = "offset";
                // The offset arrives as an int, converted by DownloadFile from its Int64 offset.
                functionsData[3][2][1] = Offset.ToString(); //Byte offset in file to start download
                functionsData[3][3] = new string[2];
                functionsData[3][3][0] = "limit";
                functionsData[3][3][1] = PartSize.ToString(); //Size in bytes to download

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                result = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(functionsData));
                if (result.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                    WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;
                    Hashtable Data = (Hashtable)result.GetParameterValueFromHashTable("file");
                    string FileName = Data["name"].ToString();
                    long FileSize = System.Convert.ToInt64(Data["size"].ToString());
                    string Base64String = Data["data"].ToString();
                    // Only the decoded data is returned; the caller copies it to the part's offset
                    // in its buffer.
                    byte[] ConvertedContent = System.Convert.FromBase64String(Base64String);
                    return ConvertedContent;
                }
                else
                {
                    // Unlike DownloadFile, RESUME here repeats the same part request with the new
                    // session id.
                    if (result.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                        WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;
                        return AppendLocalFile(FileId, Login, Offset, PartSize);
                    }

                    // FATAL and ERROR only store the new session id and fall through to the null
                    // result, with no message shown.
                    if (result.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                        WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;
                    }

                    if (result.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string SessionId = (string)result.GetParameterValueFromHashTable("session_id");
                        WebweaverMainForm.WebweaverConfiguration.SessionId = SessionId;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Opens a downloaded file with the system and, when the member rights allow writing back,
        /// registers it with a periodic change check and, if enabled, with the synchronisation
        /// list.
        /// </summary>
        private void OpenFile(DownloadInformationClass SingleDownload)
        {
            WebweaverResourcesClass res = new WebweaverResourcesClass(typeof(MainForm));

            string FilePath = SingleDownload.LocalPath;
            // An empty path means DownloadFile failed, so only the progress bar and status are
            // reset.
            if (FilePath.Equals(""))
            {
                PluginClass.PanelForm.MainProgressBar.Visible = false;
                PluginClass.PanelForm.MainStatusStrip.Items[0].Text = res.GetString("Filestorage.Ready.Text");
                PluginClass.PanelForm.MainStatusStrip.Refresh();
            }
            else
            {
                try
                {
                    // Unlicensed mode warns, opens the file and returns before the file is
                    // registered, so changes to it are not tracked.
                    if (MainForm.IsLicensed.Equals(false))
                    {
                        MessageBox.Show(res.GetString("Filestorage.ReadOnlyModusWarningAtFileDoubleClick.Text"), res.GetString("Filestorage.ReadOnlyModusWarningAtFileDoubleClick.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        System.Diagnostics.Process OpenDocument = new System.Diagnostics.Process();
                        OpenDocument.StartInfo.ErrorDialog = true;
                        OpenDocument.StartInfo.FileName = FilePath;
                        OpenDocument.Start();
                        return;
                    }

                    // On Windows the file path itself is started, so the program registered for
                    // its extension opens it.
                    if (WebweaverMainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
                    {
                        System.Diagnostics.Process OpenDocument = new System.Diagnostics.Process();
                        OpenDocument.StartInfo.ErrorDialog = true;
                        OpenDocument.StartInfo.FileName = FilePath;
                        // With the "files" right the local copy is set read-only before opening;
                        // failing to set the attribute is ignored.
                        if (SingleDownload.MemberRightsInFilestorage.Equals("files"))
                        {
                            try
                            {
                                File.SetAttributes(FilePath, FileAttributes.ReadOnly);
                            }
                            catch (Exception) { }
                        }
                        OpenDocument.Start();
                    }
                    else
                    {
                        // Other systems run the "open" command with the path in quotes so paths
                        // containing spaces stay one argument.
                        System.Diagnostics.Process OpenDocument = new System.Diagnostics.Process();
                        OpenDocument.StartInfo.ErrorDialog = true;
                        OpenDocument.StartInfo.FileName = "open";
                        OpenDocument.StartInfo.Arguments = "\"" + FilePath + "\"";
                        OpenDocument.Start();
                        if (OpenDocument.HasExited)
                        {
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure to start the process is reported as an unregistered file
                    // extension, and the file is not tracked.
                    MessageBox.Show(res.GetString("Filestorage.FileExtensionIsNotRegistered.Text"), res.GetString("Filestorage.FileExtensionIsNotRegistered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }



                // Added to the open file list before the rights checks, so files that are not
                // watched are recorded as well.
                MainForm.OpenFileList.Add(FilePath);

                try
                {
                    // FileChangeCheckClass.DoThread is called by the timer with the Status object
                    // as its state.
                    TimerCallback timerDelegate = FileChangeCheckClass.DoThread;

                    string OwnerOfEntry = "";
                    System.Threading.Timer fileTimerDelegate = null;
                    ThreadObjectClass Status = new ThreadObjectClass();
                    Status.FilePath = FilePath;
                    Status.ServerFileId = SingleDownload.FileIdList[0].ToString();
                    Status.ServerLogin = SingleDownload.Login;
                    // Looks up the entry for its description and creator; if several entries
                    // match, the last one wins.
                    for (int m = 0; !(m > (PluginClass.PanelForm.FileInformation.AllFiles.Count - 1)); m++)
                    {
                        FileEntryClass FileEntry = (FileEntryClass)PluginClass.PanelForm.FileInformation.AllFiles[m];

                        if ((FileEntry.Id.Equals(SingleDownload.FileIdList[0].ToString()) && (FileEntry.Login.Equals(SingleDownload.Login))))
                        {
                            Status.Description = FileEntry.Description;
                            OwnerOfEntry = FileEntry.CreationUser.Login;
                        }
                    }

                    // With the read-only "client" right the status is marked not writable and the
                    // method returns before a timer is created, so the file is not watched; the
                    // status object is not stored anywhere.
                    if (MainForm.MemberRightsInSelectedFolderLogin.Equals("client"))
                    {
                        Status.CanWriteBack = false;
                        return;
                    }

                    // With "client_write" only files created by the current user are watched; for
                    // others the method returns without a timer.
                    if (MainForm.MemberRightsInSelectedFolderLogin.Equals("client_write"))
                    {
                        if (!OwnerOfEntry.Equals(WebweaverMainForm.WebweaverConfiguration.Username))
                        {
                            Status.IsOwnerOfFile = false;
                            return;
                        }
                    }

                    // Every other right, such as "client_admin", reaches this point and gets a
                    // change check.
                    Status.CanWriteBack = true;
                    // The current write time is the baseline against which later changes are
                    // detected.
                    Status.LastWriteTime = File.GetLastWriteTime(FilePath);
                    // The first check fires after 10 seconds and then every 4 seconds; the timer
                    // stays referenced through Status and FileCheckArrayList, so it is not
                    // collected.
                    fileTimerDelegate = new System.Threading.Timer(timerDelegate, Status, 10000, 4000);
                    Status.FileTimer = fileTimerDelegate;
                    MainForm.FileCheckArrayList.Add(Status);

                    // When own temporary files are synchronised, the file is also recorded with
                    // its current write time in ticks.
                    if (PluginClass.SynchronizeOwnTempPath.Equals(true))
                    {
                        SynchronizeFileEntryClass SynchronizeFileEntry = new SynchronizeFileEntryClass();
                        SynchronizeFileEntry.Login = SingleDownload.Login;
                        SynchronizeFileEntry.LocalFilePath = FilePath;
                        SynchronizeFileEntry.FileId = SingleDownload.FileIdList[0].ToString();
                        SynchronizeFileEntry.SaveTime = File.GetLastWriteTime(FilePath).Ticks;
                        MainForm.SynchronizeFileList.Add(SynchronizeFileEntry);
                    }
                }
                catch (Exception e) { }
            }
        }

        /// <summary>
        /// Starts a drag of the given local files from the file list view, shows the resulting drag
        /// effect, and then deletes the local files and clears the panel's drag flag; an empty list
        /// does nothing.
        /// </summary>
        private void DoFileDrag(ArrayList FilePathList)
        {
            if (FilePathList.Count.Equals(0))
            {
                return;
            }

            StringCollection fileCollection = new StringCollection();
            for (int i = 0; !(i > (FilePathList.Count - 1)); i++)
            {
                fileCollection.Add(FilePathList[i].ToString());
            }

            DataObject dataObject = new DataObject();
            dataObject.SetFileDropList(fileCollection);

            // DoDragDrop blocks until the drop ends, so the files are deleted only after the drop
            // target has received them.
            MessageBox.Show(PluginClass.PanelForm.FileListView.DoDragDrop(dataObject, DragDropEffects.All).ToString());

            for (int i = 0; !(i > (FilePathList.Count - 1)); i++)
            {
                try
                {
                    // Files that cannot be deleted are left in place without a message.
                    File.Delete(FilePathList[i].ToString());
                }
                catch (Exception e) { }
            }
            PluginClass.PanelForm.FileDragStarted = false;
        }

        #endregion

        /// <summary>
        /// Flag indicating whether the last download and save of files succeeded
        /// </summary>
        public bool Result = false;

        /// <summary>
        /// Null when no worker is running; set by the constructors and cleared by
        /// HasPendingDownloads under the queue lock.
        /// </summary>
        public static Thread DownloadThread = null;

        /// <summary>
        /// Set only by HandleDownloads for the duration of a drag record, switching
        /// DownloadAndSaveFilesPartial to copying without overwrite prompts.
        /// </summary>
        private static bool FileDrag = false;

        /// <summary>
        /// Queue containing the files to be downloaded, which are drag and dropped, double clicked, of have an context menu Request File command associated
        /// </summary>
        public static Queue<DownloadInformationClass> UnhandledDownloads = new Queue<DownloadInformationClass>(10);

        /// <summary>
        /// Flag indicating that a file is beeing dragged
        /// </summary>
        public static bool DownloadingForDrag = false;

        /// <summary>
        /// Flag that a download is active
        /// </summary>
        public static bool IsDownloading = false;

    }
}
