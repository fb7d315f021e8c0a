/*
 * Turns the shared user list in MainForm.WebweaverUserList into row lists for an export. Each row
 * holds the first token of the full name, the rest of the name and the login. Depending on the
 * method and role, a row also gets the login of every class or group admin whose member list
 * contains that user. Each of the three export methods first asks the web service, through
 * GetMemberList, for the members of every role 18 and 19 user, and keeps them in
 * ListOfAllGroupsAndClasses, because the row building looks admins up there.
 * ExportMemberListIntoStructure fills ExportStructure with one list per role, while the other two
 * methods fill the flat ExportRows, optionally with a role string. GetMemberList follows paged
 * replies by recursion and writes each returned session id back to the shared configuration before
 * the next request.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using Webweaver;

namespace AdminClient
{
	/// <summary>
	/// Builds the member lists used for the export.
	/// </summary>
	public class ExportMemberListClass
	{
		/// <summary>
		/// Each entry is an ArrayList whose index 0 holds an admin login and whose later entries
		/// hold the member logins GetMemberList returned for that admin, which is why every lookup
		/// loop below starts at index 1. Entries are only ever appended, including across calls on
		/// the same instance.
		/// </summary>
		private ArrayList ListOfAllGroupsAndClasses	= new ArrayList();

        /// <summary>
        /// Stores all Member Rows, which have to be exported
        /// </summary>
        public ArrayList ExportRows = new ArrayList();
        
        /// <summary>
        /// Stores the members grouped by role
        /// </summary>
		public ArrayList ExportStructure = new ArrayList();

        /// <summary>
        /// The Klasselistenverwaltung requests all <b>members </b>(AND NOT the
        /// external activities), therefore even a class admin has to be
        /// a member. The admin becomes a further user at the end of the Class Member List.
        /// I want to hide him from the export excel sheet...So in order not
        /// to lock the group grid size, I use a special method to get the member list!
        /// </summary>
		public bool ExportMemberListIntoStructure()
		{
			// This loop has to run before the role loops, since they read
			// ListOfAllGroupsAndClasses to find each user's classes and groups; it makes at least
			// one web service request per role 18 or 19 user.
			for(int CountAdmins=0;CountAdmins<=MainForm.WebweaverUserList.Count-1;CountAdmins++)
			{
				///I get the class and group administrators an their respective member lists
				WebweaverUserClass tmpWebweaverUserOriginal = (WebweaverUserClass)MainForm.WebweaverUserList[CountAdmins];
				if(tmpWebweaverUserOriginal.RoleNumber.ToString()=="18" || tmpWebweaverUserOriginal.RoleNumber.ToString()=="19")
				{
					ArrayList tmpMemberList = new ArrayList();
					// The admin's own login goes in first so that index 0 names the class or
					// group, and GetMemberList then appends its members after it, starting from
					// offset 0.
					tmpMemberList.Add(tmpWebweaverUserOriginal.Login);
					// The return value is ignored, so after a failed request the list holds just
					// the admin login and still counts as a class or group with no members.
					this.GetMemberList(0,tmpWebweaverUserOriginal.Login,tmpMemberList);
					ListOfAllGroupsAndClasses.Add(tmpMemberList);
				}
			}

			//Get all users with role 0/students
			ArrayList tmpRoleList = new ArrayList();
            // Each role loop scans the whole user list again, so within one role the rows keep the
            // order of MainForm.WebweaverUserList.
            for (int CountRoles = 0; CountRoles <= MainForm.WebweaverUserList.Count - 1; CountRoles++)
            {
                WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
                if (tmpUserRole.RoleNumber.ToString() == "0")
                {
                    // External members are left out of every role list whatever their role; they
                    // appear only in the last list, as login-only rows.
                    if (tmpUserRole.IsExternalMember.ToString() == "False")
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        // Example: FullName "First Middle Last" splits into First, Middle and
                        // Last, and index 0, "First", becomes the first column.
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);

                        ///Becomes the full name
                        String FullName = "";
                        // Each remaining token is prefixed with a space, so "First Middle Last"
                        // yields " Middle Last" with a leading space, and a one-word name yields
                        // an empty string. Two spaces in a row give an empty token and therefore
                        // an extra space.
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);
                        myAlInner.Add(tmpUserRole.Login);
                        ///Search through all the classes/groups
                        for (int tmpCountGroupsClasses = 0; tmpCountGroupsClasses <= (ListOfAllGroupsAndClasses.Count - 1); tmpCountGroupsClasses++)
                        {
                            ArrayList tmpSearchGroup = (ArrayList)ListOfAllGroupsAndClasses[tmpCountGroupsClasses];
                            // A user found in several member lists gets one extra column per
                            // match, in the order the admins occur in the user list; a user found
                            // in none keeps exactly three columns.
                            for (int tmpCountUser = 1; tmpCountUser <= tmpSearchGroup.Count - 1; tmpCountUser++)
                            {
                                if (tmpUserRole.Login == tmpSearchGroup[tmpCountUser].ToString())
                                {
                                    myAlInner.Add(tmpSearchGroup[0].ToString());
                                }
                            }
                        }
                        tmpRoleList.Add(myAlInner);
                    }
                }
            }
            // ExportStructure is positional: this role 0 list is index 0, followed by roles 1, 2,
            // 3, 18, 19 and the external members at indexes 1 to 6, an order fixed only by the
            // sequence of these Add calls.
            ExportStructure.Add(tmpRoleList);

			//Get all users with role 1/trainer
			ArrayList tmpRoleListOne = new ArrayList();
			for(int CountRoles=0;CountRoles<=MainForm.WebweaverUserList.Count-1;CountRoles++)
			{
				WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
				// Same row shape as the role 0 list: first name token, remainder of the name,
				// login, then the matching admin logins.
				if(tmpUserRole.RoleNumber.ToString()=="1")
				{
                    if (tmpUserRole.IsExternalMember.ToString() == "False")
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);
                        String FullName = "";
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);

                        myAlInner.Add(tmpUserRole.Login);

                        ///Search through all the classes/groups
                        for (int tmpCountGroupsClasses = 0; tmpCountGroupsClasses <= (ListOfAllGroupsAndClasses.Count - 1); tmpCountGroupsClasses++)
                        {
                            ArrayList tmpSearchGroup = (ArrayList)ListOfAllGroupsAndClasses[tmpCountGroupsClasses];
                            for (int tmpCountUser = 1; tmpCountUser <= tmpSearchGroup.Count - 1; tmpCountUser++)
                            {
                                if (tmpUserRole.Login == tmpSearchGroup[tmpCountUser].ToString())
                                {
                                    myAlInner.Add(tmpSearchGroup[0].ToString());
                                }
                            }
                        }
                        tmpRoleListOne.Add(myAlInner);
                    }
				}
			}
			// Index 1 of ExportStructure.
			ExportStructure.Add(tmpRoleListOne);

			//Get all users with role 2/assistant
			ArrayList tmpRoleListTwo = new ArrayList();
			for(int CountRoles=0;CountRoles<=MainForm.WebweaverUserList.Count-1;CountRoles++)
			{
				WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
				// Same row shape as the role 0 and role 1 lists.
				if(tmpUserRole.RoleNumber.ToString()=="2")
				{
                    if (tmpUserRole.IsExternalMember.ToString() == "False")
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);
                        String FullName = "";
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);

                        myAlInner.Add(tmpUserRole.Login);
                        ///Search through all the classes/groups
                        for (int tmpCountGroupsClasses = 0; tmpCountGroupsClasses <= (ListOfAllGroupsAndClasses.Count - 1); tmpCountGroupsClasses++)
                        {
                            ArrayList tmpSearchGroup = (ArrayList)ListOfAllGroupsAndClasses[tmpCountGroupsClasses];
                            for (int tmpCountUser = 1; tmpCountUser <= tmpSearchGroup.Count - 1; tmpCountUser++)
                            {
                                if (tmpUserRole.Login == tmpSearchGroup[tmpCountUser].ToString())
                                {
                                    myAlInner.Add(tmpSearchGroup[0].ToString());
                                }
                            }
                        }
                        tmpRoleListTwo.Add(myAlInner);
                    }
				}
			}
			// Index 2 of ExportStructure.
			ExportStructure.Add(tmpRoleListTwo);

			//Get all users with role 3/coordinator
			ArrayList tmpRoleListThree = new ArrayList();
			for(int CountRoles=0;CountRoles<=MainForm.WebweaverUserList.Count-1;CountRoles++)
			{
				WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
				if(tmpUserRole.RoleNumber.ToString()=="3")
				{
                    if (tmpUserRole.IsExternalMember.ToString() == "False")
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);

                        String FullName = "";
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);

                        myAlInner.Add(tmpUserRole.Login);

                        ///Search through all the classes/groups
                        for (int tmpCountGroupsClasses = 0; tmpCountGroupsClasses <= (ListOfAllGroupsAndClasses.Count - 1); tmpCountGroupsClasses++)
                        {
                            ArrayList tmpSearchGroup = (ArrayList)ListOfAllGroupsAndClasses[tmpCountGroupsClasses];
                            for (int tmpCountUser = 1; tmpCountUser <= tmpSearchGroup.Count - 1; tmpCountUser++)
                            {
                                if (tmpUserRole.Login == tmpSearchGroup[tmpCountUser].ToString())
                                {
                                    myAlInner.Add(tmpSearchGroup[0].ToString());
                                }
                            }
                        }
                        tmpRoleListThree.Add(myAlInner);
                    }
				}
			}
			// Index 3 of ExportStructure.
			ExportStructure.Add(tmpRoleListThree);

			//Get all users with role 18/class admin
			ArrayList tmpRoleListFour = new ArrayList();
			for(int CountRoles=0;CountRoles<=MainForm.WebweaverUserList.Count-1;CountRoles++)
			{
				WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
				// Admin rows get no class or group lookup, so each row has exactly three columns:
				// first name token, rest of the name and login.
				if(tmpUserRole.RoleNumber.ToString()=="18")
				{
                    if (tmpUserRole.IsExternalMember.ToString() == "False")
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);

                        String FullName = "";
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);
                        myAlInner.Add(tmpUserRole.Login);
                        tmpRoleListFour.Add(myAlInner);
                    }
				}
			}
			// Index 4 of ExportStructure.
			ExportStructure.Add(tmpRoleListFour);

			//Get all users with role 19/group admin
			ArrayList tmpRoleListFive = new ArrayList();
			for(int CountRoles=0;CountRoles<=MainForm.WebweaverUserList.Count-1;CountRoles++)
			{
				WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
				// Same three-column shape as the role 18 list, without a class or group lookup.
				if(tmpUserRole.RoleNumber.ToString()=="19")
				{
                    if (tmpUserRole.IsExternalMember.ToString() == "False")
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);

                        String FullName = "";
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);

                        myAlInner.Add(tmpUserRole.Login);
                        tmpRoleListFive.Add(myAlInner);
                    }
				}
			}
			// Index 5 of ExportStructure.
			ExportStructure.Add(tmpRoleListFive);

			ArrayList tmpRoleListSix = new ArrayList();
			//Get all external members
			for(int CountRoles=0;CountRoles<=MainForm.WebweaverUserList.Count-1;CountRoles++)
			{
				WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
				// This test ignores RoleNumber, so an external member of any role lands here, and
				// the row holds only the login, unlike the rows of the other lists.
				if(tmpUserRole.IsExternalMember.ToString()=="True")
				{
					ArrayList myAlInner = new ArrayList();
					myAlInner.Add(tmpUserRole.Login);
					tmpRoleListSix.Add(myAlInner);
				}
			}
			// Index 6, the last list in ExportStructure.
			ExportStructure.Add(tmpRoleListSix);
			// Returns true on every path; failures inside GetMemberList show their own message box
			// and do not change this result.
			return true;
		}

		/// <summary>
		/// Builds one ExportRows entry per item in ShownMembers, in that order, after fetching the
		/// admin member lists. Each item must match a login in MainForm.WebweaverUserList. The row
		/// layout is first name token, rest of the name, login, an optional role string, then admin
		/// logins for internal users only.
		/// </summary>
		public void ExportSelectedMembersIntoOneFile(bool ExportWithUserRole,ArrayList ShownMembers)
		{
            //Get all users with role 18/class admin and role 19/group admin
            for (int CountAdmins = 0; CountAdmins <= MainForm.WebweaverUserList.Count - 1; CountAdmins++)
            {
                ///I get the class and group administrators an their respective member lists
                WebweaverUserClass tmpWebweaverUserOriginal = (WebweaverUserClass)MainForm.WebweaverUserList[CountAdmins];
                if (tmpWebweaverUserOriginal.RoleNumber.ToString() == "18" || tmpWebweaverUserOriginal.RoleNumber.ToString() == "19")
                {
                    ArrayList tmpMemberList = new ArrayList();
                    tmpMemberList.Add(tmpWebweaverUserOriginal.Login);
                    this.GetMemberList(0, tmpWebweaverUserOriginal.Login, tmpMemberList);
                    ListOfAllGroupsAndClasses.Add(tmpMemberList);
                }
            }


			for(int CountShownMembers=0;CountShownMembers<=(ShownMembers.Count-1);CountShownMembers++)
			{
				// Items are read through ToString, so ShownMembers may hold any objects whose text
				// is a login.
				String tmpStringUser = ShownMembers[CountShownMembers].ToString();
				WebweaverUserClass tmpUserRole = null;
                // The scan does not stop at the first hit, so if a login occurs twice the last
                // matching user is the one exported.
                for (int CountRoles = 0; CountRoles <= MainForm.WebweaverUserList.Count - 1; CountRoles++)
                {
                    WebweaverUserClass tmpWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
                    if (tmpWebweaverUser.Login == tmpStringUser)
                    {
                        tmpUserRole = tmpWebweaverUser;
                    }
                }
                if (tmpUserRole.IsExternalMember.ToString() == "False")
                {
                    ArrayList myAlInner = new ArrayList();
                    String tmpString = tmpUserRole.FullName;
                    String[] tmpSplit = tmpString.Split(' ');
                    myAlInner.Add(tmpSplit[0]);

                    ///Becomes the full name
                    String FullName = "";
                    // Same name splitting as elsewhere: "First Middle Last" gives "First" and "
                    // Middle Last".
                    for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                    {
                        FullName = FullName + ' ' + tmpSplit[tmpCount];
                    }
                    myAlInner.Add(FullName);
                    myAlInner.Add(tmpUserRole.Login);
                    // With ExportWithUserRole the role string sits at index 3, and admin logins
                    // start at index 4; without it they start at index 3.
                    if (ExportWithUserRole == true)
                    {
                        myAlInner.Add(tmpUserRole.GetUserRoleString());
                    }
                    ///Search through all the classes/groups
                    for (int tmpCountGroupsClasses = 0; tmpCountGroupsClasses <= (ListOfAllGroupsAndClasses.Count - 1); tmpCountGroupsClasses++)
                    {
                        // Lookup starts at index 1 of each list so the admin's own login at index
                        // 0 is not treated as a member.
                        ArrayList tmpSearchGroup = (ArrayList)ListOfAllGroupsAndClasses[tmpCountGroupsClasses];
                        for (int tmpCountUser = 1; tmpCountUser <= tmpSearchGroup.Count - 1; tmpCountUser++)
                        {
                            if (tmpUserRole.Login == tmpSearchGroup[tmpCountUser].ToString())
                            {
                                myAlInner.Add(tmpSearchGroup[0].ToString());
                            }
                        }
                    }
                    ExportRows.Add(myAlInner);
                }
                else
                {
                    // External members get the same name, login and optional role columns but no
                    // class or group lookup, so their rows never carry admin logins.
                    ArrayList myAlInner = new ArrayList();
                    String tmpString = tmpUserRole.FullName;
                    String[] tmpSplit = tmpString.Split(' ');
                    myAlInner.Add(tmpSplit[0]);

                    ///Becomes the full name
                    String FullName = "";
                    for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                    {
                        FullName = FullName + ' ' + tmpSplit[tmpCount];
                    }
                    myAlInner.Add(FullName);
                    myAlInner.Add(tmpUserRole.Login);
                    if (ExportWithUserRole == true)
                    {
                        myAlInner.Add(tmpUserRole.GetUserRoleString());
                    }
                    ExportRows.Add(myAlInner);
                }
			}
		}

		/// <summary>
		/// Builds ExportRows for every user except roles 18 and 19, in user-list order, after
		/// fetching the admin member lists. Unlike ExportSelectedMembersIntoOneFile, external
		/// members here get the admin columns too.
		/// </summary>
		public void ExportMemberListIntoOneFile(bool ExportWithUserRole)
		{
			//Get all users with role 18/class admin and role 19/group admin
			for(int CountAdmins=0;CountAdmins<=MainForm.WebweaverUserList.Count-1;CountAdmins++)
			{
				///I get the class and group administrators an their respective member lists
				WebweaverUserClass tmpWebweaverUserOriginal = (WebweaverUserClass)MainForm.WebweaverUserList[CountAdmins];
                if (tmpWebweaverUserOriginal.RoleNumber.ToString() == "18" || tmpWebweaverUserOriginal.RoleNumber.ToString() == "19")
				{
					ArrayList tmpMemberList = new ArrayList();
					tmpMemberList.Add(tmpWebweaverUserOriginal.Login);
					this.GetMemberList(0,tmpWebweaverUserOriginal.Login,tmpMemberList);
					ListOfAllGroupsAndClasses.Add(tmpMemberList);
				}
			}
			for(int CountRoles=0;CountRoles<=MainForm.WebweaverUserList.Count-1;CountRoles++)
			{
				WebweaverUserClass tmpUserRole = (WebweaverUserClass)MainForm.WebweaverUserList[CountRoles];
                // Admins are excluded by role alone, so an external user with role 18 or 19 is
                // skipped as well.
                if (!(tmpUserRole.RoleNumber.ToString() == "18" || tmpUserRole.RoleNumber.ToString() == "19"))
                {
                    // Both branches build the same row, so IsExternalMember does not change this
                    // method's output.
                    if (tmpUserRole.IsExternalMember.ToString() == "False")
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);
                        ///Becomes the full name
                        String FullName = "";
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);
                        myAlInner.Add(tmpUserRole.Login);
                        // The optional role string goes at index 3, ahead of any admin logins.
                        if (ExportWithUserRole == true)
                        {
                            myAlInner.Add(tmpUserRole.GetUserRoleString());
                        }
                        ///Search through all the classes/groups
                        for (int tmpCountGroupsClasses = 0; tmpCountGroupsClasses <= (ListOfAllGroupsAndClasses.Count - 1); tmpCountGroupsClasses++)
                        {
                            ArrayList tmpSearchGroup = (ArrayList)ListOfAllGroupsAndClasses[tmpCountGroupsClasses];
                            for (int tmpCountUser = 1; tmpCountUser <= tmpSearchGroup.Count - 1; tmpCountUser++)
                            {
                                if (tmpUserRole.Login == tmpSearchGroup[tmpCountUser].ToString())
                                {
                                    myAlInner.Add(tmpSearchGroup[0].ToString());
                                }
                            }
                        }
                        // A row has three or four fixed columns followed by zero or more admin
                        // logins, so row lengths can differ.
                        ExportRows.Add(myAlInner);
                    }
                    else
                    {
                        ArrayList myAlInner = new ArrayList();
                        String tmpString = tmpUserRole.FullName;
                        String[] tmpSplit = tmpString.Split(' ');
                        myAlInner.Add(tmpSplit[0]);
                        ///Becomes the full name
                        String FullName = "";
                        for (int tmpCount = 1; tmpCount <= tmpSplit.Length - 1; tmpCount++)
                        {
                            FullName = FullName + ' ' + tmpSplit[tmpCount];
                        }
                        myAlInner.Add(FullName);
                        myAlInner.Add(tmpUserRole.Login);
                        if (ExportWithUserRole == true)
                        {
                            myAlInner.Add(tmpUserRole.GetUserRoleString());
                        }
                        ///Search through all the classes/groups
                        for (int tmpCountGroupsClasses = 0; tmpCountGroupsClasses <= (ListOfAllGroupsAndClasses.Count - 1); tmpCountGroupsClasses++)
                        {
                            ArrayList tmpSearchGroup = (ArrayList)ListOfAllGroupsAndClasses[tmpCountGroupsClasses];
                            for (int tmpCountUser = 1; tmpCountUser <= tmpSearchGroup.Count - 1; tmpCountUser++)
                            {
                                if (tmpUserRole.Login == tmpSearchGroup[tmpCountUser].ToString())
                                {
                                    myAlInner.Add(tmpSearchGroup[0].ToString());
                                }
                            }
                        }
                        // External rows carry admin logins here too, when the login appears in a
                        // member list.
                        ExportRows.Add(myAlInner);
                    }
                }
			}
		}

        /// <summary>
        /// Get list of all users of a class or group from Webweaver.
        /// </summary>
        /// <param name="Offset"></param>
        /// <param name="Login"></param>
        /// <param name="GroupOrClassUserList"></param>
        public bool GetMemberList(Int32 Offset, String Login, ArrayList GroupOrClassUserList)
        {
            // Stays null until the reply is wrapped, so the catch block cannot read any part of
            // the reply.
            HandleWebWeaverWebServiceResponseClass webWeaverResultHashTable = null;

            try
            {
                String[][][] webWeaverResultParameters = null;
                // The request is a batch of four method calls, each an array of name/value pairs
                // whose first pair names the method. They are set_session with the stored session
                // id, set_options asking for serialized output, set_focus on the given login's
                // administration object, and get_users from Offset.
                webWeaverResultParameters = new string[4][][];
                webWeaverResultParameters[0] = new string[2][];
                webWeaverResultParameters[1] = new string[2][];
                webWeaverResultParameters[2] = new string[3][];
                webWeaverResultParameters[3] = new string[2][];
                webWeaverResultParameters[0][0] = new string[2];
                webWeaverResultParameters[0][0][0] = "method";
                webWeaverResultParameters[0][0][1] = "set_session";
                webWeaverResultParameters[0][1] = new string[2];
                webWeaverResultParameters[0][1][0] = "session_id";
                // The stored session id is read when the request is built, and each reply replaces
                // it, so these requests have to run one after another.
                webWeaverResultParameters[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                webWeaverResultParameters[1][0] = new string[2];
                webWeaverResultParameters[1][0][0] = "method";
                webWeaverResultParameters[1][0][1] = "set_options";
                webWeaverResultParameters[1][1] = new string[2];
                webWeaverResultParameters[1][1][0] = "output";
                webWeaverResultParameters[1][1][1] = "serialized";
                webWeaverResultParameters[2][0] = new string[2];
                webWeaverResultParameters[2][0][0] = "method";
                webWeaverResultParameters[2][0][1] = "set_focus";
                webWeaverResultParameters[2][1] = new string[2];
                webWeaverResultParameters[2][1][0] = "login";
                webWeaverResultParameters[2][1][1] = Login;
                webWeaverResultParameters[2][2] = new string[2];
                webWeaverResultParameters[2][2][0] = "object";
                webWeaverResultParameters[2][2][1] = "administration";
                webWeaverResultParameters[3][0] = new string[2];
                webWeaverResultParameters[3][0][0] = "method";
                webWeaverResultParameters[3][0][1] = "get_users";
                webWeaverResultParameters[3][1] = new string[2];
                webWeaverResultParameters[3][1][0] = "offset";
                // Offset is 0 on the first call; a RESUME reply supplies the offset for the next
                // page.
                webWeaverResultParameters[3][1][1] = Offset.ToString();

                WebServiceCallerClass tmpWSCaller = new WebServiceCallerClass();

                // The reply is cast to Hashtable; a reply of any other type throws here and ends
                // in the catch block, which returns false.
                webWeaverResultHashTable = new HandleWebWeaverWebServiceResponseClass((Hashtable)tmpWSCaller.RequestFunctionFromWebServiceResultObject(webWeaverResultParameters));

                // result is compared with boolean true, and the other outcomes handled below are
                // the strings RETRY, RESUME, ERROR and FATAL. The true case adds its users and
                // makes no further request, so it ends the paging.
                if (webWeaverResultHashTable.GetParameterValueFromHashTable("result").Equals(true))
                {
                    // get and save new session id --------------------------
                    String sessionIdString = (String)(webWeaverResultHashTable.GetParameterValueFromHashTable("session_id"));
                    // Saved before the users are read, so the next request, whether a later page
                    // or another admin's lookup, sends the id this reply returned.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = sessionIdString;
                    // get and save new session id (END) --------------------

                    ArrayList resultList = (ArrayList)(webWeaverResultHashTable.GetParameterValueFromHashTable("users"));

                    for (Int32 i = 0; i <= resultList.Count - 1; i++)
                    {
                        // Each user hashtable is wrapped in a WebweaverUserClass only to read its
                        // Login; the caller's list receives logins, not user objects.
                        Hashtable frameworkHashTable = (Hashtable)resultList[i];

                        WebweaverUserClass tmpWebweaverUser = new WebweaverUserClass(frameworkHashTable);
                        // Appended after whatever the caller already put in, so members follow the
                        // admin login at index 0.
                        GroupOrClassUserList.Add(tmpWebweaverUser.Login);
                    }
                }
                else
                {
                    // RETRY has an empty branch: no request is repeated, and the method still
                    // returns true with the logins gathered so far.
                    if (webWeaverResultHashTable.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                    }
                    // On RESUME the page's users are added and the method recurses with the offset
                    // the service returned. The session id in this reply is stored first, and the
                    // recursion's return value is ignored.
                    if (webWeaverResultHashTable.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        int Offset2 = 0;
                        String sessionIdString = (String)(webWeaverResultHashTable.GetParameterValueFromHashTable("session_id"));
                        Webweaver.MainForm.WebweaverConfiguration.SessionId = sessionIdString;
                        ArrayList resultList = (ArrayList)(webWeaverResultHashTable.GetParameterValueFromHashTable("users"));

                        for (Int32 i = 0; i <= resultList.Count - 1; i++)
                        {
                            Hashtable frameworkHashTable = (Hashtable)resultList[i];

                            WebweaverUserClass tmpWebweaverUser = new WebweaverUserClass(frameworkHashTable);
                            GroupOrClassUserList.Add(tmpWebweaverUser.Login);
                        }


                        // Example: a RESUME reply with offset 50 makes the next call request
                        // get_users from 50 and append to the same list. Paging continues until a
                        // reply's result is something other than RESUME.
                        Offset2 = System.Convert.ToInt32(webWeaverResultHashTable.GetParameterValueFromHashTable("offset"));

                        GetMemberList(Offset2, Login, GroupOrClassUserList);
                    }
                    if (webWeaverResultHashTable.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // ERROR and FATAL only show a message box with the text for the service's
                        // error code; the caller is not told, because the method still returns
                        // true.
                        String ErrorCodeResumeArrayString = (String)(webWeaverResultHashTable.GetParameterValueFromHashTable("error"));

                        System.Resources.ResourceManager ResourcesResManager = new ResourceManager(typeof(MainForm));
                        DialogResult tmpResult = System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorCodeResumeArrayString), ResourcesResManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    if (webWeaverResultHashTable.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        String ErrorCodeArrayString = (String)(webWeaverResultHashTable.GetParameterValueFromHashTable("error"));

                        System.Resources.ResourceManager ResourcesResManager = new ResourceManager(typeof(MainForm));
                        DialogResult tmpResult = System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorCodeArrayString), ResourcesResManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }

                // Reached for every result value, including RETRY, ERROR and FATAL, so true only
                // means no exception was thrown.
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as a failed cast or a failing web service call, shows the
                // generic connection failure text. In a recursive call only that level returns
                // false, and the outer call still returns true.
                System.Resources.ResourceManager ResourcesResManager = new ResourceManager(typeof(MainForm));
                DialogResult tmpResult = System.Windows.Forms.MessageBox.Show(ResourcesResManager.GetString("Admin.ConnectionFailure.Text"), ResourcesResManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return false;
            }
        }
	}
}
