/*
 * Holds a moderator's role, name and login, with both strings starting empty rather than null, and
 * displays itself as "Name (Login)".
 */
using System.Windows.Forms;

using MideTec;

namespace AdminClient
{
	public class ModeratorListItem
	{
		public int Role { get; set; }
		public string Name { get; set; }
		public string Login { get; set; }
		public ModeratorListItem()
		{
			Login = string.Empty;
			Name = string.Empty;
		}
		public override string ToString()
		{
			return Name + " (" + Login + ")";
		}
	}
}
