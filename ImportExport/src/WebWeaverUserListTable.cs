/*
 * Holds imported sheet rows as a public list of string lists. CreateNewRow appends an empty row
 * and returns its index for the caller to fill.
 */
using System.Collections.Generic;

namespace ImportExport
{
    public class WebWeaverUserListTable
    {
        public int CreateNewRow()
        {
            List<string> row = new List<string>();
            rows.Add(row);
            return rows.Count - 1;
        }

        public List<List<string>> rows = new List<List<string>>();

        public WebWeaverUserListTable(List<List<string>> data)
        {
            // The given list itself becomes rows, so changes made through either reference show in
            // both.
            this.rows = data;
        }

        public WebWeaverUserListTable()
        {
        }
    }
}
