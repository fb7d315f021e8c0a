// Tests of the program's own jobs (Webweaver): configuration, profiles, host lookup, login,
// keep-alive and logout against the stand-in server, module loading, server replies, a proxy without login and the proxy dialog, update check,
// profile edit, a portable bulk import of profiles, profile lock seen by a second program and its start, keep-alive retries after a lost connection, options round trip, own server profile, refused login, password asked at the login, a start by Log in as in a new program window and a temporary login after it.
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using MideTec;
using PriveTix;
using TestSupport;
using Webweaver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Webweaver.Tests
{
	/// <summary>
	/// Every test gets a new temporary home; tests that need a server start their own and dispose
	/// of it at the end. Statics that a test changes, such as the proxy flags or the language, are
	/// set back in that test.
	/// </summary>
	public class ProgramTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "wwtest-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Read anew at each use, so it follows the configuration that UseHome or a test puts into
		/// the static.
		/// </summary>
		private ConfigurationClass Configuration => ConfigurationClass.WebweaverConfiguration;

		public ProgramTests()
		{
			// configuration folder of the program (UNIX: $XDG_CONFIG_HOME/RendaVio/)
			TestProgram.UseHome(folder);
			// Pointing it into the temporary home keeps the user's real configuration out of the
			// tests' reach.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, ".config"));
			// Cleared because it is static and an earlier test's login may have left an address in
			// it.
			WebweaverConfigurationClass.ServerAddress = string.Empty;
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void StartReadsVersionAndSettings()
		{
			string programFolder = Path.Combine(folder, "program");
			string configFolder = Path.Combine(folder, ".config", "RendaVio");
			Directory.CreateDirectory(programFolder);
			Directory.CreateDirectory(configFolder);
			// The version file lies in the program folder, while the settings and profiles lie in
			// the configuration folder; reading must find each in its place.
			File.WriteAllText(Path.Combine(programFolder, "version.xml"), "<v><WebWeaverDesktopVersion>4.0.1.3.2</WebWeaverDesktopVersion><ShowHint>false</ShowHint></v>");
			// UserProfile names the start profile, whose file below gives the server address that
			// is checked afterwards.
			File.WriteAllText(Path.Combine(configFolder, "webweaver.xml"), "<Webweaversettings><Language>English</Language><AutoLogin>true</AutoLogin>"
				+ "<UserProfile>anna@example.org</UserProfile><ForkLookupURL>http://127.0.0.1:1/service/soap.php</ForkLookupURL></Webweaversettings>");
			Directory.CreateDirectory(Path.Combine(configFolder, "profiles"));
			File.WriteAllText(Path.Combine(configFolder, "profiles", "anna@example.org.xml"), "<WebWeaverProfile><ServerName>127.0.0.1:1</ServerName></WebWeaverProfile>");
			WebweaverConfigurationClass.applicationPath = programFolder;

			Assert.True(Configuration.GetWebweaverConfiguration());

			// After reading, the configuration path has moved from the folder UseHome set to the
			// XDG folder.
			Assert.Equal(configFolder + Path.DirectorySeparatorChar, WebweaverConfigurationClass.ConfigFileStorePath);
			Assert.Equal("English", WebweaverResources.ProgramLanguage);
			Assert.True(Configuration.AutoLogin);
			Assert.Equal("anna@example.org", Configuration.profile);
			Assert.Equal("127.0.0.1:1", WebweaverConfigurationClass.ServerAddress);
			Assert.Equal("http://127.0.0.1:1/service/soap.php", WebweaverConfigurationClass.ForkLookupURL);
			// an odd fourth number marks a beta version, the fifth is the beta number
			Assert.Equal("4.0.1.3", WebweaverConfigurationClass.WebweaverVersion);
			Assert.True(Configuration.BetaMode);
			Assert.Equal(2, ProgramVersion.betaVersion);
		}

		[Fact]
		public void LoginKeepAliveAndLogoutAtTheServer()
		{
			using (StandInServer server = new StandInServer())
			{
				// The lock is checked on the profile file that WriteProfile creates under the
				// home's profiles folder.
				string profileFile = Path.Combine(folder, "profiles", "admin@example.org.xml");
				ServerAuthentification.WriteProfile("admin@example.org", server.Address, "admin@example.org", "secret", string.Empty);
				Configuration.GetUserProfile("admin@example.org");
				Assert.True(Configuration.ProfileRead);
				Assert.Equal("secret", Configuration.password);
				// The written profile holds https; the flag is turned off after the profile is
				// read, so the login reaches the test server over http.
				Configuration.UseHTTPSConnection = false;
				ServerAuthentification authentification = ConfigurationClass.SingleServerAuthentification;

				authentification.Login();

				Assert.True(authentification.IsInSystem);
				// The login builds the service URL from the server address with http and
				// /soap.php.
				Assert.Equal("http://" + server.Address + "/soap.php", WebServiceCaller.WebServiceURL);
				Assert.Equal("Anna Admin", Configuration.userNameInReality);
				Assert.Contains(Configuration.memberOfInstitutionsList, member => member.Login == "school@example.org");
				Assert.Contains("members", Configuration.UserBaseRights.Cast<string>());
				// a second start of the program sees the profile as in use
				Assert.True(FileLock.IsLocked(profileFile));

				string sessionId = Configuration.sessionId;
				// One pass of the keep-alive, called directly with a null state instead of on a
				// timer.
				SessionThread keepAlive = new SessionThread();
				keepAlive.DoThread(null);
				keepAlive.Stop();
				Assert.True(authentification.IsInSystem);
				// The keep-alive has to keep the same session rather than log in anew.
				Assert.Equal(sessionId, Configuration.SessionId);

				Assert.True(authentification.Logout());
				Assert.False(authentification.IsInSystem);
				// Logout also frees the profile lock.
				Assert.False(FileLock.IsLocked(profileFile));
			}
		}

		[Fact]
		public void ASessionTheServerLostEndsLocallyAndFreesTheProfile()
		{
			using (StandInServer server = new StandInServer())
			{
				string profileFile = Path.Combine(folder, "profiles", "admin@example.org.xml");
				ServerAuthentification.WriteProfile("admin@example.org", server.Address, "admin@example.org", "secret", string.Empty);
				// WriteProfile writes https on; the file is edited to http so the main window's
				// login reaches the test server.
				File.WriteAllText(profileFile, File.ReadAllText(profileFile).Replace("<UseHTTPS>true", "<UseHTTPS>false"));
				Directory.CreateDirectory(Path.Combine(folder, "Modules"));
				// A module with ID 1 whose StopPlugin and LogoffPlugin each append a word to the
				// AppDomain entry "calls", so the order of the two calls can be read back.
				CompilePlugin(Path.Combine(folder, "Modules", "panel.dll"), 1);
				WebweaverConfigurationClass.applicationPath = folder;
				using (MainForm mainForm = new MainForm())
				{
					mainForm.DoLoginAs("admin@example.org");
					Assert.True(FileLock.IsLocked(profileFile));
					// Started so that ConnectionLost has a running module to stop.
					MainForm.WebweaverPlugins.StartPlugin(1);
					// Cleared after the start, so only the calls that ConnectionLost makes are
					// recorded.
					AppDomain.CurrentDomain.SetData("calls", string.Empty);

					// the keep-alive thread gave up on the server
					ConfigurationClass.SingleServerAuthentification.IsInSystem = false;
					MainForm.ConnectionLost();

					// "Log in as ..." offers the profile again
					Assert.False(FileLock.IsLocked(profileFile));
					// the running module is stopped before it is logged off (its stop needs what the logoff clears)
					Assert.Equal("stop logoff ", AppDomain.CurrentDomain.GetData("calls"));

					// the server no longer knows the session and refuses the new login of the keep-alive
					mainForm.DoLoginAs("admin@example.org");
					// An unknown session ID and a changed password make the keep-alive fail and
					// its new login fail too.
					Configuration.sessionId = "unknown";
					Configuration.password = "changed";
					// Answers every modal form with OK, so the messages of the failed login do not
					// block the test thread.
					Timer answer = new Timer { Interval = 200 };
					answer.Tick += delegate { Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList().ForEach(form => form.DialogResult = DialogResult.OK); };
					answer.Start();
					new SessionThread().DoThread(null);
					Assert.False(ConfigurationClass.SingleServerAuthentification.IsInSystem);
					Assert.False(FileLock.IsLocked(profileFile));

					// "Log off" of a session the server no longer knows (it says: log in again) ends it here too
					mainForm.DoLoginAs("admin@example.org");
					// The session is unknown again before the logoff, which must still end it here
					// and free the profile.
					Configuration.sessionId = "unknown";
					mainForm.DoLogout();
					answer.Stop();
					Assert.False(ConfigurationClass.SingleServerAuthentification.IsInSystem);
					Assert.False(FileLock.IsLocked(profileFile));
				}
			}
		}

		[Fact]
		public void TheProfileManagerActsOnAChosenProfileOnly()
		{
			// The profile list then holds exactly one entry, the one selected at index 0 below.
			ServerAuthentification.WriteProfile("anna@example.org", "127.0.0.1:1", "anna@example.org", "secret", string.Empty);
			using (ProfileManager manager = new ProfileManager())
			{
				string[] buttons = { "LoginAsButton", "handleProfileButton", "eraseProfileButton", "exportProfileButton" };
				// a click with no profile chosen would end in a NullReferenceException
				Assert.All(buttons, name => Assert.False(((Button)Member(manager, name)).Enabled));
				((ListBox)Member(manager, "profileListBox")).SelectedIndex = 0;
				// Selecting the only profile enables all four buttons.
				Assert.All(buttons, name => Assert.True(((Button)Member(manager, name)).Enabled));

				// "New ...": a login that is no e-mail address is refused with a message and the dialog
				// stays open with the input; the user corrects it and saves; the list is read again without a choice
				string kept = null;
				// Counts the ticks that found the new-profile dialog: the first types the refused
				// login, the second records what the box still holds and types a valid login.
				int clicks = 0;
				Timer answer = new Timer { Interval = 200 };
				answer.Tick += delegate
				{
					// Other modal forms, such as the refusal message, are confirmed first and the
					// tick ends there, so the dialog is touched only when nothing covers it.
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal && !(form is NewProfileDialog)).ToList())
					{
						form.DialogResult = DialogResult.OK;
						return;
					}
					foreach (NewProfileDialog dialog in Application.OpenForms.OfType<NewProfileDialog>().ToList())
					{
						TextBox login = (TextBox)Member(dialog, "LoginTextBox");
						// Worked: on the first tick clicks goes from 0 to 1 and "notanemail" is
						// typed. The next tick closes the refusal box. On the tick after that,
						// clicks is 1, so the box's text is kept, and clicks becomes 2, so the
						// e-mail login is typed.
						if (clicks++ == 1)
						{
							kept = login.Text;
						}
						login.Text = clicks == 1 ? "notanemail" : "max.schulz@example.org";
						// clicked after the tick: Mono fires no tick while its handler still runs
						dialog.BeginInvoke(new Action(((Button)Member(dialog, "OKButton")).PerformClick));
					}
				};
				answer.Start();
				// Invokes the private click handler by reflection. It returns once the dialog has
				// closed, and the timer ticks in the dialog's modal loop meanwhile.
				typeof(ProfileManager).GetMethod("NewProfileButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { null, EventArgs.Empty });
				answer.Stop();
				Assert.Equal("notanemail", kept);
				// The list is read again: the existing profile and the new one make two, and with
				// no selection all the buttons are disabled again.
				Assert.Equal(2, ((ListBox)Member(manager, "profileListBox")).Items.Count);
				Assert.All(buttons, name => Assert.False(((Button)Member(manager, name)).Enabled));
			}
		}

		[Fact]
		public void APortableBulkImportListsOnlyProfilesKeptAsXml()
		{
			// the folder holds a .wwd file of a profile that is already here and a further profile
			ServerAuthentification.WriteProfile("anna@example.org", "127.0.0.1:1", "anna@example.org", "secret", string.Empty);
			string import = Path.Combine(folder, "import");
			Directory.CreateDirectory(import);
			// A copy of the profile that already exists, under the .wwd extension.
			File.Copy(Path.Combine(folder, "profiles", "anna@example.org.xml"), Path.Combine(import, "anna@example.org.wwd"));
			File.WriteAllText(Path.Combine(import, "max.schulz@example.org.xml"), "<WebWeaverProfile><ServerName>127.0.0.1:1</ServerName></WebWeaverProfile>");
			// With the portable path set to the home, the import lands in the home's profiles
			// folder, where the .wwd file is looked for below.
			Configuration.portableConfigPath = folder;
			string[] profiles = { "anna@example.org", "max.schulz@example.org" };
			using (ProfileManager manager = new ProfileManager())
			{
				Timer answer = new Timer { Interval = 200 };
				answer.Tick += delegate
				{
					// Confirms every modal form, such as questions the import asks.
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
					{
						form.DialogResult = DialogResult.OK;
					}
				};
				answer.Start();
				typeof(ProfileManager).GetMethod("ImportProfilesFromPath", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { import });
				answer.Stop();
				// The .wwd file is copied as it is, next to the .xml profiles.
				Assert.True(File.Exists(Path.Combine(folder, "profiles", "anna@example.org.wwd")));
				// erase, export and login take <name>.xml: a name listed from the .wwd file would erase anna's profile
				Assert.Equal(profiles, ((ListBox)Member(manager, "profileListBox")).Items.Cast<string>().OrderBy(name => name));
			}
			// "Log in as ..." lists the same profiles
			using (LoginAs loginAs = new LoginAs())
			{
				// The combo box gets its profiles from the same folder and has to match the
				// manager's list.
				Assert.Equal(profiles, ((ComboBox)Member(loginAs, "ProfileComboBox")).Items.Cast<string>().OrderBy(name => name));
			}
		}

		[Fact]
		public void EditingAProfileShowsItsStoredPassword()
		{
			ServerAuthentification.WriteProfile("anna@example.org", "127.0.0.1:1", "anna@example.org", "secret", string.Empty);

			// the profile manager's "Edit ..." opens the dialog with the profile read from its file
			using (NewProfileDialog dialog = new NewProfileDialog("anna@example.org"))
			{
				// The dialog reads the profile file itself and shows the stored password.
				Assert.Equal("secret", ((TextBox)Member(dialog, "PasswordTextBox")).Text);
			}
			// the file is closed again: the profile can be saved
			ServerAuthentification.WriteProfile("anna@example.org", "127.0.0.1:1", "anna@example.org", "new", string.Empty);
			Configuration.GetUserProfile("anna@example.org");
			// The second password is read back from the rewritten file.
			Assert.Equal("new", Configuration.password);
		}

		[Fact]
		public void AnotherRunningProgramSeesTheProfileInUse()
		{
			string profileFile = Path.Combine(folder, "profiles", "anna@example.org.xml");
			ServerAuthentification.WriteProfile("anna@example.org", "127.0.0.1:1", "anna@example.org", "secret", string.Empty);
			// a second program asks FileLock.IsLocked at its start
			string program = Path.Combine(folder, "second.exe");
			// Compiles a small console program that references the assembly holding FileLock. The
			// assembly is copied next to it so that mono finds it when the program starts.
			CompilerParameters parameters = new CompilerParameters(new string[] { typeof(FileLock).Assembly.Location }, program);
			parameters.GenerateExecutable = true;
			// The program prints the result of IsLocked for its first argument, as "True" or
			// "False".
			Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(parameters, "class P { static void Main(string[] a) { System.Console.Write(MideTec.FileLock.IsLocked(a[0])); } }").Errors);
			File.Copy(typeof(FileLock).Assembly.Location, Path.Combine(folder, Path.GetFileName(typeof(FileLock).Assembly.Location)));
			FileLock profileLock = new FileLock();

			// The lock is taken in this process; the separate process started afterwards must see
			// it.
			profileLock.LockProfileFile("anna@example.org");

			Assert.True(FileLock.IsLocked(profileFile));
			Assert.Equal("True", RunProgram(program, profileFile));
			// a second start of the program: without a start profile of its own (the README's webweaver.xml), or with
			// the held one, it shows the other-instance window; a free start profile starts as usual
			ServerAuthentification.WriteProfile("t.mueller@example.org", "127.0.0.1:1", "t.mueller@example.org", "secret", string.Empty);
			// While the first profile is locked, an empty start profile counts as held, as does
			// the locked profile itself; the second, unlocked profile does not.
			Assert.True(Program.IsProfileHeldByARunningProgram(string.Empty));
			Assert.True(Program.IsProfileHeldByARunningProgram("anna@example.org"));
			Assert.False(Program.IsProfileHeldByARunningProgram("t.mueller@example.org"));
			profileLock.UnLockFile();
			Assert.Equal("False", RunProgram(program, profileFile));
			// Once unlocked, an empty start profile no longer counts as held.
			Assert.False(Program.IsProfileHeldByARunningProgram(string.Empty));
		}

		[Fact]
		public void OptionsAreSavedAndReadAgain()
		{
			// Saving writes into the configuration folder under the XDG path, which has to exist.
			Directory.CreateDirectory(Path.Combine(folder, ".config", "RendaVio", "profiles"));
			WebweaverConfigurationClass.applicationPath = AppDomain.CurrentDomain.BaseDirectory;
			WebweaverResources.ProgramLanguage = "German";
			Configuration.AutoLogin = true;
			// Saved as the start profile and read back into the profile field, as the check
			// further down shows.
			Configuration.autoStartProfile = "anna@example.org";
			Configuration.ShowOnlyUnreadSystemMessages = true;
			// proxy settings (ProxySettings dialog)
			WebweaverConfigurationClass.UseNoProxyServer = false;
			WebweaverConfigurationClass.proxyServerURL = "proxy.example.org";
			WebweaverConfigurationClass.proxyServerPort = 3128;

			Configuration.SaveWebWeaverConfiguration();

			// A new configuration, and the language and proxy values overwritten, so that each
			// check shows the value came from the saved file.
			ConfigurationClass.WebweaverConfiguration = new ConfigurationClass();
			WebweaverResources.ProgramLanguage = "English";
			WebweaverConfigurationClass.proxyServerURL = string.Empty;
			WebweaverConfigurationClass.proxyServerPort = 0;
			Configuration.GetWebweaverConfiguration();
			Assert.Equal("German", WebweaverResources.ProgramLanguage);
			Assert.True(Configuration.AutoLogin);
			Assert.Equal("anna@example.org", Configuration.profile);
			Assert.True(Configuration.ShowOnlyUnreadSystemMessages);
			Assert.False(WebweaverConfigurationClass.UseNoProxyServer);
			Assert.Equal("proxy.example.org", WebweaverConfigurationClass.proxyServerURL);
			Assert.Equal(3128, WebweaverConfigurationClass.proxyServerPort);
			// The language is static and is set back for the tests that follow.
			WebweaverResources.ProgramLanguage = "English";
		}

		[Fact]
		public void OwnServerProfileIsShownAndSaved()
		{
			using (StandInServer server = new StandInServer())
			{
				TestProgram.LogIn(server, "admin@example.org");
				Dictionary<string, string> profile;
				using (ShowProfile show = new ShowProfile())
				{
					// The window keeps the profile it fetched in a private dictionary, taken out
					// here before the window is disposed.
					profile = (Dictionary<string, string>)Member(show, "profiles");
				}
				Assert.Equal("Anna Admin", profile["fullname"]);

				using (EditProfile edit = new EditProfile(profile))
				{
					((TextBox)Member(edit, "HomeTextBox")).Text = "Musterstadt";
					// The private OK handler is invoked directly, without showing the dialog, and
					// it has to save and close with OK.
					typeof(EditProfile).GetMethod("OKButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edit, new object[] { null, EventArgs.Empty });
					Assert.Equal(DialogResult.OK, edit.DialogResult);
				}
				// A new window fetches the profile again, so the changed city comes from the
				// server.
				using (ShowProfile show = new ShowProfile())
				{
					Assert.Equal("Musterstadt", ((Dictionary<string, string>)Member(show, "profiles"))["homecity"]);
				}
			}
		}

		[Fact]
		public void AProfileThatCouldNotBeReadIsEditedAndSaved()
		{
			using (StandInServer server = new StandInServer())
			{
				TestProgram.LogIn(server, "admin@example.org");
				// the profile window opens with no profile when get_profile failed
				using (EditProfile edit = new EditProfile(null))
				{
					((TextBox)Member(edit, "HomeTextBox")).Text = "Musterstadt";
					// Even without a profile read from the server, the handler saves, and
					// CurrentProfile then holds the entered value.
					typeof(EditProfile).GetMethod("OKButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edit, new object[] { null, EventArgs.Empty });
					Assert.Equal(DialogResult.OK, edit.DialogResult);
					Assert.Equal("Musterstadt", edit.CurrentProfile["homecity"]);
				}
			}
		}

		[Fact]
		public void AWrongPasswordIsRefusedWithAMessage()
		{
			using (StandInServer server = new StandInServer())
			{
				// The profile carries a password the server refuses.
				ServerAuthentification.WriteProfile("admin@example.org", server.Address, "admin@example.org", "wrong", string.Empty);
				Configuration.GetUserProfile("admin@example.org");
				Configuration.UseHTTPSConnection = false;
				string message = null;
				// the user reads the program's message and presses OK
				Timer answer = new Timer { Interval = 200 };
				// The title of the last modal form is kept, and it has to be the connection-error
				// title from the loaded texts.
				answer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
					{
						message = form.Text;
						form.DialogResult = DialogResult.OK;
					}
				};
				answer.Start();

				// Login blocks until its message has been answered by the timer from within the
				// modal loop.
				ConfigurationClass.SingleServerAuthentification.Login();

				answer.Stop();
				Assert.False(ConfigurationClass.SingleServerAuthentification.IsInSystem);
				Assert.Equal(WebweaverResources.GetString("ServerAuthentification.ConnectionError.Title"), message);
			}
		}

		[Fact]
		public void AProfileWithoutPasswordAsksForItOnceAlsoWhenHttpsFallsBackToHttp()
		{
			using (StandInServer server = new StandInServer())
			{
				// saved without a password (asked at each login), https first: the stand-in speaks http only
				ServerAuthentification.WriteProfile("admin@example.org", server.Address, "admin@example.org", string.Empty, string.Empty);
				Configuration.GetUserProfile("admin@example.org");
				// A prompt is counted only while its box does not yet hold the password, so a
				// second prompt after the fallback to http would raise the count to 2.
				int prompts = 0;
				// the user types the password into the prompt and confirms the notice on https
				Timer answer = new Timer { Interval = 200 };
				answer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
					{
						EnterPaswordDialogForm prompt = form as EnterPaswordDialogForm;
						if (prompt != null && prompt.PasswordTextBox.Text != "secret")
						{
							prompts++;
							prompt.PasswordTextBox.Text = "secret";
						}
						// Every modal form is confirmed, the notice on https as well as the filled
						// prompt.
						form.DialogResult = DialogResult.OK;
					}
				};
				answer.Start();

				ConfigurationClass.SingleServerAuthentification.Login();

				answer.Stop();
				Assert.True(ConfigurationClass.SingleServerAuthentification.IsInSystem);
				// Exactly one prompt across the https attempt and the http fallback.
				Assert.Equal(1, prompts);
				Assert.True(ConfigurationClass.SingleServerAuthentification.Logout());
			}
		}

		[Fact]
		public void ProfileWithoutServerGetsTheResponsibleHost()
		{
			using (StandInServer server = new StandInServer())
			{
				// The lookup service of the test server answers the request for the responsible
				// host.
				WebweaverConfigurationClass.ForkLookupURL = "http://" + server.Address + "/service/soap.php";
				// a new profile (NewProfileDialog) has no server yet
				ServerAuthentification.WriteProfile("lisa.meier@example.org", string.Empty, "lisa.meier@example.org", "secret", string.Empty);

				// The profile has no server, so reading it asks the lookup, and the answer is
				// written into the profile file.
				Configuration.GetUserProfile("lisa.meier@example.org");

				Assert.True(Configuration.ProfileRead);
				Assert.Equal(server.Address, WebweaverConfigurationClass.ServerAddress);
				Assert.Contains("<ServerName>" + server.Address + "</ServerName>", File.ReadAllText(Path.Combine(folder, "profiles", "lisa.meier@example.org.xml")));
			}
		}

		[Fact]
		public void ModulesLoadInIdOrderAndStartOnlyAfterLogin()
		{
			string modules = Path.Combine(folder, "Modules");
			Directory.CreateDirectory(modules);
			// Compiled in reverse order of their IDs; PluginList is indexed by ID, so index 1
			// holds browser.dll and index 2 holds panel.dll.
			CompilePlugin(Path.Combine(modules, "panel.dll"), 2);
			CompilePlugin(Path.Combine(modules, "browser.dll"), 1);
			WebweaverConfigurationClass.applicationPath = folder;
			// Setting the flag counts as logged in without a server, and starting a module
			// requires it.
			ConfigurationClass.SingleServerAuthentification.IsInSystem = true;

			PluginClass plugins = new PluginClass();

			Assert.Equal(2, plugins.NumberOfPlugins);
			Assert.Equal("browser.dll", plugins.PluginList[1].FileName);
			Assert.Equal("panel.dll", plugins.PluginList[2].FileName);
			// a click starts a stopped module and stops a running one
			Assert.True(plugins.StartPlugin(2));
			Assert.True(plugins.PluginList[2].PluginStatus);
			// A second StartPlugin on a running module stops it.
			plugins.StartPlugin(2);
			Assert.False(plugins.PluginList[2].PluginStatus);
			// a logout stops the running modules; they can be started again after the next login
			plugins.StartPlugin(2);
			// Called twice, as two logouts in a row would; the module must stay stopped and be
			// able to start again.
			plugins.ResetPluginList();
			plugins.ResetPluginList();
			Assert.False(plugins.PluginList[2].PluginStatus);
			Assert.True(plugins.StartPlugin(2));
			Assert.True(plugins.PluginList[2].PluginStatus);

			// the IDs must run 1..n: with a gap no module is loaded
			CompilePlugin(Path.Combine(modules, "pimsync.dll"), 4);
			// The IDs 1, 2 and 4 leave out 3, so the new list loads no module at all.
			Assert.Equal(0, new PluginClass().NumberOfPlugins);
		}

		[Fact]
		public void ServerRepliesAreFlattenedAndTheResultAggregated()
		{
			using (StandInServer server = new StandInServer())
			{
				ServerAuthentification.WriteProfile("admin@example.org", server.Address, "admin@example.org", "secret", string.Empty);
				Configuration.GetUserProfile("admin@example.org");
				Configuration.UseHTTPSConnection = false;
				ConfigurationClass.SingleServerAuthentification.Login();
				// Five parts: session, options, focus and get_messages twice, each given as
				// name-value pairs.
				string[][][] request = new string[][][] {
					DataTypes.SetSession(Configuration.sessionId), DataTypes.SetOptions(string.Empty), DataTypes.SetFocus("messages", string.Empty),
					new string[][] { new string[] { "method", "get_messages" } }, new string[][] { new string[] { "method", "get_messages" } } };
				WebServiceCaller caller = new WebServiceCaller();

				HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse(caller.RequestFunctionFromWebServiceResultObject(request));

				// The value under "result" is compared as an object with the bool true.
				Assert.Equal(true, response.GetParameterValueFromHashTable("result"));
				// a repeated call is kept under method_1, its keys under key_n
				Assert.True(caller.resultHashList.ContainsKey("get_messages_1"));
				Assert.IsType<ArrayList>(response.GetParameterValueFromHashTable("messages"));
				Assert.Contains(caller.resultHashTable.Keys.Cast<string>(), key => key.StartsWith("messages_"));

				// Only the fifth part is replaced, by a method the server does not know.
				request[4] = new string[][] { new string[] { "method", "no_such_function" } };
				response = new HandleWebWeaverWebServiceResponse(caller.RequestFunctionFromWebServiceResultObject(request));
				// one failed call decides the result of the whole batch
				Assert.Equal("ERROR", response.GetParameterValueFromHashTable("result"));
				// The bool getter gives false for the "ERROR" result.
				Assert.False(response.GetParameterBoolFromHashTable("result"));
			}
		}

		[Fact]
		public void ARequestGoesThroughTheConfiguredProxyAlsoWithoutProxyLogin()
		{
			// a proxy with host and port, no Windows authentication and no login (ProxySettings dialog)
			System.Net.Sockets.TcpListener proxy = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			// Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
			// the proxy setting.
			proxy.Start();
			WebweaverConfigurationClass.UseInternetExplorerProxySettings = false;
			WebweaverConfigurationClass.UseNoProxyServer = false;
			WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer = false;
			WebweaverConfigurationClass.proxyServerLogin = string.Empty;
			WebweaverConfigurationClass.proxyServerURL = "127.0.0.1";
			WebweaverConfigurationClass.proxyServerPort = ((System.Net.IPEndPoint)proxy.LocalEndpoint).Port;
			// A name under .invalid does not resolve, so the request can only go out through the
			// proxy.
			WebServiceCaller.WebServiceURL = "http://groupware.invalid/soap.php";
			// Accepts one connection, reads only the first line of the request and closes it, so
			// the caller gets no answer.
			System.Threading.Tasks.Task<string> requestLine = System.Threading.Tasks.Task.Run(() =>
			{
				using (System.Net.Sockets.TcpClient client = proxy.AcceptTcpClient())
				{
					return new StreamReader(client.GetStream()).ReadLine();
				}
			});
			try
			{
				// only the proxy knows the server's name; it ends the connection without an answer
				Assert.ThrowsAny<Exception>(() => new WebServiceCaller().RequestFunctionFromWebServiceResultObject(new string[][][] { DataTypes.SetSession(string.Empty) }));
				// Waits up to 5 s for the request line.
				Assert.True(requestLine.Wait(5000));
				// A request through a proxy carries the absolute URL in its request line, which is
				// why the server name shows there.
				Assert.StartsWith("POST http://groupware.invalid/soap.php", requestLine.Result);
			}
			finally
			{
				proxy.Stop();
				// Set back to true, the values the other tests run with.
				WebweaverConfigurationClass.UseInternetExplorerProxySettings = true;
				WebweaverConfigurationClass.UseNoProxyServer = true;
				WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer = true;
			}
		}

		[Fact]
		public void TheProxyDialogTakesTheLoginAndStaysOpenForAPortThatIsNoNumber()
		{
			WebweaverConfigurationClass.UseInternetExplorerProxySettings = false;
			WebweaverConfigurationClass.UseNoProxyServer = false;
			WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer = false;
			try
			{
				using (ProxySettings dialog = new ProxySettings())
				{
					dialog.ProxyServerURLTextBox.Text = "proxy.example.org";
					dialog.ProxyServerPortTextBox.Text = "3128";
					dialog.ProxyLoginTextBox.Text = "anna";
					dialog.ProxyPasswortTextBox.Text = "secret";
					// The handler is invoked directly; the dialog is never shown.
					typeof(ProxySettings).GetMethod("OKButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
					Assert.Equal(DialogResult.OK, dialog.DialogResult);
					// The login and password are kept in statics of the dialog class.
					Assert.Equal("anna", ProxySettings.ProxyServerUserName);
					Assert.Equal("secret", ProxySettings.ProxyServerUserPass);
				}
				// with Windows authentication a port that is no number is refused, and the dialog stays open for it
				WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer = true;
				using (ProxySettings dialog = new ProxySettings())
				{
					dialog.ProxyServerURLTextBox.Text = "proxy.example.org";
					// A port that is no number.
					dialog.ProxyServerPortTextBox.Text = "port";
					// Confirms the refusal message, so the handler can return.
					Timer answer = new Timer { Interval = 200 };
					answer.Tick += delegate
					{
						foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
						{
							form.DialogResult = DialogResult.OK;
						}
					};
					answer.Start();
					typeof(ProxySettings).GetMethod("OKButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
					answer.Stop();
					// DialogResult stays None and the form is not disposed, so the user can
					// correct the port.
					Assert.Equal(DialogResult.None, dialog.DialogResult);
					Assert.False(dialog.IsDisposed);
				}
			}
			finally
			{
				WebweaverConfigurationClass.UseInternetExplorerProxySettings = true;
				WebweaverConfigurationClass.UseNoProxyServer = true;
				WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer = true;
			}
		}

		[Fact]
		public void UpdateOnlyForANewerServerVersion()
		{
			// The client version is static, and every check below compares against it.
			WebweaverConfigurationClass.clientVersion = "4.0.1.3";
			WebWeaverUpdate update = new WebWeaverUpdate();

			Assert.True(update.IsUpdateNeeded("4.0.2.0"));
			Assert.True(update.IsUpdateNeeded("5.0.0.0"));
			Assert.False(update.IsUpdateNeeded("4.0.1.3"));
			Assert.False(update.IsUpdateNeeded("4.0.0.9"));
			// a fifth number is a pre-release of the same version
			Assert.True(update.IsUpdateNeeded("4.0.1.3.1"));
			WebweaverConfigurationClass.clientVersion = "4.0.1.3.2";
			Assert.False(update.IsUpdateNeeded("4.0.1.3.1"));
		}

		[Fact]
		public void TemporaryLoginOffersOKWhenThePasswordIsTypedFirst()
		{
			using (TempLogin tempLogin = new TempLogin())
			{
				((TextBox)Member(tempLogin, "PasswordTextBox")).Text = "secret";
				((TextBox)Member(tempLogin, "LoginTextBox")).Text = "admin@example.org";
				// Typing the password before the login must still enable OK.
				Assert.True(((Button)Member(tempLogin, "OKButton")).Enabled);
			}
		}

		[Fact]
		public void LogInAsInANewProgramWindowStartsAFurtherInstanceAndTheTemporaryLoginStaysHere()
		{
			using (StandInServer server = new StandInServer())
			{
				// the program's settings folder with webweaver.xml as an exit writes it and profiles over http
				WebweaverConfigurationClass.ConfigFileStorePath = Path.Combine(folder, ".config", "RendaVio") + Path.DirectorySeparatorChar;
				Directory.CreateDirectory(WebweaverConfigurationClass.ConfigFileStorePath + "profiles");
				// No start profile in the settings file.
				File.WriteAllText(WebweaverConfigurationClass.ConfigFileStorePath + "webweaver.xml", "<Webweaversettings><Language>English</Language><UserProfile /></Webweaversettings>");
				foreach (string login in new string[] { "admin@example.org", "t.mueller@example.org" })
				{
					ServerAuthentification.WriteProfile(login, server.Address, login, "secret", string.Empty);
					string file = WebweaverConfigurationClass.ConfigFileStorePath + "profiles/" + login + ".xml";
					// Both profiles are switched from https to http for the test server.
					File.WriteAllText(file, File.ReadAllText(file).Replace("<UseHTTPS>true", "<UseHTTPS>false"));
				}
				string profile = WebweaverConfigurationClass.ConfigFileStorePath + "profiles/t.mueller@example.org.xml";
				WebweaverConfigurationClass.ForkLookupURL = "http://" + server.Address + "/service/soap.php";
				Directory.CreateDirectory(Path.Combine(folder, "Modules"));
				WebweaverConfigurationClass.applicationPath = folder;
				using (MainForm mainForm = new MainForm())
				{
					mainForm.DoLoginAs("admin@example.org");
					// the server's skin files, which only the first program deletes at its login
					string skin = WebweaverConfigurationClass.ConfigFileStorePath + "custom_skin/" + server.Address + "/skin.png";
					Directory.CreateDirectory(Path.GetDirectoryName(skin));
					File.WriteAllText(skin, string.Empty);
					// "Log in as ..." with the new-window tick: its command line, and the flag it leaves set
					Configuration.startNewInstance = true;
					// Runs a separate program process with the second profile and the new-instance
					// switch.
					ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebWeaver.exe") + "\" /p:t.mueller@example.org /NewInstance");
					start.UseShellExecute = false;
					using (Process program = Process.Start(start))
					{
						// Waits up to 60 s (600 × 100 ms) for the other process to lock its
						// profile.
						for (int i = 0; i < 600 && !FileLock.IsLocked(profile); i++)
						{
							System.Threading.Thread.Sleep(100);
						}
						Timer answer = new Timer { Interval = 200 };
						answer.Tick += delegate { Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList().ForEach(form => form.DialogResult = DialogResult.OK); };
						answer.Start();
						try
						{
							Assert.True(FileLock.IsLocked(profile));
							// Checked only after the lock appeared, that is, after the further
							// instance has run its login.
							Assert.True(File.Exists(skin));
							// the temporary login here, with the login the other program holds
							using (TempLogin tempLogin = new TempLogin())
							{
								((TextBox)Member(tempLogin, "LoginTextBox")).Text = "t.mueller@example.org";
								((TextBox)Member(tempLogin, "PasswordTextBox")).Text = "secret";
								// The private OK handler is invoked directly, with the login that
								// the other process holds.
								typeof(TempLogin).GetMethod("OKButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tempLogin, new object[] { null, EventArgs.Empty });
								Assert.Equal(DialogResult.OK, tempLogin.DialogResult);
							}
							// This window now runs the temporary login as that contact.
							Assert.Equal("Thomas Müller", Configuration.userNameInReality);
							Assert.True(ConfigurationClass.SingleServerAuthentification.IsInSystem);
						}
						finally
						{
							answer.Stop();
							// The other process is killed in every case, so it cannot outlive the
							// test.
							program.Kill();
						}
					}
				}
			}
		}

		[Fact]
		public void AfterALostConnectionTheNextSessionStillRetriesTheServer()
		{
			using (StandInServer server = new StandInServer())
			{
				string profileFile = Path.Combine(folder, "profiles", "admin@example.org.xml");
				ServerAuthentification.WriteProfile("admin@example.org", server.Address, "admin@example.org", "secret", string.Empty);
				File.WriteAllText(profileFile, File.ReadAllText(profileFile).Replace("<UseHTTPS>true", "<UseHTTPS>false"));
				Directory.CreateDirectory(Path.Combine(folder, "Modules"));
				WebweaverConfigurationClass.applicationPath = folder;
				using (MainForm mainForm = new MainForm())
				{
					Timer answer = new Timer { Interval = 200 };
					answer.Tick += delegate { Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList().ForEach(form => form.DialogResult = DialogResult.OK); };
					answer.Start();
					// the server stays out of reach: the keep-alive tries again, then gives up
					mainForm.DoLoginAs("admin@example.org");
					string url = WebServiceCaller.WebServiceURL;
					// Nothing answers at this address on port 1, so each retry of the keep-alive
					// fails until it gives up.
					WebServiceCaller.WebServiceURL = "http://127.0.0.1:1/soap.php";
					new SessionThread().DoThread(null);
					Assert.False(ConfigurationClass.SingleServerAuthentification.IsInSystem);

					// after the next login a short outage is bridged by the retries again
					mainForm.DoLoginAs("admin@example.org");
					WebServiceCaller.WebServiceURL = "http://127.0.0.1:1/soap.php";
					// After one second the timer puts the working URL back while DoThread is still
					// retrying, and the session has to survive.
					using (new System.Threading.Timer(state => WebServiceCaller.WebServiceURL = url, null, 1000, System.Threading.Timeout.Infinite))
					{
						new SessionThread().DoThread(null);
					}
					answer.Stop();
					Assert.True(ConfigurationClass.SingleServerAuthentification.IsInSystem);
					mainForm.DoLogout();
				}
			}
		}

		/// <summary>
		/// Reads a private instance field by reflection. For a missing name GetField returns null,
		/// and GetValue then throws.
		/// </summary>
		private static object Member(object form, string name)
		{
			return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Runs the program under mono and returns everything it wrote to standard output. The
		/// output is read before WaitForExit, so a full pipe cannot stall the child.
		/// </summary>
		private static string RunProgram(string program, string argument)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + program + "\" \"" + argument + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>
		/// A module DLL with Plugin.PluginClass of the given ID, as the program loads it from Modules/.
		/// </summary>
		private static void CompilePlugin(string path, int id)
		{
			// An IPlugin with a fixed ID and file name, named "m" plus the ID. Its stop and logoff
			// calls append "stop " and "logoff " to the "calls" entry of the AppDomain.
			string source = "using System.Drawing; using System.Windows.Forms; namespace Plugin { public class PluginClass : IPlugin {"
				+ "public string FileName { get { return \"" + Path.GetFileName(path) + "\"; } } public bool IsActivated { get; set; }"
				+ "public int PluginID { get { return " + id + "; } } public Image PluginImageNormal { get { return null; } }"
				+ "public Image PluginImageHover { get { return null; } } public string PluginName { get { return \"m" + id + "\"; } }"
				+ "public bool PluginStatus { get; set; } public void InitPlugin() {} public bool StartPlugin() { return true; }"
				+ "public bool StopPlugin() { Call(\"stop\"); return true; } public void HandlePluginEvents() {} public void ShowPluginSettings(ref Panel p) {}"
				+ "public void SavePluginSettings() {} public void ReadPluginSettings() {} public void LogoffPlugin() { Call(\"logoff\"); }"
				+ "static void Call(string name) { System.AppDomain.CurrentDomain.SetData(\"calls\", System.AppDomain.CurrentDomain.GetData(\"calls\") + name + \" \"); } } }";
			// References the assembly that defines IPlugin and the framework libraries the source
			// uses.
			CompilerParameters parameters = new CompilerParameters(new string[] { typeof(Plugin.IPlugin).Assembly.Location, "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll" }, path);
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
			// Any compile error fails the test right away.
			Assert.Empty(results.Errors);
		}
	}
}
