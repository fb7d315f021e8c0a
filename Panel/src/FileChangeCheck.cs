/*
 * Watches a local copy of a server file on a timer and uploads it again when its content changes.
 * DoThread is the timer callback; its ThreadObject carries the paths, login, baseline write time,
 * MD5 hash and the timer itself. In exclusive mode it waits until the file can be opened for
 * writing, then makes a final decision and stops tracking. In the other mode it compares write
 * time and hash on each tick and uploads while watching goes on. It works on shared static lists
 * in MainForm and on DeleteFileList, and DeleteOldVersionsOfFile trims older server versions
 * ordered by FileDeletionComparer.
 */
#region Using Directives

using System;
using System.Threading;
using System.IO;
using MideTec;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

#endregion

namespace Panel
{
	/// <summary>
	/// Description of CheckFileChange.
	/// </summary>
	public class FileChangeCheck : IDisposable
	{

		/// <summary>
		/// 10,000,000 ticks of 100 ns each, which is one second.
		/// </summary>
		static int ticksForTimeSlot = 10000000;
		
		/// <summary>
		/// Static and shared across timer threads; a path is added after an exclusive-mode upload
		/// starts, and the file is not deleted here.
		/// </summary>
		public static List<string> DeleteFileList {
			get {
				return deleteFileList;
			}
			set {
				deleteFileList = value;
			}
		}
		
		static List<string> deleteFileList = new List<string>();


		public FileChangeCheck()
		{
		}
		
		/// <summary>
		/// Invoked by a System.Threading.Timer with a ThreadObject as state, so it runs on a
		/// thread-pool thread and shows its dialogs from there.
		/// </summary>
		public static void DoThread(object obj)
		{
			ThreadObject fileObject = (ThreadObject) obj;
			// For "a/b/3,Docs/9,x.txt" the folder id is "a/b/3,Docs".
			string serverFolderId = fileObject.ServerFileId.Substring(0, fileObject.ServerFileId.LastIndexOf('/'));
			
			if(fileObject.ExclusiveCheck)
			{
				try
				{
					// Opening for write fails while another program holds a blocking lock on the
					// file; any failure lands in the catch below.
					FileStream stream = File.OpenWrite(fileObject.FilePath);
					stream.Close();
					// On a first successful open the file was not locked, so monitoring switches
					// to the write-time mode; the timer keeps running and later ticks take the
					// else branch.
					if(fileObject.FirstUse)
					{
						fileObject.FirstUse = false;
						fileObject.ExclusiveCheck = false;
						return;
					}
					if(fileObject.LastWriteTime != File.GetLastWriteTime(fileObject.FilePath))
					{
						fileObject.FileTimer.Dispose();
						// Stored minus current time. A positive gap under one second counts as no
						// real change, so the copy and its folder are removed without an upload: a
						// stored time 0.5 s later than the file's gives 5,000,000 ticks.
						TimeSpan timediff = fileObject.LastWriteTime - File.GetLastWriteTime(fileObject.FilePath);
						if(timediff.Ticks < ticksForTimeSlot && timediff.Ticks > 0)
						{
							File.Delete(fileObject.FilePath);
				    		// Deleting without recursion needs the folder to be empty, so the copy
				    		// must be the only file in it.
				    		Directory.Delete(Path.GetDirectoryName(fileObject.FilePath));
				    		for (int i = 0; i < MainForm.OpenFileList.Count; i++) {
				    			if(MainForm.OpenFileList[i] == fileObject.FilePath) MainForm.OpenFileList.RemoveAt(i);
				    		}
				    		if(Plugin.PluginClass.SynchronizeOwnPanelTempPath)
				    		{
				    			for (int i = 0; i < MainForm.SynchronizeFileList.Count; i++) {
				    				SynchronizeFileEntry entry = MainForm.SynchronizeFileList[i];
				    				if(entry.LocalFilePath == fileObject.FilePath) MainForm.SynchronizeFileList.RemoveAt(i);
				    			}
				    		}
							return;
						}
						try
						{
							// Equal hashes mean the content is unchanged despite a new write time;
							// if hashing throws, the error is logged and the upload path follows.
							if(fileObject.MD5Hash == Hash.Md5HashFromFile(fileObject.FilePath))
							{
								File.Delete(fileObject.FilePath);
					    		Directory.Delete(Path.GetDirectoryName(fileObject.FilePath));
					    		for (int i = 0; i < MainForm.OpenFileList.Count; i++) {
					    			if(MainForm.OpenFileList[i] == fileObject.FilePath) MainForm.OpenFileList.RemoveAt(i);
					    		}
					    		if(Plugin.PluginClass.SynchronizeOwnPanelTempPath)
					    		{
					    			for (int i = 0; i < MainForm.SynchronizeFileList.Count; i++) {
					    				SynchronizeFileEntry entry = MainForm.SynchronizeFileList[i];
					    				if(entry.LocalFilePath == fileObject.FilePath) MainForm.SynchronizeFileList.RemoveAt(i);
					    			}
					    		}
								return;
							}
						}
						catch (Exception ex)
						{
							Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
						}
						
						// When asking is switched off, the file is uploaded keeping the set number
						// of old versions.
						if(Plugin.PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange)
						{
							SaveNewVersion form = new SaveNewVersion();
							form.SetForm(fileObject.FilePath);
							form.TopMost = true;
							form.BringToFront();
							// Non-owners cannot choose to keep only the newest version, so the
							// upload below always takes the -99 argument for them.
							if(!fileObject.IsOwnerOfFile)
							{
								form.KeepOnlyNewestVersionCheckBox.Enabled = false;
								form.KeepOnlyNewestVersionCheckBox.Checked = false;
							}
							// Answering No discards the edit: the copy and its folder are deleted
							// and tracking ends.
							if(form.ShowDialog() == System.Windows.Forms.DialogResult.No)
							{
								File.Delete(fileObject.FilePath);
				    			Directory.Delete(Path.GetDirectoryName(fileObject.FilePath));
								fileObject.FileTimer.Dispose();
				    			for (int i = 0; i < MainForm.OpenFileList.Count; i++) {
				    				if(MainForm.OpenFileList[i] == fileObject.FilePath) MainForm.OpenFileList.RemoveAt(i);
				    			}
				    			if(Plugin.PluginClass.SynchronizeOwnPanelTempPath)
				    			{
					    			for (int i = 0; i < MainForm.SynchronizeFileList.Count; i++) {
					    				SynchronizeFileEntry entry = MainForm.SynchronizeFileList[i];
					    				if(entry.LocalFilePath == fileObject.FilePath) MainForm.SynchronizeFileList.RemoveAt(i);
					    			}
				    			}
				    			return;
							}
							(Plugin.PluginClass.GetPanelForm()).MainStatusStripItems()[0].Text = WebweaverResources.GetString("Panel.FileIsUploading.Text");
							Plugin.PluginClass.GetPanelForm().MainStatusStripRefresh();

							if(!form.KeepOnlyNewestVersionCheckBox.Checked) new UploadThread(fileObject.FilePath, fileObject.ServerLogin, serverFolderId, fileObject.Description, -99, true);
							else new UploadThread(fileObject.FilePath, fileObject.ServerLogin, serverFolderId, fileObject.Description, 0, true);
						}
						else new UploadThread(fileObject.FilePath, fileObject.ServerLogin, serverFolderId, fileObject.Description, Plugin.PluginClass.numberOfKeepedOldVersions, true);
						
						// Reached only when the write time changed and an upload was started.
						DeleteFileList.Add(fileObject.FilePath);
					}
					// Reached whenever the file opens while FirstUse is false, whether it changed
					// or not, so tracking ends here; with an unchanged write time the copy stays
					// on disk.
					for (int i = 0; i < MainForm.OpenFileList.Count; i++) {
						if(MainForm.OpenFileList[i] == fileObject.FilePath) MainForm.OpenFileList.RemoveAt(i);
					}
					if(Plugin.PluginClass.SynchronizeOwnPanelTempPath)
					{
						for (int i = 0; i < MainForm.SynchronizeFileList.Count; i++) {
							SynchronizeFileEntry entry = MainForm.SynchronizeFileList[i];
							if(entry.LocalFilePath == fileObject.FilePath) MainForm.SynchronizeFileList.RemoveAt(i);
						}
					}
					// Removing the object from FileCheckList and disposing its timer stops any
					// further ticks for this file.
					MainForm.FileCheckList.Remove(fileObject);
					fileObject.FileTimer.Dispose();
					fileObject = null;
			    	return;
				}
				catch (Exception ex) {
					Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
					// The file could not be opened; clearing FirstUse makes the next successful
					// open take the final decision instead of switching modes.
					fileObject.FirstUse = false;
				}
			}
			else
			{
				if(fileObject.LastWriteTime != File.GetLastWriteTime(fileObject.FilePath))
				{
					try
					{
						// Same content: only the baseline time moves, and a fresh timer replaces
						// the old one, with its first tick after 1 s and then every 4 s.
						if(fileObject.MD5Hash == Hash.Md5HashFromFile(fileObject.FilePath))
						{
							fileObject.LastWriteTime = File.GetLastWriteTime(fileObject.FilePath);
							fileObject.FileTimer.Dispose();
							TimerCallback timerDelegate = new TimerCallback(DoThread);
							fileObject.FileTimer = new System.Threading.Timer(timerDelegate, fileObject ,1000, 4000);
							return;
						}
					}
					catch (Exception ex) {
						Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
					}
					// The timer is stopped before the dialog so polling pauses while the user
					// answers.
					fileObject.FileTimer.Dispose();
					
					if(Plugin.PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange)
					{
						SaveNewVersion form = new SaveNewVersion();
						form.SetForm(fileObject.FilePath);
						if(!fileObject.IsOwnerOfFile)
						{
							form.KeepOnlyNewestVersionCheckBox.Enabled = false;
							form.KeepOnlyNewestVersionCheckBox.Checked = false;
						}
						if(form.ShowDialog() == System.Windows.Forms.DialogResult.No)
						{
							// After No, the current write time becomes the baseline so the same
							// edit is not offered again, and polling resumes.
							fileObject.LastWriteTime = File.GetLastWriteTime(fileObject.FilePath);
							TimerCallback timerDelegate = new TimerCallback(DoThread);
							fileObject.FileTimer = new System.Threading.Timer(timerDelegate, fileObject ,1000, 4000);
							return;
						}
						
						if(!form.KeepOnlyNewestVersionCheckBox.Checked) new UploadThread(fileObject.FilePath, fileObject.ServerLogin, serverFolderId, fileObject.Description, -99, true);
						else new UploadThread(fileObject.FilePath, fileObject.ServerLogin, serverFolderId, fileObject.Description, 0, true);
					}
					else new UploadThread(fileObject.FilePath, fileObject.ServerLogin, serverFolderId, fileObject.Description, Plugin.PluginClass.numberOfKeepedOldVersions, true);

					// The baseline is updated after the upload starts so the next tick does not
					// see this change again.
					fileObject.LastWriteTime = File.GetLastWriteTime(fileObject.FilePath);
					
					TimerCallback timerDelegate1 = new TimerCallback(DoThread);
					fileObject.FileTimer = new System.Threading.Timer(timerDelegate1, fileObject ,1000, 4000);
					
					// Refreshes the listing only if the user is viewing that folder.
					if(Plugin.PluginClass.PanelForm.IdOfCurrentShowedFolder == serverFolderId) Plugin.PluginClass.PanelForm.ShowFiles(serverFolderId);

				}
				else
				{
				}
			}
		}
		/// <summary>
		/// Collects all entries with the same login, name and parent id as fileId, sorts them
		/// oldest first, and deletes all but the newest and the numberOfKeepedOldVersions before
		/// it. With 5 versions and 2 kept, the newest is dropped from the list, then the last 2,
		/// leaving the 2 oldest for deletion. With too few versions or a negative count, RemoveAt
		/// or RemoveRange throws and nothing is deleted. It returns true in every case.
		/// </summary>
		public static bool DeleteOldVersionsOfFile(string login, string fileId, int numberOfKeepedOldVersions)
		{
			string fileName = string.Empty;
			// The name comes from the last entry with this id, whatever its login; it stays empty
			// if none is found.
			foreach (FileEntry item in Plugin.PluginClass.PanelForm.FileInformation.allFiles) if(item.Id == fileId) fileName = item.FileName;
			string path = fileId.Substring(0, fileId.LastIndexOf('/'));
			List<string> fileVersionsToDelete = new List<string>();
			List<FileEntry> FilesVersions = new List<FileEntry>();
			foreach (FileEntry item in Plugin.PluginClass.PanelForm.FileInformation.allFiles)
			{
				if(item.FileName == fileName && item.Login == login && item.Id.Substring(0, item.Id.LastIndexOf('/')) == path) FilesVersions.Add(item);
			}
			// Orders by ModifiedUser.Date, then shorter id, then ordinal id, so the newest version
			// ends up last.
			FileDeletionComparer comparer = new FileDeletionComparer();
			FilesVersions.Sort(comparer);
			foreach (FileEntry item in FilesVersions) fileVersionsToDelete.Add(item.Id);
			try
			{
				fileVersionsToDelete.RemoveAt(fileVersionsToDelete.Count - 1);
				fileVersionsToDelete.RemoveRange(fileVersionsToDelete.Count - numberOfKeepedOldVersions, numberOfKeepedOldVersions);
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				return true;
			}
			FileEntry.DeleteFiles(fileVersionsToDelete, login);
			return true;
		}

		#region IDisposable implementation
		/// <summary>
		/// The class has no instance state, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion

	}
}
