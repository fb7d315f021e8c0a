// Tests of the own temp folder setting and of the notification dialogs in the file storage module,
// run as the existing FilestorageTests run.
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Filestorage;
using Xunit;
using PluginClass = Plugin.PluginClass;

namespace Filestorage.Tests
{
	public partial class FilestorageTests
	{
		private static T Setting<T>(string name)
		{
			// Reads a non-public static property of PluginClass by name; the settings controls are
			// reached this way.
			return (T)typeof(PluginClass).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		[Fact]
		public void AnOwnTempFolderSavedInTheSettingsIsUsedAtOnce()
		{
			// Under the fixture's home, so the folder is removed with it.
			string own = Path.Combine(fixture.Home, "own-temp");
			try
			{
				Setting<CheckBox>("SystemPathCheckBox").Checked = false;
				Setting<TextBox>("OwnTempPathTextBox").Text = own;
				plugin.SavePluginSettings();
				// TempPath must change when the settings are saved, with no restart.
				Assert.Equal(own, PluginClass.TempPath);
			}
			finally
			{
				// Put back in finally so later tests in this class use the system temp path again.
				Setting<CheckBox>("SystemPathCheckBox").Checked = true;
				plugin.SavePluginSettings();
			}
		}

		[Fact]
		public void TheRootNotificationDialogShowsAndTurnsOffTheOwnNotification()
		{
			Select("admin@example.org", string.Empty);
			// An empty folder id means the storage root; the owner's notification is switched on
			// there.
			Assert.True(FolderEntry.ChangeFolderNotification(string.Empty, "admin@example.org", true));
			// The root settings are loaded before the dialog reads them.
			form.FileInformation.GetRootNotificationSettings("admin@example.org");
			using (RootFolderNotification dialog = new RootFolderNotification())
			{
				dialog.SetForm("admin@example.org");
				CheckBox forMe = Field<CheckBox>(dialog, "NotificationForMeAtUploadCheckBox");
				Assert.True(forMe.Checked);
				// The change is made with the dialog open; the assert after disposal reads what
				// was sent.
				forMe.Checked = false;
			}
			// Fetched again, the root setting must show the owner's notification off.
			Assert.False(form.FileInformation.GetRootNotificationSettings("admin@example.org").UploadNotificationForMe);
		}

		[Fact]
		public void TheFolderAndFileNotificationDialogsOpenedWithTheOwnNotificationOnChangeNothing()
		{
			Select("admin@example.org", string.Empty);
			string folderId = FolderId("admin@example.org", "Private");
			string fileId = File("admin@example.org", "todo.txt").Id;
			// Both notifications are on before the dialogs open.
			Assert.True(FolderEntry.ChangeFolderNotification(folderId, "admin@example.org", true));
			Assert.True(FileEntry.ChangeFileNotification(fileId, "admin@example.org", true));
			using (FolderNotification folderDialog = new FolderNotification())
			using (FileNotification fileDialog = new FileNotification())
			{
				folderDialog.SetForm(folderId);
				fileDialog.SetForm(fileId);
				Assert.True(Field<CheckBox>(folderDialog, "NotificationForMeAtUploadCheckBox").Checked);
				Assert.True(Field<CheckBox>(fileDialog, "NotificationForMeAtDownloadCheckBox").Checked);
				// Setting the checkboxes in SetForm must not count as a change.
				Assert.False(folderDialog.ChangesDone);
				Assert.False(fileDialog.ChangesDone);
				Field<CheckBox>(folderDialog, "NotificationForMeAtUploadCheckBox").Checked = false;
				Field<CheckBox>(fileDialog, "NotificationForMeAtDownloadCheckBox").Checked = false;
			}
			Assert.False(WebweaverFileInformation.AllFolderEntries[folderId].OwnerUploadNotification);
			// OwnerDownloadNotification is a number; the file must read 0 after the change.
			Assert.Equal(0, File("admin@example.org", "todo.txt").OwnerDownloadNotification);
		}

		[Fact]
		public void AfterAFailedChangeOfTheOwnFileNotificationTheNextChangeIsSent()
		{
			Select("admin@example.org", string.Empty);
			string fileId = File("admin@example.org", "todo.txt").Id;
			// Starts with the owner's download notification off.
			Assert.True(FileEntry.ChangeFileNotification(fileId, "admin@example.org", false));
			using (FileNotification dialog = new FileNotification())
			{
				dialog.SetForm(fileId);
				CheckBox forMe = Field<CheckBox>(dialog, "NotificationForMeAtDownloadCheckBox");
				forMe.Checked = true;
				// the file is renamed meanwhile: the change under its old id fails and is taken back
				Assert.NotNull(FileEntry.ChangeFileName("admin@example.org", fileId, "todo-renamed.txt"));
				// This change is sent under the old id, fails, and the box goes back to checked,
				// as asserted next.
				forMe.Checked = false;
				Assert.True(forMe.Checked);
				Assert.NotNull(FileEntry.ChangeFileName("admin@example.org", File("admin@example.org", "todo-renamed.txt").Id, "todo.txt"));
				// This change must reach the server even though the one before failed.
				forMe.Checked = false;
			}
			Assert.Equal(0, File("admin@example.org", "todo.txt").OwnerDownloadNotification);
		}
	}
}
