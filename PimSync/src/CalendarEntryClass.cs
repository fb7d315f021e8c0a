/*
 * Builds calendar entries from three sources: a Hashtable of server fields, an Outlook appointment
 * or an iCal event. Each overload fills title, description, id, start and end, plus the inherited
 * CreatedData and ModifiedData. Only the Hashtable overload can return null, which it does when
 * the start or end time cannot be read or the entry has already ended.
 */
using System;
using System.Collections;
using Digionline.Outlook.Interop;
using DDay.iCal.Components;

namespace PimSync
{
	public class CalendarEntryClass:PimEntryClass
	{
		public string Title;
		public string Description;
		public DateTime StartDate;
		public DateTime EndDate;
		public string EntryId;
		
		public CalendarEntryClass()
		{
		}
		
		
		public static CalendarEntryClass CreateCalendarEntry(Hashtable SingleCalendarEntry)
		{
			CalendarEntryClass Entry = new CalendarEntryClass();
			try{
				// A missing or null title makes ToString throw, and the catch turns it into an
				// empty string.
				Entry.Title = SingleCalendarEntry["title"].ToString();
			}catch(Exception ex){
				Entry.Title = "";
			}
			try{
				Entry.Description = SingleCalendarEntry["description"].ToString();
				// The literal text "null" counts as no description.
				if (Entry.Description.Equals("null")){
					Entry.Description = "";
				}
			}catch(Exception ex){
				Entry.Description = "";
			}
			try{
				Entry.EntryId = SingleCalendarEntry["id"].ToString();
			}catch(Exception ex){
			}
			try{
				DateTime ReferenceDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				double StartDay = Convert.ToDouble(SingleCalendarEntry["start_date"]);
				Entry.StartDate = ReferenceDateTime.AddSeconds(StartDay).ToLocalTime();
			}catch(Exception ex){ex.ToString(); return null;};
			try{
				DateTime ReferenceDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				double EndDay = Convert.ToDouble(SingleCalendarEntry["end_date"]);
				Entry.EndDate = ReferenceDateTime.AddSeconds(EndDay).ToLocalTime();
				// Entries that have already ended are dropped by returning null. A missing
				// end_date converts from null to 0, which is 1970, so it is dropped as well.
				if(Entry.EndDate < DateTime.Now){
					return null;
				}
			}catch(Exception ex){ex.ToString(); return null;};
			try{
				// Creation data is read before modification data inside one try block. A missing
				// created map or user throws before ModifiedData is assigned, and the entry is
				// still returned.
				Hashtable Created = (Hashtable)SingleCalendarEntry["created"];
				Hashtable CreatedUser = (Hashtable)Created["user"];
				Entry.CreatedData = new CreatedDataClass();
				DateTime ReferenceDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				double CreatedDay = Convert.ToDouble(Created["date"]);
				Entry.CreatedData.CreatedDate = ReferenceDateTime.AddSeconds(CreatedDay).ToLocalTime();
				Entry.CreatedData.CreatedLogin = CreatedUser["login"].ToString();
				Entry.CreatedData.CreatedName = CreatedUser["name_hr"].ToString();
				Entry.CreatedData.CreatedRole = Convert.ToInt32(CreatedUser["type"].ToString());
				Hashtable Modified = (Hashtable)SingleCalendarEntry["modified"];
				Hashtable ModifiedUser = (Hashtable)Modified["user"];
				Entry.ModifiedData = new ModifiedDataClass();
				double ModifiedDay = Convert.ToDouble(Modified["date"]);
				Entry.ModifiedData.ModifiedDate = ReferenceDateTime.AddSeconds(ModifiedDay).ToLocalTime();
				Entry.ModifiedData.ModifiedLogin = ModifiedUser["login"].ToString();
				Entry.ModifiedData.ModifiedName = ModifiedUser["name_hr"].ToString();
				Entry.ModifiedData.ModifiedRole = Convert.ToInt32(ModifiedUser["type"].ToString());
			}catch(Exception ex){ex.ToString();};
			return Entry;
		}
		
		public static CalendarEntryClass CreateCalendarEntry(Digionline.Outlook.Interop.AppointmentItem SingleEntry)
		{
			CalendarEntryClass Element = new CalendarEntryClass();
			// Outlook times are copied as given, with no conversion. PIMType 1 is set here and in
			// the iCal overload, but not in the Hashtable one.
			Element.Title = SingleEntry.Subject;
			Element.Description = SingleEntry.Body;
			Element.EntryId = SingleEntry.EntryID;
			Element.StartDate = SingleEntry.Start;
			Element.EndDate = SingleEntry.End;
			Element.PIMType = 1;
			Element.ModifiedData = new ModifiedDataClass();
			Element.ModifiedData.ModifiedDate = SingleEntry.LastModificationTime;
			Element.CreatedData = new CreatedDataClass();
			Element.CreatedData.CreatedDate = SingleEntry.CreationTime;
			
			if(SingleEntry.IsRecurring.Equals(true)){
				
			}
			
			return Element;
		}
		
		public static CalendarEntryClass CreateCalendarEntry(Event SingleICalEvent)
		{
			CalendarEntryClass Element = new CalendarEntryClass();
			// A failure after the title and description steps stops filling the remaining fields.
			// The partly filled element is still returned, never null.
			try{
				try{
					Element.Title = SingleICalEvent.Summary.ToString();
				}catch(Exception ex){
					Element.Title = "";
				}
				try{
					Element.Description = SingleICalEvent.Description.ToString();
				}catch(Exception ex){
					Element.Description = "";
				}
				Element.EntryId = SingleICalEvent.UID.ToString();
				Element.PIMType = 1;
				// Start and end pass through their string form and Convert.ToDateTime, which
				// parses with the current culture. Unlike the modified and created stamps below,
				// they are not shifted to local time.
				Element.StartDate = Convert.ToDateTime(SingleICalEvent.Start.ToString());
				Element.EndDate = Convert.ToDateTime(SingleICalEvent.End.ToString());
				
				Element.ModifiedData = new ModifiedDataClass();
				Element.ModifiedData.ModifiedDate = Convert.ToDateTime(SingleICalEvent.Last_Modified.ToString()).ToLocalTime();
				Element.CreatedData = new CreatedDataClass();
				Element.CreatedData.CreatedDate = Convert.ToDateTime(SingleICalEvent.Created.ToString()).ToLocalTime();
			}catch(Exception ex){ex.ToString();};
			return Element;
		}
	}
}
