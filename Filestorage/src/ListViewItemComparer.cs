/*
 * Sorts the rows of a Windows Forms ListView by the text of one subitem column: columns 0, 2, 5
 * and 6 compare as strings, 3 and 4 as dates, and 1 as file sizes. The sort direction lives in
 * static properties shared by every instance. When the comparer's column equals LastSortedColumn,
 * CurrentSortedWay set to true gives descending order; in every other case the order is ascending.
 * Compare reads these statics on each call, so they must hold their new values before the list
 * sorts. Any comparison that throws counts as equal.
 */
namespace Filestorage {
	using System.Collections;
	using MideTec;
	using System.Windows.Forms;
	using System.Globalization;
	using System;
	class ListViewItemComparer : IComparer {
		
		/// <summary>
		/// Static like the properties below, so one value is shared by all comparer instances.
		/// </summary>
		private static bool lastSortedWay = true;
		public static bool CurrentSortedWay{
			get;
			set;
		}
		public static bool LastSortedWay{
			get {
				return ListViewItemComparer.lastSortedWay;
			}
			set {
				ListViewItemComparer.lastSortedWay = value;
			}
		}
		public static int LastSortedColumn{
			get;
			set;
		}
		/// <summary>
		/// Index into ListViewItem.SubItems; it also selects how the text is interpreted.
		/// </summary>
		public int Col { get; set; }
		public ListViewItemComparer() {
		
		}
		public ListViewItemComparer(int column)
		{
			Col = column;
		}		
		/// <summary>
		/// Both arguments are cast to ListViewItem. A failed cast, a missing subitem or unparsable
		/// text all end in the catch and return 0.
		/// </summary>
		public int Compare(object x, object y)
		{
			try{
				// Only a repeated click on the same column honours CurrentSortedWay; a different
				// column always sorts ascending.
				if(Col == ListViewItemComparer.LastSortedColumn){
					
					if(Col == 0 || Col == 2 || Col == 5 || Col == 6) {
						if(ListViewItemComparer.CurrentSortedWay){
							// Swapping x and y reverses the result, which gives descending order.
							return String.Compare(((ListViewItem)y).SubItems[Col].Text, ((ListViewItem)x).SubItems[Col].Text);
						}
						else{
							return String.Compare(((ListViewItem)x).SubItems[Col].Text, ((ListViewItem)y).SubItems[Col].Text);
						}
						
					}
					else{
						
						if(Col == 3 || Col == 4)
						{
							// useUserOverride false takes the culture's default date patterns and
							// ignores user customisations, so parsing depends only on the culture
							// name.
							DateTimeFormatInfo format = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
							
							if(ListViewItemComparer.CurrentSortedWay){
								return DateTime.Compare(Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, format), Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, format));
							}
							else{
								return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, format), Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, format));
							}
							
						}
						else{
							if(Col == 1)
							{
								// Sizes are text of the form number, space, unit label. The number
								// before the first space is scaled to bytes: a value of 2 with the
								// kilobytes label gives 2 × 1024 = 2048. With no matching label
								// the value stays 0. Text without a space makes Substring(0, -1)
								// throw, so the compare falls to the catch.
								double x_ = 0, y_ = 0;
								if(((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.KiloBytes.Text"))){
									x_ = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024.0;
								}
								if(((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.MegaBytes.Text"))){
									x_ = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024.0 * 1024.0;
								}
								// Here the text after the first space must equal the bytes label
								// exactly, whereas the two checks above only require the label to
								// be contained. A later match overwrites an earlier one.
								if(((ListViewItem)x).SubItems[Col].Text.Substring(((ListViewItem)x).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Filestorage.Bytes.Text")){
									x_ = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' ')));
								}
								if(((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.KiloBytes.Text"))){
									y_ = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024.0;
								}
								if(((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.MegaBytes.Text"))){
									y_ = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024.0 * 1024.0;
								}
								if(((ListViewItem)y).SubItems[Col].Text.Substring(((ListViewItem)y).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Filestorage.Bytes.Text")){
									y_ = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' ')));
								}
								// The same direction rule as for text and dates, applied to the
								// byte counts.
								if(ListViewItemComparer.CurrentSortedWay){
									return y_.CompareTo(x_);
								}
								else{
									return x_.CompareTo(y_);
								}
							}
						}
					}
				}
				else{
					// String.Compare here is culture-sensitive, not ordinal.
					if(Col == 0 || Col == 2 || Col == 5 || Col == 6) {
						return String.Compare(((ListViewItem)x).SubItems[Col].Text, ((ListViewItem)y).SubItems[Col].Text);
					}
					else{
						if(Col == 3 || Col == 4)
						{
							DateTimeFormatInfo format = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
							return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, format), Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, format));
						}
						else{
							if(Col == 1)
							{
								double x_ = 0, y_ = 0;
								if(((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.KiloBytes.Text"))){
									x_ = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024.0;
								}
								if(((ListViewItem)x).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.MegaBytes.Text"))){
									x_ = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' '))) * 1024.0 * 1024.0;
								}
								if(((ListViewItem)x).SubItems[Col].Text.Substring(((ListViewItem)x).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Filestorage.Bytes.Text")){
									x_ = Convert.ToDouble(((ListViewItem)x).SubItems[Col].Text.Substring(0, ((ListViewItem)x).SubItems[Col].Text.IndexOf(' ')));
								}
								if(((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.KiloBytes.Text"))){
									y_ = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024.0;
								}
								if(((ListViewItem)y).SubItems[Col].Text.Contains(WebweaverResources.GetString("Filestorage.MegaBytes.Text"))){
									y_ = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' '))) * 1024.0 * 1024.0;
								}
								if(((ListViewItem)y).SubItems[Col].Text.Substring(((ListViewItem)y).SubItems[Col].Text.IndexOf(" ") + 1) == WebweaverResources.GetString("Filestorage.Bytes.Text")){
									y_ = Convert.ToDouble(((ListViewItem)y).SubItems[Col].Text.Substring(0, ((ListViewItem)y).SubItems[Col].Text.IndexOf(' ')));
								}
								
								// The ascending branch never consults CurrentSortedWay.
								return x_.CompareTo(y_);
							}
						}
					}
				}
				// Reached for column indexes outside 0 to 6, which leaves those rows in an
				// unspecified order.
				return 0;
			}catch(Exception) {
				//Es konnte nicht verglichen werden
				return 0;
			}
		}
	}
}
