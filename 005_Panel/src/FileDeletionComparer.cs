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
			// Returns 0 when x's date is later, otherwise 1; it never returns a negative value.
			return x.ModifiedUser.Date > y.ModifiedUser.Date ? 0 : 1;
		}
		#endregion

	}
}
