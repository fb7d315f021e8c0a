// Tests of Browser: a settings file that cannot be read whole.
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Plugin;
using Xunit;

namespace Browser.Tests
{
	public partial class BrowserTests
	{
		[Fact]
		public void SettingsFileWithANonNumericZoom_TheNextSaveIsStillWritten()
		{
			// Only the zoom value, "110%", is not a plain number; the other values are readable.
			File.WriteAllText(Path.Combine(folder, "profilesBrowser_module.xml"), "<WebweaverModuleSettings><ModuleActivated>true</ModuleActivated><OpenBrowserWindowAtLogin>false</OpenBrowserWindowAtLogin><ActualZoomValue>110%</ActualZoomValue></WebweaverModuleSettings>");
			PluginClass plugin = new PluginClass();
			plugin.InitPlugin();

			Panel panel = new Panel();
			plugin.ShowPluginSettings(ref panel);
			// The settings page is the single panel placed in the given panel; the checkbox is
			// found by its text.
			panel.Controls.OfType<Panel>().Single().Controls.OfType<CheckBox>().Single(c => c.Text == "Open the browser window at login").Checked = true;
			// The saved file must carry the change, so the unreadable zoom did not stop the save.
			plugin.SavePluginSettings();

			Assert.Contains("<OpenBrowserWindowAtLogin>true</OpenBrowserWindowAtLogin>", File.ReadAllText(Path.Combine(folder, "profilesBrowser_module.xml")));
		}
	}
}
