/*
 * Turns the user list in MainForm.WebweaverUserList into string tables for export, one row per
 * user holding first name, rest of name, login and the logins of the groups and classes the user
 * belongs to. Each public method first asks the web service for the members of every group (role
 * 18) and class (role 19) through GetMemberList, which pages through the answer and fills one list
 * per group or class in listOfAllGroupsAndClasses. Membership columns are then found by scanning
 * those lists for the user's login. ExportMemberListIntoStructure sorts rows into seven sets in
 * ExportStructure, while the two IntoOneFile methods fill one flat list in ExportRows, optionally
 * with a role text column. All web calls share the static session id in the configuration class,
 * which true and RESUME answers replace, so requests run strictly one after another.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PriveTix;
using MideTec;

namespace AdminClient
{
    /// <summary>
    /// Holds the export result in public properties that callers read after calling one of the
    /// export methods; nothing is written to disk here.
    /// </summary>
    public class ExportMemberList
    {
        /// <summary>
        /// Role numbers compared with WebweaverUser.RoleNumber; users with any other role number
        /// are left out of ExportStructure but still reach ExportRows in
        /// ExportMemberListIntoOneFile.
        /// </summary>
        private const int TeacherRole = 0;
        private const int PupilRole = 1;
        private const int PartnerRole = 2;
        private const int Role3 = 3;
        /// <summary>
        /// Users with these two role numbers are treated as groups and classes: their logins are
        /// used as the focus when fetching members.
        /// </summary>
        private const int GroupRole = 18;
        private const int ClassRole = 19;

        /// <summary>
        /// One inner list per group or class, with the group or class login at index 0 and its
        /// member logins from index 1 on, for example ["7a", "anna", "ben"]. Every public method
        /// only appends to it, so its contents stay for the life of the instance.
        /// </summary>
        private List<List<string>> listOfAllGroupsAndClasses;
        
        /// <summary>
        /// Flat row list filled by ExportSelectedMembersIntoOneFile and
        /// ExportMemberListIntoOneFile; rows differ in length because each membership adds one
        /// column.
        /// </summary>
        public List<List<string>> ExportRows
        {
            get;
            set;
        }

        /// <summary>
        /// Outer index selects the role set as listed in the summary of
        /// ExportMemberListIntoStructure, then row, then column.
        /// </summary>
        public List<List<List<string>>> ExportStructure
        {
            get;
            set;
        }
        
        /// <summary>
        /// All three lists start empty so the export methods can append without null checks.
        /// </summary>
        public ExportMemberList()
        {
            ExportRows = new List<List<string>>();
            ExportStructure = new List<List<List<string>>>();
            listOfAllGroupsAndClasses = new List<List<string>>();
        }

        /// <summary>
        /// Fills ExportStructure with seven row sets in a fixed order: role 0 (teachers), role 1, role 2,
        /// role 3, groups, classes, external users. Readers depend on this index order, so it must
        /// be kept when a set is added. The method always returns true, even when a member list
        /// fetch failed.
        /// </summary>
        public bool ExportMemberListIntoStructure()
        {

            // The membership lists must be complete before any row is built, because every row's
            // group and class columns are looked up in them.
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == GroupRole || user.RoleNumber == ClassRole)
                {
                    List<string> groupOrClassUserList = new List<string>();
                    groupOrClassUserList.Add(user.Login);
                    // Offset 0 starts the paging; GetMemberList appends each page to the list
                    // passed in, right after the group or class login at index 0. Its result is
                    // not checked, so a failed fetch leaves only the login in the list.
                    GetMemberList(0,user.Login, groupOrClassUserList, false);
                    listOfAllGroupsAndClasses.Add(groupOrClassUserList);
                }             
            }

            // Teacher rows have the columns first name, rest of name, login, then one column per
            // group or class that lists the login.
            List<List<string>> teacherExportRows = new List<List<string>>();
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == TeacherRole)
                {
                    // External teachers are left out here and appear only, by login, in the last
                    // set.
                    if (!user.IsExternalMember)
                    {
                        List<string> exportRow = new List<string>();
                        // Splits on single spaces: "Anna Maria Schulz" gives "Anna" as the first
                        // column and " Maria Schulz" as the second, with a leading space; "Anna"
                        // alone gives an empty second column.
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);

                        // Index 0 is skipped by starting at 1, so a user whose login equals a
                        // group login is not counted as its own member.
                        foreach (List<string> groupOrClassUserList in listOfAllGroupsAndClasses)
                        {
                            for (int i = 1; i < groupOrClassUserList.Count; i++)
                            {
                                if (user.Login == groupOrClassUserList[i])
                                {
                                    // A user in two groups gets two extra columns, in the order
                                    // the groups appear in WebweaverUserList; a login listed twice
                                    // in the same group adds that group twice.
                                    exportRow.Add(groupOrClassUserList[0]);
                                }
                            }
                        }
                        teacherExportRows.Add(exportRow);                        
                    }                           
                }
            }
            // Added even when empty, so the set indexes stay fixed regardless of which roles
            // exist.
            ExportStructure.Add(teacherExportRows);

            // Filled from PupilRole (1). This is
            // the second set in the structure.
            List<List<string>> pupilExportRows = new List<List<string>>();
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == PupilRole)
                {
                    if (!user.IsExternalMember)
                    {
                        List<string> exportRow = new List<string>();
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);

                        foreach (List<string> groupOrClassUserList in listOfAllGroupsAndClasses)
                        {
                            for (int i = 1; i < groupOrClassUserList.Count; i++)
                            {
                                if (user.Login == groupOrClassUserList[i])
                                {
                                    exportRow.Add(groupOrClassUserList[0]);
                                }
                            }
                        }
                        pupilExportRows.Add(exportRow);
                    }                                     
                }
            }
            ExportStructure.Add(pupilExportRows);
            
            // Third set, built the same way as the teacher set but from PartnerRole (2).
            List<List<string>> partnerExportRows = new List<List<string>>();
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == PartnerRole)
                {
                    if (!user.IsExternalMember)
                    {
                        List<string> exportRow = new List<string>();
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);

                        foreach (List<string> groupOrClassUserList in listOfAllGroupsAndClasses)
                        {
                            for (int i = 1; i < groupOrClassUserList.Count; i++)
                            {
                                if (user.Login == groupOrClassUserList[i])
                                {
                                    exportRow.Add(groupOrClassUserList[0]);
                                }
                            }
                        }
                        partnerExportRows.Add(exportRow);
                    }
                }
            }
            ExportStructure.Add(partnerExportRows);

            // Role3 (3) goes into the fourth set.
            List<List<string>> role3ExportRows = new List<List<string>>();
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == Role3)
                {
                    if (!user.IsExternalMember)
                    {
                        List<string> exportRow = new List<string>();
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);

                        foreach (List<string> groupOrClassUserList in listOfAllGroupsAndClasses)
                        {
                            for (int i = 1; i < groupOrClassUserList.Count; i++)
                            {
                                if (user.Login == groupOrClassUserList[i])
                                {
                                    exportRow.Add(groupOrClassUserList[0]);
                                }
                            }
                        }
                        role3ExportRows.Add(exportRow);
                    }
                }
            }
            ExportStructure.Add(role3ExportRows);
            
            //Alle Gruppen ermitteln
            List<List<string>> groupExportRows = new List<List<string>>();
            // Group rows carry no membership columns; the first two columns come from splitting
            // the group's FullName like a person's name.
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if(user.RoleNumber == GroupRole)
                {
                    if (!user.IsExternalMember)
                    {
                        List<string> exportRow = new List<string>();
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);
                        // Only first name, rest of name and login; listOfAllGroupsAndClasses is
                        // not scanned for groups or classes.
                        groupExportRows.Add(exportRow);                        
                    }                
                }               
            }
            ExportStructure.Add(groupExportRows);
                       
            //Alle Classen ermitteln
            List<List<string>> classExportRows = new List<List<string>>();
            // Sixth set, built like the group set from ClassRole (19).
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == ClassRole)
                {
                    if (!user.IsExternalMember)
                    {
                        List<string> exportRow = new List<string>();
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);
                        classExportRows.Add(exportRow);                        
                    }                  
                }
            }            
            ExportStructure.Add(classExportRows);

            //Alle externen Benutzer ermitteln
            List<List<string>> externalUserExportRows = new List<List<string>>();
            // Seventh set: every external user, whatever the role number, including external
            // groups and classes, since no role is checked.
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.IsExternalMember)
                {
                    List<string> exportRow = new List<string>();
                    // External rows have a single column, the login.
                    exportRow.Add(user.Login);
                    externalUserExportRows.Add(exportRow);                                     
                }
            }  
            ExportStructure.Add(externalUserExportRows);

            // Callers cannot tell from the result whether a member fetch failed; GetMemberList
            // already shows its own message box in that case.
            return true;
        }

        /// <summary>
        /// Builds ExportRows only for the logins in shownMembers, in the order given there. With
        /// exportWithUserRole the fourth column is the role text and membership columns follow it.
        /// </summary>
        public void ExportSelectedMembersIntoOneFile(bool exportWithUserRole, List<string> shownMembers)
        {
            // Same membership fetch as in ExportMemberListIntoStructure; it runs again on each
            // call.
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == GroupRole || user.RoleNumber == ClassRole)
                {
                    List<string> groupOrClassUserList = new List<string>();
                    groupOrClassUserList.Add(user.Login);
                    GetMemberList(0,user.Login, groupOrClassUserList, false);
                    listOfAllGroupsAndClasses.Add(groupOrClassUserList);
                }             
            }

            foreach (string login in shownMembers)
            {
                WebweaverUser currentUser = null;
                // The loop does not stop at the first match, so if two users share a login the
                // last one in WebweaverUserList is used.
                foreach(WebweaverUser user in MainForm.WebweaverUserList)
                {
                    if (user.Login == login)
                    {
                        currentUser = user;
                    }
                }
                // Internal members get membership columns; external members get the name, login
                // and optional role columns only.
                if (!currentUser.IsExternalMember)
                {
                    List<string> exportRow = new List<string>();
                    string[] memberFirstNameRest = currentUser.FullName.Split(' ');
                    exportRow.Add(memberFirstNameRest[0]);
                    string memberRest = string.Empty;
                    for (int i = 1; i < memberFirstNameRest.Length; i++)
                    {
                        memberRest = memberRest + " " + memberFirstNameRest[i];
                    }
                    exportRow.Add(memberRest);
                    exportRow.Add(currentUser.Login);

                    // Placed before the membership columns so that the role always sits at a fixed
                    // column when requested.
                    if (exportWithUserRole)
                    {
                        exportRow.Add(currentUser.GetUserRoleString());
                    }

                    foreach (List<string> groupOrClassUserList in listOfAllGroupsAndClasses)
                    {
                        for (int i = 1; i < groupOrClassUserList.Count; i++)
                        {
                            if (currentUser.Login == groupOrClassUserList[i])
                            {
                                exportRow.Add(groupOrClassUserList[0]);
                            }
                        }
                    }
                    ExportRows.Add(exportRow);
                }
                else
                {
                    // External branch: same name split and login, but listOfAllGroupsAndClasses is
                    // not scanned.
                    List<string> exportRow = new List<string>();
                    string[] memberFirstNameRest = currentUser.FullName.Split(' ');
                    exportRow.Add(memberFirstNameRest[0]);
                    string memberRest = string.Empty;
                    for (int i = 1; i < memberFirstNameRest.Length; i++)
                    {
                        memberRest = memberRest + " " + memberFirstNameRest[i];
                    }
                    exportRow.Add(memberRest);
                    exportRow.Add(currentUser.Login);
                    if (exportWithUserRole)
                    {
                        exportRow.Add(currentUser.GetUserRoleString());
                    }
                    ExportRows.Add(exportRow);
                }
            }
        }
        
        /// <summary>
        /// Exports every user that is not a group or class into ExportRows, in WebweaverUserList
        /// order, with the optional role column after the login.
        /// </summary>
        public void ExportMemberListIntoOneFile(bool exportWithUserRole)
        {
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                if (user.RoleNumber == GroupRole || user.RoleNumber == ClassRole)
                {
                    List<string> groupOrClassUserList = new List<string>();
                    groupOrClassUserList.Add(user.Login);
                    GetMemberList(0,user.Login, groupOrClassUserList, false);
                    listOfAllGroupsAndClasses.Add(groupOrClassUserList);
                }             
            }
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
                // Groups and classes themselves never get a row here, whether external or not;
                // they only show up as membership columns of other rows.
                if (user.RoleNumber != GroupRole && user.RoleNumber != ClassRole)
                {
                    if (!user.IsExternalMember)
                    {
                        List<string> exportRow = new List<string>();
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);

                        if (exportWithUserRole)
                        {
                            exportRow.Add(user.GetUserRoleString());
                        }
                        
                        foreach (List<string> groupOrClassUserList in listOfAllGroupsAndClasses)
                        {
                            for (int i = 1; i < groupOrClassUserList.Count; i++)
                            {
                                if (user.Login == groupOrClassUserList[i])
                                {
                                    exportRow.Add(groupOrClassUserList[0]);
                                }
                            }
                        }
                        ExportRows.Add(exportRow);
                    }
                    else
                    {
                        // External members are built here exactly as in the internal branch,
                        // membership columns included, unlike in ExportSelectedMembersIntoOneFile.
                        List<string> exportRow = new List<string>();
                        string[] memberFirstNameRest = user.FullName.Split(' ');
                        exportRow.Add(memberFirstNameRest[0]);
                        string memberRest = string.Empty;
                        for (int i = 1; i < memberFirstNameRest.Length; i++)
                        {
                            memberRest = memberRest + " " + memberFirstNameRest[i];
                        }
                        exportRow.Add(memberRest);
                        exportRow.Add(user.Login);
                        if (exportWithUserRole)
                        {
                            exportRow.Add(user.GetUserRoleString());
                        }
                        foreach (List<string> groupOrClassUserList in listOfAllGroupsAndClasses)
                        {
                            for (int i = 1; i < groupOrClassUserList.Count; i++)
                            {
                                if (user.Login == groupOrClassUserList[i])
                                {
                                    exportRow.Add(groupOrClassUserList[0]);
                                }
                            }
                        }
                        ExportRows.Add(exportRow);
                    }
                }
            }
        }

        

        /// <summary>
        /// Fetches the member logins of the group or class currentLogin, starting at offset, and
        /// appends them to groupOrClassUserList. It calls itself for further pages, so a full fetch
        /// may make several web calls. Returns false only when an exception was caught; error
        /// answers still return true.
        /// </summary>
        private bool GetMemberList(int offset, string currentLogin, List<string> groupOrClassUserList, bool bMember)
        {
            bool returnValue;
            try
            {
                // The request has four parts in this order: session, options, focus and the user
                // query; the service reads them as one call.
                string[][][] loadUsersRequestXml = new string[4][][];
                // Uses the session id left by the previous answer, which is why calls must not
                // overlap.
                loadUsersRequestXml[0] = MideTec.DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
                loadUsersRequestXml[1] = MideTec.DataTypes.SetOptions(string.Empty);
                // The focus on the group or class login makes the user query return that object's
                // members.
                loadUsersRequestXml[2] = MideTec.DataTypes.SetFocus("administration", currentLogin);
                // Every caller in this class passes false for bMember.
                loadUsersRequestXml[3] = MideTec.DataTypes.GetUsers(null, offset.ToString(), null, bMember);
                WebServiceCaller loadClassesUsersCaller = new WebServiceCaller();
                // The raw answer is cast to a Hashtable; any other type throws and ends in the
                // catch block below.
                HandleWebWeaverWebServiceResponse loadAllClassesUserListResponse = new HandleWebWeaverWebServiceResponse((System.Collections.Hashtable)loadClassesUsersCaller.RequestFunctionFromWebServiceResultObject(loadUsersRequestXml));
                // A true result marks the last page. The session id is refreshed here and on
                // RESUME, because the following call depends on the id the service returns.
                if (loadAllClassesUserListResponse.GetParameterBoolFromHashTable("result") == true)
                {

                    // Replaced before reading users, so the next request, in this or another
                    // method, sends the id from this answer.
                    PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)loadAllClassesUserListResponse.GetParameterValueFromHashTable("session_id");
                    // Each entry in "users" is a Hashtable; only its "login" value is kept,
                    // appended after what earlier pages added.
                    foreach (System.Collections.Hashtable loadClassesUsersResult in (System.Collections.ArrayList)loadAllClassesUserListResponse.GetParameterValueFromHashTable("users"))
                    {
                        groupOrClassUserList.Add((string)loadClassesUsersResult["login"]);
                    }

                }
                else if (loadAllClassesUserListResponse.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                {
                    // RESUME means more pages follow; this page's logins are added first, then the
                    // next page is requested.
                    int newOffset = 0;
                    PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)loadAllClassesUserListResponse.GetParameterValueFromHashTable("session_id");
                    foreach (System.Collections.Hashtable loadClassesUsersResult in (System.Collections.ArrayList)loadAllClassesUserListResponse.GetParameterValueFromHashTable("users"))
                    {
                        groupOrClassUserList.Add((string)loadClassesUsersResult["login"]);
                    }
                    
                    // The next offset comes from the service, not from counting the logins
                    // received, so paging follows the server's count.
                    newOffset = Convert.ToInt32(loadAllClassesUserListResponse.GetParameterValueFromHashTable("offset"));
                    // Recursion, one level per page; the same list is passed on, so all pages land
                    // in it in order. The result of the inner call is ignored.
                    GetMemberList(newOffset, currentLogin, groupOrClassUserList, bMember);
                }
                // Checked separately from the branches above, so an ERROR or FATAL answer adds no
                // logins but still shows the service's error text.
                if (loadAllClassesUserListResponse.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
                    loadAllClassesUserListResponse.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)loadAllClassesUserListResponse.GetParameterValueFromHashTable("error")),
                                    WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Set after error answers too, so only an exception yields false.
                returnValue = true;
            }
            catch (Exception)
            {
                // Any exception, including a missing "result" value or a failed cast, ends here
                // with a general connection failure message; logins added by earlier pages stay in
                // the list.
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                                WebweaverResources.GetString("Admin.ConnectionFailure.Title"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                returnValue = false;
            }
            // Single exit so that both the normal path and the catch block return through the same
            // variable.
            return returnValue;
        }


    }
}
