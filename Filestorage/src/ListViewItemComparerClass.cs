/*
 * Orders ListView rows for sorting by comparing the text of one sub-item column in one of three
 * ways: plain string order for columns 0, 2, 5 and 6, culture-based date parsing for columns 3 and
 * 4, and byte-size parsing for column 1. The sort direction comes from static fields shared by
 * every instance. When the comparer's column equals LastSortedColumn, a CurrentSortedWay of 1
 * swaps the operands to give descending order. Any other column sorts ascending. Callers must set
 * these statics before the list sorts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Filestorage;
using Webweaver;

namespace Filestorage
{
	class ListViewItemComparerClass : System.Collections.IComparer
	{
		/// <summary>
		/// Compare honours CurrentSortedWay only when col matches this column.
		/// </summary>
		public static int LastSortedColumn = 0;
		public static int LastSortedWay = 1;
		/// <summary>
		/// A value of 1 reverses string, date and size order for LastSortedColumn, and any other
		/// value keeps ascending order.
		/// </summary>
		public static int CurrentSortedWay = 0;
		/// <summary>
		/// Index into SubItems of the column whose text is compared.
		/// </summary>
		public int col;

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
			// Built on every comparison and used only to fetch the unit strings that column 1
			// matches against.
			WebweaverResourcesClass ResourcesClass = new WebweaverResourcesClass(typeof(MainForm));
			try
			{
				if (col == LastSortedColumn)
				{
					if (col == 0 || col == 2 || col == 5 || col == 6)
					{
						if (CurrentSortedWay == 1)
						{
							// Passing y before x reverses the ordinal result, giving descending
							// order.
							return String.Compare((((ListViewItem)y).SubItems[col].Text), (((ListViewItem)x).SubItems[col].Text));
						}
                        return String.Compare((((ListViewItem)x).SubItems[col].Text), (((ListViewItem)y).SubItems[col].Text));
					}
					else if (col == 3 || col == 4)
					{
						// Building the culture with useUserOverride false parses dates with the
						// culture's default patterns instead of the user's customised settings.
						System.Globalization.DateTimeFormatInfo myDTFI = new System.Globalization.CultureInfo(
							System.Globalization.CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
						if (CurrentSortedWay == 1)
						{
							return (DateTime.Compare((System.Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text, myDTFI)), (System.Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text, myDTFI))));
						}
                        return (DateTime.Compare((System.Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text, myDTFI)), (System.Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text, myDTFI))));
					}
					else if (col == 1)
					{
						double FirstSize = 0;
						double SecondSize = 0;
						// The number is the text before the first space, scaled by the unit. For
						// example, "3" followed by the kilobyte text gives 3 × 1024 = 3072, and
						// "2" with the megabyte text gives 2097152. A text matching no unit stays
						// 0, so it sorts with the smallest values.
						if ((((ListViewItem)x).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.KiloBytes.Text")))
						{
							FirstSize = (System.Convert.ToDouble((((ListViewItem)x).SubItems[col].Text).Substring(0, (((ListViewItem)x).SubItems[col].Text).IndexOf(' '))) * 1024);
						}
						if ((((ListViewItem)x).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.MegaBytes.Text")))
						{
							FirstSize = (System.Convert.ToDouble((((ListViewItem)x).SubItems[col].Text).Substring(0, (((ListViewItem)x).SubItems[col].Text).IndexOf(' '))) * 1024 * 1024);
						}
						// Unlike the Contains tests above, this requires everything after the
						// first space to equal the bytes text exactly. It runs last, so on a match
						// it overwrites any earlier value.
						if ((((ListViewItem)x).SubItems[col].Text).Substring((((ListViewItem)x).SubItems[col].Text).IndexOf(" ") + 1).Equals(ResourcesClass.GetString("Filestorage.Bytes.Text")))
						{
							FirstSize = (System.Convert.ToDouble((((ListViewItem)x).SubItems[col].Text).Substring(0, (((ListViewItem)x).SubItems[col].Text).IndexOf(' '))));
						}
						if ((((ListViewItem)y).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.KiloBytes.Text")))
						{
							SecondSize = (System.Convert.ToDouble((((ListViewItem)y).SubItems[col].Text).Substring(0, (((ListViewItem)y).SubItems[col].Text).IndexOf(' '))) * 1024);
						}
						if ((((ListViewItem)y).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.MegaBytes.Text")))
						{
							SecondSize = (System.Convert.ToDouble((((ListViewItem)y).SubItems[col].Text).Substring(0, (((ListViewItem)y).SubItems[col].Text).IndexOf(' '))) * 1024 * 1024);
						}
						if ((((ListViewItem)y).SubItems[col].Text).Substring((((ListViewItem)y).SubItems[col].Text).IndexOf(" ") + 1).Equals(ResourcesClass.GetString("Filestorage.Bytes.Text")))
						{
							SecondSize = (System.Convert.ToDouble((((ListViewItem)y).SubItems[col].Text).Substring(0, (((ListViewItem)y).SubItems[col].Text).IndexOf(' '))));
						}
						// Comparing SecondSize to FirstSize makes larger sizes come first.
						if (CurrentSortedWay == 1)
						{
							return SecondSize.CompareTo(FirstSize);
						}
                        return FirstSize.CompareTo(SecondSize);
					}
					else
					{
						// Columns outside 0 to 6 leave every pair equal.
						return 0;
					}
				}
				else
				{
					// A column other than LastSortedColumn always sorts ascending, whatever
					// CurrentSortedWay holds.
					if (col == 0 || col == 2 || col == 5 || col == 6)
					{
						return String.Compare((((ListViewItem)x).SubItems[col].Text), (((ListViewItem)y).SubItems[col].Text));
					}
					else if (col == 3 || col == 4)
					{
						System.Globalization.DateTimeFormatInfo myDTFI = new System.Globalization.CultureInfo(
							System.Globalization.CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
						return (DateTime.Compare((System.Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text, myDTFI)), (System.Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text, myDTFI))));
					}
					else if (col == 1)
					{
						double FirstSize = 0;
						double SecondSize = 0;
						if ((((ListViewItem)x).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.KiloBytes.Text")))
						{
							FirstSize = (System.Convert.ToDouble((((ListViewItem)x).SubItems[col].Text).Substring(0, (((ListViewItem)x).SubItems[col].Text).IndexOf(' '))) * 1024);
						}
						if ((((ListViewItem)x).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.MegaBytes.Text")))
						{
							FirstSize = (System.Convert.ToDouble((((ListViewItem)x).SubItems[col].Text).Substring(0, (((ListViewItem)x).SubItems[col].Text).IndexOf(' '))) * 1024 * 1024);
						}
						if ((((ListViewItem)x).SubItems[col].Text).Substring((((ListViewItem)x).SubItems[col].Text).IndexOf(" ") + 1).Equals(ResourcesClass.GetString("Filestorage.Bytes.Text")))
						{
							FirstSize = (System.Convert.ToDouble((((ListViewItem)x).SubItems[col].Text).Substring(0, (((ListViewItem)x).SubItems[col].Text).IndexOf(' '))));
						}
						if ((((ListViewItem)y).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.KiloBytes.Text")))
						{
							SecondSize = (System.Convert.ToDouble((((ListViewItem)y).SubItems[col].Text).Substring(0, (((ListViewItem)y).SubItems[col].Text).IndexOf(' '))) * 1024);
						}
						if ((((ListViewItem)y).SubItems[col].Text).Contains(ResourcesClass.GetString("Filestorage.MegaBytes.Text")))
						{
							SecondSize = (System.Convert.ToDouble((((ListViewItem)y).SubItems[col].Text).Substring(0, (((ListViewItem)y).SubItems[col].Text).IndexOf(' '))) * 1024 * 1024);
						}
						if ((((ListViewItem)y).SubItems[col].Text).Substring((((ListViewItem)y).SubItems[col].Text).IndexOf(" ") + 1).Equals(ResourcesClass.GetString("Filestorage.Bytes.Text")))
						{
							SecondSize = (System.Convert.ToDouble((((ListViewItem)y).SubItems[col].Text).Substring(0, (((ListViewItem)y).SubItems[col].Text).IndexOf(' '))));
						}
						// Sizes are doubles, so rows with equal byte counts in different units,
						// such as 1024 bytes and 1 kilobyte, compare as equal.
						return FirstSize.CompareTo(SecondSize);
					}
					return 0;
				}
			}
			catch (Exception)
			{
				// A failed cast, a missing sub-item or unparsable number or date text makes the
				// pair compare as equal instead of stopping the sort.
				return 0;
			}
		}
	}
}
