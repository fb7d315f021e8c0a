/*
 * Orders the rows of a Windows Forms ListView by one column, treating the column's sub-item text
 * as plain text, as a date or as a file size depending on the column index. Compare reads the
 * static CurrentSortedWay and LastSortedColumn, which this class never sets, so the caller must
 * set them before a sort starts. They are shared by every instance. The reverse order applies only
 * when the comparer's column equals LastSortedColumn; any other column always sorts ascending.
 * Errors inside a comparison are swallowed and the pair is treated as equal.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using MideTec;

namespace Panel
{
	/// <summary>
	/// Class to compare the listviewitems.
	/// </summary>
	internal class ListViewItemComparer : IComparer
	{
		/// <summary>
		/// Gets or sets the way the listview has been sorted.
		/// </summary>
		/// <value>
		/// <c>true</c> if the highest items first, <c>false</c> otherwise.
		/// </value>
		public static bool CurrentSortedWay
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the last sorted way.
		/// </summary>
		/// <value>
		/// The value for the last sorted way.
		/// </value>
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

		/// <summary>
		/// Backing field for LastSortedWay, starting as true. It is public, so it can also be
		/// written directly, bypassing the property.
		/// </summary>
		public static bool lastSortedWay = true;

		/// <summary>
		/// Static like CurrentSortedWay, so one value is shared by all comparers. Compare checks it
		/// against Col to decide whether the reverse order may apply.
		/// </summary>
		public static int LastSortedColumn
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the column.
		/// </summary>
		public int Col
		{
			get;
			set;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="ListViewItemComparer"/> class.
		/// </summary>
		public ListViewItemComparer()
		{
			// Column 0 falls in the plain-text group in Compare.
			this.Col = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListViewItemComparer"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public ListViewItemComparer(int column)
		{
			this.Col = column;
		}

		/// <summary>
		/// Compares the specified x.
		/// </summary>
		/// <param name="x">The first column value.</param>
		/// <param name="y">The second column value.</param>
		/// <returns>1 if x is bigger than y, 0 if both are equal, -1 if x is smaller than y.</returns>
		public int Compare(object x, object y)
		{
			try
			{
				// Only when this column matches LastSortedColumn can CurrentSortedWay flip the
				// order. Otherwise the else branch always returns an ascending result.
				if(this.Col == LastSortedColumn)
				{
					// Columns 0, 2, 5 and 6 compare as text under the current culture's rules.
					// Columns 3 and 4 compare as dates, and column 1 as sizes. Any other index
					// yields 0, which leaves the pair unordered.
					if (this.Col == 0 || this.Col == 2 || this.Col == 5 || this.Col == 6)
					{
						// With CurrentSortedWay true, the comparison arguments are swapped, which
						// puts the highest items first.
						if (!CurrentSortedWay)
							return string.Compare(((ListViewItem)x).SubItems[Col].Text, ((ListViewItem)y).SubItems[Col].Text);
						else
							return string.Compare(((ListViewItem)y).SubItems[Col].Text, ((ListViewItem)x).SubItems[Col].Text);
					}
					else if (this.Col == 3 || this.Col == 4)
					{
						// Rebuilding the culture from its name with useUserOverride false uses
						// that culture's default date patterns and ignores user-customized
						// settings. A date that fails to parse throws and is caught below.
						DateTimeFormatInfo dateInfo = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
						if (!CurrentSortedWay)
							return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, dateInfo), Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, dateInfo));
						else
							return DateTime.Compare(Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, dateInfo), Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, dateInfo));
					}
					else if (this.Col == 1)
					{
						// A value stays 0 when its text contains none of the unit words, so such a
						// row sorts like an empty size.
						double values1 = 0;
						double values2 = 0;
						// The number is the text before the first space, scaled by its unit. For
						// example, "2" followed by the kilobyte word gives 2 * 1024 = 2048, and
						// with the megabyte word it gives 2 * 1024 * 1024 = 2097152. If there is
						// no space, IndexOf returns -1, Substring throws, and the catch returns 0.
						if (((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.KiloBytes.Text")))
							values1 = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024;
						if (((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.MegaBytes.Text")))
							values1 = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024 * 1024;
						// The byte case needs an exact match of everything after the first space,
						// not just a contained word. Because it is checked last, it overwrites any
						// earlier match.
						if (((ListViewItem)x).SubItems[Col].Text.Substring(((ListViewItem)x).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Panel.Bytes.Text"))
							values1 = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' ')));
						if (((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.KiloBytes.Text")))
							values2 = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024;
						if (((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.MegaBytes.Text")))
							values2 = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024 * 1024;
						if (((ListViewItem)y).SubItems[Col].Text.Substring(((ListViewItem)y).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Panel.Bytes.Text"))
							values2 = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' ')));
						if (!CurrentSortedWay)
							return values1.CompareTo(values2);
						else
							return values2.CompareTo(values1);
					}
					else
					{
						// Unknown column indexes compare as equal.
						return 0;
					}
				}
				else
				{
					// Ascending-only counterpart of the branch above, with the same column groups
					// and parsing.
					if (this.Col == 0 || this.Col == 2 || this.Col == 5 || this.Col == 6)
					{
						return string.Compare(((ListViewItem)x).SubItems[Col].Text, ((ListViewItem)y).SubItems[Col].Text);
					}
					else if (this.Col == 3 || this.Col == 4)
					{
						DateTimeFormatInfo dateInfo = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
						return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, dateInfo), Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, dateInfo));
					}
					else if (this.Col == 1)
					{
						double values1 = 0;
						double values2 = 0;
						if (((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.KiloBytes.Text")))
							values1 = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024;
						if (((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.MegaBytes.Text")))
							values1 = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024 * 1024;
						if (((ListViewItem)x).SubItems[Col].Text.Substring(((ListViewItem)x).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Panel.Bytes.Text"))
							values1 = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' ')));
						if (((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.KiloBytes.Text")))
							values2 = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024;
						if (((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Panel.MegaBytes.Text")))
							values2 = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024 * 1024;
						if (((ListViewItem)y).SubItems[Col].Text.Substring(((ListViewItem)y).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Panel.Bytes.Text"))
							values2 = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' ')));
						// Always ascending here, since the column differs from LastSortedColumn.
						return values1.CompareTo(values2);
					}
					else
					{
						return 0;
					}
				}
			}
			catch(Exception e)
			{
				// Any failure, such as a bad cast, a missing sub-item, or unparseable number or
				// date text, is only written to debug output.
				Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
				// Returning 0 treats a failing pair as equal, so the sort continues instead of
				// throwing.
				return 0;
			}
		}
	}
}
