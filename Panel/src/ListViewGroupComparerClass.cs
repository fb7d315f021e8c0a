/*
 * Orders ListView groups by the DateTime held in each group's Tag, newest first, for any
 * IComparer-based sort.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Collections;

namespace Panel
{
	public class ListViewGroupComparerClass : IComparer
	{
		public ListViewGroupComparerClass()
		{
		}
		
		public int Compare(Object x, Object y)
		{
			ListViewGroup listviewgroup1 = (ListViewGroup) x;
			ListViewGroup listviewgroup2 = (ListViewGroup) y;
			
			DateTime listviewgroup1date = (DateTime) listviewgroup1.Tag;
			DateTime listviewgroup2date = (DateTime) listviewgroup2.Tag;
			
			TimeSpan TempTimeSpan = listviewgroup1date.Subtract(listviewgroup2date);
			
			// A later date returns -1 so it sorts ahead; a Tag that is not a boxed DateTime makes
			// the cast throw.
			if (listviewgroup1date.CompareTo(listviewgroup2date) > 0)
				return -1;
			else if (listviewgroup1date.CompareTo(listviewgroup2date) == 0)
				return 0;
			else
				return 1;
		}
	}
}
