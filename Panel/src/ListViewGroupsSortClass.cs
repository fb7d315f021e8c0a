/*
 * Sorts ListView groups in place by their Tag dates, oldest first, which is the reverse of the
 * group comparer's order.
 */
using System;
using System.Windows.Forms;
using System.Windows;

namespace Panel
{
	public class ListViewGroupsSortClass
	{
		public ListViewGroupsSortClass()
		{
		}
		
		public static ListViewGroup[] DoListViewGroupsSort(ListViewGroup[] GroupList)
		{
			for (int i = 1; i <= (GroupList.Length-1); i++)
			{
				int j;
				ListViewGroup key = GroupList[i];
				
				j = i;
				// Shifting stops at equal dates, so ties keep their order; for example, dates
				// 3,1,2 become 1,2,3.
				while ((j > 0) && (((((DateTime) GroupList[j-1].Tag).Subtract((DateTime) key.Tag).Ticks) > 0)))
				{
					GroupList[j] = GroupList[j-1];
					j--;
				}
				
				GroupList[j] = key;
			}
			
			return GroupList;
		}
		
		
	}
}
