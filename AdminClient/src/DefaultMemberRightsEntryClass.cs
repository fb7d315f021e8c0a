/*
 * Pairs a role id and a member type with a list of member rights.
 */
using System.Collections;

namespace AdminClient
{
	public class DefaultMemberRightsEntryClass
	{
		public int RoleId;
		public int MemberType;
		public System.Collections.ArrayList MemberRights;
		
		public DefaultMemberRightsEntryClass()
		{
		}
	}
}
