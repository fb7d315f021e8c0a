// Stand-in for DDay.iCal (see iCalendar.cs): the components and their properties.
using System;
using System.Collections.Generic;
using System.Text;
using DDay.iCal.DataTypes;

namespace DDay.iCal.Components
{
	/// <summary>
	/// One content line "NAME;PARAM=VALUE:value" as it stands in the file.
	/// </summary>
	public class ContentLine
	{
		public string Name;
		public string Parameters;
		public string Value;

		public static ContentLine Parse(string line)
		{
			bool quoted = false;
			int colon = line.Length;
			for (int i = 0; i < line.Length; i++)
			{
				if (line[i] == '"')
				{
					quoted = !quoted;
				}
				else if (line[i] == ':' && !quoted)
				{
					colon = i;
					break;
				}
			}
			string head = line.Substring(0, colon);
			int semicolon = head.IndexOf(';');
			ContentLine contentLine = new ContentLine();
			contentLine.Name = (semicolon < 0 ? head : head.Substring(0, semicolon)).ToUpperInvariant();
			contentLine.Parameters = semicolon < 0 ? "" : head.Substring(semicolon);
			contentLine.Value = colon < line.Length ? line.Substring(colon + 1) : "";
			return contentLine;
		}

		/// <summary>The value of a parameter such as TZID, or null.</summary>
		public string GetParameter(string name)
		{
			foreach (string part in Parameters.Split(';'))
			{
				int equals = part.IndexOf('=');
				if (equals > 0 && part.Substring(0, equals).Trim().ToUpperInvariant() == name)
				{
					return part.Substring(equals + 1).Trim('"');
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A component (VCALENDAR, VEVENT, VTODO, VTIMEZONE, ...) with its properties and components.
	/// </summary>
	public class iCalObject
	{
		public string Name;
		public List<ContentLine> Properties = new List<ContentLine>();
		public List<iCalObject> Children = new List<iCalObject>();

		public iCalObject(string name)
		{
			this.Name = name;
		}

		public ContentLine Get(string name)
		{
			return Properties.Find(p => p.Name == name);
		}

		public string GetValue(string name)
		{
			ContentLine property = Get(name);
			return property == null ? null : property.Value;
		}

		/// <summary>Replaces the property; a null value removes it.</summary>
		public void Set(string name, string parameters, string value)
		{
			int index = Properties.FindIndex(p => p.Name == name);
			Properties.RemoveAll(p => p.Name == name);
			if (value != null)
			{
				ContentLine property = new ContentLine { Name = name, Parameters = parameters, Value = value };
				Properties.Insert(index < 0 ? Properties.Count : index, property);
			}
		}

		protected string GetText(string name)
		{
			string value = GetValue(name);
			if (value == null)
			{
				return null;
			}
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				if (value[i] == '\\' && i + 1 < value.Length)
				{
					i++;
					text.Append(value[i] == 'n' || value[i] == 'N' ? '\n' : value[i]);
				}
				else
				{
					text.Append(value[i]);
				}
			}
			return text.ToString();
		}

		protected void SetText(string name, string text)
		{
			Set(name, "", text == null ? null : text.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n"));
		}

		/// <summary>
		/// A date property; start, end and due times come back in local time, the time stamps
		/// (CREATED, LAST-MODIFIED) in universal time.
		/// </summary>
		protected iCalDateTime GetDate(string name)
		{
			ContentLine property = Get(name);
			return property == null ? null : iCalDateTime.Parse(property, name == "CREATED" || name == "LAST-MODIFIED");
		}

		public void SetDate(string name, iCalDateTime value)
		{
			if (value == null)
			{
				Set(name, "", null);
				return;
			}
			string parameters;
			string text = value.Format(name == "CREATED" || name == "LAST-MODIFIED" || name == "DTSTAMP", out parameters);
			Set(name, parameters, text);
		}
	}

	/// <summary>
	/// What events and todos share: UID, texts, start and time stamps.
	/// </summary>
	public class UniqueComponent : iCalObject
	{
		public UniqueComponent(string name) : base(name)
		{
		}

		public string UID
		{
			get { return GetValue("UID"); }
			set { Set("UID", "", value); }
		}

		public string Summary
		{
			get { return GetText("SUMMARY"); }
			set { SetText("SUMMARY", value); }
		}

		public string Description
		{
			get { return GetText("DESCRIPTION"); }
			set { SetText("DESCRIPTION", value); }
		}

		public iCalDateTime Start
		{
			get { return GetDate("DTSTART"); }
			set { SetDate("DTSTART", value); }
		}

		public iCalDateTime Created
		{
			get { return GetDate("CREATED"); }
			set { SetDate("CREATED", value); }
		}

		public iCalDateTime Last_Modified
		{
			get { return GetDate("LAST-MODIFIED"); }
			set { SetDate("LAST-MODIFIED", value); }
		}
	}

	public class Event : UniqueComponent
	{
		public Event() : base("VEVENT")
		{
		}

		public string Location
		{
			get { return GetText("LOCATION"); }
			set { SetText("LOCATION", value); }
		}

		public iCalDateTime End
		{
			get { return GetDate("DTEND"); }
			set { SetDate("DTEND", value); }
		}

		/// <summary>The RRULE properties, or null if the event does not repeat.</summary>
		public RecurrencePattern[] RRule
		{
			get
			{
				List<RecurrencePattern> rules = new List<RecurrencePattern>();
				foreach (ContentLine property in Properties.FindAll(p => p.Name == "RRULE"))
				{
					rules.Add(new RecurrencePattern(property.Value));
				}
				return rules.Count == 0 ? null : rules.ToArray();
			}
			set
			{
				Set("RRULE", "", null);
				foreach (RecurrencePattern rule in value ?? new RecurrencePattern[0])
				{
					Properties.Add(new ContentLine { Name = "RRULE", Parameters = "", Value = rule.ToString() });
				}
			}
		}

		/// <summary>An all-day event has date values (no time) for its start and end.</summary>
		public bool IsAllDay
		{
			get { return Start != null && Start.IsDate; }
			set
			{
				if (value && Start != null)
				{
					Start = new iCalDateTime(Start.Value.Date) { IsDate = true };
					End = End == null ? null : new iCalDateTime(End.Value.Date) { IsDate = true };
				}
			}
		}
	}

	public class Todo : UniqueComponent
	{
		public Todo() : base("VTODO")
		{
		}

		public iCalDateTime Due
		{
			get { return GetDate("DUE"); }
			set { SetDate("DUE", value); }
		}

		public TodoStatus Status
		{
			get { return GetValue("STATUS") == "COMPLETED" ? TodoStatus.Completed : TodoStatus.NeedsAction; }
			set { Set("STATUS", "", value == TodoStatus.Completed ? "COMPLETED" : "NEEDS-ACTION"); }
		}
	}

	/// <summary>
	/// The events or todos of a calendar; the string indexer finds one by its UID (null if none).
	/// </summary>
	public class ComponentList<T> : List<T> where T : UniqueComponent
	{
		public ComponentList(List<iCalObject> components)
		{
			foreach (iCalObject component in components)
			{
				if (component is T)
				{
					Add((T)component);
				}
			}
		}

		public T this[string uid]
		{
			get { return Find(c => c.UID == uid); }
		}
	}
}
