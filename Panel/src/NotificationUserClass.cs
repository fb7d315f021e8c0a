/*
 * Holds a user's login, full name and numeric role, and formats them for display.
 */
namespace Panel
{
	public class NotificationUserClass
	{
        public string Login = "";
        public string FullName = "";
        public int Role;

		public NotificationUserClass()
		{}

		public override string ToString()
		{
			// Full name "A B" with login "ab" gives "A B (ab)".
			return FullName+" ("+Login+")";
		}
    }
}
