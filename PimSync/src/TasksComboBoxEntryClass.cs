/*
 * Pairs a login with a display name, and ToString renders "Name (Login)", e.g. "Ann (ann1)".
 */
namespace PimSync
{
	public class TasksComboBoxEntryClass
	{
		public string Login;
		public string Name;

		public TasksComboBoxEntryClass()
		{
		}

		public override string ToString()
		{
			return this.Name + " (" + this.Login + ")";
		}
	}
}
