/*
 * Holds a user's login and display name for a list box; ToString returns the name so the box shows
 * it.
 */
namespace AdminClient
{
    public class InsertMemberListBoxItem
    {
        public string Name { get; set; }
        public string Login { get; set; }

        public InsertMemberListBoxItem(string UserLogin, string UserName)
        {
            Name = UserName;
            Login = UserLogin;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
