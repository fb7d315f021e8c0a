// Tests of Quickmessenger against the stand-in server, as the host starts it (InitPlugin after
// the login): the poll (contacts, waiting message, errors), sending to one contact (and the receive-only
// right), a file in parts to and from a session file, several receivers, finding members and adding
// contacts, the settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MideTec;
using Plugin;
using PriveTix;
using Quickmessenger;
using TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quickmessenger.Tests
{
	public class QuickmessengerTests : IDisposable
	{
		/// <summary>
		/// Login of the seeded contact; conversation tabs are looked up by this value in their
		/// tooltip, not by the display name.
		/// </summary>
		private const string Thomas = "t.mueller@example.org";
		/// <summary>
		/// The GUID keeps each test's home apart from earlier runs, and Dispose deletes the folder
		/// with everything in it.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "qmtest-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Started in the field initializer, so the server process already answers when the
		/// constructor body logs in against it.
		/// </summary>
		private readonly StandInServer server = new StandInServer();
		private readonly PluginClass plugin;
		private readonly Quickmessenger.MainForm dialog;
		/// <summary>
		/// Titles of the message boxes the timer closed, in the order they were seen; tests check
		/// their count and contents.
		/// </summary>
		private readonly List<string> messageBoxes = new List<string>();
		/// <summary>
		/// Logins the timer types into the add-contact dialog, one per tick, and only while no
		/// message box is open.
		/// </summary>
		private readonly Queue<string> loginsToAdd = new Queue<string>();
		/// <summary>
		/// A Windows Forms timer ticks on the UI thread, and only while that thread pumps messages,
		/// that is inside WaitFor or inside a modal loop such as a message box.
		/// </summary>
		private readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 200 };

		/// <summary>
		/// Order matters here: the home and the login must exist before InitPlugin runs, and the
		/// dialog field can only be read from the static once InitPlugin has set it.
		/// </summary>
		public QuickmessengerTests()
		{
			TestProgram.UseHome(folder);
			TestProgram.LogIn(server, "admin@example.org");

			// Message boxes are noted and closed; the add-contact dialog gets the next login.
			dialogs.Tick += delegate
			{
				// The visible forms are copied into a list first, because closing one changes
				// Application.OpenForms while it is being walked.
				List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
				foreach (Form form in open)
				{
					// Message boxes are recognised by their type name, and the form's Text is the
					// box title that tests compare.
					if (form.GetType().Name.Contains("MessageBox"))
					{
						messageBoxes.Add(form.Text);
						form.Close();
					}
					else if (form is AddNewMember && loginsToAdd.Count > 0 && !open.Any(f => f.GetType().Name.Contains("MessageBox")))
					{
						// The next login is typed only when no message box is open, so the refusal
						// of the previous login has been closed and counted before it.
						Private<TextBox>(form, "MemberNameTextBox").Text = loginsToAdd.Dequeue();
						// Clicked after this tick, so that its message box does not block the timer.
						form.BeginInvoke(new MethodInvoker(Private<Button>(form, "OKButton").PerformClick));
					}
				}
			};
			// The timer starts before InitPlugin, so dialogs raised during initialisation are
			// answered too.
			dialogs.Start();
			// This static and PluginInitDone outlive a test instance in the same process, so both
			// are cleared before InitPlugin, whose window is then read back from
			// QuickMessengerDialog.
			PluginClass.QuickMessengerDialog = null;
			PluginClass.PluginInitDone = false;
			plugin = new PluginClass();
			plugin.InitPlugin();
			dialog = PluginClass.QuickMessengerDialog;
		}

		public void Dispose()
		{
			dialogs.Stop();
			// No poll may be running when the window goes.
			dialog.CommThread.GUITimer.Change(-1, 0);
			// A condition that is never true turns WaitFor into a one-second pause (10 × 100 ms)
			// that keeps pumping messages, so a poll already under way can end.
			WaitFor(() => false, 10);
			// The flag is set only around LogoffPlugin and cleared right after, because it is
			// static and would otherwise reach the next test.
			WebweaverConfigurationClass.WebWeaverDesktopClosing = true;
			plugin.LogoffPlugin();
			WebweaverConfigurationClass.WebWeaverDesktopClosing = false;
			server.Dispose();
			// This runs after the server's Dispose has stopped its process, and it removes the
			// home with its settings and session files.
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Reads a private instance field by reflection. For an unknown name GetField returns null,
		/// and the GetValue call then throws, which fails the test.
		/// </summary>
		private static T Private<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// Checks the condition up to tenths times, 100 ms apart, and pumps the message loop before
		/// each check so that timers, BeginInvoke calls and UI updates run. The default of 150
		/// gives about 15 s. It returns false instead of throwing, so callers either wrap it in
		/// Assert.True or use it as a pause.
		/// </summary>
		private static bool WaitFor(Func<bool> condition, int tenths = 150)
		{
			for (int i = 0; i < tenths; i++)
			{
				Application.DoEvents();
				if (condition())
				{
					return true;
				}
				Thread.Sleep(100);
			}
			return false;
		}

		/// <summary>
		/// The server keeps its state in this XML file, and tests check it by matching substrings
		/// of its elements.
		/// </summary>
		private string ServerState()
		{
			return File.ReadAllText(Path.Combine(server.DataFolder, "state.xml"));
		}

		/// <summary>
		/// Finds a tab by the login in its tooltip and reads the text box taken as its first
		/// control. It returns an empty string while no tab exists, so WaitFor conditions can call
		/// Contains on it.
		/// </summary>
		private string Conversation(string login)
		{
			TabPage page = dialog.GetRecievedMessagesTabControl().TabPages.Cast<TabPage>().FirstOrDefault(t => t.ToolTipText == login);
			return page == null ? string.Empty : ((RichTextBox)page.Controls[0]).Text;
		}

		/// <summary>
		/// Matches a contact by the text of its list item, the display name, not by its login.
		/// </summary>
		private bool Contact(string name)
		{
			return dialog.MemberListView.Items.Cast<ListViewItem>().Any(i => i.Text == name);
		}

		[Fact]
		public void Poll_ShowsTheContactsAndOpensTheWindowWithTheWaitingMessage()
		{
			// The poll that InitPlugin started has to bring the waiting message into that
			// contact's tab within the default wait.
			Assert.True(WaitFor(() => Conversation(Thomas).Contains("Hello Anna, see you at the meeting.")));

			Assert.Contains("Hello Anna", dialog.RecievedMessagesTextBox.Text);
			Assert.True(Contact("Thomas Müller") && Contact("Lisa Meier"));
			Assert.True(dialog.Visible);
			Assert.True(plugin.PluginStatus);
			// The text keeps the colour of received messages, also in the tab shown only now.
			TabPage page = dialog.GetRecievedMessagesTabControl().TabPages.Cast<TabPage>().Single(t => t.ToolTipText == Thomas);
			dialog.GetRecievedMessagesTabControl().SelectedTab = page;
			foreach (RichTextBox box in new[] { dialog.RecievedMessagesTextBox, (RichTextBox)page.Controls[0] })
			{
				// Selects the first five characters of the greeting. SelectionColor then reports
				// the colour of that range, compared as ARGB integers.
				box.Select(box.Text.IndexOf("Hello Anna"), 5);
				Assert.Equal(WebweaverConfigurationClass.recieveMessageColor, box.SelectionColor.ToArgb());
			}
		}

		[Fact]
		public void Relogin_AMessageSentWhileLoggedOffOpensTheWindowAgain()
		{
			Assert.True(WaitFor(() => dialog.Visible && Conversation(Thomas).Contains("Hello Anna")));
			// The host's logoff: the running module is stopped, then logged off.
			plugin.StopPlugin();
			plugin.LogoffPlugin();
			ConfigurationClass.SingleServerAuthentification.Logout();
			// The logoff must have hidden the window.
			Assert.False(dialog.Visible);

			// The contact logs in and writes to the admin while the admin is logged off; then the
			// admin logs in again.
			TestProgram.LogIn(server, Thomas);
			new SendMessageThread("admin@example.org", "Are you back?", null, dialog.MainProgressBar).StartSendThread();
			ConfigurationClass.SingleServerAuthentification.Logout();
			TestProgram.LogIn(server, "admin@example.org");
			// InitPlugin after the new login restarts the poll, and that poll has to pick up the
			// message sent in between.
			plugin.InitPlugin();

			Assert.True(WaitFor(() => Conversation(Thomas).Contains("Are you back?")));
			Assert.True(dialog.Visible && plugin.PluginStatus);
		}

		[Fact]
		public void ServerGoneBeforeTheContactsLoaded_TheProgramStaysAndThePollGoesOnWhenItIsBack()
		{
			Assert.True(WaitFor(() => Conversation(Thomas).Contains("Hello Anna")));
			// A due time of -1 stops the old poll thread's timer, so it cannot run beside the new
			// thread.
			dialog.CommThread.GUITimer.Change(-1, 0);
			server.Dispose();
			// A new poll thread loads the contacts (and pictures) anew: its first poll finds no server.
			dialog.CommThread = new QuickMessengerThread();
			// Five seconds of pumping while no server runs, so the new thread's first poll fails.
			WaitFor(() => false, 50);

			using (StandInServer again = new StandInServer())
			{
				TestProgram.LogIn(again, "admin@example.org");
				// The new server is seeded with the same waiting message, so two lines with the
				// greeting show that the poll went on after its failure.
				Assert.True(WaitFor(() => Conversation(Thomas).Split('\n').Count(l => l.Contains("Hello Anna")) == 2));
			}
		}

		[Fact]
		public void ServerRestarted_TheLostSessionIsShownOnceUntilThePollGoesThroughAgain()
		{
			Assert.True(WaitFor(() => Conversation(Thomas).Contains("Hello Anna")));
			server.Dispose();
			using (StandInServer again = new StandInServer())
			{
				// The server started anew (here at another port) knows the session no more: every poll gets ERROR.
				WebServiceCaller.WebServiceURL = "http://" + again.Address + "/soap.php";
				// Twenty-five seconds of pumping in which many polls fail, yet only one box may
				// appear.
				WaitFor(() => false, 250);
				Assert.Equal(new[] { "Connection error" }, messageBoxes);

				TestProgram.LogIn(again, "admin@example.org");
				Assert.True(WaitFor(() => Conversation(Thomas).Split('\n').Count(l => l.Contains("Hello Anna")) == 2));
			}
			using (StandInServer third = new StandInServer())
			{
				WebServiceCaller.WebServiceURL = "http://" + third.Address + "/soap.php";
				// A third server loses the session once more; a second box shows that the
				// successful poll in between reset the once-only notice.
				Assert.True(WaitFor(() => messageBoxes.Count == 2));
			}
		}

		[Fact]
		public void SendButton_SendsToTheSelectedConversationUnlessTheRightOnlyReceives()
		{
			Assert.True(WaitFor(() => Contact("Thomas Müller")));
			dialog.Show();
			dialog.OpenConversationTab(Thomas, "Thomas Müller", true);
			dialog.WriteMessageTextBox.Text = "Yes, thanks Thomas!";

			// The right without "_write" only receives: the click must raise the refusal box and
			// send nothing.
			PluginClass.messengerRight = "messenger";
			dialog.SendButton.PerformClick();
			Assert.True(WaitFor(() => messageBoxes.Contains("Sending not possible")));

			// With the write right the text appears in the tab and in the server state, and the
			// input box is cleared.
			PluginClass.messengerRight = "messenger_write";
			dialog.SendButton.PerformClick();
			Assert.True(WaitFor(() => Conversation(Thomas).Contains("Yes, thanks Thomas!")));
			Assert.Contains("<Text>Yes, thanks Thomas!</Text>", ServerState());
			Assert.Equal(string.Empty, dialog.WriteMessageTextBox.Text);
		}

		[Fact]
		public void File_IsSentInPartsAndTheReceivedOneIsSaved()
		{
			string file = Path.Combine(folder, "notes.bin");
			// 2500 bytes in a repeating pattern; with a part size of 1000 the file goes up in
			// three parts of 1000, 1000 and 500 bytes.
			byte[] content = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
			File.WriteAllBytes(file, content);
			// The part size is static, so the finally block sets it back to 1048576 bytes for the
			// tests that follow.
			MainFileEntry.upAndDownloadPartSize = 1000;
			try
			{
				// To oneself, so that the poll hands the file back.
				new SendMessageThread("admin@example.org", "notes", file, dialog.MainProgressBar).StartSendThread();
				Assert.True(WaitFor(() => dialog.DownloadFilesBox.Items.Count == 1));

				QuickMessage received = (QuickMessage)dialog.DownloadFilesBox.Items[0];
				Assert.Equal("notes.bin", received.MessageFile);
				// Writes the session file to a new path, and the byte comparison shows that the
				// parts were joined in order.
				Assert.True(Quickmessenger.MainForm.DownloadSessionFile(received.MessageFileID, Path.Combine(folder, "saved.bin")));
				Assert.Equal(content, File.ReadAllBytes(Path.Combine(folder, "saved.bin")));
			}
			finally
			{
				MainFileEntry.upAndDownloadPartSize = 1048576;
			}
		}

		[Fact]
		public void SendToUnknownLogin_IsTriedThreeTimesAndReported()
		{
			// The seed data holds no such login.
			new SendMessageThread("nobody@example.org", "hello", null, dialog.MainProgressBar).StartSendThread();

			// One box per attempt, three in all, each with the same title, and the text never
			// reaches the server state.
			Assert.True(WaitFor(() => messageBoxes.Count == 3));
			Assert.All(messageBoxes, title => Assert.Equal("Connection error", title));
			Assert.DoesNotContain("<Text>hello</Text>", ServerState());
		}

		/// <summary>
		/// Opens the find dialog, picks the school entry and turns off the online filter, so
		/// members are listed whether they are online or not.
		/// </summary>
		private FindOtherMembers FindMembersOfTheSchool()
		{
			dialog.FindMembersContextMenuItem.PerformClick();
			FindOtherMembers find = dialog.FindMembersForm;
			ComboBox institutions = Private<ComboBox>(find, "LoginComboBox");
			institutions.SelectedItem = institutions.Items.OfType<MemberOfInstitutionEntry>().Single(i => i.Login == "school@example.org");
			Private<CheckBox>(find, "ShowOnlyOnlineCheckBox").Checked = false;
			return find;
		}

		private static void Select(FindOtherMembers find, params string[] logins)
		{
			ListBox members = Private<ListBox>(find, "MemberListBox");
			foreach (string login in logins)
			{
				// Each login is selected by its index in the list. A login that is not listed
				// gives index -1, and SetSelected then throws.
				members.SetSelected(members.Items.Cast<QuickMessengerUser>().ToList().FindIndex(u => u.Login == login), true);
			}
		}

		[Fact]
		public void FindMembers_ListsTheSchoolAndAddsAMemberAsContact()
		{
			Assert.True(WaitFor(() => Contact("Thomas Müller")));
			FindOtherMembers find = FindMembersOfTheSchool();
			// With the online filter off the school has seven members.
			Assert.Equal(7, Private<ListBox>(find, "MemberListBox").Items.Count);

			Select(find, "s.schmidt@example.org");
			Private<Button>(find, "AddToMessengerMemberListButton").PerformClick();

			Assert.True(Contact("Sabine Schmidt"));
			// Adding a contact also writes its login into the server state.
			Assert.Contains("<string>s.schmidt@example.org</string>", ServerState());
		}

		[Fact]
		public void FindMembers_SendsOneTextToSeveralMembers()
		{
			FindOtherMembers find = FindMembersOfTheSchool();
			Select(find, "s.schmidt@example.org", "max.schulz@example.org");
			List<QuickMessengerUser> receivers = Private<ListBox>(find, "MemberListBox").SelectedItems.Cast<QuickMessengerUser>().ToList();

			// The checks that follow run without WaitFor, so the sending and its confirmation box
			// must be over when StartSendThread returns.
			new SendMessageSeveralMembersThread(receivers, "Meeting at 3 pm").StartSendThread();

			Assert.Contains("Message sent", messageBoxes);
			string state = ServerState();
			Assert.Contains("<To>s.schmidt@example.org</To>", state);
			Assert.Contains("<To>max.schulz@example.org</To>", state);
		}

		[Fact]
		public void FindMembers_ListsAnInstitutionOnceOpensWithoutOneAndOffersSendAgainAfterTheFilter()
		{
			Assert.True(WaitFor(() => Contact("Thomas Müller")));
			// Adds members_write to the school's member rights in the current configuration only;
			// the next test's constructor builds a new one.
			ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList.Single(i => i.Login == "school@example.org").MemberRights.Add("members_write");
			FindOtherMembers find = FindMembersOfTheSchool();
			Assert.Single(Private<ComboBox>(find, "LoginComboBox").Items.OfType<MemberOfInstitutionEntry>(), i => i.Login == "school@example.org");

			Select(find, "s.schmidt@example.org");
			Private<TextBox>(find, "MessageTextBox").Text = "Meeting at 3 pm";
			// Switching the filter on and off again reloads the list, which drops the selection;
			// selecting again must enable sending while the typed text stays.
			Private<CheckBox>(find, "ShowOnlyOnlineCheckBox").Checked = true;
			Private<CheckBox>(find, "ShowOnlyOnlineCheckBox").Checked = false;
			Select(find, "s.schmidt@example.org");
			Assert.True(Private<Button>(find, "SendMessageButton").Enabled);

			// No institution grants the base right "members": the dialog offers the own entry only.
			foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
			{
				// Removes every base right that starts with "members", so members_write goes as
				// well.
				institution.BaseRights.RemoveAll(r => r.StartsWith("members"));
			}
			dialog.FindMembersContextMenuItem.PerformClick();
			Assert.Equal(2, Private<ComboBox>(dialog.FindMembersForm, "LoginComboBox").Items.Count);
		}

		[Fact]
		public void FileThatIsNotUploaded_IsNotShownAsSent()
		{
			Assert.True(WaitFor(() => Contact("Thomas Müller")));
			dialog.Show();
			dialog.OpenConversationTab(Thomas, "Thomas Müller", true);

			// No file of this name exists in the home, so the upload cannot happen; the text must
			// still show, the file name must not.
			new SendMessageThread(Thomas, "agenda", Path.Combine(folder, "gone.pdf"), dialog.MainProgressBar).StartSendThread();

			Assert.True(WaitFor(() => Conversation(Thomas).Contains("agenda")));
			Assert.DoesNotContain("gone.pdf", Conversation(Thomas) + dialog.RecievedMessagesTextBox.Text);
		}

		[Fact]
		public void AddContactDialog_AddsAnEmailLoginAndRefusesOtherText()
		{
			Assert.True(WaitFor(() => Contact("Thomas Müller")));
			// The first entry is no e-mail address and must be refused with a box; the second is a
			// seeded login.
			loginsToAdd.Enqueue("paul");
			loginsToAdd.Enqueue("p.weber@example.org");

			// One dialog: it stays open after the refused text for the second login.
			dialog.AddMemberContextMenuItem.PerformClick();

			Assert.Contains("Wrong login", messageBoxes);
			Assert.True(Contact("Paul Weber"));
			// The new contact also has to be in the session's user list, not only in the window.
			Assert.True(PluginClass.SessionInformation.MessengerUserList.Any(u => u.Login == "p.weber@example.org"));
		}

		[Fact]
		public void Settings_AreSavedAndReadBack()
		{
			// ShowPluginSettings fills the panel it is given. The check box is found by its
			// English text, which UseHome loads.
			Panel panel = new Panel();
			plugin.ShowPluginSettings(ref panel);
			CheckBox closeAfterSending = panel.Controls.OfType<Panel>().Single().Controls.OfType<CheckBox>().Single(c => c.Text == "Close the window after sending");
			closeAfterSending.Checked = false;
			plugin.SavePluginSettings();
			// The flag is set to the other value, so that reading the settings back proves the
			// value comes from the file.
			PluginClass.closeWindowAfterSending = true;

			plugin.ReadPluginSettings();

			Assert.False(PluginClass.closeWindowAfterSending);
			// The settings file is written into the home folder.
			Assert.Contains("<CloseWindowAfterSending>false</CloseWindowAfterSending>", File.ReadAllText(Path.Combine(folder, "quickmessenger_module.xml")));
		}
	}
}
