/*
 * Static helpers that carry out folder operations against a remote service and mirror each
 * successful result in the lists held by the panel form's FileInformation object: allFolders,
 * allFiles, quotaList and its file structure. Each service method builds a three-level string
 * array of request groups, sends it through a new WebServiceCallerClass, and reads the reply by
 * key through a response handler. A "result" of boolean true leads to the local updates. The
 * strings RETRY, RESUME, ERROR and FATAL each carry a new session id that is written back to the
 * main form's configuration, and several methods call themselves again on RETRY or RESUME.
 * Recursive download, delete and copy build on GetAllEntriesInFolder and on the single-folder
 * calls, and FolderEntry instances also serve as the record for one folder.
 */
using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Plugin;
using MideTec;
using PriveTix;
using Webweaver;
using PluginClass = Plugin.PluginClass;

namespace Panel
{
	/// <summary>
	/// Summary description for FolderEntry.
	/// </summary>
	public class FolderEntry
	{
		/// <summary>
		/// The intended constructor
		/// </summary>
		public FolderEntry()
		{
		}
		
		/// <summary>
		/// Display name of the folder. It is filled from the reply's "name" when the folder is
		/// created and replaced with the new name on rename. RemoveDoubleFolderIds groups entries
		/// by this value, and DownloadFolder uses it as the name of the local directory it creates.
		/// </summary>
		public string FolderName = "";
		
		/// <summary>
		/// Free-text description. It is taken from the reply when the folder is created and
		/// overwritten by ChangeFolderDescription after the server accepts the new text.
		/// </summary>
		public string Description = "";
		
		/// <summary>
		/// Last change stamp. Every successful set_folder call in this class sets it to the
		/// configured current user and the server's "date". RemoveDoubleFolderIds compares its Date
		/// to pick the newest of several folders with the same name.
		/// </summary>
		public UserEntry ModifiedUser;
		
		/// <summary>
		/// Creator stamp. DeleteFolderAndSubfolders and CheckForOwnFilesAndFolders compare its
		/// Login with the configured username to decide whether a user with the "client_write" role
		/// may delete the folder.
		/// </summary>
		public UserEntry CreationUser;
		
		/// <summary>
		/// Size in bytes. A newly created folder gets 4096, the same amount that CreateFolder
		/// checks against the quota and that DeleteFolder gives back to the quota.
		/// </summary>
		public long FolderSize = 0;
		
		public string FullPath = "";
		
		public string Rights = "";
		
		/// <summary>
		/// Logins that receive upload notifications for this folder. The create methods set it to
		/// an empty list, and the add and delete notification methods change it after the server
		/// confirms. A default-constructed entry leaves it null.
		/// </summary>
		public List<NotificationUser> UploadNotificationsList;
		
		/// <summary>
		/// Holds 1 when the owner gets upload notifications and 0 otherwise. It mirrors the
		/// "upload_notification_me" value sent by ChangeFolderNotification.
		/// </summary>
		public int OwnerUploadNotification;
		
		/// <summary>
		/// Server identifier, compared with string Equals everywhere. ChangeFolderName rebuilds it
		/// from the part up to the last comma plus the new name, and it rewrites every descendant
		/// id that contains the old value.
		/// </summary>
		public string Id = "";
		
		/// <summary>
		/// Mirrors the server's writable flag. DeleteFolder only runs its role check for entries
		/// where this is false.
		/// </summary>
		public bool Writeable;
		
		/// <summary>
		/// Mirrors the server's readable flag. New folders start readable, and
		/// ChangeReadableOrWriteable updates the flag after a successful call.
		/// </summary>
		public bool Readable;
		
		/// <summary>
		/// Login of the space the folder lives in. Most lookups in allFolders match on both Id and
		/// this value.
		/// </summary>
		public string Login;
		
		private static int hilf = 0;
		
		/// <summary>
		/// Function to create a folder in a folder
		/// </summary>
		/// <param name="CurrentFolderId">The id of the folder, where a new folder will be created</param>
		/// <param name="Login">The login of the user, in whos space the new folder will be created</param>
		/// <param name="NewFolderName">The name of the new folder.</param>
		/// <param name="Description">The description of the new folder.</param>
		/// <returns>The short information of the new folder or null, if an error occured</returns>
		public static FolderEntry CreateFolder(string CurrentFolderId, string Login, string NewFolderName, string Description)
		{
			//Update the available quota space
			
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			// Quota pre-check before any request is sent. For every quota entry of Login, the
			// method refuses when UsedQuota + 4096 exceeds MaxQuota. Example: MaxQuota 10000 and
			// UsedQuota 6000 give 10096, which is too much, so the method shows a message and
			// returns null. When quotaList has no entry for Login, no check takes place.
			for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.quotaList.Count - 1; i++)
			{
				QuotaEntry QuotaEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.quotaList[i];
				if (QuotaEntryVariable.Login.Equals(Login))
				{
					if ((QuotaEntryVariable.UsedQuota + 4096) > QuotaEntryVariable.MaxQuota)
					{
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
						MessageBox.Show(websweaver_resource_manager.GetString("Filestorage.NotEnoughSpaceAvaiableForFolderCreation.Text"), websweaver_resource_manager.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
						return null;
					}
				}
			}
			// An id that has no "/" in it is sent as an empty folder_id. The RETRY call further
			// down passes on this already-changed value.
			if (! CurrentFolderId.Contains("/"))
			{
				CurrentFolderId = "";
			}
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[object ][external]
				//[login  ][binary]
				//[Request][add_folder]
				//[folder_id][binary]
				//[name     ][binary]
				//[description][binary]
				
				string[][][] parameters = null;
				// Request layout: the outer index is one request group. Inside a group, the first
				// pair is ("method", name) and every further pair is an argument name and its
				// value. The group sizes 2, 2, 3 and 4 must match the number of pairs filled in
				// below, because any slot left unfilled stays null.
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				parameters[3] = new string[4][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				// The stored session id goes first, and every reply branch below replaces it with
				// the one the server sends back.
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				// Asks for serialized output, which the response handler turns into the hashtable
				// that GetParameterValueFromHashTable reads.
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "object";
				parameters[2][1][1] = "external";
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "login";
				// set_focus moves the following add_folder into the space of Login rather than
				// that of the signed-in user.
				parameters[2][2][1] = Login;
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "add_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "folder_id";
				// Parent folder under which the server creates the new folder. It may be empty
				// after the slash rule above.
				parameters[3][1][1] = CurrentFolderId;
				
				parameters[3][2] = new string[2];
				parameters[3][2][0] = "name";
				parameters[3][2][1] = NewFolderName;
				
				parameters[3][3] = new string[2];
				parameters[3][3][0] = "description";
				parameters[3][3][1] = Description;
				
				// Wait cursor during the blocking call. The normal success return, the failure
				// branch and the catch each set it back to Default.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				// Sends all request groups in one call and wraps the reply. Any exception here or
				// in the parsing below goes to the catch at the end of the method.
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				// Equals on the boxed reply value only matches a boolean true. Status strings such
				// as "RETRY" go to the else branch.
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					// The reply's session id becomes the one used for the next request.
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
					//The folder has been created in the database
					
					//Build new Folder class
					System.Collections.Hashtable HashtableVariable = (System.Collections.Hashtable) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("folder");
					Panel.FolderEntry FolderEntryVariable = new Panel.FolderEntry();
					FolderEntryVariable.FolderName = HashtableVariable["name"].ToString();
					FolderEntryVariable.Id = HashtableVariable["id"].ToString();
					// Size and flags are set locally rather than read from the reply: 4096 bytes,
					// readable, writable, owner notification off, and an empty notification list.
					FolderEntryVariable.FolderSize = 4096;
					FolderEntryVariable.Description = HashtableVariable["description"].ToString();
					FolderEntryVariable.Readable = true;
					FolderEntryVariable.Writeable = true;
					FolderEntryVariable.OwnerUploadNotification = 0;
					FolderEntryVariable.Login = Login;
					FolderEntryVariable.UploadNotificationsList = new List<NotificationUser>();
					
					// Both stamps name the configured current user, not Login, so a folder created
					// in another member's space still records the signed-in user as creator.
					FolderEntryVariable.CreationUser = new UserEntry();
					FolderEntryVariable.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					FolderEntryVariable.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					FolderEntryVariable.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					// The server "date" is a count of seconds added to the 1970 start. For
					// example, sec = 90 gives 00:01:30 on that first day. The same value is used
					// for the creation stamp and the modification stamp.
					System.DateTime creation_datetime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
					double sec = System.Convert.ToDouble(HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("date"));
					creation_datetime = creation_datetime.AddSeconds(sec);
					FolderEntryVariable.CreationUser.Date = creation_datetime;
					
					FolderEntryVariable.ModifiedUser = new UserEntry();
					FolderEntryVariable.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					FolderEntryVariable.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					FolderEntryVariable.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					FolderEntryVariable.ModifiedUser.Date = creation_datetime;
					
					//Add Folder to Global Filelist
					Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(FolderEntryVariable);
					// After being added to allFolders, the entry is also placed into the displayed
					// structure for Login, so both views hold the same object.
					Plugin.PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(FolderEntryVariable, Login);
					// Quota refresh: the matching entry is replaced by a fresh
					// GetActualQuotas("external", Login) result. RemoveAt followed by Add moves it
					// to the end of quotaList. A null result returns null to the caller, while the
					// entry added to allFolders and the structure above stays in place.
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.quotaList.Count - 1; i++)
					{
						QuotaEntry QuotaEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.quotaList[i];
						if (QuotaEntryVariable.Login.Equals(Login))
						{
							QuotaEntryVariable = QuotaEntry.GetActualQuotas("external", Login);
							if (QuotaEntryVariable == null)
							{
								return null;
							}
							else
							{
								Plugin.PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(i);
								Plugin.PluginClass.PanelForm.FileInformation.quotaList.Add(QuotaEntryVariable);
							}
						}
					}
					
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return FolderEntryVariable;
				}
				else
				{
					// Every status other than boolean true ends here.
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY stores the new session id and repeats the whole method with the same
					// arguments, quota check included.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return CreateFolder(CurrentFolderId, Login, NewFolderName, Description);
					}
					// RESUME only stores the session id. The method then falls through and returns
					// null without repeating the request.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
					}
					// ERROR: GetErrorMessage turns the reply's error code into text. The title
					// comes from the resources of the file-information type.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// FATAL is handled the same way as ERROR: the session id is stored and the
					// mapped error text is shown.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// Every unsuccessful status, including RESUME and any unknown string, returns
					// null.
					return null;
				}
			}
			catch (Exception Exeption)
			{
				// Catches any failure while building, sending or parsing. The cursor is reset and
				// a generic connection-failure message is shown.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return null;
			}
			
		}
		
		
		/// <summary>
		/// Function to delete a Folder
		/// </summary>
		/// <param name="FolderId">The Id of the folder, that shall be deleted</param>
		/// <param name="Login">The login of the user, in which personal folder the folder to delete is placed</param>
		/// <returns>True, if the operation was successful, false otherwise</returns>
		public static bool  DeleteFolder(string FolderId, string Login)
		{
			
			// Created up front because both the permission refusal and the catch use it.
			Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));

            Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			
			// Permission check that only applies to local entries matching FolderId and Login with
			// Writeable false. A writable folder, or one not found in allFolders, goes straight to
			// the request.
			for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
			{
				Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
				if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(Login) && !FolderEntryVariable.Writeable)
				{
					//folder is not writeable
					string Role = "";
					// Works out the role for Login: the last right in the member's list that
					// starts with "client" wins. For example, rights "client" then "client_write"
					// give "client_write".
					for (int j = 0; j <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; j++)
					{
						Webweaver.MemberOfInstitutionEntryClass MemberOfInstitutionEntryVariable = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[j];
						if (MemberOfInstitutionEntryVariable.Login.Equals(Login))
						{
							System.Collections.ArrayList aux_array = null;
							// When the folder lives in the signed-in user's own space, the member
							// rights are replaced by the single right "client_admin", but only if
							// that login also appears in MemberOfInstitutionsList.
							if (Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
							{
								aux_array = new ArrayList();
								//user deletes personal folder
								aux_array.Add("client_admin");
							}
							else
							{
								aux_array = MemberOfInstitutionEntryVariable.MemberRights;
							}
							// Goes through all rights, so a later "client..." right overwrites an
							// earlier one.
							for (int k = 0; k <= aux_array.Count - 1; k++)
							{
								if (aux_array[k].ToString().StartsWith("client"))
								{
									Role = aux_array[k].ToString();
								}
							}
						}
					}
					// Any role containing "admin" may delete a folder that is not writable.
					// "client_write", "client", or an empty Role when Login has no entry in the
					// list all lead to the refusal.
					if (! Role.Contains("admin"))
					{
						MessageBox.Show(websweaver_resource_manager.GetString("Filestorage.NoWriteableRightForFolderDeletetion.Text"), websweaver_resource_manager.GetString("Filestorage.NoWriteableRightForFolderDeletion.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						return false;
					}
				}
			}
			
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[object ][external]
				//[login  ][binary]
				//[Request][delete_folder]
				//[id    ][binary]
				
				string[][][] parameters = null;
				// Four groups of sizes 2, 2, 3 and 2. The last one is delete_folder with only the
				// id argument.
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				parameters[3] = new string[2][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "object";
				parameters[2][1][1] = "external";
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "login";
				parameters[2][2][1] = Login;
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "delete_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "id";
				// The id is sent unchanged. Unlike CreateFolder, no slash rule is applied.
				parameters[3][1][1] = FolderId;
				
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				// On success, the folder is removed from both local views and the quota is
				// adjusted locally, without a server refresh.
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					//delete successful
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
					// Matches on Id only, so entries with that id are removed from allFolders
					// whatever their Login.
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (FolderEntryVariable.Id.Equals(FolderId))
						{
							Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(FolderEntryVariable);
						}
					}
					// The structure removal is scoped to Login.
					Plugin.PluginClass.PanelForm.FileInformation.RemoveFolderFromFileStructure(FolderId, Login);
					//Update Quotas
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.quotaList.Count - 1; i++)
					{
						// Gives back the 4096 bytes the folder occupied: UsedQuota goes down and
						// FreeQuota goes up. Example: Used 8192 and Free 1808 become 4096 and
						// 5904. The entry is moved to the end of quotaList.
						QuotaEntry QuotaEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.quotaList[i];
						if (QuotaEntryVariable.Login.Equals(Login))
						{
							Plugin.PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(i);
							QuotaEntryVariable.UsedQuota = QuotaEntryVariable.UsedQuota - 4096;
							QuotaEntryVariable.FreeQuota = QuotaEntryVariable.FreeQuota + 4096;
							Plugin.PluginClass.PanelForm.FileInformation.quotaList.Add(QuotaEntryVariable);
						}
					}
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					//delete failed
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// Unlike the other methods, RETRY and RESUME here only store the session id
					// and return false without repeating the request.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
					}
					// ERROR and FATAL show the mapped error text before the method returns false.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass file_information_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), file_information_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass file_information_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), file_information_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// Every status other than boolean true returns false.
					return false;
				}
				
			}
			catch (Exception Exeption)
			{
				// Uses the resource manager created at the top, so the texts come from this
				// class's resources.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
		}
		
		/// <summary>
		/// Function to rename the description of a folder
		/// </summary>
		/// <param name="Login">The creator of the folder</param>
		/// <param name="FolderId">The identifier of the folder, which description shall be changed</param>
		/// <param name="NewDescription">The new description of the folder</param>
		/// <returns>
		/// True, if the new description was set, false if not
		/// </returns>
		public static bool ChangeFolderDescription(string Login, string FolderId, string NewDescription)
		{
			// Changes only the description through set_folder. The local entry is updated only
			// after the server reports success.
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[login  ][binary]
				//[object][external]
				//[Request][set_folder]
				//[id    ][binary]
				//[description][binary]
				
				string[][][] parameters = null;
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				// The set_folder group holds three pairs: method, id and description. Within
				// set_focus, login comes before object here, the reverse of CreateFolder.
				parameters[3] = new string[3][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "login";
				parameters[2][1][1] = Login;
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "object";
				parameters[2][2][1] = "external";
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "set_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "id";
				parameters[3][1][1] = FolderId;
				
				parameters[3][2] = new string[2];
				parameters[3][2][0] = "description";
				parameters[3][2][1] = NewDescription;
				
				// Wait cursor for the blocking call. The success return, the failure branch and
				// the catch reset it.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				// On success, the local entry is taken out of allFolders, changed and added again.
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					
					
                    // Finds the entry by FolderId and Login. If nothing matches, the variable
                    // stays null, the dereference below throws, and the catch reports a connection
                    // failure and returns false.
                    FolderEntry TempFolderEntryVariable = null;
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(Login))
						{
							Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(FolderEntryVariable);
							TempFolderEntryVariable = FolderEntryVariable;
						}
					}
					
					// The new text is applied locally because the reply's folder data is not read
					// here.
					TempFolderEntryVariable.Description = NewDescription;
					
					// The same seconds-since-1970 conversion as in CreateFolder, taken from the
					// reply's "date".
					System.DateTime modify_datetime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
					double sec = System.Convert.ToDouble(HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("date"));
					modify_datetime = modify_datetime.AddSeconds(sec);
					TempFolderEntryVariable.ModifiedUser.Date = modify_datetime;
					TempFolderEntryVariable.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					TempFolderEntryVariable.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					TempFolderEntryVariable.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					
					// The entry goes back to the end of allFolders, and ChangeInFileStructure
					// updates the displayed structure for Login.
					Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(TempFolderEntryVariable);
					Plugin.PluginClass.PanelForm.FileInformation.ChangeInFileStructure(TempFolderEntryVariable, Login);
					
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// Here both RETRY and RESUME store the session id and repeat the call with the
					// same arguments.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeFolderDescription(Login, FolderId, NewDescription);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeFolderDescription(Login, FolderId, NewDescription);
					}
					// ERROR and FATAL store the session id and show the mapped error text before
					// returning false.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					return false;
				}
				
			}
			catch (Exception Exeption)
			{
				// The fallback for any exception, including the null entry case described above.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
		}
		
		/// <summary>
		/// Function to rename the name of a folder
		/// </summary>
		/// <param name="Login">The creator of the folder</param>
		/// <param name="FolderId">The identifier of the folder, whos name shall be changed</param>
		/// <param name="NewName">The new name of the folder</param>
		/// <returns>
		/// True, if the new name was set, false if not
		/// </returns>
		public static bool ChangeFolderName(string Login, string FolderId, string NewName)
		{
			
			// Resources come from the FileEntry type and are only used in the catch.
			Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FileEntry));

			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id    ][binary]
				//[Request][set_options]
				//[output        ][serialized]
				//[Request][set_focus]
				//[login         ][binary]
				//[object][external]
				//[Request][set_folder]
				//[id            ][binary]
				//[name            ][binary]
				
				string[][][] parameters = null;
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				parameters[3] = new string[3][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "login";
				parameters[2][1][1] = Login;
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "object";
				parameters[2][2][1] = "external";
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "set_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "id";
				parameters[3][1][1] = FolderId;
				
				parameters[3][2] = new string[2];
				parameters[3][2][0] = "name";
				parameters[3][2][1] = NewName;
				
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				// On success, the folder, its descendants and its files are renamed locally, and
				// the structure for Login is then rebuilt from scratch.
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					
					
					//Update the id of the folder and its subfolders and its contained files
					Panel.FolderEntry TempFolderEntryVariable = null;
					// Keeps the id before the rename. It is the text searched for in every
					// descendant id.
					string OldId = "";
					// Removes the matching entry from allFolders, so the renamed folder itself is
					// not in the lists split below.
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(Login))
						{
							Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(FolderEntryVariable);
							TempFolderEntryVariable = FolderEntryVariable;
							OldId = FolderEntryVariable.Id;
						}
					}
					
					// Takes the old node out of the displayed structure while its Id still has the
					// old value.
					Plugin.PluginClass.PanelForm.FileInformation.RemoveFolderFromFileStructure(TempFolderEntryVariable.Id, Login);
					
					TempFolderEntryVariable.FolderName = NewName;
					
					//Update the ids of the folder itself its subfolders and its contained files
					string NewPathOfFolder = TempFolderEntryVariable.Id.Substring(0, TempFolderEntryVariable.Id.LastIndexOf(',') + 1);
					// New id: everything up to and including the last comma, then the new name.
					// Example: "a,b,Old" renamed to "New" gives "a,b,New". An id without a comma
					// gives LastIndexOf -1 and Substring(0, 0), so the new id is just NewName.
					TempFolderEntryVariable.Id = NewPathOfFolder + NewName;
					
					// Splits allFolders into entries left alone and entries of the same Login
					// whose Id contains OldId anywhere as a substring.
					List<FolderEntry> GoodFolderList = new List<FolderEntry>();
					System.Collections.ArrayList BadFolderList = new ArrayList();
					
					// Example: with OldId "a,b,Old", the entry "a,b,Old,Sub" goes to the changed
					// list and later becomes "a,b,New,Sub". Entries of other logins are always
					// kept unchanged.
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (! FolderEntryVariable.Id.Contains(OldId) || ! FolderEntryVariable.Login.Equals(Login))
						{
							GoodFolderList.Add(FolderEntryVariable);
						}
						else
						{
							BadFolderList.Add(FolderEntryVariable);
						}
					}
					// Changed entries get every occurrence of OldId replaced and are appended
					// after the unchanged ones, so their order in the list moves.
					for (int i = 0; i <= BadFolderList.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = (FolderEntry) BadFolderList[i];
						FolderEntryVariable.Id = FolderEntryVariable.Id.Replace(OldId, TempFolderEntryVariable.Id);
						GoodFolderList.Add(FolderEntryVariable);
					}
					// allFolders now points to a new list object. Code that still holds the old
					// list keeps seeing the old content.
					Plugin.PluginClass.PanelForm.FileInformation.allFolders = GoodFolderList;
					
					// The same split and replace is done for allFiles, so file ids that contain
					// the folder id follow the rename.
					List<FileEntry> ItemList = new List<FileEntry>();
					System.Collections.ArrayList ItemList2Change = new ArrayList();
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
					{
						Panel.FileEntry FileEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
						if (! FileEntryVariable.Id.Contains(OldId) || ! FileEntryVariable.Login.Equals(Login))
						{
							ItemList.Add(FileEntryVariable);
						}
						else
						{
							ItemList2Change.Add(FileEntryVariable);
						}
					}
					for (int i = 0; i <= ItemList2Change.Count - 1; i++)
					{
						Panel.FileEntry FileEntryVariable = (FileEntry) ItemList2Change[i];
						FileEntryVariable.Id = FileEntryVariable.Id.Replace(OldId, TempFolderEntryVariable.Id);
						ItemList.Add(FileEntryVariable);
					}
					Plugin.PluginClass.PanelForm.FileInformation.allFiles = ItemList;
					
					// The renamed folder itself is added back last, with its new Id and
					// FolderName.
					Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(TempFolderEntryVariable);
					
					// The whole structure for Login is removed and rebuilt from the updated lists
					// instead of being patched node by node.
					Plugin.PluginClass.PanelForm.FileInformation.RemoveFileStructure(Login);
					Plugin.PluginClass.PanelForm.FileInformation.CreateLocalFileSystemStructure(Login);
					
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY and RESUME store the session id and repeat the rename with the same
					// arguments.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeFolderName(Login, FolderId, NewName);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeFolderName(Login, FolderId, NewName);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass file_information_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), file_information_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass file_information_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), file_information_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// ERROR, FATAL and unknown statuses all end with false after any message.
					return false;
				}
				
			}
			catch (Exception Exeption)
			{
				// The catch uses the FileEntry resources created at the top of the method.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
		}
		
		
		/// <summary>
		/// Function to download the content of a folder.
		/// </summary>
		/// <param name="Login">The creator of the folder</param>
		/// <param name="FolderId">The identifier of the folder, whos content shall be downloaded</param>
		/// <param name="LocalPath">The local folder, in which the folder shall be downloaded</param>
		/// <param name="CopySubFolders">Flag, if subfolder contents shall be copied, too</param>
		/// <returns>True, if the download was finished without errors, false otherwise.</returns>
		public static bool DownloadFolder(string Login, string FolderId, string LocalPath, bool CopySubFolders)
		{
			//Get all id's of files and folders in this folder
			System.Collections.ArrayList FolderIdList = new ArrayList();
			// FolderList holds the FolderEntry objects in the same order as FolderIdList, so names
			// can be found again after de-duplication.
			System.Collections.ArrayList FolderList = new ArrayList();
			System.Collections.ArrayList FileIdList = new ArrayList();
			
			// Returns the direct children: FolderEntries holds child FolderData nodes and
			// FileEntries holds files.
			FolderData FolderElements = Plugin.PluginClass.PanelForm.FileInformation.GetAllEntriesInFolder(FolderId, Login);
			//Check, if the subfolders shall be taken, too
			if (CopySubFolders.Equals(true))
			{
				//Add all folders
				for (int i = 0; i <= FolderElements.FolderEntries.Count - 1; i++)
				{
					// Only direct subfolders are collected here. Deeper levels are reached through
					// the recursive call below.
					FolderData SingleFolder = FolderElements.FolderEntries[i];
					FolderIdList.Add(SingleFolder.FolderInformation.Id);
					FolderList.Add(SingleFolder.FolderInformation);
				}
				//Remove double folder ids
				FolderIdList = RemoveDoubleFolderIds(Login, FolderIdList);
				
				//Build the path of the folder and create it
				for (int i = 0; i <= FolderIdList.Count - 1; i++)
				{
					// For each subfolder id kept by RemoveDoubleFolderIds, the name is found in
					// FolderList, with the last match winning. An id not found leaves the name
					// empty, so CurrentPath is LocalPath plus a separator.
					string FolderPath = "";
					for (int j = 0; j <= FolderList.Count - 1; j++)
					{
						Panel.FolderEntry FolderEntryVariable = (FolderEntry) FolderList[j];
						if (FolderEntryVariable.Id.Equals(FolderIdList[i].ToString()))
						{
							FolderPath = FolderEntryVariable.FolderName;
						}
					}
					// The local path is the parent path, the platform separator and the folder
					// name. Example: "C:\dl" and "Docs" give "C:\dl\Docs" on Windows.
					string CurrentPath = LocalPath + System.IO.Path.DirectorySeparatorChar + FolderPath;
					// CreateDirectory does nothing if the directory already exists. The recursive
					// call then fills it with the same CopySubFolders flag, and its return value
					// is not used.
					System.IO.Directory.CreateDirectory(CurrentPath);
					//Call It self
					DownloadFolder(Login, FolderIdList[i].ToString(), CurrentPath, CopySubFolders);
				}
			}
			//Get all the files
			for (int i = 0; i <= FolderElements.FileEntries.Count - 1; i++)
			{
				// Collects the ids of the direct files. RemoveDoubleFileIds keeps one id for each
				// file name.
				Panel.FileEntry SingleFile = FolderElements.FileEntries[i];
				FileIdList.Add(SingleFile.Id);
			}
			
			//Remove double files
			FileIdList = RemoveDoubleFileIds(FileIdList);
			
			// Only asks for a download when files remain. An empty folder returns true without any
			// request.
			if (FileIdList.Count > 0)
			{
				// The result of the file download is what this call returns.
				return Panel.FileEntry.DownloadAndSaveFilesPartial(Login, FileIdList, LocalPath);
			}
			// Reached only when the folder holds no files after de-duplication.
			return true;
		}
		
		
		/// <summary>
		/// Function to remove double folder ids, which are out of active institutions
		/// </summary>
		/// <param name="Login">The login, in which the folders are saved</param>
		/// <param name="FolderIdList">The folder id list with doubles</param>
		/// <returns>List with id's of single folders whos max. "modify date" was the latest</returns>
		public static System.Collections.ArrayList RemoveDoubleFolderIds(string Login, System.Collections.ArrayList FolderIdList)
		{
			// FolderNames records the names already handled, so each name adds at most one id to
			// BackValues.
			System.Collections.ArrayList FolderNames = new System.Collections.ArrayList();
			System.Collections.ArrayList DoubleCheckedItems = new System.Collections.ArrayList();
			System.Collections.ArrayList BackValues = new System.Collections.ArrayList();
			
			for (int i = 0; i <= FolderIdList.Count - 1; i++)
			{
				// Collects every allFolders entry of Login whose Id is in the list. Input ids with
				// no such entry are dropped, and an id listed twice is collected twice.
				for (int j = 0; j <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; j++)
				{
					Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[j];
					if (FolderEntryVariable.Id.Equals(FolderIdList[i].ToString()) && FolderEntryVariable.Login.Equals(Login))
					{
						DoubleCheckedItems.Add(FolderEntryVariable);
					}
				}
			}
			
			// Goes through the collected entries in order. The first time a name is seen, the
			// method decides which id stands for it.
			for (int i = 0; i <= DoubleCheckedItems.Count - 1; i++)
			{
				Panel.FolderEntry SingleFolder = (FolderEntry) DoubleCheckedItems[i];
				// Names already decided are skipped, so later entries with a known name add
				// nothing.
				if (! FolderNames.Contains(SingleFolder.FolderName))
				{
					//Check, if there are more than one folders with the same name
					bool _DoubleFound = false;
					// Looks only at later entries to find out whether this name appears more than
					// once.
					for (int j = (i + 1); j <= DoubleCheckedItems.Count - 1; j++)
					{
						Panel.FolderEntry SingleFolder2 = (FolderEntry) DoubleCheckedItems[j];
						if (SingleFolder2.FolderName.Equals(SingleFolder.FolderName))
						{
							_DoubleFound = true;
						}
					}
					// A name that appears once keeps its own id.
					if (_DoubleFound.Equals(false))
					{
						BackValues.Add(SingleFolder.Id);
					}
					else
					{
						//Take the folder, which was modified latest.
						Panel.FolderEntry GoodFolder = null;
						// For a repeated name, all entries with that name are compared, and the
						// latest ModifiedUser.Date wins. On equal dates the earlier entry stays.
						// Example: "Docs" with id X at date 5 and id Y at date 9 gives Y.
						for (int j = 0; j <= DoubleCheckedItems.Count - 1; j++)
						{
							Panel.FolderEntry SingleFolder2 = (FolderEntry) DoubleCheckedItems[j];
							if (SingleFolder2.FolderName.Equals(SingleFolder.FolderName))
							{
								if (GoodFolder == null)
								{
									GoodFolder = SingleFolder2;
								}
								else
								{
									// A strictly greater date is needed to replace the current
									// choice.
									if (SingleFolder2.ModifiedUser.Date > GoodFolder.ModifiedUser.Date)
									{
										GoodFolder = SingleFolder2;
									}
								}
							}
						}
						// The chosen id is added in the position of the name's first occurrence.
						BackValues.Add(GoodFolder.Id);
					}
					// Marks the name as handled, whichever id was chosen.
					FolderNames.Add(SingleFolder.FolderName);
				}
			}
			
			// One id per distinct folder name, in order of first occurrence.
			return BackValues;
		}
		
		
		/// <summary>
		/// Function to remove double file ids, which are out of active institutions
		/// </summary>
		/// <param name="FileIdList">The file id list with doubles</param>
		/// <returns>List with id's of single folders whos max. "modify date" was the latest</returns>
		public static System.Collections.ArrayList RemoveDoubleFileIds(System.Collections.ArrayList FileIdList)
		{
			// FolderNames holds file names already handled. Each name adds at most one id to
			// BackValues.
			System.Collections.ArrayList FolderNames = new System.Collections.ArrayList();
			System.Collections.ArrayList BackValues = new System.Collections.ArrayList();
			
			for (int i = 0; i <= FileIdList.Count - 1; i++)
			{
				// SingleId is the id as given. SinglePath is the part after its last "/", or the
				// whole id if there is none.
				string SingleId = FileIdList[i].ToString();
				string SinglePath = FileIdList[i].ToString().Substring(FileIdList[i].ToString().LastIndexOf('/') + 1);
				
				// The file name comes from allFiles by id, with the last match winning. It stays
				// empty when the id has no entry there.
				string CurrentFileName = "";
				for (int j = 0; j <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; j++)
				{
					Panel.FileEntry FileEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFiles[j];
					if (FileEntryVariable.Id.Equals(FileIdList[i].ToString()))
					{
						CurrentFileName = FileEntryVariable.FileName;
					}
				}
				
				// Names already handled are skipped, so only the first id of each name leads to a
				// decision.
				if (! FolderNames.Contains(CurrentFileName))
				{
					// The last id in the list has no later id to compare with, so it is kept if
					// its name is new.
					if (i + 1 > FileIdList.Count - 1)
					{
						if (! FolderNames.Contains(CurrentFileName))
						{
							BackValues.Add(SingleId);
							FolderNames.Add(CurrentFileName);
						}
					}
					
					// Compares with the later ids. Every add below checks FolderNames first, so
					// the comparison with the next id already settles this name: a matching name
					// picks the id with the largest number, and a different name keeps SingleId.
					for (int j = (i + 1); j <= FileIdList.Count - 1; j++)
					{
						// Name of the later id, looked up in allFiles the same way as above.
						string CurrentFileName2 = "";
						for (int k = 0; k <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; k++)
						{
							Panel.FileEntry FileEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFiles[k];
							if (FileEntryVariable.Id.Equals(FileIdList[j].ToString()))
							{
								CurrentFileName2 = FileEntryVariable.FileName;
							}
						}
						
						// A matching name starts the numeric choice among all ids that end with
						// this file name.
						if (CurrentFileName2.Equals(CurrentFileName))
						{
							string MainPath = SinglePath.Substring(SinglePath.LastIndexOf("/") + 2);
							
							string DoubleId = "";
							int DoubleHash = - 1;
							// Scans the whole input list, not just the later ids, and keeps the id
							// whose extracted number is largest.
							for (int k = 0; k <= FileIdList.Count - 1; k++)
							{
								string UserId = FileIdList[k].ToString();
								// The id qualifies only when its text ends with the file name.
								if (UserId.EndsWith(CurrentFileName))
								{
									// Substring(start, length) with start just after the last "/"
									// and length IndexOf(",") - 1, counted from the start of the
									// id. Example: "u/ab12,cd" gives start 2 and length 5, which
									// is "ab12,".
									string Path = UserId.Substring(UserId.LastIndexOf("/") + 1, (UserId.IndexOf(",") - 1));
									string HashString = "";
									// Keeps only the digits. In the example, "ab12," becomes "12".
									for (int i2 = 0; i2 <= Path.Length - 1; i2++)
									{
										if (System.Char.IsDigit(Path[i2]).Equals(true))
										{
											HashString = HashString + Path[i2];
										}
									}
									// Convert.ToInt32 throws a FormatException when no digit was
									// found, and nothing in this method catches it.
									int HashNumber = System.Convert.ToInt32(HashString);
									// Strictly greater wins, so on equal numbers the first
									// qualifying id stays. DoubleHash starts at -1 so any parsed
									// number replaces it.
									if (HashNumber > DoubleHash)
									{
										DoubleHash = HashNumber;
										DoubleId = UserId;
									}
								}
							}
							// Records the chosen id unless this name was already handled.
							if (! FolderNames.Contains(CurrentFileName))
							{
								BackValues.Add(DoubleId);
								FolderNames.Add(CurrentFileName);
							}
						}
						else
						{
							// A different name at the first later position keeps the current id
							// for this name.
							if (! FolderNames.Contains(CurrentFileName))
							{
								BackValues.Add(SingleId);
								FolderNames.Add(CurrentFileName);
							}
						}
					}
				}
			}
			
			// One id per file name, in the order the decisions were made.
			return BackValues;
		}
		
		/// <summary>
		/// Function to delete a folder and its subfolders
		/// </summary>
		/// <param name="Login">The login of the user</param>
		/// <param name="FolderId">The folder to delete</param>
		/// <returns>True, if deleting was successful, false otherwise</returns>
		public static bool DeleteFolderAndSubfolders(string Login, string FolderId)
		{
			
			// Deletes the subfolders, then the files, then the folder itself, after role and
			// ownership checks that may stop before anything is deleted.
			Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
			
			// Same role rule as DeleteFolder: the last right starting with "client" wins. The
			// user's own space counts as "client_admin" when its login appears in
			// MemberOfInstitutionsList.
			string Role = "";
			for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
			{
				Webweaver.MemberOfInstitutionEntryClass MemberOfInstitutionEntryVariable = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
				if (MemberOfInstitutionEntryVariable.Login.Equals(Login))
				{
					System.Collections.ArrayList aux_array = null;
					// Gives full rights in the user's own space, without looking at the member
					// rights.
					if (Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
					{
						aux_array = new ArrayList();
						//user deletes personal folder
						aux_array.Add("client_admin");
					}
					else
					{
						aux_array = MemberOfInstitutionEntryVariable.MemberRights;
					}
					// Goes through all rights, so the last matching one decides the role.
					for (int j = 0; j <= aux_array.Count - 1; j++)
					{
						if (aux_array[j].ToString().StartsWith("client"))
						{
							Role = aux_array[j].ToString();
						}
					}
				}
			}
			// Only the exact role "client" is refused here. Any other value, including an empty
			// Role when Login is not in the list, continues.
			if (Role.Equals("client"))
			{
				MessageBox.Show(websweaver_resource_manager.GetString("Filestorage.NoWriteableRightForFolderDeletetion.Text"), websweaver_resource_manager.GetString("Filestorage.NoWriteableRightForFolderDeletion.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}
			
			// With "client_write", the folder being deleted must have been created by the
			// signed-in user.
			if (Role.Equals("client_write"))
			{
				//User is allowed to create new folders only in personal folder and public area
				for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
				{
					Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
					if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(Login))
					{
						// Compares the creator's login with the configured username. The message
						// inserts the folder name in place of "%1".
						if (! FolderEntryVariable.CreationUser.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
						{
							string error = websweaver_resource_manager.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Text");
							error = error.Replace("%1", FolderEntryVariable.FolderName);
							MessageBox.Show(error, websweaver_resource_manager.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
							return false;
						}
					}
				}
			}
			
			
			
			// Direct children only. Deeper levels are checked and deleted by the recursive calls.
			FolderData SingleFolder = Plugin.PluginClass.PanelForm.FileInformation.GetAllEntriesInFolder(FolderId, Login);
			
			// Ids of the direct files, used for both the ownership check and the DeleteFiles call.
			List<string> TempFileList = new List<string>();
			for (int j = 0; j <= SingleFolder.FileEntries.Count - 1; j++)
			{
				Panel.FileEntry SingleFile = SingleFolder.FileEntries[j];
				TempFileList.Add(SingleFile.Id);
			}
			
			bool SuccessfullyDeleted = true;
			// Set when a subfolder tree holds items of another user. The method then returns false
			// without a message.
			bool Error = false;
			
			// With "client_write", each direct subfolder must be the user's own, and so must
			// everything inside it, as checked by CheckForOwnFilesAndFolders.
			for (int j = 0; j <= SingleFolder.FolderEntries.Count - 1; j++)
			{
				FolderData SingleSubFolder = SingleFolder.FolderEntries[j];
				
				//Check if client has write permission in the folder that shall be deleted
				if (Role.Equals("client_write"))
				{
					//User is allowed to create new folders only in personal folder and public area
					
					if (SingleSubFolder.FolderInformation.CreationUser.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
					{
						//Check if the user is allowed to delete on all subfolders and all subfiles his personal folder
						if (CheckForOwnFilesAndFolders(SingleSubFolder).Equals(true))
						{
						}
						else
						{
							// Checking continues with the other subfolders, but the method will
							// return false below.
							Error = true;
						}
					}
					else
					{
						// A subfolder created by another user stops the whole deletion at once
						// with a named warning.
						string error = websweaver_resource_manager.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Text");
						error = error.Replace("%1", SingleSubFolder.FolderInformation.FolderName);
						MessageBox.Show(error, websweaver_resource_manager.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						Error = true;
						return false;
					}
				}
			}
			
			
			// Returns before anything has been deleted.
			if (Error.Equals(true))
			{
				return false;
			}
			
			
			//Check all files if they can be deleted for this user
			if (Role.Equals("client_write"))
			{
				//User is allowed to create new folders only in personal folder and public area
				for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count - 1; i++)
				{
					// Checks the direct files of this folder against their allFiles entries for
					// Login.
					Panel.FileEntry FileEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
					// Only files in TempFileList that belong to Login are checked.
					if (TempFileList.Contains(FileEntryVariable.Id) && FileEntryVariable.Login.Equals(Login))
					{
						// The first file created by another user stops the deletion with a warning
						// that names it.
						if (! FileEntryVariable.CreationUser.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
						{
							string error = websweaver_resource_manager.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Text");
							error = error.Replace("%1", FileEntryVariable.FileName);
							MessageBox.Show(error, websweaver_resource_manager.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
							return false;
						}
					}
				}
			}
			
			// Subfolders are deleted depth first through this same method, so each level runs its
			// own checks.
			for (int j = 0; j <= SingleFolder.FolderEntries.Count - 1; j++)
			{
				FolderData SingleSubFolder = SingleFolder.FolderEntries[j];
				// The result is stored in SuccessfullyDeleted, and the loop goes on with the next
				// subfolder whatever the outcome.
				SuccessfullyDeleted = DeleteFolderAndSubfolders(Login, SingleSubFolder.FolderInformation.Id);
			}
			
			//Delete all files
			
			if (Panel.FileEntry.DeleteFiles(TempFileList, Login).Equals(true))
			{
				// The folder itself is deleted only after all its files were removed. DeleteFolder
				// runs its own Writeable check and adjusts the quota.
				return DeleteFolder(FolderId, Login);
			}
			else
			{
				// When the file deletion fails, the folder is left in place.
				return false;
			}
		}
		
		
		/// <summary>
		/// Function to change if a folder is readable or writeable
		/// </summary>
		/// <param name="Login">The login of the folders owner</param>
		/// <param name="FolderId">The id of the folder</param>
		/// <param name="NewReadableStatus">True, if the folder shall be readable, false if not</param>
		/// <param name="NewWriteableStatus">True, if the folder shall be writeable, false otherwise</param>
		/// <returns>True, if change was successful, false otherwise</returns>
		public static bool ChangeReadableOrWriteable(string Login, string FolderId, bool NewReadableStatus, bool NewWriteableStatus)
		{
			// Sets both flags in one set_folder request. The local entry changes only on success.
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[login  ][binary]
				//[object][external]
				//[Request][set_folder]
				//[id    ][binary]
				//[readable][binary]
				//[writable][binary]
				
				string[][][] parameters = null;
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				// The set_folder group has four pairs: method, id, readable and writable.
				parameters[3] = new string[4][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "login";
				parameters[2][1][1] = Login;
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "object";
				parameters[2][2][1] = "external";
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "set_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "id";
				parameters[3][1][1] = FolderId;
				
				parameters[3][2] = new string[2];
				parameters[3][2][0] = "readable";
				// Boolean values are sent as "1" or "0".
				if (NewReadableStatus.Equals(true))
				{
					parameters[3][2][1] = "1";
				}
				else
				{
					parameters[3][2][1] = "0";
				}
				
				parameters[3][3] = new string[2];
				parameters[3][3][0] = "writable";
				// The argument name here is "writable", which differs from the Writeable field
				// name.
				if (NewWriteableStatus.Equals(true))
				{
					parameters[3][3][1] = "1";
				}
				else
				{
					parameters[3][3][1] = "0";
				}
				
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				// On success, the entry is taken out, updated and put back at the end of
				// allFolders.
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					Panel.FolderEntry TempFolderEntryVariable = null;
					// A match needs both FolderId and Login. With no match, the entry stays null
					// and the catch reports the resulting exception.
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(Login))
						{
							Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(FolderEntryVariable);
							TempFolderEntryVariable = FolderEntryVariable;
						}
					}
					
					// The local flags take the requested values rather than values read from the
					// reply.
					if (NewReadableStatus.Equals(true))
					{
						TempFolderEntryVariable.Readable = true;
					}
					else
					{
						TempFolderEntryVariable.Readable = false;
					}
					if (NewWriteableStatus.Equals(true))
					{
						TempFolderEntryVariable.Writeable = true;
					}
					else
					{
						TempFolderEntryVariable.Writeable = false;
					}
					
					// The modification stamp is set to the server date and the current user.
					System.DateTime modify_datetime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
					double sec = System.Convert.ToDouble(HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("date"));
					modify_datetime = modify_datetime.AddSeconds(sec);
					TempFolderEntryVariable.ModifiedUser.Date = modify_datetime;
					TempFolderEntryVariable.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					TempFolderEntryVariable.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					TempFolderEntryVariable.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					
					// Put back and pushed to the displayed structure, the same as the other
					// set_folder methods.
					Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(TempFolderEntryVariable);
					Plugin.PluginClass.PanelForm.FileInformation.ChangeInFileStructure(TempFolderEntryVariable, Login);
					
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY and RESUME both repeat the call with the same arguments after storing
					// the new session id.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeReadableOrWriteable(Login, FolderId, NewReadableStatus, NewWriteableStatus);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeReadableOrWriteable(Login, FolderId, NewReadableStatus, NewWriteableStatus);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// Any status other than boolean true returns false.
					return false;
				}
				
			}
			catch (Exception Exeption)
			{
				// The catch shows the generic connection-failure text from this class's resources.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
		}
		
		
		/// <summary>
		/// Function to add an upload notification login to a folder
		/// </summary>
		/// <param name="CurrentLogin">The login of the folder owner</param>
		/// <param name="FolderId">The id of the folder</param>
		/// <param name="NewNotificationLogin">The new login, the notification email shall be sent</param>
		/// <returns>True, if login was added to the send list, false otherwise</returns>
		public static bool AddFolderNotificationLogin(string CurrentLogin, string FolderId, string NewNotificationLogin)
		{
			// Adds one login to the folder's upload notification list on the server, then adds the
			// matching local entry built from the server's reply.
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[login  ][binary]
				//[object][external]
				//[Request][set_folder]
				//[id    ][binary]
				//[upload_notification_add_login][binary]
				
				string[][][] parameters = null;
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				parameters[3] = new string[3][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "login";
				parameters[2][1][1] = CurrentLogin;
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "object";
				parameters[2][2][1] = "external";
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "set_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "id";
				parameters[3][1][1] = FolderId;
				
				parameters[3][2] = new string[2];
				// The server takes the login to add through this argument of set_folder.
				parameters[3][2][0] = "upload_notification_add_login";
				parameters[3][2][1] = NewNotificationLogin;
				
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				// The reply is read below both for the modification date and for the notification
				// user data.
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					// The entry is looked up by FolderId and CurrentLogin. A missing entry leads
					// to an exception, which the catch reports.
					Panel.FolderEntry TempFolderEntryVariable = null;
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(CurrentLogin))
						{
							Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(FolderEntryVariable);
							TempFolderEntryVariable = FolderEntryVariable;
						}
					}
					// Same seconds-since-1970 conversion and stamp as in the other set_folder
					// methods.
					System.DateTime modify_datetime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
					double sec = System.Convert.ToDouble(HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("date"));
					modify_datetime = modify_datetime.AddSeconds(sec);
					TempFolderEntryVariable.ModifiedUser.Date = modify_datetime;
					TempFolderEntryVariable.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					TempFolderEntryVariable.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					TempFolderEntryVariable.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					
					//[method][new_upload_notification]
					//[login ][binary]
					//[name_hr][binary]
					//[type  ][binary]
					System.Collections.Hashtable HashtableVariable = (System.Collections.Hashtable) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("folder");
					// Built empty first. If no user in the reply matches, this empty object is
					// still added to the list.
					NotificationUser NotificationUserEntryVariable = new NotificationUser();
					
					// The path through the reply: "folder", then "upload_notification", then the
					// "users" list of hashtables. A missing level makes a cast or index throw, and
					// the catch reports it.
					System.Collections.Hashtable Hash2 = (System.Collections.Hashtable) HashtableVariable["upload_notification"];
					System.Collections.ArrayList UserList = (System.Collections.ArrayList) Hash2["users"];
					// Copies login, the "name_hr" display name and the numeric "type" of the reply
					// user whose login matches.
					for (int i = 0; i <= UserList.Count - 1; i++)
					{
						System.Collections.Hashtable Hash3 = (System.Collections.Hashtable) UserList[i];
						if (Hash3["login"].ToString().Equals(NewNotificationLogin))
						{
							NotificationUserEntryVariable.Login = NewNotificationLogin;
							NotificationUserEntryVariable.FullName =  Hash3["name_hr"].ToString();
							// Convert.ToInt32 on the text of "type". A non-numeric value throws
							// and ends in the catch.
							NotificationUserEntryVariable.Role = System.Convert.ToInt32(Hash3["type"].ToString());
						}
					}
					
					// Appended without checking whether the list already holds that login.
					TempFolderEntryVariable.UploadNotificationsList.Add(NotificationUserEntryVariable);
					// The entry goes back into allFolders and the structure under CurrentLogin.
					Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(TempFolderEntryVariable);
					Plugin.PluginClass.PanelForm.FileInformation.ChangeInFileStructure(TempFolderEntryVariable, CurrentLogin);
					
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY and RESUME repeat the request with the same arguments.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return AddFolderNotificationLogin(CurrentLogin, FolderId, NewNotificationLogin);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return AddFolderNotificationLogin(CurrentLogin, FolderId, NewNotificationLogin);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// ERROR, FATAL and unknown statuses return false.
					return false;
				}
				
			}
			catch (Exception Exeption)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
		}
		
		
		/// <summary>
		/// Function to delete an upload notification login to a folder
		/// </summary>
		/// <param name="CurrentLogin">The login of the folder owner</param>
		/// <param name="FolderId">The id of the folder</param>
		/// <param name="DeleteNotificationLogin">The login, the notification email shall be deleted</param>
		/// <returns>True, if login was deleted to the send list, false otherwise</returns>
		public static bool DeleteFolderNotificationLogin(string CurrentLogin, string FolderId, string DeleteNotificationLogin)
		{
			// Removes one login from the folder's upload notification list on the server, then
			// from the local entry.
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[login  ][binary]
				//[object][external]
				//[Request][set_folder]
				//[id    ][binary]
				//[upload_notification_delete_login][binary]
				
				string[][][] parameters = null;
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				parameters[3] = new string[3][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "login";
				parameters[2][1][1] = CurrentLogin;
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "object";
				parameters[2][2][1] = "external";
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "set_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "id";
				parameters[3][1][1] = FolderId;
				
				parameters[3][2] = new string[2];
				// The server takes the login to remove through this argument.
				parameters[3][2][0] = "upload_notification_delete_login";
				parameters[3][2][1] = DeleteNotificationLogin;
				
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					Panel.FolderEntry TempFolderEntryVariable = null;
					// The entry is found by FolderId and CurrentLogin and taken out of allFolders
					// until it is updated.
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(CurrentLogin))
						{
							Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(FolderEntryVariable);
							TempFolderEntryVariable = FolderEntryVariable;
						}
					}
					
					
					System.DateTime modify_datetime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
					double sec = System.Convert.ToDouble(HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("date"));
					modify_datetime = modify_datetime.AddSeconds(sec);
					TempFolderEntryVariable.ModifiedUser.Date = modify_datetime;
					TempFolderEntryVariable.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					TempFolderEntryVariable.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					TempFolderEntryVariable.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					
					System.Collections.Hashtable HashtableVariable = (System.Collections.Hashtable) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("folder");
					//Remove login from send list
					for (int i = 0; i <= TempFolderEntryVariable.UploadNotificationsList.Count - 1; i++)
					{
						// Local entries whose Login equals DeleteNotificationLogin are removed as
						// the loop meets them. Nothing from the reply's folder data is copied into
						// the list.
						NotificationUser NotificationUserEntryVariable = TempFolderEntryVariable.UploadNotificationsList[i];
						if (NotificationUserEntryVariable.Login.Equals(DeleteNotificationLogin))
						{
							TempFolderEntryVariable.UploadNotificationsList.Remove(NotificationUserEntryVariable);
						}
					}
					
					// Put back at the end of allFolders and sent to the displayed structure.
					Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(TempFolderEntryVariable);
					Plugin.PluginClass.PanelForm.FileInformation.ChangeInFileStructure(TempFolderEntryVariable, CurrentLogin);
					
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY and RESUME both repeat the call. ERROR and FATAL show the mapped
					// message and return false.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return DeleteFolderNotificationLogin(CurrentLogin, FolderId, DeleteNotificationLogin);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return DeleteFolderNotificationLogin(CurrentLogin, FolderId, DeleteNotificationLogin);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					return false;
				}
				
			}
			catch (Exception Exeption)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
		}
		
		
		/// <summary>
		/// Function to change the upload notification for a folder
		/// </summary>
		/// <param name="FolderId">The identifier of the folder</param>
		/// <param name="CurrentLogin">The login of the owner of the folder</param>
		/// <param name="NotificationValue">True, if own notify login for file uploads shall be activated, false otherwise</param>
		/// <returns>True, if change was made successfully, false otherwise.</returns>
		public static bool ChangeFolderNotification(string FolderId, string CurrentLogin, bool NotificationValue)
		{
			// Turns the owner's own upload notification on or off for one folder.
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[login  ][binary]
				//[object][external]
				//[Request][set_folder]
				//[id    ][binary]
				//[upload_notification_me][binary]
				
				string[][][] parameters = null;
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				parameters[3] = new string[3][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "login";
				parameters[2][1][1] = CurrentLogin;
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "object";
				parameters[2][2][1] = "external";
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "set_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "id";
				parameters[3][1][1] = FolderId;
				
				parameters[3][2] = new string[2];
				// The owner's notification switch is a separate argument from the notification
				// login list.
				parameters[3][2][0] = "upload_notification_me";
				// Sent as "1" or "0" according to NotificationValue.
				if (NotificationValue.Equals(true))
				{
					parameters[3][2][1] = "1";
				}
				else
				{
					parameters[3][2][1] = "0";
				}
				
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					Panel.FolderEntry TempFolderEntryVariable = null;
					// The entry is found by FolderId and CurrentLogin, then removed, updated and
					// added back.
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; i++)
					{
						Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];
						if (FolderEntryVariable.Id.Equals(FolderId) && FolderEntryVariable.Login.Equals(CurrentLogin))
						{
							Plugin.PluginClass.PanelForm.FileInformation.allFolders.Remove(FolderEntryVariable);
							TempFolderEntryVariable = FolderEntryVariable;
						}
					}
					
					
					System.DateTime modify_datetime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
					double sec = System.Convert.ToDouble(HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("date"));
					modify_datetime = modify_datetime.AddSeconds(sec);
					TempFolderEntryVariable.ModifiedUser.Date = modify_datetime;
					TempFolderEntryVariable.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					TempFolderEntryVariable.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					TempFolderEntryVariable.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					
					// The field stores the same 1 or 0 that was sent.
					if (NotificationValue.Equals(true))
					{
						TempFolderEntryVariable.OwnerUploadNotification = 1;
					}
					else
					{
						TempFolderEntryVariable.OwnerUploadNotification = 0;
					}
					
					// The updated entry goes back to allFolders and the structure under
					// CurrentLogin.
					Plugin.PluginClass.PanelForm.FileInformation.allFolders.Add(TempFolderEntryVariable);
					Plugin.PluginClass.PanelForm.FileInformation.ChangeInFileStructure(TempFolderEntryVariable, CurrentLogin);
					
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return true;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY and RESUME repeat the call with the same arguments.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeFolderNotification(FolderId, CurrentLogin, NotificationValue);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return ChangeFolderNotification(FolderId, CurrentLogin, NotificationValue);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					return false;
				}
				
			}
			catch (Exception Exeption)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
		}
		
		
		/// <summary>
		/// Function to create the root folder in a room module
		/// </summary>
		/// <param name="CurrentFolderId">The current folder id</param>
		/// <param name="Login">The owner of the folder</param>
		/// <param name="NewFolderName">The name of the new folder</param>
		/// <returns>An instance of FolderEntry, on success.</returns>
		public static FolderEntry CreatePanelRootFolder(string CurrentFolderId, string Login, string NewFolderName)
		{
			// Creates a folder the same way as CreateFolder but with a fixed description. It has
			// no quota pre-check and does not add the result to allFolders or the file structure.
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			// Same slash rule as CreateFolder: an id without "/" is sent as an empty folder_id.
			if (! CurrentFolderId.Contains("/"))
			{
				CurrentFolderId = "";
			}
			
			try
			{
				//syntax: [Request][set_session]
				//[session_id ][binary]
				//[Request][set_options]
				//[output ][serialized]
				//[Request][set_focus]
				//[object ][external]
				//[login  ][binary]
				//[Request][add_folder]
				//[folder_id][binary]
				//[name     ][binary]
				//[description][binary]
				
				string[][][] parameters = null;
				parameters = new string[4][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				parameters[3] = new string[4][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "object";
				parameters[2][1][1] = "external";
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "login";
				parameters[2][2][1] = Login;
				
				parameters[3][0] = new string[2];
				parameters[3][0][0] = "method";
				parameters[3][0][1] = "add_folder";
				
				parameters[3][1] = new string[2];
				parameters[3][1][0] = "folder_id";
				parameters[3][1][1] = CurrentFolderId;
				
				parameters[3][2] = new string[2];
				parameters[3][2][0] = "name";
				parameters[3][2][1] = NewFolderName;
				
				parameters[3][3] = new string[2];
				parameters[3][3][0] = "description";
				// The description is a fixed string, not a parameter of this method.
				parameters[3][3][1] = "Unterordner für Modul Tafelbilder";
				
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				// On success, an entry is built from the reply and returned. Placing it in the
				// local lists is left to the caller.
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
					//The folder has been created in the database
					//Build new Folder class
					System.Collections.Hashtable HashtableVariable = (System.Collections.Hashtable) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("folder");
					// The same fields as in CreateFolder: name, id and description from the reply,
					// size 4096, readable, writable, and an empty notification list.
					Panel.FolderEntry FolderEntryVariable = new Panel.FolderEntry();
					FolderEntryVariable.FolderName = HashtableVariable["name"].ToString();
					FolderEntryVariable.Id = HashtableVariable["id"].ToString();
					FolderEntryVariable.FolderSize = 4096;
					FolderEntryVariable.Description = HashtableVariable["description"].ToString();
					FolderEntryVariable.Readable = true;
					FolderEntryVariable.Writeable = true;
					FolderEntryVariable.OwnerUploadNotification = 0;
					FolderEntryVariable.Login = Login;
					FolderEntryVariable.UploadNotificationsList = new List<NotificationUser>();
					
					FolderEntryVariable.CreationUser = new UserEntry();
					FolderEntryVariable.CreationUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					FolderEntryVariable.CreationUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					FolderEntryVariable.CreationUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					// The server "date" in seconds is added to the 1970 start and used for both
					// the creation and the modification stamp.
					System.DateTime creation_datetime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
					double sec = System.Convert.ToDouble(HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("date"));
					creation_datetime = creation_datetime.AddSeconds(sec);
					FolderEntryVariable.CreationUser.Date = creation_datetime;
					
					FolderEntryVariable.ModifiedUser = new UserEntry();
					FolderEntryVariable.ModifiedUser.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
					FolderEntryVariable.ModifiedUser.Name = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
					FolderEntryVariable.ModifiedUser.RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					FolderEntryVariable.ModifiedUser.Date = creation_datetime;
					
					//Update Quotas
					for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.quotaList.Count - 1; i++)
					{
						// Quota refresh like CreateFolder: the entry for Login is replaced with
						// fresh values and moved to the end of quotaList.
						QuotaEntry QuotaEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.quotaList[i];
						if (QuotaEntryVariable.Login.Equals(Login))
						{
							// A failed quota lookup returns null, even though the folder exists on
							// the server.
							QuotaEntryVariable = QuotaEntry.GetActualQuotas("external", Login);
							if (QuotaEntryVariable == null)
							{
								return null;
							}
							else
							{
								Plugin.PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(i);
								Plugin.PluginClass.PanelForm.FileInformation.quotaList.Add(QuotaEntryVariable);
							}
						}
					}
					
					// The cursor is reset only on this normal success return.
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return FolderEntryVariable;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY repeats the call with the possibly emptied CurrentFolderId.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return CreatePanelRootFolder(CurrentFolderId, Login, NewFolderName);
					}
					// RESUME stores the session id and then returns null without repeating.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// Every status other than boolean true returns null.
					return null;
				}
				
			}
			catch (Exception Exeption)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(Panel.FolderEntry));
				MessageBox.Show(websweaver_resource_manager.GetString("Admin.ConnectionFailure.Text"), websweaver_resource_manager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return null;
			}
		}
		
		
		/// <summary>
		/// Function to move some folders into a target folder
		/// </summary>
		/// <param name="CurrentLogin">The login of the folder to move</param>
		/// <param name="FolderIdList">List of ids of the folders to move</param>
		/// <param name="NewFolderId">The id of the new source folder</param>
		/// <returns>List of moved folders</returns>
		public static System.Collections.ArrayList MoveFoldersDirectly(string CurrentLogin, System.Collections.ArrayList FolderIdList, string NewFolderId)
		{
			//Initialize Back Value
			System.Collections.ArrayList BackValue = new ArrayList();
			
			// Resources come from the FileEntry type. They are used for the refusal message and in
			// the catch.
			Webweaver.WebweaverResourcesClass websweaver_resources = new Webweaver.WebweaverResourcesClass(typeof(Panel.FileEntry));
			
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseVariable = null;
			
			//Check, if the user is allowed to move his folders
			string Role = "";
			// For the user's own space, Role is "client_admin" when any base right starts with
			// "client". Otherwise it stays empty.
			if (CurrentLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
			{
				// Reads UserBaseRights, a StringCollection, instead of the member rights used for
				// other logins.
				System.Collections.Specialized.StringCollection aux_array = Webweaver.MainForm.WebweaverConfiguration.UserBaseRights;
				for (int i = 0; i <= aux_array.Count - 1; i++)
				{
					if (aux_array[i].ToString().StartsWith("client"))
					{
						Role = "client_admin";
					}
				}
			}
			else
			{
				// For another space, the last right of the matching member that starts with
				// "client" becomes the role.
				for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
				{
					Webweaver.MemberOfInstitutionEntryClass MemberOfInstitutionEntryVariable = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
					if (MemberOfInstitutionEntryVariable.Login.Equals(CurrentLogin))
					{
						System.Collections.ArrayList aux_array = MemberOfInstitutionEntryVariable.MemberRights;
						for (int j = 0; j <= aux_array.Count - 1; j++)
						{
							if (aux_array[j].ToString().StartsWith("client"))
							{
								Role = aux_array[j].ToString();
							}
						}
					}
				}
			}
			// Only the exact role "client" is refused, and it gets an empty list back. An empty
			// role goes on to the request.
			if (Role.Equals("client"))
			{
				MessageBox.Show(websweaver_resources.GetString("Filestorage.NoWriteableRightForFolderDeletetion.Text"), websweaver_resources.GetString("Filestorage.NoWriteableRightForFileDeletion.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return BackValue;
			}
			
			try
			{
				
				//syntax: [Request][set_session]
				//[session_id    ][binary]
				//[Request][set_options]
				//[output        ][serialized]
				//[Request][set_focus]
				//[login         ][binary]
				//[object][external]
				//[Request][set_folder]
				//[id            ][binary]
				//[folder_id     ][binary]
				
				string[][][] parameters = null;
				// One set_folder group per folder after the three fixed groups. Example: two
				// folders give five groups, with the moves at index 3 and 4.
				parameters = new string[3 + FolderIdList.Count][][];
				parameters[0] = new string[2][];
				parameters[1] = new string[2][];
				parameters[2] = new string[3][];
				
				parameters[0][0] = new string[2];
				parameters[0][0][0] = "method";
				parameters[0][0][1] = "set_session";
				
				parameters[0][1] = new string[2];
				parameters[0][1][0] = "session_id";
				parameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				
				parameters[1][0] = new string[2];
				parameters[1][0][0] = "method";
				parameters[1][0][1] = "set_options";
				
				parameters[1][1] = new string[2];
				parameters[1][1][0] = "output";
				parameters[1][1][1] = "serialized";
				
				parameters[2][0] = new string[2];
				parameters[2][0][0] = "method";
				parameters[2][0][1] = "set_focus";
				
				parameters[2][1] = new string[2];
				parameters[2][1][0] = "login";
				parameters[2][1][1] = CurrentLogin;
				
				parameters[2][2] = new string[2];
				parameters[2][2][0] = "object";
				parameters[2][2][1] = "external";
				
				// Each move group sets the folder's parent: id is the folder to move and folder_id
				// is the target.
				for (int i = 0; i <= FolderIdList.Count - 1; i++)
				{
					parameters[3 + i] = new string[3][];
					parameters[3 + i][0] = new string[2];
					parameters[3 + i][0][0] = "method";
					parameters[3 + i][0][1] = "set_folder";
					
					parameters[3 + i][1] = new string[2];
					parameters[3 + i][1][0] = "id";
					parameters[3 + i][1][1] = FolderIdList[i].ToString();
					
					parameters[3 + i][2] = new string[2];
					parameters[3 + i][2][0] = "folder_id";
					// Every folder in the list gets the same target.
					parameters[3 + i][2][1] = NewFolderId;
				}
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				
				Webweaver.WebServiceCallerClass WebServiceCallerObject = new Webweaver.WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseVariable = new Webweaver.HandleWebWeaverWebServiceResponseClass(WebServiceCallerObject.RequestFunctionFromWebServiceResultObject(parameters));
				// On success, the reply's folder hashtables are paired in order with the requested
				// ids.
				if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals(true))
				{
					string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
					
					// Counts the processed replies. It is the index into FolderIdList, so pairing
					// depends on the replies coming back in the order of the requests.
					int i = 0;
					int NumberOfFolderReturn = HandleWebWeaverWebServiceResponseVariable.GetNumberOfOKCalledFunctions() - 3;
					// Key names read in order: "folder" on the first pass, then "folder_0",
					// "folder_1" and so on. At pass j the key read is "folder" for j = 0 and
					// "folder_" + (j - 1) after that.
					string BackIdentifier = "folder";
					
					// Loops over as many keys as the reply reports returned parameters, including
					// ones that are not folder hashtables.
					for (int j = 0; j <= HandleWebWeaverWebServiceResponseVariable.GetNumberOfReturnedParameters() - 1; j++)
					{
						try
						{
							// Only hashtable values are treated as moved folders. A missing key
							// throws inside the try, and the empty catch skips to the next key.
							if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable(BackIdentifier).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								System.Collections.Hashtable HashtableVariable = (System.Collections.Hashtable) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable(BackIdentifier);
								string NewId = HashtableVariable["id"].ToString();
								Panel.FolderEntry OldFolderEntryVariable = null;
								
								// Finds the local entry of the moved folder by its old id and
								// CurrentLogin. If none is found, null is passed to
								// MoveFolderInFileStructure.
								for (int k = 0; k <= Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count - 1; k++)
								{
									Panel.FolderEntry FolderEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.allFolders[k];
									if (FolderEntryVariable.Id.Equals(FolderIdList[i].ToString()) && FolderEntryVariable.Login.Equals(CurrentLogin))
									{
										OldFolderEntryVariable = FolderEntryVariable;
									}
								}
								
								//Remove that folder in the global and the local list and create a new one in the new destination
								FolderData MovedFolderVariable = Plugin.PluginClass.PanelForm.FileInformation.MoveFolderInFileStructure(OldFolderEntryVariable, NewId, CurrentLogin);
								
								// The list returned to the caller holds the new ids in reply
								// order.
								BackValue.Add(NewId);
								// Advances to the next requested id only after a hashtable reply
								// has been handled.
								i++;
							}
						}
						catch (System.Exception ex)
						{
						}
						// Prepares the key for the next pass. This runs whether or not the current
						// key was processed.
						BackIdentifier = "folder_" + j.ToString();
					}
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					return BackValue;
				}
				else
				{
					Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
					// RETRY and RESUME repeat the whole batch with the same list and target.
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return MoveFoldersDirectly(CurrentLogin, FolderIdList, NewFolderId);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						return MoveFoldersDirectly(CurrentLogin, FolderIdList, NewFolderId);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					if (HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string session_id = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = session_id;
						string error = (string) HandleWebWeaverWebServiceResponseVariable.GetParameterValueFromHashTable("error");
						Webweaver.WebweaverResourcesClass websweaver_resource_manager = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformation));
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(error), websweaver_resource_manager.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
					// Failure statuses return the empty list created at the start.
					return BackValue;
				}
			}
			catch (Exception Exeption)
			{
				Plugin.PluginClass.PanelForm.Cursor = Cursors.Default;
				MessageBox.Show(websweaver_resources.GetString("Admin.ConnectionFailure.Text"), websweaver_resources.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				// The catch returns a fresh empty list.
				return new System.Collections.ArrayList();
			}
			
		}
		
		
		/// <summary>
		/// Function to remove special characters from file name, that are not compatible with file system
		/// </summary>
		/// <param name="FileName">The old file name with special characters</param>
		/// <returns>The new file name without special characters</returns>
		public static string RemoveSpecialCharactersFromFolderName(string FileName)
		{
			// Each character the platform forbids in file names becomes '_'. Replace swaps
			// character for character, so the length never changes.
			char[] ForbiddenCharArray = Path.GetInvalidFileNameChars();
			for (int i = 0; i <= ForbiddenCharArray.Length - 1; i++)
			{
				FileName = FileName.Replace(ForbiddenCharArray[i], '_');
			}
			
			// The platform's invalid path characters are also replaced with '_'.
			ForbiddenCharArray = Path.GetInvalidPathChars();
			for (int i = 0; i <= ForbiddenCharArray.Length - 1; i++)
			{
				FileName = FileName.Replace(ForbiddenCharArray[i], '_');
			}
			// Any character with a code above 255 is replaced in every position where it occurs.
			// Example: "a:b€" on Windows first becomes "a_b€", then "a_b_" because '€' is 8364.
			for (int i = 0; i <= FileName.Length - 1; i++)
			{
				// The loop index stays valid because the string keeps its length.
				if (System.Convert.ToInt32(FileName[i]) > 255)
				{
					FileName = FileName.Replace(FileName[i], '_');
				}
			}
			
			// The input is returned unchanged when it contains none of these characters.
			return FileName;
		}
		
		
		/// <summary>
		/// Function to copy a folder from one source to another directly
		/// </summary>
		/// <param name="SourceFolderId">The id of the source folder</param>
		/// <param name="SourceLogin">The login of the source folder</param>
		/// <param name="DestinationId">The destination, where the folder is copied to</param>
		/// <param name="DestiantionLogin">The login of the destination, where the folder is copied to</param>
		/// <returns>True, if the copy was successful, false otherwise</returns>
		public static bool CopyFolderDirectly(string SourceFolderId, string SourceLogin, string DestinationId, string DestiantionLogin)
		{
			// Copies a folder tree from one space to another. It creates the folder, copies each
			// file through session files, refreshes the target quota, then recurses into the
			// subfolders.
			FolderData SourceFolder = null;
			
			// Direct children only. Deeper levels are handled by the recursive call at the end.
			SourceFolder = Plugin.PluginClass.PanelForm.FileInformation.GetAllEntriesInFolder(SourceFolderId, SourceLogin);
			string FolderName = "";
			
			
			//First copy all items in the current folder
			System.Collections.ArrayList CachedFileIds = new ArrayList();
			System.Collections.ArrayList CachedFileDescriptions = new ArrayList();
			System.Collections.ArrayList CachedFileData = new ArrayList();
			// Id, description and data are cached in three lists with the same index, so file i
			// keeps its own description and bytes.
			for (int i = 0; i <= SourceFolder.FileEntries.Count - 1; i++)
			{
				Panel.FileEntry SingleFile = SourceFolder.FileEntries[i];
				CachedFileIds.Add(SingleFile.Id);
				CachedFileDescriptions.Add(SingleFile.Description);
				CachedFileData.Add(SingleFile.Data);
			}
			
			
			//Check, if root folder
			
			if (SourceFolder.FolderInformation.FolderName.Equals(""))
			{
				// When the source FolderName is empty, a display name is used: the current user's
				// real name for the own space, or the member's FullName for another space.
				if (SourceLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
				{
					FolderName = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
				}
				else
				{
					// The last matching member decides the name. With no match, FolderName stays
					// empty.
					for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
					{
						Webweaver.MemberOfInstitutionEntryClass MemberOfInstitutionEntryVariable = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
						if (MemberOfInstitutionEntryVariable.Login.Equals(SourceLogin))
						{
							FolderName = MemberOfInstitutionEntryVariable.FullName;
						}
					}
				}
			}
			else
			{
				// Otherwise the source folder's own name is reused.
				FolderName = SourceFolder.FolderInformation.FolderName;
			}
			
			// CreateFolder runs its quota check, adds the new entry to the local lists and may
			// show messages. A null result stops the copy before any file is handled.
			Panel.FolderEntry NewFolder = Panel.FolderEntry.CreateFolder(DestinationId, DestiantionLogin, FolderName, SourceFolder.FolderInformation.Description);
			if (NewFolder == null)
			{
				return false;
			}
			
			// Keeps every exported session id so that all of them can be passed to
			// DeleteSessionFiles when a step fails.
			System.Collections.ArrayList ExportedSessionIds = new ArrayList();
			long CopiedSize = 0;
			//Copy all files to a local directory
			for (int i = 0; i <= CachedFileIds.Count - 1; i++)
			{
				// Set on every pass. Called methods such as CreateFolder reset it when they
				// finish.
				Plugin.PluginClass.PanelForm.Cursor = Cursors.WaitCursor;
				// The file is first exported to a session file from the source space. An empty id
				// means the export failed.
				string NewSessionId = Panel.FileEntry.ExportFileToSessionFiles(CachedFileIds[i].ToString(), SourceLogin);
				ExportedSessionIds.Add(NewSessionId);
				// Only a non-empty session id goes on to the import.
				if (NewSessionId.Equals("") == false)
				{
					byte[] FileContent = (byte[]) CachedFileData[i];
					// Imports into the new folder with the cached description and data. A null
					// result counts as failure.
					Panel.FileEntry FileObject = Panel.FileEntry.ImportSessionFileToFilestorage(NewSessionId, NewFolder.Id, CachedFileDescriptions[i].ToString(), FileContent, DestiantionLogin);
					if (FileObject != null)
					{
						// Each copied file is added to allFiles and to the structure under the
						// destination login.
						Plugin.PluginClass.PanelForm.FileInformation.allFiles.Add(FileObject);
						Plugin.PluginClass.PanelForm.FileInformation.InsertIntoFileStructure(FileObject, DestiantionLogin);
						CopiedSize = CopiedSize + FileObject.FileSize;
					}
					else
					{
						// On a failed import, the session files exported so far are deleted and
						// false is returned. The new folder and the files already copied stay.
						Panel.FileEntry.DeleteSessionFiles(ExportedSessionIds);
						return false;
					}
				}
				else
				{
					// The same cleanup when the export returns an empty id.
					Panel.FileEntry.DeleteSessionFiles(ExportedSessionIds);
					return false;
				}
			}
			//Update quota list
			for (int i = 0; i <= Plugin.PluginClass.PanelForm.FileInformation.quotaList.Count - 1; i++)
			{
				// The destination quota entry is replaced with fresh values and moved to the end
				// of quotaList.
				QuotaEntry QuotaEntryVariable = Plugin.PluginClass.PanelForm.FileInformation.quotaList[i];
				if (QuotaEntryVariable.Login.Equals(DestiantionLogin))
				{
					// A null quota result ends the copy with false before the subfolders are
					// copied.
					QuotaEntryVariable = QuotaEntry.GetActualQuotas("external", DestiantionLogin);
					if (QuotaEntryVariable == null)
					{
						return false;
					}
					else
					{
						Plugin.PluginClass.PanelForm.FileInformation.quotaList.RemoveAt(i);
						Plugin.PluginClass.PanelForm.FileInformation.quotaList.Add(QuotaEntryVariable);
					}
				}
			}
			
			
			// Each subfolder is copied into the new folder through this same method, so the tree
			// is rebuilt level by level.
			for (int i = 0; i <= SourceFolder.FolderEntries.Count - 1; i++)
			{
				FolderData SingleFolder = SourceFolder.FolderEntries[i];
				// The first failing subfolder stops the loop, and this level's session files are
				// deleted.
				if (CopyFolderDirectly(SingleFolder.FolderInformation.Id, SourceLogin, NewFolder.Id, DestiantionLogin).Equals(false))
				{
					Panel.FileEntry.DeleteSessionFiles(ExportedSessionIds);
					return false;
				}
			}
			// Reached only when all files and subfolders were copied.
			return true;
		}
		
		
		/// <summary>
		/// Function to check, if all files and folders belong to the current user or not
		/// </summary>
		/// <param name="SingleFolder">The folder to check</param>
		/// <returns>True, if all files and folders belong to the current user, false otherwise.</returns>
		public static bool CheckForOwnFilesAndFolders(FolderData SingleFolder)
		{
			
			// Direct files first: any file whose creator login differs from the configured
			// username returns false at once.
			for (int i = 0; i <= SingleFolder.FileEntries.Count - 1; i++)
			{
				Panel.FileEntry FileEntryVariable = SingleFolder.FileEntries[i];
				if (! FileEntryVariable.CreationUser.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
				{
					return false;
				}
			}
			
			// Then each direct subfolder, both its own creator and its whole content, depth first.
			for (int i = 0; i <= SingleFolder.FolderEntries.Count - 1; i++)
			{
				FolderData FolderEntryVariable = SingleFolder.FolderEntries[i];
				// A subfolder created by another user returns false before its content is
				// examined.
				if (! FolderEntryVariable.FolderInformation.CreationUser.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
				{
					return false;
				}
				// The recursive check covers files and folders at every deeper level.
				if (CheckForOwnFilesAndFolders(FolderEntryVariable).Equals(false))
				{
					return false;
				}
			}
			// True when nothing in the tree belongs to another user. An empty folder also gives
			// true.
			return true;
		}
	}
}
