//Main namespace
namespace Panel
{
	using System;
	using System.IO;
	using System.Threading;
	using System.Collections;
	using System.Windows.Forms;

	using Webweaver;
	using Webweaver.Utility;
	using Webweaver.ConnectServer;

	/// <summary>
	/// Watches a local copy of a server file from a timer callback and reacts once its last write
	/// time differs from the stored value. DoThread either deletes the copy and its folder, or
	/// creates an UploadThreadClass for it, optionally after asking the user through
	/// SaveNewVersionForm, and then removes the path from MainForm.OpenFileList and, when
	/// SynchronizeOwnTempPath is set, from MainForm.SynchronizeFileList. DeleteOldVersionsOfFile
	/// collects entries with the same name, login and folder, sorts them with
	/// FileDeletionComparerClass and deletes all but some of them. State is shared through these
	/// static lists and Plugin.PluginClass settings.
	/// </summary>
	public class FileChangeCheckClass:IDisposable
	{
		/// <summary>
		/// TimeSpan ticks are 100 ns, so 20,000,000 ticks is two seconds.
		/// </summary>
		private static int TicksForTimeSlot=20000000;
		
		/// <summary>
		/// Paths are appended here after a detected change in the exclusive branch.
		/// </summary>
		public static ArrayList DeleteFileList = new ArrayList();

		/// <summary>
		/// The Path argument is not used.
		/// </summary>
		public FileChangeCheckClass(string Path)
		{									
			
		}

		/// <summary>
		/// Obj must be a ThreadObjectClass carrying the file path, server id, stored write time and
		/// the timer that calls this method.
		/// </summary>
		public static void DoThread(object Obj)
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(FileChangeCheckClass));
						
			ThreadObjectClass ObjInstance = (ThreadObjectClass)Obj;
            
			// The folder id is the server id up to its last '/', e.g. "a/b/c" gives "a/b"; an id
			// without '/' makes Substring throw.
			string FolderId=ObjInstance.ServerFileId.Substring(0,ObjInstance.ServerFileId.LastIndexOf('/'));

			if(ObjInstance.ExclusiveCheck.Equals(true))
			{
				try
				{					
					// Opening for write fails while another process holds the file, so the catch
					// below runs and the next callback tries again.
					FileStream fs = File.OpenWrite(ObjInstance.FilePath);
					fs.Close();
					// The first successful open only clears the flags, so later callbacks take the
					// write-time branch below.
					if(ObjInstance.FirstUse.Equals(true))
					{
						ObjInstance.FirstUse=false;
						ObjInstance.ExclusiveCheck=false;
						return;
					}
					if (ObjInstance.LastWriteTime!=System.IO.File.GetLastWriteTime(ObjInstance.FilePath))
					{						
						// The timer is disposed before any dialog opens, so no further callbacks
						// arrive while the user decides.
						ObjInstance.FileTimer.Dispose();

						TimeSpan Diff=(ObjInstance.LastWriteTime-System.IO.File.GetLastWriteTime(ObjInstance.FilePath));

						// Diff is stored time minus current time; stored 10:00:03 and current
						// 10:00:02 give one second, which is positive and under two seconds, so
						// the copy is deleted instead of uploaded.
						if(Diff.Ticks<TicksForTimeSlot && Diff.Ticks>0)
						{
							System.IO.File.Delete(ObjInstance.FilePath);
							// Directory.Delete without the recursive flag requires the folder to
							// be empty once the file is gone.
							System.IO.Directory.Delete(Path.GetDirectoryName(ObjInstance.FilePath));

							int i=0;

							// Every entry equal to the file path is removed so the file is no
							// longer listed as open.
							while(i<=MainForm.OpenFileList.Count-1)
							{
								if(MainForm.OpenFileList[i].ToString().Equals(ObjInstance.FilePath))
								{
									MainForm.OpenFileList.RemoveAt(i);						
								}
								i++;
							}
	
							if(Plugin.PluginClass.SynchronizeOwnTempPath.Equals(true))
							{
								i=0;

								while(i<=MainForm.SynchronizeFileList.Count-1)
								{
									SynchronizeFileEntryClass CurrentSynchronizeFileEntry=(SynchronizeFileEntryClass)MainForm.SynchronizeFileList[i];

									if(CurrentSynchronizeFileEntry.LocalFilePath.Equals(ObjInstance.FilePath))
									{
										MainForm.SynchronizeFileList.RemoveAt(i);
									}
									i++;
								}
							}	
							
							return;
						}
						else
						{
							if(Plugin.PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange.Equals(true))
							{
								SaveNewVersionForm ChangeVersion = new SaveNewVersionForm();					
								ChangeVersion.SetForm(ObjInstance.FilePath);
								ChangeVersion.TopMost=true;
								ChangeVersion.BringToFront();

								// Users who do not own the file cannot choose to keep only the
								// newest version.
								if(ObjInstance.IsOwnerOfFile.Equals(false))
								{
									ChangeVersion.KeepOnlyNewestVersionCheckBox.Enabled=false;
									ChangeVersion.KeepOnlyNewestVersionCheckBox.Checked=false;
								}

								// Answering No discards the local copy and unregisters it, as in
								// the two-second case.
								if(ChangeVersion.ShowDialog().Equals(DialogResult.No))
								{									
									System.IO.File.Delete(ObjInstance.FilePath);
									System.IO.Directory.Delete(Path.GetDirectoryName(ObjInstance.FilePath));

									ObjInstance.FileTimer.Dispose();							
								
									int i=0;
									while(i<=MainForm.OpenFileList.Count-1)
									{
										if(MainForm.OpenFileList[i].ToString().Equals(ObjInstance.FilePath))
										{
											MainForm.OpenFileList.RemoveAt(i);						
										}
										i++;
									}
	
									if(Plugin.PluginClass.SynchronizeOwnTempPath.Equals(true))
									{
										i=0;
										while(i<=MainForm.SynchronizeFileList.Count-1)
										{
											SynchronizeFileEntryClass CurrentSynchronizeFileEntry=(SynchronizeFileEntryClass)MainForm.SynchronizeFileList[i];

											if(CurrentSynchronizeFileEntry.LocalFilePath.Equals(ObjInstance.FilePath))
											{
												MainForm.SynchronizeFileList.RemoveAt(i);
											}
											i++;
										}
									}
									return;								 
								}
								
								Plugin.PluginClass.PanelForm.MainStatusStrip.Items[0].Text=WebweaverResources.GetString("Panel.FileIsUploading.Text");
								Plugin.PluginClass.PanelForm.MainStatusStrip.Refresh();

								UploadThreadClass UploadRubbish;								
								
								// Unchecked uses the four-argument constructor; checked passes an
								// extra 0.
								if(ChangeVersion.KeepOnlyNewestVersionCheckBox.Checked.Equals(false))
								{
									UploadRubbish = new UploadThreadClass(ObjInstance.FilePath,ObjInstance.ServerLogin, FolderId,ObjInstance.Description);									
								}
								else
								{
									UploadRubbish = new UploadThreadClass(ObjInstance.FilePath,ObjInstance.ServerLogin, FolderId,ObjInstance.Description, 0);									
								}
							}							
							// Reached whether or not the dialog was shown.
							FileChangeCheckClass.DeleteFileList.Add(ObjInstance.FilePath);
						}
					}

					// Also reached when the write time is unchanged, so the path is unregistered
					// in that case too.
					int x=0;

					while(x<=MainForm.OpenFileList.Count-1)
					{
						if(MainForm.OpenFileList[x].ToString().Equals(ObjInstance.FilePath))
						{
							MainForm.OpenFileList.RemoveAt(x);						
						}
						x++;
					}

					if(Plugin.PluginClass.SynchronizeOwnTempPath.Equals(true))
					{
						x=0;
						while(x<=MainForm.SynchronizeFileList.Count-1)
						{
							SynchronizeFileEntryClass CurrentSynchronizeFileEntry=(SynchronizeFileEntryClass)MainForm.SynchronizeFileList[x];

							if(CurrentSynchronizeFileEntry.LocalFilePath.Equals(ObjInstance.FilePath))
							{
								MainForm.SynchronizeFileList.RemoveAt(x);
							}
							x++;
						}
					}						
					ObjInstance=null;
				}
				catch(Exception e)
				{
					// Clearing FirstUse here means a later successful open skips the early return
					// above.
					ObjInstance.FirstUse=false;
				}
			}
			else
			{
				// Non-exclusive mode compares write times without trying to open the file.
				if (ObjInstance.LastWriteTime!=System.IO.File.GetLastWriteTime(ObjInstance.FilePath))
				{					
					ObjInstance.FileTimer.Dispose();

					if(Plugin.PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange.Equals(true))
					{						
						SaveNewVersionForm ChangeVersion = new SaveNewVersionForm();					
                        ChangeVersion.SetForm(ObjInstance.FilePath);						

						if(ObjInstance.IsOwnerOfFile.Equals(false))
						{
							ChangeVersion.KeepOnlyNewestVersionCheckBox.Enabled=false;
							ChangeVersion.KeepOnlyNewestVersionCheckBox.Checked=false;
						}

						if(ChangeVersion.ShowDialog().Equals(DialogResult.No))
						{
							// The current write time becomes the new baseline and a new timer
							// fires after 1 s, then every 4 s, so only later changes prompt again.
							ObjInstance.LastWriteTime = System.IO.File.GetLastWriteTime(ObjInstance.FilePath);
							TimerCallback tempTasks = new TimerCallback(DoThread);
							
							ObjInstance.FileTimer = new System.Threading.Timer(tempTasks, ObjInstance, 1000, 4000);

							return;
						}

						UploadThreadClass UploadRubbish;								

						if(ChangeVersion.KeepOnlyNewestVersionCheckBox.Checked.Equals(false))
						{
							UploadRubbish = new UploadThreadClass(ObjInstance.FilePath,ObjInstance.ServerLogin, FolderId,ObjInstance.Description);									
						}
						else
						{	
							UploadRubbish = new UploadThreadClass(ObjInstance.FilePath,ObjInstance.ServerLogin, FolderId,ObjInstance.Description, 0);
						}
					}									
										
					// The file list is redrawn only when the shown folder contains this file.
					if(Plugin.PluginClass.PanelForm.IdOfCurrentShowedFolder.Equals(FolderId))
					{
						Plugin.PluginClass.PanelForm.ShowFiles(FolderId);
						//Refresh to show the new version info
					}
						
				}								
			}			
		}

		/// <summary>
		/// Always returns true, including when nothing is deleted.
		/// </summary>
		public static bool DeleteOldVersionsOfFile(string Login, string FileId, int NumberOfKeepedOldVersions)
		{
			string strFileName = "";

			FileEntryClass CurrentEntry;
			// If several entries share FileId, the last match supplies the name.
			for(int i=0;i<=Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count-1;i++)
			{
				CurrentEntry=(FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[i];

				if(CurrentEntry.Id.Equals(FileId))
				{
					strFileName=CurrentEntry.FileName;
				}
			}
			
			string FolderId=FileId.Substring(0,FileId.LastIndexOf('/'));
						
			ArrayList FileIds = new ArrayList();
			ArrayList FileEntries=new ArrayList();
			
			for(int i=0;i<=Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count-1;i++)
			{
				CurrentEntry=(FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[i];

				// Versions match by file name, login and the folder part of the id.
				if(CurrentEntry.FileName.Equals(strFileName) && CurrentEntry.Login.Equals(Login) && CurrentEntry.Id.Substring(0,CurrentEntry.Id.LastIndexOf('/')).Equals(FolderId))
				{
					FileEntries.Add(CurrentEntry);						
				}
			}

			// The comparer returns 0 when the first entry is newer and 1 otherwise.
			FileEntries.Sort(new FileDeletionComparerClass());
			
			for(int i=0;i<=FileEntries.Count-1;i++)
			{
				CurrentEntry=(FileEntryClass)FileEntries[i];
				FileIds.Add(CurrentEntry.Id);
			}
			
			try
			{
				// With five ids and NumberOfKeepedOldVersions of 2, the last id is dropped,
				// leaving four, then the last two are dropped, so the first two are deleted; too
				// few ids make either call throw and the method returns without deleting.
				FileIds.RemoveAt(FileIds.Count-1);
                FileIds.RemoveRange(FileIds.Count-NumberOfKeepedOldVersions, NumberOfKeepedOldVersions);
			}
			catch(Exception e)
			{
				return true;
			}
			
			// The remaining ids are deleted under the given login.
			FileEntryClass.DeleteFiles(FileIds,Login);

			return true;
		}

		/// <summary>
		/// Holds no resources; Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class FileDeletionComparerClass : IComparer
	{
		public FileDeletionComparerClass()
		{			
		}	

		/// <summary>
		/// Compares the ModifiedUser.Date of two FileEntryClass objects; both arguments must be
		/// that type or the casts throw.
		/// </summary>
		public int Compare(object x, object y)
		{
			FileEntryClass FirstEntry=(FileEntryClass)x;
			FileEntryClass SecondEntry=(FileEntryClass)y;			

			if(FirstEntry.ModifiedUser.Date>SecondEntry.ModifiedUser.Date)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}		
	}
}
