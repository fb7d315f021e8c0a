/*
 * Copies quota and rights settings from DummyUser onto a list of logins, removes users from groups
 * or classes, and checks a list view for repeated login names. Each web service method builds a
 * jagged string array where each row is one remote call: a "method" pair followed by key/value
 * pairs. A set_session row and a set_options row come first, then calls that need a focus get a
 * set_focus row before them. The whole batch goes out in one request through
 * WebServiceCallerClass, and HandleWebWeaverWebServiceResponseClass reads the reply. On a RETRY or
 * RESUME status, the handled entries are cut from the front of the caller's list and the method
 * calls itself with the rest. ERROR and FATAL statuses add text to ErrorLogList, and an exception
 * shows a connection failure dialog instead of propagating.
 */
#region Using Directives

using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using ImportExport;
using Webweaver;

#endregion

namespace AdminClient
{
    public partial class ImportMemberDialogClass : Form
    {
	#region Methodes
	#region private methodes
	
        // Sets the quotas of the template user for all created users.
        void SetQuotasForNewUsers(ArrayList LoginList) 
        {
            // Builds one set_user row per login carrying DummyUser's quotas, sends the batch, and
            // refreshes MainForm.WebweaverUserList from the returned user records. On a partial
            // status the method changes the caller's LoginList in place and recurses on the
            // remainder, so that list is shorter after the call. It returns nothing; failures show
            // up only in ErrorLogList or the dialog.
            HandleWebWeaverWebServiceResponseClass webservice_response = null;

            // Any exception that escapes request building, the call or the status checks ends
            // here. Examples are a null or non-Hashtable reply, or a missing "result". It produces
            // the connection failure message box.
            try 
            {
                //Build Request:
                string[][][] parameter_rpc_list_to_call = null;
            
                // There are three header rows plus one row per login. For example, 5 logins give 8
                // rows. An empty LoginList still sends the three header rows.
                parameter_rpc_list_to_call = new string [3 + LoginList.Count][][];

                // Each row is an array of two-element pairs whose first pair names the method. The
                // header rows have two pairs each, except set_focus, which has three.
                parameter_rpc_list_to_call[0] = new string[2][];
                parameter_rpc_list_to_call[1] = new string[2][];
                parameter_rpc_list_to_call[2] = new string[3][];
			
                parameter_rpc_list_to_call[0][0] = new string[2];
                parameter_rpc_list_to_call[0][0][0] = "method";
                parameter_rpc_list_to_call[0][0][1] = "set_session";
                parameter_rpc_list_to_call[0][1] = new string[2];
                parameter_rpc_list_to_call[0][1][0] = "session_id";
                // Every batch starts with the current session id from MainForm's configuration,
                // including the batches sent again by the recursive calls.
                parameter_rpc_list_to_call[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
            
                parameter_rpc_list_to_call[1][0] = new string[2];
                parameter_rpc_list_to_call[1][0][0] = "method";
                parameter_rpc_list_to_call[1][0][1] = "set_options";
                parameter_rpc_list_to_call[1][1] = new string[2];
                parameter_rpc_list_to_call[1][1][0] = "output";
                // The reply is cast to a Hashtable below, and its values are read by key.
                parameter_rpc_list_to_call[1][1][1] = "serialized";
            
                parameter_rpc_list_to_call[2][0] = new string[2];
                parameter_rpc_list_to_call[2][0][0] = "method";
                parameter_rpc_list_to_call[2][0][1] = "set_focus";
                parameter_rpc_list_to_call[2][1] = new string[2];
                parameter_rpc_list_to_call[2][1][0] = "login";
                // The focus row names Plugin.PluginClass.Institution with the "administration"
                // object. It comes before all the set_user rows in the batch.
                parameter_rpc_list_to_call[2][1][1] = Plugin.PluginClass.Institution;
                parameter_rpc_list_to_call[2][2] = new string[2];
                parameter_rpc_list_to_call[2][2][0] = "object";
                parameter_rpc_list_to_call[2][2][1] = "administration";

                // Login i goes into row 3 + i, so rows follow LoginList order. The RETRY and
                // RESUME handling relies on this order when it removes entries from the front.
                for (int i = 0; i <= LoginList.Count - 1; i ++) 
                {
                    // Role numbers 18 and 19 get nine pairs instead of seven. This test must stay
                    // identical to the one below, or slots 7 and 8 are written into a seven-slot
                    // array or left null.
                    if (DummyUser.RoleNumber.Equals(18)|| DummyUser.RoleNumber.Equals(19))
                        parameter_rpc_list_to_call[3 + i] = new string [9][];
                    else
                        parameter_rpc_list_to_call[3 + i] = new string [7][];

                    parameter_rpc_list_to_call[3 + i][0] = new string[2];
                    parameter_rpc_list_to_call[3 + i][0][0] = "method";
                    parameter_rpc_list_to_call[3 + i][0][1] = "set_user";
                    parameter_rpc_list_to_call[3 + i][1] = new string[2];
                    parameter_rpc_list_to_call[3 + i][1][0] = "login";
                    // Each list element is turned into text with ToString, so the list may hold
                    // any object type.
                    parameter_rpc_list_to_call[3 + i][1][1] = LoginList[i].ToString();
                    parameter_rpc_list_to_call[3 + i][2] = new string[2];
                    parameter_rpc_list_to_call[3 + i][2][0] = "mail_quota";
                    // Every login receives the same quota values, taken from DummyUser and turned
                    // into strings.
                    parameter_rpc_list_to_call[3 + i][2][1] = DummyUser.MailQuota.ToString();
                    parameter_rpc_list_to_call[3 + i][3] = new string[2];
                    parameter_rpc_list_to_call[3 + i][3][0] = "web_quota";
                    parameter_rpc_list_to_call[3 + i][3][1] = DummyUser.WebQuota.ToString();
                    parameter_rpc_list_to_call[3 + i][4] = new string[2];
                    parameter_rpc_list_to_call[3 + i][4][0] = "file_quota";
                    parameter_rpc_list_to_call[3 + i][4][1] = DummyUser.FileQuota.ToString();
                    parameter_rpc_list_to_call[3 + i][5] = new string[2];
                    parameter_rpc_list_to_call[3 + i][5][0] = "image_quota";
                    parameter_rpc_list_to_call[3 + i][5][1] = DummyUser.ImageQuota.ToString();
                    parameter_rpc_list_to_call[3 + i][6] = new string[2];
                    parameter_rpc_list_to_call[3 + i][6][0] = "external_quota";
                    parameter_rpc_list_to_call[3 + i][6][1] = DummyUser.ExternalQuota.ToString();

                    // Same role test as the sizing above, so wiki and courselets quotas are added
                    // only when the row has nine slots.
                    if (DummyUser.RoleNumber.Equals(18)|| DummyUser.RoleNumber.Equals(19))
                    {
                        parameter_rpc_list_to_call[3 + i][7] = new string[2];
                        parameter_rpc_list_to_call[3 + i][7][0] = "wiki_quota";
                        parameter_rpc_list_to_call[3 + i][7][1] = DummyUser.WikiQuota.ToString();

                        parameter_rpc_list_to_call[3 + i][8] = new string[2];
                        parameter_rpc_list_to_call[3 + i][8][0] = "courselets_quota";
                        parameter_rpc_list_to_call[3 + i][8][1] = DummyUser.CourseletsQuota.ToString();
                    }
                }
                // The whole array goes out as one request. A reply that is not a Hashtable makes
                // the cast throw, which the outer catch handles.
                WebServiceCallerClass webservice_caller_object = new WebServiceCallerClass();
                webservice_response = new HandleWebWeaverWebServiceResponseClass
                    ((System.Collections.Hashtable)webservice_caller_object.
                    RequestFunctionFromWebServiceResultObject
                    (parameter_rpc_list_to_call));

                // "result" holds boolean true on full success and a status string otherwise.
                // Equals(true) is false for any string, so string statuses go to the else branch.
                if (webservice_response.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string User = null;
			
                    // Probes keys user_0 up to one less than the count of returned parameters.
                    // That count includes non-user entries such as "result", so some probed keys
                    // may not exist.
                    for (int i = 0; i <= webservice_response.GetNumberOfReturnedParameters() - 1; i ++) 
                    {
                        try 
                        {
                            // Only values whose runtime type is exactly Hashtable count as user
                            // records. If the lookup gives null, GetType throws and the empty
                            // catch skips that index.
                            if (webservice_response.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable")) 
                            {
                                User = "user_" + i.ToString();

                                WebweaverUserClass actual_webweaver_user;
                                System.Collections.Hashtable AddUserData = (System.Collections.Hashtable) webservice_response.GetParameterValueFromHashTable(User);
						
                                // A fresh user object is built from the returned record and
                                // replaces any local entry with the same Login.
                                actual_webweaver_user = new WebweaverUserClass(AddUserData);
                                // A matching entry is removed and the new object is appended at
                                // the end of the list. Updated users therefore move to the tail of
                                // MainForm.WebweaverUserList.
                                for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j++) 
                                {
                                    WebweaverUserClass exising_webweaver_user = (WebweaverUserClass)MainForm.WebweaverUserList[j];
                                    if (exising_webweaver_user.Login.Equals(actual_webweaver_user.Login))
                                    {
                                        MainForm.WebweaverUserList.Remove(exising_webweaver_user);
                                        MainForm.WebweaverUserList.Add(actual_webweaver_user);
                                    }
                                }
                            }
                        } 
                        catch (System.Exception) 
                        {
                        }
                    }
                } 
                else 
                {
                    // RETRY means the server handled only part of the batch. The records returned
                    // so far are applied just as on success, and then the rest is sent again.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("RETRY")) 
                    {
                        string User = null;
                        // Counts the user records found in this reply. The count decides how many
                        // logins are treated as done.
                        int number_of_successfully_changed_user = 0;
                        for (int i = 0; i <= webservice_response.GetNumberOfReturnedParameters () - 1; i ++) 
                        {
                            try 
                            {
                                if (webservice_response.GetParameterValueFromHashTable ("user_" + i.ToString()).GetType ().ToString ().Equals ("System.Collections.Hashtable"))
                                {
                                    User = "user_" + i.ToString();
                                    number_of_successfully_changed_user ++;

                                    WebweaverUserClass actual_webweaver_user;							
                                    System.Collections.Hashtable AddUserData = (System.Collections.Hashtable) webservice_response.GetParameterValueFromHashTable (User);
							
                                    actual_webweaver_user = new WebweaverUserClass(AddUserData);
                                    for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j ++) 
                                    {
                                        WebweaverUserClass exising_webweaver_user = (WebweaverUserClass) MainForm.WebweaverUserList [j];
                                        if (exising_webweaver_user.Login.Equals(actual_webweaver_user.Login))
                                        {
                                            MainForm.WebweaverUserList.Remove(exising_webweaver_user);
                                            MainForm.WebweaverUserList.Add(actual_webweaver_user);
                                        }
                                    }
                                }   
                            } 
                            catch (Exception) 
                            {
                            }
                        }
                        // Assumes the returned records belong to the first logins in order. For
                        // example, 10 logins with records user_0 to user_3 remove 4 entries, and
                        // the recursion sends the other 6.
                        LoginList.RemoveRange(0, number_of_successfully_changed_user);
                        // The recursive call builds a new batch with fresh header rows for the
                        // remaining logins.
                        SetQuotasForNewUsers(LoginList);
                    }

                    // RESUME is handled exactly like RETRY: apply the returned records, trim the
                    // list, recurse.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("RESUME")) 
                    {
                        string User = null;
                        int number_of_successfully_changed_user = 0;

                        for (int i = 0; i <= webservice_response.GetNumberOfReturnedParameters () - 1; i ++) 
                        {
                            try 
                            {
                                if (webservice_response.GetParameterValueFromHashTable ("user_" + i.ToString ()).GetType ().ToString ().Equals ("System.Collections.Hashtable")) 
                                {
                                    User = "user_" + i.ToString();
                                    number_of_successfully_changed_user ++;

                                    WebweaverUserClass actual_webweaver_user;						
                                    System.Collections.Hashtable AddUserData = (System.Collections.Hashtable) webservice_response.GetParameterValueFromHashTable(User);
							
                                    actual_webweaver_user = new WebweaverUserClass(AddUserData);
                                    for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j ++)
                                    {
                                        WebweaverUserClass exising_webweaver_user = (WebweaverUserClass) MainForm.WebweaverUserList [j];
                                        if (exising_webweaver_user.Login.Equals(actual_webweaver_user.Login))
                                        {
                                            MainForm.WebweaverUserList.Remove(exising_webweaver_user);
                                            MainForm.WebweaverUserList.Add (actual_webweaver_user);
                                        }
                                    }
                                }   
                            } 
                            catch (Exception) 
                            {
                            }
                        }
                        LoginList.RemoveRange(0, number_of_successfully_changed_user);
                        SetQuotasForNewUsers(LoginList);
                    }
					

                    // ERROR codes are turned into readable text through
                    // WebweaverErrorMessagesClass, with a USER_QUOTA prefix to mark the source.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("ERROR")) 
                    {
                        string error = (string) webservice_response.GetParameterValueFromHashTable("error");
                        string errormessage = ("USER_QUOTA - " + WebweaverErrorMessagesClass.GetErrorMessage(error));
                        ErrorLogList.Add (errormessage);
                    }
		
                    // FATAL keeps the server's raw error string after the prefix, without the
                    // message lookup used for ERROR.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("FATAL")) 
                    {
                        string error = (string) webservice_response.GetParameterValueFromHashTable("error");
                        string errormessage = "USER_QUOTA - " + error; 
                        ErrorLogList.Add (errormessage);
                    }
                    // Leaves after checking every status. The status checks are separate ifs, so
                    // after a recursion the same reply is still tested for ERROR and FATAL.
                    return;
                }
            } 
            catch (System.Exception)
            {
                // Title and text come from MainForm's resources, so the dialog matches the main
                // window's localized connection failure message.
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(MainForm));
                MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"), ResourceManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
	
        /// <summary>
        /// Sends DummyUser's base and member rights to each login as comma-separated lists. It
        /// refreshes local user entries from the reply and recurses on RETRY or RESUME, like the
        /// quota method. The caller's LoginList is trimmed in place on partial results.
        /// </summary>
        void SetRightsForNewUsers(ArrayList LoginList)
        {
            HandleWebWeaverWebServiceResponseClass webservice_response = null;
            // Both strings are built before the try, so an exception while joining the rights
            // lists reaches the caller instead of the dialog.
            string BaseRight = "";
            string MemberRight = "";
            for (int index = 0; index <= DummyUser.BaseRights.Count - 1; index ++) 
            {
                // Each right is followed by a comma. Rights 3, 7 and 12 give "3,7,12,".
                BaseRight = BaseRight + DummyUser.BaseRights[index].ToString() + ",";
            }
		
            for (int index = 0; index <= DummyUser.MemberRights.Count - 1; index ++) 
            {
                MemberRight = MemberRight + DummyUser.MemberRights[index].ToString() + ",";
            }

            // TrimEnd drops the trailing comma, so "3,7,12," becomes "3,7,12". An empty rights
            // list stays "". A value ending in a comma would lose it too.
            BaseRight = BaseRight.TrimEnd(',');
            MemberRight = MemberRight.TrimEnd(',');

            try
            {
                string[][][] parameter_rpc_list_to_call = null;
                // The layout matches the quota batch: three header rows, then row 3 + i for login
                // i.
                parameter_rpc_list_to_call = new string [3 + LoginList.Count][][];

                parameter_rpc_list_to_call[0] = new string[2][];
                parameter_rpc_list_to_call[1] = new string[2][];
                parameter_rpc_list_to_call[2] = new string[3][];
			
                parameter_rpc_list_to_call[0][0] = new string[2];
                parameter_rpc_list_to_call[0][0][0] = "method";
                parameter_rpc_list_to_call[0][0][1] = "set_session";
                parameter_rpc_list_to_call[0][1] = new string[2];
                parameter_rpc_list_to_call[0][1][0] = "session_id";
                parameter_rpc_list_to_call[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
            
                parameter_rpc_list_to_call[1][0] = new string[2];
                parameter_rpc_list_to_call[1][0][0] = "method";
                parameter_rpc_list_to_call[1][0][1] = "set_options";
                parameter_rpc_list_to_call[1][1] = new string[2];
                parameter_rpc_list_to_call[1][1][0] = "output";
                parameter_rpc_list_to_call[1][1][1] = "serialized";
            
                parameter_rpc_list_to_call[2][0] = new string[2];
                parameter_rpc_list_to_call[2][0][0] = "method";
                parameter_rpc_list_to_call[2][0][1] = "set_focus";
                parameter_rpc_list_to_call[2][1] = new string[2];
                parameter_rpc_list_to_call[2][1][0] = "login";
                parameter_rpc_list_to_call[2][1][1] = Plugin.PluginClass.Institution;
                parameter_rpc_list_to_call[2][2] = new string[2];
                parameter_rpc_list_to_call[2][2][0] = "object";
                parameter_rpc_list_to_call[2][2][1] = "administration";

                // For SelectedRole 99, only member_rights is sent, in a three-slot row. Every
                // other role also gets base_rights, in a four-slot row.
                if (!SelectedRole.Equals(99)) 
                {
                    for (int i = 0; i <= LoginList.Count - 1; i ++)
                    {
                        parameter_rpc_list_to_call[3 + i] = new string [4][];
                        parameter_rpc_list_to_call[3 + i][0] = new string[2];
                        parameter_rpc_list_to_call[3 + i][0][0] = "method";
                        parameter_rpc_list_to_call[3 + i][0][1] = "set_user";
                        parameter_rpc_list_to_call[3 + i][1] = new string[2];
                        parameter_rpc_list_to_call[3 + i][1][0] = "login";
                        parameter_rpc_list_to_call[3 + i][1][1] = LoginList[i].ToString();
                        parameter_rpc_list_to_call[3 + i][2] = new string[2];
                        parameter_rpc_list_to_call[3 + i][2][0] = "base_rights";
                        parameter_rpc_list_to_call[3 + i][2][1] = BaseRight;
                        parameter_rpc_list_to_call[3 + i][3] = new string[2];
                        parameter_rpc_list_to_call[3 + i][3][0] = "member_rights";
                        parameter_rpc_list_to_call[3 + i][3][1] = MemberRight;
                    }
                } 
                else 
                {
                    for (int i = 0; i <= LoginList.Count - 1; i ++) 
                    {
                        parameter_rpc_list_to_call[3 + i] = new string [3][];
                        parameter_rpc_list_to_call[3 + i][0] = new string[2];
                        parameter_rpc_list_to_call[3 + i][0][0] = "method";
                        parameter_rpc_list_to_call[3 + i][0][1] = "set_user";
                        parameter_rpc_list_to_call[3 + i][1] = new string[2];
                        parameter_rpc_list_to_call[3 + i][1][0] = "login";
                        parameter_rpc_list_to_call[3 + i][1][1] = LoginList[i].ToString();
                        parameter_rpc_list_to_call[3 + i][2] = new string[2];
                        parameter_rpc_list_to_call[3 + i][2][0] = "member_rights";
                        parameter_rpc_list_to_call[3 + i][2][1] = MemberRight;
                    }
                }

                WebServiceCallerClass webservice_caller_object = new WebServiceCallerClass();
                // One request carries all rows. A non-Hashtable reply throws the cast exception
                // and ends in the outer catch.
                webservice_response = new  HandleWebWeaverWebServiceResponseClass ((Hashtable) webservice_caller_object.RequestFunctionFromWebServiceResultObject(parameter_rpc_list_to_call));

                // Full success refreshes local entries from the user_N records in the same way as
                // the quota method.
                if (webservice_response.GetParameterValueFromHashTable ("result").Equals(true))
                {
                    string User = null;
			
                    for (int i = 0; i <= webservice_response.GetNumberOfReturnedParameters () - 1; i ++) 
                    {
                        try 
                        {
                            if (webservice_response.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                User = "user_" + i.ToString();

                                WebweaverUserClass actual_webweaver_user;
                                Hashtable AddUserData = (Hashtable) webservice_response.GetParameterValueFromHashTable(User);
						
                                actual_webweaver_user = new WebweaverUserClass(AddUserData);
                                for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j++) 
                                {
                                    WebweaverUserClass exising_webweaver_user = (WebweaverUserClass) MainForm.WebweaverUserList [j];
                                    if (exising_webweaver_user.Login.Equals(actual_webweaver_user.Login))
                                    {
                                        MainForm.WebweaverUserList.Remove(exising_webweaver_user);
                                        MainForm.WebweaverUserList.Add(actual_webweaver_user);
                                    }
                                }
                            }
                        } 
                        catch (System.Exception) 
                        {
                        }
                    }
                } 
                else 
                {
                    // Unlike the quota method, RETRY and RESUME share one branch here.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("RETRY") || webservice_response.GetParameterValueFromHashTable("result").Equals("RESUME")) 
                    {
                        string User = null;
                        int number_of_successfully_changed_user = 0;
                        for (int i = 0; i <= webservice_response.GetNumberOfReturnedParameters () - 1; i ++) 
                        {
                            try 
                            {
                                if (webservice_response.GetParameterValueFromHashTable ("user_" + i.ToString()).GetType ().ToString ().Equals ("System.Collections.Hashtable"))
                                {
                                    User = "user_" + i.ToString();
                                    number_of_successfully_changed_user ++;

                                    WebweaverUserClass actual_webweaver_user;
                                    System.Collections.Hashtable AddUserData = (System.Collections.Hashtable) webservice_response.GetParameterValueFromHashTable (User);
			
                                    actual_webweaver_user = new WebweaverUserClass(AddUserData);
                                    for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j ++) 
                                    {
                                        WebweaverUserClass exising_webweaver_user = (WebweaverUserClass) MainForm.WebweaverUserList [j];
                                        if (exising_webweaver_user.Login.Equals(actual_webweaver_user.Login))
                                        {
                                            MainForm.WebweaverUserList.Remove(exising_webweaver_user);
                                            MainForm.WebweaverUserList.Add(actual_webweaver_user);
                                        }
                                    }
                                }   
                            } 
                            catch (Exception) 
                            {
                            }
                        }
                        // Drops one login per returned user record, then recurses. The recursive
                        // call joins the rights strings again from DummyUser, which gives the same
                        // values.
                        LoginList.RemoveRange(0, number_of_successfully_changed_user);
                        SetRightsForNewUsers(LoginList);
                    }
					
                    // ERROR text is looked up and prefixed with USER_RIGHTS before it is logged.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("ERROR")) 
                    {
                        string error = (string) webservice_response.GetParameterValueFromHashTable("error");
                        string errormessage = "USER_RIGHTS - " + WebweaverErrorMessagesClass.GetErrorMessage(error);
                        ErrorLogList.Add (errormessage);
                    }
		
                    // Here FATAL also goes through the message lookup, unlike the quota method,
                    // which logs the raw string.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("FATAL")) 
                    {
                        string error = (string) webservice_response.GetParameterValueFromHashTable("error");
                        string errormessage = "USER_RIGHTS - " + WebweaverErrorMessagesClass.GetErrorMessage(error);
                        ErrorLogList.Add(errormessage);
                    }
                    return;
                }
            }
            catch (System.Exception)
            {
                // Same localized connection failure dialog as the quota method.
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(MainForm));
                MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"), ResourceManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Takes pairs of logins and sends, for each pair, a focus call on the first login followed
        /// by a leave_user call for the second. It returns true only when the server reports full
        /// success, or when a RETRY recursion ends in success. The caller's DeletingList is
        /// shortened in place on RETRY.
        /// </summary>
        bool DeleteUsersFromGroupOrClass(ArrayList DeletingList) 
        {
            HandleWebWeaverWebServiceResponseClass webservice_response=null;

            try 
            {
                //Build Request:
                string[][][] parameter_rpc_list_to_call = null;
            
                // There are two header rows plus two rows per entry. For example, 3 entries give 8
                // rows. There is no institution focus row here; each entry sets its own focus.
                parameter_rpc_list_to_call = new string [2 + DeletingList.Count * 2][][];

                parameter_rpc_list_to_call[0] = new string[2][];
                parameter_rpc_list_to_call[1] = new string[2][];
			
                parameter_rpc_list_to_call[0][0] = new string[2];
                parameter_rpc_list_to_call[0][0][0] = "method";
                parameter_rpc_list_to_call[0][0][1] = "set_session";
                parameter_rpc_list_to_call[0][1] = new string[2];
                parameter_rpc_list_to_call[0][1][0] = "session_id";
                parameter_rpc_list_to_call[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
            
                parameter_rpc_list_to_call[1][0] = new string[2];
                parameter_rpc_list_to_call[1][0][0] = "method";
                parameter_rpc_list_to_call[1][0][1] = "set_options";
                parameter_rpc_list_to_call[1][1] = new string[2];
                parameter_rpc_list_to_call[1][1][0] = "output";
                parameter_rpc_list_to_call[1][1][1] = "serialized";

                // Write cursor into the row array: entry k takes rows 2 + 2k and 3 + 2k.
                int i = 2;

                for (int counter = 0; counter <= DeletingList.Count - 1; counter ++) 
                {
                    // Each entry must itself be an ArrayList. Element 0 is the login to focus, and
                    // element 1 is the login that leaves it. A wrong shape throws, which the outer
                    // catch handles.
                    ArrayList ListViewItemData = (ArrayList) DeletingList [counter];

                    // The focus row has three pairs and the leave row has two. The focus row must
                    // come before its leave row so each leave_user runs after its own set_focus.
                    parameter_rpc_list_to_call[i] = new string[3][];
                    parameter_rpc_list_to_call[i + 1] = new string[2][];

                    parameter_rpc_list_to_call[i][0] = new string[2];
                    parameter_rpc_list_to_call[i][0][0] = "method";
                    parameter_rpc_list_to_call[i][0][1] = "set_focus";
                    parameter_rpc_list_to_call[i][1] = new string[2];
                    parameter_rpc_list_to_call[i][1][0] = "login";
                    // Element 0 becomes the focus target, opened with its "administration" object.
                    parameter_rpc_list_to_call[i][1][1] = ListViewItemData [0].ToString();
                    parameter_rpc_list_to_call[i][2] = new string[2];
                    parameter_rpc_list_to_call[i][2][0] = "object";
                    parameter_rpc_list_to_call[i][2][1] = "administration";

                    parameter_rpc_list_to_call[i + 1][0] = new string[2];
                    parameter_rpc_list_to_call[i + 1][0][0] = "method";
                    parameter_rpc_list_to_call[i + 1][0][1] = "leave_user";
                    parameter_rpc_list_to_call[i + 1][1] = new string[2];
                    parameter_rpc_list_to_call[i + 1][1][0] = "login"; 
                    // Element 1 names the user that leave_user removes from the focused login.
                    parameter_rpc_list_to_call[i + 1][1][1] = ListViewItemData [1].ToString();
                    // Moves past both rows of this entry.
                    i = i + 2;
                }
                WebServiceCallerClass webservice_caller_object = new WebServiceCallerClass();
                webservice_response = new  HandleWebWeaverWebServiceResponseClass ((Hashtable) webservice_caller_object.RequestFunctionFromWebServiceResultObject(parameter_rpc_list_to_call));
                // Boolean true in "result" means the whole batch succeeded.
                if (webservice_response.GetParameterValueFromHashTable("result").Equals(true))
                {
                    return true;
                } 
                else 
                {
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("RETRY")) 
                    {
                        // The number of entries to drop is taken from the count of calls the
                        // server ran successfully, minus the 2 header calls, divided by the 2 calls
                        // per entry. The remaining entries are then sent again.
                        int number_of_deleted_users = Math.Max(0, (webservice_response.GetNumberOfOKCalledFunctions() - 2) / 2);
                        // Example: 3 entries (8 calls) with 5 OK calls give (5 - 2) / 2 = 1, so
                        // one entry is dropped. The second entry's focus call succeeded, but the
                        // whole entry is sent again. With 1 OK call, -1 / 2 truncates to 0, and
                        // Math.Max also keeps the value at least 0.
                        DeletingList.RemoveRange(0, number_of_deleted_users);
                        // The result of the shorter batch becomes this call's result.
                        return DeleteUsersFromGroupOrClass(DeletingList);
                    }

                    // RESUME has no handling here, so it falls through to the final return false.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("RESUME")) 
                    {
                    }
				
                    // ERROR is logged as the looked-up message only, with no prefix, and reported
                    // as failure.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("ERROR")) 
                    {
                        string error = (string) webservice_response.GetParameterValueFromHashTable("error");
                        ErrorLogList.Add (WebweaverErrorMessagesClass.GetErrorMessage(error));
                        return false;
                    }
		
                    // FATAL is treated the same as ERROR: look up the message, log it, return
                    // false.
                    if (webservice_response.GetParameterValueFromHashTable("result").Equals("FATAL")) 
                    {
                        string error = (string) webservice_response.GetParameterValueFromHashTable("error");
                        ErrorLogList.Add (WebweaverErrorMessagesClass.GetErrorMessage(error));
                        return false;
                    }
                }
            } 
            catch (System.Exception) 
            {
                // Exceptions show the connection dialog and count as failure.
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(MainForm));
                MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"), ResourceManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Reached for RESUME or any status string not tested above.
            return false;
        }
	
        /// <summary>
        /// Returns true when no two items share the text of sub-item 2, and false on the first
        /// repeat. The comparison is exact and case-sensitive, because the Hashtable uses default
        /// string equality.
        /// </summary>
        bool TestForDoubleLoginNames(ArrayList ListViewItemsList) 
        {
            // The Hashtable works only as a set of texts already seen; keys and values are the
            // same.
            Hashtable AlreadyTestedDataHash = new Hashtable();
		
            for (int i = 0; i <= ListViewItemsList.Count - 1; i ++) 
            {
                // The cast sits outside the try, so a non-ListViewItem element throws to the
                // caller instead of returning false.
                ListViewItem ActualItem = (ListViewItem) ListViewItemsList [i];
                try 
                {
                    // Hashtable.Add throws on a duplicate key, and that exception is the duplicate
                    // signal. For "anna", "ben", "anna", the third Add throws and the method
                    // returns false. An item with fewer than three sub-items also throws here and
                    // returns false.
                    AlreadyTestedDataHash.Add (ActualItem.SubItems [2].Text, ActualItem.SubItems [2].Text);
                } 
                catch (System.Exception) 
                {
                    return false;
                }
            }
            // Every text was new. An empty list also gives true.
            return true;
        }
	#endregion
	#region protected methodes
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Only an explicit Dispose passes true, so managed components are released only then and
		// not during finalization.
		if( disposing )
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		// The base Form still runs its own cleanup after the components container is released.
		base.Dispose(disposing);
	}
	#endregion
	#endregion
    }
}
