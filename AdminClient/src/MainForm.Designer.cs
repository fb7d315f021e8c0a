using System;
using System.Windows.Forms;

namespace AdminClient
{
    public partial class MainForm : Form
    {
        #region Windows Form Designer generated code
        /// <summary> 
        ///   Required method for Designer support - do not modify 
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AddExternalMemberMenuItem = new System.Windows.Forms.MenuItem();
            AddExternalMemberToInstitutionItem = new System.Windows.Forms.ToolStripMenuItem();
            AddMemberToClassMenuItem = new System.Windows.Forms.MenuItem();
            AddMemberToClassesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddMemberToGroupMenuItem = new System.Windows.Forms.MenuItem();
            AddMemberToGroupsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddMemberToInstitutionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ExportMembersFromInstitutionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            GroupOrClassDefaultSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ImportMembersToInstitutionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            InstitutionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            LoginColumnHeader = new System.Windows.Forms.ColumnHeader();
            MainGroupBox = new System.Windows.Forms.GroupBox();
            memberListView = new System.Windows.Forms.ListView();
            NameColumn = new System.Windows.Forms.ColumnHeader();
            RoleColumnHeader = new System.Windows.Forms.ColumnHeader();
            MemberListContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            InfoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            GroupsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ShowGroupsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ClassesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ShowClassesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ChangeContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            InstitutionDefaultSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            CreateNewUserAsSelectedUserMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ChangeMappingsForSelectedMembersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            InsertSeveralMembersIntoGroupOrClassMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            EraseContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            EraseExternalMemberContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            CopyLoginNamesToClipboardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            MemberColumnHeader = new System.Windows.Forms.ColumnHeader();
            MappingsMenuItem = new System.Windows.Forms.MenuItem();
            ManageMappingsMenuItem = new System.Windows.Forms.MenuItem();
            InformationMenuItem = new System.Windows.Forms.MenuItem();
            LicenseMenuItem = new System.Windows.Forms.MenuItem();
            MembersMenuItem = new System.Windows.Forms.MenuItem();
            NewMemberMenuItem = new System.Windows.Forms.MenuItem();
            ChangeUserMenuItem = new System.Windows.Forms.MenuItem();
            EraseMenuItem = new System.Windows.Forms.MenuItem();
            EraseExternalMemberMenuItem = new System.Windows.Forms.MenuItem();
            SearchMemberListMenuItem = new System.Windows.Forms.MenuItem();
            RenewMemberListMenuItem = new System.Windows.Forms.MenuItem();
            HelpMenuItem = new System.Windows.Forms.MenuItem();
            ImportExportMenuItem = new System.Windows.Forms.MenuItem();
            ImportMemberListMenuItem = new System.Windows.Forms.MenuItem();
            ExportMemberListMenuItem = new System.Windows.Forms.MenuItem();
            SynchronizeMemberListMenuItem = new System.Windows.Forms.MenuItem();
            InstitutionComboBox = new System.Windows.Forms.ComboBox();
            ShowGroupMembersMenuItem = new System.Windows.Forms.MenuItem();
            FilterComboBox = new System.Windows.Forms.ComboBox();
            OnlyBMappingRadioButton = new System.Windows.Forms.RadioButton();
            ClassMenuItem = new System.Windows.Forms.MenuItem();
            ShowClassesMemberMenuItem = new System.Windows.Forms.MenuItem();
            InstitutionGroupBox = new System.Windows.Forms.GroupBox();
            NumberOfMembersLabel = new System.Windows.Forms.Label();
            OnlyAMappingRadioButton = new System.Windows.Forms.RadioButton();
            MappingAComboBox = new System.Windows.Forms.ComboBox();
            MainMenu1 = new System.Windows.Forms.MainMenu(components);
            GroupMenuItem = new System.Windows.Forms.MenuItem();
            MappingGroupBox = new System.Windows.Forms.GroupBox();
            WithoutMappingRadioButton = new System.Windows.Forms.RadioButton();
            BothMappingRadioButton = new System.Windows.Forms.RadioButton();
            MappingBComboBox = new System.Windows.Forms.ComboBox();
            FilterGroupBox = new System.Windows.Forms.GroupBox();
            MainStatusBar = new System.Windows.Forms.ToolStripStatusLabel();
            MainStatusStrip = new System.Windows.Forms.StatusStrip();
            SyncGroupBox = new System.Windows.Forms.GroupBox();
            ShowNotSynchronisedMembersRadioButton = new System.Windows.Forms.RadioButton();
            ShowSynchronisedMembersRadioButton = new System.Windows.Forms.RadioButton();
            ShowAllMembersRadioButton = new System.Windows.Forms.RadioButton();
            MainGroupBox.SuspendLayout();
            MemberListContextMenu.SuspendLayout();
            InstitutionGroupBox.SuspendLayout();
            MappingGroupBox.SuspendLayout();
            FilterGroupBox.SuspendLayout();
            MainStatusStrip.SuspendLayout();
            SyncGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // AddExternalMemberMenuItem
            // 
            AddExternalMemberMenuItem.Index = 3;
            AddExternalMemberMenuItem.Text = "Externes Mitglied hinzufügen";
            AddExternalMemberMenuItem.Click += AddExternalMemberItemClicked;
            // 
            // AddExternalMemberToInstitutionItem
            // 
            AddExternalMemberToInstitutionItem.Name = "AddExternalMemberToInstitutionItem";
            AddExternalMemberToInstitutionItem.Size = new System.Drawing.Size(223, 22);
            AddExternalMemberToInstitutionItem.Text = "Externes Mitglied hinzufügen";
            AddExternalMemberToInstitutionItem.Click += AddExternalMemberItemClicked;
            // 
            // AddMemberToClassMenuItem
            // 
            AddMemberToClassMenuItem.Index = 1;
            AddMemberToClassMenuItem.Text = "Mitglieder hinzufügen";
            // 
            // AddMemberToClassesMenuItem
            // 
            AddMemberToClassesMenuItem.Name = "AddMemberToClassesMenuItem";
            AddMemberToClassesMenuItem.Size = new System.Drawing.Size(187, 22);
            AddMemberToClassesMenuItem.Text = "Mitglieder hinzufügen";
            AddMemberToClassesMenuItem.Click += AddMemberToClassMenuItemClicked;
            // 
            // AddMemberToGroupMenuItem
            // 
            AddMemberToGroupMenuItem.Index = 1;
            AddMemberToGroupMenuItem.Text = "Mitglieder hinzufügen";
            AddMemberToGroupMenuItem.Click += AddMemberToGroupMenuItemClicked;
            // 
            // AddMemberToGroupsMenuItem
            // 
            AddMemberToGroupsMenuItem.Name = "AddMemberToGroupsMenuItem";
            AddMemberToGroupsMenuItem.Size = new System.Drawing.Size(187, 22);
            AddMemberToGroupsMenuItem.Text = "Mitglieder hinzufügen";
            AddMemberToGroupsMenuItem.Click += AddMemberToGroupMenuItemClicked;
            // 
            // AddMemberToInstitutionMenuItem
            // 
            AddMemberToInstitutionMenuItem.Name = "AddMemberToInstitutionMenuItem";
            AddMemberToInstitutionMenuItem.Size = new System.Drawing.Size(223, 22);
            AddMemberToInstitutionMenuItem.Text = "Mitglied anlegen";
            AddMemberToInstitutionMenuItem.Click += NewMemberMenuItemClicked;
            // 
            // ExportMembersFromInstitutionMenuItem
            // 
            ExportMembersFromInstitutionMenuItem.Name = "ExportMembersFromInstitutionMenuItem";
            ExportMembersFromInstitutionMenuItem.Size = new System.Drawing.Size(223, 22);
            ExportMembersFromInstitutionMenuItem.Text = "Mitgliederliste exportieren";
            ExportMembersFromInstitutionMenuItem.Click += ExportMemberListMenuItemClicked;
            // 
            // GroupOrClassDefaultSettingsMenuItem
            // 
            GroupOrClassDefaultSettingsMenuItem.Name = "GroupOrClassDefaultSettingsMenuItem";
            GroupOrClassDefaultSettingsMenuItem.Size = new System.Drawing.Size(385, 22);
            GroupOrClassDefaultSettingsMenuItem.Text = "Voreinstellungen";
            GroupOrClassDefaultSettingsMenuItem.Visible = false;
            GroupOrClassDefaultSettingsMenuItem.Click += GroupOrClassDefaultSettingsMenuItemClicked;
            // 
            // ImportMembersToInstitutionMenuItem
            // 
            ImportMembersToInstitutionMenuItem.Name = "ImportMembersToInstitutionMenuItem";
            ImportMembersToInstitutionMenuItem.Size = new System.Drawing.Size(223, 22);
            ImportMembersToInstitutionMenuItem.Text = "Mitgliederliste importieren";
            ImportMembersToInstitutionMenuItem.Click += ImportMemberListMenuItemClicked;
            // 
            // InstitutionMenuItem
            // 
            InstitutionMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            AddMemberToInstitutionMenuItem,
            AddExternalMemberToInstitutionItem,
            ImportMembersToInstitutionMenuItem,
            ExportMembersFromInstitutionMenuItem});
            InstitutionMenuItem.Name = "InstitutionMenuItem";
            InstitutionMenuItem.Size = new System.Drawing.Size(385, 22);
            InstitutionMenuItem.Text = "Mitglieder";
            InstitutionMenuItem.Visible = false;
            // 
            // LoginColumnHeader
            // 
            LoginColumnHeader.Text = "Login";
            LoginColumnHeader.Width = 174;
            // 
            // MainGroupBox
            // 
            MainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            MainGroupBox.Controls.Add(memberListView);
            MainGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            MainGroupBox.Location = new System.Drawing.Point(24, 138);
            MainGroupBox.Name = "MainGroupBox";
            MainGroupBox.Size = new System.Drawing.Size(715, 265);
            MainGroupBox.TabIndex = 11;
            MainGroupBox.TabStop = false;
            MainGroupBox.Text = "Mitgliederliste";
            // 
            // memberListView
            // 
            memberListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            memberListView.AutoArrange = false;
            memberListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            NameColumn,
            LoginColumnHeader,
            RoleColumnHeader});
            memberListView.ContextMenuStrip = MemberListContextMenu;
            memberListView.Dock = System.Windows.Forms.DockStyle.Fill;
            memberListView.FullRowSelect = true;
            memberListView.GridLines = true;
            memberListView.Location = new System.Drawing.Point(3, 16);
            memberListView.Name = "memberListView";
            memberListView.Size = new System.Drawing.Size(709, 246);
            memberListView.TabIndex = 12;
            memberListView.UseCompatibleStateImageBehavior = false;
            memberListView.View = System.Windows.Forms.View.Details;
            memberListView.ColumnClick += ListViewColumnClicked;
            memberListView.SelectedIndexChanged += MemberListViewSelectedIndexChanged;
            memberListView.DoubleClick += MemberListViewDoubleClick;
            memberListView.KeyDown += MemberListViewKeyDown;
            // 
            // NameColumn
            // 
            NameColumn.Text = "Name";
            NameColumn.Width = 170;
            // 
            // RoleColumnHeader
            // 
            RoleColumnHeader.Text = "Rolle";
            RoleColumnHeader.Width = 65;
            // 
            // MemberListContextMenu
            // 
            MemberListContextMenu.Items.AddRange(new ToolStripItem[] {
            InfoMenuItem,
            GroupsMenuItem,
            ClassesMenuItem,
            InstitutionMenuItem,
            ChangeContextMenuItem,
            InstitutionDefaultSettingsMenuItem,
            GroupOrClassDefaultSettingsMenuItem,
            CreateNewUserAsSelectedUserMenuItem,
            ChangeMappingsForSelectedMembersMenuItem,
            InsertSeveralMembersIntoGroupOrClassMenuItem,
            EraseContextMenuItem,
            EraseExternalMemberContextMenuItem,
            CopyLoginNamesToClipboardMenuItem});
            MemberListContextMenu.Name = "MemberListContextMenu";
            MemberListContextMenu.Size = new System.Drawing.Size(386, 290);
            MemberListContextMenu.Opening += MemberListContextMenuOpening;
            // 
            // InfoMenuItem
            // 
            InfoMenuItem.Enabled = false;
            InfoMenuItem.Name = "InfoMenuItem";
            InfoMenuItem.Size = new System.Drawing.Size(385, 22);
            InfoMenuItem.Text = "Info";
            InfoMenuItem.Click += InfoContextMenuItemClicked;
            // 
            // GroupsMenuItem
            // 
            GroupsMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            ShowGroupsMenuItem,
            AddMemberToGroupsMenuItem});
            GroupsMenuItem.Name = "GroupsMenuItem";
            GroupsMenuItem.Size = new System.Drawing.Size(385, 22);
            GroupsMenuItem.Text = "Mitglieder";
            GroupsMenuItem.Visible = false;
            // 
            // ShowGroupsMenuItem
            // 
            ShowGroupsMenuItem.Name = "ShowGroupsMenuItem";
            ShowGroupsMenuItem.Size = new System.Drawing.Size(187, 22);
            ShowGroupsMenuItem.Text = "Mitgliederliste";
            ShowGroupsMenuItem.Click += ShowGroupMemberMenuItemClicked;
            // 
            // ClassesMenuItem
            // 
            ClassesMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            ShowClassesMenuItem,
            AddMemberToClassesMenuItem});
            ClassesMenuItem.Name = "ClassesMenuItem";
            ClassesMenuItem.Size = new System.Drawing.Size(385, 22);
            ClassesMenuItem.Text = "Mitglieder";
            ClassesMenuItem.Visible = false;
            // 
            // ShowClassesMenuItem
            // 
            ShowClassesMenuItem.Name = "ShowClassesMenuItem";
            ShowClassesMenuItem.Size = new System.Drawing.Size(187, 22);
            ShowClassesMenuItem.Text = "Mitgliederliste";
            ShowClassesMenuItem.Click += ShowClassesMemberMenuItemClicked;
            // 
            // ChangeContextMenuItem
            // 
            ChangeContextMenuItem.Enabled = false;
            ChangeContextMenuItem.Name = "ChangeContextMenuItem";
            ChangeContextMenuItem.Size = new System.Drawing.Size(385, 22);
            ChangeContextMenuItem.Text = "Mitglied ändern";
            ChangeContextMenuItem.Click += ChangeUserItemClicked;
            // 
            // InstitutionDefaultSettingsMenuItem
            // 
            InstitutionDefaultSettingsMenuItem.Name = "InstitutionDefaultSettingsMenuItem";
            InstitutionDefaultSettingsMenuItem.Size = new System.Drawing.Size(385, 22);
            InstitutionDefaultSettingsMenuItem.Text = "Voreinstellungen";
            InstitutionDefaultSettingsMenuItem.Visible = false;
            InstitutionDefaultSettingsMenuItem.Click += InstitutionDefaultSettingsMenuItemClicked;
            // 
            // CreateNewUserAsSelectedUserMenuItem
            // 
            CreateNewUserAsSelectedUserMenuItem.Enabled = false;
            CreateNewUserAsSelectedUserMenuItem.Name = "CreateNewUserAsSelectedUserMenuItem";
            CreateNewUserAsSelectedUserMenuItem.Size = new System.Drawing.Size(385, 22);
            CreateNewUserAsSelectedUserMenuItem.Text = "Mitglied klonen";
            CreateNewUserAsSelectedUserMenuItem.Click += CreateNewUserAsSelectedUserMenuItemClicked;
            // 
            // ChangeMappingsForSelectedMembersMenuItem
            // 
            ChangeMappingsForSelectedMembersMenuItem.Enabled = false;
            ChangeMappingsForSelectedMembersMenuItem.Name = "ChangeMappingsForSelectedMembersMenuItem";
            ChangeMappingsForSelectedMembersMenuItem.Size = new System.Drawing.Size(385, 22);
            ChangeMappingsForSelectedMembersMenuItem.Text = "Zuordnungen für Auswahl ändern";
            ChangeMappingsForSelectedMembersMenuItem.Click += ChangeMappingsForSelectedMembersMenuItemClicked;
            // 
            // InsertSeveralMembersIntoGroupOrClassMenuItem
            // 
            InsertSeveralMembersIntoGroupOrClassMenuItem.Enabled = false;
            InsertSeveralMembersIntoGroupOrClassMenuItem.Name = "InsertSeveralMembersIntoGroupOrClassMenuItem";
            InsertSeveralMembersIntoGroupOrClassMenuItem.Size = new System.Drawing.Size(385, 22);
            InsertSeveralMembersIntoGroupOrClassMenuItem.Text = "Ausgewählte(s) Mitglied(er) in Gruppe(n)/Klasse(n) aufnehmen";
            InsertSeveralMembersIntoGroupOrClassMenuItem.Click += InsertSeveralMembersIntoGroupOrClassMenuItemClicked;
            // 
            // EraseContextMenuItem
            // 
            EraseContextMenuItem.Enabled = false;
            EraseContextMenuItem.Name = "EraseContextMenuItem";
            EraseContextMenuItem.Size = new System.Drawing.Size(385, 22);
            EraseContextMenuItem.Text = "Mitglied löschen";
            EraseContextMenuItem.Click += EraseContextMenuItemClicked;
            // 
            // EraseExternalMemberContextMenuItem
            // 
            EraseExternalMemberContextMenuItem.Enabled = false;
            EraseExternalMemberContextMenuItem.Name = "EraseExternalMemberContextMenuItem";
            EraseExternalMemberContextMenuItem.Size = new System.Drawing.Size(385, 22);
            EraseExternalMemberContextMenuItem.Text = "Externes Mitglied entfernen";
            EraseExternalMemberContextMenuItem.Click += EraseExternalMemberItemClicked;
            // 
            // CopyLoginNamesToClipboardMenuItem
            // 
            CopyLoginNamesToClipboardMenuItem.Enabled = false;
            CopyLoginNamesToClipboardMenuItem.Name = "CopyLoginNamesToClipboardMenuItem";
            CopyLoginNamesToClipboardMenuItem.Size = new System.Drawing.Size(385, 22);
            CopyLoginNamesToClipboardMenuItem.Text = "Ausgewählte Logins in Zwischenablage übertragen";
            CopyLoginNamesToClipboardMenuItem.Click += CopyLoginNamesToClipboardMenuItemClicked;
            // 
            // MemberColumnHeader
            // 
            MemberColumnHeader.Text = "Mitglied";
            MemberColumnHeader.Width = 153;
            // 
            // MappingsMenuItem
            // 
            MappingsMenuItem.Enabled = false;
            MappingsMenuItem.Index = 1;
            MappingsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            ManageMappingsMenuItem});
            MappingsMenuItem.Text = "Zuordnungen";
            // 
            // ManageMappingsMenuItem
            // 
            ManageMappingsMenuItem.Index = 0;
            ManageMappingsMenuItem.Text = "Zuordnungen verwalten";
            ManageMappingsMenuItem.Click += ManageMappingMenuItemClicked;
            // 
            // InformationMenuItem
            // 
            InformationMenuItem.Enabled = false;
            InformationMenuItem.Index = 4;
            InformationMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            LicenseMenuItem});
            InformationMenuItem.Text = "Lizenzinformation";
            InformationMenuItem.Visible = false;
            // 
            // LicenseMenuItem
            // 
            LicenseMenuItem.Index = 0;
            LicenseMenuItem.Text = "Lizenzen";
            LicenseMenuItem.Click += LicenseMenuItemClicked;
            // 
            // MembersMenuItem
            // 
            MembersMenuItem.Index = 0;
            MembersMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            NewMemberMenuItem,
            ChangeUserMenuItem,
            EraseMenuItem,
            AddExternalMemberMenuItem,
            EraseExternalMemberMenuItem,
            SearchMemberListMenuItem,
            RenewMemberListMenuItem});
            MembersMenuItem.Text = "Mitglieder";
            // 
            // NewMemberMenuItem
            // 
            NewMemberMenuItem.Index = 0;
            NewMemberMenuItem.Text = "Mitglied anlegen";
            NewMemberMenuItem.Click += NewMemberMenuItemClicked;
            // 
            // ChangeUserMenuItem
            // 
            ChangeUserMenuItem.Enabled = false;
            ChangeUserMenuItem.Index = 1;
            ChangeUserMenuItem.Text = "Mitglied ändern";
            ChangeUserMenuItem.Click += ChangeUserItemClicked;
            // 
            // EraseMenuItem
            // 
            EraseMenuItem.Enabled = false;
            EraseMenuItem.Index = 2;
            EraseMenuItem.Text = "Mitglied löschen";
            EraseMenuItem.Click += EraseContextMenuItemClicked;
            // 
            // EraseExternalMemberMenuItem
            // 
            EraseExternalMemberMenuItem.Enabled = false;
            EraseExternalMemberMenuItem.Index = 4;
            EraseExternalMemberMenuItem.Text = "Externes Mitglied entfernen";
            EraseExternalMemberMenuItem.Click += EraseExternalMemberItemClicked;
            // 
            // SearchMemberListMenuItem
            // 
            SearchMemberListMenuItem.Index = 5;
            SearchMemberListMenuItem.Text = "Mitgliederliste durchsuchen";
            SearchMemberListMenuItem.Click += SearchMemberListMenuItemClicked;
            // 
            // RenewMemberListMenuItem
            // 
            RenewMemberListMenuItem.Index = 6;
            RenewMemberListMenuItem.Text = "Mitgliederliste aktualisieren";
            RenewMemberListMenuItem.Click += RenewMemberListItemClicked;
            // 
            // HelpMenuItem
            // 
            HelpMenuItem.Index = 3;
            HelpMenuItem.Text = "Hilfe";
            HelpMenuItem.Click += HelpMenuItemClicked;
            // 
            // ImportExportMenuItem
            // 
            ImportExportMenuItem.Enabled = false;
            ImportExportMenuItem.Index = 2;
            ImportExportMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            ImportMemberListMenuItem,
            ExportMemberListMenuItem,
            SynchronizeMemberListMenuItem});
            ImportExportMenuItem.Text = "Im-/Export";
            // 
            // ImportMemberListMenuItem
            // 
            ImportMemberListMenuItem.Index = 0;
            ImportMemberListMenuItem.Text = "Mitgliederliste importieren";
            ImportMemberListMenuItem.Click += ImportMemberListMenuItemClicked;
            // 
            // ExportMemberListMenuItem
            // 
            ExportMemberListMenuItem.Index = 1;
            ExportMemberListMenuItem.Text = "Mitgliederliste exportieren";
            ExportMemberListMenuItem.Click += ExportMemberListMenuItemClicked;
            // 
            // SynchronizeMemberListMenuItem
            // 
            SynchronizeMemberListMenuItem.Index = 2;
            SynchronizeMemberListMenuItem.Text = "Synchronisation";
            SynchronizeMemberListMenuItem.Click += SynchronizeMemberListMenuItemClicked;
            // 
            // InstitutionComboBox
            // 
            InstitutionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            InstitutionComboBox.Location = new System.Drawing.Point(8, 24);
            InstitutionComboBox.Name = "InstitutionComboBox";
            InstitutionComboBox.Size = new System.Drawing.Size(178, 21);
            InstitutionComboBox.TabIndex = 1;
            InstitutionComboBox.SelectedIndexChanged += InstitutionComboBoxSelectedIndexChanged;
            // 
            // ShowGroupMembersMenuItem
            // 
            ShowGroupMembersMenuItem.Enabled = false;
            ShowGroupMembersMenuItem.Index = 0;
            ShowGroupMembersMenuItem.Text = "Mitglieder anzeigen";
            ShowGroupMembersMenuItem.Click += ShowGroupMemberMenuItemClicked;
            // 
            // FilterComboBox
            // 
            FilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            FilterComboBox.Items.AddRange(new object[] {
            "Kein Filter",
            "Lehrer",
            "Schüler",
            "Gruppe",
            "Klasse",
            "Partner",
            "Externe",
            "System-Admin"});
            FilterComboBox.Location = new System.Drawing.Point(8, 24);
            FilterComboBox.Name = "FilterComboBox";
            FilterComboBox.Size = new System.Drawing.Size(143, 21);
            FilterComboBox.TabIndex = 3;
            FilterComboBox.SelectedIndexChanged += FilterComboBoxSelectedIndexChanged;
            // 
            // OnlyBMappingRadioButton
            // 
            OnlyBMappingRadioButton.Enabled = false;
            OnlyBMappingRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            OnlyBMappingRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            OnlyBMappingRadioButton.Location = new System.Drawing.Point(175, 19);
            OnlyBMappingRadioButton.Name = "OnlyBMappingRadioButton";
            OnlyBMappingRadioButton.Size = new System.Drawing.Size(50, 24);
            OnlyBMappingRadioButton.TabIndex = 7;
            OnlyBMappingRadioButton.Text = "Nur B";
            OnlyBMappingRadioButton.CheckedChanged += OnlyBMappingRadioButtonCheckedChanged;
            // 
            // ClassMenuItem
            // 
            ClassMenuItem.Enabled = false;
            ClassMenuItem.Index = -1;
            ClassMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            ShowClassesMemberMenuItem,
            AddMemberToClassMenuItem});
            ClassMenuItem.Text = "Mitglieder hinzufügen";
            // 
            // ShowClassesMemberMenuItem
            // 
            ShowClassesMemberMenuItem.Enabled = false;
            ShowClassesMemberMenuItem.Index = 0;
            ShowClassesMemberMenuItem.Text = "Mitglieder anzeigen";
            // 
            // InstitutionGroupBox
            // 
            InstitutionGroupBox.Controls.Add(InstitutionComboBox);
            InstitutionGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            InstitutionGroupBox.Location = new System.Drawing.Point(24, 8);
            InstitutionGroupBox.Name = "InstitutionGroupBox";
            InstitutionGroupBox.Size = new System.Drawing.Size(192, 56);
            InstitutionGroupBox.TabIndex = 0;
            InstitutionGroupBox.TabStop = false;
            InstitutionGroupBox.Text = "Institution";
            // 
            // NumberOfMembersLabel
            // 
            NumberOfMembersLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            NumberOfMembersLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            NumberOfMembersLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            NumberOfMembersLabel.Location = new System.Drawing.Point(29, 116);
            NumberOfMembersLabel.Name = "NumberOfMembersLabel";
            NumberOfMembersLabel.Size = new System.Drawing.Size(701, 24);
            NumberOfMembersLabel.TabIndex = 12;
            // 
            // OnlyAMappingRadioButton
            // 
            OnlyAMappingRadioButton.Enabled = false;
            OnlyAMappingRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            OnlyAMappingRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            OnlyAMappingRadioButton.Location = new System.Drawing.Point(99, 19);
            OnlyAMappingRadioButton.Name = "OnlyAMappingRadioButton";
            OnlyAMappingRadioButton.Size = new System.Drawing.Size(50, 24);
            OnlyAMappingRadioButton.TabIndex = 6;
            OnlyAMappingRadioButton.Text = "Nur A";
            OnlyAMappingRadioButton.CheckedChanged += OnlyAMappingRadioButtonCheckedChanged;
            // 
            // MappingAComboBox
            // 
            MappingAComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            MappingAComboBox.Location = new System.Drawing.Point(27, 60);
            MappingAComboBox.Name = "MappingAComboBox";
            MappingAComboBox.Size = new System.Drawing.Size(112, 21);
            MappingAComboBox.TabIndex = 9;
            MappingAComboBox.Visible = false;
            MappingAComboBox.SelectedIndexChanged += MappingComboBoxSelectedIndexChanged;
            // 
            // MainMenu1
            // 
            MainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            MembersMenuItem,
            MappingsMenuItem,
            ImportExportMenuItem,
            HelpMenuItem,
            InformationMenuItem});
            // 
            // GroupMenuItem
            // 
            GroupMenuItem.Index = -1;
            GroupMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            ShowGroupMembersMenuItem,
            AddMemberToGroupMenuItem});
            GroupMenuItem.Text = "Mitglieder hinzufügen";
            // 
            // MappingGroupBox
            // 
            MappingGroupBox.Controls.Add(WithoutMappingRadioButton);
            MappingGroupBox.Controls.Add(BothMappingRadioButton);
            MappingGroupBox.Controls.Add(OnlyBMappingRadioButton);
            MappingGroupBox.Controls.Add(OnlyAMappingRadioButton);
            MappingGroupBox.Controls.Add(MappingBComboBox);
            MappingGroupBox.Controls.Add(MappingAComboBox);
            MappingGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            MappingGroupBox.Location = new System.Drawing.Point(412, 8);
            MappingGroupBox.Name = "MappingGroupBox";
            MappingGroupBox.Size = new System.Drawing.Size(342, 100);
            MappingGroupBox.TabIndex = 4;
            MappingGroupBox.TabStop = false;
            MappingGroupBox.Text = "Zuordnungen";
            MappingGroupBox.Visible = false;
            // 
            // WithoutMappingRadioButton
            // 
            WithoutMappingRadioButton.Checked = true;
            WithoutMappingRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            WithoutMappingRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            WithoutMappingRadioButton.Location = new System.Drawing.Point(27, 19);
            WithoutMappingRadioButton.Name = "WithoutMappingRadioButton";
            WithoutMappingRadioButton.Size = new System.Drawing.Size(50, 24);
            WithoutMappingRadioButton.TabIndex = 5;
            WithoutMappingRadioButton.TabStop = true;
            WithoutMappingRadioButton.Text = "Ohne";
            WithoutMappingRadioButton.CheckedChanged += WithoutMappingRadioButtonCheckedChanged;
            // 
            // BothMappingRadioButton
            // 
            BothMappingRadioButton.Enabled = false;
            BothMappingRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            BothMappingRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            BothMappingRadioButton.Location = new System.Drawing.Point(256, 19);
            BothMappingRadioButton.Name = "BothMappingRadioButton";
            BothMappingRadioButton.Size = new System.Drawing.Size(60, 24);
            BothMappingRadioButton.TabIndex = 8;
            BothMappingRadioButton.Text = "A und B";
            BothMappingRadioButton.CheckedChanged += BothMappingRadioButtonCheckedChanged;
            // 
            // MappingBComboBox
            // 
            MappingBComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            MappingBComboBox.Location = new System.Drawing.Point(204, 60);
            MappingBComboBox.Name = "MappingBComboBox";
            MappingBComboBox.Size = new System.Drawing.Size(112, 21);
            MappingBComboBox.TabIndex = 10;
            MappingBComboBox.Visible = false;
            MappingBComboBox.SelectedIndexChanged += MappingComboBoxSelectedIndexChanged;
            // 
            // FilterGroupBox
            // 
            FilterGroupBox.Controls.Add(FilterComboBox);
            FilterGroupBox.Enabled = false;
            FilterGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            FilterGroupBox.Location = new System.Drawing.Point(232, 8);
            FilterGroupBox.Name = "FilterGroupBox";
            FilterGroupBox.Size = new System.Drawing.Size(164, 56);
            FilterGroupBox.TabIndex = 3;
            FilterGroupBox.TabStop = false;
            FilterGroupBox.Text = "Filter";
            // 
            // MainStatusBar
            // 
            MainStatusBar.Name = "MainStatusBar";
            MainStatusBar.Size = new System.Drawing.Size(0, 17);
            // 
            // MainStatusStrip
            // 
            MainStatusStrip.AutoSize = false;
            MainStatusStrip.BackColor = System.Drawing.SystemColors.Control;
            MainStatusStrip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            MainStatusStrip.Items.AddRange(new ToolStripItem[] {
            MainStatusBar});
            MainStatusStrip.Location = new System.Drawing.Point(0, 431);
            MainStatusStrip.Name = "MainStatusStrip";
            MainStatusStrip.Size = new System.Drawing.Size(767, 22);
            MainStatusStrip.TabIndex = 6;
            // 
            // SyncGroupBox
            // 
            SyncGroupBox.Controls.Add(ShowNotSynchronisedMembersRadioButton);
            SyncGroupBox.Controls.Add(ShowSynchronisedMembersRadioButton);
            SyncGroupBox.Controls.Add(ShowAllMembersRadioButton);
            SyncGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            SyncGroupBox.Location = new System.Drawing.Point(24, 70);
            SyncGroupBox.Name = "SyncGroupBox";
            SyncGroupBox.Size = new System.Drawing.Size(372, 38);
            SyncGroupBox.TabIndex = 13;
            SyncGroupBox.TabStop = false;
            SyncGroupBox.Text = "Synchronisation";
            SyncGroupBox.Visible = false;
            // 
            // ShowNotSynchronisedMembersRadioButton
            // 
            ShowNotSynchronisedMembersRadioButton.Location = new System.Drawing.Point(228, 15);
            ShowNotSynchronisedMembersRadioButton.Name = "ShowNotSynchronisedMembersRadioButton";
            ShowNotSynchronisedMembersRadioButton.Size = new System.Drawing.Size(138, 17);
            ShowNotSynchronisedMembersRadioButton.TabIndex = 2;
            ShowNotSynchronisedMembersRadioButton.Text = "Nicht synchronisiert";
            ShowNotSynchronisedMembersRadioButton.UseVisualStyleBackColor = true;
            ShowNotSynchronisedMembersRadioButton.CheckedChanged += ShowNotSynchronisedMembersRadioButtonCheckedChanged;
            // 
            // ShowSynchronisedMembersRadioButton
            // 
            ShowSynchronisedMembersRadioButton.Location = new System.Drawing.Point(124, 15);
            ShowSynchronisedMembersRadioButton.Name = "ShowSynchronisedMembersRadioButton";
            ShowSynchronisedMembersRadioButton.Size = new System.Drawing.Size(98, 17);
            ShowSynchronisedMembersRadioButton.TabIndex = 1;
            ShowSynchronisedMembersRadioButton.Text = "Synchronisiert";
            ShowSynchronisedMembersRadioButton.UseVisualStyleBackColor = true;
            ShowSynchronisedMembersRadioButton.CheckedChanged += ShowSynchronisedMembersRadioButtonCheckedChanged;
            // 
            // ShowAllMembersRadioButton
            // 
            ShowAllMembersRadioButton.Checked = true;
            ShowAllMembersRadioButton.Location = new System.Drawing.Point(8, 15);
            ShowAllMembersRadioButton.Name = "ShowAllMembersRadioButton";
            ShowAllMembersRadioButton.Size = new System.Drawing.Size(110, 17);
            ShowAllMembersRadioButton.TabIndex = 0;
            ShowAllMembersRadioButton.TabStop = true;
            ShowAllMembersRadioButton.Text = "Alle anzeigen";
            ShowAllMembersRadioButton.UseVisualStyleBackColor = true;
            ShowAllMembersRadioButton.CheckedChanged += ShowAllMembersRadioButtonCheckedChanged;
            // 
            // MainForm
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(767, 473);
            Controls.Add(SyncGroupBox);
            Controls.Add(MappingGroupBox);
            Controls.Add(FilterGroupBox);
            Controls.Add(MainStatusStrip);
            Controls.Add(InstitutionGroupBox);
            Controls.Add(MainGroupBox);
            Controls.Add(NumberOfMembersLabel);
            Menu = MainMenu1;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(775, 500);
            Name = "MainForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "WebWeaver Desktop - Adminstration";
            Closing += CloseWindow;
            MainGroupBox.ResumeLayout(false);
            MemberListContextMenu.ResumeLayout(false);
            InstitutionGroupBox.ResumeLayout(false);
            MappingGroupBox.ResumeLayout(false);
            FilterGroupBox.ResumeLayout(false);
            MainStatusStrip.ResumeLayout(false);
            MainStatusStrip.PerformLayout();
            SyncGroupBox.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
