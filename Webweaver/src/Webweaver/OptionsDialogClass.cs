/*
 * Builds and runs the options dialog for the shared MainForm.WebweaverConfiguration object. The
 * constructor lays out the designer controls and adds an opacity slider and a connection-settings
 * group in code. It then copies configuration strings such as "true"/"false" and language names
 * into the controls and lists the profile files. When MainForm.ServerAuthentification.IsInSystem
 * is true, it also adds one tab per plugin. ConnectionSettingsButtonClicked stages proxy values in
 * private fields. OkButtonClick writes the controls and those staged values back, saves the
 * configuration, then saves plugin settings and refreshes the main form if any plugin's activation
 * changed.
 */
namespace Webweaver
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
    using System.IO;
   
	/// <summary>
	/// Zusammenfassung für OptionsDialogClass.
	/// </summary>
	public class OptionsDialogClass : System.Windows.Forms.Form 
	{
        private System.Windows.Forms.TabPage CommonTabPage;
        private System.Windows.Forms.GroupBox ProfileGroupBox;
        private System.Windows.Forms.CheckBox WindowsAutoStartCheckBox;
        private System.Windows.Forms.ComboBox LanguageComboBox;
        private System.Windows.Forms.GroupBox WindowsAutoStartGroupBox;
        private System.Windows.Forms.TabControl OptionsTabControl;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.ComboBox ProfileComboBox;
        private System.Windows.Forms.CheckBox AutoLoginCheckBox;
        private System.Windows.Forms.GroupBox LanguageGroupBox;
        private System.Windows.Forms.GroupBox DisplayOptionsGroupBox;
        private System.Windows.Forms.CheckBox ShowInTaskBarCheckBox;
        private System.Windows.Forms.CheckBox ShowInSystrayCheckBox;
        private System.Windows.Forms.GroupBox OpacityGroupBox;
        private System.Windows.Forms.TrackBar OpacityTrackBar;
        private System.Windows.Forms.Label OpacityStartLabel;
        private System.Windows.Forms.Label OpacityEndLabel;
        private System.Windows.Forms.Button ConnectionSettingsButton;
        private System.Windows.Forms.GroupBox ExtendedGroupBox;
        /// <summary>
        /// One tab page and one panel per plugin, where slot i belongs to PluginList[i+1]. Both
        /// stay null when the constructor returns early because the user is not in the system.
        /// </summary>
        private System.Windows.Forms.TabPage[] PluginTabPages;
        private System.Windows.Forms.Panel[] PluginPanels;
        /// <summary>
        /// Proxy values staged by ConnectionSettingsButtonClicked. OkButtonClick copies them into
        /// the configuration only while ExtendedConnectionSettingsDialogUsed is true.
        /// </summary>
        private string ProxyServerURL = "";
        private string ProxyServerPort = "";
        private string ProxyServerLogin = "";
        private string ProxyServerPassword = "";
        /// <summary>
        /// Language index shown at load. OkButtonClick compares against it to decide whether the
        /// program language must be switched.
        /// </summary>
        private int OldLanguageSelection;
        /// <summary>
        /// Read by OkButtonClick: when true, the main form's appearance is not reset even if plugin
        /// activation changed. Nothing in this class sets it.
        /// </summary>
        public bool RestartNeeded;
        private bool UseWindowsAuthentificationForProxyServer;
        /// <summary>
        /// Starts true, so the staged value means "use Internet Explorer settings" until the proxy
        /// dialog is confirmed with other choices.
        /// </summary>
        private bool UseInternetExplorerSettings = true;
        private bool ExtendedConnectionSettingsDialogUsed;
        private System.Windows.Forms.CheckBox SwitchLoginStatusAtWindowsConsoleLockCheckBox;
        private System.Windows.Forms.GroupBox SwitchLoginLogoffAtWindowsConsoleLockGroupBox;

        public OptionsDialogClass()
		{
            //
            // Erforderlich für die Unterstützung des Designers
            //
            InitializeComponent();
			// Set after InitializeComponent, so the designer values above are applied first and
			// DPI scaling comes afterwards.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			//
			// Set Window Size and Locations
			//
			Size = new System.Drawing.Size(Size.Width, Size.Height + 50);
			// Both buttons move down by the same 50 pixels the form just grew, so they keep their
			// place below the taller tab control.
			OkButton.Location = new System.Drawing.Point(OkButton.Location.X, OkButton.Location.Y + 50);
			DismissButton.Location = new System.Drawing.Point(DismissButton.Location.X, DismissButton.Location.Y + 50);
			OptionsTabControl.Size = new System.Drawing.Size(OptionsTabControl.Width, OptionsTabControl.Height + 50);
			// Height 160 leaves room for the opacity group added below at y 88 with height 60,
			// which ends at 148.
			DisplayOptionsGroupBox.Size = new System.Drawing.Size(DisplayOptionsGroupBox.Size.Width, 160);
			// Moved down 66 pixels to clear the taller display group above it.
			SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Location = new System.Drawing.Point(SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Location.X, SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Location.Y + 66);
			
			//
			//  Resource Manager oeffnen
			//
			WebweaverResourcesClass OptionsDialogResources = new WebweaverResourcesClass(typeof(OptionsDialogClass));
			//
			//	Transparency Opacity GroupBox
			//
			OpacityGroupBox = new GroupBox();
			OpacityGroupBox.Location = new System.Drawing.Point(16,88);
			// Width minus 32 leaves a 16-pixel margin on each side inside the display group.
			OpacityGroupBox.Size = new System.Drawing.Size(DisplayOptionsGroupBox.Size.Width-32,60);
			OpacityGroupBox.Text = OptionsDialogResources.GetString("OptionsDialog.OpacityGroupBox.Text");
			DisplayOptionsGroupBox.Controls.Add(OpacityGroupBox);
			//
			// Add TrackBar for 0..80% Transparency
			//
			OpacityTrackBar = new TrackBar();
			OpacityTrackBar.Minimum = 0;
			// The slider measures transparency in percent. The cap of 80 keeps window opacity at
			// or above 0.2.
			OpacityTrackBar.Maximum = 80;
			OpacityTrackBar.Location = new System.Drawing.Point(38,14);
			//
			//Set Size
			//
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				OpacityTrackBar.Location = new System.Drawing.Point(38,14);
				OpacityTrackBar.Size = new System.Drawing.Size(OpacityGroupBox.Size.Width-76,45);
			}
			else
			{
				// Outside Windows the slider is placed higher and drawn 15 pixels shorter.
				OpacityTrackBar.Location = new System.Drawing.Point(38,10);
				OpacityTrackBar.Size = new System.Drawing.Size(OpacityGroupBox.Size.Width-76,30);
			}
			OpacityTrackBar.TickFrequency = 10;
			//
			//Set the tracker
			//
			try
			{
				// Opacity becomes transparency percent, e.g. 0.85 gives 100 - 85 = 15. A result
				// outside 0..80 (opacity below 0.2 or above 1.0) makes the Value setter throw. The
				// empty catch then leaves the slider at its default of 0.
				OpacityTrackBar.Value = 100 - (System.Convert.ToInt32(MainForm.WebweaverConfiguration.MainWindowOpacity * 100));
			}
			catch (Exception)
			{
			}
			//Test for correct Value
			if (OpacityTrackBar.Value > 80)
			{
				OpacityTrackBar.Value = 80;
			}
			
			OpacityTrackBar.Scroll += new System.EventHandler(OpacityTrackBarScrolled);
			OpacityGroupBox.Controls.Add(OpacityTrackBar);
			//
			//	Add Labels for the Opacity GroupBox
			//
			OpacityStartLabel = new Label();
			OpacityStartLabel.Text = "0%";
			OpacityStartLabel.Size = new System.Drawing.Size(26,OpacityStartLabel.Size.Height);
			OpacityStartLabel.Location = new System.Drawing.Point(16,20);
			OpacityGroupBox.Controls.Add(OpacityStartLabel);
			
			OpacityEndLabel = new Label();
			OpacityEndLabel.Text = "80%";
			OpacityEndLabel.Size = new System.Drawing.Size(35,OpacityEndLabel.Size.Height);
			// The end label sits 38 pixels from the right edge, mirroring the start label at x 16.
			OpacityEndLabel.Location = new System.Drawing.Point(OpacityGroupBox.Size.Width-38,20);
			OpacityGroupBox.Controls.Add(OpacityEndLabel);

			//
			//		  Window Auto Position
			//
			StartPosition = FormStartPosition.CenterScreen;


			//
			//  Create GroubBox for Extended Options
			//
			ExtendedGroupBox = new GroupBox();
			ExtendedGroupBox.Text = OptionsDialogResources.GetString("Webweaver.OptionsDialogClass.ExtendedGroupBox.Text");
			// Placed below the other groups at y 250 and sized to the profile group's width so the
			// columns line up.
			ExtendedGroupBox.Location = new System.Drawing.Point(ProfileGroupBox.Location.X,250);
			ExtendedGroupBox.Size = new System.Drawing.Size(ProfileGroupBox.Width,48);
			//
			//	Create Connection Settings Button
			//
			ConnectionSettingsButton = new Button();
			ConnectionSettingsButton.Text = OptionsDialogResources.GetString("Webweaver.OptionsDialogClass.ConnectionSettingsButton.Text");
			ConnectionSettingsButton.Size = new System.Drawing.Size(180,ConnectionSettingsButton.Height);
			ConnectionSettingsButton.Location = new System.Drawing.Point(10,18);
			ConnectionSettingsButton.Click += new EventHandler(ConnectionSettingsButtonClicked);
			ExtendedGroupBox.Controls.Add(ConnectionSettingsButton);
			//	
			//	Add GroupBox to Common Tab
			//
			CommonTabPage.Controls.Add(ExtendedGroupBox);
			// The proxy settings button is only usable on Windows. Elsewhere the whole group stays
			// visible but disabled.
			if (!MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				ExtendedGroupBox.Enabled = false;
			}
			//
			// Extract starting Language Index
			//
			if(MainForm.WebweaverConfiguration.ProgramLanguage.Equals("German"))
			{
				// Indexes 0 to 5 must match the item order in InitializeComponent and the reverse
				// mapping in OkButtonClick. An unknown language leaves SelectedIndex at -1.
				LanguageComboBox.SelectedIndex = 0;
			}
			if(MainForm.WebweaverConfiguration.ProgramLanguage.Equals("English"))
			{
				LanguageComboBox.SelectedIndex = 1;
			}
			if(MainForm.WebweaverConfiguration.ProgramLanguage.Equals("French"))
			{
				LanguageComboBox.SelectedIndex = 2;
			}
			if(MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Italian"))
			{
				LanguageComboBox.SelectedIndex = 3;
			}
			if(MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Spanish"))
			{
				LanguageComboBox.SelectedIndex = 4;
			}
			if(MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Turkish"))
			{
				LanguageComboBox.SelectedIndex = 5;
			}
			// Captured after the mapping above, so -1 is stored when the configured language
			// matched none of the six names.
			OldLanguageSelection = LanguageComboBox.SelectedIndex;
			//
			//Set Autologin State
			//
			if(MainForm.WebweaverConfiguration.AutoLogin.Equals("true"))
			{
				AutoLoginCheckBox.Checked = true;
			}
			else
			{
				AutoLoginCheckBox.Checked = false;
			}
			//
			// WebweaverAutostart
			//
			if(MainForm.WebweaverConfiguration.WindowsAutoStart.Equals("true"))
			{
				WindowsAutoStartCheckBox.Checked = true;
			}
			else
			{
				WindowsAutoStartCheckBox.Checked = false;
			}
			//
			// Make WebweaverAutostart visibel only for Windows
			//
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				// On other systems the group is disabled but stays visible.
				WindowsAutoStartGroupBox.Visible = true;
			}
			else
			{
				WindowsAutoStartGroupBox.Enabled = false;
			}
			// Outside Windows the taskbar and systray boxes keep their designer state and are
			// disabled. OkButtonClick still writes their values back.
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				//
				// Task/Systray on Windows only
				//
				if(MainForm.WebweaverConfiguration.ShowApplicationInTaskbar.Equals("true"))
				{
					ShowInTaskBarCheckBox.Checked = true;
				}
				else
				{
					ShowInTaskBarCheckBox.Checked = false;
				}
				if(MainForm.WebweaverConfiguration.ShowApplicationInSystray.Equals("true"))
				{
					ShowInSystrayCheckBox.Checked = true;
				}
				else
				{
					ShowInSystrayCheckBox.Checked = false;
				}
			}
			else
			{
				DisplayOptionsGroupBox.Enabled = false;
				ShowInSystrayCheckBox.Enabled = false;
				ShowInTaskBarCheckBox.Enabled = false;
			}
			//
			// SwitchLoginStati on Windows Console lock
			//
			if(MainForm.WebweaverConfiguration.SwitchOnWindowsConsoleLock.Equals("true"))
			{
				SwitchLoginStatusAtWindowsConsoleLockCheckBox.Checked = true;
			}
			else
			{
				SwitchLoginStatusAtWindowsConsoleLockCheckBox.Checked = false;
			}
			// The console-lock checkbox is loaded on every system, but it can only be changed on
			// Windows.
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows")!=true)
			{
				SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Enabled = false;
			}
			//
			// load profile list
			//
            string ProfilesDirectoryPath;
            if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                // The separator is chosen by OS so the path is valid on both platforms.
                ProfilesDirectoryPath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "\\profiles";
            }
            else
            {
                ProfilesDirectoryPath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "/profiles";
            }
            //
            //Test for erorrs while reading profiles
            //
            try
            {
                int i = 0;
                // Only the top level of the profiles folder is scanned. A missing folder throws
                // and is handled by the catch below.
                foreach (string Filename in System.IO.Directory.GetFiles(ProfilesDirectoryPath))
                {
                    System.IO.FileInfo SingleFile = new System.IO.FileInfo(Filename);
                    // The extension check is case-sensitive, so a file named "x.XML" is not
                    // listed.
                    if (SingleFile.Extension.Equals(".xml"))
                    {
						// Drops the four characters of ".xml", so "work.xml" is listed as "work".
						// Inserting at i always appends.
						ProfileComboBox.Items.Insert(i,SingleFile.Name.Substring(0, SingleFile.Name.Length-4));
						i = i + 1;
					}
				}
				// Setting Sorted after filling reorders the items that are already present. The
				// lookup on the next line therefore runs on the sorted list.
				ProfileComboBox.Sorted = true;
				// IndexOf returns -1 when the saved AutoStartProfile is not in the list, which
				// leaves nothing selected.
				ProfileComboBox.SelectedIndex = ProfileComboBox.Items.IndexOf(MainForm.WebweaverConfiguration.AutoStartProfile);
				//
				// Disable AutoLoginCheckBox when no profiles are available
				//
				if(i.Equals(0))
				{
					AutoLoginCheckBox.Enabled = false;


				}
            }
            catch(System.Exception e)
            {
				// Any failure while reading empties the list, so a partial listing is never shown.
				ProfileComboBox.Items.Clear();
				AutoLoginCheckBox.Enabled = false;
			}

			// With items present but nothing selected, SelectedItem is null. The ToString call
			// throws, and the catch disables auto login.
			if(ProfileComboBox.Items.Count > 0)
			{
				try
				{
				if (ProfileComboBox.SelectedItem.ToString().Equals(""))
				{
					AutoLoginCheckBox.Enabled = false;
				}
				else
				{
					AutoLoginCheckBox.Enabled = true;
				}
				}
				catch (Exception)
				{
					AutoLoginCheckBox.Enabled = false;
				}
			}
			else
			{
				AutoLoginCheckBox.Enabled = false;
			}
			// Attached only after the initial selection is made, so setting SelectedIndex during
			// loading does not fire this handler.
			ProfileComboBox.SelectedIndexChanged +=new EventHandler(ProfileComboBoxSelectedIndexChanged);
            
			//
			// Disable AutoStart for portable installations
			//
			if (MainForm.WebweaverConfiguration.IsPortable.Equals(true))
			{
				// Portable installs cannot enable Windows autostart, but the stored value is still
				// shown and written back on OK.
				WindowsAutoStartCheckBox.Enabled = false;
			}
			
			// Without server authentication no plugin tabs are built and the plugin arrays stay
			// null.
			if (MainForm.ServerAuthentification.IsInSystem.Equals(false))
			{
				return;
			}

            //
            //	Create Plugin Tabpages
            //
            
			PluginTabPages = new TabPage[MainForm.WebweaverPlugins.NumberOfPlugins];
			PluginPanels = new Panel[MainForm.WebweaverPlugins.NumberOfPlugins];
			
			// Runs i from 0 to N-1 over zero-based arrays while PluginList is read one-based, so
			// plugin 1 lands in slot 0.
			for(int i = 0; i<=MainForm.WebweaverPlugins.NumberOfPlugins-1; i++)
			{
				PluginTabPages[i] = new TabPage();
				PluginPanels[i] = new Panel();

				this.PluginTabPages[i].Location = new System.Drawing.Point(4, 22);
				this.PluginTabPages[i].Name = "PluginTabPage" + i.ToString();
				this.PluginTabPages[i].Size = new System.Drawing.Size(598, 254);
				this.PluginTabPages[i].TabIndex = 0;
				this.PluginTabPages[i].Text = MainForm.WebweaverPlugins.PluginList[i+1].PluginName;

				// Each plugin fills the panel passed by ref and may replace it, so the array slot
				// is read again below.
				MainForm.WebweaverPlugins.PluginList[i+1].ShowPluginSettings(ref this.PluginPanels[i]);

				// A tab appears only for plugins that put at least one control into their panel.
				// Empty plugins get no tab.
				if(PluginPanels[i].Controls.Count > 0)
				{
					this.OptionsTabControl.Controls.Add(PluginTabPages[i]);
					this.PluginTabPages[i].Controls.Add(PluginPanels[i]);
				}
			}
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            //
            // Resource Manager
            //
            WebweaverResourcesClass WebweaverOptionDialogResources = new WebweaverResourcesClass(typeof(OptionsDialogClass));
            //
            // Create new Objects
            //
            this.ShowInSystrayCheckBox = new System.Windows.Forms.CheckBox();
            this.ShowInTaskBarCheckBox = new System.Windows.Forms.CheckBox();
            this.DisplayOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.LanguageGroupBox = new System.Windows.Forms.GroupBox();
            this.LanguageComboBox = new System.Windows.Forms.ComboBox();
            this.AutoLoginCheckBox = new System.Windows.Forms.CheckBox();
            this.ProfileComboBox = new System.Windows.Forms.ComboBox();
            this.DismissButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.OptionsTabControl = new System.Windows.Forms.TabControl();
            this.CommonTabPage = new System.Windows.Forms.TabPage();
            this.WindowsAutoStartGroupBox = new System.Windows.Forms.GroupBox();
            this.WindowsAutoStartCheckBox = new System.Windows.Forms.CheckBox();
            this.ProfileGroupBox = new System.Windows.Forms.GroupBox();
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox = new System.Windows.Forms.GroupBox();
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox = new System.Windows.Forms.CheckBox();
            this.DisplayOptionsGroupBox.SuspendLayout();
            this.LanguageGroupBox.SuspendLayout();
            this.OptionsTabControl.SuspendLayout();
            this.CommonTabPage.SuspendLayout();
            this.WindowsAutoStartGroupBox.SuspendLayout();
            this.ProfileGroupBox.SuspendLayout();
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ShowInSystrayCheckBox
            // 
            this.ShowInSystrayCheckBox.AccessibleDescription = null;
            this.ShowInSystrayCheckBox.AccessibleName = null;
            this.ShowInSystrayCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.Anchor")));
            this.ShowInSystrayCheckBox.Appearance = ((System.Windows.Forms.Appearance)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.Appearance")));
            this.ShowInSystrayCheckBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.AutoSize")));
            this.ShowInSystrayCheckBox.BackgroundImage = null;
            this.ShowInSystrayCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.BackgroundImageLayout")));
            this.ShowInSystrayCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.CheckAlign")));
            this.ShowInSystrayCheckBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.Dock")));
            this.ShowInSystrayCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.FlatStyle")));
            this.ShowInSystrayCheckBox.Font = null;
            this.ShowInSystrayCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.ImageAlign")));
            this.ShowInSystrayCheckBox.ImageIndex = ((int)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.ImageIndex")));
            this.ShowInSystrayCheckBox.ImageKey = WebweaverOptionDialogResources.GetString("ShowInSystrayCheckBox.ImageKey");
            this.ShowInSystrayCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.ImeMode")));
            this.ShowInSystrayCheckBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.Location")));
            this.ShowInSystrayCheckBox.Name = "ShowInSystrayCheckBox";
            this.ShowInSystrayCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.RightToLeft")));
            this.ShowInSystrayCheckBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.Size")));
            this.ShowInSystrayCheckBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.TabIndex")));
            this.ShowInSystrayCheckBox.Text = WebweaverOptionDialogResources.GetString("ShowInSystrayCheckBox.Text");
            this.ShowInSystrayCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.TextAlign")));
            this.ShowInSystrayCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(WebweaverOptionDialogResources.GetObject("ShowInSystrayCheckBox.TextImageRelation")));
            // 
            // ShowInTaskBarCheckBox
            // 
            this.ShowInTaskBarCheckBox.AccessibleDescription = null;
            this.ShowInTaskBarCheckBox.AccessibleName = null;
            this.ShowInTaskBarCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.Anchor")));
            this.ShowInTaskBarCheckBox.Appearance = ((System.Windows.Forms.Appearance)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.Appearance")));
            this.ShowInTaskBarCheckBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.AutoSize")));
            this.ShowInTaskBarCheckBox.BackgroundImage = null;
            this.ShowInTaskBarCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.BackgroundImageLayout")));
            this.ShowInTaskBarCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.CheckAlign")));
            this.ShowInTaskBarCheckBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.Dock")));
            this.ShowInTaskBarCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.FlatStyle")));
            this.ShowInTaskBarCheckBox.Font = null;
            this.ShowInTaskBarCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.ImageAlign")));
            this.ShowInTaskBarCheckBox.ImageIndex = ((int)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.ImageIndex")));
            this.ShowInTaskBarCheckBox.ImageKey = WebweaverOptionDialogResources.GetString("ShowInTaskBarCheckBox.ImageKey");
            this.ShowInTaskBarCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.ImeMode")));
            this.ShowInTaskBarCheckBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.Location")));
            this.ShowInTaskBarCheckBox.Name = "ShowInTaskBarCheckBox";
            this.ShowInTaskBarCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.RightToLeft")));
            this.ShowInTaskBarCheckBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.Size")));
            this.ShowInTaskBarCheckBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.TabIndex")));
            this.ShowInTaskBarCheckBox.Text = WebweaverOptionDialogResources.GetString("ShowInTaskBarCheckBox.Text");
            this.ShowInTaskBarCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.TextAlign")));
            this.ShowInTaskBarCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(WebweaverOptionDialogResources.GetObject("ShowInTaskBarCheckBox.TextImageRelation")));
            // 
            // DisplayOptionsGroupBox
            // 
            this.DisplayOptionsGroupBox.AccessibleDescription = null;
            this.DisplayOptionsGroupBox.AccessibleName = null;
            this.DisplayOptionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.Anchor")));
            this.DisplayOptionsGroupBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.AutoSize")));
            this.DisplayOptionsGroupBox.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.AutoSizeMode")));
            this.DisplayOptionsGroupBox.BackgroundImage = null;
            this.DisplayOptionsGroupBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.BackgroundImageLayout")));
            this.DisplayOptionsGroupBox.Controls.Add(this.ShowInSystrayCheckBox);
            this.DisplayOptionsGroupBox.Controls.Add(this.ShowInTaskBarCheckBox);
            this.DisplayOptionsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.Dock")));
            this.DisplayOptionsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DisplayOptionsGroupBox.Font = null;
            this.DisplayOptionsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.ImeMode")));
            this.DisplayOptionsGroupBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.Location")));
            this.DisplayOptionsGroupBox.Name = "DisplayOptionsGroupBox";
            this.DisplayOptionsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.RightToLeft")));
            this.DisplayOptionsGroupBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.Size")));
            this.DisplayOptionsGroupBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("DisplayOptionsGroupBox.TabIndex")));
            this.DisplayOptionsGroupBox.TabStop = false;
            this.DisplayOptionsGroupBox.Text = WebweaverOptionDialogResources.GetString("DisplayOptionsGroupBox.Text");
            this.DisplayOptionsGroupBox.Enter += new System.EventHandler(this.DisplayOptionsGroupBoxEnter);
            // 
            // LanguageGroupBox
            // 
            this.LanguageGroupBox.AccessibleDescription = null;
            this.LanguageGroupBox.AccessibleName = null;
            this.LanguageGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.Anchor")));
            this.LanguageGroupBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.AutoSize")));
            this.LanguageGroupBox.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.AutoSizeMode")));
            this.LanguageGroupBox.BackgroundImage = null;
            this.LanguageGroupBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.BackgroundImageLayout")));
            this.LanguageGroupBox.Controls.Add(this.LanguageComboBox);
            this.LanguageGroupBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.Dock")));
            this.LanguageGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.LanguageGroupBox.Font = null;
            this.LanguageGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.ImeMode")));
            this.LanguageGroupBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.Location")));
            this.LanguageGroupBox.Name = "LanguageGroupBox";
            this.LanguageGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.RightToLeft")));
            this.LanguageGroupBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.Size")));
            this.LanguageGroupBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("LanguageGroupBox.TabIndex")));
            this.LanguageGroupBox.TabStop = false;
            this.LanguageGroupBox.Text = WebweaverOptionDialogResources.GetString("LanguageGroupBox.Text");
            // 
            // LanguageComboBox
            // 
            this.LanguageComboBox.AccessibleDescription = null;
            this.LanguageComboBox.AccessibleName = null;
            this.LanguageComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.Anchor")));
            this.LanguageComboBox.BackgroundImage = null;
            this.LanguageComboBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.BackgroundImageLayout")));
            this.LanguageComboBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.Dock")));
            this.LanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageComboBox.Enabled = true;
            this.LanguageComboBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.FlatStyle")));
            this.LanguageComboBox.Font = null;
            this.LanguageComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.ImeMode")));
            this.LanguageComboBox.IntegralHeight = ((bool)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.IntegralHeight")));
            this.LanguageComboBox.Items.AddRange(new object[] {WebweaverOptionDialogResources.GetString("LanguageComboBox.Items"),
                                                               WebweaverOptionDialogResources.GetString("LanguageComboBox.Items1"),
                                                               WebweaverOptionDialogResources.GetString("LanguageComboBox.Items2"),
                                                               WebweaverOptionDialogResources.GetString("LanguageComboBox.Items3"),
                                                               WebweaverOptionDialogResources.GetString("LanguageComboBox.Items4"),
                                                               WebweaverOptionDialogResources.GetString("LanguageComboBox.Items5")});
            this.LanguageComboBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.Location")));
            this.LanguageComboBox.MaxDropDownItems = ((int)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.MaxDropDownItems")));
            this.LanguageComboBox.MaxLength = ((int)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.MaxLength")));
            this.LanguageComboBox.Name = "LanguageComboBox";
            this.LanguageComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.RightToLeft")));
            this.LanguageComboBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.Size")));
            this.LanguageComboBox.Sorted = false;
            this.LanguageComboBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("LanguageComboBox.TabIndex")));
            // 
            // AutoLoginCheckBox
            // 
            
            this.AutoLoginCheckBox.AccessibleDescription = null;
            this.AutoLoginCheckBox.AccessibleName = null;
            this.AutoLoginCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.Anchor")));
            this.AutoLoginCheckBox.Appearance = ((System.Windows.Forms.Appearance)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.Appearance")));
            this.AutoLoginCheckBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.AutoSize")));
            this.AutoLoginCheckBox.BackgroundImage = null;
            this.AutoLoginCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.BackgroundImageLayout")));
            this.AutoLoginCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.CheckAlign")));
            this.AutoLoginCheckBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.Dock")));
            this.AutoLoginCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.FlatStyle")));
            this.AutoLoginCheckBox.Font = null;
            this.AutoLoginCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.ImageAlign")));
            this.AutoLoginCheckBox.ImageIndex = ((int)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.ImageIndex")));
            this.AutoLoginCheckBox.ImageKey = WebweaverOptionDialogResources.GetString("AutoLoginCheckBox.ImageKey");
            this.AutoLoginCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.ImeMode")));
            this.AutoLoginCheckBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.Location")));
            this.AutoLoginCheckBox.Name = "AutoLoginCheckBox";
            this.AutoLoginCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.RightToLeft")));
            this.AutoLoginCheckBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.Size")));
            this.AutoLoginCheckBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.TabIndex")));
            this.AutoLoginCheckBox.Text = WebweaverOptionDialogResources.GetString("AutoLoginCheckBox.Text");
            this.AutoLoginCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.TextAlign")));
            this.AutoLoginCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(WebweaverOptionDialogResources.GetObject("AutoLoginCheckBox.TextImageRelation")));
            this.AutoLoginCheckBox.CheckedChanged += new System.EventHandler(this.CheckBox1CheckedChanged);
            // 
            // ProfileComboBox
            // 
            this.ProfileComboBox.AccessibleDescription = null;
            this.ProfileComboBox.AccessibleName = null;
            this.ProfileComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.Anchor")));
            this.ProfileComboBox.BackgroundImage = null;
            this.ProfileComboBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.BackgroundImageLayout")));
            this.ProfileComboBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.Dock")));
            this.ProfileComboBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.FlatStyle")));
            this.ProfileComboBox.Font = null;
            this.ProfileComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.ImeMode")));
            this.ProfileComboBox.IntegralHeight = ((bool)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.IntegralHeight")));
            this.ProfileComboBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.Location")));
            this.ProfileComboBox.MaxDropDownItems = ((int)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.MaxDropDownItems")));
            this.ProfileComboBox.MaxLength = ((int)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.MaxLength")));
            this.ProfileComboBox.Name = "ProfileComboBox";
            this.ProfileComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.RightToLeft")));
            this.ProfileComboBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.Size")));
            this.ProfileComboBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("ProfileComboBox.TabIndex")));
            this.ProfileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
           
            // 
            // DismissButton
            // 
            this.DismissButton.AccessibleDescription = null;
            this.DismissButton.AccessibleName = null;
            this.DismissButton.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("DismissButton.Anchor")));
            this.DismissButton.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("DismissButton.AutoSize")));
            this.DismissButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("DismissButton.AutoSizeMode")));
            this.DismissButton.BackgroundImage = null;
            this.DismissButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("DismissButton.BackgroundImageLayout")));
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("DismissButton.Dock")));
            this.DismissButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("DismissButton.FlatStyle")));
            this.DismissButton.Font = null;
            this.DismissButton.ImageAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("DismissButton.ImageAlign")));
            this.DismissButton.ImageIndex = ((int)(WebweaverOptionDialogResources.GetObject("DismissButton.ImageIndex")));
            this.DismissButton.ImageKey = WebweaverOptionDialogResources.GetString("DismissButton.ImageKey");
            this.DismissButton.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("DismissButton.ImeMode")));
            this.DismissButton.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("DismissButton.Location")));
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("DismissButton.RightToLeft")));
            this.DismissButton.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("DismissButton.Size")));
            this.DismissButton.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("DismissButton.TabIndex")));
            this.DismissButton.Text = WebweaverOptionDialogResources.GetString("DismissButton.Text");
            this.DismissButton.TextAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("DismissButton.TextAlign")));
            this.DismissButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(WebweaverOptionDialogResources.GetObject("DismissButton.TextImageRelation")));
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);

            // 
            // OkButton
            // 
            this.OkButton.AccessibleDescription = null;
            this.OkButton.AccessibleName = null;
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("OkButton.Anchor")));
            this.OkButton.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("OkButton.AutoSize")));
            this.OkButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("OkButton.AutoSizeMode")));
            this.OkButton.BackgroundImage = null;
            this.OkButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("OkButton.BackgroundImageLayout")));
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("OkButton.Dock")));
            this.OkButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("OkButton.FlatStyle")));
            this.OkButton.Font = null;
            this.OkButton.ImageAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("OkButton.ImageAlign")));
            this.OkButton.ImageIndex = ((int)(WebweaverOptionDialogResources.GetObject("OkButton.ImageIndex")));
            this.OkButton.ImageKey = WebweaverOptionDialogResources.GetString("OkButton.ImageKey");
            this.OkButton.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("OkButton.ImeMode")));
            this.OkButton.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("OkButton.Location")));
            this.OkButton.Name = "OkButton";
            this.OkButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("OkButton.RightToLeft")));
            this.OkButton.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("OkButton.Size")));
            this.OkButton.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("OkButton.TabIndex")));
            this.OkButton.Text = WebweaverOptionDialogResources.GetString("Desktop.OptionsDialogOkButton.Text");
            this.OkButton.TextAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("OkButton.TextAlign")));
            this.OkButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(WebweaverOptionDialogResources.GetObject("OkButton.TextImageRelation")));
            this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // OptionsTabControl
            // 
            this.OptionsTabControl.AccessibleDescription = null;
            this.OptionsTabControl.AccessibleName = null;
            this.OptionsTabControl.Alignment = ((System.Windows.Forms.TabAlignment)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.Alignment")));
            this.OptionsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.Anchor")));
            this.OptionsTabControl.Appearance = ((System.Windows.Forms.TabAppearance)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.Appearance")));
            this.OptionsTabControl.BackgroundImage = null;
            this.OptionsTabControl.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.BackgroundImageLayout")));
            this.OptionsTabControl.Controls.Add(this.CommonTabPage);
            this.OptionsTabControl.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.Dock")));
            this.OptionsTabControl.Font = null;
            this.OptionsTabControl.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.ImeMode")));
            this.OptionsTabControl.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.Location")));
            this.OptionsTabControl.Name = "OptionsTabControl";
            this.OptionsTabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.RightToLeft")));
            this.OptionsTabControl.RightToLeftLayout = ((bool)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.RightToLeftLayout")));
            this.OptionsTabControl.SelectedIndex = 0;
            this.OptionsTabControl.ShowToolTips = ((bool)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.ShowToolTips")));
            this.OptionsTabControl.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.Size")));
            this.OptionsTabControl.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("OptionsTabControl.TabIndex")));
            // 
            // CommonTabPage
            // 
            this.CommonTabPage.AccessibleDescription = null;
            this.CommonTabPage.AccessibleName = null;
            this.CommonTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("CommonTabPage.Anchor")));
            this.CommonTabPage.AutoScroll = ((bool)(WebweaverOptionDialogResources.GetObject("CommonTabPage.AutoScroll")));
            this.CommonTabPage.BackgroundImage = null;
            this.CommonTabPage.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("CommonTabPage.BackgroundImageLayout")));
            this.CommonTabPage.Controls.Add(this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox);
            this.CommonTabPage.Controls.Add(this.WindowsAutoStartGroupBox);
            this.CommonTabPage.Controls.Add(this.ProfileGroupBox);
            this.CommonTabPage.Controls.Add(this.DisplayOptionsGroupBox);
            this.CommonTabPage.Controls.Add(this.LanguageGroupBox);
            this.CommonTabPage.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("CommonTabPage.Dock")));
            this.CommonTabPage.Font = null;
            this.CommonTabPage.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("CommonTabPage.ImeMode")));
            this.CommonTabPage.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("CommonTabPage.Location")));
            this.CommonTabPage.Name = "CommonTabPage";
            this.CommonTabPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("CommonTabPage.RightToLeft")));
            this.CommonTabPage.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("CommonTabPage.Size")));
            this.CommonTabPage.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("CommonTabPage.TabIndex")));
            this.CommonTabPage.Text = WebweaverOptionDialogResources.GetString("CommonTabPage.Text");
            this.CommonTabPage.ToolTipText = WebweaverOptionDialogResources.GetString("CommonTabPage.ToolTipText");
            // 
            // WindowsAutoStartGroupBox
            // 
            this.WindowsAutoStartGroupBox.AccessibleDescription = null;
            this.WindowsAutoStartGroupBox.AccessibleName = null;
            this.WindowsAutoStartGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.Anchor")));
            this.WindowsAutoStartGroupBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.AutoSize")));
            this.WindowsAutoStartGroupBox.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.AutoSizeMode")));
            this.WindowsAutoStartGroupBox.BackgroundImage = null;
            this.WindowsAutoStartGroupBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.BackgroundImageLayout")));
            this.WindowsAutoStartGroupBox.Controls.Add(this.WindowsAutoStartCheckBox);
            this.WindowsAutoStartGroupBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.Dock")));
            this.WindowsAutoStartGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.WindowsAutoStartGroupBox.Font = null;
            this.WindowsAutoStartGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.ImeMode")));
            this.WindowsAutoStartGroupBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.Location")));
            this.WindowsAutoStartGroupBox.Name = "WindowsAutoStartGroupBox";
            this.WindowsAutoStartGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.RightToLeft")));
            this.WindowsAutoStartGroupBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.Size")));
            this.WindowsAutoStartGroupBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartGroupBox.TabIndex")));
            this.WindowsAutoStartGroupBox.TabStop = false;
            this.WindowsAutoStartGroupBox.Text = WebweaverOptionDialogResources.GetString("WindowsAutoStartGroupBox.Text");
            // 
            // WindowsAutoStartCheckBox
            // 
            this.WindowsAutoStartCheckBox.AccessibleDescription = null;
            this.WindowsAutoStartCheckBox.AccessibleName = null;
            this.WindowsAutoStartCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.Anchor")));
            this.WindowsAutoStartCheckBox.Appearance = ((System.Windows.Forms.Appearance)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.Appearance")));
            this.WindowsAutoStartCheckBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.AutoSize")));
            this.WindowsAutoStartCheckBox.BackgroundImage = null;
            this.WindowsAutoStartCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.BackgroundImageLayout")));
            this.WindowsAutoStartCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.CheckAlign")));
            this.WindowsAutoStartCheckBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.Dock")));
            this.WindowsAutoStartCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.FlatStyle")));
            this.WindowsAutoStartCheckBox.Font = null;
            this.WindowsAutoStartCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.ImageAlign")));
            this.WindowsAutoStartCheckBox.ImageIndex = ((int)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.ImageIndex")));
            this.WindowsAutoStartCheckBox.ImageKey = WebweaverOptionDialogResources.GetString("WindowsAutoStartCheckBox.ImageKey");
            this.WindowsAutoStartCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.ImeMode")));
            this.WindowsAutoStartCheckBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.Location")));
            this.WindowsAutoStartCheckBox.Name = "WindowsAutoStartCheckBox";
            this.WindowsAutoStartCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.RightToLeft")));
            this.WindowsAutoStartCheckBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.Size")));
            this.WindowsAutoStartCheckBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.TabIndex")));
            this.WindowsAutoStartCheckBox.Text = WebweaverOptionDialogResources.GetString("WindowsAutoStartCheckBox.Text");
            this.WindowsAutoStartCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.TextAlign")));
            this.WindowsAutoStartCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(WebweaverOptionDialogResources.GetObject("WindowsAutoStartCheckBox.TextImageRelation")));
            // 
            // ProfileGroupBox
            // 
            this.ProfileGroupBox.AccessibleDescription = null;
            this.ProfileGroupBox.AccessibleName = null;
            this.ProfileGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.Anchor")));
            this.ProfileGroupBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.AutoSize")));
            this.ProfileGroupBox.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.AutoSizeMode")));
            this.ProfileGroupBox.BackgroundImage = null;
            this.ProfileGroupBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.BackgroundImageLayout")));
            this.ProfileGroupBox.Controls.Add(this.AutoLoginCheckBox);
            this.ProfileGroupBox.Controls.Add(this.ProfileComboBox);
            this.ProfileGroupBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.Dock")));
            this.ProfileGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ProfileGroupBox.Font = null;
            this.ProfileGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.ImeMode")));
            this.ProfileGroupBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.Location")));
            this.ProfileGroupBox.Name = "ProfileGroupBox";
            this.ProfileGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.RightToLeft")));
            this.ProfileGroupBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.Size")));
            this.ProfileGroupBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("ProfileGroupBox.TabIndex")));
            this.ProfileGroupBox.TabStop = false;
            this.ProfileGroupBox.Text = WebweaverOptionDialogResources.GetString("ProfileGroupBox.Text");
            // 
            // SwitchLoginLogoffAtWindowsConsoleLockGroupBox
            // 
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.AccessibleDescription = null;
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.AccessibleName = null;
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Anchor")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.AutoSize")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.AutoSizeMode")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.BackgroundImage = null;
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.BackgroundImageLayout")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Controls.Add(this.SwitchLoginStatusAtWindowsConsoleLockCheckBox);
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Dock")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Font = null;
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.ImeMode")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Location")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Name = "SwitchLoginLogoffAtWindowsConsoleLockGroupBox";
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.RightToLeft")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Size")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.TabIndex")));
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.TabStop = false;
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Text = WebweaverOptionDialogResources.GetString("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Text");
            // 
            // SwitchLoginStatusAtWindowsConsoleLockCheckBox
            // 
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.AccessibleDescription = null;
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.AccessibleName = null;
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.Anchor")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Appearance = ((System.Windows.Forms.Appearance)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.Appearance")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.AutoSize")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.BackgroundImage = null;
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.BackgroundImageLayout")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.CheckAlign")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Dock = ((System.Windows.Forms.DockStyle)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.Dock")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.FlatStyle")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Font = null;
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageAlign")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageIndex = ((int)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageIndex")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageKey = WebweaverOptionDialogResources.GetString("SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageKey");
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImeMode")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.Location")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Name = "SwitchLoginStatusAtWindowsConsoleLockCheckBox";
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.RightToLeft")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Size = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.Size")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.TabIndex = ((int)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.TabIndex")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.Text = WebweaverOptionDialogResources.GetString("SwitchLoginStatusAtWindowsConsoleLockCheckBox.Text");
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.TextAlign")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(WebweaverOptionDialogResources.GetObject("SwitchLoginStatusAtWindowsConsoleLockCheckBox.TextImageRelation")));
            this.SwitchLoginStatusAtWindowsConsoleLockCheckBox.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            this.AcceptButton = this.OkButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(WebweaverOptionDialogResources.GetObject("$this.AutoScroll")));
            this.AutoSize = ((bool)(WebweaverOptionDialogResources.GetObject("$this.AutoSize")));
            this.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(WebweaverOptionDialogResources.GetObject("$this.AutoSizeMode")));
            this.BackgroundImage = null;
            this.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(WebweaverOptionDialogResources.GetObject("$this.BackgroundImageLayout")));
            this.CancelButton = this.DismissButton;
            this.ClientSize = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.OptionsTabControl);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.ImeMode = ((System.Windows.Forms.ImeMode)(WebweaverOptionDialogResources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(WebweaverOptionDialogResources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(WebweaverOptionDialogResources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.Name = "OptionsDialogClass";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(WebweaverOptionDialogResources.GetObject("$this.RightToLeft")));
            this.RightToLeftLayout = ((bool)(WebweaverOptionDialogResources.GetObject("$this.RightToLeftLayout")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(WebweaverOptionDialogResources.GetObject("$this.StartPosition")));
            this.Text = WebweaverOptionDialogResources.GetString("Desktop.OptionsDialogTitle.Text");
            this.DisplayOptionsGroupBox.ResumeLayout(false);
            this.LanguageGroupBox.ResumeLayout(false);
            this.OptionsTabControl.ResumeLayout(false);
            this.CommonTabPage.ResumeLayout(false);
            this.WindowsAutoStartGroupBox.ResumeLayout(false);
            this.ProfileGroupBox.ResumeLayout(false);
            this.SwitchLoginLogoffAtWindowsConsoleLockGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs on OK and copies every control back into MainForm.WebweaverConfiguration in the
        /// same string form the constructor read. It then saves the configuration, updates plugins
        /// and closes the form.
        /// </summary>
        private void OkButtonClick(object sender, System.EventArgs e)
        {
            WebweaverResourcesClass OptionsDialogResources = new WebweaverResourcesClass(typeof(OptionsDialogClass));
            


            bool Test = AutoLoginCheckBox.Checked;

            if(Test.Equals(true))
            {
                MainForm.WebweaverConfiguration.AutoLogin = "true";
            }
            else
            {
                MainForm.WebweaverConfiguration.AutoLogin = "false";
            }
            
            //
            //  Set Language
            //

            if(LanguageComboBox.SelectedIndex.Equals(0))
            {
                // Reverse of the constructor mapping. An index of -1 matches no branch, so
                // ProgramLanguage keeps its previous value.
                MainForm.WebweaverConfiguration.ProgramLanguage = "German";
            }
            if(LanguageComboBox.SelectedIndex.Equals(1))
            {
                MainForm.WebweaverConfiguration.ProgramLanguage = "English";
            }
            if(LanguageComboBox.SelectedIndex.Equals(2))
            {
                MainForm.WebweaverConfiguration.ProgramLanguage = "French";
            }
            if(LanguageComboBox.SelectedIndex.Equals(3))
            {
                MainForm.WebweaverConfiguration.ProgramLanguage = "Italian";
            }
            if(LanguageComboBox.SelectedIndex.Equals(4))
            {
                MainForm.WebweaverConfiguration.ProgramLanguage = "Spanish";
            }
            if(LanguageComboBox.SelectedIndex.Equals(5))
            {
                MainForm.WebweaverConfiguration.ProgramLanguage = "Turkish";
            }
			// The language is only switched when the selection differs from the one shown at load,
			// e.g. from index 1 to 0.
			if (OldLanguageSelection != LanguageComboBox.SelectedIndex)
			{
				MainForm.StartForm.ChangeWebweaverLanguage();
			}
			
            try
            {
            // With no profile selected, SelectedItem is null and the exception stores an empty
            // profile name instead.
            MainForm.WebweaverConfiguration.AutoStartProfile = ProfileComboBox.SelectedItem.ToString();
            }
            catch (Exception)
            {
                MainForm.WebweaverConfiguration.AutoStartProfile = "";
            }
            //
            // Set ShowInTask and ShowInSystray Informations
            //

            Test = ShowInTaskBarCheckBox.Checked;

            if(Test.Equals(true))
            {
                MainForm.WebweaverConfiguration.ShowApplicationInTaskbar = "true";
            }
            else
            {
                MainForm.WebweaverConfiguration.ShowApplicationInTaskbar = "false";
            }

            Test = ShowInSystrayCheckBox.Checked;

            if(Test.Equals(true))
            {
                MainForm.WebweaverConfiguration.ShowApplicationInSystray = "true";
            }
            else
            {
                MainForm.WebweaverConfiguration.ShowApplicationInSystray = "false";
            }

            //
            //  Set Windows Autostart State
            //

            Test = WindowsAutoStartCheckBox.Checked;

            if(Test.Equals(true))
            {
                MainForm.WebweaverConfiguration.WindowsAutoStart = "true";
            }
            else
            {
                MainForm.WebweaverConfiguration.WindowsAutoStart = "false";
            }

            //
            // Save SwitchOnWindowsConsole
            //

            if(SwitchLoginStatusAtWindowsConsoleLockCheckBox.Checked.Equals(true))
            {
                MainForm.WebweaverConfiguration.SwitchOnWindowsConsoleLock = "true";
            }
            else
            {
                MainForm.WebweaverConfiguration.SwitchOnWindowsConsoleLock = "false";
            }


			//
			//	Set Opacity
			//
            Double WindowOpacity;
			// Inverse of the load formula: a slider at 15 gives (100 - 15) / 100 = 0.85. The new
			// opacity is applied to the main form at once.
			WindowOpacity = Convert.ToDouble(100-OpacityTrackBar.Value);
			WindowOpacity = WindowOpacity/100;
			MainForm.WebweaverConfiguration.MainWindowOpacity = WindowOpacity;
			MainForm.StartForm.Opacity = MainForm.WebweaverConfiguration.MainWindowOpacity;
						
			//Set Proxy-Information if needed
			if (ExtendedConnectionSettingsDialogUsed.Equals(true))
			{
				MainForm.WebweaverConfiguration.ProxyServerURL = ProxyServerURL;
				MainForm.WebweaverConfiguration.ProxyServerPort = ProxyServerPort;
				MainForm.WebweaverConfiguration.UseWindowsAuthentificationForProxyServer = UseWindowsAuthentificationForProxyServer;
				MainForm.WebweaverConfiguration.ProxyServerLogin = ProxyServerLogin;
				MainForm.WebweaverConfiguration.ProxyServerPassword = ProxyServerPassword;
				MainForm.WebweaverConfiguration.UseInternetExplorerProxySettings = UseInternetExplorerSettings;
			}
			
			//
            //	Save Configuration
            //
            MainForm.WebweaverConfiguration.SaveWebWeaverConfiguration();
        
            //
            //	Save Plugin's Settings, check for Plugin Activation
            //
			
			bool PluginActivationChanged = false;
			// Snapshot of each plugin's activation taken before SavePluginSettings. The loop after
			// saving compares against it to detect a change.
			bool[] PluginActivationList = new bool[MainForm.WebweaverPlugins.NumberOfPlugins];
			
			//Save the Plugin-Activation before the Options changed it
			for(int i=1; i<=MainForm.WebweaverPlugins.NumberOfPlugins; i++)
			{
				PluginActivationList[i-1] = MainForm.WebweaverPlugins.PluginList[i].IsActivated;
			}
			
			// Same gate the constructor uses for building plugin tabs, so settings are only saved
			// when those tabs could exist.
			if(MainForm.ServerAuthentification.IsInSystem.Equals(true))
			{
				for(int i=1; i<=MainForm.WebweaverPlugins.NumberOfPlugins; i++)
				{
					MainForm.WebweaverPlugins.PluginList[i].SavePluginSettings();
				}

				for(int i=1; i<=MainForm.WebweaverPlugins.NumberOfPlugins; i++)
				{
					if (!PluginActivationList[i-1].Equals(MainForm.WebweaverPlugins.PluginList[i].IsActivated))
					{
						PluginActivationChanged = true;
					}
				}
			}
		
			//Change the UI-Appereance
			if(((PluginActivationChanged.Equals(true)) && (RestartNeeded.Equals(false))))
			{
				// The main form's appearance is rebuilt and modules are re-enabled only when
				// activation changed and no restart is pending.
				MainForm.StartForm.ResetWeabweaverAppereance();	
				MainForm.StartForm.EnableModulesPerPlattform();		
			}
			//Close the Options-Dialog
            this.Close();

        }

        /// <summary>
        /// DismissButton is also the form's CancelButton with DialogResult.Cancel, so Escape leads
        /// here too. Nothing is written to the configuration.
        /// </summary>
        private void DismissButtonClick(object sender, System.EventArgs e)
        {
            this.Close();
        }
        
        private void DisplayOptionsGroupBoxEnter(object sender, System.EventArgs e)
        {
        
        }
        
        private void ProfileListBoxGroupBoxEnter(object sender, System.EventArgs e)
        {
        
        }

        private void CheckBox1CheckedChanged(object sender, System.EventArgs e)
        {
       
        }

        /// <summary>
        /// Opens the profile manager modally. The profile list in this dialog is not reloaded after
        /// it closes.
        /// </summary>
        private void ProfileManagerButtonClick(object sender, System.EventArgs e)
        {
            ProfileManagerFormClass ProfileManagerDialog = new ProfileManagerFormClass();

            ProfileManagerDialog.ShowDialog();
        }

		/// <summary>
		/// Keeps auto login usable only while a non-empty profile name is selected.
		/// </summary>
		private void ProfileComboBoxSelectedIndexChanged(Object Sender, EventArgs EvArgs)
		{
			
			if (ProfileComboBox.SelectedItem.ToString().Equals(""))
			{
				AutoLoginCheckBox.Enabled = false;
			}
			else
			{
				AutoLoginCheckBox.Enabled = true;
			}
		}
		
		/// <summary>
		/// Opens the proxy dialog modally. On OK its field values are copied into the staged proxy
		/// fields; any other result marks the staged values as unused.
		/// </summary>
		private void ConnectionSettingsButtonClicked(Object Sender, EventArgs EvArgs)
		{
			
			ProxySettingsForm ProxySettings = new ProxySettingsForm();
		
			if (ProxySettings.ShowDialog().Equals(DialogResult.OK))
			{
				ProxyServerURL = ProxySettings.ProxyServerURLTextBox.Text;
				ProxyServerPort = ProxySettings.ProxyServerPortTextBox.Text;
				UseWindowsAuthentificationForProxyServer = ProxySettings.UseWindowsCreditialsCheckBox.Checked;
				ProxyServerLogin = ProxySettings.ProxyLoginTextBox.Text;
				ProxyServerPassword = ProxySettings.ProxyPasswortTextBox.Text;
				UseInternetExplorerSettings = ProxySettings.UseInternetExplorerSettingsCheckBox.Checked;
				ExtendedConnectionSettingsDialogUsed = true;
			}
			else
			{
				ExtendedConnectionSettingsDialogUsed = false;
			}
			// Disposed after its control values have been read, since they are no longer needed.
			ProxySettings.Dispose();
		}
			
		/// <summary>
		/// Opacity Value Slider Funktion
		/// </summary>
			
		public void OpacityTrackBarScrolled(object sender, EventArgs EvArgs)
		{		
			// Clamps the slider to 80 percent transparency and shows a localized notice explaining
			// the limit.
			if (OpacityTrackBar.Value > 80)
			{
				OpacityTrackBar.Value = 80;
				WebweaverResourcesClass OptionsResources = new WebweaverResourcesClass(typeof(OptionsDialogClass));
				MessageBox.Show(OptionsResources.GetString("Main.OptionsDialogClass.TransparencyCannotMovedOver80Percent.Text"),OptionsResources.GetString("Main.OptionsDialogClass.TransparencyCannotMovedOver80Percent.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}
		
	}
}
