/*
 * Holds a login and a name, and ToString renders them as "Name (Login)".
 */
namespace PimSync
{
	public class CalendarComboBoxEntryClass
	{
		public string Login;
		public string Name;
		
		public CalendarComboBoxEntryClass()
		{
		}
		
		
		public override string ToString()
		{
            return this.Name + " (" + this.Login + ")";
		}
	}
}
