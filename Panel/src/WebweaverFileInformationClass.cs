/*
 * Keeps an in-memory copy of each login's remote file space and its upload notification settings,
 * filled from a web service. Every request is a jagged string array: each outer element is one
 * call, given as key/value pairs that start with a "method" pair. GetFileStructure fetches
 * entries, following RESUME pages and RETRY replies recursively, and CreateFileAndFolderEntries
 * turns the reply hashtables into flat AllFolders and AllFiles lists.
 * CreateLocalFileSystemStructure and GetAllEntriesInFolder then build a FolderClass tree under one
 * root node per login by splitting ids on '/'. The insert, change, remove and move methods edit
 * that tree by walking down from the login's root node. Every call overwrites the global session
 * id, so each request uses the id left by the previous reply.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using Panel;
using Webweaver;

namespace Panel
{
	/// <summary>
	/// Webweaverclass responsable for file information 
	/// </summary>
	public class WebweaverFileInformationClass
	{	
		#region Member Variables

		/// <summary>
		/// ArrayList with all folderentries
		/// </summary>
		public ArrayList AllFolders = new ArrayList();

		/// <summary>
		/// Arraylist with all fileentries
		/// </summary>
		public ArrayList AllFiles = new ArrayList();

		/// <summary>
		/// Arraylist of all Rootnodes
		/// </summary>
		public ArrayList RootNodes = new ArrayList();

		/// <summary>
		/// Arraylist of all Quotas
		/// </summary>
		public ArrayList QuotaList = new ArrayList();

		/// <summary>
		/// Hashtable with the root folder id of each login
		/// </summary>
		private Hashtable RootFolderIdHashtable = new Hashtable();

		/// <summary>
		/// Arraylist with the root notifications
		/// </summary>
		public ArrayList AllNotifications = new ArrayList();

		/// <summary>
		/// Arraylist of all handled folders
		/// </summary>
		private ArrayList HandledFolders = new ArrayList();

		/// <summary>
		/// Number of entries already read
		/// </summary>
		private int NumberOfReadEntries = 0;

		/// <summary>
		/// Attribute which is true when filestructur is retrieved in thread
		/// </summary>
		public bool ThreadUsedForFileStructure = false;

		/// <summary>
		/// Attribute which is true when filestructur is retrieved in thread and ended.
		/// </summary>
		public bool FileStructureThreadUseEnded = false;

		/// <summary>
		/// Attribute for current login
		/// </summary>
		private string ActualLogin = "";

		#endregion

		#region Constructor

		/// <summary>
		/// Standard constructor
		/// </summary>
		public WebweaverFileInformationClass()
		{
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Methods which gets the filestructure as thread
		/// </summary>
		public void GetFileStructureAsThread(string Login)
		{
			// The end flag is cleared before the thread starts. A caller polling
			// FileStructureThreadUseEnded therefore sees false until this run has finished both
			// steps.
			FileStructureThreadUseEnded = false;
			ThreadUsedForFileStructure = true;
			// ThreadStart takes no arguments, so the login reaches the thread through this field.
			// A second call made before the first thread reads it replaces the value both threads
			// use.
			ActualLogin = Login;
			System.Threading.Thread HandleThreadThread = new System.Threading.Thread(new System.Threading.ThreadStart(HandleThread));
			// As a background thread it does not keep the process alive when the application
			// exits.
			HandleThreadThread.IsBackground = true;
			HandleThreadThread.Start();
		}

		/// <summary>
		/// Thread body: fetch the entries, then build the tree for the same login. The end flag is
		/// set after both steps whatever they return, so a false result from either step still ends
		/// with FileStructureThreadUseEnded set to true.
		/// </summary>
		private void HandleThread()
		{
			// A false result here does not stop the build below. The build then works with
			// whatever is already in AllFolders and AllFiles.
			GetFileStructure(ActualLogin);
			CreateLocalFileSystemStructure(ActualLogin);
			FileStructureThreadUseEnded = true;
		}

		/// <summary>
		/// Method which retrives the filesystem structure
		/// </summary>
		public bool GetFileStructure(string Login)
		{
			// The paging counter restarts for each full load. The -1, -1 pair tells the
			// three-argument overload to send get_entries without offset and limit, so the first
			// request asks for everything.
			NumberOfReadEntries = 0;
			return GetFileStructure(Login,-1,-1);
		}

		/// <summary>
		/// Method which retrives the filesystem structure
		/// </summary>
		public bool GetFileStructure(string Login,int Offset, int Limit)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseObject = null;
			try
			{
				string[][][] FunctionRequestParameter = null;
				// Five calls are sent in one request: session, output options, focus on the login,
				// get_entries and get_quota. Their order matters, because the focus has to be set
				// before the entries and the quota are read.
				FunctionRequestParameter = new string[5][][];
				FunctionRequestParameter[0] = new string[2][];
				FunctionRequestParameter[1] = new string[2][];
				FunctionRequestParameter[2] = new string[3][];
				// The get_entries call needs two pairs without paging and four when offset and
				// limit are added. The test at the offset block below uses the negated form of
				// this condition, so the two always agree on the array size.
				if(Offset.Equals(-1) && Limit.Equals(-1))
				{
					FunctionRequestParameter[3] = new string[2][];
				}
				else
				{
					FunctionRequestParameter[3] = new string[4][];
				}
				FunctionRequestParameter[4] = new string[1][];

				FunctionRequestParameter[0][0] = new string[2];
				FunctionRequestParameter[0][0][0] = "method";
				FunctionRequestParameter[0][0][1] = "set_session";
				FunctionRequestParameter[0][1] = new string[2];
				FunctionRequestParameter[0][1][0] = "session_id";
				FunctionRequestParameter[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				FunctionRequestParameter[1][0] = new string[2];
				FunctionRequestParameter[1][0][0] = "method";
				FunctionRequestParameter[1][0][1] = "set_options";
				FunctionRequestParameter[1][1] = new string[2];
				FunctionRequestParameter[1][1][0] = "output";
				FunctionRequestParameter[1][1][1] = "serialized";	
			
				FunctionRequestParameter[2][0] = new string[2];
				FunctionRequestParameter[2][0][0] = "method";
				FunctionRequestParameter[2][0][1] = "set_focus";
				FunctionRequestParameter[2][1] = new string[2];
				FunctionRequestParameter[2][1][0] = "object";
				FunctionRequestParameter[2][1][1] = "external";
				FunctionRequestParameter[2][2] = new string[2];
				FunctionRequestParameter[2][2][0] = "login";
				FunctionRequestParameter[2][2][1] = Login;

				FunctionRequestParameter[3][0] = new string[2];
				FunctionRequestParameter[3][0][0] = "method";
				FunctionRequestParameter[3][0][1] = "get_entries";
				FunctionRequestParameter[3][1] = new string[2];
				FunctionRequestParameter[3][1][0] = "get_miniatures";
				FunctionRequestParameter[3][1][1] = "1";
				// As soon as either value differs from -1, both offset and limit are sent. For
				// example, Offset 101 with Limit 50 adds "offset"="101" and "limit"="50".
				if(!Offset.Equals(-1) || !Limit.Equals(-1))
				{
					FunctionRequestParameter[3][2] = new string[2];
					FunctionRequestParameter[3][2][0] = "offset";
					FunctionRequestParameter[3][2][1] = Offset.ToString();
					FunctionRequestParameter[3][3] = new string[2];
					FunctionRequestParameter[3][3][0] = "limit";
					FunctionRequestParameter[3][3][1] = Limit.ToString();
				}

				FunctionRequestParameter[4][0] = new string[2];
				FunctionRequestParameter[4][0][0] = "method";
				FunctionRequestParameter[4][0][1] = "get_quota";
				

				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				// The nested parameter array is handed to the caller object, and the raw result is
				// wrapped so that named values such as "result", "session_id", "entries" and
				// "quota" can be read from it.
				HandleWebWeaverWebServiceResponseObject = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(FunctionRequestParameter));

				// "result" is compared as an object. Success is the boolean true, while the other
				// outcomes are the strings RETRY, RESUME, ERROR and FATAL, so each branch has to
				// use the matching type.
				if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals(true))
				{
					// Each branch first stores the session id from the reply, so the next request,
					// including a recursive one, sends the newest id.
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					// The lists are not cleared before the entries are added. Loading the same
					// login a second time appends its entries again next to the first set.
					ArrayList AllEntries = (ArrayList)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("entries");
					CreateFileAndFolderEntries(AllEntries,Login);
					QuotaEntryClass QuotaObject = new QuotaEntryClass();
					Hashtable QuotaInformation = (Hashtable)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("quota");
					QuotaObject.Login = Login;
					// The values go through ToString so that both string and numeric forms parse.
					// A non-numeric value, or a missing key (null, so ToString throws), reaches
					// the catch and the method returns false.
					QuotaObject.UsedQuota = Convert.ToInt64(QuotaInformation["usage"].ToString());
					QuotaObject.FreeQuota = Convert.ToInt64(QuotaInformation["free"].ToString());
					QuotaObject.MaxQuota = Convert.ToInt64(QuotaInformation["limit"].ToString());
					// The quota replaces any older record for the login, so loading the same
					// login twice leaves one quota record for it.
					RemoveQuotas(Login);
					QuotaList.Add(QuotaObject);
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					// On RETRY the same request is sent again with the new session id. There is no
					// limit on the number of retries, and the result of the retry is returned.
					return GetFileStructure(Login,Offset,Limit);
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					// A RESUME reply carries one page of entries. The page is added to the flat
					// lists right away, before the next page is requested.
					ArrayList AllEntries = (ArrayList)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("entries");
					CreateFileAndFolderEntries(AllEntries,Login);
					// The counter sums page sizes across the chain of recursive calls. It was
					// reset only in the one-argument overload, so a chain started directly with an
					// offset counts from whatever value was left by an earlier run.
					NumberOfReadEntries = NumberOfReadEntries + AllEntries.Count;
					// The next page starts one past the entries read so far. Example: two pages of
					// 50 give NumberOfReadEntries 100, so the next request sends offset 101 with
					// the plugin's per-request limit. The quota is recorded only by the final
					// reply whose result is true.
					return GetFileStructure(Login,NumberOfReadEntries+1,Plugin.PluginClass.LimitOfFileOrFolderEntriesPerRequest);
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					// The "error" code is turned into a message text by
					// WebweaverErrorMessagesClass. Entries already added from earlier RESUME pages
					// stay in AllFolders and AllFiles.
					string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
					WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					// FATAL is handled exactly like ERROR: the message is shown and the method
					// returns false.
					string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
					WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch(Exception ex)
			{
				WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
				// Exceptions, such as a bad cast or a missing quota key, show a generic connection
				// message and return false.
				MessageBox.Show(LocalizedResources.GetString("Admin.ConnectionFailure.Text"), LocalizedResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Reached after a true result, and also for any result value not matched above, in
			// which case nothing is stored and true is still returned.
			return true;
		}

		/// <summary>
		/// Method which creates the filesystem structure
		/// </summary>
		/// <param name="AllEntries">Arraylist with all file and folderentries</param>
		/// <param name="Login">currentlogin</param>
		private bool CreateFileAndFolderEntries(ArrayList AllEntries,string Login)
		{
			// The loop condition is i < Count written in negated form. An empty list adds nothing.
			// A null list throws here, and the exception goes up to the caller's catch.
			for(int IndexCounter=0;!(IndexCounter>AllEntries.Count-1);IndexCounter=IndexCounter+1)
			{
				// Each entry must be a Hashtable. A failed cast stops the whole method, and
				// entries converted before it stay in the lists.
				Hashtable CurrentHashtable = (Hashtable) AllEntries[IndexCounter];

				// "type" is compared as an object. An entry that is neither "folder" nor "file" is
				// skipped without error.
				if(CurrentHashtable["type"].Equals("folder"))
				{
					FolderEntryClass NewFolderEntryObject = new FolderEntryClass();
					// name, id, size, description, readable and writable are required. A Hashtable
					// returns null for a missing key, so ToString throws, and the rest of the list
					// is abandoned.
					NewFolderEntryObject.FolderName = CurrentHashtable["name"].ToString();
					NewFolderEntryObject.Id = CurrentHashtable["id"].ToString();
					NewFolderEntryObject.FolderSize = Convert.ToInt64(CurrentHashtable["size"].ToString());
					NewFolderEntryObject.Description = CurrentHashtable["description"].ToString();
					NewFolderEntryObject.Readable = Convert.ToInt32(CurrentHashtable["readable"].ToString());
					NewFolderEntryObject.Writeable = Convert.ToInt32(CurrentHashtable["writable"].ToString());
					NewFolderEntryObject.Login = Login;
					// The list is created before the try, so every folder has a notification list
					// even when parsing below fails.
					NewFolderEntryObject.UploadNotificationsList = new ArrayList();
					try
					{
						// Notification data is read only for logins other than the configured user
						// name. For the user's own login OwnerUploadNotification keeps its
						// default.
						if(!NewFolderEntryObject.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
						{
							Hashtable  UploadNotificationHashtable = (Hashtable)CurrentHashtable["upload_notification"];
							// A missing "me" throws into the outer catch, so the users list is
							// then not read at all.
							NewFolderEntryObject.OwnerUploadNotification = Convert.ToInt32(UploadNotificationHashtable["me"].ToString());
							// The inner try keeps the "me" value, and any users added before a
							// failure, when the users list is missing or malformed.
							try
							{
								ArrayList UploadNotificationUserList = (ArrayList)UploadNotificationHashtable["users"]; 
								for(int UsersCounter=0;!(UsersCounter>UploadNotificationUserList.Count-1);UsersCounter=UsersCounter+1)
								{
									Hashtable UploadNotificationUser = (Hashtable) UploadNotificationUserList[UsersCounter];
									NotificationUserClass UploadNotificationUserObject = new NotificationUserClass();
									UploadNotificationUserObject.Login = UploadNotificationUser["login"].ToString();
									UploadNotificationUserObject.FullName = UploadNotificationUser["name_hr"].ToString();
									UploadNotificationUserObject.Role = Convert.ToInt32(UploadNotificationUser["type"].ToString());
									NewFolderEntryObject.UploadNotificationsList.Add(UploadNotificationUserObject);
								}
							}
							catch(Exception ex)
							{
							}
						}
					}
					catch(Exception ex)
					{
					}
					Hashtable CreationHashtable = null;
					Hashtable UserHashtable = null;
					try
					{
						// Any failure in this block replaces CreationUser with an empty object, so
						// fields set before the failure are dropped.
						CreationHashtable = (Hashtable) CurrentHashtable["created"];
						UserHashtable = (Hashtable) CreationHashtable["user"];
						NewFolderEntryObject.CreationUser = new UserEntryClass();
						NewFolderEntryObject.CreationUser.Login =  UserHashtable["login"].ToString();
						NewFolderEntryObject.CreationUser.Name = UserHashtable["name_hr"].ToString();
						NewFolderEntryObject.CreationUser.RoleId= Convert.ToInt32(UserHashtable["type"].ToString());
						NewFolderEntryObject.Login = Login;
						// The date is seconds since 1970-01-01 00:00:00 with an unspecified
						// DateTime kind. Example: 86400 becomes 1970-01-02 00:00:00.
						System.DateTime NewDate = new DateTime(1970,1,1,0,0,0,0);
						double AddDate = (double) Convert.ToDouble(CreationHashtable["date"]);
						NewDate = NewDate.AddSeconds(AddDate);
						NewFolderEntryObject.CreationUser.Date = NewDate;
					}
					catch(Exception ex)
					{
						NewFolderEntryObject.CreationUser = new UserEntryClass();
					}
					Hashtable ModifiedHashtable = null;
					try
					{
						// The modified block follows the same rules as the created block: any
						// failure leaves an empty ModifiedUser, and a missing date gives
						// 1970-01-01.
						ModifiedHashtable = (Hashtable) CurrentHashtable["modified"];
						UserHashtable = (Hashtable) ModifiedHashtable["user"];
						NewFolderEntryObject.ModifiedUser = new UserEntryClass();
						NewFolderEntryObject.ModifiedUser.Login =  UserHashtable["login"].ToString();
						NewFolderEntryObject.ModifiedUser.Name = UserHashtable["name_hr"].ToString();
						NewFolderEntryObject.ModifiedUser.RoleId= Convert.ToInt32(UserHashtable["type"].ToString());
						System.DateTime NewDate = new DateTime(1970,1,1,0,0,0,0);
						double AddDate = (double) Convert.ToDouble(ModifiedHashtable["date"]);
						NewDate = NewDate.AddSeconds(AddDate);
						NewFolderEntryObject.ModifiedUser.Date = NewDate;
					}
					catch(Exception ex)
					{
						NewFolderEntryObject.ModifiedUser = new UserEntryClass();
					}
					// The folder is added only after all optional parts were tried, so every added
					// folder has non-null CreationUser and ModifiedUser objects.
					AllFolders.Add(NewFolderEntryObject);
				}
				// This is a separate test, not an else. The entry's type decides which of the two
				// blocks runs.
				if(CurrentHashtable["type"].Equals("file"))
				{
					FileEntryClass NewFileEntryObject = new FileEntryClass();
					NewFileEntryObject.FileName = CurrentHashtable["name"].ToString();
					NewFileEntryObject.Id = CurrentHashtable["id"].ToString();
					NewFileEntryObject.FileSize = Convert.ToInt64(CurrentHashtable["size"].ToString());
					NewFileEntryObject.Description = CurrentHashtable["description"].ToString();
					NewFileEntryObject.Readable = Convert.ToInt32(CurrentHashtable["readable"].ToString());
					NewFileEntryObject.Writeable = Convert.ToInt32(CurrentHashtable["writable"].ToString());
					NewFileEntryObject.Login = Login;
					try
					{
						// The miniature is decoded only when its data_encoding is "base64". Any
						// other encoding leaves Data unset, and invalid base64 throws
						// FormatException, which is swallowed here.
						Hashtable MiniatureHashtable = (Hashtable)CurrentHashtable["miniature"];
						if(MiniatureHashtable["data_encoding"].ToString().Equals("base64"))
						{
							string DataString = MiniatureHashtable["data"].ToString();
							NewFileEntryObject.Data = Convert.FromBase64String(DataString);
						}
					}
					catch(Exception ex)
					{
					}
					// Download notifications follow the same rules as the folders' upload
					// notifications, including the skip for the configured user's own login.
					NewFileEntryObject.DownloadNotificationsList = new ArrayList();
					try
					{
						if(!NewFileEntryObject.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
						{
							Hashtable  DownloadNotificationHashtable = (Hashtable)CurrentHashtable["download_notification"];
							NewFileEntryObject.OwnerDownloadNotification = Convert.ToInt32(DownloadNotificationHashtable["me"].ToString());
							try
							{
								ArrayList DownloadNotificationUserList = (ArrayList)DownloadNotificationHashtable["users"]; 
								for(int UsersCounter=0;!(UsersCounter>DownloadNotificationUserList.Count-1);UsersCounter=UsersCounter+1)
								{
									Hashtable DownloadNotificationUser = (Hashtable) DownloadNotificationUserList[UsersCounter];
									NotificationUserClass DownloadNotificationUserObject = new NotificationUserClass();
									DownloadNotificationUserObject.Login = DownloadNotificationUser["login"].ToString();
									DownloadNotificationUserObject.FullName = DownloadNotificationUser["name_hr"].ToString();
									DownloadNotificationUserObject.Role = Convert.ToInt32(DownloadNotificationUser["type"].ToString());
									NewFileEntryObject.DownloadNotificationsList.Add(DownloadNotificationUserObject);
								}
							}
							catch(Exception ex)
							{
							}
						}
					}
					catch(Exception ex)
					{
					}
					Hashtable CreationHashtable = null;
					Hashtable UserHashtable = null;
					try
					{
						// Creation data for files works like the folder case, with an empty object
						// on failure.
						CreationHashtable = (Hashtable) CurrentHashtable["created"];
						UserHashtable = (Hashtable) CreationHashtable["user"];
						NewFileEntryObject.CreationUser = new UserEntryClass();
						NewFileEntryObject.CreationUser.Login =  UserHashtable["login"].ToString();
						NewFileEntryObject.CreationUser.Name = UserHashtable["name_hr"].ToString();
						NewFileEntryObject.CreationUser.RoleId= Convert.ToInt32(UserHashtable["type"].ToString());
						NewFileEntryObject.Login = Login;
						System.DateTime NewDate = new DateTime(1970,1,1,0,0,0,0);
						double AddDate = (double) Convert.ToDouble(CreationHashtable["date"]);
						NewDate = NewDate.AddSeconds(AddDate);
						NewFileEntryObject.CreationUser.Date = NewDate;
					}
					catch(Exception ex)
					{
						NewFileEntryObject.CreationUser = new UserEntryClass();
					}
					// Modification data for files works like the folder case, with an empty object
					// on failure.
					try
					{
						Hashtable ModifiedHashtable = (Hashtable) CurrentHashtable["modified"];
						UserHashtable = (Hashtable) ModifiedHashtable["user"];
						NewFileEntryObject.ModifiedUser = new UserEntryClass();
						NewFileEntryObject.ModifiedUser.Login =  UserHashtable["login"].ToString();
						NewFileEntryObject.ModifiedUser.Name = UserHashtable["name_hr"].ToString();
						NewFileEntryObject.ModifiedUser.RoleId= Convert.ToInt32(UserHashtable["type"].ToString());
						System.DateTime NewDate = new DateTime(1970,1,1,0,0,0,0);
						double AddDate = (double) Convert.ToDouble(ModifiedHashtable["date"]);
						NewDate = NewDate.AddSeconds(AddDate);
						NewFileEntryObject.ModifiedUser.Date = NewDate;
					}
					catch(Exception ex)
					{
						NewFileEntryObject.ModifiedUser = new UserEntryClass();
					}
					// The file is added after its optional parts. An exception from a required
					// field earlier means it is never added.
					AllFiles.Add(NewFileEntryObject);
				}
			}
			// Returns true whenever the loop ends normally. Failures inside the optional blocks
			// never change the result.
			return true;
		}


		/// <summary>
		/// Method which builds the local filesystem structur
		/// </summary>
		/// <param name="Login">current login name</param>
		public bool CreateLocalFileSystemStructure(string Login)
		{
			try
			{
				// The root starts with a placeholder FolderEntryClass that carries only the login.
				// It is replaced below when the standard panel folder is found.
				FolderClass RootNode = new FolderClass();
				RootNode.FolderInformation = new FolderEntryClass();
				RootNode.FolderInformation.Login = Login;
				RootNode.Login = Login;
				RootNode.IsRoot = true;


				// The display name comes from the configuration for the user's own login, and
				// otherwise from the institution list, where the last matching entry wins. With no
				// match FolderName keeps its default.
				if(Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
				{
					RootNode.FolderName = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
				}
				else
				{
					for(int UsersCounter=0;!(UsersCounter>Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1);UsersCounter=UsersCounter+1)
					{
						MemberOfInstitutionEntryClass MemberOfInstitutionEntryObject = (MemberOfInstitutionEntryClass) Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[UsersCounter];
						if(MemberOfInstitutionEntryObject.Login.Equals(Login))
						{
							RootNode.FolderName = MemberOfInstitutionEntryObject.FullName;
						}
					}
				}

				// The search picks a top-level folder (its only '/' at index 0) whose id contains
				// the standard panel path and whose name equals it exactly. Among these the one
				// with the smallest number between the leading '/' and the first ',' wins.
				bool FoundStandardPanelFolder = false;
				FolderEntryClass ReferenceFolder = null;
				// Starting value for the comparison. A folder whose number is 999999 or larger
				// never qualifies.
				int ShortestNameLength = 999999;
				for(int IndexCounter=0;!(IndexCounter>AllFolders.Count-1);IndexCounter=IndexCounter+1)
				{
					FolderEntryClass TestFolderEntryObject = (FolderEntryClass) AllFolders[IndexCounter];
					if(TestFolderEntryObject.Login.Equals(Login))
					{
						if(TestFolderEntryObject.Id.Contains(Plugin.PluginClass.StandardPanelPath))
						{
							if(TestFolderEntryObject.Id.LastIndexOf('/').Equals(0))
							{			
								if(TestFolderEntryObject.FolderName.Equals(Plugin.PluginClass.StandardPanelPath))
								{		
									// For an id of the form "/N,rest" the Substring reads N.
									// Example: "/12,rest" yields 12. An id with no ',' makes the
									// Substring length negative, which throws, and the catch
									// returns false.
									if(ShortestNameLength>Convert.ToInt32(TestFolderEntryObject.Id.Substring(1,TestFolderEntryObject.Id.IndexOf(',')-1)))
									{
										FoundStandardPanelFolder = true;
										ReferenceFolder = TestFolderEntryObject;
										ShortestNameLength = Convert.ToInt32(TestFolderEntryObject.Id.Substring(1,TestFolderEntryObject.Id.IndexOf(',')-1));
									}										
								}
							}
						}
					}
				}
				if(FoundStandardPanelFolder.Equals(false))
				{
					// Logins listed in MainForm.ErrorFileSystems get no root at all. The quota
					// check reads the list on the shared panel form's FileInformation, so a quota
					// must already have been stored there for this login.
					if(!MainForm.ErrorFileSystems.Contains(Login))
					{
						for(int QuotaCounter=0;!(QuotaCounter>Plugin.PluginClass.PanelForm.FileInformation.QuotaList.Count-1);QuotaCounter=QuotaCounter+1)
						{
							QuotaEntryClass QuotaObject = (QuotaEntryClass) Plugin.PluginClass.PanelForm.FileInformation.QuotaList[QuotaCounter];
							if(QuotaObject.Login.Equals(Login))
							{
								// There must be more than 4096 free before the folder is created.
								// Example: used 500 of a 5000 limit gives 4596 < 5000, so it is
								// created, while used 1000 gives 5096 and nothing is created.
								if(QuotaObject.UsedQuota+(long)(4096)<QuotaObject.MaxQuota)
								{
									// The loop stops once the folder is created, so several quota
									// entries for the same login create it only once.
									ReferenceFolder = FolderEntryClass.CreatePanelRootFolder("",Login,Plugin.PluginClass.StandardPanelPath);
									break;
								}
							}
						}
						// No quota record, or not enough room, means no root node and no root id
						// are stored for this login.
						if(ReferenceFolder==null)
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					// The found folder becomes the root's own entry and is taken out of
					// AllFolders. This keeps it from turning up again as a top-level folder in
					// GetAllEntriesInFolder. RemoveFileStructure puts it back.
					RootNode.FolderInformation = ReferenceFolder;
					AllFolders.Remove(ReferenceFolder);
				}
				// Hashtable.Add throws when the login is already present, so building a second
				// time without RemoveFileStructure first fails here. The exception is caught
				// and the method returns false.
				RootFolderIdHashtable.Add(Login,ReferenceFolder.Id);
				// For a newly created panel folder the root is added with no children. Its
				// FolderInformation stays the placeholder, while the created folder's id is what
				// RootFolderIdHashtable holds.
				if(FoundStandardPanelFolder.Equals(false))
				{
					RootNodes.Add(RootNode);
					return true;
				}
				// Direct children of the root are folders whose id contains the root id as a
				// substring, belong to the login, and split into three parts. Example: "/5,a/9,b"
				// splits into "", "5,a" and "9,b".
				ArrayList StandardPanelFolderObjects = new ArrayList();
				for(int IndexCounter=0;!(IndexCounter>AllFolders.Count-1);IndexCounter=IndexCounter+1)
				{
					FolderEntryClass TestFolderEntryObject = (FolderEntryClass) AllFolders[IndexCounter];
					if(TestFolderEntryObject.Id.Contains(RootNode.FolderInformation.Id))
					{
						if(TestFolderEntryObject.Login.Equals(Login))
						{
							if(TestFolderEntryObject.Id.Split('/').Length.Equals(3))
							{
								FolderClass Folder = new FolderClass();
								Folder.FolderName = TestFolderEntryObject.FolderName;
								Folder.FolderInformation = TestFolderEntryObject;
								Folder.Login = Login;
								StandardPanelFolderObjects.Add(Folder);
							}
						}
					}
				}
				// A file is a direct child when its second segment equals the root id without its
				// leading '/' and it has three segments. A file id without '/' makes IdStrings[1]
				// throw, which ends in false after the root id was already stored.
				for(int IndexCounter=0;!(IndexCounter>AllFiles.Count-1);IndexCounter=IndexCounter+1)
				{
					FileEntryClass TestFileEntryObject = (FileEntryClass) AllFiles[IndexCounter];
					string[] IdStrings = TestFileEntryObject.Id.Split('/');
					if(IdStrings[1].Equals(RootNode.FolderInformation.Id.Substring(1)) && TestFileEntryObject.Login.Equals(Login))
					{
						if(IdStrings.Length.Equals(3))
						{
							RootNode.FileEntries.Add(TestFileEntryObject);
						}
					}
				}
				// Each direct child folder is expanded recursively from the flat lists. Its files
				// and subfolders are gathered by GetAllEntriesInFolder.
				for(int FolderCounter=0;!(FolderCounter>StandardPanelFolderObjects.Count-1);FolderCounter=FolderCounter+1)
				{
					FolderClass Folder =(FolderClass) StandardPanelFolderObjects[FolderCounter];
					RootNode.FolderEntries.Add(GetAllEntriesInFolder(Folder.FolderInformation.Id,Login));
				}
				// The root node is added last, so any exception above leaves RootNodes unchanged
				// for this login.
				RootNodes.Add(RootNode);
			}
			catch(Exception ex){return false;}
			// True also covers the newly created panel folder case, which returns early above.
			return true;
		}
		
		/// <summary>
		/// Method which gets all files and folders in a specific folder
		/// </summary>
		/// <param name="FolderId">Id of Folder</param>
		/// <param name="Login">current login</param>
		public FolderClass GetAllEntriesInFolder(string FolderId,string Login)
		{		
			// The result object is always returned. When an exception interrupts the work, the
			// caller gets whatever had been filled in up to that point.
			FolderClass RootFolder = new FolderClass();
			ArrayList SubFolders = new ArrayList();
			string Id = "";
			string IdString = "";
			bool FindAllRoots = false;
			try
			{
				// Id is the last segment including its '/'. Example: "/5,a/9,b" gives "/9,b". An
				// id without '/' throws here, and one without ',' throws on the next line. In both
				// cases the catch uses the login's stored root id, which is "" when none is
				// stored.
				Id = FolderId.Substring(FolderId.LastIndexOf("/"));
				IdString = Id.Substring(1,Id.IndexOf(",")-1);
			}
			catch(Exception ex)
			{
				Id = this.GetPanelRootFolderId(Login);
			}
			try
			{
				// if folder is not the standard panel folder or a root folder
				if(!(Id.LastIndexOf("/").Equals(0)&&Id.Contains(Plugin.PluginClass.StandardPanelPath))&&Id.Contains("/"))
				{
					// The folder's own entry is found by exact id and login. If several match, the
					// last one wins.
					for(int IndexCounter=0;!(IndexCounter>AllFolders.Count-1);IndexCounter=IndexCounter+1)
					{
						FolderEntryClass CurrentFolderEntry = (FolderEntryClass)AllFolders[IndexCounter];
						if(CurrentFolderEntry.Id.Equals(FolderId) && CurrentFolderEntry.Login.Equals(Login))
						{
							RootFolder.FolderName = CurrentFolderEntry.FolderName;
							RootFolder.FolderInformation = CurrentFolderEntry;
						}
					}
					// Subfolders are found by parent segment. Example: "/5,a/9,b/12,c" has "9,b"
					// second to last, which equals "/9,b" without its '/'. Only the segment is
					// compared, not the full path.
					for(int IndexCounter=0;!(IndexCounter>AllFolders.Count-1);IndexCounter=IndexCounter+1)
					{
						FolderEntryClass CurrentFolderEntry = (FolderEntryClass)AllFolders[IndexCounter];
						// A folder id without '/' splits into one part, so Ids[Ids.Length-2]
						// throws. The catch then returns the folder with the entries gathered
						// before that point.
						string[] Ids = CurrentFolderEntry.Id.Split('/');
						if(Ids[Ids.Length-2].Equals(Id.Substring(1)) && CurrentFolderEntry.Login.Equals(Login))
						{
							FolderClass NewSubFolder = new FolderClass();
							NewSubFolder.FolderName = CurrentFolderEntry.FolderName;
							NewSubFolder.FolderInformation = CurrentFolderEntry;
							SubFolders.Add(NewSubFolder);
						}
					}
				}
				else
				{
					// Root case: the result is named like the root node in
					// CreateLocalFileSystemStructure and gets a fresh entry holding only the
					// resolved id.
					if(Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
					{
						RootFolder.Login = Login;
						RootFolder.FolderName = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						RootFolder.FolderInformation = new FolderEntryClass();
						RootFolder.FolderInformation.Id = Id;
					}
					else
					{
						for(int UsersCounter=0;!(UsersCounter>Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1);UsersCounter=UsersCounter+1)
						{
							MemberOfInstitutionEntryClass MemberOfInstitutionEntryObject = (MemberOfInstitutionEntryClass) Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[UsersCounter];
							if(MemberOfInstitutionEntryObject.Login.Equals(Login))
							{
								RootFolder.Login = Login;
								RootFolder.FolderName = MemberOfInstitutionEntryObject.FullName;
								RootFolder.FolderInformation = new FolderEntryClass();
								RootFolder.FolderInformation.Id = Id;
							}
						}
					}
					// For the root every three-segment folder of the login is a child, which means
					// every top-level subfolder under any top-level folder.
					for(int IndexCounter=0;!(IndexCounter>AllFolders.Count-1);IndexCounter=IndexCounter+1)
					{
						FolderEntryClass CurrentFolderEntry = (FolderEntryClass)AllFolders[IndexCounter];
						string[] Ids = CurrentFolderEntry.Id.Split('/');
						if(Ids!=null)
						{
							if(Ids.Length.Equals(3)&& CurrentFolderEntry.Login.Equals(Login))
							{
								FolderClass NewSubFolder = new FolderClass();
								NewSubFolder.FolderName = CurrentFolderEntry.FolderName;
								NewSubFolder.FolderInformation = CurrentFolderEntry;
								SubFolders.Add(NewSubFolder);
							}
						}
					}
				}
				// Files are matched by parent segment in the same way as the subfolders, against
				// the last segment of this folder's id.
				for(int IndexCounter=0;!(IndexCounter>AllFiles.Count-1);IndexCounter=IndexCounter+1)
				{
					FileEntryClass CurrentFileEntry = (FileEntryClass)AllFiles[IndexCounter];
					string[] CurrentFileEntryIds = CurrentFileEntry.Id.Split('/');
					string[] RootFolderEntryIds = RootFolder.FolderInformation.Id.Split('/');
					if(FindAllRoots.Equals(false))
					{
						// This uses an equality test, so only a file whose parent segment is
						// exactly this folder's last segment is attached here.
						if(CurrentFileEntryIds[CurrentFileEntryIds.Length-2].Equals(RootFolderEntryIds[RootFolderEntryIds.Length-1]) && CurrentFileEntry.Login.Equals(Login))
						{
							RootFolder.FileEntries.Add(CurrentFileEntry);
						}
					}
					else
					{
						if(CurrentFileEntryIds.Length.Equals(3) && CurrentFileEntry.Login.Equals(Login) && Id.Equals("/"))
						{
							RootFolder.FileEntries.Add(CurrentFileEntry);
						}
					}
				}
				// Each subfolder is expanded recursively, so the tree depth follows the nesting of
				// the ids. Each level scans the full AllFolders and AllFiles lists again.
				for(int IndexCounter=0;!(IndexCounter>SubFolders.Count-1);IndexCounter=IndexCounter+1)
				{
					FolderClass Folder =(FolderClass) SubFolders[IndexCounter];
					RootFolder.FolderEntries.Add(GetAllEntriesInFolder(Folder.FolderInformation.Id,Login));
				}
			}
			catch(Exception ex){}
			return RootFolder;
		}

		/// <summary>
		/// Inserts an file entry into the filesystem
		/// </summary>
		/// <param name="NewFile">new fileentry</param>
		/// <param name="Login">current login</param>
		public bool InsertIntoFileStructure(FileEntryClass NewFile,string Login)
		{
			// The id is walked one segment at a time. Example: "/5,a/9,b/20,f" gives "", "5,a",
			// "9,b" and "20,f".
			string[] IdArray = NewFile.Id.Split('/');
			FolderClass CurrentFolder = null;
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				// File insertion picks the root by FolderInformation.Login, unlike the folder
				// overloads, which use the root node's own Login. Roots built by
				// CreateLocalFileSystemStructure carry the same value in both places.
				if(CurrentFolder.FolderInformation.Login.Equals(Login))
				{
					// Starting at 1 skips the empty segment before the first '/'. At each step the
					// method moves into a child whose last id segment equals the current segment,
					// so it ends at the deepest folder matched.
					for(int PathLengthCounter=1;!(PathLengthCounter>IdArray.Length-1);PathLengthCounter=PathLengthCounter+1)
					{
						for(int SearchFileSystemCounter=0;!(SearchFileSystemCounter>CurrentFolder.FolderEntries.Count-1);SearchFileSystemCounter=SearchFileSystemCounter+1)
						{
							FolderClass SubFolder = (FolderClass) CurrentFolder.FolderEntries[SearchFileSystemCounter];
							string[] SubFolderIdArray = SubFolder.FolderInformation.Id.Split('/');
							if(SubFolderIdArray[SubFolderIdArray.Length-1].Equals(IdArray[PathLengthCounter]))
							{
								CurrentFolder = SubFolder;
							}
						}
					}
					// Only the first root node with the login is searched.
					break;
				}
			}
			// When no root node has the login, CurrentFolder is the last root examined, or null
			// when RootNodes is empty, in which case this line throws.
			CurrentFolder.FileEntries.Add(NewFile);
			return true;
		}

		/// <summary>
		/// Inserts an folder entry into the filesystem
		/// </summary>
		/// <param name="NewFolder">new folderentry</param>
		/// <param name="Login">current login</param>
		public bool InsertIntoFileStructure(FolderEntryClass NewFolder,string Login)
		{
			// For a folder the walk must stop at its parent, so the last segment, the new folder's
			// own, is left out of the walk.
			string[] IdArray = NewFolder.Id.Split('/');
			FolderClass CurrentFolder = null;
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				if(CurrentFolder.Login.Equals(Login))
				{
					// The range runs from index 0 to Length-2. Index 0 is the empty segment of an
					// id that starts with '/', and it does not match any child.
					for(int PathLengthCounter=0;!(PathLengthCounter>IdArray.Length-2);PathLengthCounter=PathLengthCounter+1)
					{
						for(int SearchFileSystemCounter=0;!(SearchFileSystemCounter>CurrentFolder.FolderEntries.Count-1);SearchFileSystemCounter=SearchFileSystemCounter+1)
						{
							FolderClass SubFolder = (FolderClass) CurrentFolder.FolderEntries[SearchFileSystemCounter];
							string[] SubFolderIdArray = SubFolder.FolderInformation.Id.Split('/');
							if(SubFolderIdArray[SubFolderIdArray.Length-1].Equals(IdArray[PathLengthCounter]))
							{
								CurrentFolder = SubFolder;
							}
						}
					}
					break;
				}
			}
			// A new tree node is wrapped around the entry. It starts with no children or files of
			// its own.
			FolderClass NewSubFolder = new FolderClass();
			NewSubFolder.FolderName = NewFolder.FolderName;
			NewSubFolder.FolderInformation = NewFolder;
			CurrentFolder.FolderEntries.Add(NewSubFolder);
			return true;
		}

		/// <summary>
		/// Inserts an folder into the filesystem
		/// </summary>
		/// <param name="NewFolder">new folder</param>
		/// <param name="Login">current login</param>
		public bool InsertIntoFileStructure(FolderClass NewFolder,string Login)
		{
			// This overload inserts a ready-made node together with everything already under it.
			// MoveFolderInFileStructure relies on that.
			string[] IdArray = NewFolder.FolderInformation.Id.Split('/');
			FolderClass CurrentFolder = null;
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				if(CurrentFolder.Login.Equals(Login))
				{
					for(int PathLengthCounter=0;!(PathLengthCounter>IdArray.Length-2);PathLengthCounter=PathLengthCounter+1)
					{
						for(int SearchFileSystemCounter=0;!(SearchFileSystemCounter>CurrentFolder.FolderEntries.Count-1);SearchFileSystemCounter=SearchFileSystemCounter+1)
						{
							FolderClass SubFolder = (FolderClass) CurrentFolder.FolderEntries[SearchFileSystemCounter];
							string[] SubFolderIdArray = SubFolder.FolderInformation.Id.Split('/');
							if(SubFolderIdArray[SubFolderIdArray.Length-1].Equals(IdArray[PathLengthCounter]))
							{
								CurrentFolder = SubFolder;
							}
						}
					}
					break;
				}
			}
			CurrentFolder.FolderEntries.Add(NewFolder);
			return true;
		}

		/// <summary>
		/// Inserts an modified folder entry into the filesystem
		/// </summary>
		/// <param name="ChangedFolder">modified folderentry</param>
		/// <param name="Login">current login</param>
		public bool ChangeInFileStructure(FolderEntryClass ChangedFolder,string Login)
		{
			// The walk stops at the parent of the changed folder, as it does for folder insertion.
			string[] IdArray = ChangedFolder.Id.Split('/');
			FolderClass CurrentFolder = null;
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				if(CurrentFolder.Login.Equals(Login))
				{
					for(int PathLengthCounter=0;!(PathLengthCounter>IdArray.Length-2);PathLengthCounter=PathLengthCounter+1)
					{
						for(int SearchFileSystemCounter=0;!(SearchFileSystemCounter>CurrentFolder.FolderEntries.Count-1);SearchFileSystemCounter=SearchFileSystemCounter+1)
						{
							FolderClass SubFolder = (FolderClass) CurrentFolder.FolderEntries[SearchFileSystemCounter];
							string[] SubFolderIdArray = SubFolder.FolderInformation.Id.Split('/');
							if(SubFolderIdArray[SubFolderIdArray.Length-1].Equals(IdArray[PathLengthCounter]))
							{
								CurrentFolder = SubFolder;
							}
						}
					}
					break;
				}
			}
			FolderClass CurrentFolderClass = null;
			// The child is found by exact id. If several children share the id, the last one wins.
			for(int ChangedFolderEntryCounter=0;!(ChangedFolderEntryCounter>CurrentFolder.FolderEntries.Count-1);ChangedFolderEntryCounter=ChangedFolderEntryCounter+1)
			{
				FolderClass ContainedFolderClass = (FolderClass) CurrentFolder.FolderEntries[ChangedFolderEntryCounter];
				if(ContainedFolderClass.FolderInformation.Id.Equals(ChangedFolder.Id))
				{
					CurrentFolderClass = ContainedFolderClass;
				}
			}
			if(CurrentFolderClass==null)
			{
				return false;
			}
			else
			{
				// The same node object is kept, so its children and files survive the change.
				// Removing it and adding it back moves it to the end of the parent's list.
				CurrentFolder.FolderEntries.Remove(CurrentFolderClass);
				CurrentFolderClass.FolderInformation = ChangedFolder;
				CurrentFolder.FolderEntries.Add(CurrentFolderClass);
				return true;
			}
		}

		/// <summary>
		/// Removes an file entry from the filesystem
		/// </summary>
		/// <param name="FileId">fileid</param>
		/// <param name="Login">current login</param>
		public bool RemoveFromFileStructure(string FileId,string Login)
		{
			// The walk excludes the last segment, the file's own, so it ends at the folder that
			// holds the file.
			string[] IdArray = FileId.Split('/');
			FolderClass CurrentFolder = null;
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				if(CurrentFolder.FolderInformation.Login.Equals(Login))
				{
					for(int PathLengthCounter=0;!(PathLengthCounter>IdArray.Length-2);PathLengthCounter=PathLengthCounter+1)
					{
						for(int SearchFileSystemCounter=0;!(SearchFileSystemCounter>CurrentFolder.FolderEntries.Count-1);SearchFileSystemCounter=SearchFileSystemCounter+1)
						{
							FolderClass SubFolder = (FolderClass) CurrentFolder.FolderEntries[SearchFileSystemCounter];
							string[] SubFolderIdArray = SubFolder.FolderInformation.Id.Split('/');
							if(SubFolderIdArray[SubFolderIdArray.Length-1].Equals(IdArray[PathLengthCounter]))
							{
								CurrentFolder = SubFolder;
							}
						}
					}
					break;
				}
			}
			for(int FileEntryCounter=0;!(FileEntryCounter>CurrentFolder.FileEntries.Count-1);FileEntryCounter=FileEntryCounter+1)
			{
				FileEntryClass NewFile = (FileEntryClass) CurrentFolder.FileEntries[FileEntryCounter];
				// Both id and login must match. Returning right after Remove means the loop never
				// goes on over the changed list.
				if(NewFile.Id.Equals(FileId) && NewFile.Login.Equals(Login))
				{
					CurrentFolder.FileEntries.Remove(NewFile);
					return true;
				}
			}
			// False means that no file with this id and login was found in the folder the walk
			// reached.
			return false;
		}

		/// <summary>
		/// Removes an folder entry from the filesystem
		/// </summary>
		/// <param name="FolderId">folderid</param>
		/// <param name="Login">current login</param>
		public bool RemoveFolderFromFileStructure(string FolderId,string Login)
		{
			string[] IdArray = FolderId.Split('/');
			FolderClass CurrentFolder = null;
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				if(CurrentFolder.FolderInformation.Login.Equals(Login))
				{
					// This walk starts at index 1 and stops before the last segment, so it ends at
					// the parent of the folder to remove.
					for(int PathLengthCounter=1;!(PathLengthCounter>IdArray.Length-2);PathLengthCounter=PathLengthCounter+1)
					{
						for(int SearchFileSystemCounter=0;!(SearchFileSystemCounter>CurrentFolder.FolderEntries.Count-1);SearchFileSystemCounter=SearchFileSystemCounter+1)
						{
							FolderClass SubFolder = (FolderClass) CurrentFolder.FolderEntries[SearchFileSystemCounter];
							string[] SubFolderIdArray = SubFolder.FolderInformation.Id.Split('/');
							if(SubFolderIdArray[SubFolderIdArray.Length-1].Equals(IdArray[PathLengthCounter]))
							{
								CurrentFolder = SubFolder;
							}
						}
					}
					break;
				}
			}
			for(int FolderEntryCounter=0;!(FolderEntryCounter>CurrentFolder.FolderEntries.Count-1);FolderEntryCounter=FolderEntryCounter+1)
			{
				FolderClass NewFolder = (FolderClass) CurrentFolder.FolderEntries[FolderEntryCounter];
				// Only the tree node is removed. Its entry and those of its descendants stay in
				// AllFolders and AllFiles.
				if(NewFolder.FolderInformation.Id.Equals(FolderId) && NewFolder.FolderInformation.Login.Equals(Login))
				{
					CurrentFolder.FolderEntries.Remove(NewFolder);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if a folder in the filestructure contains files or folders
		/// </summary>
		/// <param name="FolderId">folderid of the folder</param>
		/// <param name="Login">current login</param>
		public bool ContainsElements(string FolderId,string Login)
		{
			string[] IdArray = FolderId.Split('/');
			FolderClass CurrentFolder = null;
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				if(CurrentFolder.FolderInformation.Login.Equals(Login))
				{
					// This walk includes the last segment, so it ends at the folder itself and not
					// at its parent.
					for(int PathLengthCounter=1;!(PathLengthCounter>IdArray.Length-1);PathLengthCounter=PathLengthCounter+1)
					{
						for(int SearchFileSystemCounter=0;!(SearchFileSystemCounter>CurrentFolder.FolderEntries.Count-1);SearchFileSystemCounter=SearchFileSystemCounter+1)
						{
							FolderClass SubFolder = (FolderClass) CurrentFolder.FolderEntries[SearchFileSystemCounter];
							string[] SubFolderIdArray = SubFolder.FolderInformation.Id.Split('/');
							if(SubFolderIdArray[SubFolderIdArray.Length-1].Equals(IdArray[PathLengthCounter]))
							{
								CurrentFolder = SubFolder;
							}
						}
					}
					break;
				}
			}
			// Both of the folder's direct lists are checked. Either a file or a subfolder makes
			// the folder count as not empty.
			if(CurrentFolder.FileEntries.Count>0)
			{
				return true;
			}
			if(CurrentFolder.FolderEntries.Count>0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the quota for this login
		/// </summary>
		/// <param name="Login">the login</param>
		public void GetQuotas(string Login)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseObject = null;
			try
			{
				string[][][] FunctionRequestParameter = null;
				// Four calls are sent: session, options, focus on the login, then get_quota alone
				// without any entries.
				FunctionRequestParameter = new string[4][][];
				FunctionRequestParameter[0] = new string[2][];
				FunctionRequestParameter[1] = new string[2][];
				FunctionRequestParameter[2] = new string[3][];
				FunctionRequestParameter[3] = new string[1][];

				FunctionRequestParameter[0][0] = new string[2];
				FunctionRequestParameter[0][0][0] = "method";
				FunctionRequestParameter[0][0][1] = "set_session";
				FunctionRequestParameter[0][1] = new string[2];
				FunctionRequestParameter[0][1][0] = "session_id";
				FunctionRequestParameter[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				FunctionRequestParameter[1][0] = new string[2];
				FunctionRequestParameter[1][0][0] = "method";
				FunctionRequestParameter[1][0][1] = "set_options";
				FunctionRequestParameter[1][1] = new string[2];
				FunctionRequestParameter[1][1][0] = "output";
				FunctionRequestParameter[1][1][1] = "serialized";	
			
				FunctionRequestParameter[2][0] = new string[2];
				FunctionRequestParameter[2][0][0] = "method";
				FunctionRequestParameter[2][0][1] = "set_focus";
				FunctionRequestParameter[2][1] = new string[2];
				FunctionRequestParameter[2][1][0] = "object";
				FunctionRequestParameter[2][1][1] = "external";
				FunctionRequestParameter[2][2] = new string[2];
				FunctionRequestParameter[2][2][0] = "login";
				FunctionRequestParameter[2][2][1] = Login;

				FunctionRequestParameter[3][0] = new string[2];
				FunctionRequestParameter[3][0][0] = "method";
				FunctionRequestParameter[3][0][1] = "get_quota";
				

				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseObject = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(FunctionRequestParameter));

				if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					QuotaEntryClass QuotaObject = new QuotaEntryClass();
					Hashtable QuotaInformation = (Hashtable)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("quota");
					QuotaObject.Login = Login;
					QuotaObject.UsedQuota = Convert.ToInt64(QuotaInformation["usage"].ToString());
					QuotaObject.FreeQuota = Convert.ToInt64(QuotaInformation["free"].ToString());
					QuotaObject.MaxQuota = Convert.ToInt64(QuotaInformation["limit"].ToString());
					// As in GetFileStructure, this replaces any older quota record for the login.
					RemoveQuotas(Login);
					// The list being added to is this instance's own QuotaList.
					// CreateLocalFileSystemStructure reads the list on the shared panel form's
					// instance.
					QuotaList.Add(QuotaObject);
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					// RETRY resends the request with the new session id, and there is no limit on
					// the number of attempts.
					GetQuotas(Login);
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					// RESUME only stores the session id. No quota is recorded and no request is
					// repeated.
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
					WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// After the message nothing is stored, and the older quota record for the
					// login, if any, stays in place.
					return;
				}
				else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
					WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			catch(Exception ex)
			{
				WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
				// Any exception, such as a missing quota key or a failed cast, shows the generic
				// connection message. Nothing is stored.
				MessageBox.Show(LocalizedResources.GetString("Admin.ConnectionFailure.Text"), LocalizedResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Removes the whole filesystem from the element for one user
		/// </summary>
		/// <param name="Login">the login</param>
		public bool RemoveFileStructure(string Login)
		{
			for(int RootNodesCounter=0;!(RootNodesCounter>RootNodes.Count-1);RootNodesCounter=RootNodesCounter+1)
			{
				FolderClass CurrentFolder = (FolderClass) RootNodes[RootNodesCounter];
				// Each root node of the login is removed from the tree, and its entry goes back
				// into AllFolders, reversing the removal done when the tree was built.
				if(CurrentFolder.FolderInformation.Login.Equals(Login))
				{
					RootNodes.Remove(CurrentFolder);
					AllFolders.Add(CurrentFolder.FolderInformation);
				}
			}
			// Removing the key lets CreateLocalFileSystemStructure add the login again without a
			// duplicate-key exception. Hashtable.Remove does nothing when the key is absent.
			RootFolderIdHashtable.Remove(Login);
			// The login's entries in AllFolders, AllFiles and QuotaList are left as they are, so a
			// rebuild that follows a fresh GetFileStructure works on the old entries as well.
			return true;
		}

		/// <summary>
		/// Creates a webserviceresult for the rootnotifications
		/// </summary>
		/// <param name="Login">the login</param>
		public static RootNotificationClass GetRootNotificationSettings(string Login)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseObject = null;
			try
			{
				string[][][] FunctionRequestParameter = null;
				FunctionRequestParameter = new string[4][][];
				FunctionRequestParameter[0] = new string[2][];
				FunctionRequestParameter[1] = new string[2][];
				// The focus call carries two pairs, login and object. get_settings then reads that
				// login's notification settings.
				FunctionRequestParameter[2] = new string[3][];
				FunctionRequestParameter[3] = new string[1][];

				FunctionRequestParameter[0][0] = new string[2];
				FunctionRequestParameter[0][0][0] = "method";
				FunctionRequestParameter[0][0][1] = "set_session";
				FunctionRequestParameter[0][1] = new string[2];
				FunctionRequestParameter[0][1][0] = "session_id";
				FunctionRequestParameter[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				FunctionRequestParameter[1][0] = new string[2];
				FunctionRequestParameter[1][0][0] = "method";
				FunctionRequestParameter[1][0][1] = "set_options";
				FunctionRequestParameter[1][1] = new string[2];
				FunctionRequestParameter[1][1][0] = "output";
				FunctionRequestParameter[1][1][1] = "serialized";	
			
				FunctionRequestParameter[2][0] = new string[2];
				FunctionRequestParameter[2][0][0] = "method";
				FunctionRequestParameter[2][0][1] = "set_focus";
				FunctionRequestParameter[2][1] = new string[2];
				FunctionRequestParameter[2][1][0] = "login";
				FunctionRequestParameter[2][1][1] = Login;
				FunctionRequestParameter[2][2] = new string[2];
				FunctionRequestParameter[2][2][0] = "object";
				FunctionRequestParameter[2][2][1] = "external";

				FunctionRequestParameter[3][0] = new string[2];
				FunctionRequestParameter[3][0][0] = "method";
				FunctionRequestParameter[3][0][1] = "get_settings";
				

				// The wait cursor is set just before the request. Each branch that returns and the
				// catch set it back to the default.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseObject = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(FunctionRequestParameter));

				if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					Hashtable RootNodesHashtable = null;
					try
					{
						// A failed cast leaves RootNodesHashtable null. The next block then throws
						// into its own catch, and the result keeps its default settings.
						RootNodesHashtable = (Hashtable)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("settings");
					}
					catch(Exception ex)
					{}
					RootNotificationClass RootNotificationObject = new RootNotificationClass();

					try
					{
						Hashtable UploadHashtable = (Hashtable)RootNodesHashtable["upload_notification"];
						ArrayList AssignedUsersList = (ArrayList)UploadHashtable["users"];
						
						// Only "0" and "1" are mapped. Any other "me" value leaves
						// UploadNotificationForMe at its default.
						if(UploadHashtable["me"].ToString().Equals("0"))
						{
							RootNotificationObject.UploadNotificationForMe = 0;
						}
						if(UploadHashtable["me"].ToString().Equals("1"))
						{
							RootNotificationObject.UploadNotificationForMe = 1;
						}
						// Each assigned user becomes a NotificationUserClass. A malformed entry
						// stops the loop, and the users added before it stay in the list.
						for(int AssignedUsersCounter=0;!(AssignedUsersCounter>AssignedUsersList.Count-1);AssignedUsersCounter=AssignedUsersCounter+1)
						{
							Hashtable CurrentAssignedUserHashtable = (Hashtable)AssignedUsersList[AssignedUsersCounter];
							NotificationUserClass NotificationUserObject = new NotificationUserClass();
							NotificationUserObject.Login = CurrentAssignedUserHashtable["login"].ToString();
							NotificationUserObject.FullName = CurrentAssignedUserHashtable["name_hr"].ToString();
							NotificationUserObject.Role = Convert.ToInt32(CurrentAssignedUserHashtable["type"].ToString());
							RootNotificationObject.NotificationList.Add(NotificationUserObject);
						}
					}
					catch(Exception ex)
					{
					}
					RootNotificationObject.Login = Login;
					// The record is appended to the shared panel form's list each time the method
					// runs. The Delete, Add and Change methods later remove every record for the
					// login and keep only the last one.
					Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Add(RootNotificationObject);
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return RootNotificationObject;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						// RETRY and RESUME both send the same request again with the new session
						// id and return its result.
						return GetRootNotificationSettings(Login);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						return GetRootNotificationSettings(Login);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						// After ERROR or FATAL the method reaches the final return, so the caller
						// gets null.
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception ex)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
				MessageBox.Show(LocalizedResources.GetString("Admin.ConnectionFailure.Text"), LocalizedResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Null means the settings were not read. The caller gets no settings object in that
			// case.
			return null;
		}

		/// <summary>
		/// Deletes a notification login
		/// </summary>
		/// <param name="CurrentLogin">the loginname of the webapplication activator</param>
		/// <param name="DeleteLogin">the loginname of the user to remove from the notification</param>
		public static bool DeleteNotificationLogin(string CurrentLogin, string DeleteLogin)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseObject = null;
			try
			{
				string[][][] FunctionRequestParameter = null;
				FunctionRequestParameter = new string[4][][];
				FunctionRequestParameter[0] = new string[2][];
				FunctionRequestParameter[1] = new string[2][];
				FunctionRequestParameter[2] = new string[3][];
				FunctionRequestParameter[3] = new string[2][];

				FunctionRequestParameter[0][0] = new string[2];
				FunctionRequestParameter[0][0][0] = "method";
				FunctionRequestParameter[0][0][1] = "set_session";
				FunctionRequestParameter[0][1] = new string[2];
				FunctionRequestParameter[0][1][0] = "session_id";
				FunctionRequestParameter[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				FunctionRequestParameter[1][0] = new string[2];
				FunctionRequestParameter[1][0][0] = "method";
				FunctionRequestParameter[1][0][1] = "set_options";
				FunctionRequestParameter[1][1] = new string[2];
				FunctionRequestParameter[1][1][0] = "output";
				FunctionRequestParameter[1][1][1] = "serialized";	
			
				FunctionRequestParameter[2][0] = new string[2];
				FunctionRequestParameter[2][0][0] = "method";
				FunctionRequestParameter[2][0][1] = "set_focus";
				FunctionRequestParameter[2][1] = new string[2];
				FunctionRequestParameter[2][1][0] = "login";
				FunctionRequestParameter[2][1][1] = CurrentLogin;
				FunctionRequestParameter[2][2] = new string[2];
				FunctionRequestParameter[2][2][0] = "object";
				FunctionRequestParameter[2][2][1] = "external";

				FunctionRequestParameter[3][0] = new string[2];
				FunctionRequestParameter[3][0][0] = "method";
				// set_settings with "upload_notification_delete_login" names the user to remove
				// from this login's notification list on the server.
				FunctionRequestParameter[3][0][1] = "set_settings";
				FunctionRequestParameter[3][1] = new string[2];
				FunctionRequestParameter[3][1][0] = "upload_notification_delete_login";
				FunctionRequestParameter[3][1][1] = DeleteLogin;
				

				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseObject = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(FunctionRequestParameter));

				if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals(true))
				{
					// The session id from a successful reply is stored, as on the failure
					// branches.
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					RootNotificationClass IntermediateNotification = null;
					// Every cached notification for CurrentLogin is removed and only the last
					// match is kept. The counter steps back after each removal so no neighbour
					// is skipped.
					for(int RootNotificationCounter=0;!(RootNotificationCounter>Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Count-1);RootNotificationCounter=RootNotificationCounter+1)
					{
						RootNotificationClass NotifcationClass = (RootNotificationClass) Plugin.PluginClass.PanelForm.FileInformation.AllNotifications[RootNotificationCounter];
						if(NotifcationClass.Login.Equals(CurrentLogin))
						{
							Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Remove(NotifcationClass);
							IntermediateNotification = NotifcationClass;
							RootNotificationCounter=RootNotificationCounter-1;
						}
					}
					// This updates the cached record after the server accepted the change. If no
					// record for CurrentLogin was cached, IntermediateNotification is null and
					// this line throws, so the catch shows the generic message and false is
					// returned.
					for(int AssignedUsersCounter=0;!(AssignedUsersCounter>IntermediateNotification.NotificationList.Count-1);AssignedUsersCounter=AssignedUsersCounter+1)
					{
						NotificationUserClass NotifcationClass = (NotificationUserClass) IntermediateNotification.NotificationList[AssignedUsersCounter];
						if(NotifcationClass.Login.Equals(DeleteLogin))
						{
							IntermediateNotification.NotificationList.Remove(NotifcationClass);
						}
					}
					// The edited record goes back at the end of the list, which again holds one
					// record for the login.
					Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Add(IntermediateNotification);
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						return DeleteNotificationLogin(CurrentLogin, DeleteLogin);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						// RESUME is treated like RETRY: the same change is sent again and its
						// result is returned.
						return DeleteNotificationLogin(CurrentLogin, DeleteLogin);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception ex)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
				MessageBox.Show(LocalizedResources.GetString("Admin.ConnectionFailure.Text"), LocalizedResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// False is returned after ERROR, FATAL, an exception, or a result value that matches
			// no branch.
			return false;
		}

		/// <summary>
		/// Adds the user to the notificationlist
		/// </summary>
		/// <param name="CurrentLogin">the loginname of the webapplication activator</param>
		/// <param name="NewNotificationLogin">the loginname of the user to add to the notification</param>
		public static bool AddNotificationLogin(string CurrentLogin, string NewNotificationLogin)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseObject = null;
			try
			{
				string[][][] FunctionRequestParameter = null;
				FunctionRequestParameter = new string[4][][];
				FunctionRequestParameter[0] = new string[2][];
				FunctionRequestParameter[1] = new string[2][];
				FunctionRequestParameter[2] = new string[3][];
				FunctionRequestParameter[3] = new string[2][];

				FunctionRequestParameter[0][0] = new string[2];
				FunctionRequestParameter[0][0][0] = "method";
				FunctionRequestParameter[0][0][1] = "set_session";
				FunctionRequestParameter[0][1] = new string[2];
				FunctionRequestParameter[0][1][0] = "session_id";
				FunctionRequestParameter[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				FunctionRequestParameter[1][0] = new string[2];
				FunctionRequestParameter[1][0][0] = "method";
				FunctionRequestParameter[1][0][1] = "set_options";
				FunctionRequestParameter[1][1] = new string[2];
				FunctionRequestParameter[1][1][0] = "output";
				FunctionRequestParameter[1][1][1] = "serialized";	
			
				FunctionRequestParameter[2][0] = new string[2];
				FunctionRequestParameter[2][0][0] = "method";
				FunctionRequestParameter[2][0][1] = "set_focus";
				FunctionRequestParameter[2][1] = new string[2];
				FunctionRequestParameter[2][1][0] = "login";
				FunctionRequestParameter[2][1][1] = CurrentLogin;
				FunctionRequestParameter[2][2] = new string[2];
				FunctionRequestParameter[2][2][0] = "object";
				FunctionRequestParameter[2][2][1] = "external";

				FunctionRequestParameter[3][0] = new string[2];
				FunctionRequestParameter[3][0][0] = "method";
				FunctionRequestParameter[3][0][1] = "set_settings";
				FunctionRequestParameter[3][1] = new string[2];
				// set_settings with "upload_notification_add_login" asks the server to add the
				// user. The reply carries the updated settings, which are used below.
				FunctionRequestParameter[3][1][0] = "upload_notification_add_login";
				FunctionRequestParameter[3][1][1] = NewNotificationLogin;
				

				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseObject = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(FunctionRequestParameter));

				if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					RootNotificationClass IntermediateNotification = null;
					// All cached records for the login are taken out in the same way as in
					// DeleteNotificationLogin, keeping the last one found.
					for(int RootNotificationCounter=0;!(RootNotificationCounter>Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Count-1);RootNotificationCounter=RootNotificationCounter+1)
					{
						RootNotificationClass NotifcationClass = (RootNotificationClass) Plugin.PluginClass.PanelForm.FileInformation.AllNotifications[RootNotificationCounter];
						if(NotifcationClass.Login.Equals(CurrentLogin))
						{
							Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Remove(NotifcationClass);
							IntermediateNotification = NotifcationClass;
							RootNotificationCounter=RootNotificationCounter-1;
						}
					}
					// The new user's full name and role are read from the server's updated
					// settings, not from local data.
					Hashtable NewSettings = (Hashtable)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("settings");
					NotificationUserClass NewNotificationUser = new NotificationUserClass();
					Hashtable UploadInformation = (Hashtable)NewSettings["upload_notification"];
					ArrayList UsersList = (ArrayList)UploadInformation["users"];
					// If the login is not in the returned users list, an empty
					// NotificationUserClass is still added to the cached list.
					for(int UsersCounter=0;!(UsersCounter>UsersList.Count-1);UsersCounter=UsersCounter+1)
					{
						Hashtable UserInformation = (Hashtable)UsersList[UsersCounter];
						if(UserInformation["login"].ToString().Equals(NewNotificationLogin))
						{
							NewNotificationUser.Login = NewNotificationLogin;
							NewNotificationUser.FullName = UserInformation["name_hr"].ToString();
							NewNotificationUser.Role = Convert.ToInt32(UserInformation["type"].ToString());
						}
					}
					// A null IntermediateNotification, when no record was cached, throws here, and
					// the catch returns false after the server already applied the change.
					IntermediateNotification.NotificationList.Add(NewNotificationUser);
					Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Add(IntermediateNotification);
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						return AddNotificationLogin(CurrentLogin, NewNotificationLogin);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						return AddNotificationLogin(CurrentLogin, NewNotificationLogin);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception ex)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
				MessageBox.Show(LocalizedResources.GetString("Admin.ConnectionFailure.Text"), LocalizedResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}

		/// <summary>
		/// Changes the Notification to true or false
		/// </summary>
		/// <param name="CurrentLogin">the loginname of the webapplication activator</param>
		/// <param name="NotificationValue">the new notification value</param>
		public static bool ChangeNotification(string CurrentLogin, bool NotificationValue)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseObject = null;
			try
			{
				string[][][] FunctionRequestParameter = null;
				FunctionRequestParameter = new string[4][][];
				FunctionRequestParameter[0] = new string[2][];
				FunctionRequestParameter[1] = new string[2][];
				FunctionRequestParameter[2] = new string[3][];
				FunctionRequestParameter[3] = new string[2][];

				FunctionRequestParameter[0][0] = new string[2];
				FunctionRequestParameter[0][0][0] = "method";
				FunctionRequestParameter[0][0][1] = "set_session";
				FunctionRequestParameter[0][1] = new string[2];
				FunctionRequestParameter[0][1][0] = "session_id";
				FunctionRequestParameter[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				FunctionRequestParameter[1][0] = new string[2];
				FunctionRequestParameter[1][0][0] = "method";
				FunctionRequestParameter[1][0][1] = "set_options";
				FunctionRequestParameter[1][1] = new string[2];
				FunctionRequestParameter[1][1][0] = "output";
				FunctionRequestParameter[1][1][1] = "serialized";	
			
				FunctionRequestParameter[2][0] = new string[2];
				FunctionRequestParameter[2][0][0] = "method";
				FunctionRequestParameter[2][0][1] = "set_focus";
				FunctionRequestParameter[2][1] = new string[2];
				FunctionRequestParameter[2][1][0] = "login";
				FunctionRequestParameter[2][1][1] = CurrentLogin;
				FunctionRequestParameter[2][2] = new string[2];
				FunctionRequestParameter[2][2][0] = "object";
				FunctionRequestParameter[2][2][1] = "external";

				FunctionRequestParameter[3][0] = new string[2];
				FunctionRequestParameter[3][0][0] = "method";
				FunctionRequestParameter[3][0][1] = "set_settings";
				FunctionRequestParameter[3][1] = new string[2];
				FunctionRequestParameter[3][1][0] = "upload_notification_me";
				// The flag is sent as "1" or "0", the same values GetRootNotificationSettings maps
				// back from "me".
				if(NotificationValue.Equals(true))
				{
					FunctionRequestParameter[3][1][1] = "1";
				}
				else
				{
					FunctionRequestParameter[3][1][1] = "0";
				}
				

				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseObject = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(FunctionRequestParameter));

				if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					RootNotificationClass IntermediateNotification = null;
					for(int RootNotificationCounter=0;!(RootNotificationCounter>Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Count-1);RootNotificationCounter=RootNotificationCounter+1)
					{
						RootNotificationClass NotifcationClass = (RootNotificationClass) Plugin.PluginClass.PanelForm.FileInformation.AllNotifications[RootNotificationCounter];
						if(NotifcationClass.Login.Equals(CurrentLogin))
						{
							Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Remove(NotifcationClass);
							IntermediateNotification = NotifcationClass;
							RootNotificationCounter=RootNotificationCounter-1;
						}
					}
					// The cached flag is set to the same 1 or 0 that was sent, so the cache agrees
					// with the server without reading the settings again.
					if(NotificationValue.Equals(true))
					{
						IntermediateNotification.UploadNotificationForMe = 1;
					}
					else
					{
						IntermediateNotification.UploadNotificationForMe = 0;
					}
					Plugin.PluginClass.PanelForm.FileInformation.AllNotifications.Add(IntermediateNotification);
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						// RETRY resends the same change with the new session id, with no limit on
						// the number of attempts.
						return ChangeNotification(CurrentLogin, NotificationValue);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						return ChangeNotification(CurrentLogin, NotificationValue);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string FunctionResult = (string) HandleWebWeaverWebServiceResponseObject.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(FunctionResult), LocalizedResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception ex)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				WebweaverResourcesClass LocalizedResources = new WebweaverResourcesClass(typeof(FolderEntryClass));
				MessageBox.Show(LocalizedResources.GetString("Admin.ConnectionFailure.Text"), LocalizedResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}


		/// <summary>
		/// Method which moves Folders and all Subfolders and Files reculsive in the filesystem
		/// </summary>
		/// <param name="SourceFolder">folder which must be dragged</param>
		/// <param name="NewFolderId">id of folder, where the folder should be dragged into</param>
		/// <param name="Login">current login</param>
		public FolderClass MoveFolderInFileStructure(FolderEntryClass SourceFolder,string NewFolderId,string Login)
		{
			// This first instance is replaced below. Only the node built after the removals is
			// returned.
			FolderClass NewFolder = new FolderClass();
			// The subtree is rebuilt from the flat lists of the shared panel form's instance. Its
			// file and folder lists are captured before anything is removed.
			FolderClass DraggedFolder = Plugin.PluginClass.PanelForm.FileInformation.GetAllEntriesInFolder(SourceFolder.Id,Login);
			// The old node is taken out of the tree before the new one is inserted, so the folder
			// does not appear in both places.
			Plugin.PluginClass.PanelForm.FileInformation.RemoveFolderFromFileStructure(SourceFolder.Id,Login);
			ArrayList FileEntryList = new ArrayList();
			ArrayList NewFolderEntryList = new ArrayList();
			for(int FileEntryCounter=0;!(FileEntryCounter>DraggedFolder.FileEntries.Count-1);FileEntryCounter=FileEntryCounter+1)
			{
				FileEntryList.Add(DraggedFolder.FileEntries[FileEntryCounter]);
			}
			ArrayList DraggedFolders = new ArrayList();
			for(int FolderEntryCounter=0;!(FolderEntryCounter>DraggedFolder.FolderEntries.Count-1);FolderEntryCounter=FolderEntryCounter+1)
			{
				DraggedFolders.Add(DraggedFolder.FolderEntries[FolderEntryCounter]);
			}
			Plugin.PluginClass.PanelForm.FileInformation.AllFolders.Remove(SourceFolder);
			Plugin.PluginClass.PanelForm.FileInformation.RemoveFolderFromFileStructure(DraggedFolder.FolderInformation.Id,Login);

			NewFolder = new FolderClass();
			// The same entry object is reused and its Id is changed in place, so every list that
			// holds this entry sees the new id.
			NewFolder.FolderInformation = SourceFolder;
			NewFolder.FolderInformation.Id = NewFolderId;
			NewFolder.FolderName = DraggedFolder.FolderName;
			NewFolder.Login = Login;
			// The entry is added back to AllFolders after the removal above. The node is inserted
			// under the parent named by NewFolderId before its children are moved, so the
			// children's inserts can find it.
			Plugin.PluginClass.PanelForm.FileInformation.AllFolders.Add(NewFolder.FolderInformation);
			Plugin.PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(NewFolder,Login);
			for(int FolderEntryCounter=0;!(FolderEntryCounter>DraggedFolders.Count-1);FolderEntryCounter=FolderEntryCounter+1)
			{
				FolderClass DraggedSubFolder = (FolderClass) DraggedFolders[FolderEntryCounter];
				string OldId = DraggedSubFolder.FolderInformation.Id;
				// The new id keeps the child's last segment. Example: NewFolderId "/5,a/7,t" and
				// child "/5,a/9,b/12,c" give "/5,a/7,t/12,c".
				string SubId = OldId.Substring(OldId.LastIndexOf("/"));
				string NewId = NewFolderId+SubId;
				// Each subfolder is moved recursively, which also moves its own files and
				// subfolders.
				NewFolderEntryList.Add(MoveFolderInFileStructure(DraggedSubFolder.FolderInformation,NewId,Login));
			}
			// The list of moved child nodes replaces whatever the recursive inserts put under
			// NewFolder, so each child appears once.
			NewFolder.FolderEntries = NewFolderEntryList;

			for(int FileEntryCounter=0;!(FileEntryCounter>FileEntryList.Count-1);FileEntryCounter=FileEntryCounter+1)
			{
				FileEntryClass DraggedFileEntry = (FileEntryClass) FileEntryList[FileEntryCounter];
				// Files are copied instead of changed in place. The old entry is removed from
				// AllFiles and from the tree before the copy with the new id is added.
				FileEntryClass NewFileEntry = DraggedFileEntry.Copy();
				string OldId = DraggedFileEntry.Id;
				string SubId = OldId.Substring(OldId.LastIndexOf("/"));
				Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Remove(DraggedFileEntry);
				Plugin.PluginClass.PanelForm.FileInformation.RemoveFromFileStructure(DraggedFileEntry.Id,Login);
				string NewId = NewFolderId+SubId;
				NewFileEntry.Id = NewId;
				Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Add(NewFileEntry);
				Plugin.PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(NewFileEntry,Login);
			}
			return NewFolder;
		}


		/// <summary>
		/// Removes the quota records stored for the login
		/// </summary>
		private void RemoveQuotas(string Login)
		{
			// The loop walks backwards so that RemoveAt never shifts an item that has not been
			// visited yet. Every record for the login is removed.
			for(int QuotaCounter=QuotaList.Count-1;!(QuotaCounter<0);QuotaCounter=QuotaCounter-1)
			{
				if(((QuotaEntryClass)QuotaList[QuotaCounter]).Login.Equals(Login))
				{
					QuotaList.RemoveAt(QuotaCounter);
				}
			}
		}

		/// <summary>
		/// Returns the root folder id that CreateLocalFileSystemStructure stored for the login, or
		/// "" when none is stored. GetAllEntriesInFolder falls back to it when a folder id cannot
		/// be parsed.
		/// </summary>
		public string GetPanelRootFolderId(string Login)
		{
			if(RootFolderIdHashtable.ContainsKey(Login))
			{
				string Id = RootFolderIdHashtable[Login].ToString();
				return Id;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Gets the size of all the files and folders in a specific folder
		/// </summary>
		/// <param name="FolderId">Id of folder</param>
		/// <param name="Login">Loginname</param>
		public static long GetAllFileSizesInFolder(string FolderId,string Login)
		{
			long Size = 0;
			FolderClass Folder = Plugin.PluginClass.PanelForm.FileInformation.GetAllEntriesInFolder(FolderId,Login);
			// The sum covers the direct files of the folder rebuilt by GetAllEntriesInFolder. Each
			// recursion level rebuilds its own subtree from the flat lists again.
			for(int FolderCounter=0;!(FolderCounter>Folder.FileEntries.Count-1);FolderCounter=FolderCounter+1)
			{
				FileEntryClass CurrentFile = (FileEntryClass)Folder.FileEntries[FolderCounter];
				Size = Size + CurrentFile.FileSize;
			}
			for(int FolderCounter=0;!(FolderCounter>Folder.FolderEntries.Count-1);FolderCounter=FolderCounter+1)
			{
				FolderClass CurrentFolder = (FolderClass)Folder.FolderEntries[FolderCounter];
				// The recursive result already includes that subfolder's own 4096, so nothing
				// more is added here.
				Size = Size + GetAllFileSizesInFolder(CurrentFolder.FolderInformation.Id,Login);
			}
			// Each folder adds 4096 for itself. Example: files of 100 and 200 and one empty
			// subfolder give 300 + 4096 + 4096 = 8492.
			return Size+4096;
		}

		#endregion
	}
}
