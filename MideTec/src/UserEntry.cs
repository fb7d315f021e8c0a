/*
 * Holds a user's name, login, role id and a date; name and login start empty, not null.
 */
using System;

namespace MideTec
{
	public class UserEntry
	{
		public UserEntry()

		{
			Name = string.Empty;
			Login = string.Empty;
		}

		#region Public Properties

		public int RoleId {
			get; set;
		}

		public string Name {
			get; set;
		}

		public string Login {
			get; set;

		}

		public DateTime Date {

			get; set;
		}

		#endregion Public Properties
	}
}
