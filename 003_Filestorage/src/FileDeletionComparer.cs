namespace Filestorage {
	using System.Collections.Generic;
	using MideTec;
	
	/// <summary>
	/// Used to order files by the date part of ModifiedUser when files are removed.
	/// </summary>
	public class FileDeletionComparer : IComparer<FileEntry> {
		#region IComparer implementation
		public int Compare (FileEntry x, FileEntry y)
		{
			// Returns +1 unless x is strictly later, 0 otherwise; never negative.
			if(!(x.ModifiedUser.Date>y.ModifiedUser.Date)){
				return +1;
			}
			return 0;
		}
		#endregion

	}
}
