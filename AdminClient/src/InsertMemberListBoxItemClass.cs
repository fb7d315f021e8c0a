/*
 * Holds a user's login and name; the constructor takes the login first, and ToString returns only
 * the name.
 */
namespace AdminClient
{
	public class InsertMemberListBoxItemClass
	{
		public string Name;
		public string Login;

		public InsertMemberListBoxItemClass(string UserLogin,string UserName)
		{
			Name=UserName;
			Login=UserLogin;
		}

	    public override string ToString()
	    {
			return Name;
	    }
	    
	}
}
