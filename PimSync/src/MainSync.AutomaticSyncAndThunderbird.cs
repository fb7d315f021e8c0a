/*
 * Part of the main sync form that moves sync selections between the four checked list boxes and
 * PluginClass.syncConfigurationList. It also runs an unattended sync pass through the normal
 * start-button handler. Thin wrappers turn each Thunderbird calendar and task operation into a
 * fresh IcalClass call that yields null or 0 on failure. The remaining members handle the option
 * checkboxes and write NoChange rows to the sync database for entries that are not to be synced.
 */
using System;
using System.Collections;
using System.Collections.Generic; 
using System.Windows.Forms; 
using System.Web;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.VisualBasic;
using Microsoft.Win32;

using PriveTix;
using MideTec;
using Plugin;

namespace PimSync
{
	/// <summary>
	/// Description of MainSync.
	/// </summary>
	public partial class MainSync : System.Windows.Forms.Form
	{ 
		#region Methods

		/// <summary>
		/// Rebuilds the shared list in the fixed order address books, calendars, notes, tasks,
		/// copying each box's checked state into the item's Selected flag. The list box items are
		/// the same SyncObject instances that go into the list.
		/// </summary>
		public void CheckForSelectedSyncConfigurations()
		{
			PluginClass.syncConfigurationList = new List<SyncObject>();
			for (int i=0; i < this.AddressBooksCheckedListBox.Items.Count; i++) {
				SyncObject so = (SyncObject)this.AddressBooksCheckedListBox.Items[i];
				so.Selected = this.AddressBooksCheckedListBox.GetItemChecked(i);
				PluginClass.syncConfigurationList.Add(so);
			}
			for (int i=0; i < this.CalendarsCheckedListBox.Items.Count; i++) {
				SyncObject so = (SyncObject)this.CalendarsCheckedListBox.Items[i];
				so.Selected = this.CalendarsCheckedListBox.GetItemChecked(i);
				PluginClass.syncConfigurationList.Add(so);
			}
			for (int i=0; i < this.NotesCheckedListBox.Items.Count; i++) {
				SyncObject so = (SyncObject)this.NotesCheckedListBox.Items[i];
				so.Selected = this.NotesCheckedListBox.GetItemChecked(i);
				PluginClass.syncConfigurationList.Add(so);
			}
			for (int i=0; i < this.TasksCheckedListBox.Items.Count; i++) {
				SyncObject so = (SyncObject)this.TasksCheckedListBox.Items[i];
				so.Selected = this.TasksCheckedListBox.GetItemChecked(i);
				PluginClass.syncConfigurationList.Add(so);
			}
		}
		
		/// <summary>
		/// Runs one unattended sync pass. Returns false when the database path cannot be set or
		/// when anything throws. In the throwing case AutomaticSyncModusActive,
		/// pimSyncPluginState and NumberOfAutomaticSyncs are reset as well.
		/// </summary>
		public bool StartAutomaticSync()
		{
			try {
				// The database path is claimed only when it is not already held. A false result
				// from SetPathToDataBaseFile means the database is in use elsewhere, and the pass
				// stops before any state is changed.
				if (!PluginClass.dbLocked) {
					PluginClass.dbLocked = XMLStore.SetPathToDataBaseFile();
					if (!PluginClass.dbLocked) { 
						MessageBox.Show(  WebweaverResources.GetString("PimSync.MainSyncForm.DatabaseIsUsedByAnotherProgram.Text"), WebweaverResources.GetString("PimSync.MainSyncForm.DatabaseIsUsedByAnotherProgram.Title"), 
									     	MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}	
				this.AutomaticSyncModusActive = true; 
				PluginClass.pimSyncPluginState = true;
				// SetForm rebuilds the boxes from the saved selections and raises
				// NumberOfAutomaticSyncs, which is reset to 0 once the pass ends.
				this.SetForm();
				this.ControlSyncChangesCheckBox.Checked = true;
				// Refresh and the short sleep let the form repaint before the sync runs on this
				// same thread, since the start handler is called directly with a null sender.
				this.Refresh();
				System.Threading.Thread.Sleep(100);
				this.StartSyncButtonClick(null, new System.EventArgs());
				if (PluginClass.showSummaryAfterAutomaticSync) { 
					SyncSummary syncSummary = new SyncSummary();
							
					syncSummary.SetForm(this.StatusTextBox.Text );
					syncSummary.ShowDialog();
				}
				this.AutomaticSyncModusActive = false;
				this.NumberOfAutomaticSyncs = 0;
				PluginClass.pimSyncPluginState = false;
				return true; 
			} catch (Exception)	{
				this.AutomaticSyncModusActive = false;
				this.NumberOfAutomaticSyncs = 0;
				PluginClass.pimSyncPluginState = false;
				return false;
			}
		} 
		
		/// <summary>
		/// Fills each box by the item's ObjectType string ("address", "calendar", "notes",
		/// "tasks"). An item is shown checked only when saveSelectedSyncsAtClosing is set and it
		/// was Selected, and only those checked items count toward NumberOfAutomaticSyncs. That
		/// counter is not reset here.
		/// </summary>
		public void SetForm()
		{
			this.AddressBooksCheckedListBox.Items.Clear();
			this.CalendarsCheckedListBox.Items.Clear();
			this.NotesCheckedListBox.Items.Clear();
			this.TasksCheckedListBox.Items.Clear();
					
			foreach (SyncObject so in PluginClass.syncConfigurationList) {
				if (so.ObjectType == "address") {
					if (PluginClass.saveSelectedSyncsAtClosing) { 
						if (so.Selected) { 
							this.AddressBooksCheckedListBox.Items.Add(so, true);
							this.NumberOfAutomaticSyncs++;
						} else {
							this.AddressBooksCheckedListBox.Items.Add(so);
						}
					} else {
						this.AddressBooksCheckedListBox.Items.Add(so);
					}
				} else if (so.ObjectType == "calendar") {
					if (PluginClass.saveSelectedSyncsAtClosing) { 
						if (so.Selected) { 
							this.CalendarsCheckedListBox.Items.Add(so, true);
							this.NumberOfAutomaticSyncs++;
						} else {
							this.CalendarsCheckedListBox.Items.Add(so);
						}
					} else {
						this.CalendarsCheckedListBox.Items.Add(so);
					}
				} else if (so.ObjectType == "notes") {
					if (PluginClass.saveSelectedSyncsAtClosing) { 
						if (so.Selected) { 
							this.NotesCheckedListBox.Items.Add(so, true);
							this.NumberOfAutomaticSyncs++;
						} else {
							this.NotesCheckedListBox.Items.Add(so);
						}
					} else {
						this.NotesCheckedListBox.Items.Add(so);
					}
				} else if (so.ObjectType == "tasks") {
					if (PluginClass.saveSelectedSyncsAtClosing) { 
						if (so.Selected) { 
							this.TasksCheckedListBox.Items.Add(so, true);
							this.NumberOfAutomaticSyncs++;
						} else {
							this.TasksCheckedListBox.Items.Add(so);
						}
					} else {
						this.TasksCheckedListBox.Items.Add(so);
					}
				}
			}
			this.GotIntialized = true;	
		}
		
		/// <summary>
		/// A file that cannot be loaded gives an empty Hashtable, not null, because the IcalClass
		/// constructor swallows load errors and leaves iCal null. Null comes back only when the
		/// getter itself throws.
		/// </summary>
		public Hashtable GetCalendarEntriesFromThunderbirdHashtable(string iCalPath)
		{ 
			try {
				IcalClass icalClass = new IcalClass(iCalPath);
				return icalClass.GetAllIcalEventEntriesHashtable();
			} catch (Exception) {	
			}
			return null;
		}

		
		/// <summary>
		/// On an exception this returns 0, so the caller does not count any entry as processed.
		/// The same holds for the other Add and Delete wrappers below.
		/// </summary>
		private int AddThunderbirdCalendarEntries(List<SingleSyncObject> syncObjects, string iCalPath)
		{
			try {
				IcalClass icalClass = new IcalClass(iCalPath);
				return icalClass.CreateNewIcalEventEntries(syncObjects);
			} catch (Exception) {	
			}
			return 0;
		}
		
		private int DeleteThunderbirdCalendarEntries(List<SingleSyncObject> syncObjects, string iCalPath)
		{
			try {
				IcalClass icalClass = new IcalClass(iCalPath);
				return icalClass.DeleteICalEventEntries(syncObjects);
			} catch (Exception) {	
			}
			return 0;
		}

		/// <summary>
		/// Same pattern as the calendar getter: an unreadable file gives an empty Hashtable, and
		/// null means the getter threw.
		/// </summary>
		public Hashtable GetTaskEntriesFromThunderbirdHashtable(string iCalPath)
		{ 
			try {
				IcalClass icalClass = new IcalClass(iCalPath);
				return icalClass.GetAllIcalTodosHashtable();
			} catch (Exception) {	
			}
			return null;
		}

		
		private int AddThunderbirdTaskEntries(List<SingleSyncObject> syncObjects, string iCalPath)
		{
			try {
				IcalClass icalClass = new IcalClass(iCalPath);
				return icalClass.CreateNewIcalTodoEntries(syncObjects);
			} catch (Exception) {	 
			}
			return 0;
		}
		
		private int DeleteThunderbirdTaskEntries(List<SingleSyncObject> syncObjects, string iCalPath)
		{
			try {
				IcalClass icalClass = new IcalClass(iCalPath);
				return icalClass.DeleteICalTodoEntries(syncObjects);
			} catch (Exception) {	
			}
			return 0;
		}

		#endregion
		
		#region EventHandler 

		private void ControlSyncChangesCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Show-only-changes can be used only while control-sync-changes is on. The new state
			// is saved to settings on every toggle.
			this.ShowOnlyChangesCheckBox.Enabled = this.ControlSyncChangesCheckBox.Checked;
			PluginClass.controlSyncChangesCheckBoxState = this.ControlSyncChangesCheckBox.Checked;
			PluginClass.SaveSettings();
		}
		
		private void ShowOnlyChangesCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			this.ShowOnlyChangedEntries = this.ShowOnlyChangesCheckBox.Checked;
		}

		#endregion
		
		#region Multiple Client Changes

		/// <summary>
		/// For each entry, looks in the rows of that server login for a matching server id first
		/// and a matching PIM id second. A row found by server id replaces all rows with that
		/// server id. A row found by PIM id replaces all rows with that PIM id. With no match, a
		/// new row with MinValue times is created. Every path stores the row with NoChange set and
		/// writes the database, so the count equals the number of entries unless something throws.
		/// </summary>
		private int AddNoSyncDatabaseEntries(List<SingleSyncObject> noSyncEntries)
		{
			int addCount = 0;
			for (int i=0; i < noSyncEntries.Count; i++) {  
				SingleSyncObject noSyncEntry = noSyncEntries[i];
			
				XMLStore store = new XMLStore();
				List<SyncDataBaseEntry> syncEntries = store.GetAllEntriesForServerLogin(noSyncEntry.ServerLogin);
				SyncDataBaseEntry syncEntry = null;
				foreach (SyncDataBaseEntry  entry in syncEntries) {
					// An exception while comparing one row is ignored, so the search moves on to
					// the next row.
					try {
						if (entry.ServerEntryId == noSyncEntry.ServerEntryId) { 
							syncEntry = entry;
							break;
						} 	 
					} catch (Exception) {
					}
				}
				
				if (syncEntry == null) {
					foreach (SyncDataBaseEntry  entry in syncEntries) {
						if (entry.PIMEntryId == noSyncEntry.PIMEntryId) { 
							syncEntry = entry;
							break;
						} 	 
					}
					
				
					if (syncEntry == null) 	{
						syncEntry = new SyncDataBaseEntry();
						syncEntry.NoChange = true;
						syncEntry.PIMEntryId = noSyncEntry.PIMEntryId; 
						syncEntry.ServerEntryId = noSyncEntry.ServerEntryId; 
						syncEntry.CreatedUserLogin = ConfigurationClass.WebweaverConfiguration.username; 
						syncEntry.PIMCreationTime = DateTime.MinValue; 
						syncEntry.PIMModificationTime = DateTime.MinValue; 
						syncEntry.ServerLogin = noSyncEntry.ServerLogin;	
						syncEntry.ServerCreationTime = DateTime.MinValue;	
						syncEntry.ServerModificationTime = DateTime.MinValue; 
						// Only the four listed object types are copied into SyncItemType.
						if (noSyncEntry.ObjectType == SyncObjectType.AddressEntry) { 
							syncEntry.SyncItemType = SyncObjectType.AddressEntry; 
						} else if (noSyncEntry.ObjectType == SyncObjectType.CalendarEntry) { 
							syncEntry.SyncItemType = SyncObjectType.CalendarEntry; 
						} else if (noSyncEntry.ObjectType == SyncObjectType.NotesEntry) { 
							syncEntry.SyncItemType = SyncObjectType.NotesEntry; 
						} else if (noSyncEntry.ObjectType == SyncObjectType.TaskEntry) { 
							syncEntry.SyncItemType = SyncObjectType.TaskEntry; 
						} 
					
						List<SyncDataBaseEntry> syncEntriesToInsert = new List<SyncDataBaseEntry>(); 
						syncEntriesToInsert.Add(syncEntry);
						store.InsertSyncEntries(syncEntriesToInsert); 
						XMLStore.WriteDataBaseFile(true);
						addCount++;
					} else {
						store.DeleteAllEntriesWithOutlookId(noSyncEntry.PIMEntryId, noSyncEntry.ServerLogin, ConfigurationClass.WebweaverConfiguration.username); 
						syncEntry.NoChange = true;
						List<SyncDataBaseEntry> syncEntriesToInsert = new List<SyncDataBaseEntry>(); 
						syncEntriesToInsert.Add(syncEntry);
						store.InsertSyncEntries(syncEntriesToInsert);	
						XMLStore.WriteDataBaseFile(true);
						addCount++;
					}
				} else { 
					store.DeleteAllEntriesWithServerId(noSyncEntry.ServerEntryId, noSyncEntry.ServerLogin, ConfigurationClass.WebweaverConfiguration.username); 
					syncEntry.NoChange = true;
					List<SyncDataBaseEntry> syncEntriesToInsert = new List<SyncDataBaseEntry>(); 
					syncEntriesToInsert.Add(syncEntry);
					store.InsertSyncEntries(syncEntriesToInsert);	
					XMLStore.WriteDataBaseFile(true);
					addCount++;
				} 
			} 
			return addCount;
		}
		#endregion  
	}
}
