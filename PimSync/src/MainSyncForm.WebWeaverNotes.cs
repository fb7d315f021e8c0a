/*
 * Sends the note part of a sync run to the Webweaver web service and records the outcome in the
 * local XML sync store: notes are added in one batch, changed or deleted one at a time, or deleted
 * in one batch. Each method builds a nested string array in which each outer element is one
 * function call made of name/value pairs. Every request begins with set_session, set_options and
 * set_focus on the notes of the given login, and is sent through WebServiceCallerClass. The
 * reply's result picks the path: true stores server ids and times, RETRY resends, RESUME drops
 * what the service already finished and resends the rest, and ERROR or FATAL show a message. The
 * session id in MainForm.WebweaverConfiguration is shared state: each answer overwrites it, and
 * the next request, including every recursive resend, sends it back in set_session.
 */
#region System

using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Resources;
using System.Text;
using System.Web;

#endregion
#region PimSync

using PimSync.Properties;
using PimSync.SyncData;

#endregion
#region Outlook

using Outlook = Microsoft.Office.Interop.Outlook;

#endregion
#region Webweaver

using DiO.DataEngine.API.Proxies;
using DiO.DataEngine.API;
using DiO.DataEngine.API.Structures;
using net.openmobster.connector.calendar;
using net.openmobster.connector.note;
using net.openmobster.connector.task;
using Webweaver;
using Webweaver.DiOConnector;
using Webweaver.DiOConnector.Functions;
using Webweaver.DiOConnector.Functions.Sync;
using Webweaver.DiOConnector.Functions.Util;
using Webweaver.DiOConnector.Functions.Overview;
using Webweaver.DiOConnector.Functions.CRM;

#endregion

namespace PimSync
{
	public partial class MainSyncForm:System.Windows.Forms.Form
	{
		#region WebWeaver functions

		/// <summary>
		/// adds notes to webweaver
		/// </summary>

		private int AddWebWeaverNotes(ArrayList SyncObjects, string Login)
		{
			// An empty list returns 0 before any rights check or network call, so recursive
			// resends that have run out of notes end here.
			if (SyncObjects.Count == 0)
			{
				return 0;
			}

			// Write rights on the notes object for this login are checked on every call, including
			// each recursive resend; without them nothing is sent and 0 notes count as added.
			if (CheckWebWeaverRightsForWrite(Login, "notes") == false)
			{
				WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
				MessageBox.Show(YPimSyncStrings.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), YPimSyncStrings.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			string[][][] arrayOfNewWebWeaverCalendarEntryRequest = null;
			// Holds one store record per note, in the same order as the add_entry calls; the reply
			// handling later fills in the server side and depends on this order to pair each
			// record with its returned entry.
			ArrayList WriteIntoDataBaseList = new ArrayList();

			// One outer slot per function call: the three setup calls take slots 0 to 2, and note
			// i takes slot 3 + i, so 4 notes need 7 slots. Each call is an array of pairs whose
			// first pair names the method; slots 0 and 1 hold two pairs and slot 2 holds three.
			arrayOfNewWebWeaverCalendarEntryRequest = new string[SyncObjects.Count + 3][][];
			arrayOfNewWebWeaverCalendarEntryRequest[0] = new string[2][];
			arrayOfNewWebWeaverCalendarEntryRequest[1] = new string[2][];
			arrayOfNewWebWeaverCalendarEntryRequest[2] = new string[3][];

			HandleWebWeaverWebServiceResponseClass Response = null;

			// Any exception while building, sending or reading the answer ends in the connection
			// failure message at the bottom and a result of 0.
			try
			{
				arrayOfNewWebWeaverCalendarEntryRequest[0][0] = new string[2];
				arrayOfNewWebWeaverCalendarEntryRequest[0][0][0] = "method";
				arrayOfNewWebWeaverCalendarEntryRequest[0][0][1] = "set_session";

				arrayOfNewWebWeaverCalendarEntryRequest[0][1] = new string[2];
				arrayOfNewWebWeaverCalendarEntryRequest[0][1][0] = "session_id";
				// The current session id goes back to the service so it can continue the session
				// that the last answer handed out.
				arrayOfNewWebWeaverCalendarEntryRequest[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

				arrayOfNewWebWeaverCalendarEntryRequest[1][0] = new string[2];
				arrayOfNewWebWeaverCalendarEntryRequest[1][0][0] = "method";
				arrayOfNewWebWeaverCalendarEntryRequest[1][0][1] = "set_options";

				arrayOfNewWebWeaverCalendarEntryRequest[1][1] = new string[2];
				arrayOfNewWebWeaverCalendarEntryRequest[1][1][0] = "output";
				// Output option for the answer; the reply is read below as a Hashtable of named
				// parameters.
				arrayOfNewWebWeaverCalendarEntryRequest[1][1][1] = "serialized";

				arrayOfNewWebWeaverCalendarEntryRequest[2][0] = new string[2];
				arrayOfNewWebWeaverCalendarEntryRequest[2][0][0] = "method";
				arrayOfNewWebWeaverCalendarEntryRequest[2][0][1] = "set_focus";

				arrayOfNewWebWeaverCalendarEntryRequest[2][1] = new string[2];
				arrayOfNewWebWeaverCalendarEntryRequest[2][1][0] = "object";
				// set_focus points the following add_entry calls at the notes object of the given
				// login.
				arrayOfNewWebWeaverCalendarEntryRequest[2][1][1] = "notes";

				arrayOfNewWebWeaverCalendarEntryRequest[2][2] = new string[2];
				arrayOfNewWebWeaverCalendarEntryRequest[2][2][0] = "login";
				arrayOfNewWebWeaverCalendarEntryRequest[2][2][1] = Login;


				// Builds one add_entry call per note and queues the matching store record, so note
				// i, slot 3 + i and record i all refer to the same entry.
				for (int i = 0; i <= SyncObjects.Count - 1; i++)
				{
					SingleSyncObject SyncObject = (SingleSyncObject)SyncObjects[i];
					NoteEntryClass NoteEntry = (NoteEntryClass)SyncObject.SyncObject;

					// Four pairs per note: method, title, text and color.
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i] = new string[4][];
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][0] = new string[2];
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][0][0] = "method";
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][0][1] = "add_entry";

					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][1] = new string[2];
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][1][0] = "title";
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][1][1] = NoteEntry.Title;

					//because webweaver already has the title in the text field

					if (NoteEntry.Title.Equals("") == false)
					{
						// Only a text that begins with the exact, non-empty title is cut. Example:
						// title "Shopping" and text "Shopping\r\nmilk" give Remove(0, 8) =
						// "\r\nmilk", and TrimStart leaves "milk". The shortened text is assigned
						// back to the note object, so a resend after RETRY or RESUME starts from
						// the already shortened text.
						if (NoteEntry.Text.StartsWith(NoteEntry.Title))
						{
							NoteEntry.Text = NoteEntry.Text.Remove(0, NoteEntry.Title.Length);
							NoteEntry.Text = NoteEntry.Text.TrimStart();
						}
					}

					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][2] = new string[2];
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][2][0] = "text";
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][2][1] = NoteEntry.Text.ToString();

					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][3] = new string[2];
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][3][0] = "color";
					// Color goes out as the ToString form of the note's Color value.
					arrayOfNewWebWeaverCalendarEntryRequest[3 + i][3][1] = NoteEntry.Color.ToString();

					// The record gets only the PIM side here: PIM entry id, creation time and
					// modification time; the server fields are filled in once the service returns
					// the new entry.
					SyncDataBaseEntry Entry = new SyncDataBaseEntry();
					Entry.PIMEntryId = SyncObject.PIMEntryId;
					Entry.PIMModificationTime = NoteEntry.ModifiedData.ModifiedDate;
					Entry.PIMCreationTime = NoteEntry.CreatedData.CreatedDate;
					WriteIntoDataBaseList.Add(Entry);
				}

				WebServiceCallerClass WebServiceAccess = new WebServiceCallerClass();
				// The whole batch goes out in one request; a reply of any type other than
				// Hashtable makes the cast throw and ends in the catch at the bottom.
				Response = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceAccess.RequestFunctionFromWebServiceResultObject(arrayOfNewWebWeaverCalendarEntryRequest));

				// result is compared with the boolean true, while the other outcomes arrive as
				// strings and are tested in turn in the else branch.
				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					// if the response contains "results = ok" 
					// the note entries were successfully added
					// so we store the results in our local data base

					string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
					// The new session id replaces the stored one before the store is touched, so
					// later requests run under it.
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					string OptParameter = "";
					int WriteCounter = 0;

					// this is the array for the sync data base in that 
					// we write the synced note entries

					ArrayList SyncDataBaseList = new ArrayList();

                    // Scans the parameter names entry, entry_1, entry_2 and so on, up to entry_(n
                    // + 2) where n is the number of returned parameters. Only Hashtable values
                    // count as new notes, and each takes the next queued record, so the k-th
                    // returned note is paired with the k-th note sent. Example: with three notes,
                    // entry, entry_1 and entry_2 fill records 0, 1 and 2.
                    for (int i = 0; i <= Response.GetNumberOfReturnedParameters() + 2; i++)
                    {
                        // If reading a name, casting it or building the note throws, that name is
                        // skipped silently and the scan goes on with the next number.
                        try
                        {
                            // we build the entry_NUMBER parameter
                            string ParameterName = "";

                            if (i.Equals(0))
                            {
                                ParameterName = "entry";
                            }
                            else
                            {
                                ParameterName = "entry_" + i.ToString();
                            }

                            // The type is tested by its full name; any value that is not a
                            // Hashtable is passed over without moving the record counter.
                            if (Response.GetParameterValueFromHashTable(ParameterName).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                OptParameter = ParameterName;
                                NoteEntryClass NoteEntry = NoteEntryClass.CreateNoteEntry((Hashtable)Response.GetParameterValueFromHashTable(OptParameter));

                                //we have the new note entry
                                // so write it into store
                                SyncDataBaseEntry EntryForStore = (SyncDataBaseEntry)WriteIntoDataBaseList[WriteCounter];
                                // Completes the queued record with the Webweaver user, the notes
                                // item type, the login and the server id and times; if more
                                // Hashtables arrive than notes were sent, the list index throws
                                // and the extra one is dropped by the catch.
                                EntryForStore.CreatedUserLogin = MainForm.WebweaverConfiguration.Username;
                                EntryForStore.SyncItemType = (int)SyncItemType.SyncItemTypesEnum.Notes;
                                EntryForStore.ServerLogin = Login;
                                EntryForStore.ServerEntryId = NoteEntry.EntryId.ToString();
                                EntryForStore.ServerCreationTime = NoteEntry.CreatedData.CreatedDate;
                                EntryForStore.ServerModificationTime = NoteEntry.ModifiedData.ModifiedDate;

                                SyncDataBaseList.Add(EntryForStore);
                                WriteCounter = WriteCounter + 1;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

					// Only records that were paired with a returned entry are inserted, and the
					// store file is written right after.
					XMLStoreClass Store = new XMLStoreClass();
					Store.InsertSyncEntries(SyncDataBaseList);
					XMLStoreClass.WriteDataBaseFile(true);
				}
				else
				{
					// RETRY resends the same, unchanged list under the new session id; each RETRY
					// answer leads to one more full call, and no counter limits these repeats.
					if (Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// if the response contains "retry" 
						// that means than one of our functions
						// has sended a bad parameter
						// so we must try it again by 
						// just write the session_id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// The recursive result becomes this call's result, so the count comes from
						// the last attempt.
						return AddWebWeaverNotes(SyncObjects, Login);
					}

					if (Response.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						// the system failed
						// than the webweaver service rebuild a new session
						// and tells us the missing functions that we must send again
						// so we write the new session id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// we remove the functions that it has already 
						// added from all functions

						// + the three fix functions

						int RemoveCounter = Response.GetNumberOfOKCalledFunctions() - 3;
						// RemoveCounter is the number of successful calls minus the three setup
						// calls. Example: 5 notes sent and 5 successful calls give 2, so the first
						// two notes leave the list and the other three are resent. The list is the
						// caller's own ArrayList, so the caller sees the shortened list
						// afterwards. The count assumes the service ran the calls in the order
						// they were sent.
						SyncObjects.RemoveRange(0, RemoveCounter);

						// the return value entries must be counted to
						// it can also fail after some function has alread
						// added entries

						string OptParameter = "";
						// WriteIntoDataBaseList was built before the removal and still starts with
						// the records of the removed notes, so pairing from index 0 matches them
						// to the entries the service returned.
						int WriteCounter = 0;

						// this is the array for the sync data base in that 
						// we write the synced note entries

						ArrayList SyncDataBaseList = new ArrayList();

                        // Same scan as in the success branch, but bounded by the number of
                        // successful calls plus two.
                        for (int i = 0; i <= Response.GetNumberOfOKCalledFunctions() + 2; i++)
                        {
                            try
                            {
                                // we build the entry_NUMBER parameter
                                string ParameterName = "";

                                if (i.Equals(0))
                                {
                                    ParameterName = "entry";
                                }
                                else
                                {
                                    ParameterName = "entry_" + i.ToString();
                                }

                                if (Response.GetParameterValueFromHashTable(ParameterName).GetType().ToString().Equals("System.Collections.Hashtable"))
                                {
                                    OptParameter = ParameterName;
                                    NoteEntryClass NoteEntry = NoteEntryClass.CreateNoteEntry((Hashtable)Response.GetParameterValueFromHashTable(OptParameter));

                                    //we have the new note entry
                                    // so write it into store
                                    SyncDataBaseEntry EntryForStore = (SyncDataBaseEntry)WriteIntoDataBaseList[WriteCounter];
                                    EntryForStore.CreatedUserLogin = MainForm.WebweaverConfiguration.Username;
                                    EntryForStore.SyncItemType = (int)SyncItemType.SyncItemTypesEnum.Notes;
                                    EntryForStore.ServerLogin = Login;
                                    EntryForStore.ServerEntryId = NoteEntry.EntryId.ToString();
                                    EntryForStore.ServerCreationTime = NoteEntry.CreatedData.CreatedDate;
                                    EntryForStore.ServerModificationTime = NoteEntry.ModifiedData.ModifiedDate;

                                    SyncDataBaseList.Add(EntryForStore);
                                    WriteCounter = WriteCounter + 1;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

						// The finished part is stored and written before the resend, so it stays
						// recorded even if the resend fails. The final count adds the notes
						// finished here to what the resend reports, and a resend that fails adds
						// 0.
						XMLStoreClass Store = new XMLStoreClass();
						Store.InsertSyncEntries(SyncDataBaseList);
						XMLStoreClass.WriteDataBaseFile(true);

						// and we start again and send it again

						return RemoveCounter + AddWebWeaverNotes(SyncObjects, Login);
					}

					// ERROR takes the new session id, translates the error code through
					// WebweaverErrorMessagesClass, shows it and reports 0 added, without any store
					// writes.
					if (Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return 0;
					}

					// FATAL is handled exactly like ERROR.
					if (Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return 0;
					}
				}
			}
			catch (Exception)
			{
				// Exceptions from building, sending or parsing end here with a generic connection
				// failure message rather than a translated server error.
				WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
				MessageBox.Show(YPimSyncStrings.GetString("Admin.ConnectionFailure.Text"), YPimSyncStrings.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			// Reached after success, and also when result matches none of the checked values; in
			// both cases every note still in the list is counted.
			return SyncObjects.Count;
		}

		/// <summary>
		/// changes a note on webweaver
		/// </summary>

		private bool ChangeWebWeaverNote(SingleSyncObject SyncObject, string Login)
		{
			// SyncObject contains the note entry to change

			NoteEntryClass NoteEntry = (NoteEntryClass)SyncObject.SyncObject;

			HandleWebWeaverWebServiceResponseClass Response = null;

			// Unlike the batch methods, no rights check is made, and a thrown exception returns
			// false without any message.
			try
			{
				string[][][] arrayOfNewCalendarEntryChangeRequest = null;

				// Fixed four-call request: the three setup calls and one set_entry call carrying
				// the server id, title and text.
				arrayOfNewCalendarEntryChangeRequest = new string[4][][];
				arrayOfNewCalendarEntryChangeRequest[0] = new string[2][];
				arrayOfNewCalendarEntryChangeRequest[1] = new string[2][];
				arrayOfNewCalendarEntryChangeRequest[2] = new string[3][];
				arrayOfNewCalendarEntryChangeRequest[3] = new string[4][];

				arrayOfNewCalendarEntryChangeRequest[0][0] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[0][0][0] = "method";
				arrayOfNewCalendarEntryChangeRequest[0][0][1] = "set_session";

				arrayOfNewCalendarEntryChangeRequest[0][1] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[0][1][0] = "session_id";
				arrayOfNewCalendarEntryChangeRequest[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

				arrayOfNewCalendarEntryChangeRequest[1][0] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[1][0][0] = "method";
				arrayOfNewCalendarEntryChangeRequest[1][0][1] = "set_options";

				arrayOfNewCalendarEntryChangeRequest[1][1] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[1][1][0] = "output";
				arrayOfNewCalendarEntryChangeRequest[1][1][1] = "serialized";

				arrayOfNewCalendarEntryChangeRequest[2][0] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[2][0][0] = "method";
				arrayOfNewCalendarEntryChangeRequest[2][0][1] = "set_focus";

				// focus on notes of the client

				arrayOfNewCalendarEntryChangeRequest[2][1] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[2][1][0] = "object";
				arrayOfNewCalendarEntryChangeRequest[2][1][1] = "notes";

				arrayOfNewCalendarEntryChangeRequest[2][2] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[2][2][0] = "login";
				arrayOfNewCalendarEntryChangeRequest[2][2][1] = Login;

				arrayOfNewCalendarEntryChangeRequest[3][0] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[3][0][0] = "method";
				arrayOfNewCalendarEntryChangeRequest[3][0][1] = "set_entry";

				arrayOfNewCalendarEntryChangeRequest[3][1] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[3][1][0] = "id";
				// The note is identified on the server by the sync object's ServerEntryId, not by
				// an id inside the note.
				arrayOfNewCalendarEntryChangeRequest[3][1][1] = SyncObject.ServerEntryId;

				arrayOfNewCalendarEntryChangeRequest[3][2] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[3][2][0] = "title";
				arrayOfNewCalendarEntryChangeRequest[3][2][1] = NoteEntry.Title;

				arrayOfNewCalendarEntryChangeRequest[3][3] = new string[2];
				arrayOfNewCalendarEntryChangeRequest[3][3][0] = "text";
				// Text goes out as it is: unlike the add path, the title is not cut from its
				// start, and no color is sent.
				arrayOfNewCalendarEntryChangeRequest[3][3][1] = NoteEntry.Text;

				WebServiceCallerClass WebServiceAccess = new WebServiceCallerClass();
				Response = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceAccess.RequestFunctionFromWebServiceResultObject(arrayOfNewCalendarEntryChangeRequest));

				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					// if the response contains "results = ok" 
					// the note entry was successfully changed
					// so we store the results in our local data base

					string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					// The reply's entry parameter holds the note as the server now has it; its id
					// and times are what the store records.
					NoteEntryClass ServerNoteEntry = NoteEntryClass.CreateNoteEntry((Hashtable)Response.GetParameterValueFromHashTable("entry"));

					XMLStoreClass Store = new XMLStoreClass();
					// Old records for this server id, login and user are deleted before the fresh
					// record is inserted, so the pairing is replaced rather than added next to the
					// old one.
					Store.DeleteAllEntriesWithServerId(ServerNoteEntry.EntryId, Login, MainForm.WebweaverConfiguration.Username);
                    // Arguments run user, item type and login, then the server id and times, then
                    // the PIM id and times, with all times passed in their ToString form.
                    Store.InsertSyncEntry(MainForm.WebweaverConfiguration.Username, (int)SyncItemType.SyncItemTypesEnum.Notes, Login, ServerNoteEntry.EntryId.ToString(), ServerNoteEntry.CreatedData.CreatedDate.ToString(), ServerNoteEntry.ModifiedData.ModifiedDate.ToString(), NoteEntry.EntryId, NoteEntry.CreatedData.CreatedDate.ToString(), NoteEntry.ModifiedData.ModifiedDate.ToString());
				}
				else
				{
					if (Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// if the response contains "retry" 
						// that means than one of our functions
						// has sended a bad parameter
						// so we must try it again by 
						// just write the session_id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// RETRY resends the same change under the new session id; no counter
						// limits these repeats.
						return ChangeWebWeaverNote(SyncObject, Login);
					}

					if (Response.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						// the system failed
						// than the webweaver service rebuild a new session
						// and tells us the missing functions that we must send again
						// so we write the new session id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// With a single set_entry call there is nothing to split off, so RESUME
						// just resends the whole request under the new session.
						return ChangeWebWeaverNote(SyncObject, Login);
					}

					// ERROR and FATAL show the translated error and return false without touching
					// the store.
					if (Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					if (Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			// Also reached when result matches none of the checked values.
			return true;
		}

		/// <summary>
		/// deletes a note on webweaver
		/// </summary>

		private bool DeleteWebWeaverNote(SingleSyncObject SyncObject, string Login)
		{
			// SyncObject contains the note entry to delete

			NoteEntryClass NoteEntry = (NoteEntryClass)SyncObject.SyncObject;

			HandleWebWeaverWebServiceResponseClass Response = null;

			try
			{
				string[][][] arrayOfNewCalendarEntryRemoveRequest = null;

				// Four calls: the three setup calls and one delete_entry with the sync object's
				// server id; the note is only cast and none of its fields are sent.
				arrayOfNewCalendarEntryRemoveRequest = new string[4][][];
				arrayOfNewCalendarEntryRemoveRequest[0] = new string[2][];
				arrayOfNewCalendarEntryRemoveRequest[1] = new string[2][];
				arrayOfNewCalendarEntryRemoveRequest[2] = new string[3][];
				arrayOfNewCalendarEntryRemoveRequest[3] = new string[2][];

				arrayOfNewCalendarEntryRemoveRequest[0][0] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[0][0][0] = "method";
				arrayOfNewCalendarEntryRemoveRequest[0][0][1] = "set_session";

				arrayOfNewCalendarEntryRemoveRequest[0][1] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[0][1][0] = "session_id";
				arrayOfNewCalendarEntryRemoveRequest[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

				arrayOfNewCalendarEntryRemoveRequest[1][0] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[1][0][0] = "method";
				arrayOfNewCalendarEntryRemoveRequest[1][0][1] = "set_options";

				arrayOfNewCalendarEntryRemoveRequest[1][1] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[1][1][0] = "output";
				arrayOfNewCalendarEntryRemoveRequest[1][1][1] = "serialized";

				arrayOfNewCalendarEntryRemoveRequest[2][0] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[2][0][0] = "method";
				arrayOfNewCalendarEntryRemoveRequest[2][0][1] = "set_focus";

				// focus on notes of the client

				arrayOfNewCalendarEntryRemoveRequest[2][1] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[2][1][0] = "object";
				arrayOfNewCalendarEntryRemoveRequest[2][1][1] = "notes";

				arrayOfNewCalendarEntryRemoveRequest[2][2] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[2][2][0] = "login";
				arrayOfNewCalendarEntryRemoveRequest[2][2][1] = Login;

				arrayOfNewCalendarEntryRemoveRequest[3][0] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[3][0][0] = "method";
				arrayOfNewCalendarEntryRemoveRequest[3][0][1] = "delete_entry";

				arrayOfNewCalendarEntryRemoveRequest[3][1] = new string[2];
				arrayOfNewCalendarEntryRemoveRequest[3][1][0] = "id";
				arrayOfNewCalendarEntryRemoveRequest[3][1][1] = SyncObject.ServerEntryId;


				WebServiceCallerClass WebServiceAccess = new WebServiceCallerClass();
				Response = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceAccess.RequestFunctionFromWebServiceResultObject(arrayOfNewCalendarEntryRemoveRequest));

				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					// if the response contains "results = ok" 
					// the note entry was successfully deleted
					// so we delete the entry in our local data base

					string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					XMLStoreClass Store = new XMLStoreClass();
					// On success every store record for this server id, login and user is deleted
					// and the store file is written at once.
					Store.DeleteAllEntriesWithServerId(SyncObject.ServerEntryId, Login, MainForm.WebweaverConfiguration.Username);
					XMLStoreClass.WriteDataBaseFile(true);
				}
				else
				{
					if (Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// if the response contains "retry" 
						// that means than one of our functions
						// has sended a bad parameter
						// so we must try it again by 
						// just write the session_id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// RETRY resends the same delete under the new session id.
						return DeleteWebWeaverNote(SyncObject, Login);
					}

					if (Response.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						// the system failed
						// than the webweaver service rebuild a new session
						// and tells us the missing functions that we must send again
						// so we write the new session id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// RESUME resends the whole single-call request, as the change method does.
						return DeleteWebWeaverNote(SyncObject, Login);
					}

					// ERROR and FATAL show the translated error and return false, leaving the
					// store records in place.
					if (Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					if (Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
			}
			catch (Exception)
			{
				// Any exception returns false with no message.
				return false;
			}

			return true;
		}

		/// <summary>
		/// removes multiple notes on webweaver
		/// </summary>

		private int DeleteWebWeaverNotes(ArrayList SyncObjects, string Login)
		{
			// An empty list returns 0 before any rights check or network call, which also ends the
			// chain of RESUME resends once every note is done.
			if (SyncObjects.Count == 0)
			{
				return 0;
			}

			// Without write rights on the notes object for this login, nothing is deleted on
			// either side and the result is 0.
			if (CheckWebWeaverRightsForWrite(Login, "notes") == false)
			{
				WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
				MessageBox.Show(YPimSyncStrings.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), YPimSyncStrings.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}


			//write my entry ids in an arraylist
			ArrayList MyIdsList = new ArrayList();

			HandleWebWeaverWebServiceResponseClass Response = null;

			try
			{
				string[][][] arrayOfNewNotesEntryRemoveRequest = null;

				// Three setup slots plus one delete_entry slot per note; MyIdsList collects the
				// server ids in the same order, so the local store can be cleared for exactly the
				// ids the service confirmed.
				arrayOfNewNotesEntryRemoveRequest = new string[SyncObjects.Count + 3][][];
				arrayOfNewNotesEntryRemoveRequest[0] = new string[2][];
				arrayOfNewNotesEntryRemoveRequest[1] = new string[2][];
				arrayOfNewNotesEntryRemoveRequest[2] = new string[3][];

				arrayOfNewNotesEntryRemoveRequest[0][0] = new string[2];
				arrayOfNewNotesEntryRemoveRequest[0][0][0] = "method";
				arrayOfNewNotesEntryRemoveRequest[0][0][1] = "set_session";

				arrayOfNewNotesEntryRemoveRequest[0][1] = new string[2];
				arrayOfNewNotesEntryRemoveRequest[0][1][0] = "session_id";
				arrayOfNewNotesEntryRemoveRequest[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

				arrayOfNewNotesEntryRemoveRequest[1][0] = new string[2];
				arrayOfNewNotesEntryRemoveRequest[1][0][0] = "method";
				arrayOfNewNotesEntryRemoveRequest[1][0][1] = "set_options";

				arrayOfNewNotesEntryRemoveRequest[1][1] = new string[2];
				arrayOfNewNotesEntryRemoveRequest[1][1][0] = "output";
				arrayOfNewNotesEntryRemoveRequest[1][1][1] = "serialized";

				arrayOfNewNotesEntryRemoveRequest[2][0] = new string[2];
				arrayOfNewNotesEntryRemoveRequest[2][0][0] = "method";
				arrayOfNewNotesEntryRemoveRequest[2][0][1] = "set_focus";

				arrayOfNewNotesEntryRemoveRequest[2][1] = new string[2];
				arrayOfNewNotesEntryRemoveRequest[2][1][0] = "object";
				arrayOfNewNotesEntryRemoveRequest[2][1][1] = "notes";

				arrayOfNewNotesEntryRemoveRequest[2][2] = new string[2];
				arrayOfNewNotesEntryRemoveRequest[2][2][0] = "login";
				arrayOfNewNotesEntryRemoveRequest[2][2][1] = Login;

				for (int i = 0; i <= SyncObjects.Count - 1; i++)
				{
					SingleSyncObject SyncObject = (SingleSyncObject)SyncObjects[i];
					NoteEntryClass NoteEntry = (NoteEntryClass)SyncObject.SyncObject;

					// Two pairs per call: method and the server id of the note.
					arrayOfNewNotesEntryRemoveRequest[3 + i] = new string[2][];
					arrayOfNewNotesEntryRemoveRequest[3 + i][0] = new string[2];
					arrayOfNewNotesEntryRemoveRequest[3 + i][0][0] = "method";
					arrayOfNewNotesEntryRemoveRequest[3 + i][0][1] = "delete_entry";

					arrayOfNewNotesEntryRemoveRequest[3 + i][1] = new string[2];
					arrayOfNewNotesEntryRemoveRequest[3 + i][1][0] = "id";
					arrayOfNewNotesEntryRemoveRequest[3 + i][1][1] = SyncObject.ServerEntryId;

					MyIdsList.Add(SyncObject.ServerEntryId);
				}

				WebServiceCallerClass WebServiceAccess = new WebServiceCallerClass();
				Response = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceAccess.RequestFunctionFromWebServiceResultObject(arrayOfNewNotesEntryRemoveRequest));

				if (Response.GetParameterValueFromHashTable("result").Equals(true))
				{
					// if the response contains "results = ok" 
					// the notes entries was successfully deleted
					// so we delete the entry in our local data base

					string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					XMLStoreClass Store = new XMLStoreClass();
					// All queued ids are removed from the store in one call, limited to this
					// login, this user and the notes item type, and the file is written right
					// after.
					Store.DeleteAllEntriesWithServerIds(MyIdsList, Login, MainForm.WebweaverConfiguration.Username, SyncItemType.SyncItemTypesEnum.Notes);
					XMLStoreClass.WriteDataBaseFile(true);
				}
				else
				{
					if (Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// if the response contains "retry" 
						// that means than one of our functions
						// has sended a bad parameter
						// so we must try it again by 
						// just write the session_id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// RETRY resends the same, unchanged list; no counter limits these repeats.
						return DeleteWebWeaverNotes(SyncObjects, Login);
					}

					if (Response.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						// the system failed
						// than the webweaver service rebuild a new session
						// and tells us the missing functions that we must send again
						// so we write the new session id

						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// we remove the functions that it has already 
						// added from all functions

						// + the three fix functions

						int RemoveCounter = Response.GetNumberOfOKCalledFunctions() - 3;
						// Example: 6 notes sent and 5 successful calls give RemoveCounter 2, so
						// the first two sync objects leave the caller's list and are not sent
						// again.
						SyncObjects.RemoveRange(0, RemoveCounter);

						// MyIdsList keeps only its first RemoveCounter ids, the ones the service
						// got through; with the example above RemoveRange(2, 4) keeps two ids, and
						// only those are deleted from the store before the rest is resent and its
						// count added.
						MyIdsList.RemoveRange(RemoveCounter, MyIdsList.Count - RemoveCounter);

						XMLStoreClass Store = new XMLStoreClass();
						Store.DeleteAllEntriesWithServerIds(MyIdsList, Login, MainForm.WebweaverConfiguration.Username, SyncItemType.SyncItemTypesEnum.Notes);
						XMLStoreClass.WriteDataBaseFile(true);

						// and we start again and send it again

						return RemoveCounter + DeleteWebWeaverNotes(SyncObjects, Login);
					}

					// ERROR and FATAL show the translated error and report 0, leaving every store
					// record in place.
					if (Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return 0;
					}

					if (Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string)Response.GetParameterValueFromHashTable("session_id");
						MainForm.WebweaverConfiguration.SessionId = SessionId;

						// the system failed
						// show an error message

						string ErrorMessage = (string)Response.GetParameterValueFromHashTable("error");

						WebweaverResourcesClass YPimSyncStrings = new WebweaverResourcesClass(typeof(MainSyncForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessage), YPimSyncStrings.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return 0;
					}
				}
			}
			catch (Exception)
			{
				// Any exception returns 0 with no message, unlike the add method, which shows a
				// connection failure.
				return 0;
			}

			// Reached after success, and also when result matches none of the checked values; in
			// both cases every note in the list is counted.
			return SyncObjects.Count;
		}

		#endregion
	}
}
