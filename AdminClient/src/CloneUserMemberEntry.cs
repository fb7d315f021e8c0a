using System;
using System.Data;
using System.Text;
using MideTec;


namespace AdminClient
{
    /// <summary>
    /// One membership to copy; ToString supplies the text a list shows for it, so changing its
    /// format changes what users see.
    /// </summary>
    public class CloneUserMemberEntry
    {

        /// <summary>
        /// Gets or sets the role number.
        /// </summary>
        /// <value>The role number.</value>
        public int roleNumber { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name  { get; set; }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>The login.</value>
        public string login { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloneUserMemberEntry"/> class.
        /// </summary>
        public CloneUserMemberEntry()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloneUserMemberEntry"/> class.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <param name="memberLogin">The member login.</param>
        /// <param name="memberRole">The member role.</param>
        public CloneUserMemberEntry(string memberName, string memberLogin, int memberRole )
        {
            // No values are checked, so a null name renders as just the role suffix, or as an
            // empty string for unlabelled roles.
            name = memberName;
            login = memberLogin;
            roleNumber = memberRole;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only roles 16, 17, 18, 19 and 24 get a label; any other number, including 0, falls
            // through and shows the bare name. Each label comes from the resource key
            // "Admin.RoleId" plus the number plus ".Text", so a new labelled role needs both a
            // branch here and a matching resource entry.
            if (roleNumber == 16)
            {
                return name + " (" + WebweaverResources.GetString("Admin.RoleId16.Text") + ")";
            }
            if (roleNumber == 17)
            {
                return name + " (" + WebweaverResources.GetString("Admin.RoleId17.Text") + ")";
            }
            if (roleNumber == 18)
            {
                return name + " (" + WebweaverResources.GetString("Admin.RoleId18.Text") + ")";
            }
            if (roleNumber == 19)
            {
                return name + " (" + WebweaverResources.GetString("Admin.RoleId19.Text") + ")";
            }
            if (roleNumber == 24)
            {
                return name + " (" + WebweaverResources.GetString("Admin.RoleId24.Text") + ")";
            }

            return name;
        }
    }
}
