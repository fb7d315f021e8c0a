// Tests of AdminClient (the administration module) and ImportExport against the stand-in
// server: one test per job as the module runs it (plugin start, member list, dialogs), then the
// rules and error paths the jobs rest on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AdminClient;
using ImportExport;
using MideTec;
using PriveTix;
using TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AdminClient.Tests
{
	/// <summary>One stand-in server with admin@example.org logged in, shared by the tests.</summary>
	public sealed class LoggedInServer : IDisposable
	{
		/// <summary>
		/// The account the fixture logs in with; tests that act on the logged-in administrator look
		/// it up by this constant, for example when disabling or deleting oneself must be refused.
		/// </summary>
		public const string Login = "admin@example.org";
		/// <summary>
		/// xUnit builds an IClassFixture once per test class, so each class that takes
		/// LoggedInServer gets its own Server, and every test in that class shares it. Accounts a
		/// test creates, changes or deletes stay that way for the tests that run after it.
		/// </summary>
		public readonly StandInServer Server = new StandInServer();
		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so each fixture gets a folder name
		/// of its own. Dispose deletes it along with the files the tests write there.
		/// </summary>
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "admintest-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The home folder is set before the login, and both happen once per test class. Tests then
		/// read the session id the login left in ConfigurationClass, as ServerUser does.
		/// </summary>
		public LoggedInServer()
		{
			TestProgram.UseHome(Folder);
			TestProgram.LogIn(Server, Login);
		}

		/// <summary>
		/// The server is disposed first, then the folder is removed. With the recursive flag the
		/// delete also takes the files tests wrote into it, such as password lists, saved member
		/// lists and the school CSV files.
		/// </summary>
		public void Dispose()
		{
			Server.Dispose();
			Directory.Delete(Folder, true);
		}
	}

	/// <summary>Answers the modal dialogs a job opens (message boxes, settings forms) from a timer thread.</summary>
	public sealed class DialogAnswerer : IDisposable
	{
		/// <summary>
		/// A System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread.
		/// That is what lets it fire while the test thread is blocked inside a dialog's ShowDialog.
		/// </summary>
		private readonly System.Threading.Timer timer;

		/// <summary>
		/// The first check comes after 500 ms and then one every 500 ms. A form that is still open
		/// after its answer is found and answered again on the next tick. So answers must tolerate
		/// running more than once, and NewMappingIsAddedForTheRole guards its clicks for that
		/// reason.
		/// </summary>
		public DialogAnswerer(Action<Form> answer)
		{
			timer = new System.Threading.Timer(_ =>
			{
				// ToList takes a snapshot, because opening and closing forms changes
				// Application.OpenForms while the loop runs.
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					// Only visible modal forms are answered, so non-modal windows are left alone.
					// A handle is required because BeginInvoke throws InvalidOperationException on
					// a control without one.
					if (form.Visible && form.Modal && form.IsHandleCreated)
					{
						// BeginInvoke posts the answer to the form's UI thread, where the modal
						// loop of ShowDialog picks it up between messages. The timer thread does
						// not wait for it to finish.
						form.BeginInvoke(new Action(() => answer(form)));
					}
				}
			}, null, 500, 500);
		}

		/// <summary>
		/// Disposing stops further ticks. Answers already posted through BeginInvoke are not
		/// withdrawn and may still run.
		/// </summary>
		public void Dispose()
		{
			timer.Dispose();
		}
	}

	public partial class AdminClientTests : IClassFixture<LoggedInServer>, IDisposable
	{
		/// <summary>
		/// The institution that OpenAdministration picks in the institution box. Its login is also
		/// the focus of every ServerUser request.
		/// </summary>
		private const string School = "school@example.org";

		/// <summary>How the modal dialogs of a job are answered (default: closed), and the ones that came up.</summary>
		private Action<Form> answer = form => form.Close();
		/// <summary>
		/// Each distinct form that came up during the test. Tests count these to check how many
		/// message boxes a job showed. The Contains check keeps a form from being counted twice
		/// when the timer answers it again on a later tick.
		/// </summary>
		private readonly List<Form> answered = new List<Form>();
		private readonly DialogAnswerer answerer;

		private readonly LoggedInServer server;

		/// <summary>
		/// xUnit creates a new instance for each test, so answered, answer and the timer start
		/// fresh for every test while the server stays shared. The lambda reads this.answer at call
		/// time, not when the answerer is built.
		/// </summary>
		public AdminClientTests(LoggedInServer server)
		{
			this.server = server;
			answerer = new DialogAnswerer(form =>
			{
				if (!answered.Contains(form))
				{
					answered.Add(form);
				}
				answer(form);
			});
		}

		/// <summary>
		/// Tests such as ModuleSettingsAreSavedAndReadBack never open the module window, hence the
		/// null check. Disposing and clearing AdminForm makes the next OpenAdministration start
		/// from a new MainForm.
		/// </summary>
		public void Dispose()
		{
			answerer.Dispose();
			if (Plugin.PluginClass.AdminForm != null)
			{
				Plugin.PluginClass.AdminForm.Dispose();
				Plugin.PluginClass.AdminForm = null;
			}
		}

		/// <summary>
		/// The field is looked up by name on the runtime type, public or not. A private field
		/// declared on a base class is not found this way. A wrong name gives null and then a
		/// NullReferenceException at GetValue, and a wrong T gives an InvalidCastException.
		/// </summary>
		internal static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// The handler is invoked directly with a null sender and EventArgs.Empty. Handlers must
		/// take exactly these two parameters. An exception thrown inside arrives wrapped in a
		/// TargetInvocationException.
		/// </summary>
		internal static void Click(object owner, string handler)
		{
			owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// The module's window as StartPlugin builds it, with the school chosen in the institution box.
		/// It is not shown: in the test host Mono's X11 layer fails on forms with a main menu.
		/// </summary>
		internal static MainForm OpenAdministration()
		{
			// A new MainForm replaces whatever an earlier test left behind. PluginState is set
			// before GetAdminForm, and the form GetAdminForm returns is the one the tests work on.
			Plugin.PluginClass.AdminForm = new MainForm();
			Plugin.PluginClass.PluginState = true;
			MainForm form = Plugin.PluginClass.GetAdminForm();
			// Index 1 is the school entry. The assertion on the next line checks that the
			// selection change went through to PluginClass.Institution, which the later requests
			// and ServerUser's focus rely on.
			Get<ComboBox>(form, "InstitutionComboBox").SelectedIndex = 1;
			Assert.Equal(School, Plugin.PluginClass.Institution);
			return form;
		}

		/// <summary>
		/// First throws InvalidOperationException when the login is not in the loaded list, so a
		/// missing member fails the test at this lookup.
		/// </summary>
		private static WebweaverUser Member(string login)
		{
			return MainForm.WebweaverUserList.First(user => user.Login == login);
		}

		/// <summary>Reads one account from the server (get_user with focus on the school).</summary>
		internal static Hashtable ServerUser(string login)
		{
			WebServiceCaller caller = new WebServiceCaller();
			// The request is a list of parameter blocks: the session, empty options, the focus on
			// the school's administration, and last the method block with its login. The caller
			// then files the answer under the method name, get_user.
			caller.RequestFunctionFromWebServiceResultObject(new string[][][] {
				DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId), DataTypes.SetOptions(string.Empty),
				DataTypes.SetFocus("administration", School), new string[][] { new string[] { "method", "get_user" }, new string[] { "login", login } } });
			// The result is null when there was no reply or the reply has no "user" entry. Tests
			// use that null to check that an account is gone.
			Hashtable reply = (Hashtable)caller.resultHashList["get_user"];
			return reply != null && reply.ContainsKey("user") ? (Hashtable)reply["user"] : null;
		}

		/// <summary>
		/// Items are cast to string. A missing key gives a null ArrayList, and Cast then throws
		/// ArgumentNullException.
		/// </summary>
		private static List<string> Rights(Hashtable user, string key)
		{
			return ((ArrayList)user[key]).Cast<string>().ToList();
		}

		/// <summary>
		/// Opening the module loads the school's members and the administrator's right in that
		/// institution. The last assertion ties the row count of memberListView to the loaded list,
		/// so every loaded member is shown.
		/// </summary>
		[Fact]
		public void StartLoadsTheMembersOfTheChosenInstitutionWithTheAdminRight()
		{
			MainForm form = OpenAdministration();

			Assert.Equal("admin_admin", MainForm.AdminRightInActualInstitution);
			Assert.Contains(MainForm.WebweaverUserList, user => user.Login == "chess@example.org" && user.RoleNumber == 18);
			Assert.Equal("Form 5", Member("lisa.meier@example.org").MappingA);
			Assert.Equal(MainForm.WebweaverUserList.Count, Get<ListView>(form, "memberListView").Items.Count);
		}

		[Fact]
		public void RoleFilterShowsOnlyThatRole()
		{
			MainForm form = OpenAdministration();

			// Setting SelectedItem raises the filter box's change event, which refills the list.
			// SubItems[1] is the login column, as in every list check in this file. The logins are
			// sorted before comparing because the display order is not part of the check.
			Get<ComboBox>(form, "FilterComboBox").SelectedItem = "Pupil";

			List<string> shown = Get<ListView>(form, "memberListView").Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToList();
			Assert.Equal(new[] { "lisa.meier@example.org", "max.schulz@example.org" }, shown.OrderBy(login => login));
		}

		/// <summary>
		/// First a mail template is saved for role 0 with the ~fullname~ and ~login~ placeholders.
		/// Then a member of that role is created with its password sent to an external address. The
		/// assertions read the mail the server recorded in state.xml and check the placeholders
		/// were filled: the typed login "nina.neu" comes back completed with the school's domain,
		/// the same login ServerUser is asked for.
		/// </summary>
		[Fact]
		public void NewMemberIsCreatedAndGetsTheOwnMailTextOfItsRole()
		{
			OpenAdministration();
			ChangeExternalMailText template = new ChangeExternalMailText();
			ComboBox roles = Get<ComboBox>(template, "RoleComboBox");
			roles.SelectedItem = roles.Items.OfType<RoleEntry>().First(role => role.RoleId == 0);
			Get<TextBox>(template, "SubjectTextBox").Text = "Your school account";
			Get<TextBox>(template, "TextTextBox").Text = "Hello ~fullname~" + Environment.NewLine + "Login ~login~";
			Click(template, "OKButtonClick");
			AddNewMember dialog = new AddNewMember();
			Get<TextBox>(dialog, "LoginTextBox").Text = "nina.neu";
			Get<TextBox>(dialog, "FullNameTextBox").Text = "Nina Neu";
			Get<TextBox>(dialog, "PasswordTextBox").Text = "secret1";
			Get<CheckBox>(dialog, "SendPasswordToExternalEmailAddress").Checked = true;
			Get<TextBox>(dialog, "ExternalMailAddressTextBox").Text = "nina@home.example";

			Click(dialog, "OKButtonClick");

			Assert.Equal(DialogResult.OK, dialog.DialogResult);
			Assert.Equal("Nina Neu", ServerUser("nina.neu@example.org")["fullname"]);
			Assert.Contains(MainForm.WebweaverUserList, user => user.Login == "nina.neu@example.org");
			// Convert.ToInt64 evens out whatever numeric type the reply Hashtable holds, so the
			// server value can be compared with the long in the member list.
			Assert.Equal(Convert.ToInt64(ServerUser("nina.neu@example.org")["forum_quota"]), Member("nina.neu@example.org").ForumQuota);
			string state = File.ReadAllText(Path.Combine(server.Server.DataFolder, "state.xml"));
			Assert.Contains("<Subject>Your school account</Subject>", state);
			// The state side is evened out by removing CR, in both its escaped and raw form,
			// before the expected text is searched for.
			Assert.Contains("Hello Nina Neu" + Environment.NewLine + "Login nina.neu@example.org", state.Replace("&#xD;", "").Replace("\r", ""));
		}

		/// <summary>
		/// The group role is chosen by its display text from WebweaverResources. An empty answered
		/// list shows that creation, including the moderator link, opened no message box. The last
		/// two assertions check the link from both sides: the group's moderator entry and the
		/// moderator's membership list.
		/// </summary>
		[Fact]
		public void NewGroupKeepsItsModeratorAsMember()
		{
			OpenAdministration();
			AddNewMember dialog = new AddNewMember();
			Get<ComboBox>(dialog, "RoleComboBox").SelectedItem = WebweaverResources.GetString("Admin.RoleId18.Text");
			Get<TextBox>(dialog, "LoginTextBox").Text = "robotics";
			Get<TextBox>(dialog, "FullNameTextBox").Text = "Robotics club";
			Get<TextBox>(dialog, "PasswordTextBox").Text = "secret1";
			Get<TextBox>(dialog, "ModeratorTextBox").Text = "s.schmidt@example.org";

			Click(dialog, "OKButtonClick");

			Assert.Empty(answered);
			Assert.Equal("s.schmidt@example.org", Member("robotics@example.org").Moderator);
			Assert.Equal("s.schmidt@example.org", ((Hashtable)ServerUser("robotics@example.org")["moderator"])["login"]);
			Assert.Contains(((ArrayList)ServerUser("s.schmidt@example.org")["member"]).Cast<Hashtable>(), group => (string)group["login"] == "robotics@example.org");
		}

		/// <summary>Clones the template through the clone dialog: new member login and name, password made automatically.</summary>
		private void Clone(string template, string login, string name)
		{
			// The answer is set before NewMemberButtonClick because that click opens the
			// NewCloneUser dialog modally. The answer fills in the login and name and sets
			// DialogResult OK, which closes the dialog. Only then does OKButtonClick create the
			// clone.
			OpenAdministration();
			CloneUser dialog = new CloneUser(Member(template));
			dialog.AutomaticPasswordCheckBox.Checked = true;
			answer = form =>
			{
				// The cast assumes every modal form in the rest of the test is a NewCloneUser.
				// ClonedMemberGetsTheSettingsAndMembershipsOfTheTemplate checks that with
				// Assert.Single(answered).
				NewCloneUser newMember = (NewCloneUser)form;
				newMember.LoginTextBox.Text = login;
				newMember.NameTextBox.Text = name;
				newMember.DialogResult = DialogResult.OK;
			};
			Click(dialog, "NewMemberButtonClick");

			Click(dialog, "OKButtonClick");
		}

		/// <summary>
		/// The clone takes over the template's first mapping, read back as "1", and its membership
		/// in the class.
		/// </summary>
		[Fact]
		public void ClonedMemberGetsTheSettingsAndMembershipsOfTheTemplate()
		{
			Clone("t.mueller@example.org", "clone.one", "Clone One");

			// only the new member dialog came up: the template has no moderator to link
			Assert.Single(answered);
			Hashtable clone = ServerUser("clone.one@example.org");
			Assert.Equal("1", clone["mapping1"].ToString());
			Assert.Contains(((ArrayList)clone["member"]).Cast<Hashtable>(), group => (string)group["login"] == "class5a@example.org");
		}

		/// <summary>
		/// Cloning a class copies its moderator. The moderator's own membership list then also
		/// holds the new class.
		/// </summary>
		[Fact]
		public void ClonedClassKeepsTheModeratorOfTheTemplate()
		{
			Clone("class5a@example.org", "class5b", "Class 5b");

			Assert.Equal("t.mueller@example.org", ((Hashtable)ServerUser("class5b@example.org")["moderator"])["login"]);
			Assert.Contains(((ArrayList)ServerUser("t.mueller@example.org")["member"]).Cast<Hashtable>(), group => (string)group["login"] == "class5b@example.org");
		}

		/// <summary>
		/// For several members, "files_nochange" keeps each member's own files right while the
		/// other rights are replaced. Traced: [files_nochange, messenger] leads to files_admin kept
		/// and messenger set, giving [files_admin, messenger]. The mail quota typed as 20480 is
		/// stored as 20480 × 1024 = 20971520. The mapping chosen as "Form 5" reads back as mapping1
		/// "2".
		/// </summary>
		[Fact]
		public void ChangingSeveralMembersKeepsTheRightsLeftUnchanged()
		{
			OpenAdministration();
			ChangeMember dialog = new ChangeMember();
			dialog.SetForm(new List<WebweaverUser> { Member("lisa.meier@example.org"), Member("max.schulz@example.org") });
			// as the base rights dialog hands them over for several members: files unchanged, messenger on, the rest off
			typeof(ChangeMember).GetField("newBaseRights", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, new List<string> { "files_nochange", "messenger" });
			// The item is chosen by its display text, which the mapping box holds as a string.
			Get<ComboBox>(dialog, "MappingAComboBox").SelectedItem = "Form 5";
			// only the mail quota is changed in the quota dialog
			answer = form =>
			{
				// The quota dialog takes kilobytes. The stored value is this number times 1024.
				Get<TextBox>(form, "MailQuotaTextBox").Text = "20480";
				form.DialogResult = DialogResult.OK;
			};
			Click(dialog, "QuotasButtonClick");

			Click(dialog, "OKButtonClick");

			Assert.Equal(DialogResult.OK, dialog.DialogResult);
			foreach (string login in new[] { "lisa.meier@example.org", "max.schulz@example.org" })
			{
				Hashtable user = ServerUser(login);
				Assert.Equal("20971520", user["mail_quota"].ToString());
				// the wiki quota (not shown for persons) is kept
				Assert.Equal("52428800", user["wiki_quota"].ToString());
				Assert.Equal(new[] { "files_admin", "messenger" }, Rights(user, "base_rights"));
				Assert.Equal("2", user["mapping1"].ToString());
				// The local member list must carry the same base rights as the server after the
				// change, so a later dialog on these members starts from the saved state.
				Assert.Equal(Rights(user, "base_rights"), Member(login).BaseRights);
			}
		}

		/// <summary>
		/// The server refuses to disable the logged-in account. The refusal shows one message,
		/// DialogResult stays None so the dialog does not close, and neither the local member nor
		/// the server's is_enabled "1" change.
		/// </summary>
		[Fact]
		public void ChangeRefusedByTheServerKeepsTheDialogOpenAndTheMember()
		{
			OpenAdministration();
			WebweaverUser me = Member(LoggedInServer.Login);
			ChangeMember dialog = new ChangeMember();
			dialog.SetForm(me);
			Get<CheckBox>(dialog, "EnabledCheckBox").Checked = false;

			Click(dialog, "OKButtonClick");

			Assert.Single(answered);
			Assert.Equal(DialogResult.None, dialog.DialogResult);
			Assert.True(me.IsEnabled);
			Assert.Equal("1", ServerUser(LoggedInServer.Login)["is_enabled"].ToString());
		}

		/// <summary>
		/// DeleteUser returns whether the account was removed. An ordinary member goes without a
		/// message. The institution itself is refused with exactly one message and stays.
		/// </summary>
		[Fact]
		public void DeletedMemberIsGoneAndTheInstitutionCannotBeDeleted()
		{
			MainForm form = OpenAdministration();

			Assert.True(form.DeleteUser(Member("p.weber@example.org")));
			Assert.Null(ServerUser("p.weber@example.org"));
			Assert.Empty(answered);
			Assert.False(form.DeleteUser(Member(School)));
			Assert.Single(answered);
		}

		[Fact]
		public void ExternalMemberLeavesAndJoinsAgainThroughTheMenu()
		{
			MainForm form = OpenAdministration();
			// The member must be selected in the list before the menu handlers run, because they
			// act on the selection.
			Select(form, "eva.extern@other.example");
			// OK confirms the leave question.
			answer = dialog => dialog.DialogResult = DialogResult.OK;

			Click(form, "EraseExternalMemberItemClicked");

			Assert.DoesNotContain(((ArrayList)ServerUser("eva.extern@other.example")["member"]).Cast<Hashtable>(), group => (string)group["login"] == School);
			// The add dialog gets the same login and its OK button is clicked. The assertions then
			// check the membership on the server and that the row is back in the module's list.
			answer = dialog =>
			{
				Get<TextBox>(dialog, "NewExternalUserLoginNameTextBox").Text = "eva.extern@other.example";
				Get<Button>(dialog, "OKButton").PerformClick();
			};

			Click(form, "AddExternalMemberItemClicked");

			Assert.Contains(((ArrayList)ServerUser("eva.extern@other.example")["member"]).Cast<Hashtable>(), group => (string)group["login"] == School);
			Assert.Contains(Get<ListView>(form, "memberListView").Items.Cast<ListViewItem>(), item => item.SubItems[1].Text == "eva.extern@other.example");
		}

		/// <summary>
		/// With the right lowered from "admin_admin" to "admin", the new-member menu is refused
		/// with a message whose title is the right-missing text. Deleting oneself is refused with a
		/// second message and the account stays. Creating an already used login is refused with a
		/// third message, and the existing account keeps its full name.
		/// </summary>
		[Fact]
		public void ReadOnlyRightDeleteOfOneselfAndADuplicateLoginEndInTheProgramsMessages()
		{
			MainForm form = OpenAdministration();
			MainForm.AdminRightInActualInstitution = "admin";

			Click(form, "NewMemberMenuItemClicked");

			Assert.Equal(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), Assert.Single(answered).Text);
			Assert.False(form.DeleteUser(Member(LoggedInServer.Login)));
			Assert.Equal(2, answered.Count);
			Assert.NotNull(ServerUser(LoggedInServer.Login));
			AddNewMember dialog = new AddNewMember();
			Get<TextBox>(dialog, "LoginTextBox").Text = "s.schmidt";
			Get<TextBox>(dialog, "FullNameTextBox").Text = "Second Schmidt";
			Get<TextBox>(dialog, "PasswordTextBox").Text = "secret1";

			Click(dialog, "OKButtonClick");

			Assert.Equal(3, answered.Count);
			Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
			Assert.Equal("Sabine Schmidt", ServerUser("s.schmidt@example.org")["fullname"]);
		}

		/// <summary>
		/// The single-login radio button makes the dialog read the login from the text box. The
		/// added member must end up in both the dialog's NewMembersList and the server's membership
		/// list.
		/// </summary>
		[Fact]
		public void MemberAddedToAGroupByLogin()
		{
			OpenAdministration();
			AddMembersToGroupOrClass dialog = new AddMembersToGroupOrClass("chess@example.org");
			Get<RadioButton>(dialog, "ChooseNewMemberFromTextBoxRadioButton").Checked = true;
			Get<TextBox>(dialog, "SingleLoginTextBox").Text = "s.schmidt@example.org";

			Click(dialog, "OKButtonClick");

			Assert.Contains(dialog.NewMembersList, user => user.Login == "s.schmidt@example.org");
			Assert.Contains(((ArrayList)ServerUser("s.schmidt@example.org")["member"]).Cast<Hashtable>(), group => (string)group["login"] == "chess@example.org");
		}

		/// <summary>Selects rows of the member list (Mono keeps a selection only once the list has its window handle).</summary>
		private static void Select(MainForm form, params string[] logins)
		{
			// Reading Handle creates the handle when there is none yet. The assertion makes sure
			// it exists before Selected is set.
			Assert.NotEqual(IntPtr.Zero, Get<ListView>(form, "memberListView").Handle);
			foreach (ListViewItem item in Get<ListView>(form, "memberListView").Items)
			{
				// Every row is set to selected or not, so a selection left from earlier is
				// cleared.
				item.Selected = logins.Contains(item.SubItems[1].Text);
			}
		}

		[Fact]
		public void SelectedMembersJoinTheChosenGroups()
		{
			MainForm form = OpenAdministration();
			Select(form, "max.schulz@example.org");
			// The group is ticked by its display text. The dialog's OK handler runs, and then
			// DialogResult OK ends the modal loop so the menu handler can continue with the chosen
			// groups.
			answer = dialog =>
			{
				CheckedListBox groups = Get<CheckedListBox>(dialog, "GroupOrClassCheckedListBox");
				groups.SetItemChecked(groups.Items.IndexOf("Chess club (Group)"), true);
				Click(dialog, "OKButtonClick");
				dialog.DialogResult = DialogResult.OK;
			};

			Click(form, "InsertSeveralMembersIntoGroupOrClassMenuItemClicked");

			Assert.Contains(((ArrayList)ServerUser("max.schulz@example.org")["member"]).Cast<Hashtable>(), group => (string)group["login"] == "chess@example.org");
		}

		[Fact]
		public void SelectedMembersGetTheChosenMappings()
		{
			MainForm form = OpenAdministration();
			Select(form, "lisa.meier@example.org", "max.schulz@example.org");
			answer = dialog =>
			{
				ComboBox mappingsB = Get<ComboBox>(dialog, "MappingBComboBox");
				// Mapping B is picked by entry name. On the server, "Bus route A" reads back as
				// mapping2 "3" for both selected members.
				mappingsB.SelectedItem = mappingsB.Items.OfType<MappingEntry>().First(mapping => mapping.Name == "Bus route A");
				Click(dialog, "OKButtonClick");
			};

			Click(form, "ChangeMappingsForSelectedMembersMenuItemClicked");

			Assert.Equal("3", ServerUser("lisa.meier@example.org")["mapping2"].ToString());
			Assert.Equal("3", ServerUser("max.schulz@example.org")["mapping2"].ToString());
		}

		[Fact]
		public void GroupMemberListShowsTheMembersAndModerator()
		{
			OpenAdministration();

			ShowClassesOrGroups dialog = new ShowClassesOrGroups(Member("class5a@example.org"));

			// The class's member list includes its moderator. The moderator label ends with the
			// moderator's login.
			Assert.Equal(new[] { "lisa.meier@example.org", "max.schulz@example.org", "t.mueller@example.org" }, dialog.GroupUserList.Cast<WebweaverUser>().Select(user => user.Login).OrderBy(login => login));
			Assert.EndsWith("t.mueller@example.org", Get<Label>(dialog, "ModeratorLabel").Text);
		}

		[Fact]
		public void MemberInfoShowsTheLoginStatistics()
		{
			OpenAdministration();
			// SetForm fills the lists from SingleWebweaverUser, so the property must be set first.
			ShowUserInfo info = new ShowUserInfo { SingleWebweaverUser = Member(LoggedInServer.Login) };

			info.SetForm();

			// The rows are keyed by their caption. The checks only ask that the last login and the
			// login count are not "-" and "0" for the account the fixture logged in with.
			Dictionary<string, string> rows = Get<ListView>(info, "InfoListView").Items.Cast<ListViewItem>().ToDictionary(item => item.Text, item => item.SubItems[1].Text);
			Assert.NotEqual("-", rows["Last login"]);
			Assert.NotEqual("0", rows["Logins"]);
			Assert.Contains("chess@example.org", Get<ListView>(info, "MembershipListView").Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));
		}

		[Fact]
		public void NewMappingIsAddedForTheRole()
		{
			OpenAdministration();
			// The arguments are the mapping's type and subtype, 0 and 2, which the final assertion
			// checks on the new entry.
			NewMapping dialog = new NewMapping(0, 2);
			// OK with no name: the message is answered and the dialog stays open; then with a name
			int clicks = 0;
			bool clicking = false;
			// Forms other than the dialog, here the message about the empty name, are closed. The
			// dialog itself gets at most two OK clicks. clicks++ == 0 gives an empty name on the
			// first click (clicks goes 0 to 1) and the name on the second (1 to 2). The click with
			// no name opens a message box modally inside this answer. While that message box is
			// open the timer answers the dialog again, and clicking stops that nested call from
			// clicking a second time.
			answer = form =>
			{
				if (form != dialog)
				{
					form.Close();
				}
				else if (!clicking && clicks < 2)
				{
					clicking = true;
					Get<TextBox>(dialog, "NewMappingTextBox").Text = clicks++ == 0 ? string.Empty : "Bus route B";
					Get<Button>(dialog, "OKButton").PerformClick();
					clicking = false;
				}
			};

			// ShowDialog blocks the test thread. Every click comes from the timer, and the dialog
			// returns OK once the named mapping is accepted.
			Assert.Equal(DialogResult.OK, dialog.ShowDialog());

			Assert.Equal(2, clicks);
			Assert.Contains(WebweaverUser.MappingList.Values, mapping => mapping.Name == "Bus route B" && mapping.Type == 0 && mapping.SubType == 2);
		}

		[Fact]
		public void ExportedMemberListReadsBackFromTheXlsxFile()
		{
			OpenAdministration();
			ExportMemberList export = new ExportMemberList();
			export.ExportMemberListIntoOneFile(false);
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

			// The export rows are written as an xlsx file and read back. The row count must match,
			// and one row must still hold the teacher template's login.
			Assert.True(Excel2007ImportExport.WriteUserListToExcelFile(file, export.ExportRows));
			WebWeaverUserListTable table = Excel2007ImportExport.GetUserListfromExcelFile(file);
			File.Delete(file);

			Assert.Equal(export.ExportRows.Count, table.rows.Count);
			Assert.Contains(table.rows, row => row.Contains("t.mueller@example.org"));
		}

		[Fact]
		public void ImportCreatesTheMembersOfTheFile()
		{
			OpenAdministration();
			// Each row holds a first and a last name. From "Ole", "Import" the import derives the
			// login ole.import under the school's domain, the one ServerUser asks for.
			WebWeaverUserListTable table = new WebWeaverUserListTable(new List<List<string>> { new List<string> { "Ole", "Import" }, new List<string> { "Pia", "Import" } });
			// the column settings (first name, last name, generated login and password) are taken as offered
			answer = form => form.DialogResult = DialogResult.OK;
			ImportMemberDialog dialog = new ImportMemberDialog(table);
			// Building the dialog opens the column settings dialog modally. The answer set just
			// before accepts it, and then both rows are listed.
			Assert.Equal(2, dialog.MemberListView.Items.Count);
			// the mail quota of the new members set in the import's quota dialog
			Get<CheckBox>(dialog, "SetQuotasForNewUsersCheckBox").Checked = true;
			// Only the quota dialog gets the mail quota. 20480 is stored as 20480 × 1024 =
			// 20971520 for each imported member. Any other form is accepted with OK.
			answer = form =>
			{
				if (form is ChangeQuotas)
				{
					((ChangeQuotas)form).MailQuotaTextBox.Text = "20480";
					Click(form, "OKButtonClick");
				}
				else
				{
					form.DialogResult = DialogResult.OK;
				}
			};
			Click(dialog, "QuotasButtonClick");

			// the list of the generated passwords is saved under the offered name, in the test folder
			answer = form =>
			{
				// The save dialog is recognised by the control holding the offered file name.
				// Forms without it, such as message boxes, are accepted with OK. For the save
				// dialog the offered name is put into server.Folder and Save is clicked.
				Control fileName = form.Controls.Cast<Control>().FirstOrDefault(control => control.Text.StartsWith("Webweaver Imported Logins"));
				if (fileName == null)
				{
					form.DialogResult = DialogResult.OK;
					return;
				}
				fileName.Text = Path.Combine(server.Folder, fileName.Text);
				form.Controls.OfType<Button>().First(button => button.Text == "Save").PerformClick();
			};
			Click(dialog, "OKButtonClick");

			Assert.Equal("Ole Import", ServerUser("ole.import@example.org")["fullname"]);
			Assert.NotNull(ServerUser("pia.import@example.org"));
			// Single requires exactly one matching password list in the folder, so only one import
			// in this class may save one.
			string list = File.ReadAllText(Directory.GetFiles(server.Folder, "Webweaver Imported Logins*.txt").Single());
			// The trailing space checks that the login is followed by the rest of its line in the
			// list.
			Assert.Contains("ole.import@example.org ", list);
			Assert.Equal("20971520", ServerUser("pia.import@example.org")["mail_quota"].ToString());
		}

		[Fact]
		public void DatabaseImportOutsideWindowsCreatesNoOleDbConnection()
		{
			// The Oracle choice is disabled here, and both database openers return null instead of
			// a connection.
			SelectImportMethod choice = new SelectImportMethod();

			Assert.False(Get<RadioButton>(choice, "OracleImportMethodRadioButton").Enabled);
			Assert.Null(MdbOldb.OpenMDBDataBase("members.mdb"));
			Assert.Null(OleDBMSSQL.OpenMSSQLDataBase("db.example", "members", "user", "secret"));
			// Mono's OleDbConnection would end the test host in its finalizer here
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		[Fact]
		public void InstitutionDefaultQuotasAndBaseRightsAreSaved()
		{
			OpenAdministration();
			DefaultRightsAndQuotes dialog = new DefaultRightsAndQuotes();
			ComboBox roles = Get<ComboBox>(dialog, "RoleComboBoxQuotas");
			// The role box holds RoleEntry objects, so the entry is found by RoleId.
			roles.SelectedItem = roles.Items.OfType<RoleEntry>().First(role => role.RoleId == 1);
			Get<TextBox>(dialog, "FileQuotaTextBox").Text = "2048";

			// Saving the quotas must not show a message. The base rights for role 1 are saved
			// directly through WebweaverUser.
			Click(dialog, "SaveQuotasButtonClick");
			Assert.Empty(answered);
			Assert.True(WebweaverUser.SetNewDefaultBaseRightsForRole(1, new List<string> { "files", "messenger" }));

			// After the defaults are read for the school, the assertions look in the static lists
			// of RightsAndQuotas. Last takes the newest entry for the role. The file quota typed
			// as 2048 comes back as 2048 × 1024 = 2097152.
			RightsAndQuotas defaults = WebweaverUser.GetDefaultRightsAndQuotas(School);
			Assert.Equal(2048L * 1024, RightsAndQuotas.DefaultQuotasList.Last(entry => entry.RoleId == 1).FileQuota);
			Assert.Equal(new[] { "files", "messenger" }, RightsAndQuotas.DefaultBaseRightsList.Last(entry => entry.RoleId == 1).BaseRights);
		}

		[Fact]
		public void BaseRightsChangedInTheDefaultsAreTheOnesOfTheNextImport()
		{
			OpenAdministration();
			DefaultRightsAndQuotes defaults = new DefaultRightsAndQuotes();
			ComboBox roles = Get<ComboBox>(defaults, "RoleComboBoxBaseRights");
			roles.SelectedItem = roles.Items.OfType<RoleEntry>().First(role => role.RoleId == 2);
			// partners get no tasks
			answer = form =>
			{
				// In the rights dialog, the tasks function of role 2 is switched off and its OK
				// handler runs. This saves the defaults the import below must use.
				Get<List<RightsFunction>>(form, "avaiableRightsList").First(function => function.FunctionName == "tasks").FunctionDeactivatedRadioButton.Checked = true;
				Click(form, "OKButtonClick");
			};
			Click(defaults, "BaseRightsButtonClick");
			// Accepts the column settings dialog that building ImportMemberDialog opens.
			answer = form => form.DialogResult = DialogResult.OK;
			ImportMemberDialog dialog = new ImportMemberDialog(new WebWeaverUserListTable(new List<List<string>> { new List<string> { "Rita", "Rechte" } }));
			ComboBox importRoles = Get<ComboBox>(dialog, "RoleComboBox");
			// With role 2 chosen and rights for new users ticked, the import gives the new member
			// that role's default base rights.
			importRoles.SelectedItem = importRoles.Items.Cast<ImportRoleComboBoxItem>().First(role => role.RoleId == 2);
			Get<CheckBox>(dialog, "SetRightsForNewUsersCheckBox").Checked = true;

			// Cancel is the answer for whatever comes up while the import runs.
			answer = form => form.DialogResult = DialogResult.Cancel;
			Click(dialog, "OKButtonClick");

			// The member keeps files_admin and gets no tasks_write, which follows from the tasks
			// function switched off in the defaults.
			List<string> rights = Rights(ServerUser("rita.rechte@example.org"), "base_rights");
			Assert.Contains("files_admin", rights);
			Assert.DoesNotContain("tasks_write", rights);
		}

		[Fact]
		public void GroupDefaultMemberRightsGoBackToTheInstitutionDefaults()
		{
			OpenAdministration();

			// After the reset, the pupils' entry for the group takes its rights from the
			// institution. The group's default list then holds three entries.
			DefaultMemberRightsEntry pupils = WebweaverUser.ResetDefaultMemberRightsForRoleInGroupOrClass("chess@example.org", 1);

			Assert.True(pupils.DefaultsFromRoot);
			Assert.Equal(3, WebweaverUser.GetDefaultRightsForRoleInGroupOrClass("chess@example.org").Count);
		}

		[Fact]
		public void ModuleSettingsAreSavedAndReadBack()
		{
			// InitPlugin comes first, then ShowPluginSettings builds the settings controls,
			// including the static check box set below.
			Plugin.PluginClass plugin = new Plugin.PluginClass();
			plugin.InitPlugin();
			Panel panel = new Panel();
			plugin.ShowPluginSettings(ref panel);
			// the options dialog: "don't reset the window after closing" ticked
			((CheckBox)typeof(Plugin.PluginClass).GetField("resetWindowCheckBox", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Checked = true;
			Plugin.PluginClass.XStartPos = 123;

			// After saving, both values are overwritten. Only ReadPluginSettings can restore them,
			// so the assertions check what was saved and read back: 123, and false for the window
			// reset.
			plugin.SavePluginSettings();
			Plugin.PluginClass.XStartPos = 0;
			Plugin.PluginClass.ResetAdminWindowAfterClosing = true;
			plugin.ReadPluginSettings();

			Assert.Equal(123, Plugin.PluginClass.XStartPos);
			Assert.False(Plugin.PluginClass.ResetAdminWindowAfterClosing);
		}
	}

	/// <summary>
	/// The member window of a group or class (ShowClassesOrGroups, from the main window's Members - Member list) on a
	/// server of its own: chess club (Anna moderator, Lisa) and class 5a (Thomas moderator, Lisa, Max).
	/// </summary>
	public partial class GroupMemberWindowTests : IClassFixture<LoggedInServer>, IDisposable
	{
		/// <summary>
		/// One server per class. Unlike AdminClientTests, this class does not record which dialogs
		/// came up.
		/// </summary>
		private readonly LoggedInServer server;
		private Action<Form> answer = form => form.Close();
		private readonly DialogAnswerer answerer;

		public GroupMemberWindowTests(LoggedInServer server)
		{
			this.server = server;
			// Every test starts with the module opened, so Open can find the group in MainForm's
			// member list.
			answerer = new DialogAnswerer(form => answer(form));
			AdminClientTests.OpenAdministration();
		}

		/// <summary>
		/// The constructor always sets AdminForm, so it is disposed here without a check.
		/// </summary>
		public void Dispose()
		{
			answerer.Dispose();
			Plugin.PluginClass.AdminForm.Dispose();
			Plugin.PluginClass.AdminForm = null;
		}

		/// <summary>
		/// The window is built from the member of that login. Reading Handle creates the list's
		/// handle before rows are selected. Each row is then selected or not by its login column.
		/// </summary>
		private static ShowClassesOrGroups Open(string groupOrClass, params string[] selected)
		{
			ShowClassesOrGroups window = new ShowClassesOrGroups(MainForm.WebweaverUserList.First(user => user.Login == groupOrClass));
			ListView list = AdminClientTests.Get<ListView>(window, "MemberListView");
			Assert.NotEqual(IntPtr.Zero, list.Handle);
			foreach (ListViewItem item in list.Items)
			{
				item.Selected = selected.Contains(item.SubItems[1].Text);
			}
			return window;
		}

		/// <summary>
		/// Logins of the window's list in display order. SecondClickOnAColumnReversesTheOrder
		/// relies on that order.
		/// </summary>
		private static List<string> Shown(ShowClassesOrGroups window)
		{
			return AdminClientTests.Get<ListView>(window, "MemberListView").Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToList();
		}

		/// <summary>The member rights of login in groupOrClass at the server, null when it is no member.</summary>
		private static List<string> MemberRights(string login, string groupOrClass)
		{
			// A missing "member" entry counts as no memberships, so the result is null. A login
			// the server no longer knows makes ServerUser return null, and the indexer on that
			// null throws.
			Hashtable group = ((ArrayList)AdminClientTests.ServerUser(login)["member"] ?? new ArrayList()).Cast<Hashtable>().FirstOrDefault(g => (string)g["login"] == groupOrClass);
			// Null means the login is not in the group. A list, even an empty one, means it is a
			// member with those rights.
			return group == null ? null : ((ArrayList)group["member_rights"]).Cast<string>().ToList();
		}

		[Fact]
		public void TwoMembersChosenInTheAddDialogJoin()
		{
			ShowClassesOrGroups window = Open("chess@example.org");
			// Role 0 is chosen, and the entries of the two logins are added to the selection.
			// ToList takes them out of Items first, so Items is not enumerated while the selection
			// changes. Clicking OK then adds both.
			answer = form =>
			{
				ComboBox roles = AdminClientTests.Get<ComboBox>(form, "RoleComboBox");
				roles.SelectedItem = roles.Items.OfType<RoleEntry>().First(role => role.RoleId == 0);
				ListBox members = AdminClientTests.Get<ListBox>(form, "MemberListBox");
				foreach (InsertMemberListBoxItem item in members.Items.Cast<InsertMemberListBoxItem>().Where(item => item.Login == "s.schmidt@example.org" || item.Login == "t.mueller@example.org").ToList())
				{
					members.SelectedItems.Add(item);
				}
				AdminClientTests.Get<Button>(form, "OKButton").PerformClick();
			};

			AdminClientTests.Click(window, "AddMemberButtonClick");

			Assert.NotNull(MemberRights("s.schmidt@example.org", "chess@example.org"));
			Assert.NotNull(MemberRights("t.mueller@example.org", "chess@example.org"));
			Assert.Contains("s.schmidt@example.org", Shown(window));
			Assert.Contains("t.mueller@example.org", Shown(window));
		}

		[Fact]
		public void OneMemberIsRemoved()
		{
			ShowClassesOrGroups window = Open("class5a@example.org", "max.schulz@example.org");
			// Yes confirms the leave question.
			answer = form => form.DialogResult = DialogResult.Yes;

			AdminClientTests.Click(window, "LeaveContextMenuToolStripMenuItemClick");

			Assert.Null(MemberRights("max.schulz@example.org", "class5a@example.org"));
			Assert.DoesNotContain("max.schulz@example.org", Shown(window));
		}

		/// <summary>
		/// Removing the group's moderator together with another member takes the moderator link
		/// away. The server's moderator entry is then no Hashtable any more, and the label ends
		/// with its colon and no login after it.
		/// </summary>
		[Fact]
		public void SeveralMembersWithTheModeratorAreRemovedAndTheGroupLosesItsModerator()
		{
			ShowClassesOrGroups window = Open("chess@example.org", "admin@example.org", "lisa.meier@example.org");
			answer = form => form.DialogResult = DialogResult.Yes;

			AdminClientTests.Click(window, "LeaveUserFromGroupToolStripMenuItemClick");

			Assert.Null(MemberRights("admin@example.org", "chess@example.org"));
			Assert.Null(MemberRights("lisa.meier@example.org", "chess@example.org"));
			Assert.False(AdminClientTests.ServerUser("chess@example.org")["moderator"] is Hashtable);
			Assert.EndsWith(":", AdminClientTests.Get<Label>(window, "ModeratorLabel").Text);
		}

		[Fact]
		public void MemberRightsAreSetForOneMemberAndForSeveralKeepingTheUnchanged()
		{
			// First round: only one member is selected, and the rights dialog switches messenger
			// off for that member alone.
			ShowClassesOrGroups window = Open("class5a@example.org", "lisa.meier@example.org");
			// one member: messenger off
			answer = form =>
			{
				((MemberRights)form).AvaiableRightsList.First(function => function.FunctionName == "messenger").FunctionDeactivatedRadioButton.Checked = true;
				AdminClientTests.Click(form, "OKButtonClick");
			};
			AdminClientTests.Click(window, "MemberRightsInGroupToolStripMenuItemClick");
			Assert.DoesNotContain("messenger", MemberRights("lisa.meier@example.org", "class5a@example.org"));

			// two members: members off, the rest left unchanged
			List<string> thomasBefore = MemberRights("t.mueller@example.org", "class5a@example.org");
			// The window is opened again so the selection holds both members.
			window = Open("class5a@example.org", "lisa.meier@example.org", "t.mueller@example.org");
			answer = form =>
			{
				((MemberRights)form).AvaiableRightsList.First(function => function.FunctionName == "members").FunctionDeactivatedRadioButton.Checked = true;
				AdminClientTests.Click(form, "OKButtonClick");
			};
			AdminClientTests.Click(window, "MemberRightsInGroupToolStripMenuItemClick");

			// For several members only the function changed in the dialog is touched. Every right
			// starting with "members" goes, and the rest stay as they were before. The first
			// member keeps messenger off from the first round.
			Assert.Equal(thomasBefore.Where(right => !right.StartsWith("members")), MemberRights("t.mueller@example.org", "class5a@example.org"));
			Assert.DoesNotContain("messenger", MemberRights("lisa.meier@example.org", "class5a@example.org"));
			Assert.DoesNotContain("members", MemberRights("lisa.meier@example.org", "class5a@example.org"));
		}

		[Fact]
		public void CtrlCCopiesTheSelectedLogins()
		{
			ShowClassesOrGroups window = Open("class5a@example.org", "lisa.meier@example.org", "t.mueller@example.org");
			// Clearing first makes sure the text read afterwards comes from the key handler.
			Clipboard.Clear();

			// The key handler is called directly with Ctrl+C as its KeyData.
			window.GetType().GetMethod("MemberListViewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, new KeyEventArgs(Keys.C | Keys.Control) });

			// One login per line. RemoveEmptyEntries drops the empty piece after a trailing line
			// break. The logins are sorted because the copy order is not checked.
			Assert.Equal(new[] { "lisa.meier@example.org", "t.mueller@example.org" }, Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).OrderBy(login => login));
		}

		[Fact]
		public void LoginsFromTheClipboardJoin()
		{
			ShowClassesOrGroups window = Open("class5a@example.org");
			Assert.Equal("Insert logins from the clipboard", AdminClientTests.Get<ToolStripMenuItem>(window, "InsertLoginNamesFromClipboardToolStripMenuItem").Text);
			// The clipboard holds one login per line, with a trailing line break.
			Clipboard.SetText("p.weber@example.org" + Environment.NewLine + "s.schmidt@example.org" + Environment.NewLine);

			AdminClientTests.Click(window, "InsertLoginNamesFromClipboardToolStripMenuItemClick");

			Assert.NotNull(MemberRights("p.weber@example.org", "class5a@example.org"));
			Assert.NotNull(MemberRights("s.schmidt@example.org", "class5a@example.org"));
			Assert.Contains("p.weber@example.org", Shown(window));
			Assert.Contains("s.schmidt@example.org", Shown(window));
		}

		[Fact]
		public void MemberListIsStoredAsText()
		{
			ShowClassesOrGroups window = Open("class5a@example.org");
			string file = Path.Combine(server.Folder, "class5a.txt");
			// The save dialog's file name is the editable combo box (DropDown style). It gets the
			// full path and Save is clicked.
			answer = form =>
			{
				form.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
				form.Controls.OfType<Button>().First(button => button.Text == "Save").PerformClick();
			};

			AdminClientTests.Click(window, "StoreMemberlistToolStripMenuItemClick");

			// In the stored file, the second line names the group with its login in brackets. From
			// the fifth line on, each member follows as "full name (login)" in the order of
			// GroupUserList.
			string[] lines = File.ReadAllLines(file);
			Assert.Equal("Class 5a (class5a@example.org)", lines[1]);
			Assert.Equal(window.GroupUserList.Cast<WebweaverUser>().Select(user => user.FullName + " (" + user.Login + ")"), lines.Skip(4));
		}

		[Fact]
		public void SecondClickOnAColumnReversesTheOrder()
		{
			ShowClassesOrGroups window = Open("class5a@example.org");
			ListView list = AdminClientTests.Get<ListView>(window, "MemberListView");

			// Column 1 is the login column. The first click sorts ascending by the current
			// culture, and a second click on the same column reverses the order.
			window.ListViewColumnClicked(list, new ColumnClickEventArgs(1));
			List<string> first = Shown(window);
			window.ListViewColumnClicked(list, new ColumnClickEventArgs(1));

			Assert.Equal(first.OrderBy(login => login, StringComparer.CurrentCulture), first);
			Assert.Equal(first.AsEnumerable().Reverse(), Shown(window));
		}
	}

	/// <summary>The file formats of ImportExport the import and export jobs rest on.</summary>
	public class ImportExportTests
	{
		/// <summary>
		/// The path has no extension. Each test adds its own, or none, and xUnit's new instance per
		/// test gives each test its own name.
		/// </summary>
		private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		[Fact]
		public void OdsFileKeepsRowsAndCells()
		{
			// The ampersand checks that cell text survives the file's XML escaping.
			List<List<string>> rows = new List<List<string>> { new List<string> { "Anna", "Admin", "admin@example.org" }, new List<string> { "Lisa", "Meier & Co", "lisa.meier@example.org" } };

			Assert.True(ODFImportExport.WriteUserListToODFFile(file + ".ods", rows));
			WebWeaverUserListTable table = ODFImportExport.GetUserListFromODFFile(file + ".ods");
			File.Delete(file + ".ods");

			Assert.Equal(rows, table.rows);
		}

		[Fact]
		public void CsvFieldsLoseTheirQuotesOnlyWhenWhollyQuoted()
		{
			// A field that is wholly quoted loses its quotes: "Meier" becomes Meier. A quote that
			// only covers part of the field stays: "Max" M is kept as it is. The trailing
			// semicolon gives an empty third field.
			File.WriteAllLines(file, new[] { "\"Meier\";Lisa;5a", "Schulz;\"Max\" M;" });

			List<List<string>> rows = CSVImport.ReadCSVFile(file, ';');
			File.Delete(file);

			Assert.Equal(new[] { "Meier", "Lisa", "5a" }, rows[0]);
			Assert.Equal(new[] { "Schulz", "\"Max\" M", "" }, rows[1]);
			// The file is deleted by now, so reading it again gives null instead of rows.
			Assert.Null(CSVImport.ReadCSVFile(file, ';'));
		}
	}

	/// <summary>The school-file synchronisation on a server of its own: the school files add, move and drop pupils.</summary>
	public partial class SchoolFileSyncTests : IClassFixture<LoggedInServer>
	{
		private readonly LoggedInServer server;

		/// <summary>
		/// There is no Dispose. Each test disposes the module window itself and clears AdminForm.
		/// </summary>
		public SchoolFileSyncTests(LoggedInServer server)
		{
			this.server = server;
		}

		/// <summary>
		/// Tom's uid is first name, last name and birthday joined with dots, with the date's dots
		/// turned into underscores: 01.02.2014 becomes Tom.Neu.01_02_2014. A pupil missing from the
		/// file is deleted, and a changed class moves the pupil out of the old class into the new
		/// one.
		/// </summary>
		[Fact]
		public void SyncAddsMovesAndDeletesThePupilsOfTheSchoolFiles()
		{
			string teachers = Path.Combine(server.Folder, "teachers.csv"), pupils = Path.Combine(server.Folder, "pupils.csv");
			File.WriteAllLines(teachers, new[] { "Name;Vorname;Name_Komplett", "Müller;Thomas;Müller, Thomas" });
			// Lisa (synchronised before) moves from 5a into 6a, Tom is new, Max is no longer in the file
			File.WriteAllLines(pupils, new[] { "Name;Vorname;Klasse;Geburtsdatum;Klassenlehrer", "Meier;Lisa;6a;14.03.2014;Müller, Thomas", "Neu;Tom;6a;01.02.2014;Müller, Thomas" });
			MainForm form = AdminClientTests.OpenAdministration();
			LusdSynchronizeSelection sync = new LusdSynchronizeSelection();
			AdminClientTests.Get<TextBox>(sync, "TeacherFilePathTextBox").Text = teachers;
			AdminClientTests.Get<TextBox>(sync, "PupilsFilePathTextBox").Text = pupils;
			// The title of the question asked before everyone missing from the files is deleted.
			// Only this question is answered Yes.
			string deleteQuestion = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.DeleteAllPersonsQuestion.Title");

			// the lists of new, changed and deleted persons taken as offered, the deletion confirmed,
			// the password list not saved; the progress forms end by themselves
			using (new DialogAnswerer(dialog =>
			{
				// Find with searchAllChildren true also finds an OKButton nested in panels. A
				// dialog with such a button is confirmed through it. Any other dialog gets its
				// DialogResult set directly.
				Control[] ok = dialog.Controls.Find("OKButton", true);
				if (ok.Length > 0)
				{
					((Button)ok[0]).PerformClick();
				}
				else if (!(dialog is SynchronizeInformationProgress || dialog is SynchronizeProgress))
				{
					dialog.DialogResult = dialog.Text == deleteQuestion ? DialogResult.Yes : DialogResult.OK;
				}
			}))
			{
				AdminClientTests.Click(sync, "OKButtonClick");
			}
			// There is no Dispose in this class, so the module window is released here, and the
			// next OpenAdministration starts fresh.
			form.Dispose();
			Plugin.PluginClass.AdminForm = null;

			Assert.Equal("Tom.Neu.01_02_2014", AdminClientTests.ServerUser("tom.neu@example.org")["uid"]);
			Assert.Null(AdminClientTests.ServerUser("max.schulz@example.org"));
			List<string> lisaIn = ((ArrayList)AdminClientTests.ServerUser("lisa.meier@example.org")["member"]).Cast<Hashtable>().Select(group => (string)group["login"]).ToList();
			Assert.Contains("6a@example.org", lisaIn);
			Assert.DoesNotContain("class5a@example.org", lisaIn);
		}

		/// <summary>
		/// Runs twice: with false only the session id is broken; with true the service URL is also
		/// moved away from the server.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SyncWhoseRequestsFailStopsWithoutTheSuccessMessage(bool serverGone)
		{
			string teachers = Path.Combine(server.Folder, "teachers.csv"), pupils = Path.Combine(server.Folder, "pupils.csv");
			File.WriteAllLines(teachers, new[] { "Name;Vorname;Name_Komplett", "Müller;Thomas;Müller, Thomas" });
			File.WriteAllLines(pupils, new[] { "Name;Vorname;Klasse;Geburtsdatum;Klassenlehrer", "Neu;Ina;7b;05.06.2014;Müller, Thomas" });
			MainForm form = AdminClientTests.OpenAdministration();
			LusdSynchronizeSelection sync = new LusdSynchronizeSelection();
			AdminClientTests.Get<TextBox>(sync, "TeacherFilePathTextBox").Text = teachers;
			AdminClientTests.Get<TextBox>(sync, "PupilsFilePathTextBox").Text = pupils;
			string deleteQuestion = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.DeleteAllPersonsQuestion.Title");
			string success = WebweaverResources.GetString("Admin.LusdSynchronizeSelection.Success.Text"), url = WebServiceCaller.WebServiceURL, session = ConfigurationClass.WebweaverConfiguration.sessionId;
			bool successShown = false;

			// answered as above, but when the sync starts the session has run out or the server is gone
			using (new DialogAnswerer(dialog =>
			{
				// A dialog counts as the success message when one of its private string fields
				// holds the success text. The |= keeps it true once seen.
				successShown |= dialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Any(field => field.GetValue(dialog) as string == success);
				Control[] ok = dialog.Controls.Find("OKButton", true);
				if (ok.Length > 0)
				{
					((Button)ok[0]).PerformClick();
				}
				else if (dialog.Text == deleteQuestion)
				{
					// The session is broken when the delete question comes up, so the files have
					// been read and compared before the requests start to fail.
					ConfigurationClass.WebweaverConfiguration.sessionId = "expired";
					WebServiceCaller.WebServiceURL = serverGone ? "http://127.0.0.1:1/soap.php" : url;
					dialog.DialogResult = DialogResult.Yes;
				}
				else if (!(dialog is SynchronizeInformationProgress || dialog is SynchronizeProgress))
				{
					dialog.DialogResult = DialogResult.OK;
				}
			}))
			{
				AdminClientTests.Click(sync, "OKButtonClick");
			}
			// URL and session are static. They are put back before anything else so the later
			// tests of this class reach the server again.
			WebServiceCaller.WebServiceURL = url;
			ConfigurationClass.WebweaverConfiguration.sessionId = session;
			form.Dispose();
			Plugin.PluginClass.AdminForm = null;

			Assert.False(successShown);
		}

		/// <summary>
		/// Nobody is deleted because every row of both lists in the delete dialog is unticked. When
		/// the dialog offering the password file comes up, the session is broken. The job must
		/// still finish with OK, raise no exception and leave the new pupil created, with the uid
		/// traced as above.
		/// </summary>
		[Fact]
		public void EmptyClassCheckWhoseMemberListFailsEndsAfterItsMessage()
		{
			string teachers = Path.Combine(server.Folder, "teachers.csv"), pupils = Path.Combine(server.Folder, "pupils.csv");
			File.WriteAllLines(teachers, new[] { "Name;Vorname;Name_Komplett", "Müller;Thomas;Müller, Thomas" });
			File.WriteAllLines(pupils, new[] { "Name;Vorname;Klasse;Geburtsdatum;Klassenlehrer", "Neu;Ida;8c;03.04.2014;Müller, Thomas" });
			MainForm form = AdminClientTests.OpenAdministration();
			LusdSynchronizeSelection sync = new LusdSynchronizeSelection();
			AdminClientTests.Get<TextBox>(sync, "TeacherFilePathTextBox").Text = teachers;
			AdminClientTests.Get<TextBox>(sync, "PupilsFilePathTextBox").Text = pupils;
			string passwordFile = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SavePasswordFile.Text"), session = ConfigurationClass.WebweaverConfiguration.sessionId;
			Exception error = null;

			// nobody deleted; when the password file is offered (the sync is done) the session has run out
			using (new DialogAnswerer(dialog =>
			{
				if (dialog is ShowDeleteElementsDialog)
				{
					dialog.Controls.Find("PupilListView", true).Concat(dialog.Controls.Find("TeacherListView", true)).Cast<ListView>().SelectMany(list => list.Items.Cast<ListViewItem>()).ToList().ForEach(item => item.Checked = false);
				}
				if (dialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Any(field => field.GetValue(dialog) as string == passwordFile))
				{
					ConfigurationClass.WebweaverConfiguration.sessionId = "expired";
				}
				Control[] ok = dialog.Controls.Find("OKButton", true);
				if (ok.Length > 0)
				{
					((Button)ok[0]).PerformClick();
				}
				else if (!(dialog is SynchronizeInformationProgress || dialog is SynchronizeProgress))
				{
					dialog.DialogResult = DialogResult.OK;
				}
			}))
			{
				// Record.Exception catches what the click throws, so the session can be restored
				// before the assertions run.
				error = Record.Exception(() => AdminClientTests.Click(sync, "OKButtonClick"));
			}
			ConfigurationClass.WebweaverConfiguration.sessionId = session;
			form.Dispose();
			Plugin.PluginClass.AdminForm = null;

			Assert.Null(error);
			Assert.Equal(DialogResult.OK, sync.DialogResult);
			Assert.Equal("Ida.Neu.03_04_2014", AdminClientTests.ServerUser("ida.neu@example.org")["uid"]);
		}

		/// <summary>
		/// The extra member file only assigns a teacher to a class. Every dialog is answered OK.
		/// Once the list of additional members has come up the session is broken, and the job must
		/// end without an exception and without the success message.
		/// </summary>
		[Fact]
		public void ExtraMemberFileWhoseClassMemberListFailsStopsWithoutTheSuccessMessage()
		{
			string extra = Path.Combine(server.Folder, "extra.csv");
			File.WriteAllLines(extra, new[] { "Name_Komplett;Klasse", "Müller, Thomas;5a" });
			MainForm form = AdminClientTests.OpenAdministration();
			LusdSynchronizeSelection sync = new LusdSynchronizeSelection();
			AdminClientTests.Get<TextBox>(sync, "AdditionalMemberFilePathTextBox").Text = extra;
			string success = WebweaverResources.GetString("Admin.LusdSynchronizeSelection.Success.Text"), session = ConfigurationClass.WebweaverConfiguration.sessionId;
			bool successShown = false;
			Exception error = null;

			// the entry's class is not found on the platform; after that list the session has run out
			using (new DialogAnswerer(dialog =>
			{
				successShown |= dialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Any(field => field.GetValue(dialog) as string == success);
				if (dialog is ShowAdditionalMember)
				{
					ConfigurationClass.WebweaverConfiguration.sessionId = "expired";
				}
				dialog.DialogResult = DialogResult.OK;
			}))
			{
				error = Record.Exception(() => AdminClientTests.Click(sync, "OKButtonClick"));
			}
			ConfigurationClass.WebweaverConfiguration.sessionId = session;
			// A LusdTeacher is built with false after the run, before the window is disposed.
			new LusdTeacher(false);
			form.Dispose();
			Plugin.PluginClass.AdminForm = null;

			Assert.Null(error);
			Assert.False(successShown);
		}

		[Fact]
		public void PupilFileAsExcel2003GivesThePupilsWithTheirBirthdays()
		{
			string teachers = Path.Combine(server.Folder, "teachers.csv"), pupils = Path.Combine(server.Folder, "pupils.xls");
			File.WriteAllLines(teachers, new[] { "Name;Vorname;Name_Komplett", "Müller;Thomas;Müller, Thomas" });
			// The workbook is written in the Excel 2003 format through NPOI's HSSF classes. The
			// date style gives Lisa's birthday cell the "dd.mm.yyyy" format, while Tom's birthday
			// is plain text.
			NPOI.HSSF.UserModel.HSSFWorkbook book = new NPOI.HSSF.UserModel.HSSFWorkbook();
			NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("Schüler");
			NPOI.SS.UserModel.ICellStyle dateStyle = book.CreateCellStyle();
			dateStyle.DataFormat = book.CreateDataFormat().GetFormat("dd.mm.yyyy");
			// Lisa's birthday as a date cell, Tom's as text
			object[][] rows = { new object[] { "Name", "Vorname", "Klasse", "Geburtsdatum", "Klassenlehrer" },
				new object[] { "Meier", "Lisa", "6a", new DateTime(2014, 3, 14), "Müller, Thomas" }, new object[] { "Neu", "Tom", "6a", "01.02.2014", "Müller, Thomas" } };
			for (int i = 0; i < rows.Length; i++)
			{
				NPOI.SS.UserModel.IRow row = sheet.CreateRow(i);
				for (int j = 0; j < 5; j++)
				{
					NPOI.SS.UserModel.ICell cell = row.CreateCell(j);
					// Only DateTime values get the date style. Every other cell is written as a
					// string.
					if (rows[i][j] is DateTime) { cell.SetCellValue((DateTime)rows[i][j]); cell.CellStyle = dateStyle; }
					else cell.SetCellValue((string)rows[i][j]);
				}
			}
			// File.Create overwrites a pupils file left from an earlier run.
			using (FileStream stream = File.Create(pupils)) book.Write(stream);

			// a faulty row ends in a message box
			using (new DialogAnswerer(dialog => dialog.Close()))
			{
				// Both readers must return true. A message box, which a faulty row would bring up,
				// is closed by the answerer.
				Assert.True(LusdTeacher.ReadTeacherItemsFromFile(teachers, true));
				Assert.True(LusdPupil.ReadPupilItemsFromFile(pupils, true));
			}

			// The date cell and the text cell give keys of the same form, day_month_year, so both
			// birthdays are read the same way.
			Assert.Equal(new[] { "Lisa.Meier.14_03_2014", "Tom.Neu.01_02_2014" }, LusdPupil.LusdPupilDictionary.Keys.OrderBy(key => key));
			Assert.Equal("6a", LusdPupil.LusdPupilDictionary["Lisa.Meier.14_03_2014"].LusdClass.ClassName);
		}
	}
}
