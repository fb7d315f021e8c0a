using System;
using System.Windows.Forms;

namespace PimSync
{
	/// <summary>
	/// Asks, for one sync object without sync database entries, whether the database should be
	/// generated from the entries both sides already hold. ShowDialog returns OK when the user
	/// chose automatic generation. Only the object type of this sync is marked, as a fixed choice.
	/// </summary>
	public class SingleDatabaseGenerator : GenerateDatabaseForm
	{
		public SingleDatabaseGenerator(SyncObject syncObject, string pimName, int objectType)
		{
			this.AdressesSyncObjectsCheckBox.Checked = objectType == (int)SyncObjectType.AddressEntry;
			this.CalendarCheckBox.Checked = objectType == (int)SyncObjectType.CalendarEntry;
			this.NotesCheckBox.Checked = objectType == (int)SyncObjectType.NotesEntry;
			this.TasksCheckBox.Checked = objectType == (int)SyncObjectType.TaskEntry;
			foreach (CheckBox checkBox in new CheckBox[] { this.AdressesSyncObjectsCheckBox, this.CalendarCheckBox, this.NotesCheckBox, this.TasksCheckBox })
			{
				checkBox.AutoCheck = false;
			}
			// The title names the sync object, e.g. "... - Anna Admin (admin@example.org)  <-> /home/anna/cal.ics (Mozilla Thunderbird)".
			this.Text = this.Text + " - " + syncObject.ToString();
		}
	}
}
