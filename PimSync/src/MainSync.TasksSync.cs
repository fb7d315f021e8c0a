/*
 * Synchronises tasks between the server and each checked PIM target, which is either an Outlook
 * task folder or an iCal file on disk. Each entry's tasks are read from both sides and compared by
 * PimEntry.CheckSyncMode, then optionally reviewed by the user. The comparison results are routed
 * by sync mode: PIM overrides are applied one at a time, and the other writes go in groups. Server
 * writes go through SendWebWeaverTaskEntries, which checks write rights, sends batches of
 * numberOfActualEntries, refreshes the shared session id and rewrites the XML sync database rows
 * after each batch. The fields tasksEntriesList and tasksEntriesHashtable are shared across the
 * pass and reset for every entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using MideTec;
using Plugin;
using PriveTix;
using Exception = System.Exception;

namespace PimSync
{
	/// <summary>
	/// The task sync (tab "Tasks"), its server writes (focus "tasks") and the write right check
	/// all server writes of MainSync use.
	/// </summary>
	public partial class MainSync : Form
	{
		#region TasksSync
		/// <summary>
		/// Runs one sync pass for every checked entry of TasksCheckedListBox, like the calendar
		/// sync: read the server tasks and the PIM tasks (Outlook folder or iCal file of
		/// Thunderbird), offer to generate the sync database, compare them (PimEntry.CheckSyncMode),
		/// let the user check the changes and write them to both sides.
		/// </summary>
		private void StartTasksSync(Microsoft.Office.Interop.Outlook.Application outlook)
		{
			// Limits the Outlook failure dialog to one per pass across all entries, while the iCal
			// failure dialog in the catch appears for every failing entry.
			bool outlookMessageShown = false;
			// Declared outside the loop so the catch can read it; if an exception happens before
			// the assignment below, it still holds the previous entry's name, or empty for the
			// first entry.
			string pimName = string.Empty;

			foreach (SyncObject syncObject in TasksCheckedListBox.CheckedItems)
			{
				try
				{
					string temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.HandleSync.Text");
					StatusTextBox.AppendText(temp.Replace("%1", syncObject.Name).Replace("%2", syncObject.Login) + Environment.NewLine);
					pimName = syncObject.PIMName;
					// Both collections are cleared per entry so tasks of the previous entry cannot
					// leak into this comparison.
					tasksEntriesList.Clear();
					tasksEntriesHashtable.Clear();

					if (string.IsNullOrEmpty(syncObject.DestinationFolder))
					{
						MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Text"),
							WebweaverResources.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Title"),
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						// Returning ends the whole pass, so the remaining checked entries are
						// skipped and the unchecking at the end does not run.
						return;
					}

					MAPIFolder folder = null;
					// Any PIM name other than "Outlook" is treated as a path to an iCal file.
					if (pimName == "Outlook")
					{
						folder = outlook.GetNamespace("MAPI").GetFolderFromID(syncObject.DestinationFolderId, null);
						if (folder == null)
						{
							return;
						}
						if (folder.DefaultItemType != OlItemType.olTaskItem)
						{
							MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"),
								WebweaverResources.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"),
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					else if (File.Exists(syncObject.DestinationFolder) == false)
					{
						MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.IcalFileNotFound.Text"),
							WebweaverResources.GetString("PimSync.MainSyncForm.IcalFileNotFound.Title"),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.IcalFileNotFound.Text").Replace("%1", syncObject.DestinationFolder) + Environment.NewLine);
						StatusTextBox.AppendText(WebweaverResources.GetString("PimSyncMainSyncForm.StatusTextBox.SyncCannotContinued.Text") + Environment.NewLine);
						// Unlike the returns above, break leaves only the loop, so the unchecking
						// at the end still runs.
						break;
					}

					if (GetTasksHashtable(syncObject.Login) == false)
					{
						// A failed server read skips just this entry and moves on to the next one.
						continue;
					}
					Hashtable itemsFromPimHashtable = (pimName == "Outlook") ? GetItemsInOutlookFolderHashtable(folder, outlook) : GetTaskEntriesFromThunderbirdHashtable(syncObject.DestinationFolder);
					temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfTasksRead.Text");
					StatusTextBox.AppendText(temp.Replace("%1", tasksEntriesHashtable.Count.ToString()).Replace("%2", itemsFromPimHashtable.Count.ToString()) + Environment.NewLine);

					// Without database rows for these tasks, the rows can be generated from the
					// tasks both sides already hold.
					StatusTextBox.AppendText(WebweaverResources.GetString("PimSyncMainSyncForm.StatusTextBox.CheckDatabase.Text") + Environment.NewLine);
					XMLStore databaseStore = new XMLStore();
					// The generator is offered only when the database has no task rows for this
					// login and both sides hold tasks. With 0 server tasks and 12 PIM tasks, no
					// dialog appears.
					if (databaseStore.ReadAllEntriesForObjectTypeAndLogin(SyncObjectType.TaskEntry, syncObject.Login).Count == 0
						&& tasksEntriesHashtable.Count > 0 && itemsFromPimHashtable.Count > 0)
					{
						SingleDatabaseGenerator singleDatabaseGenerator = new SingleDatabaseGenerator(syncObject, pimName, (int)SyncObjectType.TaskEntry);
						if (singleDatabaseGenerator.ShowDialog() == DialogResult.OK)
						{
							StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text") + "... " + Environment.NewLine);
							int entries = new DatabaseGenerator().GenerateDatabase("tasks", syncObject);
							temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text");
							StatusTextBox.AppendText(temp.Replace("%1", entries.ToString()) + Environment.NewLine);
						}
					}

					StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.CalculateSync.Text") + " ... ");
					tasksEntriesList = PimEntry.CheckSyncMode(tasksEntriesHashtable, itemsFromPimHashtable, syncObject.Login, 1, SyncObjectType.TaskEntry);
					StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.Ready.Text") + Environment.NewLine);

					// Cancelling the review skips every write for this entry only. If the review
					// list is empty, no dialog is shown and the sync proceeds.
					if (ControlSyncChangesCheckBox.Checked == true)
					{
						ControlSyncItems controlSyncItems = new ControlSyncItems(pimName);
						controlSyncItems.SetForm(tasksEntriesList, syncObject, SyncObjectType.TaskEntry);
						if (controlSyncItems.PimItemsListView.Items.Count > 0)
						{
							if (controlSyncItems.ShowDialog() == DialogResult.Cancel)
							{
								StatusTextBox.AppendText(WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.SyncCanceled.Text") + Environment.NewLine);
								controlSyncItems.Dispose();
								continue;
							}
							this.Refresh();
						}
						controlSyncItems.Dispose();
					}

					List<SingleSyncObject> addToServerList = new List<SingleSyncObject>();
					List<SingleSyncObject> overrideOnServerList = new List<SingleSyncObject>();
					List<SingleSyncObject> deleteOnServerList = new List<SingleSyncObject>();
					List<SingleSyncObject> addToPimList = new List<SingleSyncObject>();
					List<SingleSyncObject> deleteOnPimList = new List<SingleSyncObject>();
					List<SingleSyncObject> noSyncList = new List<SingleSyncObject>();
					int overridePimCounter = 0;
					foreach (SingleSyncObject pimEntry in tasksEntriesList)
					{
						// Every entry gets the login before routing, whatever its mode.
						pimEntry.ServerLogin = syncObject.Login;
						if (pimEntry.ActualSyncMode == SyncMode.WriteToServer)
							addToServerList.Add(pimEntry);
						else if (pimEntry.ActualSyncMode == SyncMode.OverrideOnServer)
							overrideOnServerList.Add(pimEntry);
						else if (pimEntry.ActualSyncMode == SyncMode.DeleteOnServer)
							deleteOnServerList.Add(pimEntry);
						else if (pimEntry.ActualSyncMode == SyncMode.WriteToPIM)
							addToPimList.Add(pimEntry);
						else if (pimEntry.ActualSyncMode == SyncMode.DeleteOnPIM)
							deleteOnPimList.Add(pimEntry);
						else if (pimEntry.ActualSyncMode == SyncMode.NoSync)
							noSyncList.Add(pimEntry);
						else if (pimEntry.ActualSyncMode == SyncMode.OverrideOnPIM)
						{
							// The PIM copy is replaced by the server copy: removed, then added.
							List<SingleSyncObject> single = new List<SingleSyncObject>();
							single.Add(pimEntry);
							// With && short-circuiting, the add is not tried when the delete
							// returns 0. The counter rises only when both succeed and the name is
							// exactly "Outlook" or "Thunderbird".
							if ((pimName == "Outlook" && DeleteOutlookTaskEntries(single, folder) > 0 && AddOutlookTaskEntries(single, folder, outlook) > 0)
								|| (pimName == "Thunderbird" && DeleteThunderbirdTaskEntries(single, syncObject.DestinationFolder) > 0 && AddThunderbirdTaskEntries(single, syncObject.DestinationFolder) > 0))
							{
								overridePimCounter++;
							}
						}
					}

					// Server adds, overrides and deletes run first, each as its own call with its
					// own rights check and possible dialog; then the no-sync rows are written, and
					// then the PIM adds and deletes.
					int addedToServer = SendWebWeaverTaskEntries(addToServerList, syncObject.Login, "add_entry");
					int overriddenOnServer = SendWebWeaverTaskEntries(overrideOnServerList, syncObject.Login, "set_entry");
					int deletedOnServer = SendWebWeaverTaskEntries(deleteOnServerList, syncObject.Login, "delete_entry");
					AddNoSyncDatabaseEntries(noSyncList);
					int addedToPim = (pimName == "Outlook") ? AddOutlookTaskEntries(addToPimList, folder, outlook) : AddThunderbirdTaskEntries(addToPimList, syncObject.DestinationFolder);
					int deletedOnPim = (pimName == "Outlook") ? DeleteOutlookTaskEntries(deleteOnPimList, folder) : DeleteThunderbirdTaskEntries(deleteOnPimList, syncObject.DestinationFolder);

					temp = WebweaverResources.GetString("PimSync.MainSyncForm.StatusTextBox.TasksSyncResult.Text");
					// Placeholders %1 to %3 are the PIM counts (added, overridden, deleted) and %4
					// to %6 are the server counts.
					temp = temp.Replace("%1", addedToPim.ToString()).Replace("%2", overridePimCounter.ToString()).Replace("%3", deletedOnPim.ToString());
					temp = temp.Replace("%4", addedToServer.ToString()).Replace("%5", overriddenOnServer.ToString()).Replace("%6", deletedOnServer.ToString());
					StatusTextBox.AppendText(temp + Environment.NewLine);
					StatusTextBox.ScrollToCaret();
				}
				catch (Exception)
				{
					// Any exception aborts only this entry; the loop continues with the next
					// checked entry.
					if (pimName == "Outlook" && outlookMessageShown == false)
					{
						MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"),
							WebweaverResources.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						outlookMessageShown = true;
					}
					else if (pimName == "Thunderbird")
					{
						MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.ErrorIcalFile.Text"),
							WebweaverResources.GetString("PimSync.MainSyncForm.ErrorIcalFile.Title"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}

			// Checks are cleared only when the selection is not meant to be kept.
			if (PluginClass.saveSelectedSyncsAtClosing == false)
			{
				for (int i = 0; i < TasksCheckedListBox.Items.Count; i++)
				{
					TasksCheckedListBox.SetItemChecked(i, false);
				}
			}
		}
		#endregion

		#region Server writes
		/// <summary>
		/// Sends the tasks to the server (focus "tasks" of login) with add_entry, set_entry or
		/// delete_entry, numberOfActualEntries per request, and keeps the sync database in step:
		/// rows of changed or deleted server ids are dropped, added and changed tasks get a new row
		/// pairing the returned server entry with the PIM entry. Returns the number of tasks the
		/// server took; 0 without write right or on a server error.
		/// </summary>
		private int SendWebWeaverTaskEntries(List<SingleSyncObject> syncObjects, string login, string method)
		{
			// An empty list returns before the rights check, so no dialog and no server call
			// happen.
			if (syncObjects.Count == 0)
			{
				return 0;
			}
			if (!CheckWebWeaverRightsForWrite(login, "tasks"))
			{
				MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),
					WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			int sentEntries = 0;
			// numberOfActualEntries must be positive. Example: 10 tasks with a batch of 4 give the
			// ranges (0,4), (4,4) and (8,2).
			for (int start = 0; start < syncObjects.Count; start += numberOfActualEntries)
			{
				List<SingleSyncObject> part = syncObjects.GetRange(start, Math.Min(numberOfActualEntries, syncObjects.Count - start));
				// Three header blocks (session, options, focus) come first, and block 3+i carries
				// part[i].
				string[][][] request = new string[3 + part.Count][][];
				request[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
				request[1] = DataTypes.SetOptions(string.Empty);
				request[2] = DataTypes.SetFocus("tasks", login);
				List<string> serverIds = new List<string>();
				for (int i = 0; i < part.Count; i++)
				{
					TasksEntry tasksEntry = (TasksEntry)part[i].SyncObject;
					List<string[]> call = new List<string[]>();
					call.Add(new string[] { "method", method });
					// Only set_entry and delete_entry carry an id, and these ids are collected so
					// their old database rows can be removed after the call.
					if (method != "add_entry")
					{
						call.Add(new string[] { "id", part[i].ServerEntryId });
						serverIds.Add(part[i].ServerEntryId);
					}
					// A delete_entry block carries just the method and the id.
					if (method != "delete_entry")
					{
						call.Add(new string[] { "title", tasksEntry.Title ?? string.Empty });
						call.Add(new string[] { "description", tasksEntry.Description ?? string.Empty });
						call.Add(new string[] { "start_date", GetUnixSeconds(tasksEntry.StartDate) });
						call.Add(new string[] { "due_date", GetUnixSeconds(tasksEntry.DueDate) });
						call.Add(new string[] { "completed", tasksEntry.Completed.ToString() });
					}
					request[3 + i] = call.ToArray();
				}

				HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse(new WebServiceCaller().RequestFunctionFromWebServiceResultObject(request));
				// The session id is stored before the result is checked, so a failed call also
				// refreshes it.
				ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
				if (!response.GetParameterBoolFromHashTable("result"))
				{
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)response.GetParameterValueFromHashTable("error")),
						WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Returns only the tasks of earlier successful batches, leaves this batch's
					// database rows untouched and sends no later batch. Example: 10 tasks with a
					// batch of 4 and a failing second batch return 4.
					return sentEntries;
				}

				// The returned entries are named "entry", "entry_1", ... in the order of the calls.
				List<SyncDataBaseEntry> newRows = new List<SyncDataBaseEntry>();
				// The bound runs two past the returned parameter count so that every entry_ key is
				// probed. For delete_entry the loop does not run, so newRows stays empty and the
				// step below only removes rows.
				for (int i = 0; i <= response.GetNumberOfReturnedParameters() + 2 && method != "delete_entry"; i++)
				{
					// "as" yields null for a missing key or a value that is not a Hashtable, and
					// such keys are skipped without advancing the pairing.
					Hashtable returned = response.GetParameterValueFromHashTable(i == 0 ? "entry" : "entry_" + i) as Hashtable;
					if (returned == null)
					{
						continue;
					}
					TasksEntry serverEntry = TasksEntry.CreateTaskEntry(returned);
					// Pairing is by position only: the n-th returned hashtable goes with the n-th
					// task sent, which relies on the server keeping the call order.
					SingleSyncObject sent = part[newRows.Count];
					TasksEntry pimEntry = (TasksEntry)sent.SyncObject;
					SyncDataBaseEntry row = new SyncDataBaseEntry();
					row.CreatedUserLogin = ConfigurationClass.WebweaverConfiguration.username;
					row.SyncItemType = SyncObjectType.TaskEntry;
					row.ServerLogin = login;
					row.ServerEntryId = serverEntry.EntryId;
					// Only the date part is kept for both sides' times.
					row.ServerCreationTime = serverEntry.CreatedData.Date;
					row.ServerModificationTime = serverEntry.ModifiedData.Date;
					row.PIMEntryId = sent.PIMEntryId;
					row.PIMCreationTime = pimEntry.CreatedData.Date;
					row.PIMModificationTime = pimEntry.ModifiedData.Date;
					newRows.Add(row);
				}
				XMLStore store = new XMLStore();
				// Old rows are removed before new ones are inserted, so a set_entry replaces its
				// row instead of duplicating it. For add_entry, serverIds is empty and nothing is
				// removed.
				store.DeleteAllEntriesWithServerIds(serverIds, login, ConfigurationClass.WebweaverConfiguration.username, SyncObjectType.TaskEntry);
				store.InsertSyncEntries(newRows);
				// The file is written after every batch, so rows from earlier batches persist if a
				// later batch fails.
				XMLStore.WriteDataBaseFile(true);
				// Counts the whole batch sent, not the number of rows built.
				sentEntries += part.Count;
			}
			return sentEntries;
		}

		/// <summary>
		/// Unix seconds of a local time, "0" for DateTime.MinValue (no date).
		/// </summary>
		private static string GetUnixSeconds(DateTime date)
		{
			// DateTime.MinValue is checked before any conversion, so "no date" never goes through
			// the time zone step.
			if (date == DateTime.MinValue)
			{
				return "0";
			}
			// ToUniversalTime treats a Local or Unspecified time as local, and the cast drops
			// fractional seconds. Example: midnight on 2 January 1970 UTC gives "86400".
			return ((long)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
		}

		/// <summary>
		/// True when login (the own login or one of the groups the user is member of) holds a
		/// right for webWeaverObject ending in "write" or "admin"; the first right that starts with
		/// the object name decides.
		/// </summary>
		private bool CheckWebWeaverRightsForWrite(string login, string webWeaverObject)
		{
			// The user's own login is checked against userBaseRights. Any other login must appear
			// in memberOfInstitutionsList.
			if (login == ConfigurationClass.WebweaverConfiguration.username)
			{
				foreach (string right in ConfigurationClass.WebweaverConfiguration.userBaseRights)
				{
					// This is a prefix match and the first hit decides. Example: with rights
					// "tasks_read" then "tasks_write", the result is false.
					if (right.StartsWith(webWeaverObject))
					{
						return right.EndsWith("write") || right.EndsWith("admin");
					}
				}
			}
			else
			{
				foreach (MemberOfInstitutionEntry institutionEntry in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
				{
					if (institutionEntry.Login == login)
					{
						foreach (string right in institutionEntry.MemberRights)
						{
							if (right.StartsWith(webWeaverObject))
							{
								return right.EndsWith("write") || right.EndsWith("admin");
							}
						}
					}
				}
			}
			// Reached when no right matches, including for a login that is neither the user nor a
			// listed institution.
			return false;
		}
		#endregion
	}
}
