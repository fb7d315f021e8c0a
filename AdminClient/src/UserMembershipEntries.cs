/*
 * Two plain data classes for a user's memberships. UserMembershipEntry starts with an empty Name
 * and MemberOfLogin but with null right lists.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AdminClient {
    public class UserMembershipEntry {

        public bool UseReduceRights { get; set; }

        public int MemberOfType { get; set; }

        public string MemberOfLogin { get; set; }

        public string Name { get; set; }

        public List<string> MemberRights { get; set; }

        public List<string> BaseRights { get; set; }

        public UserMembershipEntry() {
            Name = string.Empty;
            MemberOfLogin = string.Empty;
        }
    }

    public class UserMembershipCheckBoxEntry { 
        public int Role { get; set; }
        public string Login { get; set; }
        public string Name { get; set; }
        public UserMembershipCheckBoxEntry() {
        }

        /// <summary>
        /// Name "Doe" with Login "doe@x" gives "Doe (doe@x)"; list controls that display items
        /// through ToString show this text.
        /// </summary>
        public override string ToString() {
            return Name + " (" + Login + ")";
        }
    }
}
