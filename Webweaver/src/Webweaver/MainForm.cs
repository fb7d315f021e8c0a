/*
 * Builds the main bar window (a menu button plus one button per activated module) and a tray icon
 * that shares the same context menu, and runs login, logout and the module lifecycle. Static
 * members give dialogs and modules the single form instance (StartForm) and the shared
 * configuration and authentication objects. Login authenticates at the server, initialises each
 * plugin and starts a keep-alive SessionThread; logout stops that thread, resets and logs off the
 * plugins, then ends the server session. After each change of login state SetLoginState refreshes
 * the menu and title, while ResetWeabweaverAppereance rebuilds the button bar and
 * EnableModulesPerPlattform hides the buttons the server's module list excludes. Screen lock,
 * window moves and closing feed into the same login and configuration state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using MideTec;
using PriveTix;

namespace Webweaver
{
	/// <summary>
	/// Das Hauptfenster: eine Leiste mit dem Hauptknopf (öffnet das Menü) und einem Knopf je Modul,
	/// dazu das Symbol im Infobereich mit demselben Menü. Meldet an und ab und startet die Module.
	/// </summary>
	public class MainForm : Form
	{
		#region Statics (used by the dialogs and the modules)

		/// <summary>
		/// Set by the constructor; static callers such as ConnectionLost and the LoginAs dialog
		/// reach the form through it, so they need a MainForm to exist first.
		/// </summary>
		public static MainForm StartForm { get; set; }

		public static PluginClass WebweaverPlugins { get; set; }

		/// <summary>
		/// the configuration (old member names included, see ConfigurationClass.OldNames.cs)
		/// </summary>
		public static ConfigurationClass WebweaverConfiguration {
			// Only forwards to ConfigurationClass, so reads through MainForm and through
			// ConfigurationClass return the same object.
			get { return ConfigurationClass.WebweaverConfiguration; }
		}

		public static ServerAuthentification ServerAuthentification {
			get { return ConfigurationClass.SingleServerAuthentification; }
		}

		public static Icon StandardIconForModules {
			get { return ConfigurationClass.StandardIconForModules; }
		}

		public static bool WebweaverLanguageChanging { get; set; }

		public static bool WebWeaverDesktopLoggingOff { get; set; }

		/// <summary>
		/// Set on a screen lock that logged the user out, and cleared after the relogin at unlock,
		/// so an unlock only logs in again if the lock caused the logout.
		/// </summary>
		public static bool WasLoggedInAtScreenLock { get; set; }

		public static bool LostConnection { get; set; }

		#endregion

		#region Menu items

		public MenuItem LoginNameContextMenuItem = new MenuItem();
		public MenuItem LoginAsContextMenuItem = new MenuItem();
		public MenuItem TempLoginAsContextMenuItem = new MenuItem();
		public MenuItem LogoffContextMenuItem = new MenuItem();
		private MenuItem ShowProfileContextMenuItem = new MenuItem();
		private MenuItem SystemMessagesContextMenuItem = new MenuItem();
		private MenuItem ProfileManagerContextMenuItem = new MenuItem();
		private MenuItem OptionsContextMenuItem = new MenuItem();
		private MenuItem AboutContextMenuItem = new MenuItem();
		private MenuItem ExitContextMenuItem = new MenuItem();

		#endregion

		private ContextMenu MainContextMenu = new ContextMenu();
		private FlowLayoutPanel ModuleButtonPanel = new FlowLayoutPanel();
		private Button MainButton = new Button();
		private ToolTip ModuleToolTip = new ToolTip();
		/// <summary>
		/// Keep-alive thread; non-null from a successful DoLogin until the next LogoffPlugins.
		/// </summary>
		private SessionThread sessionThread;

		public MainForm()
		{
			// Assigned first, so anything reached from the rest of the constructor can already use
			// StartForm.
			StartForm = this;
			Text = "WebWeaver Desktop";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			StartPosition = FormStartPosition.Manual;
			Location = ConfigurationClass.WebweaverConfiguration.mainWindowPosition;
			Opacity = WebweaverConfigurationClass.mainWindowOpacity;
			// The window stays in the taskbar whenever there is no tray icon, so it can always be
			// reached: taskbar off and systray off still gives true.
			ShowInTaskbar = WebweaverConfigurationClass.ShowApplicationInTaskbar || !WebweaverConfigurationClass.ShowApplicationInSystray;

			Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Webweaver.webweaver.ico");
			// The embedded icon becomes the shared default icon for modules and then this form's
			// icon, which the tray icon copies below.
			ConfigurationClass.StandardIconForModules = new Icon(iconStream);
			Icon = ConfigurationClass.StandardIconForModules;

			ModuleButtonPanel.AutoSize = true;
			ModuleButtonPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			ModuleButtonPanel.WrapContents = false;
			Controls.Add(ModuleButtonPanel);

			// Buttons are 8 pixels larger than the skin size, e.g. a skin size of 32 gives 40 x
			// 40; the module buttons copy this size.
			MainButton.Size = new Size(WebweaverConfigurationClass.buttonSizeInSkin + 8, WebweaverConfigurationClass.buttonSizeInSkin + 8);
			MainButton.Click += new EventHandler(MainButtonClick);

			LoginAsContextMenuItem.Click += new EventHandler(LoginAsContextMenuItemClick);
			TempLoginAsContextMenuItem.Click += new EventHandler(TempLoginAsContextMenuItemClick);
			LogoffContextMenuItem.Click += new EventHandler(LogoffContextMenuItemClick);
			ShowProfileContextMenuItem.Click += new EventHandler(ShowProfileContextMenuItemClick);
			SystemMessagesContextMenuItem.Click += new EventHandler(SystemMessagesContextMenuItemClick);
			ProfileManagerContextMenuItem.Click += new EventHandler(ProfileManagerContextMenuItemClick);
			OptionsContextMenuItem.Click += new EventHandler(OptionsContextMenuItemClick);
			AboutContextMenuItem.Click += new EventHandler(AboutContextMenuItemClick);
			ExitContextMenuItem.Click += new EventHandler(ExitContextMenuItemClick);
			LoginNameContextMenuItem.Enabled = false;
			// Entries made with "-" are separators; the disabled first item only shows who is
			// logged in.
			MainContextMenu.MenuItems.AddRange(new MenuItem[] {
				LoginNameContextMenuItem, new MenuItem("-"), LoginAsContextMenuItem, TempLoginAsContextMenuItem, LogoffContextMenuItem,
				new MenuItem("-"), ShowProfileContextMenuItem, SystemMessagesContextMenuItem, ProfileManagerContextMenuItem, OptionsContextMenuItem,
				AboutContextMenuItem, new MenuItem("-"), ExitContextMenuItem });
			ContextMenu = MainContextMenu;

			ConfigurationClass.TrayIcon = new NotifyIconEx();
			ConfigurationClass.TrayIcon.NormalIcon = Icon;
			ConfigurationClass.TrayIcon.Icon = Icon;
			ConfigurationClass.TrayIcon.Text = Text;
			ConfigurationClass.TrayIcon.ContextMenu = MainContextMenu;
			ConfigurationClass.TrayIcon.DoubleClick += new EventHandler(TrayIconDoubleClick);
			ConfigurationClass.TrayIcon.Visible = WebweaverConfigurationClass.ShowApplicationInSystray;

			Move += new EventHandler(MainFormMove);
			FormClosing += new FormClosingEventHandler(MainFormClosing);
			// SystemEvents.SessionSwitch is a static event, so it is removed again in
			// MainFormClosing.
			Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEventsSessionSwitch);

			// The plugin list has to exist before ResetWeabweaverAppereance, which builds one
			// button per activated plugin.
			WebweaverPlugins = new PluginClass();
			SetMenuTexts();
			SetLoginState();
			ResetWeabweaverAppereance();
		}

		/// <summary>
		/// Places the window of a second instance beside the first one.
		/// </summary>
		public static void SetWebWeaverDesktopLocationForNewInstance()
		{
			// Moves the stored position 60 pixels down, e.g. (100, 200) becomes (100, 260); the
			// constructor copies this position into Location, so the call only affects a form
			// created after it.
			ConfigurationClass.WebweaverConfiguration.mainWindowPosition.Offset(0, 60);
		}

		/// <summary>
		/// The keep-alive thread lost the server: log out locally (the profile is free again, as after a logout).
		/// </summary>
		public static void ConnectionLost()
		{
			// The keep-alive thread calls this; Invoke runs the same method again on the UI
			// thread, which then takes the path below.
			if (StartForm.InvokeRequired)
			{
				StartForm.Invoke(new MethodInvoker(ConnectionLost));
				return;
			}
			// No server logout is sent here; the profile file lock is released, the modules are
			// logged off and the menu is updated.
			ConfigurationClass.WebweaverConfiguration.ProfileFileLock.UnLockFile();
			StartForm.LogoffPlugins();
			StartForm.SetLoginState();
		}

		#region Login / logout

		/// <summary>
		/// Logs in with the profile data in the configuration (read by GetUserProfile or set by the
		/// temporary login); after the login the modules are initialised and the session is kept alive.
		/// </summary>
		public bool DoLogin()
		{
			if (InvokeRequired)
			{
				// Marshals to the UI thread and hands back the result of the call made there.
				return (bool)Invoke(new Func<bool>(DoLogin));
			}
			Cursor.Current = Cursors.WaitCursor;
			ConfigurationClass.SingleServerAuthentification.Login();
			if (ConfigurationClass.SingleServerAuthentification.IsInSystem)
			{
				LostConnection = false;
				WebWeaverDesktopLoggingOff = false;
				WebweaverResources.GetAdditionalResourcesFromServer();
				CheckForUpdate();
				// Plugins are numbered from 1 to NumberOfPlugins; an exception in one is logged
				// and the loop goes on with the next.
				for (int i = 1; i <= WebweaverPlugins.NumberOfPlugins; i++)
				{
					try
					{
						WebweaverPlugins.PluginList[i].InitPlugin();
					}
					catch (Exception ex)
					{
						Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
					}
				}
				// A thread left from an earlier login is stopped before the new one is created, so
				// only one keep-alive runs.
				if (sessionThread != null)
				{
					sessionThread.Stop();
				}
				sessionThread = new SessionThread();
				EnableModulesPerPlattform();
			}
			SetLoginState();
			Cursor.Current = Cursors.Default;
			// The result is read from IsInSystem, which is true only if the server login
			// succeeded.
			return ConfigurationClass.SingleServerAuthentification.IsInSystem;
		}

		/// <summary>
		/// Reads the profile and logs in with it.
		/// </summary>
		public void DoLoginAs(string profileName)
		{
			ConfigurationClass.WebweaverConfiguration.GetUserProfile(profileName);
			// The name is stored even when the profile could not be read; DoLogin is only called
			// if it was read.
			ConfigurationClass.WebweaverConfiguration.profile = profileName;
			if (ConfigurationClass.WebweaverConfiguration.ProfileRead)
			{
				DoLogin();
			}
		}

		/// <summary>
		/// Stops the running modules, logs them off and logs out at the server.
		/// </summary>
		public void DoLogout()
		{
			// True only while this method runs; it is reset at the end.
			WebWeaverDesktopLoggingOff = true;
			LogoffPlugins();
			// When Logout returns false the session is ended locally: IsInSystem is cleared and
			// the profile lock released.
			if (!ConfigurationClass.SingleServerAuthentification.Logout())
			{
				// the server could not end the session (not reached, or it no longer knows it): it ends here
				ConfigurationClass.SingleServerAuthentification.IsInSystem = false;
				ConfigurationClass.WebweaverConfiguration.ProfileFileLock.UnLockFile();
			}
			SetLoginState();
			WebWeaverDesktopLoggingOff = false;
		}

		private void LogoffPlugins()
		{
			// The keep-alive stops before the modules log off, and the field is cleared so DoLogin
			// later starts a fresh thread.
			if (sessionThread != null)
			{
				sessionThread.Stop();
				sessionThread = null;
			}
			// stopped first: their stop (e.g. deleting the opened files at the exit) needs what the logoff clears
			WebweaverPlugins.ResetPluginList();
			for (int i = 1; i <= WebweaverPlugins.NumberOfPlugins; i++)
			{
				try
				{
					WebweaverPlugins.PluginList[i].LogoffPlugin();
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				}
			}
			// Resources loaded from the server at login are dropped last.
			WebweaverResources.ClearAdditionalResources();
		}

		/// <summary>
		/// When the server's version is newer, the update information for this platform is shown.
		/// </summary>
		private void CheckForUpdate()
		{
			try
			{
				string serverVersion = ConfigurationClass.WebweaverConfiguration.minimalVersion;
				// Returns without a dialog when the server gave no minimum version or no update is
				// needed; a non-portable Windows install shows no dialog either.
				if (string.IsNullOrEmpty(serverVersion) || !new WebWeaverUpdate().IsUpdateNeeded(serverVersion))
				{
					return;
				}
				if (WebweaverConfigurationClass.IsPortable)
				{
					new PortableUpdateInfo(serverVersion).ShowDialog();
				}
				else if (WebweaverConfigurationClass.osVersion != "Windows")
				{
					new LinuxUpdateInfo(serverVersion).ShowDialog();
				}
			}
			catch (Exception ex)
			{
				// Errors are only logged, so a failed check never stops the login that called it.
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}

		#endregion

		#region Appearance

		/// <summary>
		/// Shows only the buttons of the modules the server enables for this platform
		/// (enabled_desktop_modules, names of the module files without ".dll"); an empty list enables all.
		/// </summary>
		public void EnableModulesPerPlattform()
		{
			foreach (Control control in ModuleButtonPanel.Controls)
			{
				SetModuleButtonVisibility(control);
			}
		}

		private void SetModuleButtonVisibility(Control control)
		{
			// Controls without a plugin in Tag, such as MainButton, are left visible.
			Plugin.IPlugin plugin = control.Tag as Plugin.IPlugin;
			if (plugin == null)
			{
				return;
			}
			string moduleName = Path.GetFileNameWithoutExtension(plugin.FileName);
			// Blank entries do not count: a list holding only "" or " " shows every module.
			bool anyModuleListed = ConfigurationClass.WebweaverConfiguration.enabledModulesPerPlattformList.Exists(name => name.Trim() != string.Empty);
			// Exact name match: with the list {"Mail"}, a plugin file Mail.dll gives moduleName
			// "Mail" and stays visible, while Chat.dll is hidden.
			control.Visible = !anyModuleListed || ConfigurationClass.WebweaverConfiguration.enabledModulesPerPlattformList.Contains(moduleName);
		}

		/// <summary>
		/// Builds the bar again: skin image of the main button, one button per activated module,
		/// window opacity.
		/// </summary>
		public void ResetWeabweaverAppereance()
		{
			// The panel is emptied and MainButton is added back first, so it always stays at the
			// left of the bar.
			ModuleButtonPanel.Controls.Clear();
			// The separate login image is used only while logged out and with UseExtraIconForLogin
			// set; all other cases use the main symbol.
			Image mainImage = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + (ConfigurationClass.SingleServerAuthentification.IsInSystem || !ConfigurationClass.WebweaverConfiguration.UseExtraIconForLogin ? "w23d_main_symbol.png" : "w23d_main_symbol_login.png"));
			MainButton.Image = mainImage;
			// Without a skin image the button shows the letter "W".
			MainButton.Text = mainImage == null ? "W" : string.Empty;
			ModuleButtonPanel.Controls.Add(MainButton);
			for (int i = 1; i <= WebweaverPlugins.NumberOfPlugins; i++)
			{
				Plugin.IPlugin plugin = WebweaverPlugins.PluginList[i];
				if (plugin == null || !plugin.IsActivated)
				{
					continue;
				}
				Button moduleButton = new Button();
				moduleButton.Size = MainButton.Size;
				moduleButton.Tag = plugin;
				moduleButton.Image = WebweaverPlugins.GetNormalImageOfPlugin(i);
				moduleButton.Text = moduleButton.Image == null ? plugin.PluginName : string.Empty;
				if (moduleButton.Image == null)
				{
					moduleButton.AutoSize = true;
				}
				// Copy of the loop variable, so each button's handlers keep their own plugin
				// number and not the value i has after the loop.
				int pluginNumber = i;
				moduleButton.Click += delegate { WebweaverPlugins.StartPlugin(pluginNumber); };
				// When the plugin has no hover image the current image stays; MouseLeave then sets
				// the normal image back.
				moduleButton.MouseEnter += delegate { moduleButton.Image = WebweaverPlugins.GetHoverImageOfPlugin(pluginNumber) ?? moduleButton.Image; };
				moduleButton.MouseLeave += delegate { moduleButton.Image = WebweaverPlugins.GetNormalImageOfPlugin(pluginNumber); };
				ModuleToolTip.SetToolTip(moduleButton, plugin.PluginName);
				ModuleButtonPanel.Controls.Add(moduleButton);
			}
			Opacity = WebweaverConfigurationClass.mainWindowOpacity;
			// New buttons start visible, so the server's module list is applied again to the
			// rebuilt bar.
			EnableModulesPerPlattform();
		}

		/// <summary>
		/// Called after the language was changed in the options: the running modules are stopped and
		/// initialised again, the texts are set anew.
		/// </summary>
		public void ChangeWebweaverLanguage()
		{
			// True while the texts and modules are rebuilt; cleared at the end of the method.
			WebweaverLanguageChanging = true;
			SetMenuTexts();
			SetLoginState();
			if (ConfigurationClass.SingleServerAuthentification.IsInSystem)
			{
				ConfigurationClass.SingleServerAuthentification.SetLocale();
				for (int i = 1; i <= WebweaverPlugins.NumberOfPlugins; i++)
				{
					try
					{
						// The running state is read before anything is called on the module,
						// because the calls below may change it.
						bool wasRunning = WebweaverPlugins.PluginList[i].PluginStatus;
						// InitPlugin builds the module's settings page anew: keep what was entered on it
						WebweaverPlugins.PluginList[i].SavePluginSettings();
						if (wasRunning)
						{
							// For a module that was running, StartPlugin is called both before and
							// after InitPlugin.
							WebweaverPlugins.StartPlugin(i);
						}
						WebweaverPlugins.PluginList[i].InitPlugin();
						if (wasRunning)
						{
							WebweaverPlugins.StartPlugin(i);
						}
					}
					catch (Exception ex)
					{
						Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
					}
				}
			}
			ResetWeabweaverAppereance();
			WebweaverLanguageChanging = false;
		}

		private void SetMenuTexts()
		{
			LoginAsContextMenuItem.Text = WebweaverResources.GetString("Main.LoginAsContextMenuItem.Text");
			TempLoginAsContextMenuItem.Text = WebweaverResources.GetString("Main.TempLoginAsContextMenuItem.Text");
			LogoffContextMenuItem.Text = WebweaverResources.GetString("Main.LogoffContextMenuItem.Text");
			ShowProfileContextMenuItem.Text = WebweaverResources.GetString("Main.ShowProfileContextMenuItem.Text");
			SystemMessagesContextMenuItem.Text = WebweaverResources.GetString("Main.SystemMessagesContextMenuItem.Text");
			ProfileManagerContextMenuItem.Text = WebweaverResources.GetString("Main.ProfileManagerContextMenuItem.Text");
			OptionsContextMenuItem.Text = WebweaverResources.GetString("Main.OptionsContextMenuItem.Text");
			AboutContextMenuItem.Text = WebweaverResources.GetString("Main.AboutContextMenuItem.Text");
			ExitContextMenuItem.Text = WebweaverResources.GetString("Main.ExitContextMenuItem.Text");
		}

		/// <summary>
		/// Menu items and title after a login or logout.
		/// </summary>
		private void SetLoginState()
		{
			// Read once, so all menu items and the title reflect the same state.
			bool isInSystem = ConfigurationClass.SingleServerAuthentification.IsInSystem;
			LogoffContextMenuItem.Enabled = isInSystem;
			ShowProfileContextMenuItem.Enabled = isInSystem;
			SystemMessagesContextMenuItem.Enabled = isInSystem;
			TempLoginAsContextMenuItem.Visible = ConfigurationClass.WebweaverConfiguration.IsTempLoginVersion;
			// Logged in, this shows the real name with the account in parentheses, e.g. "Name
			// (user1)"; logged out, a resource text.
			LoginNameContextMenuItem.Text = isInSystem ? ConfigurationClass.WebweaverConfiguration.userNameInReality + " (" + ConfigurationClass.WebweaverConfiguration.username + ")" : WebweaverResources.GetString("Main.NotSignedInContextMenuItem.Text");
			Text = isInSystem ? "WebWeaver Desktop - " + ConfigurationClass.WebweaverConfiguration.username : "WebWeaver Desktop";
		}

		#endregion

		#region Event handlers

		private void MainButtonClick(object sender, EventArgs e)
		{
			// Opens the menu just below the button, at its lower left corner.
			MainContextMenu.Show(MainButton, new Point(0, MainButton.Height));
		}

		private void TrayIconDoubleClick(object sender, EventArgs e)
		{
			Show();
			Activate();
		}

		private void LoginAsContextMenuItemClick(object sender, EventArgs e)
		{
			// The dialog does the login itself; the menu is refreshed after it closes in either
			// case.
			new LoginAs().ShowDialog();
			SetLoginState();
		}

		private void TempLoginAsContextMenuItemClick(object sender, EventArgs e)
		{
			new TempLogin().ShowDialog();
			SetLoginState();
		}

		private void LogoffContextMenuItemClick(object sender, EventArgs e)
		{
			DoLogout();
		}

		private void ShowProfileContextMenuItemClick(object sender, EventArgs e)
		{
			new ShowProfile().ShowDialog();
		}

		private void SystemMessagesContextMenuItemClick(object sender, EventArgs e)
		{
			new SystemMessagesForm().Show();
		}

		private void ProfileManagerContextMenuItemClick(object sender, EventArgs e)
		{
			ProfileManager profileManager = new ProfileManager();
			// Yes means the profile manager chose a profile to log in with; a running session is
			// ended first.
			if (profileManager.ShowDialog() == DialogResult.Yes)
			{
				if (ConfigurationClass.SingleServerAuthentification.IsInSystem)
				{
					DoLogout();
				}
				DoLoginAs(profileManager.doLoginForName);
			}
		}

		private void OptionsContextMenuItemClick(object sender, EventArgs e)
		{
			new OptionsDialog().ShowDialog();
		}

		private void AboutContextMenuItemClick(object sender, EventArgs e)
		{
			new AboutForm().ShowDialog();
		}

		private void ExitContextMenuItemClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Option "log off while the screen is locked" (Windows): log off at the lock, log in again
		/// with the profile at the unlock.
		/// </summary>
		private void SystemEventsSessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
		{
			// Does nothing unless the lock option is set; switch reasons other than lock and
			// unlock are ignored.
			if (!WebweaverConfigurationClass.SwitchOnWindowsConsoleLock)
			{
				return;
			}
			// Only a lock while logged in leads to a logout and marks the relogin for the unlock.
			if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionLock && ConfigurationClass.SingleServerAuthentification.IsInSystem)
			{
				WebweaverConfigurationClass.ScreenLocked = true;
				WasLoggedInAtScreenLock = true;
				DoLogout();
			}
			else if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionUnlock && WasLoggedInAtScreenLock)
			{
				WebweaverConfigurationClass.ScreenLocked = false;
				// Logs in again with the profile stored in the configuration at the time of the
				// unlock.
				DoLoginAs(ConfigurationClass.WebweaverConfiguration.profile);
				WasLoggedInAtScreenLock = false;
			}
		}

		private void MainFormMove(object sender, EventArgs e)
		{
			// Updated on every move, so the position saved at closing is the last one.
			ConfigurationClass.WebweaverConfiguration.mainWindowPosition = Location;
		}

		private void MainFormClosing(object sender, FormClosingEventArgs e)
		{
			// Removing the static handler stops lock events from reaching a form that is closing.
			Microsoft.Win32.SystemEvents.SessionSwitch -= new Microsoft.Win32.SessionSwitchEventHandler(SystemEventsSessionSwitch);
			WebweaverConfigurationClass.WebWeaverDesktopClosing = true;
			if (ConfigurationClass.SingleServerAuthentification.IsInSystem)
			{
				// The logout comes before the configuration is saved.
				DoLogout();
			}
			ConfigurationClass.WebweaverConfiguration.SaveWebWeaverConfiguration();
			// Disposing the tray icon removes it from the notification area.
			ConfigurationClass.TrayIcon.Dispose();
		}

		#endregion
	}
}
