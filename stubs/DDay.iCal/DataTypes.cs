// Stand-in for DDay.iCal (see iCalendar.cs): date-time values, recurrence rules, todo status.
using System;
using System.Collections.Generic;
using System.Globalization;
using DDay.iCal.Components;

namespace DDay.iCal.DataTypes
{
	/// <summary>
	/// A date-time value. ToString() gives the value in the current culture, as Convert.ToDateTime
	/// reads it back. With a zone id the value is written as wall-clock time of that zone.
	/// </summary>
	public class iCalDateTime
	{
		public DateTime Value;
		public string TZID;
		public bool IsDate;

		public iCalDateTime(DateTime value)
		{
			this.Value = value;
		}

		public iCalDateTime(DateTime value, string tzid, iCalendar calendar)
		{
			this.Value = value;
			this.TZID = tzid;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public string ToString(string format)
		{
			return Value.ToString(format);
		}

		private static TimeZoneInfo FindZone(string tzid)
		{
			try
			{
				return tzid == null ? null : TimeZoneInfo.FindSystemTimeZoneById(tzid);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Reads "yyyyMMdd", "yyyyMMddTHHmmss" (floating or with TZID) or "yyyyMMddTHHmmssZ";
		/// the result is in universal or local time as asked.
		/// </summary>
		public static iCalDateTime Parse(ContentLine property, bool universal)
		{
			string text = property.Value.Trim();
			if (text.Length == 8)
			{
				return new iCalDateTime(DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture)) { IsDate = true };
			}
			DateTime value = DateTime.ParseExact(text.TrimEnd('Z', 'z'), "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
			string tzid = property.GetParameter("TZID");
			TimeZoneInfo zone = FindZone(tzid);
			if (text.EndsWith("Z", StringComparison.OrdinalIgnoreCase))
			{
				value = DateTime.SpecifyKind(value, DateTimeKind.Utc);
			}
			else if (zone != null)
			{
				value = TimeZoneInfo.ConvertTime(value, zone, TimeZoneInfo.Local);
			}
			else
			{
				value = DateTime.SpecifyKind(value, DateTimeKind.Local);
			}
			return new iCalDateTime(universal ? value.ToUniversalTime() : value.ToLocalTime()) { TZID = tzid };
		}

		/// <summary>The text of the value and its parameters for a property.</summary>
		public string Format(bool universal, out string parameters)
		{
			parameters = "";
			if (IsDate)
			{
				parameters = ";VALUE=DATE";
				return Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
			}
			TimeZoneInfo zone = FindZone(TZID);
			if (universal || Value.Kind == DateTimeKind.Utc)
			{
				return Value.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
			}
			if (zone != null)
			{
				parameters = ";TZID=" + TZID;
				return TimeZoneInfo.ConvertTime(Value, zone).ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
			}
			return Value.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
		}
	}

	public enum FrequencyType { NONE, SECONDLY, MINUTELY, HOURLY, DAILY, WEEKLY, MONTHLY, YEARLY }

	public enum TodoStatus { NeedsAction, Completed }

	/// <summary>A BYDAY item such as "MO" or "-1FR".</summary>
	public class DaySpecifier
	{
		public int Num;
		public DayOfWeek DayOfWeek;
	}

	/// <summary>
	/// An RRULE value such as "FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,WE;UNTIL=20301231T230000Z".
	/// Parts other than FREQ, INTERVAL, BYDAY and UNTIL are kept as they are.
	/// </summary>
	public class RecurrencePattern
	{
		private static readonly string[] DayCodes = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

		public FrequencyType Frequency;
		public int Interval;
		public List<DaySpecifier> ByDay = new List<DaySpecifier>();
		public iCalDateTime Until;
		private List<string> otherParts = new List<string>();

		public RecurrencePattern(string value)
		{
			foreach (string part in (value ?? "").Split(';'))
			{
				int equals = part.IndexOf('=');
				if (equals < 0)
				{
					continue;
				}
				string name = part.Substring(0, equals).Trim().ToUpperInvariant();
				string text = part.Substring(equals + 1).Trim();
				if (name == "FREQ")
				{
					Frequency = (FrequencyType)Enum.Parse(typeof(FrequencyType), text, true);
				}
				else if (name == "INTERVAL")
				{
					Interval = Convert.ToInt32(text);
				}
				else if (name == "BYDAY")
				{
					foreach (string day in text.Split(','))
					{
						string code = day.Trim().ToUpperInvariant();
						DaySpecifier specifier = new DaySpecifier();
						specifier.DayOfWeek = (DayOfWeek)Array.IndexOf(DayCodes, code.Substring(code.Length - 2));
						specifier.Num = code.Length > 2 ? Convert.ToInt32(code.Substring(0, code.Length - 2)) : 0;
						ByDay.Add(specifier);
					}
				}
				else if (name == "UNTIL")
				{
					Until = iCalDateTime.Parse(new ContentLine { Name = "UNTIL", Parameters = "", Value = text }, true);
				}
				else
				{
					otherParts.Add(name + "=" + text);
				}
			}
		}

		public override string ToString()
		{
			List<string> parts = new List<string> { "FREQ=" + Frequency };
			if (Interval > 0)
			{
				parts.Add("INTERVAL=" + Interval);
			}
			if (ByDay.Count > 0)
			{
				parts.Add("BYDAY=" + string.Join(",", ByDay.ConvertAll(d => (d.Num != 0 ? d.Num.ToString() : "") + DayCodes[(int)d.DayOfWeek])));
			}
			if (Until != null)
			{
				string parameters;
				parts.Add("UNTIL=" + Until.Format(!Until.IsDate, out parameters));
			}
			parts.AddRange(otherParts);
			return string.Join(";", parts);
		}
	}
}
