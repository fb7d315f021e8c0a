// Tests of the file storage module against the stand-in server: the plugin as the host starts
// it, the window (MainForm) and the data layer. Run with: xvfb-run -a dotnet test tests/Filestorage.Tests
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Filestorage;
using MideTec;
using PriveTix;
using TestSupport;
using Xunit;
using PluginClass = Plugin.PluginClass;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Filestorage.Tests
{
	/// <summary>One stand-in server and one temporary home for all tests.</summary>
	public sealed class ServerFixture : IDisposable
	{
		/// <summary>
		/// One server for the whole class through IClassFixture, so data one test changes stays for
		/// the next; tests use their own file names or put back what they change.
		/// </summary>
		public StandInServer Server = new StandInServer();
		public string Home = Path.Combine(Path.GetTempPath(), "fstest-" + Guid.NewGuid().ToString("N"));

		public ServerFixture()
		{
			TestProgram.UseHome(Home);
			// TMPDIR points into the home, so temp files made through it are deleted with the
			// home.
			Environment.SetEnvironmentVariable("TMPDIR", Home);
			// No proxy, so requests go straight to the local test server.
			WebweaverConfigurationClass.UseInternetExplorerProxySettings = false;
			WebweaverConfigurationClass.UseNoProxyServer = true;
		}

		public void Dispose()
		{
			Server.Dispose();
			// Errors while deleting are swallowed, so a file still open does not fail the
			// fixture's disposal.
			try { Directory.Delete(Home, true); } catch (Exception) { }
		}
	}

	public partial class FilestorageTests : IClassFixture<ServerFixture>, IDisposable
	{
		private readonly ServerFixture fixture;
		/// <summary>
		/// xUnit makes a new instance for each test, so each test has its own plugin, closer timer
		/// and list of titles, while the server stays.
		/// </summary>
		private readonly PluginClass plugin = new PluginClass();
		/// <summary>
		/// Titles of the message boxes closed during a test, in the order they came up.
		/// </summary>
		private readonly List<string> messageTitles = new List<string>();
		private readonly System.Windows.Forms.Timer messageBoxCloser = new System.Windows.Forms.Timer();
		/// <summary>
		/// The module window of the user logged in by Start.
		/// </summary>
		private MainForm form;

		public FilestorageTests(ServerFixture fixture)
		{
			this.fixture = fixture;
			// message boxes would wait for a click: they are closed and their titles kept
			messageBoxCloser.Interval = 100;
			messageBoxCloser.Tick += delegate
			{
				// Copied with ToList first, since closing a form changes OpenForms; boxes are
				// found by a type name containing "MessageBox".
				foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
				{
					if (open.GetType().Name.Contains("MessageBox"))
					{
						messageTitles.Add(open.Text);
						open.Close();
					}
				}
			};
			messageBoxCloser.Start();
			// Each test starts logged in as admin.
			Start("admin@example.org");
		}

		public void Dispose()
		{
			messageBoxCloser.Stop();
			plugin.LogoffPlugin();
		}

		/// <summary>Logs in and starts the plugin as the host does (InitPlugin, StartPlugin).</summary>
		private void Start(string login)
		{
			// Logging off first lets a test call Start again for another user.
			plugin.LogoffPlugin();
			TestProgram.LogIn(fixture.Server, login);
			plugin.InitPlugin();
			Assert.True(plugin.StartPlugin());
			// The window is fetched only after StartPlugin has succeeded.
			form = PluginClass.GetFileStorageForm();
		}

		private static void WaitFor(Func<bool> condition)
		{
			// Up to 300 rounds of 50 ms, about 15 seconds; DoEvents lets the closer timer and
			// window callbacks run while waiting, and the last check fails the test if the
			// condition never held.
			for (int i = 0; i < 300 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		private static string FolderId(string login, string name)
		{
			// First throws when no folder matches, whereas File below returns null, which tests
			// assert for deleted files.
			return WebweaverFileInformation.AllFolderEntries.Values.First(f => f.Login == login && f.FolderName == name).Id;
		}

		private static FileEntry File(string login, string name)
		{
			return WebweaverFileInformation.AllFileEntries.Values.FirstOrDefault(f => f.Login == login && f.FileName == name);
		}

		private void Select(string login, string folderId)
		{
			// The folder must be found in the tree; an empty folder id selects the storage root.
			Assert.True(form.CheckForFolderSelection(login, folderId, form.GetFolderTreeViewNodes()));
		}

		private void Handle(string handler)
		{
			// Calls a private event handler of MainForm by name, with the form as sender.
			typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		private string LocalFile(string name, string content)
		{
			string path = Path.Combine(fixture.Home, name);
			System.IO.File.WriteAllText(path, content);
			return path;
		}

		[Fact]
		public void TheWindowShowsEveryStorageAndTheFilesOfTheSelectedFolder()
		{
			// The tree roots in this order: admin's own storage, the school's, the club's.
			Assert.Equal(new[] { "Anna Admin", "Example School", "Chess club" }, form.GetFolderTreeViewNodes().Cast<TreeNode>().Select(n => n.Text));
			Select("school@example.org", FolderId("school@example.org", "Documents"));
			// The rights noted for the selected folder must be "files_admin".
			Assert.Equal("files_admin", MainForm.MemberRightsInSelectedFolderLogin);
			Assert.Equal(new[] { "welcome.txt" }, form.FileListViewItems().Cast<ListViewItem>().Select(i => i.Text));
		}

		[Fact]
		public void LoggingOffTakesTheWindowOfTheUserAway()
		{
			// as the host logs off: LogoffPlugin, then StopPlugin of the running modules
			plugin.LogoffPlugin();
			// After StopPlugin the window must be hidden.
			plugin.StopPlugin();
			Assert.False(form.Visible);
		}

		[Fact]
		public void UploadAndDownloadInPartsKeepTheContent()
		{
			// The part size is static, so it is kept here and put back in finally.
			long partSize = MainFileEntry.upAndDownloadPartSize;
			// With 16-byte parts the 100-byte content goes in 7 parts: 6 of 16 bytes and one of 4.
			MainFileEntry.upAndDownloadPartSize = 16;
			try
			{
				string folderId = FolderId("admin@example.org", "Private");
				string content = string.Concat(Enumerable.Repeat("0123456789", 10));
				long freeQuota = QuotaEntryData.QuotaList["admin@example.org"].FreeQuota;
				// One upload must be started.
				Assert.Equal(1, form.UploadFiles(new[] { LocalFile("parts.txt", content) }, "admin@example.org", folderId));
				// The upload runs on its own thread; the wait ends once the thread is gone and the
				// file is listed.
				WaitFor(() => UploadThread.SingleUploadThread == null && File("admin@example.org", "parts.txt") != null);
				// the root information shows the free space that is left
				Assert.Equal(freeQuota - 100, QuotaEntryData.QuotaList["admin@example.org"].FreeQuota);

				string downloadFolder = Directory.CreateDirectory(Path.Combine(fixture.Home, "download")).FullName;
				// The download runs on its own thread into the given folder.
				new DownloadThread("admin@example.org", new List<string> { File("admin@example.org", "parts.txt").Id }, downloadFolder);
				WaitFor(() => DownloadThread.downloadThread == null && System.IO.File.Exists(Path.Combine(downloadFolder, "parts.txt")));
				Assert.Equal(content, System.IO.File.ReadAllText(Path.Combine(downloadFolder, "parts.txt")));
			}
			finally
			{
				MainFileEntry.upAndDownloadPartSize = partSize;
			}
		}

		[Fact]
		public void AFileDownloadedInPartsOfAnotherSizeKeepsTheContent()
		{
			long partSize = MainFileEntry.upAndDownloadPartSize;
			MainFileEntry.upAndDownloadPartSize = 16;
			try
			{
				string content = string.Concat(Enumerable.Repeat("abcdefghij", 10));
				// Uploaded directly, without the window.
				FileEntry file = FileEntry.UploadFile(LocalFile("ownparts.txt", content), string.Empty, "admin@example.org", "", false);
				// parts of 40 bytes while the module's part size is 16
				Assert.Equal(content, System.IO.File.ReadAllText(DownloadThread.DownloadFile(file.Id, file.Login, 0, 40)));
			}
			finally
			{
				MainFileEntry.upAndDownloadPartSize = partSize;
			}
		}

		[Fact]
		public void AFileDownloadedWithAPartSizeStaysInTheTempFolder()
		{
			string name = Guid.NewGuid().ToString("N") + ".txt";
			FileEntry file = FileEntry.UploadFile(LocalFile(name, "kept"), string.Empty, "admin@example.org", "", false);
			// This constructor takes a part size and leaves the file in the temp folder under the
			// login's folder.
			new DownloadThread(file.Login, file.Id, MainFileEntry.upAndDownloadPartSize);
			WaitFor(() => DownloadThread.downloadThread == null);
			// The GUID name keeps files of earlier tests from matching; exactly one copy must be
			// found in all subfolders.
			Assert.Single(Directory.GetFiles(Path.Combine(PluginClass.TempPath, "admin@example.org"), name, SearchOption.AllDirectories));
		}

		[Fact]
		public void FoldersAreCreatedRenamedAndDeleted()
		{
			Select("admin@example.org", string.Empty);
			FolderEntry folder = form.CreateFolder("Letters", "my letters");
			// Folder ids start with "/".
			Assert.Equal("/", folder.Id.Substring(0, 1));
			Assert.True(FolderEntry.ChangeFolderName("admin@example.org", folder.Id, "Mail"));
			string renamedId = FolderId("admin@example.org", "Mail");
			// The new id keeps the old one up to and including its first comma and then the new
			// name: "/x,Letters" would become "/x,Mail".
			Assert.Equal(folder.Id.Substring(0, folder.Id.IndexOf(',') + 1) + "Mail", renamedId);

			// a folder with contents is only deleted when the settings allow it
			Assert.NotNull(FileEntry.UploadFile(LocalFile("letter.txt", "Dear Sir"), renamedId, "admin@example.org", "", false));
			Handle("RefreshViewToolStripMenuItemClicked");
			Select("admin@example.org", renamedId);
			PluginClass.OnlyDeleteCleanFolders = true;
			Handle("DeleteFolderContextMenuItemClick");
			// With only clean folders allowed the delete stops with this message box.
			WaitFor(() => messageTitles.Contains(WebweaverResources.GetString("Filestorage.FolderIsNotEmpty.Title")));
			PluginClass.OnlyDeleteCleanFolders = false;
			Handle("DeleteFolderContextMenuItemClick");
			// After the second delete the folder and the file in it are gone.
			Assert.False(WebweaverFileInformation.AllFolderEntries.ContainsKey(renamedId));
			Assert.Null(File("admin@example.org", "letter.txt"));
		}

		[Fact]
		public void FilesAreRenamedDescribedMovedAndDeleted()
		{
			string privateId = FolderId("admin@example.org", "Private");
			// Uploaded into the root with the description "first".
			FileEntry file = FileEntry.UploadFile(LocalFile("notes.txt", "notes"), string.Empty, "admin@example.org", "first", false);
			file = FileEntry.ChangeFileName("admin@example.org", file.Id, "memo.txt");
			Assert.Equal("memo.txt", file.FileName);
			Assert.True(FileEntry.ChangeFileDescription("admin@example.org", file.Id, "second"));
			Assert.Equal("second", File("admin@example.org", "memo.txt").Description);
			file = FileEntry.MoveFileDirectly("admin@example.org", file.Id, privateId);
			// The parent id taken from the moved file's id must be the Private folder.
			Assert.Equal(privateId, WebweaverFileInformation.ParentId(file.Id));
			Assert.True(FileEntry.DeleteFiles(new List<string> { file.Id }, "admin@example.org", true));

			// Fetched again so the assert sees the server's state after the delete.
			form.FileInformation.GetFileStructure("admin@example.org");
			Assert.Null(File("admin@example.org", "memo.txt"));
		}

		[Fact]
		public void AFolderIsCopiedIntoAnotherStorageWithItsFiles()
		{
			FolderTreeNode source = new FolderTreeNode(string.Empty, "school@example.org");
			source.FolderId = FolderId("school@example.org", "Documents");
			FolderTreeNode target = new FolderTreeNode("Anna Admin", "admin@example.org");
			// false copies: the school's file must still be there afterwards.
			Assert.True(form.MoveOrCopyFolder(source, target, false));

			form.FileInformation.GetFileStructure("admin@example.org");
			// The copy brings a Documents folder into admin's storage holding welcome.txt.
			Assert.Equal(FolderId("admin@example.org", "Documents"), WebweaverFileInformation.ParentId(File("admin@example.org", "welcome.txt").Id));
			Assert.NotNull(File("school@example.org", "welcome.txt"));
		}

		[Fact]
		public void FilesMovedOrCopiedIntoAFolderAreDownloadedWithIt()
		{
			Select("admin@example.org", string.Empty);
			FolderEntry box = form.CreateFolder("Box", string.Empty);
			FolderTreeNode target = new FolderTreeNode("Box", "admin@example.org");
			target.FolderId = box.Id;
			// true moves the newly uploaded file; false copies the school's file.
			form.MoveOrCopyFiles(new List<FileEntry> { FileEntry.UploadFile(LocalFile("moved.txt", "moved"), string.Empty, "admin@example.org", "", false) }, target, true);
			form.MoveOrCopyFiles(new List<FileEntry> { File("school@example.org", "timetable.txt") }, target, false);

			// Download folder, without a refresh before
			MethodInfo getFolderData = typeof(MainForm).GetMethod("GetFolderData", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo downloadFolder = typeof(MainForm).GetMethod("DownloadFolder", BindingFlags.NonPublic | BindingFlags.Instance);
			string localPath = Directory.CreateDirectory(Path.Combine(fixture.Home, "boxdownload")).FullName;
			// The folder data is fetched and downloaded directly; the download makes a Box folder
			// under localPath.
			Assert.True((bool)downloadFolder.Invoke(form, new object[] { getFolderData.Invoke(form, new object[] { "admin@example.org", box.Id }), localPath }));
			// Names sorted so the order of the download does not matter.
			Assert.Equal(new[] { "moved.txt", "timetable.txt" }, Directory.GetFiles(Path.Combine(localPath, "Box")).Select(Path.GetFileName).OrderBy(n => n));
		}

		[Fact]
		public void NotificationsOfFilesAndOfTheStorageRootAreKept()
		{
			string fileId = File("school@example.org", "timetable.txt").Id;
			Assert.True(FileEntry.AddFileNotificationLogin("school@example.org", fileId, "t.mueller@example.org"));
			Assert.True(FileEntry.ChangeFileNotification(fileId, "school@example.org", true));
			Assert.Equal("t.mueller@example.org", File("school@example.org", "timetable.txt").DownloadNotificationsList.Single().Login);
			// 1 means the owner's download notification is on.
			Assert.Equal(1, File("school@example.org", "timetable.txt").OwnerDownloadNotification);

			Assert.True(WebweaverFileInformation.AddNotificationLogin("school@example.org", "s.schmidt@example.org"));
			Assert.True(FolderEntry.ChangeFolderNotification(string.Empty, "school@example.org", true));
			RootNotification root = form.FileInformation.GetRootNotificationSettings("school@example.org");
			Assert.True(root.UploadNotificationForMe);
			Assert.Equal("s.schmidt@example.org", root.NotificationList.Single().Login);
		}

		[Fact]
		public void AnEditedFileIsWrittenBack()
		{
			// Static settings: ask before writing back and keep no old versions.
			WebweaverConfigurationClass.AlwaysAskBeforeAutomaticUploadAfterChange = true;
			WebweaverConfigurationClass.NumberOfKeepedOldVersions = 0;
			// the question whether to write back is answered with its Yes button, which must be on the window
			bool buttonsShown = false;
			// Every 100 ms the timer answers the question with its OK button and notes whether the
			// button lies inside the window's client area.
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
			answer.Tick += delegate
			{
				foreach (SaveNewVersion question in Application.OpenForms.OfType<SaveNewVersion>().Where(f => f.Visible).ToList())
				{
					Button yes = (Button)question.Controls.Find("OkButton", true)[0];
					buttonsShown = question.ClientRectangle.Contains(yes.Bounds);
					yes.PerformClick();
				}
			};
			answer.Start();
			FileEntry file = File("admin@example.org", "todo.txt");
			string localPath = FileEntry.CreateLocalTempPath(file.Id, file.Login);
			Assert.True(FileEntry.DownloadAndSaveFile(file.Login, file.Id, localPath, false));

			ThreadObject threadObject = new ThreadObject { FilePath = localPath, ServerFileId = file.Id, ServerLogin = file.Login, ExclusiveCheck = false };
			// Time and MD5 are taken before the edit, so the check sees both changed.
			threadObject.LastWriteTime = System.IO.File.GetLastWriteTime(localPath);
			threadObject.MD5Hash = Hash.Md5HashFromFile(localPath);
			System.IO.File.WriteAllText(localPath, "buy milk");
			// One minute ahead, so the time differs even within the file system's time resolution.
			System.IO.File.SetLastWriteTime(localPath, DateTime.Now.AddMinutes(1));
			// A timer that never fires, set only so the thread object has one.
			threadObject.FileTimer = new System.Threading.Timer(delegate { }, null, Timeout.Infinite, Timeout.Infinite);
			FileChangeCheck.DoThread(threadObject);
			// "buy milk" is 8 bytes, so the size shows the new version arrived.
			WaitFor(() => UploadThread.SingleUploadThread == null && File("admin@example.org", "todo.txt").FileSize == 8);
			threadObject.FileTimer.Dispose();
			answer.Stop();
			Assert.True(buttonsShown);

			// the server holds the new version alone
			form.FileInformation.GetFileStructure("admin@example.org");
			Assert.Single(WebweaverFileInformation.AllFileEntries.Values, f => f.Login == "admin@example.org" && f.FileName == "todo.txt");
			string checkPath = Path.Combine(fixture.Home, "check.txt");
			Assert.True(FileEntry.DownloadAndSaveFile(file.Login, File("admin@example.org", "todo.txt").Id, checkPath, false));
			Assert.Equal("buy milk", System.IO.File.ReadAllText(checkPath));
		}

		[Fact]
		public void TheSearchFindsFilesOfTheSelectedStorageByName()
		{
			Select("school@example.org", string.Empty);
			FileSearchForm search = new FileSearchForm();
			typeof(FileSearchForm).GetField("SearchFileNameTextBox", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(search, new TextBox { Text = "welc" });
			typeof(FileSearchForm).GetMethod("SearchButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(search, new object[] { search, EventArgs.Empty });
			ListView results = (ListView)typeof(FileSearchForm).GetField("ResultListView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(search);
			Assert.Equal(new[] { "welcome.txt" }, results.Items.Cast<ListViewItem>().Select(i => i.Text));
		}

		[Fact]
		public void TheSettingsOfThePluginAreWrittenAndReadAgain()
		{
			// Static settings are saved, one is changed, and reading must bring back the saved
			// values.
			PluginClass.FileListViewMode = "list";
			PluginClass.LastSplitterPositionVertical = 321;
			plugin.SavePluginSettings();
			PluginClass.FileListViewMode = "details";
			plugin.ReadPluginSettings();
			Assert.Equal("list", PluginClass.FileListViewMode);
			Assert.Equal(321, PluginClass.LastSplitterPositionVertical);
		}

		[Fact]
		public void TheSettingsPageFitsIntoTheOptionsDialog()
		{
			Panel settingsPanel = new Panel();
			plugin.ShowPluginSettings(ref settingsPanel);
			// the dialog as the host builds it, without the module pages (they would need the program's module list)
			ConfigurationClass.SingleServerAuthentification.IsInSystem = false;
			using (Webweaver.OptionsDialog options = new Webweaver.OptionsDialog())
			{
				// Found on the dialog itself, not searched in nested controls.
				TabControl tabs = (TabControl)options.Controls.Find("OptionsTabControl", false)[0];
				// the reset button of the risky file types lies at the bottom of the page
				Assert.True(tabs.DisplayRectangle.Height >= settingsPanel.Height, tabs.DisplayRectangle.Height + " < " + settingsPanel.Height);
			}
		}

		[Fact]
		public void WithWriteRightsOnlyOwnFilesAreDeletedAndUploadsStopAtTheQuota()
		{
			// Logs in as a user with write rights in the school's storage.
			Start("t.mueller@example.org");
			Select("school@example.org", FolderId("school@example.org", "Documents"));
			// The first item, welcome.txt, belongs to another user.
			form.GetFileListView().Items[0].Selected = true;
			Handle("DeleteSelectionButtonClick");
			WaitFor(() => messageTitles.Contains(WebweaverResources.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Title")));
			form.FileInformation.GetFileStructure("school@example.org");
			Assert.NotNull(File("school@example.org", "welcome.txt"));

			// The limit is set 3 bytes above what is used, so the 4-byte file "four" does not fit.
			QuotaEntryData.QuotaList["school@example.org"].MaxQuota = QuotaEntryData.QuotaList["school@example.org"].UsedQuota + 3;
			// No upload may be started.
			Assert.Equal(0, form.UploadFiles(new[] { LocalFile("big.txt", "four") }, "school@example.org", string.Empty));
			Assert.Contains(WebweaverResources.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Title"), messageTitles);
		}
	}
}
