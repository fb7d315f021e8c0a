/*
 * Shows a modal options form that loads the current settings from the static configuration and
 * resource classes into its controls, lets the user edit them, and writes them back only when OK
 * is pressed. The constructor builds the designer layout and replaces its texts with localized
 * strings. It also adapts or disables controls when the OS is not Windows and fills the profile
 * list from the profiles folder. When single server authentication is present, it adds one tab per
 * plugin that supplies settings controls. Proxy values from the connection settings dialog are
 * held in fields, and only OkButtonClick copies them to the configuration; it then saves the
 * configuration and the plugin settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using System.Diagnostics;
using MideTec;
using static PriveTix.ConfigurationClass;

namespace Webweaver {
  /// <summary>
  /// Diese Klasse behandelt den Optionen-Dialog
  /// </summary>
  public class OptionsDialog : Form {
    #region Other definitions
    /// <summary>
    /// Read by OkButtonClick: while true, a change in plugin activation does not trigger the
    /// appearance reset and module re-enabling on the main form.
    /// </summary>
    public bool RestartNeeded { get; set; }

    /// <summary>
    /// Set only when the connection settings dialog was closed with OK; the proxy fields below are
    /// copied to the configuration on OK only while this is true.
    /// </summary>
    private bool extendedConnectionSettingsDialogUsed;
    private bool useInternetExplorerSettings = true;
    private bool useWindowsAuthentificationForProxyServer;
    /// <summary>
    /// Language list index shown when the dialog opened; OK calls ChangeWebweaverLanguage only if
    /// the selection differs from it.
    /// </summary>
    private int oldLanguageSelection;
    private int proxyServerPort;
    private string proxyServerLogin;
    private string proxyServerPassword;
    private string proxyServerURL;

    private Button ConnectionSettingsButton;
    private Button DismissButton;
    private Button OkButton;
    private CheckBox AutoLoginCheckBox;
    private CheckBox ShowInSystrayCheckBox;
    private CheckBox ShowInTaskBarCheckBox;
    private CheckBox SwitchLoginStatusAtWindowsConsoleLockCheckBox;
    private CheckBox WindowsAutoStartCheckBox;
    private ComboBox LanguageComboBox;
    private ComboBox ProfileComboBox;
    private GroupBox DisplayOptionsGroupBox;
    private GroupBox ExtendedGroupBox;
    private GroupBox LanguageGroupBox;
    private GroupBox OpacityGroupBox;
    private GroupBox ProfileGroupBox;
    private GroupBox SwitchLoginLogoffAtWindowsConsoleLockGroupBox;
    private GroupBox WindowsAutoStartGroupBox;
    private Label OpacityStartLabel;
    private Label OpacityEndLabel;
    private TabControl OptionsTabControl;
    private TabPage CommonTabPage;
    private TrackBar OpacityTrackBar;
    /// <summary>
    /// Created only when single server authentication is present, with one entry per plugin,
    /// indexed from 0 while the plugin list is indexed from 1.
    /// </summary>
    private Panel[] PluginPanels;
    private TabPage[] PluginTabPages;
    #endregion Other definitions

    #region Designer
    /// <summary>
    /// Builds the control tree and applies the layout resources; the constructor afterwards
    /// overrides most texts and image keys with strings from WebweaverResources.
    /// </summary>
    private void InitializeComponent() {
      ComponentResourceManager resources=new ComponentResourceManager(typeof(OptionsDialog));
      ConnectionSettingsButton=new Button();
      DismissButton=new Button();
      OkButton=new Button();
      OpacityStartLabel=new Label();
      OpacityEndLabel=new Label();
      AutoLoginCheckBox=new CheckBox();
      ShowInSystrayCheckBox=new CheckBox();
      ShowInTaskBarCheckBox=new CheckBox();
      SwitchLoginStatusAtWindowsConsoleLockCheckBox=new CheckBox();
      WindowsAutoStartCheckBox=new CheckBox();
      LanguageComboBox=new ComboBox();
      ProfileComboBox=new ComboBox();
      DisplayOptionsGroupBox=new GroupBox();
      OpacityGroupBox=new GroupBox();
      OpacityTrackBar=new TrackBar();
      ExtendedGroupBox=new GroupBox();
      LanguageGroupBox=new GroupBox();
      ProfileGroupBox=new GroupBox();
      SwitchLoginLogoffAtWindowsConsoleLockGroupBox=new GroupBox();
      WindowsAutoStartGroupBox=new GroupBox();
      OptionsTabControl=new TabControl();
      CommonTabPage=new TabPage();
      DisplayOptionsGroupBox.SuspendLayout();
      OpacityGroupBox.SuspendLayout();
      ((ISupportInitialize)OpacityTrackBar).BeginInit();
      ExtendedGroupBox.SuspendLayout();
      LanguageGroupBox.SuspendLayout();
      ProfileGroupBox.SuspendLayout();
      SwitchLoginLogoffAtWindowsConsoleLockGroupBox.SuspendLayout();
      WindowsAutoStartGroupBox.SuspendLayout();
      OptionsTabControl.SuspendLayout();
      CommonTabPage.SuspendLayout();
      SuspendLayout();

      resources.ApplyResources(ConnectionSettingsButton,"ConnectionSettingsButton");
      ConnectionSettingsButton.Name="ConnectionSettingsButton";

      DismissButton.DialogResult=DialogResult.Cancel;
      resources.ApplyResources(DismissButton,"DismissButton");
      DismissButton.Name="DismissButton";
      DismissButton.Click+=new EventHandler(DismissButtonClick);

      OkButton.DialogResult=DialogResult.OK;
      resources.ApplyResources(OkButton,"OkButton");
      OkButton.Name="OkButton";
      OkButton.Click+=new EventHandler(OkButtonClick);

      resources.ApplyResources(OpacityStartLabel,"OpacityStartLabel");
      OpacityStartLabel.Name="OpacityStartLabel";

      resources.ApplyResources(OpacityEndLabel,"OpacityEndLabel");
      OpacityEndLabel.Name="OpacityEndLabel";

      resources.ApplyResources(AutoLoginCheckBox,"AutoLoginCheckBox");
      AutoLoginCheckBox.Name="AutoLoginCheckBox";

      resources.ApplyResources(ShowInSystrayCheckBox,"ShowInSystrayCheckBox");
      ShowInSystrayCheckBox.Name="ShowInSystrayCheckBox";

      resources.ApplyResources(ShowInTaskBarCheckBox,"ShowInTaskBarCheckBox");
      ShowInTaskBarCheckBox.Name="ShowInTaskBarCheckBox";

      resources.ApplyResources(SwitchLoginStatusAtWindowsConsoleLockCheckBox,"SwitchLoginStatusAtWindowsConsoleLockCheckBox");
      SwitchLoginStatusAtWindowsConsoleLockCheckBox.Name="SwitchLoginStatusAtWindowsConsoleLockCheckBox";
      SwitchLoginStatusAtWindowsConsoleLockCheckBox.UseVisualStyleBackColor=true;

      resources.ApplyResources(WindowsAutoStartCheckBox,"WindowsAutoStartCheckBox");
      WindowsAutoStartCheckBox.Name="WindowsAutoStartCheckBox";

      LanguageComboBox.DropDownStyle=ComboBoxStyle.DropDownList;
      resources.ApplyResources(LanguageComboBox,"LanguageComboBox");
      LanguageComboBox.Name="LanguageComboBox";

      ProfileComboBox.DropDownStyle=ComboBoxStyle.DropDownList;
      resources.ApplyResources(ProfileComboBox,"ProfileComboBox");
      ProfileComboBox.Name="ProfileComboBox";

      DisplayOptionsGroupBox.Controls.Add(ShowInSystrayCheckBox);
      DisplayOptionsGroupBox.Controls.Add(ShowInTaskBarCheckBox);
      DisplayOptionsGroupBox.Controls.Add(OpacityGroupBox);
      DisplayOptionsGroupBox.FlatStyle=FlatStyle.System;
      resources.ApplyResources(DisplayOptionsGroupBox,"DisplayOptionsGroupBox");
      DisplayOptionsGroupBox.Name="DisplayOptionsGroupBox";
      DisplayOptionsGroupBox.TabStop=false;

      OpacityGroupBox.Controls.Add(OpacityTrackBar);
      OpacityGroupBox.Controls.Add(OpacityStartLabel);
      OpacityGroupBox.Controls.Add(OpacityEndLabel);
      resources.ApplyResources(OpacityGroupBox,"OpacityGroupBox");
      OpacityGroupBox.Name="OpacityGroupBox";
      OpacityGroupBox.TabStop=false;

      resources.ApplyResources(OpacityTrackBar,"OpacityTrackBar");
      OpacityTrackBar.Maximum=80;
      OpacityTrackBar.Name="OpacityTrackBar";
      OpacityTrackBar.TickFrequency=10;
      OpacityTrackBar.Scroll+=new EventHandler(OpacityTrackBarScrolled);

      ExtendedGroupBox.Controls.Add(ConnectionSettingsButton);
      resources.ApplyResources(ExtendedGroupBox,"ExtendedGroupBox");
      ExtendedGroupBox.Name="ExtendedGroupBox";
      ExtendedGroupBox.TabStop=false;

      LanguageGroupBox.Controls.Add(LanguageComboBox);
      LanguageGroupBox.FlatStyle=FlatStyle.System;
      resources.ApplyResources(LanguageGroupBox,"LanguageGroupBox");
      LanguageGroupBox.Name="LanguageGroupBox";
      LanguageGroupBox.TabStop=false;

      ProfileGroupBox.Controls.Add(AutoLoginCheckBox);
      ProfileGroupBox.Controls.Add(ProfileComboBox);
      ProfileGroupBox.FlatStyle=FlatStyle.System;
      resources.ApplyResources(ProfileGroupBox,"ProfileGroupBox");
      ProfileGroupBox.Name="ProfileGroupBox";
      ProfileGroupBox.TabStop=false;

      SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Controls.Add(SwitchLoginStatusAtWindowsConsoleLockCheckBox);
      resources.ApplyResources(SwitchLoginLogoffAtWindowsConsoleLockGroupBox,"SwitchLoginLogoffAtWindowsConsoleLockGroupBox");
      SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Name="SwitchLoginLogoffAtWindowsConsoleLockGroupBox";
      SwitchLoginLogoffAtWindowsConsoleLockGroupBox.TabStop=false;

      WindowsAutoStartGroupBox.Controls.Add(WindowsAutoStartCheckBox);
      WindowsAutoStartGroupBox.FlatStyle=FlatStyle.System;
      resources.ApplyResources(WindowsAutoStartGroupBox,"WindowsAutoStartGroupBox");
      WindowsAutoStartGroupBox.Name="WindowsAutoStartGroupBox";
      WindowsAutoStartGroupBox.TabStop=false;

      OptionsTabControl.Controls.Add(CommonTabPage);
      resources.ApplyResources(OptionsTabControl,"OptionsTabControl");
      OptionsTabControl.Name="OptionsTabControl";
      OptionsTabControl.SelectedIndex=0;

      CommonTabPage.Controls.Add(SwitchLoginLogoffAtWindowsConsoleLockGroupBox);
      CommonTabPage.Controls.Add(WindowsAutoStartGroupBox);
      CommonTabPage.Controls.Add(ProfileGroupBox);
      CommonTabPage.Controls.Add(DisplayOptionsGroupBox);
      CommonTabPage.Controls.Add(LanguageGroupBox);
      CommonTabPage.Controls.Add(ExtendedGroupBox);
      resources.ApplyResources(CommonTabPage,"CommonTabPage");
      CommonTabPage.Name="CommonTabPage";

      AcceptButton=OkButton;
      resources.ApplyResources(this,"$this");
      CancelButton=DismissButton;
      Controls.Add(DismissButton);
      Controls.Add(OkButton);
      Controls.Add(OptionsTabControl);
      FormBorderStyle=FormBorderStyle.FixedDialog;
      MaximizeBox=false;
      MinimizeBox=false;
      Name="OptionsDialogClass";
      ShowInTaskbar=false;

      DisplayOptionsGroupBox.ResumeLayout(false);
      OpacityGroupBox.ResumeLayout(false);
      OpacityGroupBox.PerformLayout();
      ((ISupportInitialize)OpacityTrackBar).EndInit();
      ExtendedGroupBox.ResumeLayout(false);
      LanguageGroupBox.ResumeLayout(false);
      ProfileGroupBox.ResumeLayout(false);
      SwitchLoginLogoffAtWindowsConsoleLockGroupBox.ResumeLayout(false);
      WindowsAutoStartGroupBox.ResumeLayout(false);
      OptionsTabControl.ResumeLayout(false);
      CommonTabPage.ResumeLayout(false);
      ResumeLayout(false);
    }
    #endregion Designer

    /// <summary>
    /// Optionsdialog wird verwendet um alle Programmeinstellungen zu verwalten
    /// </summary>
    public OptionsDialog() {
      // Defaults for the proxy fields; they are only used if the connection settings dialog gets
      // confirmed.
      useInternetExplorerSettings=true;
      proxyServerPort=0;
      proxyServerLogin=string.Empty;
      proxyServerPassword=string.Empty;
      proxyServerURL=string.Empty;

      InitializeComponent();

      // Localized strings from WebweaverResources replace the texts that the designer resources
      // applied in InitializeComponent.
      DismissButton.ImageKey=WebweaverResources.GetString("DismissButton.ImageKey");
      DismissButton.Text=WebweaverResources.GetString("DismissButton.Text");

      OkButton.ImageKey=WebweaverResources.GetString("OkButton.ImageKey");
      OkButton.Text=WebweaverResources.GetString("Desktop.OptionsDialogOkButton.Text");

      ShowInSystrayCheckBox.ImageKey=WebweaverResources.GetString("ShowInSystrayCheckBox.ImageKey");
      ShowInSystrayCheckBox.Text=WebweaverResources.GetString("ShowInSystrayCheckBox.Text");

      ShowInTaskBarCheckBox.ImageKey=WebweaverResources.GetString("ShowInTaskBarCheckBox.ImageKey");
      ShowInTaskBarCheckBox.Text=WebweaverResources.GetString("ShowInTaskBarCheckBox.Text");

      DisplayOptionsGroupBox.Text=WebweaverResources.GetString("DisplayOptionsGroupBox.Text");

      LanguageGroupBox.Text=WebweaverResources.GetString("LanguageGroupBox.Text");
      // Six entries whose order must match the index mapping used below and in OkButtonClick: 0
      // German, 1 English, 2 French, 3 Italian, 4 Spanish, 5 Turkish.
      LanguageComboBox.Items.AddRange(new object[] { WebweaverResources.GetString("LanguageComboBox.Items"),WebweaverResources.GetString("LanguageComboBox.Items1"),WebweaverResources.GetString("LanguageComboBox.Items2"),WebweaverResources.GetString("LanguageComboBox.Items3"),WebweaverResources.GetString("LanguageComboBox.Items4"), WebweaverResources.GetString("LanguageComboBox.Items5") });

      ProfileGroupBox.Text=WebweaverResources.GetString("ProfileGroupBox.Text");

      AutoLoginCheckBox.ImageKey=WebweaverResources.GetString("AutoLoginCheckBox.ImageKey");
      AutoLoginCheckBox.Text=WebweaverResources.GetString("AutoLoginCheckBox.Text");

      CommonTabPage.Text=WebweaverResources.GetString("CommonTabPage.Text");

      WindowsAutoStartCheckBox.ImageKey=WebweaverResources.GetString("WindowsAutoStartCheckBox.ImageKey");
      WindowsAutoStartCheckBox.Text=WebweaverResources.GetString("WindowsAutoStartCheckBox.Text");
      WindowsAutoStartGroupBox.Text=WebweaverResources.GetString("WindowsAutoStartGroupBox.Text");

      SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Text=WebweaverResources.GetString("SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Text");
      OpacityGroupBox.Text=WebweaverResources.GetString("OptionsDialog.OpacityGroupBox.Text");
      SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageKey=WebweaverResources.GetString("SwitchLoginStatusAtWindowsConsoleLockCheckBox.ImageKey");
      SwitchLoginStatusAtWindowsConsoleLockCheckBox.Text=WebweaverResources.GetString("SwitchLoginStatusAtWindowsConsoleLockCheckBox.Text");

      Text=WebweaverResources.GetString("Desktop.OptionsDialogTitle.Text");

      #region Opacity Trackbar Settings
      // The value is the transparency in percent and the opacity is 1 minus value/100, so the
      // range 0..80 lets the window fade to no less than 0.2 opacity.
      OpacityTrackBar.Minimum=0;
      OpacityTrackBar.Maximum=80;
      OpacityTrackBar.Location=new System.Drawing.Point(38,14);

      // Non-Windows systems get a flatter trackbar placed 4 pixels higher; both variants span the
      // group box width minus 76 pixels.
      if(WebweaverConfigurationClass.osVersion=="Windows") {
        OpacityTrackBar.Location=new System.Drawing.Point(38,14);
        OpacityTrackBar.Size=new System.Drawing.Size(OpacityGroupBox.Size.Width-76,45);
      } else {
        OpacityTrackBar.Location=new System.Drawing.Point(38,10);
        OpacityTrackBar.Size=new System.Drawing.Size(OpacityGroupBox.Size.Width-76,30);
      }
      // Example: a stored opacity of 0.85 gives 100-85=15. A result outside 0..80, such as 90 from
      // opacity 0.1, makes the TrackBar setter throw; the exception is only logged and the value
      // stays 0.
      try {
        OpacityTrackBar.Value=100-Convert.ToInt32(WebweaverConfigurationClass.mainWindowOpacity*100);
      } catch(System.Exception e) {
        Debug.WriteLine(e.Message+Environment.NewLine+e.StackTrace);
      }

      if(OpacityTrackBar.Value>80){
        OpacityTrackBar.Value=80;
      }
      #endregion Opacity Trackbar Settings

      StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;

      ExtendedGroupBox.Text=WebweaverResources.GetString("Webweaver.OptionsDialogClass.ExtendedGroupBox.Text");

      ConnectionSettingsButton.Text=WebweaverResources.GetString("Webweaver.OptionsDialogClass.ConnectionSettingsButton.Text");
      ConnectionSettingsButton.Click+=new System.EventHandler(ConnectionSettingsButtonClicked);

      // Proxy settings are only offered on Windows.
      if(WebweaverConfigurationClass.osVersion!="Windows") {
        ExtendedGroupBox.Enabled=false;
      }

      // Any language not matched below falls back to index 0, German.
      LanguageComboBox.SelectedIndex=0;
      if(WebweaverResources.ProgramLanguage=="English") {
        LanguageComboBox.SelectedIndex=1;
      } else if(WebweaverResources.ProgramLanguage=="French") {
        LanguageComboBox.SelectedIndex=2;
      } else if(WebweaverResources.ProgramLanguage=="Italian") {
        LanguageComboBox.SelectedIndex=3;
      } else if(WebweaverResources.ProgramLanguage=="Spanish") {
        LanguageComboBox.SelectedIndex=4;
      } else if(WebweaverResources.ProgramLanguage=="Turkish") {
        LanguageComboBox.SelectedIndex=5;
      }

      oldLanguageSelection=LanguageComboBox.SelectedIndex;

      AutoLoginCheckBox.Checked=WebweaverConfiguration.AutoLogin;
      WindowsAutoStartCheckBox.Checked=WebweaverConfigurationClass.IsWindowsAutoStart;
      // Outside Windows the autostart group is hidden and the display options are disabled. The
      // taskbar and systray boxes then keep their default unchecked state, so OK writes false for
      // both.
      WindowsAutoStartGroupBox.Visible=WebweaverConfigurationClass.osVersion=="Windows";
      if(WebweaverConfigurationClass.osVersion=="Windows") {
        WindowsAutoStartGroupBox.Visible=WebweaverConfigurationClass.osVersion=="Windows";
        ShowInTaskBarCheckBox.Checked=WebweaverConfigurationClass.ShowApplicationInTaskbar;
        ShowInSystrayCheckBox.Checked=WebweaverConfigurationClass.ShowApplicationInSystray;
      } else {
        DisplayOptionsGroupBox.Enabled=false;
        ShowInSystrayCheckBox.Enabled=false;
        ShowInTaskBarCheckBox.Enabled=false;
      }
      SwitchLoginStatusAtWindowsConsoleLockCheckBox.Checked=WebweaverConfigurationClass.SwitchOnWindowsConsoleLock;

      if(WebweaverConfigurationClass.osVersion!="Windows") {
        SwitchLoginLogoffAtWindowsConsoleLockGroupBox.Enabled=false;
      }

      // The path is joined by plain concatenation, so ConfigFileStorePath must end with a
      // separator. Each file with the extension .xml becomes an entry named without its
      // four-character suffix, e.g. work.xml gives work.
      string profilesPath=WebweaverConfigurationClass.ConfigFileStorePath+"profiles";
      try {
        int currentProfile=0;
        foreach(string filePath in Directory.GetFiles(profilesPath)) {
          FileInfo file=new FileInfo(filePath);
          if(file.Extension==".xml") {
            ProfileComboBox.Items.Insert(currentProfile,file.Name.Substring(0,file.Name.Length-4));
            currentProfile +=1;
          }
        }
        // Sorting is switched on after insertion, so the final order is alphabetical. IndexOf
        // returns -1 when the auto-start profile is not in the list, which leaves nothing
        // selected.
        ProfileComboBox.Sorted=true;
        ProfileComboBox.SelectedIndex=ProfileComboBox.Items.IndexOf(WebweaverConfiguration.autoStartProfile);
        // Without any profile, auto login cannot be offered.
        if(currentProfile==0) AutoLoginCheckBox.Enabled=false;
      } catch(Exception e) {
        // A missing or unreadable profiles folder lands here and leaves an empty list.
        Debug.WriteLine(e.Message+Environment.NewLine+e.StackTrace);
        ProfileComboBox.Items.Clear();
        AutoLoginCheckBox.Enabled=false;
      }

      // Enablement is decided again from scratch: auto login is enabled only when an entry is
      // selected and its text is not empty. With no selection SelectedItem is null, the call
      // throws and the catch keeps the box disabled.
      AutoLoginCheckBox.Enabled=false;
      if(ProfileComboBox.Items.Count>0) {
        try {
          AutoLoginCheckBox.Enabled=!(String.IsNullOrEmpty(ProfileComboBox.SelectedItem.ToString()));
        } catch(Exception e) {
          Debug.WriteLine(e.Message+Environment.NewLine+e.StackTrace);
          AutoLoginCheckBox.Enabled=false;
        }
      }

      // Attached after filling and selecting, so the setup above does not fire the handler.
      ProfileComboBox.SelectedIndexChanged+=new EventHandler(ProfileComboBoxSelectedIndexChanged);
      // Portable installs cannot register Windows autostart.
      if(WebweaverConfigurationClass.IsPortable) WindowsAutoStartCheckBox.Enabled=false;

      // In the temporary login variant no profiles are offered. With the list cleared, OK finds no
      // selected item, so it stores an empty auto-start profile and AutoLogin false.
      if(WebweaverConfiguration.IsTempLoginVersion) {
        ProfileGroupBox.Enabled=false;
        ProfileComboBox.Items.Clear();
        AutoLoginCheckBox.Checked=false;
      }

      // Plugin tabs are built only when single server authentication is present; otherwise
      // PluginTabPages and PluginPanels stay null.
      if(!SingleServerAuthentification.IsInSystem) {
        return;
      }

      PluginTabPages=new TabPage[MainForm.WebweaverPlugins.NumberOfPlugins];
      PluginPanels=new Panel[MainForm.WebweaverPlugins.NumberOfPlugins];

      for(int k=0;k<MainForm.WebweaverPlugins.NumberOfPlugins;k++) {
        PluginTabPages[k]=new TabPage();
        PluginPanels[k]=new Panel();

        PluginTabPages[k].Location=new System.Drawing.Point(4,22);
        PluginTabPages[k].Name="PluginTabPage"+k.ToString();
        PluginTabPages[k].Size=new System.Drawing.Size(598,254);
        PluginTabPages[k].TabIndex=0;
        // PluginList is indexed from 1, so array slot k belongs to plugin k+1. The plugin fills
        // the panel passed by reference, and the tab is added only when it put at least one
        // control on it.
        PluginTabPages[k].Text=MainForm.WebweaverPlugins.PluginList[k+1].PluginName;
        MainForm.WebweaverPlugins.PluginList[k+1].ShowPluginSettings(ref PluginPanels[k]);

        if(PluginPanels[k].Controls.Count>0) {
          OptionsTabControl.Controls.Add(PluginTabPages[k]);
          PluginTabPages[k].Controls.Add(PluginPanels[k]);
        }
      }

      BringToFront();
    }

    /// <summary>
    /// Der Klick auf den OK Knopf
    /// </summary>
    /// <param name="sender">das Objekt</param>
    /// <param name="e">die übergebenen eventargs</param>
    private void OkButtonClick(object sender,EventArgs e) {
      // Settings go to the static configuration first and are saved once through
      // SaveWebWeaverConfiguration after the proxy values; plugin settings are saved after that.
      WebweaverConfiguration.AutoLogin=AutoLoginCheckBox.Checked;

      int oldLanguageSelection=this.oldLanguageSelection;

      // Maps the index back to the language name; this must mirror the mapping in the constructor.
      switch(LanguageComboBox.SelectedIndex) {
      case 0: WebweaverResources.ProgramLanguage="German"; break;
      case 1: WebweaverResources.ProgramLanguage="English"; break;
      case 2: WebweaverResources.ProgramLanguage="French"; break;
      case 3: WebweaverResources.ProgramLanguage="Italian"; break;
      case 4: WebweaverResources.ProgramLanguage="Spanish"; break;
      case 5: WebweaverResources.ProgramLanguage="Turkish"; break;
      }

      // Only a changed selection triggers the main form's language switch.
      if(this.oldLanguageSelection!=LanguageComboBox.SelectedIndex) {
        MainForm.StartForm.ChangeWebweaverLanguage();
      }

      // SelectedItem is null when no profile is selected, which lands in the catch. In that case
      // autoStartProfile is cleared.
      try {
        WebweaverConfiguration.autoStartProfile=ProfileComboBox.SelectedItem.ToString();
      } catch(Exception ex) {
        Debug.WriteLine(ex.Message+Environment.NewLine+ex.StackTrace);
        WebweaverConfiguration.autoStartProfile=string.Empty;
      }

      WebweaverConfigurationClass.ShowApplicationInTaskbar=ShowInTaskBarCheckBox.Checked;
      WebweaverConfigurationClass.ShowApplicationInSystray=ShowInSystrayCheckBox.Checked;

      WebweaverConfigurationClass.IsWindowsAutoStart=WindowsAutoStartCheckBox.Checked;
      WebweaverConfigurationClass.SwitchOnWindowsConsoleLock=SwitchLoginStatusAtWindowsConsoleLockCheckBox.Checked;

      // Inverse of the constructor mapping: a value of 15 gives (100-15)/100 = 0.85, which is
      // applied to the main form at once.
      double dWindowOpacity=(Convert.ToDouble(100-OpacityTrackBar.Value));
      dWindowOpacity/=100;

      WebweaverConfigurationClass.mainWindowOpacity=dWindowOpacity;
      MainForm.StartForm.Opacity=WebweaverConfigurationClass.mainWindowOpacity;

      // Proxy values reach the configuration only if the connection settings dialog was confirmed
      // the last time it was opened from this form.
      if(extendedConnectionSettingsDialogUsed) {
        WebweaverConfigurationClass.proxyServerURL=proxyServerURL;
        WebweaverConfigurationClass.proxyServerPort=proxyServerPort;
        WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer=useWindowsAuthentificationForProxyServer;
        WebweaverConfigurationClass.proxyServerLogin=proxyServerLogin;
        WebweaverConfigurationClass.proxyServerPassword=proxyServerPassword;
        WebweaverConfigurationClass.UseInternetExplorerProxySettings=useInternetExplorerSettings;
      }

      WebweaverConfiguration.SaveWebWeaverConfiguration();

      // Activation states are recorded before SavePluginSettings runs so that a change caused by
      // saving can be detected. The loops run from 1 to NumberOfPlugins because PluginList is
      // indexed from 1.
      bool RestartNeeded=false;
      bool[] isPluginActivated=new bool[MainForm.WebweaverPlugins.NumberOfPlugins];
      for(int k=1;k<=MainForm.WebweaverPlugins.NumberOfPlugins;k++) {
        isPluginActivated[k-1]=MainForm.WebweaverPlugins.PluginList[k].IsActivated;
      }

      #region SingleServerAuthentification
      if(SingleServerAuthentification.IsInSystem) {
        for(int k=1;k<=MainForm.WebweaverPlugins.NumberOfPlugins;k++) {
          MainForm.WebweaverPlugins.PluginList[k].SavePluginSettings();
        }

        for(int k=1;k<=MainForm.WebweaverPlugins.NumberOfPlugins;k++) {
          if(isPluginActivated[k-1]!=MainForm.WebweaverPlugins.PluginList[k].IsActivated) RestartNeeded=true;
        }
      }
      #endregion SingleServerAuthentification

      // Runs when at least one plugin changed its activation and the RestartNeeded property is
      // false; the local flag has the same name, so the property is reached through this.
      if(RestartNeeded && !this.RestartNeeded) {
        MainForm.StartForm.ResetWeabweaverAppereance();
        MainForm.StartForm.EnableModulesPerPlattform();
      }
      Close();
    }

    /// <summary>
    /// Der Klick auf den Abbruch Knopf
    /// </summary>
    /// <param name="sender">das Objekt</param>
    /// <param name="e">die übergebenen eventargs</param>
    private void DismissButtonClick(object sender,EventArgs e) {
      // The button also carries DialogResult.Cancel from the designer; nothing is written, so any
      // proxy values held in the fields are discarded.
      Close();
    }

    /// <summary>
    /// Der Klick auf den Profile verwalten Knopf
    /// </summary>
    /// <param name="sender">das Objekt</param>
    /// <param name="e">die übergebenen eventargs</param>
    private void ProfileManagerButtonClick(object sender,EventArgs e) {
      ProfileManager profileManager=new ProfileManager();
      profileManager.ShowDialog();
    }

    /// <summary>
    /// Selektierter Eintrag in der Benutzerauswahlliste geändert
    /// </summary>
    /// <param name="sender">das Objekt</param>
    /// <param name="e">die übergebenen eventargs</param>
    private void ProfileComboBoxSelectedIndexChanged(object sender,EventArgs e) {
      // Auto login applies only to a named profile, so the box follows whether the selected entry
      // has text.
      AutoLoginCheckBox.Enabled=!(String.IsNullOrEmpty(ProfileComboBox.SelectedItem.ToString()));
    }

    /// <summary>
    /// Der Klick auf den Verbindungseinstellungen... Knopf
    /// </summary>
    /// <param name="sender">das Objekt</param>
    /// <param name="e">die übergebenen eventargs</param>
    private void ConnectionSettingsButtonClicked(object sender,EventArgs e) {

      // On OK the server values come from static ProxySettings properties and the two flags from
      // WebweaverConfigurationClass. They are held here until this form's OK; cancelling clears
      // the flag, so values confirmed earlier are not applied.
      ProxySettings proxySettingsDialog=new ProxySettings();
      if(proxySettingsDialog.ShowDialog()==DialogResult.OK) {

        proxyServerURL=ProxySettings.ProxyServerName;
        proxyServerPort=ProxySettings.ProxyServerPort;
        useWindowsAuthentificationForProxyServer=WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer;
        proxyServerLogin=ProxySettings.ProxyServerUserName;
        proxyServerPassword=ProxySettings.ProxyServerUserPass;
        useInternetExplorerSettings=WebweaverConfigurationClass.UseInternetExplorerProxySettings;

        extendedConnectionSettingsDialogUsed=true;
      } else {
        extendedConnectionSettingsDialogUsed=false;
      }
      // Disposed explicitly because a form shown with ShowDialog is not disposed when it closes.
      proxySettingsDialog.Dispose();
    }

    /// <summary>
    /// Funktion verwendet um die Transparenz des Programmfensters zwischen 0% und 80% zu rregeln
    /// </summary>
    public void OpacityTrackBarScrolled(object sender,EventArgs e) {
      // Keeps the value at 80 or below, matching the Maximum, so the opacity never goes under 0.2,
      // and tells the user why.
      if(OpacityTrackBar.Value>80) {
        OpacityTrackBar.Value=80;
        MessageBox.Show(WebweaverResources.GetString("Main.OptionsDialogClass.TransparencyCannotMovedOver80Percent.Text"),WebweaverResources.GetString("Main.OptionsDialogClass.TransparencyCannotMovedOver80Percent.Title"),MessageBoxButtons.OK,MessageBoxIcon.Information);
      }
    }
  }
}
