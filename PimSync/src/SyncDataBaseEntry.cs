using System;

namespace PimSync
{
	/// <summary>
	/// One row of the sync database (XMLStore): which server entry belongs to which PIM entry,
	/// and the creation and modification times both had at the last sync.
	/// </summary>
	public class SyncDataBaseEntry
	{
		/// <summary>
		/// Login of the user whose sync wrote the row.
		/// </summary>
		public string CreatedUserLogin { get; set; }

		public SyncObjectType SyncItemType { get; set; }

		/// <summary>
		/// Login whose server data the entry belongs to (own login or a group).
		/// </summary>
		public string ServerLogin { get; set; }

		public string ServerEntryId { get; set; }

		public DateTime ServerCreationTime { get; set; }

		public DateTime ServerModificationTime { get; set; }

		public string PIMEntryId { get; set; }

		public DateTime PIMCreationTime { get; set; }

		public DateTime PIMModificationTime { get; set; }

		/// <summary>
		/// Set when the user chose not to sync this pair.
		/// </summary>
		public bool NoChange { get; set; }
	}
}
