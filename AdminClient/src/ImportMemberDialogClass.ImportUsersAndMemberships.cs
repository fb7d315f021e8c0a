/*
 * Imports a batch of users into the Webweaver administration in one web-service request, then adds
 * class/group memberships, rights and quotas for the users the server reports as created. Each
 * request is a jagged array of calls. Each call is an array of name/value pairs whose first pair
 * names the method, and every request starts with set_session and set_options. The server replies
 * with a result value and a count of calls that succeeded. On RETRY or RESUME the methods drop the
 * front part the server already handled from the list passed in, in place, and call themselves
 * with the rest. Dialog fields carry state across these calls: created users, the login-to-groups
 * map, the error log and a running count of handled users, and each successful membership request
 * replaces the stored session id.
 */
namespace AdminClient
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Text;
	using System.Data;

	public partial class ImportMemberDialogClass : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sends one add_user call per WebweaverUserClass in NewUsersList in a single request and
		/// handles the reply by its result. On RETRY and RESUME the handled front of NewUsersList
		/// is removed in place, and the method waits MainForm.WaitTimeAfterTransmission and
		/// recurses on the rest. Every path returns true; a failed transmission instead shows a
		/// connection-failure box and sets DialogResult to Abort.
		/// </summary>
		private bool ImportWebweaverUsers(System.Collections.ArrayList NewUsersList)
		{
			// Collects logins of created users that have an entry in
			// GroupsAndClassesForLoginHashtable; the one-argument AddUserToGroupOrClass looks each
			// one up in that map and may remove entries from this list.
			ArrayList ImportedClassesAndGroups = new ArrayList();
			Webweaver.HandleWebWeaverWebServiceResponseClass Response=null;

			int RoleId=0;
			string RoleName=null;
			WebweaverUserClass newUserObject = new WebweaverUserClass();

			// This cast and read run before the try block, so RoleComboBox must have a selected
			// item; a null selection throws out of the method instead of reaching the
			// connection-failure handler.
			ImportRoleComboBoxItemClass item =((ImportRoleComboBoxItemClass)RoleComboBox.SelectedItem);
			RoleId=item.RoleId;
			RoleName=item.RoleName;

			ArrayList NewUserList = new ArrayList();

			try
			{
				// These are the calls that will be made
				string[][][] ParameterArray=null;

				// One slot per call: three setup calls (session, output option, focus on the
				// institution), then one add_user per user, so 4 users need 7 slots. Slot 3+i
				// always holds NewUsersList[i], which is why the handlers subtract three from the
				// server's OK count.
				ParameterArray = new string[1+2+NewUsersList.Count][][];
				ParameterArray[0] = new string[2][];
				ParameterArray[1] = new string[2][];

				// Prepare paramters
				ParameterArray[0] = new string[2][];
				ParameterArray[0][0] = new string[2];
				ParameterArray[0][0][0] = "method";
				ParameterArray[0][0][1] = "set_session";
				ParameterArray[0][1] = new string[2];
				ParameterArray[0][1][0] = "session_id";
				// The session id is read when the batch is built, so a session id stored by an
				// earlier successful AddUserToGroupOrClass call is the one sent here.
				ParameterArray[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				ParameterArray[1][0] = new string[2];
				ParameterArray[1][0][0] = "method";
				ParameterArray[1][0][1] = "set_options";
				ParameterArray[1][1] = new string[2];
				ParameterArray[1][1][0] = "output";
				ParameterArray[1][1][1] = "serialized";


				ParameterArray[2]=new string[3][];
				ParameterArray[2][0]=new string[2];
				ParameterArray[2][0][0]="method";
				ParameterArray[2][0][1]="set_focus";
				ParameterArray[2][1]=new string[2];
				ParameterArray[2][1][0]="login";
				// All add_user calls of the batch follow this single set_focus on the
				// administration object of the login in Plugin.PluginClass.Institution.
				ParameterArray[2][1][1]=Plugin.PluginClass.Institution;
				ParameterArray[2][2] = new string[2];
				ParameterArray[2][2][0] = "object";
				ParameterArray[2][2][1] = "administration";


				for (int i=0; i<=NewUsersList.Count-1; i++)
				{
					WebweaverUserClass tempWebweaverUserObject = (WebweaverUserClass)NewUsersList[i];
					ParameterArray[3+i]=new string[7][];
					ParameterArray[3+i][0]=new string[2];
					ParameterArray[3+i][0][0]="method";
					ParameterArray[3+i][0][1]="add_user";
					ParameterArray[3+i][1]=new string[2];
					ParameterArray[3+i][1][0]="user_name";
					// user_name is the login up to the first '@'. A login without '@' makes
					// IndexOf return -1, so Substring throws and the outer catch reports a
					// connection failure.
					ParameterArray[3+i][1][1]= tempWebweaverUserObject.Login.Substring(0,(tempWebweaverUserObject.Login.IndexOf('@')));
					ParameterArray[3+i][2]=new string[2];
					ParameterArray[3+i][2][0]="type";
					ParameterArray[3+i][2][1]=tempWebweaverUserObject.RoleNumber.ToString();
					ParameterArray[3+i][3]=new string[2];
					ParameterArray[3+i][3][0]="fullname";
					ParameterArray[3+i][3][1]=tempWebweaverUserObject.FullName;
					ParameterArray[3+i][4]=new string[2];
					ParameterArray[3+i][4][0]="password";
					ParameterArray[3+i][4][1]=tempWebweaverUserObject.Password;
					ParameterArray[3+i][5]=new string[2];
					ParameterArray[3+i][5][0]="mapping1";
					ParameterArray[3+i][5][1]=tempWebweaverUserObject.MappingNumber.ToString();
					ParameterArray[3+i][6]=new string[2];
					ParameterArray[3+i][6][0]="mapping2";
					ParameterArray[3+i][6][1]=tempWebweaverUserObject.Mapping2Number.ToString();
				}

				// Transmit parameter
				Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
				// The whole batch goes out in one request, and the reply is wrapped for lookups by
				// name. A reply that is not a Hashtable fails the cast, and the exception goes to
				// the outer catch.
				Response  = new Webweaver.HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterArray));

				// Handle response paramters
				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					// Reached when result equals the boolean true. Because result is compared with
					// Equals, the strings RETRY, RESUME, ERROR and FATAL select the other
					// branches. Any other value selects none, and the method just returns true.
					Hashtable UserHashTable=null;
					string UserString=null;
					ArrayList tempImportUsersList = new ArrayList();
					int NewUsersCount = 0;
					// Probes the keys user_0, user_1 and so on for every index below the number of
					// returned parameters. Only values whose runtime type name is exactly
					// System.Collections.Hashtable count as created users.
					for (int i=0; i<= Response.GetNumberOfReturnedParameters()-1; i++)
					{
						// Here the try is per index, so an exception on one key, such as GetType
						// on a lookup that yields null, skips only that index.
						try
						{
							if (Response.GetParameterValueFromHashTable("user_"+i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								UserString="user_"+i.ToString();
								UserHashTable=(Hashtable)Response.GetParameterValueFromHashTable(UserString);

								// Store user of actual transmission
								WebweaverUserClass tempWebweaverUserObject = new WebweaverUserClass(UserHashTable);
								MainForm.WebweaverUserList.Add(tempWebweaverUserObject);

								// If the user import activated the automatic use of trusted password
								// the real password have to return from the imported user
								if (AutomaticGeneratedPasswordUsed.Equals(true))
								{									
									// Pairs returned users with NewImportingUsers by position,
									// starting at index 0 on every call, and copies that entry's
									// password onto the returned object. The server's reply order
									// must therefore match NewImportingUsers. Only in this mode
									// does the user also go to ImportedUsers.
									WebweaverUserClass OldUserObject = (WebweaverUserClass)NewImportingUsers[NewUsersCount];
									NewUsersCount++;
									tempWebweaverUserObject.Password=OldUserObject.Password;
									ImportedUsers.Add(tempWebweaverUserObject);
								}
								ActualImportedUsers.Add(tempWebweaverUserObject);

								// Holds the logins the server confirmed. It drives rights and
								// quotas, and in the RETRY branch it sets how many users are
								// dropped before the retry.
								tempImportUsersList.Add(tempWebweaverUserObject.Login);
								// Only logins with a group/class entry are queued for memberships,
								// so the map lookup in AddUserToGroupOrClass finds a list for each
								// of them.
								if (GroupsAndClassesForLoginHashtable.ContainsKey(tempWebweaverUserObject.Login))
								{
									ImportedClassesAndGroups.Add(tempWebweaverUserObject.Login);
								}
							}	
						}
						catch (Exception ex)
						{
							// The exception is only held in a local; the scan goes on with the
							// next index.
							Exception ErrorMessage=ex;
						}
					}
					// Memberships are skipped when SelectedRole is 18 or 19. In every branch the
					// membership, rights and quota steps use only the users confirmed in this
					// reply, and memberships come first.
					if ( (!SelectedRole.Equals(18)) && (!SelectedRole.Equals(19)) )////webweaver student|supervisor
					{
						AddUserToGroupOrClass(ImportedClassesAndGroups);
					}
					if (SetRightsForNewUsersCheckBox.Checked.Equals(true))
					{
						SetRightsForNewUsers(tempImportUsersList);
					}
					if (SetQuotasForNewUsersCheckBox.Checked.Equals(true))
					{
						SetQuotasForNewUsers(tempImportUsersList);
					}
					// Subtracts the three setup calls from the OK count to get the users added.
					// For example, 4 users make 7 calls, and 5 OK calls give 5-2-1 = 2 handled
					// users. NumberOfHandledUsers keeps adding across recursive calls.
					int NumberOfOkCalledFunctions = Response.GetNumberOfOKCalledFunctions()-2-1;
					NumberOfHandledUsers+=NumberOfOkCalledFunctions;

					
				}
				else
				{
					// Function has not been executed because of a temporary network error: Wait and retry
					if (Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						ArrayList tempImportUsersList = new ArrayList();
						Hashtable UserHashTable=null;
						string UserString=null;
						int NewUsersCount = 0;
						// The parsing matches the success branch, except that this try wraps the
						// whole loop. The first exception therefore ends the scan, and later user_
						// keys are not read.
						try
						{
							for (int i=0; i<= Response.GetNumberOfReturnedParameters()-1; i++)
							{
								if (Response.GetParameterValueFromHashTable("user_"+i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									UserString="user_"+i.ToString();
									UserHashTable=(Hashtable)Response.GetParameterValueFromHashTable(UserString);

									// Store user of actual transmission
									WebweaverUserClass tempWebweaverUserObject = new WebweaverUserClass(UserHashTable);
									MainForm.WebweaverUserList.Add(tempWebweaverUserObject);

									// If the user import activated the automatic use of trusted password
									// the real password have to return from the imported user
									if (AutomaticGeneratedPasswordUsed.Equals(true))
									{									
										WebweaverUserClass OldUserObject = (WebweaverUserClass)NewImportingUsers[NewUsersCount];
										NewUsersCount++;
										tempWebweaverUserObject.Password=OldUserObject.Password;
										ImportedUsers.Add(tempWebweaverUserObject);
									}
									ActualImportedUsers.Add(tempWebweaverUserObject);
									tempImportUsersList.Add(tempWebweaverUserObject.Login);
									if (GroupsAndClassesForLoginHashtable.ContainsKey(tempWebweaverUserObject.Login))
									{
										ImportedClassesAndGroups.Add(tempWebweaverUserObject.Login);
									}
								}
							}
						}
						catch (Exception ex)
						{
							Exception ErrorMessage=ex;
						}
						if ( (!SelectedRole.Equals(18)) && (!SelectedRole.Equals(19)) )////webweaver student|supervisor
						{
							// In the RETRY path each follow-up request waits
							// MainForm.WaitTimeAfterTransmission first, and one more wait comes
							// before the recursive retry.
							System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
							AddUserToGroupOrClass(ImportedClassesAndGroups);
						}
						if (SetRightsForNewUsersCheckBox.Checked.Equals(true))
						{
							System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
							SetRightsForNewUsers(tempImportUsersList);
						}
						if (SetQuotasForNewUsersCheckBox.Checked.Equals(true))
						{
							System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
							SetQuotasForNewUsers(tempImportUsersList);
						}
						// Remove already handled users
						int NumberOfOkCalledFunctions = Response.GetNumberOfOKCalledFunctions()-2-1;
						NumberOfHandledUsers+=NumberOfOkCalledFunctions;
						// Drops as many users from the front as the reply confirmed: 2 confirmed
						// out of 4 leaves the last 2 for the recursive call. This relies on the
						// server handling users in list order. The caller's list shrinks as well.
						NewUsersList.RemoveRange(0,tempImportUsersList.Count);
						

						System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						// The recursive call builds a fresh batch from the remaining users and
						// handles its reply the same way; its return value is ignored.
						ImportWebweaverUsers(NewUsersList);
					}

					// Function has not been executed because of licence overusage: Wait until a new licence is obtained and resume
					if (Response.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						// RESUME repeats the RETRY handling without the waits before the follow-up
						// requests; only the wait before the recursive call remains.
						ArrayList tempImportUsersList = new ArrayList();
						Hashtable UserHashTable=null;
						string UserString=null;
						int NewUsersCount = 0;
						try
						{
							for (int i=0; i<= Response.GetNumberOfReturnedParameters()-1; i++)
							{
								if (Response.GetParameterValueFromHashTable("user_"+i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									UserString="user_"+i.ToString();
									UserHashTable=(Hashtable)Response.GetParameterValueFromHashTable(UserString);

									// Store user of actual transmission
									WebweaverUserClass tempWebweaverUserObject = new WebweaverUserClass(UserHashTable);
									MainForm.WebweaverUserList.Add(tempWebweaverUserObject);

									// If the user import activated the automatic use of trusted password
									// the real password have to return from the imported user
									if (AutomaticGeneratedPasswordUsed.Equals(true))
									{									
										WebweaverUserClass OldUserObject = (WebweaverUserClass)NewImportingUsers[NewUsersCount];
										NewUsersCount++;
										tempWebweaverUserObject.Password=OldUserObject.Password;
										ImportedUsers.Add(tempWebweaverUserObject);
									}
									ActualImportedUsers.Add(tempWebweaverUserObject);
									tempImportUsersList.Add(tempWebweaverUserObject.Login);
									if (GroupsAndClassesForLoginHashtable.ContainsKey(tempWebweaverUserObject.Login))
									{
										ImportedClassesAndGroups.Add(tempWebweaverUserObject.Login);
									}
								}
							}
						}
						catch (Exception ex)
						{
							Exception ErrorMessage=ex;
						}
						if ( (!SelectedRole.Equals(18)) && (!SelectedRole.Equals(19)) )////webweaver student|supervisor
						{
							AddUserToGroupOrClass(ImportedClassesAndGroups);
						}
						if (SetRightsForNewUsersCheckBox.Checked.Equals(true))
						{
							SetRightsForNewUsers(tempImportUsersList);
						}
						if (SetQuotasForNewUsersCheckBox.Checked.Equals(true))
						{
							SetQuotasForNewUsers(tempImportUsersList);
						}
						// Remove already handled users
						int NumberOfOkCalledFunctions = Response.GetNumberOfOKCalledFunctions()-2-1;
						NumberOfHandledUsers+=NumberOfOkCalledFunctions;
						// Unlike RETRY, the number dropped here is the OK count minus the three
						// setup calls, not the number of users parsed from the reply. For example,
						// 6 OK calls drop 3 users.
						NewUsersList.RemoveRange(0,NumberOfOkCalledFunctions);
						System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						ImportWebweaverUsers(NewUsersList);
					}
				

					// Fatal error occured: Analyse response and log errors
					if (Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						// ERROR and FATAL run the same code. Confirmed users still get
						// memberships, rights and quotas. Every other user of the batch is then
						// logged, and no recursion follows, so those users are not resent.
						Hashtable UserHashTable=null;
						string UserString=null;
						ArrayList tempImportUsersList = new ArrayList();
						int NewUsersCount = 0;
						for (int i=0; i<= Response.GetNumberOfReturnedParameters()-1; i++)
						{
							try
							{
								if (Response.GetParameterValueFromHashTable("user_"+i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									UserString="user_"+i.ToString();
									UserHashTable=(Hashtable)Response.GetParameterValueFromHashTable(UserString);

									// Store user of actual transmission
									WebweaverUserClass tempWebweaverUserObject = new WebweaverUserClass(UserHashTable);
									MainForm.WebweaverUserList.Add(tempWebweaverUserObject);

									// If the user import activated the automatic use of trusted password
									// the real password have to return from the imported user
									if (AutomaticGeneratedPasswordUsed.Equals(true))
									{									
										WebweaverUserClass OldUserObject = (WebweaverUserClass)NewImportingUsers[NewUsersCount];
										NewUsersCount++;
										tempWebweaverUserObject.Password=OldUserObject.Password;
										ImportedUsers.Add(tempWebweaverUserObject);
									}
									ActualImportedUsers.Add(tempWebweaverUserObject);
									tempImportUsersList.Add(tempWebweaverUserObject.Login);
									if (GroupsAndClassesForLoginHashtable.ContainsKey(tempWebweaverUserObject.Login))
									{
										ImportedClassesAndGroups.Add(tempWebweaverUserObject.Login);
									}
								}	
							}
							catch (Exception ex)
							{
								Exception ErrorMessage=ex;
							}
						}
						if ( (!SelectedRole.Equals(18)) && (!SelectedRole.Equals(19)) )////webweaver student|supervisor
						{
							AddUserToGroupOrClass(ImportedClassesAndGroups);
						}
						if (SetRightsForNewUsersCheckBox.Checked.Equals(true))
						{
							SetRightsForNewUsers(tempImportUsersList);
						}
						if (SetQuotasForNewUsersCheckBox.Checked.Equals(true))
						{
							SetQuotasForNewUsers(tempImportUsersList);
						}
						int NumberOfOkCalledFunctions = Response.GetNumberOfOKCalledFunctions()-2-1;
						NumberOfHandledUsers+=NumberOfOkCalledFunctions;
						int NumberOfWholeNewUsers = NewUsersList.Count;
						int NumberOfNotperformedUsers = NumberOfWholeNewUsers-NumberOfOkCalledFunctions;

						for (int i=0; i<=NewUsersList.Count-1; i++)
						{
							WebweaverUserClass tempWebweaverUserObject = (WebweaverUserClass)NewUsersList[i];
							// A user counts as failed when its login is not among the logins in
							// the reply. Each such user is logged with the same error code, taken
							// from the response's error entry.
							if (!tempImportUsersList.Contains(tempWebweaverUserObject.Login))
							{
								string ErrorCode = (string)Response.GetParameterValueFromHashTable("error");
								int LoginExcelLineNumber=0;
								// Finds the user's 1-based position in NewImportingUsers for the
								// log line, so the third entry gives Login 3. A login not found
								// there keeps 0.
								for (int h=0; h<=NewImportingUsers.Count-1; h++)
								{
									WebweaverUserClass tempCompareWebweaverUserObject = (WebweaverUserClass)NewImportingUsers[h];
									if (tempCompareWebweaverUserObject.Login.Equals(tempWebweaverUserObject.Login))
									{
										LoginExcelLineNumber=h+1;
										break;
									}
								}

								ErrorLogList.Add("USER (Login "+LoginExcelLineNumber.ToString()+") "+Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode));
							}
						}
					}

					// Handles FATAL exactly as ERROR is handled above.
					if (Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						Hashtable UserHashTable=null;
						string UserString=null;
						ArrayList tempImportUsersList = new ArrayList();
						int NewUsersCount = 0;
						for (int i=0; i<= Response.GetNumberOfReturnedParameters()-1; i++)
						{
							try
							{
								if (Response.GetParameterValueFromHashTable("user_"+i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									UserString="user_"+i.ToString();
									UserHashTable=(Hashtable)Response.GetParameterValueFromHashTable(UserString);

									// Store user of actual transmission
									WebweaverUserClass tempWebweaverUserObject = new WebweaverUserClass(UserHashTable);
									MainForm.WebweaverUserList.Add(tempWebweaverUserObject);

									// If the user import activated the automatic use of trusted password
									// the real password have to return from the imported user
									if (AutomaticGeneratedPasswordUsed.Equals(true))
									{									
										WebweaverUserClass OldUserObject = (WebweaverUserClass)NewImportingUsers[NewUsersCount];
										NewUsersCount++;
										tempWebweaverUserObject.Password=OldUserObject.Password;
										ImportedUsers.Add(tempWebweaverUserObject);
									}
									ActualImportedUsers.Add(tempWebweaverUserObject);
									tempImportUsersList.Add(tempWebweaverUserObject.Login);
									if (GroupsAndClassesForLoginHashtable.ContainsKey(tempWebweaverUserObject.Login))
									{
										ImportedClassesAndGroups.Add(tempWebweaverUserObject.Login);
									}
								}	
							}
							catch (Exception ex)
							{
								Exception ErrorMessage=ex;
							}
						}
						if ( (!SelectedRole.Equals(18)) && (!SelectedRole.Equals(19)) )////webweaver student|supervisor
						{
							AddUserToGroupOrClass(ImportedClassesAndGroups);
						}
						if (SetRightsForNewUsersCheckBox.Checked.Equals(true))
						{
							SetRightsForNewUsers(tempImportUsersList);
						}
						if (SetQuotasForNewUsersCheckBox.Checked.Equals(true))
						{
							SetQuotasForNewUsers(tempImportUsersList);
						}
						int NumberOfOkCalledFunctions = Response.GetNumberOfOKCalledFunctions()-2-1;
						NumberOfHandledUsers+=NumberOfOkCalledFunctions;
						int NumberOfWholeNewUsers = NewUsersList.Count;
						int NumberOfNotperformedUsers = NumberOfWholeNewUsers-NumberOfOkCalledFunctions;

						for (int i=0; i<=NewUsersList.Count-1; i++)
						{
							WebweaverUserClass tempWebweaverUserObject = (WebweaverUserClass)NewUsersList[i];
							if (!tempImportUsersList.Contains(tempWebweaverUserObject.Login))
							{
								string ErrorCode = (string)Response.GetParameterValueFromHashTable("error");
								int LoginExcelLineNumber=0;
								for (int h=0; h<=NewImportingUsers.Count-1; h++)
								{
									WebweaverUserClass tempCompareWebweaverUserObject = (WebweaverUserClass)NewImportingUsers[h];
									if (tempCompareWebweaverUserObject.Login.Equals(tempWebweaverUserObject.Login))
									{
										LoginExcelLineNumber=h+1;
										break;
									}
								}

								ErrorLogList.Add("USER (Login "+LoginExcelLineNumber.ToString()+") "+Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode));
							}
						}						
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception not caught inside the branches lands here, from building the batch
				// through the transmission and the handlers. It shows the localized
				// connection-failure message and sets DialogResult to Abort, which closes a
				// modally shown form.
				Exception ConnectionMessage = ex;
				Webweaver.WebweaverResourcesClass ResourceManager = new Webweaver.WebweaverResourcesClass(typeof(MainForm));
				System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"),ResourceManager.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				DialogResult = DialogResult.Abort;
			}
			// Returns true on every path, so the outcome is visible only through the dialog's
			// fields, the error log and DialogResult.
			return true;
		}

		/// <summary>
		/// Deletes every user in UserList from the institution's administration in one request: the
		/// same three setup calls, then one delete_user per login. On RETRY the part already
		/// handled is dropped from the front of UserList in place and the method calls itself at
		/// once, without waiting. A true result, any other result and every exception end the
		/// method with no further action.
		/// </summary>
		public void RemoveImportedUsersAtFailure(ArrayList UserList)
		{
			Webweaver.HandleWebWeaverWebServiceResponseClass Response=null;

			try
			{
				// These are the calls that will be made
				string[][][] ParameterArray=null;
				// Three setup slots plus one per user, so 2 users need 5 calls.
				ParameterArray = new string[1+1+1+UserList.Count][][];
				ParameterArray[0] = new string[2][];
				ParameterArray[1] = new string[2][];

				ParameterArray[0] = new string[2][];
				ParameterArray[0][0] = new string[2];
				ParameterArray[0][0][0] = "method";
				ParameterArray[0][0][1] = "set_session";
				ParameterArray[0][1] = new string[2];
				ParameterArray[0][1][0] = "session_id";
				ParameterArray[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				ParameterArray[1][0] = new string[2];
				ParameterArray[1][0][0] = "method";
				ParameterArray[1][0][1] = "set_options";
				ParameterArray[1][1] = new string[2];
				ParameterArray[1][1][0] = "output";
				ParameterArray[1][1][1] = "serialized";

				ParameterArray[2]=new string[3][];
				ParameterArray[2][0]=new string[2];
				ParameterArray[2][0][0]="method";
				ParameterArray[2][0][1]="set_focus";
				ParameterArray[2][1]=new string[2];
				ParameterArray[2][1][0]="login";
				ParameterArray[2][1][1]=Plugin.PluginClass.Institution;
				ParameterArray[2][2] = new string[2];
				ParameterArray[2][2][0] = "object";
				ParameterArray[2][2][1] = "administration";

				for (int i=0; i<= UserList.Count-1; i++)
				{	
					ParameterArray[3+i]=new string[2][];
					WebweaverUserClass tempWebweaverUserObject = (WebweaverUserClass)UserList[i];
					ParameterArray[3+i][0]=new string[2];
					ParameterArray[3+i][0][0]="method";
					ParameterArray[3+i][0][1]="delete_user";
					ParameterArray[3+i][1]=new string[2];
					ParameterArray[3+i][1][0]="login";
					// Users are deleted by their full login, while add_user sends only the part
					// before '@'.
					ParameterArray[3+i][1][1]=tempWebweaverUserObject.Login;
				}

				Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
				Response  = new Webweaver.HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterArray));

				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{

				}
				if (Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					// The OK count minus the three setup calls gives the users already deleted.
					// For example, with 4 users (7 calls) and 5 OK calls, 2 are removed and the
					// other 2 are sent again.
					int NumberOfOkCalledFunctions=Response.GetNumberOfOKCalledFunctions()-2-1;
					UserList.RemoveRange(0,NumberOfOkCalledFunctions);
					RemoveImportedUsersAtFailure(UserList);
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Joins each WebweaverUserClass in ImportedUsers to the group logins in the ArrayList at
		/// the same index of ImportedGroups, so the two lists are read in parallel. On RETRY both
		/// lists are trimmed in place and the method recurses; on success the reply's session id is
		/// stored. Inside this method the ImportedUsers parameter hides the field of the same name.
		/// </summary>
		private bool AddUserToGroupOrClass(ArrayList ImportedUsers, ArrayList ImportedGroups)
		{
			Webweaver.HandleWebWeaverWebServiceResponseClass Response=null;

			try
			{
				// These are the calls that will be made
				string[][][] ParameterArray=null;

				int GroupNumber=0;
				for (int h=0; h<=ImportedGroups.Count-1; h++)
				{
					ArrayList tempGroupList = (ArrayList)ImportedGroups[h];
					GroupNumber+=tempGroupList.Count;
				}
				// No institution set_focus here. After the two setup calls each membership takes
				// two slots, a set_focus on the group login and a join_user with the user login.
				// So a user in 2 groups plus one in 3 need 2+10 = 12 slots.
				ParameterArray = new string[2+(GroupNumber*2)][][];
				ParameterArray[0] = new string[2][];
				ParameterArray[1] = new string[2][];

				ParameterArray[0] = new string[2][];
				ParameterArray[0][0] = new string[2];
				ParameterArray[0][0][0] = "method";
				ParameterArray[0][0][1] = "set_session";
				ParameterArray[0][1] = new string[2];
				ParameterArray[0][1][0] = "session_id";
				ParameterArray[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				ParameterArray[1][0] = new string[2];
				ParameterArray[1][0][0] = "method";
				ParameterArray[1][0][1] = "set_options";
				ParameterArray[1][1] = new string[2];
				ParameterArray[1][1][0] = "output";
				ParameterArray[1][1][1] = "serialized";


				// Next free slot. It moves by two per membership, so each set_focus stays directly
				// before its join_user.
				int PreviousNumber = 2;

				for (int v = 0; v<= ImportedUsers.Count-1; v++)
				{
					ArrayList tempGroupsList = (ArrayList)ImportedGroups[v];
					WebweaverUserClass tempWebweaverUserObject = (WebweaverUserClass)ImportedUsers[v];
					for (int i=0; i<=tempGroupsList.Count-1; i++)
					{
	
						ParameterArray[PreviousNumber]=new string[3][];
						ParameterArray[PreviousNumber+1]=new string[2][];

						ParameterArray[PreviousNumber][0]=new string[2];
						ParameterArray[PreviousNumber][0][0]="method";
						ParameterArray[PreviousNumber][0][1]="set_focus";
						ParameterArray[PreviousNumber][1]=new string[2];
						ParameterArray[PreviousNumber][1][0]="login";
						ParameterArray[PreviousNumber][1][1]=tempGroupsList[i].ToString();
						ParameterArray[PreviousNumber][2] = new string[2];
						ParameterArray[PreviousNumber][2][0] = "object";
						ParameterArray[PreviousNumber][2][1] = "administration";

						ParameterArray[PreviousNumber+1][0]=new string[2];
						ParameterArray[PreviousNumber+1][0][0]="method";
						ParameterArray[PreviousNumber+1][0][1]="join_user";
						ParameterArray[PreviousNumber+1][1]=new string[2];
						ParameterArray[PreviousNumber+1][1][0]="login";
						ParameterArray[PreviousNumber+1][1][1]=tempWebweaverUserObject.Login;
						PreviousNumber+=2;
					}
				}

				Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
				Response  = new Webweaver.HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterArray));

				// Handle response paramters
				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					// A full success stores the reply's session_id as the current session, and
					// later requests send it in their set_session call.
					string NewSessionId = (string)Response.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId=NewSessionId;

					return true;
				}
				else
				{
					if (Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// Only the two setup calls are subtracted here, leaving the OK calls spent
						// on memberships; 8 OK calls give 6.
						int NumberOfOkCalledFunctions=Response.GetNumberOfOKCalledFunctions()-2;
	
						// These are the same list objects as the parameters, so the trimming below
						// also changes the caller's lists and the group list inside them.
						ArrayList NewImportedUsers=ImportedUsers;
						ArrayList NewImportedGroups=ImportedGroups;
						bool HandleRestList=true;

						int HandledNumber=0;
						int HandledIndex=0;
						int l=0;
						// Walks through the users, adding two calls per membership of each user to
						// l, to find how many users the OK calls cover. If a user was only partly
						// handled, HandleRestList turns false and that user's group list is cut
						// short.
						for(; HandleRestList && HandledIndex<ImportedGroups.Count && l<=NumberOfOkCalledFunctions;)
						{
							// Example with groups per user [2,3,1] and 6 OK calls. The first user
							// needs 4 and fits, leaving l = 4. The second would need 10, so
							// HandleRestList turns false and HandledIndex ends at 2.
							ArrayList tempGroupImportList=(ArrayList)ImportedGroups[HandledIndex];
							if(l+tempGroupImportList.Count*2>NumberOfOkCalledFunctions)
							{
								HandleRestList=false;		
							}
							else
							{
								l+=tempGroupImportList.Count*2;
							}
							HandledIndex++;
						}

						if (HandleRestList.Equals(false))
						{
							// Removes the fully joined users (HandledIndex-1, here 1). It then
							// removes, from the partly handled user's group list, the memberships
							// whose two calls both went through: (6-4)/2 = 1 in the example,
							// leaving 2. An odd remainder such as 5-4 rounds down to 0, so a group
							// whose set_focus succeeded without its join is sent again.
							NewImportedUsers.RemoveRange(0,HandledIndex-1);
							NewImportedGroups.RemoveRange(0,HandledIndex-1);
							ArrayList CutArrayList = (ArrayList)NewImportedGroups[0];
							CutArrayList.RemoveRange(0,(NumberOfOkCalledFunctions-l)/2);
							// CutArrayList is the very list already at index 0, so removing and
							// reinserting it keeps the same order.
							NewImportedGroups.RemoveAt(0);
							NewImportedGroups.Insert(0,CutArrayList);
							
						}
						else
						{
							// Every user walked fit within the OK count, so all HandledIndex users
							// are dropped. If no user is left, the recursive request carries only
							// the two setup calls.
							NewImportedUsers.RemoveRange(0,HandledIndex);
							NewImportedGroups.RemoveRange(0,HandledIndex);
						}
						
						// Recurses on the trimmed lists at once, without a wait; the recursive
						// result is ignored and true is returned.
						AddUserToGroupOrClass(NewImportedUsers, NewImportedGroups);
						return true;	
					}
					else
					{
						// Any result other than true or RETRY, RESUME included, is logged as a
						// failure. The number shown is the OK count minus two, so 5 OK calls give
						// Login 3, and the text comes from the reply's error code.
						int NumberOfOkCalledFunctions = Response.GetNumberOfOKCalledFunctions()-2-1;
						string ErrorCode = (string)Response.GetParameterValueFromHashTable("error");
						ErrorLogList.Add("CLASS/GROUP (Login "+(NumberOfOkCalledFunctions+1).ToString()+")"+Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode));
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				// A connection failure shows the localized message and returns false. DialogResult
				// is left unchanged here.
				Exception ConnectionMessage = ex;
				Webweaver.WebweaverResourcesClass ResourceManager = new Webweaver.WebweaverResourcesClass(typeof(MainForm));
				System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"),ResourceManager.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}

		
		/// <summary>
		/// Joins each login in ImportedUsers to the groups or classes listed for it in
		/// GroupsAndClassesForLoginHashtable. Every login must be a key there: a missing key yields
		/// null, and the Count access throws into the connection-failure handler. When the list
		/// holds more than one login, any login with more than five entries is sent in its own
		/// request and removed from ImportedUsers, which is the caller's list.
		/// </summary>
		private bool AddUserToGroupOrClass(ArrayList ImportedUsers)
		{
			Webweaver.HandleWebWeaverWebServiceResponseClass Response=null;

			try
			{
				// These are the calls that will be made
				string[][][] ParameterArray=null;

				int GroupNumber=0;

				ArrayList HandledUsers = new ArrayList();
				for (int h=0; h<=ImportedUsers.Count-1; h++)
				{
					ArrayList tempGroupList = (ArrayList)GroupsAndClassesForLoginHashtable[ImportedUsers[h].ToString()];
					// A login with more than five groups is handled by a recursive call on a
					// one-element list, which cannot split again because its count is 1. A wait of
					// a third of WaitTimeAfterTransmission follows. Its memberships are not added
					// to GroupNumber, so the array below is sized only for the logins that remain.
					if (tempGroupList.Count>5 && ImportedUsers.Count>1 )
					{
						string UserLogin = ImportedUsers[h].ToString();
						ArrayList tempTempImportUserList = new ArrayList();
						tempTempImportUserList.Add(UserLogin);
						AddUserToGroupOrClass(tempTempImportUserList);
						System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission/3);
						HandledUsers.Add(UserLogin);
					}
					else
					{
						GroupNumber+=tempGroupList.Count;
					}
				}

				for (int h=0; h<=HandledUsers.Count-1; h++)
				{
					// Removing after the scan keeps the indexes valid while the list is read.
					// ArrayList.Remove matches strings by value and removes one occurrence per
					// handled entry.
					ImportedUsers.Remove(HandledUsers[h].ToString());
				}

				// Sized for the two setup calls plus two per membership of the remaining logins,
				// so logins with 1 and 4 groups need 2+10 = 12 slots.
				ParameterArray = new string[2+(GroupNumber*2)][][];
				ParameterArray[0] = new string[2][];
				ParameterArray[1] = new string[2][];

				ParameterArray[0] = new string[2][];
				ParameterArray[0][0] = new string[2];
				ParameterArray[0][0][0] = "method";
				ParameterArray[0][0][1] = "set_session";
				ParameterArray[0][1] = new string[2];
				ParameterArray[0][1][0] = "session_id";
				ParameterArray[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				ParameterArray[1][0] = new string[2];
				ParameterArray[1][0][0] = "method";
				ParameterArray[1][0][1] = "set_options";
				ParameterArray[1][1] = new string[2];
				ParameterArray[1][1][0] = "output";
				ParameterArray[1][1][1] = "serialized";


				// Next free slot: set_focus on the group goes at PreviousNumer, join_user at
				// PreviousNumer+1.
				int PreviousNumer=2;

				for (int v = 0; v<= ImportedUsers.Count-1; v++)
				{

					string tempUserLogin = ImportedUsers[v].ToString();
					ArrayList tempGroupsList = (ArrayList)GroupsAndClassesForLoginHashtable[tempUserLogin];
					for (int i=0; i<=tempGroupsList.Count-1; i++)
					{
	
						ParameterArray[PreviousNumer]=new string[3][];
						ParameterArray[PreviousNumer+1]=new string[2][];

						ParameterArray[PreviousNumer][0]=new string[2];
						ParameterArray[PreviousNumer][0][0]="method";
						ParameterArray[PreviousNumer][0][1]="set_focus";
						ParameterArray[PreviousNumer][1]=new string[2];
						ParameterArray[PreviousNumer][1][0]="login";
						ParameterArray[PreviousNumer][1][1]=tempGroupsList[i].ToString();
						ParameterArray[PreviousNumer][2] = new string[2];
						ParameterArray[PreviousNumer][2][0] = "object";
						ParameterArray[PreviousNumer][2][1] = "administration";

						ParameterArray[PreviousNumer+1][0]=new string[2];
						ParameterArray[PreviousNumer+1][0][0]="method";
						ParameterArray[PreviousNumer+1][0][1]="join_user";
						ParameterArray[PreviousNumer+1][1]=new string[2];
						ParameterArray[PreviousNumer+1][1][0]="login";
						ParameterArray[PreviousNumer+1][1][1]=tempUserLogin;
						PreviousNumer+=2;
					}
				}

				Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
				Response  = new Webweaver.HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParameterArray));

				// Handle response paramters
				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					// On success the reply's session_id becomes the stored session id that later
					// requests send.
					string NewSessionId = (string)Response.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId=NewSessionId;

					return true;
				}
				else
				{
					// Here RETRY and RESUME are treated the same. The OK count includes two calls
					// for each membership, so only logins whose joins all went through are
					// removed before the retry.
					if ((Response.GetParameterValueFromHashTable("result").Equals("RETRY"))||(Response.GetParameterValueFromHashTable("result").Equals("RESUME")))
					{
						// Subtracting the two setup calls leaves the OK calls spent on
						// memberships. With zero or fewer, nothing is removed and the same list is
						// sent again.
						int NumberOfOkCalledFunctions=Response.GetNumberOfOKCalledFunctions()-2;
						if (NumberOfOkCalledFunctions>0)
						{	
							// Removes only the leading logins whose joins all succeeded. With
							// groups [2,3] and 7 OK calls, the first login is removed and the
							// second is sent again with all three memberships, including any
							// already joined.
							ImportedUsers.RemoveRange(0,CountFullyJoinedUsers(ImportedUsers,NumberOfOkCalledFunctions));
						}
						// The retry follows at once without a wait, and its return value is
						// ignored.
						AddUserToGroupOrClass(ImportedUsers);

						return true;	
					}
					else
					{
						// Other results are logged as in the two-list overload, with the OK count
						// minus two as the number shown, and false is returned.
						int NumberOfOkCalledFunctions = Response.GetNumberOfOKCalledFunctions()-2-1;
						string ErrorCode = (string)Response.GetParameterValueFromHashTable("error");
						ErrorLogList.Add("CLASS/GROUP (Login "+(NumberOfOkCalledFunctions+1).ToString()+")"+Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode));
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				Exception ConnectionMessage = ex;
				Webweaver.WebweaverResourcesClass ResourceManager = new Webweaver.WebweaverResourcesClass(typeof(MainForm));
				System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("Admin.ConnectionFailure.Text"),ResourceManager.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Counts how many users from the front of ImportedUsers the OK count covers in full, each
		/// user costing two calls per entry in GroupsAndClassesForLoginHashtable. It stops at the
		/// first user that would go past the count, so a partly joined user is not counted. With
		/// groups [1,2,3] and 7 OK calls, two users use 2+4 = 6 calls and the third would need 6
		/// more, so 2 is returned. If every user fits, the list's count is returned.
		/// </summary>
		private int CountFullyJoinedUsers(ArrayList ImportedUsers, int NumberOfOkCalledFunctions)
		{
			int HandledCalls=0;
			int HandledUsers=0;
			while (HandledUsers<ImportedUsers.Count)
			{
				int Calls=((ArrayList)GroupsAndClassesForLoginHashtable[ImportedUsers[HandledUsers].ToString()]).Count*2;
				if (HandledCalls+Calls>NumberOfOkCalledFunctions)
				{
					break;
				}
				HandledCalls+=Calls;
				HandledUsers++;
			}
			return HandledUsers;
		}
	}
}
