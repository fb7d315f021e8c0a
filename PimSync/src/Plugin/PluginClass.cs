/*
 * Implements the host's IPlugin contract for a sync module. It loads the module's icons, builds a
 * settings panel of checkboxes and buttons, keeps the module options and a list of sync
 * configurations in pimsync_module.xml, and shows or hides the MainSync window. All shared state
 * lives in static fields, so every instance sees the same lists, window and database-lock flag.
 * The constructor reads the saved settings. InitPlugin then builds the controls, acquires the
 * database path once per login, re-reads the settings, recreates the window and may start an
 * automatic sync. ShowPluginSettings and SaveSettings both use controls that only InitPlugin
 * creates, so they need it to run first; LogoffPlugin writes the database and resets the per-login
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using PimSync;
using PriveTix;
using MideTec;

namespace Plugin
{
	/// <summary>
	/// The host talks to this class only through its IPlugin members; the static fields below hold
	/// state that outlives any single instance.
	/// </summary>
	public class PluginClass : IPlugin
	{
		/// <summary>
		/// Backing value for PluginStatus; InitPlugin sets it to false when building the settings
		/// controls throws.
		/// </summary>
		public static bool pimSyncPluginState = false;
		/// <summary>
		/// The sync window shared by all instances. InitPlugin disposes and replaces it, and
		/// LogoffPlugin sets it to null. StartPlugin reads AutomaticSyncModusActive from it, so
		/// InitPlugin must have run first.
		/// </summary>
		public static MainSync mainForm = null;
		public static int xStartPos = 0;
		public static int yStartPos = 0;
		public static int xSize = 0;
		public static int ySize = 0;
		/// <summary>
		/// Module on/off flag, loaded from the ModuleActivated element and copied back from
		/// moduleActivatedCheckBox in SaveSettings.
		/// </summary>
		private static bool activated = true;
		private static string nameOfPlugin;
		/// <summary>
		/// When false, SaveSettings writes every IsSelected element as "false", so no selection
		/// survives the next ReadSettings.
		/// </summary>
		public static bool saveSelectedSyncsAtClosing = true;
		public static bool automaticSyncAtLogin = false;
		public static bool showSummaryAfterAutomaticSync = false;
		public static bool controlSyncChangesCheckBoxState = true;
		public static string outlookSyncPath = String.Empty;
		public static string outlookSyncFolderId = String.Empty;

		/// <summary>
		/// True once XMLStore.SetPathToDataBaseFile has returned true. While it is false,
		/// StartPlugin tries again and refuses to open the window if that fails.
		/// </summary>
		public static bool dbLocked = false;
		/// <summary>
		/// Makes InitPlugin acquire the database path only once per login; LogoffPlugin clears it.
		/// </summary>
		public static bool initDoneForCurrentLogin = false;

		/// <summary>
		/// Sync configurations whose CurrentLogin equals the logged-in user; ReadSettings rebuilds
		/// it from the file.
		/// </summary>
		public static List<SyncObject> syncConfigurationList = new List<SyncObject>();
		/// <summary>
		/// Pending configurations that SaveSettings merges into syncConfigurationList and then
		/// clears. An entry with the same Login and ObjectType replaces the existing one.
		/// </summary>
		public static List<SyncObject> tempSyncConfigurationList = new List<SyncObject>();
		/// <summary>
		/// File entries stored under another CurrentLogin. SaveSettings writes them back unchanged,
		/// so one user's save keeps the other users' entries in the shared file.
		/// </summary>
		public static List<SyncObject> notUsedSyncConfigurationList = new List<SyncObject>();
		private int Id = 5;
		private Image pluginIconNormal;
		private Image pluginIconHover;
		/// <summary>
		/// Checked by both the constructor and InitPlugin; while it is true, neither touches the
		/// icon fields.
		/// </summary>
		public static bool iconLoaded = false;
		
		/// <summary>
		/// Created by InitPlugin only when automatic sync at login applies.
		/// </summary>
		public static AutomaticSyncThread syncThread;
		
		public static GenerateDatabaseProcessForm generateProcessForm;
		public static int numberOFMaxCalendarEntriesSendingToPlattform = 1200;
		
		//Normal Settings Panel
		private static Panel normalSettingsPanel;
		/// <summary>
		/// Sits directly on the host panel, while the other controls go into normalSettingsPanel,
		/// which this checkbox enables and disables.
		/// </summary>
		private static CheckBox moduleActivatedCheckBox;
		private static CheckBox saveSelectedSyncsAtClosingCheckBox;
		private static CheckBox automaticSyncAtLoginCheckBox;
		private static CheckBox showSummaryAfterAutomaticSyncCheckBox;

		private static Button outlookSettingsButton;
		private static Button thunderbirdSettingsButton;
		private static Button resetCurrentDataBaseButton;
		
		#region Initialization
		/// <summary>
		/// Reads the saved settings first, then loads the name and icons. Any exception during that
		/// loading is swallowed, leaving the icons null. InitPlugin repeats the same lookup.
		/// </summary>
		public PluginClass()
		{
			// read settings from config file
			this.ReadPluginSettings();

			try
			{
				PluginClass.nameOfPlugin = WebweaverResources.GetString("PimSync.NameOfPlugin.Text");
				
				if (!iconLoaded)
				{
					// The legacy skin uses GIF icons and the new internal skin uses PNG icons.
					// Each pair comes from customSkinPath only when both files exist there;
					// otherwise it comes from embedded resources. The legacy hover file is named
					// pimsync_hover.gif on disk but pimsync_over.gif as a resource.
					if (WebweaverConfigurationClass.UseNewInternalSkin == false) {
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync.gif") && File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync_hover.gif")) {
							this.pluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync.gif");
							this.pluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync_hover.gif");
						}
						else {
							Stream ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync.gif");
							this.pluginIconNormal = Image.FromStream(ms);
							ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync_over.gif");
							this.pluginIconHover = Image.FromStream(ms);
						}
					}
					else {
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync.png") && File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync_over.png")) {
							this.pluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync.png");
							this.pluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync_over.png");
						}
						else {
							Stream ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync.png");
							this.pluginIconNormal = Image.FromStream(ms);
							ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync_over.png");
							this.pluginIconHover = Image.FromStream(ms);
						}
					}
				}
			}
			catch (Exception) {}
		}
		
		/// <summary>
		/// Rebuilds the name, icons and settings controls, acquires the database path once per
		/// login, reloads the settings and recreates the sync window. A failure while building the
		/// controls only marks the plugin state false; the steps after that still run.
		/// </summary>
		public void InitPlugin()
		{
			PluginClass.nameOfPlugin = WebweaverResources.GetString("PimSync.NameOfPlugin.Text");
			
			// handle the icons
			try
			{
				if (!iconLoaded)
				{
					if (WebweaverConfigurationClass.UseNewInternalSkin == false) {
					
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync.gif") && File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync_hover.gif"))
						{
							this.pluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync.gif");
							this.pluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync_hover.gif");
						}
						else
						{
							Stream ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync.gif");
							this.pluginIconNormal = Image.FromStream(ms);
							ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync_over.gif");
							this.pluginIconHover = Image.FromStream(ms);
						}
					}
					else {
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync.png") && File.Exists(WebweaverConfigurationClass.customSkinPath + "pimsync_over.png")) {
							this.pluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync.png");
							this.pluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "pimsync_over.png");
						}
						else {
							Stream ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync.png");
							this.pluginIconNormal = Image.FromStream(ms);
							ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.pimsync_over.png");
							this.pluginIconHover = Image.FromStream(ms);
						}
					}
				}
				
				// Normal Settings
				normalSettingsPanel = new Panel();
				
				// Placed at y 20 on the host panel. The other controls' y values are relative to
				// normalSettingsPanel, which ShowPluginSettings places at y 40, so y 5 appears at
				// 45 on screen.
				moduleActivatedCheckBox = new CheckBox();
				moduleActivatedCheckBox.FlatStyle = FlatStyle.System;
				moduleActivatedCheckBox.Location = new Point(25, 20);
				moduleActivatedCheckBox.Size = new Size(400, 24);
				moduleActivatedCheckBox.TabIndex = 0;
				moduleActivatedCheckBox.Text = WebweaverResources.GetString("Browser.ModuleActivatedCheckBox.Text");
				moduleActivatedCheckBox.CheckedChanged += new EventHandler(ModuleActivatedCheckBoxCheckedChanged);
				
				saveSelectedSyncsAtClosingCheckBox = new CheckBox();
				saveSelectedSyncsAtClosingCheckBox.Text = WebweaverResources.GetString("PimSync.SaveSelectedSyncsAtClosingCheckBox.Text");
				saveSelectedSyncsAtClosingCheckBox.Size = new Size(400, 24);
				saveSelectedSyncsAtClosingCheckBox.Location = new Point(25, 5);
				// The checked states come from the fields that the constructor's ReadSettings call
				// filled.
				saveSelectedSyncsAtClosingCheckBox.Checked = PluginClass.saveSelectedSyncsAtClosing;
				
				automaticSyncAtLoginCheckBox = new CheckBox();
				automaticSyncAtLoginCheckBox.Text = WebweaverResources.GetString("PimSync.AutomaticSyncAtLoginCheckBox.Text");
				automaticSyncAtLoginCheckBox.Size = new Size(400, 24);
				automaticSyncAtLoginCheckBox.Location = new Point(25, 30);
				automaticSyncAtLoginCheckBox.Checked = PluginClass.automaticSyncAtLogin;
				
				showSummaryAfterAutomaticSyncCheckBox = new CheckBox();
				showSummaryAfterAutomaticSyncCheckBox.Text = WebweaverResources.GetString("PimSync.ShowSummaryAfterAutomticSyncCheckBox.Text");
				showSummaryAfterAutomaticSyncCheckBox.Size = new Size(400, 24);
				showSummaryAfterAutomaticSyncCheckBox.Location = new Point(25, 55);
				showSummaryAfterAutomaticSyncCheckBox.Checked = PluginClass.showSummaryAfterAutomaticSync;
				
				// Attached after Checked has been set, so the initial value fires nothing. The
				// next line therefore applies the dependent Enabled state by hand.
				automaticSyncAtLoginCheckBox.CheckedChanged += new EventHandler(AutomaticSyncAtLoginCheckBoxCheckedChanged);
				showSummaryAfterAutomaticSyncCheckBox.Enabled = automaticSyncAtLoginCheckBox.Checked;

				outlookSettingsButton = new Button();
				outlookSettingsButton.Text = WebweaverResources.GetString("PimSync.OutlookSettingsButton.Text");
				// AutoSize is turned on only when osVersion is exactly "Windows"; on other systems
				// the buttons keep their default size.
				outlookSettingsButton.AutoSize = WebweaverConfigurationClass.osVersion == "Windows" ? true : false;
				outlookSettingsButton.Location = new Point(25, 80);
				outlookSettingsButton.Click += new EventHandler(OutlookSettingsButtonClick);

				// On "MacOS" and "UNIX" this settings button stays visible but disabled; the other
				// buttons are unaffected.
				if ((WebweaverConfigurationClass.osVersion == "MacOS")
				    || (WebweaverConfigurationClass.osVersion == "UNIX")) {
					outlookSettingsButton.Enabled = false;
				}

				thunderbirdSettingsButton = new Button();
				thunderbirdSettingsButton.Text = WebweaverResources.GetString("PIMSync.ThunderbirdSettingsButton.Text");
				thunderbirdSettingsButton.AutoSize = WebweaverConfigurationClass.osVersion == "Windows" ? true : false;
				thunderbirdSettingsButton.Location = new Point(25, 110);
				thunderbirdSettingsButton.Click += new EventHandler(ThunderbirdSettingsButtonClick);
				
				resetCurrentDataBaseButton = new Button();
				resetCurrentDataBaseButton.Text = WebweaverResources.GetString("PimSync.ResetCurrentDataBaseButton.Text");
				resetCurrentDataBaseButton.AutoSize = WebweaverConfigurationClass.osVersion == "Windows" ? true : false;
				resetCurrentDataBaseButton.Location = new Point(25, 145);
				resetCurrentDataBaseButton.Click += new EventHandler(ResetCurrentDataBaseButtonClick);

				// Set last, after the handler has been attached. Turning the box on here fires
				// ModuleActivatedCheckBoxCheckedChanged and enables normalSettingsPanel; leaving
				// it off fires nothing.
				moduleActivatedCheckBox.Checked = PluginClass.activated;
			}
			catch (Exception ex)
			{
				// Only the plugin state is marked false; the database, settings and window steps
				// below still run.
				PluginClass.pimSyncPluginState = false;
				ex.ToString();
			}
			
			// The database path and its lock are acquired only on the first InitPlugin after each
			// login; later calls keep the existing dbLocked value.
			if (!PluginClass.initDoneForCurrentLogin)
			{
				PluginClass.dbLocked = XMLStore.SetPathToDataBaseFile();
			}
			
			//Read settings from config file
			PluginClass.ReadSettings();

			// The old window is disposed before a fresh one is built, so an InitPlugin repeated
			// within one login leaves no earlier window behind.
			if (PluginClass.mainForm != null) {
				PluginClass.mainForm.Dispose();
			}
			PluginClass.mainForm = new PimSync.MainSync();
			
			// check if automatic sync is selected
			try
			{
				// Starts an automatic sync only when it is enabled and this InitPlugin does not
				// come from a screen unlock or a language change. Those re-initialisations
				// therefore never start a second sync.
				if (PluginClass.automaticSyncAtLogin && !Webweaver.MainForm.WasLoggedInAtScreenLock && !Webweaver.MainForm.WebweaverLanguageChanging) {
					PluginClass.syncThread = new AutomaticSyncThread();
				}
			}
			catch (Exception ex) {
				ex.ToString();
			}

			// Set unconditionally, even when earlier steps failed, so later InitPlugin calls in
			// this login skip the database lock step.
			PluginClass.initDoneForCurrentLogin = true;
		}
		#endregion
		
		#region Properties
		
		public string FileName
		{
			get 
			{
				// Returns only the file name of the executing assembly, without its directory.
				FileInfo fI = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
				return fI.Name;
			}
		}
		
		public string PluginName
		{
			get { return PluginClass.nameOfPlugin; }
		}
		
		/// <summary>
		/// Reads and writes the static flag, so every instance shares the same value; the setter
		/// does not update the checkbox.
		/// </summary>
		public bool IsActivated
		{
			get { return PluginClass.activated; }
			set { PluginClass.activated = value; }
		}
		
		/// <summary>
		/// The fixed value 5 assigned at the field.
		/// </summary>
		public int PluginID
		{
			get { return this.Id; }
		}
		
		public Image PluginImageNormal
		{
			get { return pluginIconNormal; }
		}
		
		public Image PluginImageHover
		{
			get { return pluginIconHover; }
		}
		
		/// <summary>
		/// Shares pimSyncPluginState with InitPlugin's failure handling.
		/// </summary>
		public bool PluginStatus
		{
			get { return PluginClass.pimSyncPluginState; }
			set { PluginClass.pimSyncPluginState = value; }
		}
		#endregion
		
		// Start the plugin
		public bool StartPlugin()
		{
			// check if automatic sync is running
			if (PluginClass.mainForm.AutomaticSyncModusActive) {
				// The manual window is refused while an automatic sync is running; the caller
				// receives false.
				MessageBox.Show(WebweaverResources.GetString("PimSync.ManualSyncCannotOpenWhileAutomaticSyncRunning.Text"),
				                WebweaverResources.GetString("PimSync.ManualSyncCannotOpenWhileAutomaticSyncRunning.Title"),
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Asterisk);
				
				return false;
			}
			
			// check if other dbLock exists
			if (!PluginClass.dbLocked)
			{
				// Tries again to acquire the database; a false result means the database file
				// could not be claimed. The message then reports that it is used by another
				// program.
				PluginClass.dbLocked = XMLStore.SetPathToDataBaseFile();
				if (!PluginClass.dbLocked)
				{
					MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.DatabaseIsUsedByAnotherProgram.Text"),
					                WebweaverResources.GetString("PimSync.MainSyncForm.DatabaseIsUsedByAnotherProgram.Title"),
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Exclamation);
					return false;
				}
			}
			
			// Shows the existing window instead of creating one, so the state it kept since
			// InitPlugin is preserved.
			PluginClass.mainForm.Show();
			return true;
		}
		
		// Stop the plugin
		public bool StopPlugin()
		{
			try 
			{ 
				if (PluginClass.mainForm != null) 
				{ 
					// Hides rather than closes, so StartPlugin can show the same window again.
					PluginClass.mainForm.Hide(); 
				} 
				// Lets pending window messages, including the hide, be processed before returning.
				Application.DoEvents(); 
				return true; 
			}
			catch (Exception) 
			{ 
				// Any exception from hiding is reported to the host only as false.
				return false; 
			}
		}
		
		// handle plugin events
		public void HandlePluginEvents()
		{
		}
		
		#region Settings
		//Shows the settings of the plugin in the passed panel
		public void ShowPluginSettings(ref Panel pluginPanel)
		{
			// Fills the host's panel with the controls that InitPlugin created. Adding a WinForms
			// control to a new parent moves it there, so calling this again reuses the same
			// controls.
			pluginPanel.Location = new Point(0,0);
			pluginPanel.Name = "PluginPanel";
			pluginPanel.Size = new Size(596,320);
			pluginPanel.TabIndex = 0;
	
			pluginPanel.SuspendLayout();

			pluginPanel.Controls.Add(moduleActivatedCheckBox);
			// Resets the checkbox to the stored flag, dropping any unsaved change from an earlier
			// display; the panel's Enabled state is set to match.
			moduleActivatedCheckBox.Checked = PluginClass.activated;
			normalSettingsPanel.Enabled = PluginClass.activated;
			normalSettingsPanel.Location = new Point(0, 40);
			normalSettingsPanel.Size = new Size(554, 254);
			normalSettingsPanel.Controls.Add(saveSelectedSyncsAtClosingCheckBox);
			normalSettingsPanel.Controls.Add(automaticSyncAtLoginCheckBox);
			normalSettingsPanel.Controls.Add(showSummaryAfterAutomaticSyncCheckBox);
			normalSettingsPanel.Controls.Add(outlookSettingsButton);
			normalSettingsPanel.Controls.Add(thunderbirdSettingsButton);
			normalSettingsPanel.Controls.Add(resetCurrentDataBaseButton);
			pluginPanel.Controls.Add(normalSettingsPanel);
		}
		
		//Save the settings
		public void SavePluginSettings()
		{
			// Forwards to the static SaveSettings, which reads the settings controls and so needs
			// InitPlugin to have run.
			SaveSettings();
		}
		
		//Read the settings
		public void ReadPluginSettings()
		{
			// Forwards to the static ReadSettings, which replaces both configuration lists.
			ReadSettings();
		}
		#endregion
		
		// handles Logoff events by closing databases
		public void LogoffPlugin()
		{
			// Does nothing when no user is logged in. Otherwise it writes the database, clears
			// this user's lists, drops the window reference without disposing it, and lets the
			// next InitPlugin acquire the database again. notUsedSyncConfigurationList is left as
			// it is.
			if (ConfigurationClass.WebweaverConfiguration.username != string.Empty)
			{
				XMLStore.WriteDataBaseFile(false);
				PluginClass.syncConfigurationList.Clear();
				PluginClass.tempSyncConfigurationList.Clear();
				PluginClass.mainForm = null;
				PluginClass.initDoneForCurrentLogin = false;
			}
		}
		
		#region Settings-Methods
		//Save the selected settings in an xml file
		public static void SaveSettings()
		{
			// Copies the checkbox states into the fields before writing, so what gets saved is
			// what the panel shows.
			PluginClass.activated = moduleActivatedCheckBox.Checked;
			PluginClass.saveSelectedSyncsAtClosing = saveSelectedSyncsAtClosingCheckBox.Checked;
			PluginClass.automaticSyncAtLogin = automaticSyncAtLoginCheckBox.Checked;
			PluginClass.showSummaryAfterAutomaticSync = showSummaryAfterAutomaticSyncCheckBox.Checked;

			// Merges the pending list. Example: a pending entry with Login "a" and ObjectType
			// "calendar" that matches an existing entry removes it, deletes that login and type's
			// entries for the current user from the store, writes the database, and adds the new
			// entry. Without a match, the entry is simply appended.
			if (PluginClass.tempSyncConfigurationList.Count > 0) {
				foreach (SyncObject syncObject in PluginClass.tempSyncConfigurationList) {
					bool toAdd = false;
					// Iterates over an array copy so that Remove and Add on syncConfigurationList
					// inside the loop do not disturb the enumeration.
					foreach (SyncObject syncObject2 in PluginClass.syncConfigurationList.ToArray()) {
						if ((syncObject2.Login == syncObject.Login)
						    && (syncObject2.ObjectType == syncObject.ObjectType))
						{
							PluginClass.syncConfigurationList.Remove(syncObject2);
							XMLStore tempXMLStore = new XMLStore();
							tempXMLStore.ReadAllEntries();
							tempXMLStore.DeleteAllEntriesForLoginAndObjectType(syncObject2.Login, syncObject2.ObjectType, ConfigurationClass.WebweaverConfiguration.username);
							XMLStore.WriteDataBaseFile(true);
							PluginClass.syncConfigurationList.Add(syncObject);
							toAdd = true;
						}
					}

					if (!toAdd) {
						PluginClass.syncConfigurationList.Add(syncObject);
					}
				}
			}
			// Cleared even when it was empty, so a pending entry is merged at most once.
			PluginClass.tempSyncConfigurationList.Clear();

			try
			{
				// Rewrites the whole file each time in UTF-8. Formatting.None is combined with
				// explicit newline text to give one element per line.
				XmlTextWriter xw = new XmlTextWriter(WebweaverConfigurationClass.ConfigFileStorePath + "pimsync_module.xml",System.Text.Encoding.UTF8);
				xw.Formatting = Formatting.None;
				
				xw.WriteStartElement("WebweaverModuleSettings");
				xw.WriteString(Environment.NewLine);
				xw.WriteStartElement("ModuleName");
				xw.WriteString(PluginClass.nameOfPlugin);
				xw.WriteEndElement();
				xw.WriteString(Environment.NewLine);
				xw.WriteStartElement("ModuleActivated");
				// Booleans are lower-cased because ReadSettings counts only the exact string
				// "true" as true.
				xw.WriteString(PluginClass.activated.ToString().ToLower());
				xw.WriteEndElement();
				xw.WriteString(Environment.NewLine);
				xw.WriteStartElement("SaveSelectedSyncsAtLogoff");
				xw.WriteString(PluginClass.saveSelectedSyncsAtClosing.ToString().ToLower());
				xw.WriteEndElement();
				xw.WriteString(Environment.NewLine);
				xw.WriteStartElement("AutomaticPerformSyncAtLogin");
				xw.WriteString(PluginClass.automaticSyncAtLogin.ToString().ToLower());
				xw.WriteEndElement();
				xw.WriteString(Environment.NewLine);
				xw.WriteStartElement("ShowSummaryAfterAutomaticSync");
				xw.WriteString(PluginClass.showSummaryAfterAutomaticSync.ToString().ToLower());
				xw.WriteEndElement();
				xw.WriteString(Environment.NewLine);
				xw.WriteStartElement("ControlSyncChangesCheckBoxState");
				xw.WriteString(PluginClass.controlSyncChangesCheckBoxState.ToString().ToLower());
				xw.WriteEndElement();
				xw.WriteString(Environment.NewLine);
				
				// used syncConfigList
				foreach (SyncObject so in PluginClass.syncConfigurationList) {
					xw.WriteStartElement("SingleSync");
					xw.WriteStartElement("CurrentLogin");
					// Used entries are stamped with the current username, so the next ReadSettings
					// for this user puts them back into syncConfigurationList.
					xw.WriteString(ConfigurationClass.WebweaverConfiguration.username);
					xw.WriteEndElement();
					xw.WriteStartElement("Login");
					xw.WriteString(so.Login);
					xw.WriteEndElement();
					xw.WriteStartElement("OutlookSyncPath");
					xw.WriteString(so.DestinationFolder);
					xw.WriteEndElement();
					xw.WriteStartElement("OutlookSyncFolderId");
					xw.WriteString(so.DestinationFolderId);
					xw.WriteEndElement();
					xw.WriteStartElement("SyncObjectType");
					xw.WriteString(so.ObjectType);
					xw.WriteEndElement();
					xw.WriteStartElement("PIMName");
					xw.WriteString(so.PIMName);
					xw.WriteEndElement();
					// The stored selection is written only when saving selections is enabled;
					// otherwise "false" is written.
					if (PluginClass.saveSelectedSyncsAtClosing) {
						xw.WriteStartElement("IsSelected");
						xw.WriteString(so.Selected.ToString().ToLower());
						xw.WriteEndElement();
					} else {
						xw.WriteStartElement("IsSelected");
						xw.WriteString("false");
						xw.WriteEndElement();
					}
					xw.WriteEndElement();
					xw.WriteString(Environment.NewLine);
				}
				
				// not used syncConfigList
				foreach (SyncObject so in PluginClass.notUsedSyncConfigurationList) {
					xw.WriteStartElement("SingleSync");
					xw.WriteStartElement("CurrentLogin");
					// Other users' entries keep their own CurrentUserLogin, so they stay outside
					// this user's list on the next read.
					xw.WriteString(so.CurrentUserLogin);
					xw.WriteEndElement();
					xw.WriteStartElement("Login");
					xw.WriteString(so.Login);
					xw.WriteEndElement();
					xw.WriteStartElement("OutlookSyncPath");
					xw.WriteString(so.DestinationFolder);
					xw.WriteEndElement();
					xw.WriteStartElement("OutlookSyncFolderId");
					xw.WriteString(so.DestinationFolderId);
					xw.WriteEndElement();
					xw.WriteStartElement("SyncObjectType");
					xw.WriteString(so.ObjectType);
					xw.WriteEndElement();
					xw.WriteStartElement("PIMName");
					xw.WriteString(so.PIMName);
					xw.WriteEndElement();
					if (PluginClass.saveSelectedSyncsAtClosing) {
						xw.WriteStartElement("IsSelected");
						xw.WriteString(so.Selected.ToString().ToLower());
						xw.WriteEndElement();
					} else {
						xw.WriteStartElement("IsSelected");
						xw.WriteString("false");
						xw.WriteEndElement();
					}
					xw.WriteEndElement();
					xw.WriteString(Environment.NewLine);
				}
				
				xw.WriteEndElement();
				xw.WriteString(Environment.NewLine);
				
				xw.Close();
			}
			catch(Exception ex)
			{
				// Write failures are swallowed; the in-memory fields and lists have already been
				// updated by then.
				ex.ToString();
			}
		}
		
		//Reads the Settings and put it in the local variables
		public static void ReadSettings()
		{
			XmlTextReader reader = null;
			try {
				// Both lists are cleared before the file is opened, so a missing or unreadable
				// file leaves them empty while the option fields keep their previous values.
				PluginClass.syncConfigurationList.Clear();
				PluginClass.notUsedSyncConfigurationList.Clear();
				reader = new XmlTextReader(WebweaverConfigurationClass.ConfigFileStorePath + "pimsync_module.xml");
				// With a null resolver, no external resources referenced by the file are fetched.
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.LocalName == "ModuleActivated"){
							// Only the exact text "true" gives true; any other text, including
							// "True", gives false. The ModuleName element has no branch and is
							// ignored.
							PluginClass.activated = reader.ReadString() == "true" ? true : false;
						} else if (reader.LocalName == "SaveSelectedSyncsAtLogoff") {
							PluginClass.saveSelectedSyncsAtClosing = reader.ReadString() == "true" ? true : false;
						} else if (reader.LocalName == "AutomaticPerformSyncAtLogin") {
							PluginClass.automaticSyncAtLogin = reader.ReadString() == "true" ? true : false;
						} else if (reader.LocalName == "ShowSummaryAfterAutomaticSync") {
							PluginClass.showSummaryAfterAutomaticSync = reader.ReadString() == "true" ? true : false;
						} else if (reader.LocalName == "ControlSyncChangesCheckBoxState") {
							PluginClass.controlSyncChangesCheckBoxState = reader.ReadString() == "true" ? true : false;
						} else if (reader.LocalName == "SingleSync") {
					   	// Each SingleSync element is read through a subtree and fills one new
					   	// SyncObject; its child element names decide which property each value
					   	// goes to.
					   	XmlReader inner = reader.ReadSubtree();
					   	SyncObject so = new SyncObject();
							while (inner.Read())
							{
								XmlReader innerInner = inner.ReadSubtree();
								while (innerInner.Read())
								{
									if (innerInner.LocalName == "CurrentLogin") {
										so.CurrentUserLogin = reader.ReadString();
									} else if (innerInner.LocalName == "Login") {
										so.Login = reader.ReadString();
									} else if (innerInner.LocalName == "OutlookSyncPath") {
										so.DestinationFolder = reader.ReadString();
									} else if (innerInner.LocalName == "OutlookSyncFolderId") {
										so.DestinationFolderId = reader.ReadString();
									} else if (innerInner.LocalName == "SyncObjectType") {
										so.ObjectType = reader.ReadString();
									} else if (innerInner.LocalName == "IsSelected") {
										// Convert.ToBoolean accepts "true" or "false" in any case
										// and throws on other text; that exception ends the whole
										// read through the catch below.
										so.Selected = Convert.ToBoolean(reader.ReadString());
									} else if (innerInner.LocalName == "PIMName") {
										so.PIMName = reader.ReadString();
									}
								}
								// check if login and objectType are valid
								if (so.CurrentUserLogin == ConfigurationClass.WebweaverConfiguration.username) {
									// Only these four object types receive Name and ObjectRight;
									// entries of other types are still added, but without those
									// values.
									if (so.ObjectType == "address" || so.ObjectType == "calendar" || so.ObjectType == "notes" || so.ObjectType == "tasks")
									{
										// For the user's own login, rights come from
										// userBaseRights. A right matches when it starts with the
										// object type, for example "calendar", and the last
										// matching right wins.
										if (so.Login == ConfigurationClass.WebweaverConfiguration.username) {
											foreach (string st in ConfigurationClass.WebweaverConfiguration.userBaseRights)
											{
												if (st.StartsWith(so.ObjectType))
												{
													so.Name = ConfigurationClass.WebweaverConfiguration.userNameInReality;
													so.ObjectRight = st;
												}
											}
										} else {
											// For any other login, the entry is looked up in
											// memberOfInstitutionsList, and that member's full
											// name and matching rights are used.
											foreach (MemberOfInstitutionEntry member in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
											{
												if (member.Login == so.Login)
												{
													foreach (string st in member.MemberRights)
													{
														if (st.StartsWith(so.ObjectType))
														{
															so.Name = member.FullName;
															so.ObjectRight = st;
														}
													}
												}
											}
										}
									}
									
									PluginClass.syncConfigurationList.Add(so);
								} else {
									PluginClass.notUsedSyncConfigurationList.Add(so);
								}
							}
						}
					}
				}
				reader.Close();
			}
			catch (Exception ex) { 
				ex.ToString();
			}
			finally {
				// Closes the reader on the error path as well; the earlier Close covers the normal
				// path.
				if (reader != null) {
					reader.Close();
				}
			}
		}
		#endregion

		#region Event-Methods
		// Activate or deactivate the plugin according the activated checkbox
		void ModuleActivatedCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Greys out every setting except the activation checkbox itself; the activated flag
			// changes only on SaveSettings.
			normalSettingsPanel.Enabled = moduleActivatedCheckBox.Checked;
		}
		
		void OutlookSettingsButtonClick(object sender, EventArgs e) {
			// Both settings dialogs need a logged-in user, since their data is per login.
			if (string.IsNullOrEmpty(ConfigurationClass.WebweaverConfiguration.username)) {
				MessageBox.Show(WebweaverResources.GetString("PimSync.YouCannotChangeSettingsWhenYouAreLoggedOut.Text"),
				                WebweaverResources.GetString("PimSync.YouCannotChangeSettingsWhenYouAreLoggedOut.Title"),
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Asterisk);
				return;
			}
			
			// Opened modally; the host waits until the dialog is closed.
			OutlookSettings outlookSettings = new PimSync.OutlookSettings();
			outlookSettings.SetForm();
			outlookSettings.ShowDialog();
		}
		
		/// <summary>
		/// After a Yes, the database is written once more, its file at XMLStore.filePath is
		/// deleted, and the path is set again. Any exception is swallowed without a message.
		/// </summary>
		void ResetCurrentDataBaseButtonClick(object sender, EventArgs e) {
			try {
				if (MessageBox.Show(WebweaverResources.GetString("PimSync.DoYouWantToResetCurrentSyncDatabase.Text"),
				                    WebweaverResources.GetString("PimSync.DoYouWantToResetCurrentSyncDatabase.Title"),
				                    MessageBoxButtons.YesNo,
				                    MessageBoxIcon.Exclamation) == DialogResult.Yes) {
					PimSync.XMLStore.WriteDataBaseFile(false);
					File.Delete(XMLStore.filePath);
					PimSync.XMLStore.SetPathToDataBaseFile();
				}
			} catch (Exception ex) {
				ex.ToString();
			}
		}
		
		/// <summary>
		/// Keeps the summary option usable only while automatic sync at login is checked.
		/// </summary>
		void AutomaticSyncAtLoginCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			showSummaryAfterAutomaticSyncCheckBox.Enabled = automaticSyncAtLoginCheckBox.Checked;
		}
		
		void ThunderbirdSettingsButtonClick(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(ConfigurationClass.WebweaverConfiguration.username)) {
				MessageBox.Show(WebweaverResources.GetString("PimSync.YouCannotChangeSettingsWhenYouAreLoggedOut.Text"),
				                WebweaverResources.GetString("PimSync.YouCannotChangeSettingsWhenYouAreLoggedOut.Title"),
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Asterisk);
				return;
			}
			
			// Same login guard and modal dialog flow as the other settings button.
			ThunderbirdSettings ts = new PimSync.ThunderbirdSettings();
			ts.SetForm();
			ts.ShowDialog();
			
		}
		#endregion
	}
}
