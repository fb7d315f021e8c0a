/*
 * Watches a locally opened copy of a server file on a timer and, when its write time changes,
 * uploads it as a new version, either directly or after asking the user. A separate helper prunes
 * old server versions. DoThread is the timer callback: it receives a ThreadObjectClass carrying
 * the path, the timer, the last known write time and flags, and changes that object between ticks.
 * In exclusive-check mode it first tests whether the file can be opened for writing. Once that
 * succeeds after an earlier failed test, it handles the change, removes the path from the shared
 * MainForm lists and disposes the timer. DeleteOldVersionsOfFile picks which version ids to delete
 * from the cached file list on the plugin's form.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

using Plugin;

namespace Filestorage
{
	/// <summary>
	/// Obsolete. Includes a static method for doing a new ticking thread and
	/// another static method for deleting old versions of a file
	/// </summary>
	public class FileChangeCheckClass : IDisposable
	{
		/// <summary>
		/// Window used to treat a write-time difference as too small to count as an edit:
		/// 20,000,000 ticks / 10,000 = 2,000 ms.
		/// </summary>
		static int TicksForTimeSlot = 20000000; //2 sec (in 10000 Ticks are one millisecond)
		/// <summary>
		/// Static, so every DoThread call on any thread appends to this one list.
		/// </summary>
		public static ArrayList DeleteFileList = new ArrayList();
		
		public FileChangeCheckClass(string Path)
		{
		}
		
		/// <summary>
		/// Obsolete. A thread which is ticking, checks if a file was changed, prompt possibly
		/// to new upload the file and if has not wanted, means to answer not the prompt,
		/// the timer will be set for ticking again
		/// </summary>
		/// <param name="Obj">ThreadObjectClass</param>
		public static void DoThread(object Obj)
		{
			Webweaver.WebweaverResourcesClass ResMan = new Webweaver.WebweaverResourcesClass(typeof(FileChangeCheckClass));
			ThreadObjectClass ThreadObj = (ThreadObjectClass)Obj;
			// The folder id is the server file id up to its last '/', so "a/b/c" gives "a/b".
			string FolderId = ThreadObj.ServerFileId.Substring(0, ThreadObj.ServerFileId.LastIndexOf('/'));
			
			
			// ExclusiveCheck decides whether the file must first become writable, meaning no other
			// program holds it, before any change is handled.
			if(ThreadObj.ExclusiveCheck.Equals(true))
			{
				try
				{
					// Opening for writing throws while another process holds the file, which lands
					// in the catch below and marks FirstUse false so a later successful probe
					// takes the else branch.
					FileStream FileCheck = File.OpenWrite(ThreadObj.FilePath);
					FileCheck.Close();
					
					if(ThreadObj.FirstUse.Equals(true))
					{
						// On the first successful probe the file was never locked, so the object
						// switches to plain write-time polling on later ticks.
						ThreadObj.FirstUse = false;
						ThreadObj.ExclusiveCheck = false;
					}
					else
					{
						if(ThreadObj.LastWriteTime != File.GetLastWriteTime(ThreadObj.FilePath))
						{
							// The timer is stopped before any dialog or upload, so no further tick
							// runs while this one waits on the user.
							ThreadObj.FileTimer.Dispose();
							
							TimeSpan DiffSpan = ThreadObj.LastWriteTime - File.GetLastWriteTime(ThreadObj.FilePath);
							// The difference is stored minus current, so this holds only when the
							// current write time is earlier than the stored one by under 2
							// seconds; the local copy and its folder are then deleted without an
							// upload.
							if(DiffSpan.Ticks < TicksForTimeSlot && DiffSpan.Ticks > 0)
							{
								File.Delete(ThreadObj.FilePath);
								Directory.Delete(Path.GetDirectoryName(ThreadObj.FilePath));
								
								for(int i=0;i<=MainForm.OpenFileList.Count-1;i++)
								{
									if(MainForm.OpenFileList[i].ToString().Equals(ThreadObj.FilePath)) {MainForm.OpenFileList.RemoveAt(i);}
								}
								
								if(PluginClass.SynchronizeOwnTempPath.Equals(true))
								{
									for(int i=0;i<=MainForm.SynchronizeFileList.Count-1;i++)
									{
										SynchronizeFileEntryClass SFE = (SynchronizeFileEntryClass)MainForm.SynchronizeFileList[i];
										if(SFE.LocalFilePath.Equals(ThreadObj.FilePath)) {MainForm.SynchronizeFileList.RemoveAt(i);}
									}
								}
								
								return;
							}
							else
							{
								if(PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange.Equals(true))
								{
									SaveNewVersionForm FormObj = new SaveNewVersionForm();
									FormObj.SetForm(ThreadObj.FilePath);
									FormObj.TopMost = true;
									FormObj.BringToFront();
									
									if(ThreadObj.IsOwnerOfFile.Equals(false))
									{
										FormObj.KeepOnlyNewestVersionCheckBox.Enabled = false;
										FormObj.KeepOnlyNewestVersionCheckBox.Checked = false;
									}
									
									// Answering No discards the edited local copy and its folder
									// instead of uploading it.
									if(FormObj.ShowDialog().Equals(DialogResult.No))
									{
										File.Delete(ThreadObj.FilePath);
										Directory.Delete(Path.GetDirectoryName(ThreadObj.FilePath));
										ThreadObj.FileTimer.Dispose();
										
										for(int i=0;i<=MainForm.OpenFileList.Count-1;i++)
										{
											if(MainForm.OpenFileList[i].ToString().Equals(ThreadObj.FilePath)) {MainForm.OpenFileList.RemoveAt(i);}
										}
										
										if(PluginClass.SynchronizeOwnTempPath.Equals(true))
										{
											for(int i=0;i<=MainForm.SynchronizeFileList.Count-1;i++)
											{
												SynchronizeFileEntryClass SFE = (SynchronizeFileEntryClass)MainForm.SynchronizeFileList[i];
												if(SFE.LocalFilePath.Equals(ThreadObj.FilePath)) {MainForm.SynchronizeFileList.RemoveAt(i);}
											}
										}
										
										return;
									}
									else
									{
										// Timer callbacks run on a thread-pool thread, so the
										// status strip text is set through Invoke on the UI
										// thread.
										PluginClass.FileStorageForm.MainStatusStrip.Invoke((MethodInvoker)delegate
										{
											PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = ResMan.GetString("Filestorage.FileIsUploading.Text");
											PluginClass.FileStorageForm.MainStatusStrip.Refresh();
										});
										
										if(FormObj.KeepOnlyNewestVersionCheckBox.Checked.Equals(false))
										{
											new UploadThreadClass(ThreadObj.FilePath, ThreadObj.ServerLogin, FolderId, ThreadObj.Description);
										}
										else
										{
											// When the user checks the box, the overload with the
											// extra trailing 0 argument is used instead.
											new UploadThreadClass(ThreadObj.FilePath, ThreadObj.ServerLogin, FolderId, ThreadObj.Description, 0);
										}
									}
								}
								else
								{
									new UploadThreadClass(ThreadObj.FilePath, ThreadObj.ServerLogin, FolderId, ThreadObj.Description);
								}
								
								// After an upload is started, the local path is recorded in the
								// shared static list.
								DeleteFileList.Add(ThreadObj.FilePath);
							}
						}
						
						//OpenFileList is a list which saves the temporary opened files. 
						//If a file is deleted and so it should deleted in this list, too
						lock(MainForm.OpenFileList)
						{
							for(int i=0;i<=MainForm.OpenFileList.Count-1;i++)
							{
								if(MainForm.OpenFileList[i].ToString().Equals(ThreadObj.FilePath)) {MainForm.OpenFileList.RemoveAt(i);}
							}
						}
						
						if(PluginClass.SynchronizeOwnTempPath.Equals(true))
						{
							lock(MainForm.SynchronizeFileList)
							{
								for(int i=0;i<=MainForm.SynchronizeFileList.Count-1;i++)
								{
									SynchronizeFileEntryClass SFE = (SynchronizeFileEntryClass)MainForm.SynchronizeFileList[i];
									if(SFE.LocalFilePath.Equals(ThreadObj.FilePath)) {MainForm.SynchronizeFileList.RemoveAt(i);}
								}
							}
						}
						
						// Disposing the timer here ends polling for this file; the reference is
						// then cleared.
						ThreadObj.FileTimer.Dispose();
						ThreadObj = null;
					}
				}
				catch(Exception)
				{
					ThreadObj.FirstUse = false;
				}
			}
			else
			{
				// Non-exclusive mode: every tick compares the stored write time with the file's
				// current one.
				if(ThreadObj.LastWriteTime != File.GetLastWriteTime(ThreadObj.FilePath))
				{
					ThreadObj.FileTimer.Dispose();
					
					if(PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange.Equals(true))
					{
						SaveNewVersionForm FormObj = new SaveNewVersionForm();
						FormObj.SetForm(ThreadObj.FilePath);
						
						if(ThreadObj.IsOwnerOfFile.Equals(false))
						{
							FormObj.KeepOnlyNewestVersionCheckBox.Enabled = false;
							FormObj.KeepOnlyNewestVersionCheckBox.Checked = false;
						}
						
						DialogResult Result = FormObj.ShowDialog();
						if(Result.Equals(DialogResult.No))
						{
							// On No the new write time is stored and a fresh timer is started
							// (first tick after 1,000 ms, then every 4,000 ms), so this edit is
							// not asked about again.
							ThreadObj.LastWriteTime = File.GetLastWriteTime(ThreadObj.FilePath);
							
							System.Threading.TimerCallback CbDelegate = new System.Threading.TimerCallback(DoThread);
							ThreadObj.FileTimer = new System.Threading.Timer(CbDelegate, ThreadObj, 1000, 4000);
							
							return;
						}
						else
						{
							if(FormObj.KeepOnlyNewestVersionCheckBox.Checked.Equals(false))
							{
								new UploadThreadClass(ThreadObj.FilePath, ThreadObj.ServerLogin, FolderId, ThreadObj.Description);
							}
							else
							{
								new UploadThreadClass(ThreadObj.FilePath, ThreadObj.ServerLogin, FolderId, ThreadObj.Description, 0);
							}
						}
					}
					else
					{
						new UploadThreadClass(ThreadObj.FilePath, ThreadObj.ServerLogin, FolderId, ThreadObj.Description);
					}
					
					// Reloads the file view only when the user is looking at the folder the file
					// was uploaded to.
					if(PluginClass.FileStorageForm.IdOfCurrentShowedFolder.Equals(FolderId))
					{
						PluginClass.FileStorageForm.ShowFiles(FolderId);
					}
				}
			}
		}
		
		/// <summary>
		/// Obsolete. Depends on parameters, a number of old versions of a file will be deleted
		/// and returned true
		/// </summary>
		/// <param name="Login">User login name</param>
		/// <param name="FileId">File id of any version</param>
		/// <param name="NumberOfKeepedOldVersions">Number of versions to keep on server</param>
		/// <returns>True</returns>
		public static bool DeleteOldVersionsOfFile(string Login, string FileId, int NumberOfKeepedOldVersions)
		{
			string FileName = "";
			// If several entries share the id, the last match wins; with no match FileName stays
			// empty.
			for(int i=0;i<=PluginClass.FileStorageForm.FileInformation.AllFiles.Count-1;i++)
			{
				if(((FileEntryClass)PluginClass.FileStorageForm.FileInformation.AllFiles[i]).Id.Equals(FileId))
				{
					FileName = ((FileEntryClass)PluginClass.FileStorageForm.FileInformation.AllFiles[i]).FileName;
				}
			}
			
			string FolderId = FileId.Substring(0, FileId.LastIndexOf('/'));
			
			ArrayList OldVersionList = new ArrayList();
			ArrayList TempFileList = new ArrayList();
			
			for(int i=0;i<=PluginClass.FileStorageForm.FileInformation.AllFiles.Count-1;i++)
			{
				FileEntryClass FileObj = (FileEntryClass)PluginClass.FileStorageForm.FileInformation.AllFiles[i];
				// A version is any entry with the same name, owner login and folder prefix as the
				// given id.
				if(FileObj.FileName.Equals(FileName) &&
				   FileObj.Login.Equals(Login) && FileObj.Id.Substring(0, FileObj.Id.LastIndexOf('/')).Equals(FolderId))
				{
					TempFileList.Add(FileObj);
				}
			}
			
			OldVersionList.Sort();
			FileDeletionComparerClass ModificationComparerObj = new FileDeletionComparerClass();
			// The order of versions, and so which ones survive, comes from
			// FileDeletionComparerClass.
			TempFileList.Sort(ModificationComparerObj);
			
			for(int i=0;i<=TempFileList.Count-1;i++)
			{
				FileEntryClass FileObj = (FileEntryClass)TempFileList[i];
				OldVersionList.Add(FileObj.Id);
			}
			
			// A single version is never deleted.
			if(OldVersionList.Count.Equals(1))
			{
				return true;
			}
			
			try
			{
				// Drops the last sorted entry, then the last NumberOfKeepedOldVersions of the
				// rest. With 5 versions and 2 kept, 4 remain after the first removal, indices 2
				// and 3 are removed, and the first two ids are deleted. Too few entries makes
				// RemoveAt or RemoveRange throw, and the method returns without deleting anything.
				OldVersionList.RemoveAt(OldVersionList.Count-1);
				
				OldVersionList.RemoveRange(OldVersionList.Count - NumberOfKeepedOldVersions, NumberOfKeepedOldVersions);
			}
			catch(Exception)
			{
				return true;
			}
			
			FileEntryClass.DeleteFiles(OldVersionList, Login);
			
			return true;
		}
		
		public void Dispose()
		{
		}
	}
}
