// Tests of adding members to a group or class (AddMembersToGroupOrClass) and of the
// member window of a group or class (ShowClassesOrGroups): logins pasted from the clipboard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AdminClient;
using Xunit;

namespace AdminClient.Tests
{
	public partial class GroupMemberWindowTests
	{
		[Fact]
		public void PastedLoginsWithWindowsLineEndsSkipTheMembers()
		{
			AddMembersToGroupOrClass dialog = new AddMembersToGroupOrClass("class5a@example.org");
			AdminClientTests.Get<RadioButton>(dialog, "InsertMembersFromClipboardRadioButton").Checked = true;
			// Lisa is a member of class 5a already
			Clipboard.SetText("lisa.meier@example.org\r\np.weber@example.org\r\n");

			// Every form handed to answer during the click is kept here and closed, so
			// Assert.Empty fails if the click shows any form at all, even though the pasted text
			// names a login that is already a member.
			List<Form> answered = new List<Form>();
			answer = form => { answered.Add(form); form.Close(); };

			AdminClientTests.Click(dialog, "OKButtonClick");

			Assert.Empty(answered);
			// Only Abort is ruled out; any other dialog result passes.
			Assert.NotEqual(DialogResult.Abort, dialog.DialogResult);
			// A non-null MemberRights result is taken as p.weber having joined class5a, even
			// though the line before it in the pasted text was skipped.
			Assert.NotNull(MemberRights("p.weber@example.org", "class5a@example.org"));
		}

		[Fact]
		public void PastedLineWithNameAndLoginJoinsThatLogin()
		{
			ShowClassesOrGroups window = Open("chess@example.org");
			// The pasted line has the form "Name (login)"; only the login in brackets is expected
			// to join the group.
			Clipboard.SetText("Paul Weber (p.weber@example.org)" + Environment.NewLine);

			AdminClientTests.Click(window, "InsertLoginNamesFromClipboardToolStripMenuItemClick");

			Assert.NotNull(MemberRights("p.weber@example.org", "chess@example.org"));
			// Besides the server, the list in the open window must show the new login.
			Assert.Contains("p.weber@example.org", Shown(window));
		}

		[Fact]
		public void PastedMembersStayShownWhenMoreAreAddedInTheAddDialog()
		{
			ShowClassesOrGroups window = Open("chess@example.org");
			Clipboard.SetText("max.schulz@example.org" + Environment.NewLine);
			AdminClientTests.Click(window, "InsertLoginNamesFromClipboardToolStripMenuItemClick");
			// The pasted member is checked here, before the add dialog opens, so the later
			// assertion shows that it survived that dialog.
			Assert.Contains("max.schulz@example.org", Shown(window));
			// Any form other than the add dialog is closed. In the add dialog the handler picks
			// role 0, selects two listed logins and presses OK.
			answer = form =>
			{
				if (!(form is AddMembersToGroupOrClass))
				{
					form.Close();
					return;
				}
				ComboBox roles = AdminClientTests.Get<ComboBox>(form, "RoleComboBox");
				// First throws if the combo box holds no RoleEntry with RoleId 0.
				roles.SelectedItem = roles.Items.OfType<RoleEntry>().First(role => role.RoleId == 0);
				ListBox members = AdminClientTests.Get<ListBox>(form, "MemberListBox");
				// ToList copies the matching items before the loop changes SelectedItems, so the
				// query is not enumerated while the selection changes.
				foreach (InsertMemberListBoxItem item in members.Items.Cast<InsertMemberListBoxItem>().Where(item => item.Login == "t.mueller@example.org" || item.Login == "s.schmidt@example.org").ToList())
				{
					members.SelectedItems.Add(item);
				}
				AdminClientTests.Get<Button>(form, "OKButton").PerformClick();
			};

			AdminClientTests.Click(window, "AddMemberButtonClick");

			Assert.Contains("t.mueller@example.org", Shown(window));
			// Both the login added through the dialog and the one pasted earlier must be listed,
			// so the dialog's additions must not replace the window's list; s.schmidt is not
			// checked.
			Assert.Contains("max.schulz@example.org", Shown(window));
		}
	}
}
