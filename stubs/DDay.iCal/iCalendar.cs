// Stand-in for the iCalendar library DDay.iCal, which no package registry serves (its successor
// does not restore for net48). Written from the callers in PimSync (IcalClass, CalendarEntry,
// TasksEntry): load an .ics file, list and look up its events and todos, create and remove them,
// and write the file again. Components and properties the callers do not touch (VTIMEZONE,
// VALARM, X- properties, ...) are kept as read and written back unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;

namespace DDay.iCal
{
	/// <summary>
	/// A VCALENDAR: its own properties and its components.
	/// </summary>
	public class iCalendar : iCalObject
	{
		public iCalendar() : base("VCALENDAR")
		{
		}

		/// <summary>
		/// Reads an .ics file. A file without a VCALENDAR (for example an empty new file) gives an
		/// empty calendar, so entries can be written into it.
		/// </summary>
		public static iCalendar LoadFromFile(string path)
		{
			iCalendar calendar = new iCalendar();
			string text = File.ReadAllText(path, Encoding.UTF8).Replace("\r\n", "\n").Replace("\n ", "").Replace("\n\t", "");
			Stack<iCalObject> open = new Stack<iCalObject>();
			foreach (string line in text.Split('\n'))
			{
				if (line.Trim().Length == 0)
				{
					continue;
				}
				ContentLine contentLine = ContentLine.Parse(line);
				if (contentLine.Name == "BEGIN")
				{
					string name = contentLine.Value.Trim().ToUpperInvariant();
					iCalObject component = (name == "VCALENDAR" && open.Count == 0) ? calendar
						: name == "VEVENT" ? new Event() : name == "VTODO" ? (iCalObject)new Todo() : new iCalObject(name);
					if (open.Count > 0)
					{
						open.Peek().Children.Add(component);
					}
					open.Push(component);
				}
				else if (contentLine.Name == "END")
				{
					if (open.Count > 0)
					{
						open.Pop();
					}
				}
				else if (open.Count > 0)
				{
					open.Peek().Properties.Add(contentLine);
				}
			}
			if (calendar.GetValue("VERSION") == null)
			{
				calendar.Set("VERSION", "", "2.0");
			}
			if (calendar.GetValue("PRODID") == null)
			{
				calendar.Set("PRODID", "", "-//PimSync//iCalendar//EN");
			}
			return calendar;
		}

		public ComponentList<Event> Events
		{
			get { return new ComponentList<Event>(Children); }
		}

		public ComponentList<Todo> Todos
		{
			get { return new ComponentList<Todo>(Children); }
		}

		/// <summary>
		/// Adds a new event or todo with a fresh UID to the calendar.
		/// </summary>
		public T Create<T>() where T : UniqueComponent, new()
		{
			T component = new T();
			component.UID = Guid.NewGuid().ToString();
			component.SetDate("DTSTAMP", new iCalDateTime(DateTime.UtcNow));
			Children.Add(component);
			return component;
		}

		public void AddChild(iCalObject child)
		{
			if (child != null && !Children.Contains(child))
			{
				Children.Add(child);
			}
		}

		public void RemoveChild(iCalObject child)
		{
			Children.Remove(child);
		}

		/// <summary>
		/// The VTIMEZONE component of the given zone id, or null if the calendar holds none.
		/// </summary>
		public iCalObject GetTimeZone(string tzid)
		{
			return Children.Find(c => c.Name == "VTIMEZONE" && c.GetValue("TZID") == tzid);
		}
	}
}

namespace DDay.iCal.Serialization
{
	/// <summary>
	/// Writes a calendar as an .ics file (UTF-8, CRLF, lines folded at 75 characters).
	/// </summary>
	public class iCalendarSerializer
	{
		private iCalendar calendar;

		public iCalendarSerializer(iCalendar calendar)
		{
			this.calendar = calendar;
		}

		public void Serialize(string path)
		{
			StringBuilder text = new StringBuilder();
			Write(calendar, text);
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}

		private static void Write(iCalObject component, StringBuilder text)
		{
			WriteLine("BEGIN:" + component.Name, text);
			foreach (ContentLine property in component.Properties)
			{
				WriteLine(property.Name + property.Parameters + ":" + property.Value, text);
			}
			foreach (iCalObject child in component.Children)
			{
				Write(child, text);
			}
			WriteLine("END:" + component.Name, text);
		}

		private static void WriteLine(string line, StringBuilder text)
		{
			while (line.Length > 75)
			{
				text.Append(line.Substring(0, 75)).Append("\r\n ");
				line = line.Substring(75);
			}
			text.Append(line).Append("\r\n");
		}
	}
}
