/*
 * Holds a role id and its name; ToString returns only the name for display.
 */
namespace AdminClient
{
	public class ImportRoleComboBoxItemClass
	{
		public int RoleId;
		public string RoleName;
		
		public ImportRoleComboBoxItemClass()
		{
		}
		
		public override string ToString()
        {
			return RoleName;
        }
	}
}
