using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Plugin;
using MideTec;

namespace Plugin
{
	public class PluginClass : IPlugin
	{
    /// <summary>
    /// Handle for the administration form
    /// </summary>
    private delegate AdminClient.MainForm GetAdminFormCallBack();

    /// <summary>
    /// Handle for the administration form cursor
    /// </summary>
    private delegate void SetAdminFormCursorCallBack(System.Windows.Forms.Cursor cursor);

    /// <summary> 
    /// Handle for the administration member label text
    /// </summary>
    private delegate void SetAdminFormMainStatusBarTextCallBack(string strText);

		// Eigenschaften
    #region Fields

    /// <summary>
    /// Flag if the module is activated
    /// </summary>
    private static bool Activated = true;

    /// <summary>
    /// Flag if the administration window should be build up new, when the 
    /// window was closed
    /// </summary>
    private static bool resetAdminWindowAfterClosing = true;

    /// <summary>
    /// This is the unique id of the plugin. You need to set this  to your own 
    /// individual number. It must between 1 and 99 and it needs to be unique 
    /// overall the Webweaver Plugins.
    /// </summary>
    private static int Id = 2;

    /// <summary>
    /// The institution which is connected to the admin interface
    /// </summary>
    private static string institution = String.Empty;
      
    /// <summary>
    /// The name of the plugin
    /// </summary>
    private static string nameOfPlugin = String.Empty;
      
    /// <summary>
    /// ORACLE server address
    /// </summary>
    private static string oracleServerAddress = String.Empty;
    
    /// <summary>
    /// ORACLE server username
    /// </summary>
    private static string oracleUserName = String.Empty;

    /// <summary>
    /// ORACLE server password
    /// </summary>
    private static string oraclePassword = String.Empty;

    /// <summary>
    /// the operating system version running on the server
    /// </summary>
    private static string osVersion = String.Empty;

    /// <summary>
    /// SQL server address
    /// </summary>
    private static string sqlServerAddress = String.Empty;
    
    /// <summary>
    /// SQL server database
    /// </summary>
    private static string sqlServerDataBase = String.Empty;
    
    /// <summary>
    /// SQL server username
    /// </summary>
    private static string sqlServerUserName = String.Empty;
    
    /// <summary>
    /// SQL server password
    /// </summary>
    private static string sqlServerPassword = String.Empty;

    /// <summary>
    /// XmlFileStorePath to save the settings
    /// </summary>
    private static string XmlFileStorePath = String.Empty;

    /// <summary>
    /// The setting panel for every plugin
    /// </summary>
    private static Panel normalSettingsPanel = new Panel();

    /// <summary>
    /// The administration form window
    /// </summary>
    private static AdminClient.MainForm adminForm = null;

    #endregion

    // Readonly member variablen
    #region ReadOnly Props

    /// <summary>
    /// Gets the filename of the specific plugin
    /// </summary>
    /// <returns>filename of plugin</returns>
    public string FileName
    {
      get
      {
        FileInfo exeinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
        return exeinfo.Name;
      }
    }

    #endregion

    // Variablen
    #region Props

    /// <summary>
    /// Defines if the plugin is activated
    /// </summary>
    /// <returns>bool, if activated</returns>
    public bool IsActivated
    {
      get
      {
        return Activated;
      }

      set
      {
        Activated = value;
      }
    }

    /// <summary>
    /// Defines the unique id of the plugin
    /// </summary>
    /// <returns>unique id of the plugin</returns>
    public int PluginID
    {
      get
      {
        return Id;
      }
    }

    /// <summary>
    /// Defines the hover image of the plugin button
    /// </summary>      
    private Image pluginIconHover;
    
    /// <summary>
    /// Defines the hover image of the plugin button
    /// </summary>
    /// <returns>hover image</returns>
    public Image PluginImageHover
    {
      get
      {
        return pluginIconHover;
      }
    }

    /// <summary>
    /// Defines the normal image of the plugin button
    /// </summary>      
    private Image pluginIconNormal;

    /// <summary>
    /// Defines the default image of the plugin button
    /// </summary>
    /// <returns>default image</returns>
    public Image PluginImageNormal
    {
      get
      {
        return pluginIconNormal;
      }
    }

    /// <summary>
    /// Defines the unique name of the plugin
    /// </summary>
    /// <returns>the name of the plugin</returns>
    public string PluginName
    {
      get
      {
        return nameOfPlugin;
      }
    }

    /// <summary>
    /// Gets or sets the plugin status
    /// </summary>
    public bool PluginStatus
    {
      get
      {
        return PluginState;
      }

      set
      {
        PluginState = value;
      }
    }

    /// <summary>
    /// Defines if the plugin icons are loaded
    /// </summary>
    public static bool IconLoaded { get; set; }

    /// <summary>
    /// Defines if the administration is licensed
    /// </summary>
    public static bool IsLicensed { get; set; }

    /// <summary>
    /// Defines if the administration window was maximized
    /// </summary>
    public static bool IsMaximized { get; set; }

    /// <summary>
    /// Marker for size changes of the administration window on MacOS
    /// </summary>
    public static bool MacOSSizeChangedMarker
    {
      get
      {
        return macOSSizeChangedMarker;
      }

      set
      {
        macOSSizeChangedMarker = value;
      }
    }
    private static bool macOSSizeChangedMarker = true;

    /// <summary>
    /// Defines the plugins state, if it is started or not
    /// </summary>
    public static bool PluginState { get; set; }

    /// <summary>
    /// Defines if the administration window should not be deleted, when the 
    /// window was closed
    /// </summary>
    public static bool ResetAdminWindowAfterClosing
    {
      get
      {
        return resetAdminWindowAfterClosing;
      }

      set
      {
        resetAdminWindowAfterClosing = value;
      }
    }

    /// <summary>
    /// The x starting position of the administration window
    /// </summary>
    public static int XStartPos { get; set; }

    /// <summary>
    /// The y starting position of the administration window
    /// </summary>
    public static int YStartPos { get; set; }

    /// <summary>
    /// The x size of the administration window
    /// </summary>
    public static int XSize { get; set; }

    /// <summary>
    /// The y size of the administration window
    /// </summary>
    public static int YSize { get; set; }

    /// <summary>
    /// The institution which is connected to the admin interface
    /// </summary>
    public static string Institution
    {
      get
      {
        return institution;
      }

      set
      {
        institution = value;
      }
    }

    /// <summary>
    /// ORACLE server address
    /// </summary>
    public static string OracleServerAddress
    {
      get
      {
        return oracleServerAddress;
      }

      set
      {
        oracleServerAddress = value;
      }
    }
    
    /// <summary>
    /// ORACLE server username
    /// </summary>
    public static string OracleUserName
    {
      get
      {
        return oracleUserName;
      }

      set
      {
        oracleUserName = value;
      }
    }

    /// <summary>
    /// ORACLE server password
    /// </summary>
    public static string OraclePassword
    {
      get
      {
        return oraclePassword;
      }

      set
      {
        oraclePassword = value;
      }
    }

    /// <summary>
    /// SQL server address
    /// </summary>
    public static string SQLServerAddress
    {
      get
      {
        return sqlServerAddress;
      }

      set
      {
        sqlServerAddress = value;
      }
    }
    
    /// <summary>
    /// SQL server database
    /// </summary>
    public static string SQLServerDataBase
    {
      get
      {
        return sqlServerDataBase;
      }

      set
      {
        sqlServerDataBase = value;
      }
    }
    
    /// <summary>
    /// SQL server username
    /// </summary>
    public static string SQLServerUserName
    {
      get
      {
        return sqlServerUserName;
      }

      set
      {
        sqlServerUserName = value;
      }
    }
    
    /// <summary>
    /// SQL server password
    /// </summary>
    public static string SQLServerPassword
    {
      get
      {
        return sqlServerPassword;
      }

      set
      {
        sqlServerPassword = value;
      }
    }

    /// <summary>
    /// Defines the administration form window
    /// </summary>
    public static AdminClient.MainForm AdminForm
    {
      get
      {
        return adminForm;
      }

      set
      {
        adminForm = value;
      }
    }

    /// <summary>
    /// Form checkbox  for showing or hiding the plugin in the main view
    /// </summary>
    private static CheckBox moduleActivatedCheckBox = null;

    /// <summary>
    /// Form checkbox for keeping the administration window after closing
    /// </summary>
    private static CheckBox resetWindowCheckBox = null;

	  #endregion

    // Static Methods
    #region Admin Control and Member List View Events

    /// <summary>
    /// Return the administration form, which was instanciate by the plug-in 
    /// interface
    /// </summary>
    public static AdminClient.MainForm GetAdminForm()
    {
      // Throws if adminForm is null, so callers must only use this after StartPlugin has created
      // the form. When called off the UI thread, it re-enters itself on the form's thread through
      // Invoke.
      if (adminForm.InvokeRequired)
      {
        GetAdminFormCallBack d = new GetAdminFormCallBack(GetAdminForm);
        return (AdminClient.MainForm)AdminForm.Invoke(d, new object[] { });
      }
      else
      {
        return AdminForm;
      }
    }

    /// <summary>
    /// Sets the mouse cursor for administration form's controls
    /// </summary>
    /// <param name="cursor">the mouse cursor style</param>
    public static void SetAdminFormCursor(Cursor cursor)
    {
      // Each call fetches the form again; the same precondition as GetAdminForm applies, so the
      // form must not be null.
      if (PluginClass.GetAdminForm().InvokeRequired)
      {
        SetAdminFormCursorCallBack d = new SetAdminFormCursorCallBack(SetAdminFormCursor);
        PluginClass.GetAdminForm().Invoke(d, new object[] { cursor });
      }
      else
      {
        PluginClass.GetAdminForm().Cursor = cursor;
      }
    }

    /// <summary>
    /// Sets the label for the number of users member of the selected role(s)
    /// </summary>
    /// <param name="strText">the number of users as string</param>
    public static void SetNumberOfMembersLabel(string strText)
    {
      if (PluginClass.GetAdminForm().InvokeRequired)
      {
        SetAdminFormMainStatusBarTextCallBack d = new SetAdminFormMainStatusBarTextCallBack(SetNumberOfMembersLabel);
        PluginClass.GetAdminForm().Invoke(d, new object[] { strText });
      }
      else
      {
        PluginClass.GetAdminForm().MainStatusBar.Text = strText;
      }
    }

    #endregion

    // Konstruktoren
    #region Constructors
    /// <summary>
    /// Initialize "Administration Client" Plugin class
    /// </summary>
    public PluginClass()
    {
      // No settings or icons are loaded while the screen is locked, and the plugin name then stays
      // at its previous value.
      if (!WebweaverConfigurationClass.ScreenLocked)
      {
        ReadPluginSettings();

        nameOfPlugin = WebweaverResources.GetString("Admin.PluginName.Text");

        try
        {
          // IconLoaded is never set in this class, so this guard only skips loading if other code
          // sets it.
          if (!IconLoaded)
          {
            // The old skin uses .gif files named "_hover"; the new skin uses .png files named
            // "_over". Both custom files must exist, otherwise the embedded resources are used as
            // a pair.
            if (!WebweaverConfigurationClass.useNewInternalSkin)
            {
              if (System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration.gif")
                  && System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration_hover.gif"))
              {
                this.pluginIconNormal = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration.gif");
                this.pluginIconHover = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration_hover.gif");
              }
              else
              {
                // A missing resource gives a null stream, and Image.FromStream then throws. The
                // catch leaves both icons, or just the hover icon, null.
                Stream fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient.gif");
                this.pluginIconNormal = Image.FromStream(fs);
                fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient_hover.gif");
                this.pluginIconHover = Image.FromStream(fs);
              }
            }
            else if (System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration.png")
                     && System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration_over.png"))
            {
              this.pluginIconNormal = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration.png");
              this.pluginIconHover = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration_over.png");
            }
            else
            {
              Stream fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient.png");
              this.pluginIconNormal = Image.FromStream(fs);
              fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient_hover.png");
              this.pluginIconHover = Image.FromStream(fs);
            }
          }
        }
        catch (System.Exception)
        {
          // leave the error and just take the standard ones
        }
      }
    }

    #endregion

    // Memberfunktionen
    #region Functions

    /// <summary>
    /// Initialize plugin
    /// </summary>
    public void InitPlugin()
    {
      if (!WebweaverConfigurationClass.ScreenLocked)
      {
        nameOfPlugin = WebweaverResources.GetString("Admin.PluginName.Text");

        try
        {
          // This duplicates the constructor's icon selection so that icons follow the current skin
          // setting when the plugin is re-initialised.
          if (!IconLoaded)
          {
            if (!WebweaverConfigurationClass.UseNewInternalSkin)
            {
              if (System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration.gif")
                  && System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration_hover.gif"))
              {
                this.pluginIconNormal = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration.gif");
                this.pluginIconHover = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration_hover.gif");
              }
              else
              {
                Stream fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient.gif");
                this.pluginIconNormal = Image.FromStream(fs);
                fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient_hover.gif");
                this.pluginIconHover = Image.FromStream(fs);
              }
            }
            else if (System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration.png")
                     && System.IO.File.Exists(WebweaverConfigurationClass.customSkinPath + "administration_over.png"))
            {
              this.pluginIconNormal = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration.png");
              this.pluginIconHover = MideTec.ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "administration_over.png");
            }
            else
            {
              Stream fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient.png");
              this.pluginIconNormal = Image.FromStream(fs);
              fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminClient.adminclient_hover.png");
              this.pluginIconHover = Image.FromStream(fs);
            }
          }
        }
        catch (System.Exception)
        {
          // leave the error and just take the standard ones
        }

        // initialize the CheckBox
        moduleActivatedCheckBox = new CheckBox();
        moduleActivatedCheckBox.FlatStyle = FlatStyle.System;
        moduleActivatedCheckBox.Location = new Point(25, 20);
        moduleActivatedCheckBox.Size = new Size(400, 24);
        moduleActivatedCheckBox.TabIndex = 0;
        moduleActivatedCheckBox.Text = WebweaverResources.GetString("Admin.ModuleActivatedCheckBox.Text");
        // The settings panel is recreated on every init, so controls added to it by an earlier
        // ShowPluginSettings call are dropped.
        normalSettingsPanel = new Panel();

        // The handler is attached before Checked is set, so the assignment runs the handler and
        // syncs the panel's Enabled state. This relies on normalSettingsPanel already being
        // replaced above.
        moduleActivatedCheckBox.CheckedChanged += new EventHandler(this.ModuleActivatedCheckBoxCheckedChanged);
        moduleActivatedCheckBox.Checked = Activated;

        // initialize the CheckBox
        resetWindowCheckBox = new CheckBox();
        resetWindowCheckBox.FlatStyle = FlatStyle.System;
        resetWindowCheckBox.Location = new Point(25, 5);
        resetWindowCheckBox.Size = new Size(400, 24);
        resetWindowCheckBox.TabIndex = 1;
        resetWindowCheckBox.Text = WebweaverResources.GetString("Admin.DontResetWindowAfterClosing.Text");
        // Checked means "keep the window", which is the inverse of ResetAdminWindowAfterClosing.
        resetWindowCheckBox.Checked = !ResetAdminWindowAfterClosing;
      }
    }

    /// <summary>
    /// Starts the plugin
    /// </summary>
    /// <returns>to boolean if the plug-in has started normal</returns>
    public bool StartPlugin()
    {
      try
      {
        // The marker stays true if the form is not shown, including on failure. It is cleared only
        // after a successful Show.
        MacOSSizeChangedMarker = true;

        if (AdminForm == null)
        {
          AdminForm = new AdminClient.MainForm();
        }

        // A count of exactly 1 is taken to mean the admin client is unavailable. The form is then
        // kept but not shown, and the start is reported as failed.
        if (AdminForm.InstitutionComboBoxItemsCount() == 1)
        {
          MessageBox.Show(WebweaverResources.GetString("Admin.AdminClientNotAvaiable.Text"), WebweaverResources.GetString("Admin.AdminClientNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
          PluginState = false;
        }
        else
        {
          PluginState = true;
          AdminForm.Show();
          MacOSSizeChangedMarker = false;
        }
      }
      catch (System.Exception)
      {
        PluginState = false;
      }

      return PluginState;
    }

    /// <summary>
    /// Stops the plugin
    /// </summary>
    /// <returns>to boolean if the plug-in has stopped normal</returns>
    public bool StopPlugin()
    {
      if (!WebweaverConfigurationClass.ScreenLocked)
      {
        // With reset on, the shared static lists are cleared and the form is dropped, so the next
        // start builds a fresh form. With reset off, the form is only hidden and reused.
        if (AdminForm != null && ResetAdminWindowAfterClosing == true)
        {
          // Only records a maximized window; the flag is never reset to false here.
          if (AdminForm.WindowState == FormWindowState.Maximized)
          {
            IsMaximized = true;
          }

          AdminClient.WebweaverUser.MappingList = null;
          AdminClient.WebweaverUser.MaxBaseRightsList = null;
          AdminClient.RoleEntry.RoleEntryList = null;
          AdminClient.WebweaverUser.MaxQuotasList = null;

          AdminForm.ClearMemberListViewItems();
          AdminForm.Hide();
          AdminForm = null;

          // Garbage Collection sammeln
          for (int i = 0; i <= GC.MaxGeneration; i++)
          {
            GC.Collect(i);
          }
        }
        else if (AdminForm != null)
        {
          AdminForm.Hide();
        }

        PluginState = false;
      }

      // if you dont call this, the window will not close !!
      Application.DoEvents();

      return true;
    }

    /// <summary>
    /// Handle plugin events
    /// </summary>
    public void HandlePluginEvents()
    {
      // keine Ereignisse im Administrator
    }

    /// <summary>
    /// Shows the settings panel for the plugin
    /// </summary>
    /// <param name="pluginPanel">the settings panel</param>
    public void ShowPluginSettings(ref Panel pluginPanel)
    {
      // the panel of the plugin
      pluginPanel.Location = new System.Drawing.Point(0, 0);
      pluginPanel.Name = "PluginPanel";
      pluginPanel.Size = new System.Drawing.Size(598, 254);
      pluginPanel.TabIndex = 0;
      // SuspendLayout has no matching ResumeLayout here.
      pluginPanel.SuspendLayout();

      // add normal settings
      pluginPanel.Controls.Add(moduleActivatedCheckBox);
      // The checkboxes must exist, so InitPlugin has to be called before this method.
      moduleActivatedCheckBox.Checked = Activated;

      normalSettingsPanel.Enabled = Activated;
      normalSettingsPanel.Location = new Point(0, 40);
      normalSettingsPanel.Size = new Size(554, 254);
      normalSettingsPanel.Controls.Add(resetWindowCheckBox);
      pluginPanel.Controls.Add(normalSettingsPanel);
    }

    /// <summary>
    /// Saves the plugin settings
    /// </summary>
    public void SavePluginSettings()
    {
      SaveSettings();
    }

    /// <summary>
    /// Reads the plugin settings
    /// </summary>
    public void ReadPluginSettings()
    {
      ReadSettings();
    }

    /// <summary>
    /// Transfer the form panel settings to the plugin
    /// </summary>
    public void TransferNewPluginSettings()
    {
      // Administration hat kein Settings Panel
    }

    /// <summary>
    /// Handles the plug-in behavior after the webweaver user logged off
    /// </summary>
    public void LogoffPlugin()
    {
      if (!WebweaverConfigurationClass.ScreenLocked)
      {
        AdminClient.WebweaverUser.MappingList = null;
        AdminClient.WebweaverUser.MaxBaseRightsList = null;
        AdminClient.RoleEntry.RoleEntryList = null;
        AdminClient.WebweaverUser.MaxQuotasList = null;

        // The form is only closed and released on Windows; on other systems it survives logoff and
        // is only marked as stopped.
        if (WebweaverConfigurationClass.osVersion == "Windows")
        {
          if (AdminForm != null)
          {
            AdminClient.MainForm.WebweaverUserList = null;
            AdminForm.Close();
            AdminForm = null;
          }
        }

        PluginState = false;
      }
    }

		#endregion

    // Static Methods
    #region Static Methods

    /// <summary>
    /// To read the settings from xml-file
    /// </summary>
    public static void ReadSettings()
    {
      XmlTextReader r = null;

      try
      {
        // Skips the first 7 characters of the CodeBase directory (the URI scheme prefix) and
        // treats a path that then starts with "/" as UNIX. Only on Windows is XmlFileStorePath
        // taken from the shared configuration; otherwise it keeps its current value, which is
        // String.Empty unless set before, so the file is then opened relative to the working
        // directory.
        if (Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(7).StartsWith("/") == true)
        {
          osVersion = "UNIX";
        }
        else
        {
          osVersion = "Windows";
        }

        if (osVersion == "Windows")
        {
          XmlFileStorePath = MideTec.WebweaverConfigurationClass.ConfigFileStorePath;
        }

        // Elements are matched by local name only, anywhere in the file, and a later element of
        // the same name overwrites an earlier one. Any parse, conversion or decryption failure
        // jumps to the catch, so values read before the failure are kept and the rest stay at
        // their previous values.
        r = new XmlTextReader(XmlFileStorePath + "administration_module.xml");
        r.XmlResolver = null;

        while (r.Read())
        {
          if (r.LocalName == "ModuleActivated")
          {
            // Only a case-insensitive "true" enables the module; any other text, including an
            // empty element, disables it.
            Activated = r.ReadString().ToLower() == "true";
          }
          else if (r.LocalName == "XPos")
          {
            // Convert.ToInt32 throws on non-numeric text, which ends the whole read and falls back
            // to the default size.
            XStartPos = Convert.ToInt32(r.ReadString());
          }
          else if (r.LocalName == "YPos")
          {
            YStartPos = Convert.ToInt32(r.ReadString());
          }
          else if (r.LocalName == "XSize")
          {
            XSize = Convert.ToInt32(r.ReadString());
          }
          else if (r.LocalName == "YSize")
          {
            YSize = Convert.ToInt32(r.ReadString());
          }
          else if (r.LocalName == "IsMaximized")
          {
            // A maximized window gets a fixed restore size of 664 x 520, overriding any
            // XSize/YSize read before this element. Sizes that come after it in the file still
            // win, because assignments follow file order.
            if (r.ReadString().ToLower() == "true")
            {
              IsMaximized = true;
              YSize = 520;
              XSize = 664;
            }
            else
            {
              IsMaximized = false;
            }
          }
          else if (r.LocalName == "ResetAdminWindowAfterClose")
          {
            ResetAdminWindowAfterClosing = r.ReadString().ToLower() == "true";
          }
          else if (r.LocalName == "SQLServerAddress")
          {
            SQLServerAddress = r.ReadString();
          }
          else if (r.LocalName == "SQLServerDataBase")
          {
            SQLServerDataBase = r.ReadString();
          }
          else if (r.LocalName == "SQLServerUserName")
          {
            SQLServerUserName = r.ReadString();
          }
          else if (r.LocalName == "SQLServerPassword")
          {
            // Passwords are stored encrypted and must be decrypted with the same "Rijndael"
            // SymCryptography setup that SaveSettings uses to encrypt them.
            SymCryptography encrypter = new SymCryptography("Rijndael");
            SQLServerPassword = encrypter.Decrypt(r.ReadString());
          }
          else if (r.LocalName == "OracleServerAddress")
          {
            OracleServerAddress = r.ReadString();
          }
          else if (r.LocalName == "OracleUserName")
          {
            OracleUserName = r.ReadString();
          }
          else if (r.LocalName == "OraclePassword")
          {
            SymCryptography encrypter = new SymCryptography("Rijndael");
            OraclePassword = encrypter.Decrypt(r.ReadString());
          }
        }

        r.Close();
      }
      catch (System.Exception)
      {
        // Fallback when the file is missing or unreadable: 664 x 520, the same size used for a
        // maximized window. Start positions are only forced to 25,25 when the shared configuration
        // reports MacOS; elsewhere they keep their previous values, 0 by default.
        XSize = 664;
        YSize = 520;

        if (WebweaverConfigurationClass.osVersion == "MacOS")
        {
          XStartPos = 25;
          YStartPos = 25;
        }
      }
      finally
      {
        if (r != null)
        {
          r.Close();
        }
      }
    }

    /// <summary>
    /// To save the settings to xml-file -> administration_module.xml
    /// </summary>
    public static void SaveSettings()
    {
      // Requires InitPlugin to have created the checkboxes. With null checkboxes this line throws
      // before the try block, and nothing is saved.
      Activated = moduleActivatedCheckBox.Checked;
      XmlTextWriter w = null;

      try
      {
        // Writes to the same XmlFileStorePath that ReadSettings set, so ReadSettings must run
        // first for the path to be right. The writer truncates the existing file; any failure is
        // swallowed silently and can leave a partial file.
        w = new XmlTextWriter(XmlFileStorePath + "administration_module.xml", System.Text.Encoding.UTF8);

        // Formatting is off, and explicit newlines between elements keep the file readable line by
        // line. The element names here must match the names ReadSettings looks for.
        w.Formatting = Formatting.None;
        w.WriteStartElement("WebweaverModuleSettings");
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("ModuleName");
        w.WriteString(nameOfPlugin);
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("ModuleActivated");
        w.WriteString(Activated.ToString().ToLower());
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("XPos");
        w.WriteString(XStartPos.ToString());
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("YPos");
        w.WriteString(YStartPos.ToString());
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("XSize");
        w.WriteString(XSize.ToString());
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("YSize");
        w.WriteString(YSize.ToString());
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("IsMaximized");
        w.WriteString(IsMaximized.ToString().ToLower());
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("ResetAdminWindowAfterClose");
        // The checkbox means "don't reset", so the stored flag and the written value are the
        // inverse of its Checked state.
        ResetAdminWindowAfterClosing = !resetWindowCheckBox.Checked;
        w.WriteString(resetWindowCheckBox.Checked ? "false" : "true");
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("SQLServerAddress");
        w.WriteString(SQLServerAddress);
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("SQLServerDataBase");
        w.WriteString(SQLServerDataBase);
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("SQLServerUserName");
        w.WriteString(SQLServerUserName);
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("SQLServerPassword");
        // One encrypter instance is reused for both passwords, and its setup must match what
        // ReadSettings uses to decrypt.
        SymCryptography encrypter = new SymCryptography("Rijndael");
        w.WriteString(encrypter.Encrypt(SQLServerPassword));
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("OracleServerAddress");
        w.WriteString(OracleServerAddress);
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("OracleUserName");
        w.WriteString(OracleUserName);
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteStartElement("OraclePassword");
        w.WriteString(encrypter.Encrypt(OraclePassword));
        w.WriteEndElement();
        w.WriteString(Environment.NewLine);

        w.WriteEndElement();
        w.Close();
      }

      catch (System.Exception)
      {
      }
      finally
      {
        if (w != null)
        {
          w.Close();
        }
      }
    }

    #endregion

    #region private events

    /// <summary>
    /// Handles the CheckedChanged event of the ModuleActivatedCheckBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void ModuleActivatedCheckBoxCheckedChanged(object sender, System.EventArgs e)
    {
      // Disables the dependent settings while the module checkbox is unchecked, so the reset
      // option can only be changed when the module is active.
      normalSettingsPanel.Enabled = moduleActivatedCheckBox.Checked;
    }

    #endregion
  }
}
