// Tests of Panel: notification dialogs that open with the own
// notification on, folder sizes and contents, the order of search results, the folder choice.
using System.Linq;
using System.Windows.Forms;
using MideTec;
using TestSupport;
using Xunit;

namespace Panel.Tests
{
	public partial class PanelTests
	{
		/// <summary>
		/// Switches on the own notification for a file, a folder and the school panel's root
		/// through the static calls, then opens each notification dialog on that entry and checks
		/// that loading it counts as no change and lists no login.
		/// </summary>
		[Fact]
		public void NotificationDialogsOpenedWithTheOwnNotificationOnChangeNothing()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// Selecting the school's node makes IdOfCurrentShowedFolder the school panel's
				// root, so the folder and the upload below land in the school's panel rather than
				// the own one.
				form.folderTreeView.SelectedNode = Node(form, "Example School");
				FolderEntry lesson = FolderEntry.CreateFolder(form.IdOfCurrentShowedFolder, School, "Lesson", string.Empty);
				string id = Upload(form, "notes.txt", "board notes");
				Assert.True(FileEntry.ChangeFileNotification(id, School, true));
				Assert.True(FolderEntry.ChangeFolderNotification(lesson.Id, School, true));
				Assert.NotNull(WebweaverFileInformation.GetRootNotificationSettings(School));
				Assert.True(WebweaverFileInformation.ChangeNotification(School, true));

				FileNotification file = new FileNotification();
				// SetForm loads the entry's settings by id; ChangesDone staying false shows that
				// the loaded own flag is not taken for a user edit.
				file.SetForm(id);
				Assert.False(file.ChangesDone);
				// Field reads the private list box by this exact spelling; a different name makes
				// GetField return null and the test fail with a NullReferenceException.
				Assert.Empty(Field<ListBox>(file, "NotifcationLoginsListBox").Items);
				FolderNotification folderNotification = new FolderNotification();
				folderNotification.SetForm(lesson.Id);
				Assert.False(folderNotification.ChangesDone);
				Assert.Empty(Field<ListBox>(folderNotification, "NotifcationLoginsListBox").Items);
				RootFolderNotification root = new RootFolderNotification();
				root.SetForm(School);
				// The root dialog exposes its flag as the lower-case field changesDone, unlike the
				// two other dialogs.
				Assert.False(root.changesDone);
				Assert.Empty(Field<ListBox>(root, "NotifcationLoginsListBox").Items);
			}
		}

		[Fact]
		public void FolderSizesSearchResultsAndTheFolderChoiceShowWhatThePanelHolds()
		{
			using (StandInServer server = new StandInServer())
			{
				MainForm form = Open(server);
				// each folder counts 4096 once
				FolderEntry lesson = FolderEntry.CreateFolder(form.IdOfCurrentShowedFolder, Login, "Lesson", string.Empty);
				FolderEntry sub = FolderEntry.CreateFolder(lesson.Id, Login, "Pictures", string.Empty);
				// SetForm reads the panel again so the two new folders are known before ShowFiles
				// makes Pictures the shown folder that Upload writes into.
				form.SetForm();
				form.ShowFiles(sub.Id);
				Upload(form, "board.txt", "picture");
				// Worked numbers: "picture" is 7 bytes, and Lesson and its subfolder Pictures add
				// 4096 each, so Lesson's total is 7 + 8192 = 8199.
				Assert.Equal(7 + 2 * 4096, WebweaverFileInformation.GetAllFileSizesInFolder(lesson.Id, Login));

				// results come sorted by name
				Upload(form, "b-notes.txt", "b");
				// b-notes.txt is uploaded before a-notes.txt, so an ascending result can only come
				// from the search's sorting, not from upload order.
				Upload(form, "a-notes.txt", "a");
				FileSearch search = new FileSearch();
				search.Show();
				Field<TextBox>(search, "SearchFileNameTextBox").Text = "notes";
				// Runs the search as its button does; "notes" matches both new files but not
				// board.txt.
				Call(search, "SearchButtonClick");
				Assert.Equal(new[] { "a-notes.txt", "b-notes.txt" }, Field<ListView>(search, "ResultListView").Items.Cast<ListViewItem>().Select(i => i.Text));
				search.Dispose();

				// a login without a panel offers no folder
				SelectFolderInCurrentPanelForm choice = new SelectFolderInCurrentPanelForm("class5a@example.org", true);
				// OKButtonClick runs with no node picked; SelectedFolderId must then be the empty
				// string rather than null.
				Call(choice, "OKButtonClick");
				Assert.Equal(string.Empty, choice.SelectedFolderId);
			}
		}

		[Fact]
		public void AFolderHoldsOnlyTheFilesOfItsOwnId()
		{
			// Builds the folder lists by hand, with no server: both folders share the name Docs
			// and the login and differ only in the number part of their id, 2 against 12.
			WebweaverFileInformation information = new WebweaverFileInformation();
			foreach (string id in new[] { "/3,panel/2,Docs", "/3,panel/12,Docs" })
				information.allFolders.Add(new FolderEntry { Id = id, FolderName = "Docs", Login = Login });
			information.allFiles.Add(new FileEntry { Id = "/3,panel/12,Docs/20,notes.txt", FileName = "notes.txt", Login = Login });

			// The file's id lies under "/3,panel/12,Docs", so a match by folder name alone would
			// also put it in the folder numbered 2.
			Assert.Empty(information.GetAllEntriesInFolder("/3,panel/2,Docs", Login).FileEntries);
			Assert.Single(information.GetAllEntriesInFolder("/3,panel/12,Docs", Login).FileEntries);
		}
	}
}
