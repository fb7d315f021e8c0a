/*
 * Orders ListView items by the text of subitem col using culture-sensitive String.Compare; the
 * static fields are shared by every instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace AdminClient
{
	class ListViewItemComparerClass : IComparer
	{
		public int col;
		public static int LastSortedColumn = 0;
		public static int LastSortedWay = 1;
		public static int CurrentSortedWay = 0;
        // 0 = ASC
        // 1 = DESC 
		public ListViewItemComparerClass()
		{
			col = 0;
		}
		public ListViewItemComparerClass(int column)
		{
			col = column;
		}
		public int Compare(Object x, Object y )
		{
			// Only when col matches LastSortedColumn can CurrentSortedWay 1 swap x and y for
			// descending order; any other column sorts ascending.
			if(this.col.Equals(LastSortedColumn))
			{
				// Do same column
                if (CurrentSortedWay.Equals(1))
                {
                    return String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
                }
                else
                {
                    return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                }
			}
			else
			{
				return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
			}
		}
	}
}
