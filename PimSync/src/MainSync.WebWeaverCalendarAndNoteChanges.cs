/*
 * Sends Outlook-side calendar deletions, calendar changes and note changes to the WebWeaver server
 * and keeps the XML sync store's mappings in step with what the server confirmed. Each request is
 * one batch: a session slot, an options slot and a focus slot (calendar or notes for the given
 * login), then one call per object, so call i of the list sits at slot 3 + i. The shared
 * WebweaverConfiguration.sessionId is read to build every request and replaced from every parsed
 * response. A true result settles the whole batch. RETRY or RESUME means only the first calls were
 * done, so their mappings are updated and the rest are resent by recursion. The InParts methods
 * cut long lists into chunks of numberOfActualEntries and add up the counts the single-batch
 * methods return.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using DDay.iCal;
using Microsoft.Office.Interop.Outlook;
using MideTec;
using PriveTix;
using static PriveTix.ConfigurationClass;

namespace PimSync
{
	public partial class MainSync : System.Windows.Forms.Form
	{	
		/// <summary>
		/// This deletes server calendar entries for the given objects in one request and removes
		/// their mappings from the sync store. It returns how many deletions were counted as done.
		/// It returns 0 for an empty list, missing write rights, a server ERROR or FATAL, or an
		/// exception. It returns the full count when the request succeeds.
		/// </summary>
		private int DeleteWebWeaverCalendarEntries(List<SingleSyncObject> syncObjects, string currentLogin)
		{
			if ( syncObjects.Count == 0 )
			{
				return 0;
			}
			
			if ( !CheckWebWeaverRightsForWrite(currentLogin, "calendar") )
			{
				MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), 
								WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			List<string> ids = new List<string>();
			
			try
			{
		   		// The three header slots come first, so the array holds three more entries than
		   		// there are objects, and object i goes to slot 3 + i.
		   		string[][][] theParameters = new string[3 + syncObjects.Count][][];
		       			
		   		theParameters[0] = MideTec.DataTypes.SetSession(WebweaverConfiguration.sessionId);
		 		theParameters[1] = MideTec.DataTypes.SetOptions(string.Empty);
		 		theParameters[2] = MideTec.DataTypes.SetFocus("calendar", currentLogin);

				for ( int i = 0; i < syncObjects.Count; i++ )
				{
					SingleSyncObject syncObject = syncObjects[i];
					CalendarEntry calendarEntry = (CalendarEntry)syncObject.SyncObject;
		 			// A delete call carries only two pairs, the method name and the server id,
		 			// because the server needs nothing else to remove an entry.
		 			theParameters[3 + i] = new string[2][];
		 			theParameters[3 + i][0] = new string[] { "method","delete_entry" };
		 			theParameters[3 + i][1] = new string[] { "id", syncObject.ServerEntryId };
		 			 
   		            // ids keeps the same order as syncObjects, so cutting it at a count later
   		            // matches the first objects of the batch.
   		            ids.Add(syncObject.ServerEntryId);
				}

			   	WebServiceCaller theCaller = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse handleResults =  new HandleWebWeaverWebServiceResponse((Hashtable)theCaller.RequestFunctionFromWebServiceResultObject(theParameters));
				
				// A true result means every call in the batch succeeded.
				if ( handleResults.GetParameterBoolFromHashTable("result") )
				{
					// The session id from the response is stored so the next request, including
					// any recursive one, goes out with it.
					WebweaverConfiguration.sessionId = (string)handleResults.GetParameterValueFromHashTable("session_id");
					
					XMLStore theXMLStore = new XMLStore();
					// Mappings are dropped only after the server confirmed the deletions; the
					// database file is then written so the change is persisted.
					theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.CalendarEntry);
					XMLStore.WriteDataBaseFile(true);
				}
				else
				{
					// The session id is taken from the response on every outcome, not only on
					// success.
					WebweaverConfiguration.sessionId = (string) handleResults.GetParameterValueFromHashTable("session_id");
									
					if ( handleResults.GetParameterValueFromHashTable("result").ToString() == "RETRY" || handleResults.GetParameterValueFromHashTable("result").ToString() == "RESUME" )
					{
						// The OK count includes the three header calls, so three are taken off.
						// For example, with 5 objects and 6 OK calls, n is 3: objects 0 to 2 were
						// deleted and objects 3 and 4 are sent again. With fewer than three OK
						// calls n is negative, indexing throws and the outer catch returns 0.
						int numberOfOkCalledParameters = handleResults.GetNumberOfOKCalledFunctions() - 3;
						
						List<SingleSyncObject> syncObjectsInNeed = new List<SingleSyncObject>();
						for ( int i = numberOfOkCalledParameters; i < syncObjects.Count; i++ )
						{
							syncObjectsInNeed.Add(syncObjects[i]);
						}
	
						// Cutting ids to its first n entries leaves only the server ids whose
						// deletion was confirmed, so the mappings of the objects still pending
						// stay in the store.
						ids.RemoveRange(numberOfOkCalledParameters, ids.Count - numberOfOkCalledParameters);
						
						XMLStore theXMLStore = new XMLStore();
						theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.CalendarEntry);
						XMLStore.WriteDataBaseFile(true);
						
						// The count is the confirmed part plus whatever the recursive call on the
						// rest reports, so one request that is split several times still adds up
						// to one total.
						return numberOfOkCalledParameters + DeleteWebWeaverCalendarEntries(syncObjectsInNeed, currentLogin);
					}
					else if (handleResults.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
						handleResults.GetParameterValueFromHashTable("result").ToString() == "FATAL")
					{
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)handleResults.GetParameterValueFromHashTable("error")),
							                WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
							                MessageBoxButtons.OK,
							                MessageBoxIcon.Error);
					}
					
					// Any result other than true, RETRY or RESUME also ends here with 0, and it
					// shows no message.
					return 0;
				}
			}
			catch ( System.Exception )
			{
				// Any exception while building, sending or reading the request returns 0 without a
				// message, and the store is left as it was.
				return 0;
			}
			
			// Only full success reaches this line, and every object is counted.
			return syncObjects.Count;
		}
		
		/// <summary>
		/// Splits the list into chunks of at most numberOfActualEntries objects, sends each chunk
		/// through ChangeWebWeaverCalendarEntries in order, and returns the sum of their counts.
		/// Write rights are checked once here and then again for each chunk.
		/// </summary>
		private int ChangeWebWeaverCalendarEntriesInParts(List<SingleSyncObject> syncObjects, string login)
		{
			if ( syncObjects.Count == 0 )
			{
				return 0;
			}
			
			if ( !CheckWebWeaverRightsForWrite(login, "calendar") )
			{
				MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), 
					WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}
			
			int k = 0;
			int returnValue = 0;
			
			try
			{
				while ( k < syncObjects.Count )
				{
					List<SingleSyncObject> syncObjectsInNeed = new List<SingleSyncObject>();
					
					// The last chunk takes whatever is left. For example, with 10 objects and a
					// chunk size of 4, k is 0, 4 and 8; at k = 8, 12 > 9, so the final chunk holds
					// 2 objects.
					if ( k + numberOfActualEntries > syncObjects.Count - 1 )
					{
						syncObjectsInNeed = syncObjects.GetRange(k, syncObjects.Count - k);
					}
					else
					{
						syncObjectsInNeed = syncObjects.GetRange(k, numberOfActualEntries);
					}

					// Each chunk is its own server request with its own session handling and store
					// update, so chunks that finished stay done even if a later one fails.
					returnValue += ChangeWebWeaverCalendarEntries(syncObjectsInNeed, login);
					
					// k moves by the real chunk size, which keeps the final smaller chunk from
					// overrunning the list.
					k += syncObjectsInNeed.Count;
				}
			}
			catch ( System.Exception )
			{
				
			}
			// An exception stops the loop and returns the counts of the chunks that finished
			// before it.
			return returnValue;
		}
		
		/// <summary>
		/// Sends one set_entry call per calendar object in a single request and replaces each
		/// object's sync mapping with one built from the entry the server sends back. It returns
		/// the number of objects counted as done. It returns 0 on an empty list, missing rights, an
		/// ERROR or FATAL result, any other unknown result, or an exception. The exception case
		/// also shows a connection failure message.
		/// </summary>
		private int ChangeWebWeaverCalendarEntries(List<SingleSyncObject> syncObjects, string currentLogin)
		{
			if ( syncObjects.Count == 0 )
			{
				return 0;
			}
			
			if ( !CheckWebWeaverRightsForWrite(currentLogin, "calendar") )
			{
				MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), 
								WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			List<string> ids = new List<string>();
			
			try
			{
		   		string[][][] theParameters = new string[3 + syncObjects.Count][][];
		       			
		   		theParameters[0] = MideTec.DataTypes.SetSession(WebweaverConfiguration.sessionId);
		 		theParameters[1] = MideTec.DataTypes.SetOptions(string.Empty);
		 		theParameters[2] = MideTec.DataTypes.SetFocus("calendar", currentLogin);
   
		 		for ( int i = 0; i < syncObjects.Count; i++ )
		 		{
					SingleSyncObject syncObject = syncObjects[i];
					CalendarEntry calendarEntry = (CalendarEntry)syncObject.SyncObject;
		 			
		 			// Each set_entry call carries eight pairs: the method name, the server id and
		 			// six entry fields.
		 			theParameters[3 + i] = new string[8][];
				    theParameters[3 + i][0] = new string[] { "method", "set_entry" };
				    theParameters[3 + i][1] = new string[] { "id", syncObject.ServerEntryId };
				    theParameters[3 + i][2] = new string[] { "title", calendarEntry.Title };
				    // In this custom format the letter T is not a format specifier and is copied
				    // as it stands, so the value is eight date digits, a literal T and six time
				    // digits.
				    theParameters[3 + i][3] = new string[] { "start_date_iso", calendarEntry.StartDate.ToString("yyyyMMddTHHmmss") };
				    theParameters[3 + i][4] = new string[] { "end_date_iso", calendarEntry.EndDate.ToString("yyyyMMddTHHmmss") };
				    theParameters[3 + i][5] = new string[] { "description", calendarEntry.Description };
				    theParameters[3 + i][6] = new string[] { "location", calendarEntry.Location };
				    theParameters[3 + i][7] = new string[] { "rrule", calendarEntry.RRule };
				   
  	                // ids stays in the same order as the calls, which the partial-result branches
  	                // rely on when they cut it at n.
  	                ids.Add(syncObject.ServerEntryId);
		 		}

			   	WebServiceCaller theCaller = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse handleResults =  new HandleWebWeaverWebServiceResponse((Hashtable)theCaller.RequestFunctionFromWebServiceResultObject(theParameters));
				
				if ( handleResults.GetParameterBoolFromHashTable("result") )
				{
					WebweaverConfiguration.sessionId = (string) handleResults.GetParameterValueFromHashTable("session_id");
					
					string entryParameter = string.Empty;
					
					int k = 0;
					
					List<SyncDataBaseEntry> entriesInNeed = new List<SyncDataBaseEntry>();

					// The response names its returned entries "entry", "entry_1", "entry_2" and so
					// on. This loop walks them up to the returned-parameter count plus two and
					// keeps only the names whose value is a Hashtable.
					for ( int i = 0; i <= handleResults.GetNumberOfReturnedParameters() + 2 ; i++ )
					{
						try
						{
							string name = i == 0 ? "entry" : "entry_" + i.ToString();
							
							// Any exception while reading or converting one name is swallowed and
							// the name is skipped. k is only advanced after a mapping has been
							// added, so skipped names do not shift the pairing.
							if ( ( handleResults.GetParameterValueFromHashTable(name).GetType() ) == typeof(System.Collections.Hashtable) )
							{
								entryParameter = name;

								CalendarEntry entry = CalendarEntry.CreateCalendarEntry((Hashtable)handleResults.GetParameterValueFromHashTable(entryParameter));

								SyncDataBaseEntry entryInNeed = new SyncDataBaseEntry();
								entryInNeed.CreatedUserLogin = WebweaverConfiguration.username;
								entryInNeed.SyncItemType = SyncObjectType.CalendarEntry;
								
								entryInNeed.ServerLogin = currentLogin;
								// The mapping takes its server id, creation time and modification
								// time from the entry the server returned, not from the object
								// that was sent.
								entryInNeed.ServerEntryId = entry.EntryId.ToString();
								entryInNeed.ServerCreationTime = entry.CreatedData.Date;
								entryInNeed.ServerModificationTime = entry.ModifiedData.Date;
								
								// The k-th returned entry is paired with the k-th object sent, so
								// the server's entries must come back in request order for the
								// Outlook ids to land on the right server entries.
								SingleSyncObject outlookEntry = syncObjects[k];
								CalendarEntry outlookCalendarEntry = (CalendarEntry)outlookEntry.SyncObject;
								
								entryInNeed.PIMEntryId = outlookEntry.PIMEntryId;
								entryInNeed.PIMCreationTime = outlookCalendarEntry.CreatedData.Date;
								entryInNeed.PIMModificationTime = outlookCalendarEntry.ModifiedData.Date;
								
								entriesInNeed.Add(entryInNeed);
								
								k++;
							}
						}
						catch
						{
						}
					}
							
					// Old mappings for every sent id are deleted before the new ones are inserted,
					// so the fresh mappings are not removed by the delete.
					XMLStore theXMLStore = new XMLStore();
					theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.CalendarEntry);
					theXMLStore.InsertSyncEntries(entriesInNeed);
					XMLStore.WriteDataBaseFile(true);
				}
				else
				{
					WebweaverConfiguration.sessionId = (string) handleResults.GetParameterValueFromHashTable("session_id");
					
					// In this file RETRY and RESUME are handled by separate branches for calendar
					// changes, and each branch reads a different range of returned entry names.
					if ( handleResults.GetParameterValueFromHashTable("result").ToString() == "RETRY" )
					{
						// As in the delete method, the three header calls are taken off the OK
						// count. For example, with 4 objects and 5 OK calls, n is 2, and objects 2
						// and 3 are resent.
						int numberOfOkCalledParameters = handleResults.GetNumberOfOKCalledFunctions() - 3;
						
						string entryParameter = string.Empty;
						
						int k = 0;
						
						List<SyncDataBaseEntry> entriesInNeed = new List<SyncDataBaseEntry>();

						// This branch reads the names "entry" to "entry_n", so it reads n + 1
						// names.
						for ( int i = 0; i < numberOfOkCalledParameters + 1 ; i++ )
						{
							try
							{
								string name = i == 0 ? "entry" : "entry_" + i.ToString();
								
								if ( ( handleResults.GetParameterValueFromHashTable(name).GetType() ) == typeof(System.Collections.Hashtable) )
								{
									entryParameter = name;

									CalendarEntry entry = CalendarEntry.CreateCalendarEntry((Hashtable)handleResults.GetParameterValueFromHashTable(entryParameter));

									SyncDataBaseEntry entryInNeed = new SyncDataBaseEntry();
									entryInNeed.CreatedUserLogin = WebweaverConfiguration.username;
									entryInNeed.SyncItemType = SyncObjectType.CalendarEntry;
									
									entryInNeed.ServerLogin = currentLogin;
									entryInNeed.ServerEntryId = entry.EntryId.ToString();
									entryInNeed.ServerCreationTime = entry.CreatedData.Date;
									entryInNeed.ServerModificationTime = entry.ModifiedData.Date;

									SingleSyncObject outlookEntry = syncObjects[k];
									CalendarEntry outlookCalendarEntry = (CalendarEntry)outlookEntry.SyncObject;
									
									entryInNeed.PIMEntryId = outlookEntry.PIMEntryId;
									entryInNeed.PIMCreationTime = outlookCalendarEntry.CreatedData.Date;
									entryInNeed.PIMModificationTime = outlookCalendarEntry.ModifiedData.Date;
									
									entriesInNeed.Add(entryInNeed);
									
									k++;
								}
							}
							catch
							{
							}
						}
								
						XMLStore theXMLStore = new XMLStore();
						// Only the first n ids, those of the confirmed entries, are kept, so the
						// delete below drops their old mappings, and the rebuilt ones are inserted
						// after it; the unconfirmed entries keep theirs until they are resent.
						ids.RemoveRange(numberOfOkCalledParameters, ids.Count - numberOfOkCalledParameters);
						theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.CalendarEntry);
						theXMLStore.InsertSyncEntries(entriesInNeed);
						XMLStore.WriteDataBaseFile(true);

						// The objects from index n on, which the server did not confirm, become
						// the next batch.
						List<SingleSyncObject> syncObjectsInNeed = new List<SingleSyncObject>();
						
						for ( int i = numberOfOkCalledParameters; i < syncObjects.Count; i++ )
						{
							syncObjectsInNeed.Add(syncObjects[i]);
						}
						
						// The result adds the confirmed count to the recursive result, the same
						// way as in the delete method.
						return numberOfOkCalledParameters + ChangeWebWeaverCalendarEntries(syncObjectsInNeed, currentLogin);
					}
					else if ( handleResults.GetParameterValueFromHashTable("result").ToString() == "RESUME" )
					{
						WebweaverConfiguration.sessionId = (string) handleResults.GetParameterValueFromHashTable("session_id");
						
						int numberOfOkCalledParameters = handleResults.GetNumberOfOKCalledFunctions() - 3;
						
						string entryParameter = string.Empty;
						
						int k = 0;
						
						List<SyncDataBaseEntry> entriesInNeed = new List<SyncDataBaseEntry>();
						
						// This branch reads the names "entry" to "entry_(n+2)", so it reads n + 3
						// names.
						for ( int i = 0; i <= numberOfOkCalledParameters + 2 ; i++ )
						{
							try
							{
								string name = i == 0 ? "entry" : "entry_" + i.ToString();
								
								if ( ( handleResults.GetParameterValueFromHashTable(name).GetType() ) == typeof(System.Collections.Hashtable) )
								{
									entryParameter = name;
		
									CalendarEntry entry = CalendarEntry.CreateCalendarEntry((Hashtable)handleResults.GetParameterValueFromHashTable(entryParameter));
	
									SyncDataBaseEntry entryInNeed = new SyncDataBaseEntry();
									entryInNeed.CreatedUserLogin = WebweaverConfiguration.username;
									entryInNeed.SyncItemType = SyncObjectType.CalendarEntry;
									
									entryInNeed.ServerLogin = currentLogin;
									entryInNeed.ServerEntryId = entry.EntryId.ToString();
									entryInNeed.ServerCreationTime = entry.CreatedData.Date;
									entryInNeed.ServerModificationTime = entry.ModifiedData.Date;
									
									SingleSyncObject outlookEntry = syncObjects[k];
									CalendarEntry outlookCalendarEntry = (CalendarEntry)outlookEntry.SyncObject;
									
									entryInNeed.PIMEntryId = outlookEntry.PIMEntryId;
									entryInNeed.PIMCreationTime = outlookCalendarEntry.CreatedData.Date;
									entryInNeed.PIMModificationTime = outlookCalendarEntry.ModifiedData.Date;
									
									entriesInNeed.Add(entryInNeed);
									
									k++;
								}
							}
							catch
							{
							}
						}
								
						XMLStore theXMLStore = new XMLStore();
						ids.RemoveRange(numberOfOkCalledParameters, ids.Count - numberOfOkCalledParameters);
						theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.CalendarEntry);
						theXMLStore.InsertSyncEntries(entriesInNeed);
						XMLStore.WriteDataBaseFile(true);
								
						List<SingleSyncObject> syncObjectsInNeed = new List<SingleSyncObject>();
						
						for ( int i = numberOfOkCalledParameters; i < syncObjects.Count; i++ )
						{
							syncObjectsInNeed.Add(syncObjects[i]);
						}
						
						// The recursive call sees the current session id, which was stored from
						// this response just above.
						return numberOfOkCalledParameters + ChangeWebWeaverCalendarEntries(syncObjectsInNeed, currentLogin);
					}
					else if (handleResults.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
						handleResults.GetParameterValueFromHashTable("result").ToString() == "FATAL")
					{
						// The server's error code is turned into a message for the user; the store
						// is not touched on this path.
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)handleResults.GetParameterValueFromHashTable("error")),
							                WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
							                MessageBoxButtons.OK,
							                MessageBoxIcon.Error);
					}
					
					return 0;
				}
			}
			catch ( System.Exception )
			{
				// Unlike the delete method, an exception here shows a connection failure message
				// before returning 0.
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), 
					                WebweaverResources.GetString("Admin.ConnectionFailure.Title"), 
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
				return 0;
			}

			return syncObjects.Count;
		}
		
		/// <summary>
		/// Works the same way as the calendar chunking above, but checks rights for notes and sends
		/// each chunk through ChangeWebWeaverNotes. For example, 9 notes with a chunk size of 4 go
		/// out as 4, 4 and 1.
		/// </summary>
		private int ChangeWebWeaverNotesInParts(List<SingleSyncObject> syncObjects, string login)
		{
			if ( syncObjects.Count == 0 )
			{
				return 0;
			}
			
			if ( !CheckWebWeaverRightsForWrite(login, "notes") )
			{
				MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), 
					WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}
			
			int k = 0;
			int returnValue = 0;
			
			try
			{
				while ( k < syncObjects.Count )
				{
					List<SingleSyncObject> syncObjectsInNeed = new List<SingleSyncObject>();
					
					// When k plus the chunk size passes the last index, the remaining objects form
					// the final chunk.
					if ( k + numberOfActualEntries > syncObjects.Count - 1 )
					{
						syncObjectsInNeed = syncObjects.GetRange(k, syncObjects.Count - k);
					}
					else
					{
						syncObjectsInNeed = syncObjects.GetRange(k, numberOfActualEntries);
					}

					returnValue += ChangeWebWeaverNotes(syncObjectsInNeed, login);
					
					k += syncObjectsInNeed.Count;
				}
			}
			catch ( System.Exception )
			{
				
			}
			// Returns the counts of the chunks that finished, including when an exception stopped
			// the loop early.
			return returnValue;
		}
		
		/// <summary>
		/// Sends one set_entry call per note in a single request and rebuilds the notes mappings
		/// from the entries the server returns. The outcomes are the same as for calendar changes:
		/// the full count on success, a confirmed count plus a resend on RETRY or RESUME, and 0
		/// with or without a message otherwise.
		/// </summary>
		private int ChangeWebWeaverNotes(List<SingleSyncObject> syncObjects, string currentLogin)
		{
			if ( syncObjects.Count == 0 )
			{
				return 0;
			}
			
			if ( !CheckWebWeaverRightsForWrite(currentLogin, "notes") )
			{
				MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), 
								WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			List<string> ids = new List<string>();
			
			try
			{
		   		string[][][] theParameters = new string[3 + syncObjects.Count][][];
		       			
		   		theParameters[0] = MideTec.DataTypes.SetSession(WebweaverConfiguration.sessionId);
		 		theParameters[1] = MideTec.DataTypes.SetOptions(string.Empty);
		 		theParameters[2] = MideTec.DataTypes.SetFocus("notes", currentLogin);
   
		 		for ( int i = 0; i < syncObjects.Count; i++ )
		 		{
					SingleSyncObject syncObject = syncObjects[i];
					NoteEntry noteEntry = (NoteEntry)syncObject.SyncObject;
		 			
		 			// When the text starts with the title, the title and the whitespace after it
		 			// are cut from the text. For example, title "Shopping" and text
		 			// "Shopping\r\nmilk" become "milk". If the title is set and the text is null,
		 			// StartsWith throws and the outer catch shows the connection failure message.
		 			if ( !string.IsNullOrEmpty(noteEntry.Title) && noteEntry.Text.StartsWith(noteEntry.Title) )
		 			{
		 				// The text is changed on the note object itself before it is sent.
		 				noteEntry.Text = noteEntry.Text.Remove(0, noteEntry.Title.Length);
		 				noteEntry.Text = noteEntry.Text.TrimStart();
		 			}

		 			// Each note call carries five pairs: the method name, the server id, the
		 			// title, the text and the colour as text.
		 			theParameters[3 + i] = new string[5][];
				    theParameters[3 + i][0] = new string[] { "method", "set_entry" };
				    theParameters[3 + i][1] = new string[] { "id", syncObject.ServerEntryId };
				    theParameters[3 + i][2] = new string[] { "title", noteEntry.Title };
				    theParameters[3 + i][3] = new string[] { "text", noteEntry.Text };
				    theParameters[3 + i][4] = new string[] { "color", noteEntry.Color.ToString() };
				    
  	                ids.Add(syncObject.ServerEntryId);
		 		}

			   	WebServiceCaller theCaller = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse handleResults =  new HandleWebWeaverWebServiceResponse((Hashtable)theCaller.RequestFunctionFromWebServiceResultObject(theParameters));
				
				if ( handleResults.GetParameterBoolFromHashTable("result") )
				{
					WebweaverConfiguration.sessionId = (string) handleResults.GetParameterValueFromHashTable("session_id");
					
					string entryParameter = string.Empty;
					
					int k = 0;
					
					List<SyncDataBaseEntry> entriesInNeed = new List<SyncDataBaseEntry>();

					// Returned names are walked and paired with sent notes in the same order, and
					// under the same rules, as the calendar success branch.
					for ( int i = 0; i <= handleResults.GetNumberOfReturnedParameters() + 2 ; i++ )
					{
						try
						{
							string name = i == 0 ? "entry" : "entry_" + i.ToString();
							
							if ( ( handleResults.GetParameterValueFromHashTable(name).GetType() ) == typeof(System.Collections.Hashtable) )
							{
								entryParameter = name;

								NoteEntry entry = NoteEntry.CreateNoteEntry((Hashtable)handleResults.GetParameterValueFromHashTable(entryParameter));

								SyncDataBaseEntry entryInNeed = new SyncDataBaseEntry();
								entryInNeed.CreatedUserLogin = WebweaverConfiguration.username;
								entryInNeed.SyncItemType = SyncObjectType.NotesEntry;
								
								entryInNeed.ServerLogin = currentLogin;
								entryInNeed.ServerEntryId = entry.EntryId.ToString();
								entryInNeed.ServerCreationTime = entry.CreatedData.Date;
								entryInNeed.ServerModificationTime = entry.ModifiedData.Date;
								
								SingleSyncObject outlookEntry = syncObjects[k];
								NoteEntry outlookNoteEntry = (NoteEntry)outlookEntry.SyncObject;
								
								entryInNeed.PIMEntryId = outlookEntry.PIMEntryId;
								entryInNeed.PIMCreationTime = outlookNoteEntry.CreatedData.Date;
								entryInNeed.PIMModificationTime = outlookNoteEntry.ModifiedData.Date;
								
								entriesInNeed.Add(entryInNeed);
								
								k++;
							}
						}
						catch
						{
						}
					}
							
					XMLStore theXMLStore = new XMLStore();
					// The notes store type is used here, so calendar mappings with the same ids
					// are not touched.
					theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.NotesEntry);
					theXMLStore.InsertSyncEntries(entriesInNeed);
					XMLStore.WriteDataBaseFile(true);
				}
				else
				{
					WebweaverConfiguration.sessionId = (string) handleResults.GetParameterValueFromHashTable("session_id");
					
					// For notes, the RETRY branch reads up to "entry_(n+2)" and the RESUME branch
					// reads up to "entry_n".
					if ( handleResults.GetParameterValueFromHashTable("result").ToString() == "RETRY" )
					{
						// n is the OK count minus the three header calls, and it is the number of
						// notes the server confirmed.
						int numberOfOkCalledParameters = handleResults.GetNumberOfOKCalledFunctions() - 3;
						
						string entryParameter = string.Empty;
						
						int k = 0;
						
						List<SyncDataBaseEntry> entriesInNeed = new List<SyncDataBaseEntry>();

						for ( int i = 0; i <= numberOfOkCalledParameters + 2 ; i++ )
						{
							try
							{
								string name = i == 0 ? "entry" : "entry_" + i.ToString();
								
								if ( ( handleResults.GetParameterValueFromHashTable(name).GetType() ) == typeof(System.Collections.Hashtable) )
								{
									entryParameter = name;

									NoteEntry entry = NoteEntry.CreateNoteEntry((Hashtable)handleResults.GetParameterValueFromHashTable(entryParameter));

									SyncDataBaseEntry entryInNeed = new SyncDataBaseEntry();
									entryInNeed.CreatedUserLogin = WebweaverConfiguration.username;
									entryInNeed.SyncItemType = SyncObjectType.NotesEntry;
									
									entryInNeed.ServerLogin = currentLogin;
									entryInNeed.ServerEntryId = entry.EntryId.ToString();
									entryInNeed.ServerCreationTime = entry.CreatedData.Date;
									entryInNeed.ServerModificationTime = entry.ModifiedData.Date;

									SingleSyncObject outlookEntry = syncObjects[k];
									NoteEntry outlookNoteEntry = (NoteEntry)outlookEntry.SyncObject;
									
									entryInNeed.PIMEntryId = outlookEntry.PIMEntryId;
									entryInNeed.PIMCreationTime = outlookNoteEntry.CreatedData.Date;
									entryInNeed.PIMModificationTime = outlookNoteEntry.ModifiedData.Date;
									
									entriesInNeed.Add(entryInNeed);
									
									k++;
								}
							}
							catch
							{
							}
						}
								
						XMLStore theXMLStore = new XMLStore();
						// Only the ids of the first n confirmed notes are kept, so their old
						// mappings are replaced and the mappings of the unconfirmed notes stay for
						// the resend.
						ids.RemoveRange(numberOfOkCalledParameters, ids.Count - numberOfOkCalledParameters);
						theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.NotesEntry);
						theXMLStore.InsertSyncEntries(entriesInNeed);
						XMLStore.WriteDataBaseFile(true);

						List<SingleSyncObject> syncObjectsInNeed = new List<SingleSyncObject>();
						
						for ( int i = numberOfOkCalledParameters; i < syncObjects.Count; i++ )
						{
							syncObjectsInNeed.Add(syncObjects[i]);
						}
						
						// The confirmed count plus the recursive result is returned, and the
						// recursive call builds a new request with the current session id.
						return numberOfOkCalledParameters + ChangeWebWeaverNotes(syncObjectsInNeed, currentLogin);
					}
					else if ( handleResults.GetParameterValueFromHashTable("result").ToString() == "RESUME" )
					{
						// This branch does not store the session id again; the value stored before
						// the result check is the one that is used.
						int numberOfOkCalledParameters = handleResults.GetNumberOfOKCalledFunctions() - 3;
						
						string entryParameter = string.Empty;
						
						int k = 0;
						
						List<SyncDataBaseEntry> entriesInNeed = new List<SyncDataBaseEntry>();
						
						// Reads n + 1 names, "entry" to "entry_n".
						for ( int i = 0; i < numberOfOkCalledParameters + 1 ; i++ )
						{
							try
							{
								string name = i == 0 ? "entry" : "entry_" + i.ToString();
								
								if ( ( handleResults.GetParameterValueFromHashTable(name).GetType() ) == typeof(System.Collections.Hashtable) )
								{
									entryParameter = name;
		
									NoteEntry entry = NoteEntry.CreateNoteEntry((Hashtable)handleResults.GetParameterValueFromHashTable(entryParameter));
	
									SyncDataBaseEntry entryInNeed = new SyncDataBaseEntry();
									entryInNeed.CreatedUserLogin = WebweaverConfiguration.username;
									entryInNeed.SyncItemType = SyncObjectType.NotesEntry;
									
									entryInNeed.ServerLogin = currentLogin;
									entryInNeed.ServerEntryId = entry.EntryId.ToString();
									entryInNeed.ServerCreationTime = entry.CreatedData.Date;
									entryInNeed.ServerModificationTime = entry.ModifiedData.Date;
									
									SingleSyncObject outlookEntry = syncObjects[k];
									NoteEntry outlookNoteEntry = (NoteEntry)outlookEntry.SyncObject;
									
									entryInNeed.PIMEntryId = outlookEntry.PIMEntryId;
									entryInNeed.PIMCreationTime = outlookNoteEntry.CreatedData.Date;
									entryInNeed.PIMModificationTime = outlookNoteEntry.ModifiedData.Date;
									
									entriesInNeed.Add(entryInNeed);
									
									k++;
								}
							}
							catch
							{
							}
						}
								
						XMLStore theXMLStore = new XMLStore();
						ids.RemoveRange(numberOfOkCalledParameters, ids.Count - numberOfOkCalledParameters);
						theXMLStore.DeleteAllEntriesWithServerIds(ids, currentLogin, WebweaverConfiguration.username, SyncObjectType.NotesEntry);
						theXMLStore.InsertSyncEntries(entriesInNeed);
						XMLStore.WriteDataBaseFile(true);
								
						List<SingleSyncObject> syncObjectsInNeed = new List<SingleSyncObject>();
						
						for ( int i = numberOfOkCalledParameters; i < syncObjects.Count; i++ )
						{
							syncObjectsInNeed.Add(syncObjects[i]);
						}
						
						// The remaining notes are resent, and the text stripping runs on them
						// again before they go out.
						return numberOfOkCalledParameters + ChangeWebWeaverNotes(syncObjectsInNeed, currentLogin);
					}
					else if (handleResults.GetParameterValueFromHashTable("result").ToString() == "ERROR" ||
						handleResults.GetParameterValueFromHashTable("result").ToString() == "FATAL")
					{
						// An ERROR or FATAL result shows the server's mapped error message; any
						// other unknown result falls through to 0 without a message.
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)handleResults.GetParameterValueFromHashTable("error")),
							                WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
							                MessageBoxButtons.OK,
							                MessageBoxIcon.Error);
					}
					
					return 0;
				}
			}
			catch ( System.Exception )
			{
				// Any exception, including one from the text stripping or from indexing, ends here
				// with a connection failure message and a count of 0.
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), 
					                WebweaverResources.GetString("Admin.ConnectionFailure.Title"), 
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
				return 0;
			}

			return syncObjects.Count;
		}
	}
}
