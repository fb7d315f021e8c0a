// Tests of 002 Browser for the mends of issue 28: a settings file that cannot be read whole.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Plugin;
using TestSupport;
using Xunit;

namespace Browser.Tests
{
	public class BrowserMendTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "browsermendtest-" + Guid.NewGuid().ToString("N"));
		private readonly string settingsFile;

		public BrowserMendTests()
		{
			Directory.CreateDirectory(folder);
			settingsFile = Path.Combine(folder, "profilesBrowser_module.xml");
			TestProgram.UseHome(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void SettingsFileWithANonNumericZoom_TheNextSaveIsStillWritten()
		{
			File.WriteAllText(settingsFile, "<WebweaverModuleSettings><ModuleActivated>true</ModuleActivated><OpenBrowserWindowAtLogin>false</OpenBrowserWindowAtLogin><ActualZoomValue>110%</ActualZoomValue></WebweaverModuleSettings>");
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();

			Panel panel = new Panel();
			plugin.ShowPluginSettings(ref panel);
			panel.Controls.OfType<Panel>().Single().Controls.OfType<CheckBox>().Single(c => c.Text == "Open the browser window at login").Checked = true;
			plugin.SavePluginSettings();

			Assert.Contains("<OpenBrowserWindowAtLogin>true</OpenBrowserWindowAtLogin>", File.ReadAllText(settingsFile));
		}
	}
}
