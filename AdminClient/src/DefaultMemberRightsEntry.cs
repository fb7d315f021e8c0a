/*
 * Plain data record that pairs a member type and a role id with a list of right names.
 */
using System.Collections.Generic;

namespace AdminClient
{
    public class DefaultMemberRightsEntry
    {
        public bool DefaultsFromRoot { get; set; }

        public int MemberType { get; set; }

        public int RoleId { get; set; }

        public List<string> MemberRights { get; set; }
    }
}
