using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using Webweaver;
using System.Windows.Forms;
using Plugin;

namespace Filestorage
{
    /// <summary> 
    /// This class stores all informations about a PDF folder and has the functionality to change its inner data. 
    /// </summary>
    public class FolderEntryClass
    {
         /// <summary>
         /// This string stores the folder id/name of the object
         /// </summary>
         public string FolderName="";
         /// <summary>
         /// This lon stores the size of the folder in the moment.
         /// </summary>
         public long FolderSize;
         /// <summary>
         /// This string stores the description of the folder.
         /// </summary>
         public string Description = "";
         /// <summary>
         /// This string stores the full path of the folder(the combination of its path and name).
         /// </summary>
         public string FullPath="";
         /// <summary>
         /// This string stores the rights the user has for this folder.
         /// </summary>
         public string Rights="";
         /// <summary>
         /// This string stores the id of the folder.
         /// </summary>
         public string Id="";
         /// <summary>
         /// This field stores the user that has done the last modification with this folder.
         /// </summary>
         public UserEntryClass ModifiedUser;
         /// <summary>
         /// This field stores the user that has created this folder at first.
         /// </summary>
         public UserEntryClass CreationUser;
         /// <summary>
         /// This field stores a list of user that should be notificated at every actualization of this folder.
         /// </summary>
         public ArrayList UploadNotificationsList;
         /// <summary>
         /// This field is 1 if the owner of the folder is notificated at every actualization of this folder.
         /// </summary>
         public int OwnerUploadNotification;
         /// <summary>
         /// This field is 1 if the user can write this folder.
         /// </summary>
         public int Writeable;
         /// <summary>
         /// This field is 1 if the user can read this folder.
         /// </summary>
         public int Readable; 
         /// <summary>
         /// This field stores the login name of the owner of the folder.
         /// </summary>
         public string Login;

         /// <summary>
         /// Creates a new folder with informations like name and description and afterwards creates an instance of this class. 
         /// This function is only available if the user has write rights in the parent folder. 
         /// The function checks also if the user has enough quota avaiable to create this new folder. 
         /// </summary>
         /// <param name="CurrentFolderId">The id of the parent folder. The new folder will be a subfolder of this folder.</param>
         /// <param name="Login">The login name where this folder should be created.</param>
         /// <param name="NewFolderName">The new name of the folder.</param>
         /// <param name="Description">The description of the new folder.</param>
         /// <returns>Returns null, if there were any errors. If this function is successful, an instance of this class will be returned. </returns>
         public static FolderEntryClass CreateFolder(string CurrentFolderId, string Login, string NewFolderName, string Description)
         {
             //Check if there is enough space for this folder (4096 bytes per folder because of index files)
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             for (int ll = 0; ll <= PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; ll++)
             {
                 QuotaEntryClass SingleQuotaEntry = (QuotaEntryClass)PluginClass.FileStorageForm.FileInformation.QuotaList[ll];
                 if (SingleQuotaEntry.Login.Equals(Login))
                 {
                     // Each folder is charged 4096 bytes against the quota. With UsedQuota
                     // 1,000,000 and MaxQuota 1,002,000 the check fails (1,004,096 > 1,002,000),
                     // and no request is sent. A login with no quota entry is not checked at all.
                     if (SingleQuotaEntry.UsedQuota + 4096 > SingleQuotaEntry.MaxQuota)
                     {
                         WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
                         MessageBox.Show(ResourcesClass.GetString("Filestorage.NotEnoughSpaceAvaiableForFolderCreation.Text"), ResourcesClass.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                         return null;
                     }
                 }
             }
             // A parent id without "/" is sent as an empty folder_id, which creates the folder at
             // the root of the login. For example, "abc" becomes "", while "abc/def" is sent
             // unchanged.
             if (CurrentFolderId.Contains("/").Equals(false)) //the new folder will be a root folder, so there is no parent folder elsewise = ""
             {
                 CurrentFolderId = "";
             }

             try
             {
                 string[][][] Array = null;
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"}, new string[]{"object","files"}, new string[]{"login", Login}}, 
                     new string[][]{new string[]{"method","add_folder"}, new string[]{"folder_id",CurrentFolderId}, 
                     new string[]{"name",NewFolderName},new string[]{"description", Description}}};

                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 // On success "result" holds a boolean true. Otherwise it holds a status string
                 // such as "RETRY", "RESUME", "ERROR" or "FATAL", which the else branch tests.
                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                     MainForm.WebweaverConfiguration.SessionId = SessionId;

                     Hashtable HashTable = (Hashtable)ResponseClass.GetParameterValueFromHashTable("folder");
                     FolderEntryClass SingleFolder = new FolderEntryClass();
                     SingleFolder.FolderName = HashTable["name"].ToString();
                     SingleFolder.Id = HashTable["id"].ToString();
                     // Matches the 4096 bytes reserved by the quota check above.
                     SingleFolder.FolderSize = 4096; //folder index files have a size of 4096 bytes
                     SingleFolder.Description = HashTable["description"].ToString();
                     SingleFolder.Readable = 1;
                     SingleFolder.Writeable = 1;

                     SingleFolder.OwnerUploadNotification = 0;
                     SingleFolder.Login = Login;
                     SingleFolder.UploadNotificationsList = new ArrayList();

                     SingleFolder.CreationUser = new UserEntryClass();
                     SingleFolder.CreationUser.Login = MainForm.WebweaverConfiguration.Username;
                     SingleFolder.CreationUser.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                     SingleFolder.CreationUser.RoleId = MainForm.WebweaverConfiguration.UserRoleId;
                     // Dates from the service are seconds since 1.1.1970 00:00. For example, 86400
                     // becomes 2.1.1970 00:00.
                     DateTime DateValue = new DateTime(1970, 1, 1, 0, 0, 0, 0); // this value is the 1.1.1970, 00:00
                     double TotalSeconds = Convert.ToDouble(ResponseClass.GetParameterValueFromHashTable("date"));
                     DateValue = DateValue.AddSeconds(TotalSeconds);
                     SingleFolder.CreationUser.Date = DateValue;

                     SingleFolder.ModifiedUser = new UserEntryClass();
                     SingleFolder.ModifiedUser.Login = MainForm.WebweaverConfiguration.Username;
                     SingleFolder.ModifiedUser.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                     SingleFolder.ModifiedUser.RoleId = MainForm.WebweaverConfiguration.UserRoleId;
                     SingleFolder.ModifiedUser.Date = DateValue;

                     // The folder is added to the flat list before it is inserted into the tree,
                     // so both views hold the same instance.
                     PluginClass.FileStorageForm.FileInformation.AllFolders.Add(SingleFolder);
                     PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(SingleFolder, Login);

                     for (int lll = 0; lll <= PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; lll++)
                     {
                         QuotaEntryClass SingleQuotaEntry = (QuotaEntryClass)PluginClass.FileStorageForm.FileInformation.QuotaList[lll];
                         if (SingleQuotaEntry.Login.Equals(Login))
                         {
                             // The quota entry is replaced with fresh values from the service
                             // rather than adjusted locally. If that request fails, null is
                             // returned even though the folder already exists on the server and in
                             // the local lists.
                             SingleQuotaEntry = QuotaEntryClass.GetActualQuotas(Login);
                             if (SingleQuotaEntry == null)
                             {
                                 return null;
                             }
                             // The entry is removed at its index and appended at the end. Later
                             // entries shift down by one and the list order changes.
                             PluginClass.FileStorageForm.FileInformation.QuotaList.RemoveAt(lll);
                             PluginClass.FileStorageForm.FileInformation.QuotaList.Add(SingleQuotaEntry);
                         }
                     }

                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return SingleFolder;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         // Retries with the session id returned by the service. The retry is
                         // issued again for every further RETRY answer.
                         return FolderEntryClass.CreateFolder(CurrentFolderId, Login, NewFolderName, Description);
                     }
                     // In this method RESUME only stores the new session and ends with null. It is
                     // not retried.
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClass.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClass.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return null;
                 }
             }
             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return null;
             }
         }

         /// <summary>
         /// Deletes a folder and generates a new instance of the current user informations (avaiable quota, ...) eliminating the old information.
         /// This function is only avaiable if the user has write rights in the parent folder.
         /// This function also deletes all files in this folder on the server.
         /// Any references from or two this instance are not longer valid after calling this function. They must be re-requested with the PDFFolderListClass.
         /// If this function return "true", the folder was deleted.
         /// </summary>
         /// <param name="FolderId">The id of the folder that should be deleted.</param>
         /// <param name="Login">The login name of the owner of the folder.</param>
         /// <returns></returns>
         public static bool DeleteFolder(string FolderId, string Login)
         {
             // The resource lookup is created up front so that both the rights message and the
             // catch block can use it.
             WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));

             //First check if all of the files and folders are one's own
             //Check for my own rights of this folder to get all files and subfolders out
             for (int l = 0; l <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; l++)
             {
                 FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[l];
                 // The rights check runs only when the folder is marked not writeable. Writeable
                 // folders of this login go straight to the delete request.
                 if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(Login) && SingleFolder.Writeable.Equals(0))
                 {
                     //Here this folder is not writeable.

                     string InstitutionRights = "";
                     for (int r = 0; r <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; r++)
                     {
                         MemberOfInstitutionEntryClass SingleMemberOfInstitution;
                         SingleMemberOfInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[r];
                         if (SingleMemberOfInstitution.Login.Equals(Login))
                         {
                             //Now I have my member of institution entry. Check for rights.
                             ArrayList RightsList = null;
                             // For the user's own login the base rights apply. For a member login
                             // the member rights apply.
                             if (Login.Equals(MainForm.WebweaverConfiguration.Username))
                             {
                                 RightsList = SingleMemberOfInstitution.BaseRights;
                             }
                             else
                             {
                                 RightsList = SingleMemberOfInstitution.MemberRights;
                             }

                             for (int rr = 0; rr <= RightsList.Count - 1; rr++)
                             {
                                 // The last rights entry starting with "files" wins if several
                                 // exist.
                                 if (RightsList[rr].ToString().StartsWith("files").Equals(true))
                                 {
                                     InstitutionRights = RightsList[rr].ToString();
                                 }
                             }
                         }
                     }

                     // For a non-writeable folder, only a "files" right string containing "admin"
                     // allows the deletion.
                     if (InstitutionRights.Contains("admin").Equals(false))
                     {
                         MessageBox.Show(ResourcesClass.GetString("Filestorage.NoWriteableRightForFolderDeletetion.Text"), ResourcesClass.GetString("Filestorage.NoWriteableRightForFolderDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                         return false;
                     }
                 }
             }
             try
             {
                 string[][][] Array = null;
                 // Every request has the same order: set the session, request serialized output,
                 // set the focus to the files of the login, then the actual call.
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"}, new string[]{"object","files"}, new string[]{"login", Login}}, 
                     new string[][]{new string[]{"method","delete_folder"}, new string[]{"id",FolderId}}};

                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 HandleWebWeaverWebServiceResponseClass ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                     MainForm.WebweaverConfiguration.SessionId = SessionId;

                     //Here I have to refresh the file storage and the quota.

                     for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
                     {
                         FolderEntryClass OneFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[i];
                         if (OneFolder.Id.Equals(FolderId))
                         {
                             PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(OneFolder);
                         }
                     }

                     // The folder is removed from both the flat list and the tree, so later
                     // lookups by this id find nothing.
                     PluginClass.FileStorageForm.FileInformation.RemoveFolderFromFileStructure(FolderId, Login);

                     for (int lll = 0; lll <= PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; lll++)
                     {
                         QuotaEntryClass SingleQuotaEntry = (QuotaEntryClass)PluginClass.FileStorageForm.FileInformation.QuotaList[lll];
                         if (SingleQuotaEntry.Login.Equals(Login))
                         {
                             PluginClass.FileStorageForm.FileInformation.QuotaList.RemoveAt(lll);
                             // Unlike CreateFolder, the quota is adjusted locally by the 4096
                             // bytes of one folder index. Sizes of any deleted files are not
                             // subtracted here.
                             SingleQuotaEntry.UsedQuota = SingleQuotaEntry.UsedQuota - 4096;
                             SingleQuotaEntry.FreeQuota = SingleQuotaEntry.FreeQuota + 4096;
                             PluginClass.FileStorageForm.FileInformation.QuotaList.Add(SingleQuotaEntry);
                             break;
                         }
                     }
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return true;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     // In this method RETRY and RESUME only store the new session and return
                     // false. The deletion is not retried.
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return false;
                 }

             }
             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
         }

         /// <summary>
         /// Changes the description of a folder. 
         /// This function is only avaiable if the user has write rights in the parent folder.
         /// </summary>
         /// <param name="Login">The login name of the folder.</param>
         /// <param name="FolderId">The id of the folder which values should be changed.</param>
         /// <param name="NewDescription">The new description of the folder.</param>
         /// <returns></returns>
         public static bool ChangeFolderDescription(string Login, string FolderId, string NewDescription)
         {
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             try
             {
                 string[][][] Array = null;
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"},new string[]{"login",Login}, 
                     new string[]{"object","files"}}, new string[][]{new string[]{"method","set_folder"}, 
                     new string[]{"id",FolderId},new string[]{"description", NewDescription}}};
                 // An empty description is sent as the single character 160 (non-breaking space),
                 // so the request never carries an empty value. The local folder still stores the
                 // empty string.
                 if (NewDescription.Equals(string.Empty))
                 {
                     Array[3][2][1] = (Char)160 + "";
                 }
                 
                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");

                     FolderEntryClass ChangedFolder = null;
                     for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
                     {
                         FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[i];
                         if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(Login))
                         {
                             // The folder is taken out and re-added at the end of AllFolders after
                             // editing. Its position in the list changes, but the instance stays
                             // the same.
                             PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(SingleFolder);
                             ChangedFolder = SingleFolder;
                         }
                     }

                     //Now ChangedFolder has the same List Entries as SingleFolder. So the new description can be inserted.
                     ChangedFolder.Description = NewDescription;
                     DateTime DateValue = new DateTime(1970, 1, 1, 0, 0, 0, 0); // this value is the 1.1.1970, 00:00
                     double TotalSeconds = Convert.ToDouble(ResponseClass.GetParameterValueFromHashTable("date"));
                     DateValue = DateValue.AddSeconds(TotalSeconds);
                     // ModifiedUser is edited in place, so it must be non-null. CreateFolder
                     // always sets it.
                     ChangedFolder.ModifiedUser.Date = DateValue;
                     ChangedFolder.ModifiedUser.Login = MainForm.WebweaverConfiguration.Username;
                     ChangedFolder.ModifiedUser.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                     ChangedFolder.ModifiedUser.RoleId = MainForm.WebweaverConfiguration.UserRoleId;
                     PluginClass.FileStorageForm.FileInformation.AllFolders.Add(ChangedFolder);

                     // The tree entry is updated in place. The id does not change here, unlike in
                     // a rename.
                     PluginClass.FileStorageForm.FileInformation.ChangeFolderInFileStructure(ChangedFolder, Login);
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return true;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return ChangeFolderDescription(Login, FolderId, NewDescription);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return ChangeFolderDescription(Login, FolderId, NewDescription);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return false;
                 }
             }

             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
         }

         /// <summary>
         /// Changes the name of a folder.
         /// This function is only avaiable if the user has write and readable rights in the parent folder.
         /// </summary>
         /// <param name="Login">The login name of the folder.</param>
         /// <param name="FolderId">The id of the folder to change.</param>
         /// <param name="NewName">The new folder name.</param>
         /// <returns></returns>
         public static bool ChangeFolderName(string Login, string FolderId, string NewName)
         {
             WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FileEntryClass));
             //I have to check if there are any readable rights for this folder at first
             for (int l = 0; l <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; l++)
             {
                 FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[l];
                 if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(Login))
                 {
                     // With only the plain "files" right in the selected login, renaming is
                     // refused before any request is sent.
                     if (MainForm.MemberRightsInSelectedFolderLogin.Equals("files"))
                     {
                         MessageBox.Show(ResourcesClass.GetString("Filestorage.NoReadableRightForFoldersRenamingAvaiable.Text"), ResourcesClass.GetString("Filestorage.NoReadableRightForFoldersRenamingAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                         return false;
                     }
                     // A folder marked not writeable is also refused, with the same message.
                     if (SingleFolder.Writeable.Equals(0))
                     {
                         MessageBox.Show(ResourcesClass.GetString("Filestorage.NoReadableRightForFoldersRenamingAvaiable.Text"), ResourcesClass.GetString("Filestorage.NoReadableRightForFoldersRenamingAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                         return false;
                     }
                 }
             }
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             try
             {
                 string[][][] Array = null;
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"},new string[]{"login",Login}, 
                     new string[]{"object","files"}}, new string[][]{new string[]{"method","set_folder"}, 
                     new string[]{"id",FolderId},new string[]{"name", NewName}}};

                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));
                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");

                     FolderEntryClass ChangedFolder = null;
                     // Keeps the old id after ChangedFolder.Id is overwritten, for matching
                     // descendants and files.
                     string FormerFolderId = "";
                     for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
                     {
                         FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[i];
                         if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(Login))
                         {
                             PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(SingleFolder);
                             ChangedFolder = SingleFolder;
                             FormerFolderId = SingleFolder.Id;
                         }
                     }

                     //First, I have to remove all entries that are in this folder before I can change the file structure.
                     PluginClass.FileStorageForm.FileInformation.RemoveFolderFromFileStructure(ChangedFolder.Id, Login);

                     ChangedFolder.FolderName = NewName;
                     // The new id keeps everything up to and including the last comma of the old
                     // id and appends the new name. For example, "user,Docs,Old" renamed to "New"
                     // becomes "user,Docs,New". An id without a comma becomes just the new name,
                     // because LastIndexOf returns -1 and the kept prefix is empty.
                     string OldIdofChangedFolder = ChangedFolder.Id.Substring(0, ChangedFolder.Id.LastIndexOf(',') + 1);
                     ChangedFolder.Id = OldIdofChangedFolder + NewName;

                     ArrayList AllFoldersList = new ArrayList();
                     ArrayList AllSubFoldersList = new ArrayList();
                     for (int j = 0; j <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; j++)
                     {
                         FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[j];
                         // Descendants are found by a substring test on the old id, not by a
                         // prefix test. Any folder of this login whose id contains the old id
                         // anywhere is treated as a descendant and rewritten below.
                         if (SingleFolder.Id.Contains(FormerFolderId).Equals(false) || SingleFolder.Login.Equals(Login).Equals(false))
                         {
                             AllFoldersList.Add(SingleFolder);
                         }
                         else
                         {
                             AllSubFoldersList.Add(SingleFolder);
                         }
                     }

                     //Now I have to care about all changed sub folders
                     for (int ss = 0; ss <= AllSubFoldersList.Count - 1; ss++)
                     {
                         FolderEntryClass SingleDecendant = (FolderEntryClass)AllSubFoldersList[ss];
                         // Replace rewrites every occurrence of the old id inside the descendant
                         // id. For example, "user,Docs,Old,Sub" becomes "user,Docs,New,Sub".
                         SingleDecendant.Id = SingleDecendant.Id.Replace(FormerFolderId, ChangedFolder.Id);
                         AllFoldersList.Add(SingleDecendant);
                     }

                     // AllFolders is replaced by a new list: first the untouched folders, then the
                     // rewritten descendants. The renamed folder itself is appended afterwards.
                     PluginClass.FileStorageForm.FileInformation.AllFolders = AllFoldersList;

                     //Change all files in the InternalFilesList
                     ArrayList RemainingFilesAL = new ArrayList();
                     ArrayList ChangedFilesIDsAL = new ArrayList();
                     for (int fj = 0; fj <= PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; fj++)
                     {
                         FileEntryClass SingleFile = (FileEntryClass)PluginClass.FileStorageForm.FileInformation.AllFiles[fj];
                         // Files use the same substring rule as folders. A file of another login
                         // keeps its id even if it contains the old folder id.
                         if (SingleFile.Id.Contains(FormerFolderId).Equals(false) || SingleFile.Login.Equals(Login).Equals(false))
                         {
                             RemainingFilesAL.Add(SingleFile);
                         }
                         else
                         {
                             ChangedFilesIDsAL.Add(SingleFile);
                         }
                     }

                     for (int as1 = 0; as1 <= ChangedFilesIDsAL.Count - 1; as1++)
                     {
                         FileEntryClass SingleFile = (FileEntryClass)ChangedFilesIDsAL[as1];
                         SingleFile.Id = SingleFile.Id.Replace(FormerFolderId, ChangedFolder.Id);
                         RemainingFilesAL.Add(SingleFile);
                     }

                     // AllFiles is replaced in the same way as AllFolders: untouched files first,
                     // then the rewritten ones.
                     PluginClass.FileStorageForm.FileInformation.AllFiles = RemainingFilesAL;


                     PluginClass.FileStorageForm.FileInformation.AllFolders.Add(ChangedFolder);
                     // The whole tree of this login is rebuilt from AllFolders and AllFiles, so
                     // both lists must hold the new ids before this call.
                     PluginClass.FileStorageForm.FileInformation.RemoveFileStructure(Login);
                     PluginClass.FileStorageForm.FileInformation.CreateLocalFileSystemStructure(Login);

                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return true;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return ChangeFolderName(Login, FolderId, NewName);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return ChangeFolderName(Login, FolderId, NewName);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return false;
                 }
             }

             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
         }


         /// <summary>
         /// This function downloads all files in a folder, including all files in all subfolders.
         /// It simulates a folder structure and it RECURSIVE!
         /// The parameter LocalPath is only the parent folder of the different downloaded files. The subfolders will be created round about.
         /// </summary>
         /// <param name="Login">The login name of the folder.</param>
         /// <param name="FolderId">The id of the folder to change.</param>
         /// <param name="LocalPath">The local path to the folder where the files and sub folders should be stored.</param>
         /// <param name="CopySubFolders">Sets, if the subfolders should also be copied.</param>
         /// <returns></returns>
         public static bool DownloadFolder(string Login, string FolderId, string LocalPath, bool CopySubFolders)
         {
             // SubFolders holds ids only. SubFoldersInformation holds the entries used to look up
             // each id's display name.
             ArrayList SubFolders = new ArrayList();
             ArrayList SubFoldersInformation = new ArrayList();
             ArrayList SubFiles = new ArrayList();

             //Get all subfolders and all subfiles.
             FolderClass QueriedFolder = PluginClass.FileStorageForm.FileInformation.GetAllEntriesInFolder(FolderId, Login);
             bool SubFoldersDownloaded = true;

             // With CopySubFolders false, only the files directly in this folder are downloaded.
             if (CopySubFolders.Equals(true))
             {
                 for (int j = 0; j <= QueriedFolder.FolderEntries.Count - 1; j++)
                 {
                     FolderClass OneFolder = (FolderClass)QueriedFolder.FolderEntries[j];
                     SubFolders.Add(OneFolder.FolderInformation.Id);
                     SubFoldersInformation.Add(OneFolder.FolderInformation);
                 }

                 //Remove double subfolders that would lead to errors!
                 SubFolders = RemoveDoubleFolderIds(Login, SubFolders);

                 //Call this function for all subfolders
                 for (int i = 0; i <= SubFolders.Count - 1; i++)
                 {
                     string FolderName = "";
                     for (int k = 0; k <= SubFoldersInformation.Count - 1; k++)
                     {
                         FolderEntryClass OneFolder = (FolderEntryClass)SubFoldersInformation[k];
                         if (OneFolder.Id.Equals(SubFolders[i].ToString()))
                         {
                             FolderName = OneFolder.FolderName;
                         }
                     }

                     string NewLocalPath = LocalPath + Path.DirectorySeparatorChar + FolderName;
                     // Subfolders whose name would leave LocalPath, for example "..", are skipped
                     // and not downloaded. An empty folder name gives LocalPath itself, which
                     // passes the check, so that subfolder's files land in the parent directory.
                     if (IsPathInsideFolder(LocalPath, NewLocalPath).Equals(false))
                     {
                         continue;
                     }
                     // CreateDirectory does nothing if the directory already exists, so repeated
                     // downloads into the same path do not fail here.
                     Directory.CreateDirectory(NewLocalPath);

                     //Call this function recursive to download all subfolders
                     if (DownloadFolder(Login, SubFolders[i].ToString(), NewLocalPath, CopySubFolders).Equals(false))
                     {
                         SubFoldersDownloaded = false;
                     }
                 }
             }

             //Download all subfiles of this folder
             for (int jj = 0; jj <= QueriedFolder.FileEntries.Count - 1; jj++)
             {
                 FileEntryClass OneFile = (FileEntryClass)QueriedFolder.FileEntries[jj];
                 SubFiles.Add(OneFile.Id);
             }

             // Ids are filtered to one per file name before downloading, so each name is written
             // once into LocalPath.
             SubFiles = RemoveDoubleFileIds(SubFiles);
             if (SubFiles == null)
             {
                 return false;
             }
             

             if (SubFiles.Count > 0)
             {
                 // The result combines this folder's own file download with the results of the
                 // recursive subfolder downloads above.
                 return FileEntryClass.DownloadAndSaveFilesPartial(Login, SubFiles, LocalPath) && SubFoldersDownloaded;
             }
             else
             {
                 return SubFoldersDownloaded;
             }
         }

         /// <summary>
         /// Checks whether a local path lies within the given parent folder (or is the parent folder itself).
         /// </summary>
         /// <param name="BasePath">The parent folder.</param>
         /// <param name="CandidatePath">The path to check.</param>
         /// <returns>True if the path stays within the parent folder.</returns>
         private static bool IsPathInsideFolder(string BasePath, string CandidatePath)
         {
             // A separator is appended to both paths before comparing. Without it, "C:\out" would
             // count as a prefix of "C:\output". With it, "C:\out\" is not a prefix of
             // "C:\output\". GetFullPath resolves "..", so a name of ".." gives a candidate
             // outside the base, and the comparison returns false.
             string FullBase = Path.GetFullPath(BasePath + Path.DirectorySeparatorChar);
             string FullCandidate = Path.GetFullPath(CandidatePath + Path.DirectorySeparatorChar);
             // The comparison ignores case because Windows paths are case-insensitive. The base
             // path itself also counts as inside.
             return FullCandidate.StartsWith(FullBase, StringComparison.OrdinalIgnoreCase);
         }

         /// <summary>
         /// This function scans trough a given list of folder ids and searches for dupliacte folder names. If there are double folder names,
         /// then the return value of the function is the folder id of the youngest folder. Dependet on the method parameter from the GetFolderList
         /// sevice call, this function is not necessary due to the fact that you always get the youngest folders.
         /// </summary>
         /// <param name="Login">The Login of the file storage.</param>
         /// <param name="FolderIdList">A List of Foldert Ids, as an result of the DownloadFiles function</param>
         /// <returns>The correct list.</returns>
         public static ArrayList RemoveDoubleFolderIds(string Login, ArrayList FolderIdList)
         {
             // Each name is handled once. Later entries with an already handled name are skipped.
             ArrayList AllAlreadyCheckedFolderEntries = new ArrayList();
             ArrayList SelectedFoldersList = new ArrayList();
             ArrayList ReturningList = new ArrayList();

             //Get the input strings, a list of FolderIds
             for (int i = 0; i <= FolderIdList.Count - 1; i++)
             {
                 // Ids not found in AllFolders for this login are dropped from the result.
                 for (int j = 0; j <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; j++)
                 {
                     FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[j];
                     if (SingleFolder.Id.Equals(FolderIdList[i].ToString()) && SingleFolder.Login.Equals(Login))
                     {
                         SelectedFoldersList.Add(SingleFolder);
                     }
                 }
             }

             //Scan for double folder names in the original list
             for (int ii = 0; ii <= SelectedFoldersList.Count - 1; ii++)
             {
                 FolderEntryClass SingleFolder1 = (FolderEntryClass)SelectedFoldersList[ii];

                 //Check if this list entrie was allready checked.
                 if (AllAlreadyCheckedFolderEntries.Contains(SingleFolder1.FolderName).Equals(false))
                 {
                     //First check if this portfoliofolder has several copys in the hashtable
                     bool FolderNameHasSeveralCopies = false;
                     // Only entries after the current one are compared. Earlier entries with the
                     // same name were already handled and recorded.
                     for (int m = ii + 1; m <= SelectedFoldersList.Count - 1; m++)
                     {
                         FolderEntryClass TheOtherFolder = (FolderEntryClass)SelectedFoldersList[m];
                         if (TheOtherFolder.FolderName.Equals(SingleFolder1.FolderName).Equals(true))
                         {
                             FolderNameHasSeveralCopies = true;
                         }
                     }

                     //This folder does not have several copies.
                     if (FolderNameHasSeveralCopies.Equals(false))
                     {
                         ReturningList.Add(SingleFolder1.Id);
                     }
                     else //This folder has several copies, so I have to find the youngest one and ignore the rest in the List.
                     {
                         FolderEntryClass YoungestFolder = null;
                         // Scans the full list again, including earlier entries, to find the most
                         // recent folder with this name.
                         for (int mm = 0; mm <= SelectedFoldersList.Count - 1; mm++)
                         {
                             FolderEntryClass TheOtherFolder = (FolderEntryClass)SelectedFoldersList[mm];
                             if (TheOtherFolder.FolderName.Equals(SingleFolder1.FolderName).Equals(true))
                             {
                                 if (YoungestFolder == null)
                                 {
                                     YoungestFolder = TheOtherFolder;
                                 }
                                 else
                                 {
                                     // The comparison is strict, so when dates are equal the first
                                     // folder in list order is kept.
                                     if (TheOtherFolder.ModifiedUser.Date > YoungestFolder.ModifiedUser.Date)
                                     {
                                         YoungestFolder = TheOtherFolder;
                                     }
                                 }
                             }
                         }
                         // Exactly one id is added per distinct name, in the order the names first
                         // appear.
                         ReturningList.Add(YoungestFolder.Id);
                     }
                     AllAlreadyCheckedFolderEntries.Add((object)SingleFolder1.FolderName);
                 }
             }
             return ReturningList;
         }

         /// <summary>
         /// This function scans trough a given list of file ids and searches for dupliacte file names. If there are double file names,
         /// then the return value of the function is the file id of the youngest files. The function checks of the sequence ", x" after 
         /// the file name like 'test.pdf, 4' or 'test.pdf, 3'. If the same file was loaded several times to the server, the webweaver server will 
         /// name the several versions of this file with the sequence ', ?'.
         /// </summary>
         /// <param name="FileIdList">A List of Foldert Ids, as an result of the DownloadFiles function</param>
         /// <returns>The correct list.</returns>
         public static ArrayList RemoveDoubleFileIds(ArrayList FileIdList)
         {
            try
            {
                ArrayList AllAlreadyCheckedFileEntries = new ArrayList();
                ArrayList NewFileIdsList = new ArrayList();

                //Scan for double folder names in the original list
                for (int i = 0; i <= FileIdList.Count - 1; i++)
                {
                    // Ids are full paths. The part after the last '/' is the file's own name with
                    // any version suffix.
                    String SingleFileName1 = FileIdList[i].ToString();
                    String SingleFileNameWithoutFolderId1 = FileIdList[i].ToString().Substring(FileIdList[i].ToString().LastIndexOf('/') + 1);
                    //Get filename
                    string RealFileName1 = "";
                    // The display name comes from AllFiles. An id not found there keeps an empty
                    // name, and all such ids share that empty name.
                    for (int ff = 0; ff <= PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; ff++)
                    {
                        FileEntryClass SingleFile = (FileEntryClass)PluginClass.FileStorageForm.FileInformation.AllFiles[ff];
                        if (SingleFile.Id.Equals(FileIdList[i].ToString()))
                        {
                            RealFileName1 = SingleFile.FileName;
                        }
                    }

                    //Check if this list entrie was allready checked.
                    if (AllAlreadyCheckedFileEntries.Contains(RealFileName1).Equals(false))
                    {
                        // The last id in the list has no later entry to compare with, so it is
                        // added here if its name is still new.
                        if ((i + 1 > FileIdList.Count - 1) && AllAlreadyCheckedFileEntries.Contains(RealFileName1).Equals(false))
                        {
                            NewFileIdsList.Add(SingleFileName1);
                            AllAlreadyCheckedFileEntries.Add(RealFileName1);
                        }
                        for (int jj = i + 1; jj <= FileIdList.Count - 1; jj++)
                        {
                            //Get filename from the id list
                            string RealFileName = "";
                            for (int ff = 0; ff <= PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; ff++)
                            {
                                FileEntryClass SingleFile = (FileEntryClass)PluginClass.FileStorageForm.FileInformation.AllFiles[ff];
                                if (SingleFile.Id.Equals(FileIdList[jj].ToString()))
                                {
                                    RealFileName = SingleFile.FileName;
                                }
                            }

                            if (RealFileName.Equals(RealFileName1))
                            {
                                //First check if this file has several copys in the Id/Name list 
                                String FileNameWithOutNummeration = SingleFileNameWithoutFolderId1.Substring(SingleFileNameWithoutFolderId1.LastIndexOf("/") + 2);

                                //Find the version name with the highest servion number
                                string YoungestFileName = "";
                                int NumberOfMaxFileVersion = -1;
                                for (int vv = 0; vv <= FileIdList.Count - 1; vv++)
                                {
                                    string SingleFileIdWithNumerationAndFolderId = FileIdList[vv].ToString();
                                    // Every id ending with the display name is a candidate version
                                    // of that file.
                                    if (SingleFileIdWithNumerationAndFolderId.EndsWith(RealFileName1).Equals(true))
                                    {
                                        string SingleFileNameWithNumerationAndExtension = SingleFileIdWithNumerationAndFolderId.Substring(SingleFileIdWithNumerationAndFolderId.LastIndexOf("/") + 1, SingleFileIdWithNumerationAndFolderId.IndexOf(",") - 1);

                                        //Den Pfad entfernt
                                        string RawVersionNumer = "";
                                        // All digits in the cut part are concatenated into one
                                        // number. If the part has no digit, Convert.ToInt32 throws
                                        // and the whole method returns null.
                                        for (int d1 = 0; d1 <= SingleFileNameWithNumerationAndExtension.Length - 1; d1++)
                                        {
                                            if (Char.IsDigit(SingleFileNameWithNumerationAndExtension[d1]).Equals(true))
                                            {
                                                RawVersionNumer = RawVersionNumer + SingleFileNameWithNumerationAndExtension[d1];
                                            }
                                        }
                                        int VersionNumberRaw = Convert.ToInt32(RawVersionNumer);
                                        // The highest version number wins. On equal numbers the
                                        // earlier id is kept.
                                        if (VersionNumberRaw > NumberOfMaxFileVersion)
                                        {
                                            NumberOfMaxFileVersion = VersionNumberRaw;
                                            YoungestFileName = SingleFileIdWithNumerationAndFolderId;
                                        }
                                    }
                                }
                                if (AllAlreadyCheckedFileEntries.Contains(RealFileName) == false)
                                {
                                    NewFileIdsList.Add(YoungestFileName);
                                    AllAlreadyCheckedFileEntries.Add(RealFileName);
                                }
                            }
                            else
                            {
                                if (AllAlreadyCheckedFileEntries.Contains(RealFileName1) == false)
                                {
                                    NewFileIdsList.Add(SingleFileName1);
                                    AllAlreadyCheckedFileEntries.Add(RealFileName1);
                                }
                            }
                        }
                    }
                }
                return NewFileIdsList;
            }
            catch (Exception)
            {
                // Any exception yields null, not a partial list, so callers receive null instead
                // of a list.
                return null;
            }
         }

         /// <summary>
         /// This function deletes a folder and all of its subfolders and their files and so on.
         /// </summary>
         /// <param name="Login">The Login of the file storage.</param>
         /// <param name="FolderId">The folder id to delete.</param>
         /// <returns></returns>
         public static bool DeleteFolderAndSubfolders(string Login, string FolderId)
         {
             WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
             // Stays empty if no "files" right is found. In that case neither restriction below
             // applies.
             string InstitutionRights = "";
             /***Check first for my own rights of this folder to get all files and subfolders out***/
             for (int i = 0; i <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
             {
                 MemberOfInstitutionEntryClass SingleMemberOfInstitution;
                 SingleMemberOfInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                 if (SingleMemberOfInstitution.Login.Equals(Login))
                 {
                     //Now I have my member of institution entry. Check for rights.
                     ArrayList RightsList = null;
                     if (Login.Equals(MainForm.WebweaverConfiguration.Username))
                     {
                         RightsList = SingleMemberOfInstitution.BaseRights;
                     }
                     else
                     {
                         RightsList = SingleMemberOfInstitution.MemberRights;
                     }
                     for (int j = 0; j <= RightsList.Count - 1; j++)
                     {
                         if (RightsList[j].ToString().StartsWith("files").Equals(true))
                         {
                             InstitutionRights = RightsList[j].ToString();
                         }
                     }
                 }
             }
             // The plain "files" right allows no deletion at all.
             if (InstitutionRights.Equals("files"))
             {
                 MessageBox.Show(ResourcesClass.GetString("Filestorage.NoWriteableRightForFolderDeletetion.Text"), ResourcesClass.GetString("Filestorage.NoWriteableRightForFolderDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                 return false;
             }
             // "files_write" allows deleting only folders and files the current user created. The
             // selected folder is checked first.
             if (InstitutionRights.Equals("files_write"))
             {
                 //In this case I have to check if the folders in which I am deleting are of another user. If yes, I am not allowed to delete this folder.
                 //First check the selected folder.
                 for (int ii = 0; ii <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; ii++)
                 {
                     FolderEntryClass SelectedFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[ii];
                     if (SelectedFolder.Id.Equals(FolderId) && SelectedFolder.Login.Equals(Login))
                     {
                         if (SelectedFolder.CreationUser.Login.Equals(MainForm.WebweaverConfiguration.Username).Equals(false))
                         {
                             string MessageString = ResourcesClass.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Text");
                             MessageString = MessageString.Replace("%1", SelectedFolder.FolderName);
                             MessageBox.Show(MessageString, ResourcesClass.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                             return false;
                         }
                     }
                 }
             }

             //First get a List of all FolderList that the user want's to delete
             FolderClass WantedFolder = PluginClass.FileStorageForm.FileInformation.GetAllEntriesInFolder(FolderId, Login);
             // Holds the ids of the files directly in this folder. Files in subfolders are deleted
             // by the recursive calls.
             ArrayList AlLIdsOfDeletingFS = new ArrayList();
             for (int i = 0; i <= WantedFolder.FileEntries.Count - 1; i++)
             {
                 FileEntryClass SingleFile = (FileEntryClass)WantedFolder.FileEntries[i];
                 AlLIdsOfDeletingFS.Add(SingleFile.Id);
             }

             bool ReturningValue = true;
             int hh = 0;
             bool IKnowAllOfTheFoldersAreMine = false;
             /***Check now if all of these subfolders are of me. If yes, then continue with the normal deletion. If no, exit the function. ***/
             for (int i = 0; i <= WantedFolder.FolderEntries.Count - 1; i++)
             {
                 FolderClass SingleFolder = (FolderClass)WantedFolder.FolderEntries[i];
                 // Ownership checks run only for "files_write". Any other rights string skips
                 // them.
                 if (InstitutionRights.Equals("files_write")) //cause in all other cases he allready got the permission to delete everything!!
                 {
                     if (SingleFolder.FolderInformation.CreationUser.Login.Equals(MainForm.WebweaverConfiguration.Username).Equals(true))
                     {
                         // Checks the whole subtree of each own subfolder. Any foreign file or
                         // folder below marks the deletion as refused.
                         IKnowAllOfTheFoldersAreMine = CheckForOwnFilesAndFolders(SingleFolder);
                         if (IKnowAllOfTheFoldersAreMine.Equals(false))
                         {
                             hh = 1;
                         }
                     }
                     else
                     {
                         string MessageString = ResourcesClass.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Text");
                         MessageString = MessageString.Replace("%1", SingleFolder.FolderInformation.FolderName);
                         MessageBox.Show(MessageString, ResourcesClass.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         hh = 1;
                         return false;
                     }
                 }
             }

             // A foreign entry found deeper down refuses the deletion without a message.
             if (hh.Equals(1))
             {
                 return false;
             }

             /***Check now, if all of the Files I want to delete are mine. if yes, fine. Else error. ***/
             ArrayList IllegalToDeleteFileIDsList = new ArrayList();
             if (InstitutionRights.Equals("files_write")) //all other cases are allready checked
             {
                 for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFiles.Count - 1; i++)
                 {
                     FileEntryClass SingleFile = (FileEntryClass)PluginClass.FileStorageForm.FileInformation.AllFiles[i];
                     if (AlLIdsOfDeletingFS.Contains(SingleFile.Id).Equals(true))
                     {
                         //Here the file is on the list to delete
                         if (SingleFile.Login.Equals(Login) && SingleFile.CreationUser.Login.Equals(MainForm.WebweaverConfiguration.Username).Equals(false))
                         {
                             string MessageString = ResourcesClass.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Text");
                             MessageString = MessageString.Replace("%1", SingleFile.FileName);
                             MessageBox.Show(MessageString, ResourcesClass.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                             IllegalToDeleteFileIDsList.Add(SingleFile.Id);
                             return false;
                         }
                     }
                 }

                 //List with all files of me
                 for (int i = 0; i <= IllegalToDeleteFileIDsList.Count - 1; i++)
                 {
                     AlLIdsOfDeletingFS.Remove(IllegalToDeleteFileIDsList[i].ToString());
                 }
             }

             //Then call these functions recursive
             for (int i = 0; i <= WantedFolder.FolderEntries.Count - 1; i++)
             {
                 FolderClass SingleFolder = (FolderClass)WantedFolder.FolderEntries[i];
                 ReturningValue = DeleteFolderAndSubfolders(Login, SingleFolder.FolderInformation.Id);
                 if (ReturningValue.Equals(false))
                 {
                     return false;
                 }
             }
             // The && short-circuits, so the folder itself is deleted only after its files were
             // deleted successfully.
             return ((FileEntryClass.DeleteFiles(AlLIdsOfDeletingFS, Login).Equals(true)) && (DeleteFolder(FolderId, Login).Equals(true)));
         }

         /// <summary>
         /// Changes the readable status and the writeable status of a folder. 
         /// This function is only avaiable if the user has write rights in the parent folder.
         /// </summary>
         /// <param name="Login">The login name of the folder.</param>
         /// <param name="FolderId">The id of the folder which values should be changed.</param>
         /// <param name="NewReadableStatus">true enables the readable status.</param>
         /// <param name="NewWriteableStatus">true enables the writeable status.</param>
         /// <returns></returns>
         public static bool ChangeReadableOrWriteable(string Login, string FolderId, bool NewReadableStatus, bool NewWriteableStatus)
         {
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             try
             {
                 string[][][] Array = null;
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"},new string[]{"login",Login}, 
                     new string[]{"object","files"}}, new string[][]{new string[]{"method","set_folder"}, 
                     new string[]{"id",FolderId},new string[]{"readable", ""}, new string[]{"writable", ""}}};
                 // Array[3][2][1] is the value of "readable" and Array[3][3][1] is the value of
                 // "writable". They are sent as "1" or "0".
                 if (NewReadableStatus.Equals(true))
                 {
                     Array[3][2][1] = "1";
                 }
                 else
                 {
                     Array[3][2][1] = "0";
                 }
                 if (NewWriteableStatus.Equals(true))
                 {
                     Array[3][3][1] = "1";
                 }
                 else
                 {
                     Array[3][3][1] = "0";
                 }


                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");

                     // Stays null if no folder matches, which makes the calls below throw into the
                     // catch block.
                     FolderEntryClass ChangedFolder = null;
                     for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
                     {
                         FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[i];
                         if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(Login))
                         {
                             PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(SingleFolder);
                             ChangedFolder = SingleFolder;
                         }
                     }

                     // The old tree entry is removed and the edited folder is re-inserted below,
                     // instead of being updated in place.
                     PluginClass.FileStorageForm.FileInformation.RemoveFolderFromFileStructure(ChangedFolder.Id, Login);

                     if (NewReadableStatus.Equals(true))
                     {
                         ChangedFolder.Readable = 1;
                     }
                     else
                     {
                         ChangedFolder.Readable = 0;
                     }

                     if (NewWriteableStatus.Equals(true))
                     {
                         ChangedFolder.Writeable = 1;
                     }
                     else
                     {
                         ChangedFolder.Writeable = 0;
                     }
                     DateTime DateValue = new DateTime(1970, 1, 1, 0, 0, 0, 0); // this value is the 1.1.1970, 00:00
                     double TotalSeconds = Convert.ToDouble(ResponseClass.GetParameterValueFromHashTable("date"));
                     DateValue = DateValue.AddSeconds(TotalSeconds);
                     ChangedFolder.ModifiedUser.Date = DateValue;
                     ChangedFolder.ModifiedUser.Login = MainForm.WebweaverConfiguration.Username;
                     ChangedFolder.ModifiedUser.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                     ChangedFolder.ModifiedUser.RoleId = MainForm.WebweaverConfiguration.UserRoleId;
                     PluginClass.FileStorageForm.FileInformation.AllFolders.Add(ChangedFolder);
                     PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(ChangedFolder, Login);

                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return true;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return ChangeReadableOrWriteable(Login, FolderId, NewReadableStatus, NewWriteableStatus);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return ChangeReadableOrWriteable(Login, FolderId, NewReadableStatus, NewWriteableStatus);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return false;
                 }
             }
             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
         }

         /// <summary>
         /// Adds a login name to the folder notification function. If a login name is added, then this login name will get a notification if some changes are done
         /// in this folder.
         /// </summary>
         /// <param name="CurrentLogin">The login name of the folder.</param>
         /// <param name="FolderId">The id of the folder which values should be changed.</param>
         /// <param name="NewNotificationLogin">The new login name which should get upload notifications.</param>
         /// <returns></returns>
         public static bool AddFolderNotificationLogin(string CurrentLogin, string FolderId, string NewNotificationLogin)
         {
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             try
             {
                 string[][][] Array = null;
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"},new string[]{"login",CurrentLogin}, 
                     new string[]{"object","files"}}, new string[][]{new string[]{"method","set_folder"}, 
                     new string[]{"id",FolderId},new string[]{"upload_notification_add_login", NewNotificationLogin}}};

                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");


                     //First build the new NotificationUserClass.
                     Hashtable GetFolderHashTable = (Hashtable)ResponseClass.GetParameterValueFromHashTable("folder");
                     NotificationUserClass NewNotificationUser = new NotificationUserClass();
                     Hashtable NotificationHash = (Hashtable)GetFolderHashTable["upload_notification"];
                     ArrayList UploadNotifiationsUsers = (ArrayList)NotificationHash["users"];

                     for (int ll = 0; ll <= UploadNotifiationsUsers.Count - 1; ll++)
                     {
                         Hashtable SingleUserHash = (Hashtable)UploadNotifiationsUsers[ll];
                         // The new user's name and role are taken from the folder returned by the
                         // service, not from local data.
                         if (SingleUserHash["login"].ToString().Equals(NewNotificationLogin))
                         {
                             NewNotificationUser.Login = NewNotificationLogin;
                             NewNotificationUser.FullName = SingleUserHash["name_hr"].ToString();
                             // The role is parsed from the "type" field and must be numeric,
                             // otherwise the catch below handles it.
                             NewNotificationUser.Role = Convert.ToInt32(SingleUserHash["type"].ToString());
                         }
                     }
                     // If the service response does not list the login, false is returned and the
                     // local folder is left unchanged.
                     if (NewNotificationUser.Login.Equals(""))
                     {
                         return false;
                     }


                     //Then get all changed folderObjects and remove them. Than add the new folderObject

                     FolderEntryClass ChangedFolder = null;
                     for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
                     {
                         FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[i];
                         if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(CurrentLogin))
                         {
                             ChangedFolder = SingleFolder;
                             PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(SingleFolder);
                         }
                     }
                     
                     // UploadNotificationsList must be non-null. CreateFolder always sets it to an
                     // empty list.
                     ChangedFolder.UploadNotificationsList.Add(NewNotificationUser);
                     DateTime DateValue = new DateTime(1970, 1, 1, 0, 0, 0, 0); // this value is the 1.1.1970, 00:00
                     double TotalSeconds = Convert.ToDouble(ResponseClass.GetParameterValueFromHashTable("date"));
                     DateValue = DateValue.AddSeconds(TotalSeconds);
                     ChangedFolder.ModifiedUser.Date = DateValue;
                     ChangedFolder.ModifiedUser.Login = MainForm.WebweaverConfiguration.Username;
                     ChangedFolder.ModifiedUser.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                     ChangedFolder.ModifiedUser.RoleId = MainForm.WebweaverConfiguration.UserRoleId;

                     PluginClass.FileStorageForm.FileInformation.AllFolders.Add(ChangedFolder);
                     // The whole tree of this login is rebuilt so the changed entry replaces the
                     // old one.
                     PluginClass.FileStorageForm.FileInformation.RemoveFileStructure(CurrentLogin);
                     PluginClass.FileStorageForm.FileInformation.CreateLocalFileSystemStructure(CurrentLogin);

                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return true;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.AddFolderNotificationLogin(CurrentLogin, FolderId, NewNotificationLogin);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.AddFolderNotificationLogin(CurrentLogin, FolderId, NewNotificationLogin);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return false;
                 }
             }
             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
         }

         /// <summary>
         /// Deletes a login name from the folder notification function. If a login name is deleted, then this login name will get a no longer notification if some changes are done
         /// in this folder.
         /// </summary>
         /// <param name="CurrentLogin">The login name of the folder.</param>
         /// <param name="FolderId">The id of the folder which values should be changed.</param>
         /// <param name="DeleteNotificationLogin">The login name which should get no longer upload notifications.</param>
         /// <returns></returns>
         public static bool DeleteFolderNotificationLogin(string CurrentLogin, string FolderId, string DeleteNotificationLogin)
         {
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             try
             {
                 string[][][] Array = null;
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"},new string[]{"login",CurrentLogin}, 
                     new string[]{"object","files"}}, new string[][]{new string[]{"method","set_folder"}, 
                     new string[]{"id",FolderId},new string[]{"upload_notification_delete_login", DeleteNotificationLogin}}};

                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");

                     //Then get all changed folderObjects and remove them. Than add the new folderObject

                     FolderEntryClass ChangedFolder = null;
                     for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
                     {
                         FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[i];
                         if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(CurrentLogin))
                         {
                             ChangedFolder = SingleFolder;
                             PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(SingleFolder);
                         }
                     }

                     DateTime DateValue = new DateTime(1970, 1, 1, 0, 0, 0, 0); // this value is the 1.1.1970, 00:00
                     double TotalSeconds = Convert.ToDouble(ResponseClass.GetParameterValueFromHashTable("date"));
                     DateValue = DateValue.AddSeconds(TotalSeconds);
                     ChangedFolder.ModifiedUser.Date = DateValue;
                     ChangedFolder.ModifiedUser.Login = MainForm.WebweaverConfiguration.Username;
                     ChangedFolder.ModifiedUser.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                     ChangedFolder.ModifiedUser.RoleId = MainForm.WebweaverConfiguration.UserRoleId;

                     // Only the local list is edited. The folder returned by the service is read
                     // but not applied.
                     Hashtable FolderHasData = (Hashtable)ResponseClass.GetParameterValueFromHashTable("folder");
                     //The problem is, that the COMPLETE NotificationUsersList has to be changed, so just delete the user in my Entry...

                     for (int ll = 0; ll <= ChangedFolder.UploadNotificationsList.Count - 1; ll++)
                     {
                         NotificationUserClass SingleUser = (NotificationUserClass)ChangedFolder.UploadNotificationsList[ll];
                         if (SingleUser.Login.Equals(DeleteNotificationLogin))
                         {
                             ChangedFolder.UploadNotificationsList.Remove(SingleUser);
                         }
                     }

                     PluginClass.FileStorageForm.FileInformation.AllFolders.Add(ChangedFolder);

                     PluginClass.FileStorageForm.FileInformation.RemoveFileStructure(CurrentLogin);
                     PluginClass.FileStorageForm.FileInformation.CreateLocalFileSystemStructure(CurrentLogin);

                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return true;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.DeleteFolderNotificationLogin(CurrentLogin, FolderId, DeleteNotificationLogin);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.DeleteFolderNotificationLogin(CurrentLogin, FolderId, DeleteNotificationLogin);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return false;
                 }
             }
             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
         }

         /// <summary>
         /// Enables or disables the upload notification for the folder owner. If enabled, the owner will get a notification when some changes are done.
         /// </summary>
         /// <param name="FolderId">The id of the folder.</param>
         /// <param name="CurrentLogin">The login name.</param>
         /// <param name="NotificationValue">True enables notifications, false disables notifiactions.</param>
         /// <returns></returns>
         public static bool ChangeFolderNotification(string FolderId, string CurrentLogin, bool NotificationValue)
         {
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             try
             {
                 string[][][] Array = null;
                 Array = new string[][][]{ new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}}, 
                     new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}}
                     , new string[][]{new string[]{"method", "set_focus"},new string[]{"login",CurrentLogin}, 
                     new string[]{"object","files"}}, new string[][]{new string[]{"method","set_folder"}, 
                     new string[]{"id",FolderId},new string[]{"upload_notification_me", ""}}};
                 // Array[3][2][1] is the value of "upload_notification_me", sent as "1" or "0".
                 if (NotificationValue.Equals(true))
                 {
                     Array[3][2][1] = "1";
                 }
                 else
                 {
                     Array[3][2][1] = "0";
                 }
                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");

                     FolderEntryClass ChangedFolder = null;
                     for (int i = 0; i <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
                     {
                         FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[i];
                         if (SingleFolder.Id.Equals(FolderId) && SingleFolder.Login.Equals(CurrentLogin))
                         {
                             PluginClass.FileStorageForm.FileInformation.AllFolders.Remove(SingleFolder);
                             ChangedFolder = SingleFolder;
                         }
                     }
                     DateTime DateValue = new DateTime(1970, 1, 1, 0, 0, 0, 0); // this value is the 1.1.1970, 00:00
                     double TotalSeconds = Convert.ToDouble(ResponseClass.GetParameterValueFromHashTable("date"));
                     DateValue = DateValue.AddSeconds(TotalSeconds);
                     ChangedFolder.ModifiedUser.Date = DateValue;
                     ChangedFolder.ModifiedUser.Login = MainForm.WebweaverConfiguration.Username;
                     ChangedFolder.ModifiedUser.Name = MainForm.WebweaverConfiguration.UserNameInReality;
                     ChangedFolder.ModifiedUser.RoleId = MainForm.WebweaverConfiguration.UserRoleId;

                     // Mirrors the value sent to the service, so local state matches only after a
                     // successful call.
                     if (NotificationValue.Equals(true))
                     {
                         ChangedFolder.OwnerUploadNotification = 1;
                     }
                     else
                     {
                         ChangedFolder.OwnerUploadNotification = 0;
                     }

                     PluginClass.FileStorageForm.FileInformation.AllFolders.Add(ChangedFolder);

                     PluginClass.FileStorageForm.FileInformation.RemoveFileStructure(CurrentLogin);
                     PluginClass.FileStorageForm.FileInformation.CreateLocalFileSystemStructure(CurrentLogin);

                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return true;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.ChangeFolderNotification(FolderId, CurrentLogin, NotificationValue);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.ChangeFolderNotification(FolderId, CurrentLogin, NotificationValue);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return false;
                 }

             }
             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FolderEntryClass));
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
         }

         /// <summary>
         /// This function move a list of folders to a new folder directly on the server.
         /// If the used id account in the move process has another login as the owner of the moved files, then there will be a
         /// special right system checking. If the account is a portfolio account (login=member), than no problems!
         /// </summary>
         /// <param name="CurrentLogin">The login name of the folders that should be moved. Also the login name where the files should be moved to.</param>
         /// <param name="FolderIdList">A list of all folder ids that should be moved.</param>
         /// <param name="NewFolderId">The new folder id. If this id is empty, they will be moved into the root folder.</param>
         /// <returns></returns>
         public static ArrayList MoveFoldersDirectly(string CurrentLogin, ArrayList FolderIdList, string NewFolderId)
         {
             //The return value of this function is a List of new ids of the folders. Strings built like: CurrentLogin, <OldFolderName>,
             //<NewFolderName> that could make it to complicated. So for simplicity now only the new folder ids are returned in the order
             //as there were inserted (FolderIdList).
             ArrayList NewFolderIds = new ArrayList();

             WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(FileEntryClass));
             //First check, where the rights are from. Elsewhere leave this function!!!
             HandleWebWeaverWebServiceResponseClass ResponseClass = null;
             string InstitutionRights = "";
             // For the user's own login, the base rights from the configuration decide. For a
             // member login, the member rights of the matching institution entry decide.
             if (CurrentLogin.Equals(MainForm.WebweaverConfiguration.Username))
             {
                 //the files are of me and not of my members, so base rights count.
                 ArrayList BaseRights = MainForm.WebweaverConfiguration.UserBaseRights;
                 for (int j = 0; j <= BaseRights.Count - 1; j++)
                 {
                     if (BaseRights[j].ToString().StartsWith("files").Equals(true))
                     {
                         InstitutionRights = BaseRights[j].ToString();
                     }
                 }
             }
             else
             {
                 //Files of a member. So behave on the member rights list.
                 for (int j = 0; j <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; j++)
                 {
                     MemberOfInstitutionEntryClass SingleMemberOfInstitution;
                     SingleMemberOfInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[j];
                     if (SingleMemberOfInstitution.Login.Equals(CurrentLogin))
                     {
                         //Now I have my member of institution entry. Check for rights.
                         ArrayList MemberRights = SingleMemberOfInstitution.MemberRights;
                         for (int k = 0; k <= MemberRights.Count - 1; k++)
                         {
                             if (MemberRights[k].ToString().StartsWith("files").Equals(true))
                             {
                                 InstitutionRights = MemberRights[k].ToString();
                             }
                         }
                     }
                 }
             }
             // A plain "files" right returns an empty list, and nothing is moved.
             if (InstitutionRights.Equals("files"))
             {
                 MessageBox.Show(ResourcesClass.GetString("Filestorage.NoWriteableRightForFolderDeletetion.Text"), ResourcesClass.GetString("Filestorage.NoWriteableRightForFileDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                 return NewFolderIds;
             }

             try
             {

                 //Contains the session id, the focus and all LoginClause are the same for each call. Any folder Ids must be added.
                 string[][][] Array = null;
                 // Three fixed calls (session, options, focus) are followed by one set_folder call
                 // per folder, so n folders need 3 + n entries.
                 Array = new string[3 + FolderIdList.Count][][];
                 Array[0] = new string[][]{new string[]{"method", "set_session"}, 
                     new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}};
                 Array[1] = new string[][]{new string[]{"method", "set_options"},new string[]{"output", "serialized"}};
                 Array[2] = new string[][]{new string[]{"method", "set_focus"},new string[]{"login",CurrentLogin}, 
                     new string[]{"object","files"}};

                 for (int i = 0; i <= FolderIdList.Count - 1; i++)
                 {
                     // Each folder is moved by setting its parent folder_id. An empty NewFolderId
                     // places it at the root.
                     Array[i + 3] = new string[][]{new string[]{"method", "set_folder"}, 
                     new string[]{"id",FolderIdList[i].ToString()}, 
                     new string[]{"folder_id", NewFolderId}};
                 }

                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

                 WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                 ResponseClass = new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Array));

                 if (ResponseClass.GetParameterValueFromHashTable("result").Equals(true))
                 {
                     string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");

                     //Only return results which ar normaly returned!! not all from the debuglist if requested in the XML of the server
                     int FolderIds = 0;
                     ResponseClass.GetNumberOfOKCalledFunctions();
                     string SingleParameterName = "folder";
                     for (int i = 0; i <= ResponseClass.GetNumberOfReturnedParameters() - 1; i++)
                     {
                         try
                         {
                             // Only results that are Hashtables count as moved folders. The nth
                             // Hashtable is matched to the nth input id, so result order must
                             // follow FolderIdList.
                             if (ResponseClass.GetParameterValueFromHashTable(SingleParameterName).GetType().ToString().Equals("System.Collections.Hashtable"))
                             {
                                 Hashtable HashTable = (Hashtable)ResponseClass.GetParameterValueFromHashTable(SingleParameterName);
                                 string MovedNewFolderId = HashTable["id"].ToString();
                                 FolderEntryClass MovedFolder = null;
                                 for (int ij = 0; ij <= PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; ij++)
                                 {
                                     FolderEntryClass SingleFolder = (FolderEntryClass)PluginClass.FileStorageForm.FileInformation.AllFolders[ij];
                                     if (SingleFolder.Id.Equals(FolderIdList[FolderIds].ToString()) && SingleFolder.Login.Equals(CurrentLogin))
                                     {
                                         MovedFolder = SingleFolder;
                                     }
                                 }
                                 // The moved folder is looked up by its old id before the tree is
                                 // updated to the new id.
                                 PluginClass.FileStorageForm.FileInformation.MoveFolderInFileStructure(MovedFolder, MovedNewFolderId, CurrentLogin);

                                 NewFolderIds.Add(MovedNewFolderId);
                                 //So the result values must be the same order of the inserted foldernames (FolderIdList) if they arrive here.
                                 FolderIds++;
                             }
                         }
                         catch (Exception)
                         {
                         }
                         SingleParameterName = "folder_" + (i).ToString();
                     }

                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     return NewFolderIds;
                 }
                 else
                 {
                     PluginClass.FileStorageForm.Cursor = Cursors.Default;
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.MoveFoldersDirectly(CurrentLogin, FolderIdList, NewFolderId);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         return FolderEntryClass.MoveFoldersDirectly(CurrentLogin, FolderIdList, NewFolderId);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     if (ResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
                     {
                         string SessionId = (string)ResponseClass.GetParameterValueFromHashTable("session_id");
                         MainForm.WebweaverConfiguration.SessionId = SessionId;
                         string ErrorValue = (string)ResponseClass.GetParameterValueFromHashTable("error");

                         WebweaverResourcesClass ResourcesClassXX = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
                         //It does not matter that the name is from a class here, because the resources are public and not dependet from the class.
                         MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorValue), ResourcesClassXX.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     return NewFolderIds;
                 }
             }
             catch (Exception)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.Default;
                 MessageBox.Show(ResourcesClass.GetString("Admin.ConnectionFailure.Text"), ResourcesClass.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 // A connection failure returns an empty list, the same as a refused or failed
                 // move.
                 return new ArrayList();
             }
         }


         /// <summary>
         /// This function removes all special chracters from a file name. 
         /// </summary>
         /// <param name="FileName">The original file name</param>
         /// <returns>Returns the new name</returns>
         public static string RemoveSpecialCharactersFromFolderName(string FileName)
         {
             //First remove special chars! - else errors
             char[] InvalidFileChars = Path.GetInvalidFileNameChars();
             for (int kk = 0; kk <= InvalidFileChars.Length - 1; kk++)
             {
                 // Invalid file name characters are replaced before invalid path characters. Each
                 // Replace swaps every occurrence of that character.
                 FileName = FileName.Replace(InvalidFileChars[kk], FileEntryClass.InvalidFileCharReplace);
             }
             //Then remove all invalid path chars.
             InvalidFileChars = Path.GetInvalidPathChars();
             for (int kk = 0; kk <= InvalidFileChars.Length - 1; kk++)
             {
                 FileName = FileName.Replace(InvalidFileChars[kk], FileEntryClass.InvalidFileCharReplace);
             }
             //Then remove all japanese characters
             for (int kk = 0; kk <= FileName.Length - 1; kk++)
             {
                 // Every character above 255 is replaced. For example, 'é' (233) is kept and '日'
                 // is replaced. Because one character is swapped for another, the length stays the
                 // same and the index loop stays valid.
                 if (FileName[kk] > 255)
                 {
                     FileName = FileName.Replace(FileName[kk], FileEntryClass.InvalidFileCharReplace);
                 }
             }
             return FileName;
         }

         /// <summary>
         /// This functions recursively copys all files and folders into the new folder, so that at the end of the 
         /// copying process the structures are the same. The quotas are of course handled correctly. The numbers of files or folders
         /// doesn't matter here.
         /// </summary>
         /// <param name="SourceFolderId">The id of the folder that should be copied.</param>
         /// <param name="SourceLogin">The login of the folder that should be copied.</param>
         /// <param name="DestinationId">The destination folder id, there the new folder should be placed.</param>
         /// <param name="DestiantionLogin">The destination folder login.</param>
         /// <returns></returns>
         public static bool CopyFolderDirectly(string SourceFolderId, string SourceLogin, string DestinationId, string DestiantionLogin)
         {
             //Get the folder entries out of the source folder id.
             FolderClass SourceFolder = PluginClass.FileStorageForm.FileInformation.GetAllEntriesInFolder(SourceFolderId, SourceLogin);
             //Get all file ids that are in this folder.
             ArrayList SourceFileIds = new ArrayList();
             ArrayList SourceFileDescriptions = new ArrayList();
             for (int i = 0; i <= SourceFolder.FileEntries.Count - 1; i++)
             {
                 FileEntryClass FileEntry = (FileEntryClass)SourceFolder.FileEntries[i];
                 SourceFileIds.Add(FileEntry.Id);
                 SourceFileDescriptions.Add(FileEntry.Description);
             }

             //The folder name can also be an empty string. This could be, because the function GetFolderList asks not for the inner name. This name is important here and so the return value can be empty.
             string OldFolderName = SourceFolder.FolderInformation.FolderName;
             // The root folder can have an empty name. The copy then takes the user's real name
             // for the own login, or the institution's full name for a member login.
             if (SourceFolder.FolderInformation.FolderName.Equals(""))
             {
                 if (SourceLogin.Equals(MainForm.WebweaverConfiguration.Username))
                 {
                     OldFolderName = MainForm.WebweaverConfiguration.UserNameInReality;
                 }
                 else
                 {
                     for (int i = 0; i <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
                     {
                         MemberOfInstitutionEntryClass SingleInstitution = MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                         if (SingleInstitution.Login.Equals(SourceLogin))
                         {
                             OldFolderName = SingleInstitution.FullName;
                         }
                     }
                 }
             }

             //Create the new folder
             FolderEntryClass NewFolder = FolderEntryClass.CreateFolder(DestinationId, DestiantionLogin, OldFolderName, SourceFolder.FolderInformation.Description);

             if (NewFolder == null)
             {
                 return false;
             }

             //Copy all files (the whole copy process is maybe to slow because of every single copy of every single file
             ArrayList SessionFileIdsToInsert = new ArrayList();
             // Adds up the size of the imported files.
             long SizeInCaseOfError = 0;
             for (int i = 0; i <= SourceFileIds.Count - 1; i++)
             {
                 PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;
                 // Each file is first exported into session files and then imported into the new
                 // folder. An empty id means the export failed.
                 string SessionFileId = FileEntryClass.ExportFileToSessionFiles(SourceFileIds[i].ToString(), SourceLogin);
                 // The id is recorded before the check, so cleanup also covers the failing entry.
                 SessionFileIdsToInsert.Add(SessionFileId);
                 //First export the original file to the session files
                 if (SessionFileId.Equals("").Equals(false))
                 {
                     FileEntryClass NewFileEntry = FileEntryClass.ImportSessionFileToFilestorage(SessionFileId, NewFolder.Id, SourceFileDescriptions[i].ToString(), DestiantionLogin);
                     if (NewFileEntry != null)
                     {
                         PluginClass.FileStorageForm.FileInformation.AllFiles.Add(NewFileEntry);
                         PluginClass.FileStorageForm.FileInformation.InsertIntoFileStructure(NewFileEntry, DestiantionLogin);
                         SizeInCaseOfError = SizeInCaseOfError + NewFileEntry.FileSize;
                     }
                     else
                     {
                         //Remove all SessionFileIds to delete to free space before this folder will be deleted!
                         FileEntryClass.DeleteSessionFiles(SessionFileIdsToInsert);
                         return false;
                     }
                 }
                 else
                 {
                     //Remove all SessionFileIds to delete to free space before this folder will be deleted!
                     FileEntryClass.DeleteSessionFiles(SessionFileIdsToInsert);
                     return false;
                 }
             }

             //After all files are inserted I have to renew the quotas
             for (int lll = 0; lll <= PluginClass.FileStorageForm.FileInformation.QuotaList.Count - 1; lll++)
             {
                 QuotaEntryClass SingleQuotaEntry = (QuotaEntryClass)PluginClass.FileStorageForm.FileInformation.QuotaList[lll];
                 if (SingleQuotaEntry.Login.Equals(DestiantionLogin))
                 {
                     SingleQuotaEntry = QuotaEntryClass.GetActualQuotas(DestiantionLogin);
                     if (SingleQuotaEntry == null)
                     {
                         return false;
                     }
                     PluginClass.FileStorageForm.FileInformation.QuotaList.RemoveAt(lll);
                     PluginClass.FileStorageForm.FileInformation.QuotaList.Add(SingleQuotaEntry);
                 }
             }

             // Subfolders are copied into the new folder's id, and the first failure stops the
             // copy.
             for (int i = 0; i <= SourceFolder.FolderEntries.Count - 1; i++)
             {
                 FolderClass SubFolder = (FolderClass)SourceFolder.FolderEntries[i];
                 //Recursive call of this function for all subdirectories
                 if (FolderEntryClass.CopyFolderDirectly(SubFolder.FolderInformation.Id, SourceLogin, NewFolder.Id, DestiantionLogin).Equals(false))
                 {
                     //Remove all SessionFileIds to delete to free space before this folder will be deleted!
                     FileEntryClass.DeleteSessionFiles(SessionFileIdsToInsert);
                     return false;
                 }
             }
             return true;
         }

         /// <summary>
         /// This functions recursively checks if in this folder are any folders of another user inside.
         /// </summary>
         /// <param name="SingleFolder">The folder that should be checked.</param>
         /// <returns></returns>
         public static bool CheckForOwnFilesAndFolders(FolderClass SingleFolder)
         {
             //First scan for files
             for (int i = 0; i <= SingleFolder.FileEntries.Count - 1; i++)
             {
                 FileEntryClass FileToCheck = (FileEntryClass)SingleFolder.FileEntries[i];
                 // An item counts as own when its creation user's login equals the current
                 // username. The first foreign item returns false.
                 if (FileToCheck.CreationUser.Login.Equals(MainForm.WebweaverConfiguration.Username).Equals(false))
                 {
                     return false;
                 }
             }

             //Then scan for subfolders and run through this function recursively.
             for (int i = 0; i <= SingleFolder.FolderEntries.Count - 1; i++)
             {
                 FolderClass FolderToCheck = (FolderClass)SingleFolder.FolderEntries[i];
                 // A subfolder is checked itself before its contents. An empty folder counts as
                 // own.
                 if (FolderToCheck.FolderInformation.CreationUser.Login.Equals(MainForm.WebweaverConfiguration.Username).Equals(false))
                 {
                     return false;
                 }
                 if (FolderEntryClass.CheckForOwnFilesAndFolders(FolderToCheck).Equals(false))
                 {
                     return false;
                 }
             }

             //If nothing was changed, I now have folders that are only of me.
             return true;
         }
    }
}
