/*
 * Keeps the metadata of one stored file and, through static methods, runs the remote file
 * operations of the file-storage form: whole, batched and part-wise download, whole and part-wise
 * upload through session files, rename, description change, moves, deletion, download-notification
 * settings, and export or import between stored files and session files. Each request is a jagged
 * string array of calls, and the first three calls are always set_session, set_options and
 * set_focus, followed by one or more operation calls. The answer's "result" is true on success or
 * one of "RETRY", "RESUME", "ERROR" or "FATAL". The handled branches write the returned
 * "session_id" back into the shared configuration, so the next request carries it. After a success
 * the methods keep the form's AllFiles list, its file structure and its quota list in step by
 * removing an entry, changing it and inserting it again. Shell32 and user32 imports supply file
 * type names and icons on Windows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Webweaver;

namespace Filestorage
{
    /// <summary>
    /// Instance fields describe one file; the static methods look entries up in
    /// Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles, and every lookup matches Id
    /// together with Login, never Id alone. Readable and Writeable are ints, and the rights checks
    /// treat 0 as "not granted" and 1 (set on uploaded and imported files) as granted.
    /// </summary>
    public class FileEntryClass
    {
        /// <summary>
        /// Buffer for file content
        /// </summary>
        private static byte[] FileContent = null;

        private static int NumberOfFilePart = 0;

        /// <summary>
        /// Filename of this file
        /// </summary>
        public string FileName = "";
        /// <summary>
        /// Description of this file
        /// </summary>
        public string Description = "";
        /// <summary>
        /// Full present path of this file
        /// </summary>
        public string FullPath = "";
        /// <summary>
        /// Id of this file
        /// </summary>
        public string Id = "";
        /// <summary>
        /// Id of the present folder
        /// </summary>
        public string ParentFolderId = "";
        /// <summary>
        /// Size of this file
        /// </summary>
        public long FileSize;
        /// <summary>
        /// User information about last modification
        /// </summary>
        public UserEntryClass ModifiedUser;
        /// <summary>
        /// User information about creation
        /// </summary>
        public UserEntryClass CreationUser;
        /// <summary>
        /// Rights information
        /// </summary>
        public int Writeable;
        /// <summary>
        /// Rights information
        /// </summary>
        public int Readable;
        /// <summary>
        /// List of logins to notify about download
        /// </summary>
        public ArrayList DownloadNotificationsList;
        /// <summary>
        /// Whether to notify the owner about downloads or not
        /// </summary>
        public int OwnerDownloadNotification;
        /// <summary>
        /// Login of the owner owning this file
        /// </summary>
        public string Login;
        /// <summary>
        /// Internal Link to this file
        /// </summary>
        public string InternalLink = "";
        /// <summary>
        /// Char with that all invalid file characters should be replaced
        /// </summary>
        public static char InvalidFileCharReplace = '_';

        #region shell32.dll dll import

        /// <summary>
        /// Shell API that fills the SHFILEINFO passed by reference with the information the uFlags
        /// ask for. Callers pass Marshal.SizeOf of the struct as cbFileInfo, so the struct's
        /// marshalled layout decides how many bytes the shell may write.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath,
        uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// With this flag the shell puts an icon handle into hIcon, and that handle belongs to the
        /// caller, which must release it with DestroyIcon.
        /// </summary>
        private const uint SHGFI_ICON = 0x000000100;     // get icon
        /// <summary>
        /// Its value is zero, so it adds nothing when OR-ed in; SHGFI_ICON alone yields the large
        /// icon unless SHGFI_SMALLICON is also set.
        /// </summary>
        private const uint SHGFI_LARGEICON = 0x000000000;    // get large icon
        /// <summary>
        /// Combined with SHGFI_ICON in GetSmallIconFromExtension to get the small variant of the
        /// associated icon.
        /// </summary>
        private const uint SHGFI_SMALLICON = 0x000000001;

        /// <summary>
        /// Releases a native icon handle; GetSmallIconFromExtension calls it after cloning the
        /// managed Icon so the shell's handle is not kept.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #endregion

        /// <summary>
        /// Only DownloadNotificationsList is created here; Login, ModifiedUser and CreationUser
        /// stay null until a caller sets them, and CreateInternenalLink calls Login.Equals, so
        /// Login must be assigned before a link is built.
        /// </summary>
        public FileEntryClass()
        {
            // AddFileNotificationLogin and DeleteFileNotificationLogin add to and remove from this
            // list directly, so it must exist on every entry.
            this.DownloadNotificationsList = new ArrayList();
        }

        /// <summary>
        /// Copy this object into a new object and return this object
        /// </summary>
        /// <returns></returns>
        public FileEntryClass Copy()
        {
            //Create new file object
            FileEntryClass FileObject = new FileEntryClass();

            //Copy data to new file object
            FileObject.FileName = this.FileName;
            // The copy is shallow: strings and numbers are copied by value, while the reference
            // fields below are assigned, not cloned.
            FileObject.Description = this.Description;
            FileObject.FullPath = this.FullPath;
            FileObject.Id = this.Id;
            FileObject.ParentFolderId = this.ParentFolderId;
            FileObject.FileSize = this.FileSize;
            // Both user fields point at the same UserEntryClass objects as the source, so the
            // methods that overwrite ModifiedUser.Date, Login, Name and RoleId on one entry change
            // what its copy shows as well.
            FileObject.ModifiedUser = this.ModifiedUser;
            FileObject.CreationUser = this.CreationUser;
            FileObject.Writeable = this.Writeable;
            FileObject.Readable = this.Readable;
            // Source and copy share one list object; a notification user added or removed through
            // either one is visible through both.
            FileObject.DownloadNotificationsList = this.DownloadNotificationsList;
            FileObject.OwnerDownloadNotification = this.OwnerDownloadNotification;
            FileObject.Login = this.Login;
            // The link is copied as text; it was built from Login and Id, so it only matches the
            // copy while those two stay unchanged.
            FileObject.InternalLink = this.InternalLink;

            //Return new file object
            return FileObject;
        }

        /// <summary>
        /// Get the file description for the given path
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static string GetWindowsFileDescription(string FilePath)
        {
           //If client is on windows
           if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                //Create struct
                SHFILEINFO shinfo = new SHFILEINFO();
                //Call DLL to get the type name
                SHGetFileInfo(FilePath, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), 0x00000400);

                //Return result
                return shinfo.szTypeName;
            }
            else
            {
                // Outside Windows no shell lookup is made and the path's extension is returned
                // with its dot, for example "report.pdf" gives ".pdf" and a name without an
                // extension gives an empty string. On Windows the shell's type name from
                // szTypeName is returned instead.
                return Path.GetExtension(FilePath);
            }

        }

        /// <summary>
        /// Creates the windows file description from the given extension
        /// </summary>
        /// <param name="Extension"></param>
        /// <returns></returns>
        public string CreateWindowsFileDescription(string Extension)
        {
            // Reads no instance field. On Windows it creates an empty temp file carrying the
            // extension so the shell can report the type registered for it, reads the type name
            // through GetWindowsFileDescription and deletes the file again.
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                // Any failure while writing, querying or deleting the temp file yields an empty
                // string instead of an exception, so callers only ever see a string.
                try
                {
                    //If extension is not empty
                    if (!String.IsNullOrEmpty(Extension) && !Extension.Trim().Equals(""))
                    {
                        //Create new empty file            
                        string FilePath = Path.Combine(Path.GetTempPath(), "_temp" + Guid.NewGuid().ToString() + Extension.Trim());
                        // The trimmed extension is appended to "_temp" plus a new GUID in the
                        // system temp folder, e.g. "_temp" + GUID + ".docx", so concurrent calls
                        // and existing files do not collide; the content is empty because only the
                        // extension matters to the lookup.
                        File.WriteAllText(FilePath, "");

                        //Get file description
                        string FileDescription = GetWindowsFileDescription(FilePath);

                        //Delete created file
                        File.Delete(FilePath);

                        //Return file description
                        return FileDescription;
                    }
                    else
                    {
                        // A null, empty or whitespace-only extension has nothing for the shell to
                        // resolve.
                        return "";
                    }
                }
                catch (Exception)
                {
                    // The temp file may remain if the exception came after it was written.
                    return "";
                }
            }
            else
            {
                // On other systems the argument is returned exactly as passed, untrimmed and with
                // whatever dot the caller gave.
                return Extension;
            }
        }

        /// <summary>
        /// Gets an icon based on a given extension
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static Icon GetIconFromExtension(string extension)
        {

            //If client is on windows the system can load the standard icons
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                // The temp file exists only so Icon.ExtractAssociatedIcon can resolve the icon
                // registered for its extension; the file is deleted right after the icon is read.
                try
                {
                    //Load default icon
                    Icon FileIcon = null;

                    //If extension is not empty
                    if (!String.IsNullOrEmpty(extension) && !extension.Trim().Equals(""))
                    {
                        //Create new empty file            
                        string FilePath = Path.Combine(Path.GetTempPath(), "_temp" + Guid.NewGuid().ToString() + extension.Trim());
                        // Written empty under a GUID-based name in the temp folder, the same
                        // scheme as CreateWindowsFileDescription uses.
                        File.WriteAllText(FilePath, "");

                        //Get file icon
                        FileIcon = Icon.ExtractAssociatedIcon(FilePath);

                        //Delete created file
                        File.Delete(FilePath);
                    }

                    //Return file icon
                    return FileIcon;
                }
                catch (Exception)
                {
                    // Any I/O or icon failure gives null, the same result as an empty extension,
                    // so callers must handle a missing icon.
                    return null;
                }
            }
            //MacOS and Linux does not support icon extraction, so use the application icon
            else
            {
                // Builds the path of the application executable in the configured application
                // folder; its icon stands in for every extension on systems other than Windows.
                string ApplicationPath = Webweaver.MainForm.WebweaverConfiguration.ApplicationPath + System.IO.Path.DirectorySeparatorChar + "WebWeaver.exe";

                // Asks for a 32 by 32 pixel icon from that file. This branch is outside any try,
                // so an exception from the Icon constructor reaches the caller.
                return new Icon(ApplicationPath, 32, 32);
            }
        }

        /// <summary>
        /// Gets a small icon based on a given extension
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static Icon GetSmallIconFromExtension(string extension)
        {
            // Same temp-file approach as GetIconFromExtension, but the shell is asked directly for
            // a small icon handle through SHGetFileInfo.
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                //Load default icon
                if (!String.IsNullOrEmpty(extension) && !extension.Trim().Equals(""))
                {
                    // The try covers only the lookup; an exception is swallowed and control falls
                    // through to the null return after the block.
                    try
                    {
                        //Create new empty file            
                        string FilePath = Path.Combine(Path.GetTempPath(), "_temp" + Guid.NewGuid().ToString() + extension.Trim());
                        // The shell needs an existing file to report the association, so an empty
                        // file with the trimmed extension is written first.
                        File.WriteAllText(FilePath, "");

                        //Create return struct       
                        SHFILEINFO shinfo = new SHFILEINFO();

                        //Get file icon            
                        SHGetFileInfo(FilePath, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI_ICON | SHGFI_SMALLICON);

                        //Create the icon from the handle
                        Icon FileIcon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
                        // The icon is cloned from the handle and only then is the shell's handle
                        // passed to DestroyIcon, which the SHGFI_ICON flag obliges the caller to
                        // do; the returned clone is what callers keep.
                        DestroyIcon(shinfo.hIcon);

                        //Delete temp file            
                        File.Delete(FilePath);

                        //Return icon            
                        return FileIcon;
                    }
                    catch (Exception)
                    {
                    }
                }

                //If extension is not valid, an empty icon must be returned
                return null;
            }
            else
            {
                // Builds the same executable path as GetIconFromExtension for systems other than
                // Windows.
                string ApplicationPath = Webweaver.MainForm.WebweaverConfiguration.ApplicationPath + System.IO.Path.DirectorySeparatorChar + "WebWeaver.exe";

                // Returns the application icon at 32 by 32 pixels, the same size
                // GetIconFromExtension uses.
                return new Icon(ApplicationPath, 32, 32);
            }
        }

        /// <summary>
        /// Download a file from Webweaver to the local file system. Returns an empty string if download fails.
        /// </summary>
        /// <param name="FileId"></param>
        /// <returns></returns>
        public static string DownloadFile(string FileId, string Login)
        {
            //Load resources
            WebweaverResourcesClass ResourcesLoader = new WebweaverResourcesClass(typeof(FileEntryClass));

            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If the file is bigger than the download limit, the file can not be downloaded
            for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; i++)
            {
                // Every AllFiles entry is visited; an entry concerns this download only when both
                // its Id and its Login equal the arguments.
                FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[i]);
                string FileName = SingleFile.FileName;
                // Files larger than Plugin.PluginClass.MaxFileSize are refused before any request;
                // with a limit of 1000, a size of 1000 passes and 1001 is refused.
                if (SingleFile.Id.Equals(FileId) && SingleFile.Login.Equals(Login) && SingleFile.FileSize > Plugin.PluginClass.MaxFileSize)
                {
                    //Format message
                    string MessageText = ResourcesLoader.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Text");
                    // The resource text carries a %1 placeholder that is replaced by the entry's
                    // file name.
                    MessageText = MessageText.Replace("%1", FileName);

                    //Warn user that rights are missing
                    MessageBox.Show(MessageText, ResourcesLoader.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // An empty string is the failure value of this method; callers test for it,
                    // not for an exception.
                    return "";
                }

                //If file is this user's property, there are readable rights, but the user is not owner
                if (SingleFile.Id.Equals(FileId) && SingleFile.Login.Equals(Login) && SingleFile.Readable.Equals(0))
                {
                    //Get the group rights the user has
                    string MemberRights = "";
                    // Readable 0 on the entry means the read flag is not granted, so the user's
                    // group memberships are searched for the one whose Login equals the file's
                    // login.
                    for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                    {
                        //Get single group
                        Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                        //If the group matches to the folder login
                        if (SingleGroup.Login.Equals(Login))
                        {
                            //Search for relevant rights
                            System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                            for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                            {
                                // Only rights starting with "files" count; when a group lists
                                // several, the last one wins because each match overwrites
                                // MemberRights.
                                if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                {
                                    // Keeps the full right string, which is then tested for the
                                    // substring "admin".
                                    MemberRights = ListMemberRights[RightCounter].ToString();
                                }

                            }
                        }
                    }

                    //User does not have rights
                    if (!MemberRights.Contains("admin"))
                    {
                        //Warn user - no right for this action
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Without a "files" right containing "admin" the download is refused; no
                        // matching group leaves MemberRights empty, which fails the test the same
                        // way.
                        return "";
                    }
                }
            }

            //If download fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and get_file. Each call is a
                // list of two-element name/value pairs whose first pair is always "method".
                ParameterData = new string[4][][];
                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus carries three pairs (method, object and login), so its row needs three
                // slots; get_file below has only method and id, so the whole file is requested at
                // once.
                ParameterData[2] = new string[3][];
                ParameterData[3] = new string[2][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // The session id currently in the shared configuration; every handled answer below
                // replaces it with the one the server returns.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Every request in this file asks for the serialized output mode before its
                // operation calls.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "object";
                ParameterData[2][1][1] = "files";

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "login";
                // The login sent with set_focus is the same login used for the local size and
                // rights checks above.
                ParameterData[2][2][1] = Login;

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                ParameterData[3][0][1] = "get_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // The id is sent as given, with no local validation.
                ParameterData[3][1][1] = FileId;

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // The request blocks the UI thread until the answer arrives; the wait cursor set
                // just before is reset to the default on each exit path below.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // The raw result is wrapped so that single values such as "result", "session_id"
                // and "file" can be read by name.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Store new session id
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // The new session id is stored before the file data is touched, so even a
                    // later local write failure leaves the session current for the next request.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get file
                    Hashtable FileValues = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");

                    #region Download and save file

                    //Get file name
                    string FileName = FileValues["name"].ToString();
                    // The name from the server is cleaned for the local file system first; for
                    // example a "/" becomes "_" and any character above code 255 becomes "_".
                    FileName = RemoveSpecialCharactersFromFileName(FileName);

                    //Get content as byte array
                    byte[] FileContent = Convert.FromBase64String(FileValues["data"].ToString());

                    //Store file as temp path
                    try
                    {
                        //Creates path
                        //Adds a random path component to avoid naming conflicts with existing files
                        System.Random RandomValueGenerator = new Random((int)DateTime.Now.Ticks);
                        // The temp subfolder must not exist yet, so names are drawn until a free
                        // one is found.
                        var NewTempPath = "";
                        do
                        {
                            // Next(0, 10000) gives 0 to 9999 because its upper bound is exclusive,
                            // so the folder name is a number of up to four digits under
                            // MainForm.TempPath.
                            NewTempPath = MainForm.TempPath + System.IO.Path.DirectorySeparatorChar + RandomValueGenerator.Next(0, 10000).ToString();
                            // Collapses a doubled backslash when TempPath already ends in one,
                            // e.g. "C:\Temp\" + "\" + "42" becomes "C:\Temp\42"; the check repeats
                            // until Directory.Exists is false.
                            NewTempPath = NewTempPath.Replace("\\\\", "\\");
                        }
                        while (Directory.Exists(NewTempPath));

                        //Saves the file to a new temp path
                        Directory.CreateDirectory(NewTempPath);
                        // WriteAllBytes creates or overwrites the file, and the returned path is
                        // folder, separator and cleaned name, e.g. TempPath\4711\report.pdf.
                        File.WriteAllBytes(NewTempPath + System.IO.Path.DirectorySeparatorChar + FileName, FileContent);

                        //Update Statusbar
                        Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                        //Return temp path
                        return NewTempPath + System.IO.Path.DirectorySeparatorChar + FileName;
                    }
                    catch (Exception)
                    {
                        // A failure to create the folder or write the file is reported as a local
                        // file error, not as a connection failure.
                        Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Nothing has been returned yet at this point, so the caller gets the
                        // empty failure value.
                        return "";
                    }

                    #endregion
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result first resets the cursor, then is classified by the
                    // checks below.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        //Store new session id
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        // RETRY brings a new session id, which is stored first so the repeated
                        // request uses it.
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Repeats the whole method, including the size and rights checks; each
                        // further RETRY answer adds one more nested call.
                        return DownloadFile(FileId, Login);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME here only takes over the new session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Unlike RETRY, RESUME does not repeat the download; the caller gets the
                        // failure value.
                        return "";
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR still carries a session id, which must be kept for later requests.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // The error code from the answer is turned into user text by
                        // GetErrorMessage in the MessageBox call below.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR: session id stored, message shown, failure
                        // returned.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // The error value is read as a string; GetErrorMessage turns it into the
                        // displayed text.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached after ERROR, FATAL or any unrecognised result, the last of which
                    // shows no message at all.
                    return "";
                }
            }
            catch (Exception)
            {
                // Any exception while building, sending or parsing, e.g. a missing key in the
                // answer or invalid Base64, resets the cursor here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // All such exceptions are presented as a connection failure, whatever their real
                // cause.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The same empty failure value as every other failure path.
                return "";
            }
        }

        /// <summary>
        /// Download a file from Webweaver to the local file system using the given offset and partsize. Returns an empty string if download fails.
        /// </summary>
        /// <param name="FileId"></param>
        /// <returns></returns>
        public static string DownloadFile(string FileId, string Login, long Offset, long PartSize)
        {
            //Load resources
            WebweaverResourcesClass ResourcesLoader = new WebweaverResourcesClass(typeof(FileEntryClass));

            //If offset is 0, we are dealing with the first part of a download, so the rights must checked
            if (Offset.Equals(0))
            {
                //Prepare progress bar
                Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 0;
                // Maximum starts at 1 and is raised below only for files above the single-part
                // limit, so small files show a one-step bar.
                Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum = 1;
                // The bar is shown before the first blocking request so the user sees it while
                // waiting.
                Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
                // Refreshing the status strip paints the bar now, since the UI thread is blocked
                // until the answer arrives.
                Plugin.PluginClass.FileStorageForm.MainStatusStrip.Refresh();

                //If the file is bigger than a single part, the progress bar gets one step per part
                for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; i++)
                {
                    // Rights and sizes are checked only when Offset is 0; a call with a later
                    // offset goes straight to the request.
                    FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[i]);
                    string FileName = SingleFile.FileName;
                    // The threshold here is MaxSizeForSinglePartDownload, not MaxFileSize; this
                    // overload refuses no file for its size.
                    if (SingleFile.Id.Equals(FileId) && SingleFile.Login.Equals(Login) && SingleFile.FileSize > Plugin.PluginClass.MaxSizeForSinglePartDownload)
                    {

                        //Get number of parts
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum = Convert.ToInt32(SingleFile.FileSize / PartSize);
                    }

                    //If file is this user's property, there are readable rights, but the user is not owner
                    if (SingleFile.Id.Equals(FileId) && SingleFile.Login.Equals(Login) && SingleFile.Readable.Equals(0))
                    {
                        //Get the group rights the user has
                        string MemberRights = "";
                        // Same group-rights search as in the whole-file DownloadFile: the user's
                        // group whose Login equals the file's login.
                        for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                        {
                            //Get single group
                            Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                            //If the group matches to the folder login
                            if (SingleGroup.Login.Equals(Login))
                            {
                                //Search for relevant rights
                                System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                                for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                                {
                                    // Only rights starting with "files" are kept, and the last
                                    // such entry wins.
                                    if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                    {
                                        // The full right string is kept so it can be searched for
                                        // "admin" below.
                                        MemberRights = ListMemberRights[RightCounter].ToString();
                                    }

                                }
                            }
                        }

                        //User does not have rights
                        if (!MemberRights.Contains("admin"))
                        {
                            //Warn user - no right for this action
                            MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // A refusal here hides nothing: the progress bar made visible above
                            // stays visible when the method returns.
                            return "";
                        }
                    }
                }
            }

            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If download fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Four calls; this time get_file carries offset and limit so only a slice of the
                // file is requested.
                ParameterData = new string[4][][];
                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // get_file has four pairs here: method, id, offset and limit.
                ParameterData[3] = new string[4][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id; it is replaced by the answer's id on every handled result
                // below.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Same serialized output mode as every other request here.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "object";
                ParameterData[2][1][1] = "files";

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "login";
                // The login the local checks used is also the focus login sent to the server.
                ParameterData[2][2][1] = Login;

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                ParameterData[3][0][1] = "get_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // The file id is sent unchanged.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "offset";
                // Offset and limit go out as decimal strings of their long values; the first call
                // of a download passes 0.
                ParameterData[3][2][1] = Offset.ToString();

                ParameterData[3][3] = new string[2];
                ParameterData[3][3][0] = "limit";
                // PartSize is the slice length asked for in this first request; later slices are
                // asked for by AppendLocalFile.
                ParameterData[3][3][1] = PartSize.ToString();

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // The first slice is fetched with a blocking call under the wait cursor.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // The answer is wrapped so "result", "session_id", "file" and "date" can be read
                // by name.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Store new session id
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // The session id must be current before AppendLocalFile sends the later part
                    // requests, which read it from the same configuration.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get file
                    Hashtable FileValues = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");

                    #region Download and save file

                    //Get file name
                    string FileName = FileValues["name"].ToString();
                    // Cleaned like the whole-file download, e.g. "a/b.txt" becomes "a_b.txt".
                    FileName = RemoveSpecialCharactersFromFileName(FileName);

                    //Get file size
                    Int64 FileSize = Convert.ToInt64(FileValues["size"].ToString());

                    //Create file bytearray having the size
                    byte[] FileContent = new byte[FileSize];

                    //Get content as byte array
                    string DownloadedBase64String = FileValues["data"].ToString();

                    //Convert the string to bytearray
                    byte[] DownloadedFileContent = Convert.FromBase64String(DownloadedBase64String);

                    //Copy the downloaded bytearray to the filecontent array
                    Array.Copy(DownloadedFileContent, 0, FileContent, 0, DownloadedFileContent.Length);

                    //Null downloaded array
                    DownloadedFileContent = null;

                    //Get folder identifier
                    System.Random RandomValueGenerator = new Random((int)DateTime.Now.Ticks);
                    // A folder name is picked now but the folder is created only when the file is
                    // saved, after all parts have arrived.
                    var NewTempPath = "";
                    // Names are drawn until one is free at the time of checking.
                    do
                    {
                        // A random number from 0 to 9999 under MainForm.TempPath.
                        NewTempPath = MainForm.TempPath + System.IO.Path.DirectorySeparatorChar + RandomValueGenerator.Next(0, 10000).ToString();
                        // Collapses a doubled backslash, e.g. "C:\Temp\\42" becomes "C:\Temp\42".
                        NewTempPath = NewTempPath.Replace("\\\\", "\\");
                    }
                    while (Directory.Exists(NewTempPath));

                    //Go on downloading until size is reached, the append to bytearray
                    string LocalPath = NewTempPath + System.IO.Path.DirectorySeparatorChar + FileName;
                    // "size" from the answer is treated as the total length, and the first slice
                    // has already been copied to the front of the buffer. Trace with size 2500 and
                    // PartSize 1000: 0+1000<2500 fetches at 1000, 1000+1000<2500 fetches at 2000,
                    // then 2000+1000 is not below 2500 and the loop ends after three slices in
                    // all.
                    while (Offset + PartSize < FileSize)
                    {
                        //Add part size to number of offset
                        Offset = Offset + PartSize;

                        //Update progress bar
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Value + 1;
                        // Redrawing the list view between blocking requests keeps it painted; any
                        // failure of the redraw, e.g. an empty list where Count - 1 is -1, is
                        // ignored.
                        try
                        {
                            // The whole range of items is invalidated and repainted at once.
                            Plugin.PluginClass.FileStorageForm.FileListView.RedrawItems(0, Plugin.PluginClass.FileStorageForm.FileListView.Items.Count - 1, true);
                        }
                        catch (Exception)
                        {
                        }

                        //Get content as byte array
                        byte[] RecievedFileContent = AppendLocalFile(FileId, Login, Convert.ToInt32(Offset));
                        // AppendLocalFile returns null for any failed slice, including answers it
                        // does not retry.
                        if (RecievedFileContent == null)
                        {
                            // The bare exception jumps to the outer catch, which shows a
                            // connection failure; nothing is written to disk and the empty string
                            // is returned.
                            throw new Exception();
                        }

                        //Add read file content partially to return array
                        Array.Copy(RecievedFileContent, 0, FileContent, Offset, RecievedFileContent.Length);
                        // A collection is forced after each slice so the slice's Base64 string and
                        // byte array are released before the next request; the full buffer stays
                        // alive.
                        GC.Collect();
                    }

                    //Store file as temp path
                    try
                    {
                        //Save file
                        Directory.CreateDirectory(NewTempPath);
                        // FileMode.Create creates the file or truncates an existing one, after
                        // CreateDirectory has made the temp folder.
                        using (FileStream SaveFileStream = new FileStream(LocalPath, FileMode.Create))
                        {
                            // The buffer's full length is written, which is the size reported by
                            // the server, not a count of bytes received.
                            SaveFileStream.Write(FileContent, 0, FileContent.Length);
                        }

                        //Set progress bar full
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum;
                        // The bar is set full and hidden only after a successful save.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                        // The cursor goes back to default before the path is returned.
                        Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                        //Return temp path
                        return LocalPath;
                    }
                    catch (Exception)
                    {
                        // A folder or write failure resets the cursor and reports a local file
                        // error.
                        Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The caller gets the empty failure value; the slices already downloaded
                        // are discarded.
                        return "";
                    }

                    #endregion
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor before classification.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        //Store new session id
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        // The new session id is stored before the repeat.
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Repeats with the same Offset and PartSize; with Offset 0 this redoes the
                        // rights check and resets the bar.
                        return DownloadFile(FileId, Login, Offset, PartSize);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME only updates the session id here.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // No repeat on RESUME; the caller gets the failure value.
                        return "";
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR also brings a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // The server's error code becomes user text via GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message below.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached for ERROR, FATAL and any unrecognised result.
                    return "";
                }
            }
            catch (Exception)
            {
                // Also reached by the exception thrown for a failed slice, as well as parsing or
                // conversion errors.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // Every exception is shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The empty failure value, as on every other failure path.
                return "";
            }
        }

        /// <summary>
        /// Uploads the given file without a preset description
        /// </summary>
        /// <param name="FilePath"></param>
        public static FileEntryClass UploadFile(string FilePath, string FolderId, string Login)
        {
            //Call upload function
            return UploadFile(FilePath, FolderId, Login, "");
        }

        /// <summary>
        /// Uploads the given file and returns the file object
        /// </summary>
        /// <param name="FilePath"></param>
        public static FileEntryClass UploadFile(string FilePath, string FolderId, string Login, string Description)
        {

            // Name and Base64 content are filled by the first try block and used by the request
            // built in the second.
            string Filename = "";
            string Filecontent = "";
            // The resource loader is created once and used for every message in this method except
            // the server-error texts.
            Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FileEntryClass));

            //Get folder information and check rights
            for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
            {
                // Rights are checked against the target folder: the AllFolders entry whose Id and
                // Login match the arguments.
                FolderEntryClass InvestigatedFolder = (FolderEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders[i];

                //If the folder matches to the folder login
                if (FolderId.Equals(InvestigatedFolder.Id) && Login.Equals(InvestigatedFolder.Login))
                {
                    //Get the group rights the user has
                    string MemberRights = "";
                    // For a matching folder, the user's groups are searched for the one whose
                    // Login equals the folder's login.
                    for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                    {
                        //Get single group
                        Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                        //If the group matches to the folder login
                        if (SingleGroup.Login.Equals(Login))
                        {
                            //Search for relevant rights
                            System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                            for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                            {
                                // Only rights beginning with "files" count; the last one in the
                                // list wins.
                                if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                {
                                    // The full right string is kept so the check below can look
                                    // for "admin".
                                    MemberRights = ListMemberRights[RightCounter].ToString();
                                }
                            }
                        }
                    }

                    //User has no rights
                    if (InvestigatedFolder.Writeable.Equals(0) && !MemberRights.Contains("admin"))
                    {
                        //Warn user - no right for this action
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The upload is refused only when the folder is not writeable and no
                        // "files" right containing "admin" exists; a folder missing from
                        // AllFolders skips the check.
                        return null;
                    }
                }
            }

            // Reads the file and applies the local limits; any exception here, e.g. a missing or
            // locked file, is reported as a file reading error.
            try
            {
                // On MacOS the bar's Maximum and visibility are left alone; elsewhere ten steps
                // are used: 2 after reading, 3 before the request, 7 after success, 8 after the
                // local insert, then full.
                if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                {
                    // Ten is only the scale for the fixed step values set further down.
                    Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum = 10;
                    // Shown now so the reading step is visible.
                    Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
                }

                // Only the file name, without folder, is sent to the server as "name".
                Filename = Path.GetFileName(FilePath);

                //Read file from file system and save it base64 coded into a string
                Filecontent = Convert.ToBase64String(File.ReadAllBytes(FilePath));

                // Set on every system, even though Maximum was only set outside MacOS.
                Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 2;

                //If folder id is not valid
                if (!FolderId.Contains("/"))
                {
                    // Any FolderId without a "/" is replaced by an empty string before it is sent;
                    // the rights check above already ran with the original value.
                    FolderId = "";
                }

                //Get file size
                FileInfo CurrentFileInfo = new FileInfo(FilePath);

                //Don't upload files, which are 0 bytes in size
                if (CurrentFileInfo.Length.Equals(0))
                {
                    // The whole file has already been read and encoded at this point; an empty
                    // file is rejected only now.
                    Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                    // A zero-length file is not uploaded at all; the user is told why.
                    MessageBox.Show(ResourcesLoader.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Text"), ResourcesLoader.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The folder view is reloaded with the possibly emptied FolderId.
                    Plugin.PluginClass.FileStorageForm.ShowFiles(FolderId);
                    // Null is this method's failure value.
                    return null;
                }

                //If file is too big, do not upload
                if (CurrentFileInfo.Length > Plugin.PluginClass.MaxFileSize)
                {
                    // The size check also comes after the full read, e.g. with a limit of 1000 a
                    // 1001-byte file has already been read and encoded when it is refused.
                    Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;

                    //Format message
                    string MessageText = ResourcesLoader.GetString("Filestorage.FileEntryClass.FileUploadLimitExceeded.Text");
                    // %1 in the resource text becomes the file name.
                    MessageText = MessageText.Replace("%1", Filename);

                    //Warn user
                    MessageBox.Show(MessageText, ResourcesLoader.GetString("Filestorage.FileEntryClass.FileUploadLimitExceeded.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The folder view is reloaded before returning.
                    Plugin.PluginClass.FileStorageForm.ShowFiles(FolderId);

                    // Null signals that nothing was uploaded.
                    return null;
                }
            }
            catch (Exception)
            {
                // Hides the bar so a failed read does not leave it visible.
                Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                // Reported as a reading error, distinct from the connection error of the request
                // block.
                MessageBox.Show(ResourcesLoader.GetString("Filestorage.FileEntryClass.FileReadingError.Text"), ResourcesLoader.GetString("Filestorage.FileEntryClass.FileReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Nothing has been sent to the server yet.
                return null;
            }

            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If upload fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and add_file.
                ParameterData = new string[4][][];
                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus has method, object and login, hence three slots.
                ParameterData[2] = new string[3][];

                //Important: By default file description is requested before upload
                if (Plugin.PluginClass.AlwaysEnterFileDescriptionBeforeUpload.Equals(false))
                {
                    // add_file gets five pairs: method, folder_id, name, data and description.
                    ParameterData[3] = new string[5][];
                }
                else
                {
                    // Both branches allocate five slots; slot 4 is assigned in every path below,
                    // so no pair stays null.
                    ParameterData[3] = new string[5][];
                }

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id; replaced on every handled answer.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Same serialized output option as all other requests.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "object";
                ParameterData[2][1][1] = "files";

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "login";
                // The same login the rights check used for the folder.
                ParameterData[2][2][1] = Login;

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                ParameterData[3][0][1] = "add_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "folder_id";
                // Possibly emptied above when it held no "/".
                ParameterData[3][1][1] = FolderId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "name";
                // File name without path.
                ParameterData[3][2][1] = Filename;

                ParameterData[3][3] = new string[2];
                ParameterData[3][3][0] = "data";
                // The whole file as one Base64 string, about four thirds of the file size.
                ParameterData[3][3][1] = Filecontent;

                // The dialog only appears when the plugin setting asks for descriptions and
                // NewFolderForm.NoFileDescriptionEntering is not set; every other case sends an
                // empty description.
                if (Plugin.PluginClass.AlwaysEnterFileDescriptionBeforeUpload.Equals(true) && !NewFolderForm.NoFileDescriptionEntering.Equals(true))
                {
                    //Only if not handled by batch settings
                    if (!EnterDescriptionForm.EnterNoFurtherDescriptionsthisUploadSession.Equals(true))
                    {
                        //Ask user for description
                        EnterDescriptionForm EnterDescriptionFormInstance = new EnterDescriptionForm();
                        // The Description argument is used only to prefill the dialog; when no
                        // dialog is shown, an empty description is sent whatever was passed.
                        if (Description.Equals(""))
                        {
                            // Without a preset text the form is set up from the path alone.
                            EnterDescriptionFormInstance.SetForm(FilePath);
                        }
                        else
                        {
                            // A non-empty argument is offered as the starting text.
                            EnterDescriptionFormInstance.SetForm(FilePath, Description);
                        }

                        // Modal over the file-storage form; the upload waits for the user.
                        if (EnterDescriptionFormInstance.ShowDialog(Plugin.PluginClass.FileStorageForm) == DialogResult.OK)
                        {
                            // OK sends the text from the dialog's text box.
                            ParameterData[3][4] = new string[2];
                            ParameterData[3][4][0] = "description";
                            ParameterData[3][4][1] = EnterDescriptionFormInstance.DescriptionTextBox.Text;
                        }
                        else
                        {
                            // Abort cancels this file's upload before any request is sent; any
                            // other non-OK result, e.g. Cancel, still uploads with an empty
                            // description.
                            if (EnterDescriptionFormInstance.DialogResult == DialogResult.Abort)
                            {
                                // The bar is hidden because no request will follow.
                                Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                                // Null, the same value as any other failure.
                                return null;
                            }
                            else
                            {
                                // Dialog closed without OK and without Abort: upload anyway, with
                                // no description.
                                ParameterData[3][4] = new string[2];
                                ParameterData[3][4][0] = "description";
                                ParameterData[3][4][1] = "";
                            }

                        }
                    }
                    else
                    {
                        // The user asked to skip further descriptions for this upload session, so
                        // an empty one is sent.
                        ParameterData[3][4] = new string[2];
                        ParameterData[3][4][0] = "description";
                        ParameterData[3][4][1] = "";
                    }
                }
                else
                {
                    // Descriptions are not requested by the settings.
                    ParameterData[3][4] = new string[2];
                    ParameterData[3][4][0] = "description";
                    ParameterData[3][4][1] = "";
                }

                if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                {
                    // Step 3 of 10, set before the blocking request.
                    Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 3;
                }
                // Repaints the form so the new step shows before the UI thread blocks.
                Plugin.PluginClass.FileStorageForm.Refresh();

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // The upload itself: one blocking request with the whole Base64 content.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped so result, session_id, file and date can be read by name.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // Step 7 of 10 once the server reports success.
                    Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 7;

                    // The new session id is stored before the local updates.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    // The returned file table supplies the name, id, size and description used
                    // locally.
                    Hashtable FileValues = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");
                    // Built from the server's answer rather than from the local file.
                    FileEntryClass NewFile = new FileEntryClass();
                    NewFile.FileName = FileValues["name"].ToString();
                    NewFile.Id = FileValues["id"].ToString();
                    NewFile.FileSize = Convert.ToInt64(FileValues["size"].ToString());
                    NewFile.Description = FileValues["description"].ToString();
                    // Readable and Writeable are set to 1, the values the rights checks treat as
                    // granted.
                    NewFile.Readable = 1;
                    NewFile.Writeable = 1;
                    NewFile.CreationUser = new UserEntryClass();
                    // Creator details come from the shared configuration of the signed-in user.
                    NewFile.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    // The target login, which together with Id identifies the entry in all
                    // lookups.
                    NewFile.Login = Login;
                    // CreateInternenalLink needs Login and Id, so it runs only after both are set.
                    NewFile.InternalLink = NewFile.CreateInternenalLink();

                    // Base of the server's timestamp: seconds counted from the Unix epoch.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // For example 86400 gives midnight one day after the epoch; no time-zone
                    // conversion takes place.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // Creation and modification get the same instant.
                    NewFile.CreationUser.Date = CalculateDateTime;

                    // The new file's modifier is the uploader, with the same date as its creation.
                    NewFile.ModifiedUser = new UserEntryClass();
                    NewFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    NewFile.ModifiedUser.Date = CalculateDateTime;

                    // Added to the flat list first; the other methods here find entries in
                    // AllFiles by Id and Login.
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(NewFile);

                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        // Step 8 of 10, outside MacOS only.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 8;
                    }

                    //Insert file
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(NewFile, Login);

                    // The cursor is reset before the quota request below.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        // Bar full before the quotas are refreshed.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum;
                    }

                    //Update quotas
                    for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; i++)
                    {
                        // Only the quota entry of the target login is refreshed.
                        QuotaEntryClass SingleQuota = (QuotaEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList[i];

                        if (SingleQuota.Login.Equals(Login))
                        {
                            // GetActualQuotas fetches fresh figures for the login; a null answer
                            // makes this method return null after the file has already been added
                            // to AllFiles and the structure.
                            SingleQuota = QuotaEntryClass.GetActualQuotas(Login);
                            if (SingleQuota == null)
                            {
                                return null;
                            }
                            // The old entry is removed and the new one appended, so it moves to
                            // the end of QuotaList.
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.RemoveAt(i);
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Add(SingleQuota);
                        }
                    }

                    //Hide progress bar to finish the progress
                    Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;

                    //Return result
                    return NewFile;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor first.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                        // Repeats through the three-argument overload, so the repeated upload
                        // starts with an empty Description argument and reads and checks the file
                        // again.
                        return UploadFile(FilePath, FolderId, Login);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // Unlike DownloadFile, RESUME here also repeats the upload.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;

                        // Same repeat as RETRY, again through the three-argument overload.
                        return UploadFile(FilePath, FolderId, Login);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR still carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Make progress bar invisible
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;

                        // The error code becomes text through GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // Reloads the folder view with the possibly emptied FolderId.
                        Plugin.PluginClass.FileStorageForm.ShowFiles(FolderId);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Make progress bar invisible
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;

                        // Error code for the message below.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // The folder view is reloaded after a fatal error too.
                        Plugin.PluginClass.FileStorageForm.ShowFiles(FolderId);
                    }

                    // Return result
                    return null;
                }

            }
            catch (Exception)
            {
                // Exceptions from the dialog, the request or the parsing of the answer all end
                // here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // The bar is hidden so no stale progress remains.
                Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                // Shown as a connection failure, whatever the exception.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Return result
                return null;
            }
        }

        /// <summary>
        /// Downloads the given files and stores them in the given path
        /// </summary>
        /// <param name="Login"></param>
        /// <param name="FileIdList"></param>
        /// <param name="LocalPath"></param>
        /// <returns></returns>
        public static bool DownloadAndSaveFiles(string Login, ArrayList FileIdList, string LocalPath)
        {
            //Load resources
            WebweaverResourcesClass ResourcesLoader = new WebweaverResourcesClass(typeof(FileEntryClass));

            //Get checked files and check rights
            ArrayList AllCheckedElements = new ArrayList();

            //If file is this user's property, there are readable rights, but the user is not owner
            for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
            {
                // Rights are checked for every AllFiles entry whose Id is in the requested list
                // and whose Login matches.
                FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                // Any one requested file that cannot be read stops the whole batch before any file
                // is fetched.
                if (FileIdList.Contains(SingleFile.Id) && SingleFile.Login.Equals(Login) && SingleFile.Readable.Equals(0))
                {
                    //Get the group rights the user has
                    string MemberRights = "";
                    // Same group lookup as elsewhere: the group whose Login equals the file's
                    // login.
                    for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                    {
                        //Get single group
                        Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                        //If the group matches to the folder login
                        if (SingleGroup.Login.Equals(Login))
                        {
                            //Search for relevant rights
                            System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                            // Rights beginning with "files" are kept, the last one winning.
                            for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                            {
                                // Prefix test on the right's string form.
                                if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                {
                                    // Full right string, searched for "admin" below.
                                    MemberRights = ListMemberRights[RightCounter].ToString();
                                }

                            }
                        }
                    }

                    //User does not have rights
                    if (!MemberRights.Contains("admin"))
                    {
                        //Warn user - no right for this action
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoReadableRightForFilesAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // False means nothing was downloaded.
                        return false;
                    }
                }
            }

			//If a file already exists localy, it must be overwritten or skipped
			//If a file is too big, it cannot be downloaded
			for (int FileIdCounter = 0; FileIdCounter <= FileIdList.Count - 1; FileIdCounter++)
			{
				//Get just the file name
				string FileName = FileIdList[FileIdCounter].ToString().Substring(FileIdList[FileIdCounter].ToString().LastIndexOf("/"));
				// The id is expected to contain "/". Trace for "/docs/a,report.pdf": the Substring
				// keeps "/a,report.pdf", the cleaning turns the "/" into "_" giving
				// "_a,report.pdf", and the next line keeps what follows the first comma,
				// "report.pdf".
				FileName = RemoveSpecialCharactersFromFileName(FileName);
				// Without a comma IndexOf gives -1, so Substring(0) keeps the whole cleaned name,
				// including the leading "_".
				FileName = FileName.Substring(FileName.IndexOf(",") + 1);

				//Check if file already exists
				if (File.Exists(LocalPath + System.IO.Path.DirectorySeparatorChar + FileName))
				{
					//Display warning
					string DisplayWarning = ResourcesLoader.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text");
					// %1 becomes the full local path that would be overwritten.
					DisplayWarning = DisplayWarning.Replace("%1", LocalPath + System.IO.Path.DirectorySeparatorChar + FileName);
					// Yes keeps the id only if its entry is within MaxFileSize; an oversize file
					// chosen for overwriting is dropped without a message, while No drops the id
					// in any case.
					if (MessageBox.Show(DisplayWarning, ResourcesLoader.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						//If userd wants to overwrite, the file should be downloaded
						for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
						{
							// Looks up the entry for the id and login to apply the size limit.
							FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
							// Equal to the limit is still allowed.
							if (SingleFile.Id.Equals(FileIdList[FileIdCounter].ToString()) && SingleFile.Login.Equals(Login) && SingleFile.FileSize <= Plugin.PluginClass.MaxFileSize)
							{
								// Ids in AllCheckedElements are the ones actually requested from
								// the server.
								AllCheckedElements.Add(FileIdList[FileIdCounter].ToString());
							}
						}
					}

				}
				else
				{
					//If file is bigger than the download size, it cannot be downloaded
					for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
					{
						// For files not yet present locally, each matching entry is either refused
						// for size or accepted.
						FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
						// Larger than MaxFileSize: a message is shown and the id is left out.
						if (SingleFile.Id.Equals(FileIdList[FileIdCounter].ToString()) && SingleFile.Login.Equals(Login) && SingleFile.FileSize > Plugin.PluginClass.MaxFileSize)
						{
							//Format message
							string MessageText = ResourcesLoader.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Text");
							// %1 becomes the derived local file name.
							MessageText = MessageText.Replace("%1", FileName);

							//Warn user that rights are missing
							MessageBox.Show(MessageText, ResourcesLoader.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else if (SingleFile.Id.Equals(FileIdList[FileIdCounter].ToString()) && SingleFile.Login.Equals(Login))
						{
							// Ids with no matching AllFiles entry for this login fall through both
							// tests and are dropped silently.
							AllCheckedElements.Add(FileIdList[FileIdCounter].ToString());
						}
					}
				}
			}

            // From here on FileIdList is the filtered list, and a RETRY below repeats with this
            // filtered list.
            FileIdList = AllCheckedElements;
            // Nothing left to fetch counts as success.
            if (FileIdList.Count.Equals(0)) { return true; }

            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If download fails, it must be retried, so a function is needed
            try
            {
                #region Get files from server

                //Create the parameter fields
                string[][][] ParameterData = null;
                // One call per file after the three fixed calls, e.g. three files give an array of
                // six rows.
                ParameterData = new string[3 + FileIdList.Count][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus with method, login and object, so three slots.
                ParameterData[2] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id, replaced by the one returned.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output, as in every request here.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // The login all local checks used.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Focus object for the get_file calls that follow.
                ParameterData[2][2][1] = "files";

                //Read files from file id array
                for (int FolderCounter = 0; FolderCounter <= FileIdList.Count - 1; FolderCounter++)
                {
                    // Each file gets its own two-pair get_file call with no offset or limit, so
                    // each is fetched whole.
                    ParameterData[3 + FolderCounter] = new string[2][];
                    ParameterData[3 + FolderCounter][0] = new string[2];
                    ParameterData[3 + FolderCounter][0][0] = "method";
                    ParameterData[3 + FolderCounter][0][1] = "get_file";

                    ParameterData[3 + FolderCounter][1] = new string[2];
                    ParameterData[3 + FolderCounter][1][0] = "id";
                    // Ids in filtered order; the answers come back under the names described
                    // below.
                    ParameterData[3 + FolderCounter][1][1] = FileIdList[FolderCounter].ToString();
                }

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request fetches all files at once.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access to the results.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored before the files are written.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for the next request.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get number of processed files
                    int NumberOfProcessedFunctions = WebServiceResponseError.GetNumberOfOKCalledFunctions();

                    //Get files and save it on local file system
                    string ReturnParameterName = "file";
                    // Results are read by name: the first pass reads "file", and after each pass
                    // the name becomes "file_" plus the counter, so the second pass reads "file_0"
                    // and the third "file_1".
                    for (int ParameterResultCounter = 0; ParameterResultCounter <= WebServiceResponseError.GetNumberOfReturnedParameters() - 1; ParameterResultCounter++)
                    {
                        // A missing or unexpected result throws inside this try and is skipped by
                        // the empty catch, e.g. a name with no value or invalid Base64 data.
                        try
                        {
                            // Only values whose type is a Hashtable are treated as a file.
                            if (WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                //If parameter is a new file
                                Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName);

                                #region Download and save file

                                //Get file name
                                string FileName = SingleFile["name"].ToString();
                                // The server's name is cleaned again, which can differ from the
                                // id-derived name used for the overwrite question.
                                FileName = RemoveSpecialCharactersFromFileName(FileName);

                                //Get content as byte array
                                byte[] FileContent = Convert.FromBase64String(SingleFile["data"].ToString());

                                //Store file at new location
                                try
                                {
                                    // Written directly into LocalPath, overwriting any existing
                                    // file of that name.
                                    File.WriteAllBytes(LocalPath + System.IO.Path.DirectorySeparatorChar + FileName, FileContent);
                                }
                                catch (Exception)
                                {
                                    // A write failure stops the batch: files written before stay,
                                    // later ones are not written.
                                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                                    // Reported as a local file error.
                                    MessageBox.Show(ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // The return inside the try is not caught by the empty catch,
                                    // so false reaches the caller.
                                    return false;
                                }

                                #endregion
                            }
                        }
                        catch (Exception)
                        {
                        }

                        //Get next return parameter
                        ReturnParameterName = "file_" + ParameterResultCounter.ToString();
                    }

                    //Update Statusbar
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    // True even when some results were skipped by the empty catch.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result first resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        //Store new session id
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        // New session id stored before the repeat.
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // The repeat checks rights and asks about existing files again, this time
                        // for the already filtered list.
                        return DownloadAndSaveFiles(Login, FileIdList, LocalPath);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME only stores the new session id and falls through to return false.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        // No repeat for RESUME in this method.
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Server error code, turned into text by GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Reached for RESUME, ERROR, FATAL and unrecognised results alike.
                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                // Exceptions while building or sending the request end here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False: nothing, or only part, of the batch was saved.
                return false;
            }
        }

        /// <summary>
        /// Deletes the given files
        /// </summary>
        /// <param name="FileIdArrayList"></param>
        public static bool DeleteFiles(ArrayList FileIdArrayList, string Login)
        {
            //Nothing to do
            if (FileIdArrayList.Count.Equals(0)) { return true; }

            //Load resources
            WebweaverResourcesClass ResourcesLoader = new WebweaverResourcesClass(typeof(FileEntryClass));


            //Check rights for deletion of all selected files
            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If the given files are not writeable, warn and exit function
            for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; i++)
            {
                // Only the first id of the list is checked for rights; the other ids are sent
                // without a local check.
                FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[i]);
                // The check applies only when that entry's Writeable is 0.
                if (SingleFile.Id.Equals(FileIdArrayList[0].ToString()) && SingleFile.Login.Equals(Login) && SingleFile.Writeable.Equals(0))
                {
                    //Get the group rights the user has
                    string MemberRights = "";
                    // Looks for the group whose Login equals the file's login.
                    for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                    {
                        //Get single group
                        Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                        //If the group matches to the folder login
                        if (SingleGroup.Login.Equals(Login))
                        {
                            //Search for relevant rights
                            System.Collections.ArrayList ListMemberRights = null;
                            // For the user's own login the group's BaseRights are read, for any
                            // other login its MemberRights.
                            if (Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
                            {
                                // Base rights of the signed-in user.
                                ListMemberRights = SingleGroup.BaseRights;
                            }
                            else
                            {
                                // Member rights within that group.
                                ListMemberRights = SingleGroup.MemberRights;
                            }

                            // The last right beginning with "files" wins.
                            for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                            {
                                // Prefix test on the right's string form.
                                if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                {
                                    // Full right string for the exact comparison below.
                                    MemberRights = ListMemberRights[RightCounter].ToString();
                                }
                            }
                        }
                    }

                    //User has no rights
                    if (MemberRights.Equals("files"))
                    {
                        //Warn user
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileDeletetion.Text"), ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Denial happens only when the right is exactly "files"; a longer right
                        // string, or no right found at all (empty), lets the deletion go ahead.
                        return false;
                    }
                }
            }

            //If deletion fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Three fixed calls plus one delete_file call per id, e.g. four ids give seven
                // rows.
                ParameterData = new string[3 + FileIdArrayList.Count][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus with method, login and object.
                ParameterData[2] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login whose files are deleted.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Object the delete_file calls act on.
                ParameterData[2][2][1] = "files";

                //Read files from file id array
                for (int ArtworkCounter = 0; ArtworkCounter <= FileIdArrayList.Count - 1; ArtworkCounter++)
                {
                    // Each id becomes a two-pair delete_file call, in list order.
                    ParameterData[3 + ArtworkCounter] = new string[2][];
                    ParameterData[3 + ArtworkCounter][0] = new string[2];
                    ParameterData[3 + ArtworkCounter][0][0] = "method";
                    ParameterData[3 + ArtworkCounter][0][1] = "delete_file";

                    ParameterData[3 + ArtworkCounter][1] = new string[2];
                    ParameterData[3 + ArtworkCounter][1][0] = "id";
                    // Id exactly as given in the list.
                    ParameterData[3 + ArtworkCounter][1][1] = FileIdArrayList[ArtworkCounter].ToString();
                }

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request deletes all listed files.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // Sum of the local sizes of the deleted entries, used to adjust the quota
                    // without asking the server again.
                    Int64 DeletedFilesSize = 0;
                    // For each deleted id, the matching local entries are removed and their sizes
                    // added up.
                    for (int FileIdCounter = 0; FileIdCounter <= FileIdArrayList.Count - 1; FileIdCounter++)
                    {
                        // Scans the whole list for entries with that id and login.
                        for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
                        {
                            // Entry under inspection.
                            FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                            // Same Id-and-Login match as everywhere in this file.
                            if (SingleFile.Id.Equals(FileIdArrayList[FileIdCounter].ToString()) && SingleFile.Login.Equals(Login))
                            {
                                // Removed from the flat list.
                                Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(SingleFile);

                                //Increase size
                                DeletedFilesSize += SingleFile.FileSize;
                            }
                        }
                        // RemoveFromFileStructure runs for each requested id even if no AllFiles
                        // entry matched.
                        Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(FileIdArrayList[FileIdCounter].ToString(), Login);
                    }

                    //Update information about quotas, which are in use
                    for (int QuotaCounter = 0; QuotaCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; QuotaCounter++)
                    {
                        //Get single quota
                        QuotaEntryClass SingleQuota = ((QuotaEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList[QuotaCounter]);

                        //Refresh quota for using login
                        if (SingleQuota.Login.Equals(Login))
                        {
                            //Remove old quota information
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.RemoveAt(QuotaCounter);

                            //Update used and free quota
                            SingleQuota.UsedQuota = SingleQuota.UsedQuota - DeletedFilesSize;
                            // Used and free quota shift by the same amount, e.g. used 5000 and
                            // free 1000 with 500 deleted become 4500 and 1500.
                            SingleQuota.FreeQuota = SingleQuota.FreeQuota + DeletedFilesSize;

                            //Add updated information
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Add(SingleQuota);
                            // Stops after the first matching quota entry, which has just been
                            // moved to the end of QuotaList.
                            break;
                        }
                    }

                    //Update Statusbar
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // Success once the local lists mirror the deletion.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor first.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        //Store new session id
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        // New session id stored before repeating.
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get result
                        return DeleteFiles(FileIdArrayList, Login);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME means the batch stopped part way; the session id is stored first.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get number of processed files
                        int NumberOfProcessedFunctions = WebServiceResponseError.GetNumberOfOKCalledFunctions() - 3;

                        //Remove deleted files from file container
                        for (int FolderCounter = 0; FolderCounter <= NumberOfProcessedFunctions - 1; FolderCounter++)
                        {
                            // Covers the ids the server already deleted: the OK-called functions
                            // minus the three fixed setup calls. E.g. six OK calls for a list of
                            // five ids means ids 0 to 2 were deleted.
                            for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
                            {
                                // Entry under inspection.
                                FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                                // Matched by Id and Login like everywhere else.
                                if (SingleFile.Id.Equals(FileIdArrayList[FolderCounter].ToString()) && SingleFile.Login.Equals(Login))
                                {
                                    // Removed from the flat list; no quota adjustment is made for
                                    // these entries.
                                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(SingleFile);
                                }
                            }
                            // Also removed from the file structure.
                            Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(FileIdArrayList[FolderCounter].ToString(), Login);
                        }

                        //Remove processed files from array
                        FileIdArrayList.RemoveRange(0, NumberOfProcessedFunctions);

                        // Repeats with the remaining ids; the quota adjustment only covers the
                        // files deleted by the final successful request.
                        return DeleteFiles(FileIdArrayList, Login);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Reached for ERROR, FATAL and any unrecognised result.
                    return false;
                }

            }
            catch (Exception)
            {
                // Exceptions end here, including an out-of-range RemoveRange after RESUME.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False signals the deletion did not complete.
                return false;
            }
        }

        /// <summary>
        /// Change file desription of this file
        /// </summary>
        /// <param name="NewDescription"></param>
        public static bool ChangeFileDescription(string Login, string FileId, string NewDescription)
        {
            //Get web service response
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            // No local rights check is made before this request; only the server's answer decides.
            try
            {
                #region Get files from server

                //Start session
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and set_file.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // set_file carries method, id and description.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login owning the file.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Focus object for set_file.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // set_file with a description pair changes only the description.
                ParameterData[3][0][1] = "set_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Id of the file to change.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "description";
                // The new text is sent as given, empty strings included.
                ParameterData[3][2][1] = NewDescription;

                //Request web services
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Change the file description locally
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // New session id stored before the local update.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Change description of file
                    FileEntryClass ChangedFile = null;
                    // The loop keeps the last match; the entry is taken out of AllFiles here and
                    // out of the structure below, then put back after the change.
                    for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
                    {
                        // Entry under inspection.
                        FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                        // Same Id-and-Login match.
                        if (SingleFile.Id.Equals(FileId) && SingleFile.Login.Equals(Login))
                        {
                            // Taken out so it can be added back changed.
                            Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(SingleFile);
                            // Reference to the entry being updated.
                            ChangedFile = SingleFile;
                        }
                    }
                    // If no local entry matched, ChangedFile is null here and the exception lands
                    // in the catch, which shows a connection failure even though the server
                    // already accepted the change.
                    Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(ChangedFile.Id, Login);

                    //Change description
                    ChangedFile.Description = NewDescription;

                    // Epoch base for the server's timestamp.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // The answer's "date" is a count of seconds since the epoch.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    // E.g. 3600 seconds gives one o'clock on the epoch's first day.
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // ModifiedUser is changed in place, so an entry produced by Copy sees the
                    // change too.
                    ChangedFile.ModifiedUser.Date = CalculateDateTime;
                    // The signed-in user becomes the modifier.
                    ChangedFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    ChangedFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    ChangedFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;

                    // The same object goes back into the flat list.
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(ChangedFile);
                    // And back into the structure, under the same login.
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(ChangedFile, Login);

                    // Cursor reset before returning success.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True means both server and local lists hold the new description.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get function result
                        return ChangeFileDescription(Login, FileId, NewDescription);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id only; the method then returns false.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code turned into text by GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached for RESUME, ERROR, FATAL and unknown results.
                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                // Exceptions, including the null entry case above, end here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // The resource loader is created only in this catch, since nothing above needed
                // it.
                Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FileEntryClass));
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False signals the change is not reflected locally.
                return false;
            }
        }

        /// <summary>
        /// Change file name of this file
        /// </summary>
        /// <param name="NewName"></param>
        public static bool ChangeFileName(string Login, string FileId, string NewName)
        {
            //Load resources
            Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FileEntryClass));

            //Check rights of changing
            for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
            {
                // Looks at every entry with the given id and login.
                FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                // Same Id-and-Login match.
                if (SingleFile.Id.Equals(FileId) && SingleFile.Login.Equals(Login))
                {
                    // Compares MainForm.MemberRightsInSelectedFolderLogin, not the groups of
                    // Login; exactly "files" is read as lacking the right to rename.
                    if (MainForm.MemberRightsInSelectedFolderLogin.Equals("files"))
                    {
                        //Warn user - no right for this action
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoReadableRightForFilesRenamingAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoReadableRightForFilesRenamingAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Refused with the renaming message.
                        return false;
                    }
                    else if (SingleFile.Writeable.Equals(0))
                    {
                        //Warn user - no right for this action
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoReadableRightForFilesRenamingAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoReadableRightForFilesRenamingAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // A Writeable of 0 on the entry refuses as well, with the same message.
                        return false;
                    }
                }
            }

            //Get web service response
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            // The rename request and the local update.
            try
            {

                #region Get files from server

                //Start session
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and set_file.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // set_file with method, id and name.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login owning the file.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Focus object for set_file.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // set_file with a name pair renames the file.
                ParameterData[3][0][1] = "set_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Old id; the local entry is rebuilt with a new id below.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "name";
                // The new name is sent as given.
                ParameterData[3][2][1] = NewName;

                //Request web services
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Change the file name locally
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // New session id stored before the local update.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Change name of file
                    FileEntryClass ChangedFile = null;
                    // Keeps the last matching entry and removes it from AllFiles.
                    for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
                    {
                        // Entry under inspection.
                        FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                        // Same Id-and-Login match.
                        if (SingleFile.Id.Equals(FileId) && SingleFile.Login.Equals(Login))
                        {
                            // Taken out so it can be re-added with its new id.
                            Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(SingleFile);
                            // Reference to the renamed entry.
                            ChangedFile = SingleFile;
                        }
                    }
                    // Removed from the structure under its old id, before Id is changed.
                    Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(ChangedFile.Id, Login);

                    // Local name set to the new one.
                    ChangedFile.FileName = NewName;
                    // The id is kept up to and including its last comma, e.g. "/docs/x,old.txt"
                    // gives "/docs/x,"; with no comma LastIndexOf is -1 and the prefix is empty.
                    String Folder = ChangedFile.Id.Substring(0, ChangedFile.Id.LastIndexOf(',') + 1); ;
                    // The new id is that prefix plus the new name, "/docs/x,new.txt" in the
                    // example.
                    ChangedFile.Id = Folder + NewName;

                    // The link embeds the id, so it is rebuilt after the id changed.
                    ChangedFile.InternalLink = ChangedFile.CreateInternenalLink();

                    // Re-added to the flat list.
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(ChangedFile);
                    // Inserted into the structure under its new id.
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(ChangedFile, Login);

                    // Cursor reset.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True once server and local lists agree.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get function result
                        return ChangeFileName(Login, FileId, NewName);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME only stores the session id; false follows.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached for RESUME, ERROR, FATAL and unknown results.
                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                // Exceptions while building, sending or updating end here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False means the rename is not reflected locally.
                return false;
            }
        }

        /// <summary>
        /// Downloads the given files in parts and stores them in the given path
        /// </summary>
        /// <param name="Login"></param>
        /// <param name="FileIdList"></param>
        /// <param name="LocalPath"></param>
        /// <returns></returns>
        public static bool DownloadAndSaveFilesPartial(string Login, ArrayList FileIdList, string LocalPath)
        {
            //Load resources
            WebweaverResourcesClass ResourcesLoader = new WebweaverResourcesClass(typeof(FileEntryClass));

            //Get checked files and check rights
            ArrayList AllCheckedElements = new ArrayList();

            //If file is this user's property, there are readable rights, but the user is not owner
            for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
            {
                // Only the first id of the list is checked for read rights; the rest are not
                // checked here.
                FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                // FileIdList must hold at least one id once AllFiles is non-empty, since index 0
                // is read for each entry.
                if (SingleFile.Id.Equals(FileIdList[0].ToString()) && SingleFile.Login.Equals(Login) && SingleFile.Readable.Equals(0))
                {
                    //Get the group rights the user has
                    string MemberRights = "";
                    // Group lookup by the file's login.
                    for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                    {
                        //Get single group
                        Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                        //If the group matches to the folder login
                        if (SingleGroup.Login.Equals(Login))
                        {
                            //Search for relevant rights
                            System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                            // The last right beginning with "files" wins.
                            for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                            {
                                // Prefix test.
                                if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                {
                                    // Full right string for the "admin" test.
                                    MemberRights = ListMemberRights[RightCounter].ToString();
                                }

                            }
                        }
                    }

                    //User does not have rights
                    if (!MemberRights.Contains("admin"))
                    {
                        //Warn user - no right for this action
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoReadableRightForFilesAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // False: nothing downloaded.
                        return false;
                    }
                }
            }

            //If a file already exists localy, it must be overwritten or skipped
            for (int FileIdCounter = 0; FileIdCounter <= FileIdList.Count - 1; FileIdCounter++)
            {
                //Get just the file name
                string FileName = FileIdList[FileIdCounter].ToString().Substring(FileIdList[FileIdCounter].ToString().LastIndexOf("/"));
                // Local name derived from the id without cleaning, e.g. "/docs/a,report.pdf" gives
                // "/a,report.pdf" and then "report.pdf"; without a comma the leading "/" stays.
                FileName = FileName.Substring(FileName.IndexOf(",") + 1);

                //Check if file already exists
                if (File.Exists(LocalPath + System.IO.Path.DirectorySeparatorChar + FileName))
                {

                    //Display warning
                    string DisplayWarning = ResourcesLoader.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text");
                    // %1 becomes the local path that would be overwritten.
                    DisplayWarning = DisplayWarning.Replace("%1", LocalPath + System.IO.Path.DirectorySeparatorChar + FileName);
                    // Yes keeps the id; no size filtering is applied in this method, unlike
                    // DownloadAndSaveFiles.
                    if (MessageBox.Show(DisplayWarning, ResourcesLoader.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Kept for download.
                        AllCheckedElements.Add(FileIdList[FileIdCounter].ToString());
                    }

                }
                else
                {
                    // Files not present locally are always kept.
                    AllCheckedElements.Add(FileIdList[FileIdCounter].ToString());
                }
            }

            // The filtered list replaces the argument for the rest of the method.
            FileIdList = AllCheckedElements;
            // Nothing left to fetch counts as success.
            if (AllCheckedElements.Count.Equals(0)) { return true; }


            //Download files
            for (int FileCounter = 0; FileCounter <= AllCheckedElements.Count - 1; FileCounter++)
            {

                //Download all
                Int64 FilePartSize = Plugin.PluginClass.DownloadPartSize;
                // Each file is fetched part by part into its own temp folder; an empty result
                // means DownloadFile already reported the failure, and the loop goes on to the
                // next file.
                string StorePath = DownloadFile(FileIdList[FileCounter].ToString(), Login, 0, FilePartSize);

                //If download was successful
                if (!StorePath.Equals(""))
                {

                    //Move the file to the requested path and delete the temp containing folder
                    try
                    {
                        // An existing target is deleted first because File.Move throws when the
                        // destination exists.
                        if (File.Exists(LocalPath + System.IO.Path.DirectorySeparatorChar + Path.GetFileName(StorePath)))
                        {
                            // Removes the copy the user agreed to overwrite.
                            File.Delete(LocalPath + System.IO.Path.DirectorySeparatorChar + Path.GetFileName(StorePath));
                        }

                        // Moves the file under its downloaded (cleaned) name into LocalPath.
                        File.Move(StorePath, LocalPath + System.IO.Path.DirectorySeparatorChar + Path.GetFileName(StorePath));
                        // Directory.Delete without recursion only removes an empty folder, which
                        // the temp folder is once its single file has moved.
                        Directory.Delete(Path.GetDirectoryName(StorePath));
                    }
                    catch (Exception)
                    {
                        // A move or delete failure stops the remaining downloads.
                        Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                        //Remove temp file
                        try
                        {
                            // Tries to remove the temp copy; failures here are ignored.
                            File.Delete(StorePath);
                        }
                        catch (Exception)
                        {
                        }

                        // Reported as a local file error.
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Files moved before this one remain in LocalPath.
                        return false;
                    }

                }
            }

            //If we get this far, everything worked
            return true;
        }

        /// <summary>
        /// Uploads the given file in parts and returns the file object
        /// </summary>
        /// <param name="FilePath"></param>
        public static FileEntryClass UploadFileSessionFiles(string FilePath, string FolderId, string Login, int PartSize)
        {
            //Set stream to null
            FileStream stream = null;
            // Name, first Base64 chunk, description and size are filled before the request.
            string Filename = "";
            string Filecontent = "";
            string Description = "";
            Int64 FileSize = 0;

            // Resource loader for the messages of this method.
            Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FileEntryClass));

            //Get folder information
            for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
            {
                // Rights are checked against the target folder like in UploadFile.
                FolderEntryClass InvestigatedFolder = (FolderEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders[i];

                //If the folder matches to the folder login
                if (FolderId.Equals(InvestigatedFolder.Id) && Login.Equals(InvestigatedFolder.Login))
                {
                    //Get the group rights the user has
                    string MemberRights = "";
                    // Group lookup by the folder's login.
                    for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                    {
                        //Get single group
                        Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                        //If the group matches to the folder login
                        if (SingleGroup.Login.Equals(Login))
                        {
                            //Search for relevant rights
                            System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                            // The last right beginning with "files" wins.
                            for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                            {
                                // Prefix test.
                                if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                {
                                    // Full right string for the "admin" test.
                                    MemberRights = ListMemberRights[RightCounter].ToString();
                                }

                            }
                        }
                    }

                    //User has no rights
                    if (InvestigatedFolder.Writeable.Equals(0) && !MemberRights.Contains("admin"))
                    {
                        //Warn user - no right for this action
                        MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Refused when the folder is not writeable and no admin files right
                        // exists.
                        return null;
                    }
                }
            }

            //Read file from file system and save it base64 coded into a string
            try
            {
                // Status text shown while the upload runs.
                Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = ResourcesLoader.GetString("Filestorage.FilesAreUploading.Text");

                //Get file stream
                stream = System.IO.File.OpenRead(FilePath);

                //Get file name
                Filename = System.IO.Path.GetFileName(FilePath);

                //Get total file size
                FileSize = stream.Length;

                //If file is smaller than part size, parts are ignored
                if (FileSize <= PartSize)
                {
                    //Close stream
                    stream.Close();
                    // Files up to PartSize bytes are closed here and handed to UploadFile, which
                    // reads the file again itself; a file of exactly PartSize takes this path.
                    stream.Dispose();

                    //Normal upload
                    return FileEntryClass.UploadFile(FilePath, FolderId, Login);
                }
                else
                {
                    //Get first part
                    byte[] FileContent = new byte[PartSize];
                    // Only the first PartSize bytes are read and encoded now; later parts are read
                    // in the loop after the server has created the session file.
                    stream.Read(FileContent, 0, PartSize);
                    // Base64 text of the first part for add_file.
                    Filecontent = Convert.ToBase64String(FileContent);

                    //Prepare progress bar
                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        // The cast applies to FileSize before dividing, e.g. 2500 bytes with
                        // PartSize 1000 gives 2 + 2 = 4 steps: one for add_file, one per further
                        // part (two here) and one after import and cleanup.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum = (int)FileSize / PartSize + 2;
                        // Starts empty.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 0;
                        // Shown before the first blocking request.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
                    }
                    else
                    {
                        // On MacOS the bar and the first status item are hidden instead of
                        // updated.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                        // Hides the status text on MacOS as well.
                        Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Visible = false;
                    }
                }

                //If folder id is not valid
                if (!FolderId.Contains("/"))
                {
                    // Any FolderId without a "/" is sent as an empty string, as in UploadFile.
                    FolderId = "";
                }

                //Get file size
                FileInfo CurrentFileInfo = new FileInfo(FilePath);

                //Don't upload files, which are 0 bytes in size
                if (CurrentFileInfo.Length.Equals(0))
                {
                    // Same zero-byte message as in UploadFile.
                    MessageBox.Show(ResourcesLoader.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Text"), ResourcesLoader.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The stream opened above is closed before leaving.
                    stream.Close();
                    // Null signals that nothing was uploaded.
                    return null;
                }
            }
            catch (Exception)
            {
                // Any exception while opening or reading the file is reported as a reading error.
                MessageBox.Show(ResourcesLoader.GetString("Filestorage.FileEntryClass.FileReadingError.Text"), ResourcesLoader.GetString("Filestorage.FileEntryClass.FileReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                //Close the file stream if it was initialized before exiting function
                try
                {
                    // stream may still be null if OpenRead failed; the surrounding try ignores the
                    // exception Close then raises.
                    stream.Close();
                }
                catch (Exception)
                {
                }

                // Null: nothing was sent.
                return null;
            }

            //Important: By default file description is requested before upload
            if (Plugin.PluginClass.AlwaysEnterFileDescriptionBeforeUpload.Equals(true) && !NewFolderForm.NoFileDescriptionEntering.Equals(true))
            {
                //Only if not handled by batch settings
                if (!EnterDescriptionForm.EnterNoFurtherDescriptionsthisUploadSession.Equals(true))
                {
                    //Ask user for description
                    EnterDescriptionForm EnterDescriptionFormInstance = new EnterDescriptionForm();
                    // The dialog is set up from the path only; this method takes no preset
                    // description.
                    EnterDescriptionFormInstance.SetForm(FilePath);
                    // Modal over the file-storage form.
                    if (EnterDescriptionFormInstance.ShowDialog(Plugin.PluginClass.FileStorageForm) == DialogResult.OK)
                    {
                        //Set description from dialog
                        Description = EnterDescriptionFormInstance.DescriptionTextBox.Text;
                    }
                    else
                    {
                        // Abort cancels the upload before any request.
                        if (EnterDescriptionFormInstance.DialogResult == DialogResult.Abort)
                        {
                            if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                            {
                                // Outside MacOS the bar is hidden and the cursor and status text
                                // are restored.
                                Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                                // Status text back to ready.
                                Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = ResourcesLoader.GetString("Filestorage.Ready.Text"); ;
                            }
                            // The stream opened above is closed before leaving.
                            stream.Close();
                            // Null, nothing was uploaded.
                            return null;
                        }
                        else
                        {
                            // Any other non-OK result uploads without a description.
                            Description = "";
                        }
                    }
                }
                else
                {
                    // Further descriptions were switched off for this upload session.
                    Description = "";
                }
            }

            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If upload fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and add_file on session files.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus has no login for session files, so only method and object.
                ParameterData[2] = new string[2][];
                // add_file here carries method, name and data, with no folder or description.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "object";
                // Session files are a separate object from the stored files.
                ParameterData[2][1][1] = "session_files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                ParameterData[3][0][1] = "add_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "name";
                // File name without path.
                ParameterData[3][1][1] = Filename;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "data";
                // Only the first part; the rest is appended below.
                ParameterData[3][2][1] = Filecontent;

                //Request function
                Application.DoEvents();
                // Wait cursor for the blocking request.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // Creates the session file with its first part.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {

                    // New session id stored before the part uploads, which read it from the
                    // configuration.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for every following append request.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        // One step for the first part.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Value + 1;
                        // Processes pending window messages so the bar repaints between blocking
                        // requests.
                        System.Windows.Forms.Application.DoEvents();
                    }


                    //If there are more parts, send them
                    Hashtable SessionFileValues = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");
                    // Id of the new session file, used for every append, the import and the final
                    // delete.
                    string SessionFileId = SessionFileValues["id"].ToString();
                    // Files up to PartSize never reach this point, since they were passed to
                    // UploadFile above.
                    if (FileSize > PartSize)
                    {
                        // Trace with 2500 bytes and PartSize 1000: Offset 1000 reads 1000 bytes,
                        // Offset 2000 reads 500, Offset 3000 is not below 2500 and the loop ends.
                        for (int Offset = PartSize; Offset < FileSize; )
                        {
                            //Get file stream
                            byte[] NewFileContent = new byte[PartSize];
                            // Seek makes the read position explicit for each part.
                            stream.Seek(Offset, SeekOrigin.Begin);
                            // Read returns how many bytes arrived, at most PartSize.
                            int ByteCount = stream.Read(NewFileContent, 0, PartSize);

                            //If needed byte count was not reached, cut array
                            if (ByteCount < PartSize)
                            {
                                //Cutt bytearray to exact length
                                byte[] OptimizedFileContent = new byte[ByteCount];
                                // Copies exactly ByteCount bytes, e.g. the last 500 of the
                                // example, so no trailing zeros are sent.
                                Array.ConstrainedCopy(NewFileContent, 0, OptimizedFileContent, 0, ByteCount);
                                // The trimmed array replaces the full-size one.
                                NewFileContent = OptimizedFileContent;

                            }

                            // Parts are appended one after another in file order.
                            if (FileEntryClass.AppendFileSessionFiles(NewFileContent, SessionFileId).Equals(false))
                            {
                                //Close stream
                                stream.Close();
                                //Hide progress bar
                                Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                                // The bare exception leads to the outer catch, which shows a
                                // connection failure and returns null.
                                throw new Exception();
                            }

                            // Advances by the part length, whatever Read returned.
                            Offset += PartSize;

                            if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                            {
                                // One step per appended part.
                                Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Value + 1;
                                // Lets the bar repaint before the next blocking request.
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }

                    //Close stream
                    stream.Close();

                    //Copy file to filestorage
                    FileEntryClass UploadedFile = CopySessionFileToFilestorage(SessionFileId, FolderId, Description, Login);

                    // Null from CopySessionFileToFilestorage means the import into the folder
                    // failed.
                    if (UploadedFile == null)
                    {
                        //Hide progress bar
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                        //Copying to the file storage failed
                        throw new Exception();
                    }

                    //Delete session file
                    System.Collections.ArrayList FileIdList = new System.Collections.ArrayList();
                    // The session file is removed once its content is in the target folder.
                    FileIdList.Add(SessionFileId);
                    // A failed delete is handled as a failed upload: the method returns null
                    // although the file has already been imported.
                    if (FileEntryClass.DeleteSessionFiles(FileIdList).Equals(false))
                    {
                        //Hide progress bar
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
                        throw new Exception();
                    }

                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        // Final step after import and cleanup.
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Value + 1;
                    }

                    //Add uploaded file to filestorage
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(UploadedFile);

                    //Insert file
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(UploadedFile, Login);
                    
                    if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                    {
                        // Status text back to ready.
                        Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = ResourcesLoader.GetString("Filestorage.Ready.Text");
                    }

                    // Cursor reset before the quota refresh.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Update quotas
                    for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; i++)
                    {
                        // Only the target login's quota entry is refreshed.
                        QuotaEntryClass SingleQuota = (QuotaEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList[i];

                        // Login match.
                        if (SingleQuota.Login.Equals(Login))
                        {
                            // Fresh quota figures from the server.
                            SingleQuota = QuotaEntryClass.GetActualQuotas(Login);
                            if (SingleQuota == null)
                            {
                                // A null quota makes the method return null after the file was
                                // already added locally.
                                return null;
                            }
                            // Old entry removed.
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.RemoveAt(i);
                            // New entry appended, so it moves to the end of QuotaList.
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Add(SingleQuota);
                        }
                    }

                    // The imported entry, already in AllFiles and the structure.
                    return UploadedFile;
                }
                //Otherwise something did not work
                else
                {
                    // Non-true result of the first request: cursor reset.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Close stream
                    stream.Close();

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Repeats from the beginning: rights check, file reading and, if the
                        // settings ask for it, the description dialog.
                        return UploadFileSessionFiles(FilePath, FolderId, Login, PartSize);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id first.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // RESUME falls back to a single-request upload through UploadFile instead
                        // of the part-wise path.
                        return FileEntryClass.UploadFile(FilePath, FolderId, Login);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Hide progress bar
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Hide progress bar
                        Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        
                    }

                    // Return result
                    return null;
                }

            }
            catch (Exception e)
            {
                //Close stream
                stream.Close();

                // An exception whose text names a ThreadAbortException gets no message; any other
                // is shown as a connection failure.
                if (!e.ToString().Contains("System.Threading.ThreadAbortException"))
                {
                    // Showing the message is itself wrapped, and its failures are ignored.
                    try
                    {
                        // Cursor back to default.
                        Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                        // Shown as a connection failure, whatever the cause.
                        MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception)
                    {

                    }
                }
                // Return result
                return null;
            }
        }

        /// <summary>
        /// Deletes the given session files
        /// </summary>
        /// <param name="SessionFileIdArrayList"></param>
        public static bool DeleteSessionFiles(ArrayList SessionFileIdArrayList)
        {
            // Created for consistency with the other methods; no message in this method uses it.
            Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FileEntryClass));

            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If delete fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Three fixed calls plus one delete_file per session file id.
                ParameterData = new string[3 + SessionFileIdArrayList.Count][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus has only method and object for session files.
                ParameterData[2] = new string[2][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "object";
                // Acts on session files, not stored files.
                ParameterData[2][1][1] = "session_files";


                //Read session files from session file id array
                for (int ArtworkCounter = 0; ArtworkCounter <= SessionFileIdArrayList.Count - 1; ArtworkCounter++)
                {
                    // Each id becomes a two-pair delete_file call, in list order.
                    ParameterData[3 + ArtworkCounter] = new string[2][];
                    ParameterData[3 + ArtworkCounter][0] = new string[2];
                    ParameterData[3 + ArtworkCounter][0][0] = "method";
                    ParameterData[3 + ArtworkCounter][0][1] = "delete_file";

                    ParameterData[3 + ArtworkCounter][1] = new string[2];
                    ParameterData[3 + ArtworkCounter][1][0] = "id";
                    // Session file id as given.
                    ParameterData[3 + ArtworkCounter][1][1] = SessionFileIdArrayList[ArtworkCounter].ToString();
                }

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for the next request.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Update Statusbar
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True: all listed session files are deleted.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor first.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        //Store new session id
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        // New session id stored before repeating.
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get result
                        return FileEntryClass.DeleteSessionFiles(SessionFileIdArrayList);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME means part of the batch was processed.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get number of processed files
                        int NumberOfProcessedFunctions = WebServiceResponseError.GetNumberOfOKCalledFunctions() - 3;

                        //Remove processed files from array
                        SessionFileIdArrayList.RemoveRange(0, NumberOfProcessedFunctions);

                        // Repeats with the ids left after RemoveRange, e.g. with five ids and five
                        // OK calls the first two are dropped and three are sent again.
                        return FileEntryClass.DeleteSessionFiles(SessionFileIdArrayList);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Reached for ERROR, FATAL and unknown results.
                    return false;
                }

            }
            catch (Exception)
            {
                // Any exception returns false without a message; UploadFileSessionFiles turns
                // false into its own failure.
                return false;
            }
        }

        /// <summary>
        /// Appends the given filecontent to the file with the given file id on server side
        /// </summary>
        /// <param name="AppendContent"></param>
        /// <param name="FileId"></param>
        /// <returns></returns>
        public static bool AppendFileSessionFiles(byte[] AppendContent, string FileId)
        {
            //If upload fails, it must be retried, so a function is needed
            try
            {
                //Get web service response for if error happens
                HandleWebWeaverWebServiceResponseClass WebServiceResponse = null;

                //Create the parameter fields
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and append_file.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[2][];
                // append_file carries method, id and data.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id, which the caller has kept up to date after every previous
                // part.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "object";
                // Session files again, with no login in set_focus.
                ParameterData[2][1][1] = "session_files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // Adds the data to the session file named by the id.
                ParameterData[3][0][1] = "append_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Session file id returned by the first add_file.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "data";
                // The chunk is Base64-encoded here; UploadFileSessionFiles passes the parts in
                // file order.
                ParameterData[3][2][1] = Convert.ToBase64String(AppendContent);

                //Request function
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // No wait cursor is set here; the caller set it already.
                WebServiceResponse = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // On success the new session id is stored and control falls to the final true.
                    string NewSessionId = (string)WebServiceResponse.GetParameterValueFromHashTable("session_id");
                    // The next append reads this id from the configuration.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                }
                //Otherwise something did not work
                else
                {
                    //Error - session id changed
                    if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // No failure result repeats the call; each only keeps the new session id
                        // and the method returns false, leaving the decision to the caller.
                        string NewSessionId = (string)WebServiceResponse.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL: session id stored, no message.
                        string NewSessionId = (string)WebServiceResponse.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR: session id stored, no message.
                        string NewSessionId = (string)WebServiceResponse.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }

                    // False for every non-true result, including RETRY, which is not handled here.
                    return false;
                }

            }
            catch (Exception)
            {
                // An exception resets the cursor, unlike the other failures of this method.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                // False with no message.
                return false;
            }

            //If we get this far, everything worked
            return true;
        }

        /// <summary>
        /// Copies the given session file to a regualr file system directory
        /// </summary>
        /// <param name="SessionFileId"></param>
        /// <param name="FolderId"></param>
        /// <param name="FileDescription"></param>
        /// <param name="Login"></param>
        public static FileEntryClass CopySessionFileToFilestorage(string SessionFileId, string FolderId, string FileDescription, string Login)
        {

            // Any exception yields null without a message.
            try
            {
                //Get web service response for if error happens
                HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

                //Create the parameter fields
                string[][][] ParameterData = null;
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // import_session_file carries method, id, folder_id and description.
                ParameterData[3] = new string[4][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login of the target storage.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files, because the session file is imported into them.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // Copies the session file into a folder of the stored files.
                ParameterData[3][0][1] = "import_session_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Session file id from add_file.
                ParameterData[3][1][1] = SessionFileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "folder_id";
                // Target folder, already emptied by the caller if it held no "/".
                ParameterData[3][2][1] = FolderId;

                ParameterData[3][3] = new string[2];
                ParameterData[3][3][0] = "description";
                // Description as entered by the caller's dialog, possibly empty.
                ParameterData[3][3][1] = FileDescription;

                //Request function
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // One blocking request, with no cursor change here.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for the caller's following delete request.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get file
                    Hashtable FileValues = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");

                    //Create file object from return data
                    FileEntryClass ReturnFile = new FileEntryClass();
                    // Name, id, size and description come from the returned file table.
                    ReturnFile.FileName = FileValues["name"].ToString();
                    ReturnFile.Id = FileValues["id"].ToString();
                    ReturnFile.FileSize = Convert.ToInt64(FileValues["size"].ToString());
                    ReturnFile.Description = FileValues["description"].ToString();
                    // Readable and Writeable are set to 1, read by the rights checks as granted.
                    ReturnFile.Readable = 1;
                    ReturnFile.Writeable = 1;
                    ReturnFile.CreationUser = new UserEntryClass();
                    // Creator details from the signed-in user.
                    ReturnFile.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    ReturnFile.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    ReturnFile.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    // Login together with Id identifies the entry.
                    ReturnFile.Login = Login;
                    // Built after Login and Id are set, since CreateInternenalLink needs both.
                    ReturnFile.InternalLink = ReturnFile.CreateInternenalLink();

                    // Epoch base for the answer's "date".
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // Seconds since the epoch from the answer.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    // E.g. 60 seconds gives one minute past the epoch.
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // Creation date from the server's timestamp.
                    ReturnFile.CreationUser.Date = CalculateDateTime;

                    // Modifier set to the uploader with the same date.
                    ReturnFile.ModifiedUser = new UserEntryClass();
                    ReturnFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    ReturnFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    ReturnFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    ReturnFile.ModifiedUser.Date = CalculateDateTime;

                    // Not added to AllFiles here; UploadFileSessionFiles does that after deleting
                    // the session file.
                    return ReturnFile;
                }
                //Otherwise something did not work
                else
                {
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME: session id stored, no repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL: session id stored, no message.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR: session id stored, no message.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    }
                    // Null for every non-true result, including RETRY.
                    return null;
                }

            }
            catch (Exception)
            {
                // Null also when building or parsing fails.
                return null;
            }
        }

        /// <summary>
        /// Downloads a part of the given file starting at the given offset
        /// </summary>
        /// <param name="FileId"></param>
        /// <returns></returns>
        private static byte[] AppendLocalFile(string FileId, string Login, Int32 Offset)
        {

            //Get web service response for if error happens
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //If download fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and get_file with offset and
                // limit.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // get_file carries method, id, offset and limit.
                ParameterData[3] = new string[4][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id, updated by the previous part request.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "object";
                // Stored files, the same focus as the first part request.
                ParameterData[2][1][1] = "files";

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "login";
                // Same login as the first request of the download.
                ParameterData[2][2][1] = Login;

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // Fetches one slice of the file.
                ParameterData[3][0][1] = "get_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // File id as given.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "offset";
                // An Int32 offset; the caller converts its long offset, and Convert.ToInt32 throws
                // past Int32.MaxValue.
                ParameterData[3][2][1] = Offset.ToString();

                ParameterData[3][3] = new string[2];
                ParameterData[3][3][0] = "limit";
                // The limit is Plugin.PluginClass.DownloadPartSize, not the PartSize of the
                // calling DownloadFile, whose offsets advance by PartSize; the two must be equal
                // for the slices to line up, as they are when called from the methods shown here.
                ParameterData[3][3][1] = Plugin.PluginClass.DownloadPartSize.ToString();

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // Sets the wait cursor; the caller resets it.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // One blocking request per slice.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Store new session id
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // New session id stored before the next slice request.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get file
                    Hashtable FileValues = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");

                    #region Download and save file in buffer

                    //Get file name
                    string FileName = FileValues["name"].ToString();

                    //Get file size
                    Int64 FileSize = Convert.ToInt64(FileValues["size"].ToString());

                    //Get content as byte array
                    string DownloadedBase64String = FileValues["data"].ToString();

                    //Convert the string to bytearray
                    byte[] DownloadedFileContent = Convert.FromBase64String(DownloadedBase64String);

                    //Return file content
                    return DownloadedFileContent;

                    #endregion
                }
                //Otherwise something did not work
                else
                {
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the new session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // And repeats the same slice at the same offset.
                        return FileEntryClass.AppendLocalFile(FileId, Login, Offset);
                    }
                    // FATAL: session id stored, no message.
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR: session id stored, no message.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                    }
                    // Null for FATAL, ERROR, RETRY and unknown results; the caller turns null into
                    // an exception.
                    return null;
                }
            }
            catch (Exception)
            {
                // Null for any exception, e.g. invalid Base64.
                return null;
            }
        }

        /// <summary>
        /// Creates a name for a temp path where the file will be stored, before opening it
        /// </summary>
        /// <param name="FileId"></param>
        public static string CreateLocalTempPath(string FileId, string CurrentLogin)
        {
            // Stays empty when no entry matches.
            string Filename = "";
            // Finds the entry by id and login.
            for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; i++)
            {
                // Entry under inspection.
                FileEntryClass SingleFile = (FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[i];
                // Same Id-and-Login match.
                if (FileId.Equals(SingleFile.Id) && SingleFile.Login.Equals(CurrentLogin))
                {
                    // The first match is used.
                    Filename = SingleFile.FileName;
                    // Stops at the first match, unlike the scans that keep the last.
                    break;
                }
            }
            // Without a local entry no path can be built.
            if (!Filename.Equals(""))
            {
                //Adds a random path component to avoid naming conflicts with existing files
                System.Random RandomValueGenerator = new Random((int)DateTime.Now.Ticks);
                // Number from 0 to 9999 under MainForm.TempPath; this method neither checks
                // whether that folder exists nor creates it.
                var NewTempPath = MainForm.TempPath
                              + System
                                  .IO
                                  .Path
                                  .DirectorySeparatorChar
                              + RandomValueGenerator.Next(0, 10000);
                // Collapses a doubled backslash, e.g. "C:\Temp\\42" becomes "C:\Temp\42".
                NewTempPath = NewTempPath.Replace("\\\\", "\\");

                // E.g. TempPath\42\report.pdf, using the stored name without cleaning.
                return NewTempPath + System.IO.Path.DirectorySeparatorChar + Filename;
            }
            else
            {
                // Empty when the file is not in AllFiles for that login.
                return "";
            }
        }

        /// <summary>
        /// Creates a file with zero null bytes at the given path
        /// </summary>
        /// <param name="LocalPath"></param>
        public static bool CreateLocalNullByteFile(string LocalPath)
        {
            // Any exception gives false.
            try
            {
                // Creates all missing folders of the path's directory.
                Directory.CreateDirectory(Path.GetDirectoryName(LocalPath));
                // File.Create makes an empty file and truncates an existing one to zero length.
                FileStream CreationFileStream = File.Create(LocalPath);
                // Closed at once so the file is not left open.
                CreationFileStream.Close();
                // True: the empty file exists.
                return true;
            }
            catch (Exception)
            {
                // False on any failure, e.g. a path whose folder cannot be created.
                return false;
            }
        }

        /// <summary>
        /// Downloads the given file and stores it at the given path
        /// </summary>
        /// <param name="FileId"></param>
        /// <param name="Login"></param>
        /// <param name="LocalFilePath"></param>
        /// <returns></returns>
        public static bool DownloadAndSaveFile(string FileId, string Login, string LocalFilePath)
        {
            //Load resources
            WebweaverResourcesClass ResourcesLoader = new WebweaverResourcesClass(typeof(FileEntryClass));

            //Get checked files and check rights
            ArrayList AllCheckedElements = new ArrayList();
            // Checks the entry with this id and login.
            for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
            {
                // Entry under inspection.
                FileEntryClass SingleFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                // Same Id-and-Login match.
                if (SingleFile.Id.Equals(FileId.ToString()) && SingleFile.Login.Equals(Login))
                {
                    // Only entries whose Readable is 0 need a group right.
                    if (SingleFile.Readable.Equals(0))
                    {
                        //If file is this user's property, there are readable rights, but the user is not owner
                        //Get the group rights the user has
                        string MemberRights = "";
                        // Group lookup by the file's login.
                        for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
                        {
                            //Get single group
                            Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                            //If the group matches to the folder login
                            if (SingleGroup.Login.Equals(Login))
                            {
                                //Search for relevant rights
                                System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                                // The last right beginning with "files" wins.
                                for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                                {
                                    // Prefix test.
                                    if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                                    {
                                        // Full right string for the "admin" test.
                                        MemberRights = ListMemberRights[RightCounter].ToString();
                                    }

                                }
                            }
                        }

                        //User does not have rights
                        if (!MemberRights.Contains("admin"))
                        {
                            //Warn user - no right for this action
                            MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Text"), ResourcesLoader.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Refused without any download.
                            return false;
                        }
                    }
                }
            }

            //Download files
            //Download all
            Int64 FilePartSize = Plugin.PluginClass.DownloadPartSize;
            // Part-wise download from offset 0 with the configured part size into a temp folder.
            string StorePath = DownloadFile(FileId, Login, 0, FilePartSize);

            //If download was successful
            bool Success;
            // An empty path means DownloadFile failed and already reported it.
            if (!StorePath.Equals(""))
            {
                //Move the file to the requested path and delete the temp containing folder
                try
                {
                    // An existing target is deleted first because File.Move throws when the
                    // destination exists.
                    if (File.Exists(LocalFilePath))
                    {
                        // Removes the old file at the target path.
                        File.Delete(LocalFilePath);
                    }

                    // Moves the downloaded file to the exact requested path, whatever its
                    // downloaded name.
                    File.Move(StorePath, LocalFilePath);
                    // Removes the then-empty temp folder.
                    Directory.Delete(Path.GetDirectoryName(StorePath));
                    // True once the file is in place.
                    Success = true;
                }
                catch (Exception)
                {
                    // A move failure resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    //Remove temp file
                    try
                    {
                        // Tries to remove the temp copy; failures are ignored.
                        File.Delete(StorePath);
                    }
                    catch (Exception)
                    {
                    }

                    // Reported as a local file error.
                    MessageBox.Show(ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), ResourcesLoader.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // False: the file is not at the target path.
                    Success = false;
                }
            }
            else
            {
                //Remove downloaded file
                if (File.Exists(LocalFilePath))
                {
                    // When the download failed, an existing file at LocalFilePath is deleted as
                    // well.
                    File.Delete(LocalFilePath);
                }

                // Failure value.
                return false;
            }

            // Result of the move branch.
            return Success;
        }

        /// <summary>
        /// Change file notification logins of this file. Only the owner can do this.
        /// </summary>
        /// <param name="NewNotificationLogin"></param>
        public static bool AddFileNotificationLogin(string CurrentLogin, string FileId, string NewNotificationLogin)
        {
            //Get web service response
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            // No local rights check is made before this request.
            try
            {
                #region Get files from server

                //Start session
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and set_file.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // set_file carries method, id and the login to add.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login owning the file.
                ParameterData[2][1][1] = CurrentLogin;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // set_file with a notification pair changes only the notification list.
                ParameterData[3][0][1] = "set_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Id of the file.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "download_notification_add_login";
                // Login to be notified about downloads.
                ParameterData[3][2][1] = NewNotificationLogin;

                //Request web services
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Change the notification logins locally
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // New session id stored before the local update.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    // The changed file as the server returns it.
                    Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");

                    //As the file returned is the file itself, get the data directly
                    NotificationUserClass NewNotificationFile = new NotificationUserClass();
                    // download_notification holds a users list; each user is a table with login,
                    // name_hr and type.
                    Hashtable DownloadNotificationInformation = (Hashtable)SingleFile["download_notification"];
                    // Users now on the server's list.
                    ArrayList ListedUsers = (ArrayList)DownloadNotificationInformation["users"];
                    // Looks for the login that was just added.
                    for (int UserCounter = 0; UserCounter <= ListedUsers.Count - 1; UserCounter++)
                    {
                        // User table under inspection.
                        Hashtable User = (Hashtable)ListedUsers[UserCounter];
                        // Exact, case-sensitive comparison.
                        if (User["login"].ToString().Equals(NewNotificationLogin))
                        {
                            // Takes over login, readable name and type of that user.
                            NewNotificationFile.Login = NewNotificationLogin;
                            NewNotificationFile.FullName = User["name_hr"].ToString();
                            // type is parsed as an integer role.
                            NewNotificationFile.Role = Convert.ToInt32(User["type"].ToString());

                        }
                    }

                    //No user found
                    if (NewNotificationFile.Login.Equals(""))
                    {
                        // Relies on NotificationUserClass starting with an empty Login; if the
                        // added login is missing from the returned users, nothing changes locally
                        // and false is returned although the server accepted the call.
                        return false;
                    }

                    //Get file and change notification logins
                    FileEntryClass ChangedFile = null;
                    // Keeps the last matching entry and takes it out of AllFiles.
                    for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
                    {
                        // Entry under inspection.
                        FileEntryClass InvestigatedFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                        // Same Id-and-Login match.
                        if (InvestigatedFile.Id.Equals(FileId) && InvestigatedFile.Login.Equals(CurrentLogin))
                        {
                            // Taken out so it can be re-added changed.
                            Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(InvestigatedFile);
                            // Reference to the entry being changed.
                            ChangedFile = InvestigatedFile;
                        }
                    }
                    // Removed from the structure before the change.
                    Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(FileId, CurrentLogin);

                    // Epoch base for the answer's timestamp.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // Seconds since the epoch.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    // E.g. 120 seconds gives two minutes past the epoch.
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // ModifiedUser is changed in place.
                    ChangedFile.ModifiedUser.Date = CalculateDateTime;
                    // The signed-in user becomes the modifier.
                    ChangedFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    ChangedFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    ChangedFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;

                    // Appends the user to the entry's list; a login already present ends up listed
                    // twice locally.
                    ChangedFile.DownloadNotificationsList.Add(NewNotificationFile);

                    // Re-added to the flat list.
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(ChangedFile);
                    // Re-inserted into the structure.
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(ChangedFile, CurrentLogin);

                    // Cursor reset.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True: server and local lists agree.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get function result
                        return FileEntryClass.AddFileNotificationLogin(CurrentLogin, FileId, NewNotificationLogin);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // And, unlike ChangeFileDescription, repeats the call.
                        return FileEntryClass.AddFileNotificationLogin(CurrentLogin, FileId, NewNotificationLogin);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached for ERROR, FATAL and unknown results.
                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                // Exceptions end here, including a null entry when no local file matched.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // The resource loader here is built with FolderEntryClass rather than
                // FileEntryClass.
                Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FolderEntryClass));
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False: no local change.
                return false;
            }
        }

        /// <summary>
        /// Delete file notification logins of this file. Only the owner can do this.
        /// </summary>
        /// <param name="DeleteNotificationLogin"></param>
        public static bool DeleteFileNotificationLogin(string CurrentLogin, string FileId, string DeleteNotificationLogin)
        {
            //Get web service response
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            // No local rights check before this request.
            try
            {
                #region Get files from server

                //Start session
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and set_file.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // set_file carries method, id and the login to remove.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login owning the file.
                ParameterData[2][1][1] = CurrentLogin;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // set_file with a notification pair.
                ParameterData[3][0][1] = "set_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Id of the file.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "download_notification_delete_login";
                // Login to remove from the notification list.
                ParameterData[3][2][1] = DeleteNotificationLogin;

                //Request web services
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));


                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Change the notification logins locally
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // New session id stored first.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get file and change notification logins
                    FileEntryClass ChangedFile = null;
                    // Keeps the last matching entry and removes it from AllFiles.
                    for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
                    {
                        // Entry under inspection.
                        FileEntryClass InvestigatedFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                        // Same Id-and-Login match.
                        if (InvestigatedFile.Id.Equals(FileId) && InvestigatedFile.Login.Equals(CurrentLogin))
                        {
                            // Taken out so it can be re-added.
                            Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(InvestigatedFile);
                            // Reference to the entry being changed.
                            ChangedFile = InvestigatedFile;
                        }
                    }
                    // Removed from the structure before the change.
                    Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(ChangedFile.Id, CurrentLogin);

                    // Epoch base.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // Seconds since the epoch from the answer.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    // E.g. 10 seconds gives ten seconds past the epoch.
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // ModifiedUser changed in place.
                    ChangedFile.ModifiedUser.Date = CalculateDateTime;
                    // The signed-in user becomes the modifier.
                    ChangedFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    ChangedFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    ChangedFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;

                    Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");
                    // Walks the entry's notification users by index.
                    for (int UserCounter = 0; UserCounter <= ChangedFile.DownloadNotificationsList.Count - 1; UserCounter++)
                    {
                        // User under inspection.
                        NotificationUserClass NotificationUser = ((NotificationUserClass)ChangedFile.DownloadNotificationsList[UserCounter]);
                        // Exact, case-sensitive login comparison.
                        if (NotificationUser.Login.Equals(DeleteNotificationLogin))
                        {
                            // Removes that user from the local list.
                            ChangedFile.DownloadNotificationsList.Remove(NotificationUser);
                        }
                    }

                    // Re-added to the flat list.
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(ChangedFile);
                    // Re-inserted into the structure.
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(ChangedFile, CurrentLogin);

                    // Cursor reset.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True: the removal is reflected locally.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get function result
                        return FileEntryClass.DeleteFileNotificationLogin(CurrentLogin, FileId, DeleteNotificationLogin);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // And repeats the call.
                        return FileEntryClass.DeleteFileNotificationLogin(CurrentLogin, FileId, DeleteNotificationLogin);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached for ERROR, FATAL and unknown results.
                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                // Exceptions end here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // The resource loader is built with FolderEntryClass here as well.
                Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FolderEntryClass));
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False: no local change.
                return false;
            }
        }

        /// <summary>
        /// Change file notification for the owner of this file
        /// </summary>
        /// <param name="NotificationValue"></param>
        public static bool ChangeFileNotification(string FileId, string CurrentLogin, bool NotificationValue)
        {
            //Get web service response
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            // No local rights check before this request.
            try
            {

                #region Get files from server

                //Start session
                string[][][] ParameterData = null;
                // Four calls: set_session, set_options, set_focus and set_file.
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // set_file carries method, id and the owner flag.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login owning the file.
                ParameterData[2][1][1] = CurrentLogin;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // set_file with the owner-notification pair.
                ParameterData[3][0][1] = "set_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Id of the file.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "download_notification_me";
                // The flag is sent as "1" for true and "0" for false.
                if (NotificationValue.Equals(true))
                {
                    // On.
                    ParameterData[3][2][1] = "1";
                }
                else
                {
                    // Off.
                    ParameterData[3][2][1] = "0";
                }

                //Request web services
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));


                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Change the owner notification locally
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // New session id stored first.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get file and change notification logins
                    FileEntryClass ChangedFile = null;
                    // Keeps the last matching entry and removes it from AllFiles.
                    for (int FileCounter = 0; FileCounter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; FileCounter++)
                    {
                        // Entry under inspection.
                        FileEntryClass InvestigatedFile = ((FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[FileCounter]);
                        // Same Id-and-Login match.
                        if (InvestigatedFile.Id.Equals(FileId) && InvestigatedFile.Login.Equals(CurrentLogin))
                        {
                            // Taken out to be re-added.
                            Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(InvestigatedFile);
                            // Reference to the entry being changed.
                            ChangedFile = InvestigatedFile;
                        }
                    }
                    // Removed from the structure before the change.
                    Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(ChangedFile.Id, CurrentLogin);

                    // Epoch base.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // Seconds since the epoch.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    // E.g. 5 seconds gives five seconds past the epoch.
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // ModifiedUser changed in place.
                    ChangedFile.ModifiedUser.Date = CalculateDateTime;
                    // The signed-in user becomes the modifier.
                    ChangedFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    ChangedFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    ChangedFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;

                    // The int field mirrors the flag that was sent: 1 for true, 0 for false.
                    if (NotificationValue.Equals(true))
                    {
                        // On.
                        ChangedFile.OwnerDownloadNotification = 1;
                    }
                    else
                    {
                        // Off.
                        ChangedFile.OwnerDownloadNotification = 0;
                    }

                    // Re-added to the flat list.
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(ChangedFile);
                    // Re-inserted into the structure.
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(ChangedFile, CurrentLogin);

                    // Cursor reset.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True: the flag is reflected locally.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get function result
                        return FileEntryClass.ChangeFileNotification(FileId, CurrentLogin, NotificationValue);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // And repeats the call.
                        return FileEntryClass.ChangeFileNotification(FileId, CurrentLogin, NotificationValue);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Reached for ERROR, FATAL and unknown results.
                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                // Exceptions end here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // Resource loader built with FolderEntryClass.
                Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FolderEntryClass));
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False: no local change.
                return false;
            }
        }

        /// <summary>
        /// Moves the given file from one path to another
        /// </summary>
        /// <param name="NewLogin"></param>
        /// <param name="NewFolderId"></param>
        /// <returns></returns>
        public static bool MoveFileDirectly(string CurrentLogin, string FileId, string NewLogin, string NewFolderId)
        {

            // Stays null when no local entry matches.
            FileEntryClass FileToMove = null;
            // Resource loader for this method's messages.
            Webweaver.WebweaverResourcesClass ResourcesLoader = new Webweaver.WebweaverResourcesClass(typeof(FileEntryClass));
            // Filled by the request below.
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;


            //Get the file to move
            for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; i++)
            {
                // Entry under inspection; the last match is kept.
                FileEntryClass InvestigatedFile = (FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[i];
                // Same Id-and-Login match with the current login.
                if (InvestigatedFile.Id.Equals(FileId) && InvestigatedFile.Login.Equals(CurrentLogin))
                {
                    // Reference to the entry that will be moved.
                    FileToMove = InvestigatedFile;
                }
            }

            //Get file target folder rights
            string MemberRights = "";
            // Rights come from the groups of CurrentLogin, the source login, not from the target
            // folder.
            for (int GroupCounter = 0; GroupCounter <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; GroupCounter++)
            {
                //Get single group
                Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[GroupCounter];

                //If the group matches to the folder login
                if (SingleGroup.Login.Equals(CurrentLogin))
                {
                    //Search for relevant rights
                    System.Collections.ArrayList ListMemberRights = SingleGroup.MemberRights;
                    // The last right beginning with "files" wins.
                    for (int RightCounter = 0; RightCounter <= ListMemberRights.Count - 1; RightCounter++)
                    {
                        // Prefix test.
                        if (ListMemberRights[RightCounter].ToString().StartsWith("files"))
                        {
                            // Full right string for the "admin" test.
                            MemberRights = ListMemberRights[RightCounter].ToString();
                        }
                    }
                }
            }

            //If the files are not writeable, warn and exit function
            if (!MemberRights.Contains("admin"))
            {
                //Warn user
                MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileDeletetion.Text"), ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // A "files" right containing "admin" is required here, while MoveFilesDirectly
                // refuses only a right that is exactly "files".
                return false;
            }

            //If moving fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // set_file carries method, id and folder_id.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Source login.
                ParameterData[2][1][1] = CurrentLogin;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // set_file with folder_id moves the file.
                ParameterData[3][0][1] = "set_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Id before the move.
                ParameterData[3][1][1] = FileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "folder_id";
                // Target folder; NewLogin is not sent and is only passed on when the call repeats.
                ParameterData[3][2][1] = NewFolderId;

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored first.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for later requests.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Remove file from file structure
                    Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(FileToMove.Id, CurrentLogin);

                    // Epoch base.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // Seconds since the epoch.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    // E.g. 7200 seconds gives two hours past the epoch.
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // ModifiedUser changed in place.
                    FileToMove.ModifiedUser.Date = CalculateDateTime;
                    // The signed-in user becomes the modifier.
                    FileToMove.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    FileToMove.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    FileToMove.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;

                    // The moved file as returned by the server.
                    Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");
                    // The id comes from the server's answer, since ids here include the folder
                    // part, as ChangeFileName shows.
                    FileToMove.Id = SingleFile["id"].ToString();

                    //Insert file info at new position
                    Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(FileToMove);
                    // Inserted under CurrentLogin, not NewLogin.
                    Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(FileToMove, CurrentLogin);

                    // Cursor reset.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True: moved on the server and locally.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get result
                        return MoveFileDirectly(CurrentLogin, FileId, NewLogin, NewFolderId);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get result
                        return MoveFileDirectly(CurrentLogin, FileId, NewLogin, NewFolderId);
                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached for ERROR, FATAL and unknown results.
                    return false;
                }
            }
            catch (Exception)
            {
                // Exceptions end here, including a null FileToMove when no entry matched.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False: no local change recorded.
                return false;
            }
        }

        /// <summary>
        /// Moves the given files from one path to another
        /// </summary>
        /// <param name="FileIdList"></param>
        /// <param name="NewFolderId"></param>
        /// <returns></returns>
        public static bool MoveFilesDirectly(string CurrentLogin, ArrayList FileIdList, string NewFolderId)
        {

            //Load resources
            WebweaverResourcesClass ResourcesLoader = new WebweaverResourcesClass(typeof(FileEntryClass));

            //Get web service response
            HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

            //Get file rights of folder that is the target
            string MemberRights = "";
            // For the signed-in user's own login the base rights from the shared configuration are
            // read.
            if (CurrentLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
            {
                // UserBaseRights of the signed-in user.
                System.Collections.ArrayList RelevantRights = Webweaver.MainForm.WebweaverConfiguration.UserBaseRights;
                // The last right beginning with "files" wins.
                for (int RightCounter = 0; RightCounter <= RelevantRights.Count - 1; RightCounter++)
                {
                    // Prefix test.
                    if (RelevantRights[RightCounter].ToString().StartsWith("files"))
                    {
                        // Full right string for the exact comparison below.
                        MemberRights = RelevantRights[RightCounter].ToString();
                    }
                }
            }
            else
            {
                // For other logins the matching group's MemberRights are read.
                for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
                {
                    // Group under inspection.
                    Webweaver.MemberOfInstitutionEntryClass SingleGroup = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];

                    //If the group matches to the folder login
                    if (SingleGroup.Login.Equals(CurrentLogin))
                    {
                        // Member rights in that group.
                        System.Collections.ArrayList RelevantRights = SingleGroup.MemberRights;
                        // The last right beginning with "files" wins.
                        for (int RightCounter = 0; RightCounter <= RelevantRights.Count - 1; RightCounter++)
                        {
                            // Prefix test.
                            if (RelevantRights[RightCounter].ToString().StartsWith("files"))
                            {
                                // Full right string.
                                MemberRights = RelevantRights[RightCounter].ToString();
                            }
                        }
                    }
                }
            }

            //If the given files are not writeable, warn and exit function
            if (MemberRights.Equals("files"))
            {
                //Warn user
                MessageBox.Show(ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileDeletetion.Text"), ResourcesLoader.GetString("Filestorage.NoWriteableRightForFileDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Refused only when the right is exactly "files"; an empty result, meaning no
                // right found, lets the move go ahead.
                return false;
            }

            //If moving fails, it must be retried, so a function is needed
            try
            {
                //Create the parameter fields
                string[][][] ParameterData = null;
                // Three fixed calls plus one set_file per id, e.g. two ids give five rows.
                ParameterData = new string[3 + FileIdList.Count][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus with method, login and object.
                ParameterData[2] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Source login.
                ParameterData[2][1][1] = CurrentLogin;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files.
                ParameterData[2][2][1] = "files";

                //Read files from file id array
                for (int FileCounter = 0; FileCounter <= FileIdList.Count - 1; FileCounter++)
                {
                    // Each id becomes a three-pair set_file call: method, id and folder_id.
                    ParameterData[3 + FileCounter] = new string[3][];
                    ParameterData[3 + FileCounter][0] = new string[2];
                    ParameterData[3 + FileCounter][0][0] = "method";
                    ParameterData[3 + FileCounter][0][1] = "set_file";

                    ParameterData[3 + FileCounter][1] = new string[2];
                    ParameterData[3 + FileCounter][1][0] = "id";
                    // Id before the move.
                    ParameterData[3 + FileCounter][1][1] = FileIdList[FileCounter].ToString();

                    ParameterData[3 + FileCounter][2] = new string[2];
                    ParameterData[3 + FileCounter][2][0] = "folder_id";
                    // Every file goes to the same target folder.
                    ParameterData[3 + FileCounter][2][1] = NewFolderId;
                }

                //Request function
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                // One blocking request moves all files.
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // Wrapped for name-based access.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored first.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for later requests.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    // Epoch base used for each moved file's new date.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                    //Get number of processed files
                    int NumberOfProcessedFunctions = WebServiceResponseError.GetNumberOfOKCalledFunctions();
                    // FileOffset pairs each returned file with FileIdList by position, so the
                    // results must come back in request order.
                    int FileOffset = 0;

                    //Update the moved files
                    string ReturnParameterName = "file";
                    // Results are read as "file", then "file_0", "file_1" and so on, one name per
                    // pass.
                    for (int ParameterResultCounter = 0; ParameterResultCounter <= WebServiceResponseError.GetNumberOfReturnedParameters() - 1; ParameterResultCounter++)
                    {
                        // A missing or unexpected result is skipped by the empty catch.
                        try
                        {
                            // Only Hashtable values count as moved files.
                            if (WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                //If parameter is a moved file
                                Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName);
                                // The file's new id from the server.
                                string FileId = SingleFile["id"].ToString();
                                FileEntryClass ChangedFile = null;
                                // Finds the local entry of the id at position FileOffset; the last
                                // match is kept.
                                for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; i++)
                                {
                                    // Entry under inspection.
                                    FileEntryClass InvestigatedFile = (FileEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[i];
                                    // Matched by the old id and the current login.
                                    if (InvestigatedFile.Id.Equals(FileIdList[FileOffset].ToString()) && InvestigatedFile.Login.Equals(CurrentLogin))
                                    {
                                        // Reference to the entry being moved.
                                        ChangedFile = InvestigatedFile;
                                    }
                                }

                                // If nothing matched, ChangedFile is null: ArrayList.Remove(null)
                                // does nothing, the next line throws, the empty catch skips this
                                // result and FileOffset is not advanced.
                                Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(ChangedFile);
                                //Remove file from file structure
                                Plugin.PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(ChangedFile.Id, CurrentLogin);

                                // The shared "date" of the answer applies to every moved file.
                                double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                                // E.g. 30 seconds gives thirty seconds past the epoch.
                                ChangedFile.ModifiedUser.Date = CalculateDateTime.AddSeconds(SecondsSince1970);
                                // The signed-in user becomes the modifier.
                                ChangedFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                                ChangedFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                                ChangedFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;

                                // The old id was used for removal from the structure, so only now
                                // is it replaced.
                                ChangedFile.Id = FileId;
                                // The link embeds the id, so it is rebuilt.
                                ChangedFile.InternalLink = ChangedFile.CreateInternenalLink();

                                // Re-added to the flat list.
                                Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Add(ChangedFile);
                                // Re-inserted under the new id.
                                Plugin.PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(ChangedFile, CurrentLogin);

                                // Moves on to the next requested id.
                                FileOffset++;
                            }
                        }
                        catch (Exception)
                        {
                        }

                        //Get next return parameter
                        ReturnParameterName = "file_" + ParameterResultCounter.ToString();
                    }

                    // Cursor reset.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                    // True even when some results were skipped.
                    return true;
                }
                //Otherwise something did not work
                else
                {
                    // Any non-true result resets the cursor.
                    Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        //Get result
                        return MoveFilesDirectly(CurrentLogin, FileIdList, NewFolderId);
                    }
                    //Error - session id changed
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // And repeats the whole batch with the same list.
                        return MoveFilesDirectly(CurrentLogin, FileIdList, NewFolderId);

                    }
                    //General error
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //There was a fatal error on server side
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL is handled like ERROR.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Reached for ERROR, FATAL and unknown results.
                    return false;
                }

            }
            catch (Exception)
            {
                // Exceptions while building or sending end here.
                Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
                // Shown as a connection failure.
                MessageBox.Show(ResourcesLoader.GetString("Admin.ConnectionFailure.Text"), ResourcesLoader.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False: the move is not reflected locally.
                return false;
            }
        }

        /// <summary>
        /// Returns a name of the same length in which every character that is invalid in file names
        /// on this platform, or above code 255, is replaced by InvalidFileCharReplace.
        /// </summary>
        public static string RemoveSpecialCharactersFromFileName(string FileName)
        {
            //Remove all invalid path characters, which are not allowed in Windows
            char[] RestrictedCharacters = System.IO.Path.GetInvalidFileNameChars();
            // The invalid set depends on the running platform; "/" is in it on Windows and on
            // Unix-like systems.
            for (int i = 0; i <= RestrictedCharacters.Length - 1; i++)
            {
                // Replace swaps every occurrence at once, e.g. "a/b/c.txt" becomes "a_b_c.txt".
                FileName = FileName.Replace(RestrictedCharacters[i], FileEntryClass.InvalidFileCharReplace);
            }

            //Remove all characters, which are not allowed characters
            //This allows file names containing asian characters to be downloaded by MacOS and Linux
            for (int i = 0; i <= FileName.Length - 1; i++)
            {
                // Characters above code 255 are replaced too, so only Latin-1 characters remain,
                // e.g. a name written in CJK characters before ".txt" becomes underscores followed
                // by ".txt".
                if (FileName[i] > 255)
                {
                    // Each character is replaced by one character, so the length and the loop
                    // index stay valid.
                    FileName = FileName.Replace(FileName[i], FileEntryClass.InvalidFileCharReplace);
                }

            }
            // The cleaned name.
            return FileName;
        }

        /// <summary>
        /// Export FileIds to SessionFiles
        /// </summary>
        /// <param name="FileIdList"></param>
        /// <param name="Login"></param>
        /// <returns></returns>
        public static ArrayList ExportFilesToSessionFiles(ArrayList FileIdList, string Login)
        {
            //List of exported files
            ArrayList ExportedFilesList = new ArrayList();
            // Every path returns the list, empty or partially filled, so failures never throw to
            // the caller.
            try
            {
                //Get web service response for if error happens
                HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

                //Create the parameter fields
                string[][][] ParameterData = null;
                // Three fixed calls plus one export_session_file per id.
                ParameterData = new string[3 + FileIdList.Count][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // With an empty list the array has only three slots, so this assignment throws and
                // the catch returns the empty list; otherwise the loop below replaces this slot.
                ParameterData[3] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login owning the files.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files, the source of the export.
                ParameterData[2][2][1] = "files";

                //Read files from file id array
                for (int FolderCounter = 0; FolderCounter <= FileIdList.Count - 1; FolderCounter++)
                {
                    // Each id becomes a two-pair export_session_file call.
                    ParameterData[3 + FolderCounter] = new string[2][];
                    ParameterData[3 + FolderCounter][0] = new string[2];
                    ParameterData[3 + FolderCounter][0][0] = "method";
                    ParameterData[3 + FolderCounter][0][1] = "export_session_file";

                    ParameterData[3 + FolderCounter][1] = new string[2];
                    ParameterData[3 + FolderCounter][1][0] = "id";
                    // Stored file id to export.
                    ParameterData[3 + FolderCounter][1][1] = FileIdList[FolderCounter].ToString();
                }

                //Request function
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // One blocking request.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored first.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for the caller's next request.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get number of processed files
                    int NumberOfProcessedFunctions = WebServiceResponseError.GetNumberOfOKCalledFunctions();
                    // Counts the exported files found.
                    int FileOffset = 0;

                    //Get exported files
                    string ReturnParameterName = "file";
                    // Results are read as "file", then "file_0", "file_1" and so on.
                    for (int ParameterResultCounter = 0; ParameterResultCounter <= WebServiceResponseError.GetNumberOfReturnedParameters() - 1; ParameterResultCounter++)
                    {
                        try
                        {
                            // Only Hashtable values count as exported files.
                            if (WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                //If parameter is a new file
                                Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName);

                                //Store exported file in list
                                ExportedFilesList.Add(SingleFile["id"].ToString());

                                // Counts the exported file.
                                FileOffset++;
                            }
                        }
                        catch (Exception)
                        {
                        }

                        //Get next return parameter
                        ReturnParameterName = "file_" + ParameterResultCounter.ToString();
                    }

                    // Ids of the new session files in result order.
                    return ExportedFilesList;
                }
                //Otherwise something did not work
                else
                {
                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // Repeats with the same list.
                        return FileEntryClass.ExportFilesToSessionFiles(FileIdList, Login);

                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // And repeats with the same full list.
                        return FileEntryClass.ExportFilesToSessionFiles(FileIdList, Login);
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR is handled like FATAL.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // An empty list after ERROR, FATAL or unknown results.
                    return ExportedFilesList;
                }
            }
            catch (Exception)
            {
                // Whatever was collected before the exception; here still empty, since filling
                // only happens just before the success return.
                return ExportedFilesList;
            }
        }

        /// <summary>
        /// Exports a files login, filename, filesize, id,  from a Filestorage file to a SessionFiles file and returns the new Id of the SessionFile
        /// </summary>
        /// <param name="FileId"></param>
        /// <param name="Login"></param>
        public static string ExportFileToSessionFiles(string FileId, string Login)
        {

            // Any exception yields an empty string, the failure value.
            try
            {
                //Get web service response for if error happens
                HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

                //Create the parameter fields
                string[][][] ParameterData = null;
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // export_session_file carries method and id.
                ParameterData[3] = new string[2][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login owning the file.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // Creates a session file from the stored file.
                ParameterData[3][0][1] = "export_session_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Stored file id.
                ParameterData[3][1][1] = FileId;

                //Request function
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // One blocking request.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored first.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for later requests.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //If parameter is a new file
                    Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");

                    //Return id of exported file
                    return SingleFile["id"].ToString();
                }
                //Otherwise something did not work
                else
                {
                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // Repeats the export.
                        return FileEntryClass.ExportFileToSessionFiles(FileId, Login);
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // And repeats the export.
                        return FileEntryClass.ExportFileToSessionFiles(FileId, Login);
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR is handled like FATAL.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Empty string: no session file id.
                    return "";
                }
            }
            catch (Exception)
            {
                // Empty string on any exception.
                return "";
            }
        }

        /// <summary>
        /// Imports SessionFileIds to FilestorageFileIds
        /// </summary>
        /// <param name="SessionFileIdList"></param>
        /// <param name="Login"></param>
        /// <returns></returns>
        public static ArrayList ImportSessionFilesToFilestorage(ArrayList SessionFileIdList, string FolderId, ArrayList FileDescriptionList, string Login)
        {
            //List of imported files
            ArrayList ImportedFilesList = new ArrayList();
            // Every path returns the list, possibly empty or partial.
            try
            {
                //Get web service response for if error happens
                HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

                //Create the parameter fields
                string[][][] ParameterData = null;
                // Three fixed calls plus one import_session_file per session file id.
                ParameterData = new string[3 + SessionFileIdList.Count][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                // set_focus with method, login and object.
                ParameterData[2] = new string[3][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login of the target storage.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files, the target of the import.
                ParameterData[2][2][1] = "files";

                //Read session files from session file id array
                for (int FolderCounter = 0; FolderCounter <= SessionFileIdList.Count - 1; FolderCounter++)
                {
                    // Each id becomes a four-pair import_session_file call: method, id, folder_id
                    // and description.
                    ParameterData[3 + FolderCounter] = new string[4][];
                    ParameterData[3 + FolderCounter][0] = new string[2];
                    ParameterData[3 + FolderCounter][0][0] = "method";
                    ParameterData[3 + FolderCounter][0][1] = "import_session_file";

                    ParameterData[3 + FolderCounter][1] = new string[2];
                    ParameterData[3 + FolderCounter][1][0] = "id";
                    // Session file id.
                    ParameterData[3 + FolderCounter][1][1] = SessionFileIdList[FolderCounter].ToString();

                    ParameterData[3 + FolderCounter][2] = new string[2];
                    ParameterData[3 + FolderCounter][2][0] = "folder_id";
                    // Every file goes into the same folder.
                    ParameterData[3 + FolderCounter][2][1] = FolderId;

                    ParameterData[3 + FolderCounter][3] = new string[2];
                    ParameterData[3 + FolderCounter][3][0] = "description";
                    // FileDescriptionList must be at least as long as SessionFileIdList and
                    // index-aligned with it; the description at the same index is sent.
                    ParameterData[3 + FolderCounter][3][1] = FileDescriptionList[FolderCounter].ToString();
                }

                //Request function
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // One blocking request.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored first.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for later requests.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get number of processed files
                    int NumberOfProcessedFunctions = WebServiceResponseError.GetNumberOfOKCalledFunctions();

                    //Get imported files
                    string ReturnParameterName = "file";
                    // Results are read as "file", then "file_0", "file_1" and so on.
                    for (int ParameterResultCounter = 0; ParameterResultCounter <= WebServiceResponseError.GetNumberOfReturnedParameters() - 1; ParameterResultCounter++)
                    {
                        try
                        {
                            // Only Hashtable values are turned into entries; others are skipped.
                            if (WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                //If parameter is a new file
                                Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable(ReturnParameterName);

                                //Create file object from return data
                                FileEntryClass NewFileObject = new FileEntryClass();
                                // Name, id, size and description from the returned file.
                                NewFileObject.FileName = SingleFile["name"].ToString();
                                NewFileObject.Id = SingleFile["id"].ToString();
                                NewFileObject.FileSize = Convert.ToInt64(SingleFile["size"].ToString());
                                NewFileObject.Description = SingleFile["description"].ToString();
                                // Set to 1 here and overwritten from the answer below.
                                NewFileObject.Readable = 1;
                                NewFileObject.Writeable = 1;
                                NewFileObject.CreationUser = new UserEntryClass();
                                // Creator details from the signed-in user.
                                NewFileObject.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                                NewFileObject.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                                NewFileObject.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                                // Login together with Id identifies the entry.
                                NewFileObject.Login = Login;
                                // Built after Login and Id are set.
                                NewFileObject.InternalLink = NewFileObject.CreateInternenalLink();

                                // Epoch base.
                                DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                                // The answer's shared "date", in seconds since the epoch.
                                double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                                // E.g. 1 second gives one second past the epoch.
                                CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                                // Creation date.
                                NewFileObject.CreationUser.Date = CalculateDateTime;

                                // Modifier is the importer, with the same date.
                                NewFileObject.ModifiedUser = new UserEntryClass();
                                NewFileObject.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                                NewFileObject.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                                NewFileObject.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                                NewFileObject.ModifiedUser.Date = CalculateDateTime;

                                // The server's readable value replaces the 1 set above, e.g. "0"
                                // gives Readable 0.
                                NewFileObject.Readable = Convert.ToInt32(SingleFile["readable"].ToString());
                                // Read from the key "writable", which fills the field Writeable.
                                NewFileObject.Writeable = Convert.ToInt32(SingleFile["writable"].ToString());

                                // Collected only; nothing is added to AllFiles or the structure in
                                // this method.
                                ImportedFilesList.Add(NewFileObject);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        //Get next return parameter
                        ReturnParameterName = "file_" + ParameterResultCounter.ToString();
                    }

                    // Entries in result order.
                    return ImportedFilesList;
                }
                //Otherwise something did not work
                else
                {
                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // Repeats with the same lists.
                        return ImportSessionFilesToFilestorage(SessionFileIdList, FolderId, FileDescriptionList, Login);
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // And repeats with the same lists.
                        return ImportSessionFilesToFilestorage(SessionFileIdList, FolderId, FileDescriptionList, Login);
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR is handled like FATAL.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Empty list after ERROR, FATAL or unknown results.
                    return ImportedFilesList;
                }
            }
            catch (Exception)
            {
                // Empty list on any exception.
                return ImportedFilesList;
            }
        }

        /// <summary>
        /// Imports a sessionfile login, filename, filesize, id,  from a Session file to a Filestorage file and returns the new Filestorage file
        /// </summary>
        /// <param name="SessionFileId"></param>
        /// <param name="Login"></param>
        public static FileEntryClass ImportSessionFileToFilestorage(string SessionFileId, string FolderId, string FileDescription, string Login)
        {
            ArrayList ImportedFilesList = new ArrayList();
            // Any exception yields null.
            try
            {
                //Get web service response for if error happens
                HandleWebWeaverWebServiceResponseClass WebServiceResponseError = null;

                //Create the parameter fields
                string[][][] ParameterData = null;
                ParameterData = new string[4][][];

                ParameterData[0] = new string[2][];
                ParameterData[1] = new string[2][];
                ParameterData[2] = new string[3][];
                // import_session_file carries method, id, folder_id and description.
                ParameterData[3] = new string[4][];

                ParameterData[0][0] = new string[2];
                ParameterData[0][0][0] = "method";
                ParameterData[0][0][1] = "set_session";

                ParameterData[0][1] = new string[2];
                ParameterData[0][1][0] = "session_id";
                // Current session id.
                ParameterData[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterData[1][0] = new string[2];
                ParameterData[1][0][0] = "method";
                ParameterData[1][0][1] = "set_options";

                ParameterData[1][1] = new string[2];
                ParameterData[1][1][0] = "output";
                // Serialized output option.
                ParameterData[1][1][1] = "serialized";

                ParameterData[2][0] = new string[2];
                ParameterData[2][0][0] = "method";
                ParameterData[2][0][1] = "set_focus";

                ParameterData[2][1] = new string[2];
                ParameterData[2][1][0] = "login";
                // Login of the target storage.
                ParameterData[2][1][1] = Login;

                ParameterData[2][2] = new string[2];
                ParameterData[2][2][0] = "object";
                // Stored files.
                ParameterData[2][2][1] = "files";

                ParameterData[3][0] = new string[2];
                ParameterData[3][0][0] = "method";
                // Copies the session file into a stored folder.
                ParameterData[3][0][1] = "import_session_file";

                ParameterData[3][1] = new string[2];
                ParameterData[3][1][0] = "id";
                // Session file id.
                ParameterData[3][1][1] = SessionFileId;

                ParameterData[3][2] = new string[2];
                ParameterData[3][2][0] = "folder_id";
                // Target folder.
                ParameterData[3][2][1] = FolderId;

                ParameterData[3][3] = new string[2];
                ParameterData[3][3][0] = "description";
                // Description sent with the import.
                ParameterData[3][3][1] = FileDescription;

                //Request function
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // One blocking request.
                WebServiceResponseError = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterData));

                //If operation was perfectly performed
                if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // New session id stored first.
                    string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                    // Kept for the quota request below.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                    //Get returned file
                    Hashtable SingleFile = (Hashtable)WebServiceResponseError.GetParameterValueFromHashTable("file");

                    //Create file object from return data
                    FileEntryClass NewFileObject = new FileEntryClass();
                    // Name, id, size and description from the returned file.
                    NewFileObject.FileName = SingleFile["name"].ToString();
                    NewFileObject.Id = SingleFile["id"].ToString();
                    NewFileObject.FileSize = Convert.ToInt64(SingleFile["size"].ToString());
                    NewFileObject.Description = SingleFile["description"].ToString();
                    // Creator details from the signed-in user.
                    NewFileObject.CreationUser = new UserEntryClass();
                    NewFileObject.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFileObject.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFileObject.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    // Login together with Id identifies the entry.
                    NewFileObject.Login = Login;
                    // Built after Login and Id are set.
                    NewFileObject.InternalLink = NewFileObject.CreateInternenalLink();

                    // Epoch base.
                    DateTime CalculateDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // Seconds since the epoch.
                    double SecondsSince1970 = Convert.ToDouble(WebServiceResponseError.GetParameterValueFromHashTable("date"));
                    // E.g. 2 seconds gives two seconds past the epoch.
                    CalculateDateTime = CalculateDateTime.AddSeconds(SecondsSince1970);
                    // Creation date.
                    NewFileObject.CreationUser.Date = CalculateDateTime;

                    // Modifier is the importer with the same date.
                    NewFileObject.ModifiedUser = new UserEntryClass();
                    NewFileObject.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFileObject.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFileObject.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    NewFileObject.ModifiedUser.Date = CalculateDateTime;

                    // Rights come straight from the answer.
                    NewFileObject.Readable = Convert.ToInt32(SingleFile["readable"].ToString());
                    // Key "writable" fills the field Writeable.
                    NewFileObject.Writeable = Convert.ToInt32(SingleFile["writable"].ToString());

                    //Update quotas
                    for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; i++)
                    {
                        // Only the target login's quota entry is refreshed.
                        QuotaEntryClass SingleQuota = (QuotaEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList[i];

                        // Login match.
                        if (SingleQuota.Login.Equals(Login))
                        {
                            // Fresh quota figures from the server.
                            SingleQuota = QuotaEntryClass.GetActualQuotas(Login);
                            if (SingleQuota == null)
                            {
                                // A null quota turns the whole import into a null result, although
                                // the server already imported the file.
                                return null;
                            }
                            // Old entry removed.
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.RemoveAt(i);
                            // New entry appended at the end of QuotaList.
                            Plugin.PluginClass.FileStorageForm.FileInformation.QuotaList.Add(SingleQuota);
                        }
                    }

                    // Returned without being added to AllFiles or the structure.
                    return NewFileObject;
                }
                //Otherwise something did not work
                else
                {
                    //Error - session id was incorrect
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // New session id stored before the repeat.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // Repeats the import.
                        return FileEntryClass.ImportSessionFileToFilestorage(SessionFileId, FolderId, FileDescription, Login);
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME stores the session id.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
                        // And repeats the import.
                        return FileEntryClass.ImportSessionFileToFilestorage(SessionFileId, FolderId, FileDescription, Login);
                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        // FATAL carries a session id to keep.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for GetErrorMessage.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    if (WebServiceResponseError.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR is handled like FATAL.
                        string NewSessionId = (string)WebServiceResponseError.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;

                        // Error code for the message.
                        string ErrorMessage = (string)WebServiceResponseError.GetParameterValueFromHashTable("error");

                        //Load resources
                        WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));

                        //Create window
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), ResourceLoader.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    // Null for ERROR, FATAL and unknown results.
                    return null;
                }
            }
            catch (Exception)
            {
                // Null on any exception.
                return null;
            }
        }

        /// <summary>
        /// Create an internal link as text
        /// </summary>
        public string CreateInternenalLink()
        {
            //If file object is not complete, no link can be created
            if (Login.Equals("") || Id.Equals(""))
            {
                // Login and Id must both be set; an empty one gives an empty link, while a null
                // Login throws on Equals.
                return "";
            }

            //Create link
            string Link = "";
            // The label text comes from the resources of the file-information class.
            WebweaverResourcesClass ResourceLoader = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
            // Result shape: "{{files|" + login + "|" + id + "|" + label + "}}"; the id is embedded
            // as is, so the link must be rebuilt whenever Id changes.
            Link = "{{files|" + Login + "|" + Id + "|" + ResourceLoader.GetString("FilesLabel.Text") + "" + "}}";

            //Return link
            return Link;
        }
    }
}
