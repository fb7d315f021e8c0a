/*
 * Holds a user's role id, name and login, and shows the user as the name followed by the matching
 * role text.
 */
using System;
namespace AdminClient
{
    public class BaseUserListItem
    {
        public int Role { get; set; }
        public string Name { get; set; }
        public string Login { get; set; }
        public override string ToString()
        {
            string tmp = String.Empty;
            foreach (RoleEntry re in RoleEntry.RoleEntryList)
            {
                if (re.RoleId == this.Role)
                {
                    tmp = re.ToString();
                    break;
                }
            }
            // If no entry in RoleEntry.RoleEntryList matches Role, tmp stays empty and the text
            // ends in " ()".
            return this.Name + " (" + tmp + ")";
        }
    }
}
