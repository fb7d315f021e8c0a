using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using MideTec;

namespace Filestorage
{
	public class DownloadThread
	{
		public static Queue<DownloadInformation> unhandledDownloads = new Queue<DownloadInformation>(10);
		
		public static bool DownloadingForDrag { get; set; }
		public static bool IsDownloading { get; set; }
		
		private static bool fileDrag = false;
		
		public static Queue<DownloadInformation> UnhandledDownloads {
			get {
				return unhandledDownloads;
			}
			set {
				unhandledDownloads = value;
			}
		}
		
		public static Thread downloadThread;
		
		public bool Result { get; set; }
		
		public DownloadThread(string serverLogin, List<string> idList, string path)
		{
			DownloadInformation downloadInformation = new DownloadInformation();
			downloadInformation.Login = serverLogin;
			downloadInformation.FileIdList = idList;
			downloadInformation.LocalPath = path;
			// The folder rights are captured at enqueue time, so a later folder change does not
			// affect this request.
			downloadInformation.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			
			lock(DownloadThread.unhandledDownloads)
			{
				DownloadThread.UnhandledDownloads.Enqueue(downloadInformation);
			}
			
			// Each constructor only enqueues a request. A worker thread is started only if none is
			// running, otherwise the running one will pick this request up.
			if(DownloadThread.downloadThread != null)
			{
				Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
			}else
			{
				try {
					DownloadThread.downloadThread = new Thread(HandleDownloads);
					Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
					DownloadThread.downloadThread.Start();
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
				}
			}
		}
		
		public DownloadThread(string serverLogin, List<string> idList, List<string> localFilePathListForDrag)
		{
			DownloadInformation downloadInformation = new DownloadInformation();
			downloadInformation.Login = serverLogin;
			downloadInformation.FileIdList = idList;
			downloadInformation.LocalPath = string.Empty;
			downloadInformation.LocalPathListForDragFiles = localFilePathListForDrag;
			downloadInformation.DragFile = true;
			downloadInformation.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			
			lock(DownloadThread.unhandledDownloads)
			{
				DownloadThread.UnhandledDownloads.Enqueue(downloadInformation);
			}
			
			if(DownloadThread.downloadThread != null)
			{
				Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
			}else
			{
				try {
					DownloadThread.downloadThread = new Thread(HandleDownloads);
					Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
					DownloadThread.downloadThread.Start();
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
				}
			}
		}
		
		/// <summary>
		/// A single file with an explicit chunk size, saved to the temp folder and not moved
		/// anywhere else.
		/// </summary>
		public DownloadThread(string serverLogin, string fileId, long partSize)
		{
			DownloadInformation downloadInformation = new DownloadInformation();
			downloadInformation.Login = serverLogin;
			downloadInformation.FileIdList = new List<string>();
			downloadInformation.FileIdList.Add(fileId);
			downloadInformation.PartSize = partSize;
			downloadInformation.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			
			lock(DownloadThread.unhandledDownloads)
			{
				DownloadThread.UnhandledDownloads.Enqueue(downloadInformation);
			}
			
			if(DownloadThread.downloadThread != null)
			{
				Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
			}else
			{
				try {
					DownloadThread.downloadThread = new Thread(HandleDownloads);
					Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
					DownloadThread.downloadThread.Start();
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
				}
			}
		}
		
		public DownloadThread(string serverLogin, string fileId, long partSize, bool openFile)
		{
			DownloadInformation downloadInformation = new DownloadInformation();
			downloadInformation.Login = serverLogin;
			downloadInformation.FileIdList = new List<string>();
			downloadInformation.FileIdList.Add(fileId);
			downloadInformation.PartSize = partSize;
			downloadInformation.OpenFile = openFile;
			downloadInformation.MemberRightsInFilestorage = MainForm.MemberRightsInSelectedFolderLogin;
			
			lock(DownloadThread.unhandledDownloads)
			{
				DownloadThread.UnhandledDownloads.Enqueue(downloadInformation);
			}
			
			if(DownloadThread.downloadThread != null)
			{
				Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
			}else
			{
				try {
					DownloadThread.downloadThread = new Thread(HandleDownloads);
					Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = true;
					DownloadThread.downloadThread.Start();
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
				}
			}
		}
		
		private void HandleDownloads()
		{
			// A single worker thread drains the shared queue. New requests added while it runs are
			// picked up by the same loop.
			while(DownloadThread.unhandledDownloads.Count > 0)
			{
				while(UploadThread.IsUploading) Thread.Sleep(100);
				
				DownloadThread.IsDownloading = true;
				
				try {
					DownloadInformation singleDownload;
					lock(DownloadThread.unhandledDownloads)
					{
						singleDownload = DownloadThread.unhandledDownloads.Dequeue();
					}
					
					if(!singleDownload.OpenFile && !singleDownload.DragFile && !string.IsNullOrEmpty(singleDownload.LocalPath))
					{
						this.DownloadAndSaveFilesPartial(singleDownload.Login, singleDownload.FileIdList, singleDownload.LocalPath);
					}else
					{
						if(!singleDownload.DragFile)
						{
							// DownloadFile returns an empty string on any failure, and OpenFile
							// treats an empty path as "nothing to open".
							singleDownload.LocalPath = DownloadThread.DownloadFile(singleDownload.FileIdList[0], singleDownload.Login, 0, singleDownload.PartSize);
							if(singleDownload.OpenFile) this.OpenFile(singleDownload);
						}else
						{
							// While these flags are set, DownloadAndSaveFilesPartial skips the
							// overwrite questions and copies into the drop folder.
							DownloadThread.DownloadingForDrag = true;
							fileDrag = true;
							for (int i = 0; i < singleDownload.FileIdList.Count; i++) {
								
								Plugin.PluginClass.SetFileStorageFormMainProgressBarValue(0);
								Plugin.PluginClass.GetFileStorageForm().SetMaximumMainProgressBar(1);
								
								this.DownloadAndSaveFilesPartial(singleDownload.Login, new List<string> { singleDownload.FileIdList[i] }, Path.GetDirectoryName(singleDownload.LocalPathListForDragFiles[i]));
							}
							
							fileDrag = false;
							DownloadThread.DownloadingForDrag = false;
						}
					}
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
					Thread.Sleep(100);
				}
			}
			
			// Clearing the thread reference lets the next constructor start a fresh worker; a
			// request queued after the loop ended gets a fresh worker here.
			DownloadThread.IsDownloading = false;
			lock(DownloadThread.unhandledDownloads)
			{
				if(DownloadThread.unhandledDownloads.Count > 0)
				{
					DownloadThread.downloadThread = new Thread(HandleDownloads);
					DownloadThread.downloadThread.Start();
				}else
				{
					DownloadThread.downloadThread = null;
				}
			}
		}
		
		private void DownloadAndSaveFilesPartial(string login, List<string> fileIdList, string localPath)
		{
			List<string> newFileIdList = new List<string>();
			
			foreach (FileEntry fileEntry in WebweaverFileInformation.AllFileEntries.Values) {
				
				if(fileEntry.Id == fileIdList[0] && fileEntry.Login == login && !fileEntry.Readable)
				{
					// One unreadable file without admin rights stops the whole batch. Result is
					// false and no file in fileIdList is downloaded.
					if(!WebweaverFileInformation.GetFilesRight(login).Contains("admin"))
					{
						MessageBox.Show(WebweaverResources.GetString("Filestorage.NoReadableRightForFilesAvaiable.Text"),
						                WebweaverResources.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"),
						                MessageBoxButtons.OK, MessageBoxIcon.Information);
						
						this.Result = false;
						return;
					}
				}
			}
			
			if(!fileDrag)
			{
				for (int i = 0; i < fileIdList.Count; i++) {
					// The local name is taken from the id after the last '/', then after the first
					// ','. For example, "x/y/12,report.pdf" gives "/12,report.pdf" and then
					// "report.pdf".
					string fileName = fileIdList[i].Substring(fileIdList[i].LastIndexOf("/"));
					fileName = fileName.Substring(fileName.IndexOf(",")+1);
					
					if(File.Exists(localPath+WebweaverResources.directorySeparator+fileName))
					{
						string fileOverwriteQuestion = WebweaverResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Text");
						
						var currentResult = MessageBox.Show(fileOverwriteQuestion.Replace("%1", localPath+WebweaverResources.directorySeparator+fileName),
						                WebweaverResources.GetString("Filestorage.FileEntryClass.DownloadAndOverwriteFileQuestion.Title"),
						                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						
						// Files the user declines to overwrite are dropped from the list, and the
						// rest still download.
						if(currentResult == System.Windows.Forms.DialogResult.Yes)
							newFileIdList.Add(fileIdList[i]);
					}else
					{
						newFileIdList.Add(fileIdList[i]);
					}
				}
				
				fileIdList = newFileIdList;
			}else
			{
				newFileIdList = fileIdList;
			}
			
			// When every file was declined, nothing is fetched and the run still counts as
			// successful.
			if(newFileIdList.Count == 0)
			{
				this.Result = true;
			}else
			{
				foreach (string id in newFileIdList) {
					
					string completePath = DownloadThread.DownloadFile(id, login, 0, PriveTix.MainFileEntry.upAndDownloadPartSize);//uploadDownloadPartSize in bytes!
					
					if(!string.IsNullOrEmpty(completePath))
					{
						try {
							
							if(!fileDrag)
							{
								// File.Move throws if the target exists, so the confirmed
								// overwrite is done by deleting the target first.
								if(File.Exists(localPath+WebweaverResources.directorySeparator+Path.GetFileName(completePath))) File.Delete(localPath+WebweaverResources.directorySeparator+Path.GetFileName(completePath));
								
								File.Move(completePath, localPath+WebweaverResources.directorySeparator+Path.GetFileName(completePath));
								
								// Directory.Delete without recursion only succeeds on an empty
								// folder. After the move, the GUID folder holds nothing.
								Directory.Delete(Path.GetDirectoryName(completePath));
							}else
							{
								// Dropped files overwrite any existing file at the drop target
								// without asking, because the overwrite question is skipped while
								// fileDrag is set.
								File.Copy(completePath, localPath+WebweaverResources.directorySeparator+Path.GetFileName(completePath), true);
								File.Delete(completePath);
							}
						} catch (Exception exception) {
							Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);

							Plugin.PluginClass.GetFileStorageForm().Cursor = Cursors.Default;
							
							try {
								// The temp copy is removed on failure so it does not linger. A
								// failure here is only logged.
								File.Delete(completePath);
							} catch (Exception exception1) {
								Debug.WriteLine(exception1.Message + Environment.NewLine + exception1.StackTrace);
							}
							
							MessageBox.Show(WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"),
							                WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"),
							                MessageBoxButtons.OK, MessageBoxIcon.Stop);
							
							this.Result = false;
							return;
						}
					}
				}
				
				this.Result = true;
			}
		}
		
		public static string DownloadFile(string fileId, string currentLogin, long offset, long partSize)
		{
			// Progress setup and the read-right check run only on the first call for a file
			// (offset 0). A RETRY with a later offset skips them.
			if(offset == 0)
			{
				try {
					Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Value = 0;
					Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Maximum = 1;
					Plugin.PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.FileIsDownloading.Text");
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
				}
				
				foreach (FileEntry fileEntry in WebweaverFileInformation.AllFileEntries.Values) {
					
					string fileName = fileEntry.FileName;
					
					if(fileEntry.Id == fileId && fileEntry.Login == currentLogin && fileEntry.FileSize > partSize)
						Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Maximum = Convert.ToInt32((fileEntry.FileSize / partSize));
					
					// Unreadable files may only be fetched by someone whose files right contains
					// "admin". Otherwise an empty path is returned and nothing is downloaded.
					if(fileEntry.Id == fileId && fileEntry.Login == currentLogin && !fileEntry.Readable
					   && !WebweaverFileInformation.GetFilesRight(currentLogin).Contains("admin"))
					{
						MessageBox.Show(WebweaverResources.GetString("Filestorage.NoDownloadRightForFileAvaiable.Text"),
						                WebweaverResources.GetString("Filestorage.NoDownloadRightForFileAvaiable.Title"),
						                MessageBoxButtons.OK, MessageBoxIcon.Information);
						
						return string.Empty;
					}
				}
			}
			
			try {
				
				string[][][] xml = new string[4][][];
				
				xml[0] = DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
				xml[1] = DataTypes.SetOptions(string.Empty);
				xml[2] = DataTypes.SetFocus("files", currentLogin);
				
				xml[3] = new string[4][];
				xml[3][0] = new string[] {"method", "get_file"};
				xml[3][1] = new string[] {"id", fileId};
				xml[3][2] = new string[] {"offset", offset.ToString()};
				xml[3][3] = new string[] {"limit", partSize.ToString()};
				
				Plugin.PluginClass.GetFileStorageForm().Cursor = Cursors.WaitCursor;
				
				PriveTix.WebServiceCaller caller = new PriveTix.WebServiceCaller();
				PriveTix.HandleWebWeaverWebServiceResponse callBackResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)caller.RequestFunctionFromWebServiceResultObject(xml));
				
				if (callBackResponse.GetParameterBoolFromHashTable("result"))
				{
					//set the new sessionId
					PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)callBackResponse.GetParameterValueFromHashTable("session_id");
					
					Hashtable response = (Hashtable)callBackResponse.GetParameterValueFromHashTable("file");
					
					string fileName = response["name"].ToString();
					fileName = FileEntry.RemoveSpecialCharactersFromFileName(fileName);
					
					long size = Convert.ToInt64(response["size"].ToString());
					
					string data = response["data"].ToString();
					
					byte[] firstPartOfFileAsByte = Convert.FromBase64String(data);
					
					// The whole file is held in one byte array of length size, so size must fit an
					// int. The first chunk may not be longer than the total size the server
					// reports.
					if(size < 0 || size > int.MaxValue || firstPartOfFileAsByte.Length > size)
						throw new InvalidDataException();
					
					byte[] fileSizeAndData = new byte[size];
					
					Array.Copy(firstPartOfFileAsByte, 0, fileSizeAndData, 0, firstPartOfFileAsByte.Length);
					
					firstPartOfFileAsByte = null;
					
					string localDirectory = Plugin.PluginClass.TempPath+WebweaverResources.directorySeparator+PriveTix.ConfigurationClass.WebweaverConfiguration.username;
					// Each download gets its own GUID folder under the temp path, so two files
					// with the same name never collide before they are moved.
					localDirectory =localDirectory+WebweaverResources.directorySeparator+Guid.NewGuid().ToString();
					// Doubled separators from joining the parts are collapsed to single ones.
					localDirectory = localDirectory.Replace(@"\\", @"\");
					string completePath = localDirectory+WebweaverResources.directorySeparator+fileName;
					
					// Chunks are fetched until offset + partSize reaches size. For example, size
					// 2500 and partSize 1000: the first reply covers 0–999, then the loop fetches
					// at 1000 and 2000 and stops because 2000 + 1000 >= 2500, so three requests in
					// all.
					while((offset + partSize) < size)
					{
						offset = offset + partSize;
						
						Plugin.PluginClass.GetFileStorageForm().IncrementMainProgressBar();
						
						// The loop condition keeps the new offset below size, and size is at most
						// int.MaxValue, so the conversion to int cannot overflow.
						byte[] appendTempDataHash = DownloadThread.AppendLocalFile(fileId, currentLogin, Convert.ToInt32(offset), partSize);

						if(appendTempDataHash == null)
							throw new Exception();
						// Each appended chunk must fit in the space left after offset, or
						// Array.Copy would write past the buffer.
						if(offset < 0 || appendTempDataHash.Length > size - offset)
							throw new InvalidDataException();
						Array.Copy(appendTempDataHash, 0, fileSizeAndData, offset, appendTempDataHash.Length);
						
						// Each chunk's decoded array is garbage once copied. Collecting here keeps
						// memory near one file buffer plus one chunk.
						GC.Collect();
					}
					
					try {
						Directory.CreateDirectory(localDirectory);
						using(FileStream objFilestream = new FileStream(completePath, FileMode.Create))
						{
							objFilestream.Write(fileSizeAndData, 0, fileSizeAndData.Length);
						}

						Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Value = Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Maximum;
						
						// The progress bar is hidden only when no downloads and no uploads are
						// still queued.
						if(DownloadThread.unhandledDownloads.Count == 0)
						{
							if(UploadThread.UnhandledUploads.Count == 0)
								Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = false;
							
							Plugin.PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.Ready.Text");
						}
						
						Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Value = 0;
						Plugin.PluginClass.GetFileStorageForm().Cursor = Cursors.Default;
						
						return completePath;
					} catch (Exception exception) {
						Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
						
						Plugin.PluginClass.GetFileStorageForm().Cursor = Cursors.Default;
						
						MessageBox.Show(WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"),
						                WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"),
						                MessageBoxButtons.OK, MessageBoxIcon.Stop);
						
						return string.Empty;
					}
				}else
				{
					Plugin.PluginClass.GetFileStorageForm().Cursor = Cursors.Default;
					
					PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)callBackResponse.GetParameterValueFromHashTable("session_id");
					
					string result = callBackResponse.GetParameterValueFromHashTable("result").ToString();
					
					if(result == "RETRY")
					{
						// The same request, with the same offset and limit, is sent again after
						// the new session id is stored.
						return DownloadThread.DownloadFile(fileId, currentLogin, offset, partSize);
					}else if(result == "RESUME")
					{
						// RESUME on the first request ends this download with an empty path, and
						// the caller treats that as "no file".
						return string.Empty;
					}else if(result == "ERROR" || result == "FATAL")
					{
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)callBackResponse.GetParameterValueFromHashTable("error")),
						                WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
						                MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}

					return string.Empty;
				}
			} catch (Exception exception) {
				Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
				
				Plugin.PluginClass.GetFileStorageForm().Cursor = Cursors.Default;
				
				return string.Empty;
			}
		}
		
		private static byte[] AppendLocalFile(string fileId, string currentLogin, int offset, long partSize)
		{
			try {
				
				string[][][] xml = new string[4][][];
				
				xml[0] = DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
				xml[1] = DataTypes.SetOptions(string.Empty);
				xml[2] = DataTypes.SetFocus("files", currentLogin);
				
				xml[3] = new string[4][];
				xml[3][0] = new string[] {"method", "get_file"};
				xml[3][1] = new string[] {"id", fileId};
				xml[3][2] = new string[] {"offset", offset.ToString()};
				xml[3][3] = new string[] {"limit", partSize.ToString()};
				
				Plugin.PluginClass.GetFileStorageForm().Cursor = Cursors.WaitCursor;
				
				PriveTix.WebServiceCaller caller = new PriveTix.WebServiceCaller();
				PriveTix.HandleWebWeaverWebServiceResponse callBackResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)caller.RequestFunctionFromWebServiceResultObject(xml));
				
				if (callBackResponse.GetParameterBoolFromHashTable("result"))
				{
					//set the new sessionId
					PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)callBackResponse.GetParameterValueFromHashTable("session_id");
					
					Hashtable response = (Hashtable)callBackResponse.GetParameterValueFromHashTable("file");
					
					string fileName = response["name"].ToString();
					
					long size = Convert.ToInt64(response["size"].ToString());
					
					string data = response["data"].ToString();
					
					byte[] generatedByteArray = Convert.FromBase64String(data);

					return generatedByteArray;
				}else
				{
					//set the new sessionId
					if(callBackResponse.GetParameterValueFromHashTable("result").ToString() == "RESUME")
					{
						PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)callBackResponse.GetParameterValueFromHashTable("session_id");
						// In a follow-up chunk, RESUME re-requests the same offset with the new
						// session id.
						return DownloadThread.AppendLocalFile(fileId, currentLogin, offset, partSize);
					}else if(callBackResponse.GetParameterValueFromHashTable("result").ToString() == "ERROR" || callBackResponse.GetParameterValueFromHashTable("result").ToString() == "FATAL")
					{
						PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)callBackResponse.GetParameterValueFromHashTable("session_id");
					}
				}
			} catch (Exception exception) {
				Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
			}
			
			// Null tells DownloadFile the chunk failed, and it then aborts the whole file.
			return null;
		}
		
		private void OpenFile(DownloadInformation singleDownload)
		{
			string completePath = singleDownload.LocalPath;
			
			string md5Hash = Hash.Md5HashFromFile(completePath);
			
			if(string.IsNullOrEmpty(completePath))
			{
				Plugin.PluginClass.GetFileStorageForm().GetMainProgressBar().Visible = false;
				Plugin.PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.Ready.Text");
				Plugin.PluginClass.GetFileStorageForm().MainStatusStripRefresh();
			}else
			{
				try {
					// Unlicensed clients open the file but never watch it for changes to write
					// back; files of the always allowed extensions are excepted.
					if(!MainForm.IsLicensed && !MainForm.AllwaysAllowedFileExtensions.Contains(Path.GetExtension(completePath).TrimStart('.').ToLower()))
					{
						MessageBox.Show(WebweaverResources.GetString("Filestorage.ReadOnlyModusWarningAtFileDoubleClick.Text"),
						                WebweaverResources.GetString("Filestorage.ReadOnlyModusWarningAtFileDoubleClick.Title"),
						                MessageBoxButtons.OK, MessageBoxIcon.Information);
						
						Process fileOpener = new Process();
						fileOpener.StartInfo.ErrorDialog = true;
						fileOpener.StartInfo.FileName = completePath;
						fileOpener.Start();
						
						return;
					}
					
					if(WebweaverConfigurationClass.osVersion == "Windows")
					{
						Process fileOpener = new Process();
						fileOpener.StartInfo.ErrorDialog = true;
						fileOpener.StartInfo.FileName = completePath;
						
						// With only the "files" right, the local copy is made read-only before it
						// is opened.
						if(singleDownload.MemberRightsInFilestorage == "files")
						{
							try {
								File.SetAttributes(completePath, FileAttributes.ReadOnly);
							} catch (Exception exception) {
								Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
							}
						}
						
						fileOpener.Start();
					}else
					{
						Process fileOpener = new Process();
						fileOpener.StartInfo.ErrorDialog = true;
						fileOpener.StartInfo.FileName = "open";
						fileOpener.StartInfo.Arguments = "\""+ completePath + "\"";
						fileOpener.Start();
						
						if(fileOpener.HasExited)
						{
							
						}
					}
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
					
					MessageBox.Show(WebweaverResources.GetString("Filestorage.FileExtensionIsNotRegistered.Text"),
					                WebweaverResources.GetString("Filestorage.FileExtensionIsNotRegistered.Title"),
					                MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				
				// The path is recorded as open even when no write-back watcher is set up below.
				MainForm.OpenFileList.Add(completePath);
				
				try {
					TimerCallback timerCallback = new TimerCallback(FileChangeCheck.DoThread);
					
					string fileOwnerLogin = string.Empty;
					
					System.Threading.Timer stateTimer = null;
					
					ThreadObject threadObject = new ThreadObject();
					threadObject.FilePath = completePath;
					threadObject.ServerFileId = singleDownload.FileIdList[0];
					threadObject.ServerLogin = singleDownload.Login;
					threadObject.MD5Hash = md5Hash;
					
					foreach (FileEntry fileEntry in WebweaverFileInformation.AllFileEntries.Values) {
						if(fileEntry.Id == singleDownload.FileIdList[0] && fileEntry.Login == singleDownload.Login)
						{
							threadObject.Description = fileEntry.Description;
							fileOwnerLogin = fileEntry.CreationUser.Login;
						}
					}
					
					// A plain "files" right never gets a watcher. "files_write" gets one only
					// for files the user created.
					if(MainForm.MemberRightsInSelectedFolderLogin == "files")
					{
						threadObject.CanWriteBack = false;
						return;
					}else if(MainForm.MemberRightsInSelectedFolderLogin == "files_write")
					{
						if(fileOwnerLogin != PriveTix.ConfigurationClass.WebweaverConfiguration.username)
						{
							threadObject.IsOwnerOfFile = false;
							return;
						}else
						{
							threadObject.CanWriteBack = true;
							
							// The write time at open is the baseline the change check compares
							// against.
							threadObject.LastWriteTime = File.GetLastWriteTime(completePath);
							
							// The first check runs after 10 seconds, then every 4 seconds.
							stateTimer = new System.Threading.Timer(timerCallback, threadObject, 10000, 4000);
							
							// The timer is kept on the object so the callback can stop it later.
							threadObject.FileTimer = stateTimer;
						}
					}else
					{
						threadObject.CanWriteBack = true;
						
						threadObject.LastWriteTime = File.GetLastWriteTime(completePath);
						
						stateTimer = new System.Threading.Timer(timerCallback, threadObject, 10000, 4000);
						
						threadObject.FileTimer = stateTimer;
					}
					
					MainForm.FileCheckList.Add(threadObject);
					
					//add file to files which will be synchronized on application start or application exit (if the user has activated this feature)
					if(Plugin.PluginClass.SynchronizeOwnFilestorageTempPath)
					{
						SynchronizeFileEntry syncEntry = new SynchronizeFileEntry();
						syncEntry.Login = singleDownload.Login;
						syncEntry.LocalFilePath = completePath;
						syncEntry.FileId = singleDownload.FileIdList[0];
						// The save time is stored as ticks of the local last-write time.
						syncEntry.SaveTime = File.GetLastWriteTime(completePath).Ticks;
						MainForm.SynchronizeFileList.Add(syncEntry);
					}
				} catch (Exception exception) {
					Debug.WriteLine(exception.Message + Environment.NewLine + exception.StackTrace);
				}
			}
		}
	}
}
