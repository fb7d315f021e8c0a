/*
 * Keeps default quota, base-rights and member-rights lists in static properties shared
 * program-wide.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using MideTec;

namespace AdminClient
{
    public class RightsAndQuotas
    {
        public static List<AdminClient.DefaultQuotasEntry> DefaultQuotasList { get; set; }
        public static List<DefaultBaseRightsEntry> DefaultBaseRightsList { get; set; }
        public static List<DefaultMemberRightsEntry> DefaultMemberRightsList { get; set; }

        /// <summary>
        /// Each construction replaces all three shared lists with empty ones, dropping earlier
        /// contents; before the first instance they are null.
        /// </summary>
        public RightsAndQuotas()
        {
            DefaultQuotasList = new List<AdminClient.DefaultQuotasEntry>();
            DefaultBaseRightsList = new List<DefaultBaseRightsEntry>();
            DefaultMemberRightsList = new List<DefaultMemberRightsEntry>();
        }
    }
}
