using System;
using System.IO;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using Webweaver;
using Plugin;

namespace Filestorage
{
	public class DownloadThreadClass
	{
		#region Variables
		public static Thread DownloadThread = null;
		public bool Result;
		private static bool FileDrag = false;
		public static Queue<DownloadInformationClass> UnhandledDownloads = new Queue<DownloadInformationClass>(10);
		public static bool DownloadingForDrag = false;
		public static bool IsDownloading = false;
		#endregion

		#region Constructor
		public DownloadThreadClass(string ServerLogin, ArrayList IdList, string Path)
		{
			DownloadInformationClass TempList = new DownloadInformationClass();
			TempList.Login = ServerLogin;
			TempList.FileIdList = IdList;
			TempList.LocalPath = Path;
			TempList.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			lock(DownloadThreadClass.UnhandledDownloads)
			{
				DownloadThreadClass.UnhandledDownloads.Enqueue(TempList);

				if(DownloadThreadClass.DownloadThread != null)
				{
					Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
					return;
				}
			}

			try
			{
				DownloadThreadClass.DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
				Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
				DownloadThreadClass.DownloadThread.Start();
			}
			catch(Exception)
			{

			}

		}

		public DownloadThreadClass(string ServerLogin, ArrayList IdList, ArrayList LocalFilePathListForDrag)
		{
			DownloadInformationClass TempList = new DownloadInformationClass();
			TempList.Login = ServerLogin;
			TempList.FileIdList = IdList;
			TempList.LocalPath = "";
			TempList.LocalPathListForDragFiles = LocalFilePathListForDrag;
			TempList.DragFile = true;
			TempList.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			lock(DownloadThreadClass.UnhandledDownloads)
			{
				DownloadThreadClass.UnhandledDownloads.Enqueue(TempList);

				if(DownloadThreadClass.DownloadThread != null)
				{
					Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
					return;
				}
			}

			try
			{
				DownloadThreadClass.DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
				Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
				DownloadThreadClass.DownloadThread.Start();
			}
			catch(Exception)
			{

			}

		}

		public DownloadThreadClass(string ServerLogin, string FileId, long PartSize)
		{
			DownloadInformationClass TempList = new DownloadInformationClass();
			TempList.Login = ServerLogin;
			TempList.FileIdList = new ArrayList();
			TempList.FileIdList.Add(FileId);
			TempList.PartSize = PartSize;
			TempList.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			lock(DownloadThreadClass.UnhandledDownloads)
			{
				DownloadThreadClass.UnhandledDownloads.Enqueue(TempList);

				if(DownloadThreadClass.DownloadThread != null)
				{
					Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
					return;
				}
			}

			try
			{
				DownloadThreadClass.DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
				Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
				DownloadThreadClass.DownloadThread.Start();
			}
			catch(Exception)
			{

			}
		}

		public DownloadThreadClass(string ServerLogin, string FileId, long PartSize, bool OpenFile)
		{
			DownloadInformationClass TempList = new DownloadInformationClass();
			TempList.Login = ServerLogin;
			TempList.FileIdList = new ArrayList();
			TempList.FileIdList.Add(FileId);
			TempList.PartSize = PartSize;
			TempList.OpenFile = OpenFile;
			TempList.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			lock(DownloadThreadClass.UnhandledDownloads)
			{
				DownloadThreadClass.UnhandledDownloads.Enqueue(TempList);

				if(DownloadThreadClass.DownloadThread != null)
				{
					Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
					return;
				}
			}

			try
			{
				DownloadThreadClass.DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
				Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = true;
				DownloadThreadClass.DownloadThread.Start();
			}
			catch(Exception)
			{

			}
		}
		#endregion

		#region HandleDownloads
		private void HandleDownloads()
		{
			try
			{
				while(DownloadThreadClass.UnhandledDownloads.Count > 0)
				{
                    while (UploadThreadClass.IsUploading)
                    {
                        Thread.Sleep(10);
                    }

					DownloadThreadClass.IsDownloading = true;

					try
					{
						DownloadInformationClass SingleDownload;
						lock(DownloadThreadClass.UnhandledDownloads)
						{
							SingleDownload = DownloadThreadClass.UnhandledDownloads.Dequeue();
						}

						if(SingleDownload.OpenFile.Equals(false) && SingleDownload.DragFile.Equals(false) && !string.IsNullOrEmpty(SingleDownload.LocalPath))
						{
							this.DownloadAndSaveFilesPartial(SingleDownload.Login, SingleDownload.FileIdList, SingleDownload.LocalPath);
						}
						else if(SingleDownload.DragFile.Equals(false))
						{
							SingleDownload.LocalPath = DownloadFile(SingleDownload.FileIdList[0].ToString(), SingleDownload.Login, 0, SingleDownload.PartSize);
							if(SingleDownload.OpenFile.Equals(true))
							{
								this.OpenFile(SingleDownload);
							}
						}
						else
						{
							DownloadThreadClass.DownloadingForDrag = true;
							FileDrag = true;

							// Loop on Files
							for(int FileCounter = 0; FileCounter <= SingleDownload.FileIdList.Count-1; FileCounter++)
							{
								Plugin.PluginClass.FileStorageForm.Invoke((MethodInvoker)delegate
								{
									Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 0;
									Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum = 1;
								});
								this.DownloadAndSaveFilesPartial(SingleDownload.Login, new ArrayList(new object[] { SingleDownload.FileIdList[FileCounter] }), Path.GetDirectoryName(SingleDownload.LocalPathListForDragFiles[FileCounter].ToString()));
							}

							FileDrag = false;
							DownloadThreadClass.DownloadingForDrag = false;
						}
					}
					catch(Exception)
					{
						Thread.Sleep(10);
					}
				}
                
				DownloadThreadClass.IsDownloading = false;
                WebweaverResourcesClass MainResources2 = new WebweaverResourcesClass(typeof(FileEntryClass));
				if(Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					// Hide the progressbar in MacOS because getting no progress bar visible in the next start
					Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
				}

				lock(DownloadThreadClass.UnhandledDownloads)
				{
					if(DownloadThreadClass.UnhandledDownloads.Count > 0)
					{
						DownloadThreadClass.DownloadThread = new Thread(new ThreadStart(this.HandleDownloads));
						DownloadThreadClass.DownloadThread.Start();
					}
					else
					{
						DownloadThreadClass.DownloadThread = null;
					}
				}
			}
			catch(Exception)
			{

            }
        }
		#endregion

		#region DownloadAndSaveFilesPartial
		private void DownloadAndSaveFilesPartial(string Login, ArrayList FileIdList, string LocalPath)
		{
			WebweaverResourcesClass MainResources = new WebweaverResourcesClass(typeof(FileEntryClass));
			ArrayList ReducedFileIdList = new ArrayList();

			// Download is not allowed if the user has only read rights for files with are not creted by the user
			// Loop on all FileEntries
			for(int ActualFileEntry = 0; ActualFileEntry <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count-1; ActualFileEntry++)
			{
				FileEntryClass ActualFile = (FileEntryClass) Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[ActualFileEntry];

				// Check if file is available
				if(ActualFile.Id.Equals(FileIdList[0].ToString()) && ActualFile.Login.Equals(Login) && ActualFile.Readable.Equals(0))
				{
					string Rights = "";
					// Get the userrights on the institution
					for(int ActualInstitutionEntry = 0; ActualInstitutionEntry <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1; ActualInstitutionEntry++)
					{
						MemberOfInstitutionEntryClass SingleInstitutionEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[ActualInstitutionEntry];

						// Right on webweaver found?
						// Only for files
						if(SingleInstitutionEntry.Login.Equals(Login))
						{
							ArrayList RightList = null;

							// Own institution?
							if(Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
							{
								RightList = SingleInstitutionEntry.BaseRights;
							}
							else
							{
								RightList = SingleInstitutionEntry.MemberRights;
							}

							// Get Userright
							// Loop over all right
							for(int ActualRight = 0; ActualRight <= RightList.Count-1; ActualRight++)
							{
								if(RightList[ActualRight].ToString().StartsWith("files"))
								{
									Rights = RightList[ActualRight].ToString();
								}
							}
						}
					}

					// Check if the user has the needed rights
					if(Rights.Contains("admin").Equals(false))
					{
						System.Windows.Forms.MessageBox.Show(MainResources.GetString("Filestorage.NoDownloadRightForFileAvaiable.Text"), MainResources.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						Result = false;
						return;
					}
				}
			}

			// Check if file exists: If yes, ask for confirmation to overwrite
			// Loop on File List
			if(FileDrag.Equals(false))
			{
				for(int ActualFileId = 0; ActualFileId <= FileIdList.Count-1; ActualFileId++)
				{
					// Extract file name from ID for File exists check
					String LocalFileName = FileIdList[ActualFileId].ToString().Substring(FileIdList[ActualFileId].ToString().LastIndexOf("/"));
					LocalFileName = LocalFileName.Substring(LocalFileName.IndexOf(",") + 1);

					// File exists, ask for confirmation for overwrite this file
					if(System.IO.File.Exists(LocalPath + System.IO.Path.DirectorySeparatorChar + LocalFileName))
					{
                        var message = MainResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text").Replace("%1", LocalPath + System.IO.Path.DirectorySeparatorChar + LocalFileName);
                        if((MessageBox.Show(message, MainResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)).Equals(DialogResult.Yes))
						{
							ReducedFileIdList.Add(FileIdList[ActualFileId].ToString());
						}
					}
					// File will not exist: Create it
					else
					{
						ReducedFileIdList.Add(FileIdList[ActualFileId].ToString());
					}
				}

				FileIdList = ReducedFileIdList;
			}
			else
			{
				ReducedFileIdList = FileIdList;
			}

			if(ReducedFileIdList.Count.Equals(0))
			{
				Result = true;
				return;
			}

			// Download selected files
			long PartSize = 0;
			for(int ActualFileIdList = 0; ActualFileIdList <= ReducedFileIdList.Count-1; ActualFileIdList++)
			{
				PartSize = Plugin.PluginClass.DownloadPartSize;
				string LocalFilePath = DownloadFile(FileIdList[ActualFileIdList].ToString(), Login, 0,PartSize);

				if(LocalFilePath.Equals(""))
				{
					continue;
				}

				try
				{
					// The downloaded file is now located in the temp directory of LocalFilePath
				
					if(FileDrag.Equals(false))
					{
						// Delete file if already exists
						if(System.IO.File.Exists(LocalPath + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(LocalFilePath)) == true)
						{
							System.IO.File.Delete(LocalPath + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(LocalFilePath));
						}

						// Move file to the wnted directory
						System.IO.File.Move(LocalFilePath, LocalPath + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(LocalFilePath));
						// Delete the temp directory
						System.IO.Directory.Delete(Path.GetDirectoryName(LocalFilePath));
					}
					else
					{
						// Copy file to the wanted directory
						System.IO.File.Copy(LocalFilePath, LocalPath + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(LocalFilePath), true);
						// Delete file from temp directory
						System.IO.File.Delete(LocalFilePath);
					}
				}
				catch(Exception)
				{
					Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
					try
					{
						System.IO.File.Delete(LocalFilePath);
					}
					catch(Exception)
					{

					}
					System.Windows.Forms.MessageBox.Show(MainResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), MainResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					Result = false;
					return;
				}
			}
			Result = true;
		}	
		#endregion

		#region DownloadFile
		public static string DownloadFile(string FileId, string Login, long Offset, long PartSize)
		{
			int Counter;
			WebweaverResourcesClass MainResources = new WebweaverResourcesClass(typeof(FileEntryClass));
			if(Offset.Equals(0))
			{
				if(Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS").Equals(false))
				{
					// Set Download status message in MainForm
					try
					{
						Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 0;
						Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum = 1;
						Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = MainResources.GetString("Filestorage.FileIsDownloading.Text");
						Plugin.PluginClass.FileStorageForm.Refresh();
					}
					catch(Exception)
					{

					}
				}
				else
				{
					// Hide the progressbar in MacOS because getting no progress bar visible in the next start
					Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
					Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Visible = false;
				}

				for(Counter = 0; Counter <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count-1; Counter++)
				{
					FileEntryClass ActualFile = (FileEntryClass) Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[Counter];
					string ActualFileName = ActualFile.FileName;
					if(ActualFile.Id.Equals(FileId) && ActualFile.Login.Equals(Login) && ActualFile.FileSize > Plugin.PluginClass.MaxSizeForSinglePartDownload)
					{
						Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum = System.Convert.ToInt32(ActualFile.FileSize/PartSize);
					}

					// Download is not allowed if the user has only read rights for files with are not creted by the user
					// Check if file is available
					if(ActualFile.Id.Equals(FileId) && ActualFile.Login.Equals(Login) && ActualFile.Readable.Equals(0))
					{
						string Rights = "";
						// Get the userrights on the institution
						for(int ActualInstitutionEntry = 0; ActualInstitutionEntry <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1; ActualInstitutionEntry++)
						{
							MemberOfInstitutionEntryClass SingleInstitutionEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[ActualInstitutionEntry];

							// Right on webweaver found?
							// Only for files
							if(SingleInstitutionEntry.Login.Equals(Login))
							{
								ArrayList RightList = null;

								// Own institution?
								if(Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
								{
									RightList = SingleInstitutionEntry.BaseRights;
								}
								else
								{
									RightList = SingleInstitutionEntry.MemberRights;
								}

								// Get Userright
								// Loop over all right
								for(int ActualRight = 0; ActualRight <= RightList.Count-1; ActualRight++)
								{
									if(RightList[ActualRight].ToString().StartsWith("files"))
									{
										Rights = RightList[ActualRight].ToString();
									}
								}
							}
						}

						// Check if the user has the needed rights
						if(Rights.Contains("admin").Equals(false))
						{
							System.Windows.Forms.MessageBox.Show(MainResources.GetString("Filestorage.NoDownloadRightForFileAvaiable.Text"), MainResources.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							return "";
						}
					}
				}
			}


			try
			{
				// Request the first part of the file
				string[][][] RequestVariablesDownload = null;
				RequestVariablesDownload = new string[4][][];

				RequestVariablesDownload[0] = new string[2][];
				RequestVariablesDownload[1] = new string[2][];
				RequestVariablesDownload[2] = new string[3][];
				RequestVariablesDownload[3] = new string[4][];

				RequestVariablesDownload[0][0] = new string[2];
				RequestVariablesDownload[0][0][0] = "method";
				RequestVariablesDownload[0][0][1] = "set_session";

				RequestVariablesDownload[0][1] = new string[2];
				RequestVariablesDownload[0][1][0] = "session_id";
				RequestVariablesDownload[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				RequestVariablesDownload[1][0] = new string[2];
				RequestVariablesDownload[1][0][0] = "method";
				RequestVariablesDownload[1][0][1] = "set_options";

				RequestVariablesDownload[1][1] = new string[2];
				RequestVariablesDownload[1][1][0] = "output";
				RequestVariablesDownload[1][1][1] = "serialized";

				RequestVariablesDownload[2][0] = new string[2];
				RequestVariablesDownload[2][0][0] = "method";
				RequestVariablesDownload[2][0][1] = "set_focus";

				RequestVariablesDownload[2][1] = new string[2];
				RequestVariablesDownload[2][1][0] = "object";
				RequestVariablesDownload[2][1][1] = "files";

				RequestVariablesDownload[2][2] = new string[2];
				RequestVariablesDownload[2][2][0] = "login";
				RequestVariablesDownload[2][2][1] = Login;

				// Body
				RequestVariablesDownload[3][0] = new string[2];
				RequestVariablesDownload[3][0][0] = "method";
				RequestVariablesDownload[3][0][1] = "get_file";

				RequestVariablesDownload[3][1] = new string[2];
				RequestVariablesDownload[3][1][0] = "id";
				RequestVariablesDownload[3][1][1] = FileId;

				RequestVariablesDownload[3][2] = new string[2];
				RequestVariablesDownload[3][2][0] = "offset";
				RequestVariablesDownload[3][2][1] = Offset.ToString();

				RequestVariablesDownload[3][3] = new string[2];
				RequestVariablesDownload[3][3][0] = "limit";
				RequestVariablesDownload[3][3][1] = PartSize.ToString();

				// Set the cursor to wait after creating the Downloadrequest
				Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

				WebServiceCallerClass MainWebServiceCall = new WebServiceCallerClass();

				HandleWebWeaverWebServiceResponseClass Response = new HandleWebWeaverWebServiceResponseClass((Hashtable)MainWebServiceCall.RequestFunctionFromWebServiceResultObject(RequestVariablesDownload));

				if(Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					Hashtable File = (Hashtable) Response.GetParameterValueFromHashTable("file");

					string FileName = File["name"].ToString();

					// If the file was created on windows and downloaded on Macos, remove the forbidden chars
					FileName = FileEntryClass.RemoveSpecialCharactersFromFileName(FileName);

					//Convert file size from string to long
					long FileSize = Convert.ToInt64(File["size"].ToString());

					// Allocate buffer for the whole file data
					byte[] FileData = new byte[FileSize];
					// base64 file data of the part in the transfertable
					string FileDataAsString = File["data"].ToString();

					// decode and copy the filedata part to the file data buffer			
					byte[] DecodedFilePartData = System.Convert.FromBase64String(FileDataAsString);
					System.Array.Copy(DecodedFilePartData, 0, FileData, 0, DecodedFilePartData.Length);
					DecodedFilePartData = null;

					// path components which will be needed to write the file to local disk
					Random RandomNumber = new Random((int) DateTime.Now.Ticks);
					string FinalPath = "";

					do 
					{
						FinalPath = MainForm.TempPath + System.IO.Path.DirectorySeparatorChar + RandomNumber.Next(0,10000).ToString();
						FinalPath = FinalPath.Replace("\\\\", "\\");
					} while(System.IO.Directory.Exists(FinalPath) == true);

					string Path = "";
					Path = FinalPath + System.IO.Path.DirectorySeparatorChar + FileName;

					// Loop over the wholefilesize and call AppendLocalFile to get all defined parts of the whole file
					// 'Offset + PartSize >= FileSize' because first part is downloaded by the calling procedure
					while(Offset + PartSize < FileSize)
					{

						Offset = Offset + PartSize;
						Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Value + 1;

						// a web call with a file is bigger than one part needed.
						// function call again to get the rest

						byte[] DecodedFilePartDataContents = AppendLocalFile(FileId, Login, Convert.ToInt32(Offset), PartSize);
						if(DecodedFilePartDataContents == null)
						{
							throw new System.Exception();
						}

						// copy the recieved part to the file data buffer				
						Array.Copy(DecodedFilePartDataContents, 0, FileData, Offset, DecodedFilePartDataContents.Length);

						// Force collect to cleanup the memory on is not relased immedately (this happens more observed more often than expected)
						GC.Collect();
					}

					try
					{
						// Create the TargetDirectory
						System.IO.Directory.CreateDirectory(FinalPath);

						// Write the downloaded file content to a local file
						using(FileStream LocalDownloadFile = new FileStream(Path, FileMode.Create))
						{
							LocalDownloadFile.Write(FileData, 0, FileData.Length);
							LocalDownloadFile.Close();
						}

						Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = Plugin.PluginClass.FileStorageForm.MainProgressBar.Maximum;

						// Only clear or delete progressbar if the new download has to be started
						if(DownloadThreadClass.UnhandledDownloads.Count.Equals(0))
						{
							// Clear download progressbar && status strip only if no new download should start now and upload is also completed
							if(UploadThreadClass.UnhandledUploads.Count.Equals(0))
							{
								Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
							}

							Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = MainResources.GetString("Filestorage.Ready.Text");
						}

						Plugin.PluginClass.FileStorageForm.MainProgressBar.Value = 0;
						Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

						return Path;
					}

					catch(Exception)
					{
						Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
						System.Windows.Forms.MessageBox.Show(MainResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), MainResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						return "";
					}
				}
				else
				{
					Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;
					//result=true false retry is handled here

					// Result = false
					if(Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						//session_id, if result = false
						string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

						return DownloadFile(FileId, Login, Offset, PartSize);
					}

					// Result = false
					if(Response.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						//session_id, if result = false, for RESUME, before calling the next function
						string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						//we are in the next part after retry, because resumes are not supported.
						return "";
					}

					if(Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						//session_id, if result = false, for ERROR after session_id we got the error
						string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

						string ErrorMessage = (string) Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass MainResources2 = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), MainResources2.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						// Go no further in this case
						return "";
					}

					if(Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						//session_id, if result = false, for FATAL after session_id we got the error message
						string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

						string ErrorMessage = (string) Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass MainResources2 = new WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
						System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), MainResources2.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						// Go no further in this case
						return "";
					}
					// Go no further in this case
					return "";
				}
			}
			catch(Exception e8)
			{
				Plugin.PluginClass.FileStorageForm.Cursor = Cursors.Default;

				if(e8.ToString().Contains("System.Threading.ThreadAbortException").Equals(false))
				{
					MessageBox.Show(MainResources.GetString("Admin.ConnectionFailure.Text"), MainResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				
				return "";
			}
		}
		#endregion

		#region Append Method
		private static byte[] AppendLocalFile(string FileId, string Login, int Offset, long PartSize)
		{
			HandleWebWeaverWebServiceResponseClass Response = null;

			try
			{
				string[][][] RequestVariablesDownload = null;
				RequestVariablesDownload = new string[4][][];

				RequestVariablesDownload[0] = new string[2][];
				RequestVariablesDownload[1] = new string[2][];
				RequestVariablesDownload[2] = new string[3][];
				RequestVariablesDownload[3] = new string[4][];

				RequestVariablesDownload[0][0] = new string[2];
				RequestVariablesDownload[0][0][0] = "method";
				RequestVariablesDownload[0][0][1] = "set_session";

				RequestVariablesDownload[0][1] = new string[2];
				RequestVariablesDownload[0][1][0] = "session_id";
				RequestVariablesDownload[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				RequestVariablesDownload[1][0] = new string[2];
				RequestVariablesDownload[1][0][0] = "method";
				RequestVariablesDownload[1][0][1] = "set_options";

				RequestVariablesDownload[1][1] = new string[2];
				RequestVariablesDownload[1][1][0] = "output";
				RequestVariablesDownload[1][1][1] = "serialized";

				RequestVariablesDownload[2][0] = new string[2];
				RequestVariablesDownload[2][0][0] = "method";
				RequestVariablesDownload[2][0][1] = "set_focus";

				RequestVariablesDownload[2][1] = new string[2];
				RequestVariablesDownload[2][1][0] = "object";
				RequestVariablesDownload[2][1][1] = "files";

				RequestVariablesDownload[2][2] = new string[2];
				RequestVariablesDownload[2][2][0] = "login";
				RequestVariablesDownload[2][2][1] = Login;

				// Body
				RequestVariablesDownload[3][0] = new string[2];
				RequestVariablesDownload[3][0][0] = "method";
				RequestVariablesDownload[3][0][1] = "get_file";

				RequestVariablesDownload[3][1] = new string[2];
				RequestVariablesDownload[3][1][0] = "id";
				RequestVariablesDownload[3][1][1] = FileId;

				RequestVariablesDownload[3][2] = new string[2];
				RequestVariablesDownload[3][2][0] = "offset";
				RequestVariablesDownload[3][2][1] = Offset.ToString();

				RequestVariablesDownload[3][3] = new string[2];
				RequestVariablesDownload[3][3][0] = "limit";
				RequestVariablesDownload[3][3][1] = PartSize.ToString();

				// Set the cursor to wait after creating the Downloadrequest
				Plugin.PluginClass.FileStorageForm.Cursor = Cursors.WaitCursor;

				WebServiceCallerClass MainWebServiceCall = new WebServiceCallerClass();

				Response = new HandleWebWeaverWebServiceResponseClass((Hashtable)MainWebServiceCall.RequestFunctionFromWebServiceResultObject(RequestVariablesDownload));

				if(Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					//Get SessionID
					string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					// Get Downloaded file from transfer variables
					Hashtable File = (Hashtable) Response.GetParameterValueFromHashTable("file");
					string FileName = File["name"].ToString();
					long FileSize = Convert.ToInt64(File["size"].ToString());

					// base64 file data of the part in the transfertable
					string FileDataAsString = File["data"].ToString();

					// decode the filedata part and save it in a seperate buffer but not yet copy to the whole filedata
					byte[] DecodedFilePartData = System.Convert.FromBase64String(FileDataAsString); 
					return DecodedFilePartData;
				}

				// Result = false
				if(Response.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					//session_id, if result = false, for resume befor calling the next function , here again.
					string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					return AppendLocalFile(FileId, Login, Offset, PartSize);
				}


				if(Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					//session_id, if result = false
					string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
				}


				if(Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					//session_id, if result = false
					string SessionId = (string) Response.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
				}

				return null;
			}
			catch(Exception)
			{
				return null;
			}
		}
		#endregion

		#region OpenFile
		private void OpenFile(DownloadInformationClass SingleDownload)
		{
			WebweaverResourcesClass MainResources = new WebweaverResourcesClass(typeof(MainForm));

			string LocalFilePath = SingleDownload.LocalPath;
			if(LocalFilePath.Equals(""))
			{
				Plugin.PluginClass.FileStorageForm.MainProgressBar.Visible = false;
				Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = MainResources.GetString("Filestorage.Ready.Text");
				Plugin.PluginClass.FileStorageForm.MainStatusStrip.Refresh();
				return;
			}

			// Check if license is true
			// If not: Warn the User and open the file
			try
			{
				if(MainForm.IsLicensed.Equals(false) && MainForm.AllwaysAllowedFileExtensions.Contains(Path.GetExtension(LocalFilePath).Substring(1)) == false)
				{
					System.Windows.Forms.MessageBox.Show(MainResources.GetString("Filestorage.ReadOnlyModusWarningAtFileDoubleClick.Text"), MainResources.GetString("Filestorage.ReadOnlyModusWarningAtFileDoubleClick.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					Process NotepadProcess = new Process();
					NotepadProcess.StartInfo.ErrorDialog = true;
					NotepadProcess.StartInfo.FileName = LocalFilePath;
					NotepadProcess.Start();
					return;
				}
				else
				{

					if(Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
					{
						// Open the file
						Process NotepadProcess = new Process();
						NotepadProcess.StartInfo.ErrorDialog = true;
						NotepadProcess.StartInfo.FileName = LocalFilePath;

						// Create the read only copy for the file if the user has only 'files' rights
						if(SingleDownload.MemberRightsInFilestorage.Equals("files"))
						{
							try
							{
								System.IO.File.SetAttributes(LocalFilePath, System.IO.FileAttributes.ReadOnly);
							}
							catch(Exception)
							{

							}
						}

						NotepadProcess.Start();
					}
					else
					{
						// Wait 500 Milliseconds to slow down the process otherwiese Mono can start the progress to fast
						Thread.Sleep(500);

						// MacOS or Linux
						// Open with default application
						if(Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
						{
							// Open the file
							Process OpenProcess = new Process();
							OpenProcess.StartInfo.ErrorDialog = true;
							OpenProcess.StartInfo.FileName = "open";
							OpenProcess.StartInfo.Arguments = @"""" + LocalFilePath + @"""";
							OpenProcess.Start();
							return;
						}
						else
						{
							// Open the file
							Process OpenProcess = new Process();
							OpenProcess.StartInfo.ErrorDialog = true;
							OpenProcess.StartInfo.FileName = LocalFilePath;
							OpenProcess.Start();
						}
					}
				}
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show(MainResources.GetString("Filestorage.FileExtensionIsNotRegistered.Text"), MainResources.GetString("Filestorage.FileExtensionIsNotRegistered.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return;
			}
			// Register the file for synchronisation
			MainForm.OpenFileList.Add(LocalFilePath);
			
			// The Timer for the thread with starts a thread for the file change check
			try
			{
				TimerCallback TempCallBack = new TimerCallback(FileChangeCheckClass.DoThread);
				System.Threading.Timer TempTimer = null;
				string FileCreatorLogin = "";

				ThreadObjectClass OldThreadObject = new ThreadObjectClass();
				OldThreadObject.FilePath = LocalFilePath;
				OldThreadObject.ServerFileId = SingleDownload.FileIdList[0].ToString();
				OldThreadObject.ServerLogin = SingleDownload.Login;

				// Loop on file list to get comments
				for(int ActualEntry = 0; ActualEntry <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles.Count-1; ActualEntry++)
				{
					FileEntryClass Temp = (FileEntryClass)  Plugin.PluginClass.FileStorageForm.FileInformation.AllFiles[ActualEntry];
					if(Temp.Id.Equals(SingleDownload.FileIdList[0].ToString()) && Temp.Login.Equals(SingleDownload.Login))
					{
						OldThreadObject.Description = Temp.Description;
						FileCreatorLogin = Temp.CreationUser.Login;
					}
				}

				// User has only rights to browse files
				if(MainForm.MemberRightsInSelectedFolderLogin.Equals("files"))
				{
					OldThreadObject.CanWriteBack = false;
					return;
				}
				else
				{
					if(MainForm.MemberRightsInSelectedFolderLogin.Equals("files_write"))
					{
						if(FileCreatorLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username).Equals(false))
						{
							OldThreadObject.IsOwnerOfFile = false;}
					}
					else
					{
						// User has rights to write or admin files
						OldThreadObject.CanWriteBack = true;
					}
				}
				// Get LastWriteTime
				OldThreadObject.LastWriteTime = System.IO.File.GetLastWriteTime(LocalFilePath);

				// Timer arguments are copied
				TempTimer = new System.Threading.Timer(TempCallBack, OldThreadObject, 10000, 4000);
			
				OldThreadObject.FileTimer = TempTimer;

				// Register the file for the file change check
				MainForm.FileCheckArrayList.Add(OldThreadObject);

				// Additional Information for Synchronisation class
				if(Plugin.PluginClass.SynchronizeOwnTempPath.Equals(true))
				{
					SynchronizeFileEntryClass SynchronizeFileEntry = new SynchronizeFileEntryClass();
					SynchronizeFileEntry.Login = SingleDownload.Login;
					SynchronizeFileEntry.LocalFilePath = LocalFilePath;
					SynchronizeFileEntry.FileId = SingleDownload.FileIdList[0].ToString();
					SynchronizeFileEntry.SaveTime = System.IO.File.GetLastWriteTime(LocalFilePath).Ticks;
					MainForm.SynchronizeFileList.Add(SynchronizeFileEntry);
				}
			}
			catch(Exception)
			{

            }
        }
        #endregion

        #region DoFileDrag
        private void DoFileDrag(ArrayList FilePathList)
		{
			if(FilePathList.Count.Equals(0))
			{
				return;
			}

			// Copy all file path references to the drag file list
			StringCollection DragFileName = new StringCollection();
			for(int ActualEntry = 0; ActualEntry <= FilePathList.Count-1; ActualEntry++)
			{
				DragFileName.Add(FilePathList[ActualEntry].ToString());
			}
			
			// Create the DataObject and add the filenames
			DataObject DragObject = new DataObject();
			DragObject.SetFileDropList(DragFileName);

			// Start the drag and drop
			MessageBox.Show(Plugin.PluginClass.FileStorageForm.FileListView.DoDragDrop(DragObject, DragDropEffects.All).ToString());
			
			// Delete files from temporary filestorage folder
			for(int ActualEntry = 0; ActualEntry <= FilePathList.Count-1; ActualEntry++)
			{
				try
				{
					System.IO.File.Delete(FilePathList[ActualEntry].ToString());
				}
				catch(Exception)
				{

				}
			}

			// Renable drag and drop on the listview
			Plugin.PluginClass.FileStorageForm.FileDragStarted = false;
		}
		#endregion
	}
}
