namespace AdminClient
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Default right entry for the mac - dac model implemented by the database
    /// </summary>
    public class DefaultBaseRightsEntry
    {
        /// <summary>
        /// BaseRights starts as null. Callers must assign a list before adding rights.
        /// </summary>
        public DefaultBaseRightsEntry() {}

        /// <summary>
        /// Role of this rights entry
        /// </summary>
        public Int32 RoleId { get; set; }

        /// <summary>
        /// List of rights for this basic entry.
        /// </summary>
        public List<string> BaseRights { get; set; }
    }

    /// <summary>
    /// Default right entry for mac - dac given by the database.
    /// </summary>
    public class MaxBaseRightsEntry
    {
        /// <summary>
        /// MaxBaseRightsList starts as null and must be assigned before use.
        /// </summary>
        public MaxBaseRightsEntry() { }

        public Int32 type { get; set; }

        /// <summary>
        /// List with all given Rights for the current entry.
        /// </summary>
        public List<string> MaxBaseRightsList { get; set; }
    }

    public class UserCreationInformation
    {
        /// <summary>
        /// Login and Name start as empty strings rather than null. CreationTime starts at
        /// DateTime.MinValue, and RoleId at 0.
        /// </summary>
        public UserCreationInformation()
        {
            Login = string.Empty;
            Name = string.Empty;
            CreationTime = DateTime.MinValue;
        }
        public Int32 RoleId { get; set; }
        public string Login { get; set; }

        public string Name { get; set; }

        public DateTime CreationTime { get; set; }
    }
}
