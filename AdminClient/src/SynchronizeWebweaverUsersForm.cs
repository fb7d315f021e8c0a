/*
 * Compares an imported user table with the users already in MainForm.WebweaverUserList and sends
 * the differences to the Webweaver service in batched calls. The constructor reads column settings
 * from ImportFileSettingsForm and builds one login per row. It then sorts the logins into new,
 * existing, changed and to-be-deleted sets, and gathers the group and class names that each row
 * lists after its leading columns; the three list boxes display these sets. OKButtonClick builds
 * account objects for the new logins and creates them with ImportWebweaverUsers, then lets the
 * user confirm each missing group or class, creates those with InsertNewGroupsAndClasses and joins
 * users to them with AddUserToGroupOrClass. Each service method sends one string[][][] batch that
 * opens with set-up calls for session and output options; on a RETRY result it trims what the
 * server reports as done and calls itself with the rest. AllGroupsOrClassesList and
 * AutomaticGeneratedPasswords are index-aligned with NewUsers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using Webweaver;
using ImportExport;


namespace AdminClient
{
	#region SynchronizeWebweaverUsersForm
	
	public class SynchronizeWebweaverUsersForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Logins from the file that equal a Login already in MainForm.WebweaverUserList, each kept
		/// once, in order of first appearance; AllGroupsOrClassesListForOldUsers is built in the
		/// same order.
		/// </summary>
		private System.Collections.ArrayList OldUsers = new System.Collections.ArrayList();
		/// <summary>
		/// Logins from the file with no match among existing users, each kept once; its order
		/// drives AllGroupsOrClassesList, the account objects built in OKButtonClick and the lines
		/// of the saved password file.
		/// </summary>
		private System.Collections.ArrayList NewUsers = new System.Collections.ArrayList();
		/// <summary>
		/// Every file login that was compared against existing users; a login is added once per
		/// existing user, so it holds repeats, and nothing is added when MainForm.WebweaverUserList
		/// is empty. It is only searched with Equals.
		/// </summary>
		private System.Collections.ArrayList HandledUsers = new System.Collections.ArrayList();
		/// <summary>
		/// Logins of existing users that no file row produced, after the type and external-member
		/// filter in the constructor; shown in the deletion list box.
		/// </summary>
		private System.Collections.ArrayList InDataBaseDeletedUsers = new System.Collections.ArrayList();
		/// <summary>
		/// One ArrayList of group or class names per NewUsers entry, at the same index;
		/// AddUserToGroupOrClass depends on that pairing.
		/// </summary>
		private System.Collections.ArrayList AllGroupsOrClassesList = new System.Collections.ArrayList();
		/// <summary>
		/// Same shape as AllGroupsOrClassesList but paired with OldUsers; used to decide which
		/// existing users are listed as changed.
		/// </summary>
		private System.Collections.ArrayList AllGroupsOrClassesListForOldUsers = new System.Collections.ArrayList();
		/// <summary>
		/// Generated passwords in NewUsers order; when automatic passwords are on every new user
		/// gets one, so entry i belongs to NewUsers[i] when the file is written.
		/// </summary>
		private System.Collections.ArrayList AutomaticGeneratedPasswords = new System.Collections.ArrayList();
		
		public int ErrorType = -1;
		public int ErrorLine = -1;
		
		private System.Windows.Forms.CheckBox CreateNewGroupsOrClassesCheckBox;
		private System.Windows.Forms.GroupBox CommonSettingsGroupBox;
		private System.Windows.Forms.CheckBox AutomaticPasswordCheckBox;
		private System.Windows.Forms.ComboBox MappingBComboBox;
		private System.Windows.Forms.Label MappingALabel;
		private System.Windows.Forms.ComboBox MappingAComboBox;
		private System.Windows.Forms.Label MappingBLabel;
		private System.Windows.Forms.GroupBox MappingGroupBox;
		private System.Windows.Forms.ComboBox RoleComboBox;
		private System.Windows.Forms.Label RoleLabel;
		private System.Windows.Forms.GroupBox ChangedMembersGroupBox;
		private System.Windows.Forms.ListBox ChangedMembersListBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ListBox ForDeletionMarkedUsersListBox;
		private System.Windows.Forms.GroupBox ForDeletionMarkedUsersGroupBox;
		private System.Windows.Forms.ListBox NewMembersListBox;
		private System.Windows.Forms.GroupBox NewMembersGroupBox;
		
		/// <summary>
		/// Zero-based cell indices into each row ArrayList; the non-external path overwrites these
		/// defaults from ImportFileSettingsForm.
		/// </summary>
		private int FirstNameColumn = 1;
		private int LastNameColumn = 2;
		/// <summary>
		/// -1 means no password column, -2 is set when the password combo is at index 1, and any
		/// value above zero is the cell holding the password, which also disables the automatic
		/// password option.
		/// </summary>
		private int PasswordColumn = -1;
		/// <summary>
		/// -1 means the login is built as first name, a dot and last name; otherwise it is the
		/// login combo index plus one, so combo index 2 reads cell 3.
		/// </summary>
		private int LoginColumn = -1;
		private bool DuplicatesFound = false;
		
		/// <summary>
		/// Same object as the constructor argument, so the header row removed there is also absent
		/// when OKButtonClick scans the rows again.
		/// </summary>
		private WebWeaverUserListTableClass ImportedTable;
		
		private int UserFoundRoleId = 0;
		
		private System.ComponentModel.IContainer components = null;

								
		/// <summary>
		/// Does the whole analysis before the form is shown: column settings, login building,
		/// sorting into sets and filling the list boxes. An early return leaves the form open with
		/// whatever lists were filled up to that point.
		/// </summary>
		public SynchronizeWebweaverUsersForm(ImportExport.WebWeaverUserListTableClass NewImportedList)
		{
			InitializeComponent();
			
			// Only roles with RoleId below 10 are offered; at least one must exist, or setting
			// SelectedIndex to 0 below throws.
			int RL = 0;
			while (!(RL > WebweaverUserClass.RoleArrayList.Count-1))
			{
				RoleEntryClass RE = (RoleEntryClass)WebweaverUserClass.RoleArrayList[RL];
				if (RE.RoleId < 10) RoleComboBox.Items.Add(RE.RoleName);
				
				RL = RL + 1;
			}
			// Moving the index from -1 to 0 raises SelectedIndexChanged, so
			// RoleComboBoxSelectedIndexChanged fills both mapping combos before the form appears.
			RoleComboBox.SelectedIndex = 0;		
			RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
			
			bool External = true;
			
			WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(ImportMemberDialogClass) );
			
            ImportedTable = NewImportedList;

            // The settings dialog is modal. On Cancel the constructor returns with every list
            // empty; for any result other than OK or Cancel, External keeps its default of true.
            ImportFileSettingsForm TestDialog = new ImportFileSettingsForm();
            TestDialog.ShowDialog();
            if (TestDialog.DialogResult.Equals(DialogResult.Cancel))
            {
                return;
            }

            if (TestDialog.DialogResult.Equals(System.Windows.Forms.DialogResult.OK))
            {
                // A checked external-import box keeps External true and leaves the column fields
                // at their defaults.
                if (TestDialog.ExternalMemberImportCheckBox.Checked.Equals(true)) External = true;
                else
                {
                    External = false;
                    FirstNameColumn = TestDialog.FirstNameComboBox.SelectedIndex;
                    LastNameColumn = TestDialog.LastNameComboBox.SelectedIndex;
                    // Password combo index 0 maps to -1, index 1 to -2, and any index n above 1 to
                    // column n.
                    if (TestDialog.PasswordComboBox.SelectedIndex.Equals(0)) PasswordColumn = -1;
                    else
                    {
                        if (TestDialog.PasswordComboBox.SelectedIndex.Equals(1)) PasswordColumn = -2;
                        else PasswordColumn = TestDialog.PasswordComboBox.SelectedIndex ;
                    }
                    // Login combo index 0 maps to -1; index n maps to column n + 1.
                    if (TestDialog.LoginComboBox.SelectedIndex.Equals(0)) LoginColumn = -1;
                    else LoginColumn = TestDialog.LoginComboBox.SelectedIndex + 1;
                }
                if (TestDialog.FirstRowAreDefintions.Equals(true))
                {
                    // Removing the header row here also removes it from ImportedTable, which
                    // refers to the same table object.
                    NewImportedList.Rows.RemoveAt(0);
                }
            }
            // With a password column the file supplies passwords, so the automatic option is
            // disabled; OKButtonClick reads Enabled to choose between the file value and an empty
            // password.
            if (PasswordColumn > 0) AutomaticPasswordCheckBox.Enabled = false;
            else AutomaticPasswordCheckBox.Enabled = true;

			// The external branch only checks that every row has exactly one cell and returns at
			// the first row that does not; it fills none of the user lists either way.
			if (External.Equals(true))
			{
				int i = 0;
				while (!(i > NewImportedList.Rows.Count-1))
				{
					ArrayList tmp = (ArrayList)NewImportedList.Rows[i];
					if (!tmp.Count.Equals(1))
					{
						return;
					}
					i = i + 1;
				}
			}
			else
			{
				// The wait form is created in every case but shown only for more than 20 rows; it
				// is disposed both on the institution-error return and at the normal end.
				ImportReadWaitForm WaitView = new ImportReadWaitForm();
				if (NewImportedList.Rows.Count > 20)
				{
					WaitView.Show();
					WaitView.Refresh();
				}
				
				int count = 0;
				int count3 = 0;
				while (!(count > NewImportedList.Rows.Count-1))
				{
					ArrayList rowvalues = (ArrayList)NewImportedList.Rows[count];
					
					// Builds the login the same way as the later scans of ImportedTable; all of
					// these must stay in step, or rows stop matching the stored logins.
					string fl = "";
					if ( LoginColumn.Equals(-1) )
					{
						fl = rowvalues[FirstNameColumn].ToString() + "." + rowvalues[LastNameColumn].ToString();
					}
					else
					{
						fl = rowvalues[LoginColumn].ToString();
					}

					// Plugin.PluginClass.Institution must contain '@', and the part from '@' on is
					// the suffix. With Institution "inst@host", "first.last@host" passes,
					// "first.last@other" stops the whole analysis with a message, and "first.last"
					// becomes "first.last@host".
					if (fl.Contains("@"))
					{
						if ( !fl.Contains(Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"))))
						{
							WaitView.Dispose();
							MessageBox.Show("Falsche Institution übergeben!!");
							return;
						}
					}
					else
					{
						fl = fl + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
					}
					
					bool BreakCheck = false;
					count3 = 0;
					while (!(count3 > MainForm.WebweaverUserList.Count-1))
					{
						WebweaverUserClass tmpWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[count3];
							
							// Runs once per existing user compared; only whether a login is in
							// HandledUsers matters for the deletion pass below.
							HandledUsers.Add(fl);
							if (tmpWebweaverUser.Login.Equals(fl))
							{
								if (!OldUsers.Contains(fl)) OldUsers.Add(fl);
								BreakCheck = true;
							}
						count3 = count3 + 1;
					}
					// A login that matched no existing user becomes new; Contains keeps duplicate
					// file rows from adding it twice.
					if (BreakCheck.Equals(false)) {if (!NewUsers.Contains(fl)) NewUsers.Add(fl);}
					else BreakCheck = false;
					
					
					count = count + 1;
				}
				
				// Deletion pass: an existing user whose login no file row produced becomes a
				// deletion candidate, subject to the filter below.
				count3 = 0;
				while (!(count3 > MainForm.WebweaverUserList.Count-1))
				{
					WebweaverUserClass tmpWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[count3];
					
					bool TEst = false;
					int longTmp = 0;
					while (!(longTmp > HandledUsers.Count-1))
					{
						if (tmpWebweaverUser.Login.Equals(HandledUsers[longTmp].ToString()))
						{
							TEst = true;
						}
						longTmp = longTmp + 1;
					}
					
					if (TEst.Equals(false))
					{
						// Users of types 16, 18 and 19 and external members are never proposed for
						// deletion; 18 and 19 are the types InsertNewGroupsAndClasses gives to
						// entries from NewGroupsList and NewClassesList.
						if (!tmpWebweaverUser.RoleNumber.Equals(16) && !tmpWebweaverUser.RoleNumber.Equals(18) && !tmpWebweaverUser.RoleNumber.Equals(19) && tmpWebweaverUser.IsExternalMember.Equals(false))
						{
							if (!InDataBaseDeletedUsers.Contains(tmpWebweaverUser.Login)) InDataBaseDeletedUsers.Add(tmpWebweaverUser.Login);
							
						}
						
					}
					
					
					count3 = count3 + 1;
				}
							
				// For each new login, collects the cells after the leading columns of every row
				// that produces that login; rows sharing a login add to the same list.
				int count4 = 0;
				while (!(count4 > NewUsers.Count-1))
				{
					ArrayList CorrespondingCUE = new ArrayList();
					int countFull = 0;
					while (!(countFull > ImportedTable.Rows.Count-1))
					{
						ArrayList rowvalues = (ArrayList)ImportedTable.Rows[countFull];
						
						// Vorname im Feld FirstNameColumn, Nachname im Feld LastNameColumn, Login im Feld LoginColumn
						string LLog = LoginColumn.Equals(-1) ? rowvalues[FirstNameColumn].ToString() + "." + rowvalues[LastNameColumn].ToString() : rowvalues[LoginColumn].ToString();
						
						if ( !LLog.Contains("@") ) LLog = LLog + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
						
						if ( LLog.Equals(NewUsers[count4].ToString()) )
						{
							int startCount = 0;
							
							// startCount is 2, plus one for a login column above zero and one for
							// a password column above zero; -1 and -2 both count as absent.
							// Example: login at combo index 1 (column 2) and no password give 3,
							// so the row [first, last, login, g1, g2] yields g1 and g2.
							if (PasswordColumn < 0 && LoginColumn < 0)
							{
								startCount = 2;
							}
							
							if (PasswordColumn < 0 && LoginColumn > 0 || (PasswordColumn > 0 && LoginColumn < 0) )
							{
								startCount = 3;
							}
							
							if (PasswordColumn > 0 && LoginColumn > 0)
							{
								startCount = 4;
							}
							
							
							int count5 = startCount;
							while (!(count5 > rowvalues.Count-1))
							{
								string LittleString = rowvalues[count5].ToString();
								
								// Each name gets the institution suffix unless it already contains
								// '@', so OKButtonClick can compare it by Equals with Login
								// values.
								if ( !LittleString.Contains("@") ) LittleString = LittleString + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
								
								CorrespondingCUE.Add(LittleString);
								
								count5 = count5 + 1;
							}
						}
						countFull = countFull + 1;
					}
					// Added even when empty, which keeps this list index-aligned with NewUsers.
					AllGroupsOrClassesList.Add(CorrespondingCUE);
					count4 = count4 + 1;
				}
				
				// Hier muss das für die alten Nutzer auch noch passieren
				
				count4 = 0;
				// Same gathering for existing users, stored in AllGroupsOrClassesListForOldUsers
				// at OldUsers' indices.
				while (!(count4 > OldUsers.Count-1))
				{
					ArrayList CorrespondingCUE = new ArrayList();
					int countFull = 0;
					while (!(countFull > ImportedTable.Rows.Count-1))
					{
						ArrayList rowvalues = (ArrayList)ImportedTable.Rows[countFull];
						
						// Vorname im Feld FirstNameColumn, Nachname im Feld LastNameColumn, Login im Feld LoginColumn
						string LLog = LoginColumn.Equals(-1) ? rowvalues[FirstNameColumn].ToString() + "." + rowvalues[LastNameColumn].ToString() : rowvalues[LoginColumn].ToString();
						
						if ( !LLog.Contains("@") ) LLog = LLog + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
					
						if ( LLog.Equals(OldUsers[count4].ToString()) )
						{
							int startCount = 0;
							
							if (PasswordColumn < 0 && LoginColumn < 0)
							{
								startCount = 2;
							}
							
							if (PasswordColumn < 0 && LoginColumn > 0 || (PasswordColumn > 0 && LoginColumn < 0) )
							{
								startCount = 3;
							}
							
							if (PasswordColumn > 0 && LoginColumn > 0)
							{
								startCount = 4;
							}
							
							
							int count5 = startCount;
							while (!(count5 > rowvalues.Count-1))
							{
								string LittleString = rowvalues[count5].ToString();
								
								if ( !LittleString.Contains("@") ) LittleString = LittleString + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
								
								CorrespondingCUE.Add(LittleString);
								
								count5 = count5 + 1;
							}
						}
						countFull = countFull + 1;
					}
					AllGroupsOrClassesListForOldUsers.Add(CorrespondingCUE);
					count4 = count4 + 1;
				}
				
				
				// Hier muss das für die alten User passieren
				
				count4 = 0;
				// An existing user is listed as changed when any name from the file is missing
				// from its current memberships of type 18 or 19; memberships the file does not
				// name do not count. Example: the file names g1 and g2 and the user is in g1 and
				// g3, so g2 is missing and the user is listed.
				while (!(count4 > OldUsers.Count-1))
				{
					string LoginName = OldUsers[count4].ToString();
					ArrayList TmpMembershipList = WebweaverUserClass.GetUserMemberInformation(LoginName);

					ArrayList TmpMembershipMapping = (ArrayList)AllGroupsOrClassesListForOldUsers[count4];

					bool NotEquals = false;
						ArrayList CurrentOrClassesLogins = new ArrayList();
						int Count = 0;
						while (!(Count > TmpMembershipList.Count-1))
						{
							UserMembershipEntryClass UME = (UserMembershipEntryClass)TmpMembershipList[Count];

							if (UME.MemberOfType.Equals(18) || UME.MemberOfType.Equals(19))
							{
								CurrentOrClassesLogins.Add(UME.MemberOfLogin);
							}
							Count = Count + 1;
						}

						Count = 0;
						while (!(Count > TmpMembershipMapping.Count-1))
						{
							if (!CurrentOrClassesLogins.Contains(TmpMembershipMapping[Count].ToString()))
							{
								NotEquals = true;
							}
							Count = Count + 1;
						}
						
					if (NotEquals.Equals(true))
					{
						ChangedMembersListBox.Items.Add(OldUsers[count4].ToString());
					}
					
					count4 = count4 + 1;
				}

				
				// The list boxes only display; OKButtonClick works from the field lists, not from
				// the list box contents.
				count4 = 0;
				while (!(count4 > NewUsers.Count-1))
				{
					NewMembersListBox.Items.Add(NewUsers[count4].ToString());
					count4 = count4 + 1;
				}
				count4 = 0;
				while (!(count4 > InDataBaseDeletedUsers.Count-1))
				{
					ForDeletionMarkedUsersListBox.Items.Add(InDataBaseDeletedUsers[count4].ToString());
					count4 = count4 + 1;
				}
				WaitView.Dispose();
			}
		}
		
		/// <summary>
		/// Static, so their contents outlive this form and are shared by every instance;
		/// InsertNewGroupsAndClasses reads them and may replace them with new empty lists.
		/// </summary>
		public static System.Collections.ArrayList NewGroupsList = new System.Collections.ArrayList();
		public static System.Collections.ArrayList NewClassesList = new System.Collections.ArrayList();
        
        /// <summary>
        /// Deletes the given logins in one batch and, when the result is true, drops them from
        /// MainForm.WebweaverUserList. On RETRY it trims the front of UserList itself, so the
        /// caller's list shrinks, and then recurses with the rest. On ERROR it shows the mapped
        /// message and sets DialogResult to None. Any exception is swallowed.
        /// </summary>
        public void DeleteUsers(System.Collections.ArrayList UserList)
        {
            HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
            
            try
            {
    	        string[][][] CalledFunctions = null;
    	        // Batch layout: slot 0 is set_session, slot 1 is set_options asking for serialized
    	        // output, slot 2 is set_focus on the institution's administration object, then one
    	        // delete_user call per login. Each call is an array of name/value pairs whose
    	        // first pair names the method.
    	        CalledFunctions = new string[3+UserList.Count][][];

                CalledFunctions[0] = new string[2][];
                CalledFunctions[1] = new string[2][];
                CalledFunctions[2] = new string[3][];

                CalledFunctions[0][0] = new string[2];
                CalledFunctions[0][0][0] = "method";
                CalledFunctions[0][0][1] = "set_session";

                CalledFunctions[0][1] = new string[2];
                CalledFunctions[0][1][0] = "session_id";
                CalledFunctions[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                CalledFunctions[1][0] = new string[2];
                CalledFunctions[1][0][0] = "method";
                CalledFunctions[1][0][1] = "set_options";

                CalledFunctions[1][1] = new string[2];
                CalledFunctions[1][1][0] = "output";
                CalledFunctions[1][1][1] = "serialized";

                CalledFunctions[2][0] = new string[2];
                CalledFunctions[2][0][0] = "method";
                CalledFunctions[2][0][1] = "set_focus";

                CalledFunctions[2][1] = new string[2];
                CalledFunctions[2][1][0] = "login";
                CalledFunctions[2][1][1] = Plugin.PluginClass.Institution;

                CalledFunctions[2][2] = new string[2];
                CalledFunctions[2][2][0] = "object";
                CalledFunctions[2][2][1] = "administration";
    	        

    	        int Count = 0;
    	        while (!(Count > UserList.Count-1))
    	        { 
    	            CalledFunctions[3+Count] = new string[2][];
    	            
        	        CalledFunctions[3+Count][0] = new string[2];
                    CalledFunctions[3+Count][0][0] = "method";
                    CalledFunctions[3+Count][0][1] = "delete_user";

                    CalledFunctions[3+Count][1] = new string[2];
                    CalledFunctions[3+Count][1][0] = "login";
                    CalledFunctions[3+Count][1][1] = UserList[Count].ToString();

                Count = Count + 1;
    	        }

                WebServiceCallerClass WebService = new WebServiceCallerClass();
                HandleWebWeaverWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(CalledFunctions));

                // The result is compared with Equals against the boolean true and then against the
                // strings RETRY and ERROR, so it may come back as either a bool or a string.
                if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                    Count = 0;
                    while (!(Count > UserList.Count-1))
                    { 
                        int BeakMe = 0;
                        while (!(BeakMe > MainForm.WebweaverUserList.Count-1))
                        {
                            WebweaverUserClass WC = (WebweaverUserClass)MainForm.WebweaverUserList[BeakMe];

                            if (WC.Login.Equals(UserList[Count].ToString()))
                            {
                                MainForm.WebweaverUserList.RemoveAt(BeakMe);
                            }

                            BeakMe = BeakMe + 1;
                        }
                        Count = Count + 1;
                    }
                }
                
                if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
                {
                    // The calls reported as done include the three set-up calls. Example: 5 logins
                    // and 6 OK calls give 3 deletions, so RemoveRange(0, 3) leaves the last 2 for
                    // the recursive call.
                    int EndCount = HandleWebWeaverWebServiceResponse.GetNumberOfOKCalledFunctions()-3;
                    
                    UserList.RemoveRange(0,EndCount);
                    
                    DeleteUsers(UserList);
                }
                if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
                {
    			    string ErrorCode = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
                    WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(SynchronizeWebweaverUsersForm ));   
                    System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode), ResourceManager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error );
                    // None keeps a modal form open after the error.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            }
            catch (Exception)
            {
            }
        }
           
		
		/// <summary>
		/// Creates all given users in one batch and adds each user record the server returns to
		/// MainForm.WebweaverUserList. On RETRY it keeps the records already returned, copies the
		/// list without the finished users and recurses. ERROR and FATAL show the raw error string.
		/// An exception shows the connection failure message and sets DialogResult to Abort.
		/// Returns true on every path.
		/// </summary>
		private bool ImportWebweaverUsers(ArrayList NewUsers, int RoleID)
        {
            HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
    		int count = 0;
    		
    		WebweaverUserClass TmpUser = new WebweaverUserClass();
			
			try
            {
    	        string[][][] CalledFunctions = null;
    	        CalledFunctions = new string[3+NewUsers.Count][][];

                CalledFunctions[0] = new string[2][];
                CalledFunctions[1] = new string[2][];
                CalledFunctions[2] = new string[3][];

                CalledFunctions[0][0] = new string[2];
                CalledFunctions[0][0][0] = "method";
                CalledFunctions[0][0][1] = "set_session";

                CalledFunctions[0][1] = new string[2];
                CalledFunctions[0][1][0] = "session_id";
                CalledFunctions[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                CalledFunctions[1][0] = new string[2];
                CalledFunctions[1][0][0] = "method";
                CalledFunctions[1][0][1] = "set_options";

                CalledFunctions[1][1] = new string[2];
                CalledFunctions[1][1][0] = "output";
                CalledFunctions[1][1][1] = "serialized";

                CalledFunctions[2][0] = new string[2];
                CalledFunctions[2][0][0] = "method";
                CalledFunctions[2][0][1] = "set_focus";

                CalledFunctions[2][1] = new string[2];
                CalledFunctions[2][1][0] = "login";
                CalledFunctions[2][1][1] = Plugin.PluginClass.Institution;

                CalledFunctions[2][2] = new string[2];
                CalledFunctions[2][2][0] = "object";
                CalledFunctions[2][2][1] = "administration";
    	        
    	        count = 0;
    	        while (!(count > NewUsers.Count-1))
    	        { 
    	            WebweaverUserClass addUser = (WebweaverUserClass)NewUsers[count];
    	            
    	            // Each add_user call carries seven name/value pairs: method, user_name, type,
    	            // fullname, password, mapping1 and mapping2.
    	            CalledFunctions[3+count] = new string[7][];
    	            
        	        CalledFunctions[3+count][0] = new string[2];
                    CalledFunctions[3+count][0][0] = "method";
                    CalledFunctions[3+count][0][1] = "add_user";

                    CalledFunctions[3+count][1] = new string[2];
                    CalledFunctions[3+count][1][0] = "user_name";
                    // The server gets only the part before '@', so every Login must contain '@';
                    // without one, Substring throws and the outer catch reports a connection
                    // failure.
                    CalledFunctions[3+count][1][1] = addUser.Login.Substring(0,addUser.Login.IndexOf('@'));

                    CalledFunctions[3+count][2] = new string[2];
                    CalledFunctions[3+count][2][0] = "type";
                    CalledFunctions[3+count][2][1] = addUser.RoleNumber.ToString();

                    CalledFunctions[3+count][3] = new string[2];
                    CalledFunctions[3+count][3][0] = "fullname";
                    CalledFunctions[3+count][3][1] = addUser.FullName;

                    CalledFunctions[3+count][4] = new string[2];
                    CalledFunctions[3+count][4][0] = "password";
                    CalledFunctions[3+count][4][1] = addUser.Password;

                    CalledFunctions[3+count][5] = new string[2];
                    CalledFunctions[3+count][5][0] = "mapping1";
                    CalledFunctions[3+count][5][1] = addUser.MappingNumber.ToString();

                    CalledFunctions[3+count][6] = new string[2];
                    CalledFunctions[3+count][6][0] = "mapping2";
                    CalledFunctions[3+count][6][1] = addUser.Mapping2Number.ToString();

                count = count + 1;
    	        }

                WebServiceCallerClass WebService = new WebServiceCallerClass();
                HandleWebWeaverWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(CalledFunctions));
                if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                	Hashtable Result = null;
    				string key = null;
                    int count5 = 0;
                    // Scans the keys user_0 to user_{n-1}, where n is the number of returned
                    // parameters. Only values that are Hashtables become WebweaverUserClass
                    // records, and a failure on any key is swallowed so the scan goes on.
                    for (count5 = 0; count5 <= HandleWebWeaverWebServiceResponse.GetNumberOfReturnedParameters() - 1; count5++)
    				{
    					try
    					{
        					if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + count5.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
    						{
    							key = "user_" + count5.ToString();
    							Result = (Hashtable)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable(key);
    							
    							WebweaverUserClass TmpWebweaver = new WebweaverUserClass(Result);
    							MainForm.WebweaverUserList.Add(TmpWebweaver);
    						}
    					}
    					catch (Exception)
    					{
    					}
    				}
                }
                else
                {
                    if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
    				{
    					
    					MessageBox.Show("Retry");
    					Hashtable Result = null;
    					string key = null;
                        int count5 = 0;
    					
    					for (count5 = 0; count5 <= HandleWebWeaverWebServiceResponse.GetNumberOfReturnedParameters() - 1; count5++)
    					{
    						try
    						{
    							if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + count5.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
    							{
    								key = "user_" + count5.ToString();
    								Result = (Hashtable)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable(key);
    								WebweaverUserClass TmpWebweaver = new WebweaverUserClass(Result);
    								MainForm.WebweaverUserList.Add(TmpWebweaver);
    							}
    						}
    						catch (Exception)
    						{
    						}
    					}
    					
    					
    					// Same arithmetic as DeleteUsers: OK calls minus the three set-up calls.
    					// Example: 4 users and 5 OK calls give 2, so users 3 and 4 are sent again.
    					int EndCount = HandleWebWeaverWebServiceResponse.GetNumberOfOKCalledFunctions()-3;
    					
    					// A copy is trimmed, so the caller's list keeps all its entries, unlike in
    					// DeleteUsers.
    					ArrayList RemainingUsers = new ArrayList(NewUsers);
    					RemainingUsers.RemoveRange(0,EndCount);
    					
    					ImportWebweaverUsers(RemainingUsers,RoleID);
   					
    				}
                    if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
    				{
    					string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
    					string ErrorAppl = "USER - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorString) ;
    					MessageBox.Show(ErrorString);
    				}
                    if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
    				{
    					string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
    					string ErrorAppl = "USER - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorString) ;
    					MessageBox.Show(ErrorString);
    				}
                }
                
            }
            catch (Exception Ex)
            {
                ResourceManager ResourceManager=new	ResourceManager(typeof(MainForm ));   
                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"), ResourceManager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error );
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
            return true;
        
		}

		/// <summary>
		/// Runs the import: builds and creates the new accounts, handles missing groups and
		/// classes, joins users to them, refreshes the admin member list and offers to save
		/// generated passwords. The form is hidden before any service call.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
			
			
			// Hier müssen die neuen Nutzer eingefügt werden
			
			ArrayList NewUsersImport = new ArrayList();
			
			int count = 0;
			
			while (!(count > NewUsers.Count-1))
			{
				WebweaverUserClass NewWebUser = new WebweaverUserClass();
				
				NewWebUser.Login = NewUsers[count].ToString();
				
				string LastPassword = "";
				
				int checkcount = 0;
				// Scans every row; if several rows produce this login, the last one sets FullName
				// and the file password.
				while (!(checkcount > ImportedTable.Rows.Count-1))
				{
					ArrayList CheckValue = (ArrayList)ImportedTable.Rows[checkcount];
					string ImportedLogin = LoginColumn.Equals(-1) ? CheckValue[FirstNameColumn].ToString() + "." + CheckValue[LastNameColumn].ToString() : CheckValue[LoginColumn].ToString();
					
					if (!ImportedLogin.Contains("@")) ImportedLogin =	ImportedLogin + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
					
					if (ImportedLogin.Equals(NewWebUser.Login))
					{
						// FullName is first name, a space and last name, even when the login came
						// from a login column.
						NewWebUser.FullName = CheckValue[FirstNameColumn].ToString() + " " + CheckValue[LastNameColumn].ToString();
						if (PasswordColumn > 0)	LastPassword = CheckValue[PasswordColumn].ToString();
					}
					checkcount = checkcount + 1;
				}
				
				int checkcount2 = 0;
				// RoleNumber is the RoleId whose name equals the selected role; every new user
				// gets the same role.
				while (!(checkcount2 > WebweaverUserClass.RoleArrayList.Count-1))
				{
					RoleEntryClass ROL = (RoleEntryClass)WebweaverUserClass.RoleArrayList[checkcount2];
					if (ROL.RoleName.Equals(RoleComboBox.SelectedItem.ToString()))
					{
						NewWebUser.RoleNumber = ROL.RoleId;
					}
					checkcount2 = checkcount2 + 1;
				}

				int checkcount3 = 0;
				// Mapping names are matched by SubType only, not by role type, and the last
				// matching entry wins; if no entry carries the selected name, the number keeps the
				// WebweaverUserClass default.
				while (!(checkcount3 > WebweaverUserClass.MappingArrayList.Count-1))
				{
					MappingEntryClass ROL = (MappingEntryClass)WebweaverUserClass.MappingArrayList[checkcount3];
					if (ROL.SubType.Equals(1) && ROL.Name.Equals(MappingAComboBox.SelectedItem.ToString()))
					{
						NewWebUser.MappingNumber = ROL.Id;
					}
					if (ROL.SubType.Equals(2) && ROL.Name.Equals(MappingBComboBox.SelectedItem.ToString()))
					{
						NewWebUser.Mapping2Number = ROL.Id;
					}
					checkcount3 = checkcount3 + 1;
				}

				// Password rule: with automatic on, GeneratePassword(8) supplies a new password;
				// with automatic off but enabled, meaning there is no password column, the
				// password is empty; with the option disabled, meaning there is a password column,
				// the file value is used.
				if (AutomaticPasswordCheckBox.Checked.Equals(true))
				{
					NewWebUser.Password = GeneratePassword(8);
					AutomaticGeneratedPasswords.Add(NewWebUser.Password);
				}
				else
				{
					if (AutomaticPasswordCheckBox.Enabled.Equals(true))
					{
						NewWebUser.Password = "";
					}
					else
					{
						NewWebUser.Password = LastPassword;
					}
				}
				
				NewUsersImport.Add(NewWebUser);
				
				count = count + 1;
			}
			
			// Accounts are created before missing groups are looked for, and the later steps run
			// whatever the outcome, since ImportWebweaverUsers returns true on every path.
			ImportWebweaverUsers(NewUsersImport, 0 );
			
			// HelpList collects every group or class name that equals no Login in
			// MainForm.WebweaverUserList; a name wanted by several users appears once per user, so
			// its dialog below is shown that many times.
			ArrayList HelpList = new ArrayList();
			count = 0;
			while (!(count > AllGroupsOrClassesList.Count-1))
			{
				ArrayList LittleList = (ArrayList) AllGroupsOrClassesList[count];
				int littlecount = 0;
				while (!(littlecount > LittleList.Count-1))
				{
					string TestString = LittleList[littlecount].ToString();
					
					bool ExistierendRein = false;
					int countlocal5 = 0;
					while (!(countlocal5 > MainForm.WebweaverUserList.Count-1))
					{
						WebweaverUserClass TmpUserTmp = (WebweaverUserClass)MainForm.WebweaverUserList[countlocal5];
						if (TmpUserTmp.Login.Equals(TestString))
						{
							ExistierendRein = true;
						}
						countlocal5 = countlocal5 + 1;
					}
					if (ExistierendRein.Equals(false))
					{
						HelpList.Add(TestString);
					}
					
					littlecount = littlecount + 1;
				}
				
				count = count + 1;
			}
			
			// With automatic creation off, missing names are removed from every user's list, so no
			// dialog is shown and no join is attempted for them; Remove drops one occurrence per
			// list.
			if (CreateNewGroupsOrClassesCheckBox.Checked.Equals(false))
			{
				count = 0;
				while (!(count > HelpList.Count-1))
				{
					string toDel = (string) HelpList[count];

					int llc = 0;
					while (!(llc > AllGroupsOrClassesList.Count-1))
					{
						ArrayList tmpHelp = (ArrayList) AllGroupsOrClassesList[llc];
						if (tmpHelp.Contains(toDel)) tmpHelp.Remove(toDel);
						llc = llc + 1;
					}
					count = count + 1;
				}

				HelpList.Clear();
			}
			
			count = 0;
			bool Aborted = false;
			while (!(count > HelpList.Count-1))
			{
				// Each missing group or class is confirmed in its own dialog, and Abort skips the
				// groups, classes and memberships; the accounts exist already, so their passwords
				// are still offered. The dialog is assumed to fill NewGroupsList and NewClassesList,
				// which InsertNewGroupsAndClasses then reads.
				NotAvaiableGroupOrClassForm NoAvaiable = new NotAvaiableGroupOrClassForm();
				NoAvaiable.LoginName.Text = HelpList[count].ToString();
				NoAvaiable.SynchronizeModus = true;
				if (NoAvaiable.ShowDialog().Equals(System.Windows.Forms.DialogResult.Abort))
				{
					Aborted = true;
					break;
				}
				count = count + 1;
			}
			
			// Both steps need the dialog loop to end without Abort. InsertNewGroupsAndClasses runs
			// first, so the entries it creates exist before AddUserToGroupOrClass focuses on them
			// by login.
			if (!Aborted)
			{
				InsertNewGroupsAndClasses();
			
				// Pairs AllGroupsOrClassesList[i] with NewUsersImport[i], which were both built in
				// NewUsers order; on RETRY, AddUserToGroupOrClass trims these two lists in place.
				AddUserToGroupOrClass(NewUsersImport, AllGroupsOrClassesList);
			}

			count = 0;
			while (!(count > OldUsers.Count-1))
			{
				ArrayList TmpMembershipList = WebweaverUserClass.GetUserMemberInformation(OldUsers[count].ToString());

				count = count + 1;
			}
			
			
			// Refreshes the admin window's member list so it shows the accounts just created.
			Plugin.PluginClass.AdminForm.RenewMemberListView();
			// The password file is offered only when passwords were generated, and only after the
			// user confirms the question box.
			if (AutomaticGeneratedPasswords.Count > 0)
			{
			ResourceManager ResourceManager=new	ResourceManager(typeof(ImportMemberDialogClass ));   
			if (System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ShowGeneratedPasswords.Text"), ResourceManager.GetString("Admin.ShowGeneratedPasswords.Title"), System.Windows.Forms.MessageBoxButtons.OKCancel,System.Windows.Forms.MessageBoxIcon.Question  ).Equals(DialogResult.OK)) 
			{
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.Filter = "Textdateien (*.txt)|*.txt" ;
				saveFileDialog1.InitialDirectory =  System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				saveFileDialog1.DefaultExt = ".txt";
				// The suggested file name includes today's short date in the current culture's
				// format.
				saveFileDialog1.FileName = "Webweaver Imported Logins " + System.DateTime.Now.ToShortDateString() + ".txt";
				
				if (saveFileDialog1.ShowDialog().Equals(DialogResult.OK))
				{					
					System.IO.StreamWriter sw = null;
					try 
					{
						sw = new System.IO.StreamWriter( saveFileDialog1.FileName);
						sw.WriteLine("--------------------------------------------------------------------------");
						sw.WriteLine("WebWeaver Client 3.3 - List of imported logins");
						sw.WriteLine("Institution: " + Plugin.PluginClass.Institution);
						sw.WriteLine("Role: " + RoleComboBox.SelectedItem.ToString());
						sw.WriteLine("Format: login password");
						sw.WriteLine("Created: " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString());
						sw.WriteLine("--------------------------------------------------------------------------");
						int count97 = 0;
						while (!(count97 > NewUsers.Count-1))
						{
							// Writes one line per new user, the login and its password separated
							// by a space; this depends on AutomaticGeneratedPasswords holding
							// exactly one entry per NewUsers entry in the same order.
							sw.WriteLine(NewUsers[count97].ToString() + " " + AutomaticGeneratedPasswords[count97].ToString());
							count97 = count97 + 1;
						}
						sw.WriteLine("---END OF FILE-------------------------------------------------------------");
						sw.Close();
					}
					catch (Exception TestException) 
					{
						// On a write failure the user sees an error box and the writer is closed,
						// and any error from closing is ignored.
						System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.SavePasswordsError.Text"), ResourceManager.GetString("Admin.SavePasswordsError.Title"), System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error  );
						if (sw != null)
						{
							try { sw.Close(); }
							catch (Exception) { }
						}
					}						
				}
			}
			}
		}		

		/// <summary>
		/// Only hides the form; DismissButton also carries DialogResult Cancel and is the form's
		/// CancelButton, so pressing Esc leads here as well.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Rebuilds both mapping combos for the selected role: a no-mapping entry first, then every
		/// mapping whose Type equals that role's RoleId, with SubType 1 going to A and SubType 2 to
		/// B.
		/// </summary>
		private void RoleComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(SynchronizeWebweaverUsersForm) );

			int RoleId = 0;
			
			MappingAComboBox.Items.Clear();
			MappingBComboBox.Items.Clear();

            // The no-mapping text sits at index 0, so neither combo is ever empty and
            // SelectedIndex 0 below is always valid.
            MappingAComboBox.Items.Add((object)ResourceManager.GetString("Admin.NoMapping.Text"));
            MappingBComboBox.Items.Add((object)ResourceManager.GetString("Admin.NoMapping.Text"));
			
			int RL = 0;
			// RoleId comes from the last role whose name equals the selected text.
			while (!(RL > WebweaverUserClass.RoleArrayList.Count-1))
			{
				RoleEntryClass RE = (RoleEntryClass)WebweaverUserClass.RoleArrayList[RL];
				if (RE.RoleName.Equals(RoleComboBox.SelectedItem.ToString()))
				{
					RoleId = RE.RoleId;
				}
				RL = RL + 1;
			}
			
			int RLM = 0;
			while (!(RLM > WebweaverUserClass.MappingArrayList.Count-1))
			{
				MappingEntryClass MAPE = (MappingEntryClass)WebweaverUserClass.MappingArrayList[RLM];
				if (MAPE.Type.Equals(RoleId))
				{
					if (MAPE.SubType.Equals(1)) MappingAComboBox.Items.Add(MAPE.Name);
					if (MAPE.SubType.Equals(2)) MappingBComboBox.Items.Add(MAPE.Name);
				}
				RLM = RLM + 1;
			}
			
			MappingAComboBox.SelectedIndex = 0;
			MappingBComboBox.SelectedIndex = 0;
			// DropDownList lets the user pick only listed names, which OKButtonClick later matches
			// by name.
			MappingAComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
			MappingBComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
		}
				
		
		/// <summary>
		/// Delegates to OwnPasswordGeneratorClass with the requested length.
		/// </summary>
		private string GeneratePassword(int Length)
		{
			return OwnPasswordGeneratorClass.GeneratePassword(Length);
		}
		
		/// <summary>
		/// Joins each user to each of its groups or classes in one batch and stores the session id
		/// the server returns. ImportedUsers[i] is paired with ImportedGroups[i], so ImportedGroups
		/// needs at least as many entries as ImportedUsers. Returns true on success or after a
		/// RETRY round, and false on any other result or on an exception.
		/// </summary>
		private bool AddUserToGroupOrClass(ArrayList ImportedUsers, ArrayList ImportedGroups)
        {
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
			
			try
			{
				int count = 0;
				int count2 = 0;
				
				while (!(count2 > ImportedGroups.Count-1))
				{
					ArrayList OrClassList = (ArrayList)ImportedGroups[count2];
					count = count + OrClassList.Count;
					count2 = count2 + 1;
				}
				
				string[][][] CalledFunctions = null;
    	        // Two set-up calls, plus one set_focus and one join_user per membership. Example:
    	        // u1 with [g1, g2] and u2 with [g3] give 3 memberships and 8 slots: 0 session, 1
    	        // options, 2-3 g1/u1, 4-5 g2/u1, 6-7 g3/u2.
    	        CalledFunctions = new string[2+(count*2)][][];
    	        
    	        
                CalledFunctions[0] = new string[2][];
                CalledFunctions[1] = new string[2][];
                
                CalledFunctions[0][0] = new string[2];
                CalledFunctions[0][0][0] = "method";
                CalledFunctions[0][0][1] = "set_session";

                CalledFunctions[0][1] = new string[2];
                CalledFunctions[0][1][0] = "session_id";
                CalledFunctions[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
                
                CalledFunctions[1][0] = new string[2];
                CalledFunctions[1][0][0] = "method";
                CalledFunctions[1][0][1] = "set_options";

                CalledFunctions[1][1] = new string[2];
                CalledFunctions[1][1][0] = "output";
                CalledFunctions[1][1][1] = "serialized";
                
                count = 2;
				count2 = 0;
				
				while (!(count2 > ImportedUsers.Count-1))
				{
					ArrayList OrClassList = (ArrayList)ImportedGroups[count2];
					WebweaverUserClass User = (WebweaverUserClass)ImportedUsers[count2];
					
					int count3 = 0;
					while (!(count3 > OrClassList.Count-1))
					{
						// set_focus names the group or class by login and join_user names the
						// user; the two must stay adjacent because the RETRY arithmetic below
						// counts in pairs.
						CalledFunctions[count] = new string[3][];
    					CalledFunctions[count+1] = new string[2][];
    					
    					CalledFunctions[count][0] = new string[2];
    					CalledFunctions[count][0][0] = "method";
                		CalledFunctions[count][0][1] = "set_focus";
        
                		CalledFunctions[count][1] = new string[2];
                		CalledFunctions[count][1][0] = "login";
                		CalledFunctions[count][1][1] = OrClassList[count3].ToString();
        
                		CalledFunctions[count][2] = new string[2];
                		CalledFunctions[count][2][0] = "object";
                		CalledFunctions[count][2][1] = "administration";
                               
                		CalledFunctions[count+1][0] = new string[2];
                		CalledFunctions[count+1][0][0] = "method";
                		CalledFunctions[count+1][0][1] = "join_user";
                    
                		CalledFunctions[count+1][1] = new string[2];
                		CalledFunctions[count+1][1][0] = "login";
                		CalledFunctions[count+1][1][1] = User.Login;
					
     					count = count + 2;
     					count3 = count3 + 1;
					}
					
					
					count2 = count2 + 1;
				}
				
                WebServiceCallerClass WebService = new WebServiceCallerClass();
                HandleWebWeaverWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(CalledFunctions));
                
                if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                	// The session id from the response replaces the stored one, so later batches
                	// send it in set_session.
                	string SessionID = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
						
				
					MainForm.WebweaverConfiguration.SessionId = SessionID;
					
					return true;
                }
                if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					// On RETRY, EndCount is the number of completed memberships: the calls reported
					// as succeeded minus the two set-up calls, halved. The
					// loop walks the group lists to find the user the batch stopped in. Fully
					// handled users are dropped, and for a partly handled user the handled groups
					// are cut from the front of its list before the rest is sent again.
					int EndCount = (HandleWebWeaverWebServiceResponse.GetNumberOfOKCalledFunctions()-2)/2;
					
					// These are the argument list objects themselves, not copies, so the trimming
					// below changes the caller's lists.
					ArrayList FurtherUsers = ImportedUsers;
					ArrayList FurtherClasses = ImportedGroups;
					
					
					bool testtest = true;
					int count3 = 0;
					int testcount = 0;
					// Continuing the example, 5 OK calls give an EndCount of (5-2)/2 = 1. u1's
					// list [g1, g2] holds 2, which is more than 1, so the walk stops at index 0
					// with testcount 0 and g1 is cut; u1 is resent with [g2] and u2 with [g3].
					// With 6 OK calls EndCount is 2, so u1 is dropped whole and u2 keeps [g3].
					while (!(testtest.Equals(false) || count3 > ImportedGroups.Count-1))
					{
						ArrayList tmpgr = (ArrayList)ImportedGroups[count3];

						if (testcount + tmpgr.Count > EndCount)
						{
							testtest = false;
						}
						else
						{
							testcount = testcount + tmpgr.Count;
							count3 = count3 + 1;
						}
						
					}
					if (testtest.Equals(false))
					{
						FurtherUsers.RemoveRange(0,count3);
						FurtherClasses.RemoveRange(0,count3);
					
						ArrayList ListList = (ArrayList)FurtherClasses[0];
						ListList.RemoveRange(0,EndCount-testcount);
						FurtherClasses.RemoveAt(0);
						FurtherClasses.Insert(0, ListList);
					}
					else
					{
						// Reached only when every list was counted, so all users are dropped and
						// the recursive call sends just the two set-up calls.
						FurtherUsers.RemoveRange(0,count3);
						FurtherClasses.RemoveRange(0,count3);
					}
					
					// The result of the recursive call is not passed on; this branch returns true
					// either way.
					AddUserToGroupOrClass(FurtherUsers,FurtherClasses);
					
					
					return true;
				}
				else
				{
					// Every result other than true and RETRY, including ERROR and FATAL, ends here
					// and shows the raw error string.
					string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
					System.Windows.Forms.MessageBox.Show(ErrorString);
					return false;
				}
			}
            catch (Exception Ex)
            {
                ResourceManager ResourceManager=new	ResourceManager(typeof(MainForm ));   
                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"), ResourceManager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error );
                return false;
            }
			
        }
        
        /// <summary>
        /// Creates the names in NewClassesList with type 19 and those in NewGroupsList with type
        /// 18, each list in its own batch, and adds the returned records to
        /// MainForm.WebweaverUserList. The numbers of records returned on RETRY drive the recursive
        /// call at the end of the group block.
        /// </summary>
        private void InsertNewGroupsAndClasses()
        {
        	HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
        	
        	int ClassCount = 0;
        	int GroupCount = 0;
        	
        	// An empty NewClassesList sends no class batch.
        	if (NewClassesList.Count > 0)
        	{
        		
        		try
            	{
    	        	string[][][] CalledFunctions = null;
    	        	CalledFunctions = new string[3+NewClassesList.Count][][];

                	CalledFunctions[0] = new string[2][];
                	CalledFunctions[1] = new string[2][];
                	CalledFunctions[2] = new string[3][];

                	CalledFunctions[0][0] = new string[2];
                	CalledFunctions[0][0][0] = "method";
                	CalledFunctions[0][0][1] = "set_session";

                	CalledFunctions[0][1] = new string[2];
                	CalledFunctions[0][1][0] = "session_id";
                	CalledFunctions[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                	CalledFunctions[1][0] = new string[2];
                	CalledFunctions[1][0][0] = "method";
                	CalledFunctions[1][0][1] = "set_options";

                	CalledFunctions[1][1] = new string[2];
                	CalledFunctions[1][1][0] = "output";
                	CalledFunctions[1][1][1] = "serialized";

                	CalledFunctions[2][0] = new string[2];
                	CalledFunctions[2][0][0] = "method";
                	CalledFunctions[2][0][1] = "set_focus";

                	CalledFunctions[2][1] = new string[2];
                	CalledFunctions[2][1][0] = "login";
                	CalledFunctions[2][1][1] = Plugin.PluginClass.Institution;

                	CalledFunctions[2][2] = new string[2];
                	CalledFunctions[2][2][0] = "object";
                	CalledFunctions[2][2][1] = "administration";
    	        
    	        	int count = 0;
    	        	while (!(count > NewClassesList.Count-1))
    	        	{ 
    	        		string LogName = (string)NewClassesList[count];
    	        	
    	            	CalledFunctions[3+count] = new string[3][];
    	            
        	        	CalledFunctions[3+count][0] = new string[2];
                    	CalledFunctions[3+count][0][0] = "method";
                    	CalledFunctions[3+count][0][1] = "add_user";

                    	CalledFunctions[3+count][1] = new string[2];
                    	CalledFunctions[3+count][1][0] = "user_name";
                    	// Only the part before '@' is sent, so every entry must contain '@'.
                    	CalledFunctions[3+count][1][1] = LogName.Substring(0,LogName.IndexOf("@"));

                    	CalledFunctions[3+count][2] = new string[2];
                    	CalledFunctions[3+count][2][0] = "type";
                    	CalledFunctions[3+count][2][1] = "19";

                	count = count + 1;
    	        	}

                	WebServiceCallerClass WebService = new WebServiceCallerClass();
                	HandleWebWeaverWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(CalledFunctions));

                	if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                	{
                		Hashtable Result = null;
    					string key = null;
                    	int count5 = 0;
                    	for (count5 = 0; count5 <= HandleWebWeaverWebServiceResponse.GetNumberOfReturnedParameters() - 1; count5++)
    					{
    						try
    						{
    							if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + count5.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
    							{
    								key = "user_" + count5.ToString();
    								Result = (Hashtable)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable(key);
    							
    								WebweaverUserClass TmpWebweaver = new WebweaverUserClass(Result);
    								MainForm.WebweaverUserList.Add(TmpWebweaver);
    							}
    						}
    						catch (Exception)
    						{
    						}
    					}
                	}
                	else
                	{
                		if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
    					{
    						Hashtable Result = null;
    						string key = null;
                        	int count5 = 0;
    					
    						for (count5 = 0; count5 <= HandleWebWeaverWebServiceResponse.GetNumberOfReturnedParameters() - 1; count5++)
    						{
    							try
    							{
    								if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + count5.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
    								{
    									key = "user_" + count5.ToString();
    									// ClassCount counts the records returned in a RETRY and is
    									// taken as the number of classes created from the front of
    									// NewClassesList.
    									ClassCount = ClassCount + 1;
    									Result = (Hashtable)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable(key);
    									WebweaverUserClass TmpWebweaver = new WebweaverUserClass(Result);
    									MainForm.WebweaverUserList.Add(TmpWebweaver);
    								}

    							}
    							catch (Exception)
    							{
    							}
    						}
    					}
    					
                    	if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
    					{
    						string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
    						string ErrorAppl = "CLASS - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorString) ;
    						MessageBox.Show(ErrorString);
    					}
                    	if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
    					{
    						string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
    						string ErrorAppl = "CLASS - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorString) ;
    						MessageBox.Show(ErrorString);
    					}
                	}
                
            	}
            	catch (Exception Ex)
            	{
                	ResourceManager ResourceManager=new	ResourceManager(typeof(MainForm ));   
                	System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"), ResourceManager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error );
            	}
        	}
        	
         	// This block, including the follow-up calls at its end, runs only when NewGroupsList
         	// has entries.
         	if (NewGroupsList.Count > 0)
        	{
        		HandleWebWeaverWebServiceResponse = null;
        		
        	try
            {
    	        string[][][] CalledFunctions = null;
    	        CalledFunctions = new string[3+NewGroupsList.Count][][];

                CalledFunctions[0] = new string[2][];
                CalledFunctions[1] = new string[2][];
                CalledFunctions[2] = new string[3][];

                CalledFunctions[0][0] = new string[2];
                CalledFunctions[0][0][0] = "method";
                CalledFunctions[0][0][1] = "set_session";

                CalledFunctions[0][1] = new string[2];
                CalledFunctions[0][1][0] = "session_id";
                CalledFunctions[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                CalledFunctions[1][0] = new string[2];
                CalledFunctions[1][0][0] = "method";
                CalledFunctions[1][0][1] = "set_options";

                CalledFunctions[1][1] = new string[2];
                CalledFunctions[1][1][0] = "output";
                CalledFunctions[1][1][1] = "serialized";

                CalledFunctions[2][0] = new string[2];
                CalledFunctions[2][0][0] = "method";
                CalledFunctions[2][0][1] = "set_focus";

                CalledFunctions[2][1] = new string[2];
                CalledFunctions[2][1][0] = "login";
                CalledFunctions[2][1][1] = Plugin.PluginClass.Institution;

                CalledFunctions[2][2] = new string[2];
                CalledFunctions[2][2][0] = "object";
                CalledFunctions[2][2][1] = "administration";
    	        
    	        int count = 0;
    	        while (!(count > NewGroupsList.Count-1))
    	        { 
    	        	string LogName = (string)NewGroupsList[count];
    	        	
    	            CalledFunctions[3+count] = new string[3][];
    	            
        	        CalledFunctions[3+count][0] = new string[2];
                    CalledFunctions[3+count][0][0] = "method";
                    CalledFunctions[3+count][0][1] = "add_user";

                    CalledFunctions[3+count][1] = new string[2];
                    CalledFunctions[3+count][1][0] = "user_name";
                    CalledFunctions[3+count][1][1] = LogName.Substring(0,LogName.IndexOf("@"));

                    CalledFunctions[3+count][2] = new string[2];
                    CalledFunctions[3+count][2][0] = "type";
                    CalledFunctions[3+count][2][1] = "18";

                count = count + 1;
    	        }

                WebServiceCallerClass WebService = new WebServiceCallerClass();
                HandleWebWeaverWebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(CalledFunctions));
                
                if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
                {
                	Hashtable Result = null;
    				string key = null;
                    int count5 = 0;
                    for (count5 = 0; count5 <= HandleWebWeaverWebServiceResponse.GetNumberOfReturnedParameters() - 1; count5++)
    				{
    					try
    					{
        					if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + count5.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
    						{
    							key = "user_" + count5.ToString();
    							Result = (Hashtable)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable(key);
    							
    							WebweaverUserClass TmpWebweaver = new WebweaverUserClass(Result);
    							MainForm.WebweaverUserList.Add(TmpWebweaver);
    						}
    					}
    					catch (Exception)
    					{
    					}
    				}
                }
                else
                {
                    if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
    				{
    					Hashtable Result = null;
    					string key = null;
                        int count5 = 0;
    					
    					for (count5 = 0; count5 <= HandleWebWeaverWebServiceResponse.GetNumberOfReturnedParameters() - 1; count5++)
    					{
    						try
    						{
    							if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + count5.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
    							{
    								key = "user_" + count5.ToString();
    								// Counts the groups created from the front of NewGroupsList in
    								// the same way, used to trim that list.
    								GroupCount = GroupCount + 1;
    								Result = (Hashtable)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable(key);
    								WebweaverUserClass TmpWebweaver = new WebweaverUserClass(Result);
    								MainForm.WebweaverUserList.Add(TmpWebweaver);
    							}

    						}
    						catch (Exception)
    						{
    						}
    					}
    					
    				}
                    if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
    				{
    					string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
    					string ErrorAppl = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorString) ;
    				}
                    if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
    				{
    					string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
    					string ErrorAppl = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorString) ;
    					MessageBox.Show(ErrorAppl);
    				}
                    if (HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
    				{
    					string ErrorString = (string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");
    					string ErrorAppl = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorString) ;
    					MessageBox.Show(ErrorAppl);
    				}
                }
                
            }
            catch (Exception Ex)
            {
                ResourceManager ResourceManager=new	ResourceManager(typeof(MainForm ));   
                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"), ResourceManager.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error );
            }
        	
        	// After a partial RETRY, the created entries are removed from the front of
        	// NewClassesList and NewGroupsList, and the method calls itself again. A side
        	// that had nothing created is reset to an empty list.
        	if (GroupCount > 0 && ClassCount.Equals(0))
        	{
        		NewGroupsList.RemoveRange(0,GroupCount);
        		// A ClassCount of zero means there was no partial class RETRY, so replacing the
        		// list keeps the class batch from being sent again by the recursive call.
        		NewClassesList = new ArrayList();
        		
        		InsertNewGroupsAndClasses();
        	}
        	if (GroupCount.Equals(0) && ClassCount > 0)
        	{
        		NewClassesList.RemoveRange(0,ClassCount);
        		NewGroupsList = new ArrayList();
        		InsertNewGroupsAndClasses();
        	}
        	if (GroupCount > 0 && ClassCount > 0)
        	{
        		NewClassesList.RemoveRange(0,ClassCount);
        		NewGroupsList.RemoveRange(0,GroupCount);
        		InsertNewGroupsAndClasses();
        	}
        	}
        }
             

		/// <summary>
		/// Disposes the designer container, if one was created, before the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Vom Visual Studio generierter Code
		/// <summary>
		/// Builds the three list panes, the role and mapping selectors and the buttons, with OK as
		/// the AcceptButton and Dismiss as the CancelButton. The SelectedIndexChanged handler is
		/// attached here, before the constructor sets the role index, which is why that assignment
		/// fills the mapping combos.
		/// </summary>
		private void InitializeComponent()
		{
            this.NewMembersGroupBox = new System.Windows.Forms.GroupBox();
            this.AutomaticPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.MappingGroupBox = new System.Windows.Forms.GroupBox();
            this.MappingBLabel = new System.Windows.Forms.Label();
            this.MappingAComboBox = new System.Windows.Forms.ComboBox();
            this.MappingALabel = new System.Windows.Forms.Label();
            this.MappingBComboBox = new System.Windows.Forms.ComboBox();
            this.RoleLabel = new System.Windows.Forms.Label();
            this.RoleComboBox = new System.Windows.Forms.ComboBox();
            this.NewMembersListBox = new System.Windows.Forms.ListBox();
            this.ChangedMembersGroupBox = new System.Windows.Forms.GroupBox();
            this.ChangedMembersListBox = new System.Windows.Forms.ListBox();
            this.ForDeletionMarkedUsersGroupBox = new System.Windows.Forms.GroupBox();
            this.ForDeletionMarkedUsersListBox = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.CommonSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.CreateNewGroupsOrClassesCheckBox = new System.Windows.Forms.CheckBox();
            this.NewMembersGroupBox.SuspendLayout();
            this.MappingGroupBox.SuspendLayout();
            this.ChangedMembersGroupBox.SuspendLayout();
            this.ForDeletionMarkedUsersGroupBox.SuspendLayout();
            this.CommonSettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // NewMembersGroupBox
            // 
            this.NewMembersGroupBox.Controls.Add(this.AutomaticPasswordCheckBox);
            this.NewMembersGroupBox.Controls.Add(this.MappingGroupBox);
            this.NewMembersGroupBox.Controls.Add(this.RoleLabel);
            this.NewMembersGroupBox.Controls.Add(this.RoleComboBox);
            this.NewMembersGroupBox.Controls.Add(this.NewMembersListBox);
            this.NewMembersGroupBox.Location = new System.Drawing.Point(12, 12);
            this.NewMembersGroupBox.Name = "NewMembersGroupBox";
            this.NewMembersGroupBox.Size = new System.Drawing.Size(208, 392);
            this.NewMembersGroupBox.TabIndex = 0;
            this.NewMembersGroupBox.TabStop = false;
            this.NewMembersGroupBox.Text = "Neue Mitglieder";
            // 
            // AutomaticPasswordCheckBox
            // 
            this.AutomaticPasswordCheckBox.Location = new System.Drawing.Point(6, 356);
            this.AutomaticPasswordCheckBox.Name = "AutomaticPasswordCheckBox";
            this.AutomaticPasswordCheckBox.Size = new System.Drawing.Size(186, 24);
            this.AutomaticPasswordCheckBox.TabIndex = 8;
            this.AutomaticPasswordCheckBox.Text = "Passwort automatisch";
            this.AutomaticPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // MappingGroupBox
            // 
            this.MappingGroupBox.Controls.Add(this.MappingBLabel);
            this.MappingGroupBox.Controls.Add(this.MappingAComboBox);
            this.MappingGroupBox.Controls.Add(this.MappingALabel);
            this.MappingGroupBox.Controls.Add(this.MappingBComboBox);
            this.MappingGroupBox.Location = new System.Drawing.Point(18, 266);
            this.MappingGroupBox.Name = "MappingGroupBox";
            this.MappingGroupBox.Size = new System.Drawing.Size(174, 79);
            this.MappingGroupBox.TabIndex = 7;
            this.MappingGroupBox.TabStop = false;
            this.MappingGroupBox.Text = "Zuordnung";
            // 
            // MappingBLabel
            // 
            this.MappingBLabel.Location = new System.Drawing.Point(6, 45);
            this.MappingBLabel.Name = "MappingBLabel";
            this.MappingBLabel.Size = new System.Drawing.Size(26, 23);
            this.MappingBLabel.TabIndex = 6;
            this.MappingBLabel.Text = "B";
            this.MappingBLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MappingAComboBox
            // 
            this.MappingAComboBox.FormattingEnabled = true;
            this.MappingAComboBox.Location = new System.Drawing.Point(38, 19);
            this.MappingAComboBox.Name = "MappingAComboBox";
            this.MappingAComboBox.Size = new System.Drawing.Size(121, 21);
            this.MappingAComboBox.TabIndex = 3;
            // 
            // MappingALabel
            // 
            this.MappingALabel.Location = new System.Drawing.Point(6, 19);
            this.MappingALabel.Name = "MappingALabel";
            this.MappingALabel.Size = new System.Drawing.Size(26, 23);
            this.MappingALabel.TabIndex = 4;
            this.MappingALabel.Text = "A";
            this.MappingALabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MappingBComboBox
            // 
            this.MappingBComboBox.FormattingEnabled = true;
            this.MappingBComboBox.Location = new System.Drawing.Point(38, 47);
            this.MappingBComboBox.Name = "MappingBComboBox";
            this.MappingBComboBox.Size = new System.Drawing.Size(121, 21);
            this.MappingBComboBox.TabIndex = 5;
            // 
            // RoleLabel
            // 
            this.RoleLabel.Location = new System.Drawing.Point(6, 239);
            this.RoleLabel.Name = "RoleLabel";
            this.RoleLabel.Size = new System.Drawing.Size(65, 23);
            this.RoleLabel.TabIndex = 2;
            this.RoleLabel.Text = "Rolle";
            this.RoleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RoleComboBox
            // 
            this.RoleComboBox.FormattingEnabled = true;
            this.RoleComboBox.Location = new System.Drawing.Point(71, 239);
            this.RoleComboBox.Name = "RoleComboBox";
            this.RoleComboBox.Size = new System.Drawing.Size(121, 21);
            this.RoleComboBox.TabIndex = 1;
            this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
            // 
            // NewMembersListBox
            // 
            this.NewMembersListBox.FormattingEnabled = true;
            this.NewMembersListBox.Location = new System.Drawing.Point(6, 19);
            this.NewMembersListBox.Name = "NewMembersListBox";
            this.NewMembersListBox.Size = new System.Drawing.Size(196, 199);
            this.NewMembersListBox.TabIndex = 0;
            // 
            // ChangedMembersGroupBox
            // 
            this.ChangedMembersGroupBox.Controls.Add(this.ChangedMembersListBox);
            this.ChangedMembersGroupBox.Location = new System.Drawing.Point(248, 12);
            this.ChangedMembersGroupBox.Name = "ChangedMembersGroupBox";
            this.ChangedMembersGroupBox.Size = new System.Drawing.Size(208, 224);
            this.ChangedMembersGroupBox.TabIndex = 1;
            this.ChangedMembersGroupBox.TabStop = false;
            this.ChangedMembersGroupBox.Text = "Geänderte Mitglieder";
            // 
            // ChangedMembersListBox
            // 
            this.ChangedMembersListBox.FormattingEnabled = true;
            this.ChangedMembersListBox.Location = new System.Drawing.Point(6, 19);
            this.ChangedMembersListBox.Name = "ChangedMembersListBox";
            this.ChangedMembersListBox.Size = new System.Drawing.Size(196, 199);
            this.ChangedMembersListBox.TabIndex = 0;
            // 
            // ForDeletionMarkedUsersGroupBox
            // 
            this.ForDeletionMarkedUsersGroupBox.Controls.Add(this.ForDeletionMarkedUsersListBox);
            this.ForDeletionMarkedUsersGroupBox.Location = new System.Drawing.Point(485, 12);
            this.ForDeletionMarkedUsersGroupBox.Name = "ForDeletionMarkedUsersGroupBox";
            this.ForDeletionMarkedUsersGroupBox.Size = new System.Drawing.Size(208, 224);
            this.ForDeletionMarkedUsersGroupBox.TabIndex = 2;
            this.ForDeletionMarkedUsersGroupBox.TabStop = false;
            this.ForDeletionMarkedUsersGroupBox.Text = "Zu löschende Mitglieder";
            // 
            // ForDeletionMarkedUsersListBox
            // 
            this.ForDeletionMarkedUsersListBox.FormattingEnabled = true;
            this.ForDeletionMarkedUsersListBox.Location = new System.Drawing.Point(6, 19);
            this.ForDeletionMarkedUsersListBox.Name = "ForDeletionMarkedUsersListBox";
            this.ForDeletionMarkedUsersListBox.Size = new System.Drawing.Size(196, 199);
            this.ForDeletionMarkedUsersListBox.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(145, 410);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(497, 410);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // CommonSettingsGroupBox
            // 
            this.CommonSettingsGroupBox.Controls.Add(this.CreateNewGroupsOrClassesCheckBox);
            this.CommonSettingsGroupBox.Location = new System.Drawing.Point(491, 251);
            this.CommonSettingsGroupBox.Name = "CommonSettingsGroupBox";
            this.CommonSettingsGroupBox.Size = new System.Drawing.Size(200, 153);
            this.CommonSettingsGroupBox.TabIndex = 5;
            this.CommonSettingsGroupBox.TabStop = false;
            this.CommonSettingsGroupBox.Text = "Allgemein";
            // 
            // CreateNewGroupsOrClassesCheckBox
            // 
            this.CreateNewGroupsOrClassesCheckBox.Checked = true;
            this.CreateNewGroupsOrClassesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CreateNewGroupsOrClassesCheckBox.Location = new System.Drawing.Point(6, 19);
            this.CreateNewGroupsOrClassesCheckBox.Name = "CreateNewGroupsOrClassesCheckBox";
            this.CreateNewGroupsOrClassesCheckBox.Size = new System.Drawing.Size(188, 38);
            this.CreateNewGroupsOrClassesCheckBox.TabIndex = 0;
            this.CreateNewGroupsOrClassesCheckBox.Text = "Erstelle neue Gruppen und Klassen automatisch";
            this.CreateNewGroupsOrClassesCheckBox.UseVisualStyleBackColor = true;
            // 
            // SynchronizeWebweaverUsersForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(707, 454);
            this.ControlBox = false;
            this.Controls.Add(this.CommonSettingsGroupBox);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ForDeletionMarkedUsersGroupBox);
            this.Controls.Add(this.ChangedMembersGroupBox);
            this.Controls.Add(this.NewMembersGroupBox);
            this.Name = "SynchronizeWebweaverUsersForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SynchronizeWebweaverUsersForm";
            this.NewMembersGroupBox.ResumeLayout(false);
            this.MappingGroupBox.ResumeLayout(false);
            this.ChangedMembersGroupBox.ResumeLayout(false);
            this.ForDeletionMarkedUsersGroupBox.ResumeLayout(false);
            this.CommonSettingsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion
}
