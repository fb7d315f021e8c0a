using System;
using System.Collections;
using Microsoft.Office.Interop.Outlook;
using MideTec;

namespace PimSync
{
	/// <summary>
	/// A task in one common shape, filled from a server entry, an Outlook TaskItem or an iCal
	/// todo, so that both sides can be compared.
	/// </summary>
	public class TasksEntry : PimEntry
	{
		public TasksEntry()
		{
			this.Title = String.Empty;
			this.Description = String.Empty;
			this.StartDate = DateTime.MinValue;
			this.DueDate = DateTime.MinValue;
		}

		public string Title { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// 1 when the task is done, else 0.
		/// </summary>
		public int Completed { get; set; }

		/// <summary>
		/// DateTime.MinValue when the task has no start.
		/// </summary>
		public DateTime StartDate { get; set; }

		/// <summary>
		/// DateTime.MinValue when the task has no due date.
		/// </summary>
		public DateTime DueDate { get; set; }

		public string EntryId { get; set; }

		/// <summary>
		/// Builds an entry from a server record (focus "tasks"); start_date and due_date are Unix
		/// seconds, 0 for none.
		/// </summary>
		public static TasksEntry CreateTaskEntry(Hashtable singleTaskEntry)
		{
			TasksEntry tasksEntry = new TasksEntry();
			tasksEntry.EntryId = singleTaskEntry["id"].ToString();
			if (singleTaskEntry["title"] != null)
			{
				tasksEntry.Title = singleTaskEntry["title"].ToString();
			}
			// A missing value arrives as the text "null".
			if (singleTaskEntry["description"] != null && singleTaskEntry["description"].ToString() != "null")
			{
				tasksEntry.Description = singleTaskEntry["description"].ToString();
			}
			try
			{
				tasksEntry.Completed = Convert.ToInt32(singleTaskEntry["completed"].ToString());
			}
			catch (System.Exception)
			{
			}
			tasksEntry.StartDate = GetDateFromUnix(singleTaskEntry["start_date"]);
			tasksEntry.DueDate = GetDateFromUnix(singleTaskEntry["due_date"]);
			tasksEntry.PIMType = (int)SyncObjectType.TaskEntry;

			try
			{
				Hashtable created = (Hashtable)singleTaskEntry["created"];
				Hashtable createdUser = (Hashtable)created["user"];

				tasksEntry.CreatedData = new PimSyncData();
				tasksEntry.CreatedData.Date = DateTimeHandler.GetLocalDateTimeFromUnix(created["date"].ToString());
				tasksEntry.CreatedData.Login = createdUser["login"].ToString();
				tasksEntry.CreatedData.Name = createdUser["name_hr"].ToString();
				tasksEntry.CreatedData.Role = Convert.ToInt32(createdUser["type"].ToString());

				Hashtable modified = (Hashtable)singleTaskEntry["modified"];
				Hashtable modifiedUser = (Hashtable)modified["user"];

				tasksEntry.ModifiedData = new PimSyncData();
				tasksEntry.ModifiedData.Date = DateTimeHandler.GetLocalDateTimeFromUnix(modified["date"].ToString());
				tasksEntry.ModifiedData.Login = modifiedUser["login"].ToString();
				tasksEntry.ModifiedData.Name = modifiedUser["name_hr"].ToString();
				tasksEntry.ModifiedData.Role = Convert.ToInt32(modifiedUser["type"].ToString());
			}
			catch (System.Exception)
			{
			}
			return tasksEntry;
		}

		/// <summary>
		/// Builds an entry from an Outlook task.
		/// </summary>
		public static TasksEntry CreateTaskEntry(TaskItem singleTaskItem)
		{
			TasksEntry tasksEntry = new TasksEntry();
			tasksEntry.Title = singleTaskItem.Subject;
			tasksEntry.Description = singleTaskItem.Body;
			tasksEntry.EntryId = singleTaskItem.EntryID;
			tasksEntry.StartDate = singleTaskItem.StartDate;
			tasksEntry.DueDate = singleTaskItem.DueDate;
			tasksEntry.Completed = singleTaskItem.Complete ? 1 : 0;
			tasksEntry.PIMType = (int)SyncObjectType.TaskEntry;
			tasksEntry.ModifiedData = new PimSyncData();
			tasksEntry.ModifiedData.Date = singleTaskItem.LastModificationTime;
			tasksEntry.CreatedData = new PimSyncData();
			tasksEntry.CreatedData.Date = singleTaskItem.CreationTime;
			return tasksEntry;
		}

		/// <summary>
		/// Builds an entry from an iCalendar todo. Missing time stamps become 1970-01-01, as for
		/// calendar events, so that they never count as a change.
		/// </summary>
		public static TasksEntry CreateTaskEntry(DDay.iCal.Components.Todo singleTodo)
		{
			TasksEntry tasksEntry = new TasksEntry();
			DateTime dtDefault = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			tasksEntry.EntryId = singleTodo.UID;
			tasksEntry.Title = singleTodo.Summary ?? String.Empty;
			tasksEntry.Description = singleTodo.Description ?? String.Empty;
			if (singleTodo.Start != null)
			{
				tasksEntry.StartDate = Convert.ToDateTime(singleTodo.Start.ToString());
			}
			if (singleTodo.Due != null)
			{
				tasksEntry.DueDate = Convert.ToDateTime(singleTodo.Due.ToString());
			}
			tasksEntry.Completed = singleTodo.Status == DDay.iCal.DataTypes.TodoStatus.Completed ? 1 : 0;
			tasksEntry.PIMType = (int)SyncObjectType.TaskEntry;
			tasksEntry.CreatedData = new PimSyncData();
			tasksEntry.CreatedData.Date = singleTodo.Created != null ? Convert.ToDateTime(singleTodo.Created.ToString()).ToLocalTime() : dtDefault;
			tasksEntry.ModifiedData = new PimSyncData();
			tasksEntry.ModifiedData.Date = singleTodo.Last_Modified != null ? Convert.ToDateTime(singleTodo.Last_Modified.ToString()).ToLocalTime() : tasksEntry.CreatedData.Date;
			return tasksEntry;
		}

		/// <summary>
		/// Unix seconds to local time; 0, a missing or an unreadable value give DateTime.MinValue.
		/// </summary>
		private static DateTime GetDateFromUnix(object unixSeconds)
		{
			try
			{
				if (unixSeconds != null && Convert.ToDouble(unixSeconds.ToString()) != 0)
				{
					return DateTimeHandler.GetLocalDateTimeFromUnix(unixSeconds.ToString());
				}
			}
			catch (System.Exception)
			{
			}
			return DateTime.MinValue;
		}
	}
}
