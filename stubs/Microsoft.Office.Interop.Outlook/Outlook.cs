// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook). Outlook is a whole
// host program that no registry serves and that does not run here: PimSync reaches it only
// through Marshal.GetActiveObject("Outlook.Application"), which fails on this system, so the
// Outlook sync paths end in their own error handling. Only the types and members PimSync calls
// are declared, as interfaces, the shape the object model has; nothing implements them.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
	public interface _Application
	{
		NameSpace GetNamespace(string type);
		NameSpace Session { get; }
	}

	public interface Application : _Application
	{
	}

	public interface _NameSpace
	{
		MAPIFolder GetDefaultFolder(OlDefaultFolders folderType);
		MAPIFolder GetFolderFromID(string entryIDFolder, object entryIDStore = null);
		MAPIFolder PickFolder();
	}

	public interface NameSpace : _NameSpace
	{
	}

	public interface MAPIFolder
	{
		Items Items { get; }
		string EntryID { get; }
		string Name { get; }
		object Parent { get; }
		OlItemType DefaultItemType { get; }
	}

	public interface Items : IEnumerable
	{
		int Count { get; }
		object this[object index] { get; }
		object Add(object type);
		Items Restrict(string filter);
		object Find(string filter);
		void Remove(int index);
		void Sort(string property, object descending);
	}

	public interface ContactItem
	{
		string FirstName { get; set; }
		string LastName { get; set; }
		OlGender Gender { get; set; }
		DateTime Birthday { get; set; }
		string Email1Address { get; set; }
		string HomeTelephoneNumber { get; set; }
		string MobileTelephoneNumber { get; set; }
		string HomeFaxNumber { get; set; }
		string HomeAddressStreet { get; set; }
		string HomeAddressCity { get; set; }
		string HomeAddressPostalCode { get; set; }
		string HomeAddressState { get; set; }
		string HomeAddressCountry { get; set; }
		string Hobby { get; set; }
		string CompanyName { get; set; }
		string Department { get; set; }
		string JobTitle { get; set; }
		string CustomerID { get; set; }
		string Subject { get; set; }
		string WebPage { get; set; }
		string Title { get; set; }
		string EntryID { get; }
		DateTime CreationTime { get; }
		DateTime LastModificationTime { get; }
		void Save();
		void Delete();
	}

	public interface AppointmentItem
	{
		string Subject { get; set; }
		string Body { get; set; }
		string Location { get; set; }
		DateTime Start { get; set; }
		DateTime End { get; set; }
		OlBusyStatus BusyStatus { get; set; }
		bool IsRecurring { get; }
		RecurrencePattern GetRecurrencePattern();
		string EntryID { get; }
		DateTime CreationTime { get; }
		DateTime LastModificationTime { get; }
		void Save();
		void Delete();
	}

	public interface RecurrencePattern
	{
		OlRecurrenceType RecurrenceType { get; set; }
		int Interval { get; set; }
		OlDaysOfWeek DayOfWeekMask { get; set; }
		DateTime PatternStartDate { get; set; }
		DateTime PatternEndDate { get; set; }
		DateTime StartTime { get; set; }
		DateTime EndTime { get; set; }
	}

	public interface TaskItem
	{
		string Subject { get; set; }
		string Body { get; set; }
		DateTime StartDate { get; set; }
		DateTime DueDate { get; set; }
		bool Complete { get; set; }
		string EntryID { get; }
		DateTime CreationTime { get; }
		DateTime LastModificationTime { get; }
		void Save();
		void Delete();
	}

	public interface NoteItem
	{
		string Body { get; set; }
		string Subject { get; }
		OlNoteColor Color { get; set; }
		string EntryID { get; }
		DateTime CreationTime { get; }
		DateTime LastModificationTime { get; }
		void Save();
		void Delete();
	}

	/// <summary>
	/// In the Outlook object model Exception is an interface for one changed or deleted occurrence
	/// of a recurring appointment, not a throwable type; this stub instead makes it an empty
	/// subclass of System.Exception.
	/// </summary>
	public class Exception : System.Exception
	{
	}

	public enum OlDefaultFolders { olFolderCalendar = 9, olFolderContacts = 10 }

	public enum OlItemType { olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olNoteItem = 5 }

	public enum OlBusyStatus { olFree = 0 }

	public enum OlGender { olUnspecified = 0, olFemale = 1, olMale = 2 }

	public enum OlNoteColor { olBlue = 0, olGreen = 1, olPink = 2, olYellow = 3, olWhite = 4 }

	public enum OlRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursMonthNth = 3, olRecursYearly = 5, olRecursYearNth = 6 }

	/// <summary>
	/// Outlook's OlDaysOfWeek also has olSunday with the value 1, which this stub leaves out, so
	/// only Monday to Saturday have names here.
	/// </summary>
	[Flags]
	public enum OlDaysOfWeek { olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 }
}
