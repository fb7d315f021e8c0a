using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Security;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Webweaver;
using PluginClass = Plugin.PluginClass;
using Plugin;
using MideTec;
using PriveTix;

namespace Panel
{
	/// <summary>
	/// Instances are plain records with public fields; the service work is done by static methods,
	/// which usually find a record in PanelForm.FileInformation.allFiles by matching both Id and
	/// Login.
	/// </summary>
	public class FileEntry
	{
        /// <summary>
        /// Flag bits for the uFlags argument of SHGetFileInfo; GetSmallIconFromExtension ORs
        /// SHGFI_ICON with SHGFI_SMALLICON, giving 0x101, so the shell places a small icon handle
        /// in SHFILEINFO.hIcon.
        /// </summary>
        private const uint SHGFI_ICON = 0x000000100;     // get icon
        /// <summary>
        /// Its value is zero, so ORing it into a flag set changes nothing; the large size comes
        /// from leaving the small-icon bit clear.
        /// </summary>
        private const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
        private const uint SHGFI_SMALLICON = 0x000000001;     // get small icon

        #region variables
        /// <summary>
        /// Display name as the server reports it; the limit messages insert it for %1, and
        /// ChangeFileName keeps it equal to the text that follows the last comma of Id.
        /// </summary>
        public string FileName="";
        public string Description="";
        public string FullPath="";
        /// <summary>
        /// Server-side identifier, compared together with Login in nearly every lookup.
        /// ChangeFileName treats everything up to and including the last comma as a prefix and the
        /// rest as the name, and the batch download methods take the part after the last '/' and
        /// then after the first comma as the local file name.
        /// </summary>
        public string Id="";
        /// <summary>
        /// Thumbnail bytes: set from the generated miniature in the upload and import paths,
        /// otherwise null. Copy does not carry this field over, so a copy always has null here.
        /// </summary>
        public byte[] Data = null;
        /// <summary>
        /// Size in bytes; it is compared with PluginClass.MaxFileSize and
        /// MaxSizeForSinglePartDownload before downloads and summed into the quota credit when
        /// files are deleted.
        /// </summary>
        public Int64 FileSize=0;
        /// <summary>
        /// Who changed the file last and when; every successful change method overwrites its Login,
        /// Name, RoleId and Date with the configured current user and the reply's time.
        /// </summary>
        public UserEntry ModifiedUser;
        /// <summary>
        /// Creator and creation time, filled by the upload and import builders with the current
        /// user and the reply's "date".
        /// </summary>
        public UserEntry CreationUser;
        /// <summary>
        /// 1 or 0 as set by the builders or taken from the reply's "writable"; DeleteFiles runs its
        /// right check only when this is 0.
        /// </summary>
        public int Writeable;
        /// <summary>
        /// 1 or 0, taken from the reply's "readable" in the import methods and set to 1 by the
        /// upload builders.
        /// </summary>
        public int Readable;
        /// <summary>
        /// Logins to be told about downloads; the constructor creates it empty, and
        /// AddFileNotificationLogin and DeleteFileNotificationLogin change it after a successful
        /// server call.
        /// </summary>
        public List<NotificationUser> DownloadNotificationsList;
        /// <summary>
        /// 1 when the owner wants download notifications, 0 otherwise, mirrored by
        /// ChangeFileNotification from what it sent.
        /// </summary>
        public int OwnerDownloadNotification;
        /// <summary>
        /// Login of the storage the file belongs to; together with Id it identifies the entry, so
        /// the same Id under two logins gives two separate entries.
        /// </summary>
        public string Login;
        #endregion
        #region functions

        /// <summary>
        /// Creation of new FileEntry instance
        /// </summary>
        public FileEntry()
		{
            // Creating the list here means AddFileNotificationLogin can append to any entry made
            // by this constructor without a null check.
            this.DownloadNotificationsList = new List<NotificationUser>();
		}
        /// <summary>
        /// Copy of FileEntry instance
        /// </summary>
        /// <returns>Returns the copy of FileEntry instance</returns>
        public FileEntry Copy()
        {
            // Shallow copy: the user entries and DownloadNotificationsList are the same objects as
            // in the original, so changing them through the copy changes the original as well.
            FileEntry newFileEntry = new FileEntry();

            newFileEntry.FileName = this.FileName;
            newFileEntry.Description = this.Description;
            newFileEntry.FullPath = this.FullPath;
            newFileEntry.Id = this.Id;
            newFileEntry.FileSize = this.FileSize;
            newFileEntry.ModifiedUser = this.ModifiedUser;
            newFileEntry.CreationUser = this.CreationUser;
            newFileEntry.Writeable = this.Writeable;
            newFileEntry.Readable = this.Readable;
            // The list reference is shared, not duplicated; adding a notification user to the copy
            // adds it to the original too.
            newFileEntry.DownloadNotificationsList = this.DownloadNotificationsList;
            newFileEntry.OwnerDownloadNotification = this.OwnerDownloadNotification;
            newFileEntry.Login = this.Login;

            return newFileEntry;
        }
        /// <summary>
        /// Managed mirror of the shell's file-info structure; sequential layout and the inline
        /// fixed-length strings of 260 and 80 characters make Marshal.SizeOf report the byte count
        /// that SHGetFileInfo receives as cbFileInfo, and CharSet.Auto matches the DllImport below
        /// so both use the same character width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        /// <summary>
        /// Declaration of the shell32 export; the struct is passed by reference so the shell can
        /// fill it, and the returned IntPtr depends on the requested flags.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbFileInfo,
            uint uFlags
            );

        /// <summary>
        /// Returns the description of the specified file type
        /// </summary>
        /// <param name="FilePath">File path to file</param>
        /// <returns>Returns the description of the specified file type</returns>
        public static string GetWindowsFileDescription(string FilePath)
        {
            // Only the exact, case-sensitive text "Windows" in OSVersion selects the shell path;
            // any other value, including "windows", returns the extension instead. The shell path
            // expects a path it can resolve, which CreateWindowsFileDescription supplies by
            // writing an empty temporary file first.
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                SHFILEINFO shFileInfo = new SHFILEINFO();
                // Marshal.SizeOf supplies the size of the managed struct as cbFileInfo; the call's
                // return value is not examined, and the description is read from the struct the
                // shell filled.
                SHGetFileInfo(FilePath, 0, ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo), 0x000000400);

                return shFileInfo.szTypeName;
            }
            else
            {
                // Path.GetExtension keeps the leading dot, so "notes.odt" yields ".odt", and a
                // name without an extension yields an empty string.
                return Path.GetExtension(FilePath);
            }
        }
        /// <summary>
        /// Creates the description of the specified file type
        /// </summary>
        /// <param name="Extension">Extension of file type</param>
        /// <returns>Returns the description of the specified file type</returns>
        public string CreateWindowsFileDescription(string Extension)
        {
            // Turns a bare extension into the shell's type description by creating an empty file
            // with that extension in the user temp folder, asking GetWindowsFileDescription about
            // it and deleting the file again. On Windows, null, empty or whitespace input and any
            // exception give an empty string; on other systems the extension is returned as
            // passed.
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                try
                {
                    // Both tests are needed: "  " passes IsNullOrEmpty but fails the Trim test, so
                    // whitespace returns an empty string without touching the disk.
                    if (!string.IsNullOrEmpty(Extension) && Extension.Trim() != "")
                    {
                        // The trimmed extension is appended to the name as is, so it must include
                        // its dot: ".pdf" gives "_temp<guid>.pdf", while "pdf" gives
                        // "_temp<guid>pdf", which has no extension for the shell to read. The
                        // fresh Guid keeps parallel calls from sharing one file.
                        string TempDescription = Path.Combine(Path.GetTempPath(), "_temp" + Guid.NewGuid().ToString() + Extension.Trim());
                        // Writes zero bytes; the file only has to exist while the description is
                        // looked up.
                        File.WriteAllText(TempDescription, "");
                        string FileDescription = FileEntry.GetWindowsFileDescription(TempDescription);
                        // The temporary file is removed right after the description is read and
                        // before it is returned.
                        File.Delete(TempDescription);
                        return FileDescription;
                    }
                    return "";
                }
                catch (Exception Ex)
                {
                    // Any exception, for example a temp folder that cannot be written, becomes an
                    // empty description instead of reaching the caller.
                    return "";
                }
            }
            else
            {
                // Off Windows the argument is returned untouched, neither trimmed nor checked, so
                // null stays null and " .txt" keeps its space.
                return Extension;
            }
        }
        /// <summary>
        /// Creates the icon image of the specified file type
        /// </summary>
        /// <param name="extension">Extension of file type</param>
        /// <returns>Returns the icon image of the specified file type</returns>
        public static Icon GetIconFromExtension(string extension)
        {
            // Returns the icon the shell associates with an extension by creating a uniquely named
            // empty temp file with that extension and extracting its associated icon. On Windows,
            // empty or whitespace extensions and any exception yield null, so callers need a null
            // check; on other systems every extension gets the same icon built from WebWeaver.exe.
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                try
                {
                    // Starting at null lets an empty or whitespace extension return null without
                    // any disk access.
                    Icon TempIcon = null;

                    if (!string.IsNullOrEmpty(extension) && extension.Trim() != "")
                    {
                        // Same naming rule as in CreateWindowsFileDescription: the trimmed
                        // extension must carry its dot, and the Guid makes each temp name unique.
                        string TempDescription = Path.Combine(Path.GetTempPath(), "_temp" + Guid.NewGuid().ToString() + extension.Trim());
                        File.WriteAllText(TempDescription, "");
                        // Icon.ExtractAssociatedIcon needs the file to exist, so the icon is taken
                        // before the temp file is deleted.
                        TempIcon = Icon.ExtractAssociatedIcon(TempDescription);
                        File.Delete(TempDescription);
                    }
                    return TempIcon;
                }
                catch (Exception Ex)
                {
                    return null;
                }
            }
            else
            {
                // Loads WebWeaver.exe from the configured ApplicationPath, joined with the
                // platform separator, as an Icon at a requested 32 by 32 pixels; this branch is
                // outside the try block, so a missing file throws to the caller instead of
                // returning null.
                return new Icon(Webweaver.MainForm.WebweaverConfiguration.ApplicationPath + Path.DirectorySeparatorChar + "WebWeaver.exe", 32, 32);
            }
        }
        /// <summary>
        /// Creates the small icon image of the specified file type
        /// </summary>
        /// <param name="extension">Extension of file type</param>
        /// <returns>Returns the small icon image of the specified file type</returns>
        public static Icon GetSmallIconFromExtension(string extension)
        {
            // Small-icon variant that asks SHGetFileInfo directly for an icon handle instead of
            // using Icon.ExtractAssociatedIcon. On Windows it returns null for empty or whitespace
            // extensions and after any exception; on other systems it returns the same 32 by 32
            // application icon as GetIconFromExtension, not a smaller one.
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                if (!string.IsNullOrEmpty(extension) && extension.Trim() != "")
                {
                    try
                    {
                        // Temp name built as in the other helpers; the extension needs its leading
                        // dot for the shell to see a type.
                        string TempDescription = Path.Combine(Path.GetTempPath(), "_temp" + Guid.NewGuid().ToString() + extension.Trim());
                        File.WriteAllText(TempDescription, "");
                        SHFILEINFO shFileInfo = new SHFILEINFO();
                        // SHGFI_ICON | SHGFI_SMALLICON evaluates to 0x101, asking the shell to put
                        // a small icon handle into shFileInfo.hIcon; the returned IntPtr is stored
                        // in nIcon, while the icon below is built from the struct field.
                        IntPtr nIcon = SHGetFileInfo(TempDescription, 0, ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo), SHGFI_ICON | SHGFI_SMALLICON);
                        // Icon.FromHandle wraps the native handle written into the struct; the
                        // temp file is deleted only after the icon object exists.
                        Icon TempIcon = Icon.FromHandle(shFileInfo.hIcon);
                        File.Delete(TempDescription);
                        return TempIcon;
                    }
                    catch (Exception Ex)
                    {
                    }
                }
                // Reached for empty or whitespace input and whenever the try block throws, because
                // the empty catch above falls through to this line.
                return null;
            }
            else
            {
                // Other systems get the same application icon at the same 32 by 32 size as the
                // large-icon helper.
                return new Icon(Webweaver.MainForm.WebweaverConfiguration.ApplicationPath + Path.DirectorySeparatorChar + "WebWeaver.exe", 32, 32);
            }
        }
        /// <summary>
        /// Downloads the file without saving it
        /// </summary>
        /// <param name="FileId">ID of the file</param>
        /// <param name="Login">Login of the folder</param>
        /// <returns>Returns, whether the download was successful</returns>
        public static string DownloadFile(string FileId, string Login)
        {
            // Fetches one whole file with a single get_file request, decodes its Base64 data and
            // writes it into a fresh numbered folder under MainForm.TempPath. The result is the
            // full local path, or an empty string after a refusal, a failure status or an
            // exception; messages come from this class's resources.
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            // Refuses files that the local list knows to be larger than PluginClass.MaxFileSize;
            // an entry must match both Id and Login. Ids not present in allFiles skip the check
            // and are requested anyway.
            for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
            {
                FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                string FileName = File.FileName;
                if (File.Id.Equals(FileId) && File.Login.Equals(Login) && File.FileSize > Plugin.PluginClass.MaxFileSize)
                {
                    string LimitMessageText = myResources.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Text");
                    // The resource text uses %1 as the file-name placeholder, filled with the
                    // locally known name before the message is shown and an empty string returned.
                    LimitMessageText = LimitMessageText.Replace("%1", FileName);
                    MessageBox.Show(LimitMessageText, myResources.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return "";
                }
            }
            try
            {
                // Request layout used by every service call in this class: each outer element is
                // one function call, its first pair is {"method", name} and the following pairs
                // are {parameter, value}. Calls 0 to 2 form the preamble: set_session with the
                // current session id, set_options asking for serialized output, and set_focus on
                // the external object of Login. Call 3 is the actual get_file. Each inner array is
                // sized to its number of pairs, so adding a parameter also means enlarging the
                // matching new string[n][].
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[2][]; 
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "object";
                Functions[2][1][1] = "external";
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "login";
                Functions[2][2][1] = Login;
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "get_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;

                // Wait cursor for the blocking service call; every path from here on sets it back
                // to Default, either directly or inside a recursive retry.
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
                
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                // The reply is cast to Hashtable before wrapping; a reply of another type throws
                // InvalidCastException, which the outer catch reports as a connection failure.
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                // "result" holds boolean true on success and a status string otherwise;
                // Equals(true) compares with a boxed bool, so a string such as "RETRY" never
                // counts as success.
                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    // The reply's session id replaces the stored one at once, so the next request,
                    // including a recursive retry, sends the new id.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    Hashtable CreateFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    // This code reads "name" and "data" from the reply's "file" Hashtable; a
                    // missing key gives null, ToString throws, and the outer catch reports a
                    // connection failure.
                    string FileName = CreateFile["name"].ToString();
                    // The server name is made usable as a local file name before it is joined to
                    // the temp folder path.
                    FileName = FileEntry.RemoveSpecialCharactersFromFileName(FileName);
                    string FileBase64Content = CreateFile["data"].ToString();
                    // Malformed Base64 makes FromBase64String throw a FormatException, which also
                    // ends in the outer catch.
                    byte[] FileContent = System.Convert.FromBase64String(FileBase64Content);

                    try
                    {
                        // Picks an unused numbered subfolder of MainForm.TempPath so that
                        // downloads of files with the same name do not meet in one folder. The
                        // Random is seeded with the low 32 bits of DateTime.Now.Ticks, since the
                        // int cast truncates, and Next(0, 10000) yields 0 to 9999; the loop draws
                        // again while that folder already exists.
                        Random aRandomObject = new Random((int)DateTime.Now.Ticks);
                        string TempPath;
                        do
                        {
                            TempPath = MainForm.TempPath + Path.DirectorySeparatorChar + aRandomObject.Next(0, 10000).ToString();
                            // Collapses a doubled backslash that appears when TempPath already
                            // ends in one: "C:\Tmp\" plus the separator plus "4711" gives
                            // "C:\Tmp\\4711", which becomes "C:\Tmp\4711". Where the separator is
                            // '/', there is nothing to replace.
                            TempPath = TempPath.Replace("\\\\", "\\");
                        }
                        while (Directory.Exists(TempPath));
                        // The folder is created only after its name was found free; the decoded
                        // bytes are then written under the sanitized server name, and that folder
                        // plus name is returned.
                        Directory.CreateDirectory(TempPath);
                        File.WriteAllBytes(TempPath + Path.DirectorySeparatorChar + FileName, FileContent);
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        return TempPath + Path.DirectorySeparatorChar + FileName;
                    }
                    catch (Exception Ex)
                    {
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        // Failures while creating the folder or writing the file are reported with
                        // the local-file-creation message, not the connection message, and give an
                        // empty string.
                        MessageBox.Show(myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    // RETRY stores the new session id and repeats the whole download with the same
                    // arguments, size check included; the recursion goes on for as long as the
                    // server answers RETRY.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.DownloadFile(FileId, Login);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return "";
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                    else
                    {
                        // Any other status returns an empty string without a message; the cursor
                        // was already reset at the start of this branch.
                        return "";
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions from the request, the casts or the decoding all end here as a generic
                // connection failure with an empty result.
                PluginClass.PanelForm.Cursor = Cursors.Default;
                MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Downloads the file without saving it
        /// </summary>
        /// <param name="FileId">ID of the file</param>
        /// <param name="Login">Login of the folder</param>
        /// <returns>Returns, whether the download was successful</returns>
        public static string DownloadFile(string FileId, string Login, long Offset, long PartSize)
        {
            //if Offset==0, set Mainform.progressbar and .refresh
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            // The chunked download is started with Offset 0, and only that call prepares the
            // progress bar: value 0, maximum 1, shown, and the status strip refreshed. The maximum
            // is raised only for a file known in allFiles whose size exceeds
            // PluginClass.MaxSizeForSinglePartDownload.
            if (Offset.Equals(0))
            {
                PluginClass.PanelForm.GetMainProgressBar().Value = 0;
                PluginClass.PanelForm.GetMainProgressBar().Maximum = 1;
                PluginClass.PanelForm.GetMainProgressBar().Visible = true;
                PluginClass.PanelForm.MainStatusStripRefresh();
                for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
                {
                    FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                    string FileName = File.FileName;
                    if (File.Id.Equals(FileId) && File.Login.Equals(Login) && File.FileSize > PluginClass.MaxSizeForSinglePartDownload)
                    {
                        // The maximum becomes the number of chunks after the first: FileSize /
                        // PartSize uses integer division, so 25 MB in 10 MB parts gives 2,
                        // matching the two Value++ steps the loop below makes for offsets 10 MB
                        // and 20 MB. Convert.ToInt32 throws OverflowException above int.MaxValue,
                        // and this code runs before the try block.
                        Plugin.PluginClass.PanelForm.GetMainProgressBar().Maximum = Convert.ToInt32(File.FileSize / PartSize);
                    }
                }
            }

            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            // Downloads a file chunk by chunk: the first get_file request carries offset and
            // limit, the reply's "size" gives the full length, and AppendLocalFile fetches the
            // remaining chunks into one array that is written to a fresh temp folder in one step.
            // It returns the local path or an empty string, and advances the progress bar once per
            // chunk after the first.
            try
            {
                // Same preamble as the single-request download; call 3 is get_file with two more
                // pairs, offset and limit, which is why its inner array has four slots.
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[4][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "object";
                Functions[2][1][1] = "external";
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "login";
                Functions[2][2][1] = Login;
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "get_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "offset";
                // Offset and limit travel as decimal text; the first request starts at Offset and
                // asks for at most PartSize bytes.
                Functions[3][2][1] = Offset.ToString();
                Functions[3][3] = new string[2];
                Functions[3][3][0] = "limit";
                Functions[3][3][1] = PartSize.ToString();

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    Hashtable CreateFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    string FileName = CreateFile["name"].ToString();
                    FileName = FileEntry.RemoveSpecialCharactersFromFileName(FileName);
                    // "size" is the length of the whole file, not of this chunk, so OverallFile is
                    // allocated once for the complete content and the whole file stays in memory
                    // until it is written.
                    long FileSize = Convert.ToInt64(CreateFile["size"].ToString());
                    byte[] OverallFile = new byte[FileSize];

                    string FileBase64Content = CreateFile["data"].ToString();
                    byte[] FileContent = System.Convert.FromBase64String(FileBase64Content);
                    // The first chunk is placed at index 0 of the full buffer, and its decoded
                    // array is dropped right after copying.
                    System.Array.Copy(FileContent, 0, OverallFile, 0, FileContent.Length);
                    FileContent = null;

                    // Same free-folder search as in the single download, but the folder is created
                    // only after every chunk has arrived.
                    Random aRandomObject = new Random((int)DateTime.Now.Ticks);
                    string TempPath;
                    do
                    {
                        TempPath = MainForm.TempPath + Path.DirectorySeparatorChar + aRandomObject.Next(0, 10000).ToString();
                        TempPath = TempPath.Replace("\\\\", "\\");
                    }
                    while (Directory.Exists(TempPath));
                    string FullPath = TempPath + Path.DirectorySeparatorChar + FileName;

                    // Trace for FileSize 25 MB, PartSize 10 MB and Offset 0: 0+10 < 25, so Offset
                    // becomes 10 and bytes 10 to 20 MB are fetched; 10+10 < 25, so Offset becomes
                    // 20 and the last 5 MB are fetched; 20+10 is not below 25 and the loop ends. A
                    // file of PartSize bytes or less never enters the loop.
                    while ((Offset + PartSize) < FileSize)
                    {
                        Offset += PartSize;
                        // One step per chunk after the first, made before that chunk is requested.
                        PluginClass.PanelForm.GetMainProgressBar().Value++;
                        try
                        {
                            // Repaints every list item; exceptions here, such as from an empty
                            // list whose last index is -1, are ignored and the download goes on.
                            PluginClass.PanelForm.GetFileListView().RedrawItems(0, PluginClass.PanelForm.GetFileListView().Items.Count - 1, true);
                        }
                        catch
                        {
                        }

                        // Offset is narrowed with Convert.ToInt32, which throws OverflowException
                        // beyond int.MaxValue. AppendLocalFile returns null on any failure, and
                        // the exception thrown then sends control to the outer catch, which
                        // reports a connection failure and returns an empty string.
                        byte[] Buffer = AppendLocalFile(FileId, Login, Convert.ToInt32(Offset), PartSize);
                        if (Buffer == null)
                        {
                            throw (new Exception());
                        }
                        // Each chunk lands at its own offset in the full buffer; the last chunk
                        // may be shorter than PartSize, and Buffer.Length decides how many bytes
                        // are copied.
                        System.Array.Copy(Buffer, 0, OverallFile, Offset, Buffer.Length);
                        // Forces a garbage collection after each chunk so decoded chunk arrays
                        // that are no longer referenced are reclaimed while the large buffer stays
                        // alive.
                        System.GC.Collect();
                    }

                    try
                    {
                        // FileMode.Create replaces a file of the same name if one exists; the
                        // whole buffer is written in one call.
                        Directory.CreateDirectory(TempPath);
                        FileStream newFile = new FileStream(FullPath, FileMode.Create);
                        newFile.Write(OverallFile, 0, OverallFile.Length);
                        newFile.Close();
                        // The bar is filled and hidden before the path is returned.
                        PluginClass.PanelForm.GetMainProgressBar().Value = PluginClass.PanelForm.GetMainProgressBar().Maximum;
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        return FullPath;
                    }
                    catch (Exception Ex)
                    {
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        MessageBox.Show(myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        // RETRY calls the two-argument DownloadFile, so the repeated attempt
                        // fetches the file in one request and applies PluginClass.MaxFileSize
                        // instead of chunking.
                        return FileEntry.DownloadFile(FileId, Login);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        // RESUME stores the session id and returns an empty string without
                        // repeating the chunk.
                        return "";
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR and FATAL store the session id, show the server's error text and
                        // return an empty string.
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            catch (Exception Ex)
            {
                // This catch also receives the exception thrown for a failed chunk, so a missing
                // chunk and a network error show the same connection-failure message.
                PluginClass.PanelForm.Cursor = Cursors.Default;
                MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
        private static byte[] FileContent=null;
        private static int NumberOfFilePart=0;

        /// <summary>
        /// Upload with no preset description; when the description dialog is shown, it starts
        /// empty.
        /// </summary>
        public static FileEntry UploadFile(string FilePath, string FolderId, string Login)
        {
            return FileEntry.UploadFile(FilePath, FolderId, Login, "");
        }

        /// <summary>
        /// Uploads a whole file in one add_file request: the file is read completely and
        /// Base64-encoded, checked for zero length and PluginClass.MaxFileSize, given a thumbnail
        /// for some types, optionally described through a dialog, sent, and on success recorded in
        /// allFiles, the file structure and the quota list. The progress bar runs on a scale of 10:
        /// 2 after reading, 3 before sending, 7 and 8 after success, then full. It returns the new
        /// entry or null.
        /// </summary>
        public static FileEntry UploadFile(string FilePath, string FolderId, string Login, string Description)
        {
            string FileName = "";
            string Base64FileContent = "";
            byte[] Miniature = null;
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            try
            {
                PluginClass.PanelForm.GetMainProgressBar().Maximum = 10;
                PluginClass.PanelForm.GetMainProgressBar().Visible = true;
                FileName = Path.GetFileName(FilePath);
                // The file is read and encoded before the size checks, so a missing or locked file
                // throws and ends in the reading-error catch below.
                Base64FileContent = System.Convert.ToBase64String(File.ReadAllBytes(FilePath));
                PluginClass.PanelForm.GetMainProgressBar().Value = 2;
                // A FolderId without '/' is replaced by an empty string; that value is what is
                // sent as folder_id and what ShowFiles receives on the refusal paths.
                if (!FolderId.Contains("/"))
                {
                    FolderId = "";
                }

                FileInfo actualfile = new FileInfo(FilePath);
                // Zero-byte files are refused with an information message; ShowFiles refreshes the
                // view for the folder before null is returned.
                if (actualfile.Length.Equals(0))
                {
                    PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                    MessageBox.Show(myResources.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Text"), myResources.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    PluginClass.PanelForm.ShowFiles(FolderId);
                    return null;
                }
                // Files larger than PluginClass.MaxFileSize are refused the same way, with the
                // file name inserted for %1.
                if (actualfile.Length > Plugin.PluginClass.MaxFileSize)
                {
                    PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                    string LimitMessageText = myResources.GetString("Filestorage.FileEntryClass.FileUploadLimitExceeded.Text");
                    LimitMessageText = LimitMessageText.Replace("%1", FileName);
                    MessageBox.Show(LimitMessageText, myResources.GetString("Filestorage.FileEntryClass.FileUploadLimitExceeded.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    PluginClass.PanelForm.ShowFiles(FolderId);
                    return null;
                }
                // Thumbnail selection tests the lower-cased extension with Contains, so ".JPG"
                // matches while ".jpeg" does not, its letters being j-p-e-g. The tests are
                // independent ifs, and if several matched, the last one's thumbnail would be kept.
                if (Path.GetExtension(FilePath).ToLower().Contains("jpg"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForJPG(FilePath);
                }
                if (Path.GetExtension(FilePath).ToLower().Contains("gif"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForGIF(FilePath);
                }
                // The three OpenDocument extensions share one thumbnail routine.
                if (Path.GetExtension(FilePath).ToLower().Contains("odt") || Path.GetExtension(FilePath).ToLower().Contains("ods") || Path.GetExtension(FilePath).ToLower().Contains("odp"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForOpenDocumentFormat(FilePath);
                }
                if (Path.GetExtension(FilePath).ToLower().Contains("notebook"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForSmartNotebookFormat(FilePath);
                }

            }
            catch (Exception Ex)
            {
                // Reading, size and thumbnail errors all end here with the reading-error message,
                // the bar hidden and a null result.
                PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                MessageBox.Show(myResources.GetString("Filestorage.FileEntryClass.FileReadingError.Text"), myResources.GetString("Filestorage.FileEntryClass.FileReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                // Both branches give call 3 five pairs: method, folder_id, name, data and
                // description; a thumbnail needs a sixth for miniature_data, so the array is
                // replaced by a larger one before any slot is filled.
                if (PluginClass.AlwaysEnterFileDescriptionBeforeUpload.Equals(false))
                {
                    Functions[3] = new string[5][];
                }
                else
                {
                    Functions[3] = new string[5][];
                }
                if (Miniature != null)
                {
                    Functions[3] = new string[6][];
                }
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "object";
                Functions[2][1][1] = "external";
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "login";
                Functions[2][2][1] = Login;
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "add_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "folder_id";
                Functions[3][1][1] = FolderId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "name";
                Functions[3][2][1] = FileName;
                Functions[3][3] = new string[2];
                Functions[3][3][0] = "data";
                Functions[3][3][1] = Base64FileContent;

                // The description dialog appears only when the plugin asks for descriptions before
                // upload, NewFolder.noFileDescriptionEntering is false and the user has not opted
                // out for this upload session. In every other branch slot 4 gets an empty
                // description, even when Description holds text.
                if (PluginClass.AlwaysEnterFileDescriptionBeforeUpload.Equals(true) && NewFolder.noFileDescriptionEntering.Equals(false))
                {
                    if (EnterDescription.EnterNoFurtherDescriptionsthisUploadSession.Equals(false))
                    {
                        EnterDescription myNewForm = new EnterDescription();
                        // A non-empty Description is shown prefilled in the dialog; an empty one
                        // opens it with only the file path.
                        if (Description.Equals(""))
                        {
                            myNewForm.SetForm(FilePath);
                        }
                        else
                        {
                            myNewForm.SetForm(FilePath, Description);
                        }
                        // ShowOnWindowThread returns the dialog's result; OK sends the typed text
                        // as the description.
                        if (PluginClass.PanelForm.ShowOnWindowThread(myNewForm).Equals(DialogResult.OK))
                        {
                            Functions[3][4] = new string[2];
                            Functions[3][4][0] = "description";
                            Functions[3][4][1] = myNewForm.DescriptionTextBox.Text;
                        }
                        else
                        {
                            // Abort cancels the upload: the bar is hidden and null returned before
                            // anything is sent. Any other way of closing, such as Cancel, uploads
                            // with an empty description.
                            if (myNewForm.DialogResult.Equals(DialogResult.Abort))
                            {
                                PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                                return null;
                            }
                            else
                            {
                                Functions[3][4] = new string[2];
                                Functions[3][4][0] = "description";
                                Functions[3][4][1] = "";
                            }
                        }
                    }
                    else
                    {
                        Functions[3][4] = new string[2];
                        Functions[3][4][0] = "description";
                        Functions[3][4][1] = "";
                    }
                }
                else
                {
                    Functions[3][4] = new string[2];
                    Functions[3][4][0] = "description";
                    Functions[3][4][1] = "";
                }

                if (Miniature != null)
                {
                    // The thumbnail goes into slot 5 as Base64, matching the six-slot array chosen
                    // above.
                    Functions[3][5] = new string[2];
                    Functions[3][5][0] = "miniature_data";
                    Functions[3][5][1] = System.Convert.ToBase64String(Miniature);
                }

                // PluginClass.FileStorageFormRefresh runs before the blocking call, with the bar
                // at 3 of 10.
                PluginClass.PanelForm.GetMainProgressBar().Value = 3;
                PluginClass.FileStorageFormRefresh();
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // Success builds the local entry from the reply rather than from the local
                    // file: name, id, size and description come from "file", both rights are set
                    // to 1, and creator and modifier are the configured current user.
                    PluginClass.PanelForm.GetMainProgressBar().Value = 7;
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    Hashtable UploadedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    FileEntry NewFile = new FileEntry();
                    NewFile.FileName = UploadedFile["name"].ToString();
                    NewFile.Id = UploadedFile["id"].ToString();
                    NewFile.FileSize = Convert.ToInt64(UploadedFile["size"].ToString());
                    NewFile.Description = UploadedFile["description"].ToString();
                    NewFile.Readable = 1;
                    NewFile.Writeable = 1;
                    NewFile.CreationUser = new UserEntry();
                    NewFile.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;                    
                    NewFile.Login = Login;
                    // The top-level "date" value is taken as seconds and added to the epoch base
                    // built here, so 86400 adds exactly one day; no time-zone conversion is
                    // applied and the DateTime has Unspecified kind.
                    DateTime CreationDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                    CreationDate = CreationDate.AddSeconds(Seconds);
                    NewFile.CreationUser.Date = CreationDate;
                    NewFile.ModifiedUser = new UserEntry();
                    NewFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    NewFile.ModifiedUser.Date = CreationDate;
                    if (Miniature != null)
                    {
                        // The thumbnail bytes are kept in Data; without a thumbnail Data stays
                        // null.
                        NewFile.Data = Miniature;
                    }
                    // The entry is added to allFiles before InsertIntoFileStructure places it in
                    // the file structure under Login.
                    PluginClass.PanelForm.FileInformation.allFiles.Add(NewFile);
                    PluginClass.PanelForm.GetMainProgressBar().Value = 8;
                    PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(NewFile, Login);
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    PluginClass.PanelForm.GetMainProgressBar().Value = PluginClass.PanelForm.GetMainProgressBar().Maximum;
                    // Refreshes quota figures: the quotaList entry for Login is replaced by the
                    // result of QuotaEntry.GetActualQuotas("external", Login), appended at the end
                    // of the list. If that call returns null, the method returns null although the
                    // upload succeeded and the entry is already in allFiles.
                    for (int j = 0; j <= PluginClass.PanelForm.FileInformation.quotaList.Count - 1; j++)
                    {
                        QuotaEntry TestQuota = PluginClass.PanelForm.FileInformation.quotaList[j];
                        if (TestQuota.Login.Equals(Login))
                        {
                            TestQuota = QuotaEntry.GetActualQuotas("external", Login);
                            if (TestQuota == null)
                            {
                                return null;
                            }
                            PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(j);
                            PluginClass.PanelForm.FileInformation.quotaList.Add(TestQuota);

                        }
                    }
                    PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                    return NewFile;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    // RETRY and RESUME both repeat the upload through the three-argument overload,
                    // so a Description given to this call is not passed on and the dialog, if
                    // enabled, starts empty.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;

                        return FileEntry.UploadFile(FilePath, FolderId, Login);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        return FileEntry.UploadFile(FilePath, FolderId, Login);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR and FATAL hide the bar, show the server's error text, refresh the
                        // folder view and return null.
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PluginClass.PanelForm.ShowFiles(FolderId);
                        return null;
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PluginClass.PanelForm.ShowFiles(FolderId);
                        return null;
                    }
                    else
                    {
                        // Any other status returns null; the cursor was reset at the start of this
                        // branch and the bar is not touched.
                        return null;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions during the request or while building the entry end here: cursor
                // reset, bar hidden, connection-failure message, null.
                PluginClass.PanelForm.Cursor = Cursors.Default;
                PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        /// <summary>
        /// Downloads and saves the files
        /// </summary>
        /// <param name="Login">Login of the folder</param>
        /// <param name="FileIdList">ArrayList of File Ids</param>
        /// <param name="LocalPath">Path of local folder, where to save the file</param>
        /// <returns>Returns, whether the download and save was successful</returns>
        public static bool DownloadAndSaveFiles(string Login, ArrayList FileIdList, string LocalPath)
        {
            // Saves several files into LocalPath with one batched request: each id is screened for
            // an existing local file, with a question whether to overwrite it, and against
            // PluginClass.MaxFileSize; the remaining ids become one get_file call each, and every
            // returned file is written under its sanitized server name. It returns true when
            // nothing is left to fetch or the reply was processed without a write error, and false
            // otherwise.
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            // Collects the ids that will be requested: files new to LocalPath that are within the
            // limit, and existing ones the user agreed to overwrite.
            ArrayList NotOverwriteFileIdArrayList = new ArrayList();
            for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
            {
                FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
            }
            for (int i = 0; i <= FileIdList.Count- 1; i++)
            {
                // Local name from the id: the text from the last '/' on, the slash included, is
                // sanitized so the slash becomes '_', then everything up to the first comma is cut
                // off. "12/34,report.pdf" gives "/34,report.pdf", then "_34,report.pdf", then
                // "report.pdf"; without a comma the whole "_34" stays. An id without '/' makes
                // Substring(-1) throw, and this code is outside any try block.
                string FileName = FileIdList[i].ToString().Substring(FileIdList[i].ToString().LastIndexOf("/"));
                FileName = FileEntry.RemoveSpecialCharactersFromFileName(FileName);
                FileName = FileName.Substring(FileName.IndexOf(",") + 1);
                bool LimitExceeded = false;
                // An existing target file leads to a Yes/No question; No drops the id, Yes keeps
                // it if it passes the limit check.
                if (File.Exists(LocalPath + Path.DirectorySeparatorChar + FileName))
                {
                    string OverwriteMessageText = myResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text");
                    OverwriteMessageText = OverwriteMessageText.Replace("%1", LocalPath + Path.DirectorySeparatorChar + FileName);
                    if (MessageBox.Show(OverwriteMessageText, myResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
                    {
                        for (int j = 0; j <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; j++)
                        {
                            FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[j];
                            // For an existing file the limit check runs only after a Yes, and an
                            // over-limit file is dropped without the limit message that the other
                            // branch shows.
                            if (File.Id.Equals(FileIdList[i].ToString()) && File.Login.Equals(Login) && File.FileSize > Plugin.PluginClass.MaxFileSize)
                            {
                                LimitExceeded = true;
                            }
                        }
                        if (!LimitExceeded)
                        {
                            NotOverwriteFileIdArrayList.Add(FileIdList[i].ToString());
                        }
                    }
                }
                else
                {
                    // For a new local file the limit check shows the limit message for each
                    // over-limit match and drops the id.
                    for (int j = 0; j <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; j++)
                    {
                        FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[j];
                        if (File.Id.Equals(FileIdList[i].ToString()) && File.Login.Equals(Login) && File.FileSize > Plugin.PluginClass.MaxFileSize)
                        {
                            LimitExceeded = true;
                            string LimitMessageText = myResources.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Text");
                            LimitMessageText = LimitMessageText.Replace("%1", FileName);
                            MessageBox.Show(LimitMessageText, myResources.GetString("Filestorage.FileEntryClass.FileDownloadLimitExceeded.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    if (!LimitExceeded)
                    {
                        NotOverwriteFileIdArrayList.Add(FileIdList[i].ToString());
                    }
                }
            }
            // From here the parameter points to the filtered list; the list the caller passed
            // stays as it was.
            FileIdList = NotOverwriteFileIdArrayList;

            // When every file was refused or declined, nothing is requested and the method counts
            // it as success.
            if (FileIdList.Count.Equals(0))
            {
                return true;
            }
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] Functions = null;
                // One preamble plus one get_file call per id; in this method set_focus lists login
                // before object.
                Functions = new string[3 + FileIdList.Count][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = Login;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";
                for (int i = 0; i <= FileIdList.Count - 1; i++)
                {
                    Functions[3 + i] = new string[2][];
                    Functions[3 + i][0] = new string[2];
                    Functions[3 + i][0][0] = "method";
                    Functions[3 + i][0][1] = "get_file";
                    Functions[3 + i][1] = new string[2];
                    Functions[3 + i][1][0] = "id";
                    Functions[3 + i][1][1] = FileIdList[i].ToString();
                }

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                    int SuccessfulFiles = ResponseHandler.GetNumberOfOKCalledFunctions() - 3;

                    // Reply parameters for the files are named "file", "file_0", "file_1" and so
                    // on. The loop reads the current name and only then sets the next, so with
                    // three ids it reads "file", "file_0" and "file_1". It runs
                    // GetNumberOfReturnedParameters times; names that are missing or hold no
                    // Hashtable are skipped through the empty catch.
                    string NameOfParameter = "file";
                    for (int i = 0; i <= ResponseHandler.GetNumberOfReturnedParameters() - 1; i++)
                    {
                        try
                        {
                            // The type is compared by its full name; a null value makes GetType
                            // throw, and the empty catch swallows that.
                            if (ResponseHandler.GetParameterValueFromHashTable(NameOfParameter).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                Hashtable CreateFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable(NameOfParameter);

                                // Files are written under the sanitized name from the reply, which
                                // can differ from the local name derived from the id for the
                                // overwrite question.
                                string FileName = CreateFile["name"].ToString();
                                FileName = FileEntry.RemoveSpecialCharactersFromFileName(FileName);
                                string FileBase64Content = CreateFile["data"].ToString();
                                byte[] FileContent = System.Convert.FromBase64String(FileBase64Content);

                                try
                                {
                                    // WriteAllBytes replaces an existing file; the first write
                                    // error stops the batch, reports it and returns false, leaving
                                    // files already written in place.
                                    File.WriteAllBytes(LocalPath + Path.DirectorySeparatorChar + FileName, FileContent);
                                }
                                catch (Exception Ex)
                                {
                                    PluginClass.PanelForm.Cursor = Cursors.Default;
                                    MessageBox.Show(myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                        }
                        NameOfParameter = "file_" + i.ToString();
                    }
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        // RETRY repeats with the filtered list, so the overwrite questions and
                        // limit checks run again for those ids.
                        return FileEntry.DownloadAndSaveFiles(Login, FileIdList, LocalPath);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // RESUME only stores the session id; the following tests are separate ifs,
                        // so control passes through them and the method returns false.
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR and FATAL show the server's error text; every failure status ends
                        // in false.
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                PluginClass.PanelForm.Cursor = Cursors.Default;
                MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Deletes the files from persistent store
        /// </summary>
        /// <param name="FileIdArrayList">ArrayList of file ids</param>
        /// <param name="Login">Login of the folder</param>
        /// <returns>Returns, whether the deletion was successful</returns>
        public static bool DeleteFiles(List<string> FileIdArrayList, string Login)
        {
            // Deletes files on the server with one delete_file call per id, then removes them from
            // allFiles and the file structure and credits their sizes back to the local quota
            // entry for Login. An empty list returns true without any request.
            if (FileIdArrayList.Count.Equals(0))
            {
                return true;
            }
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            // Right check before deleting, made on the allFiles entry of the first id in the list.
            // If that file is not writeable, the user's right for Login decides: the user's own
            // login counts as "client_admin", otherwise the last institution-member right starting
            // with "client" is taken. Only the exact value "client" refuses the deletion.
            for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
            {
                FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                if (File.Id.Equals(FileIdArrayList[0].ToString()) && File.Login.Equals(Login))
                {
                    if (File.Writeable.Equals(0))
                    {
                        string ClientRight = "";
                        for (int j = 0; j <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; j++)
                        {
                            MemberOfInstitutionEntryClass InstitutionMember = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[j];
                            if (InstitutionMember.Login.Equals(Login))
                            {
                                ArrayList InstitutionRights = null;
                                // For the user's own storage the member's listed rights are
                                // replaced by a single "client_admin", so this check never refuses
                                // the own login.
                                if (Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
                                {
                                    InstitutionRights = new ArrayList();
                                    InstitutionRights.Add("client_admin");
                                }
                                else
                                {
                                    InstitutionRights = InstitutionMember.MemberRights;
                                }
                                // Later matches overwrite earlier ones: with rights "client" then
                                // "client_admin" the result is "client_admin", in the opposite
                                // order it is "client".
                                for (int k = 0; k <= InstitutionRights.Count - 1; k++)
                                {
                                        if (InstitutionRights[k].ToString().StartsWith("client"))
                                        {
                                            ClientRight = InstitutionRights[k].ToString();
                                        }
                                }
                            }
                        }
                        if (ClientRight.Equals("client"))
                        {
                            MessageBox.Show(myResources.GetString("Filestorage.NoWriteableRightForFileDeletetion.Text"), myResources.GetString("Filestorage.NoWriteableRightForFileDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            return false;
                        }
                    }
                }
            }
            try
            {

                string[][][] Functions = null;
                // Three preamble calls plus one delete_file call per id.
                Functions = new string[3 + FileIdArrayList.Count][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = Login;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";
                for (int i = 0; i <= FileIdArrayList.Count - 1; i++)
                {
                    Functions[3 + i] = new string[2][];
                    Functions[3 + i][0] = new string[2];
                    Functions[3 + i][0][0] = "method";
                    Functions[3 + i][0][1] = "delete_file";
                    Functions[3 + i][1] = new string[2];
                    Functions[3 + i][1][0] = "id";
                    Functions[3 + i][1][1] = FileIdArrayList[i].ToString();
                }
                
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // Success: every matching entry is removed from allFiles and from the file
                    // structure, and the freed bytes are summed for the quota update.
                    long TotalQuota=0;
                    for (int i = 0; i <= FileIdArrayList.Count - 1; i++)
                    {
                        for (int j = 0; j <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; j++)
                        {
                            FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[j];
                            if (File.Id.Equals(FileIdArrayList[i].ToString()) && File.Login.Equals(Login))
                            {
                                PluginClass.PanelForm.FileInformation.allFiles.Remove(File);
                                // The size is read from the entry just removed, so TotalQuota is
                                // the sum over the deleted files that allFiles knew; ids missing
                                // from allFiles add nothing.
                                TotalQuota += File.FileSize;
                                
                            }
                        }
                        PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(FileIdArrayList[i].ToString(),Login);
                    }
                    // Adjusts the quota locally instead of asking the server: with UsedQuota 500
                    // and FreeQuota 1500, deleting 200 bytes gives 300 and 1700. The updated entry
                    // is moved to the end of quotaList.
                    for (int i = 0; i <= PluginClass.PanelForm.FileInformation.quotaList.Count - 1; i++)
                    {
                        QuotaEntry TestQuota = Plugin.PluginClass.PanelForm.FileInformation.quotaList[i];
                        if (TestQuota.Login.Equals(Login))
                        {
                            PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(i);
                            TestQuota.UsedQuota = TestQuota.UsedQuota - TotalQuota;
                            TestQuota.FreeQuota = TestQuota.FreeQuota + TotalQuota;
                            PluginClass.PanelForm.FileInformation.quotaList.Add(TestQuota);
                        }
                    }
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.DeleteFiles(FileIdArrayList, Login);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        // GetNumberOfOKCalledFunctions also counts the three preamble calls, so
                        // subtracting 3 leaves the deletions that succeeded: with five ids and a
                        // count of 6, the first three ids are removed locally and the last two are
                        // sent again.
                        int SuccessfulFiles = ResponseHandler.GetNumberOfOKCalledFunctions() - 3;
                        for (int i = 0; i <= SuccessfulFiles - 1; i++)
                        {
                            for (int j = 0; j <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; j++)
                            {
                                FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[j];
                                if (File.Id.Equals(FileIdArrayList[i].ToString()) && File.Login.Equals(Login))
                                {
                                    PluginClass.PanelForm.FileInformation.allFiles.Remove(File);
                                }
                            }
                            PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(FileIdArrayList[i].ToString(), Login);
                        }

                        // RemoveRange changes the list the caller passed in; the recursive call
                        // sends only the ids that are still undeleted.
                        FileIdArrayList.RemoveRange(0, SuccessfulFiles);

                        return FileEntry.DeleteFiles(FileIdArrayList, Login);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR and FATAL show the server's text and end in false without touching
                        // local data.
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                // Request or processing exceptions report a connection failure and return false.
                PluginClass.PanelForm.Cursor = Cursors.Default;
                MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Changes the description of the file
        /// </summary>
        /// <param name="Login">Login of the folder</param>
        /// <param name="FileId">ID of the file</param>
        /// <returns>Returns, whether the change of the description was successful</returns>
        public static bool ChangeFileDescription(string Login, string FileId, string NewDescription)
        {
            // Sends set_file with a new description, then refreshes the local entry by taking it
            // out of allFiles and the file structure, updating the description and modifier data,
            // and inserting it again. It returns true on success and false on any failure status
            // or exception.
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;

            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = Login;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";       
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                // Call 3 is set_file with the file id and the description; other methods here use
                // set_file with other pairs, such as name, folder_id or the notification settings.
                Functions[3][0][1] = "set_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "description";
                Functions[3][2][1] = NewDescription;


                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    FileEntry File = null;

                    // Removes every entry matching Id and Login and keeps the last one found. If
                    // none matches, File stays null, the next line throws, and the outer catch
                    // reports a connection failure and returns false even though the server
                    // accepted the change.
                    for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
                    {
                        FileEntry TestFile = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                        if (TestFile.Id.Equals(FileId) && TestFile.Login.Equals(Login))
                        {
                            PluginClass.PanelForm.FileInformation.allFiles.Remove(TestFile);
                            File = TestFile;
                        }

                    }
                    
                    // The entry leaves the structure under its current Id before any field changes
                    // and is reinserted after the update, so the structure shows the new values.
                    PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(File.Id, Login);
                    File.Description = NewDescription;
                    // The modification time is the reply's "date" in seconds added to the epoch
                    // base, so 3600 adds one hour; the modifier becomes the configured current
                    // user.
                    DateTime ChangeDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                    ChangeDate = ChangeDate.AddSeconds(Seconds);                    
                    File.ModifiedUser.Date = ChangeDate;
                    File.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    File.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    File.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    // Re-added at the end of allFiles, so the entry's position in that list
                    // changes.
                    PluginClass.PanelForm.FileInformation.allFiles.Add(File);
                    PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(File, Login);
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        // RETRY repeats the whole change with the same arguments.
                        return FileEntry.ChangeFileDescription(Login, FileId, NewDescription);
                    }
                    // RESUME stores the session id and continues into the ERROR and FATAL tests,
                    // which do not match, so the method returns false.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    // ERROR and FATAL show the server's error text and return false without
                    // changing the local entry.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                PluginClass.PanelForm.Cursor = Cursors.Default;
                WebweaverResourcesClass MyResources = new WebweaverResourcesClass(typeof(FileEntry));
                MessageBox.Show(MyResources.GetString("Admin.ConnectionFailure.Text"), MyResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Changes the name of the file
        /// </summary>
        /// <param name="Login">Login of the folder</param>
        /// <param name="FileId">ID of the file</param>
        /// <returns>Returns, whether the change of the name was successful</returns>
        public static bool ChangeFileName(string Login, string FileId, string NewName)
        {
            // Renames a file on the server with set_file and a new name, then rebuilds the local
            // entry: it is removed from allFiles and the structure, FileName and the name part of
            // Id are replaced, and it is inserted again.
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));
            for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
            {
                FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                if (File.Id.Equals(FileId) && File.Login.Equals(Login))
                {
                }
            }
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = Login;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";       
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "set_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "name";
                // The new name is sent as given, without RemoveSpecialCharactersFromFileName.
                Functions[3][2][1] = NewName;

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    FileEntry File = null;

                    // Same lookup as in ChangeFileDescription: the last matching entry is kept,
                    // and a missing entry makes the following lines throw into the outer catch.
                    for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
                    {
                        FileEntry TestFile = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                        if (TestFile.Id.Equals(FileId) && TestFile.Login.Equals(Login))
                        {
                            PluginClass.PanelForm.FileInformation.allFiles.Remove(TestFile);
                            File = TestFile;
                        }

                    }
                    // Removal uses the old Id, so it has to come before Id is rewritten below; the
                    // reinsertion after the rewrite registers the entry under its new Id.
                    PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(File.Id, Login);
                    File.FileName = NewName;
                    // Keeps everything up to and including the last comma and appends the new
                    // name: "12/34,old.txt" renamed to "new.txt" becomes "12/34,new.txt". Without
                    // a comma, LastIndexOf gives -1, the prefix is empty and Id becomes just
                    // "new.txt".
                    string OldIDWithoutName = File.Id.Substring(0, File.Id.LastIndexOf(',') + 1);
                    File.Id = OldIDWithoutName + NewName;                    
                    PluginClass.PanelForm.FileInformation.allFiles.Add(File);
                    PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(File, Login);
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    // RETRY repeats the rename with the same arguments; RESUME below only stores
                    // the session id and ends in false.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.ChangeFileName(Login, FileId, NewName);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    // ERROR and FATAL show the server's text and return false; the local entry
                    // keeps its old name.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                PluginClass.PanelForm.Cursor = Cursors.Default;
                MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Downloads and saves the files
        /// </summary>
        /// <param name="Login">Login of the folder</param>
        /// <param name="FileIdList">ArrayList of File Ids</param>
        /// <param name="LocalPath">Path of local folder, where to save the file</param>
        /// <returns>Returns, whether the download and save was successful</returns>
        public static bool DownloadAndSaveFilesPartial(string Login, ArrayList FileIdList, string LocalPath)
        {
            // Chunked counterpart of DownloadAndSaveFiles: after the same overwrite question for
            // each existing local file, every remaining id is downloaded on its own through the
            // chunked DownloadFile into a temp folder and then moved into LocalPath. This method
            // makes no size-limit check of its own.
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            ArrayList NotOverwriteFileIdArrayList = new ArrayList();
            for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
            {
                FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                if (File.Id.Equals(FileIdList[0].ToString()) && File.Login.Equals(Login))
                {
                    if (File.Readable.Equals(0))
                    {
                    }
                }
            }
            for (int i = 0; i <= FileIdList.Count - 1; i++)
            {
                // Same local name derivation as in DownloadAndSaveFiles: text from the last '/',
                // sanitized so the slash becomes '_', then cut after the first comma.
                string FileName = FileIdList[i].ToString().Substring(FileIdList[i].ToString().LastIndexOf("/"));
                FileName = FileEntry.RemoveSpecialCharactersFromFileName(FileName);
                FileName = FileName.Substring(FileName.IndexOf(",") + 1);
                if (File.Exists(LocalPath + Path.DirectorySeparatorChar + FileName))
                {
                    string OverwriteMessageText = myResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text");
                    OverwriteMessageText = OverwriteMessageText.Replace("%1", LocalPath + Path.DirectorySeparatorChar + FileName);
                    // Yes keeps the id for download and replacement of the local file; No drops
                    // it.
                    if (MessageBox.Show(OverwriteMessageText, myResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
                    {
                        NotOverwriteFileIdArrayList.Add(FileIdList[i].ToString());
                    }
                }
                else
                {
                    NotOverwriteFileIdArrayList.Add(FileIdList[i].ToString());
                }
            }
            FileIdList = NotOverwriteFileIdArrayList;

            // When every id was declined, the method returns true without downloading anything.
            if (NotOverwriteFileIdArrayList.Count.Equals(0))
            {
                return true;
            }
            for (int i = 0; i <= NotOverwriteFileIdArrayList.Count - 1; i++)
            {
                // The chunk size is read from PriveTix.MainFileEntry.upAndDownloadPartSize for
                // each file.
                long PartSize = PriveTix.MainFileEntry.upAndDownloadPartSize;
                // Starting at Offset 0 resets and shows the progress bar for each file. An empty
                // result means that download failed or was refused, with its messages already
                // shown, and the loop goes on to the next id.
                string DownloadResult = FileEntry.DownloadFile(FileIdList[i].ToString(), Login, 0, PartSize);
                if (!DownloadResult.Equals(""))
                {
                    try
                    {
                        // The target keeps the downloaded file's name, the sanitized server name,
                        // which can differ from the name used in the overwrite question; an
                        // existing file of that name is deleted first because File.Move does not
                        // overwrite.
                        if (File.Exists(LocalPath + Path.DirectorySeparatorChar + Path.GetFileName(DownloadResult)))
                        {
                            File.Delete(LocalPath + Path.DirectorySeparatorChar + Path.GetFileName(DownloadResult));
                        }
                        File.Move(DownloadResult, LocalPath + Path.DirectorySeparatorChar + Path.GetFileName(DownloadResult));
                        // Directory.Delete without the recursive flag succeeds here because the
                        // moved file was the temp folder's only content; a non-empty folder would
                        // throw into the catch below.
                        Directory.Delete(Path.GetDirectoryName(DownloadResult));
                    }
                    catch (Exception Ex)
                    {
                        // A failed move or cleanup tries to delete the downloaded temp file,
                        // ignoring errors from that, shows the local-file error and stops the
                        // batch with false.
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        try
                        {
                            File.Delete(DownloadResult);
                        }
                        catch (Exception Ex2)
                        {
                        }

                        MessageBox.Show(myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Upload through session files. The first PartSize bytes create a session file, later
        /// parts are appended, and the session file is then imported into FolderId and deleted.
        /// Files no larger than PartSize go through UploadFile instead. It returns the new entry or
        /// null. A user with only the "client" right, or with no admin right on a non-writeable
        /// folder, is refused. Description (a written-back file's) is offered in the dialog.
        /// </summary>
        public static FileEntry UploadFileSessionFiles(string FilePath, string FolderId, string Login, int PartSize, string Description)
        {
            // NewFile is the read stream over the local file; it stays open while parts are read
            // and is closed before the session file is imported.
            FileStream NewFile = null;
            string FileName = "";
            string Base64FileContent = "";
            byte[] Miniature = null;
            long FileSize = 0;
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            // Derives the user's client right for Login: the own login counts as "client_admin",
            // otherwise the last member right starting with "client" wins, and a Login not found
            // among the institutions leaves an empty string.
            string BlackRight = "";
            for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
            {
                MemberOfInstitutionEntryClass InstitutionMember = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                if (InstitutionMember.Login.Equals(Login))
                {
                    ArrayList InstitutionRights = null;
                    if (Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
                    {
                        InstitutionRights = new ArrayList();
                        InstitutionRights.Add("client_admin");
                    }
                    else
                    {
                        InstitutionRights = InstitutionMember.MemberRights;
                    }
                    for (int j = 0; j <= InstitutionRights.Count - 1; j++)
                    {
                        if (InstitutionRights[j].ToString().StartsWith("client"))
                        {
                            BlackRight = InstitutionRights[j].ToString();
                        }
                    }
                }
            }
            // Only the exact right "client" is refused outright, with the no-write-right message.
            if (BlackRight.Equals("client"))
            {
                MessageBox.Show(myResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Text"), myResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                return null;
            }
            // For the target folder, a Writeable value of 0 refuses the upload unless the right
            // contains "admin": "client_admin" passes, an empty right does not.
            for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
            {
                FolderEntry TestFolder = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
                if (FolderId.Equals(TestFolder.Id) && Login.Equals(TestFolder.Login))
                {
                    if (TestFolder.Writeable.Equals(0) && !BlackRight.Contains("admin"))
                    {
                        MessageBox.Show(myResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Text"), myResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return null;
                    }
                }
            }
            try
            {
                // The uploading status text is set before the file is opened; the refusal paths
                // above return before touching it.
                PluginClass.PanelForm.MainStatusStripItems()[0].Text = myResources.GetString("Filestorage.FilesAreUploading.Text");
                NewFile = File.OpenRead(FilePath);
                FileName = Path.GetFileName(FilePath);
                FileSize = NewFile.Length;
                // Files no bigger than one part go through the single-request UploadFile with the
                // same Description. Zero-byte files also take this branch for any non-negative
                // PartSize, so UploadFile's zero-byte message covers them.
                if (FileSize <= PartSize)
                {
                    NewFile.Close();
                    NewFile.Dispose();
                    return UploadFile(FilePath, FolderId, Login, Description);
                }
                // Thumbnails are chosen by the same extension tests as in UploadFile, with the
                // same Contains matching.
                if (Path.GetExtension(FilePath).ToLower().Contains("jpg"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForJPG(FilePath);
                }
                if (Path.GetExtension(FilePath).ToLower().Contains("gif"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForGIF(FilePath);
                }
                if (Path.GetExtension(FilePath).ToLower().Contains("odt") || Path.GetExtension(FilePath).ToLower().Contains("ods") || Path.GetExtension(FilePath).ToLower().Contains("odp"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForOpenDocumentFormat(FilePath);
                }
                if (Path.GetExtension(FilePath).ToLower().Contains("notebook"))
                {
                    Miniature = ThumbnailClass.CreateThumbnailForSmartNotebookFormat(FilePath);
                }

                // The first PartSize bytes become the data of the session file created by
                // add_file; since FileSize exceeds PartSize on this path, a full first part
                // exists.
                byte[] FileContentPart = new byte[PartSize];
                NewFile.Read(FileContentPart, 0, PartSize);
                Base64FileContent = System.Convert.ToBase64String(FileContentPart);

                // The maximum is the number of parts after the first plus two: for 25 MB in 10 MB
                // parts, 25 / 10 = 2, plus 2 gives 4, reached by one step after add_file, one per
                // append at 10 MB and 20 MB, and one after the session file is deleted.
                PluginClass.PanelForm.GetMainProgressBar().Maximum = Convert.ToInt32(FileSize / PartSize) + 2;
                PluginClass.PanelForm.GetMainProgressBar().Value = 0;
                PluginClass.PanelForm.GetMainProgressBar().Visible = true;
                PluginClass.PanelForm.MainStatusStripRefresh();
                // Same FolderId rule as in UploadFile: an id without '/' is sent as an empty
                // string.
                if (!FolderId.Contains("/"))
                {
                    FolderId = "";
                }

                FileInfo actualfile = new FileInfo(FilePath);
                if (actualfile.Length.Equals(0))
                {
                    MessageBox.Show(myResources.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Text"), myResources.GetString("Filestorage.FileEntryClass.NoUploadOfFilesWithNullBytes.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    NewFile.Close();
                    return null;
                }
            }
            catch (Exception Ex)
            {
                // Errors while opening, reading or creating thumbnails show the reading error;
                // closing is attempted in its own try because NewFile is still null when OpenRead
                // failed.
                MessageBox.Show(myResources.GetString("Filestorage.FileEntryClass.FileReadingError.Text"), myResources.GetString("Filestorage.FileEntryClass.FileReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    NewFile.Close();
                }
                catch (Exception Ex2)
                {
                }

                return null;
            }

            // The description is settled before any data is sent. Unlike UploadFile, the
            // Description argument is kept when the dialog is switched off, and only an opt-out
            // for this upload session clears it.
            if (PluginClass.AlwaysEnterFileDescriptionBeforeUpload.Equals(true) && NewFolder.noFileDescriptionEntering.Equals(false))
            {
                if (EnterDescription.EnterNoFurtherDescriptionsthisUploadSession.Equals(false))
                {

                    EnterDescription myNewForm = new EnterDescription();
                    if (Description.Equals(""))
                    {
                        myNewForm.SetForm(FilePath);
                    }
                    else
                    {
                        myNewForm.SetForm(FilePath, Description);
                    }
                    if (PluginClass.PanelForm.ShowOnWindowThread(myNewForm).Equals(DialogResult.OK))
                    {
                        Description = myNewForm.DescriptionTextBox.Text;
                    }
                    else
                    {
                        // Abort cancels before any network traffic, restoring bar, cursor and
                        // status text and closing the stream; any other non-OK result uploads with
                        // an empty description.
                        if (myNewForm.DialogResult.Equals(DialogResult.Abort))
                        {
                            PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                            PluginClass.PanelForm.Cursor = Cursors.Default;
                            PluginClass.PanelForm.MainStatusStripItems()[0].Text = myResources.GetString("Filestorage.Ready.Text");
                            NewFile.Close();
                            return null;
                        }
                        Description = "";
                    }
                }
                else
                {
                    Description = "";
                }
            }

            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                // First request: a preamble whose set_focus names the session_files object without
                // a login, then add_file with the name and the first part Base64-encoded; the
                // reply's file id names the new session file.
                string[][][] FirstFunction = null;
                FirstFunction = new string[4][][];
                FirstFunction[0] = new string[2][];
                FirstFunction[1] = new string[2][];
                FirstFunction[2] = new string[2][];
                FirstFunction[3] = new string[3][];
                FirstFunction[0][0] = new string[2];
                FirstFunction[0][0][0] = "method";
                FirstFunction[0][0][1] = "set_session";
                FirstFunction[0][1] = new string[2];
                FirstFunction[0][1][0] = "session_id";
                FirstFunction[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                FirstFunction[1][0] = new string[2];
                FirstFunction[1][0][0] = "method";
                FirstFunction[1][0][1] = "set_options";
                FirstFunction[1][1] = new string[2];
                FirstFunction[1][1][0] = "output";
                FirstFunction[1][1][1] = "serialized";
                FirstFunction[2][0] = new string[2];
                FirstFunction[2][0][0] = "method";
                FirstFunction[2][0][1] = "set_focus";
                FirstFunction[2][1] = new string[2];
                FirstFunction[2][1][0] = "object";
                FirstFunction[2][1][1] = "session_files";
                FirstFunction[3][0] = new string[2];
                FirstFunction[3][0][0] = "method";
                FirstFunction[3][0][1] = "add_file";
                FirstFunction[3][1] = new string[2];
                FirstFunction[3][1][0] = "name";
                FirstFunction[3][1][1] = FileName;
                FirstFunction[3][2] = new string[2];
                FirstFunction[3][2][0] = "data";
                FirstFunction[3][2][1] = Base64FileContent;

                // Application.DoEvents processes pending window messages so the status and
                // progress changes are painted before the blocking call.
                Application.DoEvents();

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(FirstFunction));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    PluginClass.PanelForm.GetMainProgressBar().Value++;
                    Application.DoEvents();
                    Hashtable UploadedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");

                    // This id is the handle for every later append, for the import into the folder
                    // and for the final deletion.
                    string NewSessionFileId = UploadedFile["id"].ToString();

                    if (FileSize > PartSize)
                    {
                        // Loop trace for 25 MB in 10 MB parts: i is 10 MB, then 20 MB, and stops
                        // at 30 MB, which is not below FileSize. The offset and step are int,
                        // matching PartSize.
                        for (int i = PartSize; i < FileSize; i = i + PartSize)
                        {
                            byte[] FileContentPart2 = new byte[PartSize];
                            // Seeking to i before each read keeps every part aligned with its
                            // offset in the file.
                            NewFile.Seek(i, System.IO.SeekOrigin.Begin);
                            int numberOfBytesRead = NewFile.Read(FileContentPart2, 0, PartSize);


                            // The last part is usually short: for 25 MB in 10 MB parts the read at
                            // 20 MB returns 5 MB, and only those bytes are copied into a new
                            // array, so no zero padding is appended to the session file.
                            if (numberOfBytesRead < PartSize)
                            {
                                byte[] FileContentPart3 = new byte[numberOfBytesRead];
                                System.Array.ConstrainedCopy(FileContentPart2, 0, FileContentPart3, 0, numberOfBytesRead);
                                FileContentPart2 = FileContentPart3;
                            }

                            // A failed append closes the stream, hides the bar and throws, so the
                            // outer catch shows the connection failure and returns null.
                            if (FileEntry.AppendFileSessionFiles(FileContentPart2, NewSessionFileId).Equals(false))
                            {
                                NewFile.Close();
                                PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                                throw (new Exception());
                            }
                            PluginClass.PanelForm.GetMainProgressBar().Value++;
                            Application.DoEvents();
                        }
                    }
                    NewFile.Close();
                    // Imports the assembled session file into FolderId under Login with the
                    // description and thumbnail; a null result is turned into an exception handled
                    // by the outer catch.
                    FileEntry CopiedFileEntry = FileEntry.CopySessionFileToPanel(NewSessionFileId, FolderId, Description, Miniature, Login);
                    if (CopiedFileEntry == null)
                    {
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        PluginClass.PanelForm.GetMainProgressBar().Value = 0;
                        throw (new Exception());
                    }
                    // The session file is deleted after a successful import; if deletion fails,
                    // the method ends in the catch and returns null before the imported entry is
                    // added to allFiles.
                    ArrayList SessionFileIdArrayList = new ArrayList();
                    SessionFileIdArrayList.Add(NewSessionFileId);
                    if (FileEntry.DeleteSessionFiles(SessionFileIdArrayList).Equals(false))
                    {
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        PluginClass.PanelForm.GetMainProgressBar().Value = 0;
                        throw (new Exception());
                    }
                    PluginClass.PanelForm.GetMainProgressBar().Value++;
                    // Only now is the entry recorded locally, followed by the same quota refresh
                    // as in UploadFile, including its null return when no quota can be fetched.
                    PluginClass.PanelForm.FileInformation.allFiles.Add(CopiedFileEntry);
                    PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(CopiedFileEntry, Login);
                    PluginClass.PanelForm.MainStatusStripItems()[0].Text = myResources.GetString("Filestorage.Ready.Text");
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    for (int j = 0; j <= PluginClass.PanelForm.FileInformation.quotaList.Count - 1; j++)
                    {
                        QuotaEntry TestQuota = PluginClass.PanelForm.FileInformation.quotaList[j];
                        if (TestQuota.Login.Equals(Login))
                        {
                            TestQuota = QuotaEntry.GetActualQuotas("external", Login);
                            if (TestQuota == null)
                            {
                                return null;
                            }
                            PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(j);
                            PluginClass.PanelForm.FileInformation.quotaList.Add(TestQuota);

                        }
                    }
                    return CopiedFileEntry;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    // RETRY restarts this method with the same arguments, so the rights checks run
                    // again and the description dialog can appear again.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.UploadFileSessionFiles(FilePath, FolderId, Login, PartSize, Description);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.UploadFile(FilePath, FolderId, Login);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR and FATAL hide the bar, show the server's error text and return
                        // null; the stream opened above is not used further.
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        PluginClass.PanelForm.GetMainProgressBar().Visible = false;
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception Ex)
            {
                // The exception text is searched for ThreadAbortException so an aborted upload
                // thread ends quietly with null; any error while resetting the cursor or showing
                // the message is ignored.
                if (!Ex.ToString().Contains("System.Threading.ThreadAbortException"))
                {
                    try
                    {
                        PluginClass.PanelForm.Cursor = Cursors.Default;
                        MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception Ex2)
                    {
                    }
                }
                return null;
            }
        }
        public static bool DeleteSessionFiles(ArrayList SessionFileIdArrayList)
        {
            // Deletes session files in one request with a delete_file call per id on the
            // session_files object. It returns true on success; RETRY and RESUME repeat the
            // request, and ERROR, FATAL, other statuses and exceptions give false, exceptions
            // without any message.
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] Functions = null;
                Functions = new string[3 + SessionFileIdArrayList.Count][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                // set_focus here carries only the object pair, without a login.
                Functions[2] = new string[2][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "object";
                Functions[2][1][1] = "session_files";
                for (int i = 0; i <= SessionFileIdArrayList.Count - 1; i++)
                {
                    Functions[3 + i] = new string[2][];
                    Functions[3 + i][0] = new string[2];
                    Functions[3 + i][0][0] = "method";
                    Functions[3 + i][0][1] = "delete_file";
                    Functions[3 + i][1] = new string[2];
                    Functions[3 + i][1][0] = "id";
                    Functions[3 + i][1][1] = SessionFileIdArrayList[i].ToString();
                }
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.DeleteSessionFiles(SessionFileIdArrayList);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        // The preamble's three calls are counted too, so subtracting 3 leaves the
                        // deletions that succeeded: with four ids and a count of 5, the first two
                        // are removed from the caller's list and the last two are requested again.
                        int SuccessfulFiles = ResponseHandler.GetNumberOfOKCalledFunctions() - 3;
                        SessionFileIdArrayList.RemoveRange(0, SuccessfulFiles);

                        return FileEntry.DeleteSessionFiles(SessionFileIdArrayList);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR and FATAL show the server's text and end in false.
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                // Exceptions give false with no message and no cursor reset.
                return false;
            }
        }

        /// <summary>
        /// Appends one Base64-encoded part to the session file FileId. It returns true only for a
        /// success reply; any other status returns false after storing the session id for RESUME,
        /// FATAL and ERROR, with no message and no retry, leaving error handling to the caller.
        /// </summary>
        public static bool AppendFileSessionFiles(byte[] AppendContent, string FileId)
        {
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[2][];
                Functions[3] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "object";
                Functions[2][1][1] = "session_files";
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "append_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "data";
                // The whole part is encoded in memory; Base64 uses four characters per three
                // bytes, so a 10 MB part becomes about 13.3 MB of text.
                Functions[3][2][1] = System.Convert.ToBase64String(AppendContent);

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                }
                else
                {
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                // Exceptions reset the cursor and return false.
                PluginClass.PanelForm.Cursor = Cursors.Default;
                return false;
            }
            // Reached only from the success branch; every other path returns inside the try or the
            // catch.
            return true;
        }

        /// <summary>
        /// Imports a session file into FolderId of Login's storage with import_session_file and
        /// returns a FileEntry built from the reply, or null. The entry is not added to allFiles;
        /// UploadFileSessionFiles does that after deleting the session file.
        /// </summary>
        public static FileEntry CopySessionFileToPanel(string SessionFileId, string FolderId, string FileDescription, byte[] ThumbnailData, string Login)
        {
            try
            {
                HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                // Four pairs without a thumbnail (method, id, folder_id, description), five with
                // miniature_data.
                if (ThumbnailData == null)
                {
                    Functions[3] = new string[4][];
                }
                else
                {
                    Functions[3] = new string[5][];
                }
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = Login;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "import_session_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = SessionFileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "folder_id";
                Functions[3][2][1] = FolderId;
                Functions[3][3] = new string[2];
                Functions[3][3][0] = "description";
                Functions[3][3][1] = FileDescription;
                if (ThumbnailData != null)
                {
                    Functions[3][4] = new string[2];
                    Functions[3][4][0] = "miniature_data";
                    Functions[3][4][1] = System.Convert.ToBase64String(ThumbnailData);
                }
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    // Entry built as in UploadFile: both rights set to 1, creator and modifier the
                    // current user, and the time the reply's "date" in seconds added to the epoch
                    // base.
                    Hashtable UploadedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    FileEntry NewFile = new FileEntry();
                    NewFile.FileName = UploadedFile["name"].ToString();
                    NewFile.Id = UploadedFile["id"].ToString();
                    NewFile.FileSize = Convert.ToInt64(UploadedFile["size"].ToString());
                    NewFile.Description = UploadedFile["description"].ToString();
                    NewFile.Readable = 1;
                    NewFile.Writeable = 1;
                    NewFile.CreationUser = new UserEntry();
                    NewFile.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    NewFile.Login = Login;
                    DateTime CreationDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                    CreationDate = CreationDate.AddSeconds(Seconds);
                    NewFile.CreationUser.Date = CreationDate;
                    NewFile.ModifiedUser = new UserEntry();
                    NewFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    NewFile.ModifiedUser.Date = CreationDate;
                    if (ThumbnailData != null)
                    {
                        NewFile.Data = ThumbnailData;
                    }

                    return NewFile;
                }
                else
                {
                    // Failure statuses only refresh the session id, RETRY not even that, and
                    // return null without messages; exceptions also give null.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }

                    return null;
                }
            }
            catch (Exception Ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches one chunk of a storage file at Offset with limit PartSize, the size the caller
        /// advances by. It returns the decoded bytes, or null on failure.
        /// RESUME retries the same chunk recursively.
        /// </summary>
        private static byte[] AppendLocalFile(string FileId, string Login, int Offset, long PartSize)
        {
            // Same request shape as the chunked DownloadFile; Offset arrives as int and is sent as
            // decimal text together with the limit.
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[4][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "object";
                Functions[2][1][1] = "external";
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "login";
                Functions[2][2][1] = Login;
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "get_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "offset";
                Functions[3][2][1] = Offset.ToString();
                Functions[3][3] = new string[2];
                Functions[3][3][0] = "limit";
                Functions[3][3][1] = PartSize.ToString();

                // Sets the wait cursor without resetting it; the chunked DownloadFile resets the
                // cursor when it finishes or fails.
                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    Hashtable CreateFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    // Name and size are parsed from the reply, but only the decoded data is
                    // returned; a missing key throws and yields null through the catch.
                    string FileName = CreateFile["name"].ToString();
                    long FileSize = Convert.ToInt64(CreateFile["size"].ToString());
                    string FileBase64Content = CreateFile["data"].ToString();
                    byte[] Buffer = System.Convert.FromBase64String(FileBase64Content);
                    return Buffer;
                }
                else
                {
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.AppendLocalFile(FileId, Login, Offset, PartSize);
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    else if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    }
                    // RETRY, FATAL, ERROR and other statuses return null; FATAL and ERROR store
                    // the session id first.
                    return null;
                }
            }
            catch (Exception Ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the file and folder structure in the temporary folder for an opening with a program
        /// </summary>
        /// <param name="FileId">ID of the file</param>
        /// <param name="CurrentLogin">Login of the directory</param>
        /// <returns>Returns, whether the file and folder structure is complete in the temporary folder</returns>
        public static string CreateLocalTempPath(string FileId, string CurrentLogin)
        {
            // Only computes a path: the first allFiles entry matching FileId and CurrentLogin
            // supplies the name, and a random numbered folder under MainForm.TempPath is put in
            // front, such as "...\Tmp\815\report.pdf". Unlike the download methods it neither
            // checks whether that folder exists nor creates it; an unknown file gives an empty
            // string.
            string FileName = "";
            for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
            {
                FileEntry CurrentFile = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                if (FileId.Equals(CurrentFile.Id) && CurrentFile.Login.Equals(CurrentLogin))
                {
                    FileName = CurrentFile.FileName;
                    break;
                }
            }
            if (FileName != "")
            {
                Random aRandomObject = new Random((int)DateTime.Now.Ticks);
                string TempPath = MainForm.TempPath + Path.DirectorySeparatorChar + aRandomObject.Next(0, 10000).ToString();
                // Same doubled-backslash collapse as in DownloadFile.
                TempPath = TempPath.Replace("\\\\", "\\");
                return TempPath + Path.DirectorySeparatorChar + FileName;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Creates a null byte file
        /// </summary>
        /// <param name="LocalPath">File path to create the null byte file</param>
        /// <returns>Returns, whether the file creation was successful</returns>
        public static bool CreateLocalNullByteFile(string LocalPath)
        {
            // Creates the parent folders and an empty file at LocalPath, truncating an existing
            // file to zero bytes. A bare file name has an empty directory part, for which
            // Directory.CreateDirectory throws, so such a path returns false, as does any other
            // I/O error.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LocalPath));
                FileStream newFile = File.Create(LocalPath);
                // The stream from File.Create is closed at once so the new file is not left open.
                newFile.Close();
                return true;
            }
            catch (Exception Ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Downloads and saves the file
        /// </summary>
        /// <param name="FileId">ID of the file</param>
        /// <param name="Login">Login of the folder</param>
        /// <param name="LocalFilePath">File path of the file</param>
        /// <returns>Returns, whether the file was successful downloaded and saved</returns>
        public static bool DownloadAndSaveFile(string FileId, string Login, string LocalFilePath)
        {
            // Downloads one file in chunks and moves it to LocalFilePath, replacing an existing
            // file; unlike DownloadAndSaveFilesPartial it asks no overwrite question. It returns
            // true after the move and false otherwise.
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));

            ArrayList NotOverwriteFileIdArrayList = new ArrayList();
            for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
            {
                FileEntry File = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
            }

            // Chunk size from PriveTix.MainFileEntry.upAndDownloadPartSize; Offset 0 resets and
            // shows the progress bar.
            long PartSize = PriveTix.MainFileEntry.upAndDownloadPartSize;
            string DownloadResult = FileEntry.DownloadFile(FileId, Login, 0, PartSize);
            if (!DownloadResult.Equals(""))
            {
                try
                {
                    // File.Move does not overwrite, so an existing file at the target is deleted
                    // first; then the now empty temp folder is removed.
                    if (File.Exists(LocalFilePath))
                    {
                        File.Delete(LocalFilePath);
                    }
                    File.Move(DownloadResult, LocalFilePath);
                    Directory.Delete(Path.GetDirectoryName(DownloadResult));
                    return true;
                }
                catch (Exception Ex)
                {
                    // A failed move tries to delete the downloaded temp file, shows the local-file
                    // error and returns false.
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    try
                    {
                        File.Delete(DownloadResult);
                    }
                    catch (Exception Ex2)
                    {
                    }

                    MessageBox.Show(myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), myResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // When the download failed, an existing file at LocalFilePath is deleted too
                // before false is returned, so no older copy stays at that path.
                if (File.Exists(LocalFilePath))
                {
                    File.Delete(LocalFilePath);
                }
                return false;
            }
        }

        /// <summary>
        /// Adds a login to notification, whether the file was downloaded
        /// </summary>
        /// <param name="CurrentLogin">Current login of the manage console</param>
        /// <param name="FileId">ID of the file</param>
        /// <param name="NewNotificationLogin">File to add to download notification</param>
        /// <returns>Returns, whether the addition of a login to download notification was successful</returns>
        public static bool AddFileNotificationLogin(string CurrentLogin, string FileId, string NewNotificationLogin)
        {
            // Adds a login to a file's download notification list on the server with set_file and
            // download_notification_add_login, then updates the local entry's modifier data and
            // appends a NotificationUser built from the reply. RETRY and RESUME repeat the call;
            // ERROR and FATAL show the server's text and give false.
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;

            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = CurrentLogin;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "set_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "download_notification_add_login";
                Functions[3][2][1] = NewNotificationLogin;

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    FileEntry File = null;

                    // The entry is taken out of allFiles and the structure and put back after the
                    // change; a missing entry leaves File null, so the first access to its fields
                    // throws into the outer catch.
                    for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
                    {
                        FileEntry TestFile = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                        if (TestFile.Id.Equals(FileId) && TestFile.Login.Equals(CurrentLogin))
                        {
                            PluginClass.PanelForm.FileInformation.allFiles.Remove(TestFile);
                            File = TestFile;
                        }

                    }
                    // Removal from the structure uses the FileId argument, so it runs even when no
                    // entry was found.
                    PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(FileId, CurrentLogin);

                    DateTime ChangeDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                    ChangeDate = ChangeDate.AddSeconds(Seconds);
                    File.ModifiedUser.Date = ChangeDate;
                    File.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    File.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    File.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    Hashtable ChangedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    NotificationUser newNotificationUser = new NotificationUser();

                    // The reply's file carries download_notification, a Hashtable whose "users" is
                    // an ArrayList of Hashtables with "login", "name_hr" and "type"; the one whose
                    // login equals NewNotificationLogin fills the new NotificationUser, with type
                    // parsed as the int role.
                    Hashtable downloadNotification = (Hashtable)(ChangedFile["download_notification"]);
                    ArrayList notificationUsers = (ArrayList)downloadNotification["users"];
                    for (int i = 0; i <= notificationUsers.Count - 1; i++)
                    {
                        Hashtable notificationUser = (Hashtable)notificationUsers[i];
                        if (notificationUser["login"].ToString().Equals(NewNotificationLogin))
                        {
                            newNotificationUser.Login = NewNotificationLogin;
                            newNotificationUser.FullName = notificationUser["name_hr"].ToString();
                            newNotificationUser.Role = Convert.ToInt32(notificationUser["type"].ToString());
                        }
                    }
                    // The NotificationUser is appended even when no listed user matched, with its
                    // fields as its constructor left them; a login already in the list is appended
                    // again.
                    File.DownloadNotificationsList.Add(newNotificationUser);
                    PluginClass.PanelForm.FileInformation.allFiles.Add(File);
                    PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(File, CurrentLogin);
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.AddFileNotificationLogin(CurrentLogin, FileId, NewNotificationLogin);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.AddFileNotificationLogin(CurrentLogin, FileId, NewNotificationLogin);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                PluginClass.PanelForm.Cursor = Cursors.Default;
                // This catch takes its message strings from FolderEntry's resources rather than
                // from FileEntry's.
                WebweaverResourcesClass MyResources = new WebweaverResourcesClass(typeof(FolderEntry));
                MessageBox.Show(MyResources.GetString("Admin.ConnectionFailure.Text"), MyResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Removes a login from notification, whether the file was downloaded
        /// </summary>
        /// <param name="CurrentLogin">Login of the manage console</param>
        /// <param name="FileId">ID of the file</param>
        /// <param name="DeleteNotificationLogin">File to remove from download notification</param>
        /// <returns></returns>
        public static bool DeleteFileNotificationLogin(string CurrentLogin, string FileId, string DeleteNotificationLogin)
        {
            // Removes a login from a file's download notification list on the server with
            // download_notification_delete_login, then updates the local entry's modifier data and
            // drops matching NotificationUser objects. RETRY and RESUME repeat the call; ERROR and
            // FATAL show the server's text and give false.
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;

            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = CurrentLogin;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "set_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "download_notification_delete_login";
                Functions[3][2][1] = DeleteNotificationLogin;

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    // Same remove-and-reinsert pattern as the other change methods; a missing
                    // entry makes File null and the structure removal on the next statement throws
                    // into the outer catch.
                    FileEntry File = null;

                    for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
                    {
                        FileEntry TestFile = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                        if (TestFile.Id.Equals(FileId) && TestFile.Login.Equals(CurrentLogin))
                        {
                            PluginClass.PanelForm.FileInformation.allFiles.Remove(TestFile);
                            File = TestFile;
                        }

                    }
                    PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(File.Id, CurrentLogin);
                    DateTime ChangeDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                    ChangeDate = ChangeDate.AddSeconds(Seconds);
                    File.ModifiedUser.Date = ChangeDate;
                    File.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    File.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    File.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    Hashtable ChangedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");

                    // Entries whose Login equals DeleteNotificationLogin are removed from the
                    // local list; the list is compared by login only.
                    for (int i = 0; i <= File.DownloadNotificationsList.Count-1; i++)
                    {
                        NotificationUser deleteUsersNotification = File.DownloadNotificationsList[i];
                        if (deleteUsersNotification.Login.Equals(DeleteNotificationLogin))
                        {
                            File.DownloadNotificationsList.Remove(deleteUsersNotification);
                        }
                    }

                    PluginClass.PanelForm.FileInformation.allFiles.Add(File);
                    PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(File, CurrentLogin);
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.DeleteFileNotificationLogin(CurrentLogin, FileId, DeleteNotificationLogin);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.DeleteFileNotificationLogin(CurrentLogin, FileId, DeleteNotificationLogin);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                PluginClass.PanelForm.Cursor = Cursors.Default;
                // Connection failures use FolderEntry's resource strings, as in
                // AddFileNotificationLogin.
                WebweaverResourcesClass MyResources = new WebweaverResourcesClass(typeof(FolderEntry));
                MessageBox.Show(MyResources.GetString("Admin.ConnectionFailure.Text"), MyResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Changes file notification
        /// </summary>
        /// <param name="FileId">ID of the file</param>
        /// <param name="CurrentLogin">Login of the folder</param>
        /// <param name="NotificationValue">Whether to use notification or not</param>
        /// <returns></returns>
        public static bool ChangeFileNotification(string FileId, string CurrentLogin, bool NotificationValue)
        {
            // Switches the owner's own download notification on or off with set_file and
            // download_notification_me, then refreshes the local entry. RETRY and RESUME repeat
            // the call; ERROR and FATAL show the server's text and give false.
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;

            try
            {
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[3][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = CurrentLogin;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "set_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "download_notification_me";
                // The flag travels as "1" or "0"; after success the same choice is stored as 1 or
                // 0 in OwnerDownloadNotification.
                if (NotificationValue.Equals(true))
                {
                    Functions[3][2][1] = "1";
                }
                else
                {
                    Functions[3][2][1] = "0";
                }

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    FileEntry File = null;

                    for (int i = 0; i <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
                    {
                        FileEntry TestFile = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
                        if (TestFile.Id.Equals(FileId) && TestFile.Login.Equals(CurrentLogin))
                        {
                            PluginClass.PanelForm.FileInformation.allFiles.Remove(TestFile);
                            File = TestFile;
                        }

                    }
                    // The entry leaves the structure under its id before the update and is
                    // reinserted after it; a missing entry makes File null and this line throws
                    // into the outer catch.
                    PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(File.Id, CurrentLogin);
                    DateTime ChangeDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                    ChangeDate = ChangeDate.AddSeconds(Seconds);
                    File.ModifiedUser.Date = ChangeDate;
                    File.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    File.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    File.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    if (NotificationValue.Equals(true))
                    {
                        File.OwnerDownloadNotification = 1;
                    }
                    else
                    {
                        File.OwnerDownloadNotification = 0;
                    }

                    PluginClass.PanelForm.FileInformation.allFiles.Add(File);
                    PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(File, CurrentLogin);
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.ChangeFileNotification(FileId, CurrentLogin, NotificationValue);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.ChangeFileNotification(FileId, CurrentLogin, NotificationValue);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                PluginClass.PanelForm.Cursor = Cursors.Default;
                WebweaverResourcesClass MyResources = new WebweaverResourcesClass(typeof(FolderEntry));
                MessageBox.Show(MyResources.GetString("Admin.ConnectionFailure.Text"), MyResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Directly moves Files from one login id to the other
        /// </summary>
        /// <param name="CurrentLogin">Login of the folder</param>
        /// <param name="FileIdList">ArrayList of File Ids</param>
        /// <param name="NewFolderId">File path + name of the new folder, where the files should be moved to</param>
        /// <returns>Returns, whether the move and save was successful</returns>
        public static bool MoveFilesDirectly(string CurrentLogin, ArrayList FileIdList, string NewFolderId)
        {
            // Moves files to NewFolderId by sending one set_file call with a folder_id pair per
            // id, then rebinds each local entry to the id returned by the server. RETRY and RESUME
            // repeat the whole batch with the same arguments; ERROR and FATAL show the server's
            // text and return false.
            WebweaverResourcesClass myResources = new WebweaverResourcesClass(typeof(FileEntry));            
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;

            // Derives a client right for CurrentLogin: for the user's own login, any base right
            // starting with "client" yields "client_admin"; for an institution login, the last
            // member right starting with "client" is taken.
            string relatedClientRight = "";
            if (CurrentLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
            {
                System.Collections.Specialized.StringCollection RelatedRights = Webweaver.MainForm.WebweaverConfiguration.UserBaseRights;

                for (int j=0;j<=RelatedRights.Count-1;j++)
                {
                    if (RelatedRights[j].ToString().StartsWith("client"))
                    {
                        relatedClientRight = "client_admin";
                    }
                }
            }
            else
            {
                for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
                {
                    MemberOfInstitutionEntryClass InstitutionMember = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                    if (InstitutionMember.Login.Equals(CurrentLogin))
                    {
                        ArrayList RelatedRights = InstitutionMember.MemberRights;
                        for (int j = 0; j <= RelatedRights.Count - 1; j++)
                        {
                            if (RelatedRights[j].ToString().StartsWith("client"))
                            {
                                relatedClientRight = RelatedRights[j].ToString();
                            }
                        }
                    }
                }
            }
            try
            {
                string[][][] FirstFunctions = null;
                FirstFunctions = new string[3 + FileIdList.Count][][];
                FirstFunctions[0] = new string[2][];
                FirstFunctions[1] = new string[2][];
                FirstFunctions[2] = new string[3][];
                FirstFunctions[0][0] = new string[2];
                FirstFunctions[0][0][0] = "method";
                FirstFunctions[0][0][1] = "set_session";
                FirstFunctions[0][1] = new string[2];
                FirstFunctions[0][1][0] = "session_id";
                FirstFunctions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                FirstFunctions[1][0] = new string[2];
                FirstFunctions[1][0][0] = "method";
                FirstFunctions[1][0][1] = "set_options";
                FirstFunctions[1][1] = new string[2];
                FirstFunctions[1][1][0] = "output";
                FirstFunctions[1][1][1] = "serialized";
                FirstFunctions[2][0] = new string[2];
                FirstFunctions[2][0][0] = "method";
                FirstFunctions[2][0][1] = "set_focus";
                FirstFunctions[2][1] = new string[2];
                FirstFunctions[2][1][0] = "login";
                FirstFunctions[2][1][1] = CurrentLogin;
                FirstFunctions[2][2] = new string[2];
                FirstFunctions[2][2][0] = "object";
                FirstFunctions[2][2][1] = "external";

                // Each id gets a three-pair set_file call: method, id and the common target
                // folder.
                for (int i = 0; i <= FileIdList.Count - 1; i++)
                {
                    FirstFunctions[3 + i] = new string[3][];
                    FirstFunctions[3 + i][0] = new string[2];
                    FirstFunctions[3 + i][0][0] = "method";
                    FirstFunctions[3 + i][0][1] = "set_file";
                    FirstFunctions[3 + i][1] = new string[2];
                    FirstFunctions[3 + i][1][0] = "id";
                    FirstFunctions[3 + i][1][1] = FileIdList[i].ToString();
                    FirstFunctions[3 + i][2] = new string[2];
                    FirstFunctions[3 + i][2][0] = "folder_id";
                    FirstFunctions[3 + i][2][1] = NewFolderId;
                }

                PluginClass.PanelForm.Cursor = Cursors.WaitCursor;

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(FirstFunctions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");

                    DateTime ChangeDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);

                    int CurrentFileNumber = 0;
                    int SuccessfulFiles = ResponseHandler.GetNumberOfOKCalledFunctions() - 3;
                    // Reply files are named "file", "file_0", "file_1" and so on, read in that
                    // order as in DownloadAndSaveFiles; missing names and non-Hashtable values are
                    // skipped by the empty catch.
                    string NameOfParameter = "file";
                    for (int i = 0; i <= ResponseHandler.GetNumberOfReturnedParameters() - 1; i++)
                    {
                        try
                        {
                            if (ResponseHandler.GetParameterValueFromHashTable(NameOfParameter).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                Hashtable changeFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable(NameOfParameter);
                                string newID = changeFile["id"].ToString();

                                FileEntry file = null;

                                for (int j = 0; j <= PluginClass.PanelForm.FileInformation.allFiles.Count - 1; j++)
                                {
                                    FileEntry TestFile = Plugin.PluginClass.PanelForm.FileInformation.allFiles[j];
                                    // Replies are paired with requested ids by position:
                                    // CurrentFileNumber advances only after a file Hashtable was
                                    // handled, so the k-th returned file updates the entry of the
                                    // k-th id in FileIdList. The last matching entry in allFiles
                                    // is used.
                                    if (TestFile.Id.Equals((string)FileIdList[CurrentFileNumber]) && TestFile.Login.Equals(CurrentLogin))
                                    {
                                        file = TestFile;
                                    }
                                }
                                // Removed from allFiles and from the structure under its old id
                                // before the id changes; the reinsertion below uses the new id
                                // from the reply.
                                PluginClass.PanelForm.FileInformation.allFiles.Remove(file);
                                PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(file.Id, CurrentLogin);

                                
                                // Every moved file gets the single top-level "date"; ChangeDate
                                // stays at the epoch base because AddSeconds returns a new value
                                // instead of changing it.
                                double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                                file.ModifiedUser.Date = ChangeDate.AddSeconds(Seconds);
                                file.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                                file.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                                file.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;

                                // Id takes the reply's value; FileName and the other fields stay
                                // as they were.
                                file.Id = newID;
                                PluginClass.PanelForm.FileInformation.allFiles.Add(file);
                                PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(file, CurrentLogin);
                                CurrentFileNumber++;
                            }
                        }
                        catch (Exception Ex)
                        {
                        }
                        NameOfParameter = "file_" + i.ToString();
                    }
                    PluginClass.PanelForm.Cursor = Cursors.Default;
                    return true;
                }
                else
                {
                    PluginClass.PanelForm.Cursor = Cursors.Default;

                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.MoveFilesDirectly(CurrentLogin, FileIdList, NewFolderId);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.MoveFilesDirectly(CurrentLogin, FileIdList, NewFolderId);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                PluginClass.PanelForm.Cursor = Cursors.Default;
                MessageBox.Show(myResources.GetString("Admin.ConnectionFailure.Text"), myResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Makes a server name usable as a local file name: every character from
        /// Path.GetInvalidFileNameChars becomes '_', then every character above code 255 becomes
        /// '_' as well. On Windows "a:b€.txt" turns into "a_b_.txt", since ':' is invalid there and
        /// '€' is U+20AC. The length never changes, because each replacement swaps one character
        /// for one.
        /// </summary>
        public static string RemoveSpecialCharactersFromFileName(string FileName)
        {
            char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i <= InvalidFileNameChars.Length - 1; i++)
            {
                FileName = FileName.Replace(InvalidFileNameChars[i], '_');
            }
            for (int i = 0; i <= FileName.Length - 1; i++)
            {
                // Replace swaps every occurrence of that character at once, so later repeats are
                // already '_' when the loop reaches them.
                if (FileName[i] > 255)
                {
                    FileName = FileName.Replace(FileName[i], '_');
                }
            }
            return FileName;
        }

        /// <summary>
        /// Copies stored files into session files with one export_session_file call per id and
        /// returns the new session file ids in reply order. Files whose reply part is missing or
        /// not a Hashtable are skipped, so the result can be shorter than FileIdList; failure
        /// statuses and exceptions return the list as gathered, which is empty unless the success
        /// branch ran.
        /// </summary>
        public static ArrayList ExportFilesToSessionFiles(ArrayList FileIdList, string Login)
        {
            ArrayList NewSessionFileIdArrayList = new ArrayList();
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] FirstFunctions = null;
                FirstFunctions = new string[3 + FileIdList.Count][][];
                FirstFunctions[0] = new string[2][];
                FirstFunctions[1] = new string[2][];
                FirstFunctions[2] = new string[3][];
                // This three-slot array at index 3 is replaced in the loop for the first id; with
                // an empty FileIdList the outer array has only three elements, so this assignment
                // throws and the catch returns the empty list.
                FirstFunctions[3] = new string[3][];
                FirstFunctions[0][0] = new string[2];
                FirstFunctions[0][0][0] = "method";
                FirstFunctions[0][0][1] = "set_session";
                FirstFunctions[0][1] = new string[2];
                FirstFunctions[0][1][0] = "session_id";
                FirstFunctions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                FirstFunctions[1][0] = new string[2];
                FirstFunctions[1][0][0] = "method";
                FirstFunctions[1][0][1] = "set_options";
                FirstFunctions[1][1] = new string[2];
                FirstFunctions[1][1][0] = "output";
                FirstFunctions[1][1][1] = "serialized";
                FirstFunctions[2][0] = new string[2];
                FirstFunctions[2][0][0] = "method";
                FirstFunctions[2][0][1] = "set_focus";
                FirstFunctions[2][1] = new string[2];
                FirstFunctions[2][1][0] = "login";
                FirstFunctions[2][1][1] = Login;
                FirstFunctions[2][2] = new string[2];
                FirstFunctions[2][2][0] = "object";
                FirstFunctions[2][2][1] = "external";
                for (int i = 0; i <= FileIdList.Count - 1; i++)
                {
                    FirstFunctions[3 + i] = new string[2][];
                    FirstFunctions[3 + i][0] = new string[2];
                    FirstFunctions[3 + i][0][0] = "method";
                    FirstFunctions[3 + i][0][1] = "export_session_file";
                    FirstFunctions[3 + i][1] = new string[2];
                    FirstFunctions[3 + i][1][0] = "id";
                    FirstFunctions[3 + i][1][1] = FileIdList[i].ToString();
                }

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(FirstFunctions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                    int CurrentFileNumber = 0;
                    int SuccessfulFiles = ResponseHandler.GetNumberOfOKCalledFunctions() - 3;

                    // Same parameter naming as in the other batch replies: "file", then "file_0",
                    // "file_1" and so on.
                    string NameOfParameter = "file";
                    for (int i = 0; i <= ResponseHandler.GetNumberOfReturnedParameters() - 1; i++)
                    {
                        try
                        {
                            if (ResponseHandler.GetParameterValueFromHashTable(NameOfParameter).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                Hashtable newSessionFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable(NameOfParameter);
                                
                                NewSessionFileIdArrayList.Add(newSessionFile["id"].ToString());
                                CurrentFileNumber++;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        NameOfParameter = "file_" + i.ToString();
                    }
                    return NewSessionFileIdArrayList;
                }
                else
                {
                    // RETRY and RESUME repeat the whole export with the same ids.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.ExportFilesToSessionFiles(FileIdList, Login);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.ExportFilesToSessionFiles(FileIdList, Login);
                    }
                    // FATAL and ERROR show the server's text and return the still empty list.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }                    
                    return NewSessionFileIdArrayList;
                }
            }
            catch (Exception Ex)
            {
                return NewSessionFileIdArrayList;
            }
        }

        /// <summary>
        /// Single-file export: returns the id of the new session file, or an empty string on
        /// failure, after showing the server's text for ERROR and FATAL; RETRY and RESUME repeat
        /// the request, and exceptions give an empty string without a message.
        /// </summary>
        public static string ExportFileToSessionFiles(string FileId, string Login)
        {
            try
            {
                HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                Functions[3] = new string[2][];
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = Login;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";       
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "export_session_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = FileId;
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    Hashtable exportedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    return exportedFile["id"].ToString();
                }
                else
                {
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.ExportFileToSessionFiles(FileId, Login);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.ExportFileToSessionFiles(FileId, Login);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return "";
                }
            }
            catch (Exception Ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Imports several session files into FolderId with one import_session_file call per id and
        /// returns FileEntry objects built from the replies, without adding them to allFiles or
        /// refreshing quotas. FileDescriptionList is read with the same index as SessionFileIdList
        /// and must be at least as long; a shorter list throws while the request is built, and the
        /// catch returns an empty list.
        /// </summary>
        public static ArrayList ImportSessionFilesToFilestorage(ArrayList SessionFileIdList, string FolderId, ArrayList FileDescriptionList, ArrayList FileMiniatureDataList, string Login)
        {
            ArrayList NewFiles = new ArrayList();
            HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
            try
            {
                string[][][] FirstFunctions = null;
                FirstFunctions = new string[3 + SessionFileIdList.Count][][];
                FirstFunctions[0] = new string[2][];
                FirstFunctions[1] = new string[2][];
                FirstFunctions[2] = new string[3][];
                FirstFunctions[0][0] = new string[2];
                FirstFunctions[0][0][0] = "method";
                FirstFunctions[0][0][1] = "set_session";
                FirstFunctions[0][1] = new string[2];
                FirstFunctions[0][1][0] = "session_id";
                FirstFunctions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                FirstFunctions[1][0] = new string[2];
                FirstFunctions[1][0][0] = "method";
                FirstFunctions[1][0][1] = "set_options";
                FirstFunctions[1][1] = new string[2];
                FirstFunctions[1][1][0] = "output";
                FirstFunctions[1][1][1] = "serialized";
                FirstFunctions[2][0] = new string[2];
                FirstFunctions[2][0][0] = "method";
                FirstFunctions[2][0][1] = "set_focus";
                FirstFunctions[2][1] = new string[2];
                FirstFunctions[2][1][0] = "login";
                FirstFunctions[2][1][1] = Login;
                FirstFunctions[2][2] = new string[2];
                FirstFunctions[2][2][0] = "object";
                FirstFunctions[2][2][1] = "external";
                for (int i = 0; i <= SessionFileIdList.Count - 1; i++)
                {
                    // Each call has four pairs: method, the session file id, the common folder and
                    // that file's description.
                    FirstFunctions[3 + i] = new string[4][];
                    FirstFunctions[3 + i][0] = new string[2];
                    FirstFunctions[3 + i][0][0] = "method";
                    FirstFunctions[3 + i][0][1] = "import_session_file";
                    FirstFunctions[3 + i][1] = new string[2];
                    FirstFunctions[3 + i][1][0] = "id";
                    FirstFunctions[3 + i][1][1] = SessionFileIdList[i].ToString();
                    FirstFunctions[3 + i][2] = new string[2];
                    FirstFunctions[3 + i][2][0] = "folder_id";
                    FirstFunctions[3 + i][2][1] = FolderId;
                    FirstFunctions[3 + i][3] = new string[2];
                    FirstFunctions[3 + i][3][0] = "description";
                    FirstFunctions[3 + i][3][1] = FileDescriptionList[i].ToString();
                }

                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(FirstFunctions));

                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                    int CurrentFileNumber = 0;
                    int SuccessfulFiles = ResponseHandler.GetNumberOfOKCalledFunctions() - 3;

                    string NameOfParameter = "file";
                    // Reply files are read under "file", "file_0", "file_1" and so on; an entry
                    // whose fields cannot be read is left out of the result by the empty catch.
                    for (int i = 0; i <= ResponseHandler.GetNumberOfReturnedParameters() - 1; i++)
                    {
                        try
                        {
                            if (ResponseHandler.GetParameterValueFromHashTable(NameOfParameter).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                Hashtable uploadedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable(NameOfParameter);
                                FileEntry NewFile = new FileEntry();
                                NewFile.FileName = uploadedFile["name"].ToString();
                                NewFile.Id = uploadedFile["id"].ToString();
                                NewFile.FileSize = Convert.ToInt64(uploadedFile["size"].ToString());
                                NewFile.Description = uploadedFile["description"].ToString();
                                NewFile.Readable = 1;
                                NewFile.Writeable = 1;
                                NewFile.CreationUser = new UserEntry();
                                NewFile.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                                NewFile.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                                NewFile.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                                NewFile.Login = Login;
                                DateTime CreationDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                                // Every imported file gets the same top-level "date", added in
                                // seconds to the epoch base.
                                double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                                CreationDate = CreationDate.AddSeconds(Seconds);
                                NewFile.CreationUser.Date = CreationDate;
                                NewFile.ModifiedUser = new UserEntry();
                                NewFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                                NewFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                                NewFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                                NewFile.ModifiedUser.Date = CreationDate;
                                // The rights start at 1 as in the other builders but are then
                                // overwritten by the reply's "readable" and "writable" values.
                                NewFile.Readable = Convert.ToInt32(uploadedFile["readable"].ToString());
                                NewFile.Writeable = Convert.ToInt32(uploadedFile["writable"].ToString());
                                NewFiles.Add(NewFile);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        NameOfParameter = "file_" + i.ToString();
                    }
                    return NewFiles;
                }
                else
                {
                    // RETRY and RESUME repeat the import with all the original arguments.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.ImportSessionFilesToFilestorage(SessionFileIdList, FolderId, FileDescriptionList, FileMiniatureDataList, Login);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        return FileEntry.ImportSessionFilesToFilestorage(SessionFileIdList, FolderId, FileDescriptionList, FileMiniatureDataList, Login);
                    }
                    // FATAL and ERROR show the server's text and return the list as gathered,
                    // which is empty on this path.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return NewFiles;
                }
            }
            catch (Exception Ex)
            {
                return NewFiles;
            }
        }

        /// <summary>
        /// Imports one session file, with an optional thumbnail, and returns the entry built from
        /// the reply, including its rights and the thumbnail in Data. The quotaList entry for Login
        /// is refreshed from the server, and a null from GetActualQuotas makes the method return
        /// null even though the import succeeded. The entry is not added to allFiles here.
        /// </summary>
        public static FileEntry ImportSessionFileToFilestorage(string SessionFileId, string FolderId, string FileDescription, byte[] FileMiniatureData, string Login)
        {
            byte[] ThumbnailData = null;
            try
            {
                HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
                string[][][] Functions = null;
                Functions = new string[4][][];
                Functions[0] = new string[2][];
                Functions[1] = new string[2][];
                Functions[2] = new string[3][];
                // Four pairs without a thumbnail (method, id, folder_id, description), five with
                // miniature_data.
                if (FileMiniatureData == null)
                {
                    Functions[3] = new string[4][];
                }
                else
                {
                    Functions[3] = new string[5][];
                }
                Functions[0][0] = new string[2];
                Functions[0][0][0] = "method";
                Functions[0][0][1] = "set_session";
                Functions[0][1] = new string[2];
                Functions[0][1][0] = "session_id";
                Functions[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                Functions[1][0] = new string[2];
                Functions[1][0][0] = "method";
                Functions[1][0][1] = "set_options";
                Functions[1][1] = new string[2];
                Functions[1][1][0] = "output";
                Functions[1][1][1] = "serialized";
                Functions[2][0] = new string[2];
                Functions[2][0][0] = "method";
                Functions[2][0][1] = "set_focus";
                Functions[2][1] = new string[2];
                Functions[2][1][0] = "login";
                Functions[2][1][1] = Login;
                Functions[2][2] = new string[2];
                Functions[2][2][0] = "object";
                Functions[2][2][1] = "external";
                Functions[3][0] = new string[2];
                Functions[3][0][0] = "method";
                Functions[3][0][1] = "import_session_file";
                Functions[3][1] = new string[2];
                Functions[3][1][0] = "id";
                Functions[3][1][1] = SessionFileId;
                Functions[3][2] = new string[2];
                Functions[3][2][0] = "folder_id";
                Functions[3][2][1] = FolderId;
                Functions[3][3] = new string[2];
                Functions[3][3][0] = "description";
                Functions[3][3][1] = FileDescription;
                if (FileMiniatureData != null)
                {
                    Functions[3][4] = new string[2];
                    Functions[3][4][0] = "miniature_data";
                    Functions[3][4][1] = System.Convert.ToBase64String(FileMiniatureData);
                }
                WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));
                if (ResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                    Hashtable UploadedFile = (Hashtable)ResponseHandler.GetParameterValueFromHashTable("file");
                    FileEntry NewFile = new FileEntry();
                    NewFile.FileName = UploadedFile["name"].ToString();
                    NewFile.Id = UploadedFile["id"].ToString();
                    NewFile.FileSize = Convert.ToInt64(UploadedFile["size"].ToString());
                    NewFile.Description = UploadedFile["description"].ToString();
                    NewFile.CreationUser = new UserEntry();
                    NewFile.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    NewFile.Login = Login;
                    DateTime CreationDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double Seconds = Convert.ToDouble(ResponseHandler.GetParameterValueFromHashTable("date"));
                    CreationDate = CreationDate.AddSeconds(Seconds);
                    NewFile.CreationUser.Date = CreationDate;
                    NewFile.ModifiedUser = new UserEntry();
                    NewFile.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
                    NewFile.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
                    NewFile.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
                    NewFile.ModifiedUser.Date = CreationDate;
                    // Rights come from the reply's "readable" and "writable"; Data receives the
                    // thumbnail bytes that were sent, or null.
                    NewFile.Readable = Convert.ToInt32(UploadedFile["readable"].ToString());
                    NewFile.Writeable = Convert.ToInt32(UploadedFile["writable"].ToString());
                    NewFile.Data = FileMiniatureData;

                    // Same quota refresh as after an upload: the matching entry is replaced by
                    // fresh figures appended at the end of quotaList.
                    for (int j = 0; j <= PluginClass.PanelForm.FileInformation.quotaList.Count - 1; j++)
                    {
                        QuotaEntry TestQuota = PluginClass.PanelForm.FileInformation.quotaList[j];
                        if (TestQuota.Login.Equals(Login))
                        {
                            TestQuota = QuotaEntry.GetActualQuotas("external", Login);
                            if (TestQuota == null)
                            {
                                return null;
                            }
                            PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(j);
                            PluginClass.PanelForm.FileInformation.quotaList.Add(TestQuota);

                        }
                    }

                    return NewFile;
                }
                else
                {
                    // RETRY and RESUME repeat the import with the same arguments.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.ImportSessionFileToFilestorage(SessionFileId, FolderId, FileDescription, FileMiniatureData, Login);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;

                        return FileEntry.ImportSessionFileToFilestorage(SessionFileId, FolderId, FileDescription, FileMiniatureData, Login);
                    }
                    // FATAL and ERROR show the server's text and return null; exceptions also
                    // return null, without a message.
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (ResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string Session_ID = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = Session_ID;
                        string errorcode = (string)ResponseHandler.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass tempResources = new WebweaverResourcesClass(typeof(WebweaverFileInformation));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorcode), tempResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return null;
                }
            }
            catch (Exception Ex)
            {
                return null;
            }
        }

        #endregion
	}
}
