using MideTec;

namespace AdminClient
{
    /// <summary>
    /// Superklasse. Da in Webweaver Nutzer vom Typ Schüler und Lehrer dargestellt werden aber die
    /// Klasse WebweaverUser dieses nicht kann ist eine Basisklasse erforderlich.
    /// </summary>
    public class BaseUser
    {
        public int Role { get; set; }
        public string Login { get; set; }
        public string Name { get; set; }

        public BaseUser()
        {
        }
        public BaseUser(string name, string login, int role)
        {            
            this.Name = name;
            this.Login = login;
            this.Role = role;
        }
        /// <summary>
        /// Reads the keys "login", "name_hr" and "type". A missing key or a non-numeric type is
        /// swallowed, and fields set before the failure stay set. For example, without "name_hr",
        /// Login is set, Name stays null and Role stays 0.
        /// </summary>
        public BaseUser(System.Collections.Hashtable baseUser)
        {
            try
            {
                this.Login = baseUser["login"].ToString() ;
                this.Name = baseUser["name_hr"].ToString() ;
                this.Role = System.Convert.ToInt32(baseUser["type"].ToString()) ;
            }
            catch (System.Exception)
            {
            }
        }
        public BaseUser(BaseUserListItem baseUserListItem)
        {
            this.Login = baseUserListItem.Login;
            this.Name = baseUserListItem.Name;
            this.Role = baseUserListItem.Role;
        }

        /// <returns>Nutzername und -login</returns>
        public override string ToString()
        {
            // There is no space before the parenthesis, e.g. "Name(login)".
            return this.Name + "(" + this.Login + ")";
        }
    }
}
