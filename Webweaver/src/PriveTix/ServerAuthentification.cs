/*
 * Signs the desktop client in to and out of the SOAP web service, switches the session locale,
 * reloads institution memberships, fetches a nonce and writes profile files. Each method here
 * builds a jagged array of request blocks, hands it to WebServiceCaller and reads the reply
 * through HandleWebWeaverWebServiceResponse. In the blocks built by hand, each block is a list of
 * name/value pairs that starts with a "method" pair. A successful reply carries a new session_id,
 * which is stored in ConfigurationClass.WebweaverConfiguration.sessionId so the next request
 * continues that session. Logout, SetLocale, ReloadMemberships and GetNonce send that id and so
 * depend on an earlier successful Login. Login fills the shared configuration with user data,
 * licenses, memberships and skin settings, and takes the profile file lock that a successful
 * Logout releases.
 */
using System;
using System.Xml.Serialization;
using System.Web;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using MideTec;
using Webweaver;

namespace PriveTix
{
	/// <summary>
	/// Anmeldung am Server (login, logout, reload, locale) und Profildateien; eine Instanz steht in
	/// ConfigurationClass.SingleServerAuthentification.
	/// </summary>
	public class ServerAuthentification
	{
		/// <summary>
		/// Becomes true only at the end of a Login that passed every step, and false after a failed
		/// Login or a successful Logout. Logout contacts the server only while this is true.
		/// </summary>
		public bool IsInSystem;
        /// <summary>
        /// Copied from the configuration at the start of each Login. It picks the URL scheme and
        /// decides whether an exception may trigger the single fallback to http.
        /// </summary>
        private bool UseHTTPS;
        /// <summary>
        /// Set once an https attempt throws. This field is private and nothing in the class resets
        /// it, so every later Login on this instance uses http and the fallback in the catch block
        /// runs at most once.
        /// </summary>
        private bool HTTPSConnectionFailure;

        /// <summary>
        /// Mirrors ConfigurationClass.WebweaverConfiguration.sessionId after Login, SetLocale or
        /// ReloadMemberships succeed. GetNonce updates only the configuration copy, so the two
        /// values can differ afterwards.
        /// </summary>
        public string SessionId = "1234567";
		
		public ServerAuthentification()
		{
			
		}

        /// <summary>
        /// Sends one request with four blocks: set_options with serialized output and the locale,
        /// login with the user name and the hashed password, set_focus on licenses, and
        /// get_licenses_for a fixed license name. On a true result it fills the configuration and
        /// locks the profile. Other results are reported or retried. An exception may restart Login
        /// over http.
        /// </summary>
        public void Login()
        {
            // Maps ProgramLanguage to a locale code. Any language that is not listed falls back to
            // "de". SetLocale repeats this mapping, so a new language must be added in both
            // places.
            String sBrowserLang = "de";
            if (WebweaverResources.ProgramLanguage.Equals("German"))
            {
                sBrowserLang = "de";
            }
            if (WebweaverResources.ProgramLanguage.Equals("English"))
            {
                sBrowserLang = "en";
            }
            if (WebweaverResources.ProgramLanguage.Equals("French"))
            {
                sBrowserLang = "fr";
            }
            if (WebweaverResources.ProgramLanguage.Equals("Italian"))
            {
                sBrowserLang = "it";
            }
            if (WebweaverResources.ProgramLanguage.Equals("Spanish"))
            {
                sBrowserLang = "es";
            }
            if (WebweaverResources.ProgramLanguage.Equals("Turkish"))
            {
                sBrowserLang = "tr";
            }

            try
            {
                // Read again on every call, so a settings change takes effect at the next Login.
                UseHTTPS = ConfigurationClass.WebweaverConfiguration.UseHTTPSConnection;

                if (UseHTTPS.Equals(true))
                {
                    WebServiceCaller.WebServiceURL = "https://" + WebweaverConfigurationClass.ServerAddress + "/soap.php";
                }
                else
                {
                    WebServiceCaller.WebServiceURL = "http://" + WebweaverConfigurationClass.ServerAddress + "/soap.php";
                }
                if (HTTPSConnectionFailure.Equals(true))
                {
                    WebServiceCaller.WebServiceURL = "http://" + WebweaverConfigurationClass.ServerAddress + "/soap.php";
                }

                // The array sizes must match the pairs filled in below. The login block has three
                // slots, and its third slot ("crypt") is always filled before the request is sent,
                // because cancelling the dialog returns before that point.
                String[][][] wsObject = new String[4][][];

                wsObject[0] = new String[3][];
                wsObject[1] = new String[3][];
                wsObject[2] = new String[2][];
                wsObject[3] = new String[3][];

                wsObject[0][0] = new String[2];
                wsObject[0][0][0] = "method";
                wsObject[0][0][1] = "set_options";
                wsObject[0][1] = new String[2];
                wsObject[0][1][0] = "output";
                wsObject[0][1][1] = "serialized";
                wsObject[0][2] = new String[2];
                wsObject[0][2][0] = "locale";
                wsObject[0][2][1] = sBrowserLang;


                wsObject[1][0] = new String[2];
                wsObject[1][0][0] = "method";
                wsObject[1][0][1] = "login";
                wsObject[1][1] = new String[2];
                wsObject[1][1][0] = "login";
                wsObject[1][1][1] = ConfigurationClass.WebweaverConfiguration.username;

                // With no stored password, a dialog asks for one. If it is cancelled, Login ends
                // without any request and leaves IsInSystem unchanged.
                if (!ConfigurationClass.WebweaverConfiguration.password.Equals(""))
                {
                    wsObject[1][2] = new String[2];
                    wsObject[1][2][0] = "crypt";
                    // The server receives only the value of Hash.Md5Hash for the password, never
                    // the password text itself.
                    wsObject[1][2][1] = Hash.Md5Hash(ConfigurationClass.WebweaverConfiguration.password);
                }
                else
                {
                    EnterPaswordDialogForm EnterPasswordDialog = new EnterPaswordDialogForm();
                    // The dialog is disposed and the splash screen refreshed on both branches,
                    // before any request goes out.
                    if (EnterPasswordDialog.ShowDialog().Equals(DialogResult.OK))
                    {
                        // kept until the logout: the new login over http after a failed https asks no second time
                        ConfigurationClass.WebweaverConfiguration.password = EnterPasswordDialog.PasswordTextBox.Text;
                        wsObject[1][2] = new String[2];
                        wsObject[1][2][0] = "crypt";
                        wsObject[1][2][1] = Hash.Md5Hash(EnterPasswordDialog.PasswordTextBox.Text);
                        EnterPasswordDialog.Dispose();
                        ConfigurationClass.SplashScreenRefresh();
                    }
                    else
                    {
                        EnterPasswordDialog.Dispose();
                        ConfigurationClass.SplashScreenRefresh();
                        return;
                    }
                    
                }

                // Selects the licenses object that the following get_licenses_for block addresses.
                wsObject[2][0] = new String[2];
                wsObject[2][0][0] = "method";
                wsObject[2][0][1] = "set_focus";
                wsObject[2][1] = new String[2];
                wsObject[2][1][0] = "object";
                wsObject[2][1][1] = "licenses";


                wsObject[3][0] = new String[2];
                wsObject[3][0][0] = "method";
                wsObject[3][0][1] = "get_licenses_for";
                wsObject[3][1] = new String[2];
                wsObject[3][1][0] = "name";
                wsObject[3][1][1] = "WebWeaver Desktop Administration";
                wsObject[3][2] = new String[2];
                wsObject[3][2][0] = "recursive";
                // "recursive" is sent as the text "1", like every value in these string-only
                // blocks.
                wsObject[3][2][1] = "1";

                // A new caller is created for each request; the only state carried between
                // requests is the session id kept in the configuration.
                WebServiceCaller myWebServiceCaller = new WebServiceCaller();
                //Result output is a serialized Hash
                HandleWebWeaverWebServiceResponse myWebServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));


                // Success is a boxed boolean true. Failure results are strings such as "RETRY",
                // "RESUME", "ERROR" or "FATAL", and those are handled in the else branch.
                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {


                    //Web-Server Session_ID's holen

                    SessionId = (String)myWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    ConfigurationClass.WebweaverConfiguration.sessionId = this.SessionId;
                    // The user table supplies name_hr, base_rights and type. The type becomes
                    // userRoleId, which later decides whether license warnings are shown.
                    Hashtable myUserHash = (Hashtable)myWebServiceResponse.GetParameterValueFromHashTable("user");
                    ConfigurationClass.WebweaverConfiguration.userNameInReality = (String)myUserHash["name_hr"];
                    ConfigurationClass.WebweaverConfiguration.userBaseRights = new StringCollection();
                    // base_rights must be an ArrayList, because ToStringList casts it. Any other
                    // value throws, and the outer catch then shows a connection error.
                    ConfigurationClass.WebweaverConfiguration.userBaseRights.AddRange(ToStringList(myUserHash["base_rights"]).ToArray());
                    WebweaverConfigurationClass.userRoleId = Convert.ToInt32(myUserHash["type"].ToString());


                    ConfigurationClass.WebweaverConfiguration.serverVersion = (String)myWebServiceResponse.GetParameterValueFromHashTable("client_version");
                    ConfigurationClass.WebweaverConfiguration.updateLocation = (String)myWebServiceResponse.GetParameterValueFromHashTable("client_url");
                    // minimalVersion is set to the same client_version value as serverVersion.
                    ConfigurationClass.WebweaverConfiguration.minimalVersion = ConfigurationClass.WebweaverConfiguration.serverVersion;

                    //Delete old skinning files
                    try
                    {
                        // The skin folder ConfigFileStorePath/custom_skin/<ServerAddress> is
                        // cleared only when NumberOfWebWeaverInstances is 0. Any exception, for
                        // example from a folder that does not exist, is swallowed so that Login
                        // continues.
                        if (WebweaverConfigurationClass.NumberOfWebWeaverInstances.Equals(0))
                        {
                            String[] Files = Directory.GetFiles(WebweaverConfigurationClass.ConfigFileStorePath + "custom_skin" + Path.DirectorySeparatorChar + WebweaverConfigurationClass.ServerAddress);
                            for (int i = 0; i <= Files.Length - 1; i++)
                            {
                                File.Delete(Files[i]);
                            }

                            // The recursive delete also removes subfolders, which the loop above
                            // does not touch because GetFiles lists only top-level files.
                            Directory.Delete(WebweaverConfigurationClass.ConfigFileStorePath + "custom_skin" + Path.DirectorySeparatorChar + WebweaverConfigurationClass.ServerAddress, true);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    //Save CustomSkinningURL
                    try
                    {
                        // A non-empty custom_skinning_url triggers DownloadCustomSkin, and an
                        // empty one selects the internal skin. Any exception from the lookup, the
                        // cast or the download also falls back to the internal skin.
                        ConfigurationClass.WebweaverConfiguration.customSkinningURL = (String)myWebServiceResponse.GetParameterValueFromHashTable("custom_skinning_url");
                        if (!ConfigurationClass.WebweaverConfiguration.customSkinningURL.Equals(""))
                        {
                            //Download Skin
                            ConfigurationClass.WebweaverConfiguration.DownloadCustomSkin(ConfigurationClass.WebweaverConfiguration.customSkinningURL);
                        }
                        else
                        {
                            WebweaverConfigurationClass.UseNewInternalSkin = true;
                            ConfigurationClass.WebweaverConfiguration.UseExtraMovingForm = true;
                            ConfigurationClass.WebweaverConfiguration.CustomIconUsed = false;
                        }
                    }
                    catch (Exception)
                    {
                        WebweaverConfigurationClass.UseNewInternalSkin = true;
                        ConfigurationClass.WebweaverConfiguration.UseExtraMovingForm = true;
                        ConfigurationClass.WebweaverConfiguration.CustomIconUsed = false;

                        // On that fallback, the files in the nested custom_skin/<server>/<server>
                        // folder are deleted as well, with errors ignored.
                        if (Directory.Exists(WebweaverConfigurationClass.ConfigFileStorePath + "custom_skin" + Path.DirectorySeparatorChar + WebweaverConfigurationClass.ServerAddress + Path.DirectorySeparatorChar + WebweaverConfigurationClass.ServerAddress))
                        {
                            try
                            {
                                //Alte Icons löschen
                                String[] Files = Directory.GetFiles(WebweaverConfigurationClass.ConfigFileStorePath + "custom_skin" + Path.DirectorySeparatorChar + WebweaverConfigurationClass.ServerAddress + Path.DirectorySeparatorChar + WebweaverConfigurationClass.ServerAddress);
                                for (int i = 0; i <= Files.Length - 1; i++)
                                {
                                    File.Delete(Files[i]);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    try
                    {
                        // enabled_desktop_modules is a comma-separated text. "a,b" gives ["a","b"]
                        // and "a, b" gives ["a"," b"], since nothing is trimmed. An empty text
                        // gives one empty entry. On any exception the list is left empty.
                        ConfigurationClass.WebweaverConfiguration.enabledModulesPerPlattformList = new List<string>();

                        String EnabledModulesString = (String)myWebServiceResponse.GetParameterValueFromHashTable("enabled_desktop_modules");
                        String[] SplitByCommaArray = EnabledModulesString.Split(',');
                        for (int i = 0; i <= SplitByCommaArray.Length - 1; i++)
                        {

                            ConfigurationClass.WebweaverConfiguration.enabledModulesPerPlattformList.Add(SplitByCommaArray[i]);

                        }
                    }
                    catch (Exception)
                    {
                        ConfigurationClass.WebweaverConfiguration.enabledModulesPerPlattformList =  new List<string>();
                    }




                    // member and licenses must be ArrayLists. The membership array is sized here
                    // but filled only after license handling.
                    ArrayList MemberEntries = (ArrayList)myWebServiceResponse.GetParameterValueFromHashTable("member");
                    ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList = new MemberOfInstitutionEntry[MemberEntries.Count];

                    ArrayList Entries = (ArrayList)myWebServiceResponse.GetParameterValueFromHashTable("licenses");


                    // Both configuration objects receive the same list instance, so the keys added
                    // below are visible through either one.
                    ConfigurationClass.WebweaverConfiguration.serverLicensesKeys = new List<LicenseKeyEntry>();
                    WebweaverConfigurationClass.WebweaverConfiguration.serverLicensesKeys = ConfigurationClass.WebweaverConfiguration.serverLicensesKeys;
                    // Each license entry supplies name and key plus the user's login, name_hr and
                    // type. Only entries for which LicenseKey.LicenseKeyValid returns true are
                    // kept.
                    for (int i = 0; i <= Entries.Count - 1; i++)
                    {
                        Hashtable Entry = (Hashtable)Entries[i];

                        Hashtable LicenseUser = (Hashtable)Entry["user"];

                        LicenseKeyEntry MyLicenseKeyEntry = new LicenseKeyEntry();
                        MyLicenseKeyEntry.LicenseKeyFor = Entry["name"].ToString();
                        MyLicenseKeyEntry.Key = Entry["key"].ToString();
                        MyLicenseKeyEntry.Login = LicenseUser["login"].ToString();
                        MyLicenseKeyEntry.Name = LicenseUser["name_hr"].ToString();
                        MyLicenseKeyEntry.RoleNumber = Convert.ToInt32(LicenseUser["type"]);

                        if (LicenseKey.LicenseKeyValid(MyLicenseKeyEntry.Key, MyLicenseKeyEntry.Login, MyLicenseKeyEntry.LicenseKeyFor))
                        {
                            ConfigurationClass.WebweaverConfiguration.serverLicensesKeys.Add(MyLicenseKeyEntry);
                        }
                    }

                    // Reduces the valid keys to one per login in NewList, keeping the one that
                    // lasts longest. "unlimited" beats any month-year value. A later year wins,
                    // and within the same year a later month wins. An equal month-year keeps the
                    // entry found first.
                    ArrayList NewList = new ArrayList();
                    ArrayList DualEntrys = new ArrayList();
                    for (int k = 0; k <= ConfigurationClass.WebweaverConfiguration.serverLicensesKeys.Count - 1; k++)
                    {

                        LicenseKeyEntry ListEntry = (LicenseKeyEntry)ConfigurationClass.WebweaverConfiguration.serverLicensesKeys[k];

                        LicenseKeyEntry AddListEntry = null;
                        bool LoginFound = false;
                        // A replaced entry is appended at the end, so this loop reaches it again
                        // and compares it with itself, which changes nothing.
                        for (int j = 0; j <= NewList.Count - 1; j++)
                        {
                            AddListEntry = (LicenseKeyEntry)NewList[j];
                            if (AddListEntry.Login.Equals(ListEntry.Login))
                            {
                                LoginFound = true;

                                String ListValitationTime = LicenseKey.GetValitationTime(AddListEntry.Key, AddListEntry.Login, AddListEntry.LicenseKeyFor);
                                String SearchedValitationTime = LicenseKey.GetValitationTime(ListEntry.Key, ListEntry.Login, ListEntry.LicenseKeyFor);


                                // If the kept entry is already unlimited, no other entry for that
                                // login can replace it.
                                if (!ListValitationTime.Equals("unlimited"))
                                {
                                    if (SearchedValitationTime.Equals("unlimited"))
                                    {
                                        NewList.Remove(AddListEntry);
                                        NewList.Add(ListEntry);
                                    }
                                    else
                                    {
                                        // Validity text other than "unlimited" is "month-year" and
                                        // is split at the first "-". For example, "5-Y" replaces a
                                        // kept "3-Y" because the years match and 5 > 3.
                                        int SearchedValitationTillYear = Convert.ToInt32(SearchedValitationTime.Substring(SearchedValitationTime.IndexOf("-") + 1));
                                        int SearchedValitationTillMonth = Convert.ToInt32(SearchedValitationTime.Substring(0, SearchedValitationTime.IndexOf("-")));

                                        int ListValitationTillYear = Convert.ToInt32(ListValitationTime.Substring(ListValitationTime.IndexOf("-") + 1));
                                        int ListValitationTillMonth = Convert.ToInt32(ListValitationTime.Substring(0, ListValitationTime.IndexOf("-")));

                                        if (SearchedValitationTillYear > ListValitationTillYear)
                                        {
                                            NewList.Remove(AddListEntry);
                                            NewList.Add(ListEntry);
                                        }
                                        else
                                        {
                                            if (SearchedValitationTillYear == ListValitationTillYear && SearchedValitationTillMonth > ListValitationTillMonth)
                                            {
                                                NewList.Remove(AddListEntry);
                                                NewList.Add(ListEntry);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (!LoginFound)
                        {
                            NewList.Add(ListEntry);
                        }
                    }



                    //manage licence messages

                    for (int i = 0; i <= NewList.Count - 1; i++)
                    {
                        //Check if Valid till is in 14 Days
                        LicenseKeyEntry ReceivedLicense = (LicenseKeyEntry)NewList[i];

                        // A warning is due when the license end is 30 days or fewer away. The end
                        // is taken as day 1 of the month after the validity month: "4-Y" gives 1
                        // May of Y, and "12-Y" gives 1 January of Y+1. A license that has already
                        // ended gives a negative day count and still warns.
                        String ValitationTime = LicenseKey.GetValitationTime(ReceivedLicense.Key, ReceivedLicense.Login, ReceivedLicense.LicenseKeyFor);
                        if (!ValitationTime.Equals("unlimited"))
                        {
                            string[] TimeValitationData = ValitationTime.Split('-');
                            //TimeValitationData[0] -> MONTH, TimeValitationData[1] -> YEAR
                            int ValitationMonth = Convert.ToInt32(TimeValitationData[0]);
                            int ValitationYear = Convert.ToInt32(TimeValitationData[1]);

                            // The warning day is always the first of the month; only the month and
                            // the year change.
                            int DayOfLicenseToWarning = 1;

                            if (ValitationMonth.Equals(12))
                            {
                                DayOfLicenseToWarning = 1;
                                ValitationMonth = 1;
                                ValitationYear += 1;
                            }
                            else
                            {
                                ValitationMonth += 1;
                            }



                            DateTime LicenceToWarning = new DateTime(ValitationYear, ValitationMonth, DayOfLicenseToWarning);

                            TimeSpan LicenseWillEndIn = LicenceToWarning.Subtract(DateTime.Now);

                            if (LicenseWillEndIn.Days <= 30)
                            {
                                //License will End in 30 days
                                String LicenceWillEndText = WebweaverResources.GetString("Webweaver.ServerAuthentificationClass.LicenseWillEndSoon.Text");
                                // The template placeholders are filled as %1 with the license
                                // holder's name, %2 with the login and %3 with the whole days
                                // left.
                                LicenceWillEndText = LicenceWillEndText.Replace("%1", ReceivedLicense.Name);
                                LicenceWillEndText = LicenceWillEndText.Replace("%2", ReceivedLicense.Login);
                                LicenceWillEndText = LicenceWillEndText.Replace("%3", LicenseWillEndIn.Days.ToString());
                                // Only users whose role id is 0 or 15 see the warning. The splash
                                // screen is hidden first so the message box is not covered, and a
                                // failure to hide it is ignored.
                                if (WebweaverConfigurationClass.userRoleId.Equals(0) || WebweaverConfigurationClass.userRoleId.Equals(15))
                                {
                                    try
                                    {
                                        ConfigurationClass.SplashScreenHide();
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    MessageBox.Show(LicenceWillEndText, WebweaverResources.GetString("Webweaver.ServerAuthentificationClass.LicenseWillEndSoon.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }

                        }
                    }






                    // This mapping from a member table is repeated in ReloadMemberships; keep the
                    // two in step.
                    for (int i = 0; i <= MemberEntries.Count - 1; i++)
                    {
                        Hashtable Entry = (Hashtable)MemberEntries[i];

                        ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i] = new MemberOfInstitutionEntry();
                        ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].Login = Entry["login"].ToString();
                        ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].FullName = Entry["name_hr"].ToString();
                        ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].Type = Convert.ToInt32(Entry["type"]);
                        ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].MemberRights = ToStringList(Entry["member_rights"]);
                        ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].BaseRights = ToStringList(Entry["base_rights"]);
                    }

                    try
                    {
                        // The translation URL is optional; any failure to read it is ignored.
                        WebweaverResources.UrlForCustomTranslationFile = (String)myWebServiceResponse.GetParameterValueFromHashTable("custom_translations_url");
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // In the portable edition, a custom_options text containing the flag
                        // checked here shows a warning, calls Logout and returns. That return
                        // comes before HTTPSConnectionEstablished, the profile lock and IsInSystem
                        // are set. A missing custom_options value is ignored by the catch.
                        String strCustomOptions = (String)myWebServiceResponse.GetParameterValueFromHashTable("custom_options");
                        if(WebweaverConfigurationClass.IsPortable)
                        {
                            if(strCustomOptions.Contains("w23d_pe_disabled"))
                            {
                                MessageBox.Show(WebweaverResources.GetString("Webweaver.ServerAuthentificationClass.PlattformIsNotAllowedForPortableEdition.Text"), WebweaverResources.GetString("Webweaver.ServerAuthentificationClass.PlattformIsNotAllowedForPortableEdition.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.Logout();
                                return;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // HTTPSConnectionEstablished is set true only when https was configured and
                    // has not failed, and false when http was configured.
                    if (UseHTTPS.Equals(true))
                    {
                        if (HTTPSConnectionFailure.Equals(false))
                        {
                            ConfigurationClass.WebweaverConfiguration.HTTPSConnectionEstablished = true;
                        }
                    }
                    else
                    {
                        ConfigurationClass.WebweaverConfiguration.HTTPSConnectionEstablished = false;
                    }


                    // Locks the profile file for this user name; a successful Logout unlocks it.
                    ConfigurationClass.WebweaverConfiguration.ProfileFileLock.LockProfileFile(ConfigurationClass.WebweaverConfiguration.username);

                    IsInSystem = true;
                }
                else
                {
                    IsInSystem = false;

                    // On RETRY, Login runs again (which may show the password dialog again) and
                    // then the remaining checks of this reply run without matching. On RESUME it
                    // returns silently. ERROR and FATAL show the server's error text via
                    // WebweaverErrorMessages.
                    if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        Login();
                    }
                    if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        return;
                    }
                    if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {

                        String Error = (String)myWebServiceResponse.GetParameterValueFromHashTable("error");
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(Error), WebweaverResources.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        String Error = (String)myWebServiceResponse.GetParameterValueFromHashTable("error");
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(Error), WebweaverResources.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }


                }
            }

            catch (Exception excep)
            {
                // On the first https exception whose text does not contain the server address,
                // Login marks the failure, warns, and calls itself once over http. A second
                // failure skips this branch because HTTPSConnectionFailure is now true.
                if (UseHTTPS.Equals(true) && HTTPSConnectionFailure.Equals(false) && !excep.ToString().Contains(WebweaverConfigurationClass.ServerAddress)) 
                {
                    HTTPSConnectionFailure = true;
                    String ConnectionFailure = WebweaverResources.GetString("Desktop.ConnectionViaHTTPSUnaviable.Text");
                    ConnectionFailure = ConnectionFailure.Replace("%1",WebweaverConfigurationClass.ServerAddress);
                    MessageBox.Show(ConnectionFailure, WebweaverResources.GetString("Desktop.ConnectionViaHTTPSUnaviable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Login();
                    return;
                }

                IsInSystem = false;


                // Other exceptions are told apart by their text. A "404" is checked first, then a
                // WebException, and anything else gets the generic connection error.
                if (excep.ToString().Contains("404"))
                {
                    MessageBox.Show(WebweaverResources.GetString("Desktop.ConnectionError404.Text"), WebweaverResources.GetString("Desktop.ConnectionError404.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (excep.ToString().Contains("System.Net.WebException"))
                {
                    MessageBox.Show(WebweaverResources.GetString("Desktop.ServerNameNotFound.Text"), WebweaverResources.GetString("Desktop.ServerNameNotFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(WebweaverResources.GetString("ServerAuthentification.ConnectionError.Text"), WebweaverResources.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        /// <summary>
        /// Does nothing and returns false unless IsInSystem is true. It clears the stored user name
        /// and password before sending set_session, set_options and logout, so they are gone even
        /// if the logout fails. It returns true only on a true result, which also clears IsInSystem
        /// and unlocks the profile file.
        /// </summary>
        public Boolean Logout()
        {
            if (this.IsInSystem.Equals(true))
            {
                ConfigurationClass.WebweaverConfiguration.username = "";
                ConfigurationClass.WebweaverConfiguration.password = "";

                // Three blocks are sent, holding two, two and one pairs.
                String[][][] wsObject = new String[3][][];

                wsObject[0] = new String[2][];
                wsObject[1] = new String[2][];
                wsObject[2] = new String[1][];

                wsObject[0][0] = new String[2];
                wsObject[0][0][0] = "method";
                wsObject[0][0][1] = "set_session";
                wsObject[0][1] = new String[2];
                wsObject[0][1][0] = "session_id";
                wsObject[0][1][1] = ConfigurationClass.WebweaverConfiguration.sessionId;


                wsObject[1][0] = new String[2];
                wsObject[1][0][0] = "method";
                wsObject[1][0][1] = "set_options";
                wsObject[1][1] = new String[2];
                wsObject[1][1][0] = "output";
                wsObject[1][1][1] = "serialized";


                wsObject[2][0] = new String[2];
                wsObject[2][0][0] = "method";
                wsObject[2][0][1] = "logout";

                // The catch returns before the response is used, so the response is never read
                // while it is still null. A transport exception leaves IsInSystem unchanged.
                HandleWebWeaverWebServiceResponse myWebServiceResponse = null;
                try
                {

                    WebServiceCaller myWebServiceCaller = new WebServiceCaller();
                    //Result output is a serialized Hash

                    myWebServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));

                }
                catch (Exception)
                {
                    return false;
                }


                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                    this.IsInSystem = false;
                    ConfigurationClass.WebweaverConfiguration.ProfileFileLock.UnLockFile();
                    return true;
                }
                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
                {
                }
                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
                {
                }
                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
                {

                    String Error = (String)myWebServiceResponse.GetParameterValueFromHashTable("error");
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(Error), WebweaverResources.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
                {
                    String Error = (String)myWebServiceResponse.GetParameterValueFromHashTable("error");
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(Error), WebweaverResources.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Any result other than true leaves the user counted as signed in and returns
                // false.
                this.IsInSystem = true;
                return false;

            }
            return false;
        }

        /// <summary>
        /// Sends set_session and set_options with the new locale, using the same language mapping
        /// as Login. A true result stores the returned session id and returns true. An exception or
        /// any other result returns false and leaves the session id unchanged.
        /// </summary>
        public Boolean SetLocale()
        {
            String sBrowserLang = "de";
            if (WebweaverResources.ProgramLanguage.Equals("German"))
            {
                sBrowserLang = "de";
            }
            if (WebweaverResources.ProgramLanguage.Equals("English"))
            {
                sBrowserLang = "en";
            }
            if (WebweaverResources.ProgramLanguage.Equals("French"))
            {
                sBrowserLang = "fr";
            }
            if (WebweaverResources.ProgramLanguage.Equals("Italian"))
            {
                sBrowserLang = "it";
            }
            if (WebweaverResources.ProgramLanguage.Equals("Spanish"))
            {
                sBrowserLang = "es";
            }
            if (WebweaverResources.ProgramLanguage.Equals("Turkish"))
            {
                sBrowserLang = "tr";
            }

            String[][][] wsObject = new String[2][][];


            wsObject[0] = new String[2][];
            wsObject[1] = new String[3][];

            wsObject[0][0] = new String[2];
            wsObject[0][0][0] = "method";
            wsObject[0][0][1] = "set_session";
            wsObject[0][1] = new String[2];
            wsObject[0][1][0] = "session_id";
            wsObject[0][1][1] = ConfigurationClass.WebweaverConfiguration.sessionId;

            wsObject[1][0] = new String[2];
            wsObject[1][0][0] = "method";
            wsObject[1][0][1] = "set_options";
            wsObject[1][1] = new String[2];
            wsObject[1][1][0] = "output";
            wsObject[1][1][1] = "serialized";
            wsObject[1][2] = new String[2];
            wsObject[1][2][0] = "locale";
            wsObject[1][2][1] = sBrowserLang;

            HandleWebWeaverWebServiceResponse myWebServiceResponse = null;
            try
            {
                WebServiceCaller myWebServiceCaller = new WebServiceCaller();
                myWebServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));
            }
            catch (Exception)
            {
                return false;
            }

            if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
            {
                this.SessionId = (String)myWebServiceResponse.GetParameterValueFromHashTable("session_id");
                ConfigurationClass.WebweaverConfiguration.sessionId = this.SessionId;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the part of the user name after "@", or the whole name when there is no "@", since
        /// IndexOf gives -1. It requires exactly one dot: "x.y" passes, while "x.y.z" returns
        /// false. It needs memberOfInstitutionsList to be filled by Login first.
        /// </summary>
        public bool CheckForCommunityPlattform()
        {
            String MyLoginName = ConfigurationClass.WebweaverConfiguration.username;
            String UrlPart = MyLoginName.Substring(MyLoginName.IndexOf("@") + 1);
            int NumberOfDomainSeperators = 0;
            for (int i = 0; i <= UrlPart.Length - 1; i++)
            {
                if (UrlPart[i].ToString().Equals("."))
                {
                    NumberOfDomainSeperators += 1;
                }
            }
            bool LoginValid = false;

            // It returns true only when at least one membership has type 16 and the membership
            // whose login is "info@" plus that domain has no base right starting with "admin". If
            // there is no such "info@" membership, that part of the check passes.
            if (NumberOfDomainSeperators.Equals(1))
            {
                LoginValid = true;
                int NumberOfModuleAdminRights = 0;
                for (int i = 0; i <= ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList.Length - 1; i++)
                {
                    if (ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].Type.Equals(16))
                    {
                        NumberOfModuleAdminRights += 1;
                    }
                    if (ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].Login.Equals("info@" + UrlPart))
                    {
                        for (int j = 0; j <= ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].BaseRights.Count - 1; j++)
                        {
                            if (ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList[i].BaseRights[j].ToString().StartsWith("admin"))
                            {
                                LoginValid = false;
                            }
                        }
                    }
                }
                if (LoginValid.Equals(true) && NumberOfModuleAdminRights >= 1)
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
        /// Sends set_session, set_options and reload. A true result stores the new session id and
        /// returns freshly built membership entries without saving them in the configuration. An
        /// empty member list gives an empty array. A non-true result or any exception gives null.
        /// </summary>
        public MemberOfInstitutionEntry[] ReloadMemberships()
        {
            //Get data from iWeaver web server

            try
            {


                String[][][] wsObject = new String[3][][];

                wsObject[0] = new String[2][];
                wsObject[1] = new String[2][];
                wsObject[2] = new String[1][];

                wsObject[0][0] = new String[2];
                wsObject[0][0][0] = "method";
                wsObject[0][0][1] = "set_session";
                wsObject[0][1] = new String[2];
                wsObject[0][1][0] = "session_id";
                wsObject[0][1][1] = ConfigurationClass.WebweaverConfiguration.sessionId;


                wsObject[1][0] = new String[2];
                wsObject[1][0][0] = "method";
                wsObject[1][0][1] = "set_options";
                wsObject[1][1] = new String[2];
                wsObject[1][1][0] = "output";
                wsObject[1][1][1] = "serialized";


                wsObject[2][0] = new String[2];
                wsObject[2][0][0] = "method";
                wsObject[2][0][1] = "reload";



                WebServiceCaller myWebServiceCaller = new WebServiceCaller();
                //Result output is a serialized Hash
                HandleWebWeaverWebServiceResponse myWebServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));


                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Web-Server Session_ID's holen

                    String SessionId = (String)myWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    this.SessionId = SessionId;
                    ConfigurationClass.WebweaverConfiguration.sessionId = this.SessionId;



                    ArrayList MemberEntries = (ArrayList)myWebServiceResponse.GetParameterValueFromHashTable("member");
                    MemberOfInstitutionEntry[] ReturnMemberList = new MemberOfInstitutionEntry[MemberEntries.Count];



                    for (int i = 0; i <= MemberEntries.Count - 1; i++)
                    {
                        Hashtable Entry = (Hashtable)MemberEntries[i];

                        ReturnMemberList[i] = new MemberOfInstitutionEntry();
                        ReturnMemberList[i].Login = Entry["login"].ToString();
                        ReturnMemberList[i].FullName = Entry["name_hr"].ToString();
                        ReturnMemberList[i].Type = Convert.ToInt32(Entry["type"]);
                        ReturnMemberList[i].MemberRights = ToStringList(Entry["member_rights"]);
                        ReturnMemberList[i].BaseRights = ToStringList(Entry["base_rights"]);
                    }


                    return ReturnMemberList;
                }
                else
                {
                    return null;
                }
                
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Holt vom Server eine Einmalzahl (nonce) zur laufenden Sitzung und merkt sie in
        /// WebweaverConfigurationClass.Nonce; liefert die Antwort des Aufrufs ({nonce}).
        /// Wie der Server die nonce liefert, steht in keiner Datei: der Aufruf "get_nonce" ist unsere Festlegung.
        /// </summary>
        public static Hashtable GetNonce()
        {
            // Sends set_session, set_options and get_nonce. Exceptions from the call are not
            // caught here and pass to the caller. A non-true result returns an empty table and
            // leaves the session id and Nonce untouched.
            string[][][] wsObject = new string[3][][];
            wsObject[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
            wsObject[1] = DataTypes.SetOptions(string.Empty);
            wsObject[2] = new string[][] { new string[] { "method", "get_nonce" } };

            WebServiceCaller myWebServiceCaller = new WebServiceCaller();
            HandleWebWeaverWebServiceResponse myWebServiceResponse = new HandleWebWeaverWebServiceResponse(myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));
            if (!myWebServiceResponse.GetParameterBoolFromHashTable("result"))
            {
                return new Hashtable();
            }
            ConfigurationClass.WebweaverConfiguration.sessionId = (String)myWebServiceResponse.GetParameterValueFromHashTable("session_id");
            // The nonce table is read from the caller's resultHashList under the method name, not
            // from the response wrapper.
            Hashtable nonceHashtable = (Hashtable)myWebServiceCaller.resultHashList["get_nonce"];
            WebweaverConfigurationClass.Nonce = (String)nonceHashtable["nonce"];
            return nonceHashtable;
        }

        /// <summary>
        /// Hash aus dem PasswordKey des Profils und der nonce (MD5), steht danach in WebweaverConfigurationClass.Nonce.
        /// </summary>
        public static string BuildHash(string passwordKey, Hashtable nonceHashtable)
        {
            // Overwrites the nonce that GetNonce stored, so call it after GetNonce and pass the
            // table that GetNonce returned.
            WebweaverConfigurationClass.Nonce = Hash.Md5Hash(passwordKey + nonceHashtable["nonce"]);
            return WebweaverConfigurationClass.Nonce;
        }

        /// <summary>
        /// Schreibt die Profildatei profiles/&lt;profileName&gt;.xml (Passwort verschlüsselt).
        /// </summary>
        public static void WriteProfile(string profileName, string servername, string profileUsername, string profilePassword, string passwordKey)
        {
            // XmlTextWriter creates or overwrites profiles/<profileName>.xml; the profiles folder
            // must already exist. With Formatting.None, the explicit newlines place each element
            // on its own line.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(WebweaverConfigurationClass.ConfigFileStorePath + "profiles" + WebweaverResources.directorySeparator + profileName + ".xml", Encoding.UTF8);
            xmlTextWriter.Formatting = Formatting.None;
            xmlTextWriter.WriteStartElement("WebWeaverProfile");
            xmlTextWriter.WriteString(Environment.NewLine);
            xmlTextWriter.WriteStartElement("ServerName");
            xmlTextWriter.WriteString(servername);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteString(Environment.NewLine);
            xmlTextWriter.WriteStartElement("UserName");
            xmlTextWriter.WriteString(profileUsername);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteString(Environment.NewLine);
            xmlTextWriter.WriteStartElement("Password");
            // The password is encrypted with Rijndael under the key set on the next line, so any
            // code that reads the profile back must use the same algorithm and key.
            SymCryptography symCryptography = new SymCryptography("Rijndael");
            symCryptography.Key = "YOUR_PROFILE_ENCRYPTION_KEY";
            xmlTextWriter.WriteString(symCryptography.Encrypt(profilePassword));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteString(Environment.NewLine);
            xmlTextWriter.WriteStartElement("PasswordKey");
            xmlTextWriter.WriteString(passwordKey);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteString(Environment.NewLine);
            xmlTextWriter.WriteStartElement("UseHTTPS");
            // UseHTTPS is always written as "true", whatever the arguments are.
            xmlTextWriter.WriteString("true");
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteString(Environment.NewLine);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.Close();
        }

        /// <summary>
        /// Rechteliste der Antwort (Liste von Texten) als List&lt;string&gt;.
        /// </summary>
        private static List<string> ToStringList(object rights)
        {
            // Casts the value to ArrayList and turns each item into text with ToString. A value of
            // another type throws InvalidCastException, and a null value or a null item throws
            // NullReferenceException.
            List<string> rightsList = new List<string>();
            foreach (object right in (ArrayList)rights)
            {
                rightsList.Add(right.ToString());
            }
            return rightsList;
        }
	}
}
