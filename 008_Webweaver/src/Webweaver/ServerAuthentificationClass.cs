using System;
using System.Xml.Serialization;
using System.Web;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace Webweaver
{
	public class ServerAuthentificationClass
	{
		public bool IsInSystem;
        private bool UseHTTPS;
        private bool HTTPSConnectionFailure;

        public string SessionId = "1234567";
		
		public ServerAuthentificationClass()
		{
			
		}

        public void Login()
        {
            String sBrowserLang = "de";
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("German"))
            {
                sBrowserLang = "de";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("English"))
            {
                sBrowserLang = "en";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("French"))
            {
                sBrowserLang = "fr";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Italian"))
            {
                sBrowserLang = "it";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Spanish"))
            {
                sBrowserLang = "es";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Turkish"))
            {
                sBrowserLang = "tr";
            }

            try
            {
                UseHTTPS = MainForm.WebweaverConfiguration.UseHTTPSConnection;

                if (UseHTTPS.Equals(true))
                {
                    WebServiceCallerClass.WebServiceURL = "https://" + MainForm.WebweaverConfiguration.ServerAddress + "/soap.php";
                }
                else
                {
                    WebServiceCallerClass.WebServiceURL = "http://" + MainForm.WebweaverConfiguration.ServerAddress + "/soap.php";
                }
                if (HTTPSConnectionFailure.Equals(true))
                {
                    WebServiceCallerClass.WebServiceURL = "http://" + MainForm.WebweaverConfiguration.ServerAddress + "/soap.php";
                }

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
                wsObject[1][1][1] = MainForm.WebweaverConfiguration.Username;

                if (!MainForm.WebweaverConfiguration.Password.Equals(""))
                {
                    wsObject[1][2] = new String[2];
                    wsObject[1][2][0] = "crypt";
                    wsObject[1][2][1] = MD5HashClass.Md5Hash(MainForm.WebweaverConfiguration.Password);
                }
                else
                {
                    EnterPaswordDialogForm EnterPasswordDialog = new EnterPaswordDialogForm();
                    if (EnterPasswordDialog.ShowDialog().Equals(DialogResult.OK))
                    {
                        wsObject[1][2] = new String[2];
                        wsObject[1][2][0] = "crypt";
                        wsObject[1][2][1] = MD5HashClass.Md5Hash(EnterPasswordDialog.PasswordTextBox.Text);
                        EnterPasswordDialog.Dispose();
                        MainForm.SplashScreen.Refresh();
                    }
                    else
                    {
                        EnterPasswordDialog.Dispose();
                        MainForm.SplashScreen.Refresh();
                        return;
                    }
                    
                }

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
                wsObject[3][2][1] = "1";

                WebServiceCallerClass myWebServiceCaller = new WebServiceCallerClass();
                //Result output is a serialized Hash
                HandleWebWeaverWebServiceResponseClass myWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));


                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {


                    //Web-Server Session_ID's holen

                    SessionId = (String)myWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    MainForm.WebweaverConfiguration.SessionId = this.SessionId;
                    Hashtable myUserHash = (Hashtable)myWebServiceResponse.GetParameterValueFromHashTable("user");
                    MainForm.WebweaverConfiguration.UserNameInReality = (String)myUserHash["name_hr"];
                    MainForm.WebweaverConfiguration.UserBaseRights = (ArrayList)myUserHash["base_rights"];
                    MainForm.WebweaverConfiguration.UserRoleId = Convert.ToInt32(myUserHash["type"].ToString());


                    MainForm.WebweaverConfiguration.ServerVersion = (String)myWebServiceResponse.GetParameterValueFromHashTable("client_version");
                    MainForm.WebweaverConfiguration.UpdateLocation = (String)myWebServiceResponse.GetParameterValueFromHashTable("client_url");
                    MainForm.WebweaverConfiguration.MinimalVersion = MainForm.WebweaverConfiguration.ServerVersion;

                    //Delete old skinning files
                    try
                    {
                        if (MainForm.NumberOfWebWeaverInstances.Equals(0))
                        {
                            String[] Files = Directory.GetFiles(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress);
                            for (int i = 0; i <= Files.Length - 1; i++)
                            {
                                File.Delete(Files[i]);
                            }

                            Directory.Delete(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress, true);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    //Save CustomSkinningURL
                    try
                    {
                        MainForm.WebweaverConfiguration.CustomSkinningURL = (String)myWebServiceResponse.GetParameterValueFromHashTable("custom_skinning_url");
                        if (!MainForm.WebweaverConfiguration.CustomSkinningURL.Equals(""))
                        {
                            //Download Skin
                            MainForm.WebweaverConfiguration.DownloadCustomSkin(MainForm.WebweaverConfiguration.CustomSkinningURL);
                        }
                        else
                        {
                            MainForm.WebweaverConfiguration.UseNewInternalSkin = true;
                            MainForm.WebweaverConfiguration.UseNewExtraMovingForm = true;
                            MainForm.WebweaverConfiguration.CustomIconUsed = false;
                        }
                    }
                    catch (Exception)
                    {
                        MainForm.WebweaverConfiguration.UseNewInternalSkin = true;
                        MainForm.WebweaverConfiguration.UseNewExtraMovingForm = true;
                        MainForm.WebweaverConfiguration.CustomIconUsed = false;

                        if (Directory.Exists(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress))
                        {
                            try
                            {
                                //Alte Icons löschen
                                String[] Files = Directory.GetFiles(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress);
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
                        MainForm.WebweaverConfiguration.EnabledModulesPerPlattformList = new ArrayList();

                        String EnabledModulesString = (String)myWebServiceResponse.GetParameterValueFromHashTable("enabled_desktop_modules");
                        String[] SplitByCommaArray = EnabledModulesString.Split(',');
                        for (int i = 0; i <= SplitByCommaArray.Length - 1; i++)
                        {

                            MainForm.WebweaverConfiguration.EnabledModulesPerPlattformList.Add(SplitByCommaArray[i]);

                        }
                    }
                    catch (Exception)
                    {
                        MainForm.WebweaverConfiguration.EnabledModulesPerPlattformList =  new ArrayList();
                    }




                    ArrayList MemberEntries = (ArrayList)myWebServiceResponse.GetParameterValueFromHashTable("member");
                    MainForm.WebweaverConfiguration.MemberOfInstitutionsList = new MemberOfInstitutionEntryClass[MemberEntries.Count];

                    ArrayList Entries = (ArrayList)myWebServiceResponse.GetParameterValueFromHashTable("licenses");


                    MainForm.WebweaverConfiguration.ServerLicensesKeys = new ArrayList();
                    for (int i = 0; i <= Entries.Count - 1; i++)
                    {
                        Hashtable Entry = (Hashtable)Entries[i];

                        Hashtable LicenseUser = (Hashtable)Entry["user"];

                        LicenseKeyEntryClass MyLicenseKeyEntry = new LicenseKeyEntryClass();
                        MyLicenseKeyEntry.LicenseKeyFor = Entry["name"].ToString();
                        MyLicenseKeyEntry.Key = Entry["key"].ToString();
                        MyLicenseKeyEntry.Login = LicenseUser["login"].ToString();
                        MyLicenseKeyEntry.Name = LicenseUser["name_hr"].ToString();
                        MyLicenseKeyEntry.RoleNumber = Convert.ToInt32(LicenseUser["type"]);

                        if (LicenseKeyClass.LicenseKeyValid(MyLicenseKeyEntry.Key, MyLicenseKeyEntry.Login, MyLicenseKeyEntry.LicenseKeyFor))
                        {
                            MainForm.WebweaverConfiguration.ServerLicensesKeys.Add(MyLicenseKeyEntry);
                        }
                    }

                    ArrayList NewList = new ArrayList();
                    ArrayList DualEntrys = new ArrayList();
                    for (int k = 0; k <= MainForm.WebweaverConfiguration.ServerLicensesKeys.Count - 1; k++)
                    {

                        LicenseKeyEntryClass ListEntry = (LicenseKeyEntryClass)MainForm.WebweaverConfiguration.ServerLicensesKeys[k];

                        LicenseKeyEntryClass AddListEntry = null;
                        bool LoginFound = false;
                        for (int j = 0; j <= NewList.Count - 1; j++)
                        {
                            AddListEntry = (LicenseKeyEntryClass)NewList[j];
                            if (AddListEntry.Login.Equals(ListEntry.Login))
                            {
                                LoginFound = true;

                                String ListValitationTime = LicenseKeyClass.GetValitationTime(AddListEntry.Key, AddListEntry.Login, AddListEntry.LicenseKeyFor);
                                String SearchedValitationTime = LicenseKeyClass.GetValitationTime(ListEntry.Key, ListEntry.Login, ListEntry.LicenseKeyFor);


                                if (!ListValitationTime.Equals("unlimited"))
                                {
                                    if (SearchedValitationTime.Equals("unlimited"))
                                    {
                                        NewList.Remove(AddListEntry);
                                        NewList.Add(ListEntry);
                                    }
                                    else
                                    {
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
                        LicenseKeyEntryClass ReceivedLicense = (LicenseKeyEntryClass)NewList[i];

                        String ValitationTime = LicenseKeyClass.GetValitationTime(ReceivedLicense.Key, ReceivedLicense.Login, ReceivedLicense.LicenseKeyFor);
                        if (!ValitationTime.Equals("unlimited"))
                        {
                            string[] TimeValitationData = ValitationTime.Split('-');
                            //TimeValitationData[0] -> MONTH, TimeValitationData[1] -> YEAR
                            int ValitationMonth = Convert.ToInt32(TimeValitationData[0]);
                            int ValitationYear = Convert.ToInt32(TimeValitationData[1]);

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
                                WebweaverResourcesClass MyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));
                                String LicenceWillEndText = MyResourceManager.GetString("Webweaver.ServerAuthentificationClass.LicenseWillEndSoon.Text");
                                LicenceWillEndText = LicenceWillEndText.Replace("%1", ReceivedLicense.Name);
                                LicenceWillEndText = LicenceWillEndText.Replace("%2", ReceivedLicense.Login);
                                LicenceWillEndText = LicenceWillEndText.Replace("%3", LicenseWillEndIn.Days.ToString());
                                if (MainForm.WebweaverConfiguration.UserRoleId.Equals(0) || MainForm.WebweaverConfiguration.UserRoleId.Equals(15))
                                {
                                    try
                                    {
                                        MainForm.SplashScreen.Hide();
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    MessageBox.Show(LicenceWillEndText, MyResourceManager.GetString("Webweaver.ServerAuthentificationClass.LicenseWillEndSoon.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }

                        }
                    }






                    for (int i = 0; i <= MemberEntries.Count - 1; i++)
                    {
                        Hashtable Entry = (Hashtable)MemberEntries[i];

                        MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i] = new MemberOfInstitutionEntryClass();
                        MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].Login = Entry["login"].ToString();
                        MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].FullName = Entry["name_hr"].ToString();
                        MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].Type = Convert.ToInt32(Entry["type"]);
                        MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].MemberRights = (ArrayList)Entry["member_rights"];
                        MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].BaseRights = (ArrayList)Entry["base_rights"];
                    }

                    try
                    {
                        MainForm.WebweaverConfiguration.UrlForCustomTranslationFile = (String)myWebServiceResponse.GetParameterValueFromHashTable("custom_translations_url");
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        String strCustomOptions = (String)myWebServiceResponse.GetParameterValueFromHashTable("custom_options");
                        if(MainForm.WebweaverConfiguration.IsPortable.Equals(true))
                        {
                            if(strCustomOptions.Contains("w23d_pe_disabled"))
                            {
                                WebweaverResourcesClass MyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));
                                MessageBox.Show(MyResourceManager.GetString("Webweaver.ServerAuthentificationClass.PlattformIsNotAllowedForPortableEdition.Text"), MyResourceManager.GetString("Webweaver.ServerAuthentificationClass.PlattformIsNotAllowedForPortableEdition.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.Logout();
                                return;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    if (UseHTTPS.Equals(true))
                    {
                        if (HTTPSConnectionFailure.Equals(false))
                        {
                            MainForm.WebweaverConfiguration.HTTPSConnectionEstablished = true;
                        }
                    }
                    else
                    {
                        MainForm.WebweaverConfiguration.HTTPSConnectionEstablished = false;
                    }


                    MainForm.WebweaverConfiguration.ProfileFileLock.LockProfileFile(MainForm.WebweaverConfiguration.Username);

                    IsInSystem = true;
                }
                else
                {
                    IsInSystem = false;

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
                        WebweaverResourcesClass MyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error), MyResourceManager.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        String Error = (String)myWebServiceResponse.GetParameterValueFromHashTable("error");
                        WebweaverResourcesClass MyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));
                        MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error), MyResourceManager.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }


                }
            }

            catch (Exception excep)
            {
                if (UseHTTPS.Equals(true) && HTTPSConnectionFailure.Equals(false) && !excep.ToString().Contains(MainForm.WebweaverConfiguration.ServerAddress)) 
                {
                    HTTPSConnectionFailure = true;
                    WebweaverResourcesClass MyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));
                    String ConnectionFailure = MyResourceManager.GetString("Desktop.ConnectionViaHTTPSUnaviable.Text");
                    ConnectionFailure = ConnectionFailure.Replace("%1",MainForm.WebweaverConfiguration.ServerAddress);
                    MessageBox.Show(ConnectionFailure, MyResourceManager.GetString("Desktop.ConnectionViaHTTPSUnaviable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Login();
                    return;
                }

                IsInSystem = false;

                WebweaverResourcesClass innerMyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));


                if (excep.ToString().Contains("404"))
                {
                    MessageBox.Show(innerMyResourceManager.GetString("Desktop.ConnectionError404.Text"), innerMyResourceManager.GetString("Desktop.ConnectionError404.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (excep.ToString().Contains("System.Net.WebException"))
                {
                    MessageBox.Show(innerMyResourceManager.GetString("Desktop.ServerNameNotFound.Text"), innerMyResourceManager.GetString("Desktop.ServerNameNotFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(innerMyResourceManager.GetString("ServerAuthentification.ConnectionError.Text"), innerMyResourceManager.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        public Boolean Logout()
        {
            if (this.IsInSystem.Equals(true))
            {
                MainForm.WebweaverConfiguration.Username = "";
                MainForm.WebweaverConfiguration.Password = "";

                String[][][] wsObject = new String[3][][];

                wsObject[0] = new String[2][];
                wsObject[1] = new String[2][];
                wsObject[2] = new String[1][];

                wsObject[0][0] = new String[2];
                wsObject[0][0][0] = "method";
                wsObject[0][0][1] = "set_session";
                wsObject[0][1] = new String[2];
                wsObject[0][1][0] = "session_id";
                wsObject[0][1][1] = MainForm.WebweaverConfiguration.SessionId;


                wsObject[1][0] = new String[2];
                wsObject[1][0][0] = "method";
                wsObject[1][0][1] = "set_options";
                wsObject[1][1] = new String[2];
                wsObject[1][1][0] = "output";
                wsObject[1][1][1] = "serialized";


                wsObject[2][0] = new String[2];
                wsObject[2][0][0] = "method";
                wsObject[2][0][1] = "logout";

                HandleWebWeaverWebServiceResponseClass myWebServiceResponse = null;
                try
                {

                    WebServiceCallerClass myWebServiceCaller = new WebServiceCallerClass();
                    //Result output is a serialized Hash

                    myWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));

                }
                catch (Exception)
                {
                    return false;
                }


                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                    this.IsInSystem = false;
                    MainForm.WebweaverConfiguration.ProfileFileLock.UnLockFile();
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
                    WebweaverResourcesClass MyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));
                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error), MyResourceManager.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
                {
                    String Error = (String)myWebServiceResponse.GetParameterValueFromHashTable("error");
                    WebweaverResourcesClass MyResourceManager = new WebweaverResourcesClass(typeof(ServerAuthentificationClass));
                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error), MyResourceManager.GetString("ServerAuthentification.ConnectionError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.IsInSystem = true;
                return false;

            }
            return false;
        }

        public Boolean SetLocale()
        {
            String sBrowserLang = "de";
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("German"))
            {
                sBrowserLang = "de";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("English"))
            {
                sBrowserLang = "en";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("French"))
            {
                sBrowserLang = "fr";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Italian"))
            {
                sBrowserLang = "it";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Spanish"))
            {
                sBrowserLang = "es";
            }
            if (MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Turkish"))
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
            wsObject[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

            wsObject[1][0] = new String[2];
            wsObject[1][0][0] = "method";
            wsObject[1][0][1] = "set_options";
            wsObject[1][1] = new String[2];
            wsObject[1][1][0] = "output";
            wsObject[1][1][1] = "serialized";
            wsObject[1][2] = new String[2];
            wsObject[1][2][0] = "locale";
            wsObject[1][2][1] = sBrowserLang;

            HandleWebWeaverWebServiceResponseClass myWebServiceResponse = null;
            try
            {
                WebServiceCallerClass myWebServiceCaller = new WebServiceCallerClass();
                myWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));
            }
            catch (Exception)
            {
                return false;
            }

            if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
            {
                this.SessionId = (String)myWebServiceResponse.GetParameterValueFromHashTable("session_id");
                MainForm.WebweaverConfiguration.SessionId = this.SessionId;

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool CheckForCommunityPlattform()
        {
            String MyLoginName = MainForm.WebweaverConfiguration.Username;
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

            if (NumberOfDomainSeperators.Equals(1))
            {
                LoginValid = true;
                int NumberOfModuleAdminRcghts = 0;
                for (int i = 0; i <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++)
                {
                    if (MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].Type.Equals(16))
                    {
                        NumberOfModuleAdminRcghts += 1;
                    }
                    if (MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].Login.Equals("info@" + UrlPart))
                    {
                        for (int j = 0; j <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].BaseRights.Count - 1; j++)
                        {
                            if (MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].BaseRights[j].ToString().StartsWith("admin"))
                            {
                                LoginValid = false;
                            }
                        }
                    }
                }
                if (LoginValid.Equals(true) && NumberOfModuleAdminRcghts >= 1)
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

        public MemberOfInstitutionEntryClass[] ReloadMemberships()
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
                wsObject[0][1][1] = MainForm.WebweaverConfiguration.SessionId;


                wsObject[1][0] = new String[2];
                wsObject[1][0][0] = "method";
                wsObject[1][0][1] = "set_options";
                wsObject[1][1] = new String[2];
                wsObject[1][1][0] = "output";
                wsObject[1][1][1] = "serialized";


                wsObject[2][0] = new String[2];
                wsObject[2][0][0] = "method";
                wsObject[2][0][1] = "reload";



                WebServiceCallerClass myWebServiceCaller = new WebServiceCallerClass();
                //Result output is a serialized Hash
                HandleWebWeaverWebServiceResponseClass myWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(wsObject));


                if (myWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                    //Web-Server Session_ID's holen

                    String SessionId = (String)myWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    this.SessionId = SessionId;
                    MainForm.WebweaverConfiguration.SessionId = this.SessionId;



                    ArrayList MemberEntries = (ArrayList)myWebServiceResponse.GetParameterValueFromHashTable("member");
                    MemberOfInstitutionEntryClass[] ReturnMemberList = new MemberOfInstitutionEntryClass[MemberEntries.Count];



                    for (int i = 0; i <= MemberEntries.Count - 1; i++)
                    {
                        Hashtable Entry = (Hashtable)MemberEntries[i];

                        ReturnMemberList[i] = new MemberOfInstitutionEntryClass();
                        ReturnMemberList[i].Login = Entry["login"].ToString();
                        ReturnMemberList[i].FullName = Entry["name_hr"].ToString();
                        ReturnMemberList[i].Type = Convert.ToInt32(Entry["type"]);
                        ReturnMemberList[i].MemberRights = (ArrayList)Entry["member_rights"];
                        ReturnMemberList[i].BaseRights = (ArrayList)Entry["base_rights"];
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
	}
}
