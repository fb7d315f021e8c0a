/*
 * Holds the program-wide settings and loads and saves them. GetWebweaverConfiguration detects the
 * OS, resolves the configuration folder (command line, application data or a PortableConfig folder
 * beside the program), reads version.xml and webweaver.xml, sets the thread culture, evaluates the
 * trial period and loads the start profile through GetUserProfile. SaveWebWeaverConfiguration and
 * WriteProfile write the matching XML and encrypt passwords with KeyForCrypting, the key the
 * readers decrypt with. The private XmlFileStorePath is shared: GetUserProfile points it at the
 * profiles folder, so SaveWebWeaverConfiguration recomputes it before writing. Several methods
 * read MainForm.WebweaverConfiguration rather than this, so they assume this object is that global
 * instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.IO;
using System.Drawing;
using Microsoft.Win32;
using System.Text;
using System.Management;
using System.Resources;
using System.Net;
using System.Net.NetworkInformation;
using OnlineSolutions;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Taskbar;
using Norroza;
using IWshRuntimeLibrary;
using File = System.IO.File;

namespace Webweaver
{
	/// <summary>
	/// Enthält alle globalen Optionsseinstellungen
	/// </summary>
	public class ConfigurationClass
	{
		/// <summary>
		/// Minimum runtime version as "major.minor"; CheckMonoVersion compares only these two
		/// parts.
		/// </summary>
		public static string NeededMonoVersion = "2.4";		
		/// <summary>
		/// Application id given to the taskbar manager in CreateJumpList.
		/// </summary>
		public static string AppId = "w23d";
		
		/// <summary>
		/// Folder id passed to SHGetFolderPath in ChangeWindowsDesktopSymbol to find the desktop
		/// folder whose shortcut is updated.
		/// </summary>
		private const int CSIDL_COMMON_DESKTOPDIRECTORY = 25;
		
		/// <summary>
		/// Win32 shell call; the resolved folder path is written into the StringBuilder argument.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHGetFolderPath", CharSet = CharSet.Auto)]
		private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);
		
		/// <summary>
		/// Set from IsAdministrator, which checks role membership only on major version 5 and
		/// reports true everywhere else.
		/// </summary>
		public bool IsAdmin;
		public bool SettingsSaved;
		public Point MainWindowPosition;
		public MemberOfInstitutionEntryClass[] MemberOfInstitutionsList;
		public bool HasReadConfigFile;
		public bool UseHTTPSConnection;
		public bool UsePraefixWWWinServerAddress;
		public bool HTTPSConnectionEstablished;
		public bool ProfileRead;
		public bool CustomLogoUsed;
		public bool CustomIconUsed;
		public bool CustomMainButtonPictureUsed;
		public bool SkinDownloadedInThisSession;
		/// <summary>
		/// True when a file named "portable" sits in the program folder; configuration is then kept
		/// in PortableConfig beside the program.
		/// </summary>
		public bool IsPortable;
		public DateTime InstallDate;
		public bool IsTrialVersion;
		public bool TempLoginUsed;
		public bool ShowOnlyUnreadSystemMessages;
		public bool BetaMode;
		/// <summary>
		/// Copied from MainForm once at construction, so later changes to that static count do not
		/// show here.
		/// </summary>
		public int NumberOfWebweaverInstances;
		public bool IsUsedAtCommunityPlattform;
		public bool UseNewExtraMovingForm;
		public bool UseNewExtraRightBorder;
		public bool AutoLoginPerCommandLineParameter;
		public JumpList WebweaverJumpList;
		private Random RandomNumberGenerator;
		/// <summary>
		/// Full text of the WebWeaverDesktopVersion element from version.xml; a value of exactly
		/// "0.0" triggers a warning after loading.
		/// </summary>
		public string ClientVersion = "";
		public string ServerVersion = "";
		public string UpdateLocation = "";
		public string ProgramLanguage = "German";
		public string OSVersion = "";
		public string ApplicationPath = "";
		public string ConfigFileStorePath = "";
		public string ServerAddress = "";
		public int UserRoleId = -1;
		public string Username = "";
		public string UserNameInReality = "";
		public string Password = "";
		/// <summary>
		/// This field, WindowsAutoStart and SwitchOnWindowsConsoleLock hold the text "true" or
		/// "false" exactly as read from or written to webweaver.xml, and the code compares them
		/// with lowercase "true".
		/// </summary>
		public string AutoLogin = "false";
		public string SessionId = "";
		/// <summary>
		/// Profile is the profile used in this session; AutoStartProfile is the one webweaver.xml
		/// stores. They differ when a profile came from the command line.
		/// </summary>
		public string Profile = "";
		public string UrlForCustomTranslationFile = "";
		public string AutoStartProfile = "";
		public string ShowApplicationInTaskbar = "";
		public string ShowApplicationInSystray = "";
		public string ShowPluginsInTaskbar = "";
		public string ShowBalloonTips = "";
		public string WindowsAutoStart = "false";
		public string SwitchOnWindowsConsoleLock = "false";
		public string MinimalVersion = "";
		public string CommandLineParameters = "";
		/// <summary>
		/// Key given to SymCryptographyClass both to encrypt and to decrypt the stored proxy and
		/// profile passwords; with a different key, passwords already in the files would no longer
		/// decrypt.
		/// </summary>
		public string KeyForCrypting = "CRYPTING_KEY_PLACEHOLDER";
		/// <summary>
		/// Kept between 0 and 1; larger values from the file are scaled down while reading and
		/// before saving.
		/// </summary>
		public double MainWindowOpacity = 1;
		public bool IsRegistrated = true;
		public bool UseInternetExplorerProxySettings = true;
		public bool UseNoProxyServer = true;
		public string ProxyServerURL = "";
		public string ProxyServerPort = "";
		public string ProxyServerLogin = "";
		public string ProxyServerPassword = "";
		public bool UseWindowsAuthentificationForProxyServer = true;
		public ArrayList UserBaseRights = new ArrayList();
		public string CustomSkinningURL = "";
		public ArrayList ServerLicensesKeys = new ArrayList();
		public ArrayList LocalLicensesKeys = new ArrayList();
		public string RemoteInformationServerURL = "https://fork.service.example";
		public ArrayList EnabledModulesPerPlattformList = new ArrayList();
		public bool ShowSplashscreen = true;
		public string WebWeaverCompanyURL = "http://www.company.example";
		public string LinuxUpdateURL = "http://www.update.example/wws/1795842.php";
		public string PortableUpdateURL = "http://www.portable.example";
		public string PortableConfigPath = "";
		public string CustomBrowserURL = "";
		public bool UseNewInternalSkin = true;
		public Color BackgroundColorForTransparencyOfWindow = Color.FromArgb(33, 255, 0);
		public int NumberOfMaxConnectionsTestsAfterSuspend = 6;
		public FileLockClass ProfileFileLock = new FileLockClass();
		/// <summary>
		/// Working path shared between methods: GetWebweaverConfiguration and
		/// SaveWebWeaverConfiguration set it to the configuration folder, GetUserProfile to the
		/// profiles folder.
		/// </summary>
		private string XmlFileStorePath = "";
		private WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(ConfigurationClass));
		
		public ConfigurationClass()
		{
			// Default window position, replaced when webweaver.xml holds ActualWindowPostitionX
			// and ActualWindowPostitionY.
			MainWindowPosition = new Point(10, 10);
			InitializeRandomNumberGenerator();
			this.NumberOfWebweaverInstances = MainForm.NumberOfWebWeaverInstances;
		}
		
		/// <summary>
		/// Enthält die Webweaverkonfiguration
		/// </summary>
		/// <returns>true, wenn alle Werte geladen werden konnten</returns>
		public bool GetWebweaverConfiguration()
		{
			// Any exception not handled further in, for example from a missing or malformed
			// webweaver.xml, goes to the catch at the end, which applies defaults and returns
			// false.
			try
			{
				OSVersion = DetectOS();
			
				// Pfad des Programms holen und ausgeben
				if (OSVersion.Equals("Windows"))
				{
					// Cuts off the last separator and the file name, leaving the program folder
					// without a trailing separator: C:\App\WebWeaver.exe gives C:\App.
					ApplicationPath = Application.ExecutablePath.Remove(Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar),Application.ExecutablePath.Length - Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
				}
				else
				{
					ApplicationPath = Application.ExecutablePath.Remove(Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar), Application.ExecutablePath.Length - Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
				}
				// überprüfen ob portable version
				IsPortable = IsPortableVersion();
			
				// überprüfen ob benutzer hat admin-rechte
				IsAdmin = IsAdministrator();
			
				// configfilepath bekommen
				if (OSVersion.Equals("Windows"))
				{
					if (MainForm.ConfigPathFromCommandLine.Equals(""))
					{
						// Per-user application data folder ending in a separator, so
						// "webweaver.xml" can be appended directly below.
						XmlFileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\DigiOnline GmbH\WebWeaver Desktop\";
					}
					else
					{
						// A command-line path is used exactly as given; the concatenation with
						// "webweaver.xml" below lands inside it only if it ends with a separator.
						XmlFileStorePath = MainForm.ConfigPathFromCommandLine;
					}
				}
				else
				{
					XmlFileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"/RendaVio/";
				}
			
				// falls portable version biite geänderter config-path
				if (IsPortable.Equals(true))
				{
					if (PortableConfigPath.Equals(""))
					{
						// Default portable folder: program folder plus PortableConfig, with a
						// trailing separator.
						PortableConfigPath = ApplicationPath + Path.DirectorySeparatorChar + "PortableConfig" + Path.DirectorySeparatorChar;
					}
					XmlFileStorePath = PortableConfigPath;
				}
				// ConfigFileStorePath keeps the configuration folder for other code, because
				// XmlFileStorePath is repointed later by GetUserProfile.
				ConfigFileStorePath = XmlFileStorePath;
			
				// lokale version holen
				try
				{
					// version.xml is read in its own try: any failure here, including a version
					// with fewer than four dot-separated parts, shows an error and exits with code
					// 1 rather than reaching the defaults path.
					XmlTextReader versionxmlreader = new XmlTextReader(ApplicationPath + Path.DirectorySeparatorChar + "version.xml");

					bool foundclientversion = false;
					while (versionxmlreader.Read())
					{
						if (versionxmlreader.NodeType == XmlNodeType.Element)
						{
							if (versionxmlreader.LocalName.Equals("WebWeaverDesktopVersion"))
							{
								ClientVersion = versionxmlreader.ReadString();
								string[] versionpart = ClientVersion.Split('.');
								ProgramVersionClass.ProgramVersion = versionpart[0] + "." + versionpart[1] + "." + versionpart[2];
								ProgramVersionClass.UpdateVersion = Convert.ToInt32(versionpart[3]);
								// An odd update number marks a beta build: 7 turns BetaMode on, 8
								// leaves it off.
								if (ProgramVersionClass.UpdateVersion % 2 != 0)
								{
									BetaMode = true;
								}
								try
								{
									// The fifth part is optional; when it is absent the exception
									// is ignored and BetaVersion is not assigned.
									ProgramVersionClass.BetaVersion = Convert.ToInt32(versionpart[4]);
								}
								catch (Exception){}
								MainForm.WebweaverVersion = ProgramVersionClass.ProgramVersion + "." + ProgramVersionClass.UpdateVersion.ToString();
								foundclientversion = true;
							}
						}
					}
					versionxmlreader.Close();

					// Also exits when the file is readable but holds no WebWeaverDesktopVersion
					// element.
					if (foundclientversion.Equals(false))
					{
						WebweaverResourcesClass reso = new WebweaverResourcesClass(typeof(ConfigurationClass));
						MessageBox.Show(reso.GetString("Main.CannotReadVersionFile.Text"), reso.GetString("Main.CannotReadVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						Environment.Exit(1);
					}
				}
				catch (Exception)
				{
					WebweaverResourcesClass reso = new WebweaverResourcesClass(typeof(ConfigurationClass));
					MessageBox.Show(reso.GetString("Main.CannotReadVersionFile.Text"), reso.GetString("Main.CannotReadVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					Environment.Exit(1);
				}
			
				// einstellungen holen
				using (XmlTextReader xmlreader = new XmlTextReader(XmlFileStorePath + "webweaver.xml"))
				{
			
				// Elements are matched by local name anywhere in the file; unknown names are
				// ignored and a repeated element overwrites the earlier value.
				while (xmlreader.Read())
				{
					if (xmlreader.NodeType == XmlNodeType.Element)
					{
						if (xmlreader.LocalName.Equals("Language"))
						{
							ProgramLanguage = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("WebWeaverServer"))
						{
							ServerAddress = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("AutoLogin"))
						{
							AutoLogin = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("UserProfile"))
						{
							// With a command-line profile, Profile takes that value while
							// AutoStartProfile keeps the stored one, so a later save writes back
							// the stored startup profile and not the command-line one.
							if (MainForm.StartProfileFromCommandLine.Equals(""))
							{
								Profile = xmlreader.ReadString();
								AutoStartProfile = Profile;
							}
							else
							{
								Profile = MainForm.StartProfileFromCommandLine;
								AutoStartProfile = xmlreader.ReadString();
							}
						}
						if (xmlreader.LocalName.Equals("ShowApplicationInWindowsTaskbar"))
						{
							ShowApplicationInTaskbar = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("ShowApplicationInWindowsSystray"))
						{
							ShowApplicationInSystray = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("ShowPluginsInWindowsTaskbar"))
						{
							ShowPluginsInTaskbar = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("ShowWindowsBalloonTipsMessages"))
						{
							ShowBalloonTips = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("WindowsAutostart"))
						{
							WindowsAutoStart = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("SwitchOnWindowsConsoleLock"))
						{
							SwitchOnWindowsConsoleLock = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("ShowOnlyUnreadSystemMessages"))
						{
							// Only exact lowercase "true" turns this on; any other text, including
							// "True", turns it off.
							if (xmlreader.ReadString().Equals("true"))
							{
								ShowOnlyUnreadSystemMessages = true;
							}
							else
							{
								ShowOnlyUnreadSystemMessages = false;
							}
						}
						if (xmlreader.LocalName.Equals("MainWindowOpacity"))
						{
							// Values above 1 are taken as tenths below 10 and as percent from 10
							// up: 8 becomes 0.8, 80 becomes 0.8, 1.5 becomes 0.15.
							MainWindowOpacity = Convert.ToDouble(xmlreader.ReadString());
							if (MainWindowOpacity > 1)
							{
								if (MainWindowOpacity < 10)
								{
									MainWindowOpacity = MainWindowOpacity / 10;
								}
								else
								{
									MainWindowOpacity = MainWindowOpacity / 100;
								}
							}
						}
						if (xmlreader.LocalName.Equals("ActualWindowPostitionX"))
						{
							MainWindowPosition.X = Convert.ToInt32(xmlreader.ReadString());
						}
						if (xmlreader.LocalName.Equals("ActualWindowPostitionY"))
						{
							MainWindowPosition.Y = Convert.ToInt32(xmlreader.ReadString());
						}
						if (xmlreader.LocalName.Equals("UseInternetExplorerProxyServerSettings"))
						{
							// Compared case-insensitively, unlike ShowOnlyUnreadSystemMessages
							// above.
							if (xmlreader.ReadString().ToLower().Equals("true"))
							{
								UseInternetExplorerProxySettings = true;
							}
							else
							{
								UseInternetExplorerProxySettings = false;
							}
						}
						if (xmlreader.LocalName.Equals("UseNoProxyServer"))
						{
							if (xmlreader.ReadString().ToLower().Equals("true"))
							{
								UseNoProxyServer = true;
							}
							else
							{
								UseNoProxyServer = false;
							}
						}
						if (xmlreader.LocalName.Equals("ProxyServerURL"))
						{
							ProxyServerURL = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("ProxyServerPort"))
						{
							ProxyServerPort = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("ProxyServerLogin"))
						{
							ProxyServerLogin = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("ProxyServerPassword"))
						{
							// Stored encrypted; when decryption fails the password is cleared and
							// reading continues.
							ProxyServerPassword = xmlreader.ReadString();
							
							try
							{
								SymCryptographyClass mysymcrypting= new SymCryptographyClass("Rijndael");
								mysymcrypting.Key = KeyForCrypting;
								ProxyServerPassword = mysymcrypting.Decrypt(ProxyServerPassword);
							}
							catch (Exception){ProxyServerPassword = "";}
						}
						if (xmlreader.LocalName.Equals("UseWindowsAuthentificationForProxyServer"))
						{
							// Convert.ToBoolean accepts "true" or "false" in any case and throws
							// on other text, which sends the whole method to the defaults path.
							UseWindowsAuthentificationForProxyServer = Convert.ToBoolean(xmlreader.ReadString());
						}				
					}
				}
				xmlreader.Close();
			
				}
				// Reached only when webweaver.xml was read to the end without an exception.
				SettingsSaved = true;
				HasReadConfigFile = true;
			
				// Sprache einstellen
				if (ProgramLanguage.Equals("German"))
				{
					// Maps the stored language name to a culture; an unknown name leaves the
					// current culture unchanged, and the UI culture below follows whatever culture
					// is set.
					Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				}
				if (ProgramLanguage.Equals("English"))
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
				}
				if (ProgramLanguage.Equals("French"))
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
				}
				if (ProgramLanguage.Equals("Italian"))
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
				}
				if (ProgramLanguage.Equals("Spanish"))
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
				}
				if (ProgramLanguage.Equals("Turkish"))
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
				}

				Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			
				// read register install date-key
				if (OSVersion.Equals("Windows"))
				{
					// The trial is evaluated only for installed Windows copies; portable copies
					// and other systems leave IsTrialVersion untouched here.
					if (IsPortable.Equals(false))
					{
						try
						{
							// A date in the future or in year 9999 means no trial; otherwise the
							// trial runs 15 days. Installed on day 1, on day 10 the end date (day
							// 16) is still ahead, so IsTrialVersion is true; after day 16 the
							// registry date is replaced by year 9999, so later starts skip the
							// check. Read errors are ignored.
							InstallDate = Convert.ToDateTime(InstallDateRegistryKeyClass.ReadFirstInstallDateFromRegistry());
							if (InstallDate > DateTime.Now)
							{
								IsTrialVersion = false;
							}
							else
							{
								if (InstallDate.Year.Equals(9999))
								{
									IsTrialVersion = false;
								}
								else
								{
									DateTime EndTrialDate = InstallDate.AddDays(15);
									if (EndTrialDate.CompareTo(DateTime.Now) >= 0)
									{
										IsTrialVersion = true;
									}
									else
									{	
										InstallDateRegistryKeyClass.AddInstallDateToRegistry(new DateTime(9999, 1, 1));
									}
								}
							}
						}
						catch (Exception){}
					}
				}
			
				// Profile auslesen und in klasse schreiben
				GetUserProfile(Profile);
			
				// At this point the start profile is loaded, or skipped when Profile is empty. A
				// version text of exactly "0.0" only shows a warning; the method still returns
				// true.
				if (ClientVersion.Equals("0.0"))
				{
					MessageBox.Show(resources.GetString("Webweaver.ErrorReadinglocalVersionFile.Text"), resources.GetString("Webweaver.ErrorReadinglocalVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return true;
			}
			catch(Exception)
			{
				// es konnten nicht alle informationen aus der xml-datei gelesen werden
				// datei wird nun neu geschrieben, wobei nur die einstellungen übernommen werden, welche gelesen werden konnten
				// der rest wird auf dem in diesem programm gesetztenen standart-wert zurückgesetzt
				
				// wir schreiben die config-datei mit den standard-einstellungen erneut
				HasReadConfigFile = true;
			
				// Standardwerte setzen
				ShowApplicationInTaskbar = "true";
				// Values read from webweaver.xml before the exception are kept; only these display
				// and login flags are reset to defaults.
				ShowApplicationInSystray = "false";
				ShowPluginsInTaskbar = "true";
				ShowBalloonTips = "false";
				AutoLogin = "false";
				
				if (OSVersion.Equals("MacOS"))
				{
					// On MacOS the window starts at 25,25 instead of the constructor's 10,10.
					MainWindowPosition = new Point(25,25);
				}
				
				// installdate erstellen
				InstallDate = DateTime.Now;
			
				// installdate in registry schreiben
				if (SaveInstallDate().Equals(true))
				{
					// A fresh start counts as a trial only when the install date could be written
					// to the registry; SaveInstallDate returns false on every non-Windows system.
					IsTrialVersion = true;
				}
				else
				{
					IsTrialVersion = false;
				}
			
				// Sprache auslesen
				CultureInfo iActCulture = Thread.CurrentThread.CurrentCulture;
			
				// The first of de, en, fr, it, es, tr contained in the system culture name wins:
				// "fr-CA" gives French, while "pl-PL" matches none and falls back to German.
				if (iActCulture.Name.Contains("de"))
				{
					ProgramLanguage = "German";
					Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				}
				else if (iActCulture.Name.Contains("en"))
				{
					ProgramLanguage = "English";
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
				}
				else if (iActCulture.Name.Contains("fr"))
				{
					ProgramLanguage = "French";
					Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
				}
				else if (iActCulture.Name.Contains("it"))
				{
					ProgramLanguage = "Italian";
					Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
				}
				else if (iActCulture.Name.Contains("es"))
				{
					ProgramLanguage = "Spanish";
					Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
				}
				else if (iActCulture.Name.Contains("tr"))
				{
					ProgramLanguage = "Turkish";
					Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
				}
				else
				{
					ProgramLanguage = "German";
					Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				}
			
				Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			
				// lokale version holen
				if (ClientVersion.Equals("0.0"))
				{
					MessageBox.Show(resources.GetString("Webweaver.ErrorReadinglocalVersionFile.Text"), resources.GetString("Webweaver.ErrorReadinglocalVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// Prüfen ob das Verzeichnis schon vorhanden ist, falls nicht, Verzeichnis erstellen
				if (!Directory.Exists(XmlFileStorePath))
				{
					// The folder does not exist, so it is created with its profiles subfolder and
					// webweaver.xml is written with the current values; if that fails the program
					// exits with code 1.
					SettingsSaved = false;
				
					// Verzeichnis erstellen
					try
					{
						Directory.CreateDirectory(XmlFileStorePath);
						Directory.CreateDirectory(XmlFileStorePath + Path.DirectorySeparatorChar + "profiles");
						SaveWebWeaverConfiguration();
					}
					catch (Exception)
					{
						MessageBox.Show(resources.GetString("Configuration.CreatingConfigurationFileFailure.Text"), resources.GetString("Configuration.CreatingConfigurationFileFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						Environment.Exit(1);
					}
				}
				else
				{
					// Prüfen ob Path vielleicht nur wurzel ist, falls ja, so in Unterordner schreiben
					try
					{
						// An existing folder that is a drive root, such as D:\, still gets a
						// profiles folder and a freshly written webweaver.xml; any other existing
						// folder is not rewritten here.
						if (Directory.GetDirectoryRoot(XmlFileStorePath).Equals(XmlFileStorePath))
						{
							SettingsSaved = false;
							Directory.CreateDirectory(XmlFileStorePath + Path.DirectorySeparatorChar + "profiles");
							SaveWebWeaverConfiguration();
						}
					}
					catch (Exception)
					{
						MessageBox.Show(resources.GetString("Configuration.CreatingConfigurationFileFailure.Text"), resources.GetString("Configuration.CreatingConfigurationFileFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						Environment.Exit(1);
					}
				}
				// False tells the caller that defaults were used instead of a complete file.
				return false;
			}
		}
		
		/// <summary>
		/// Speichert die WebweaverConfiguration
		/// </summary>
		/// <returns>true wenn es keine Fehler gab</returns>
		public bool SaveWebWeaverConfiguration()
		{
			try
			{
				// The target folder is worked out again here because GetUserProfile may have
				// pointed XmlFileStorePath at the profiles folder.
				if (OSVersion.Equals("Windows"))
				{
					if (MainForm.ConfigPathFromCommandLine.Equals(""))
					{
						XmlFileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\DigiOnline GmbH\WebWeaver Desktop\";
					}
					else
					{
						XmlFileStorePath = MainForm.ConfigPathFromCommandLine;
					}
				}
				else
				{
					XmlFileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"/RendaVio/";
				}

				// falls portable change configs save-path
				if (IsPortable.Equals(true))
				{
					// Portable saves always go to PortableConfig beside the program, whatever
					// PortableConfigPath holds.
					XmlFileStorePath = ApplicationPath + Path.DirectorySeparatorChar + "PortableConfig" + Path.DirectorySeparatorChar;
				}
			
				using (XmlTextWriter xmlwriter = new XmlTextWriter(XmlFileStorePath + "webweaver.xml", System.Text.Encoding.UTF8))
				{
			
				// No automatic indentation; the explicit newline text nodes put each setting on
				// its own line. The element names must match those GetWebweaverConfiguration
				// reads, including the spelling ActualWindowPostitionX and ActualWindowPostitionY.
				xmlwriter.Formatting = Formatting.None;
			    xmlwriter.WriteStartElement("Webweaversettings");
			    xmlwriter.WriteString("\n");
				xmlwriter.WriteStartElement("Language");
				xmlwriter.WriteString(ProgramLanguage);
				xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
				xmlwriter.WriteStartElement("WebWeaverServer");
				xmlwriter.WriteString(ServerAddress);
				xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
				xmlwriter.WriteStartElement("AutoLogin");
				xmlwriter.WriteString(AutoLogin);
				xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("UserProfile");
			    // AutoStartProfile, not Profile, is stored, so a profile chosen only for this
			    // session does not become the startup default.
			    xmlwriter.WriteString(AutoStartProfile);
			    xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ShowApplicationInWindowsSystray");
			    xmlwriter.WriteString(ShowApplicationInSystray);
			    xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ShowApplicationInWindowsTaskbar");
			    xmlwriter.WriteString(ShowApplicationInTaskbar);
			    xmlwriter.WriteEndElement();

			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ShowPluginsInWindowsTaskbar");
			    xmlwriter.WriteString(ShowPluginsInTaskbar);
			    xmlwriter.WriteEndElement();

			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ShowWindowsBalloonTipsMessages");
			    xmlwriter.WriteString(ShowBalloonTips);
			    xmlwriter.WriteEndElement();	
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("WindowsAutostart");
			    xmlwriter.WriteString(WindowsAutoStart.ToString());
			    xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("SwitchOnWindowsConsoleLock");
			    xmlwriter.WriteString(SwitchOnWindowsConsoleLock.ToString());
			    xmlwriter.WriteEndElement();
		
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ActualWindowPostitionX");
			    xmlwriter.WriteString(MainWindowPosition.X.ToString());
			    xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ActualWindowPostitionY");
			    xmlwriter.WriteString(MainWindowPosition.Y.ToString());
			    xmlwriter.WriteEndElement();

			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ShowOnlyUnreadSystemMessages");
			    xmlwriter.WriteString(ShowOnlyUnreadSystemMessages.ToString().ToLower());
			    xmlwriter.WriteEndElement();	
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("MainWindowOpacity");
				// Out-of-range opacity is taken as percent and normalised before writing: 80 is
				// saved as 0.8, and the field itself is updated too.
				if (MainWindowOpacity >= 0 && MainWindowOpacity <= 1)
				{
					xmlwriter.WriteString(MainWindowOpacity.ToString());
				}
				else
				{
					MainWindowOpacity = MainWindowOpacity / 100;
					xmlwriter.WriteString(MainWindowOpacity.ToString());
				}
			    xmlwriter.WriteEndElement();	
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("UseInternetExplorerProxyServerSettings");
			    xmlwriter.WriteString(UseInternetExplorerProxySettings.ToString().ToLower());
			    xmlwriter.WriteEndElement();	
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("UseNoProxyServer");
			    xmlwriter.WriteString(UseNoProxyServer.ToString().ToLower());
			    xmlwriter.WriteEndElement();	
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ProxyServerURL");
			    xmlwriter.WriteString(ProxyServerURL.ToString());
			    xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ProxyServerPort");
			    xmlwriter.WriteString(ProxyServerPort.ToString());
			    xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ProxyServerLogin");
			    xmlwriter.WriteString(ProxyServerLogin.ToString());
			    xmlwriter.WriteEndElement();
			
			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("ProxyServerPassword");
				// Written encrypted with KeyForCrypting; GetWebweaverConfiguration decrypts with
				// the same key.
				SymCryptographyClass mysymcrypting = new SymCryptographyClass("Rijndael");
				mysymcrypting.Key = KeyForCrypting;
				string password = mysymcrypting.Encrypt(ProxyServerPassword);
			    xmlwriter.WriteString(password);
			    xmlwriter.WriteEndElement();

			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteStartElement("UseWindowsAuthentificationForProxyServer");
			    xmlwriter.WriteString(UseWindowsAuthentificationForProxyServer.ToString().ToLower());
			    xmlwriter.WriteEndElement();	


			    xmlwriter.WriteString("\n");
			    xmlwriter.WriteEndElement();
			    xmlwriter.Close();

			
				}
				// After the file is written, the Windows autostart entry is matched to the flag:
				// installed when it is exactly "true", otherwise removed only if present. An
				// exception here returns false although the file was already saved.
				if (WindowsAutoStart.Equals("true"))
				{
					// Autostart eintragen
					WindowsAutoStartClass.InstallAutostart("WebWeaver.exe", "WebWeaver Desktop");
				}
				else
				{
					if (WindowsAutoStartClass.IsAutostart("WebWeaver Desktop").Equals(true))
					{
						// Autostart deinstallieren
						WindowsAutoStartClass.UnInstallAutostart("WebWeaver Desktop");
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
	
		/// <summary>
		/// Holt das Userprofil
		/// </summary>
		public void GetUserProfile(string ProfileName)
		{
			// Reset first so every early return leaves ProfileRead false; only a complete load
			// sets it true.
			ProfileRead = false;
		
			if (ProfileName.Equals(""))
			{
				return;
			}
		
			try
			{
				// configfilepath bekommen
				if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					// Relies on ConfigFileStorePath ending with a separator to form the profiles
					// folder; a separator and the profile file name are appended below.
					XmlFileStorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "profiles";
				}
				else
				{
					XmlFileStorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + "/profiles";
				}

				XmlTextReader xmlreader = null;

				// falls das profil als datei per kommandozeile übergeben wurde
				if (File.Exists(MainForm.StartProfileFromCommandLine))
				{
					// A command-line argument naming an existing file is read as the profile, and
					// Profile is cut down to the bare file name: C:\p\alice.xml becomes alice.
					xmlreader = new XmlTextReader(ProfileName);
					if (Profile.Contains(Path.DirectorySeparatorChar.ToString()))
					{
						Profile = Profile.Substring(Profile.LastIndexOf(Path.DirectorySeparatorChar)+1);
						Profile = Profile.Remove(Profile.LastIndexOf("."));
					}
				}
				// ansonsten im config-verzeichnis suchen
				else
				{
					// Without a command-line profile, a missing file throws on Read and ends in
					// the catch below; with one, a missing file shows a warning and returns
					// without loading.
					if (MainForm.StartProfileFromCommandLine.Equals(""))
					{
						xmlreader = new XmlTextReader(XmlFileStorePath + Path.DirectorySeparatorChar + ProfileName + ".xml");
					}
					else
					{
						if (!File.Exists(XmlFileStorePath + Path.DirectorySeparatorChar + ProfileName + ".xml"))
						{
							MessageBox.Show(resources.GetString("Configuration.ProfilesNotFound.Text"), resources.GetString("Configuration.ProfilesNotFound.Text"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						else
						{
							xmlreader = new XmlTextReader(XmlFileStorePath + Path.DirectorySeparatorChar + ProfileName + ".xml");
						}
					}
				}

				// wir lesen die neue config-datei ein
				UseHTTPSConnection = false;
				// The finally closes the reader even when reading or decrypting throws, before the
				// outer catch deals with the error.
				try
				{
				while (xmlreader.Read())
				{
					if (xmlreader.NodeType == XmlNodeType.Element)
					{
						if (xmlreader.LocalName.Equals("ServerName"))
						{
							// A server name starting with "www" in any case sets
							// UsePraefixWWWinServerAddress; any other name clears it.
							UsePraefixWWWinServerAddress = false;
							ServerAddress = xmlreader.ReadString();
							if (ServerAddress.ToLower().StartsWith("www"))
							{
								UsePraefixWWWinServerAddress = true;
							}
						}
						if (xmlreader.LocalName.Equals("UserName"))
						{
							Username = xmlreader.ReadString();
						}
						if (xmlreader.LocalName.Equals("Password"))
						{
							SymCryptographyClass mysymcrypting = new SymCryptographyClass("Rijndael");
							mysymcrypting.Key = MainForm.WebweaverConfiguration.KeyForCrypting;
						
							// A password that cannot be decrypted throws and sends the load into
							// the outer catch, leaving ProfileRead false.
							Password = mysymcrypting.Decrypt(xmlreader.ReadString());
						}
						if (xmlreader.LocalName.Equals("UseHTTPS"))
						{
							// A profile without UseHTTPS means plain HTTP, since the flag is
							// cleared before reading.
							UseHTTPSConnection = Convert.ToBoolean(xmlreader.ReadString());
						}
					}
				}
				}
				finally
				{
				xmlreader.Close();
				}
			
				// Host vom Server holen falls kein Servername eingelesen wurde
				if (ServerAddress.Equals(""))
				{
					// With no server in the profile, the responsible host is fetched remotely by
					// profile name. An empty answer returns with ProfileRead false; a found host
					// is written back. WriteProfile names the file after Username, so this updates
					// the same file only when profile name and user name are equal.
					ServerAddress = GetRemoteInformation("host", ProfileName);
					if (ServerAddress.Equals(""))
					{
						return;
					}
				
					// Daten in datei überschreiben
					WriteProfile(Username, ServerAddress, Password, UseHTTPSConnection);
				}
				ProfileRead = true;
			}
			catch (Exception)
			{
				try
				{
					// If the profiles folder holds files and a name was given, the error is shown:
					// a normal start only turns auto-login off, while a start with a command-line
					// profile hides the tray icon and exits with code 1.
					string[] profiles = Directory.GetFiles(XmlFileStorePath + Path.DirectorySeparatorChar);
					if (profiles.Length > 0 && !ProfileName.Equals(""))
					{
						if (MainForm.StartProfileFromCommandLine.Equals(""))
						{
							MessageBox.Show(resources.GetString("Configuration.ProfilesReadingError.Text"), resources.GetString("Configuration.ProfilesReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							AutoLogin = "false";
						}
						else
						{
							MainForm.TrayIcon.Visible = false;
							MessageBox.Show(resources.GetString("Configuration.ProfilesReadingError.Text"), resources.GetString("Configuration.ProfilesReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							Environment.Exit(1);
						}
					}
				}
				catch(Exception)
				{
					// Listing failed, for example because the folder does not exist; it is created
					// so later profile saves have a target.
					if (!Directory.Exists(XmlFileStorePath))
					{
						Directory.CreateDirectory(XmlFileStorePath);
					}
					ProfileRead = false;
					AutoLogin = "false";
				}
			}
		}
	
		/// <summary>
		/// speichert installdate in registry
		/// </summary>
		private bool SaveInstallDate()
		{
			// Only Windows stores an install date; on other systems the result is false and no
			// trial is started.
			if (OSVersion.Equals("Windows"))
			{
				if (InstallDateRegistryKeyClass.AddInstallDateToRegistry(InstallDate).Equals(true))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}

		}
	
		/// <summary>
		/// Erkennen auf welchem Betriebssystem das programm gestartet wurde
		/// </summary>
		/// <returns></returns>
		public static string DetectOS()
		{
			string iReturn = "Windows";			

			// A '/' separator means a Unix-like runtime; the OS version text then chooses MacOS
			// when it contains " 8.", " 9." or " 10.", else UNIX. Any other separator is reported
			// as Windows.
			if (Path.DirectorySeparatorChar.Equals('/'))
			{
				iReturn = "UNIX";
				
				string osversion = Environment.OSVersion.ToString();
	
				if (osversion.Contains(" 8."))
				{
					iReturn = "MacOS";
				}
				if (osversion.Contains(" 9."))
				{
					iReturn = "MacOS";
				}
				if (osversion.Contains(" 10."))
				{
					iReturn = "MacOS";
				}
			}
			else
			{
				iReturn = "Windows";
			}
			return iReturn;
		}
	
		/// <summary>
		/// Erkennen ob anwender administratorrechte hat
		/// </summary>
		/// <returns></returns>
		private bool IsAdministrator()
		{
			if (OSVersion.Equals("Windows"))
			{
				// Role membership is checked only when the major version is 5; all other Windows
				// versions report true.
				if (Environment.OSVersion.Version.Major.Equals(5))
				{
					// XP
					System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
					System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);
					return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
				}
				else
				{
					// Nur XP Interresant
					return true;
				}
			}
			else
			{
				return true;
			}
		}
	
		/// <summary>
		/// Erkennen ob anwender im programm einen Portable Installationsverzeichnis hat
		/// </summary>
		/// <returns></returns>
		private bool IsPortableVersion()
		{
			// The marker is a file named exactly "portable", without extension, found through the
			// global configuration's ApplicationPath.
			if (File.Exists(MainForm.WebweaverConfiguration.ApplicationPath + Path.DirectorySeparatorChar + "portable"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// lädt die skin-packet-datei herunter, entpackt diese und legt den inhalt in den skinningordner
		/// </summary>
		/// <param name="URL">URL to Uploadfile</param>
		/// <returns></returns>
		public bool DownloadCustomSkin(string URL)
		{
			try
			{
				// skinverzeichnis muss innerhalb des custom_skin-ordners liegen
				if (!IsInsideSkinFolder(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress))
				{
					// ServerAddress becomes part of the path, so a value resolving outside
					// custom_skin, for example one containing "..", stops here before any folder
					// is created or file deleted.
					return false;
				}

				// Verzeichnis erstellen oder bestehende Dateien löschen
				if (!Directory.Exists(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress))
				{
					// A first download for this server creates the folder; otherwise the old skin
					// files are deleted one by one, each failure ignored, so old and new files do
					// not mix.
					Directory.CreateDirectory(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress);
				}
				else
				{
					if (Directory.Exists(ConfigFileStorePath + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress))
					{
						try
						{
							// lösche Ggf. vorhandene Dateien in diesem Verzeichnis
							string[] Dateien = Directory.GetFiles(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress);
							for (int i = 0;i <= Dateien.Length -1;i++)
							{
								try
								{
									File.Delete(Dateien[i]);
								}
								catch (Exception){}
							}
						}
						catch (Exception){}
					}
				}
				
				// wir laden die Datei herunter
				System.Net.WebClient myWebClient = new System.Net.WebClient();
				// The archive is saved in the custom_skin folder itself and then unpacked into the
				// server's subfolder.
				myWebClient.DownloadFile(URL, ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar + "custom_skin.zip");

				// speicher freigeben
				myWebClient = null;
			
				// wir entpacken die Datei
				ZipClass.UnzipFile(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar + "custom_skin.zip", ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress);
			
				// wir löschen die datei
				File.Delete(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + "custom_skin.zip");
			
				// The unpacked files decide the skin style, and both flags are always set
				// together.
				if (IsModernSkin(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress).Equals(true))
				{
					UseNewInternalSkin = true;
					UseNewExtraMovingForm = true;
				}
				else
				{
					UseNewInternalSkin = false;
					UseNewExtraMovingForm = false;
				}
			
				SkinDownloadedInThisSession = true;
			}
			catch (Exception)
			{
				try
				{
					// On any failure the archive is removed if possible and false is returned;
					// files already unpacked remain.
					File.Delete(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + "custom_skin.zip");
				}
				catch (Exception){}
				
				return false;
			}
			return true;
		}

		/// <summary>
		/// Prüft, ob der Pfad innerhalb des custom_skin-ordners liegt
		/// </summary>
		private bool IsInsideSkinFolder(string SkinPath)
		{
			// Both paths are made absolute with GetFullPath so ".." segments are resolved before
			// comparing.
			string skinbase = Path.GetFullPath(ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar);
			if (!skinbase.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				// The trailing separator makes this a folder test: without it a sibling such as
				// custom_skin2 would also start with custom_skin.
				skinbase = skinbase + Path.DirectorySeparatorChar;
			}
			string skinfolder = Path.GetFullPath(SkinPath + Path.DirectorySeparatorChar);
			// Windows paths are compared ignoring case, others exactly.
			StringComparison comparison = OSVersion.Equals("Windows") ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			return skinfolder.StartsWith(skinbase, comparison);
		}

		/// <summary>
		/// Holt eine Information vom jeweiligen Host ab
		/// </summary>
		/// <param name="ParameterName">Parameter der ausgelesen werden soll (zb. host)</param>
		/// <returns></returns>
		public string GetRemoteInformation(string ParameterName, string ParameterValue)
		{
			try
			{
				string iURL = "";
			
				// bestimmten serverparameter bereitstellen
				switch (ParameterName)
				{
					// Only "host" is supported; any other name returns an empty string without a
					// message.
					case "host":
						// The login is URL-escaped so characters such as & or spaces cannot break
						// the query string.
						iURL = RemoteInformationServerURL + "/service/get_responsible_host.php?login=" + Uri.EscapeDataString(ParameterValue);
						break;
					default:
						return "";
				}

				XmlTextReader xmlreader = null;

				// falls wir ohne proxy surfen
				if (UseNoProxyServer.Equals(true))
				{
					// Without a proxy, XmlTextReader fetches the URL itself.
					xmlreader = new XmlTextReader(iURL);
				}
				else
				{
					// request erstellen
					HttpWebRequest myreq = (HttpWebRequest)HttpWebRequest.Create(iURL);
			
					// With the Internet Explorer settings the request keeps its default proxy;
					// otherwise the configured server and port are used.
					if (!UseInternetExplorerProxySettings.Equals(true))
					{
						// proxysettings holen
						string iproxyserver = MainForm.WebweaverConfiguration.ProxyServerURL;
						string iproxyserverport = MainForm.WebweaverConfiguration.ProxyServerPort;
				
						// falls http:// vorne, löschen, da c# picky ist und http:// nicht mag
						if (iproxyserver.ToLower().StartsWith("http://"))
						{
							iproxyserver = iproxyserver.Remove(0, 7);
							}
				
						// proxysettings setzen
						myreq.Proxy = new WebProxy(iproxyserver, Convert.ToInt32(iproxyserverport));
						// Windows authentication sends the current user's credentials; otherwise
						// explicit credentials are set only when both login and password are
						// non-empty.
						if (MainForm.WebweaverConfiguration.UseWindowsAuthentificationForProxyServer.Equals(true))
						{
							myreq.Proxy.Credentials = CredentialCache.DefaultCredentials;
						}
						else
						{
							if ((!MainForm.WebweaverConfiguration.ProxyServerLogin.Equals("")) && (!MainForm.WebweaverConfiguration.ProxyServerPassword.Equals("")))
							{
								myreq.UseDefaultCredentials = false;
								myreq.Proxy.Credentials = new NetworkCredential(MainForm.WebweaverConfiguration.ProxyServerLogin,MainForm.WebweaverConfiguration.ProxyServerPassword);
							}
						}
					}
					xmlreader = new XmlTextReader(myreq.GetResponse().GetResponseStream());
				}
				// No resolver, so DTDs or external entities in the server's reply are not fetched.
				xmlreader.XmlResolver = null;
				try
				{

				while (xmlreader.Read())
				{
					// wenn der richtige node gefunden wurde
					if (xmlreader.NodeType == XmlNodeType.Element && xmlreader.LocalName.Equals(ParameterName))
					{
						// The first element named like the parameter wins; its text is returned,
						// and an empty element gives an empty string without a message.
						string iReturnValue = xmlreader.ReadString();
						xmlreader.Close();
						// gebe informationen per string zurück
						return iReturnValue;
					}
				}
				}
				finally
				{
					xmlreader.Close();
				}
			}
			catch(Exception)
			{
				MessageBox.Show(resources.GetString("Webweaver.ConfigurationClass.RemoteInformationCannotRetrieved.Text"), resources.GetString("Webweaver.ConfigurationClass.RemoteInformationCannotRetrieved.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return "";
			}

			// Reached when the reply has no matching element; an empty string is returned, which
			// GetUserProfile treats as failure.
			MessageBox.Show(resources.GetString("Webweaver.ConfigurationClass.NoHostRetrieved.Text"), resources.GetString("Webweaver.ConfigurationClass.NoHostRetrieved.Retrieved.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return "";
		}
	
		/// <summary>
		/// Speichert den Inhalt in der profilesxml
		/// </summary>
		/// <param name="ProfileUsername">Username</param>
		/// <param name="Servername">Servername</param>
		/// <param name="ProfilePassword">Password</param>
		/// <param name="HTTPS">HTTPS ja oder nein</param>
		public void WriteProfile(string ProfileUsername, string Servername, string ProfilePassword, bool HTTPS)
		{
			try
			{
				string directory = "";
				if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					directory = MainForm.WebweaverConfiguration.ConfigFileStorePath + "profiles";
				}
				else
				{
					directory = MainForm.WebweaverConfiguration.ConfigFileStorePath + "/profiles";
				}

				XmlTextWriter xmlwriter = null;
			
				// Nun wird das Profil geschrieben
				using (xmlwriter = new XmlTextWriter(directory + Path.DirectorySeparatorChar + ProfileUsername + ".xml", System.Text.Encoding.UTF8))
				{
			
				// The file is named after the user name and overwrites any profile of that name;
				// its elements are the ones GetUserProfile reads.
				xmlwriter.Formatting = Formatting.None;
			    xmlwriter.WriteStartElement("WebWeaverProfile");
				xmlwriter.WriteString("\n");
				xmlwriter.WriteStartElement("ServerName");
				xmlwriter.WriteString(Servername);
				xmlwriter.WriteEndElement();
			
				xmlwriter.WriteString("\n");
				xmlwriter.WriteStartElement("UserName");
				xmlwriter.WriteString(ProfileUsername);
				xmlwriter.WriteEndElement();
			
				xmlwriter.WriteString("\n");
				xmlwriter.WriteStartElement("Password");
				SymCryptographyClass mysymcrypting = new SymCryptographyClass("Rijndael");
				mysymcrypting.Key = MainForm.WebweaverConfiguration.KeyForCrypting;
				// Encrypted with the global KeyForCrypting, the key GetUserProfile decrypts with.
				xmlwriter.WriteString(mysymcrypting.Encrypt(ProfilePassword));
				xmlwriter.WriteEndElement();

				xmlwriter.WriteString("\n");
				xmlwriter.WriteStartElement("UseHTTPS");
				xmlwriter.WriteString(HTTPS.ToString().ToLower());
				xmlwriter.WriteEndElement();

				xmlwriter.WriteString("\n");
				xmlwriter.WriteEndElement();
				xmlwriter.Close();
				}
			}
			catch (Exception)
			{
				// Failures only show a message; the caller gets no result to check.
				WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(NewProfileDialogClass));
				MessageBox.Show(resources.GetString("NewProfileDialog.ProfileSaveFailure.Text"), resources.GetString("NewProfileDialog.ProfileSaveFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	
		/// <summary>
		/// ändert auf neues Icon ab
		/// </summary>
		public void ChangeWindowsDesktopSymbol()
		{
			try
			{
				// Shortcut ändern
				StringBuilder myPath = new StringBuilder();
				// Writes the desktop folder path into myPath.
				SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DESKTOPDIRECTORY, IntPtr.Zero, 0, myPath);
				string desktop = myPath.ToString();
			
				WshShell shell = new WshShellClass();
				// Nothing changes unless the desktop shortcut already exists.
				if (File.Exists(desktop + Path.DirectorySeparatorChar + "WebWeaver Desktop.lnk"))
				{
					if (File.Exists(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "custom_webweaver_icon.ico"))
					{
						// Shortcut frisch erstellen
						IWshShortcut handle = (IWshShortcut) shell.CreateShortcut(desktop + Path.DirectorySeparatorChar + "WebWeaver Desktop.lnk");
						// CreateShortcut opens the existing .lnk; saving after setting the
						// server's custom icon changes only the icon.
						handle.IconLocation = MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "custom_webweaver_icon.ico";
						handle.Save();
					}
					else
					{
						IWshShortcut handle = (IWshShortcut) shell.CreateShortcut(desktop + Path.DirectorySeparatorChar + "WebWeaver Desktop.lnk");
						// falls icon nicht mehr das entsprechende icon ist, auf application path setzen
						if (handle.IconLocation.Contains("custom_webweaver_icon.ico"))
						{
							// Without a custom icon, a shortcut still pointing at one is reset to
							// the program's executable; any other icon is left alone.
							handle.IconLocation = Application.StartupPath + Path.DirectorySeparatorChar + "WebWeaver.exe";
							handle.Save();
						}
					}
				}
			}
			catch (Exception){}
		}
	
		/// <summary>
		/// Versucht die mono-version zu erkennen
		/// </summary>
		public static bool CheckMonoVersion()
		{
			// Compares major, then minor, as numbers: with "2.4" required, "2.6.7" and "3.0" pass,
			// "2.2" and "1.9" fail. Text that is not dot-separated numbers throws, since nothing
			// here catches it.
			string mymonoversion = Norroza.MonoVersionClass.GetMonoVersion();
			string[] aktmonoversion = mymonoversion.Split('.');
			string[] neededmonoversion = NeededMonoVersion.Split('.');
		
			// Prüfung ob Major kleiner als gefordert ist
			if (Convert.ToInt32(aktmonoversion[0]) < Convert.ToInt32(neededmonoversion[0]))
			{
				return false;
			}
		
			// Prüfung ob Minor kleiner als gefordert ist
			if (Convert.ToInt32(aktmonoversion[0]) == Convert.ToInt32(neededmonoversion[0]) && Convert.ToInt32(aktmonoversion[1]) < Convert.ToInt32(neededmonoversion[1]))
			{
				return false;
			}
		
			// Build beachten wir nicht, ist verschieden
		
			// ansonsten ist es alles ok
			return true;
		}
	
		/// <summary>
		/// Erstellt den Random-Zahlengenerator
		/// </summary>
		private void InitializeRandomNumberGenerator()
		{
			// One generator per configuration object, reused by both GetNextRandomNumber overloads
			// so calls continue one sequence.
			RandomNumberGenerator = new Random();
		}
	
		/// <summary>
		/// Gibt einen zwischen 0 und INT.Maxvalue liegende Zufallszahl zurück
		/// </summary>
		/// <returns></returns>
		public int GetNextRandomNumber()
		{
			// Returns a value from 0 up to but not including Int32.MaxValue.
			return RandomNumberGenerator.Next();
		}
	
		/// <summary>
		/// Gibt eine zwischen StartValue und EndValue liegende Zufallszahl zurück
		/// </summary>
		/// <returns></returns>
		public int GetNextRandomNumber(int StartValue, int EndValue)
		{
			// EndValue is exclusive: (1, 6) yields 1 to 5; StartValue greater than EndValue
			// throws.
			return RandomNumberGenerator.Next(StartValue, EndValue);
		}
	
		/// <summary>
		/// Versucht eine Windows-jumplist zu erstellen
		/// </summary>
		public void CreateJumpList()
		{
			try
			{
				// TaskbarManager instanzieren
				MainForm.StartForm.WindowsTaskbar = TaskbarManager.Instance;
				TaskbarManager.Instance.ApplicationId = AppId;
				// The same AppId goes through TaskbarManager.Instance and the stored
				// WindowsTaskbar reference, both the same singleton; the jump list then gets one
				// "Links" category with a single link, committed by Refresh.
				MainForm.StartForm.WindowsTaskbar.ApplicationId = AppId;
			
				// JumpList erstellen
				MainForm.StartForm.MainJumplist = JumpList.CreateJumpList();

				// Eigene Kategorie "Links" erstellen
				MainForm.StartForm.LinkCategory = new JumpListCustomCategory("Links");

				// Testeintrag erstellen (Link)
				MainForm.StartForm.LinkCategory.AddJumpListItems(new JumpListLink("http://www.testlink.example", "Testlink"));

				// Kategorie der JumpList hinzufügen
				MainForm.StartForm.MainJumplist.AddCustomCategories(MainForm.StartForm.LinkCategory);

				// JumpList aktualisieren
				MainForm.StartForm.MainJumplist.Refresh();
			}
			catch (Exception ex)
			{
				// Any failure shows the full exception text in a message box.
				MessageBox.Show(ex.ToString());
			}
		}
	
		/// <summary>
		/// Erkennt anhand der entpackten extras, ob es sich um einen modernen skin handelt
		/// </summary>
		/// <param name="SkinPath">das skinverzeichnis</param>
		/// <returns></returns>
		private bool IsModernSkin(string SkinPath)
		{
			try
			{
				// Counts files in the top folder only, by exact lowercase extension; ".PNG" or
				// files in subfolders are not counted.
				string[] files = Directory.GetFiles(SkinPath);
				int pngicon = 0;
				int icoicon = 0;
				int gificon = 0;
				for (int i = 0;i <= files.Length -1;i++)
				{
					if (Path.GetExtension(files[i]).Equals(".png"))
					{
						pngicon++;
					}
					if (Path.GetExtension(files[i]).Equals(".ico"))
					{
						icoicon++;
					}
					if (Path.GetExtension(files[i]).Equals(".gif"))
					{
						gificon++;
					}
				}
							
				// wenn wenigstens ein png icon vorhanden ist, und kein gif icon, handelt es sich um einen modernen skin
				if (pngicon > 0)
				{
					// At least one .png and no .gif means modern: 3 png and 0 gif gives true, 3
					// png and 1 gif gives false.
					if (gificon.Equals(0))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			catch (Exception)
			{
				// An unreadable folder counts as not modern.
				return false;
			}
		}
	}
}
