/*
 * Defines the role names used by the admin client and two matching number assignments for them.
 * roleItems builds a fresh ImportRoleComboBoxItem from number and name pairs, and RoleNumber maps
 * each name back to its number. Both use the same table: 0 to 24 in declaration order, and 99 for
 * Externe. A role that is added or renumbered must be changed in both places.
 */
using System.Collections.Generic;
using ImportExport;

namespace AdminClient
{
    public class AdminDataTypes
    {
        /// <summary>
        /// Each constant is both the text passed to roleItems and a key in RoleNumber, so the
        /// values must stay distinct. A duplicate value makes RoleNumber's initializer throw on the
        /// repeated key when the class is first used.
        /// </summary>
        public const string Lehrer = "Lehrer";
        public const string Schueler = "Schueler";
        public const string Partner = "Partner";
        public const string Rolle3 = "Rolle3";
        public const string Rolle4 = "Rolle4";
        public const string Rolle5 = "Rolle5";
        public const string Rolle6 = "Rolle6";
        public const string Rolle7 = "Rolle7";
        public const string Rolle8 = "Rolle8";
        public const string Rolle9 = "Rolle9";
        public const string Rolle10 = "Rolle10";
        public const string Rolle11 = "Rolle11";
        public const string Rolle12 = "Rolle12";
        public const string Rolle13 = "Rolle13";
        public const string Rolle14 = "Rolle14";
        public const string SysAdmin = "SysAdmin";
        public const string Institution = "Institution";
        public const string CommunityGruppe = "CommunityGruppe";
        public const string Gruppe = "Gruppe";
        public const string Klasse = "Klasse";
        public const string Lerngruppe = "Lerngruppe";
        public const string Rolle21 = "Rolle21";
        public const string Rolle22 = "Rolle22";
        public const string Rolle23 = "Rolle23";
        public const string Rolle24 = "Rolle24";
        public const string Externe = "Externe";

        /// <summary>
        /// Returns a new instance on every call, so a caller can change its copy without affecting
        /// others. The numbers passed to AddItem are the same ones RoleNumber holds.
        /// </summary>
        public static ImportRoleComboBoxItem roleItems()
        {
            ImportRoleComboBoxItem roleItem = new ImportRoleComboBoxItem();
            roleItem.AddItem(0, Lehrer);
            roleItem.AddItem(1, Schueler);
            roleItem.AddItem(2, Partner);
            roleItem.AddItem(3, Rolle3);
            roleItem.AddItem(4, Rolle4);
            roleItem.AddItem(5, Rolle5);
            roleItem.AddItem(6, Rolle6);
            roleItem.AddItem(7, Rolle7);
            roleItem.AddItem(8, Rolle8);
            roleItem.AddItem(9, Rolle9);
            roleItem.AddItem(10, Rolle10);
            roleItem.AddItem(11, Rolle11);
            roleItem.AddItem(12, Rolle12);
            roleItem.AddItem(13, Rolle13);
            roleItem.AddItem(14, Rolle14);
            roleItem.AddItem(15, SysAdmin);
            roleItem.AddItem(16, Institution);
            roleItem.AddItem(17, CommunityGruppe);
            roleItem.AddItem(18, Gruppe);
            roleItem.AddItem(19, Klasse);
            roleItem.AddItem(20, Lerngruppe);
            roleItem.AddItem(21, Rolle21);
            roleItem.AddItem(22, Rolle22);
            roleItem.AddItem(23, Rolle23);
            roleItem.AddItem(24, Rolle24);
            // Externe sits outside the 0 to 24 run, and no role here is given a number from 25 to
            // 98.
            roleItem.AddItem(99, Externe);
            return roleItem;
        }

        /// <summary>
        /// Reverse lookup from role name to number, shared by all callers. Reading an unknown name
        /// through the indexer throws KeyNotFoundException, so names from outside input need
        /// TryGetValue.
        /// </summary>
        public static Dictionary<string, int> RoleNumber =
            new Dictionary<string, int>
            {
                {Lehrer, 0},
                {Schueler,1},
                {Partner,2},
                {Rolle3,3}, 
                {Rolle4,4},
                {Rolle5,5},
                {Rolle6,6},
                {Rolle7,7},
                {Rolle8,8},
                {Rolle9,9},
                {Rolle10,10},
                {Rolle11,11},
                {Rolle12,12},
                {Rolle13,13},
                {Rolle14,14},
                {SysAdmin,15},
                {Institution,16},
                {CommunityGruppe,17},
                {Gruppe,18},
                {Klasse,19},
                {Lerngruppe,20},
                {Rolle21,21},
                {Rolle22,22},
                {Rolle23,23},
                {Rolle24,24},
                {Externe,99}
            };
    }
}
