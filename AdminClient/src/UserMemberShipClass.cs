/*
 * Holds membership data: one class formats list text as name with login in brackets, the other
 * stores a membership and its right lists.
 */
using System.Collections;

namespace AdminClient
{
	public class UserMembershipCheckBoxEntryClass
	{
		public string Login;
		public string Name;
		public int Role;

		
		public override string ToString()
		{
			// Name "X" and login "y" give "X (y)".
			return Name + " (" + Login + ")";
		}
	}

	public class UserMembershipEntryClass
	{
		public string Name = "";
		public string MemberOfLogin = "";
		public int MemberOfType = 0;
		public ArrayList MemberRights = null;
		public ArrayList BaseRights = null;
	}

}
