/*
 * Shows a profile manager dialog once, shortly after startup, and logs in with the chosen name;
 * holds system message data; and sorts ListView rows by column. The constructor starts a 100 ms
 * WinForms timer whose first tick stops the timer and opens the dialog modally. The comparer reads
 * shared static sort state to choose the direction, and it parses column 1 as dates.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.Collections.Generic;
using System.Globalization;
using System.Management;

namespace Webweaver
{
public class StartProfileManagerFirstThreadClass
{
/// <summary>
/// Runs on the UI thread because a WinForms timer raises Tick through the message loop.
/// </summary>
private void StartProfileManagerFirstTime(Object Sender,EventArgs EvArgs)
{
// Stopping the timer first matters because ShowDialog keeps pumping messages, so a running timer
// would tick again and open more dialogs.
ProfileManagerTimer.Stop();

ProfileManagerFormClass ProfileManagerForm=new ProfileManagerFormClass();
ProfileManagerForm.TopMost=true;
ProfileManagerForm.ShowDialog();

// A Yes result is the only case that triggers a login; any other way of closing the dialog does
// nothing.
if(ProfileManagerForm.DialogResult.Equals(DialogResult.Yes))
	{
	MainForm.StartForm.DoLoginAs(ProfileManagerForm.DoLoginForName);
	}

}


public static Thread ProfileManagerThread;
public static System.Windows.Forms.Timer ProfileManagerTimer;

public StartProfileManagerFirstThreadClass()
{
// The timer is stored in a static field, so building a second instance replaces the reference to
// the first timer.
ProfileManagerTimer=new System.Windows.Forms.Timer();
ProfileManagerTimer.Interval=100; //100 millisec.
ProfileManagerTimer.Tick += new System.EventHandler(StartProfileManagerFirstTime);
ProfileManagerTimer.Start();
}

}//class



/////////////////////////////////
/// MY DATA MANAGEMENT CLASSES
////////////////////////////////

public class SystemMessageClass
{
public bool IsUnread;
public int MessageNumber;
public int MessageId;
public string MessageText;
public string FromUserLogin;
public string FromUserName;
public int FromUserRole;
public DateTime SendDate;
/// <summary>
/// Data starts as an empty string rather than null, unlike the other string fields.
/// </summary>
public string Data="";
public string FromGroupLogin;
public string FromGroupName;
public int FromGroupRole;

}//class



//Compares objects in the list
public class SystemMessageListViewItemComparerClass : IComparer
{
/// <summary>
/// These statics are shared by every comparer instance, and Compare only reads them.
/// </summary>
public static int LastSortedColumn = 0;
public static int LastSortedWay = (int)SortOrder.Ascending;
public static int CurrentSortedWay = (int)SortOrder.None;
public int col;

public SystemMessageListViewItemComparerClass()
{
col = 0;
}//void

public SystemMessageListViewItemComparerClass(int column)
{
col = column;
}//void

public int Compare(object x, object y)
{
// Clicking the column that was sorted last while it is ascending reverses the operands, which
// gives a descending order; every other case sorts ascending.
if (col.Equals(LastSortedColumn))
	{
	if (CurrentSortedWay.Equals((int)SortOrder.Ascending))
		{
		if (col.Equals(1))
			{
			// Passing false to CultureInfo ignores the user's overridden settings, so a cell the
			// current culture can't parse throws FormatException.
			DateTimeFormatInfo enDTFI = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
			if(CurrentSortedWay.Equals((int)SortOrder.Ascending)) return DateTime.Compare(Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text,enDTFI),Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text,enDTFI));
			else return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text,enDTFI),Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text,enDTFI));
			}//if
		else
			{
			return String.Compare(((ListViewItem)y).SubItems[col].Text,((ListViewItem)x).SubItems[col].Text); //descendent way sorting
			}//else

		}//if
	else
		{
		if (col.Equals(1))
			{
			DateTimeFormatInfo enDTFI = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
			return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text,enDTFI),Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text,enDTFI));
			}//if
		else
			{
			return String.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text); //ascendent way sorting
			}//else
		}//else
	
	}//if
else
	{
	
	// A newly chosen column always sorts ascending.
	if (col.Equals(1))
		{
		DateTimeFormatInfo enDTFI = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).DateTimeFormat;
		return DateTime.Compare(Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text,enDTFI),Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text,enDTFI));
		}//if
	else
		{
		return String.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text); //ascendent way sorting
		}//else
	}//else

}//void
}//class


} //namespace
