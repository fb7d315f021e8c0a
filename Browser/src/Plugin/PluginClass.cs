/*
 * Implements a browser plugin for the host desktop: it keeps its settings in an XML file under the
 * configured store path, supplies its icons and a settings panel, and opens a web page whose
 * address comes from a web-service autologin request. The settings, the checkboxes and PluginState
 * are static, so every instance shares them. The constructor reads the file, and InitPlugin builds
 * the checkboxes that SaveSettings and ShowPluginSettings read later, so InitPlugin must run
 * before either of them. StartPlugin fetches the URL and then passes it to the shell, shows it in
 * an embedded browser form, or starts firefox or open, depending on the platform string and the
 * ActiveX choice.
 */
#region Using directives

using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;

using MideTec;
using PriveTix;

#endregion

namespace Plugin
{
    /// <summary>
    /// Description of WebWeaver Browser Plugin.
    /// </summary>
    public class PluginClass : IPlugin
    {
        #region Private attributes

        #region static attributes
        /// <summary>
        /// Age limit in minutes for the embedded form's last link click; StartPlugin compares the
        /// time since that click against it before navigating an already open form.
        /// </summary>
        public const int URLREFRESHMINUTES = 2;
        /// <summary>
        /// Filled by InitPlugin from the registry on Windows; stays empty on other platforms.
        /// </summary>
        public static string currentIEVersion = string.Empty;
        /// <summary>
        /// Starts as true, so the module counts as activated until the settings file or the
        /// checkbox says otherwise.
        /// </summary>
        private static bool activated = true;
        private static bool openBrowserWindowAtLogin;
        /// <summary>
        /// Selects the embedded browser form instead of an external browser; it starts false and
        /// changes only through the checkbox or the UNIX fallback in ReadSettings.
        /// </summary>
        private static bool useActiveXInternetExplorer;
        /// <summary>
        /// The checkboxes are static and stay null until InitPlugin creates them; SaveSettings and
        /// ShowPluginSettings use them without a null check.
        /// </summary>
        private static CheckBox useActiveXBrowserCheckBox;
        private static CheckBox openBrowserAtLoginCheckBox;
        private static CheckBox rememberZoomValueCheckBox;
        private static CheckBox moduleActivatedCheckBox;

        /// <summary>
        /// Zoom percentage, 100 by default; it is written to the file only when RememberZoomValue
        /// is set.
        /// </summary>
        private static int browserZoomValue = 100;
        private static string nameOfPlugin = string.Empty;
        /// <summary>
        /// Platform string kept by this class ("UNIX" or "Windows"), set in turn by ReadSettings,
        /// InitPlugin and ShowPluginSettings.
        /// </summary>
        private static string osVersion = string.Empty;
        /// <summary>
        /// Holds every checkbox except the activation one, so switching that one off can disable
        /// all of them at once.
        /// </summary>
        private static Panel normalSettingsPanel;
        private static string url = string.Empty;
        #endregion
        /// <summary>
        /// Embedded browser form, used only in ActiveX mode; it is created on the first start,
        /// hidden by StopPlugin and disposed by LogoffPlugin.
        /// </summary>
        private Browser.WebBrowser myBrowserForm;
        private int id = 3;

        private Image pluginIconNormal;
        private Image pluginIconHover;
        private Process browserProcess;
        #endregion

        #region Public int, float, double and string attributes
        /// <summary>
        /// Checked by InitPlugin to skip loading the icons again.
        /// </summary>
        public static bool IconLoaded { get; set; }
        /// <summary>
        /// Shared flag for whether a browser is regarded as open; the start, stop, exit and logoff
        /// paths set it.
        /// </summary>
        public static bool PluginState { get; set; }
        public static bool RememberZoomValue { get; set; }
        public static int BrowserZoomValue {
            get { return browserZoomValue; }
            set { browserZoomValue = value; }
        }
        /// <summary>
        /// Window position and size are read from and written to the settings file; when reading
        /// fails, the size falls back to the screen's working area.
        /// </summary>
        public static int XStartPos { get; set; }
        public static int YStartPos { get; set; }
        public static int XSize { get; set; }
        public static int YSize { get; set; }
        public static string URL {
            get { return url; }
            set { url = value; }
        }
        #endregion

        #region Private static void methods
        /// <summary>
        /// Copies the checkbox states into the static fields, then rewrites the whole settings file
        /// with those values and the current window geometry.
        /// </summary>
        public static void SaveSettings()
        {
            // The ActiveX choice is taken from its checkbox only on Windows; on other platforms
            // the field keeps its value.
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                useActiveXInternetExplorer = useActiveXBrowserCheckBox.Checked;
            }
            // These reads sit outside the try, so calling this method before InitPlugin has
            // created the checkboxes throws to the caller.
            openBrowserWindowAtLogin = openBrowserAtLoginCheckBox.Checked;
            RememberZoomValue = rememberZoomValueCheckBox.Checked;
            activated = moduleActivatedCheckBox.Checked;
            // Any write failure, such as a missing directory, is swallowed, and the file then may
            // not exist or may be cut short.
            try
            {
                // The file is created anew, or overwritten, at the store path with UTF-8 encoding.
                XmlTextWriter writer = new XmlTextWriter(WebweaverConfigurationClass.ConfigFileStorePath + "profilesBrowser_module.xml", Encoding.UTF8);
                // With no formatting, the writer adds no line breaks itself; each element is
                // followed by an explicit newline so that every element ends up on its own line.
                writer.Formatting = Formatting.None;
                //<WebweaverModuleSettings>
                writer.WriteStartElement("WebweaverModuleSettings");
                writer.WriteString(Environment.NewLine);
                //<ModuleName>Browser</ModuleName>
                writer.WriteStartElement("ModuleName");
                writer.WriteString(nameOfPlugin);
                writer.WriteEndElement();
                writer.WriteString(Environment.NewLine);
                //<ModuleActivated>true</ModuleActivated>
                writer.WriteStartElement("ModuleActivated");
                // ToLower turns the bool's "True" or "False" into "true" or "false", the exact
                // text that ReadSettings compares against.
                writer.WriteString(activated.ToString().ToLower());
                writer.WriteEndElement();
                writer.WriteString(Environment.NewLine);
                //<OpenBrowserWindowAtLogin>true</OpenBrowserWindowAtLogin>
                writer.WriteStartElement("OpenBrowserWindowAtLogin");
                writer.WriteString(openBrowserWindowAtLogin.ToString().ToLower());
                writer.WriteEndElement();
                writer.WriteString(Environment.NewLine);
                // When remembering is off, the zoom element is left out, so the next ReadSettings
                // keeps the default of 100 or whatever value is already in memory.
                if (RememberZoomValue)
                {
                    //<ActualZoomValue>100</ActualZoomValue>
                    writer.WriteStartElement("ActualZoomValue");
                    writer.WriteString(BrowserZoomValue.ToString());
                    writer.WriteEndElement();
                    writer.WriteString(Environment.NewLine);
                }
                //<ActiveXXPos>0</ActiveXXPos>
                writer.WriteStartElement("ActiveXXPos");
                writer.WriteString(XStartPos.ToString());
                writer.WriteEndElement();
                writer.WriteString(Environment.NewLine);
                //<ActiveXYPos>0</ActiveXYPos>
                writer.WriteStartElement("ActiveXYPos");
                writer.WriteString(YStartPos.ToString());
                writer.WriteEndElement();
                writer.WriteString(Environment.NewLine);
                //<ActiveXXSize>240</ActiveXXSize>
                writer.WriteStartElement("ActiveXXSize");
                writer.WriteString(XSize.ToString());
                writer.WriteEndElement();
                writer.WriteString(Environment.NewLine);
                //<ActiveXYSize>320</ActiveXYSize>
                writer.WriteStartElement("ActiveXYSize");
                writer.WriteString(YSize.ToString());
                writer.WriteEndElement();
                writer.WriteString(Environment.NewLine);
                // Closes the root element; Close then flushes the text to the file.
                writer.WriteEndElement();
                writer.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets osVersion from the assembly location, then reads the settings file element by
        /// element into the static fields.
        /// </summary>
        public static void ReadSettings()
        {
            try
            {
                // If the text from index 7 of the assembly's directory begins with "/", the
                // platform is taken as UNIX, and as Windows otherwise.
                if (Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(7).StartsWith("/"))
                {
                    osVersion = "UNIX";
                }
                else
                {
                    osVersion = "Windows";
                }

                // A missing or unreadable file throws here and lands in the catch, so the defaults
                // and the screen-sized window apply.
                using (XmlReader reader = new XmlTextReader(MideTec.WebweaverConfigurationClass.ConfigFileStorePath + "profilesBrowser_module.xml"))
                {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Elements are matched by local name, so their order in the file does not
                        // matter and unknown elements are ignored.
                        if (reader.LocalName == "ModuleActivated")
                        {
                            // Only the exact text "true" turns the flag on; "True" or any other
                            // text turns it off.
                            activated = (reader.ReadString() == "true");
                        }
                        if (reader.LocalName == "OpenBrowserWindowAtLogin")
                        {
                            openBrowserWindowAtLogin = (reader.ReadString() == "true");
                        }

                        if (reader.LocalName == "ActualZoomValue")
                        {
                            // A value that is not a number makes Convert throw, which jumps to the
                            // catch; values read before that point stay set.
                            BrowserZoomValue = Convert.ToInt32(reader.ReadString());
                        }

                        if (reader.LocalName == "ActiveXXPos")
                        {
                            XStartPos = Convert.ToInt32(reader.ReadString());
                        }
                        if (reader.LocalName == "ActiveXYPos")
                        {
                            YStartPos = Convert.ToInt32(reader.ReadString());
                        }
                        if (reader.LocalName == "ActiveXXSize")
                        {
                            XSize = Convert.ToInt32(reader.ReadString());
                        }
                        if (reader.LocalName == "ActiveXYSize")
                        {
                            YSize = Convert.ToInt32(reader.ReadString());
                        }
                    }
                }
                // The using block closes the reader as well, so this explicit Close has no further
                // effect.
                reader.Close();
                }
            }
            catch (Exception)
            {
                // osVersion was set before the file was opened, so the UNIX check here still works
                // when the file is missing.
                if (osVersion == "UNIX")
                {
                    useActiveXInternetExplorer = false;
                }
                // The working area of the screen containing the origin becomes the window size;
                // for example, on a 1920 by 1080 screen with a 40-pixel taskbar, XSize becomes
                // 1920 and YSize becomes 1040. The position is left unchanged.
                Rectangle screenBounds = Screen.GetWorkingArea(new Point(0, 0));
                XSize = screenBounds.Width;
                YSize = screenBounds.Height;
            }
        }

        #endregion

        #region public static void methods
        /// <summary>
        /// Event handler for the external browser process ending; it clears the shared state, but
        /// only when the embedded form is not in use.
        /// </summary>
        public void BrowserProcessExited(object sender, EventArgs e)
        {
            if (!useActiveXInternetExplorer)
            {
                PluginState = false;
            }
        }
        /// <summary>
        /// Polls for the same condition as BrowserProcessExited; browserProcess is null on Windows
        /// and after a failed firefox start, so the null check keeps HasExited from being read on
        /// nothing.
        /// </summary>
        public void HandlePluginEvents()
        {
            if (!useActiveXInternetExplorer && browserProcess != null &&
                browserProcess.HasExited)
            {
                PluginState = false;
            }
        }

        #endregion

        #region public bool properties

        /// <summary>
        /// Instance wrapper around the static flag, so setting it on any instance changes the state
        /// for all of them.
        /// </summary>
        public bool IsActivated
        {
            get { return activated; }
            set { activated = value; }
        }

        public bool PluginStatus
        {
            get { return PluginState; }
            set { PluginState = value; }
        }

        #endregion

        #region public int, float, double properties

        /// <summary>
        /// Read-only, always 3 here, because the field has no other assignment.
        /// </summary>
        public int PluginID
        {
            get { return id; }
        }

        #endregion

        #region public string properties

        /// <summary>
        /// Returns the executing assembly's file name with its extension and without its directory,
        /// computed on every call.
        /// </summary>
        public string FileName
        {
            get
            {
                FileInfo fInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                return fInfo.Name;
            }
        }

        /// <summary>
        /// Stays empty until the constructor or InitPlugin has loaded the name from the resources.
        /// </summary>
        public string PluginName
        {
            get { return nameOfPlugin; }
        }

        public Image PluginImageNormal
        {
            get { return pluginIconNormal; }
            private set { pluginIconNormal = value; }
        }

        public Image PluginImageHover
        {
            get { return pluginIconHover; }
            private set { pluginIconHover = value; }
        }
        #endregion

        #region public void methods
        /// <summary>
        /// Constructor of the class
        /// </summary>
        public PluginClass()
        {
            //Read library settings
            ConfigurationClass configurationData = ConfigurationClass.WebweaverConfiguration;
            // Settings are read before anything else, so the static fields already hold the file's
            // values when InitPlugin builds the checkboxes.
            ReadPluginSettings();
            nameOfPlugin = WebweaverResources.GetString("Browser.PluginName.Text");
            try
            {
                // Icon source: both files from the custom skin folder if both exist; otherwise the
                // resources embedded in the assembly. The new skin uses PNG files and the old one
                // GIF files.
                if (WebweaverConfigurationClass.UseNewInternalSkin)
                {
                    if (File.Exists(WebweaverConfigurationClass.customSkinPath + "browser.png") &&
                        File.Exists(WebweaverConfigurationClass.customSkinPath + "browser_over.png"))
                    {
                        PluginImageNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath +
                                                                  "browser.png");
                        PluginImageHover =
                            ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "browser_over.png");
                    }
                    else
                    {
                        // In this branch a missing embedded resource just leaves that image null.
                        Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser.png");
                        if (myStream != null)
                        {
                            this.PluginImageNormal = System.Drawing.Image.FromStream(myStream);
                        }
                        myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser_hover.png");
                        if (myStream != null)
                        {
                            this.PluginImageHover = System.Drawing.Image.FromStream(myStream);
                        }
                    }
                }
                else
                {
                    if (File.Exists(WebweaverConfigurationClass.customSkinPath + "browser.gif") &&
                        File.Exists(WebweaverConfigurationClass.customSkinPath + "browser_hover.gif"))
                    {
                        PluginImageNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath +
                                                                  "browser.gif");
                        PluginImageHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath +
                                                                 "browser_hover.gif");
                    }
                    else
                    {
                        // Here the streams are not checked; a missing resource makes FromStream
                        // throw, and the catch then sets PluginState to false.
                        Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser.gif");
                        this.PluginImageNormal = System.Drawing.Image.FromStream(myStream);
                        myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser_hover.gif");
                        this.PluginImageHover = System.Drawing.Image.FromStream(myStream);
                    }
                }
            }
            catch (Exception)
            {
                // An icon that fails to load does not stop construction; only the shared state is
                // cleared.
                PluginState = false;
            }
        }

        /// <summary>
        /// Loads the name and icons, builds the settings checkboxes from the current static values,
        /// adjusts them for the platform, and opens the browser if the open-at-login setting and
        /// the activation flag are both set.
        /// </summary>
        public void InitPlugin()
        {
            //Read library settings
            ConfigurationClass configurationData = ConfigurationClass.WebweaverConfiguration;
            nameOfPlugin = WebweaverResources.GetString("Browser.PluginName.Text");
            try
            {
                // Icons are loaded here only when IconLoaded is false; the loading mirrors the
                // constructor, except that the PNG resource streams are not null-checked.
                if (!IconLoaded)
                {
                    if (WebweaverConfigurationClass.UseNewInternalSkin)
                    {
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "browser.png") &&
                            File.Exists(WebweaverConfigurationClass.customSkinPath + "browser_over.png"))
                        {
                            PluginImageNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath +
                                                                      "browser.png");
                            PluginImageHover =
                                ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "browser_over.png");
                        }
                        else
                        {
                            Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser.png");
                            this.PluginImageNormal = System.Drawing.Image.FromStream(myStream);
                            myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser_hover.png");
                            this.PluginImageHover = System.Drawing.Image.FromStream(myStream);
                        }
                    }
                    else
                    {
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "browser.gif") &&
                            File.Exists(WebweaverConfigurationClass.customSkinPath + "browser_hover.gif"))
                        {
                            PluginImageNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath +
                                                                      "browser.gif");
                            PluginImageHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath +
                                                                     "browser_hover.gif");
                        }
                        else
                        {
                            Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser.gif");
                            this.PluginImageNormal = System.Drawing.Image.FromStream(myStream);
                            myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Browser.browser_hover.gif");
                            this.PluginImageHover = System.Drawing.Image.FromStream(myStream);
                        }
                    }
                }
                // The panel is created before the activation checkbox gets its handler, because
                // setting Checked can fire that handler, which enables or disables this panel.
                normalSettingsPanel = new Panel();
                moduleActivatedCheckBox = new CheckBox();
                moduleActivatedCheckBox.FlatStyle = FlatStyle.System;
                moduleActivatedCheckBox.Location = new Point(25, 20);
                moduleActivatedCheckBox.Size = new Size(400, 24);
                moduleActivatedCheckBox.TabIndex = 0;
                moduleActivatedCheckBox.Text = WebweaverResources.GetString("Browser.ModuleActivatedCheckBox.Text");
                // The handler is attached before Checked is assigned, so a change to true syncs
                // the panel right away.
                moduleActivatedCheckBox.CheckedChanged += new EventHandler(ModuleActivatedCheckBoxCheckedChanged);
                moduleActivatedCheckBox.Checked = activated;

                // The zoom checkbox is created before the ActiveX checkbox, whose change handler
                // enables or disables it.
                rememberZoomValueCheckBox = new CheckBox();
                rememberZoomValueCheckBox.Text = WebweaverResources.GetString("Browser.RememberZoomValueCheckBox.Text");
                rememberZoomValueCheckBox.Location = new Point(25, 55);
                rememberZoomValueCheckBox.Size = new Size(400, 24);
                rememberZoomValueCheckBox.Checked = RememberZoomValue;
                // Hidden from the start; nothing in this method makes it visible again.
                rememberZoomValueCheckBox.Visible = false;

                openBrowserAtLoginCheckBox = new CheckBox();
                openBrowserAtLoginCheckBox.Text = WebweaverResources.GetString("Browser.OpenBrowserAtLoginCheckBox.Text");
                // Positions are relative to normalSettingsPanel, which ShowPluginSettings places
                // 40 pixels down; this box sits at the top, the ActiveX box at 30 and the zoom box
                // at 55.
                openBrowserAtLoginCheckBox.Location = new Point(25, 5);
                openBrowserAtLoginCheckBox.Size = new Size(400, 24);
                openBrowserAtLoginCheckBox.TabIndex = 2;
                openBrowserAtLoginCheckBox.Checked = openBrowserWindowAtLogin;

                useActiveXBrowserCheckBox = new CheckBox();
                useActiveXBrowserCheckBox.FlatStyle = FlatStyle.System;
                useActiveXBrowserCheckBox.Location = new Point(25, 30);
                useActiveXBrowserCheckBox.Name = "UseActiveXBrowserCheckBox";
                useActiveXBrowserCheckBox.Size = new Size(400, 24);
                useActiveXBrowserCheckBox.TabIndex = 1;
                useActiveXBrowserCheckBox.Text = WebweaverResources.GetString("Browser.UseActiveXInWindows.Text");
                // Attached before Checked is set, so turning the box on also enables the zoom
                // checkbox.
                useActiveXBrowserCheckBox.CheckedChanged += new EventHandler(UseActiveXBrowserCheckedChanged);
                useActiveXBrowserCheckBox.Checked = useActiveXInternetExplorer;
                useActiveXBrowserCheckBox.Visible = false;
                // From here on the host configuration's platform string replaces the one detected
                // in ReadSettings.
                osVersion = WebweaverConfigurationClass.osVersion;
                // The UNIX and MACOS checks ignore case, but the Windows branch needs the exact
                // text "Windows"; any other value changes no checkbox.
                if ((osVersion.ToUpper() == "UNIX") || (osVersion.ToUpper() == "MACOS"))
                {
                    useActiveXBrowserCheckBox.Enabled = false;
                    rememberZoomValueCheckBox.Enabled = false;
                }
                else if (osVersion == "Windows")
                {
                    // If the registry lookup fails, GetIEVersion returns "6.0", which starts with
                    // "6" and so hides the zoom box.
                    currentIEVersion = GetIEVersion();
                    if (currentIEVersion.StartsWith("6"))
                    {
                        rememberZoomValueCheckBox.Visible = false;
                    }
                    // The zoom setting applies only to the embedded form, so it is disabled while
                    // the ActiveX mode is off.
                    if (!useActiveXInternetExplorer)
                    {
                        rememberZoomValueCheckBox.Enabled = false;
                    }
                }

                // During a language change in the single-server system, the existing embedded form
                // reloads the stored URL; any failure, including the case where no form exists
                // yet, is swallowed.
                if (Webweaver.MainForm.WebweaverLanguageChanging == true && ConfigurationClass.SingleServerAuthentification.IsInSystem)
                {
                    try
                    {
                        this.myBrowserForm.WebControl.Navigate(new Uri(URL));
                    }
                    catch (Exception) { }
                }
                // The host initialises a deactivated module too: it opens nothing.
                if (openBrowserWindowAtLogin == true && activated)
                {
                    // Blocks the calling thread for one second before the browser is started.
                    Thread.Sleep(1000);
                    StartPlugin();
                }
            }
            catch (Exception)
            {
                PluginState = false;
            }
        }

        /// <summary>
        /// In ActiveX mode, closes and disposes the embedded form so that the next start creates a
        /// new one; in every mode it clears the URL and the state.
        /// </summary>
        public void LogoffPlugin()
        {
            if (useActiveXInternetExplorer)
            {
                if (myBrowserForm != null)
                {
                    myBrowserForm.Visible = false;
                    myBrowserForm.Dispose();
                    myBrowserForm = null;
                }
            }

            // Clearing the URL means a later StartPlugin whose autologin request fails has no
            // address left from the previous session.
            URL = string.Empty;
            PluginState = false;
            GC.Collect();
        }

        /// <summary>
        /// Instance entry point for the interface; it forwards to the static reader.
        /// </summary>
        public void ReadPluginSettings()
        {
            ReadSettings();
        }

        public void SavePluginSettings()
        {
            SaveSettings();
        }

        /// <summary>
        /// Fills the host's panel: the activation checkbox goes at the top, and the other options
        /// go in a sub-panel 40 pixels below it, enabled only while the module is activated.
        /// </summary>
        public void ShowPluginSettings(ref Panel pluginPanel)
        {
            pluginPanel.Location = new Point(0, 0);
            pluginPanel.Name = "PluginPanel";
            pluginPanel.Size = new Size(598, 254);
            pluginPanel.TabIndex = 0;

            pluginPanel.SuspendLayout();

            pluginPanel.Controls.Add(moduleActivatedCheckBox);

            // Re-applies the stored value, in case the checkbox was changed earlier but not saved.
            moduleActivatedCheckBox.Checked = activated;

            normalSettingsPanel.Enabled = activated;

            normalSettingsPanel.Location = new Point(0, 40);
            normalSettingsPanel.Size = new Size(554, 254);
            normalSettingsPanel.Controls.Add(useActiveXBrowserCheckBox);
            normalSettingsPanel.Controls.Add(openBrowserAtLoginCheckBox);
            normalSettingsPanel.Controls.Add(rememberZoomValueCheckBox);

            // Any platform string other than the exact "Windows", including "MacOS", is treated as
            // UNIX here, and the ActiveX choice is locked.
            if (WebweaverConfigurationClass.osVersion != "Windows")
            {
                osVersion = "UNIX";
                useActiveXBrowserCheckBox.Enabled = false;
            }
            else
            {
                osVersion = "Windows";
                // On Windows the ActiveX box is unchecked each time the panel is shown; its
                // handler then disables the zoom box too.
                useActiveXBrowserCheckBox.Checked = false;
            }
            // Added last, after all three checkboxes are inside, so the sub-panel enters the host
            // panel already filled.
            pluginPanel.Controls.Add(normalSettingsPanel);
        }

        /// <summary>
        /// Requests an autologin URL from the web service, then opens it in a way that depends on
        /// the platform and the ActiveX mode. It returns false only when the embedded form cannot
        /// be shown.
        /// </summary>
        public bool StartPlugin()
        {
            ConfigurationClass config = ConfigurationClass.WebweaverConfiguration;
            // While the language is changing and no embedded form is used, nothing is opened;
            // InitPlugin handles the ActiveX case through its own navigation.
            if (Webweaver.MainForm.WebweaverLanguageChanging == true && useActiveXInternetExplorer == false)
            {
                return true;
            }

            // Rereading the settings here picks up the geometry and flags as last saved,
            // overwriting any unsaved values in memory.
            ReadSettings();
            // A server nonce is fetched and hashed with the stored password key before the request
            // is sent.
            Hashtable nonceHashtable = ServerAuthentification.GetNonce();
            ServerAuthentification.BuildHash(config.passwordKey, nonceHashtable);
            // The request has four parts: the session id, empty options, the "trusts" focus, and
            // the request for the autologin URL.
            string[][][] webweaverDataList = new string[4][][];
            webweaverDataList[0] = DataTypes.SetSession(config.sessionId);
            webweaverDataList[1] = DataTypes.SetOptions(string.Empty);
            webweaverDataList[2] = DataTypes.SetFocus("trusts", string.Empty);
            webweaverDataList[3] = MainDataTypes.GetUrlForAutologin();
            WebServiceCaller myWebServiceCaller = new WebServiceCaller();
            HandleWebWeaverWebServiceResponse myResponse = new HandleWebWeaverWebServiceResponse(myWebServiceCaller.RequestFunctionFromWebServiceResultObject(webweaverDataList));
            // On success, the URL is the "url" entry of the result table stored under
            // "get_url_for_autologin".
            if (myResponse.GetParameterBoolFromHashTable("result"))
            {
                Hashtable getValues = (Hashtable)myWebServiceCaller.resultHashList["get_url_for_autologin"];
                URL=(string)getValues["url"];
            }
            else if (myResponse.GetParameterValueFromHashTable("result").ToString() == "ERROR" || myResponse.GetParameterValueFromHashTable("result").ToString() == "FATAL")
            {
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)myResponse.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The wait box is shown before the browser starts; only the failed firefox path closes
            // it in this method.
            MyMessageBox waitMessage=new MyMessageBox();
            waitMessage.Show();
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                // The URL goes to the shell, which opens it with the system's default handler;
                // PluginState becomes true whether or not that succeeds.
                if (useActiveXInternetExplorer == false)
                {
                    try
                    {
                        Process.Start(URL);
                        PluginState = true;
                        return true;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(WebweaverResources.GetString("Browser.StandardBrowserCannotBeStarted.Text"), WebweaverResources.GetString("Browser.StandardBrowserCannotBeStarted.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PluginState = true;
                        return true;
                    }
                }
                else
                {
                    try
                    {
                        // The first start creates the form and leaves its position to the code;
                        // later starts reuse the hidden form.
                        if (myBrowserForm == null)
                        {
                            myBrowserForm = new Browser.WebBrowser();
                            myBrowserForm.StartPosition = FormStartPosition.Manual;
                        }
                        else
                        {
                            // Example: with the last click at 10:00 and now 10:03, the gap is 3
                            // minutes, which is more than 2, so the click time is reset, and with
                            // an empty session id the form also navigates once before the
                            // unconditional navigation below.
                            if (DateTime.Now.Subtract(myBrowserForm.LastLinkClicked) > TimeSpan.FromMinutes(URLREFRESHMINUTES))
                            {
                                if (string.IsNullOrEmpty(config.sessionId))
                                {
                                    myBrowserForm.WebControl.Navigate(new Uri(URL));
                                }
                                myBrowserForm.LastLinkClicked = DateTime.Now;
                            }
                            // An existing form always loads the current URL; a new form receives
                            // no URL in this method.
                            myBrowserForm.WebControl.Navigate(new Uri(URL));
                        }
                        myBrowserForm.Show();
                        PluginState = true;
                        return true;
                    }
                    catch (Exception)
                    {
                        // Any failure, such as an invalid URL making the Uri constructor throw,
                        // ends with the state cleared and false returned.
                        MessageBox.Show(WebweaverResources.GetString("Browser.ActiveXBrowserCannotBeStarted.Text"), WebweaverResources.GetString("Browser.StandardBrowserCannotBeStarted.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PluginState = false;
                        return false;
                    }
                }
            }
            else
            {
                // Other platforms branch on the exact strings "UNIX" and "MacOS"; any other value
                // starts nothing and still returns true.
                if (WebweaverConfigurationClass.osVersion == "UNIX")
                {
                    browserProcess = new Process();
                    // Firefox gets the URL as its argument. A failed start is reported as on
                    // Windows, and PluginState is false either way.
                    browserProcess.StartInfo.FileName = "firefox";
                    // UseShellExecute makes the system locate firefox through the shell rather
                    // than requiring a full path.
                    browserProcess.StartInfo.Arguments = URL;
                    browserProcess.StartInfo.UseShellExecute = true;
                    try
                    {
                        browserProcess.Start();
                    }
                    catch (Exception)
                    {
                        // No process was started, so HandlePluginEvents has none to ask.
                        browserProcess = null;
                        waitMessage.Close();
                        MessageBox.Show(WebweaverResources.GetString("Browser.StandardBrowserCannotBeStarted.Text"), WebweaverResources.GetString("Browser.StandardBrowserCannotBeStarted.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    PluginState = false;
                }
                else if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    browserProcess = new Process();
                    // The MacOS open command receives the URL; Start is outside a try here, so a
                    // failure throws to the caller.
                    browserProcess.StartInfo.FileName = "open";
                    browserProcess.StartInfo.Arguments = URL;
                    browserProcess.StartInfo.UseShellExecute = true;
                    PluginState = false;
                    browserProcess.Start();
                }
                return true;
            }
        }

        #region Private methods

        /// <summary>
        /// Enables or disables every other option together with the activation checkbox.
        /// </summary>
        private void ModuleActivatedCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            normalSettingsPanel.Enabled = moduleActivatedCheckBox.Checked;
        }

        #endregion
        /// <summary>
        /// Without the embedded form, this calls StartPlugin again unless the desktop is closing or
        /// logging off; with the form, it only hides it and clears the state.
        /// </summary>
        public bool StopPlugin()
        {
            if (!useActiveXInternetExplorer)
            {
                if ((!WebweaverConfigurationClass.WebWeaverDesktopClosing) && (!Webweaver.MainForm.WebWeaverDesktopLoggingOff))
                {
                    this.StartPlugin();
                }
            }
            else
            {
                if (myBrowserForm != null)
                {
                    try
                    {
                        // Hiding rather than disposing keeps the form and its last click time for
                        // the next StartPlugin; LogoffPlugin is the method that disposes it.
                        myBrowserForm.Hide();
                    }
                    catch (Exception) { }
                    GC.Collect();
                    PluginState = false;
                }
            }
            // Processes pending window messages before returning; the method returns true on every
            // path.
            Application.DoEvents();
            return true;
        }

        #endregion
        /// <summary>
        /// The zoom setting applies only to the embedded form, so its checkbox follows the ActiveX
        /// checkbox.
        /// </summary>
        private void UseActiveXBrowserCheckedChanged(object sender, EventArgs e)
        {
            rememberZoomValueCheckBox.Enabled = useActiveXBrowserCheckBox.Checked;
        }

        /// <summary>
        /// Reads the Version value of the Internet Explorer key under the local machine hive; a
        /// missing key or value throws inside the try, and "6.0" is returned instead.
        /// </summary>
        private string GetIEVersion()
        {
            try
            {
                RegistryKey myKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");
                return myKey.GetValue("Version").ToString();
            }
            catch (Exception) { }
            return "6.0";
        }
    }
}
