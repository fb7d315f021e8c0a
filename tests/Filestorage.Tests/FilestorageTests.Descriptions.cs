// Tests of file descriptions in the file storage module: saved back, shown from the search,
// entered on several lines; run as the existing FilestorageTests run:
// the plugin started as the host starts it, against the stand-in server.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Filestorage;
using Xunit;

namespace Filestorage.Tests
{
	public partial class FilestorageTests
	{
		private FileEntry Upload(string name, string description)
		{
			// Uploads into the root of admin's storage (empty folder id), then refreshes and
			// selects the root so the list shows the file, selects its item and returns its entry
			// from the file table.
			Assert.NotNull(FileEntry.UploadFile(LocalFile(name, name), string.Empty, "admin@example.org", description, false));
			Handle("RefreshViewToolStripMenuItemClicked");
			Select("admin@example.org", string.Empty);
			form.GetFileListView().Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
			return File("admin@example.org", name);
		}

		private static T Field<T>(object owner, string name)
		{
			// Reads an instance field, public or not, by name through reflection; an unknown name
			// makes GetField return null, so GetValue throws.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
		}

		[Fact]
		public void ADescriptionChangedBackInTheFileInformationIsSavedAgain()
		{
			FileEntry file = Upload("revert.txt", "original");
			using (FileInformation information = new FileInformation())
			{
				information.SetForm(file.Id);
				// The private click handler is called directly, as a click on the button would.
				MethodInfo save = typeof(FileInformation).GetMethod("SetDescriptionButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
				Field<TextBox>(information, "DescriptionTextBox").Text = "changed";
				save.Invoke(information, new object[] { information, EventArgs.Empty });
				Assert.Equal("changed", File("admin@example.org", "revert.txt").Description);
				// the user takes the change back in the same window
				Field<TextBox>(information, "DescriptionTextBox").Text = "original";
				save.Invoke(information, new object[] { information, EventArgs.Empty });
			}
			// The structure is fetched again so the assert reads the server's value, not the local
			// entry.
			form.FileInformation.GetFileStructure("admin@example.org");
			Assert.Equal("original", File("admin@example.org", "revert.txt").Description);
		}

		[Fact]
		public void TheSearchShowsTheInformationOfAFileWhoseTypeNoListShowedYet()
		{
			// An extension no list has shown yet, uploaded into the Private folder.
			Assert.NotNull(FileEntry.UploadFile(LocalFile("plan.xyz", "plan"), FolderId("admin@example.org", "Private"), "admin@example.org", "the plan", false));
			Select("admin@example.org", string.Empty);

			FileSearchForm search = new FileSearchForm();
			search.Show();
			// A new text box holding "plan" replaces the private one, in place of typing.
			typeof(FileSearchForm).GetField("SearchFileNameTextBox", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(search, new TextBox { Text = "plan" });
			typeof(FileSearchForm).GetMethod("SearchButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(search, new object[] { search, EventArgs.Empty });
			Field<ListView>(search, "ResultListView").Items.Cast<ListViewItem>().Single(i => i.Text == "plan.xyz").Selected = true;
			string shownDescription = null;
			// The information window blocks the handler below; every 100 ms the timer reads the
			// description it shows and clicks its OK button.
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
			answer.Tick += delegate
			{
				foreach (FileInformation information in Application.OpenForms.OfType<FileInformation>().Where(f => f.Visible).ToList())
				{
					shownDescription = Field<TextBox>(information, "DescriptionTextBox").Text;
					((Button)information.Controls.Find("OkButton", true)[0]).PerformClick();
				}
			};
			answer.Start();
			typeof(FileSearchForm).GetMethod("FileInformationToolStripMenuItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(search, new object[] { search, EventArgs.Empty });
			answer.Stop();
			search.Dispose();
			// The window must show the description given at upload.
			Assert.Equal("the plan", shownDescription);
		}

		[Fact]
		public void AFileDescriptionEnteredOnSeveralLinesIsSavedWithoutLineBreaks()
		{
			Upload("lines.txt", string.Empty);
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
			answer.Tick += delegate
			{
				foreach (EnterDescription dialog in Application.OpenForms.OfType<EnterDescription>().Where(f => f.Visible).ToList())
				{
					// The line break is the platform's NewLine.
					dialog.DescriptionTextBox.Text = "first line" + Environment.NewLine + "second line";
					((Button)dialog.Controls.Find("OKButton", true)[0]).PerformClick();
				}
			};
			answer.Start();
			// The handler opens the description dialog for the selected file, answered by the
			// timer.
			Handle("ChangeDescriptionBearbeitenToolStripMenuItemClick");
			answer.Stop();

			// Fetched again so the description is the one the server keeps.
			form.FileInformation.GetFileStructure("admin@example.org");
			string description = File("admin@example.org", "lines.txt").Description;
			Assert.StartsWith("first line", description);
			// Neither a line feed nor a carriage return may remain, whichever NewLine is.
			Assert.DoesNotContain("\n", description);
			Assert.DoesNotContain("\r", description);
		}
	}
}
