// Tests of mappings, member rights, member search and the selection of several
// groups, on the server of MemberImportTests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AdminClient;
using MideTec;
using PriveTix;
using Xunit;

namespace AdminClient.Tests
{
	public partial class MemberImportTests
	{
		[Fact]
		public void ChoosingTheLongerOfTwoSimilarGroupsJoinsOnlyThatGroup()
		{
			// a second group whose name contains "Chess club"
			new WebServiceCaller().RequestFunctionFromWebServiceResultObject(new string[][][] {
				DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId), DataTypes.SetOptions(string.Empty),
				DataTypes.SetFocus("administration", "school@example.org"),
				new string[][] { new string[] { "method", "add_user" }, new string[] { "user_name", "chess2" }, new string[] { "type", "18" }, new string[] { "fullname", "Chess club 2" } } });
			MainForm form = AdminClientTests.OpenAdministration();
			// Reading Handle creates the list view's window, so the selection below is made on a
			// created control.
			Assert.NotEqual(IntPtr.Zero, AdminClientTests.Get<ListView>(form, "memberListView").Handle);
			foreach (ListViewItem item in AdminClientTests.Get<ListView>(form, "memberListView").Items)
			{
				// The comparison is assigned to every item, so Max's row is selected and all other
				// rows are deselected.
				item.Selected = item.SubItems[1].Text == "max.schulz@example.org";
			}
			answer = dialog =>
			{
				CheckedListBox groups = AdminClientTests.Get<CheckedListBox>(dialog, "GroupOrClassCheckedListBox");
				// IndexOf gives -1 if the entry text is missing, and SetItemChecked then throws,
				// which fails the test.
				groups.SetItemChecked(groups.Items.IndexOf("Chess club 2 (Group)"), true);
				AdminClientTests.Click(dialog, "OKButtonClick");
				// DialogResult is set to OK after the click, so the menu handler continues as if
				// the dialog were confirmed.
				dialog.DialogResult = DialogResult.OK;
			};

			AdminClientTests.Click(form, "InsertSeveralMembersIntoGroupOrClassMenuItemClicked");

			// The server record of Max lists his groups as "member" hashtables; their "login"
			// values are compared.
			List<string> groupsOfMax = ((ArrayList)AdminClientTests.ServerUser("max.schulz@example.org")["member"]).Cast<Hashtable>().Select(group => (string)group["login"]).ToList();
			Assert.Contains("chess2@example.org", groupsOfMax);
			Assert.DoesNotContain("chess@example.org", groupsOfMax);
		}

		[Fact]
		public void ChangingAMappingEditsTheOneOfTheChosenRole()
		{
			// The administration is opened before the add_mapping call, which uses the session id
			// from the configuration.
			AdminClientTests.OpenAdministration();
			// the teachers get a mapping named like the pupils' "Form 5"
			new WebServiceCaller().RequestFunctionFromWebServiceResultObject(new string[][][] {
				DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId), DataTypes.SetOptions(string.Empty),
				DataTypes.SetFocus("administration", "school@example.org"),
				new string[][] { new string[] { "method", "add_mapping" }, new string[] { "type", "0" }, new string[] { "sub_type", "1" }, new string[] { "name", "Form 5" } } });
			// The mapping list is fetched after the server call and before ManageMapping is
			// created.
			WebweaverUser.GetMappingList();
			ManageMapping mappings = new ManageMapping();
			ComboBox roles = AdminClientTests.Get<ComboBox>(mappings, "RoleComboBox");
			// "Form 5" now exists under more than one role, so only the mapping of the role picked
			// here may be opened.
			roles.SelectedItem = RoleEntry.RoleEntryList.First(role => role.RoleId == 1).RoleName;
			ListBox listA = AdminClientTests.Get<ListBox>(mappings, "MappingAListBox");
			listA.SelectedItem = "Form 5";
			int edited = 0;
			answer = dialog =>
			{
				// The cast throws if the handler is given a form other than ChangeMapping.
				edited = ((ChangeMapping)dialog).MappingId;
				dialog.Close();
			};

			AdminClientTests.Click(mappings, "ChangeMappingButtonClick");
			mappings.Dispose();

			// edited stays 0 if no dialog reaches the handler, so the test also fails when no
			// dialog opens.
			Assert.Equal(2, edited);
		}

		[Fact]
		public void MappingsOpenWhenNoRoleCanHaveMappings()
		{
			AdminClientTests.OpenAdministration();
			// RoleEntryList is static and shared with the other tests. It is saved here and put
			// back in finally, even if the assertion fails.
			List<RoleEntry> roles = RoleEntry.RoleEntryList;
			try
			{
				// a server that lists no role with mappings (only the institution)
				RoleEntry.CreateRoleList(new List<int> { 16 });

				using (ManageMapping mappings = new ManageMapping())
				{
					// With that list the role combo box must be empty, and building ManageMapping
					// must not throw.
					Assert.Empty(AdminClientTests.Get<ComboBox>(mappings, "RoleComboBox").Items);
				}
			}
			finally
			{
				RoleEntry.RoleEntryList = roles;
			}
		}
	}
}
