/*
 * Builds the client's list of roles from received role ids, giving each one a display name,
 * default subject and body texts for external mail, and a set of capability flags. CreateRoleList
 * is the entry point: it replaces the static RoleEntryList, makes one RoleEntry per id, appends a
 * fixed Externe role and then reorders the list. Each entry's flags are computed inside the RoleId
 * setter from the AdminDataTypes.RoleNumber lookups, so RoleId must be assigned for the flags to
 * mean anything. ToString returns the name, so Windows Forms list controls showing these entries
 * display the role name.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Webweaver;
using MideTec;

#endregion

namespace AdminClient
{
    /// <summary>
    /// Daten der Rollen
    /// </summary>
    public class RoleEntry
    {

        /// <summary>
        /// Starts at -1, the same id CreateRoleList skips; until RoleId is set, every capability
        /// flag stays false.
        /// </summary>
        private int roleID = -1;
        /// <summary>
        /// Shared by all instances and replaced as a whole on each CreateRoleList call; null until
        /// the first call.
        /// </summary>
        public static List<RoleEntry> RoleEntryList { get; set; }

        #region User and Role Properties
        /// <summary>
        /// The flags below are plain auto-properties, but the RoleId setter overwrites all seven
        /// each time it runs, so values set directly before RoleId are lost.
        /// </summary>
        public bool CanBeSynchronised
        {
            get;
            set;
        }

        public bool CanCreateUsers
        {
            get;
            set;
        }

        public bool CanChangeUsers
        {
            get;
            set;
        }

        public bool CanHaveMappings
        {
            get;
            set;
        }

        public bool CanHaveModerator
        {
            get;
            set;
        }

        public bool CanHaveMemberships
        {
            get;
            set;
        }

        public bool HasBaseUser
        {
            get;
            set;
        }

        public int RoleId
        {
            get
            {
                return roleID;
            }
            set
            {
                // The id is stored before the flags are derived; each flag is true only when the
                // id equals one of the listed RoleNumber entries, so an id matching no key leaves
                // all flags false except HasBaseUser.
                roleID = value;
                // Synchronisation is limited to the keys Klasse, Lehrer and Schueler.
                CanBeSynchronised = (roleID == AdminDataTypes.RoleNumber["Klasse"]) || (roleID == AdminDataTypes.RoleNumber["Lehrer"]) || (roleID == AdminDataTypes.RoleNumber["Schueler"]);
                // Covers the person roles plus SysAdmin, Institution, the group keys and Externe,
                // but not CommunityGruppe, so the Externe entry that CreateRoleList adds gets this
                // flag.
                CanChangeUsers = (roleID == AdminDataTypes.RoleNumber["Lehrer"]) || (roleID == AdminDataTypes.RoleNumber["Schueler"]) || (roleID == AdminDataTypes.RoleNumber["Partner"])
                    || (roleID == AdminDataTypes.RoleNumber["Rolle3"]) || (roleID == AdminDataTypes.RoleNumber["Rolle4"]) || (roleID == AdminDataTypes.RoleNumber["SysAdmin"]) || (roleID == AdminDataTypes.RoleNumber["Institution"])
                    || (roleID == AdminDataTypes.RoleNumber["Gruppe"]) || (roleID == AdminDataTypes.RoleNumber["Klasse"]) || (roleID == AdminDataTypes.RoleNumber["Lerngruppe"]) || (roleID == AdminDataTypes.RoleNumber["Externe"]);
                // Unlike CanChangeUsers, this includes CommunityGruppe and excludes SysAdmin,
                // Institution and Externe.
                CanCreateUsers = (roleID == AdminDataTypes.RoleNumber["Lehrer"]) || (roleID == AdminDataTypes.RoleNumber["Schueler"]) || (roleID == AdminDataTypes.RoleNumber["Partner"])
                    || (roleID == AdminDataTypes.RoleNumber["Rolle3"]) || (roleID == AdminDataTypes.RoleNumber["Rolle4"]) || (roleID == AdminDataTypes.RoleNumber["CommunityGruppe"])
                    || (roleID == AdminDataTypes.RoleNumber["Gruppe"]) || (roleID == AdminDataTypes.RoleNumber["Klasse"]) || (roleID == AdminDataTypes.RoleNumber["Lerngruppe"]) || (roleID == AdminDataTypes.RoleNumber["Klasse"]);
                CanHaveMappings = (roleID == AdminDataTypes.RoleNumber["Lehrer"]) || (roleID == AdminDataTypes.RoleNumber["Schueler"]) || (roleID == AdminDataTypes.RoleNumber["Partner"])
                    || (roleID == AdminDataTypes.RoleNumber["Rolle3"]) || (roleID == AdminDataTypes.RoleNumber["Rolle4"]) 
                    || (roleID == AdminDataTypes.RoleNumber["Gruppe"]) || (roleID == AdminDataTypes.RoleNumber["Klasse"]) || (roleID == AdminDataTypes.RoleNumber["Lerngruppe"]);
                // Memberships go to the person roles, SysAdmin and CommunityGruppe; Gruppe, Klasse
                // and Lerngruppe are left out here even though they can have mappings.
                CanHaveMemberships = (roleID == AdminDataTypes.RoleNumber["Lehrer"]) || (roleID == AdminDataTypes.RoleNumber["Schueler"]) || (roleID == AdminDataTypes.RoleNumber["Partner"])
                    || (roleID == AdminDataTypes.RoleNumber["Rolle3"]) || (roleID == AdminDataTypes.RoleNumber["Rolle4"]) || (roleID == AdminDataTypes.RoleNumber["SysAdmin"]) || (roleID == AdminDataTypes.RoleNumber["CommunityGruppe"]);
                // Only the three group keys Gruppe, Klasse and Lerngruppe can have a moderator.
                CanHaveModerator = (roleID == AdminDataTypes.RoleNumber["Gruppe"]) || (roleID == AdminDataTypes.RoleNumber["Klasse"]) || (roleID == AdminDataTypes.RoleNumber["Lerngruppe"]);
                // Negated test: true for every id, unknown ones included, except Institution,
                // CommunityGruppe, Gruppe, Klasse and Lerngruppe; an id matching no key therefore
                // gets HasBaseUser true while every other flag is false.
                HasBaseUser = (roleID != AdminDataTypes.RoleNumber["Institution"]) && (roleID != AdminDataTypes.RoleNumber["CommunityGruppe"]) && (roleID != AdminDataTypes.RoleNumber["Gruppe"]) && (roleID != AdminDataTypes.RoleNumber["Klasse"] && (roleID != AdminDataTypes.RoleNumber["Lerngruppe"]));
                
            }
        }

        #endregion

        public string RoleName
        {
            get;
            set;
        } 

        public string ExternalMailStandardBodyText
        {
            get;
            set;
        } 
        
        public string ExternalMailStandardSubjectText
        {
            get;
            set;
        } 
        

        /// <summary>
        /// Mail texts start empty rather than null; only CreateRoleList fills them, and it skips
        /// this for the Externe entry.
        /// </summary>
        public RoleEntry()
        {
            ExternalMailStandardBodyText = String.Empty;
            ExternalMailStandardSubjectText = String.Empty;
        }

        /// <summary>
        /// Rebuilds RoleEntryList from the received ids: -1 is dropped, known ids get a localized
        /// name, unknown ids are kept with their number as name, an Externe entry is always
        /// appended, and the result is reordered.
        /// </summary>
        public static void CreateRoleList(List<int> recievedRoleIdList)
        {
            RoleEntry currentRole = null;
            // A new list is assigned up front, so earlier entries are discarded even when the
            // input is empty; in that case the result holds only the Externe entry.
            RoleEntryList = new List<RoleEntry>();
            Boolean roleFound;

            foreach (int roleId in recievedRoleIdList)
            {
                roleFound = false;
                // A fresh entry is made for every id, including -1, but it joins the list only in
                // the branches that call Add.
                currentRole = new RoleEntry();
                if (roleId == -1)
                {
                    // -1 is marked as found without adding anything, which also keeps it out of
                    // the unknown-id fallback below.
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Lehrer"])
                {
                    // Setting RoleId first computes the flags; the mail texts are then chosen from
                    // that stored id.
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Lehrer"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId0.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Schueler"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Schueler"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId1.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Partner"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Partner"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId2.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Rolle3"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Rolle3"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId3.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Rolle4"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Rolle4"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId4.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["SysAdmin"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["SysAdmin"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId15.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Institution"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Institution"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId16.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["CommunityGruppe"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["CommunityGruppe"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId17.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Gruppe"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Gruppe"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId18.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Klasse"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Klasse"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId19.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
                else if (roleId == AdminDataTypes.RoleNumber["Lerngruppe"])
                {
                    currentRole.RoleId = AdminDataTypes.RoleNumber["Lerngruppe"];
                    currentRole.RoleName = WebweaverResources.GetString("Admin.RoleId20.Text");
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }

                // Fallback for ids matching no key: the entry keeps the raw number as its display
                // name, e.g. id 42 is shown as "42", and gets whatever mail texts
                // GetExternalMailStandardTextsForRole picks for that number.
                if (!roleFound)
                {
                    currentRole.RoleId = roleId;
                    currentRole.RoleName = roleId.ToString();
                    currentRole.GetExternalMailStandardTextsForRole(currentRole.RoleId);
                    RoleEntryList.Add(currentRole);
                    roleFound = true;
                }
            }

            // Appended regardless of the input; it never gets mail texts, so its subject and body
            // stay the empty strings from the constructor.
            currentRole = new RoleEntry();
            currentRole.RoleId = AdminDataTypes.RoleNumber["Externe"];
            currentRole.RoleName = WebweaverResources.GetString("Admin.RoleIdExternal.Text");
            RoleEntryList.Add(currentRole);

            // Preferred display order for known roles; Lerngruppe and CommunityGruppe are not
            // listed, so they end up after these.
            List<int> orderedRoleIDs = new List<int>();
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Institution"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Lehrer"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Schueler"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Partner"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Rolle3"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Rolle4"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Externe"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Gruppe"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["Klasse"]);
            orderedRoleIDs.Add(AdminDataTypes.RoleNumber["SysAdmin"]);

            List<int> orderedRoleList = new List<int>();
            // Walks the preferred order and records each id present in RoleEntryList, once per
            // matching entry; preferred ids absent from the list are skipped.
            foreach (int roleIdToOrder in orderedRoleIDs)
            {
                foreach (RoleEntry currentRoleEntry in RoleEntryList)
                {
                    if (currentRoleEntry.RoleId == roleIdToOrder)
                    {
                        orderedRoleList.Add(roleIdToOrder);
                    }
                }
            }
            // A count mismatch means some entries matched no preferred id; they are appended in
            // their current list order. E.g. entries [Lehrer, Lerngruppe, Externe] give ordered
            // ids [Lehrer, Externe], count 2 against 3, so Lerngruppe is appended last.
            if (orderedRoleList.Count != RoleEntryList.Count)
            {
                foreach (RoleEntry remainingRole in RoleEntryList) 
                {
                    if (!orderedRoleList.Contains(remainingRole.RoleId))
                    {
                        orderedRoleList.Add(remainingRole.RoleId);
                    }
                }
            }
            List<RoleEntry> tmpList = new List<RoleEntry>();
            // Turns the ordered ids back into entries; with one entry per id, tmpList holds i
            // items when step i runs, so Insert(i, ...) places each entry at the end.
            for (int i = 0; i < orderedRoleList.Count; i++)
            {
                int nextId = orderedRoleList[i];
                foreach(RoleEntry role in RoleEntryList)
                {
                    if(role.RoleId == nextId)
                    {
                        tmpList.Insert(i, role);
                    }
                }    
            }
            // RoleEntryList is read throughout the reorder, so it is swapped for the sorted list
            // only here at the end.
            RoleEntryList = tmpList;
        }

        /// <summary>
        /// Chooses subject and body by comparing the id with the literals 0 to 4 rather than
        /// RoleNumber keys; any other id, negative ones included, gets the role-0 texts. Both
        /// properties are overwritten on every call.
        /// </summary>
        public void GetExternalMailStandardTextsForRole(int roleId)
        {
            if (roleId == 0)
            {
                ExternalMailStandardSubjectText = WebweaverResources.GetString("Admin.ExternalEmailSubjectTextRole0.Text");
                ExternalMailStandardBodyText = WebweaverResources.GetString("Admin.ExternalEmailBodyTextRole0.Text");
            }
            else if (roleId == 1)
            {
                ExternalMailStandardSubjectText = WebweaverResources.GetString("Admin.ExternalEmailSubjectTextRole1.Text");
                ExternalMailStandardBodyText = WebweaverResources.GetString("Admin.ExternalEmailBodyTextRole1.Text");
            }
            else if (roleId == 2)
            {
                ExternalMailStandardSubjectText = WebweaverResources.GetString("Admin.ExternalEmailSubjectTextRole2.Text");
                ExternalMailStandardBodyText = WebweaverResources.GetString("Admin.ExternalEmailBodyTextRole2.Text");
            }
            else if (roleId == 3)
            {
                ExternalMailStandardSubjectText = WebweaverResources.GetString("Admin.ExternalEmailSubjectTextRole3.Text");
                ExternalMailStandardBodyText = WebweaverResources.GetString("Admin.ExternalEmailBodyTextRole3.Text");
            }
            else if (roleId == 4)
            {
                ExternalMailStandardSubjectText = WebweaverResources.GetString("Admin.ExternalEmailSubjectTextRole4.Text");
                ExternalMailStandardBodyText = WebweaverResources.GetString("Admin.ExternalEmailBodyTextRole4.Text");
            }
            else
            {
                ExternalMailStandardSubjectText = WebweaverResources.GetString("Admin.ExternalEmailSubjectTextRole0.Text");
                ExternalMailStandardBodyText = WebweaverResources.GetString("Admin.ExternalEmailBodyTextRole0.Text");
            }
        }

        /// <summary>
        /// Returns null if RoleName was never set; CreateRoleList sets it for every entry it adds.
        /// </summary>
        public override string ToString()
        {
            return RoleName;
        }

    }
}
