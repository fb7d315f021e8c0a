using System;
using System.Collections;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;

namespace PimSync
{
	public class TasksEntry : PimEntry
	{
		public string Title;
		public string Description;
		/// <summary>
		/// The Outlook and iCal overloads store 1 for done and 0 otherwise, while the Hashtable
		/// overload keeps whatever integer "completed" parses to.
		/// </summary>
		public int Completed;
		/// <summary>
		/// MinValue stands for "no date"; the field initializer and every fallback below use it.
		/// </summary>
		public DateTime StartDate = DateTime.MinValue;
		public DateTime DueDate = DateTime.MinValue;
		public string EntryId;

		public TasksEntry()
		{
		}

		/// <summary>
		/// A missing key makes the indexer return null, so ToString throws, and the catch leaves
		/// that field at its default before the next field is read.
		/// </summary>
		public static TasksEntry CreateTaskEntry(Hashtable SingleTaskEntry)
		{
			TasksEntry SingleTasksEntry = new TasksEntry();
			try
			{
				SingleTasksEntry.Title = SingleTaskEntry["title"].ToString();
			}
			catch (Exception)
			{
			}
			try
			{
				SingleTasksEntry.Description = SingleTaskEntry["description"].ToString();
				// A literal text "null" in the description is turned into an empty string.
				if (SingleTasksEntry.Description.Equals("null") == true)
				{
					SingleTasksEntry.Description = "";
				}
			}
			catch (Exception)
			{
			}
			try
			{
				SingleTasksEntry.EntryId = SingleTaskEntry["id"].ToString();
			}
			catch (Exception)
			{
			}
			try
			{
				// A non-numeric value makes Convert.ToInt32 throw, which leaves Completed at 0.
				SingleTasksEntry.Completed = System.Convert.ToInt32(SingleTaskEntry["completed"].ToString());
			}
			catch (Exception)
			{
			}
			// das Startdatum des Aufgabe
			try
			{
				// The value is read as seconds since the Unix epoch and then converted to local
				// time. For example, 86400 gives 1970-01-02 00:00 UTC, which is shifted by the
				// local offset.
				DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				double startdate = System.Convert.ToDouble(SingleTaskEntry["start_date"]);
				if (startdate.Equals(0) == true)
				{
					SingleTasksEntry.StartDate = System.DateTime.MinValue;
				}
				else
				{
					SingleTasksEntry.StartDate = start.AddSeconds(startdate).ToLocalTime();
				}
			}
			catch (Exception)
			{
				SingleTasksEntry.StartDate = System.DateTime.MinValue;
			}
			// das Fälligkeitsdatum der Aufgabe
			try
			{
				DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				double duedate = System.Convert.ToDouble(SingleTaskEntry["due_date"]);
				if (duedate.Equals(0) == true)
				{
					SingleTasksEntry.DueDate = System.DateTime.MinValue;
				}
				else
				{
					SingleTasksEntry.DueDate = start.AddSeconds(duedate).ToLocalTime();
				}
			}
			catch (Exception)
			{
				SingleTasksEntry.DueDate = System.DateTime.MinValue;
			}
			// der Autor des Aufgabeeintrages
			try
			{
				// Created and modified data share one try block, so a failure midway stops
				// everything after it. For example, a missing "modified" key leaves CreatedData
				// filled and ModifiedData not set here. The "type" value is stored as Role.
				Hashtable createddata = (Hashtable) SingleTaskEntry["created"];
				Hashtable createduserdata = (Hashtable) createddata["user"];
				SingleTasksEntry.CreatedData = new PimSyncData();
				DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				double createddate = System.Convert.ToDouble(createddata["date"]);
				SingleTasksEntry.CreatedData.Date = start.AddSeconds(createddate).ToLocalTime();
				SingleTasksEntry.CreatedData.Login = createduserdata["login"].ToString();
				SingleTasksEntry.CreatedData.Name = createduserdata["name_hr"].ToString();
				SingleTasksEntry.CreatedData.Role = System.Convert.ToInt32(createduserdata["type"].ToString());
				Hashtable modifieddata = (Hashtable) SingleTaskEntry["modified"];
				Hashtable modifieduserdata = (Hashtable) modifieddata["user"];
				SingleTasksEntry.ModifiedData = new PimSyncData();
				double modifieddate = System.Convert.ToDouble(modifieddata["date"]);
				SingleTasksEntry.ModifiedData.Date = start.AddSeconds(modifieddate).ToLocalTime();
				SingleTasksEntry.ModifiedData.Login = modifieduserdata["login"].ToString();
				SingleTasksEntry.ModifiedData.Name = modifieduserdata["name_hr"].ToString();
				SingleTasksEntry.ModifiedData.Role = System.Convert.ToInt32(modifieduserdata["type"].ToString());
			}
			catch (Exception)
			{
			}
			return (SingleTasksEntry);
		}

		/// <summary>
		/// Subject, body and EntryID are read without a guard, so an exception from them reaches
		/// the caller. Only the start and due dates fall back to MinValue.
		/// </summary>
		public static TasksEntry CreateTaskEntry(Microsoft.Office.Interop.Outlook.TaskItem SingleTaskItem)
		{
			TasksEntry SingleTasksEntry = new TasksEntry();
			// der Titel der Aufgabe
			SingleTasksEntry.Title = SingleTaskItem.Subject;
			// die Beschreibung der Aufgabe
			SingleTasksEntry.Description = SingleTaskItem.Body;
			// die Identification
			SingleTasksEntry.EntryId = SingleTaskItem.EntryID;
			// das Startdatum des Aufgabe
			try
			{
				SingleTasksEntry.StartDate = SingleTaskItem.StartDate;
			}
			catch (Exception)
			{
				SingleTasksEntry.StartDate = System.DateTime.MinValue;
			}
			// das Fälligkeitsdatum der Aufgabe
			try
			{
				SingleTasksEntry.DueDate = SingleTaskItem.DueDate;
			}
			catch (Exception)
			{
				SingleTasksEntry.DueDate = System.DateTime.MinValue;
			}
			// der Status der Aufgabe
			if (SingleTaskItem.Complete.Equals(true) == true)
			{
				SingleTasksEntry.Completed = 1;
			}
			else
			{
				SingleTasksEntry.Completed = 0;
			}
			// die Id, an der man den Typ erkennt
			SingleTasksEntry.PIMType = 3;
			// das Änderungsdatum des Aufgabe
			SingleTasksEntry.ModifiedData = new PimSyncData();
			// Outlook times are copied as they are, without the ToLocalTime conversion that the
			// other two overloads apply.
			SingleTasksEntry.ModifiedData.Date = SingleTaskItem.LastModificationTime;
			// das Erstellungsdatum des Aufgabe
			SingleTasksEntry.CreatedData = new PimSyncData();
			SingleTasksEntry.CreatedData.Date = SingleTaskItem.CreationTime;
			return (SingleTasksEntry);
		}

		/// <summary>
		/// Each field has its own try block inside an outer one, and the outer catch returns
		/// whatever was set before the failure.
		/// </summary>
		public static TasksEntry CreateTaskEntry(Todo SingleTaskItem)
		{
			TasksEntry SingleTasksEntry = new TasksEntry();
			try
			{
				try
				{
					SingleTasksEntry.Title = (string)SingleTaskItem.Summary;
				}
				catch (Exception)
				{
					SingleTasksEntry.Title = "";
				}
				try
				{
					SingleTasksEntry.Description = (string)SingleTaskItem.Description;
				}
				catch (Exception)
				{
					SingleTasksEntry.Description = "";
				}
				try
				{
					// The date goes through ToString and is parsed again with the current
					// culture's rules. A null Start throws and gives MinValue.
					SingleTasksEntry.StartDate = Convert.ToDateTime(SingleTaskItem.Start.ToString());
				}
				catch (Exception)
				{
					SingleTasksEntry.StartDate = System.DateTime.MinValue;
				}
				try
				{
					SingleTasksEntry.DueDate = Convert.ToDateTime(SingleTaskItem.Due.ToString());
				}
				catch (Exception)
				{
					SingleTasksEntry.DueDate = System.DateTime.MinValue;
				}
				try
				{
					// Any status other than Completed, including a missing status, gives 0.
					if (SingleTaskItem.Status.Equals(TodoStatus.Completed) == true)
					{
						SingleTasksEntry.Completed = 1;
					}
					else
					{
						SingleTasksEntry.Completed = 0;
					}
				}
				catch (Exception)
				{
					SingleTasksEntry.Completed = 0;
				}
				try
				{
					SingleTasksEntry.ModifiedData = new PimSyncData();
					SingleTasksEntry.ModifiedData.Date = Convert.ToDateTime(SingleTaskItem.Last_Modified.ToString()).ToLocalTime();
				}
				catch (Exception)
				{
					SingleTasksEntry.ModifiedData = new PimSyncData();
					// Unlike the start and due dates, a missing modification or creation time
					// falls back to 1970-01-01, not MinValue.
					SingleTasksEntry.ModifiedData.Date = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				}
				try
				{
					SingleTasksEntry.CreatedData = new PimSyncData();
					SingleTasksEntry.CreatedData.Date = Convert.ToDateTime(SingleTaskItem.Created.ToString()).ToLocalTime();
				}
				catch (Exception)
				{
					SingleTasksEntry.CreatedData = new PimSyncData();
					SingleTasksEntry.CreatedData.Date = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				}
				// die Id, an der man den Typ erkennt
				SingleTasksEntry.PIMType = 3;
				// die Id der Aufgabe
				SingleTasksEntry.EntryId = (string)SingleTaskItem.UID;
			}
			catch (Exception)
			{
			}
			return (SingleTasksEntry);
		}
	}
}
