/*
 * Loads, applies and saves the desktop client's settings, and fetches a custom skin and remote
 * host information. GetWebweaverConfiguration picks the settings directory from the OS, the
 * command line and the portable marker file. It then reads version.xml and webweaver.xml into this
 * instance and into static WebweaverConfigurationClass fields, sets the thread culture and calls
 * GetUserProfile for the chosen profile. If webweaver.xml cannot be read, it applies defaults,
 * derives the language from the thread's culture and, where needed, creates the directory and
 * writes a fresh file through SaveWebWeaverConfiguration. DownloadCustomSkin downloads a zip,
 * unpacks it with ExtractSkinArchive and classifies it with IsModernSkin. Static members hold the
 * shared instance, the splash screen and the tray icon.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

using Microsoft.WindowsAPICodePack.Taskbar;

using MideTec;

namespace PriveTix
{
	public partial class ConfigurationClass
	{
		/// <summary>
		/// Lets SplashScreenHide queue a call to itself on the splash screen's UI thread.
		/// </summary>
		private delegate void SplashScreenHideCallBack();

		/// <summary>
		/// Lets SplashScreenRefresh queue a call to itself on the splash screen's UI thread.
		/// </summary>
		private delegate void SplashScreenRefreshCallBack();

		/// <summary>
		/// Import of the shell32 SHGetFolderPath function, which writes into pszPath the path of
		/// the special folder identified by nFolder.
		/// </summary>
		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
		private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);

		/// <summary>
		/// Profile name written back as UserProfile in webweaver.xml. When a profile comes from the
		/// command line, this keeps the value from the file while profile holds the command-line
		/// one, so saving keeps the stored auto-start choice.
		/// </summary>
		public string autoStartProfile = string.Empty;

		public string commandLineParameters = string.Empty;

		public string customSkinningURL = string.Empty;

		public string minimalVersion = string.Empty;

		public string serverVersion = string.Empty;

		public string updateLocation = string.Empty;

		/// <summary>
		/// Filled from the UserName element of the profile XML. GetUserProfile passes it to
		/// WriteProfile when the server address had to be looked up.
		/// </summary>
		public string username = string.Empty;

		public string userNameInReality = string.Empty;

		/// <summary>
		/// Holds the decrypted password from the profile's Password element.
		/// </summary>
		public string password = string.Empty;

		/// <summary>
		/// Cleared at the start of each profile read, so a profile without a PasswordKey element
		/// does not inherit the previous one. WriteProfile passes it on to ServerAuthentification.
		/// </summary>
		public string passwordKey = string.Empty;

		public string sessionId = string.Empty;

		/// <summary>
		/// Name of the profile to load, taken from the UserProfile element or the command line.
		/// GetUserProfile cuts a full file path down to its base name.
		/// </summary>
		public string profile = string.Empty;

		public List<LicenseKeyEntry> serverLicensesKeys = new List<LicenseKeyEntry>();

		public List<string> enabledModulesPerPlattformList = new List<string>();

		/// <summary>
		/// Used only when the portable marker file exists. If it is still empty at that point,
		/// GetWebweaverConfiguration fills in the PortableConfig folder under the application path;
		/// a preset value is kept.
		/// </summary>
		public string portableConfigPath = string.Empty;

		public string customBrowserURL = string.Empty;

		public StringCollection userBaseRights = new StringCollection();

		/// <summary>
		/// Single shared instance, created when the type is first used and exposed through
		/// WebweaverConfiguration.
		/// </summary>
		private static ConfigurationClass webweaverConfiguration = new ConfigurationClass();

		public Color BackgroundColorForTransparencyOfWindow = Color.FromArgb(33, 255, 0);

		public string customOptionsString = string.Empty;

		public FileLock ProfileFileLock = new FileLock();

		/// <summary>
		/// Settings directory chosen by GetWebweaverConfiguration and SaveWebWeaverConfiguration.
		/// GetUserProfile overwrites it with the profiles folder, so after a profile read it points
		/// there until the next load or save recomputes it.
		/// </summary>
		private string xmlFileStorePath = string.Empty;

		/// <summary>
		/// Static timer with a 1000 ms interval. System.Timers.Timer starts disabled, so it does
		/// not tick until something enables it.
		/// </summary>
		public static System.Timers.Timer IconTimer = new System.Timers.Timer(1000.0);

		public bool showPluginsInTaskbar = false;

		public bool showBalloonTips = false;

		public bool startNewInstance = false;

		/// <summary>
		/// Set to the current time only on the fallback path of GetWebweaverConfiguration, just
		/// before SaveInstallDate stores it.
		/// </summary>
		public DateTime installDate;

		/// <summary>
		/// Starts at (10, 10) from the constructor. The ActualWindowPostitionX/Y settings override
		/// it, and the fallback path sets (25, 25) on MacOS.
		/// </summary>
		public Point mainWindowPosition;

		/// <summary>
		/// The MemberOfInstitutionsList property copies these entries into the older Webweaver
		/// entry type, with rights as ArrayLists.
		/// </summary>
		public MemberOfInstitutionEntry[] memberOfInstitutionsList;

		public JumpList webweaverJumpList = null;

		public static ServerAuthentification SingleServerAuthentification { get; set; }

		public bool AutoLogin { get; set; }

		public bool AutoLoginPerCommandLineParameter { get; set; }

		public bool BetaMode { get; set; }

		public bool CustomIconUsed { get; set; }

		public bool CustomLogoUsed { get; set; }

		public bool CustomMainButtonPictureUsed { get; set; }

		/// <summary>
		/// Set to true on both the success path and the fallback path of GetWebweaverConfiguration,
		/// so it records that a read was attempted, not that it succeeded.
		/// </summary>
		public bool HasReadConfigFile { get; set; }

		public bool HTTPSConnectionEstablished { get; set; }

		public bool UseHTTPSConnection { get; set; }

		public bool IsTempLoginVersion { get; set; }

		public bool IsTrialVersion { get; set; }

		public bool IsUsedAtCommunityPlattform { get; set; }

		/// <summary>
		/// GetUserProfile sets this to false on entry and to true only after the profile was parsed
		/// and a server address is known.
		/// </summary>
		public bool ProfileRead { get; set; }

		/// <summary>
		/// True after webweaver.xml was read. The fallback path sets it to false before creating
		/// the directory and writing a new file.
		/// </summary>
		public bool SettingsSaved { get; set; }

		public bool ShowOnlyUnreadSystemMessages { get; set; }

		/// <summary>
		/// Set only after DownloadCustomSkin has finished without an exception.
		/// </summary>
		public bool SkinDownloadedInThisSession { get; set; }

		public bool TempLoginUsed { get; set; }

		/// <summary>
		/// True only for a modern skin that contains both w23d_main_symbol_login.png and
		/// w23d_main_symbol_login_over.png.
		/// </summary>
		public bool UseExtraIconForLogin { get; set; }

		/// <summary>
		/// GetUserProfile hides this icon before ending the process when a command-line profile
		/// cannot be read.
		/// </summary>
		public static NotifyIconEx TrayIcon { get; set; }

		/// <summary>
		/// Reset for every ServerName element; true when that address starts with "www" in any
		/// letter case.
		/// </summary>
		public bool UsePraefixWWWinServerAddress { get; set; }

		/// <summary>
		/// Follows the modern-skin classification in DownloadCustomSkin.
		/// </summary>
		public bool UseExtraMovingForm { get; set; }

		public bool UseExtraRightBorder { get; set; }

		/// <summary>
		/// Replacing the instance through the setter does not affect code that already holds a
		/// reference to the old one.
		/// </summary>
		public static ConfigurationClass WebweaverConfiguration
		{
			get
			{
				return webweaverConfiguration;
			}
			set
			{
				webweaverConfiguration = value;
			}
		}

		public static System.Drawing.Icon StandardIconForModules { get; set; }

		public static SplashscreenForm SplashScreen { get; set; }

		/// <summary>
		/// Unlike SplashScreenRefresh, this reads SplashScreen without a null check, so it must
		/// only be called once SplashScreen is assigned.
		/// </summary>
		public static void SplashScreenHide()
		{
			// Off the UI thread, Invoke runs this same method synchronously on the splash screen's
			// thread. There InvokeRequired is false, so the else branch runs.
			if (SplashScreen.InvokeRequired)
			{
				SplashScreenHideCallBack d = SplashScreenHide;
				SplashScreen.Invoke(d);
			}
			else
			{
				SplashScreen.Hide();
				// Processes pending window messages so the hide takes effect before the caller
				// continues.
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Does nothing while no splash screen is set; otherwise it marshals to the UI thread the
		/// same way SplashScreenHide does.
		/// </summary>
		public static void SplashScreenRefresh()
		{
			if (SplashScreen != null)
			{
				if (SplashScreen.InvokeRequired)
				{
					SplashScreenRefreshCallBack d = SplashScreenRefresh;
					SplashScreen.Invoke(d);
				}
				else
				{
					SplashScreen.Refresh();
				}
			}
		}

		public ConfigurationClass()
		{
			mainWindowPosition = new Point(10, 10);
		}

		/// <summary>
		/// Downloads a skin zip from url, unpacks it into customSkinPath and sets the skin flags.
		/// Returns true on success. On any exception it logs the error, tries to delete the zip and
		/// returns false.
		/// </summary>
		public bool DownloadCustomSkin(string url)
		{
			try
			{
				// A missing skin directory is created. An existing one has its top-level files
				// deleted, while subdirectories stay. Delete failures are only logged and the
				// download still runs.
				if (!Directory.Exists(WebweaverConfigurationClass.customSkinPath))
				{
					Directory.CreateDirectory(WebweaverConfigurationClass.customSkinPath);
				}
				else if (Directory.Exists(WebweaverConfigurationClass.customSkinPath))
				{
					try
					{
						string[] files = Directory.GetFiles(WebweaverConfigurationClass.customSkinPath);
						foreach (string path in files)
						{
							File.Delete(path);
						}
					}
					catch (Exception ex)
					{
						Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
					}
				}
				WebClient webClient = new WebClient();
				// An explicit proxy is set only when neither "no proxy" nor the Internet Explorer
				// settings are chosen. Otherwise the WebClient keeps its default proxy.
				if (!WebweaverConfigurationClass.UseNoProxyServer && !WebweaverConfigurationClass.UseInternetExplorerProxySettings)
				{
					string proxyServerURL = WebweaverConfigurationClass.proxyServerURL;
					if (proxyServerURL.ToLower().StartsWith("http://"))
					{
						proxyServerURL = proxyServerURL.Remove(0, 7);
					}
					webClient.Proxy = new WebProxy(proxyServerURL, WebweaverConfigurationClass.proxyServerPort);
					// Windows authentication takes precedence. Explicit credentials are set only
					// when both login and password are non-empty; otherwise the proxy gets no
					// credentials.
					if (WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer)
					{
						webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
					}
					else if (!string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerLogin) && !string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerPassword))
					{
						webClient.UseDefaultCredentials = false;
						webClient.Proxy.Credentials = new NetworkCredential(WebweaverConfigurationClass.proxyServerLogin, WebweaverConfigurationClass.proxyServerPassword);
					}
				}
				// The zip is written into the skin directory, unpacked there and then deleted, so
				// only the skin files remain when IsModernSkin counts them.
				webClient.DownloadFile(url, WebweaverConfigurationClass.customSkinPath + "custom_skin.zip");
				webClient = null;
				ExtractSkinArchive(WebweaverConfigurationClass.customSkinPath + "custom_skin.zip", WebweaverConfigurationClass.customSkinPath);
				File.Delete(WebweaverConfigurationClass.customSkinPath + "custom_skin.zip");
				// A modern skin switches on the internal skin and the extra moving form. Its icon
				// size comes from the IconSize element of w23d_icon_size.xml and is 32 when the
				// file is missing or cannot be parsed.
				if (IsModernSkin(WebweaverConfigurationClass.customSkinPath))
				{
					WebweaverConfigurationClass.UseNewInternalSkin = true;
					UseExtraMovingForm = true;
					if (File.Exists(WebweaverConfigurationClass.customSkinPath + "w23d_icon_size.xml"))
					{
						try
						{
							XmlReader xmlReader = new XmlTextReader(WebweaverConfigurationClass.customSkinPath + "w23d_icon_size.xml");
							// Every IconSize element overwrites the previous value, so the last
							// one in the file wins.
							while (xmlReader.Read())
							{
								if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "IconSize")
								{
									WebweaverConfigurationClass.buttonSizeInSkin = Convert.ToInt32(xmlReader.ReadString());
								}
							}
						}
						catch (Exception ex2)
						{
							Debug.WriteLine(ex2.Message + Environment.NewLine + ex2.StackTrace);
							WebweaverConfigurationClass.buttonSizeInSkin = 32;
						}
					}
					else
					{
						WebweaverConfigurationClass.buttonSizeInSkin = 32;
					}
					UseExtraIconForLogin = File.Exists(WebweaverConfigurationClass.customSkinPath + "w23d_main_symbol_login.png") && File.Exists(WebweaverConfigurationClass.customSkinPath + "w23d_main_symbol_login_over.png");
				}
				else
				{
					WebweaverConfigurationClass.UseNewInternalSkin = false;
					UseExtraMovingForm = false;
				}
				SkinDownloadedInThisSession = true;
			}
			catch (Exception ex3)
			{
				// Any failure lands here, including a failed download and an archive entry outside
				// the skin directory. Skin flags set before the failure keep their values.
				Debug.WriteLine(ex3.Message + Environment.NewLine + ex3.StackTrace);
				try
				{
					File.Delete(WebweaverConfigurationClass.customSkinPath + "custom_skin.zip");
				}
				catch (Exception ex4)
				{
					Debug.WriteLine(ex4.Message + Environment.NewLine + ex3.StackTrace);
				}
				return false;
			}
			return true;
		}

		public string GetRemoteInformation(string parameterName, string parameterValue)
		{
			try
			{
				string key = "info" + parameterValue.Substring(parameterValue.IndexOf("@"));
				string url = string.Empty;
				if (parameterName == "host")
				{
					// A cached answer is returned without a network request. All addresses with
					// the same part from "@" onward share one entry.
					if (WebweaverConfigurationClass.remoteHostCache.ContainsKey(key))
					{
						return WebweaverConfigurationClass.remoteHostCache[key];
					}
					// The lookup sends the full escaped value, not only the domain part.
					url = WebweaverConfigurationClass.HostLookupURL + Uri.EscapeDataString(parameterValue);
				}
				else
				{
					return string.Empty;
				}
				XmlTextReader xmlTextReader = null;
				if (WebweaverConfigurationClass.UseNoProxyServer)
				{
					WebResponse webResponse = null;
					try
					{
						HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
						httpWebRequest.UserAgent = "WebWeaver Desktop " + WebweaverConfigurationClass.clientVersion + " (" + WebweaverConfigurationClass.osVersion + ")";
						webResponse = httpWebRequest.GetResponse();
					}
					catch
					{
						HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url.Replace("https", "http"));
						httpWebRequest.UserAgent = "WebWeaver Desktop " + WebweaverConfigurationClass.clientVersion + " (" + WebweaverConfigurationClass.osVersion + ")";
						webResponse = httpWebRequest.GetResponse();
					}
					xmlTextReader = new XmlTextReader(webResponse.GetResponseStream());
				}
				else
				{
					// The proxy path makes no second attempt. A failure goes straight to the catch
					// below.
					HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
					httpWebRequest.UserAgent = "WebWeaver Desktop " + WebweaverConfigurationClass.clientVersion + " (" + WebweaverConfigurationClass.osVersion + ")";
					// With the Internet Explorer settings the request keeps its default proxy;
					// otherwise the same host-only proxy and credential rules as in
					// DownloadCustomSkin apply.
					if (!WebweaverConfigurationClass.UseInternetExplorerProxySettings)
					{
						string proxyServerURL = WebweaverConfigurationClass.proxyServerURL;
						int proxyServerPort = WebweaverConfigurationClass.proxyServerPort;
						if (proxyServerURL.ToLower().StartsWith("http://"))
						{
							proxyServerURL = proxyServerURL.Remove(0, 7);
						}
						httpWebRequest.Proxy = new WebProxy(proxyServerURL, proxyServerPort);
						if (WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer)
						{
							httpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
						}
						else if (!string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerLogin) && !string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerPassword))
						{
							httpWebRequest.UseDefaultCredentials = false;
							httpWebRequest.Proxy.Credentials = new NetworkCredential(WebweaverConfigurationClass.proxyServerLogin, WebweaverConfigurationClass.proxyServerPassword);
						}
					}
					xmlTextReader = new XmlTextReader(httpWebRequest.GetResponse().GetResponseStream());
				}
				// Stops the reader from fetching external resources such as DTDs named in the
				// response.
				xmlTextReader.XmlResolver = null;
				// The current node is checked before Read, so the loop returns the text of the
				// first element named parameterName. A host answer is added to the cache only when
				// the key is not present yet.
				while (true)
				{
					if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.LocalName == parameterName)
					{
						string remoteInformation = xmlTextReader.ReadString();
						xmlTextReader.Close();
						if (parameterName == "host" && !WebweaverConfigurationClass.remoteHostCache.ContainsKey(key))
						{
							WebweaverConfigurationClass.remoteHostCache.Add(key, remoteInformation);
						}
						return remoteInformation;
					}
					if (!xmlTextReader.Read())
					{
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// Network, parsing and input errors all show the "cannot be retrieved" message and
				// return an empty string.
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				MessageBox.Show(WebweaverResources.GetString("Webweaver.ConfigurationClass.RemoteInformationCannotRetrieved.Text"), WebweaverResources.GetString("Webweaver.ConfigurationClass.RemoteInformationCannotRetrieved.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return string.Empty;
			}
			// Reached when the response ends without an element of the requested name.
			MessageBox.Show(WebweaverResources.GetString("Webweaver.ConfigurationClass.NoHostRetrieved.Text"), WebweaverResources.GetString("Webweaver.ConfigurationClass.NoHostRetrieved.Retrieved.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return string.Empty;
		}

		/// <summary>
		/// Reads the profile XML into username, password, passwordKey, UseHTTPSConnection and the
		/// shared ServerAddress. ProfileRead is set to true only when this succeeds.
		/// </summary>
		public void GetUserProfile(string profileName)
		{
			ProfileRead = false;
			// An empty name returns at once, with ProfileRead false and nothing else changed.
			if (string.IsNullOrEmpty(profileName))
			{
				return;
			}
			XmlReader xmlReader = null;
			try
			{
				xmlFileStorePath = WebweaverConfigurationClass.ConfigFileStorePath + "profiles";
				// A command-line value that names an existing file is read directly as a path.
				// profile is then cut to its base name, so "C:\p\work.xml" becomes "work.xml" and
				// then "work".
				if (File.Exists(WebweaverConfigurationClass.startProfileFromCommandLine))
				{
					xmlReader = new XmlTextReader(profileName);
					if (profile.Contains(WebweaverResources.directorySeparator))
					{
						profile = profile.Substring(checked(profile.LastIndexOf(Path.DirectorySeparatorChar) + 1));
						profile = profile.Remove(profile.LastIndexOf("."));
					}
				}
				else if (string.IsNullOrEmpty(WebweaverConfigurationClass.startProfileFromCommandLine))
				{
					xmlReader = new XmlTextReader(xmlFileStorePath + WebweaverResources.directorySeparator + profileName + ".xml");
				}
				else
				{
					// A command-line value that is not an existing file is treated as a profile
					// name. If that profile file is missing, a message is shown and the method
					// returns with ProfileRead false.
					if (!File.Exists(xmlFileStorePath + WebweaverResources.directorySeparator + profileName + ".xml"))
					{
						MessageBox.Show(WebweaverResources.GetString("Configuration.ProfilesNotFound.Text"), WebweaverResources.GetString("Configuration.ProfilesNotFound.Text"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					xmlReader = new XmlTextReader(xmlFileStorePath + WebweaverResources.directorySeparator + profileName + ".xml");
				}
				// These defaults keep values from an earlier profile from carrying over. UseHTTPS
				// becomes false only when its text is "false" in any letter case.
				passwordKey = string.Empty;
				UseHTTPSConnection = true;
				// Elements are matched by name anywhere in the document, and a repeated element
				// overwrites the earlier value.
				while (xmlReader.Read())
				{
					if (xmlReader.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					if (xmlReader.LocalName == "ServerName")
					{
						UsePraefixWWWinServerAddress = false;
						WebweaverConfigurationClass.ServerAddress = xmlReader.ReadString();
						if (WebweaverConfigurationClass.ServerAddress.ToLower().StartsWith("www"))
						{
							UsePraefixWWWinServerAddress = true;
						}
					}
					if (xmlReader.LocalName == "UserName")
					{
						username = xmlReader.ReadString();
					}
					if (xmlReader.LocalName == "Password")
					{
						// The password is stored encrypted. A decryption failure throws and is
						// handled by the catch below.
						SymCryptography symCryptography = new SymCryptography("Rijndael");
						symCryptography.Key = "YOUR_PROFILE_ENCRYPTION_KEY";
						password = symCryptography.Decrypt(xmlReader.ReadString());
					}
					if (xmlReader.LocalName == "PasswordKey")
					{
						passwordKey = xmlReader.ReadString();
					}
					if (xmlReader.LocalName == "UseHTTPS")
					{
						UseHTTPSConnection = xmlReader.ReadString().ToLower() != "false";
					}
				}
				xmlReader.Close();
				// ServerAddress is shared and is not cleared here, so a value from webweaver.xml
				// stays when the profile has no ServerName. The remote lookup runs only when both
				// are empty. A found address is written back into the profile; an empty answer
				// shows a message and leaves ProfileRead false.
				if (string.IsNullOrEmpty(WebweaverConfigurationClass.ServerAddress))
				{
					WebServiceCaller webServiceCaller = new WebServiceCaller();
					WebweaverConfigurationClass.ServerAddress = webServiceCaller.GetRemoteInformationService("host", profileName);
					if (!string.IsNullOrEmpty(WebweaverConfigurationClass.ServerAddress))
					{
						WriteProfile(username, WebweaverConfigurationClass.ServerAddress, password);
					}
					else
					{
						MessageBox.Show(WebweaverResources.GetString("Webweaver.ConfigurationClass.RemoteInformationCannotRetrieved.Text"), WebweaverResources.GetString("Webweaver.ConfigurationClass.RemoteInformationCannotRetrieved.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				ProfileRead = true;
			}
			catch (Exception ex)
			{
				// If the profiles folder lists at least one file, the error is reported. Without a
				// command-line profile this also turns off AutoLogin. With a command-line profile
				// it ends the process with exit code 1. An empty folder gives no message.
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				if (xmlReader != null) xmlReader.Close();
				try
				{
					string[] files = Directory.GetFiles(xmlFileStorePath + WebweaverResources.directorySeparator);
					if (files.Length != 0 && !string.IsNullOrEmpty(profileName))
					{
						if (string.IsNullOrEmpty(WebweaverConfigurationClass.startProfileFromCommandLine))
						{
							MessageBox.Show(WebweaverResources.GetString("Configuration.ProfilesReadingError.Text"), WebweaverResources.GetString("Configuration.ProfilesReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							AutoLogin = false;
						}
						else
						{
							TrayIcon.Visible = false;
							MessageBox.Show(WebweaverResources.GetString("Configuration.ProfilesReadingError.Text"), WebweaverResources.GetString("Configuration.ProfilesReadingError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							Environment.Exit(1);
						}
					}
				}
				catch (Exception ex2)
				{
					// Reached when the profiles folder cannot be listed, for example because it
					// does not exist. The folder is created and auto login is turned off.
					Debug.WriteLine(ex2.Message + Environment.NewLine + ex2.StackTrace);
					if (!Directory.Exists(xmlFileStorePath))
					{
						Directory.CreateDirectory(xmlFileStorePath);
					}
					ProfileRead = false;
					AutoLogin = false;
				}
			}
		}

		/// <summary>
		/// Saves the profile through ServerAuthentification using the passwordKey from the last
		/// read. A failure shows a message and is not passed on to the caller.
		/// </summary>
		public void WriteProfile(string profileUsername, string servername, string profilePassword)
		{
			try
			{
				ServerAuthentification.WriteProfile(profileUsername, servername, profileUsername, profilePassword, passwordKey);
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				MessageBox.Show(WebweaverResources.GetString("NewProfileDialog.ProfileSaveFailure.Text"), WebweaverResources.GetString("NewProfileDialog.ProfileSaveFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Returns true when webweaver.xml was read and false when the fallback defaults were used.
		/// version.xml problems end the process instead.
		/// </summary>
		public bool GetWebweaverConfiguration()
		{
			XmlReader xmlReader2 = null;
			try
			{
				// Must run first, because osVersion decides the directory and several later
				// branches.
				WebweaverConfigurationClass.DetectOS();
				WebweaverConfigurationClass.IsPortable = IsPortableVersion();
				IsTempLoginVersion = IsTempLoginVersionCheck();
				// On Windows the directory is a fixed subfolder of the application data folder, or
				// the command-line path. Other systems use a fixed application-data subfolder. The
				// portable setting overrides both.
				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					if (string.IsNullOrEmpty(WebweaverConfigurationClass.configPathFromCommandLine))
					{
						xmlFileStorePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\RendaVio GmbH\\WebWeaver Desktop\\";
					}
					else
					{
						xmlFileStorePath = WebweaverConfigurationClass.configPathFromCommandLine;
					}
				}
				else
				{
					xmlFileStorePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/RendaVio/";
				}
				if (WebweaverConfigurationClass.IsPortable)
				{
					if (string.IsNullOrEmpty(portableConfigPath))
					{
						portableConfigPath = WebweaverConfigurationClass.applicationPath + WebweaverResources.directorySeparator + "PortableConfig" + WebweaverResources.directorySeparator;
					}
					xmlFileStorePath = portableConfigPath;
				}
				// Publishes the directory for GetUserProfile. customSkinPath uses ServerAddress as
				// it is before webweaver.xml is read below.
				WebweaverConfigurationClass.ConfigFileStorePath = xmlFileStorePath;
				WebweaverConfigurationClass.customSkinPath = xmlFileStorePath + "custom_skin" + WebweaverResources.directorySeparator + WebweaverConfigurationClass.ServerAddress + WebweaverResources.directorySeparator;
				// version.xml is required. If it is missing, unreadable or has no
				// WebWeaverDesktopVersion element, a message is shown and the process exits with
				// code 1.
				try
				{
					XmlReader xmlReader = new XmlTextReader(WebweaverConfigurationClass.applicationPath + WebweaverResources.directorySeparator + "version.xml");
					bool versionRead = false;
					while (xmlReader.Read())
					{
						if (xmlReader.NodeType == XmlNodeType.Element)
						{
							if (xmlReader.LocalName == "WebWeaverDesktopVersion")
							{
								WebweaverConfigurationClass.clientVersion = xmlReader.ReadString();
								string[] versionParts = WebweaverConfigurationClass.clientVersion.Split('.');
								ProgramVersion.programVersion = versionParts[0] + "." + versionParts[1] + "." + versionParts[2];
								ProgramVersion.updateVersion = Convert.ToInt32(versionParts[3]);
								if (ProgramVersion.updateVersion % 2 != 0)
								{
									BetaMode = true;
								}
								if (BetaMode && versionParts.Length > 4)
								{
									// TryParse sets betaVersion to 0 when the fifth part is not a
									// number.
									int.TryParse(versionParts[4], out ProgramVersion.betaVersion);
								}
								WebweaverConfigurationClass.WebweaverVersion = ProgramVersion.programVersion + "." + ProgramVersion.updateVersion;
								versionRead = true;
							}
							// On Windows, the registry value read further down replaces this
							// setting.
							if (xmlReader.LocalName == "ShowHint")
							{
								WebweaverConfigurationClass.showHint = xmlReader.ReadString().ToLower() == "true";
							}
						}
					}
					xmlReader.Close();
					if (!versionRead)
					{
						MessageBox.Show(WebweaverResources.GetString("Main.CannotReadVersionFile.Text"), WebweaverResources.GetString("Main.CannotReadVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Environment.Exit(1);
					}
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
					MessageBox.Show(WebweaverResources.GetString("Main.CannotReadVersionFile.Text"), WebweaverResources.GetString("Main.CannotReadVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					Environment.Exit(1);
				}
				// A missing or malformed webweaver.xml throws here and takes the fallback path in
				// the outer catch.
				xmlReader2 = new XmlTextReader(xmlFileStorePath + "webweaver.xml");
				while (xmlReader2.Read())
				{
					if (xmlReader2.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					if (xmlReader2.LocalName == "Language")
					{
						WebweaverResources.ProgramLanguage = xmlReader2.ReadString();
						continue;
					}
					if (xmlReader2.LocalName == "WebWeaverServer")
					{
						WebweaverConfigurationClass.ServerAddress = xmlReader2.ReadString();
						continue;
					}
					if (xmlReader2.LocalName == "AutoLogin")
					{
						AutoLogin = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "UserProfile")
					{
						// A command-line profile wins for profile. autoStartProfile keeps the
						// file's value, so the next save does not change the stored auto-start
						// profile.
						if (string.IsNullOrEmpty(WebweaverConfigurationClass.startProfileFromCommandLine))
						{
							profile = xmlReader2.ReadString();
							autoStartProfile = profile;
						}
						else
						{
							profile = WebweaverConfigurationClass.startProfileFromCommandLine;
							autoStartProfile = xmlReader2.ReadString();
						}
						continue;
					}
					if (xmlReader2.LocalName == "ShowApplicationInWindowsTaskbar")
					{
						WebweaverConfigurationClass.ShowApplicationInTaskbar = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "ShowApplicationInWindowsSystray")
					{
						WebweaverConfigurationClass.ShowApplicationInSystray = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "ShowPluginsInWindowsTaskbar")
					{
						showPluginsInTaskbar = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "ShowWindowsBalloonTipsMessages")
					{
						showBalloonTips = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "WindowsAutostart")
					{
						WebweaverConfigurationClass.IsWindowsAutoStart = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "SwitchOnWindowsConsoleLock")
					{
						WebweaverConfigurationClass.SwitchOnWindowsConsoleLock = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "ShowOnlyUnreadSystemMessages")
					{
						ShowOnlyUnreadSystemMessages = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "MainWindowOpacity")
					{
						// Opacity is brought into the range 0 to 1: 8 becomes 0.8, 80 becomes 0.8
						// and 0.5 is kept.
						WebweaverConfigurationClass.mainWindowOpacity = Convert.ToDouble(xmlReader2.ReadString());
						if (WebweaverConfigurationClass.mainWindowOpacity > 1.0)
						{
							if (WebweaverConfigurationClass.mainWindowOpacity < 10.0)
							{
								WebweaverConfigurationClass.mainWindowOpacity /= 10.0;
							}
							else
							{
								WebweaverConfigurationClass.mainWindowOpacity /= 100.0;
							}
						}
						continue;
					}
					if (xmlReader2.LocalName == "ActualWindowPostitionX")
					{
						mainWindowPosition.X = Convert.ToInt32(xmlReader2.ReadString());
						continue;
					}
					if (xmlReader2.LocalName == "ActualWindowPostitionY")
					{
						mainWindowPosition.Y = Convert.ToInt32(xmlReader2.ReadString());
						continue;
					}
					if (xmlReader2.LocalName == "UseInternetExplorerProxyServerSettings")
					{
						WebweaverConfigurationClass.UseInternetExplorerProxySettings = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "UseNoProxyServer")
					{
						WebweaverConfigurationClass.UseNoProxyServer = xmlReader2.ReadString().ToLower() == "true";
						continue;
					}
					if (xmlReader2.LocalName == "ProxyServerURL")
					{
						WebweaverConfigurationClass.proxyServerURL = xmlReader2.ReadString();
						continue;
					}
					if (xmlReader2.LocalName == "ProxyServerPort")
					{
						// A port that is not a number throws, which sends the whole read to the
						// fallback defaults. The same happens with the window position values.
						WebweaverConfigurationClass.proxyServerPort = int.Parse(xmlReader2.ReadString());
						continue;
					}
					if (xmlReader2.LocalName == "ProxyServerLogin")
					{
						WebweaverConfigurationClass.proxyServerLogin = xmlReader2.ReadString();
						continue;
					}
					if (xmlReader2.LocalName == "ProxyServerPassword")
					{
						// The stored value is encrypted. If decryption fails, only the proxy
						// password is cleared and reading goes on.
						WebweaverConfigurationClass.proxyServerPassword = xmlReader2.ReadString();
						try
						{
							SymCryptography symCryptography = new SymCryptography("Rijndael");
							symCryptography.Key = "YOUR_PROFILE_ENCRYPTION_KEY";
							WebweaverConfigurationClass.proxyServerPassword = symCryptography.Decrypt(WebweaverConfigurationClass.proxyServerPassword);
						}
						catch (Exception ex2)
						{
							Debug.WriteLine(ex2.Message + Environment.NewLine + ex2.StackTrace);
							WebweaverConfigurationClass.proxyServerPassword = string.Empty;
						}
					}
					else if (xmlReader2.LocalName == "UseWindowsAuthentificationForProxyServer")
					{
						// Convert.ToBoolean accepts only "true" or "false" in any letter case.
						// Other text throws and leads to the fallback.
						WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer = Convert.ToBoolean(xmlReader2.ReadString());
					}
					else if (xmlReader2.LocalName == "ForkLookupURL")
					{
						WebweaverConfigurationClass.ForkLookupURL = xmlReader2.ReadString();
					}
					else if (xmlReader2.LocalName == "HostLookupURL")
					{
						WebweaverConfigurationClass.HostLookupURL = xmlReader2.ReadString();
					}
				}
				xmlReader2.Close();
				SettingsSaved = true;
				HasReadConfigFile = true;
				// The culture defaults to de-DE. Any language name not listed in the switch keeps
				// that culture, and the UI culture is set to match.
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				switch (WebweaverResources.ProgramLanguage)
				{
				case "English":
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
					break;
				case "French":
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
					break;
				case "Italian":
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
					break;
				case "Spanish":
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
					break;
				case "Turkish":
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("tr-TR");
					break;
				}
				Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					WebweaverConfigurationClass.showHint = InstallDateRegistryKey.ReadKeyFromCurrentMaschineRegistry("ShowHint").ToLower() == "true";
				}
				// Runs after webweaver.xml, so the profile's ServerName can replace the
				// WebWeaverServer value.
				GetUserProfile(profile);
				if (WebweaverConfigurationClass.clientVersion == "0.0")
				{
					MessageBox.Show(WebweaverResources.GetString("Webweaver.ErrorReadinglocalVersionFile.Text"), WebweaverResources.GetString("Webweaver.ErrorReadinglocalVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return true;
			}
			catch (Exception ex3)
			{
				// Fallback defaults: shown in the taskbar, not in the systray, plugins in the
				// taskbar, no balloon tips and no auto login. The trial flag comes from storing
				// the current time as the install date.
				Debug.WriteLine(ex3.Message + Environment.NewLine + ex3.StackTrace);
				if (xmlReader2 != null) xmlReader2.Close();
				HasReadConfigFile = true;
				WebweaverConfigurationClass.ShowApplicationInTaskbar = true;
				WebweaverConfigurationClass.ShowApplicationInSystray = false;
				showPluginsInTaskbar = true;
				showBalloonTips = false;
				AutoLogin = false;
				if (WebweaverConfigurationClass.osVersion == "MacOS")
				{
					mainWindowPosition = new Point(25, 25);
				}
				installDate = DateTime.Now;
				IsTrialVersion = SaveInstallDate();
				// The language comes from the culture the thread had. The name is checked in the
				// order en, fr, it, es, tr, and the first substring match wins, so "en-US" gives
				// English with en-GB. A name matching none, such as "de-DE", keeps German.
				System.Globalization.CultureInfo currentUICulture = Thread.CurrentThread.CurrentCulture;
				WebweaverResources.ProgramLanguage = "German";
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				if (currentUICulture.Name.Contains("en"))
				{
					WebweaverResources.ProgramLanguage = "English";
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
				}
				else if (currentUICulture.Name.Contains("fr"))
				{
					WebweaverResources.ProgramLanguage = "French";
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
				}
				else if (currentUICulture.Name.Contains("it"))
				{
					WebweaverResources.ProgramLanguage = "Italian";
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
				}
				else if (currentUICulture.Name.Contains("es"))
				{
					WebweaverResources.ProgramLanguage = "Spanish";
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
				}
				else if (currentUICulture.Name.Contains("tr"))
				{
					WebweaverResources.ProgramLanguage = "Turkish";
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("tr-TR");
				}
				Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
				if (WebweaverConfigurationClass.clientVersion == "0.0")
				{
					MessageBox.Show(WebweaverResources.GetString("Webweaver.ErrorReadinglocalVersionFile.Text"), WebweaverResources.GetString("Webweaver.ErrorReadinglocalVersionFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				// A missing directory is created together with its profiles folder, and default
				// settings are written. A failure shows a message and exits with code 1.
				if (!Directory.Exists(xmlFileStorePath))
				{
					SettingsSaved = false;
					try
					{
						Directory.CreateDirectory(xmlFileStorePath);
						Directory.CreateDirectory(xmlFileStorePath + WebweaverResources.directorySeparator + "profiles");
						SaveWebWeaverConfiguration();
					}
					catch (Exception ex4)
					{
						Debug.WriteLine(ex4.Message + Environment.NewLine + ex4.StackTrace);
						MessageBox.Show(WebweaverResources.GetString("Configuration.CreatingConfigurationFileFailure.Text"), WebweaverResources.GetString("Configuration.CreatingConfigurationFileFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Environment.Exit(1);
					}
				}
				else
				{
					try
					{
						// An existing directory is set up the same way only when it is a drive
						// root, such as "D:\". In any other existing directory an unreadable
						// webweaver.xml is left as it is.
						if (Directory.GetDirectoryRoot(xmlFileStorePath) == xmlFileStorePath)
						{
							SettingsSaved = false;
							Directory.CreateDirectory(xmlFileStorePath + WebweaverResources.directorySeparator + "profiles");
							SaveWebWeaverConfiguration();
						}
					}
					catch (Exception ex5)
					{
						Debug.WriteLine(ex5.Message + Environment.NewLine + ex5.StackTrace);
						MessageBox.Show(WebweaverResources.GetString("Configuration.CreatingConfigurationFileFailure.Text"), WebweaverResources.GetString("Configuration.CreatingConfigurationFileFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Environment.Exit(1);
					}
				}
				// The fallback returns false even after new settings were written.
				return false;
			}
		}

		/// <summary>
		/// Returns true on systems other than Windows. Windows major version 5 uses a role check on
		/// the current identity. Later versions demand membership in "Administrators" and treat a
		/// SecurityException as "not an administrator"; other exceptions reach the caller.
		/// </summary>
		public bool IsAdministrator()
		{
			if (WebweaverConfigurationClass.osVersion == "Windows")
			{
				if (Environment.OSVersion.Version.Major == 5)
				{
					WindowsIdentity current = WindowsIdentity.GetCurrent();
					WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
					return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
				}
				try
				{
					AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
					PrincipalPermission principalPermission = new PrincipalPermission(null, "Administrators");
					principalPermission.Demand();
					return true;
				}
				catch (SecurityException ex)
				{
					Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Recomputes the directory the same way GetWebweaverConfiguration does, but in portable
		/// mode it always uses PortableConfig under the application path. It writes every setting
		/// and then updates autostart. Returns true in every case, because exceptions are only
		/// logged.
		/// </summary>
		public bool SaveWebWeaverConfiguration()
		{
			try
			{
				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					if (string.IsNullOrEmpty(WebweaverConfigurationClass.configPathFromCommandLine))
					{
						xmlFileStorePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\RendaVio GmbH\\WebWeaver Desktop\\";
					}
					else
					{
						xmlFileStorePath = WebweaverConfigurationClass.configPathFromCommandLine;
					}
				}
				else
				{
					xmlFileStorePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/RendaVio/";
				}
				if (WebweaverConfigurationClass.IsPortable)
				{
					xmlFileStorePath = WebweaverConfigurationClass.applicationPath + WebweaverResources.directorySeparator + "PortableConfig" + WebweaverResources.directorySeparator;
				}
				// The file is created or overwritten. With Formatting.None, the newline text
				// written between elements puts each setting on its own line inside the single
				// root element.
				XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlFileStorePath + "webweaver.xml", Encoding.UTF8);
				xmlTextWriter.Formatting = Formatting.None;
				xmlTextWriter.WriteStartElement("Webweaversettings");
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("Language");
				xmlTextWriter.WriteString(WebweaverResources.ProgramLanguage);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("WebWeaverServer");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.ServerAddress);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("AutoLogin");
				xmlTextWriter.WriteString(AutoLogin ? "true" : "false");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("UserProfile");
				xmlTextWriter.WriteString(autoStartProfile);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ShowApplicationInWindowsSystray");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.ShowApplicationInSystray ? "true" : "false");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ShowApplicationInWindowsTaskbar");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.ShowApplicationInTaskbar ? "true" : "false");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ShowPluginsInWindowsTaskbar");
				xmlTextWriter.WriteString(showPluginsInTaskbar ? "true" : "false");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ShowWindowsBalloonTipsMessages");
				xmlTextWriter.WriteString(showBalloonTips ? "true" : "false");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("WindowsAutostart");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.IsWindowsAutoStart ? "true" : "false");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("SwitchOnWindowsConsoleLock");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.SwitchOnWindowsConsoleLock ? "true" : "false");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ActualWindowPostitionX");
				xmlTextWriter.WriteString(mainWindowPosition.X.ToString());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ActualWindowPostitionY");
				xmlTextWriter.WriteString(mainWindowPosition.Y.ToString());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ShowOnlyUnreadSystemMessages");
				xmlTextWriter.WriteString(ShowOnlyUnreadSystemMessages.ToString().ToLower());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("MainWindowOpacity");
				// An out-of-range value is divided by 100 before it is written, and the field is
				// updated too, so 80 is saved and kept as 0.8.
				if (WebweaverConfigurationClass.mainWindowOpacity >= 0.0 && WebweaverConfigurationClass.mainWindowOpacity <= 1.0)
				{
					xmlTextWriter.WriteString(WebweaverConfigurationClass.mainWindowOpacity.ToString());
				}
				else
				{
					WebweaverConfigurationClass.mainWindowOpacity /= 100.0;
					xmlTextWriter.WriteString(WebweaverConfigurationClass.mainWindowOpacity.ToString());
				}
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("UseInternetExplorerProxyServerSettings");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.UseInternetExplorerProxySettings.ToString().ToLower());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("UseNoProxyServer");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.UseNoProxyServer.ToString().ToLower());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ProxyServerURL");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.proxyServerURL.ToString());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ProxyServerPort");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.proxyServerPort.ToString());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ProxyServerLogin");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.proxyServerLogin.ToString());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ProxyServerPassword");
				// Uses the same SymCryptography setup that GetWebweaverConfiguration decrypts
				// with, so the stored value can be read back.
				SymCryptography symCryptography = new SymCryptography("Rijndael");
				symCryptography.Key = "YOUR_PROFILE_ENCRYPTION_KEY";
				string value = symCryptography.Encrypt(WebweaverConfigurationClass.proxyServerPassword);
				xmlTextWriter.WriteString(value);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("UseWindowsAuthentificationForProxyServer");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer.ToString().ToLower());
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("ForkLookupURL");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.ForkLookupURL);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteStartElement("HostLookupURL");
				xmlTextWriter.WriteString(WebweaverConfigurationClass.HostLookupURL);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteString(Environment.NewLine);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				// Brings the autostart entry in line with the setting; removal happens only when
				// an entry currently exists.
				if (WebweaverConfigurationClass.IsWindowsAutoStart)
				{
					WindowsAutoStart.InstallAutostart("WebWeaver.exe", "WebWeaver Desktop");
				}
				else if (WindowsAutoStart.IsAutostart("WebWeaver Desktop"))
				{
					WindowsAutoStart.UnInstallAutostart("WebWeaver Desktop");
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
			}
			return true;
		}

		/// <summary>
		/// Resolves the full target path and makes it end with a separator, so a folder like
		/// "skin2" cannot pass the prefix test for "skin". Each entry's full destination must start
		/// with that path, ignoring case. Otherwise an IOException stops extraction and entries
		/// already written stay. Existing files are overwritten.
		/// </summary>
		private static void ExtractSkinArchive(string zipPath, string targetDirectory)
		{
			string basePath = Path.GetFullPath(targetDirectory);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			using (ZipFile zipFile = new ZipFile(zipPath))
			{
				foreach (ZipEntry entry in zipFile)
				{
					string destination = Path.GetFullPath(Path.Combine(basePath, entry.Name));
					if (!destination.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
					{
						throw new IOException("Archive entry lies outside the target directory: " + entry.Name);
					}
					if (entry.IsDirectory)
					{
						Directory.CreateDirectory(destination);
						continue;
					}
					// Entries that are neither a directory nor a file are skipped.
					if (!entry.IsFile)
					{
						continue;
					}
					// Parent folders are created, since a file entry can come before or without
					// its directory entry.
					string directory = Path.GetDirectoryName(destination);
					if (!string.IsNullOrEmpty(directory))
					{
						Directory.CreateDirectory(directory);
					}
					using (Stream input = zipFile.GetInputStream(entry))
					using (FileStream output = File.Create(destination))
					{
						input.CopyTo(output);
					}
				}
			}
		}

		/// <summary>
		/// Looks only at top-level files, with case-sensitive extension checks. With 5 .png and 2
		/// .ico files the skin is modern; 5 .png and 1 .gif is not; no .png is not. Errors return
		/// false.
		/// </summary>
		private bool IsModernSkin(string SkinPath)
		{
			try
			{
				string[] files = Directory.GetFiles(SkinPath);
				int pngCount = 0;
				int icoCount = 0;
				int gifCount = 0;
				foreach (string path in files)
				{
					if (Path.GetExtension(path) == ".png")
					{
						pngCount = checked(pngCount + 1);
					}
					else if (Path.GetExtension(path) == ".ico")
					{
						icoCount = checked(icoCount + 1);
					}
					else if (Path.GetExtension(path) == ".gif")
					{
						gifCount = checked(gifCount + 1);
					}
				}
				if (pngCount > 0)
				{
					return gifCount == 0;
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
			}
			return false;
		}

		/// <summary>
		/// The application counts as portable when a file named "portable" exists in its directory;
		/// the file's contents are not read.
		/// </summary>
		private bool IsPortableVersion()
		{
			if (File.Exists(WebweaverConfigurationClass.applicationPath + WebweaverResources.directorySeparator + "portable"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Temp-login mode is marked the same way, by a file named "temp_login" in the application
		/// directory.
		/// </summary>
		private bool IsTempLoginVersionCheck()
		{
			if (File.Exists(WebweaverConfigurationClass.applicationPath + WebweaverResources.directorySeparator + "temp_login"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only on Windows when the registry write reports success. The caller stores
		/// the result as IsTrialVersion.
		/// </summary>
		private bool SaveInstallDate()
		{
			if (WebweaverConfigurationClass.osVersion == "Windows" && InstallDateRegistryKey.AddInstallDateToRegistry(installDate))
			{
				return true;
			}
			return false;
		}
	}
}
