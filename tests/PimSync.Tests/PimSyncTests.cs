// Tests of PimSync: the sync of calendar and tasks with iCal files (Thunderbird) against the
// stand-in server, the automatic sync at login, the change check dialog, the summary, the module
// settings, and the rules the sync rests on (sync modes by history and rights, database generation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MideTec;
using Plugin;
using PriveTix;
using TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PimSync.Tests
{
	public partial class PimSyncTests : IDisposable
	{
		/// <summary>
		/// The same login serves as the server login, the configured user and part of the per-login
		/// database file name.
		/// </summary>
		private const string Login = "admin@example.org";

		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own empty folder,
		/// which Dispose removes.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "pimtest-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The configuration is static and outlives each test. This is why the constructor resets
		/// the fields the tests change.
		/// </summary>
		private ConfigurationClass Configuration => ConfigurationClass.WebweaverConfiguration;

		/// <summary>
		/// Every static that the plugin keeps between logins is reset here, because the statics
		/// survive from one test to the next.
		/// </summary>
		public PimSyncTests()
		{
			TestProgram.UseHome(folder);
			Configuration.username = Login;
			Configuration.userNameInReality = "Anna Admin";
			Configuration.memberOfInstitutionsList = new MemberOfInstitutionEntry[0];
			// The default database path carries no login. Tests that need the per-login file call
			// XMLStore.SetPathToDataBaseFile.
			XMLStore.filePath = Path.Combine(folder, "pimsync_entries.xml");
			PluginClass.syncConfigurationList.Clear();
			PluginClass.tempSyncConfigurationList.Clear();
			PluginClass.automaticSyncAtLogin = false;
			PluginClass.controlSyncChangesCheckBoxState = false;
			PluginClass.initDoneForCurrentLogin = false;
		}

		public void Dispose()
		{
			// WriteDataBaseFile runs before the folder and all files in it are deleted
			// recursively.
			XMLStore.WriteDataBaseFile(false);
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Reads a private field of the object's runtime type, so tests can reach controls the
		/// forms do not expose. A wrong name makes GetField return null and the call throw a
		/// NullReferenceException; a wrong T throws an InvalidCastException.
		/// </summary>
		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private void LogIn(StandInServer server)
		{
			// The profile points at the StandInServer's address. It is written, then loaded, and
			// only then does the login run against it.
			ServerAuthentification.WriteProfile(Login, server.Address, Login, "secret", string.Empty);
			Configuration.GetUserProfile(Login);
			// HTTPS is switched off after the profile is loaded and before Login, so the login
			// uses a plain connection.
			Configuration.UseHTTPSConnection = false;
			ConfigurationClass.SingleServerAuthentification.Login();
			Assert.True(ConfigurationClass.SingleServerAuthentification.IsInSystem);
		}

		/// <summary>The plugin as the host starts it, with one Thunderbird sync saved as the settings dialog does.</summary>
		private PluginClass OpenPlugin(string objectType, string icsFile)
		{
			// The iCal file is created empty, so the first sync starts from a PIM without entries.
			File.WriteAllText(icsFile, string.Empty);
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();
			// The entry goes into the temporary list, and SaveSettings stores it. As the settings
			// test shows, ReadSettings later returns it in syncConfigurationList.
			PluginClass.tempSyncConfigurationList.Add(new SyncObject { Login = Login, ObjectType = objectType, PIMName = "Thunderbird", DestinationFolder = icsFile, Selected = true });
			PluginClass.SaveSettings();
			return plugin;
		}

		/// <summary>Opens the sync window from the module bar and presses "Start synchronisation".</summary>
		private static void Sync(PluginClass plugin)
		{
			// StartPlugin returns false when the login's database is held elsewhere. PerformClick
			// raises Click synchronously, so the sync has finished when the caller's assertions
			// run.
			Assert.True(plugin.StartPlugin());
			Field<Button>(PluginClass.mainForm, "StartSyncButton").PerformClick();
		}

		private static TasksEntry Task(string title, string creator)
		{
			// EntryId equals the title, so tasks can be found and sorted by their title. Both
			// stamps carry the given creator at 2026-01-01.
			TasksEntry task = new TasksEntry { Title = title, EntryId = title };
			task.CreatedData = new PimSyncData { Login = creator, Date = new DateTime(2026, 1, 1) };
			task.ModifiedData = new PimSyncData { Login = creator, Date = new DateTime(2026, 1, 1) };
			return task;
		}

		[Fact]
		public void CalendarSyncWritesBothWaysThroughTheICalFile()
		{
			using (StandInServer server = new StandInServer())
			{
				LogIn(server);
				string ics = Path.Combine(folder, "calendar.ics");
				PluginClass plugin = OpenPlugin("calendar", ics);

				// checked before: the user unchecks every change and synchronises, so nothing is written
				Field<CheckBox>(PluginClass.mainForm, "ControlSyncChangesCheckBox").Checked = true;
				// A Windows Forms timer ticks on the UI thread whenever messages are pumped. It
				// can therefore act on the check dialog while the synchronous sync waits for it:
				// every 100 ms it unchecks every item of each visible dialog and presses OK.
				System.Windows.Forms.Timer uncheck = new System.Windows.Forms.Timer { Interval = 100 };
				uncheck.Tick += (sender, e) =>
				{
					foreach (ControlSyncItems form in Application.OpenForms.OfType<ControlSyncItems>().Where(f => f.Visible).ToList())
					{
						form.PimItemsListView.Items.Cast<ListViewItem>().ToList().ForEach(i => i.Checked = false);
						Field<Button>(form, "OkButton").PerformClick();
					}
				};
				uncheck.Start();
				Sync(plugin);
				uncheck.Stop();
				// With every change unchecked, the server's appointment does not reach the file.
				Assert.DoesNotContain("Staff meeting", File.ReadAllText(ics));

				// Without the check, the next sync writes straight through, and the server
				// appointment appears as a SUMMARY line.
				Field<CheckBox>(PluginClass.mainForm, "ControlSyncChangesCheckBox").Checked = false;
				Sync(plugin);
				Assert.Contains("SUMMARY:Staff meeting", File.ReadAllText(ics));

				string day = DateTime.Today.AddDays(3).ToString("yyyyMMdd");
				// A new VEVENT is inserted before END:VCALENDAR. With no time zone, it runs from
				// 09:00 to 10:00 local time three days from today.
				File.WriteAllText(ics, File.ReadAllText(ics).Replace("END:VCALENDAR", "BEGIN:VEVENT\r\nUID:tb-1\r\nSUMMARY:Dentist\r\nDTSTART:" + day + "T090000\r\nDTEND:" + day + "T100000\r\nEND:VEVENT\r\nEND:VCALENDAR"));
				Sync(plugin);

				// The table is cleared so that GetCalendarDatesHashtable refills it from the
				// server and not from what the last sync left.
				PluginClass.mainForm.CalendarEntriesHashtable.Clear();
				Assert.True(PluginClass.mainForm.GetCalendarDatesHashtable(Login));
				Assert.Contains(PluginClass.mainForm.CalendarEntriesHashtable.Values.Cast<CalendarEntry>(), e => e.Title == "Dentist" && e.StartDate == DateTime.Today.AddDays(3).AddHours(9));
				// Two pairs are expected: the server's staff meeting and the dentist event from
				// the file.
				Assert.Equal(2, new XMLStore().ReadAllEntriesForObjectTypeAndLogin(SyncObjectType.CalendarEntry, Login).Count);
			}
		}

		[Fact]
		public void CalendarDeletesThatDoNotReachTheServerAreNotCounted()
		{
			using (StandInServer server = new StandInServer())
			{
				LogIn(server);
			}
			// the server is gone when the sync sends the delete
			PluginClass.mainForm = new MainSync();
			List<SingleSyncObject> deletes = new List<SingleSyncObject> { new SingleSyncObject(new CalendarEntry { EntryId = "1", Title = "Staff meeting" }) { ServerLogin = Login, ServerEntryId = "1" } };

			// The private delete method is called through reflection, and its boxed int result is
			// the number of deletes counted as done.
			object deleted = typeof(MainSync).GetMethod("DeleteWebWeaverCalendarEntries", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(PluginClass.mainForm, new object[] { deletes, Login });

			// The server is disposed, so no delete reaches it and none is counted.
			Assert.Equal(0, deleted);
		}

		[Fact]
		public void TaskSyncAddsAndChangesTasksOnTheServer()
		{
			using (StandInServer server = new StandInServer())
			{
				LogIn(server);
				string ics = Path.Combine(folder, "tasks.ics");
				PluginClass plugin = OpenPlugin("tasks", ics);

				Sync(plugin);
				string text = File.ReadAllText(ics);
				Assert.Contains("SUMMARY:Grade the tests", text);

				// in the PIM the task is renamed and done, and two are added: without time stamps, with LAST-MODIFIED only
				text = Regex.Replace(text, "LAST-MODIFIED:\\w+", "LAST-MODIFIED:" + DateTime.UtcNow.AddMinutes(1).ToString("yyyyMMdd'T'HHmmss'Z'"));
				text = text.Replace("SUMMARY:Grade the tests", "SUMMARY:Grade the tests of 5a").Replace("STATUS:NEEDS-ACTION", "STATUS:COMPLETED");
				// tb-2 has no time stamps at all. tb-3 has only a LAST-MODIFIED from 2025, older
				// than the last sync.
				File.WriteAllText(ics, text.Replace("END:VCALENDAR", "BEGIN:VTODO\r\nUID:tb-2\r\nSUMMARY:Order chalk\r\nEND:VTODO\r\nBEGIN:VTODO\r\nUID:tb-3\r\nSUMMARY:Buy paper\r\nLAST-MODIFIED:20251111T111111Z\r\nEND:VTODO\r\nEND:VCALENDAR"));
				Sync(plugin);

				// The local function clears the cached tasks, reloads them from the server and
				// orders them by EntryId, so repeated calls compare in the same order.
				List<TasksEntry> ServerTasks()
				{
					PluginClass.mainForm.TasksEntriesHashtable.Clear();
					Assert.True(PluginClass.mainForm.GetTasksHashtable(Login));
					return PluginClass.mainForm.TasksEntriesHashtable.Values.Cast<TasksEntry>().OrderBy(t => t.EntryId).ToList();
				}
				List<TasksEntry> tasks = ServerTasks();
				// Three server tasks are expected: the renamed one plus the two added in the file.
				Assert.Equal(3, tasks.Count);
				Assert.Contains(tasks, t => t.Title == "Grade the tests of 5a" && t.Completed == 1);
				Assert.Contains(tasks, t => t.Title == "Order chalk");

				// the task with LAST-MODIFIED only is edited in the file and reaches the server; the task
				// without time stamps is unchanged, and a further sync leaves both on the server
				File.WriteAllText(ics, File.ReadAllText(ics).Replace("Buy paper", "Buy paper A4").Replace("20251111T111111Z", DateTime.UtcNow.AddMinutes(1).ToString("yyyyMMdd'T'HHmmss'Z'")));
				Sync(plugin);
				tasks = ServerTasks();
				Assert.Contains(tasks, t => t.Title == "Buy paper A4");
				// The pause makes any needless rewrite in the next sync produce a different
				// modification date. The comparison of title plus date then shows that nothing was
				// written again.
				Thread.Sleep(3000);
				Sync(plugin);
				Assert.Equal(tasks.Select(t => t.Title + t.ModifiedData.Date), ServerTasks().Select(t => t.Title + t.ModifiedData.Date));
			}
		}

		[Fact]
		public void AutomaticSyncAtLoginRunsTheSelectedSyncs()
		{
			using (StandInServer server = new StandInServer())
			{
				LogIn(server);
				string ics = Path.Combine(folder, "calendar.ics");
				// LogoffPlugin ends the first session, and the module settings file read next is
				// expected to exist by then.
				OpenPlugin("calendar", ics).LogoffPlugin();
				string settings = Path.Combine(folder, "pimsync_module.xml");
				// The automatic sync is switched on by editing the saved settings, so the next
				// InitPlugin reads it as a user setting would be read.
				File.WriteAllText(settings, File.ReadAllText(settings).Replace("<AutomaticPerformSyncAtLogin>false", "<AutomaticPerformSyncAtLogin>true"));
				// the automatic sync asks to check the changes: they are confirmed
				System.Windows.Forms.Timer confirm = new System.Windows.Forms.Timer { Interval = 100 };
				confirm.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is ControlSyncItems && f.Visible).ToList())
					{
						Field<Button>(form, "OkButton").PerformClick();
					}
				};
				confirm.Start();

				// the next login
				new PluginClass().InitPlugin();
				// The automatic sync does not finish inside InitPlugin, so messages are pumped for
				// up to 30 seconds. The loop stops once the mode is off and the file holds the
				// appointment, or when time runs out; the assertions below then decide.
				DateTime end = DateTime.Now.AddSeconds(30);
				while ((PluginClass.mainForm.AutomaticSyncModusActive || !File.ReadAllText(ics).Contains("Staff meeting")) && DateTime.Now < end)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
				confirm.Stop();

				Assert.Contains("SUMMARY:Staff meeting", File.ReadAllText(ics));
				Assert.False(PluginClass.mainForm.AutomaticSyncModusActive);
			}
		}

		[Fact]
		public void CheckDialogHidesUnchangedEntriesAndSyncsCheckedChangesInThePickedMode()
		{
			PluginClass.mainForm = new MainSync();
			// The four tasks cover one with nothing to do and one for each direction, plus a
			// second server write that will be changed in the dialog.
			List<SingleSyncObject> items = new List<SingleSyncObject>
			{
				new SingleSyncObject(Task("Unchanged", Login)) { ActualSyncMode = SyncMode.NothingToDo },
				new SingleSyncObject(Task("To the server", Login)) { ActualSyncMode = SyncMode.WriteToServer },
				new SingleSyncObject(Task("To the PIM", Login)) { ActualSyncMode = SyncMode.WriteToPIM },
				new SingleSyncObject(Task("Wait for later", Login)) { ActualSyncMode = SyncMode.WriteToServer },
			};
			ControlSyncItems dialog = new ControlSyncItems("Thunderbird");
			dialog.SetForm(items, new SyncObject { Login = Login, Name = "Anna Admin", DestinationFolder = "tasks.ics" }, SyncObjectType.TaskEntry);

			// The NothingToDo task is left out of the list, and the other three keep the order
			// they were given in.
			Assert.Equal(new[] { "To the server", "To the PIM", "Wait for later" }, dialog.PimItemsListView.Items.Cast<ListViewItem>().Select(i => i.Text));
			// An unchecked row is not synced at all.
			dialog.PimItemsListView.Items[1].Checked = false;
			// The dialog is shown so that the rows and columns have real bounds for the point
			// arithmetic below.
			dialog.Show();
			// a click into the mode cell of "Wait for later" (last also in the sorted list) opens the editor
			// over the cell, where "No change" is picked
			EditListView list = dialog.PimItemsListView;
			// x lands 20 pixels inside the right edge of the third column, the mode column, and y
			// lands 2 pixels into the third row. With widths 200, 100 and 120, x = 400.
			Point cell = new Point(list.Columns[0].Width + list.Columns[1].Width + list.Columns[2].Width - 20, list.Items[2].Bounds.Y + 2);
			list.Items[2].Selected = true;
			// OnMouseDown and OnClick are protected, so they are invoked through reflection.
			// Invoking a virtual method this way runs the list's own override.
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X, cell.Y, 0) });
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
			// The editor is a child of the dialog and lies over the clicked cell, so the dialog's
			// child at that screen point is the combo box.
			Assert.Same(list.SyncModeComboBox, dialog.GetChildAtPoint(dialog.PointToClient(list.PointToScreen(cell))));
			// The mode is picked by its localised text, the same text the combo box lists.
			list.SyncModeComboBox.SelectedItem = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");
			Field<Button>(dialog, "OkButton").PerformClick();

			// After OK, only the checked rows whose mode is not "No change" are expected in the
			// list of tasks to sync.
			List<string> synced = PluginClass.mainForm.TasksEntriesList.Select(i => ((TasksEntry)i.SyncObject).Title).ToList();
			Assert.Contains("To the server", synced);
			Assert.DoesNotContain("To the PIM", synced);
			Assert.DoesNotContain("Wait for later", synced);
		}

		[Fact]
		public void AClickIntoTheLeftOfTheModeCellOpensTheEditorOverThatCell()
		{
			PluginClass.mainForm = new MainSync();
			ControlSyncItems dialog = new ControlSyncItems("Thunderbird");
			dialog.SetForm(new List<SingleSyncObject> { new SingleSyncObject(Task("To the server", Login)) { ActualSyncMode = SyncMode.WriteToServer } }, new SyncObject { Login = Login, Name = "Anna Admin", DestinationFolder = "tasks.ics" }, SyncObjectType.TaskEntry);
			dialog.Show();
			// the columns differ in width: 10 pixels into the mode cell
			EditListView list = dialog.PimItemsListView;
			// The click lands only 10 pixels into the third column, close to its left edge.
			Point cell = new Point(list.Columns[0].Width + list.Columns[1].Width + 10, list.Items[0].Bounds.Y + 2);
			list.Items[0].Selected = true;
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X, cell.Y, 0) });
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });

			Assert.Same(list.SyncModeComboBox, dialog.GetChildAtPoint(dialog.PointToClient(list.PointToScreen(cell))));
			// The editor's left edge is the cell's left edge in dialog coordinates. With the list
			// at 12 and column widths 200 and 100, the click is at 310 and the combo box starts at
			// 312.
			Assert.Equal(list.Left + list.Columns[0].Width + list.Columns[1].Width, list.SyncModeComboBox.Left);
			dialog.Close();
		}

		[Fact]
		public void TheSyncDatabaseOfTheLoginIsRefusedWhileAnotherProgramUsesIt()
		{
			string message = null;
			// Every 200 ms the timer closes any modal form with OK and records its caption as the
			// message shown to the user.
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
			answer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					message = form.Text;
					form.DialogResult = DialogResult.OK;
				}
			};
			// FileShare.None keeps any other open of the login's database failing for as long as
			// this stream stays open.
			using (new FileStream(Path.Combine(folder, "pimsync_entries_" + Login + ".xml"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
			{
				PluginClass plugin = new PluginClass();
				plugin.InitPlugin();
				answer.Start();
				// StartPlugin refuses to open the sync window while the file is held.
				Assert.False(plugin.StartPlugin());
				answer.Stop();
				plugin.LogoffPlugin();
			}
			// The dialog's caption must be the localised title for a database in use.
			Assert.Equal(WebweaverResources.GetString("PimSync.MainSyncForm.DatabaseIsUsedByAnotherProgram.Title"), message);

			// the next login holds its own database
			Configuration.username = "t.mueller@example.org";
			new PluginClass().InitPlugin();
			// After InitPlugin for the other login, dbLocked is expected to be true, and the
			// store's path names that login's file.
			Assert.True(PluginClass.dbLocked);
			Assert.Equal(Path.Combine(folder, "pimsync_entries_t.mueller@example.org.xml"), XMLStore.filePath);
		}

		[Fact]
		public void SummaryShowsTheLogOfTheSync()
		{
			SyncSummary summary = new SyncSummary();
			summary.SetForm("2 appointments unchanged.");

			string text = Field<TextBox>(summary, "MainTextBox").Text;
			Assert.StartsWith("Summary of the automatic synchronisation", text);
			Assert.Contains("2 appointments unchanged.", text);
		}

		[Fact]
		public void ThunderbirdSettingsAreSavedAndReadBackWithTheirRight()
		{
			// The user holds calendar_write, and it comes back as the ObjectRight of the calendar
			// sync read back below.
			Configuration.userBaseRights = new StringCollection { "files_admin", "calendar_write" };
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();
			ThunderbirdSettings dialog = new ThunderbirdSettings();
			dialog.SetForm();
			// The single login offered is shown as the user's real name followed by the login in
			// brackets.
			Assert.Equal("Anna Admin (admin@example.org)", Field<ComboBox>(dialog, "CalendarLoginComboBox").Items.Cast<object>().Single().ToString());

			PluginClass.tempSyncConfigurationList.Add(new SyncObject { Login = Login, Name = "Anna Admin", ObjectType = "calendar", PIMName = "Thunderbird", DestinationFolder = "/home/anna/calendar.ics", Selected = true });
			PluginClass.SaveSettings();
			PluginClass.ReadSettings();

			SyncObject read = PluginClass.syncConfigurationList.Single();
			Assert.Equal("/home/anna/calendar.ics", read.DestinationFolder);
			Assert.Equal("calendar_write", read.ObjectRight);
			Assert.True(read.Selected);
			// Outlook cannot run here: its settings stay closed
			Panel panel = new Panel();
			plugin.ShowPluginSettings(ref panel);
			// The button is searched one level below the panel's direct children.
			Button outlook = panel.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().Single(b => b.Text == "Outlook settings...");
			Assert.False(outlook.Enabled);
		}

		[Theory]
		[InlineData("tasks_admin", SyncMode.DeleteOnServer, SyncMode.WriteToServer)]
		[InlineData("tasks_write", SyncMode.WriteToPIM, SyncMode.WriteToServer)]
		[InlineData("tasks", SyncMode.WriteToPIM, SyncMode.NotWriteableToServer)]
		public void SyncModeFollowsTheHistoryAndTheRight(string right, SyncMode deletedInPim, SyncMode newInPim)
		{
			// Only the right varies between the rows. s2 is always written to the PIM and p3 is
			// always deleted there; s1, created by another login, is deleted on the server only
			// with the admin right, and p2 reaches the server only with write or admin rights.
			Configuration.userBaseRights = new StringCollection { right };
			XMLStore.SetPathToDataBaseFile();
			XMLStore store = new XMLStore();
			store.ReadAllEntries();
			string time = new DateTime(2026, 1, 1).ToString();
			// synced before: s1 <-> p1 (now gone from the PIM), s3 <-> p3 (now gone from the server)
			store.InsertSyncEntry(Login, SyncObjectType.TaskEntry, Login, "s1", time, time, "p1", time, time);
			store.InsertSyncEntry(Login, SyncObjectType.TaskEntry, Login, "s3", time, time, "p3", time, time);
			// s1 was created by another login and s2 by this login. p2 is new in the PIM.
			Hashtable serverEntries = new Hashtable { { "s1", Task("s1", "t.mueller@example.org") }, { "s2", Task("s2", Login) } };
			Hashtable pimEntries = new Hashtable { { "p2", Task("p2", Login) }, { "p3", Task("p3", Login) } };

			List<SingleSyncObject> modes = PimEntry.CheckSyncMode(serverEntries, pimEntries, Login, 1, SyncObjectType.TaskEntry);

			Assert.Equal(deletedInPim, modes.Single(m => m.ServerEntryId == "s1").ActualSyncMode);
			Assert.Equal(SyncMode.WriteToPIM, modes.Single(m => m.ServerEntryId == "s2").ActualSyncMode);
			Assert.Equal(newInPim, modes.Single(m => m.PIMEntryId == "p2").ActualSyncMode);
			Assert.Equal(SyncMode.DeleteOnPIM, modes.Single(m => m.PIMEntryId == "p3").ActualSyncMode);
		}

		private static PimEntry Entry(SyncObjectType type, string id, DateTime modified)
		{
			// Each object type gets its own entry class. Tasks come from Task, so their EntryId
			// equals the id too.
			PimEntry entry = type == SyncObjectType.AddressEntry ? new AddressEntry { EntryID = id } : type == SyncObjectType.CalendarEntry ? new CalendarEntry { EntryId = id }
				: type == SyncObjectType.NotesEntry ? (PimEntry)new NoteEntry { EntryId = id } : Task(id, Login);
			entry.CreatedData = new PimSyncData { Login = Login, Date = new DateTime(2026, 1, 1) };
			entry.ModifiedData = new PimSyncData { Login = Login, Date = modified };
			return entry;
		}

		[Theory]
		[InlineData(SyncObjectType.AddressEntry, "address_admin")]
		[InlineData(SyncObjectType.CalendarEntry, "calendar_admin")]
		[InlineData(SyncObjectType.NotesEntry, "notes_admin")]
		[InlineData(SyncObjectType.TaskEntry, "tasks_admin")]
		public void AnEditOnOneSideReplacesTheUnchangedCopyWhateverTheClockOfTheOtherSide(SyncObjectType type, string right)
		{
			Configuration.userBaseRights = new StringCollection { right };
			XMLStore.SetPathToDataBaseFile();
			XMLStore store = new XMLStore();
			store.ReadAllEntries();
			// s1 <-> p1: the last sync wrote the PIM copy at 10:05 by the PC's clock; the server's clock runs
			// behind, and the server edit after that sync carries 10:04
			DateTime early = new DateTime(2026, 1, 1, 10, 0, 0), late = early.AddMinutes(5);
			store.InsertSyncEntry(Login, type, Login, "s1", early.ToString(), early.ToString(), "p1", late.ToString(), late.ToString());
			// s2 <-> p2: the last sync wrote the server copy at 10:05 by the server's clock; the PC's clock
			// runs behind, and the PIM edit after that sync carries 10:03
			store.InsertSyncEntry(Login, type, Login, "s2", late.ToString(), late.ToString(), "p2", early.ToString(), early.ToString());
			Hashtable serverEntries = new Hashtable { { "s1", Entry(type, "s1", early.AddMinutes(4)) }, { "s2", Entry(type, "s2", late) } };
			Hashtable pimEntries = new Hashtable { { "p1", Entry(type, "p1", late) }, { "p2", Entry(type, "p2", early.AddMinutes(3)) } };

			List<SingleSyncObject> modes = PimEntry.CheckSyncMode(serverEntries, pimEntries, Login, 1, type);

			Assert.Equal(SyncMode.OverrideOnPIM, modes.Single(m => m.ServerEntryId == "s1").ActualSyncMode);
			Assert.Equal(SyncMode.OverrideOnServer, modes.Single(m => m.ServerEntryId == "s2").ActualSyncMode);
		}

		[Fact]
		public void GeneratedDatabasePairsEventsByUidOrByTitleAndStart()
		{
			// All events share one start, so title and start alone can tell them apart.
			DateTime start = DateTime.Today.AddDays(5).AddHours(9);
			string ics = Path.Combine(folder, "calendar.ics");
			string events = string.Empty;
			foreach (string[] e in new[] { new[] { "u-1", "Changed title" }, new[] { "tb-2", "Meeting" }, new[] { "tb-3", "Only in the PIM" } })
			{
				events += "BEGIN:VEVENT\r\nUID:" + e[0] + "\r\nSUMMARY:" + e[1] + "\r\nDTSTART:" + start.ToString("yyyyMMdd'T'HHmmss") + "\r\nEND:VEVENT\r\n";
			}
			File.WriteAllText(ics, "BEGIN:VCALENDAR\r\nVERSION:2.0\r\n" + events + "END:VCALENDAR\r\n");
			XMLStore.SetPathToDataBaseFile();
			PluginClass.mainForm = new MainSync();
			// Server entry 1 shares the UID u-1 with a PIM event despite a different title. Entry
			// 2 has its own UID but the same title and start as tb-2. Entry 4 and tb-3 each exist
			// on one side only, so two pairs are expected.
			foreach (string[] e in new[] { new[] { "1", "u-1", "Title" }, new[] { "2", "2@server", "Meeting" }, new[] { "4", "4@server", "Only on the server" } })
			{
				CalendarEntry entry = new CalendarEntry { EntryId = e[0], Uid = e[1], Title = e[2], StartDate = start };
				entry.CreatedData = entry.ModifiedData = new PimSyncData { Date = new DateTime(2026, 1, 1) };
				PluginClass.mainForm.CalendarEntriesHashtable.Add(e[0], entry);
			}

			// GenerateDatabase returns the number of pairs it writes to the database.
			int pairs = new DatabaseGenerator().GenerateDatabase("calendar", new SyncObject { Login = Login, PIMName = "Thunderbird", DestinationFolder = ics });

			Assert.Equal(2, pairs);
			// The pairs are sorted before comparing, so the order in which they were written does
			// not matter.
			Assert.Equal(new[] { "1:u-1", "2:tb-2" }, new XMLStore().ReadAllEntriesForObjectTypeAndLogin(SyncObjectType.CalendarEntry, Login)
				.Select(r => r.ServerEntryId + ":" + r.PIMEntryId).OrderBy(s => s));
		}
	}
}
