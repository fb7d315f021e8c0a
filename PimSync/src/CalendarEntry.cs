/*
 * Builds one calendar record from any of three sources: a Hashtable of string-keyed fields, an
 * Outlook appointment, or a DDay.iCal event. Each CreateCalendarEntry overload copies text fields,
 * normalises the start and end times, and rebuilds a recurrence rule as an iCalendar-style RRULE
 * string. The Hashtable and iCal overloads catch parse failures and keep going, so a caller can
 * get back a partly filled entry. The Hashtable overload returns null for a non-recurring entry
 * that has already ended. The EndDate property shifts a midnight end back one second and never
 * reports an end earlier than StartDate.
 */
using System;
using System.Collections;
using Microsoft.Office.Interop.Outlook;

using MideTec;
using DDay.iCal;
using DDay.iCal.Serialization;
using System.Collections.Generic;
using System.Globalization;

namespace PimSync
{
	public class CalendarEntry : PimEntry
	{
		/// <summary>
		/// Raw stored end. While it stays MinValue, EndDate reports StartDate instead.
		/// </summary>
		DateTime endDate = DateTime.MinValue;

		public CalendarEntry() {
			// Only TimeZone and Uid start as empty strings. The other string properties stay null
			// until a factory assigns them.
			this.TimeZone = String.Empty;
			this.Uid = String.Empty;

		}


		public string Description
		{
			get; set;
		}

		public string EntryId
		{
			get; set;
		}

		public DateTime EndDate
		{
			get {
				// Clamps the end so it is never before the start. An entry with no end, or an
				// inverted one, reads as ending at StartDate.
				return ((this.endDate > this.StartDate) ) ? this.endDate : this.StartDate;
			}
			set {
				DateTime newEndDate = value;
				DateTime min =  DateTime.MinValue;
				// A value exactly at midnight is treated as the end of the previous day. For
				// example, an end at 00:00:00 is stored as 23:59:59 one day earlier. MinValue is
				// excluded because subtracting a second from it would fall below the DateTime
				// range.
				if(newEndDate > min && newEndDate.Hour == 0 && newEndDate.Minute == 0 && newEndDate.Second == 0) {
					newEndDate = newEndDate.AddSeconds(-1);
				}
				this.endDate = newEndDate;
			}
		}

		public string Location
		{
			get; set;
		}


		public string RRule
		{
			get;set;
		}

		public string TimeZone
		{
			get; set;
		}

		public string Title
		{
			get; set;
		}

		public string Uid
		{
			get; set;
		}

		public DateTime StartDate
		{
			get; set;
		}

		public static CalendarEntry CreateCalendarEntry(Hashtable singleCalendarEntry)
		{
            CalendarEntry singleCalEntry = new CalendarEntry();
            // Each text field follows the same rule: it is copied only when the key exists and the
            // value is non-empty. Otherwise it becomes String.Empty, so these properties are never
            // null after this overload.
            if (singleCalendarEntry.ContainsKey("title") && !String.IsNullOrEmpty((string)singleCalendarEntry["title"]))
            {
                singleCalEntry.Title = singleCalendarEntry["title"].ToString();
            }
            else
            {
                singleCalEntry.Title = String.Empty;
            }

            if (singleCalendarEntry.ContainsKey("description") && !String.IsNullOrEmpty((string)singleCalendarEntry["description"]))
            {
                singleCalEntry.Description = singleCalendarEntry["description"].ToString();
            }
            else
            {
                singleCalEntry.Description = String.Empty;
            }

            if (singleCalendarEntry.ContainsKey("id") && !String.IsNullOrEmpty((string)singleCalendarEntry["id"]))
            {
                singleCalEntry.EntryId = singleCalendarEntry["id"].ToString();
            }
            else
            {
                singleCalEntry.EntryId = String.Empty;
            }

            if (singleCalendarEntry.ContainsKey("location") && !String.IsNullOrEmpty((string)singleCalendarEntry["location"]))
            {
                singleCalEntry.Location = singleCalendarEntry["location"].ToString();
            }
            else
            {
                singleCalEntry.Location = String.Empty;
            }

            if (singleCalendarEntry.ContainsKey("rrule") && !String.IsNullOrEmpty((string)singleCalendarEntry["rrule"]))
            {
                singleCalEntry.RRule = singleCalendarEntry["rrule"].ToString();
            }
            else
            {
                singleCalEntry.RRule = String.Empty;
            }

            if (singleCalendarEntry.ContainsKey("uid") && !String.IsNullOrEmpty((string)singleCalendarEntry["uid"]))
            {
                singleCalEntry.Uid = singleCalendarEntry["uid"].ToString();
            }
            else
            {
                singleCalEntry.Uid = String.Empty;
            }

            try
            {
                // Turns a value shaped like yyyyMMddTHHmmss into yyyyMMddHHmmss for the exact
                // parse below. If the key is missing or the text is malformed, the catch leaves
                // StartDate at its default.
                string CalEntryStart = singleCalendarEntry["start_date_iso"].ToString()
                    .Replace("T", String.Empty);
                singleCalEntry.StartDate = DateTime.ParseExact(CalEntryStart, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
            }
            catch (System.Exception e)
            {
            }

            try
            {
                string CalEntryEnd = singleCalendarEntry["end_date_iso"].ToString()
                    .Replace("T", String.Empty);
                // This must run after StartDate and RRule are set. The EndDate read on the next
                // line is clamped to StartDate, and the expiry test depends on RRule.
                singleCalEntry.EndDate = DateTime.ParseExact(CalEntryEnd, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
                // Non-recurring entries that are already over are dropped by returning null.
                // Recurring entries are kept whatever their first end time.
                if (String.IsNullOrEmpty(singleCalEntry.RRule) && singleCalEntry.EndDate < DateTime.Now)
                {
                    return null;
                }
            }
            catch (System.Exception e)
            {
            }



            if (singleCalendarEntry.ContainsKey("tzid") && !String.IsNullOrEmpty((string)singleCalendarEntry["tzid"]))
            {
                singleCalEntry.TimeZone = singleCalendarEntry["tzid"].ToString();
            }
            else
            {
                singleCalEntry.TimeZone = String.Empty;
            }

            try
            {
                // Created and modified metadata come from nested tables shaped like
                // created.user.login. If any key is missing or a cast fails, the remaining steps
                // are skipped. For example, CreatedData may be filled while ModifiedData stays
                // unset.
                Hashtable created = (Hashtable)singleCalendarEntry["created"];
                Hashtable user = (Hashtable)created["user"];

                singleCalEntry.CreatedData = new PimSyncData();
                singleCalEntry.CreatedData.Date = DateTimeHandler.GetLocalDateTimeFromUnix(created["date"].ToString());
                singleCalEntry.CreatedData.Login = user["login"].ToString();
                singleCalEntry.CreatedData.Name = user["name_hr"].ToString();
                // The user's type value is parsed as an integer role.
                singleCalEntry.CreatedData.Role = Convert.ToInt32(user["type"].ToString());

                Hashtable modified = (Hashtable)singleCalendarEntry["modified"];
                Hashtable modByUser = (Hashtable)modified["user"];

                singleCalEntry.ModifiedData = new PimSyncData();
                singleCalEntry.ModifiedData.Date = DateTimeHandler.GetLocalDateTimeFromUnix(modified["date"].ToString());
                singleCalEntry.ModifiedData.Login = modByUser["login"].ToString();
                singleCalEntry.ModifiedData.Name = modByUser["name_hr"].ToString();
                singleCalEntry.ModifiedData.Role = Convert.ToInt32(modByUser["type"].ToString());
            }
            catch (System.Exception e)
            {
            }


			return singleCalEntry;
		}


		public static CalendarEntry CreateCalendarEntry(Microsoft.Office.Interop.Outlook.AppointmentItem singleEntry)
		{
			CalendarEntry singleCalEntry = new CalendarEntry();
			singleCalEntry.Title = singleEntry.Subject;
			singleCalEntry.Description = singleEntry.Body;
			singleCalEntry.Location = singleEntry.Location;
			singleCalEntry.EntryId = singleEntry.EntryID;
			singleCalEntry.StartDate= singleEntry.Start;
			// The EndDate setter applies here too, so an appointment ending at midnight is stored
			// one second earlier.
			singleCalEntry.EndDate = singleEntry.End;

			if(singleEntry.IsRecurring){

				string rrule=String.Empty;
				RecurrencePattern rPattern = singleEntry.GetRecurrencePattern();
				string freq = String.Empty;

				// Both the plain and the "Nth" monthly and yearly Outlook types map to the same
				// FREQ value. Any other type leaves freq empty.
				if(rPattern.RecurrenceType==OlRecurrenceType.olRecursDaily) {
					freq = "FREQ=DAILY";
				} else if(rPattern.RecurrenceType==OlRecurrenceType.olRecursWeekly) {
					freq = "FREQ=WEEKLY";
				} else if(rPattern.RecurrenceType==OlRecurrenceType.olRecursMonthly || rPattern.RecurrenceType==OlRecurrenceType.olRecursMonthNth) {
					freq = "FREQ=MONTHLY";
				} else if(rPattern.RecurrenceType==OlRecurrenceType.olRecursYearly || rPattern.RecurrenceType==OlRecurrenceType.olRecursYearNth) {
					freq = "FREQ=YEARLY";
				} else {
					freq = String.Empty;
				}

				if(freq!=String.Empty) {
					rrule = freq;
				}

				if(rPattern.Interval>0) {
					// Appends the interval whenever it is positive, so a weekly pattern every two
					// weeks yields FREQ=WEEKLY; INTERVAL=2.
					rrule = rrule + "; INTERVAL="+rPattern.Interval;
				}

				string days = String.Empty;
				int dayMask = Convert.ToInt32(rPattern.DayOfWeekMask);
				// With dayNames indexed by bit position, 62 is bits 1 through 5 (2+4+8+16+32),
				// which is MO through FR. This case replaces the whole rule with a daily weekday
				// rule, so any FREQ or INTERVAL built above is discarded.
				if (dayMask == 62)
				{
					days = "MO,TU,WE,TH,FR";

					rrule = "FREQ=DAILY"+";BYDAY=" + days;
				}
				else if (dayMask > 0 && rPattern.RecurrenceType == OlRecurrenceType.olRecursWeekly)
				{
					string[] dayNames = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };
					for (int i = 0; i < 7; i++)
					{
						// Bit i selects dayNames[i]. For example, a mask of 10 (2+8) produces
						// MO,WE.
						if ((dayMask & (1 << i)) != 0)
						{
							days += (days.Length > 0 ? "," : "") + dayNames[i];
						}
					}
					rrule += ";BYDAY=" + days;
				}

				// A pattern end in year 4500 is treated as open-ended, so no UNTIL clause is
				// written.
				if(rPattern.PatternEndDate.Year != 4500) {
					// UNTIL is the last second of the pattern's final day, converted to UTC and
					// written with a Z suffix. A pattern ending on a given day gives 23:59:59
					// local time on that day, expressed in UTC.
					DateTime untilDate = rPattern.PatternEndDate.Date.AddDays(1).AddSeconds(-1).ToUniversalTime();
					rrule +="; UNTIL=" +untilDate.ToString("yyyyMMdd") +"T" + untilDate.ToString("HHmmss") + "Z";
				}

				singleCalEntry.RRule = rrule;
			}

			// Set the same way in the iCal overload. The Hashtable overload does not assign it.
			singleCalEntry.PIMType = 1;

                singleCalEntry.ModifiedData = new PimSyncData();
                // Only the dates are filled from Outlook. Login, Name and Role stay at their
                // defaults.
                singleCalEntry.ModifiedData.Date = singleEntry.LastModificationTime;


                singleCalEntry.CreatedData = new PimSyncData();
                singleCalEntry.CreatedData.Date = singleEntry.CreationTime;

			return singleCalEntry;
		}


		public static CalendarEntry CreateCalendarEntry(DDay.iCal.Components.Event singleICalEvent)
		{
                   CalendarEntry newEntry = new CalendarEntry();


                    // One try covers the whole conversion, so the first failing step returns the
                    // entry with only the earlier fields set.
                    try
                    {
                        if (!String.IsNullOrEmpty((string)singleICalEvent.Summary))
                        {
                            newEntry.Title = singleICalEvent.Summary.ToString();
                        }
                        else
                        {
                            newEntry.Title = String.Empty;
                        }

                        if (!String.IsNullOrEmpty((string)singleICalEvent.Description))
                        {
                            newEntry.Description = singleICalEvent.Description.ToString();
                        }
                        else
                        {
                            newEntry.Description = String.Empty;
                        }


                        if (!String.IsNullOrEmpty((string)singleICalEvent.Location))
                        {
                            newEntry.Location = singleICalEvent.Location.ToString();
                        }
                        else
                        {
                            newEntry.Location = String.Empty;
                        }


                        // Only the first recurrence rule of the event is read. Any further rules
                        // are ignored.
                        if (singleICalEvent.RRule != null && singleICalEvent.RRule[0] != null && !String.IsNullOrEmpty(singleICalEvent.RRule[0].Frequency.ToString()))
                        {
                            newEntry.RRule = "FREQ=" + singleICalEvent.RRule[0].Frequency;

                            if (singleICalEvent.RRule[0].Interval != 0)
                            {
                                newEntry.RRule = newEntry.RRule + "; INTERVAL=" + singleICalEvent.RRule[0].Interval.ToString();
                            }

                            if (singleICalEvent.RRule[0].ByDay != null && singleICalEvent.RRule[0].ByDay.Count > 0)
                            {
                                
                                string bydays = String.Empty;
                                for (int i = 0; i < singleICalEvent.RRule[0].ByDay.Count; i++)
                                {
                                    // Each day is cut to the first two letters of its DayOfWeek
                                    // name and upper-cased, so Monday becomes MO. The trailing
                                    // comma is removed afterwards.
                                    bydays = bydays + singleICalEvent.RRule[0].ByDay[i].DayOfWeek.ToString().Substring(0,2).ToUpper() + ",";
                                }
                                bydays = bydays.Remove(bydays.Length-1, 1);
                                newEntry.RRule = newEntry.RRule + ";BYDAY=" + bydays;
                            }

                            //UNTIL
                            if (singleICalEvent.RRule[0].Until != null && !String.IsNullOrEmpty(singleICalEvent.RRule[0].Until.ToString()))
                            {
                                // The Until value is formatted as is and gets a Z appended. Unlike
                                // the Outlook overload, no UTC conversion happens here.
                                newEntry.RRule = newEntry.RRule + ";UNTIL=" + singleICalEvent.RRule[0].Until.ToString("yyyyMMdd") + "T" + singleICalEvent.RRule[0].Until.ToString("HHmmss") + "Z";
                            }
                        }
                        else
                        {
                            newEntry.RRule = String.Empty;
                        }

                        // The iCal UID goes into EntryId. Uid keeps the empty value set by the
                        // constructor.
                        newEntry.EntryId = singleICalEvent.UID.ToString();
                        newEntry.PIMType = 1;

                        // The start goes through its string form and back via Convert.ToDateTime,
                        // so parsing follows the current culture.
                        newEntry.StartDate = Convert.ToDateTime((singleICalEvent.Start).ToString());

                        if (singleICalEvent.End != null && !String.IsNullOrEmpty(singleICalEvent.End.ToString()))
                        {
                            newEntry.EndDate = Convert.ToDateTime(singleICalEvent.End.ToString());
                        }
                        else
                        {
                            // With no end on the event, the end equals the start. The EndDate
                            // setter still moves it back a second if the start is at midnight.
                            newEntry.EndDate = newEntry.StartDate;
                        }

                        newEntry.CreatedData = new PimSyncData();
                        if (singleICalEvent.Created != null && !String.IsNullOrEmpty(singleICalEvent.Created.ToString()))
                        {
                            newEntry.CreatedData.Date = Convert.ToDateTime(singleICalEvent.Created.ToString()).ToLocalTime();
                        }
                        else
                        {
                            DateTime dtDefault = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                            // With no Created stamp, the date is the earlier of the 1970 epoch
                            // constant and StartDate. This puts it no later than the epoch.
                            newEntry.CreatedData.Date = (newEntry.StartDate > dtDefault) ? dtDefault : newEntry.StartDate;
                        }

                        newEntry.ModifiedData = new PimSyncData();
                        if (singleICalEvent.Last_Modified != null && !String.IsNullOrEmpty(singleICalEvent.Last_Modified.ToString()))
                        {
                            newEntry.ModifiedData.Date = Convert.ToDateTime(singleICalEvent.Last_Modified.ToString()).ToLocalTime();
                        }
                        else
                        {
                            DateTime dtDefault = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                            // With no Last_Modified stamp, the same fallback is used against the
                            // created date, so modified is never later than the epoch constant
                            // either.
                            newEntry.ModifiedData.Date = (newEntry.CreatedData.Date > dtDefault) ? dtDefault : newEntry.CreatedData.Date;
                           
                        }

                      
                    }
                    catch(System.Exception ex)
                    {
                    }

			return newEntry;
		}


	}
}
