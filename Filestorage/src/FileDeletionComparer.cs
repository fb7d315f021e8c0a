namespace Filestorage {
	using System.Collections.Generic;
	using MideTec;
	
	/// <summary>
	/// Orders the versions of a file from the oldest to the newest when old versions are removed.
	/// </summary>
	public class FileDeletionComparer : IComparer<FileEntry> {
		#region IComparer implementation
		public int Compare (FileEntry x, FileEntry y)
		{
			// Oldest first; at the same time the later id (a longer or, as long, greater one) comes last.
			int order = x.ModifiedUser.Date.CompareTo(y.ModifiedUser.Date);
			if(order == 0){
				order = x.Id.Length != y.Id.Length ? x.Id.Length.CompareTo(y.Id.Length) : string.CompareOrdinal(x.Id, y.Id);
			}
			return order;
		}
		#endregion

	}
}
