/*
 * Holds a role id paired with a list of base rights.
 */
using System.Collections;

namespace AdminClient
{
	public class DefaultBaseRightsEntryClass
	{
		public int RoleId;
		public System.Collections.ArrayList BaseRights;
		
		public DefaultBaseRightsEntryClass()
		{
		}
	}
}
