using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using MideTec;
using Plugin;
using PriveTix;

namespace PimSync
{
	/// <summary>
	/// Builds the sync database for one sync object when it has none yet: each server entry
	/// (already read into the MainSync window) is paired with the first unpaired PIM entry that
	/// holds the same data, and the pair is stored with its current times, so that the next sync
	/// treats both as unchanged instead of copying them to the other side a second time.
	/// </summary>
	public class DatabaseGenerator
	{
		/// <summary>
		/// type is "address", "calendar", "notes" or "tasks". Returns the number of pairs stored.
		/// </summary>
		public int GenerateDatabase(string type, SyncObject syncObject)
		{
			MainSync mainForm = PluginClass.mainForm;
			Hashtable serverEntries;
			SyncObjectType objectType;
			if (type == "address") {
				serverEntries = mainForm.AddressEntriesHashtable;
				objectType = SyncObjectType.AddressEntry;
			} else if (type == "calendar") {
				serverEntries = mainForm.CalendarEntriesHashtable;
				objectType = SyncObjectType.CalendarEntry;
			} else if (type == "notes") {
				serverEntries = mainForm.NotesEntriesHashtable;
				objectType = SyncObjectType.NotesEntry;
			} else {
				serverEntries = mainForm.TasksEntriesHashtable;
				objectType = SyncObjectType.TaskEntry;
			}
			Hashtable pimEntries = GetPimEntries(type, syncObject) ?? new Hashtable();

			PluginClass.generateProcessForm = new GenerateDatabaseProcessForm();
			PluginClass.generateProcessForm.Show();

			XMLStore store = new XMLStore();
			store.ReadAllEntries();
			List<SyncDataBaseEntry> pairs = new List<SyncDataBaseEntry>();
			List<string> pairedPimIds = new List<string>();
			foreach (DictionaryEntry server in serverEntries) {
				PimEntry serverEntry = (PimEntry)server.Value;
				foreach (DictionaryEntry pim in pimEntries) {
					PimEntry pimEntry = (PimEntry)pim.Value;
					if (pairedPimIds.Contains((string)pim.Key) || !IsSameEntry(serverEntry, pimEntry)) {
						continue;
					}
					SyncDataBaseEntry pair = new SyncDataBaseEntry();
					pair.CreatedUserLogin = ConfigurationClass.WebweaverConfiguration.username;
					pair.SyncItemType = objectType;
					pair.ServerLogin = syncObject.Login;
					pair.ServerEntryId = (string)server.Key;
					pair.ServerCreationTime = serverEntry.CreatedData.Date;
					pair.ServerModificationTime = serverEntry.ModifiedData.Date;
					pair.PIMEntryId = (string)pim.Key;
					pair.PIMCreationTime = pimEntry.CreatedData.Date;
					pair.PIMModificationTime = pimEntry.ModifiedData.Date;
					pairs.Add(pair);
					pairedPimIds.Add((string)pim.Key);
					PluginClass.generateProcessForm.MainTextBox.AppendText(server.Key + " <-> " + pim.Key + Environment.NewLine);
					PluginClass.generateProcessForm.Refresh();
					break;
				}
			}
			store.InsertSyncEntries(pairs);
			XMLStore.WriteDataBaseFile(true);

			PluginClass.generateProcessForm.Close();
			PluginClass.generateProcessForm = null;
			return pairs.Count;
		}

		/// <summary>
		/// The entries of the sync object's PIM side, keyed by their PIM id: an iCal file for
		/// Thunderbird calendars and tasks, else the Outlook folder. Null when none can be read.
		/// </summary>
		private static Hashtable GetPimEntries(string type, SyncObject syncObject)
		{
			MainSync mainForm = PluginClass.mainForm;
			if (syncObject.PIMName == "Thunderbird") {
				if (type == "calendar") {
					return mainForm.GetCalendarEntriesFromThunderbirdHashtable(syncObject.DestinationFolder);
				}
				if (type == "tasks") {
					return mainForm.GetTaskEntriesFromThunderbirdHashtable(syncObject.DestinationFolder);
				}
				return null;
			}
			try {
				Microsoft.Office.Interop.Outlook.Application outlook = (Microsoft.Office.Interop.Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
				MAPIFolder folder = outlook.GetNamespace("MAPI").GetFolderFromID(syncObject.DestinationFolderId, null);
				return mainForm.GetItemsInOutlookFolderHashtable(folder, outlook);
			} catch (System.Exception) {
				return null;
			}
		}

		/// <summary>
		/// Addresses match by first and last name, calendar entries by UID or by title and start,
		/// notes by title and text, tasks by title and due date.
		/// </summary>
		private static bool IsSameEntry(PimEntry serverEntry, PimEntry pimEntry)
		{
			if (serverEntry is AddressEntry && pimEntry is AddressEntry) {
				AddressEntry server = (AddressEntry)serverEntry;
				AddressEntry pim = (AddressEntry)pimEntry;
				return server.FirstName == pim.FirstName && server.LastName == pim.LastName;
			}
			if (serverEntry is CalendarEntry && pimEntry is CalendarEntry) {
				CalendarEntry server = (CalendarEntry)serverEntry;
				CalendarEntry pim = (CalendarEntry)pimEntry;
				return (!String.IsNullOrEmpty(server.Uid) && server.Uid == pim.EntryId)
					|| (server.Title == pim.Title && server.StartDate == pim.StartDate);
			}
			if (serverEntry is NoteEntry && pimEntry is NoteEntry) {
				NoteEntry server = (NoteEntry)serverEntry;
				NoteEntry pim = (NoteEntry)pimEntry;
				return server.Title == pim.Title && server.Text == pim.Text;
			}
			if (serverEntry is TasksEntry && pimEntry is TasksEntry) {
				TasksEntry server = (TasksEntry)serverEntry;
				TasksEntry pim = (TasksEntry)pimEntry;
				return server.Title == pim.Title && server.DueDate == pim.DueDate;
			}
			return false;
		}
	}
}
