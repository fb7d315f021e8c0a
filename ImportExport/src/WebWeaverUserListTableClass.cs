/*
 * Keeps a table as an ArrayList of row ArrayLists and appends empty rows.
 */
using System.Collections;

namespace ImportExport
{
	public class WebWeaverUserListTableClass
	{
		public ArrayList Rows = new ArrayList();

		public WebWeaverUserListTableClass(ArrayList Data)
		{
			Rows = Data;
		}

		public WebWeaverUserListTableClass()
		{
		}

		public int CreateNewRow()
		{
			ArrayList _Row = new ArrayList();
			Rows.Add(_Row);
			// Index of the appended row, so 0 when the table was empty.
			return Rows.Count - 1;
		}
	}
}
