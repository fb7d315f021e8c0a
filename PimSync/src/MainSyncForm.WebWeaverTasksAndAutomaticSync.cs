/*
 * Sends batches of task deletions and task changes to the Webweaver web service and mirrors the
 * finished ones into the local XML sync store. It also checks a login's write rights, copies
 * checkbox selections between the form's list boxes and the plugin's shared configuration list,
 * drives one automatic sync run, and reads or writes iCal files through IcalClass. Each
 * web-service request is a jagged array of calls. Three fixed header calls come first:
 * set_session, set_options with serialized output, and set_focus on tasks for the login. One call
 * per item follows. The "result" value in the answer decides whether the store is updated, the
 * batch is sent again, the batch resumes after the last finished item, or an error is shown. Every
 * answer branch writes the returned session id back to the shared configuration, so the next
 * request uses it.
 */
using System;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Resources;
using Microsoft.Win32;
using Digionline.Outlook.Interop;
using Webweaver;

namespace PimSync
{
	public partial class MainSyncForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Deletes the given server task entries in one web-service batch and returns how many were
		/// deleted. It yields 0 on an empty list, missing write rights, an ERROR or FATAL answer,
		/// or any exception. On result true, or any result value not tested below, it returns the
		/// full list count. On RESUME it removes the finished items from the caller's SyncObjects
		/// list itself, so the caller sees that list shrink.
		/// </summary>
		private int DeleteWebWeaverTaskEntries(ArrayList SyncObjects, string Login)
		{
			if(SyncObjects.Count.Equals(0))
			{
				return 0;
			}
			if(CheckWebWeaverRightsForWrite(Login, "tasks").Equals(false))
			{
				ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
				MessageBox.Show(manager.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
					manager.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
				return 0;
			}
			ArrayList DeleteEntriesIds = new ArrayList();
			HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
			try
			{
				string[][][] FunctionCalls = null;
				// Slots 0 to 2 hold the fixed header calls and item j goes into slot 3+j, so a
				// list of 4 items needs 7 slots.
				FunctionCalls = new string[3+SyncObjects.Count][][];
				FunctionCalls[0] = new string[2][];
				FunctionCalls[1] = new string[2][];
				FunctionCalls[2] = new string[3][];
				FunctionCalls[0][0] = new string[2];
				FunctionCalls[0][0][0] = "method";
				FunctionCalls[0][0][1] = "set_session";
				FunctionCalls[0][1] = new string[2];
				FunctionCalls[0][1][0] = "session_id";
				// The current session id is sent first. Every answer branch below stores the id
				// the server returns, and the next request then uses that id.
				FunctionCalls[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;			
				FunctionCalls[1][0] = new string[2];
				FunctionCalls[1][0][0] = "method";
				FunctionCalls[1][0][1] = "set_options";
				FunctionCalls[1][1] = new string[2];
				FunctionCalls[1][1][0] = "output";
				FunctionCalls[1][1][1] = "serialized";
				FunctionCalls[2][0] = new string[2];
				FunctionCalls[2][0][0] = "method";
				FunctionCalls[2][0][1] = "set_focus";
				FunctionCalls[2][1] = new string[2];
				FunctionCalls[2][1][0] = "object";
				FunctionCalls[2][1][1] = "tasks";
				FunctionCalls[2][2] = new string[2];
				FunctionCalls[2][2][0] = "login";
				FunctionCalls[2][2][1] = Login;
				for (int j = 0; j <= SyncObjects.Count-1; j++)
				{
					SingleSyncObject ItemToSync = (SingleSyncObject)SyncObjects[j];
					TasksEntryClass SyncTasksEntry = ((TasksEntryClass)ItemToSync.SyncObject);
					FunctionCalls[3+j] = new string[2][];
					FunctionCalls[3+j][0] = new string[2];
					FunctionCalls[3+j][0][0] = "method";
					FunctionCalls[3+j][0][1] = "delete_entry";
					FunctionCalls[3+j][1] = new string[2];
					FunctionCalls[3+j][1][0] = "id";
					FunctionCalls[3+j][1][1] = ItemToSync.ServerEntryId;
					// DeleteEntriesIds stays in the same order as the delete_entry calls. The
					// RESUME branch relies on this when it cuts the list by count.
					DeleteEntriesIds.Add(ItemToSync.ServerEntryId);
				}
				WebServiceCallerClass ResponseObject = new WebServiceCallerClass();
				ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)ResponseObject.RequestFunctionFromWebServiceResultObject(FunctionCalls));
				// A full success comes back as a boolean true while the other outcomes are
				// strings, so the value is compared as an object rather than cast.
				if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)true))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					XMLStoreClass StoreObject = new XMLStoreClass();
					// Local sync rows for the deleted server ids are dropped, and the database
					// file is written before the method returns.
					StoreObject.DeleteAllEntriesWithServerIds(DeleteEntriesIds, Login,
						Webweaver.MainForm.WebweaverConfiguration.Username, PimSyncMainClass.ItemType.Tasks);
					
					XMLStoreClass.WriteDataBaseFile(true);
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"RETRY"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					// The same batch is sent again with the renewed session. This repeats for each
					// RETRY answer.
					return DeleteWebWeaverTaskEntries(SyncObjects, Login);
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"RESUME"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					// The OK count includes the three header calls, so subtracting 3 gives the
					// number of finished deletions. For example, 5 items with 5 OK calls means
					// items 0 and 1 were deleted.
					int NumberOfOKCalls = ResponseHandler.GetNumberOfOKCalledFunctions()-3;
					// Finished items are cut from the front of SyncObjects and unfinished ids from
					// the tail of DeleteEntriesIds. Only the finished ids leave the store, and the
					// recursive call sends only the rest.
					SyncObjects.RemoveRange(0, NumberOfOKCalls);
					DeleteEntriesIds.RemoveRange(NumberOfOKCalls, DeleteEntriesIds.Count-NumberOfOKCalls);
					
					XMLStoreClass StoreObject = new XMLStoreClass();
					StoreObject.DeleteAllEntriesWithServerIds(DeleteEntriesIds, Login,
						Webweaver.MainForm.WebweaverConfiguration.Username, PimSyncMainClass.ItemType.Tasks);

					XMLStoreClass.WriteDataBaseFile(true);

					// The result adds the finished count to whatever the recursive call for the
					// remaining items reports.
					return (NumberOfOKCalls + DeleteWebWeaverTaskEntries(SyncObjects, Login));
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"ERROR"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					// The server's error id is turned into display text by
					// WebweaverErrorMessagesClass. Nothing is written to the local store on this
					// path.
					string ErrorMessageId = (string)ResponseHandler.GetParameterValueFromHashTable("error");
					
					ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageId), 
						manager.GetString("Messenger.ConnectionFailure.Title"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					return 0;
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"FATAL"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					string ErrorMessageId = (string)ResponseHandler.GetParameterValueFromHashTable("error");
					
					ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageId), 
						manager.GetString("Messenger.ConnectionFailure.Title"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					return 0;
				}
			}
			catch(Exception)
			{
				// Any exception ends the call with 0 and shows no message.
				return 0;
			}
			return SyncObjects.Count;
		}

		/// <summary>
		/// Sends changes through ChangeWebWeaverTaskEntries in chunks of NumberOfActualEntries
		/// items and sums the counts each chunk reports. NumberOfActualEntries must be positive,
		/// because Counter only moves forward by that amount. An exception stops the loop, and the
		/// sum reached so far is returned.
		/// </summary>
		private int ChangeWebWeaverTaskEntriesInParts(ArrayList SyncObjects, string Login)
		{
			if(SyncObjects.Count.Equals(0))
			{
				return 0;
			}
			if(CheckWebWeaverRightsForWrite(Login, "tasks").Equals(false))
			{
				ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
				MessageBox.Show(manager.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
					manager.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
				return 0;
			}
			int Counter = 0;
			int AddedEntries = 0;
			try
			{
				while(Counter <= SyncObjects.Count-1)
				{
					ArrayList EntriesPart = new ArrayList();
					// A full chunk is taken only when at least one item lies past it; otherwise
					// the rest is taken. With 10 items and a chunk size of 4, the ranges are 0-3,
					// then 4-7, then 8-9.
					if((Counter+NumberOfActualEntries) <= SyncObjects.Count-1)
					{
						EntriesPart = SyncObjects.GetRange(Counter, NumberOfActualEntries);
					}
					else
					{
						EntriesPart = SyncObjects.GetRange(Counter, SyncObjects.Count-Counter);
					}
					// Each chunk is a separate request with its own rights check, session update
					// and store write.
					AddedEntries += ChangeWebWeaverTaskEntries(EntriesPart, Login);
					Counter += NumberOfActualEntries;
				}
			}
			catch(Exception)
			{
			}
			return AddedEntries;
		}
		
		/// <summary>
		/// Sends set_entry calls for the given tasks in one batch, rebuilds their local sync rows
		/// from the entries the server returns, and returns the number handled. Unlike the delete
		/// path, an exception here shows a connection failure message before returning 0. ERROR and
		/// FATAL answers also return 0, while true or any result not tested below returns the list
		/// count.
		/// </summary>
		private int ChangeWebWeaverTaskEntries(ArrayList SyncObjects, string Login)
		{
			if(SyncObjects.Count.Equals(0))
			{
				return 0;
			}
			if(CheckWebWeaverRightsForWrite(Login, "tasks").Equals(false))
			{
				ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
				MessageBox.Show(manager.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
					manager.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
				return 0;
			}
			HandleWebWeaverWebServiceResponseClass ResponseHandler = null;
			ArrayList EntryIdArray = new ArrayList();
			try
			{
				string[][][] FunctionCalls = null;
				FunctionCalls = new string[3+SyncObjects.Count][][];
				FunctionCalls[0] = new string[2][];
				FunctionCalls[1] = new string[2][];
				FunctionCalls[2] = new string[3][];
				FunctionCalls[3] = new string[4][];
				FunctionCalls[0][0] = new string[2];
				FunctionCalls[0][0][0] = "method";
				FunctionCalls[0][0][1] = "set_session";
				FunctionCalls[0][1] = new string[2];
				FunctionCalls[0][1][0] = "session_id";
				FunctionCalls[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;			
				FunctionCalls[1][0] = new string[2];
				FunctionCalls[1][0][0] = "method";
				FunctionCalls[1][0][1] = "set_options";
				FunctionCalls[1][1] = new string[2];
				FunctionCalls[1][1][0] = "output";
				FunctionCalls[1][1][1] = "serialized";
				FunctionCalls[2][0] = new string[2];
				FunctionCalls[2][0][0] = "method";
				FunctionCalls[2][0][1] = "set_focus";
				FunctionCalls[2][1] = new string[2];
				FunctionCalls[2][1][0] = "object";
				FunctionCalls[2][1][1] = "tasks";
				FunctionCalls[2][2] = new string[2];
				FunctionCalls[2][2][0] = "login";
				FunctionCalls[2][2][1] = Login;
				
				for (int j = 0; j <= SyncObjects.Count-1; j++)
				{
					SingleSyncObject ItemToSync = (SingleSyncObject)SyncObjects[j];
					TasksEntryClass SyncTasksEntry = ((TasksEntryClass)ItemToSync.SyncObject);
					// Each set_entry call carries seven name/value pairs: method, id, title,
					// start_date, due_date, description and completed.
					FunctionCalls[3+j] = new string[7][];
					FunctionCalls[3+j][0] = new string[2];
					FunctionCalls[3+j][0][0] = "method";
					FunctionCalls[3+j][0][1] = "set_entry";
					FunctionCalls[3+j][1] = new string[2];
					FunctionCalls[3+j][1][0] = "id";
					FunctionCalls[3+j][1][1] = ItemToSync.ServerEntryId;
					FunctionCalls[3+j][2] = new string[2];
					FunctionCalls[3+j][2][0] = "title";
					FunctionCalls[3+j][2][1] = SyncTasksEntry.Title;

					// Dates are sent as whole seconds since 1970-01-01 UTC. A start of 1970-01-02
					// 00:00 UTC becomes "86400", and the cast drops any fraction of a second.
					DateTime finishTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
					// DateTime.MinValue marks an unset date, which is sent as "0" rather than
					// converted.
					if(!SyncTasksEntry.StartDate.Equals(DateTime.MinValue))
					{
						// ToUniversalTime treats a local or unspecified Kind as local time, so
						// unless the date is already UTC the sent value depends on the machine's
						// time zone.
						TimeSpan span = SyncTasksEntry.StartDate.ToUniversalTime() - finishTime;
						long seconds = (long)span.TotalSeconds;

						FunctionCalls[3+j][3] = new string[2];
						FunctionCalls[3+j][3][0] = "start_date";
						FunctionCalls[3+j][3][1] = (seconds.ToString());
					}
					else
					{
						FunctionCalls[3+j][3] = new string[2];
						FunctionCalls[3+j][3][0] = "start_date";
						FunctionCalls[3+j][3][1] = "0";
					}
					if(!SyncTasksEntry.DueDate.Equals(DateTime.MinValue))
					{
						TimeSpan span = SyncTasksEntry.DueDate.ToUniversalTime() - finishTime;
						long seconds = (long)span.TotalSeconds;

						FunctionCalls[3+j][4] = new string[2];
						FunctionCalls[3+j][4][0] = "due_date";
						FunctionCalls[3+j][4][1] = (seconds.ToString());
					}
					else
					{
						FunctionCalls[3+j][4] = new string[2];
						FunctionCalls[3+j][4][0] = "due_date";
						FunctionCalls[3+j][4][1] = "0";
					}
					FunctionCalls[3+j][5] = new string[2];
					FunctionCalls[3+j][5][0] = "description";
					FunctionCalls[3+j][5][1] = SyncTasksEntry.Description;
					FunctionCalls[3+j][6] = new string[2];
					FunctionCalls[3+j][6][0] = "completed";
					FunctionCalls[3+j][6][1] = SyncTasksEntry.Completed.ToString();
					// EntryIdArray keeps the ids in call order so the RESUME branch can trim it by
					// count.
					EntryIdArray.Add(ItemToSync.ServerEntryId);
				}

				WebServiceCallerClass ResponseObject = new WebServiceCallerClass();
				ResponseHandler = new HandleWebWeaverWebServiceResponseClass((Hashtable)ResponseObject.RequestFunctionFromWebServiceResultObject(FunctionCalls));
				if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)true))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					string ResponseEntryName = "";
					int PimCounter = 0;
					ArrayList NewSyncDataBaseEntries = new ArrayList();
					// The answer holds returned entries under "entry", "entry_1", "entry_2" and so
					// on. The loop probes as many names as there are returned parameters plus a
					// margin of two, and only names holding a Hashtable become rows.
					for(int i = 0; i <= ResponseHandler.GetNumberOfReturnedParameters()+2; i++)
					{
						try
						{
							ResponseEntryName = "";
							if(i.Equals(0))
							{
								ResponseEntryName = "entry";							
							}
							else
							{
								ResponseEntryName = "entry_" + i.ToString ();
							}
							// The type is compared by its full name string. A value of any other
							// type, or an exception while reading the key, skips that name.
							if(((object)ResponseHandler.GetParameterValueFromHashTable(ResponseEntryName)).GetType().ToString().Equals(
								"System.Collections.Hashtable"))
							{
								string TmpResponseEntryName = ResponseEntryName;
								TasksEntryClass ServerEntry = TasksEntryClass.CreateTaskEntry(
										((Hashtable)ResponseHandler.GetParameterValueFromHashTable(TmpResponseEntryName)));
								SyncDataBaseEntry NewSyncDataBaseEntry = new SyncDataBaseEntry();
								NewSyncDataBaseEntry.CreatedUserLogin = Webweaver.MainForm.WebweaverConfiguration.Username;
								NewSyncDataBaseEntry.SyncItemType = PimSyncMainClass.ItemType.Tasks;
								NewSyncDataBaseEntry.ServerLogin = Login;
								// Each new row links the server's id and timestamps with the PIM
								// entry's id and timestamps for the same task.
								NewSyncDataBaseEntry.ServerEntryId = ServerEntry.EntryId.ToString();
								NewSyncDataBaseEntry.ServerCreationTime = ServerEntry.CreatedData.CreatedDate;
								NewSyncDataBaseEntry.ServerModificationTime = ServerEntry.ModifiedData.ModifiedDate;

								// Returned entries are paired with SyncObjects by position through
								// PimCounter. This relies on the server returning entries in the
								// order the set_entry calls were sent.
								SingleSyncObject CreatedObject = (SingleSyncObject)SyncObjects[PimCounter];
								TasksEntryClass PimEntry = ((TasksEntryClass)CreatedObject.SyncObject);
								
								NewSyncDataBaseEntry.PIMEntryId = CreatedObject.PIMEntryId;
								NewSyncDataBaseEntry.PIMCreationTime = PimEntry.CreatedData.CreatedDate;
								NewSyncDataBaseEntry.PIMModificationTime = PimEntry.ModifiedData.ModifiedDate;
								NewSyncDataBaseEntries.Add(NewSyncDataBaseEntry);
								PimCounter++;
							}
						}
						catch(Exception)
						{
						}
					}
					// Old rows for these server ids are deleted before the new rows are inserted,
					// so the new rows replace them rather than sitting alongside them. The file is
					// then written.
					XMLStoreClass StoreObject = new XMLStoreClass();
					StoreObject.DeleteAllEntriesWithServerIds(EntryIdArray, Login,
						Webweaver.MainForm.WebweaverConfiguration.Username, PimSyncMainClass.ItemType.Tasks);
					StoreObject.InsertSyncEntries(NewSyncDataBaseEntries);
					XMLStoreClass.WriteDataBaseFile(true);
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"RETRY"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					return ChangeWebWeaverTaskEntries(SyncObjects, Login);
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"RESUME"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					// As in the delete path, subtracting the three header calls gives the number
					// of applied changes. Only that many entry names plus two are probed.
					int NumberOfOKCalls = ResponseHandler.GetNumberOfOKCalledFunctions()-3;

					string ResponseEntryName = "";
					int PimCounter = 0;
					ArrayList NewSyncDataBaseEntries = new ArrayList();
					for(int i = 0; i <= NumberOfOKCalls+2; i++)
					{
						try
						{
							ResponseEntryName = "";
							if(i.Equals(0))
							{
								ResponseEntryName = "entry";							
							}
							else
							{
								ResponseEntryName = "entry_" + i.ToString ();
							}
							if(((object)ResponseHandler.GetParameterValueFromHashTable(ResponseEntryName)).GetType().ToString().Equals(
								"System.Collections.Hashtable"))
							{
								string TmpResponseEntryName = ResponseEntryName;
								TasksEntryClass ServerEntry = TasksEntryClass.CreateTaskEntry(
										((Hashtable)ResponseHandler.GetParameterValueFromHashTable(TmpResponseEntryName)));
								SyncDataBaseEntry NewSyncDataBaseEntry = new SyncDataBaseEntry();
								
								NewSyncDataBaseEntry.CreatedUserLogin = Webweaver.MainForm.WebweaverConfiguration.Username;
								NewSyncDataBaseEntry.SyncItemType = PimSyncMainClass.ItemType.Tasks;
								NewSyncDataBaseEntry.ServerLogin = Login;
								NewSyncDataBaseEntry.ServerEntryId = ServerEntry.EntryId.ToString();
								NewSyncDataBaseEntry.ServerCreationTime = ServerEntry.CreatedData.CreatedDate;
								NewSyncDataBaseEntry.ServerModificationTime = ServerEntry.ModifiedData.ModifiedDate;
								
								SingleSyncObject CreatedObject = (SingleSyncObject)SyncObjects[PimCounter];
								TasksEntryClass PimEntry = ((TasksEntryClass)CreatedObject.SyncObject);

								NewSyncDataBaseEntry.PIMEntryId = CreatedObject.PIMEntryId;
								NewSyncDataBaseEntry.PIMCreationTime = PimEntry.CreatedData.CreatedDate;
								NewSyncDataBaseEntry.PIMModificationTime = PimEntry.ModifiedData.ModifiedDate;
								NewSyncDataBaseEntries.Add(NewSyncDataBaseEntry);
								PimCounter++;
							}
						}
						catch(Exception)
						{
						}
					}
					XMLStoreClass StoreObject = new XMLStoreClass();
					// Only the ids of applied changes are kept. With 6 items and 4 applied, the
					// ids of items 4 and 5 are dropped, so their rows stay untouched here.
					EntryIdArray.RemoveRange(NumberOfOKCalls, EntryIdArray.Count-NumberOfOKCalls);
					StoreObject.DeleteAllEntriesWithServerIds(EntryIdArray, Login,
						Webweaver.MainForm.WebweaverConfiguration.Username, PimSyncMainClass.ItemType.Tasks);
					StoreObject.InsertSyncEntries(NewSyncDataBaseEntries);
					XMLStoreClass.WriteDataBaseFile(true);

					// The unapplied tail is passed as a new range, so unlike the delete path the
					// caller's list is left unchanged. In the example above, items 4 and 5 are
					// sent again.
					return (NumberOfOKCalls + ChangeWebWeaverTaskEntries(
						SyncObjects.GetRange(NumberOfOKCalls, SyncObjects.Count-NumberOfOKCalls), Login));
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"ERROR"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					string ErrorMessageId = (string)ResponseHandler.GetParameterValueFromHashTable("error");
					
					ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageId), 
						manager.GetString("Messenger.ConnectionFailure.Title"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					return 0;
				}
				else if(((object)ResponseHandler.GetParameterValueFromHashTable("result")).Equals((object)"FATAL"))
				{
					string NewSessionId = (string)ResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = NewSessionId;
					
					string ErrorMessageId = (string)ResponseHandler.GetParameterValueFromHashTable("error");
					
					ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageId), 
						manager.GetString("Messenger.ConnectionFailure.Title"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					return 0;
				}
			}
			catch(Exception)
			{
				// An exception anywhere in building, sending or storing the batch lands here.
				ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
				MessageBox.Show(manager.GetString("Admin.ConnectionFailure.Text"), 
					manager.GetString("Admin.ConnectionFailure.Title"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				return 0;
			}
			return SyncObjects.Count;
		}

		/// <summary>
		/// Decides whether the current user may write the given object type for Login. The user's
		/// own login is checked against UserBaseRights; any other login is looked up among the
		/// user's institutions and checked against their MemberRights. The first right whose text
		/// starts with the object name decides: an ending of "write" or "admin" gives true, and any
		/// other ending gives false. So a right such as "tasks_read" denies and "tasks_admin"
		/// allows. No matching right, or no matching institution, gives false.
		/// </summary>
		private bool CheckWebWeaverRightsForWrite(string Login, string WebWeaverObject)
		{
			if(Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
			{
				for(int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.UserBaseRights.Count-1; i++)
				{
					string RightsProperty = Webweaver.MainForm.WebweaverConfiguration.UserBaseRights[i].ToString();
					// StartsWith is a prefix test, so any right text beginning with the object
					// name counts as a match.
					if(RightsProperty.StartsWith(WebWeaverObject))
					{
						if(RightsProperty.EndsWith("write"))
						{
							return true;
						}
						else if(RightsProperty.EndsWith("admin"))
						{
							return true;
						}
						else
						{
							return false;
						}
					}
				}
			}
			else
			{
				for(int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1; i++)
				{
					MemberOfInstitutionEntryClass InstitutionEntry = 
						Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
					// An institution with this login but no right for the object lets the search
					// go on to the next institution.
					if(InstitutionEntry.Login.Equals(Login))
					{
						for(int j = 0; j <= InstitutionEntry.MemberRights.Count-1; j++)
						{
							string RightsProperty = InstitutionEntry.MemberRights[j].ToString();
							if(RightsProperty.StartsWith(WebWeaverObject))
							{
								if(RightsProperty.EndsWith("write"))
								{
									return true;
								}
								else if(RightsProperty.EndsWith("admin"))
								{
									return true;
								}
								else
								{
									return false;
								}
							}
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Rebuilds the shared SyncConfigurationList from the four checked list boxes, in the order
		/// address books, calendars, notes, tasks. Each item's Selected flag is set to its checked
		/// state before it is added. The items are taken from the list boxes rather than recreated,
		/// so the flag is also changed on the objects the list boxes hold.
		/// </summary>
		public void CheckForSelectedSyncConfigurations()
		{
			Plugin.PluginClass.SyncConfigurationList = new ArrayList();
			
			for(int i = 0; i <= this.AddressBooksCheckedListBox.Items.Count-1; i++)
			{
				SyncObjectClass TmpObjectClass = (SyncObjectClass)AddressBooksCheckedListBox.Items[i];
				bool IsChecked = AddressBooksCheckedListBox.GetItemChecked(i);
				
				if(IsChecked.Equals(true))
				{
					TmpObjectClass.Selected = true;
				}
				else
				{
					TmpObjectClass.Selected = false;
				}
				
				Plugin.PluginClass.SyncConfigurationList.Add(TmpObjectClass);
			}

			for(int i = 0; i <= this.CalendarsCheckedListBox.Items.Count-1; i++)
			{
				SyncObjectClass TmpObjectClass = (SyncObjectClass)CalendarsCheckedListBox.Items[i];
				bool IsChecked = CalendarsCheckedListBox.GetItemChecked(i);
				
				if(IsChecked.Equals(true))
				{
					TmpObjectClass.Selected = true;
				}
				else
				{
					TmpObjectClass.Selected = false;
				}

				Plugin.PluginClass.SyncConfigurationList.Add(TmpObjectClass);
			}

			for(int i = 0; i <= this.NotesCheckedListBox.Items.Count-1; i++)
			{
				SyncObjectClass TmpObjectClass = (SyncObjectClass)NotesCheckedListBox.Items[i];
				bool IsChecked = NotesCheckedListBox.GetItemChecked(i);
				
				if(IsChecked.Equals(true))
				{
					TmpObjectClass.Selected = true;
				}
				else
				{
					TmpObjectClass.Selected = false;
				}
				
				Plugin.PluginClass.SyncConfigurationList.Add(TmpObjectClass);
			}

			for(int i = 0; i <= this.TasksCheckedListBox.Items.Count-1; i++)
			{
				SyncObjectClass TmpObjectClass = (SyncObjectClass)TasksCheckedListBox.Items[i];
				bool IsChecked = TasksCheckedListBox.GetItemChecked(i);
				
				if(IsChecked.Equals(true))
				{
					TmpObjectClass.Selected = true;
				}
				else
				{
					TmpObjectClass.Selected = false;
				}
				
				Plugin.PluginClass.SyncConfigurationList.Add(TmpObjectClass);
			}
		}
		
		/// <summary>
		/// Runs one unattended sync and returns true once it has finished. If the shared DBLocked
		/// flag is not yet set, it first claims the database file, and it stops with a warning and
		/// false if that fails. It then reloads the list boxes from the shared configuration,
		/// forces change control on, and calls the start-sync handler directly, so the sync runs on
		/// this thread. Afterwards the flags and the automatic sync counter are reset, and any
		/// exception returns false.
		/// </summary>
		public bool StartAutomaticSync()
		{
			try
			{
				if(Plugin.PluginClass.DBLocked.Equals(false))
				{
					// DBLocked takes the result of SetPathToDataBaseFile, so once it is true,
					// later runs skip this step.
					Plugin.PluginClass.DBLocked = XMLStoreClass.SetPathToDataBaseFile();
					if(Plugin.PluginClass.DBLocked.Equals(false))
					{
						ResourceManager manager = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
						MessageBox.Show(manager.GetString("PimSync.MainSyncForm.DatabaseIsUsedByAnotherProgram.Text"),
							manager.GetString("PimSync.MainSyncForm.DatabaseIsUsedByAnotherProgram.Title"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
				this.AutomaticSyncModusActive = true;
				Plugin.PluginClass.PluginState = true;
				// SetForm adds every restored checked entry to NumberOfAutomaticSyncs, which is
				// reset to 0 only near the end of this method.
				this.SetForm();
				this.ControlSyncChangesCheckBox.Checked = true;
				// The refresh and the short pause let the form repaint before the sync handler
				// runs on this thread.
				this.Refresh();
				System.Threading.Thread.Sleep(100);
				this.StartSyncButtonClick(null, new System.EventArgs());

				if(Plugin.PluginClass.ShowSummaryAfterAutomaticSync.Equals(true))
				{
					SyncSummaryForm SummaryForm = new SyncSummaryForm();
					// The summary dialog shows the status box text produced by the sync run.
					SummaryForm.SetForm(this.StatusTextBox.Text);
					SummaryForm.ShowDialog();
				}

				this.AutomaticSyncModusActive = false;
				this.NumberOfAutomaticSyncs = 0;
				Plugin.PluginClass.PluginState = false;
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Fills the four list boxes from SyncConfigurationList by ObjectType; entries of any other
		/// type are not shown. Stored selections are restored as checked only when
		/// SaveSelectedSyncsAtClosing is set. Each restored check adds one to
		/// NumberOfAutomaticSyncs without resetting it first. Otherwise every entry is added
		/// unchecked, and GotIntialized is set once the lists are filled.
		/// </summary>
		public void SetForm()
		{
			this.AddressBooksCheckedListBox.Items.Clear();
			this.CalendarsCheckedListBox.Items.Clear();
			this.NotesCheckedListBox.Items.Clear();
			this.TasksCheckedListBox.Items.Clear();
			for(int i = 0; i <= Plugin.PluginClass.SyncConfigurationList.Count-1; i++)
			{
				SyncObjectClass Config = (SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(Config.ObjectType.Equals("address"))
				{
					if(Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
					{
						if(Config.Selected.Equals(true))
						{
							this.AddressBooksCheckedListBox.Items.Add(Config, true);
							NumberOfAutomaticSyncs++;
						}
						else
						{
							this.AddressBooksCheckedListBox.Items.Add(Config);
						}
					}
					else
					{
						this.AddressBooksCheckedListBox.Items.Add(Config);
					}
				}
				if(Config.ObjectType.Equals("calendar"))
				{
					if(Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
					{
						if(Config.Selected.Equals(true))
						{
							this.CalendarsCheckedListBox.Items.Add(Config, true);
							NumberOfAutomaticSyncs++;
						}
						else
						{
							this.CalendarsCheckedListBox.Items.Add(Config);
						}
					}
					else
					{
						this.CalendarsCheckedListBox.Items.Add(Config);
					}
				}
				if(Config.ObjectType.Equals("notes"))
				{
					if(Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
					{
						if(Config.Selected.Equals(true))
						{
							this.NotesCheckedListBox.Items.Add(Config, true);
							NumberOfAutomaticSyncs++;
						}
						else
						{
							this.NotesCheckedListBox.Items.Add(Config);
						}
					}
					else
					{
						this.NotesCheckedListBox.Items.Add(Config);
					}
				}
				if(Config.ObjectType.Equals("tasks"))
				{
					if(Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(true))
					{
						if(Config.Selected.Equals(true))
						{
							this.TasksCheckedListBox.Items.Add(Config, true);
							NumberOfAutomaticSyncs++;
						}
						else
						{
							this.TasksCheckedListBox.Items.Add(Config);
						}
					}
					else
					{
						this.TasksCheckedListBox.Items.Add(Config);
					}
				}
			}
			this.GotIntialized = true;
		}

		/// <summary>
		/// Reads all event entries of the iCal file at ICalPath into a Hashtable through IcalClass,
		/// returning null on any exception.
		/// </summary>
		public Hashtable GetCalendarEntriesFromThunderbirdHashtable(string ICalPath)
		{
			try
			{
				IcalClass IcalObject = new IcalClass(ICalPath);
				return IcalObject.GetAllIcalEventEntriesHashtable();
			}
			catch(Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Adds the given entries to the iCal file and returns the count IcalClass reports, or 0 on
		/// any exception.
		/// </summary>
		private int AddThunderbirdCalendarEntries(ArrayList SyncObjects, string ICalPath)
		{
			try
			{
				IcalClass IcalObject = new IcalClass(ICalPath);
				return IcalObject.CreateNewIcalEventEntries(SyncObjects);
			}
			catch(Exception)
			{
				return 0;
			}
			return SyncObjects.Count;
		}

		/// <summary>
		/// Removes the given entries from the iCal file and returns the count IcalClass reports, or
		/// 0 on any exception.
		/// </summary>
		private int DeleteThunderbirdCalendarEntries(ArrayList SyncObjects, string ICalPath)
		{
			try
			{
				IcalClass IcalObject = new IcalClass(ICalPath);
				return IcalObject.DeleteICalEventEntries(SyncObjects);
			}
			catch(Exception)
			{
				return 0;
			}
			return SyncObjects.Count;
		}
		
		/// <summary>
		/// Reads all to-do entries of the iCal file at ICalPath into a Hashtable through IcalClass,
		/// returning null on any exception.
		/// </summary>
		public Hashtable GetTaskEntriesFromThunderbirdHashtable(string ICalPath)
		{
			try
			{
				IcalClass IcalObject = new IcalClass(ICalPath);
				return IcalObject.GetAllIcalTodosHashtable();
			}
			catch(Exception)
			{
			}
			return null;
		}
	}
}
