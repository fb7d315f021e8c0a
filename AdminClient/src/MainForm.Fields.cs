/*
 * Declares the controls of the main administration window and four state fields; nothing here
 * creates an object, so every control field stays null and every value field keeps its default
 * until the class assigns it. The declarations describe a member list view with column headers,
 * combo boxes and radio-button sets for institution, filter, mapping and synchronisation choices,
 * a classic main menu, a context menu and a status strip. Two status fields are public so code
 * outside the form can reach them, while every other field is private.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace AdminClient
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        // Required designer variable
        private System.ComponentModel.IContainer components;

        #region Fields
        /// <summary>
        /// Four column headers are declared; a ColumnHeader shows nothing until it is added to a
        /// ListView's Columns collection, and the on-screen column order follows that collection,
        /// not the order of these declarations.
        /// </summary>
        private System.Windows.Forms.ColumnHeader LoginColumnHeader;
        private System.Windows.Forms.ColumnHeader MemberColumnHeader;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader RoleColumnHeader;
        private System.Windows.Forms.ComboBox InstitutionComboBox;
        private System.Windows.Forms.ComboBox FilterComboBox;
        private System.Windows.Forms.ComboBox MappingAComboBox;
        private System.Windows.Forms.ComboBox MappingBComboBox;
        private System.Windows.Forms.ContextMenuStrip MemberListContextMenu;
        private System.Windows.Forms.GroupBox FilterGroupBox;
        private System.Windows.Forms.GroupBox InstitutionGroupBox;
        private System.Windows.Forms.GroupBox MainGroupBox;
        private System.Windows.Forms.GroupBox MappingGroupBox;
        private System.Windows.Forms.Label NumberOfMembersLabel;
        private System.Windows.Forms.ListView memberListView;
        /// <summary>
        /// These MenuItem fields come from the MainMenu family, which differs from the
        /// ToolStripMenuItem family further down: a MenuItem nests only under a Menu such as
        /// MainMenu, while a ToolStripMenuItem nests only under a ToolStrip such as a
        /// ContextMenuStrip or under another tool strip item, so an entry moved between the two
        /// menus must change type.
        /// </summary>
        private System.Windows.Forms.MenuItem AddExternalMemberMenuItem;
        private System.Windows.Forms.MenuItem AddMemberToClassMenuItem;
        private System.Windows.Forms.MenuItem AddMemberToGroupMenuItem;
        private System.Windows.Forms.MenuItem ChangeUserMenuItem;
        private System.Windows.Forms.MenuItem ClassMenuItem;
        private System.Windows.Forms.MenuItem EraseExternalMemberMenuItem;
        private System.Windows.Forms.MenuItem EraseMenuItem;
        private System.Windows.Forms.MenuItem ExportMemberListMenuItem;
        private System.Windows.Forms.MenuItem GroupMenuItem;
        private System.Windows.Forms.MenuItem HelpMenuItem;
        private System.Windows.Forms.MenuItem ImportMemberListMenuItem;
        private System.Windows.Forms.MenuItem InformationMenuItem;
        private System.Windows.Forms.MenuItem LicenseMenuItem;
        private System.Windows.Forms.MainMenu MainMenu1;
        private System.Windows.Forms.MenuItem ManageMappingsMenuItem;
        private System.Windows.Forms.MenuItem MembersMenuItem;
        private System.Windows.Forms.MenuItem ImportExportMenuItem;
        private System.Windows.Forms.MenuItem MappingsMenuItem;
        private System.Windows.Forms.MenuItem NewMemberMenuItem;
        private System.Windows.Forms.MenuItem RenewMemberListMenuItem;
        private System.Windows.Forms.MenuItem SearchMemberListMenuItem;
        private System.Windows.Forms.MenuItem ShowClassesMemberMenuItem;
        private System.Windows.Forms.MenuItem ShowGroupMembersMenuItem;
        private System.Windows.Forms.MenuItem SynchronizeMemberListMenuItem;
        /// <summary>
        /// RadioButtons clear each other automatically only among siblings that share one parent
        /// control, so these four mapping choices behave as a single either-or set only while they
        /// sit in the same container.
        /// </summary>
        private System.Windows.Forms.RadioButton BothMappingRadioButton;
        private System.Windows.Forms.RadioButton OnlyAMappingRadioButton;
        private System.Windows.Forms.RadioButton OnlyBMappingRadioButton;
        /// <summary>
        /// Public, unlike the other controls, so code outside the form can reach the status strip
        /// directly.
        /// </summary>
        public System.Windows.Forms.StatusStrip MainStatusStrip;
        private System.Windows.Forms.ToolStripMenuItem EraseContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EraseExternalMemberContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InfoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CreateNewUserAsSelectedUserMenuItem;
        private System.Windows.Forms.ToolStripMenuItem GroupsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddMemberToGroupsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowGroupsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClassesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddMemberToClassesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowClassesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InsertSeveralMembersIntoGroupOrClassMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeMappingsForSelectedMembersMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyLoginNamesToClipboardMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InstitutionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddMemberToInstitutionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddExternalMemberToInstitutionItem;
        private System.Windows.Forms.ToolStripMenuItem ImportMembersToInstitutionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExportMembersFromInstitutionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InstitutionDefaultSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem GroupOrClassDefaultSettingsMenuItem;
        /// <summary>
        /// Also public, giving outside code direct access to the status label text without going
        /// through the strip's item collection.
        /// </summary>
        public System.Windows.Forms.ToolStripStatusLabel MainStatusBar;
        private System.Windows.Forms.RadioButton WithoutMappingRadioButton;
        private System.Windows.Forms.GroupBox SyncGroupBox;
        /// <summary>
        /// These three synchronisation choices follow the same rule as the mapping set: they
        /// exclude each other only while they share one parent control.
        /// </summary>
        private System.Windows.Forms.RadioButton ShowAllMembersRadioButton;
        private System.Windows.Forms.RadioButton ShowSynchronisedMembersRadioButton;
        private System.Windows.Forms.RadioButton ShowNotSynchronisedMembersRadioButton;
        /// <summary>
        /// Until assigned, these bools start false and these ints start at zero, since C# gives
        /// every field its type's default value.
        /// </summary>
        private bool formMovedOverBound;
        private bool searchResultsShowing;
        private int memberCounter;
        private int notSyncedUser;
        #endregion
    }
}
