/*
 * Orders ListView rows by the text of one subitem column, with the sort direction taken from
 * static members shared by every comparer instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace AdminClient
{
	public class ListViewItemComparer : System.Collections.IComparer
	{
		public static bool CurrentSortedWay { get; set; }
		public static bool LastSortedWay 
		{
			get 
			{
				return lastSortedWay;
			} 
			set 
			{
				lastSortedWay = value;
			}
		}
		public static int LastSortedColumn { get; set; }
		public int Col { get; set; }
		public static bool lastSortedWay = true;
		
		public ListViewItemComparer()
		{
			Col = 0;
			// Only the parameterless constructor resets the shared direction flag to true, and
			// that change affects all instances.
			LastSortedWay = true;
		}
		public ListViewItemComparer(int column)
		{
			Col = column;
		}
		
		/// <summary>
		/// Both arguments must be ListViewItem objects with more than Col subitems. For example, if
		/// Col is 2, LastSortedColumn is 2 and CurrentSortedWay is true, x and y are swapped, so
		/// "b" sorts before "a".
		/// </summary>
		public int Compare(object x, object y)
		{
			if(Col == LastSortedColumn) 
			{
				if((CurrentSortedWay == true))
				{
					return String.Compare(((ListViewItem)y).SubItems[Col].Text,((ListViewItem)x).SubItems[Col].Text);
				}
				else 
				{
					return String.Compare(((ListViewItem)x).SubItems[Col].Text,((ListViewItem)y).SubItems[Col].Text);
				}
			}
			else 
			{
				return String.Compare(((ListViewItem)x).SubItems[Col].Text,((ListViewItem)y).SubItems[Col].Text);
			}
		}
		
	}
}
