/*
 * Orders FileEntryClass objects ascending by ModifiedUser.Date for non-generic sorts such as
 * ArrayList.Sort; equal dates compare as 0.
 */
using System.Collections;
using Filestorage;

namespace Filestorage
{
	public class FileDeletionComparerClass : IComparer
	{
		public FileDeletionComparerClass()
		{
		}

		public int Compare(object x, object y)
		{
			// Casts throw unless both arguments are FileEntryClass; null fails at the property
			// access.
			FileEntryClass FileInformation1 = (FileEntryClass)x;
			FileEntryClass FileInformation2 = (FileEntryClass)y;

			if (FileInformation1.ModifiedUser.Date > FileInformation2.ModifiedUser.Date)
				return 1;
			else if (FileInformation1.ModifiedUser.Date < FileInformation2.ModifiedUser.Date)
				return -1;
			else
				return 0;
		}
	}
}
