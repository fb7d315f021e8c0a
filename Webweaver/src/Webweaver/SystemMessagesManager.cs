/*
 * Defines the record for a single system message and a ListView comparer that sorts message rows
 * by one column. The comparer reads its sort state from static properties, so callers set
 * LastSortedColumn and CurrentSortedWay before sorting, and every comparer instance sees the same
 * values. Column 1 is compared as dates, every other column as text.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Webweaver;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using System.Collections;

using ICSharpCode.SharpZipLib.Zip;

namespace Webweaver
{
    public class SystemMessage
    {


        public bool IsUnread { get; set; }
        public string Data { get; set; }  // for example agenda of meeting to join in System message of  type MeetingInvitation  (.4)
        
        public int MessageNumber { get; set; } // the number of the message sent
        public int MessageId { get; set; }

        public string MessageText { get; set; }

        public string FromUserLogin { get; set; }
        public string FromUserName { get; set; }    // is only for when messages are send from one user of the nexus to another user of the nexus
        public int FromUserRole { get; set; }

        public DateTime SendDate { get; set; }

        public string FromGroupLogin { get; set; }  // is for messages send by group administrators to one user or all group users
        public string FromGroupName { get; set; }   // is for messages send by group administrators to one user or all group users
        public int FromGroupRole { get; set; } 
         
        /// <summary>
        /// Data starts as an empty string, so a new message never carries a null Data; the other
        /// string properties stay null until set.
        /// </summary>
        public SystemMessage()
        {
            Data = string.Empty;
        }

    }   //  public class SystemMessage


    
    public class SystemMessageListViewItemComparer : IComparer
    {
        /// <summary>
        /// This is the only field given a start value: LastSortedWay starts true, while
        /// CurrentSortedWay starts false and LastSortedColumn starts at 0.
        /// </summary>
        private static bool lastSortedWay = true;

        public static bool CurrentSortedWay { get; set; }

        public static bool LastSortedWay
        {
            get { return lastSortedWay; }
            set { lastSortedWay = value; }
        }


        public static int LastSortedColumn { get; set; }

        public int Col { get; set; }

       

        public SystemMessageListViewItemComparer(int column) 
        {
             Col = column;
        }

        /// <summary>
        /// Both arguments are cast to ListViewItem and read at SubItems[Col], so each row needs at
        /// least Col + 1 subitems.
        /// </summary>
        public int Compare(object x, object y) 
        {

            // Sorting the same column as last time follows CurrentSortedWay, while sorting any
            // other column always gives ascending order.
            if (Col == LastSortedColumn)
            {
                // When true, the operands are swapped to y before x, giving descending order: with
                // x dated earlier than y, DateTime.Compare(y, x) is positive, so x is placed after
                // y and the newest message comes first.
                if (CurrentSortedWay)
                {
                    if (Col ==  1)
                    {

                        // Column 1 text is parsed with the current culture's date format, so the
                        // text must be written in that format or Convert.ToDateTime throws a
                        // FormatException.
                        IFormatProvider format = new CultureInfo(System.Globalization.CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
                        return DateTime.Compare(Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, format), Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, format));
                    }
                    else
                        return string.Compare(((ListViewItem)y).SubItems[Col].Text, ((ListViewItem)x).SubItems[Col].Text);
                }
                else
                {
                    if (Col ==  1)
                    {
                        IFormatProvider format = new CultureInfo(System.Globalization.CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
                        return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, format), Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, format));
                    }
                    else
                        return string.Compare(((ListViewItem)x).SubItems[Col].Text, ((ListViewItem)y).SubItems[Col].Text);
                }
            }
            else
            {
                if (Col == 1)
                {
                    IFormatProvider format = new CultureInfo(System.Globalization.CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
                    return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[Col].Text, format), Convert.ToDateTime(((ListViewItem)y).SubItems[Col].Text, format));
                }
                else
                    return string.Compare(((ListViewItem)x).SubItems[Col].Text, ((ListViewItem)y).SubItems[Col].Text);
            }

        }


    } // class SystemMessageListViewItemComparer
}
