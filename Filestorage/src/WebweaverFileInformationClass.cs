/*
 * Reads the folders, files and quota of one or more logins from the Webweaver service and keeps
 * them in flat lists. It also turns those lists into a FolderClass tree per login, then edits that
 * tree in place when folders or files are added, changed, moved or removed.
 * GetFileStructureAsThread runs three steps in order on a background thread: GetFileStructure
 * fills AllFolders and AllFiles page by page, CreateLocalFileSystemStructure builds the tree in
 * RootNodes from them, and CreateStatistics counts them. Ids are slash-separated paths such as
 * "/a/b/file.txt". The tree methods start at the login's root and go down by comparing each id
 * segment with the last segment of the child folders' ids. Each web call sends a batch that starts
 * with set_session, set_options and set_focus, and then stores the session id that comes back in
 * the shared configuration, so calls that follow reuse it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using Webweaver;
using Plugin;

namespace Filestorage
{
    /// <summary>
    /// One instance is shared through PluginClass.FileStorageForm.FileInformation, and the static
    /// notification and size methods reach it that way. The lists can hold entries of several
    /// logins at once, so nearly every lookup here checks Login as well as the id. Two entries with
    /// the same id but different logins are different objects.
    /// </summary>
    public class WebweaverFileInformationClass
    {
        #region Constructor and global variables

        /// <summary>
        /// Flat list of FolderEntryClass objects for every login read so far, appended in the order
        /// the service returned them. GetAllEntriesInFolder and
        /// GetAllFolderIdsAndSubFolderIdsFromFolder search only this list, not the tree, so it must
        /// be kept in step with tree edits such as MoveFolderInFileStructure.
        /// </summary>
        public ArrayList AllFolders = new ArrayList();
        /// <summary>
        /// Flat list of FileEntryClass objects for every login read so far. Files are matched to
        /// folders only through their ids, so an entry whose Id is changed without updating this
        /// list stays under its old path for every later tree rebuild.
        /// </summary>
        public ArrayList AllFiles = new ArrayList();
        private ArrayList HandledFolders = new ArrayList();
        /// <summary>
        /// One FolderClass root per call of CreateLocalFileSystemStructure. The edit methods pick
        /// the first root whose login matches and stop there, so a second root for the same login
        /// is only reached after RemoveFileStructure takes out the earlier one.
        /// </summary>
        public ArrayList RootNodes = new ArrayList();
        /// <summary>
        /// QuotaEntryClass objects, appended by GetFileStructure and GetQuotas after each
        /// successful quota read. Entries are never replaced here, so reading the same login twice
        /// leaves two entries for it.
        /// </summary>
        public ArrayList QuotaList = new ArrayList();
        /// <summary>
        /// FileStatisticsEntryClass objects, one appended per CreateStatistics call.
        /// </summary>
        public ArrayList StatisticList = new ArrayList();
        /// <summary>
        /// RootNotificationClass objects holding upload notification settings per login.
        /// GetRootNotificationSettings appends to it. The change methods find an entry by login,
        /// take it out, change it and append it again, so an edited entry moves to the end of the
        /// list.
        /// </summary>
        public ArrayList AllNotifications = new ArrayList();
        /// <summary>
        /// Set to true when GetFileStructureAsThread starts, and not reset anywhere in this class.
        /// </summary>
        public bool ThreadUsedForFileStructure;
        /// <summary>
        /// False while the background read runs. It becomes true only after all three steps in
        /// HandleThread have returned, so a caller that polls it sees the lists, the tree and the
        /// statistics already filled.
        /// </summary>
        public bool FileStructureThreadUseEnded;
        /// <summary>
        /// Carries the login from GetFileStructureAsThread into HandleThread, because a ThreadStart
        /// delegate takes no arguments.
        /// </summary>
        private string ActualLogin = "";
        /// <summary>
        /// Running count of entries already read during a paged read. It is used to work out the
        /// next offset after a RESUME answer.
        /// </summary>
        private int NumberOfReadEntries;

        public WebweaverFileInformationClass()
        {
        }

        #endregion
        #region Read File and Folder Structure

        /// <summary>
        /// Returns right away while the read runs on a new thread. The two flags are set before the
        /// thread starts, so a caller that polls FileStructureThreadUseEnded directly after this
        /// call sees false, not a value left over from an earlier run.
        /// </summary>
        public void GetFileStructureAsThread(string Login)
        {
            FileStructureThreadUseEnded = false;
            ThreadUsedForFileStructure = true;
            ActualLogin = Login;
            // HandleThread reads the login from ActualLogin, set just above, because a ThreadStart
            // delegate can't take a parameter.
            Thread newThread = new Thread(new ThreadStart(HandleThread));
            // A background thread doesn't keep the process alive: if the application closes during
            // the read, the thread is stopped with it.
            newThread.IsBackground = true;
            newThread.Start();
        }

        /// <summary>
        /// The order of the three calls matters. CreateLocalFileSystemStructure and
        /// CreateStatistics only read AllFolders and AllFiles, which GetFileStructure fills. The
        /// result of GetFileStructure isn't checked, so after a failed read the tree and the
        /// statistics are built from whatever the lists already hold.
        /// </summary>
        private void HandleThread()
        {
            GetFileStructure(ActualLogin);
            CreateLocalFileSystemStructure(ActualLogin);
            CreateStatistics(ActualLogin);
            // Set last so that a poller sees the end only once RootNodes and StatisticList have
            // their entries for this login.
            FileStructureThreadUseEnded = true;
        }

        /// <summary>
        /// Starts a complete read of a login. The counter is reset so that paging begins at zero.
        /// The -1/-1 pair makes the first request carry no offset or limit, so the service decides
        /// how much to send and answers RESUME if more is left.
        /// </summary>
        public bool GetFileStructure(string Login)
        {
            NumberOfReadEntries = 0;

            return GetFileStructure(Login, -1, -1);
        }

        /// <summary>
        /// Sends one batched request of five method blocks in a fixed order: set_session,
        /// set_options, set_focus, get_entries, get_quota. Each inner array is one name/value pair,
        /// and the first pair of every block names the method. The result value drives what
        /// follows. A true result parses the entries and the quota. RETRY sends the same page again
        /// under the new session id. RESUME stores this page and asks for the next one. ERROR or
        /// FATAL shows a message and returns false. An exception shows a connection message and
        /// returns false.
        /// </summary>
        public bool GetFileStructure(string Login, int Offset, int Limit)
        {
            HandleWebWeaverWebServiceResponseClass ResponseObj = null;
            
            try
            {
                // Jagged array, read as block, then pair, then name and value. The size of each
                // block is the number of pairs it will hold. For an unpaged request the sizes are
                // 2, 2, 3, 1 and 1, and for a paged one they are 2, 2, 3, 3 and 1. A slot that is
                // allocated but never filled would stay null.
                string[][][] ParameterArray = null;

                ParameterArray = new string[5][][];
                ParameterArray[0] = new string[2][];
                ParameterArray[1] = new string[2][];
                ParameterArray[2] = new string[3][];
                // Only the exact pair -1/-1 means an unpaged request. Any other pair, even one
                // with a single -1, gets room for offset and limit.
                if (Offset.Equals(-1) && Limit.Equals(-1))
                {
                    ParameterArray[3] = new string[1][];
                }
                else
                {
                    ParameterArray[3] = new string[3][];
                }
                ParameterArray[4] = new string[1][];

                ParameterArray[0][0] = new string[2];
                ParameterArray[0][0][0] = "method";
                ParameterArray[0][0][1] = "set_session";
                ParameterArray[0][1] = new string[2];
                ParameterArray[0][1][0] = "session_id";
                // The session id comes from the shared configuration, and each answer below writes
                // a new one back. Requests sent one after another therefore hand the session
                // along.
                ParameterArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                ParameterArray[1][0] = new string[2];
                ParameterArray[1][0][0] = "method";
                ParameterArray[1][0][1] = "set_options";
                ParameterArray[1][1] = new string[2];
                ParameterArray[1][1][0] = "output";
                ParameterArray[1][1][1] = "serialized";

                // set_focus
                ParameterArray[2][0] = new string[2];
                ParameterArray[2][0][0] = "method";
                ParameterArray[2][0][1] = "set_focus";
                ParameterArray[2][1] = new string[2];
                ParameterArray[2][1][0] = "object";
                ParameterArray[2][1][1] = "files";
                ParameterArray[2][2] = new string[2];
                ParameterArray[2][2][0] = "login";
                // The focus names whose files are listed. The same login is stamped on every
                // entry, quota and root built from this answer, and those stamps are how later
                // lookups keep logins apart.
                ParameterArray[2][2][1] = Login;

                // get_entries
                ParameterArray[3][0] = new string[2];
                ParameterArray[3][0][0] = "method";
                ParameterArray[3][0][1] = "get_entries";
                // This test is the exact negation of the sizing test above (not both -1, against
                // both -1). The two extra pairs are therefore written exactly when the block was
                // given three slots.
                if (!Offset.Equals(-1) || !Limit.Equals(-1))
                {
                    ParameterArray[3][1] = new string[2];
                    ParameterArray[3][1][0] = "offset";
                    // The numbers are sent as text, for example Offset 101 becomes "101".
                    ParameterArray[3][1][1] = Offset.ToString();
                    ParameterArray[3][2] = new string[2];
                    ParameterArray[3][2][0] = "limit";
                    ParameterArray[3][2][1] = Limit.ToString();
                }

                // get_quota
                ParameterArray[4][0] = new string[2];
                ParameterArray[4][0][0] = "method";
                // get_quota carries only its method pair. The quota comes back in the same answer
                // as the entries, under the "quota" key.
                ParameterArray[4][0][1] = "get_quota";

                // Create Call
                Webweaver.WebServiceCallerClass WebServiceObject = new WebServiceCallerClass();

                // Execute Call
                ResponseObj = new HandleWebWeaverWebServiceResponseClass(WebServiceObject.RequestFunctionFromWebServiceResultObject(ParameterArray));

                // Check results and react
                if (ResponseObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // The result value is compared with the boolean true first and then with
                    // status strings. A result that matches none of the five cases falls through
                    // to the final return true without reading any entries.
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // Hole die File und Folder Informationen aus dem WebserviceCall und erzeuge File und Folder Objekte fr die Bedienung in der Applikaiton
                    ArrayList AllEntries = (ArrayList)ResponseObj.GetParameterValueFromHashTable("entries");
                    // Entries are appended to AllFolders and AllFiles. Nothing is cleared before a
                    // read, so reading a login again adds a second set of objects for it. If
                    // CreateFileAndFolderEntries throws partway, the entries added before the
                    // failing one stay, and the exception goes to the outer catch.
                    this.CreateFileAndFolderEntries(AllEntries, Login);

                    // Quota auslesen und im globalen Objekt speichern
                    try
                    {
                        // A quota part of its own: if it is missing or can't be parsed, QuotaList
                        // is left unchanged, but the entries just added are kept and the method
                        // still returns true.
                        QuotaEntryClass QuotaInfo = new QuotaEntryClass();
                        Hashtable QuotaInformation = (Hashtable)ResponseObj.GetParameterValueFromHashTable("quota");
                        QuotaInfo.Login = Login;
                        // Each value is turned into text and then into a 64-bit number. A missing
                        // key gives null, and calling ToString on it throws into the empty catch
                        // above.
                        QuotaInfo.UsedQuota = Convert.ToInt64(QuotaInformation["usage"].ToString());
                        QuotaInfo.FreeQuota = Convert.ToInt64(QuotaInformation["free"].ToString());
                        QuotaInfo.MaxQuota = Convert.ToInt64(QuotaInformation["limit"].ToString());
    
                        // On a paged read this branch runs only for the last page, so one quota
                        // entry is added per complete read.
                        QuotaList.Add(QuotaInfo);
                    }
                    catch (Exception) { }

                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RETRY"))
                {
                    // RETRY sends the same page again, with the same Offset and Limit and the
                    // session id just received. No entries are taken from this answer.
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;
                    // The value returned by the repeated call is passed on.
                    return this.GetFileStructure(Login, Offset, Limit);
                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                {
                    // RESUME means this answer holds one page and more entries are waiting. The
                    // page is stored before the next page is asked for.
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // Hole die File und Folder Informationen aus dem WebserviceCall und erzeuge File und Folder Objekte fr die Bedienung in der Applikaiton
                    ArrayList AllEntries = (ArrayList)ResponseObj.GetParameterValueFromHashTable("entries");
                    // The entries of this page are appended before the next request, so the lists
                    // grow one page at a time.
                    this.CreateFileAndFolderEntries(AllEntries, Login);

                    // Create Resume
                    NumberOfReadEntries = NumberOfReadEntries + AllEntries.Count;
                    // The next offset is the number read so far plus one, and the limit comes from
                    // the plugin setting. For example, if the first answer brings 100 entries and
                    // RESUME, the count becomes 100 and the next request asks for offset 101. If
                    // that page brings another 100 with RESUME, the count is 200 and the offset
                    // 201. The value of the last call is passed back up through every level.
                    return this.GetFileStructure(Login, NumberOfReadEntries + 1, PluginClass.LimitOfFileOrFolderEntriesPerRequest);
                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                {
                    // ERROR and FATAL are handled the same way: store the session id, map the
                    // service's error code to a text, show it in a message box and return false.
                    // Pages already read in a paged read stay in the lists.
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;
                    string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                    WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                    // The message box title comes from the resources for this class.
                    System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;
                    string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                    WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                    System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

            }
            catch (Exception)
            {
                // Any exception lands here, including a failed cast while reading the answer or a
                // missing required field in an entry. The connection failure message uses the
                // resources tied to FolderEntryClass and the Admin keys, not the ones the ERROR
                // branch uses.
                WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Reached after a true result and after a result that matched no known status.
            return true;
        }

        /// <summary>
        /// Turns each Hashtable in the answer into a FolderEntryClass or FileEntryClass and appends
        /// it. Entries whose type is neither "folder" nor "file" are skipped. The basic fields
        /// (name, id, size, description, readable, writable) have no try around them, so one
        /// malformed entry ends the loop by throwing, and only the entries before it stay added.
        /// Notification, created and modified data are optional and get defaults when they can't be
        /// read.
        /// </summary>
        private bool CreateFileAndFolderEntries(ArrayList AllEntries, string Login)
        {
            // Verarbeiten der Files und Folders
            for (int i = 0; i <= AllEntries.Count - 1; i++)
            {
                // Each entry must be a Hashtable, or the cast throws out of this method. The
                // return value is true whenever the loop finishes.
                Hashtable CurrentEntry = (Hashtable)AllEntries[i];

                // Create Folder Entries
                if (CurrentEntry["type"].Equals("folder"))
                {
                    // A fresh object per entry. Reading a login twice therefore gives separate
                    // objects with equal ids.
                    FolderEntryClass Folder = new FolderEntryClass();
                    Folder.FolderName = CurrentEntry["name"].ToString();
                    Folder.Id = CurrentEntry["id"].ToString();
                    // Size goes through ToString and then Convert.ToInt64, so the value can arrive
                    // as a number or as numeric text.
                    Folder.FolderSize = Convert.ToInt64(CurrentEntry["size"].ToString());
                    Folder.Description = CurrentEntry["description"].ToString();
                    // Readable and Writeable are stored as integers. The service spells the second
                    // key "writable".
                    Folder.Readable = Convert.ToInt32(CurrentEntry["readable"].ToString());
                    Folder.Writeable = Convert.ToInt32(CurrentEntry["writable"].ToString());
                    Folder.Login = Login;
                    // The list is created before any notification data is read. Own folders and
                    // folders with missing notification data therefore get an empty list, not
                    // null.
                    Folder.UploadNotificationsList = new ArrayList();
                    // - Check if Notification Information is given
                    try
                    {
                        // Notification data is read only for folders of another login, not for the
                        // configured user's own folders. The check reads
                        // MainForm.WebweaverConfiguration at the time of the call.
                        if (!Folder.Login.Equals(MainForm.WebweaverConfiguration.Username))
                        {
                            // A missing key gives null here, and the next line then throws. The
                            // outer empty catch ends notification reading and leaves
                            // OwnerUploadNotification at its default and the user list empty.
                            Hashtable UploadNotificationInformation = (Hashtable)CurrentEntry["upload_notification"];
                            // - set the "me" boolean ('me' on a folder level gives no information, and has to be ignored! This is just a hash structure, and doesn't contain information.)
                            Folder.OwnerUploadNotification = Convert.ToInt32(UploadNotificationInformation["me"].ToString());
                            // - create the Users list
                            try
                            {
                                // Its own try, so a missing or malformed users list keeps the "me"
                                // value already set. A failure partway through keeps the users
                                // added before it.
                                ArrayList UsersList = (ArrayList)UploadNotificationInformation["users"];
                                for (int j = 0; j <= UsersList.Count - 1; j++)
                                {
                                    Hashtable User = (Hashtable)UsersList[j];
                                    NotificationUserClass UserEntry = new NotificationUserClass();
                                    // name_hr goes into FullName and type into an integer Role.
                                    // The same three keys are read for created and modified users
                                    // and in the notification settings below.
                                    UserEntry.Login = User["login"].ToString();
                                    UserEntry.FullName = User["name_hr"].ToString();
                                    UserEntry.Role = Convert.ToInt32(User["type"].ToString());
                                    Folder.UploadNotificationsList.Add(UserEntry);
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception) { }
                    // - Check if Created Attribute is given
                    Hashtable CreationAttribute = null;
                    // Created and modified are parsed the same way. The CreationUser variable is
                    // reused below for the modified user.
                    Hashtable CreationUser = null;
                    try
                    {
                        // If any part of created is missing or malformed, the catch puts a new,
                        // empty UserEntryClass in its place, dropping fields already filled.
                        // CreationUser is therefore never null after this block.
                        CreationAttribute = (Hashtable)CurrentEntry["created"];
                        CreationUser = (Hashtable)CreationAttribute["user"];
                        Folder.CreationUser = new UserEntryClass();
                        Folder.CreationUser.Login = CreationUser["login"].ToString();
                        Folder.CreationUser.Name = CreationUser["name_hr"].ToString();
                        Folder.CreationUser.RoleId = Convert.ToInt32(CreationUser["type"].ToString());
                        Folder.Login = Login;
                        // - create Date
                        DateTime UnixCreationDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        double UnixTimeDateInSeconds = Convert.ToDouble(CreationAttribute["date"]);
                        UnixCreationDate = UnixCreationDate.AddSeconds(UnixTimeDateInSeconds);
                        Folder.CreationUser.Date = UnixCreationDate;
                    }
                    catch (Exception)
                    {
                        // Empty fallback, so code that reads Folder.CreationUser.Login finds an
                        // object and not null.
                        Folder.CreationUser = new UserEntryClass();
                    }
                    // - Check if Modified Attribute is given
                    try
                    {
                        // Same pattern as created: read the user hashtable, copy login, readable
                        // name and role, then turn Unix seconds into a date.
                        Hashtable ModificationAttribute = (Hashtable)CurrentEntry["modified"];
                        CreationUser = (Hashtable)ModificationAttribute["user"];
                        Folder.ModifiedUser = new UserEntryClass();
                        Folder.ModifiedUser.Login = CreationUser["login"].ToString();
                        Folder.ModifiedUser.Name = CreationUser["name_hr"].ToString();
                        Folder.ModifiedUser.RoleId = Convert.ToInt32(CreationUser["type"].ToString());
                        // - create Date
                        DateTime UnixModificationDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        double UnixTimeDateInSeconds = Convert.ToDouble(ModificationAttribute["date"]);
                        UnixModificationDate = UnixModificationDate.AddSeconds(UnixTimeDateInSeconds);
                        Folder.ModifiedUser.Date = UnixModificationDate;
                    }
                    catch (Exception)
                    {
                        // Empty fallback, as for the creation user.
                        Folder.ModifiedUser = new UserEntryClass();
                    }

                    // The folder is appended only after every optional part has been tried, so it
                    // enters AllFolders in one piece.
                    this.AllFolders.Add(Folder);
                }

                // Create File Entries
                if (CurrentEntry["type"].Equals("file"))
                {
                    // Files are parsed like folders. The differences are the file name field, an
                    // internal link built once the Id and Login are set, and download notification
                    // data in place of upload notification data.
                    FileEntryClass File = new FileEntryClass();
                    File.FileName = CurrentEntry["name"].ToString();
                    File.Id = CurrentEntry["id"].ToString();
                    File.FileSize = Convert.ToInt64(CurrentEntry["size"].ToString());
                    File.Description = CurrentEntry["description"].ToString();
                    File.Readable = Convert.ToInt32(CurrentEntry["readable"].ToString());
                    File.Writeable = Convert.ToInt32(CurrentEntry["writable"].ToString());
                    File.Login = Login;
                    File.InternalLink = File.CreateInternenalLink();
                    File.DownloadNotificationsList = new ArrayList();
                    // - Check if Notification Information is given
                    try
                    {
                        // As for folders, notification data is read only for files that belong to
                        // another login.
                        if (!File.Login.Equals(MainForm.WebweaverConfiguration.Username))
                        {
                            // A missing key gives null. The next line then throws into the outer
                            // empty catch, which leaves the defaults and an empty list.
                            Hashtable DownloadNotificationInformation = (Hashtable)CurrentEntry["download_notification"];
                            // - set the "me" boolean
                            File.OwnerDownloadNotification = Convert.ToInt32(DownloadNotificationInformation["me"].ToString());
                            // - create the Users list
                            try
                            {
                                // Users are read in their own try, so a bad users list keeps
                                // OwnerDownloadNotification.
                                ArrayList UsersList = (ArrayList)DownloadNotificationInformation["users"];
                                for (int j = 0; j <= UsersList.Count - 1; j++)
                                {
                                    Hashtable User = (Hashtable)UsersList[j];
                                    NotificationUserClass UserEntry = new NotificationUserClass();
                                    UserEntry.Login = User["login"].ToString();
                                    UserEntry.FullName = User["name_hr"].ToString();
                                    UserEntry.Role = Convert.ToInt32(User["type"].ToString());
                                    File.DownloadNotificationsList.Add(UserEntry);
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception) { }
                    // - Check if Created Attribute is given
                    Hashtable CreationAttribute = null;
                    Hashtable CreationUser = null;
                    try
                    {
                        // A failure anywhere in created puts an empty UserEntryClass in its place.
                        CreationAttribute = (Hashtable)CurrentEntry["created"];
                        CreationUser = (Hashtable)CreationAttribute["user"];
                        File.CreationUser = new UserEntryClass();
                        File.CreationUser.Login = CreationUser["login"].ToString();
                        File.CreationUser.Name = CreationUser["name_hr"].ToString();
                        File.CreationUser.RoleId = Convert.ToInt32(CreationUser["type"].ToString());
                        File.Login = Login;
                        // - create Date
                        DateTime UnixCreationDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        // Unix seconds from 1970-01-01. A missing date gives 0 and so 1970-01-01
                        // 00:00.
                        double UnixTimeDateInSeconds = Convert.ToDouble(CreationAttribute["date"]);
                        UnixCreationDate = UnixCreationDate.AddSeconds(UnixTimeDateInSeconds);
                        File.CreationUser.Date = UnixCreationDate;
                    }
                    catch (Exception)
                    {
                        // Empty fallback so CreationUser is not null.
                        File.CreationUser = new UserEntryClass();
                    }
                    // - Check if Modified Attribute is given
                    try
                    {
                        // Modified data is parsed the same way as created. A failure in it leaves
                        // an empty ModifiedUser.
                        Hashtable ModificationAttribute = (Hashtable)CurrentEntry["modified"];
                        CreationUser = (Hashtable)ModificationAttribute["user"];
                        File.ModifiedUser = new UserEntryClass();
                        File.ModifiedUser.Login = CreationUser["login"].ToString();
                        File.ModifiedUser.Name = CreationUser["name_hr"].ToString();
                        File.ModifiedUser.RoleId = Convert.ToInt32(CreationUser["type"].ToString());
                        // - create Date
                        DateTime UnixModificationDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        double UnixTimeDateInSeconds = Convert.ToDouble(ModificationAttribute["date"]);
                        UnixModificationDate = UnixModificationDate.AddSeconds(UnixTimeDateInSeconds);
                        File.ModifiedUser.Date = UnixModificationDate;
                    }
                    catch (Exception)
                    {
                        // Empty fallback so ModifiedUser is not null.
                        File.ModifiedUser = new UserEntryClass();
                    }

                    // The file is appended after all optional parts have been tried.
                    AllFiles.Add(File);
                }
            }

            return true;
        }

        #endregion
        /// <summary>
        /// Builds one root for the login. The root's name is the configured user's real name for
        /// the own login, or the matching institution's full name for another login. Top-level
        /// folders and files are those whose id has its last slash at index 0. Each top-level
        /// folder is expanded fully by GetAllEntriesInFolder. Any exception is swallowed and the
        /// method still returns true. An exception before the last step means no root is added.
        /// </summary>
        public bool CreateLocalFileSystemStructure(string Login)
        {
            try
            {
                // Eine neue FileStruktur muss erstellt werden...
                FolderClass NewFolderStructure = new FolderClass();
                // The root sets both Login and FolderInformation.Login. Some methods below pick a
                // root by Login (ChangeFolderInFileStructure, both folder overloads of
                // InsertIntoFileStructure, ChangeInFileStructure) and others by
                // FolderInformation.Login (the file overload of InsertIntoFileStructure, the
                // Remove methods, ContainsElements, RemoveFileStructure), so both must hold the
                // login.
                NewFolderStructure.FolderInformation = new FolderEntryClass();
                NewFolderStructure.FolderInformation.Login = Login;
                NewFolderStructure.Login = Login;
                // The own login is recognised by comparing with the configured user name. Any
                // other login is looked up in the institution list.
                if (Login.Equals(MainForm.WebweaverConfiguration.Username))
                {
                    NewFolderStructure.FolderName = MainForm.WebweaverConfiguration.UserNameInReality;
                }
                else
                {
                    // Every institution is checked and a later match overwrites an earlier one.
                    // With no match the root keeps the FolderName that FolderClass gives it by
                    // default.
                    for (int i = 0; i <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
                    {
                        MemberOfInstitutionEntryClass MemberOfInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                        if (MemberOfInstitution.Login.Equals(Login))
                        {
                            NewFolderStructure.FolderName = MemberOfInstitution.FullName;
                        }
                    }
                }

                // Ermittle alle Folder die im Root liegen
                ArrayList InRootLayingFolders = new ArrayList();
                for (int i = 0; i <= this.AllFolders.Count - 1; i++)
                {
                    FolderEntryClass CurrentFolderEntry = (FolderEntryClass)this.AllFolders[i];
                    // Only top-level ids have their last slash at index 0. For example, "/docs"
                    // gives 0 and is taken, while "/docs/old" gives 5 and is skipped. An id
                    // without any slash gives -1 and is skipped too.
                    int HigestSlashPosition = CurrentFolderEntry.Id.LastIndexOf("/");
                    if (HigestSlashPosition.Equals(0) && CurrentFolderEntry.Login.Equals(Login))
                    {
                        // The wrapper only carries FolderInformation to the loop below. The
                        // folders added to the root are the fresh trees built by
                        // GetAllEntriesInFolder, not these objects.
                        FolderClass ActualFolder = new FolderClass();
                        ActualFolder.FolderName = CurrentFolderEntry.FolderName;
                        ActualFolder.FolderInformation = CurrentFolderEntry;
                        ActualFolder.Login = Login;
                        InRootLayingFolders.Add(ActualFolder);
                    }
                }

                // Ermittle die FileEntries die im Root liegen...Fge diese der FolderStruktur hinzu...
                for (int i = 0; i <= this.AllFiles.Count - 1; i++)
                {
                    FileEntryClass CurrentFileEntry = (FileEntryClass)this.AllFiles[i];
                    // The same top-level test for files. For example, "/readme.txt" is placed in
                    // the root, while "/docs/readme.txt" is left for the folder that contains it.
                    if (CurrentFileEntry.Id.LastIndexOf("/").Equals(0) && CurrentFileEntry.Login.Equals(Login))
                    {
                        NewFolderStructure.FileEntries.Add(CurrentFileEntry);
                    }
                }

                // Durchlaufe alle gefundenen Folder initial..
                for (int i = 0; i <= InRootLayingFolders.Count - 1; i++)
                {
                    FolderClass CurrentFolder = (FolderClass)InRootLayingFolders[i];
                    // Each top-level folder is expanded recursively from AllFolders and AllFiles,
                    // so the whole subtree is built in this one pass.
                    NewFolderStructure.FolderEntries.Add(this.GetAllEntriesInFolder(CurrentFolder.FolderInformation.Id, Login));
                }

                // The root is appended. Earlier roots for the same login stay in the list until
                // RemoveFileStructure takes them out.
                RootNodes.Add(NewFolderStructure);
            }
            catch (Exception) { }

            return true;
        }

        /// <summary>
        /// Builds a new FolderClass for one folder from the flat lists, with its subfolders
        /// expanded recursively. The root is asked for with "/". Any other id first looks up its
        /// own entry, then takes as children the folders whose id minus the last segment equals
        /// FolderId. Files are attached by comparing their parent segment. Exceptions are swallowed
        /// and the part built so far is returned. The result is a new tree, but its
        /// FolderEntryClass and FileEntryClass objects are the shared ones from the flat lists.
        /// </summary>
        public FolderClass GetAllEntriesInFolder(string FolderId, string Login)
        {
            // Erzeuge eine Folder Klasse...
            FolderClass CurrentLocation = new FolderClass();
            // Children are collected first and expanded after the files are attached, so each
            // FolderClass lists its files before its subtrees are built.
            ArrayList SubFolders = new ArrayList();

            // parse mit welcher FolderId man arbeiten soll...
            string TobeSearchedFolderId = "";
            try
            {
                // The last segment with its leading slash is kept. For example, "/a/b" gives "/b"
                // and "/" gives "/". An id without a slash makes LastIndexOf return -1, so
                // Substring throws and the catch below treats the call as a request for the root.
                TobeSearchedFolderId = FolderId.Substring(FolderId.LastIndexOf("/"));
                if (TobeSearchedFolderId.Contains(","))
                {
                    TobeSearchedFolderId.Substring(1, TobeSearchedFolderId.IndexOf(",") - 1);
                }
            }
            catch (Exception)
            {
                // Null or slash-less ids fall back to the root branch below.
                TobeSearchedFolderId = "/";
            }

            try
            {
                // Any id other than "/" is handled as a real folder, whose entry and children are
                // found by comparing full ids.
                if (!TobeSearchedFolderId.Equals("/"))
                {
                    // Danach alle Folder Ids aus der AllFolderId heraussuchen, die nur eine Hierachiestufe unter dem Folder, der bergeben wurde, liegen
                    for (int i = 0; i <= this.AllFolders.Count - 1; i++)
                    {
                        FolderEntryClass CurrentFolderEntry = (FolderEntryClass)this.AllFolders[i];
                        // Looks up the folder's own entry to get its name and information. If no
                        // entry matches, CurrentLocation keeps the defaults FolderClass gives it.
                        if (CurrentFolderEntry.Id.Equals(FolderId) && CurrentFolderEntry.Login.Equals(Login))
                        {
                            CurrentLocation.FolderName = CurrentFolderEntry.FolderName;
                            CurrentLocation.FolderInformation = CurrentFolderEntry;
                            CurrentLocation.FolderInformation.Id = FolderId;
                        }
                    }
                    // Finds the direct children. An id without a slash would make the Substring
                    // below throw, which ends the search through the outer catch with what has
                    // been built so far.
                    for (int i = 0; i <= this.AllFolders.Count - 1; i++)
                    {
                        FolderEntryClass CurrentFolderEntry = (FolderEntryClass)this.AllFolders[i];
                        string[] Elements = CurrentFolderEntry.Id.Split(new char[] { '/' });
                        // A folder is a direct child when its id up to the last slash equals the
                        // searched folder's full id. For example, "/a/b/c" is a child of "/a/b".
                        if (CurrentFolderEntry.Id.Substring(0, CurrentFolderEntry.Id.LastIndexOf("/")).Equals(FolderId) && CurrentFolderEntry.Login.Equals(Login))
                        {
                            FolderClass SubFolder = new FolderClass();
                            SubFolder.FolderName = CurrentFolderEntry.FolderName;
                            SubFolder.FolderInformation = CurrentFolderEntry;
                            SubFolders.Add(SubFolder);
                        }
                    }
                }
                else
                {
                    // Root of the configured user: named with the real name, and given a new
                    // FolderEntryClass whose Id is "/", so the file loop below can split it.
                    if (Login.Equals(MainForm.WebweaverConfiguration.Username))
                    {
                        CurrentLocation.Login = Login;
                        CurrentLocation.FolderName = MainForm.WebweaverConfiguration.UserNameInReality;
                        CurrentLocation.FolderInformation = new FolderEntryClass();
                        CurrentLocation.FolderInformation.Id = TobeSearchedFolderId;
                    }
                    else
                    {
                        // Root of another login: named after the matching institution. With
                        // several matches, the last one sets the name.
                        for (int i = 0; i <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
                        {
                            MemberOfInstitutionEntryClass MemberOfInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                            if (MemberOfInstitution.Login.Equals(Login))
                            {
                                CurrentLocation.Login = Login;
                                CurrentLocation.FolderName = MemberOfInstitution.FullName;
                                CurrentLocation.FolderInformation = new FolderEntryClass();
                                CurrentLocation.FolderInformation.Id = TobeSearchedFolderId;
                            }
                        }
                    }
                    for (int i = 0; i <= this.AllFolders.Count - 1; i++)
                    {
                        FolderEntryClass CurrentFolderEntry = (FolderEntryClass)this.AllFolders[i];
                        string[] Elements = CurrentFolderEntry.Id.Split(new char[] { '/' });
                        // - Da wir ja mit dem rootlayed wir nur die Ids durchsuchen, die von der Seiteneinteilung 2 lang sind, also z.B.: "/temp"
                        if (Elements.Length.Equals(2) && CurrentFolderEntry.Login.Equals(Login))
                        {
                            FolderClass SubFolder = new FolderClass();
                            SubFolder.FolderName = CurrentFolderEntry.FolderName;
                            SubFolder.FolderInformation = CurrentFolderEntry;
                            SubFolders.Add(SubFolder);
                        }
                    }
                }

                // Danach die FileNamen der gefundenen FileObjekte heraussuchen, die mit dem, was bergeben wurde bereinstimmen...
                for (int i = 0; i <= this.AllFiles.Count - 1; i++)
                {
                    // The file's id and the current folder's id are split on '/' to compare
                    // segments. For example, "/a/b/f.txt" gives "", "a", "b", "f.txt".
                    FileEntryClass CurrentFileEntry = (FileEntryClass)this.AllFiles[i];
                    string[] Elements = CurrentFileEntry.Id.Split(new char[] { '/' });
                    string[] Elements2 = CurrentLocation.FolderInformation.Id.Split(new char[] { '/' });
                    // The folder case compares the file's parent segment with the folder's last
                    // segment. For example, the file "/a/b/f.txt" has the parent segment "b", and
                    // the folder "/a/b" has the last segment "b", so the file is attached.
                    if (!TobeSearchedFolderId.Equals("/"))
                    {
                        // The file's parent segment must equal the folder's last segment exactly.
                        if (Elements[Elements.Length - 2].Equals(Elements2[Elements2.Length - 1]) && CurrentFileEntry.Login.Equals(Login))
                        {
                            CurrentLocation.FileEntries.Add(CurrentFileEntry);
                        }
                    }
                    else
                    {
                        // The root case takes files with exactly one segment: "/f.txt" splits into
                        // 2 parts and is taken, while "/a/f.txt" splits into 3 and is not.
                        if (Elements.Length.Equals(2) && CurrentFileEntry.Login.Equals(Login) && TobeSearchedFolderId.Equals("/"))
                        {
                            CurrentLocation.FileEntries.Add(CurrentFileEntry);
                        }
                    }
                }

                // Einen Rekursiven Call zum nheren bestimmen der SubDirectories ausfhren
                for (int i = 0; i <= SubFolders.Count - 1; i++)
                {
                    FolderClass CurrentFolder = (FolderClass)SubFolders[i];
                    // Each child is built by the same method from its own full id, so the depth of
                    // the tree follows the depth of the ids.
                    CurrentLocation.FolderEntries.Add(this.GetAllEntriesInFolder(CurrentFolder.FolderInformation.Id, Login));
                }
            }
            catch (Exception) { }

            // Returned even after a swallowed exception, so a caller can get a partly filled
            // folder.
            return CurrentLocation;
        }

        /// <summary>
        /// Adds a file object to the tree under its folder, without touching AllFiles. The walk
        /// starts at the first root whose FolderInformation.Login matches. For each id segment from
        /// index 1 on, it goes down into a child whose last id segment equals that segment. For
        /// example, "/a/b/f.txt" goes through "a" to "/a" and through "b" to "/a/b", and "f.txt"
        /// matches no folder, so the file goes into "/a/b". The method returns true whenever it
        /// returns.
        /// </summary>
        public bool InsertIntoFileStructure(FileEntryClass NewFile, string Login)
        {
            string[] FolderGranularity = NewFile.Id.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                CurrentLocation = (FolderClass)this.RootNodes[i];
                // Roots are matched by FolderInformation.Login here, which
                // CreateLocalFileSystemStructure sets on each root it builds.
                if (CurrentLocation.FolderInformation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id der bergebenden Datei
                    for (int j = 1; j <= FolderGranularity.Length - 1; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Identitt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                // Going down changes CurrentLocation while the inner loop is still
                                // running. The inner loop's bound and indexing then refer to the
                                // new folder's list.
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    // schreibe die neue Datei ins Verzeichnis
                    break;
                }
            }

            // In das Objekt muss jetzt noch das File joined werden...
            CurrentLocation.FileEntries.Add(NewFile);

            // The result carries no information: the method returns true or throws.
            return true;
        }

        /// <summary>
        /// Replaces a folder's information while keeping its place among its siblings. The walk
        /// remembers the node one level above the current one. After the walk, the entry with the
        /// same id is taken out of that node's children and put back at the same index with the new
        /// FolderEntryClass. If no step is taken, the login's root is used as the parent.
        /// </summary>
        public bool ChangeFolderInFileStructure(FolderEntryClass ChangeFolder, string Login)
        {
            // Unlike the insert overloads, j starts at 0 and runs through the folder's own
            // segment, so the walk ends at the folder itself while OneStepBeforeLocation holds its
            // parent. For example, for "/a/b" the parts are "", "a", "b": "a" goes from the root
            // into "/a", and "b" goes into "/a/b" and records "/a" as its parent.
            string[] FolderGranularity = ChangeFolder.Id.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;
            FolderClass OneStepBeforeLocation = null;
            FolderClass ChangeObject = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                CurrentLocation = (FolderClass)this.RootNodes[i];
                // The root is chosen by Login, not by FolderInformation.Login.
                if (CurrentLocation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id des Folders
                    for (int j = 0; j <= FolderGranularity.Length - 1; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Idenditt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                OneStepBeforeLocation = CurrentLocation;
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    break;
                }
            }

            // No step was taken, so no top-level child matched the first segment. The login's root
            // is used as the parent instead. If several roots have this login, the last one found
            // is used.
            if (OneStepBeforeLocation == null)
            {
                for (int i = 0; i <= this.RootNodes.Count - 1; i++)
                {
                    FolderClass Root = (FolderClass)this.RootNodes[i];
                    if (Root.Login.Equals(Login))
                    {
                        OneStepBeforeLocation = Root;
                    }
                }
            }

            // Counter remembers where the match stood, so putting the entry back keeps its place.
            // For example, with the children x, target, y and the target at index 1, removing it
            // leaves x, y, and inserting at 1 gives x, target, y again.
            int Counter = 0;
            for (int i = 0; i <= OneStepBeforeLocation.FolderEntries.Count - 1; i++)
            {
                FolderClass CurrentFolder = (FolderClass)OneStepBeforeLocation.FolderEntries[i];
                if (CurrentFolder.FolderInformation.Id.Equals(ChangeFolder.Id))
                {
                    ChangeObject = CurrentFolder;
                    OneStepBeforeLocation.FolderEntries.RemoveAt(i);
                    Counter = i;
                }
            }
            // Only FolderInformation is swapped. The FolderClass keeps its subfolders and files,
            // so the subtree under the changed folder stays in place.
            ChangeObject.FolderInformation = ChangeFolder;
            OneStepBeforeLocation.FolderEntries.Insert(Counter, ChangeObject);

            return true;
        }

        /// <summary>
        /// Adds a new, empty folder under its parent in the tree, without touching AllFolders. The
        /// walk runs j from 0 to the second-last segment, so it stops before the new folder's own
        /// name. For example, "/a/b/new" splits into "", "a", "b", "new" and ends at "/a/b". A new
        /// id with only one segment, such as "/new", takes no step and goes straight into the root.
        /// </summary>
        public bool InsertIntoFileStructure(FolderEntryClass NewFolder, string Login)
        {
            string[] FolderGranularity = NewFolder.Id.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                CurrentLocation = (FolderClass)this.RootNodes[i];
                if (CurrentLocation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id der bergebenden Datei
                    for (int j = 0; j <= FolderGranularity.Length - 2; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Idenditt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    // schreibe die neue Datei ins Verzeichnis
                    break;
                }
            }

            // In das Objekt muss jetzt noch das File joined werden...
            FolderClass NewFolderContainer = new FolderClass();
            NewFolderContainer.FolderName = NewFolder.FolderName;
            NewFolderContainer.FolderInformation = NewFolder;
            // The new FolderClass has no children, and its FolderName is copied from the entry.
            CurrentLocation.FolderEntries.Add(NewFolderContainer);

            return true;
        }

        /// <summary>
        /// Same walk as the FolderEntryClass overload, but the given FolderClass is added as it is,
        /// with any subfolders and files it already holds. MoveFolderInFileStructure uses this to
        /// put a moved folder back into the tree.
        /// </summary>
        public bool InsertIntoFileStructure(FolderClass NewFolder, string Login)
        {
            // The id is taken from FolderInformation, so FolderInformation must already carry the
            // new id before this call.
            string[] FolderGranularity = NewFolder.FolderInformation.Id.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                CurrentLocation = (FolderClass)this.RootNodes[i];
                // The root is chosen by Login. The root for the login must therefore have Login
                // set, which CreateLocalFileSystemStructure does.
                if (CurrentLocation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id der bergebenden Datei
                    for (int j = 0; j <= FolderGranularity.Length - 2; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Identitt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    // schreibe die neue Datei ins Verzeichnis
                    break;
                }
            }

            // In das Objekt muss jetzt noch das File joined werden...
            CurrentLocation.FolderEntries.Add(NewFolder);

            return true;
        }

        /// <summary>
        /// Takes a file out of the tree only; AllFiles is left as it is. The walk stops at the
        /// file's parent folder, with j from 0 up to the second-last segment. For example,
        /// "/a/b/f.txt" reaches "/a/b", and that folder's files are then searched for the exact id
        /// and login.
        /// </summary>
        public bool RemoveFromFileStructure(string FileId, string Login)
        {
            string[] FolderGranularity = FileId.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                // bezogen auf die Rootstruktur
                CurrentLocation = (FolderClass)this.RootNodes[i];
                // The root is chosen by FolderInformation.Login, as in the file overload of
                // InsertIntoFileStructure.
                if (CurrentLocation.FolderInformation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id der bergebenden Datei
                    for (int j = 0; j <= FolderGranularity.Length - 2; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Idenditt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    // schreibe die neue Datei ins Verzeichnis
                    break;
                }
            }

            for (int i = 0; i <= CurrentLocation.FileEntries.Count - 1; i++)
            {
                FileEntryClass CurrentFile = (FileEntryClass)CurrentLocation.FileEntries[i];
                if (CurrentFile.Id.Equals(FileId) && CurrentFile.Login.Equals(Login))
                {
                    // The method returns right after the first match is removed, so only that file
                    // is taken out even if duplicates exist.
                    CurrentLocation.FileEntries.Remove(CurrentFile);
                    return true;
                }
            }

            // False when the walk ended in a folder that holds no file with this id and login.
            return false;
        }

        /// <summary>
        /// Takes a folder and its whole subtree out of the tree only; AllFolders is left as it is.
        /// The walk runs j from 1 to the second-last segment, which reaches the parent. For
        /// example, "/a/b" goes through "a" into "/a", and "/a" is then searched for the child
        /// "/a/b". A top-level id such as "/a" takes no step and is searched for in the root.
        /// </summary>
        public bool RemoveFolderFromFileStructure(string FolderId, string Login)
        {
            string[] FolderGranularity = FolderId.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                // bezogen auf die Rootstruktur
                CurrentLocation = (FolderClass)this.RootNodes[i];
                // The root is chosen by FolderInformation.Login.
                if (CurrentLocation.FolderInformation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id der bergebenden Datei
                    for (int j = 1; j <= FolderGranularity.Length - 2; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Idenditt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    // schreibe die neue Datei ins Verzeichnis
                    break;
                }
            }

            // Only the first child with the same id and login is removed. The method then returns
            // true.
            for (int i = 0; i <= CurrentLocation.FolderEntries.Count - 1; i++)
            {
                FolderClass CurrentFolder = (FolderClass)CurrentLocation.FolderEntries[i];
                if (CurrentFolder.FolderInformation.Id.Equals(FolderId) && CurrentFolder.FolderInformation.Login.Equals(Login))
                {
                    CurrentLocation.FolderEntries.Remove(CurrentFolder);
                    return true;
                }
            }

            // False if the parent reached by the walk has no such child. MoveFolderInFileStructure
            // calls this twice for the same id, and the second call can return false without harm.
            return false;
        }

        /// <summary>
        /// Says whether a folder in the tree holds any file or subfolder. The walk runs j from 1 to
        /// the last segment, so it ends at the folder itself. For example, "/a/b" goes through "a"
        /// and "b" to "/a/b", and that folder's two lists are checked.
        /// </summary>
        public bool ContainsElements(string FolderId, string Login)
        {
            string[] FolderGranularity = FolderId.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                CurrentLocation = (FolderClass)this.RootNodes[i];
                if (CurrentLocation.FolderInformation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id der bergebenden Datei
                    for (int j = 1; j <= FolderGranularity.Length - 1; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Idenditt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    // schreibe die neue Datei ins Verzeichnis
                    break;
                }
            }

            // Files are checked first. The folder is not empty as soon as either list has an
            // entry.
            if (CurrentLocation.FileEntries.Count > 0)
            {
                return true;
            }
            if (CurrentLocation.FolderEntries.Count > 0)
            {
                return true;
            }

            // False when both the file list and the folder list of the folder reached are empty.
            return false;
        }

        /// <summary>
        /// Reads only the quota of a login and appends it to QuotaList. The batch is the same as in
        /// GetFileStructure without get_entries. Unlike GetFileStructure, the quota parse has no
        /// try of its own, so a missing or malformed quota goes to the outer catch and shows the
        /// connection failure message. A RESUME answer only stores the session id.
        /// </summary>
        public void GetQuotas(string Login)
        {
            HandleWebWeaverWebServiceResponseClass ResponseObj = null;

            try
            {
                string[][][] ParameterArray = null;

                // Four blocks: session, options, focus and get_quota. Their sizes are the pair
                // counts 2, 2, 3 and 1.
                ParameterArray = new string[4][][];
                ParameterArray[0] = new string[2][];
                ParameterArray[1] = new string[2][];
                ParameterArray[2] = new string[3][];
                ParameterArray[3] = new string[1][];

                ParameterArray[0][0] = new string[2];
                ParameterArray[0][0][0] = "method";
                ParameterArray[0][0][1] = "set_session";
                ParameterArray[0][1] = new string[2];
                ParameterArray[0][1][0] = "session_id";
                ParameterArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                ParameterArray[1][0] = new string[2];
                ParameterArray[1][0][0] = "method";
                ParameterArray[1][0][1] = "set_options";
                ParameterArray[1][1] = new string[2];
                ParameterArray[1][1][0] = "output";
                ParameterArray[1][1][1] = "serialized";

                // set_focus
                ParameterArray[2][0] = new string[2];
                ParameterArray[2][0][0] = "method";
                ParameterArray[2][0][1] = "set_focus";
                ParameterArray[2][1] = new string[2];
                ParameterArray[2][1][0] = "object";
                ParameterArray[2][1][1] = "files";
                ParameterArray[2][2] = new string[2];
                ParameterArray[2][2][0] = "login";
                ParameterArray[2][2][1] = Login;

                // get_quota
                ParameterArray[3][0] = new string[2];
                ParameterArray[3][0][0] = "method";
                ParameterArray[3][0][1] = "get_quota";

                // Create Call
                Webweaver.WebServiceCallerClass WebServiceObject = new WebServiceCallerClass();

                // Execute Call
                ResponseObj = new HandleWebWeaverWebServiceResponseClass(WebServiceObject.RequestFunctionFromWebServiceResultObject(ParameterArray));

                // Check results and react
                if (ResponseObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    QuotaEntryClass NewQuota = new QuotaEntryClass();
                    // The quota is read from the "quota" hashtable, with the keys usage, free and
                    // limit, each parsed as a 64-bit number.
                    Hashtable QuotaInformation = (Hashtable)ResponseObj.GetParameterValueFromHashTable("quota");
                    NewQuota.Login = Login;
                    NewQuota.UsedQuota = Convert.ToInt64(QuotaInformation["usage"].ToString());
                    NewQuota.FreeQuota = Convert.ToInt64(QuotaInformation["free"].ToString());
                    NewQuota.MaxQuota = Convert.ToInt64(QuotaInformation["limit"].ToString());

                    this.QuotaList.Add(NewQuota);
                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RETRY"))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;
                    // RETRY asks again with the new session id. Each retry appends at most one
                    // quota entry, when it finally succeeds.
                    this.GetQuotas(Login);
                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                {
                    // RESUME brings no data for a quota read: only the new session id is kept, and
                    // nothing is added.
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;
                    // Nothing to do here!
                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                {
                    // ERROR and FATAL show the mapped error text and return without changing
                    // QuotaList.
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;
                    string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                    WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                    System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;
                    string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                    WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                    System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            }
            catch (Exception)
            {
                // Exceptions show the connection failure text. The method returns nothing, so
                // callers can only tell success by looking at QuotaList.
                WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Takes the trees for a login out of RootNodes, matching on FolderInformation.Login.
        /// AllFolders, AllFiles and the other lists are left as they are. The method returns true
        /// whatever was removed.
        /// </summary>
        public bool RemoveFileStructure(string Login)
        {
            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                FolderClass folder = (FolderClass)this.RootNodes[i];
                if (folder.FolderInformation.Login.Equals(Login))
                {
                    this.RootNodes.Remove(folder);
                }
            }

            return true;
        }

        #region Notification Management

        /// <summary>
        /// Static, so it works on the shared instance reachable through
        /// PluginClass.FileStorageForm. It asks the service for the login's file settings and
        /// builds a RootNotificationClass from the upload_notification part. The result is appended
        /// to AllNotifications and also returned. On ERROR, FATAL or an exception it returns null
        /// after showing a message. The wait cursor is set before the call, and each way out sets
        /// the cursor back to the default.
        /// </summary>
        public static RootNotificationClass GetRootNotificationSettings(string Login)
        {
            HandleWebWeaverWebServiceResponseClass ResponseObj = null;

            try
            {
                string[][][] ParameterArray = null;

                // Four blocks, ending in get_settings. In set_focus the login pair comes before
                // the object pair here, while GetFileStructure has them the other way round. Both
                // are named pairs.
                ParameterArray = new string[4][][];
                ParameterArray[0] = new string[2][];
                ParameterArray[1] = new string[2][];
                ParameterArray[2] = new string[3][];
                ParameterArray[3] = new string[1][];

                ParameterArray[0][0] = new string[2];
                ParameterArray[0][0][0] = "method";
                ParameterArray[0][0][1] = "set_session";
                ParameterArray[0][1] = new string[2];
                ParameterArray[0][1][0] = "session_id";
                ParameterArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                ParameterArray[1][0] = new string[2];
                ParameterArray[1][0][0] = "method";
                ParameterArray[1][0][1] = "set_options";
                ParameterArray[1][1] = new string[2];
                ParameterArray[1][1][0] = "output";
                ParameterArray[1][1][1] = "serialized";

                // set_focus
                ParameterArray[2][0] = new string[2];
                ParameterArray[2][0][0] = "method";
                ParameterArray[2][0][1] = "set_focus";
                ParameterArray[2][1] = new string[2];
                ParameterArray[2][1][0] = "login";
                ParameterArray[2][1][1] = Login;
                ParameterArray[2][2] = new string[2];
                ParameterArray[2][2][0] = "object";
                ParameterArray[2][2][1] = "files";

                // set_settings
                ParameterArray[3][0] = new string[2];
                ParameterArray[3][0][0] = "method";
                ParameterArray[3][0][1] = "get_settings";

                // change wait cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                
                // Create Call
                Webweaver.WebServiceCallerClass WebServiceObject = new WebServiceCallerClass();

                // Execute Call
                ResponseObj = new HandleWebWeaverWebServiceResponseClass(WebServiceObject.RequestFunctionFromWebServiceResultObject(ParameterArray));

                // Check results and react
                if (ResponseObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // If settings is missing, Settings stays null. The next try then throws on the
                    // first lookup, and a RootNotificationClass with its default values is still
                    // added and returned.
                    Hashtable Settings = null;
                    try
                    {
                        Settings = (Hashtable)ResponseObj.GetParameterValueFromHashTable("settings");
                    }
                    catch (Exception) { }

                    RootNotificationClass RootNotification = new RootNotificationClass();

                    // Create upload information
                    try
                    {
                        // The upload_notification hashtable holds "me" and a "users" list, the
                        // same shape as on folder entries.
                        Hashtable NotificationInfo = (Hashtable)Settings["upload_notification"];
                        ArrayList NotificationList = (ArrayList)NotificationInfo["users"];

                        // Only "0" and "1" are taken. Any other value leaves
                        // UploadNotificationForMe at the default of RootNotificationClass.
                        if (NotificationInfo["me"].ToString().Equals("0"))
                        {
                            RootNotification.UploadNotificationForMe = 0;
                        }
                        if (NotificationInfo["me"].ToString().Equals("1"))
                        {
                            RootNotification.UploadNotificationForMe = 1;
                        }

                        // Each user is copied with login, readable name and integer role. An
                        // exception partway through keeps the users added before it.
                        for (int i = 0; i <= NotificationList.Count - 1; i++)
                        {
                            Hashtable NotificationEntry = (Hashtable)NotificationList[i];
                            NotificationUserClass User = new NotificationUserClass();
                            User.Login = NotificationEntry["login"].ToString();
                            User.FullName = NotificationEntry["name_hr"].ToString();
                            User.Role = Convert.ToInt32(NotificationEntry["type"].ToString());
                            RootNotification.NotificationList.Add(User);
                        }
                    }
                    catch (Exception) { }

                    // Login is set outside the parse try, so even an empty result carries the
                    // login. DeleteNotificationLogin, AddNotificationLogin and ChangeNotification
                    // find the cached entry by this login.
                    RootNotification.Login = Login;

                    // A static method can't use this, so the entry goes into the shared instance's
                    // list. Entries already there for the same login are not taken out.
                    PluginClass.FileStorageForm.FileInformation.AllNotifications.Add(RootNotification);

                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;
                    return RootNotification;
                }
                else
                {
                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;
                    
                    // The cursor has already been set back. RETRY and RESUME both repeat the whole
                    // request with the new session id, and the repeated call sets the wait cursor
                    // again.
                    if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return GetRootNotificationSettings(Login);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return GetRootNotificationSettings(Login);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Reached after ERROR, FATAL or an unknown result. Callers must allow for
                    // null.
                    return null;
                }
            }
            catch (Exception)
            {
                // change default cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;
                
                // A failed connection or an exception while building the request or reading the
                // answer ends up here, after the cursor is set back.
                WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Asks the service to take DeleteLogin off CurrentLogin's upload notification list, then
        /// mirrors that in the cached settings. The update needs an entry for CurrentLogin in
        /// AllNotifications, which GetRootNotificationSettings creates. That entry is taken out,
        /// cleared of the matching users and appended again. An exception, including one raised
        /// during the cache update, shows the connection message and returns false.
        /// </summary>
        public static bool DeleteNotificationLogin(string CurrentLogin, string DeleteLogin)
        {
            HandleWebWeaverWebServiceResponseClass ResponseObj = null;

            try
            {
                string[][][] ParameterArray = null;

                ParameterArray = new string[4][][];
                ParameterArray[0] = new string[2][];
                ParameterArray[1] = new string[2][];
                ParameterArray[2] = new string[3][];
                // The fourth block holds set_settings and one pair, so it is given two slots.
                ParameterArray[3] = new string[2][];


                ParameterArray[0][0] = new string[2];
                ParameterArray[0][0][0] = "method";
                ParameterArray[0][0][1] = "set_session";
                ParameterArray[0][1] = new string[2];
                ParameterArray[0][1][0] = "session_id";
                ParameterArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                ParameterArray[1][0] = new string[2];
                ParameterArray[1][0][0] = "method";
                ParameterArray[1][0][1] = "set_options";
                ParameterArray[1][1] = new string[2];
                ParameterArray[1][1][0] = "output";
                ParameterArray[1][1][1] = "serialized";

                // set_focus
                ParameterArray[2][0] = new string[2];
                ParameterArray[2][0][0] = "method";
                ParameterArray[2][0][1] = "set_focus";
                ParameterArray[2][1] = new string[2];
                ParameterArray[2][1][0] = "login";
                ParameterArray[2][1][1] = CurrentLogin;
                ParameterArray[2][2] = new string[2];
                ParameterArray[2][2][0] = "object";
                ParameterArray[2][2][1] = "files";

                // set_settings
                ParameterArray[3][0] = new string[2];
                ParameterArray[3][0][0] = "method";
                ParameterArray[3][0][1] = "set_settings";
                ParameterArray[3][1] = new string[2];
                // The key tells the service to delete a login, and the value is the login to
                // remove.
                ParameterArray[3][1][0] = "upload_notification_delete_login";
                ParameterArray[3][1][1] = DeleteLogin;

                // change wait cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Create Call
                Webweaver.WebServiceCallerClass WebServiceObject = new WebServiceCallerClass();

                // Execute Call
                ResponseObj = new HandleWebWeaverWebServiceResponseClass(WebServiceObject.RequestFunctionFromWebServiceResultObject(ParameterArray));

                // Check results and react
                if (ResponseObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // Remove entry from array...
                    RootNotificationClass CurrentNotification = null;
                    // Finds the cached entry for CurrentLogin and takes it out of the list. The
                    // object is kept in CurrentNotification so it can be appended again below.
                    for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllNotifications.Count - 1; i++)
                    {
                        RootNotificationClass Entry = (RootNotificationClass)PluginClass.FileStorageForm.FileInformation.AllNotifications[i];
                        if (Entry.Login.Equals(CurrentLogin))
                        {
                            PluginClass.FileStorageForm.FileInformation.AllNotifications.Remove(Entry);
                            CurrentNotification = Entry;
                        }
                    }
                    // Recognize which has to be deleted..
                    for (int i = 0; i <= CurrentNotification.NotificationList.Count - 1; i++)
                    {
                        // Users whose Login equals DeleteLogin are removed from the cached list,
                        // to match what the service just did.
                        NotificationUserClass CurrentNotificationUser = (NotificationUserClass)CurrentNotification.NotificationList[i];
                        if (CurrentNotificationUser.Login.Equals(DeleteLogin))
                        {
                            CurrentNotification.NotificationList.Remove(CurrentNotificationUser);
                        }
                    }

                    // The changed entry is appended again, so it now sits at the end of
                    // AllNotifications.
                    PluginClass.FileStorageForm.FileInformation.AllNotifications.Add(CurrentNotification);

                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;
                    return true;
                }
                else
                {
                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;

                    // RETRY and RESUME send the same request again with the new session id and
                    // return its result.
                    if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return DeleteNotificationLogin(CurrentLogin, DeleteLogin);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return DeleteNotificationLogin(CurrentLogin, DeleteLogin);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // False after ERROR, FATAL or an unknown result. The cached settings are not
                    // changed on these paths.
                    return false;
                }
            }
            catch (Exception)
            {
                // change default cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;

                WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The connection message is shown for any exception, whether thrown by the call or
                // by the cache update.
                return false;
            }
        }

        /// <summary>
        /// Asks the service to add NewNotificationLogin to CurrentLogin's upload notification list.
        /// The readable name and role of the added user are then taken from the settings the
        /// service sends back, not from the caller. The update needs a cached entry for
        /// CurrentLogin in AllNotifications. If the answer doesn't list the new login, the method
        /// returns false and the cache is left unchanged.
        /// </summary>
        public static bool AddNotificationLogin(string CurrentLogin, string NewNotificationLogin)
        {
            HandleWebWeaverWebServiceResponseClass ResponseObj = null;

            try
            {
                string[][][] ParameterArray = null;

                ParameterArray = new string[4][][];
                ParameterArray[0] = new string[2][];
                ParameterArray[1] = new string[2][];
                ParameterArray[2] = new string[3][];
                ParameterArray[3] = new string[2][];


                ParameterArray[0][0] = new string[2];
                ParameterArray[0][0][0] = "method";
                ParameterArray[0][0][1] = "set_session";
                ParameterArray[0][1] = new string[2];
                ParameterArray[0][1][0] = "session_id";
                ParameterArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                ParameterArray[1][0] = new string[2];
                ParameterArray[1][0][0] = "method";
                ParameterArray[1][0][1] = "set_options";
                ParameterArray[1][1] = new string[2];
                ParameterArray[1][1][0] = "output";
                ParameterArray[1][1][1] = "serialized";

                // set_focus
                ParameterArray[2][0] = new string[2];
                ParameterArray[2][0][0] = "method";
                ParameterArray[2][0][1] = "set_focus";
                ParameterArray[2][1] = new string[2];
                ParameterArray[2][1][0] = "login";
                ParameterArray[2][1][1] = CurrentLogin;
                ParameterArray[2][2] = new string[2];
                ParameterArray[2][2][0] = "object";
                ParameterArray[2][2][1] = "files";

                // set_settings
                ParameterArray[3][0] = new string[2];
                ParameterArray[3][0][0] = "method";
                ParameterArray[3][0][1] = "set_settings";
                ParameterArray[3][1] = new string[2];
                // The key tells the service to add a login, and the value is the login to add.
                ParameterArray[3][1][0] = "upload_notification_add_login";
                ParameterArray[3][1][1] = NewNotificationLogin;

                // change wait cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Create Call
                Webweaver.WebServiceCallerClass WebServiceObject = new WebServiceCallerClass();

                // Execute Call
                ResponseObj = new HandleWebWeaverWebServiceResponseClass(WebServiceObject.RequestFunctionFromWebServiceResultObject(ParameterArray));

                // Check results and react
                if (ResponseObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // Remove entry from array...
                    RootNotificationClass CurrentNotification = null;
                    // Both variables end up pointing to the same cached entry. If several entries
                    // share the login, the last one is used.
                    RootNotificationClass FoundEntry = null;
                    for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllNotifications.Count - 1; i++)
                    {
                        RootNotificationClass Entry = (RootNotificationClass)PluginClass.FileStorageForm.FileInformation.AllNotifications[i];
                        if (Entry.Login.Equals(CurrentLogin))
                        {
                            CurrentNotification = Entry;
                            FoundEntry = Entry;
                        }
                    }

                    // Recognize which has to be got and inserted...
                    Hashtable Settings = (Hashtable)ResponseObj.GetParameterValueFromHashTable("settings");
                    // Filled only if the returned users list contains the new login. That user's
                    // name_hr and type give FullName and Role.
                    NotificationUserClass CurrentNotificationUser = new NotificationUserClass();
                    Hashtable NotificationInfo = (Hashtable)Settings["upload_notification"];
                    ArrayList NotificationList = (ArrayList)NotificationInfo["users"];
                    // Every user in the returned list is checked. The one whose login equals
                    // NewNotificationLogin supplies the values.
                    for (int j = 0; j <= NotificationList.Count - 1; j++)
                    {
                        Hashtable NotificationEntry = (Hashtable)NotificationList[j];
                        if (NotificationEntry["login"].ToString().Equals(NewNotificationLogin))
                        {
                            CurrentNotificationUser.Login = NewNotificationLogin;
                            CurrentNotificationUser.FullName = NotificationEntry["name_hr"].ToString();
                            CurrentNotificationUser.Role = Convert.ToInt32(NotificationEntry["type"].ToString());
                        }
                    }
                    // An empty Login is taken to mean that the answer doesn't list the added
                    // login. The cursor is set back and false is returned without touching the
                    // cache.
                    if (CurrentNotificationUser.Login.Equals(""))
                    {
                        // change default cursor
                        PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;
                        return false;
                    }
                    // Only the new user is appended to the cached list. The other users in the
                    // answer are not merged in.
                    CurrentNotification.NotificationList.Add(CurrentNotificationUser);

                    // The entry is taken out and appended again, so it moves to the end of
                    // AllNotifications, as in the other change methods.
                    PluginClass.FileStorageForm.FileInformation.AllNotifications.Remove(FoundEntry);
                    PluginClass.FileStorageForm.FileInformation.AllNotifications.Add(CurrentNotification);

                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;
                    return true;
                }
                else
                {
                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;

                    // RETRY and RESUME repeat the whole request with the new session id and return
                    // its result.
                    if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return AddNotificationLogin(CurrentLogin, NewNotificationLogin);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return AddNotificationLogin(CurrentLogin, NewNotificationLogin);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }
            }
            catch (Exception)
            {
                // change default cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;

                WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Switches the "me" flag of CurrentLogin's upload notification on the service, sending "1"
        /// for true and "0" for false. On success it writes the same value, as 1 or 0, into the
        /// cached RootNotificationClass, which must already exist in AllNotifications. The error
        /// handling and cursor handling follow the other notification methods.
        /// </summary>
        public static bool ChangeNotification(string CurrentLogin, bool NotificationValue)
        {
            HandleWebWeaverWebServiceResponseClass ResponseObj = null;

            try
            {
                string[][][] ParameterArray = null;

                ParameterArray = new string[4][][];
                ParameterArray[0] = new string[2][];
                ParameterArray[1] = new string[2][];
                ParameterArray[2] = new string[3][];
                ParameterArray[3] = new string[2][];


                ParameterArray[0][0] = new string[2];
                ParameterArray[0][0][0] = "method";
                ParameterArray[0][0][1] = "set_session";
                ParameterArray[0][1] = new string[2];
                ParameterArray[0][1][0] = "session_id";
                ParameterArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                ParameterArray[1][0] = new string[2];
                ParameterArray[1][0][0] = "method";
                ParameterArray[1][0][1] = "set_options";
                ParameterArray[1][1] = new string[2];
                ParameterArray[1][1][0] = "output";
                ParameterArray[1][1][1] = "serialized";

                // set_focus
                ParameterArray[2][0] = new string[2];
                ParameterArray[2][0][0] = "method";
                ParameterArray[2][0][1] = "set_focus";
                ParameterArray[2][1] = new string[2];
                ParameterArray[2][1][0] = "login";
                ParameterArray[2][1][1] = CurrentLogin;
                ParameterArray[2][2] = new string[2];
                ParameterArray[2][2][0] = "object";
                ParameterArray[2][2][1] = "files";

                // set_settings
                ParameterArray[3][0] = new string[2];
                ParameterArray[3][0][0] = "method";
                ParameterArray[3][0][1] = "set_settings";
                ParameterArray[3][1] = new string[2];
                ParameterArray[3][1][0] = "upload_notification_me";
                // The boolean is sent as text: true gives "1" and false gives "0", the same values
                // GetRootNotificationSettings reads back.
                if (NotificationValue.Equals(true))
                {
                    ParameterArray[3][1][1] = "1";
                }
                else
                {
                    ParameterArray[3][1][1] = "0";
                }
                // change wait cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Create Call
                Webweaver.WebServiceCallerClass WebServiceObject = new WebServiceCallerClass();

                // Execute Call
                ResponseObj = new HandleWebWeaverWebServiceResponseClass(WebServiceObject.RequestFunctionFromWebServiceResultObject(ParameterArray));

                // Check results and react
                if (ResponseObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // Remove entry from array...
                    RootNotificationClass CurrentNotification = null;
                    // The cached entry for CurrentLogin is taken out of the list so it can be
                    // changed and appended again.
                    for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllNotifications.Count - 1; i++)
                    {
                        RootNotificationClass Entry = (RootNotificationClass)PluginClass.FileStorageForm.FileInformation.AllNotifications[i];
                        if (Entry.Login.Equals(CurrentLogin))
                        {
                            PluginClass.FileStorageForm.FileInformation.AllNotifications.Remove(Entry);
                            CurrentNotification = Entry;
                        }
                    }

                    // The cached flag is kept as the integer 1 or 0, to match the values read from
                    // the service.
                    if (NotificationValue.Equals(true))
                    {
                        CurrentNotification.UploadNotificationForMe = 1;
                    }
                    else
                    {
                        CurrentNotification.UploadNotificationForMe = 0;
                    }

                    // The entry is appended again at the end of AllNotifications.
                    PluginClass.FileStorageForm.FileInformation.AllNotifications.Add(CurrentNotification);

                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;
                    return true;
                }
                else
                {
                    // change default cursor
                    PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;

                    // RETRY and RESUME repeat the same request with the new session id and return
                    // its result.
                    if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return ChangeNotification(CurrentLogin, NotificationValue);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        return ChangeNotification(CurrentLogin, NotificationValue);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ResponseObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        string SessionId = (string)ResponseObj.GetParameterValueFromHashTable("session_id");
                        MainForm.WebweaverConfiguration.SessionId = SessionId;
                        string ErrorMessage = (string)ResponseObj.GetParameterValueFromHashTable("error");

                        WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }
            }
            catch (Exception)
            {
                // change default cursor
                PluginClass.FileStorageForm.Cursor = System.Windows.Forms.Cursors.Default;

                WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Returns the ids of every folder below the given one, in pre-order: each child's id is
        /// followed by all of its descendants. For example, "/a" with "/a/b" and "/a/b/c" gives
        /// ["/a/b", "/a/b/c"]. The given folder is not included. Children are found by their
        /// parent's full id, the same rule GetAllEntriesInFolder uses. An exception is swallowed
        /// and the ids found so far are returned.
        /// </summary>
        public ArrayList GetAllFolderIdsAndSubFolderIdsFromFolder(string FolderId, string CurrentLogin)
        {
            ArrayList FoundFolderIds = new ArrayList();
            ArrayList SubFolders = new ArrayList();

            // parse mit welcher FolderId man arbeiten soll...
            string TobeSearchedFolderId = "";
            try
            {
                // Same parsing as in GetAllEntriesInFolder: "/a/b" gives "/b". A null or
                // slash-less id throws here and is treated as the root.
                TobeSearchedFolderId = FolderId.Substring(FolderId.LastIndexOf("/"));
                if (TobeSearchedFolderId.Contains(","))
                {
                    TobeSearchedFolderId.Substring(1, TobeSearchedFolderId.IndexOf(",") - 1);
                }
            }
            catch (Exception)
            {
                // Treated as the root, so the whole top level of the login is collected.
                TobeSearchedFolderId = "/";
            }

            try
            {
                if (!TobeSearchedFolderId.Equals("/"))
                {
                    // Danach alle Folder Ids aus der AllFolderId heraussuchen, die nur eine Hierachiestufe unter dem Folder, der bergeben wurde, liegen
                    for (int i = 0; i <= this.AllFolders.Count - 1; i++)
                    {
                        FolderEntryClass CurrentFolderEntry = (FolderEntryClass)this.AllFolders[i];
                        string[] Elements = CurrentFolderEntry.Id.Split(new char[] { '/' });
                        // A direct child is a folder whose id without its last segment equals
                        // FolderId. An id without a slash throws here, and the outer catch returns
                        // the ids found so far.
                        if (CurrentFolderEntry.Id.Substring(0, CurrentFolderEntry.Id.LastIndexOf("/")).Equals(FolderId) && CurrentFolderEntry.Login.Equals(CurrentLogin))
                        {
                            SubFolders.Add(CurrentFolderEntry.Id);
                        }
                    }
                }
                else
                {
                    // Root case: only one-segment ids such as "/temp" are top-level, and each of
                    // them starts a recursive descent.
                    for (int i = 0; i <= this.AllFolders.Count - 1; i++)
                    {
                        FolderEntryClass CurrentFolderEntry = (FolderEntryClass)this.AllFolders[i];
                        string[] Elements = CurrentFolderEntry.Id.Split(new char[] { '/' });
                        // - Da wir ja mit dem rootlayed wir nur die Ids durchsuchen, die von der Seiteneinteilung 2 lang sind, also z.B.: "/temp"
                        if (Elements.Length.Equals(2) && CurrentFolderEntry.Login.Equals(CurrentLogin))
                        {
                            SubFolders.Add(CurrentFolderEntry.Id);
                        }
                    }
                }

                // Einen Rekursiven Call zum nheren bestimmen der SubDirectories ausfhren
                for (int i = 0; i <= SubFolders.Count - 1; i++)
                {
                    // Add first level child folder
                    FoundFolderIds.Add(SubFolders[i].ToString());
                    // Call GetAllEntries for this child folder
                    ArrayList IdList = this.GetAllFolderIdsAndSubFolderIdsFromFolder(SubFolders[i].ToString(), CurrentLogin);
                    // Iterate over the list, and insert the Ids into our list object
                    for (int j = 0; j <= IdList.Count - 1; j++)
                    {
                        // The child's descendants follow the child itself, which gives the
                        // pre-order the summary describes. The ids are copied as strings.
                        FoundFolderIds.Add(IdList[j].ToString());
                    }
                }
            }
            catch (Exception) { }

            return FoundFolderIds;
        }

        /// <summary>
        /// Moves a folder and everything below it to NewFolderId, in both the flat lists and the
        /// tree, one level per recursive call. The current subtree is read from the flat lists
        /// first, then the old node is taken out of the tree. The same FolderEntryClass object gets
        /// the new id and is added again. Each subfolder is moved by recursion to NewFolderId plus
        /// its own name. Files are replaced by copies carrying the new id. The returned FolderClass
        /// is the node inserted into the tree.
        /// </summary>
        public FolderClass MoveFolderInFileStructure(FolderEntryClass SourceFolder, string NewFolderId, string Login)
        {
            // This object is replaced further down before it is used, so the returned node is the
            // second FolderClass created here.
            FolderClass CreatedFolder = new FolderClass();

            // Ermittle den derzeitigen Folder
            FolderClass CurrentFolder = PluginClass.FileStorageForm.FileInformation.GetAllEntriesInFolder(SourceFolder.Id, Login);

            // Entferne die derzeitige Folderstruktur
            PluginClass.FileStorageForm.FileInformation.RemoveFolderFromFileStructure(SourceFolder.Id, Login);

            // Speicher die Sub-Folder Objekte im lokalen Speicher, da noch die Id gendert werden muss, wir mssen sie aber vorher mitnehmen
            ArrayList SubFileObjects = new ArrayList();
            // The children are copied into lists of their own before anything is changed. The
            // original FolderClass lists then stay available while ids are rewritten and nodes are
            // removed.
            ArrayList SubFolderObjects = new ArrayList();
            for (int i = 0; i <= CurrentFolder.FileEntries.Count - 1; i++)
            {
                SubFileObjects.Add(CurrentFolder.FileEntries[i]);
            }
            for (int i = 0; i <= CurrentFolder.FolderEntries.Count - 1; i++)
            {
                SubFolderObjects.Add(CurrentFolder.FolderEntries[i]);
            }

            // The entry object itself is removed from AllFolders. It is added back further down
            // after its Id has been changed.
            PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(SourceFolder);
            // Removes the same id a second time. If the first removal already took the node out,
            // this call finds nothing and returns false.
            PluginClass.FileStorageForm.FileInformation.RemoveFolderFromFileStructure(CurrentFolder.FolderInformation.Id, Login);

            // Erstelle eine neue Folderstruktur
            CreatedFolder = new FolderClass();
            CreatedFolder.FolderInformation = SourceFolder;
            // The Id is changed on the shared FolderEntryClass, so any other holder of this object
            // now sees the new id as well. For example, moving "/a/b" to "/c/b" changes this
            // object's Id to "/c/b".
            CreatedFolder.FolderInformation.Id = NewFolderId;
            CreatedFolder.FolderName = CurrentFolder.FolderName;
            CreatedFolder.Login = Login;
            // The entry is added back to AllFolders under its new id. Later calls to
            // GetAllEntriesInFolder then find it at its new place.
            PluginClass.FileStorageForm.FileInformation.AllFolders.Add(CreatedFolder.FolderInformation);
            // Insertion walks the tree along NewFolderId, so the parent of the new path must
            // already be in the tree.
            PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(CreatedFolder, Login);

            // Handle für jeden ggbfs. vorhandenen SubFolder die Rekursion
            ArrayList MovedObjects = new ArrayList();
            for (int i = 0; i <= SubFolderObjects.Count - 1; i++)
            {
                FolderClass CurrentFolderChild = (FolderClass)SubFolderObjects[i];

                // Ermitteln des Ordnernamens des Objektes
                string PreviousFolderId = CurrentFolderChild.FolderInformation.Id;
                // The name keeps its leading slash. For example, "/a/b/x" gives "/x", and with
                // NewFolderId "/c/b" the child's new id is "/c/b/x", with no separator added.
                string CurrentFolderName = PreviousFolderId.Substring(PreviousFolderId.LastIndexOf("/"));

                // Neuer VirtuellePfad des Objektes
                string NewVirtualFolderPath = NewFolderId + CurrentFolderName;

                // Each recursive call moves one subfolder together with its own files and
                // subfolders, and returns the node inserted for it.
                MovedObjects.Add(this.MoveFolderInFileStructure(CurrentFolderChild.FolderInformation, NewVirtualFolderPath, Login));
            }

            // Binde die neuen Objekte in der Kopie ein
            CreatedFolder.FolderEntries = MovedObjects;

            // Behalten der Unterordner-Files
            // Handle für alle FileObjekte
            for (int i = 0; i <= SubFileObjects.Count - 1; i++)
            {
                FileEntryClass CurrentFile = (FileEntryClass)SubFileObjects[i];
                // A copy is made, so the new file entry is a separate object. The old object is
                // removed from AllFiles and from the tree before the copy is added.
                FileEntryClass NewFile = CurrentFile.Copy();

                // Ermitteln des Filenamen des Objektes
                string PreviousId = CurrentFile.Id;
                // The file name keeps its leading slash. For example, "/a/b/f.txt" gives "/f.txt",
                // and the new id is NewFolderId + "/f.txt".
                string CurrentFileName = PreviousId.Substring(PreviousId.LastIndexOf("/"));

                // Entfernen des "alten" Files
                PluginClass.FileStorageForm.FileInformation.AllFiles.Remove(CurrentFile);
                // The old file is removed from the tree by its old id, so this must happen before
                // the copy gets the new one.
                PluginClass.FileStorageForm.FileInformation.RemoveFromFileStructure(CurrentFile.Id, Login);

                // Neuer VirtuellePfad des Objektes
                string NewVirtualFilePath = NewFolderId + CurrentFileName;

                // The new path is set on the copy only, so the old entry keeps its old id until it
                // is dropped.
                NewFile.Id = NewVirtualFilePath;
                PluginClass.FileStorageForm.FileInformation.AllFiles.Add(NewFile);
                PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(NewFile, Login);
            }

            // Returns the node inserted into the tree under the new path. Its folder list holds
            // the nodes returned by the recursive calls.
            return CreatedFolder;
        }

        /// <summary>
        /// Static total size of a folder, read from the flat lists through GetAllEntriesInFolder.
        /// The file sizes of the folder are added up. Each subfolder then adds its own recursive
        /// total plus 4096, and the folder adds 4096 for itself. For example, a folder with one 100
        /// file and one empty subfolder: the subfolder returns 0 + 4096 = 4096, the parent sum is
        /// 100 + 4096 + 4096 = 8292, and 8292 + 4096 = 12388 is returned.
        /// </summary>
        public static long GetAllFileSizesInFolder(string FolderId, string Login)
        {
            long FileSize = 0;
            
            // Erzeuge eine Folder Klasse...
            FolderClass CurrentLocation = PluginClass.FileStorageForm.FileInformation.GetAllEntriesInFolder(FolderId, Login);

            // Gibt die Groe aller im Folder liegenden Dateien aus
            for (int i = 0; i <= CurrentLocation.FileEntries.Count - 1; i++)
            {
                // Only the files that GetAllEntriesInFolder placed directly in this folder are
                // added here. Deeper files are counted by the recursive calls.
                FileEntryClass CurrentFile = (FileEntryClass)CurrentLocation.FileEntries[i];
                FileSize = FileSize + CurrentFile.FileSize;
            }
            // Gibt die Groe aller im Folder liegenden Folder aus
            for (int i = 0; i <= CurrentLocation.FolderEntries.Count - 1; i++)
            {
                FolderClass CurrentChildFolder = (FolderClass)CurrentLocation.FolderEntries[i];
                // The recursion goes by id, so each subfolder is read again from the flat lists,
                // not taken from the tree that has already been built.
                FileSize = FileSize + GetAllFileSizesInFolder(CurrentChildFolder.FolderInformation.Id, Login) + 4096;
            }

            // return value
            return (FileSize + 4096);
        }

        /// <summary>
        /// Replaces a folder's information in the tree, like ChangeFolderInFileStructure, but the
        /// node is put back at the end of its parent's list instead of at its old index. The walk
        /// stops at the parent, with j from 0 to the second-last segment. For example, "/a/b"
        /// reaches "/a", whose children are then searched for the id "/a/b".
        /// </summary>
        public bool ChangeInFileStructure(FolderEntryClass ChangedFolder, string Login)
        {
            string[] FolderGranularity = ChangedFolder.Id.Split(new char[] { '/' });
            FolderClass CurrentLocation = null;

            for (int i = 0; i <= this.RootNodes.Count - 1; i++)
            {
                CurrentLocation = (FolderClass)this.RootNodes[i];
                if (CurrentLocation.Login.Equals(Login))
                {
                    // durchlaufe alle Elemente der Id der bergebenden Datei
                    for (int j = 0; j <= FolderGranularity.Length - 2; j++)
                    {
                        // durchlaufe alle Folders die in der Liste sind
                        for (int k = 0; k <= CurrentLocation.FolderEntries.Count - 1; k++)
                        {
                            // mchte man bereinstimmungen in der 2.ten Ebene
                            FolderClass NextFolderToBeSearched = (FolderClass)CurrentLocation.FolderEntries[k];
                            string[] CurrentElement = NextFolderToBeSearched.FolderInformation.Id.Split(new char[] { '/' });
                            // falls man Identitt deckt, dann springe in die Schleife
                            if (CurrentElement[CurrentElement.Length - 1].Equals(FolderGranularity[j]))
                            {
                                CurrentLocation = NextFolderToBeSearched;
                            }
                        }
                    }
                    break;
                }
            }

            // If several children share the id, the last one is taken.
            FolderClass FolderToBeChanged = null;
            for (int i = 0; i <= CurrentLocation.FolderEntries.Count - 1; i++)
            {
                FolderClass PossibleChangedFolder = (FolderClass)CurrentLocation.FolderEntries[i];
                if (PossibleChangedFolder.FolderInformation.Id.Equals(ChangedFolder.Id))
                {
                    FolderToBeChanged = PossibleChangedFolder;
                }
            }
            // False when the parent reached by the walk has no child with this id. The tree is
            // then left unchanged.
            if (FolderToBeChanged == null)
            {
                return false;
            }

            // The node is taken out, given the new information and appended again. Its subfolders
            // and files stay with it, but it moves to the end of its siblings.
            CurrentLocation.FolderEntries.Remove(FolderToBeChanged);
            FolderToBeChanged.FolderInformation = ChangedFolder;
            CurrentLocation.FolderEntries.Add(FolderToBeChanged);

            return true;
        }

        /// <summary>
        /// Counts the files and folders in the flat lists that belong to the login, and appends one
        /// FileStatisticsEntryClass per call. Since AllFiles and AllFolders hold every login read
        /// so far, the login filter keeps the counts apart.
        /// </summary>
        private void CreateStatistics(string Login)
        {
            FileStatisticsEntryClass FileStatistic = new FileStatisticsEntryClass();
            FileStatistic.Login = Login;
            // durchlaufe alle Dateien
            for (int i = 0; i <= this.AllFiles.Count - 1; i++)
            {
                FileEntryClass CurrentFile = (FileEntryClass)this.AllFiles[i];
                // Only files stamped with this login are counted. If the same login was read
                // twice, its entries are counted twice because the flat lists hold both sets.
                if (CurrentFile.Login.Equals(Login))
                {
                    FileStatistic.NumberOfFiles++;
                }
            }
            // durchlaufe alle Folder
            for (int i = 0; i <= this.AllFolders.Count - 1; i++)
            {
                FolderEntryClass CurrentFolder = (FolderEntryClass)this.AllFolders[i];
                if (CurrentFolder.Login.Equals(Login))
                {
                    FileStatistic.NumberOfFolders++;
                }
            }

            // Appended without replacing an earlier statistic for the same login.
            this.StatisticList.Add(FileStatistic);
        }
    }
}
