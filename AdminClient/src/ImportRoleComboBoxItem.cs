/*
 * Serves two uses: an instance built with an id and name shows that name in a combo box, while
 * AddItem fills two dictionaries mapping role ids and names both ways.
 */
using System.Collections.Generic;
namespace AdminClient
{
    public class ImportRoleComboBoxItem
    {
        public int RoleId { get; private set; }
        public string RoleName { get; private set; }
        public override string ToString()
        {
            return this.RoleName;
        }
        public Dictionary<int, string> roleNameFromId = new Dictionary<int, string>();
        public Dictionary<string, int> roleIdFromName = new Dictionary<string, int>();
        public ImportRoleComboBoxItem()
        {
            
        }
        public ImportRoleComboBoxItem(int roleID, string roleName)
        {
            this.RoleId = roleID;
            this.RoleName = roleName;
        }
        public void AddItem(int roleID, string roleName)
        {
            // Each Add throws on a duplicate key, and a repeated name throws only at the second
            // Add, after its id entry was stored.
            this.roleNameFromId.Add(roleID, roleName);
            this.roleIdFromName.Add(roleName, roleID);
        }
    }
}
