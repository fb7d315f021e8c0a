/*
 * Runs a background loop that keeps one local folder and a remote file storage in step for the
 * configured user. The constructor builds a single sync entry with remote root "/" and a local
 * path made of the configured sync root plus the login, registers a fresh SyncFolderDataBase for
 * the user in a static dictionary, and starts the thread. Each pass collects local and remote
 * change lists, removes entries that the other side's deletions or renames make redundant, and
 * applies the rest in a fixed order inside a database action that is committed at the end.
 * StopSync aborts the thread and removes each entry's login from the shared remote storage
 * dictionary.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MideTec;
using PriveTix;
using PriveTix.ConfigurationClass;

namespace Filestorage
{
	public class FolderSyncThread
	{
		/// <summary>
		/// Worker thread running DoSync; started by the constructor and aborted by StopSync.
		/// </summary>
		private Thread syncThread { get; set; }
		/// <summary>
		/// Shared by every instance and keyed by user name, so a new FolderSyncThread for the same
		/// user replaces the database the previous one registered.
		/// </summary>
		private static Dictionary<string, SyncFolderDataBase> syncDataBaseDictionary = new Dictionary<string, SyncFolderDataBase>();

		public static Dictionary<string, SyncFolderDataBase> SyncDataBaseDictionary
		{
			get { return syncDataBaseDictionary; }
			set { syncDataBaseDictionary = value; }
		}
		/// <summary>
		/// Pause between sync passes, in milliseconds.
		/// </summary>
		int timeBetweenSyncs;

		/// <summary>
		/// Entries synced on each pass; the constructor adds exactly one.
		/// </summary>
		List<FolderSyncEntry> syncList;
		/// <summary>
		/// Created lazily on the first pass that finds local content, and then reused for every
		/// entry and pass.
		/// </summary>
		LocalSyncFolder localSyncFolder;

		/// <summary>
		/// Building an instance starts syncing at once, because the thread is started before the
		/// constructor returns.
		/// </summary>
		public FolderSyncThread ()
		{
			timeBetweenSyncs = 5000;
			syncList = new List<FolderSyncEntry> ();
			FolderSyncEntry syncEntry = new FolderSyncEntry ();
			syncEntry.Login = WebweaverConfiguration.username;
			syncEntry.RemoteSyncPath = "/";

			// Without folder sync data LocalSyncPath is left unassigned here, so the loop works on
			// whatever default FolderSyncEntry gives it.
			if (WebweaverFileInformation.FolderSyncData != null) {
				syncEntry.LocalSyncPath = WebweaverFileInformation.FolderSyncData.LocalSyncFolderEntry.LocalSyncFolderRootPath + WebweaverResources.directorySeparator + syncEntry.Login;
			}
			// Remove followed by Add has the same effect as assigning through the indexer: the
			// user ends up mapped to this new, empty database whether or not an entry existed.
			syncEntry.SyncDataBase = new SyncFolderDataBase ();
			if (SyncDataBaseDictionary.ContainsKey (WebweaverConfiguration.username)) {
				SyncDataBaseDictionary.Remove (WebweaverConfiguration.username);
				SyncDataBaseDictionary.Add (WebweaverConfiguration.username, syncEntry.SyncDataBase);
			} else {
				SyncDataBaseDictionary.Add (WebweaverConfiguration.username, syncEntry.SyncDataBase);
			}

			syncList.Add (syncEntry);
			syncThread = new Thread (new ThreadStart (DoSync));
			syncThread.Start ();

		}

		/// <summary>
		/// Repeats sync passes every timeBetweenSyncs milliseconds for as long as
		/// SingleServerAuthentification.IsInSystem holds; the check runs before each pass, so a
		/// logout ends the loop only after the current pass and sleep finish.
		/// </summary>
		private void DoSync ()
		{
			// Any exception escaping a pass ends the whole loop, not just that pass, because the
			// catch sits outside the while.
			try {
				while (SingleServerAuthentification.IsInSystem) {

					for (int i = 0; i < syncList.Count; i++) {
						FolderSyncEntry currentEntry = syncList [i];

						//check if folder exists!
						if (!Directory.Exists (currentEntry.LocalSyncPath)) {
							// Creation errors are swallowed; the file and directory listing below
							// then runs on whatever is actually on disk.
							try {
								Directory.CreateDirectory (currentEntry.LocalSyncPath);
							} catch (Exception ex) {
							}
						}

						List<LocalSyncFile> localFileList = LocalSyncFolder.GetAllLocalFiles (currentEntry.LocalSyncPath, true);
						List<LocalSyncFolder> localFolderList = LocalSyncFolder.GetAllLocalDirectories ((currentEntry.LocalSyncPath), true);

						RemoteSyncFilestorage currentRemoteFilestorage = null;

						// The remote storage dictionary is static, so a storage is built and its
						// structure loaded only when no storage is registered for this login;
						// otherwise the one kept on the entry is reused.
						if (!RemoteSyncFilestorage.FilestorageDictionary.ContainsKey (currentEntry.Login)) {
							currentRemoteFilestorage = new RemoteSyncFilestorage (currentEntry.Login, currentEntry.LocalSyncPath);
							//updates currenRemoteSyncentry remote filestorage if its the first call cause its a static property
							currentEntry.RemoteSyncFilestorage = currentRemoteFilestorage;
							currentRemoteFilestorage.GetFilestorageStructureFromPath (currentEntry.RemoteSyncPath);
						} else {
							currentRemoteFilestorage = currentEntry.RemoteSyncFilestorage;
						}

						// An empty local folder is filled by downloading everything from the
						// remote side, and no change comparison runs in that pass.
						if (localFileList.Count == 0 && (localFolderList.Count == 0)) {
							currentRemoteFilestorage.DownloadAndSaveAllFilesAndFolders (currentEntry.LocalSyncPath);
						} else {
							// The first pass that finds local content only creates the
							// LocalSyncFolder; two-way syncing begins on the following pass.
							if (localSyncFolder == null) {
								localSyncFolder = new LocalSyncFolder (currentEntry.LocalSyncPath, currentEntry.Login);
							} else {
								// The database is fetched by the configured user name rather than
								// the entry's login; for the single entry built by the constructor
								// the two are the same.
								SyncFolderDataBase syncDataBase = SyncDataBaseDictionary [WebweaverConfiguration.username];
								// Opens the database action that CommitDataBaseActions closes at
								// the end of the pass; if anything in between throws, the commit
								// is skipped and the thread exits through the outer catch.
								syncDataBase.StartDataBaseAction ();

								// Stays empty unless the remote side reports that an update is
								// needed, in which case the structure is reloaded and the change
								// table replaces it.
								Hashtable remoteChanges = new Hashtable ();
								currentRemoteFilestorage.GetInformationsAboutNewFiles ();
								if (currentRemoteFilestorage.RemoteUpdateNeeded) {
									currentRemoteFilestorage.GetFilestorageStructureFromPath (currentEntry.RemoteSyncPath);
									remoteChanges = currentRemoteFilestorage.GetChangesSinceLastCheck ();
								}

								Hashtable localChanges = (Hashtable)localSyncFolder.GetChangesSinceLastCheck ();
								//all remote changes -> create, delete, change, rename
								List<string> remoteFolderCreatedContainer = null;
								// Each remote category is optional: a missing key yields an empty
								// list, so a quiet remote side makes every remote loop below do
								// nothing.
								if (remoteChanges.ContainsKey ("folder_created")) {
									remoteFolderCreatedContainer = ((ArrayList)remoteChanges ["folder_created"]).Cast<string> ().ToList ();
								} else {
									remoteFolderCreatedContainer = new List<string> ();
								}
								List<string> remoteFileCreatedContainer = null;
								if (remoteChanges.ContainsKey ("created")) {
									remoteFileCreatedContainer = ((ArrayList)remoteChanges ["created"]).Cast<string> ().ToList ();
								} else {
									remoteFileCreatedContainer = new List<string> ();
								}
								List<string> remoteFileChangedContainer = new List<string> ();
								if (remoteChanges.ContainsKey ("changed")) {
									remoteFileChangedContainer = ((ArrayList)remoteChanges ["changed"]).Cast<string> ().ToList ();
								} else {
									remoteFileChangedContainer = new List<string> ();
								}
								List<string> remoteFolderDeletedContainer = new List<string> ();
								if (remoteChanges.ContainsKey ("folder_deleted")) {
									remoteFolderDeletedContainer = ((ArrayList)remoteChanges ["folder_deleted"]).Cast<string> ().ToList ();
								} else {
									remoteFolderDeletedContainer = new List<string> ();
								}
								List<string> remoteFileDeletedContainer = new List<string> ();
								if (remoteChanges.ContainsKey ("deleted")) {
									remoteFileDeletedContainer = ((ArrayList)remoteChanges ["deleted"]).Cast<string> ().ToList ();
								} else {
									remoteFileDeletedContainer = new List<string> ();
								}
								Dictionary<string, string> remoteFileRenamedContainer = new Dictionary<string, string> ();
								if (remoteChanges.ContainsKey ("renamed")) {
									remoteFileRenamedContainer = (Dictionary<string, string>)remoteChanges ["renamed"];
								} else {
									remoteFileRenamedContainer = new Dictionary<string, string> ();
								}
								Dictionary<string, string> remoteFolderRenamedContainer = new Dictionary<string, string> ();
								if (remoteChanges.ContainsKey ("folder_renamed")) {
									remoteFolderRenamedContainer = (Dictionary<string, string>)remoteChanges ["folder_renamed"];
								} else {
									remoteFolderRenamedContainer = new Dictionary<string, string> ();
								}
								//all local changes -> create, delete, change, rename
								List<string> localFileChangedContainer = ((ArrayList)localChanges ["changed"]).Cast<string> ().ToList ();
								List<string> localFileDeletedContainer = ((ArrayList)localChanges ["deleted"]).Cast<string> ().ToList ();
								List<string> localFolderDeletedContainer = ((ArrayList)localChanges ["folder_deleted"]).Cast<string> ().ToList ();
								List<string> localFolderCreatedContainer = ((ArrayList)localChanges ["folder_created"]).Cast<string> ().ToList ();
								List<string> localFileCreatedContainer = ((ArrayList)localChanges ["created"]).Cast<string> ().ToList ();
								Dictionary<string, string> localFolderRenamedContainer = (Dictionary<string, string>)localChanges ["folder_renamed"];
								Dictionary<string, string> localFileRenamedContainer = (Dictionary<string, string>)localChanges ["renamed"];

								//delete from local folder create list if in remoteFolderDeleted
								foreach (var currentRemoteFolderDeleted in remoteFolderDeletedContainer) {
									if (localFolderCreatedContainer.Contains (currentRemoteFolderDeleted)) {
										localFolderCreatedContainer.Remove (currentRemoteFolderDeleted);
									}
								}
								//delete from local file create list if in remoteFileDeleted
								foreach (var currentRemoteFileDeleted in remoteFileDeletedContainer) {
									if (localFileCreatedContainer.Contains (currentRemoteFileDeleted)) {
										localFileCreatedContainer.Remove (currentRemoteFileDeleted);
									}
								}
								//delete from local create and delete list if in remote rename list
								foreach (var currentRemoteFileRenamed in remoteFileRenamedContainer) {
									string currentRemoteOldFilePath = currentRemoteFileRenamed.Key;
									string currentRemoteNewFilePath = currentRemoteFileRenamed.Value;
									syncDataBase.GetFileIdForLocalPath (currentRemoteNewFilePath, currentEntry.Login);
									if (localFileCreatedContainer.Contains (currentRemoteNewFilePath)) {
										localFileCreatedContainer.Remove (currentRemoteNewFilePath);
									}
									if (localFileDeletedContainer.Contains (currentRemoteOldFilePath)) {
										localFileDeletedContainer.Remove (currentRemoteOldFilePath);
									}

									if (localFileCreatedContainer.Contains (currentRemoteOldFilePath)) {
										localFileCreatedContainer.Remove (currentRemoteOldFilePath);
									}
									if (localFileDeletedContainer.Contains (currentRemoteNewFilePath)) {
										localFileDeletedContainer.Remove (currentRemoteNewFilePath);
									}
								}

								// For a local file rename, the remote counterpart is rebuilt from
								// the database id by keeping everything up to and including its
								// last comma and appending the old file name. With an id "a,b,c"
								// and old path "x/old.txt" this gives "a,b,old.txt"; with no comma
								// the prefix is empty and only "old.txt" remains.
								foreach (var currentLocalFileRenamed in localFileRenamedContainer) {
									string currentLocalOldFilePath = currentLocalFileRenamed.Key;
									string currentLocalNewFilePath = currentLocalFileRenamed.Value;
									string remoteFileId = syncDataBase.GetFileIdForLocalPath (currentLocalNewFilePath, currentEntry.Login);
									string remoteFileIdPath = remoteFileId.Substring (0, remoteFileId.LastIndexOf (',') + 1);
									string remoteFilePath = remoteFileIdPath + Path.GetFileName (currentLocalOldFilePath);
									if (localFileDeletedContainer.Contains (currentLocalNewFilePath)) {
										localFileDeletedContainer.Remove (currentLocalNewFilePath);
									}
									// A remote creation matching the rebuilt old-name path is
									// dropped so the rename is not also pulled down as a new file.
									if (remoteFileCreatedContainer.Contains (remoteFilePath)) {
										remoteFileCreatedContainer.Remove (remoteFilePath);
									}
								}

								// For a local folder rename, pending items under the folder's old
								// location are cleared on both sides, and local folder creations
								// under either the old or new path are dropped, because
								// RenameFolderRemote later in the pass carries the folder over.
								foreach (var currentLocalFolderRenamed in localFolderRenamedContainer) {
									string currentLocalOldFolderPath = currentLocalFolderRenamed.Key;
									string currentLocalNewFolderPath = currentLocalFolderRenamed.Value;
									string remoteFolderId = syncDataBase.GetFolderIdForLocalPath (currentLocalNewFolderPath, currentEntry.Login);
									string remoteOldFolderId = remoteFolderId.Substring (0, remoteFolderId.LastIndexOf (',') + 1);
									string remoteOldFolderPath = remoteOldFolderId + Path.GetFileName (currentLocalOldFolderPath);
									if (localFolderDeletedContainer.Contains (currentLocalNewFolderPath)) {
										localFolderDeletedContainer.Remove (currentLocalNewFolderPath);
									}
									// The filters build new lists instead of removing in place, so
									// the index loops never skip items while the list shrinks.
									List<string> tempLocalFileCreatedContainer = new List<string> ();
									for (int j = 0; j < localFileCreatedContainer.Count; j++) {
										if (!(localFileCreatedContainer [j].StartsWith (currentLocalOldFolderPath))) {
											tempLocalFileCreatedContainer.Add (localFileCreatedContainer [j]);
										}
									}
									localFileCreatedContainer = tempLocalFileCreatedContainer;

									List<string> tempRemoteCreatedContainer = new List<string> ();
									for (int j=0; j< remoteFileCreatedContainer.Count; j++) {
										if (!(remoteFileCreatedContainer [j].StartsWith (remoteOldFolderPath))) {
											tempRemoteCreatedContainer.Add (remoteFileCreatedContainer [j]);
										}
									}
									remoteFileCreatedContainer = tempRemoteCreatedContainer;

									List<string> tempRemoteDeletedContainer = new List<string> ();
									for (int j = 0; j < remoteFileDeletedContainer.Count; j++) {
										if (!(remoteFileDeletedContainer [j].StartsWith (remoteOldFolderPath))) {
											tempRemoteDeletedContainer.Add (remoteFileDeletedContainer [j]);
										}
									}
									remoteFileDeletedContainer = tempRemoteDeletedContainer;

									List<string> tempLocalFolderCreatedContainer = new List<string> ();
									for (int j = 0; j < localFolderCreatedContainer.Count; j++) {
										if (!localFolderCreatedContainer [j].ToString ().StartsWith (currentLocalOldFolderPath) && !(localFolderCreatedContainer [j].ToString ().StartsWith (currentLocalNewFolderPath))) {
											tempLocalFolderCreatedContainer.Add (localFolderCreatedContainer [j]);
										}


									}
									localFolderCreatedContainer = tempLocalFolderCreatedContainer;
								}

								// For a remote folder rename, local creations under either its old
								// or new path are dropped, as are remote file and folder creations
								// whose text starts with the database folder id, so that
								// RenameFolderLocal alone moves the folder.
								foreach (var currentRemoteFolderRenamed in remoteFolderRenamedContainer) {
									string currentRemoteOldFolderPath = currentRemoteFolderRenamed.Key.ToString ();
									string currentRemoteNewFolderPath = currentRemoteFolderRenamed.Value.ToString ();
									string localFolderId = syncDataBase.GetFolderIdForLocalPath (currentRemoteNewFolderPath, currentEntry.Login);
									string localFolderIdPath = localFolderId.Substring (0, localFolderId.LastIndexOf (',') + 1);
									string localOldFolderPath = localFolderIdPath + Path.GetFileName (currentRemoteOldFolderPath);

									if (localFolderCreatedContainer.Contains (currentRemoteOldFolderPath)) {
										localFolderCreatedContainer.Remove (currentRemoteOldFolderPath);
									}

									List<string> tempRemoteFileCreatedContainer = new List<string> ();
									for (int j = 0; j < remoteFileCreatedContainer.Count; j++) {
										if (!(remoteFileCreatedContainer [j].StartsWith (localFolderId))) {
											tempRemoteFileCreatedContainer.Add (remoteFileCreatedContainer [j]);
										}
									}
									remoteFileCreatedContainer = tempRemoteFileCreatedContainer;

									List<string> tempLocalCreatedContainer = new List<string> ();
									for (int j = 0; j < localFileCreatedContainer.Count; j++) {
										if (!localFileCreatedContainer [j].StartsWith (currentRemoteNewFolderPath) && !localFileCreatedContainer [j].StartsWith (currentRemoteOldFolderPath)) {
											tempLocalCreatedContainer.Add (localFileCreatedContainer [j]);
										}
									}
									localFileCreatedContainer = tempLocalCreatedContainer;

									List<string> tempRemoteFolderCreatedContainer = new List<string> ();
									for (int j = 0; j < remoteFolderCreatedContainer.Count; j++) {
										if (!(remoteFolderCreatedContainer [j].StartsWith (localFolderId))) {
											tempRemoteFolderCreatedContainer.Add (remoteFolderCreatedContainer [j]);
										}
									}
									remoteFolderCreatedContainer = tempRemoteFolderCreatedContainer;

									List<string> tempLocalFolderCreatedContainer = new List<string> ();
									for (int j = 0; j < localFolderCreatedContainer.Count; j++) {
										if (!localFolderCreatedContainer [j].StartsWith (currentRemoteNewFolderPath) && !localFolderCreatedContainer [j].StartsWith (currentRemoteOldFolderPath)) {
											tempLocalFolderCreatedContainer.Add (localFolderCreatedContainer [j]);
										}
									}
									localFolderCreatedContainer = tempLocalFolderCreatedContainer;
								}

								// Captured once so each local operation can run with the caller's
								// GUI mode while each remote operation runs with it switched off.
								bool previousGuiMode = WebweaverConfigurationClass.guiMode;
								// .. folder created local
								foreach (var currentRemoteFolder in remoteFolderCreatedContainer) {
									WebweaverConfigurationClass.guiMode = previousGuiMode;
									localSyncFolder.CreateNewFolderLocal (currentRemoteFolder);
								}
								//create folder remotely
								foreach (var currentLocalFolder in localFolderCreatedContainer) {
									WebweaverConfigurationClass.guiMode = false;
									currentRemoteFilestorage.CreateNewFolderRemote (currentLocalFolder);
								}
								//delete folder remotely
								foreach (var currentLocalFolderDeleted in localFolderDeletedContainer) {
									WebweaverConfigurationClass.guiMode = false;
									currentRemoteFilestorage.DeleteFolderRemote (currentLocalFolderDeleted);
								}
								// .. folder deleted local
								foreach (var currentRemoteFolderDeleted in remoteFolderDeletedContainer) {
									WebweaverConfigurationClass.guiMode = previousGuiMode;
									localSyncFolder.DeleteFolderLocal (currentRemoteFolderDeleted);
								}
								// ... file created local
								foreach (var currentRemoteFileCreated in remoteFileCreatedContainer) {
									WebweaverConfigurationClass.guiMode = previousGuiMode;
									localSyncFolder.CreateNewFileLocal (currentRemoteFileCreated);
								}
								//... file created remote
								foreach (var currentLocalFileCreated in localFileCreatedContainer) {
									WebweaverConfigurationClass.guiMode = false;
									currentRemoteFilestorage.CreateNewFileRemote (currentLocalFileCreated);
								}
								// ... files deleted local
								foreach (var currentRemoteFileDeleted in remoteFileDeletedContainer) {
									WebweaverConfigurationClass.guiMode = previousGuiMode;
									localSyncFolder.DeleteFileLocal (currentRemoteFileDeleted);
								}
								//delete files remote
								if (localFileDeletedContainer.Count > 0) {
									WebweaverConfigurationClass.guiMode = false;
									currentRemoteFilestorage.DeleteFileRemote (localFileDeletedContainer);
								}
								// ... file changed local
								foreach (var currentRemoteFileChanged in remoteFileChangedContainer) {
									WebweaverConfigurationClass.guiMode = previousGuiMode;
									localSyncFolder.ChangeFileLocal (currentRemoteFileChanged);
								}
								// ... file changed remote
								foreach (var currentLocalFileChanged in localFileChangedContainer) {
									WebweaverConfigurationClass.guiMode = false;
									currentRemoteFilestorage.ChangeFileRemote (currentLocalFileChanged);
								}
								// ... file renamed local
								foreach (var currentRemoteFileRenamed in remoteFileRenamedContainer) {
									WebweaverConfigurationClass.guiMode = previousGuiMode;
									localSyncFolder.RenameFileLocal (currentRemoteFileRenamed.Key.ToString (), currentRemoteFileRenamed.Value.ToString ());
								}
								//file renamed remote
								foreach (var currentLocalFileRenamed in localFileRenamedContainer) {
									WebweaverConfigurationClass.guiMode = false;
									currentRemoteFilestorage.RenameFileRemote (currentLocalFileRenamed.Key.ToString (), currentLocalFileRenamed.Value.ToString ());
								}
								//folder renamed remote
								foreach (var currentLocalFolderRenamed in localFolderRenamedContainer) {
									WebweaverConfigurationClass.guiMode = false;
									currentRemoteFilestorage.RenameFolderRemote (currentLocalFolderRenamed.Key.ToString (), currentLocalFolderRenamed.Value.ToString ());
								}
								//folder renamed local
								foreach (var currentRemoteFolderRenamed in remoteFolderRenamedContainer) {
									WebweaverConfigurationClass.guiMode = previousGuiMode;
									localSyncFolder.RenameFolderLocal (currentRemoteFolderRenamed.Key.ToString (), currentRemoteFolderRenamed.Value.ToString ());
								}
								// Restores the GUI mode the pass started with, since the last loop
								// run may have left it off.
								WebweaverConfigurationClass.guiMode = previousGuiMode;

								// Closes the database action opened at the start of the pass; the
								// sleep that follows runs once for all entries.
								syncDataBase.CommitDataBaseActions ();

							}
						}
					}

					Thread.Sleep (timeBetweenSyncs);
				}
			} catch (Exception ex) {
				// StopSync aborts the thread, and the exception raised by that abort is caught
				// here; the text test keeps it from showing a message box, while any other failure
				// is shown to the user and the loop stays stopped.
				if (!(ex.ToString ().Contains ("ThreadAbort"))) {
					MessageBox.Show (ex.ToString ());
				}
			}

		}



		/// <summary>
		/// Aborts the worker, then removes each entry's login from the static remote storage
		/// dictionary, so that a later instance's first pass fails the lookup and builds and loads
		/// a new remote storage.
		/// </summary>
		public void StopSync ()
		{
			this.syncThread.Abort ();
			foreach (FolderSyncEntry currentEntry in syncList) {
				RemoteSyncFilestorage.FilestorageDictionary.Remove (currentEntry.Login);
			}

		}
	}
}
