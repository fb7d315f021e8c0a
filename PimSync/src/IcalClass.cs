using System;
using System.Collections;
using System.Collections.Generic; 
using System.Windows.Forms; 
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using DDay.iCal;
using DDay.iCal.Serialization;
using DDay.iCal.Components;
using DDay.iCal.DataTypes; 

using Plugin;
using PriveTix;

namespace PimSync
{
	/// <summary>
	/// Description of IcalClass: represents the iCal object.
	/// </summary>
	public class IcalClass
	{ 	
		#region Properties
	
		public string FilePath { get; set; }
	
		public iCalendar iCal;
		
		#endregion
		
		#region Constructors
	
		/// <summary>
		/// An empty path returns at once and leaves iCal null, so the getters then return empty
		/// collections. Load errors are swallowed the same way, so an unreadable file looks like an
		/// empty calendar rather than an error.
		/// </summary>
		public IcalClass(string path)
		{		
			if (String.IsNullOrEmpty(path)) return;
			
			try {  
				if (this.iCal == null) {
					iCal = iCalendar.LoadFromFile(path); 
					FilePath = path;
					// Adds the Europe/Berlin time zone to the loaded calendar, the same zone name
					// CreateNewIcalEventEntries falls back to when an entry carries none.
					iCal.AddChild(iCal.GetTimeZone("Europe/Berlin") as DDay.iCal.Components.iCalObject);
				}
			} catch (Exception) {
			}	
		}
	
		#endregion
		
		#region Methods 
		
		/// <summary>
		/// Keeps only events whose EndDate is later than DateTime.Now, recurring or not. For
		/// example, a weekly event whose first occurrence ended yesterday is dropped here, while
		/// the Hashtable getter below keeps it.
		/// </summary>
		public List<CalendarEntry> GetAllIcalEventEntries()
		{
			List<CalendarEntry> retList = new List<CalendarEntry>();
			if (this.iCal != null) {
				foreach (DDay.iCal.Components.Event ev in this.iCal.Events) {
					CalendarEntry calEntry = CalendarEntry.CreateCalendarEntry(ev);
					if (calEntry.EndDate > DateTime.Now) {
						retList.Add(CalendarEntry.CreateCalendarEntry(ev));
					}
				}
			}
			return retList;
		}	
		
		/// <summary>
		/// Keys are calendar entry ids. For non-recurring events only future ones are kept, and a
		/// later duplicate id overwrites an earlier one. Recurring events are kept whatever their
		/// end date, and a later duplicate id among them overwrites an earlier one.
		/// </summary>
		public Hashtable GetAllIcalEventEntriesHashtable()
		{
			Hashtable retHashtable = new Hashtable();
			if (this.iCal != null) {
				foreach (DDay.iCal.Components.Event ev in this.iCal.Events) {
					CalendarEntry calEntry = CalendarEntry.CreateCalendarEntry(ev);
					if (string.IsNullOrEmpty(calEntry.RRule)) {
						if (calEntry.EndDate > DateTime.Now) {
							if (!retHashtable.ContainsKey(calEntry.EntryId))  {
								retHashtable.Add(calEntry.EntryId , calEntry);
							} else {
								retHashtable[calEntry.EntryId] = calEntry;
							}
						}
					} else {
						retHashtable[calEntry.EntryId] = calEntry;
					}
				}
			}
			return retHashtable;
		}
		
		public List<TasksEntry> GetAllIcalTodosEntries()
		{
			List<TasksEntry> retList = new List<TasksEntry>();
			if (this.iCal == null) return retList;
			foreach (DDay.iCal.Components.Todo ev in this.iCal.Todos) {
				TasksEntry tasksEntry = TasksEntry.CreateTaskEntry(ev);
				if (tasksEntry.DueDate > DateTime.Now) {
					retList.Add(tasksEntry );
				}
			}
			return retList;
		}

		/// <summary>
		/// A later duplicate EntryId overwrites an earlier one. Unlike the event getter, no date
		/// filter is applied here.
		/// </summary>
		public Hashtable GetAllIcalTodosHashtable()
		{
			Hashtable retHashtable = new Hashtable();
			if (this.iCal == null) return retHashtable;
			foreach (DDay.iCal.Components.Todo ev in this.iCal.Todos) {
				TasksEntry tasksEntry = TasksEntry.CreateTaskEntry(ev);
				// The indexer adds a new key or replaces the value under an existing one, so
				// duplicates never throw.
				retHashtable[tasksEntry.EntryId] = tasksEntry;
			}
			return retHashtable;
		}

		
		/// <summary>
		/// Adds each server entry as an event and records a sync row pairing the server id with the
		/// new UID. The file is serialized after the whole loop; if an exception occurs midway, the
		/// events added so far are serialized and the exception is passed on to the caller. The
		/// return value counts the entries processed.
		/// </summary>
		public int CreateNewIcalEventEntries(List<SingleSyncObject> newCalendarEntries)
		{ 
			int addedEntries = 0;
			try {  
				for (int i=0; i < newCalendarEntries.Count; i++) {  
					SingleSyncObject ssObj = newCalendarEntries[i];
					// Create builds the event inside this calendar, so it is part of iCal before
					// any of its properties are set.
					DDay.iCal.Components.Event newEvent = iCal.Create<DDay.iCal.Components.Event>();
					// SyncObject must be a CalendarEntry. Any other type throws here, which sends
					// control to the catch block below.
					CalendarEntry calEntry = (CalendarEntry)ssObj.SyncObject; 
					newEvent.Description = calEntry.Description;
					newEvent.Summary = calEntry.Title ; 
					newEvent.Location = calEntry.Location ;
					// Only a non-empty RRule reaches the RecurrencePattern constructor.
					if (!string.IsNullOrEmpty(calEntry.RRule)) { 
						DDay.iCal.DataTypes.RecurrencePattern[] pat = new DDay.iCal.DataTypes.RecurrencePattern[1]  ; 
						pat[0] = new DDay.iCal.DataTypes.RecurrencePattern(calEntry.RRule);
						newEvent.RRule = pat;
					}
					string timezone = string.Empty;
					// An entry with no time zone gets Europe/Berlin. Otherwise its own zone name
					// is used for both start and end.
					if (String.IsNullOrEmpty(calEntry.TimeZone)) {
						timezone = "Europe/Berlin";
					} else {
						timezone = calEntry.TimeZone;
					}
					// The dates are first converted to local time and then tagged with the zone
					// name, so the stored wall-clock time is the local one.
					newEvent.Start = new iCalDateTime(calEntry.StartDate.ToLocalTime(), timezone, this.iCal);
					newEvent.End = new iCalDateTime(calEntry.EndDate.ToLocalTime(), timezone, this.iCal);
					newEvent.Created = new iCalDateTime(DateTime.Now);
					newEvent.Last_Modified = new iCalDateTime(DateTime.Now);
					newEvent.IsAllDay = false; 
					// Without a Uid from the entry, the new event keeps the UID it already has,
					// and that UID is what the sync row below records.
					if (calEntry.Uid != string.Empty) {
						newEvent.UID = calEntry.Uid; 
					}
					XMLStore store = new XMLStore();
					// If the PIM copy was deleted before, its old rows are purged before the
					// new row is inserted.
					if (ssObj.DeletedOnPIMBefore) { 
						store.DeleteAllEntriesWithOutlookId(ssObj.PIMEntryId, ssObj.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
					} 
					// The row pairs the server EntryId and the date parts of its created and
					// modified times with the new event's UID and its Created and Last_Modified
					// strings.
					store.InsertSyncEntry(ConfigurationClass.WebweaverConfiguration.username , SyncObjectType.CalendarEntry, ssObj.ServerLogin, calEntry.EntryId.ToString() ,    	calEntry.CreatedData.Date.ToString(), calEntry.ModifiedData.Date.ToString(), newEvent.UID, newEvent.Created.ToString(), newEvent.Last_Modified.ToString());
				
					// The database is written after every entry, so rows for earlier entries are
					// already on disk if a later one throws.
					XMLStore.WriteDataBaseFile(true);
					addedEntries++;
				}
				iCalendarSerializer serializer = new iCalendarSerializer (this.iCal);
				serializer.Serialize(FilePath);
				serializer = null;
			} catch (Exception) {	
				iCalendarSerializer serializer = new iCalendarSerializer (this.iCal);
				serializer.Serialize(FilePath);
				throw;
			}
			return addedEntries;
		}
		
		public int DeleteICalEventEntries(List<SingleSyncObject> deleteCalendarEntries)
		{
			int deletedEntries = 0;
			for (int i=0; i < deleteCalendarEntries.Count; i++) {  
				SingleSyncObject ssObj = deleteCalendarEntries[i];
				CalendarEntry calEntry = (CalendarEntry)ssObj.SyncObject;				
				// The event is found by the PIM entry id used as its key in Events, so PIMEntryId
				// must hold the event's UID.
				DDay.iCal.Components.Event delEvent = this.iCal.Events[ssObj.PIMEntryId];
				this.iCal.RemoveChild(delEvent);
				XMLStore store = new XMLStore();
				store.DeleteAllEntriesWithOutlookId(ssObj.PIMEntryId, ssObj.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
				XMLStore.WriteDataBaseFile(true);
				deletedEntries++;
			} 
			// There is no try block here. An exception inside the loop ends the method before this
			// point, so the calendar is not serialized, even though database rows for earlier
			// entries have already been deleted and written.
			iCalendarSerializer serializer = new iCalendarSerializer (this.iCal);
			serializer.Serialize(FilePath);
			serializer = null;
			return deletedEntries;
		}
		
		public int CreateNewIcalTodoEntries(List<SingleSyncObject> newTodoEntries)
		{ 
			int addedEntries = 0;
			try {  
				for (int i=0; i < newTodoEntries.Count; i++) {  
					SingleSyncObject ssObj = newTodoEntries[i];
					DDay.iCal.Components.Todo newTodo = iCal.Create<DDay.iCal.Components.Todo>();
					TasksEntry tasksEntry = (TasksEntry)ssObj.SyncObject; 
					newTodo.Description = tasksEntry.Description;
					newTodo.Summary = tasksEntry.Title ;  
					// DateTime.MinValue and any date in 1970 both mean no start date. For example,
					// a StartDate of 1970-01-01 leaves Start null.
					if (tasksEntry.StartDate != DateTime.MinValue) {
						if (tasksEntry.StartDate.Year == 1970) {
							newTodo.Start = null;
						} else {
							newTodo.Start = new iCalDateTime(tasksEntry.StartDate.ToLocalTime());
						}
					} else {
						newTodo.Start = null;
					}
					if (tasksEntry.DueDate != DateTime.MinValue) {
						if (tasksEntry.DueDate.Year == 1970) {
							newTodo.Due = null;
						} else {
							// Unlike Start, Due is passed on without a ToLocalTime conversion.
							newTodo.Due = new iCalDateTime(tasksEntry.DueDate);
						}
					} else {
						newTodo.Due = null;
					}
					
					newTodo.Created = new iCalDateTime(DateTime.Now);
					newTodo.Last_Modified = new iCalDateTime(DateTime.Now);
					if (tasksEntry.Completed == 1) { 
						newTodo.Status = TodoStatus.Completed; 
					} else {
						newTodo.Status = TodoStatus.NeedsAction; 
					}
					
					XMLStore store = new XMLStore();
					store.InsertSyncEntry(ConfigurationClass.WebweaverConfiguration.username , SyncObjectType.TaskEntry, ssObj.ServerLogin, tasksEntry.EntryId.ToString() ,    	tasksEntry.CreatedData.Date.ToString(), tasksEntry.ModifiedData.Date.ToString(), newTodo.UID, newTodo.Created.ToString(), newTodo.Last_Modified.ToString());
				
					// Here the new row is inserted before the rows for the old PIM id are purged.
					// The event method does these two steps in the reverse order.
					if (ssObj.DeletedOnPIMBefore) { 
						store.DeleteAllEntriesWithOutlookId(ssObj.PIMEntryId, ssObj.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
					} 
					XMLStore.WriteDataBaseFile(true);
					addedEntries++;
				}
				iCalendarSerializer serializer = new iCalendarSerializer (this.iCal);
				serializer.Serialize(FilePath);
				serializer = null;
			} catch (Exception) {	
				iCalendarSerializer serializer = new iCalendarSerializer (this.iCal);
				serializer.Serialize(FilePath);
				throw;
			}
			return addedEntries;
		}
		
		public int DeleteICalTodoEntries(List<SingleSyncObject> deleteTaskEntries)
		{
			int deletedEntries = 0;
			for (int i=0; i < deleteTaskEntries.Count; i++) {  
				SingleSyncObject ssObj = deleteTaskEntries[i];
				TasksEntry tasksEntry = (TasksEntry)ssObj.SyncObject;				
				DDay.iCal.Components.Todo delTodo = this.iCal.Todos[ssObj.PIMEntryId];
				this.iCal.RemoveChild(delTodo);
				XMLStore store = new XMLStore();
				store.DeleteAllEntriesWithOutlookId(ssObj.PIMEntryId, ssObj.ServerLogin, ConfigurationClass.WebweaverConfiguration.username);
				XMLStore.WriteDataBaseFile(true);
				deletedEntries++;
			} 
			iCalendarSerializer serializer = new iCalendarSerializer (this.iCal);
			serializer.Serialize(FilePath);
			serializer = null;
			return deletedEntries;
		}
		#endregion

	}
}
