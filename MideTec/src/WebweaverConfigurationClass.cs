/*
 * Holds program-wide settings, almost all static: proxy options, profile and skin paths, server
 * address, update and lookup addresses, UI flags and the detected OS. UseLicenceManagement and
 * serverLicensesKeys are instance members, reached through the shared WebweaverConfiguration
 * object. LicenceCheckPremium uses that object to decide whether a login's mail domain holds a
 * Premium licence. DetectOS fills osVersion, and the ServerAddress setter derives customSkinPath
 * from ConfigFileStorePath, so that path should be set first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MideTec
{
	public class WebweaverConfigurationClass
	{
		public static bool DebugMode {
			get; set;
		}
		/// <summary>
		/// This instance property is read through WebweaverConfiguration; it starts false, so
		/// LicenceCheckPremium returns true until it is set.
		/// </summary>
		public bool UseLicenceManagement {
			get; set;
		}
		#region Public Static Fields

		public static bool guiMode = true;
		public static bool IsPortable {
			get; set;
		}
			public const string KeyForCrypting = "CRYPTING_KEY_PLACEHOLDER";
			public const string LinuxUpdateURL = "http://www.product.example";



			public const string PortableUpdateURL = "http://www.product.example";

			public const string RemoteInformationServerURL = "https://server.example";
			/// <summary>
			/// Host lookup services (SOAP get_responsible_host, and the same as HTTP GET + login);
			/// settings ForkLookupURL / HostLookupURL in webweaver.xml.
			/// </summary>
			public static string ForkLookupURL = "https://fork.lookup.example/service/soap.php";
			/// <summary>
			/// Ends with "login=", so a login is appended directly to form the lookup address.
			/// </summary>
			public static string HostLookupURL = "https://hostlookup.example/service/get_responsible_host.php?login=";
			public const string WebWeaverCompanyURL = "http://www.company.example";

			public static int numberOfMaxConnectionsTestsAfterSuspend = 3;

			public static bool FileUnavailable {
				get; set;
			}

		public static bool isRegistrated = true;
		public static bool showHint = true;
		public static bool showSplashscreen = true;
		/// <summary>
		/// Read fro profile, displays always ask dialogs for alowed synchronisation
		/// </summary>
		/// 
		public static bool AlwaysAskBeforeAutomaticUploadAfterChange {

			get {
				return alwaysAskBeforeAutomaticUploadAfterChange;

			}
			set {
				alwaysAskBeforeAutomaticUploadAfterChange = value;
			}

		}

		private static bool alwaysAskBeforeAutomaticUploadAfterChange = true;

		public static string appId = "w23d";
		public static string applicationPath = Application.StartupPath;
		public static int buttonSizeInSkin = 32;
		public static string clientVersion = string.Empty;
		public static string configFileStorePath = string.Empty;
		public static string configPathFromCommandLine = string.Empty;
		public static string customSkinPath = string.Empty;
		public static bool IsWindowsAutoStart {
			get; set;
		}


		/// <summary>
		/// ProxyDisabled and ProxyEnabled share one field, and ProxyEnabled is its read-only
		/// negation, so changes go through ProxyDisabled; it starts true, so ProxyEnabled starts
		/// false.
		/// </summary>
		public static bool ProxyDisabled {
			get {
				return proxyDisabled;
			}
			set {
				proxyDisabled = value;
			}
		}

		public static bool ProxyEnabled {
			get {
				return !proxyDisabled;
			}
		}

		public static bool ProxyEnableFallback {
			get {
				return proxyEnableFallback;
			}
			set {
				proxyEnableFallback = value;
			}
		}

		public static Dictionary<string, string> remoteHostCache = new Dictionary<string, string>();

		public static bool ScreenLocked {
			get; set;
		}

		public static bool ShowApplicationInSystray {
			get; set;
		}

		public static bool ShowApplicationInTaskbar {
			get; set;
		}

		public static bool SwitchOnWindowsConsoleLock {
			get; set;
		}

		public static bool UnreadMessagesAvaiable {
			get; set;
		}

		public static bool UseInternetExplorerProxySettings {
			get {
				return useInternetExplorerProxySettings;
			}
			set {
				useInternetExplorerProxySettings = value;
			}
		}

		public static bool useNewInternalSkin = true;

		/// <summary>
		/// The public field and this property read and write the same value; useNoProxyServer,
		/// useInternetExplorerProxySettings and useWindowsAuthentificationForProxyServer follow the
		/// same pattern.
		/// </summary>
		public static bool UseNewInternalSkin {
			get {
				return useNewInternalSkin;
			}
			set {
				useNewInternalSkin = value;
			}
		}

		public static bool useNoProxyServer = true;

		public static bool UseNoProxyServer {
			get {
				return useNoProxyServer;
			}
			set {
				useNoProxyServer = value;
			}
		}

		public static bool UseWindowsAuthentificationForProxyServer {
			get {
				return useWindowsAuthentificationForProxyServer;
			}
			set {
				useWindowsAuthentificationForProxyServer = value;
			}
		}

		public static int NumberOfKeepedOldVersions
		{
			get
			{
				return numberOfKeepedOldVersions;
			}
			set
			{
				numberOfKeepedOldVersions = value;

			}
		}

		public static int NumberOfWebWeaverInstances {
			get; set;
		}
		public static int proxyServerPort = 0;
		public static string proxyServerLogin = string.Empty;

		public static string proxyServerPassword = string.Empty;
		public static string proxyServerURL = string.Empty;

		public static int recieveMessageColor = -12550016;
		public static int sendMessageColor = -65536;

		/// <summary>
		/// The shared instance is created when the class loads; UseLicenceManagement and
		/// serverLicensesKeys are reached through it, and assigning a new object replaces both.
		/// </summary>
		public static WebweaverConfigurationClass WebweaverConfiguration {
			get {
				return webweaverConfiguration;
			}
			set {
				webweaverConfiguration = value;
			}
		}

		public static bool WebWeaverDesktopClosing {
			get; set;
		}

		#endregion Public Static Fields

		#region Public Properties

		/// <summary>
		/// Always ends the stored path with the platform separator: "/home/u/p" gives "/home/u/p/",
		/// a path already ending in one is unchanged, and an empty path gives just the separator.
		/// The public field configFileStorePath holds the raw value.
		/// </summary>
		public static string ConfigFileStorePath {
			get {
				// Steuerzeichen für das DirectorySeparatorChar
				string c = new string(Path.DirectorySeparatorChar, 1);

				// Pfad für Profile ist immer mit einem Backslash am Ende abzuschließen
				return configFileStorePath + (configFileStorePath.EndsWith(c) ? string.Empty : c);
			}
			set {
				configFileStorePath = value;
			}
		}

		public static string Nonce {
			get {
				return nonce;
			}
			set {
				nonce = value;
			}
		}

		public static string Proxy {
			get {
				return proxy;
			}
			set {
				proxy = value;
			}
		}

		public static string ServerAddress {
			get {

				return serverAddress;
			}
			// Recomputes customSkinPath from ConfigFileStorePath. With profile "/p", separator "/"
			// and value "srv", it becomes "/p/custom_skin/srv/".
			set {
				// aktualisieren von customSkinPath
				customSkinPath = ConfigFileStorePath + "custom_skin" + WebweaverResources.directorySeparator + value + Path.DirectorySeparatorChar;
				serverAddress = value;

			}
		}

		/// <summary>
		/// Starts empty, so with licence management on, LicenceCheckPremium returns false until
		/// entries are added.
		/// </summary>
		public List<LicenseKeyEntry> serverLicensesKeys = new List<LicenseKeyEntry>();

		public static string WebweaverVersion {
			get {
				return webweaverVersion;
			}
			set {
				webweaverVersion = value;

			}
		}
		#region Startup Parameter
		/// <summary>
		/// Profile, which Webweaver starts with
		/// </summary>
		/// 
		public static string startProfileFromCommandLine = string.Empty;
		#endregion Startup Parameter
		#endregion Public Properties

		#region Private Static Fields

		private static bool proxyDisabled = true;

		private static bool proxyEnableFallback = true;
		private static int numberOfKeepedOldVersions = -1;

		private static string nonce = string.Empty;

		private static string proxy = string.Empty;
		private static string serverAddress = string.Empty;

		public static bool useInternetExplorerProxySettings = true;

		public static bool useWindowsAuthentificationForProxyServer = true;

		/// <summary>
		/// Built once when the class loads, from ProgramVersion's values at that moment: "" and 0
		/// give ".0". Later changes to ProgramVersion show up here only through the setter.
		/// </summary>
		private static string webweaverVersion = ProgramVersion.programVersion + "." + ProgramVersion.updateVersion;

		public static double mainWindowOpacity = 1.0;

		public static string neededMonoVersion = "2.4";

		#endregion Private Static Fields

		#region Public Methods

		public static void DetectOS()
		{
			osVersion = "Windows";

			if (WebweaverResources.directorySeparator == "/")
			{
				osVersion = "UNIX";
				string tmpOS = Environment.OSVersion.ToString();
				if (tmpOS.Contains(" 8.")) osVersion = "MacOS";
				if (tmpOS.Contains(" 9.")) osVersion = "MacOS";
				if (tmpOS.Contains(" 10.")) osVersion = "MacOS";
			}
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Check current mono version, if returns true, actual mono-version is to old.
		/// </summary>
		/// <returns></returns>
		public static bool CheckMonoVersion()
		{
			// String wird so zurückgegeben: "Mono 2.4.3 (Debian 2.4.3.2-2~bpo50+92-squeeze) (64-bit)"
			string actualMonoVersion = MonoVersion.GetMonoVersion();

			//prüfen ob die ermittelte Version höher oder gleich der benötigten Version ist
			string[] actualMonoVersionParts = actualMonoVersion.Split(new char[] { '.' });
			// Compares the major numbers, then the minor ones only when the majors are equal. With
			// "2.4" needed, "2.10.8 (...)" gives false, because 10 is not below 4, and "2.2.1"
			// gives true. The input must start with dot-separated numbers, since an empty string
			// makes Convert.ToInt32 throw.
			string[] neededMonoVersionParts = WebweaverConfigurationClass.neededMonoVersion.Split(new char[] { '.' });

			
			if (Convert.ToInt32(actualMonoVersionParts[0]) < Convert.ToInt32(neededMonoVersionParts[0])) return true; // eine Versionsnummer muß höher sein
			if (Convert.ToInt32(actualMonoVersionParts[0]) > Convert.ToInt32(neededMonoVersionParts[0])) return false;
			if (Convert.ToInt32(actualMonoVersionParts[1]) < Convert.ToInt32(neededMonoVersionParts[1])) return true;
			return false;
		}

		/// <summary>
		/// Check if the mail domain of the login holds a premium license.
		/// </summary>
		/// <returns></returns>
		public static bool LicenceCheckPremium(string login)
		{
			if (!WebweaverConfiguration.UseLicenceManagement) return true;

			string domainName = login.Substring(login.IndexOf("@") + 1);
			string maindomain = string.Empty;
			string countryDomain = login.Substring(login.LastIndexOf(".") + 1);
			bool matched = false;

			if (domainName.Split(new char[] { '.' }).Length == 2)
			{
				maindomain = domainName;
			}
			else
			{
				if (!domainName.Contains("."))
				{
					maindomain = domainName;
				}
				else
				{
					string[] parts = domainName.Split(new char[] { '.' });
					maindomain = parts[parts.Length - 2] + "." + parts[parts.Length - 1];
				}
			}

			foreach (LicenseKeyEntry licenseKeyEntry in WebweaverConfiguration.serverLicensesKeys)
			{
				// Check Premium License
				if (licenseKeyEntry.LicenseKeyFor == "WebWeaver Desktop Premium")
				{
					if (licenseKeyEntry.Login.Contains(maindomain))
					{
						matched = true;
					}
					// An entry login with no dot, such as "x@de", matches any login whose text
					// after the last dot is "de".
					if (licenseKeyEntry.Login.IndexOf(".") == -1)
					{
						if (countryDomain == licenseKeyEntry.Login.Substring(licenseKeyEntry.Login.IndexOf("@") + 1))
						{
							matched = true;
						}
					}
				}
			}
			// The loop does not stop early; true means that at least one Premium entry matched.
			return matched;
		}


		public static int userRoleId = -1;


		#endregion Private Methods

		#region Private Fields

		/// <summary>
		/// Stays empty until DetectOS runs; until then SaveInstallDate refuses to write and
		/// GetMonoVersion goes on to probe for Mono.
		/// </summary>
		public static string osVersion = string.Empty;


		private static WebweaverConfigurationClass webweaverConfiguration = new WebweaverConfigurationClass();

		#endregion Private Fields
	}
}
