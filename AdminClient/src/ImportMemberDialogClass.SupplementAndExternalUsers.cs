/*
 * Updates existing users and joins external users through batched web service requests, then folds
 * the users the server returns into MainForm.WebweaverUserList. SupplementWebweaverUsers sends one
 * set_user command per list item, then uses the file's group and class names to queue missing
 * memberships and optionally sets rights and quotas. The group check depends on MemberOfArrayList,
 * which must be loaded for a user right before IsMemberOfGroupOrClass runs for that user.
 * ImportExternWebweaverUsers sends join_user commands and optionally sets rights. Both read the
 * "result" value: boolean true, or a code such as RETRY, RESUME, ERROR or FATAL.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Microsoft.Win32;
using System.Resources;
using System.Web.Services.Protocols;

using Webweaver;
using WebweaverDialogs;
using WebweaverPassword;
using WebweaverManagement.Support;
using WebweaverManagement.Handovers;
using Administration.WebService;

namespace AdminClient
{
	public partial class ImportMemberDialogClass : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each item of SupplementItemList is an ArrayList with a WebweaverUserClass at index 0 and
		/// a ListViewItem at index 1. The ListViewItem's subitems hold the first name (0), last
		/// name (1), password (3) and group or class names from 4 on. The method returns true on a
		/// boolean true result, on RESUME or on any unrecognised code. It returns false on ERROR,
		/// FATAL or an exception. On RETRY it handles the processed part and returns the result of
		/// calling itself on the rest.
		/// </summary>
		private bool SupplementWebweaverUsers(ArrayList SupplementItemList)
		{
			HandleWebWeaverWebServiceResponseClass ReturnObject = null;
			int MappingId = 0;
			string MappingName = null;

			ArrayList SupplementedUserList = new ArrayList();

			WebweaverUserClass WebweaverUser = new WebweaverUserClass();
				
			// This cast sits outside the try block, so a missing or wrongly typed selection throws
			// to the caller instead of showing the connection-failure message. RoleId becomes the
			// MappingId passed to both GetMappingNumber calls.
			ImportRoleComboBoxItemClass SelectedItem = (ImportRoleComboBoxItemClass)RoleComboBox.SelectedItem;
			MappingId = SelectedItem.RoleId;
			MappingName = SelectedItem.RoleName;
			
			try
			{
				string[][][] CommandStringArray = null;
				// The request has three header commands plus one command per user, so four users
				// give seven entries. Each command is an array of key/value pairs whose first pair
				// names the method.
				CommandStringArray = new string[3 + SupplementItemList.Count][][];
				
				CommandStringArray[0] = new string[2][];
				
				CommandStringArray[1] = new string[2][];
				
				CommandStringArray[2] = new string[3][];
				
				// The header sets the session, asks for serialized output and focuses on the
				// institution's administration object. It must come before the per-user commands.
				CommandStringArray[0][0] = new string[2];
				CommandStringArray[0][0][0] = "method"; 
				CommandStringArray[0][0][1] = "set_session";
				CommandStringArray[0][1] = new string[2];
				CommandStringArray[0][1][0] = "session_id"; 
				CommandStringArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
				
				CommandStringArray[1][0] = new string[2];
				CommandStringArray[1][0][0] = "method"; 
				CommandStringArray[1][0][1] = "set_options";
				CommandStringArray[1][1] = new string[2];
				CommandStringArray[1][1][0] = "output"; 
				CommandStringArray[1][1][1] = "serialized";
				
				CommandStringArray[2][0] = new string[2];
				CommandStringArray[2][0][0] = "method"; 
				CommandStringArray[2][0][1] = "set_focus";
				CommandStringArray[2][1] = new string[2];
				CommandStringArray[2][1][0] = "login"; 
				CommandStringArray[2][1][1] = Plugin.PluginClass.Institution;
				CommandStringArray[2][2] = new string[2];
				CommandStringArray[2][2][0] = "object"; 
				CommandStringArray[2][2][1] = "administration";
				
				for(int i = 0; i <= SupplementItemList.Count - 1; i++)
				{
					ArrayList SupplementItem = (ArrayList)SupplementItemList[i];
					WebweaverUser = (WebweaverUserClass)SupplementItem[0];
					ListViewItem Item = (ListViewItem)SupplementItem[1];
					// A row has five pairs without a password and six with one. For example, an
					// empty SubItems[3] leaves method, login, fullname, mapping1 and mapping2.
					if(Item.SubItems[3].Text.Equals(""))
					{
						CommandStringArray[3 + i] = new string[5][];
					}
					else
					{
						CommandStringArray[3 + i] = new string[6][];
					}
					CommandStringArray[3 + i][0] = new string[2];
					CommandStringArray[3 + i][0][0] = "method"; 
					CommandStringArray[3 + i][0][1] = "set_user";

					CommandStringArray[3 + i][1] = new string[2];
					CommandStringArray[3 + i][1][0] = "login"; 
					CommandStringArray[3 + i][1][1] = WebweaverUser.Login;

					CommandStringArray[3 + i][2] = new string[2];
					CommandStringArray[3 + i][2][0] = "fullname"; 
					// The first and last name are joined with one space, so "Anna" and "Meier"
					// give "Anna Meier".
					CommandStringArray[3 + i][2][1] = Item.SubItems[0].Text + " " + Item.SubItems[1].Text;

					CommandStringArray[3 + i][3] = new string[2];
					CommandStringArray[3 + i][3][0] = "mapping1"; 
					CommandStringArray[3 + i][3][1] = WebweaverUser.GetMappingNumber(MappingComboBox.SelectedItem.ToString(), MappingId, 1).ToString();

					// When the second mapping box is disabled, mapping2 is still sent, with "0",
					// so slot 4 is filled in every row.
					if(MappingBComboBox.Enabled.Equals(true))
					{
						CommandStringArray[3 + i][4] = new string[2];
						CommandStringArray[3 + i][4][0] = "mapping2"; 
						CommandStringArray[3 + i][4][1] = WebweaverUser.GetMappingNumber(MappingBComboBox.SelectedItem.ToString(), MappingId, 2).ToString();
					}
					else
					{
						CommandStringArray[3 + i][4] = new string[2];
						CommandStringArray[3 + i][4][0] = "mapping2"; 
						CommandStringArray[3 + i][4][1] = "0";
					}

					// This is the same test as when the row was sized, so slot 5 exists exactly
					// when a password is written into it.
					if(!Item.SubItems[3].Text.Equals(""))
					{
						CommandStringArray[3 + i][5] = new string[2];
						CommandStringArray[3 + i][5][0] = "password"; 
						CommandStringArray[3 + i][5][1] = Item.SubItems[3].Text;
					}
				}
				
				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				// If the response is not a Hashtable, the cast throws and the outer catch reports
				// a connection failure.
				ReturnObject = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(CommandStringArray));
				
				// The result is compared as an object: boxed boolean true means the whole batch
				// succeeded, while string codes mark partial or failed runs.
				if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals(true))
				{
					ArrayList ManialSupplementingUserList = new ArrayList();

					// The old objects of the sent users are removed first, so that only the
					// server's returned versions, added below, stay in the main list.
					for(int i = 0; i <= SupplementItemList.Count - 1; i++)
					{
						ArrayList SupplementItem = (ArrayList)SupplementItemList[i];
						WebweaverUser = (WebweaverUserClass)SupplementItem[0];
						MainForm.WebweaverUserList.Remove(WebweaverUser);
					}
	
					Hashtable UserHashtable = null;
					string UserHashtableKey = null;
				
					// The loop probes "user_0" up to one less than the number of returned
					// parameters. Keys whose value is not a Hashtable, or whose lookup throws, are
					// skipped silently.
					for(int i = 0; i <= ReturnObject.GetNumberOfReturnedParameters() - 1; i++)
					{
						try
						{
							if(((object)ReturnObject.GetParameterValueFromHashTable("user_" + i.ToString())).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								UserHashtableKey = "user_" + i.ToString();
								UserHashtable = (Hashtable)ReturnObject.GetParameterValueFromHashTable(UserHashtableKey);

								WebweaverUserClass ResultWebweaverUser = new WebweaverUserClass(UserHashtable);
								MainForm.WebweaverUserList.Add(ResultWebweaverUser); // liste synchronisieren
						
								// Rights and quotas are applied to the logins the server returned,
								// not to those that were sent.
								ManialSupplementingUserList.Add(ResultWebweaverUser.Login);
							}
						}
						catch(Exception Exc)
						{
							string ExcMessage = Exc.Message;
						}
					}
	
					ArrayList UserAndGroupsAndClasses = new ArrayList();
					ArrayList UserLoginNamesList = new ArrayList();
				
					for(int i = 0; i <= SupplementItemList.Count - 1; i++)
					{
						ArrayList SupplementItem = (ArrayList)SupplementItemList[i];
						WebweaverUser = (WebweaverUserClass)SupplementItem[0];
						
						// IsMemberOfGroupOrClass reads only this field, so it has to be refreshed
						// for each user before that user's columns are checked.
						MemberOfArrayList = WebweaverUserClass.GetUserMemberInformation(WebweaverUser.Login);
					
						ListViewItem Item = (ListViewItem)SupplementItem[1];
				
						ArrayList GroupsAndClassesFromFile = new ArrayList();
						// The loop covers columns 4 through Count-2, so the last subitem is never
						// used. With 8 subitems, j runs 4, 5, 6. Empty cells, "supplement" and
						// groups the user already belongs to are left out.
						for(int j = 4; j <= Item.SubItems.Count - 2; j++)
						{
							if(!Item.SubItems[j].Text.Equals("") && !Item.SubItems[j].Text.Equals("supplement"))
							{
								if(IsMemberOfGroupOrClass(Item.SubItems[j].Text, WebweaverUser).Equals(false))
								{
									GroupsAndClassesFromFile.Add(Item.SubItems[j].Text);
								}
							}
						}
				
						if(GroupsAndClassesFromFile.Count > 0)
						{
							// Hashtable.Add throws on a login that is already a key. The outer
							// catch then turns that into the connection-failure path.
							GroupsAndClassesForLoginHashtable.Add(WebweaverUser.Login, GroupsAndClassesFromFile);
							UserLoginNamesList.Add(WebweaverUser.Login);
						}

						SupplementedUserList.Add(WebweaverUser);
					}

					if(UserLoginNamesList.Count > 0)
					{
						// Each follow-up request waits WaitTimeAfterTransmission first, and this
						// blocks the calling thread for that time.
						Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						
						AddUserToGroupOrClass(UserLoginNamesList);
					}

					if(SetRightsForNewUsersCheckBox.Checked.Equals(true))
					{
						Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						
						SetRightsForNewUsers(ManialSupplementingUserList);
					}

					if(SetQuotasForNewUsersCheckBox.Checked.Equals(true))
					{
						Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						
						SetQuotasForNewUsers(ManialSupplementingUserList);
					}
				}
				else
				{
					// RETRY means the server handled only part of the batch. The number of
					// returned user tables is taken as the number of leading items that were done.
					if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("RETRY"))
					{
						Hashtable UserHashtable = null;
						string UserHashtableKey = null;

						ArrayList ManialSupplementingUserList = new ArrayList();

						int NumberOfSupplementedUsers = 0;
					
						for(int i = 0; i <= ReturnObject.GetNumberOfReturnedParameters() - 1; i++)
						{
							try
							{
								if(((object)ReturnObject.GetParameterValueFromHashTable("user_" + i.ToString())).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									NumberOfSupplementedUsers = NumberOfSupplementedUsers + 1;

									UserHashtableKey = "user_" + i.ToString();
									UserHashtable = (Hashtable)ReturnObject.GetParameterValueFromHashTable(UserHashtableKey);

									WebweaverUserClass WebweaverUserTmp = new WebweaverUserClass(UserHashtable);
									MainForm.WebweaverUserList.Add(WebweaverUserTmp); // liste synchronisieren

									// Returned users are also collected in
									// ActualSupplementedUsers.
									ActualSupplementedUsers.Add(WebweaverUserTmp);
						
									ManialSupplementingUserList.Add(WebweaverUserTmp.Login);
								}
							}
							catch(Exception Exc)
							{
								string ExcMessage = Exc.Message;
							}
						}

						// The old objects removed here come from the SupplementingUsers field,
						// whose items use the same two-element layout, and not from the parameter
						// list.
						for(int i = 0; i <= NumberOfSupplementedUsers - 1; i++)
						{
							ArrayList PartialUserList = (ArrayList)SupplementingUsers[i];
							WebweaverUserClass WebweaverUserTmp = (WebweaverUserClass)PartialUserList[0];
							MainForm.WebweaverUserList.Remove(WebweaverUserTmp);
						}

						ArrayList UserAndGroupsAndClasses = new ArrayList();
						ArrayList UserLoginNamesList = new ArrayList();
				
						for(int i = 0; i <= NumberOfSupplementedUsers - 1; i++)
						{
							WebweaverUserClass ActualSupplementedUser = (WebweaverUserClass)ActualSupplementedUsers[i];

							ArrayList PartialUserList = (ArrayList)SupplementingUsers[i];
							WebweaverUserClass WebweaverUserTmp = (WebweaverUserClass)PartialUserList[0];
						
							MemberOfArrayList = WebweaverUserClass.GetUserMemberInformation(WebweaverUserTmp.Login);

							ArrayList GroupsAndClassesFromFile = new ArrayList();
							ListViewItem Item = (ListViewItem)PartialUserList[1];
							for(int j = 4; j <= Item.SubItems.Count - 2; j++)
							{
								if(!Item.SubItems[j].Text.Equals("") && !Item.SubItems[j].Text.Equals("supplement"))
								{
									if(IsMemberOfGroupOrClass(Item.SubItems[j].Text, WebweaverUserTmp).Equals(false))
									{
										GroupsAndClassesFromFile.Add(Item.SubItems[j].Text);
									}
								}
							}
				
							if(GroupsAndClassesFromFile.Count > 0)
							{
								GroupsAndClassesForLoginHashtable.Add(WebweaverUserTmp.Login, GroupsAndClassesFromFile);
								UserLoginNamesList.Add(WebweaverUserTmp.Login);
							}

							SupplementedUserList.Add(WebweaverUserTmp);
						}

						if(UserLoginNamesList.Count > 0)
						{
							Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						
							AddUserToGroupOrClass(UserLoginNamesList);
						}

						if(SetRightsForNewUsersCheckBox.Checked.Equals(true))
						{
							Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						
							SetRightsForNewUsers(ManialSupplementingUserList);
						}

						if(SetQuotasForNewUsersCheckBox.Checked.Equals(true))
						{
							Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						
							SetQuotasForNewUsers(ManialSupplementingUserList);
						}

						// The processed items are dropped from the front, so 10 items with 4
						// returned leave 6 to resend after a pause. If none were returned, the
						// same list is sent again. If more were returned than remain, RemoveRange
						// throws into the outer catch.
						SupplementItemList.RemoveRange(0, NumberOfSupplementedUsers);

						Thread.Sleep(MainForm.WaitTimeAfterTransmission);
							
						return SupplementWebweaverUsers(SupplementItemList);
					}
					else
					{
						// RESUME changes nothing and falls through to return true.
						if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("RESUME"))
						{
							//nothing to do
						}
						else
						{
							// ERROR and FATAL log the translated error text and return false. Any
							// other unrecognised value falls through to true.
							if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("ERROR"))
							{
								string ErrorId = (string)ReturnObject.GetParameterValueFromHashTable("error");
								ErrorLogList.Add(WebweaverErrorMessagesClass.GetErrorMessage(ErrorId));
								return false;
							}
							else
							{
								if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("FATAL"))
								{
									string ErrorId = (string)ReturnObject.GetParameterValueFromHashTable("error");
									ErrorLogList.Add(WebweaverErrorMessagesClass.GetErrorMessage(ErrorId));
									return false;
								}
							}
						}
					}
				}
			}
			catch(Exception Exc)
			{
				// Every exception inside the try ends here. Setting DialogResult to Abort closes
				// the dialog when it is shown modally.
				WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(MainForm));
				string Msg = Exc.Message;
				System.Windows.Forms.MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = System.Windows.Forms.DialogResult.Abort;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true when any loaded membership entry's MemberOfLogin equals the name by an
		/// exact, case-sensitive comparison. An empty MemberOfArrayList gives false.
		/// </summary>
		private bool IsMemberOfGroupOrClass(string GroupOrClassLogin, WebweaverUserClass Member)
		{
			for(int i = 0; i <= MemberOfArrayList.Count - 1; i++)
			{
				UserMembershipEntryClass Entry = (UserMembershipEntryClass)MemberOfArrayList[i];
				if(Entry.MemberOfLogin.Equals(GroupOrClassLogin))
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Joins each external user by login in one request. Returns true only when the result is
		/// boolean true. Every other result, including RESUME and RETRY, returns false, and so does
		/// an exception.
		/// </summary>
		private bool ImportExternWebweaverUsers(ArrayList ExternUsersList)
		{
			HandleWebWeaverWebServiceResponseClass ReturnObject = null;

			try
			{
				string[][][] CommandStringArray = null;
				CommandStringArray = new string[3 + ExternUsersList.Count][][];
				
				CommandStringArray[0] = new string[2][];
				
				CommandStringArray[1] = new string[2][];
				
				CommandStringArray[2] = new string[3][];
				
				// All user rows are allocated up front at two pairs each: the method name and the
				// login.
				for(int i = 0; i <= ExternUsersList.Count - 1; i++)
				{
					CommandStringArray[3 + i] = new string[2][];
				}
				
				CommandStringArray[0][0] = new string[2];
				CommandStringArray[0][0][0] = "method"; 
				CommandStringArray[0][0][1] = "set_session";
				CommandStringArray[0][1] = new string[2];
				CommandStringArray[0][1][0] = "session_id"; 
				CommandStringArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
				
				CommandStringArray[1][0] = new string[2];
				CommandStringArray[1][0][0] = "method"; 
				CommandStringArray[1][0][1] = "set_options";
				CommandStringArray[1][1] = new string[2];
				CommandStringArray[1][1][0] = "output"; 
				CommandStringArray[1][1][1] = "serialized";
				
				CommandStringArray[2][0] = new string[2];
				CommandStringArray[2][0][0] = "method"; 
				CommandStringArray[2][0][1] = "set_focus";
				CommandStringArray[2][1] = new string[2];
				CommandStringArray[2][1][0] = "login"; 
				CommandStringArray[2][1][1] = Plugin.PluginClass.Institution;
				CommandStringArray[2][2] = new string[2];
				CommandStringArray[2][2][0] = "object"; 
				CommandStringArray[2][2][1] = "administration";
				
				for(int i = 0; i <= ExternUsersList.Count - 1; i++)
				{
					WebweaverUserClass ExternUserLogin = (WebweaverUserClass)ExternUsersList[i];
					CommandStringArray[3 + i][0] = new string[2];
					CommandStringArray[3 + i][0][0] = "method"; 
					CommandStringArray[3 + i][0][1] = "join_user";

					CommandStringArray[3 + i][1] = new string[2];
					CommandStringArray[3 + i][1][0] = "login"; 
					CommandStringArray[3 + i][1][1] = ExternUserLogin.Login;
				}

				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				ReturnObject = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(CommandStringArray));
				
				// On success the returned users are only added to the main list, with no removal,
				// no group step, no quota step and no pause. Rights are then set if the box is
				// checked.
				if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals(true))
				{
					Hashtable UserHashtable = null;
					string UserHashtableKey = null;
					ArrayList UserLoginNamesList = new ArrayList();

					for(int i = 0; i <= ReturnObject.GetNumberOfReturnedParameters() - 1; i++)
					{
						try
						{
							if(((object)ReturnObject.GetParameterValueFromHashTable("user_" + i.ToString())).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								UserHashtableKey = "user_" + i.ToString();
								UserHashtable = (Hashtable)ReturnObject.GetParameterValueFromHashTable(UserHashtableKey);

								WebweaverUserClass ResultUser = new WebweaverUserClass(UserHashtable);
								MainForm.WebweaverUserList.Add(ResultUser); // liste synchronisieren
						
								UserLoginNamesList.Add(ResultUser.Login);
							}
						}
						catch(Exception Exc)
						{
							string ExcMessage = Exc.Message;
						}
					}

					if(SetRightsForNewUsersCheckBox.Checked.Equals(true))
					{
						SetRightsForNewUsers(UserLoginNamesList);
					}
				}
				else
				{
					if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("RETRY"))
					{
						Hashtable UserHashtable = null;
						string UserHashtableKey = null;
						
						// NumberOfJoinedUsers sets how many entries are removed from the front of
						// the NewExternUsers field before the method calls itself on that field.
						// The nested call's result is not used, so this call still returns false.
						int NumberOfJoinedUsers = 0;
						ArrayList UserLoginNamesList = new ArrayList();

						for(int i = 0; i <= ReturnObject.GetNumberOfReturnedParameters() - 1; i++)
						{
							try
							{
								if(((object)ReturnObject.GetParameterValueFromHashTable("user_" + i.ToString())).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									UserHashtableKey = "user_" + i.ToString();
									NumberOfJoinedUsers = NumberOfJoinedUsers + 1;

									UserHashtable = (Hashtable)ReturnObject.GetParameterValueFromHashTable(UserHashtableKey);

									WebweaverUserClass ResultUser = new WebweaverUserClass(UserHashtable);
									MainForm.WebweaverUserList.Add(ResultUser); // liste synchronisieren
								
									UserLoginNamesList.Add(ResultUser.Login);
								}
							}
							catch(Exception Exc)
							{
								string ExcMessage = Exc.Message;
							}
						}

						if(SetRightsForNewUsersCheckBox.Checked.Equals(true))
						{
							SetRightsForNewUsers(UserLoginNamesList);
						}

						NewExternUsers.RemoveRange(0, NumberOfJoinedUsers);

						ImportExternWebweaverUsers(NewExternUsers);
					}
					else
					{
						if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("RESUME"))
						{
							//nothing to do
						}
						else
						{
							if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("ERROR"))
							{
								string ErrorId = (string)ReturnObject.GetParameterValueFromHashTable("error");
								// External-user errors get a "USER_EXTERNAL - " prefix in front of
								// the translated message.
								string ErrorMessage = "USER_EXTERNAL" + " - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorId);
								ErrorLogList.Add(ErrorMessage);
							}
							else
							{
								if(((object)ReturnObject.GetParameterValueFromHashTable("result")).Equals("FATAL"))
								{
									string ErrorId = (string)ReturnObject.GetParameterValueFromHashTable("error");
									string ErrorMessage = "USER_EXTERNAL" + " - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorId);
									ErrorLogList.Add(ErrorMessage);
								}
							}
						}
					}
					return false;
				}
			}
			catch(Exception Exc)
			{
				// Unlike the supplement path, this path leaves DialogResult unchanged, so the
				// dialog stays open.
				WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(MainForm));
				string Msg = Exc.Message;
				System.Windows.Forms.MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}
	}
}
