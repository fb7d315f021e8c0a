#region Using Directives
using System.Collections.Generic;

#endregion

namespace Panel
{
	/// <summary>
	/// Description of FileDeletionComparer.
	/// </summary>
	public class FileDeletionComparer:IComparer<FileEntry>
	{
		#region IComparer implementation

		public int Compare(FileEntry x, FileEntry y)
		{
			// Oldest first; at the same time the later id (a longer or, as long, greater one) comes last.
			int order = x.ModifiedUser.Date.CompareTo(y.ModifiedUser.Date);
			if (order == 0)
				order = x.Id.Length != y.Id.Length ? x.Id.Length.CompareTo(y.Id.Length) : string.CompareOrdinal(x.Id, y.Id);
			return order;
		}
		#endregion

	}
}
