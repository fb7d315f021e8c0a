// Tests of Browser: the autologin URL opened in the browser (UNIX: firefox, here a script on
// PATH that writes down its argument), the second click, the open-at-login setting, and a failed
// browser start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using MideTec;
using Plugin;
using PriveTix;
using TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Browser.Tests
{
	public partial class BrowserTests : IDisposable
	{
		/// <summary>
		/// A new folder for each test instance, made unique by a GUID; it holds the home, the
		/// script and the file the script writes.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "browsertest-" + Guid.NewGuid().ToString("N"));
		private readonly string urlFile;
		private readonly StandInServer server = new StandInServer();

		public BrowserTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "bin"));
			urlFile = Path.Combine(folder, "opened.txt");
			string firefox = Path.Combine(folder, "bin", "firefox");
			// The script appends its first argument as one line to urlFile, so each opened URL
			// adds one line.
			File.WriteAllText(firefox, "#!/bin/sh\necho \"$1\" >> " + urlFile + "\n");
			// The script must be executable to be started as firefox from PATH.
			new System.Diagnostics.Process { StartInfo = { FileName = "chmod", Arguments = "+x " + firefox, UseShellExecute = false } }.Start();
			TestProgram.UseHome(folder);
			// The settings are static: each test starts from a saved file without the open-at-login choice.
			File.WriteAllText(Path.Combine(folder, "profilesBrowser_module.xml"), "<WebweaverModuleSettings><ModuleActivated>true</ModuleActivated><OpenBrowserWindowAtLogin>false</OpenBrowserWindowAtLogin></WebweaverModuleSettings>");
			// Logs in as admin so the plugin has a session on the test server.
			TestProgram.LogIn(server, "admin@example.org");
		}

		public void Dispose()
		{
			server.Dispose();
			// Removed recursively, together with the script and the list of opened URLs.
			Directory.Delete(folder, true);
		}

		private void UseBrowserPath(bool withFirefox)
		{
			// PATH is set for the whole process: with withFirefox the script's folder comes first
			// so "firefox" resolves to the script; without it only /usr/bin and /bin remain.
			Environment.SetEnvironmentVariable("PATH", (withFirefox ? Path.Combine(folder, "bin") + ":" : string.Empty) + "/usr/bin:/bin");
		}

		private string[] OpenedUrls(int count)
		{
			// The script runs as its own process, so this polls up to 100 times at 100 ms, about
			// 10 seconds, until at least count lines are there; it returns whatever is there, or
			// an empty array when nothing was written, and leaves the count to the caller's
			// assert.
			for (int i = 0; i < 100 && (!File.Exists(urlFile) || File.ReadAllLines(urlFile).Length < count); i++)
			{
				Thread.Sleep(100);
			}
			return File.Exists(urlFile) ? File.ReadAllLines(urlFile) : new string[0];
		}

		/// <summary>Runs StartPlugin; its message boxes are noted (by title) and closed.</summary>
		private static List<string> StartNotingMessageBoxes(PluginClass plugin)
		{
			List<string> titles = new List<string>();
			// A WinForms timer ticks on the message loop that a modal box keeps running inside
			// StartPlugin; every 200 ms it notes and closes open message boxes, found by type
			// name.
			System.Windows.Forms.Timer dismiss = new System.Windows.Forms.Timer { Interval = 200 };
			dismiss.Tick += delegate
			{
				// ToList copies the forms first, since closing a form changes OpenForms while it
				// is walked.
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
				{
					titles.Add(box.Text);
					box.Close();
				}
			};
			dismiss.Start();
			plugin.StartPlugin();
			dismiss.Stop();
			return titles;
		}

		[Fact]
		public void StartAndSecondClick_OpenTheServerSignedInInTheBrowser()
		{
			UseBrowserPath(true);
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();

			Assert.True(plugin.StartPlugin());
			// The host marks it started; its next click stops it, which opens the page again.
			plugin.PluginStatus = true;
			plugin.HandlePluginEvents();
			Assert.True(plugin.StopPlugin());

			// Two lines are awaited: one from StartPlugin and one from the stop.
			string[] urls = OpenedUrls(2);
			Assert.Equal(2, urls.Length);
			// The two opens must use different URLs.
			Assert.NotEqual(urls[0], urls[1]);
			Assert.StartsWith("http://" + server.Address + "/autologin?sid=", urls[0]);
			using (WebClient client = new WebClient { Proxy = null })
			{
				// Without a proxy the request goes straight to the test server; the page must show
				// the admin's name, so the second URL signs in.
				Assert.Contains("Anna Admin", client.DownloadString(urls[1]));
			}
		}

		[Fact]
		public void OpenAtLoginSetting_IsSavedAndOpensTheBrowserAtTheNextLogin()
		{
			UseBrowserPath(true);
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();
			Panel panel = new Panel();
			plugin.ShowPluginSettings(ref panel);
			CheckBox openAtLogin = panel.Controls.OfType<Panel>().Single().Controls.OfType<CheckBox>().Single(c => c.Text == "Open the browser window at login");
			openAtLogin.Checked = true;
			plugin.SavePluginSettings();
			Assert.Contains("<OpenBrowserWindowAtLogin>true</OpenBrowserWindowAtLogin>", File.ReadAllText(Path.Combine(folder, "profilesBrowser_module.xml")));
			// Saving the setting alone must open nothing.
			Assert.False(File.Exists(urlFile));

			// A new plugin reading the saved file stands for the next login and must open exactly
			// one URL.
			new PluginClass().InitPlugin();

			Assert.Single(OpenedUrls(1));

			// A deactivated module opens nothing at login (its setting cannot be changed then).
			panel = new Panel();
			plugin.ShowPluginSettings(ref panel);
			panel.Controls.OfType<CheckBox>().Single(c => c.Text == "Module activated").Checked = false;
			plugin.SavePluginSettings();
			new PluginClass().InitPlugin();
			// With nothing expected there is nothing to poll for, so the test waits one second;
			// the file must still hold only the line from before.
			Thread.Sleep(1000);
			Assert.Single(OpenedUrls(1));
		}

		[Fact]
		public void FailedBrowserStart_IsReportedAndTheNextClickStillWorks()
		{
			// No firefox on PATH, so starting the browser fails.
			UseBrowserPath(false);
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();

			// The last box closed during the start must be titled "Browser".
			Assert.Equal("Browser", StartNotingMessageBoxes(plugin).Last());
			// No message box may be left visible once StartPlugin has returned.
			Assert.Null(Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is MyMessageBox && f.Visible));
			plugin.PluginStatus = true;
			plugin.HandlePluginEvents();
			// The status must still be true after the next click is handled.
			Assert.True(plugin.PluginStatus);
		}

		[Fact]
		public void ServerAnswersError_TheErrorIsShownAndNoNewPageOpened()
		{
			UseBrowserPath(true);
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();
			// With the URL cleared and a session id the server does not know, the autologin
			// request gets an error answer.
			PluginClass.URL = string.Empty;
			ConfigurationClass.WebweaverConfiguration.sessionId = "no-such-session";

			Assert.Contains("Login", StartNotingMessageBoxes(plugin));
			// The URL must stay empty after the error.
			Assert.Equal(string.Empty, PluginClass.URL);
			// No autologin page may be opened; OpenedUrls waits its full time here, since the line
			// it waits for never comes.
			Assert.DoesNotContain(OpenedUrls(1), url => url.Contains("/autologin"));
		}
	}
}
