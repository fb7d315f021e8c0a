// Tests of the clone dialog (CloneUser) against the stand-in server: rows pasted from the clipboard
// and rows left over after a refused one, as the module runs them.
using System;
using System.Linq;
using System.Windows.Forms;
using AdminClient;
using Xunit;

namespace AdminClient.Tests
{
	public partial class AdminClientTests
	{
		/// <summary>The clone dialog of the teacher template with the given rows pasted from the clipboard.</summary>
		private static CloneUser PasteIntoCloneDialog(bool automaticPassword, string rows)
		{
			AdminClientTests.OpenAdministration();
			CloneUser dialog = new CloneUser(MainForm.WebweaverUserList.First(user => user.Login == "t.mueller@example.org"));
			dialog.AutomaticPasswordCheckBox.Checked = automaticPassword;
			Clipboard.SetText(rows);
			AdminClientTests.Click(dialog, "InsertIntoToolStripMenuItemClick");
			return dialog;
		}

		[Fact]
		public void PastedLoginWithoutPasswordIsCreatedWhenPasswordsAreGenerated()
		{
			CloneUser dialog = PasteIntoCloneDialog(true, "clone.pasted\tClone Pasted" + Environment.NewLine);

			AdminClientTests.Click(dialog, "OKButtonClick");

			Assert.NotNull(AdminClientTests.ServerUser("clone.pasted@example.org"));
		}

		[Fact]
		public void CreatedRowLeavesTheListWhileTheRefusedRowStays()
		{
			CloneUser dialog = PasteIntoCloneDialog(false, "bad name\tBad Name\tsecret1" + Environment.NewLine + "clone.row\tClone Row\tsecret2" + Environment.NewLine);

			AdminClientTests.Click(dialog, "OKButtonClick");

			// a second OK sends only the refused row again, not the member already created
			Assert.NotNull(AdminClientTests.ServerUser("clone.row@example.org"));
			ListView rows = AdminClientTests.Get<ListView>(dialog, "NewMembersListView");
			Assert.Equal(new[] { "bad name" }, rows.Items.Cast<ListViewItem>().Select(row => row.Text));
		}
	}
}
