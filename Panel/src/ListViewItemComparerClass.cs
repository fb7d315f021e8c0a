/*
 * Compares two ListView rows by the text of one column, choosing text, date or size order by
 * column index. The static fields are shared by every instance. When the compared column matches
 * LastSortedColumn, CurrentSortedWay set to 1 reverses the order, and any other column sorts
 * ascending. The comparer only reads these statics, so they must be set before a sort starts. Any
 * parsing failure makes the two rows compare equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Security.Permissions;
using Webweaver;
using Plugin;

namespace Panel
{
	internal class ListViewItemComparerClass : IComparer
	{
		/// <summary>
		/// Index of the sub-item compared: columns 0, 2, 5 and 6 compare as text, 3 and 4 as dates,
		/// and 1 as sizes, while any other index makes every pair equal.
		/// </summary>
		public int col;
		
		/// <summary>
		/// Only when col matches this value does CurrentSortedWay decide the direction.
		/// </summary>
		public static int LastSortedColumn = 0;
		public static int LastSortedWay = 1;
		/// <summary>
		/// A value of 1 gives descending order by comparing y before x; any other value keeps
		/// ascending order.
		/// </summary>
		public static int CurrentSortedWay = 0;
		
		public ListViewItemComparerClass()
		{
			col = 0;
		}
		
		public ListViewItemComparerClass(int column)
		{
			col = column;
		}
		
		public int Compare(Object x, Object y)
		{
			// Supplies the localized unit labels that the size column's text is matched against.
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(MainForm));
			
			try
			{
				if (col.Equals(ListViewItemComparerClass.LastSortedColumn))
				{
					if ((col.Equals(0)) || (col.Equals(2)) || (col.Equals(5)) || (col.Equals(6)))
					{
						if (CurrentSortedWay.Equals(1))
							return String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
						else
							return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
					}
					else
					{
						if ((col.Equals(3)) || (col.Equals(4)))
						{
							// Dates are parsed with the current culture's format, so text in
							// another form throws and the pair compares equal.
							System.Globalization.DateTimeFormatInfo format = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat; 
							
							if (CurrentSortedWay.Equals(1))
								return DateTime.Compare(Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text, format), Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text, format));
							else
								return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text, format), Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text, format));
						}
						else
						{
							if (col.Equals(1))
							{
								double FirstSize = 0;
								double SecondSize = 0;
								
								// Size text is read as a number, a space, then a unit label. The
								// kilobyte label multiplies the number by 1024 and the megabyte
								// label by 1024 twice, so 1.5 with the megabyte label gives
								// 1572864.
								if (((ListViewItem)x).SubItems[col].Text.Contains(resources.GetString("Panel.KiloBytes.Text")))
									FirstSize = Convert.ToDouble(((ListViewItem)x).SubItems[col].Text.Substring(0, ((ListViewItem)x).SubItems[col].Text.IndexOf(' '))) * 1024;
								
								if (((ListViewItem)x).SubItems[col].Text.Contains(resources.GetString("Panel.MegaBytes.Text")))
									FirstSize = (Convert.ToDouble(((ListViewItem)x).SubItems[col].Text.Substring(0, ((ListViewItem)x).SubItems[col].Text.IndexOf(' '))) * 1024) * 1024;
								
								// The bytes label must equal the whole text after the first space.
								// Each later check overwrites an earlier one, and text matching no
								// label leaves the size at 0.
								if (((ListViewItem)x).SubItems[col].Text.Substring(((ListViewItem)x).SubItems[col].Text.IndexOf(" ") + 1).Equals(resources.GetString("Panel.Bytes.Text")))
									FirstSize = Convert.ToDouble(((ListViewItem)x).SubItems[col].Text.Substring(0, ((ListViewItem)x).SubItems[col].Text.IndexOf(' ')));
								
								
								if (((ListViewItem)y).SubItems[col].Text.Contains(resources.GetString("Panel.KiloBytes.Text")))
									SecondSize = Convert.ToDouble(((ListViewItem)y).SubItems[col].Text.Substring(0, ((ListViewItem)y).SubItems[col].Text.IndexOf(' '))) * 1024;
								
								if (((ListViewItem)y).SubItems[col].Text.Contains(resources.GetString("Panel.MegaBytes.Text")))
									SecondSize = (Convert.ToDouble(((ListViewItem)y).SubItems[col].Text.Substring(0, ((ListViewItem)y).SubItems[col].Text.IndexOf(' '))) * 1024) * 1024;
								
								if (((ListViewItem)y).SubItems[col].Text.Substring(((ListViewItem)y).SubItems[col].Text.IndexOf(" ") + 1).Equals(resources.GetString("Panel.Bytes.Text")))
									SecondSize = Convert.ToDouble(((ListViewItem)y).SubItems[col].Text.Substring(0, ((ListViewItem)y).SubItems[col].Text.IndexOf(' ')));
								
								
								// Sizes compare numerically, so 900 bytes sorts before 2 kilobytes
								// (2048), although as text "2" would come first.
								if (CurrentSortedWay.Equals(1))
									return SecondSize.CompareTo(FirstSize);
								else
									return FirstSize.CompareTo(SecondSize);
							}
							else
								return 0;
						}
					}
				}
				else
				{
					// A column other than the last sorted one compares ascending whatever
					// CurrentSortedWay holds.
					if ((col.Equals(0)) || (col.Equals(2)) || (col.Equals(5)) || (col.Equals(6)))
						return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
					else
					{
						if ((col.Equals(3)) || (col.Equals(4)))
						{
							System.Globalization.DateTimeFormatInfo format = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat; 
							
							return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text, format), Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text, format));
						}
						else
						{
							if (col.Equals(1))
							{
								double FirstSize = 0;
								double SecondSize = 0;
								
								if (((ListViewItem)x).SubItems[col].Text.Contains(resources.GetString("Panel.KiloBytes.Text")))
									FirstSize = Convert.ToDouble(((ListViewItem)x).SubItems[col].Text.Substring(0, ((ListViewItem)x).SubItems[col].Text.IndexOf(' '))) * 1024;
								
								if (((ListViewItem)x).SubItems[col].Text.Contains(resources.GetString("Panel.MegaBytes.Text")))
									FirstSize = (Convert.ToDouble(((ListViewItem)x).SubItems[col].Text.Substring(0, ((ListViewItem)x).SubItems[col].Text.IndexOf(' '))) * 1024) * 1024;
								
								if (((ListViewItem)x).SubItems[col].Text.Substring(((ListViewItem)x).SubItems[col].Text.IndexOf(" ") + 1).Equals(resources.GetString("Panel.Bytes.Text")))
									FirstSize = Convert.ToDouble(((ListViewItem)x).SubItems[col].Text.Substring(0, ((ListViewItem)x).SubItems[col].Text.IndexOf(' ')));
								
								if (((ListViewItem)y).SubItems[col].Text.Contains(resources.GetString("Panel.KiloBytes.Text")))
									SecondSize = Convert.ToDouble(((ListViewItem)y).SubItems[col].Text.Substring(0, ((ListViewItem)y).SubItems[col].Text.IndexOf(' '))) * 1024;
								
								if (((ListViewItem)y).SubItems[col].Text.Contains(resources.GetString("Panel.MegaBytes.Text")))
									SecondSize = (Convert.ToDouble(((ListViewItem)y).SubItems[col].Text.Substring(0, ((ListViewItem)y).SubItems[col].Text.IndexOf(' '))) * 1024) * 1024;
								
								if (((ListViewItem)y).SubItems[col].Text.Substring(((ListViewItem)y).SubItems[col].Text.IndexOf(" ") + 1).Equals(resources.GetString("Panel.Bytes.Text")))
									SecondSize = Convert.ToDouble(((ListViewItem)y).SubItems[col].Text.Substring(0, ((ListViewItem)y).SubItems[col].Text.IndexOf(' ')));
								
								
								// Same size parsing as the branch above, always ascending.
								return FirstSize.CompareTo(SecondSize);
							}
							else
								return 0;
						}
					}
				}
			}
			catch(Exception)
			{
				// Text without a space gives Substring a negative length, and that or an
				// unparsable number makes the pair equal instead of aborting the sort.
				return 0;
			}
		}

	}
}
