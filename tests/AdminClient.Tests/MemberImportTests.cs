// Tests of the member import (ImportMemberDialog) against the stand-in server: the import of a
// file as the Import menu runs it, on plain files that used to stop or falsify it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ImportExport;
using MideTec;
using Xunit;

namespace AdminClient.Tests
{
	public partial class MemberImportTests : IClassFixture<LoggedInServer>, IDisposable
	{
		/// <summary>How the modal dialogs of a job are answered, and the ones that came up.</summary>
		private Action<Form> answer = form => form.Close();
		private readonly List<Form> answered = new List<Form>();
		private readonly DialogAnswerer answerer;

		public MemberImportTests(LoggedInServer server)
		{
			// The answerer is given one callback for every dialog it meets; the callback notes the
			// form and then calls whatever the answer field holds at that moment, so a test
			// changes how dialogs are answered by reassigning answer between steps instead of
			// making a new answerer.
			answerer = new DialogAnswerer(form =>
			{
				// A form met more than once is noted only once, so answered lists each dialog that
				// came up a single time.
				if (!answered.Contains(form))
				{
					answered.Add(form);
				}
				answer(form);
			});
		}

		public void Dispose()
		{
			// The answerer goes first so no dialog is answered while the test is torn down;
			// AdminForm is static and would otherwise outlive this test instance.
			answerer.Dispose();
			if (Plugin.PluginClass.AdminForm != null)
			{
				Plugin.PluginClass.AdminForm.Dispose();
				Plugin.PluginClass.AdminForm = null;
			}
		}

		[Fact]
		public void LoginsDifferingOnlyInCaseStopTheImportBeforeItRuns()
		{
			AdminClientTests.OpenAdministration();
			// the login is read from the third column
			answer = form =>
			{
				if (form is ImportFileSettings)
				{
					((ImportFileSettings)form).LoginComboBox.SelectedIndex = 1;
				}
				// Every dialog, the import settings one included, is accepted with OK.
				form.DialogResult = DialogResult.OK;
			};
			// The two logins, "Uwe.Doppel" and "uwe.doppel", are equal apart from case.
			WebWeaverUserListTable table = new WebWeaverUserListTable(new List<List<string>> { new List<string> { "Uwe", "Doppel", "Uwe.Doppel" }, new List<string> { "Ute", "Doppel", "uwe.doppel" } });

			// The settings dialog and the duplicate check already run while the dialog is built,
			// so the stop shows as an exception from the constructor.
			Assert.ThrowsAny<Exception>(() => new ImportMemberDialog(table));

			Assert.Contains(answered, form => form.Text == WebweaverResources.GetString("Admin.DoubleLoginsInImportListFound.Title"));
			// Neither row may have reached the server.
			Assert.Null(AdminClientTests.ServerUser("uwe.doppel@example.org"));
		}

		[Fact]
		public void OnlyMappingBLeavesMappingAEmpty()
		{
			AdminClientTests.OpenAdministration();
			// OK answers the settings dialog that comes up while the dialog is built.
			answer = form => form.DialogResult = DialogResult.OK;
			ImportMemberDialog dialog = new ImportMemberDialog(new WebWeaverUserListTable(new List<List<string>> { new List<string> { "Bea", "Bus" } }));
			ComboBox roles = AdminClientTests.Get<ComboBox>(dialog, "RoleComboBox");
			// The item is taken from the combo box's own items (the one with RoleId 1), so
			// SelectedItem is set to an object the box holds.
			roles.SelectedItem = roles.Items.Cast<ImportRoleComboBoxItem>().First(role => role.RoleId == 1);
			// "Form 5" picked in A first, then "only B" with "Bus route A"
			AdminClientTests.Get<ComboBox>(dialog, "MappingAComboBox").SelectedItem = "Form 5";
			AdminClientTests.Get<RadioButton>(dialog, "OnlyBMappingRadioButton").Checked = true;
			AdminClientTests.Get<ComboBox>(dialog, "MappingBComboBox").SelectedItem = "Bus route A";

			// From here every dialog the import raises is cancelled; the asserts read only what
			// reached the server.
			answer = form => form.DialogResult = DialogResult.Cancel;
			AdminClientTests.Click(dialog, "OKButtonClick");

			Hashtable user = AdminClientTests.ServerUser("bea.bus@example.org");
			// mapping1 must be "0" although "Form 5" was chosen in A before switching to only B;
			// mapping2 carries the B choice.
			Assert.Equal("0", user["mapping1"].ToString());
			Assert.Equal("3", user["mapping2"].ToString());
		}

		[Fact]
		public void FullBatchesWithMailColumnEndWithoutConnectionFailure()
		{
			AdminClientTests.OpenAdministration();
			List<List<string>> rows = new List<List<string>>();
			// One row per login that fits in one transmission, so the import sends exactly one
			// full batch.
			for (int i = 0; i < MainForm.maxNumberOfLoginsForTransmission; i++)
			{
				string firstName = "Mia" + (char)('a' + i);
				rows.Add(new List<string> { firstName, "Mail", firstName.ToLower() + "@mail.example" });
			}
			// the third column holds the mail addresses
			answer = form =>
			{
				if (form is ImportFileSettings)
				{
					((ImportFileSettings)form).ExternalMailComboBox.SelectedIndex = 1;
				}
				form.DialogResult = DialogResult.OK;
			};
			ImportMemberDialog dialog = new ImportMemberDialog(new WebWeaverUserListTable(rows));
			// The list view must show one item per row, none dropped.
			Assert.Equal(rows.Count, dialog.MemberListView.Items.Count);

			answer = form => form.DialogResult = DialogResult.Cancel;
			AdminClientTests.Click(dialog, "OKButtonClick");

			// A failed transfer would show the connection failure dialog or leave the dialog with
			// Abort.
			Assert.DoesNotContain(answered, form => form.Text == WebweaverResources.GetString("Admin.ConnectionFailure.Title"));
			Assert.NotEqual(DialogResult.Abort, dialog.DialogResult);
			// The row made at i = 17 must exist on the server under its generated login.
			Assert.NotNull(AdminClientTests.ServerUser("miar.mail@example.org"));
		}
	}
}
