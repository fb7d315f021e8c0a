// Tests of Panel: the panel window against the stand-in server (start with the panel folders,
// folders, upload, download, open, rename, describe, move, delete, copy into another panel,
// search, root information, settings) and the rules these rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MideTec;
using Panel;
using Plugin;
using PriveTix;
using TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Panel.Tests
{
	public partial class PanelTests : IDisposable
	{
		/// <summary>
		/// Login is the user every test logs in as; School is a second panel login, used where
		/// entries must lie outside the own panel.
		/// </summary>
		private const string Login = "admin@example.org";
		private const string School = "school@example.org";

		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own home folder under
		/// the system temp path, which Dispose deletes.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "paneltest-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The plugin settings are static and outlive a test, so each one is reset here; the
		/// assembly attribute above runs the tests one at a time, which keeps these shared fields
		/// from being changed by two tests at once.
		/// </summary>
		public PanelTests()
		{
			TestProgram.UseHome(folder);
			ConfigurationClass.WebweaverConfiguration.username = Login;
			ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList = new MemberOfInstitutionEntry[0];
			PluginClass.AlwaysEnterFileDescriptionBeforeUpload = false;
			PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange = true;
			PluginClass.OnlyDeleteCleanFolders = true;
			PluginClass.CheckedRiskyFileExtensionsHashtable.Clear();
			// 1048576 bytes is 1 MiB; tests that shrink the part size to 1000 rely on this reset
			// for the next test.
			MainFileEntry.upAndDownloadPartSize = 1048576;
		}

		public void Dispose()
		{
			// The panel window may not exist when a test never opened it, hence the
			// null-conditional call.
			PluginClass.PanelForm?.Dispose();
			// The finalizers of this test's windows and fonts run here, while nothing draws: once a font
			// deleted during a later test's drawing was freed twice in libgdiplus (test host crash)
			GC.Collect();
			GC.WaitForPendingFinalizers();
			// Deletes the home folder recursively, together with the temp folder that Open points
			// into it.
			Directory.Delete(folder, true);
		}

		#region Helpers

		/// <summary>
		/// Reads a private instance field by exact name through reflection; any other name makes
		/// GetField return null and the call throw.
		/// </summary>
		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static T Static<T>(string name)
		{
			// Reads private static fields of PluginClass only, for the settings controls it keeps
			// there.
			return (T)typeof(PluginClass).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		/// <summary>Runs a private member of the window as its menu item or button does.</summary>
		private static void Call(object owner, string name, params object[] arguments)
		{
			// With no arguments the handler gets (owner, EventArgs.Empty), the sender and
			// arguments an event handler expects; given arguments are passed as they are, for
			// handlers with their own argument types or for plain methods.
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments.Length == 0 ? new object[] { owner, EventArgs.Empty } : arguments);
		}

		/// <summary>Keeps the window's thread pumping until the transfer threads are done.</summary>
		private static void WaitFor(Func<bool> done)
		{
			// At most 600 rounds of a 50 ms sleep, about 30 seconds plus message handling, before
			// the test fails; DoEvents lets the window handle the messages the transfer threads
			// post to it, which they may wait for.
			for (int i = 0; !done(); i++)
			{
				Assert.True(i < 600, "timed out");
				Application.DoEvents();
				Thread.Sleep(50);
			}
		}

		/// <summary>Runs action and answers the modal dialogs it opens, in turn, as a user would.</summary>
		private static void Answer(Action action, params Action<Form>[] answers)
		{
			// Holds each dialog already answered, so a dialog still open at the next tick is not
			// answered a second time.
			HashSet<Form> answered = new HashSet<Form>();
			// A Windows Forms timer ticks through the message loop, and a modal dialog runs its
			// own loop, so the ticks keep coming while action is blocked inside ShowDialog.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// Dialogs take the answers in the order they are found: after Add the count is one
				// higher, so the first dialog gets answers[0], the second answers[1]; once every
				// answer is given, further dialogs are left alone.
				foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
				{
					// answered on the dialog's own thread, where its modal loop waits for a message
					if (dialog.Modal && dialog.Visible && answered.Count < answers.Length && answered.Add(dialog))
						dialog.BeginInvoke(answers[answered.Count - 1], dialog);
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// The timer is disposed even when action throws, so it cannot answer dialogs of a
				// later test.
				timer.Dispose();
			}
			// Every answer must have been given; a dialog that never appeared fails the test here.
			Assert.Equal(answers.Length, answered.Count);
		}

		private static void Press(Form dialog, DialogResult result)
		{
			// Setting DialogResult on a modal form closes it and hands that result back to
			// ShowDialog.
			dialog.DialogResult = result;
		}

		/// <summary>Picks the folder (id, or login for a panel's root) in SelectFolderInCurrentPanelForm.</summary>
		private static Action<Form> Pick(string name)
		{
			// Nodes.Find searches by node key through all levels; the keys are folder ids, and a
			// panel's root is keyed by its login, so a name not in the tree throws on [0].
			return dialog =>
			{
				TreeView tree = Field<TreeView>(dialog, "FolderTreeView");
				tree.SelectedNode = tree.Nodes.Find(name, true)[0];
				Field<Button>(dialog, "OKButton").PerformClick();
			};
		}

		/// <summary>Opens the notifications from an information dialog (button name), then closes the information.</summary>
		private static Action<Form> Through(string button)
		{
			return dialog =>
			{
				// Controls.Find searches nested controls; the click opens the notification dialog
				// modally and returns only after the next answer has closed it, so the information
				// closes last.
				foreach (Button notifications in dialog.Controls.Find(button, true))
					notifications.PerformClick();
				Press(dialog, DialogResult.OK);
			};
		}

		/// <summary>Adds login in a notification dialog and closes it.</summary>
		private static Action<Form> Notified(string login)
		{
			return dialog =>
			{
				// The login is typed into the text box and added with the button, the same way a
				// user would do it.
				Field<TextBox>(dialog, "AddLoginForNotificationTextBox").Text = login;
				Field<Button>(dialog, "AddNotificationForLoginButton").PerformClick();
				Press(dialog, DialogResult.OK);
			};
		}

		private void LogIn(StandInServer server)
		{
			// Writes a profile that points at the test server's address, then loads it; HTTPS is
			// switched off after loading so the value from the profile cannot switch it back on.
			ServerAuthentification.WriteProfile(Login, server.Address, Login, "secret", string.Empty);
			ConfigurationClass.WebweaverConfiguration.GetUserProfile(Login);
			ConfigurationClass.WebweaverConfiguration.UseHTTPSConnection = false;
			ConfigurationClass.SingleServerAuthentification.Login();
			// IsInSystem shows the login succeeded; every later call needs the session it sets up.
			Assert.True(ConfigurationClass.SingleServerAuthentification.IsInSystem);
		}

		/// <summary>Logs in and opens the panel from the module bar.</summary>
		private MainForm Open(StandInServer server)
		{
			LogIn(server);
			PluginClass plugin = new PluginClass();
			// InitPlugin comes before StartPlugin, and StartPlugin must report success before
			// PanelForm is taken as the opened window.
			plugin.InitPlugin();
			Assert.True(plugin.StartPlugin());
			// Points the panel's temp folder into this test's home, which Dispose deletes.
			MainForm.TempPath = Path.Combine(folder, "temp");
			return PluginClass.PanelForm;
		}

		private static TreeNode Node(MainForm form, string text)
		{
			// Searches every level in pre-order and returns the first node with that text, or null
			// when none has it, which the tests use to check removals.
			return Nodes(form.folderTreeView.Nodes).FirstOrDefault(n => n.Text == text);
		}

		private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			// Each node comes before its children, so the search goes depth first, top to bottom.
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
		}

		private static string[] Listed(MainForm form)
		{
			// Sorted by text, so the result does not depend on the list view's own sort order;
			// tests comparing display order read the items directly.
			return form.GetFileListView().Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray();
		}

		private static void SelectFile(MainForm form, string name)
		{
			// The list items are keyed by entry id, as the label edit test's IndexOfKey(id) shows,
			// so the displayed name is turned into that key for SelectFile.
			form.SelectFile(form.GetFileListView().Items.Cast<ListViewItem>().First(i => i.Text == name).Name);
		}

		private static FileEntry File(MainForm form, string login, string name)
		{
			// Returns the first entry with that login and name from the window's loaded lists, or
			// null.
			return form.FileInformation.allFiles.FirstOrDefault(f => f.Login == login && f.FileName == name);
		}

		/// <summary>Uploads a local file into the shown folder as the upload button does.</summary>
		private string Upload(MainForm form, string name, string content)
		{
			string path = Path.Combine(folder, name);
			System.IO.File.WriteAllText(path, content);
			// Constructing UploadThread starts the upload; it is done once singleUploadThread is
			// null again, and the id is then read from the window's refreshed list of files.
			new UploadThread(path, form.SelectedFolderLogin, form.IdOfCurrentShowedFolder, string.Empty, -99, false);
			WaitFor(() => UploadThread.singleUploadThread == null);
			return File(form, form.SelectedFolderLogin, name).Id;
		}

		#endregion

		[Fact]
		public void StartShowsOnePanelPerLoginAndCreatesTheMissingPanelFolders()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// One top-level node per panel: the own one, shown under the user's real name,
				// then the school and the club.
				Assert.Equal(new[] { "Anna Admin", "Example School", "Chess club" }, form.folderTreeView.Nodes.Cast<TreeNode>().Select(n => n.Text));
				string root = form.FileInformation.GetPanelRootFolderId(Login);
				// A root id is a slash, a number, a comma and "panel", for example "/3,panel".
				Assert.Matches(@"^/\d+,panel$", root);
				Assert.Equal(root, form.IdOfCurrentShowedFolder);

				// Reading the panel again must find the same root rather than create a second one,
				// and the panel folder itself is not listed among the folders.
				form.SetForm();
				Assert.Equal(root, form.FileInformation.GetPanelRootFolderId(Login));
				Assert.DoesNotContain(form.FileInformation.allFolders, f => f.FolderName == "panel");
			}
		}

		[Fact]
		public void LoggingOffTakesTheWindowOfTheUserAway()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// as the host logs off: LogoffPlugin, then StopPlugin of the running modules
				PluginClass plugin = new PluginClass();
				// LogoffPlugin comes first, then StopPlugin, in the order the existing comment
				// gives; afterwards the window must be hidden.
				plugin.LogoffPlugin();
				plugin.StopPlugin();
				Assert.False(form.Visible);
			}
		}

		[Fact]
		public void NewFolderIsCreatedInTheShownFolder()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// Answer runs the button handler and fills the modal NewFolder dialog while the
				// handler waits on it.
				Answer(() => Call(form, "CreateFolderButtonClick"), dialog =>
				{
					((NewFolder)dialog).NewFolderNameTextBox.Text = "Lesson";
					Field<Button>(dialog, "OKButton").PerformClick();
				});
				// The folder is hung under the shown folder, the own root, whose node shows the
				// user's real name.
				Assert.Equal("Anna Admin", Node(form, "Lesson").Parent.Text);
				// SetForm reads the server again, showing that the folder was stored there and not
				// only added to the tree.
				form.SetForm();
				Assert.NotNull(Node(form, "Lesson"));
			}
		}

		[Fact]
		public void UploadedFilesAreListedSortedBySizeAndDownloadedAgainInParts()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// With 1000-byte parts the 2503-byte big file moves in three parts: 1000, 1000 and
				// 503.
				MainFileEntry.upAndDownloadPartSize = 1000;
				string big = new string('x', 2500) + "end";
				List<string> ids = new List<string> { Upload(form, "notes.txt", "board notes"), Upload(form, "big.txt", big) };
				Assert.Equal(new[] { "big.txt", "notes.txt" }, Listed(form));
				// Column 1 sorts by size: the first click puts notes.txt (11 bytes) before big.txt
				// (2503 bytes), and the second click reverses it.
				Call(form, "FileListViewColumnClick", form, new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "notes.txt", "big.txt" }, form.GetFileListView().Items.Cast<ListViewItem>().Select(i => i.Text));
				Call(form, "FileListViewColumnClick", form, new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "big.txt", "notes.txt" }, form.GetFileListView().Items.Cast<ListViewItem>().Select(i => i.Text));

				string target = Path.Combine(folder, "download");
				Directory.CreateDirectory(target);
				new DownloadThread(Login, ids, target);
				// The download is done once SingleDownloadThread is null again; both files must
				// come back whole, big.txt rebuilt from its three parts.
				WaitFor(() => DownloadThread.SingleDownloadThread == null);
				Assert.Equal("board notes", System.IO.File.ReadAllText(Path.Combine(target, "notes.txt")));
				Assert.Equal(big, System.IO.File.ReadAllText(Path.Combine(target, "big.txt")));

				// "Download folder" takes the folder with its subfolders
				FolderEntry lesson = FolderEntry.CreateFolder(form.IdOfCurrentShowedFolder, Login, "Lesson", string.Empty);
				FolderEntry sub = FolderEntry.CreateFolder(lesson.Id, Login, "Pictures", string.Empty);
				form.ShowFiles(sub.Id);
				Upload(form, "board.txt", "picture");
				// The last argument makes the download include subfolders, so Pictures is
				// recreated under the target with board.txt in it.
				Assert.True(FolderEntry.DownloadFolder(Login, lesson.Id, target, true));
				Assert.Equal("picture", System.IO.File.ReadAllText(Path.Combine(target, "Pictures", "board.txt")));

				// a picture keeps its miniature when the panel is read again
				string picture = Path.Combine(folder, "board.jpg");
				// A 300 by 200 JPEG gives the upload a real picture to make a miniature of.
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(300, 200))
					bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Jpeg);
				new UploadThread(picture, Login, sub.Id, string.Empty, -99, false);
				WaitFor(() => UploadThread.singleUploadThread == null);
				// Data holds the miniature after the upload and must still be present after
				// SetForm reads the panel from the server again.
				Assert.NotNull(File(form, Login, "board.jpg").Data);
				form.SetForm();
				Assert.NotNull(File(form, Login, "board.jpg").Data);
			}
		}

		[Fact]
		public void AFileDownloadedWithItsOwnPartSizeIsWholeAndStaysInTheTempFolder()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				MainFileEntry.upAndDownloadPartSize = 1000;
				string big = new string('x', 2500) + "end";
				string id = Upload(form, "big.txt", big);
				// DownloadFile returns the local path; with 1200-byte parts the 2503 bytes come in
				// parts of 1200, 1200 and 103, and the text must be whole.
				Assert.Equal(big, System.IO.File.ReadAllText(DownloadThread.DownloadFile(id, Login, 0, 1200)));

				// a single file with its own part size and no opening is kept in the temp folder
				new DownloadThread(Login, id, 1200);
				WaitFor(() => DownloadThread.SingleDownloadThread == null);
				// Two copies are found: the one DownloadFile wrote and the one from the thread, so
				// both go under the temp folder.
				Assert.Equal(2, Directory.GetFiles(MainForm.TempPath, "big.txt", SearchOption.AllDirectories).Length);
			}
		}

		[Fact]
		public void OpeningAFileWithoutAnOpenerEndsWithTheMessageAndNoWatcher()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				Upload(form, "notes.txt", "board notes");
				string title = null;
				Answer(() =>
				{
					// OpenFile downloads the file and then finds no program for .txt; the answered
					// dialog's title shows which message appeared.
					form.OpenFile(File(form, Login, "notes.txt"));
					WaitFor(() => DownloadThread.SingleDownloadThread == null);
				}, dialog => { title = dialog.Text; Press(dialog, DialogResult.OK); });
				Assert.Equal(WebweaverResources.GetString("Filestorage.FileExtensionIsNotRegistered.Title"), title);
				// No open file or change watcher may be kept, yet the downloaded copy stays in the
				// temp folder once.
				Assert.Empty(MainForm.OpenFileList);
				Assert.Empty(MainForm.FileCheckList);
				Assert.Single(Directory.GetFiles(MainForm.TempPath, "notes.txt", SearchOption.AllDirectories));
			}
		}

		[Fact]
		public void AnOpenedFileIsWrittenBackAsTheOnlyVersion()
		{
			// An "open" program on the search path, as a desktop has one
			string bin = Path.Combine(folder, "bin");
			// The script does nothing and exits, so opening succeeds without starting a real
			// program.
			Directory.CreateDirectory(bin);
			System.IO.File.WriteAllText(Path.Combine(bin, "open"), "#!/bin/sh\n");
			System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "open") + "\"").WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			// Prepending the folder to PATH lets this "open" be found before any other; the old
			// value is restored in finally.
			Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
			try
			{
				using (StandInServer server = new StandInServer())
				{
					MainForm form = Open(server);
					Assert.True(FileEntry.ChangeFileDescription(Login, Upload(form, "notes.txt", "board notes"), "Board"));
					form.OpenFile(File(form, Login, "notes.txt"));
					WaitFor(() => DownloadThread.SingleDownloadThread == null);
					// Opening must leave exactly one watcher; its timer is disposed so only the
					// explicit DoThread calls check the file.
					ThreadObject watcher = MainForm.FileCheckList.Single();
					watcher.FileTimer.Dispose();
					// the first check finds the file free again (the opener has it no longer)
					FileChangeCheck.DoThread(watcher);

					System.IO.File.WriteAllText(watcher.FilePath, "board notes of Monday");
					// A write time one minute ahead makes the file newer than when it was
					// downloaded, so the next check sees a change.
					System.IO.File.SetLastWriteTime(watcher.FilePath, DateTime.Now.AddMinutes(1));
					// the description dialog offers the file's description
					PluginClass.AlwaysEnterFileDescriptionBeforeUpload = true;
					string offered = null;
					bool buttonsShown = false;
					// The check opens two dialogs in order: SaveNewVersion first, then
					// EnterDescription.
					Answer(() =>
					{
						FileChangeCheck.DoThread(watcher);
						WaitFor(() => UploadThread.singleUploadThread == null);
					}, dialog =>
					{
						// Checks that the OK button lies inside the dialog's client area, that is,
						// the buttons can be seen.
						buttonsShown = dialog.ClientRectangle.Contains(Field<Button>(dialog, "OkButton").Bounds);
						((SaveNewVersion)dialog).KeepOnlyNewestVersionCheckBox.Checked = true;
						Press(dialog, DialogResult.OK);
					}, dialog => { offered = ((EnterDescription)dialog).DescriptionTextBox.Text; Press(dialog, DialogResult.OK); });
					watcher.FileTimer.Dispose();
					Assert.True(buttonsShown);
					Assert.Equal("Board", offered);
					// Keeping only the newest version leaves one notes.txt in the list.
					Assert.Equal(new[] { "notes.txt" }, Listed(form));

					form.SetForm();
					// the server holds the new version alone, with the description
					Assert.Equal(new[] { "notes.txt" }, Listed(form));
					Assert.Equal("Board", File(form, Login, "notes.txt").Description);
					string target = Path.Combine(folder, "download");
					Directory.CreateDirectory(target);
					new DownloadThread(Login, new List<string> { File(form, Login, "notes.txt").Id }, target);
					WaitFor(() => DownloadThread.SingleDownloadThread == null);
					// Downloading the single stored version gives the Monday text that was written
					// back.
					Assert.Equal("board notes of Monday", System.IO.File.ReadAllText(Path.Combine(target, "notes.txt")));

					// without the question a change is written back at once, keeping the set number of old versions
					PluginClass.AlwaysEnterFileDescriptionBeforeUpload = false;
					PluginClass.AlwaysAskBeforeAutomaticUploadAfterChange = false;
					// With both questions off and no old versions kept, the next change is
					// uploaded without any dialog.
					PluginClass.numberOfKeepedOldVersions = 0;
					System.IO.File.WriteAllText(watcher.FilePath, "board notes of Tuesday");
					// Two minutes ahead is newer than the previous one-minute stamp, so this
					// counts as a further change.
					System.IO.File.SetLastWriteTime(watcher.FilePath, DateTime.Now.AddMinutes(2));
					FileChangeCheck.DoThread(watcher);
					WaitFor(() => UploadThread.singleUploadThread == null);
					watcher.FileTimer.Dispose();
					form.SetForm();
					// "board notes of Tuesday" is 22 characters, so the stored size must be 22
					// bytes.
					Assert.Equal("board notes of Tuesday".Length, File(form, Login, "notes.txt").FileSize);
					Assert.Equal(new[] { "notes.txt" }, Listed(form));
				}
			}
			finally
			{
				// PATH is restored even when the test fails, so later tests do not find the
				// script.
				Environment.SetEnvironmentVariable("PATH", path);
				// a watcher left running would show its question in the next test's window
				foreach (ThreadObject watcher in MainForm.FileCheckList)
					watcher.FileTimer.Dispose();
				// The static lists are emptied too, so the next test starts with no open files or
				// watchers.
				MainForm.FileCheckList.Clear();
				MainForm.OpenFileList.Clear();
			}
		}

		[Fact]
		public void FilesAreRenamedDescribedMovedAndDeleted()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				FolderEntry archive = FolderEntry.CreateFolder(form.IdOfCurrentShowedFolder, Login, "Archive", string.Empty);
				string id = Upload(form, "notes.txt", "board notes");

				// the label as Mono's editor hands it on after Enter
				Call(form, "FileListViewAfterLabelEdit", form, new LabelEditEventArgs(form.GetFileListView().Items.IndexOfKey(id), "lesson.txt\n"));
				// Waits until the list shows the new name alone, with the trailing newline gone.
				WaitFor(() => Listed(form).SequenceEqual(new[] { "lesson.txt" }));

				SelectFile(form, "lesson.txt");
				// The description dialog is filled and confirmed through its OK button.
				Answer(() => Call(form, "ChangeDescriptionBearbeitenToolStripMenuItemClick"), dialog =>
				{
					((EnterDescription)dialog).DescriptionTextBox.Text = "Board";
					Field<Button>(dialog, "OKButton").PerformClick();
				});
				Assert.Equal("Board", File(form, Login, "lesson.txt").Description);

				SelectFile(form, "lesson.txt");
				// Moves the selected file into Archive, picked by id in the folder choice dialog.
				Answer(() => Call(form, "MoveFileDirectlyContextMenuItemClick"), Pick(archive.Id));
				// The moved file leaves the shown folder and appears in Archive.
				Assert.Empty(Listed(form));
				form.ShowFiles(archive.Id);
				Assert.Equal(new[] { "lesson.txt" }, Listed(form));

				SelectFile(form, "lesson.txt");
				// Yes answers the delete question; SetForm then shows the file is gone on the
				// server too.
				Answer(() => Call(form, "DeleteSelectionButtonClick"), dialog => Press(dialog, DialogResult.Yes));
				Assert.Empty(Listed(form));
				form.SetForm();
				Assert.Null(File(form, Login, "lesson.txt"));
			}
		}

		[Fact]
		public void FoldersAreRenamedMovedAndDeletedWithContentsOnlyWhenAllowed()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				string root = form.IdOfCurrentShowedFolder;
				FolderEntry lesson = FolderEntry.CreateFolder(root, Login, "Lesson", string.Empty);
				FolderEntry archive = FolderEntry.CreateFolder(root, Login, "Archive", string.Empty);
				form.SetForm();

				// BeginEdit puts the node in edit mode, as the tree is when the after-edit event
				// comes.
				Node(form, "Lesson").BeginEdit();
				Call(form, "FolderTreeViewAfterLabelEdit", form, new NodeLabelEditEventArgs(Node(form, "Lesson"), "Lesson 1"));
				WaitFor(() => Node(form, "Lesson 1") != null);
				// Exactly one node must carry the new name: the old node was renamed, not copied.
				Assert.Single(Nodes(form.folderTreeView.Nodes), n => n.Text == "Lesson 1");

				form.folderTreeView.SelectedNode = Node(form, "Lesson 1");
				// The renamed folder is moved into Archive, picked by id.
				Answer(() => Call(form, "MoveFolderDirectlyToolStripMenuItemClick"), Pick(archive.Id));
				Assert.Equal("Archive", Node(form, "Lesson 1").Parent.Text);

				form.folderTreeView.SelectedNode = Node(form, "Archive");
				// With OnlyDeleteCleanFolders on, deleting Archive, which holds Lesson 1, takes
				// Yes to the question and then OK to a second dialog, and Archive stays.
				Answer(() => Call(form, "DeleteFolderContextMenuItemClick"), dialog => Press(dialog, DialogResult.Yes), dialog => Press(dialog, DialogResult.OK));
				Assert.NotNull(Node(form, "Archive"));

				PluginClass.OnlyDeleteCleanFolders = false;
				// With the rule off only the question appears, and the folder goes with its
				// contents.
				Answer(() => Call(form, "DeleteFolderContextMenuItemClick"), dialog => Press(dialog, DialogResult.Yes));
				form.SetForm();
				Assert.Null(Node(form, "Archive"));
				Assert.Null(Node(form, "Lesson 1"));
			}
		}

		[Fact]
		public void FilesAndFoldersAreCopiedIntoAnotherPanel()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				FolderEntry.CreateFolder(form.IdOfCurrentShowedFolder, Login, "Archive", string.Empty);
				form.SetForm();
				Upload(form, "notes.txt", "board notes");
				SelectFile(form, "notes.txt");
				// The file is copied into the school's panel; Pick(School) chooses that panel's
				// root, keyed by its login.
				Answer(() => Call(form, "CopyFilesToPanel", School), Pick(School));

				form.folderTreeView.SelectedNode = Node(form, "Archive");
				Answer(() => Call(form, "CopyFolderToPanel", School), Pick(School));

				form.SetForm();
				Assert.NotNull(File(form, School, "notes.txt"));
				Assert.Contains(form.FileInformation.allFolders, f => f.Login == School && f.FolderName == "Archive");
				// The own copy remains, so the file was copied, not moved.
				Assert.NotNull(File(form, Login, "notes.txt"));
			}
		}

		[Fact]
		public void SearchFindsFilesOfTheSelectedPanelByNameOrDescription()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				string id = Upload(form, "Notes.txt", "board notes");
				Assert.True(FileEntry.ChangeFileDescription(Login, id, "Board of Monday"));
				FileSearch search = new FileSearch();
				Field<TextBox>(search, "SearchFileNameTextBox").Text = "notes";
				// "notes" finds "Notes.txt", so the name search ignores case.
				Call(search, "SearchButtonClick");
				Assert.Single(Field<ListView>(search, "ResultListView").Items);

				// In description mode "tuesday" matches nothing in "Board of Monday".
				Field<RadioButton>(search, "SearchModeDescriptionRadioButton").Checked = true;
				Field<TextBox>(search, "SearchFileNameTextBox").Text = "tuesday";
				Call(search, "SearchButtonClick");
				Assert.Empty(Field<ListView>(search, "ResultListView").Items);
			}
		}

		[Fact]
		public void RootInformationShowsTheQuotaAndTheRightInThePanel()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				RootFolderInformation information = new RootFolderInformation();
				information.SetForm();
				// Expects a quota of 100L * 1024 * 1024 = 104857600 bytes, labelled by
				// GetSizeLabel.
				Assert.Equal("Total: " + StringHandler.GetSizeLabel(string.Empty, 100L * 1024 * 1024), Field<Label>(information, "MaxQoutaLabel").Text);
				Assert.Equal("Right: manage", Field<Label>(information, "MemberRightLabel").Text);
				// the panel's notifications are set by its managers, the own panel has none
				Assert.False(Field<Button>(information, "NotificationsButton").Enabled);
				// In the school's panel the notifications button is enabled.
				form.folderTreeView.SelectedNode = Node(form, "Example School");
				information = new RootFolderInformation();
				information.SetForm();
				Assert.True(Field<Button>(information, "NotificationsButton").Enabled);
			}
		}

		[Fact]
		public void NotificationsOfFilesFoldersAndThePanelAreKept()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// Own notifications are not listed in the own panel: the school's panel
				form.folderTreeView.SelectedNode = Node(form, "Example School");
				// The file and the folder go into the school's panel while its node is selected.
				string id = Upload(form, "notes.txt", "board notes");
				FolderEntry lesson = FolderEntry.CreateFolder(form.IdOfCurrentShowedFolder, School, "Lesson", string.Empty);
				form.SetForm();
				// each information leads to its notifications
				form.folderTreeView.SelectedNode = Node(form, "Example School");
				SelectFile(form, "notes.txt");
				// Each call chains three dialogs: the information, the notification dialog opened
				// from it, then the information closing.
				Answer(() => Call(form, "FileInformationContextMenuItemClick"), Through("NotificationButton"), Notified("t.mueller@example.org"));
				form.folderTreeView.SelectedNode = Node(form, "Lesson");
				Answer(() => Call(form, "FolderInformationContextMenuItemClick"), Through("NotificationButton"), Notified("s.schmidt@example.org"));
				form.folderTreeView.SelectedNode = Node(form, "Example School");
				Answer(() => Call(form, "FolderInformationContextMenuItemClick"), Through("NotificationsButton"), Notified("lisa.meier@example.org"));
				// These two calls switch on the owner's own notification for the file and the
				// panel, which the checks below expect as 1.
				Assert.True(FileEntry.ChangeFileNotification(id, School, true));
				Assert.True(WebweaverFileInformation.ChangeNotification(School, true));

				form.SetForm();
				// After reading again, each entry keeps the one login added through its dialog.
				Assert.Equal("t.mueller@example.org", File(form, School, "notes.txt").DownloadNotificationsList.Single().Login);
				Assert.Equal(1, File(form, School, "notes.txt").OwnerDownloadNotification);
				Assert.Equal("s.schmidt@example.org", form.FileInformation.allFolders.Single(f => f.Id == lesson.Id).UploadNotificationsList.Single().Login);
				RootNotification root = WebweaverFileInformation.GetRootNotificationSettings(School);
				Assert.Equal(1, root.uploadNotificationForMe);
				Assert.Equal("lisa.meier@example.org", root.notificationList.Single().Login);
			}
		}

		[Fact]
		public void ChangingTheRightsOfAFolderKeepsItsSubfolders()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				FolderEntry lesson = FolderEntry.CreateFolder(form.IdOfCurrentShowedFolder, Login, "Lesson", string.Empty);
				FolderEntry.CreateFolder(lesson.Id, Login, "Pictures", string.Empty);
				form.SetForm();
				// Readable is switched off while writing stays on; the folder keeps its subfolder.
				Assert.True(FolderEntry.ChangeReadableOrWriteable(Login, lesson.Id, false, true));
				Assert.False(form.FileInformation.allFolders.Single(f => f.Id == lesson.Id).Readable);
				// The tree is rebuilt for Lesson, and Pictures must still hang under it.
				Call(form, "ShowFolderTree", Login, lesson.Id);
				Assert.Equal("Lesson", Node(form, "Pictures").Parent.Text);
			}
		}

		[Fact]
		public void UploadsBeyondTheQuotaOrWithoutWriteRightAndPanelsThatCannotBeMadeAreRefused()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				string file = Path.Combine(folder, "notes.txt");
				System.IO.File.WriteAllText(file, "board notes");

				// The school's quota has room for 5 more bytes
				QuotaEntry quota = form.FileInformation.quotaList.Single(q => q.Login == School);
				// Sets the school's file quota to its used quota plus 5 bytes; the 11-byte file
				// exceeds that by 6, so the upload is refused with a dialog.
				new WebServiceCaller().RequestFunctionFromWebServiceResultObject(new string[][][] {
					DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId), DataTypes.SetOptions(string.Empty), DataTypes.SetFocus("administration", School),
					new string[][] { new[] { "method", "set_user" }, new[] { "login", School }, new[] { "file_quota", (quota.UsedQuota + 5).ToString() } } });
				form.folderTreeView.SelectedNode = Node(form, "Example School");
				Answer(() =>
				{
					new UploadThread(file, School, form.IdOfCurrentShowedFolder, string.Empty, -99, false);
					WaitFor(() => UploadThread.singleUploadThread == null);
				}, dialog => Press(dialog, DialogResult.OK));
				Assert.Null(File(form, School, "notes.txt"));

				// Lisa may only read in the school and the class; the class has no panel folder yet
				TestProgram.LogIn(server, "lisa.meier@example.org");
				string message = null;
				// SetForm shows a connection failure, and the tree keeps the own panel, the school
				// and the club.
				Answer(() => form.SetForm(), dialog => { message = dialog.Text; Press(dialog, DialogResult.OK); });
				Assert.Equal(WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), message);
				Assert.Equal(new[] { "Lisa Meier", "Example School", "Chess club" }, form.folderTreeView.Nodes.Cast<TreeNode>().Select(n => n.Text));
				form.folderTreeView.SelectedNode = Node(form, "Example School");
				Answer(() =>
				{
					new UploadThread(file, School, form.IdOfCurrentShowedFolder, string.Empty, -99, false);
					WaitFor(() => UploadThread.singleUploadThread == null);
				}, dialog => { message = dialog.Text; Press(dialog, DialogResult.OK); });
				// An upload to the school then fails for lack of write right and stores nothing.
				Assert.Equal(WebweaverResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), message);
				Assert.Null(File(form, School, "notes.txt"));
			}
		}

		[Fact]
		public void SettingsAreSavedAndReadBack()
		{
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();
			Static<CheckBox>("EnterDescriptionBeforeUploadCheckBox").Checked = true;
			// Index 3 of the combo box must come back as three kept old versions.
			Static<ComboBox>("NumberOfKeepedOldVersionsComboBox").SelectedIndex = 3;
			PluginClass.fileListViewMode = "details";
			PluginClass.CheckedRiskyFileExtensionsHashtable[".exe"] = "false";
			PluginClass.SaveSettings();

			// Each value is set to something else before reading, so the checks can only pass if
			// ReadSettings restores them.
			PluginClass.AlwaysEnterFileDescriptionBeforeUpload = false;
			PluginClass.numberOfKeepedOldVersions = -1;
			PluginClass.fileListViewMode = "largeicon";
			PluginClass.CheckedRiskyFileExtensionsHashtable.Clear();
			PluginClass.ReadSettings();
			Assert.True(PluginClass.AlwaysEnterFileDescriptionBeforeUpload);
			Assert.Equal(3, PluginClass.numberOfKeepedOldVersions);
			Assert.Equal("details", PluginClass.fileListViewMode);
			Assert.Equal("false", PluginClass.CheckedRiskyFileExtensionsHashtable[".exe"]);
			// ReadSettings also sets the temp folder to the system temp path plus "WW3D_Panel".
			Assert.Equal(Path.GetTempPath() + "WW3D_Panel", MainForm.TempPath);
		}

		[Fact]
		public void RiskyFilesAreOnlyOpenedAfterTheQuestion()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// An entry that is never uploaded; the .exe name makes it a risky file.
				FileEntry setup = new FileEntry { FileName = "setup.exe", Id = form.IdOfCurrentShowedFolder + "/9,setup.exe", Login = Login };
				Answer(() => form.OpenFile(setup), dialog =>
				{
					// Checking the box and answering No stores "false" for .exe, so the second
					// OpenFile asks nothing and starts no download.
					Field<CheckBox>(dialog, "AskAgainCheckBox").Checked = true;
					Press(dialog, DialogResult.No);
				});
				Assert.Equal("false", PluginClass.CheckedRiskyFileExtensionsHashtable[".exe"]);
				form.OpenFile(setup);
				Assert.Null(DownloadThread.SingleDownloadThread);
				Assert.Empty(DownloadThread.UnhandledDownloads);
			}
		}

		[Fact]
		public void ThePanelRootIsTheTopFolderPanelWithTheLowestNumber()
		{
			ConfigurationClass.WebweaverConfiguration.userNameInReality = "Anna Admin";
			WebweaverFileInformation information = new WebweaverFileInformation();
			// Two top-level panel folders, 7 and 3, plus one nested under maths; the lowest
			// top-level number wins, so the root is "/3,panel", and only its Lesson belongs to it.
			foreach (string id in new[] { "/7,panel", "/3,panel", "/2,maths/5,panel", "/3,panel/8,Lesson", "/2,maths/6,Lesson" })
				information.allFolders.Add(new FolderEntry { Id = id, FolderName = id.Substring(id.LastIndexOf(',') + 1), Login = Login });
			information.allFiles.Add(new FileEntry { Id = "/3,panel/9,notes.txt", FileName = "notes.txt", Login = Login });

			Assert.True(information.CreateLocalFileSystemStructure(Login));
			// One root node is built; it takes the user's real name and holds the Lesson folder
			// and notes.txt only.
			FolderData root = information.rootNodes.Single();
			Assert.Equal("/3,panel", information.GetPanelRootFolderId(Login));
			Assert.Equal("Anna Admin", root.FolderName);
			Assert.Equal(new[] { "Lesson" }, root.FolderEntries.Select(f => f.FolderName));
			Assert.Equal(new[] { "notes.txt" }, root.FileEntries.Select(f => f.FileName));
		}
	}
}
