/*
 * Builds and runs the admin main window. The constructor fills in localized texts, lists the
 * institutions where the user holds admin rights, sets window behavior for each operating system
 * and decides whether the synchronize menu is shown. The wrapper methods let background threads
 * read and update the member list, filter box, count label and status strip by passing the call
 * through Invoke to the UI thread. Static properties hold the loaded users and the caller's right
 * in the chosen institution, and they are shared across the program. Move and resize handlers
 * store position and size through PluginClass.SaveSettings. Menu handlers check the right, take
 * the login from the selected row, open a dialog and reload the list when it returns OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Plugin;
using MideTec;
using PriveTix;

namespace AdminClient
{
	public partial class MainForm : Form
	{
	    private System.Collections.Generic.List<Hashtable> userArrayList = new System.Collections.Generic.List<Hashtable>();
        private string syncFilter = string.Empty;

        // Properties
        public static bool ImportErrorHandled { get; set; }

        /// <summary>
        /// Compared by the handlers below: the exact value "admin" is refused for adding members
        /// and external members, while changing users needs exactly "admin_admin".
        /// </summary>
        public static string AdminRightInActualInstitution { get; set; }

        /// <summary>
        /// Shared across the program and filled by AddWebweaverUser. It must be assigned before
        /// that method or the handlers below use it, or they throw NullReferenceException.
        /// </summary>
        public static List<WebweaverUser> WebweaverUserList { get; set; }

        /// <summary>
        /// Keyed by login. AddWebweaverUser keeps it in step with WebweaverUserList, holding the
        /// last user added for each login.
        /// </summary>
        public static Dictionary<string, WebweaverUser> WebweaverUserDictionary { get; set; }

        public static Dictionary<string, WebweaverUser> WebweaverClassDictionary { get; set; }

        public static Dictionary<string, WebweaverUser> WebweaverPupilDictionary { get; set; }

        public static Dictionary<string, WebweaverUser> WebweaverTeacherDictionary { get; set; }

        public static LusdSynchronizeSelection LusdSynchronizeSelection { get; set; }

        public bool PluginStart { get; set; }

        public int SelectedColumnInMemberListView { get; set; }

        public WebweaverUser SingleWebweaverUser { get; set; }

        // Thread-safe control access
        public void AddRangeMemberListViewItems(ListViewItem[] allItems)
        {
            // Called from a thread other than the one that created the list view, the method calls
            // itself again on the UI thread through Invoke. Invoke blocks until that call ends,
            // and the return stops the worker thread from touching the control.
            if (this.memberListView.InvokeRequired)
            {
                this.Invoke(new AddRangeMemberListViewItemsCallBack(this.AddRangeMemberListViewItems), new object[] { allItems });
                return;
            }
            this.memberListView.Items.AddRange(allItems);
        }

        public void ChangeMemberListViewItemSorter(ListViewItemComparer itemSorter)
        {
            if (this.memberListView.InvokeRequired)
            {
                this.Invoke(new ChangeListViewItemSorterCallBack(this.ChangeMemberListViewItemSorter), new object[] { itemSorter });
                return;
            }
            this.memberListView.ListViewItemSorter = itemSorter;
        }

        public void ClearMemberListViewItems()
        {
            if (this.memberListView.InvokeRequired)
            {
                this.Invoke(new ClearMemberListViewItemsCallBack(this.ClearMemberListViewItems), null);
                return;
            }
            this.memberListView.Items.Clear();
        }

        public int FilterComboBoxSelectedIndex()
        {
            if (this.FilterComboBox.InvokeRequired)
            {
                // Invoke returns the nested call's result as an object, so it is unboxed to int
                // here. FilterComboBoxSelectedItem and InstitutionComboBoxItemsCount follow the
                // same pattern.
                return (int)this.Invoke(new FilterComboBoxSelectedIndexCallBack(this.FilterComboBoxSelectedIndex), null);
            }
            return this.FilterComboBox.SelectedIndex;
        }

        public string FilterComboBoxSelectedItem()
        {
            if (this.FilterComboBox.InvokeRequired)
            {
                return (string)this.Invoke(new FilterComboBoxSelectedItemCallBack(this.FilterComboBoxSelectedItem), null);
            }
            // Needs an item to be selected. With no selection, SelectedItem is null and ToString
            // throws NullReferenceException.
            return this.FilterComboBox.SelectedItem.ToString();
        }

        public int InstitutionComboBoxItemsCount()
        {
            if (this.InstitutionComboBox.InvokeRequired)
            {
                return (int)this.Invoke(new InstitutionComboBoxItemsCountCallBack(this.InstitutionComboBoxItemsCount), null);
            }
            return this.InstitutionComboBox.Items.Count;
        }

        public void MainStatusStripRefresh()
        {
            if (this.MainStatusStrip.InvokeRequired)
            {
                this.Invoke(new MainStatusStripRefreshCallBack(this.MainStatusStripRefresh), null);
                return;
            }
            this.MainStatusStrip.Refresh();
        }

        public void SetSyncGroupBoxVisible(bool syncGroupBoxVisible)
        {
            if (this.MappingGroupBox.InvokeRequired)
            {
                this.Invoke(new SetSyncGroupBoxVisibleCallBack(this.SetSyncGroupBoxVisible), new object[] { syncGroupBoxVisible });
                return;
            }
            this.SyncGroupBox.Visible = syncGroupBoxVisible;
        }

        public void SetNumberOfMembersLabel(string strText)
        {
            if (this.NumberOfMembersLabel.InvokeRequired)
            {
                this.Invoke(new SetNumberOfMembersLabelCallBack(this.SetNumberOfMembersLabel), new object[] { strText });
                return;
            }
            this.NumberOfMembersLabel.Text = strText;
        }

        public void SortMemberListViewItems()
        {
            if (this.memberListView.InvokeRequired)
            {
                this.Invoke(new SortMemberListViewItemsCallBack(this.SortMemberListViewItems), null);
                return;
            }
            this.memberListView.Sort();
        }

        // Methods
        public MainForm()
		{
			// Must run first, because every later line sets properties on controls that
			// InitializeComponent creates.
			this.InitializeComponent();
			this.AddMemberToClassMenuItem.Text = WebweaverResources.GetString("AddMemberToClassMenuItem.Text");
			this.AddMemberToClassesMenuItem.Text = WebweaverResources.GetString("Admin.AddMemberToClassesMenuItem.Text");
			this.AddMemberToGroupMenuItem.Text = WebweaverResources.GetString("AddMemberToGroupMenuItem.Text");
			this.AddMemberToGroupsMenuItem.Text = WebweaverResources.GetString("Admin.AddMemberToGroupsMenuItem.Text");
			this.AddMemberToInstitutionMenuItem.Text = WebweaverResources.GetString("AddMemberToInstitutionMenuItem.Text");
			this.AddExternalMemberMenuItem.Text = WebweaverResources.GetString("AddExternalMemberMenuItem.Text");
			this.AddExternalMemberToInstitutionItem.Text = WebweaverResources.GetString("AddExternalMemberMenuItem.Text");
			this.BothMappingRadioButton.ImageKey = WebweaverResources.GetString("BothMappingRadioButton.ImageKey");
			this.BothMappingRadioButton.Text = WebweaverResources.GetString("BothMappingRadioButton.Text");
			this.ChangeContextMenuItem.Text = WebweaverResources.GetString("ChangeContextMenuItem.Text");
			this.ChangeMappingsForSelectedMembersMenuItem.Text = WebweaverResources.GetString("Admin.ChangeMappingsForSelectedMembersMenuItem.Text");
			this.ChangeUserMenuItem.Text = WebweaverResources.GetString("ChangeUserMenuItem.Text");
			this.ClassesMenuItem.Text = WebweaverResources.GetString("Admin.ClassesMenuItem.Text");
			this.ClassMenuItem.Text = WebweaverResources.GetString("AddMemberToClassMenuItem.Text");
			this.CopyLoginNamesToClipboardMenuItem.Text = WebweaverResources.GetString("Admin.CopyLoginNamesToClipboardMenuItem.Text");
			this.CreateNewUserAsSelectedUserMenuItem.Text = WebweaverResources.GetString("Admin.CreateNewUserAsSelectedUserMenuItem.Text");
			this.EraseContextMenuItem.Text = WebweaverResources.GetString("EraseContextMenuItem.Text");
			this.EraseExternalMemberContextMenuItem.Text = WebweaverResources.GetString("EraseExternalMemberContextMenuItem.Text");
			this.EraseExternalMemberMenuItem.Text = WebweaverResources.GetString("EraseExternalMemberMenuItem.Text");
			this.EraseMenuItem.Text = WebweaverResources.GetString("EraseMenuItem.Text");
			this.ExportMembersFromInstitutionMenuItem.Text = WebweaverResources.GetString("ExportMemberListMenuItem.Text");
			this.ExportMemberListMenuItem.Text = WebweaverResources.GetString("ExportMemberListMenuItem.Text");
			// The filter box is emptied and refilled with the "no filter" text as its only item,
			// at index 0.
			this.FilterComboBox.Items.Clear();
			this.FilterComboBox.Items.Add(WebweaverResources.GetString("Admin.MainForm.NoFilter.Text"));
			this.FilterGroupBox.Text = WebweaverResources.GetString("FilterGroupBox.Text");
			this.GroupMenuItem.Text = WebweaverResources.GetString("AddMemberToGroupMenuItem.Text");
			this.GroupsMenuItem.Text = WebweaverResources.GetString("Admin.GroupsMenuItem.Text");
			this.GroupOrClassDefaultSettingsMenuItem.Text = WebweaverResources.GetString("Admin.DefaultGroupOrClassDefaultSettingsMenuItem.Text");
			this.HelpMenuItem.Text = WebweaverResources.GetString("Admin.HelpMenuItem.Text");
			this.ImportMemberListMenuItem.Text = WebweaverResources.GetString("ImportMemberListMenuItem.Text");
			this.ImportMembersToInstitutionMenuItem.Text = WebweaverResources.GetString("ImportMemberListMenuItem.Text");
			this.InfoMenuItem.Text = WebweaverResources.GetString("InfoMenuItem.Text");
			this.InformationMenuItem.Text = WebweaverResources.GetString("Admin.InformationMenuItem.Text");
			this.InsertSeveralMembersIntoGroupOrClassMenuItem.Text = WebweaverResources.GetString("Admin.InsertSeveralMembersIntoGroupOrClassMenuItem.Text");
			this.InstitutionDefaultSettingsMenuItem.Text = WebweaverResources.GetString("Admin.MainForm.InstitutionDefaultSettingsMenuItem.Text");
			this.InstitutionGroupBox.Text = WebweaverResources.GetString("InstitutionGroupBox.Text");
			this.InstitutionMenuItem.Text = WebweaverResources.GetString("Admin.InstitutionMenuItem.Text");
			this.LicenseMenuItem.Text = WebweaverResources.GetString("Admin.LicenseMenuItem.Text");
			this.LoginColumnHeader.Text = WebweaverResources.GetString("LoginColumnHeader.Text");
			this.Text = WebweaverResources.GetString("Admin.MainFormTitle.Text");
			this.MainGroupBox.Text = WebweaverResources.GetString("MemberListGroupBox.Text");
			this.ManageMappingsMenuItem.Text = WebweaverResources.GetString("ManageMappingsMenuItem.Text");
			this.MappingGroupBox.Text = WebweaverResources.GetString("Admin.MainForm.MappingGroupBox.Text");
			this.MemberColumnHeader.Text = WebweaverResources.GetString("MemberColumnHeader.Text");
			this.MembersMenuItem.Text = WebweaverResources.GetString("menuItem1.Text");
			this.ImportExportMenuItem.Text = WebweaverResources.GetString("menuItem2.Text");
			this.MappingsMenuItem.Text = WebweaverResources.GetString("menuItem4.Text");
			this.NameColumn.Text = WebweaverResources.GetString("NameColumn.Text");
			this.NewMemberMenuItem.Text = WebweaverResources.GetString("NewMemberMenuItem.Text");
			this.NumberOfMembersLabel.ImageKey = WebweaverResources.GetString("NumberOfMembersLabel.ImageKey");
			this.OnlyAMappingRadioButton.ImageKey = WebweaverResources.GetString("OnlyAMappingRadioButton.ImageKey");
			this.OnlyAMappingRadioButton.Text = WebweaverResources.GetString("OnlyAMappingRadioButton.Text");
			this.OnlyBMappingRadioButton.ImageKey = WebweaverResources.GetString("OnlyBMappingRadioButton.ImageKey");
			this.OnlyBMappingRadioButton.Text = WebweaverResources.GetString("OnlyBMappingRadioButton.Text");
			// AutoSize is turned on only when the OS string is exactly "Windows". On any other
			// value the designer's fixed sizes stay.
			this.ShowAllMembersRadioButton.AutoSize = WebweaverConfigurationClass.osVersion == "Windows";
			this.ShowAllMembersRadioButton.Text = WebweaverResources.GetString("Admin.ShowAllMember.Text");
			this.ShowSynchronisedMembersRadioButton.AutoSize = WebweaverConfigurationClass.osVersion == "Windows";
			this.ShowSynchronisedMembersRadioButton.Text = WebweaverResources.GetString("Admin.ShowSynchronisedMember.Text");
			this.ShowNotSynchronisedMembersRadioButton.AutoSize = WebweaverConfigurationClass.osVersion == "Windows";
			this.ShowNotSynchronisedMembersRadioButton.Text = WebweaverResources.GetString("Admin.ShowNotSynchronisedMember.Text");
			this.RenewMemberListMenuItem.Text = WebweaverResources.GetString("RenewMemberListMenuItem.Text");
			this.RoleColumnHeader.Text = WebweaverResources.GetString("RoleColumnHeader.Text");
			this.SearchMemberListMenuItem.Text = WebweaverResources.GetString("SearchMemberListMenuItem.Text");
			this.ShowClassesMemberMenuItem.Text = WebweaverResources.GetString("ShowClassesMemberMenuItem.Text");
			this.ShowClassesMenuItem.Text = WebweaverResources.GetString("Admin.ShowClassesTitle.Text");
			this.ShowGroupMembersMenuItem.Text = WebweaverResources.GetString("ShowGroupMembersMenuItem.Text");
			this.ShowGroupsMenuItem.Text = WebweaverResources.GetString("Admin.ShowGroupsMenuItem.Text");
			this.SyncGroupBox.Text = WebweaverResources.GetString("Admin.MainForm.SynchronizeMemberListMenuItem.Text");
			this.SynchronizeMemberListMenuItem.Text = WebweaverResources.GetString("Admin.MainForm.SynchronizeMemberListMenuItem.Text");
			this.WithoutMappingRadioButton.ImageKey = WebweaverResources.GetString("WithoutMappingRadioButton.ImageKey");
			this.WithoutMappingRadioButton.Text = WebweaverResources.GetString("WithoutMappingRadioButton.Text");
			// Restores the position and size that AdminClientMoved and AdminClientSizeChanged
			// stored in PluginClass.
			this.Location = new Point(PluginClass.XStartPos, PluginClass.YStartPos);
			this.Size = new Size(PluginClass.XSize, PluginClass.YSize);
			if (WebweaverConfigurationClass.osVersion == "MacOS")
			{
				// On MacOS the first three columns are widened by 50, 100 and 10 pixels. For
				// example, a 150-pixel login column becomes 250.
				this.memberListView.Columns[0].Width = this.memberListView.Columns[0].Width + 50;
				this.memberListView.Columns[1].Width = this.memberListView.Columns[1].Width + 100;
				this.memberListView.Columns[2].Width = this.memberListView.Columns[2].Width + 10;
			}
			// Sorting is on while the institutions are added, so they appear in alphabetical
			// order.
			this.InstitutionComboBox.Sorted = true;
			foreach (MemberOfInstitutionEntry entry in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
			{
				// Only entries of type 0x10 are checked. An entry is listed when at least one
				// member right and at least one base right start with "admin". That prefix also
				// matches "admin_admin".
				if (entry.Type == 0x10)
				{
					bool flag = false;
					foreach (string strB in entry.MemberRights)
					{
						if (strB.StartsWith("admin"))
						{
							flag = true;
						}
					}
					if (flag)
					{
						foreach (string strB in entry.BaseRights)
						{
							if (strB.StartsWith("admin"))
							{
								this.InstitutionComboBox.Items.Add(entry.FullName);
							}
						}
					}
				}
			}
			// Sorting is turned off before the placeholder is inserted, so it stays at index 0 and
			// is not sorted in among the names.
			this.InstitutionComboBox.Sorted = false;
			this.InstitutionComboBox.Items.Insert(0, WebweaverResources.GetString("Admin.PluginClass.NoInstitutionSelected.Text"));
			// Starts with the placeholder selected. DropDownList lets the user pick only existing
			// entries and not type new ones.
			this.InstitutionComboBox.SelectedIndex = 0;
			this.InstitutionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			// Windows gets both handlers, so moves and resizes are saved. MacOS locks the size by
			// making minimum and maximum equal, uses a fixed border and saves only moves. UNIX
			// scales by DPI, keeps at least 775x500 and saves both.
			if (WebweaverConfigurationClass.osVersion == "Windows")
			{
			    this.Move += AdminClientMoved;
			    SizeChanged += AdminClientSizeChanged;
			}
			else if (WebweaverConfigurationClass.osVersion == "MacOS")
			{
				this.Size = new Size(PluginClass.XSize, PluginClass.YSize);
				this.MinimumSize = this.Size;
				this.MaximumSize = this.Size;
				this.Move += new EventHandler(this.AdminClientMoved);
				this.FormBorderStyle = FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
			}
			else if (WebweaverConfigurationClass.osVersion == "UNIX")
			{
				this.AutoScaleMode = AutoScaleMode.Dpi;
				this.MinimumSize = new Size(775, 500);
			    Move += AdminClientMoved;
			    SizeChanged += AdminClientSizeChanged;
				this.MaximizeBox = false;
			}

			// Hidden by default. It is shown unless the custom options contain the disable flag.
			// With licence management on, it is shown only if LicenceCheckPremium approves the
			// current username.
			this.SynchronizeMemberListMenuItem.Visible = false;
			if (!ConfigurationClass.WebweaverConfiguration.customOptionsString.Contains("w23d_admin_module_sync_disabled"))
			{
				this.SynchronizeMemberListMenuItem.Visible = true;
                if (WebweaverConfigurationClass.WebweaverConfiguration.UseLicenceManagement)
				{
					this.SynchronizeMemberListMenuItem.Visible = WebweaverConfigurationClass.LicenceCheckPremium(ConfigurationClass.WebweaverConfiguration.username);
				}
			}
		    // The "as" cast gives null if the module icon is not an Icon.
		    Icon = PriveTix.ConfigurationClass.StandardIconForModules as Icon;
		    syncFilter = string.Empty;
		}

        /// <summary>
        /// Adds the user to the list every time, but the dictionary keeps one user per login.
        /// Adding two users with the same login leaves two list entries and one dictionary entry
        /// that points to the second user.
        /// </summary>
        public static void AddWebweaverUser(WebweaverUser newWebweaverUser)
        {
            WebweaverUserList.Add(newWebweaverUser);
            if (WebweaverUserDictionary.ContainsKey(newWebweaverUser.Login))
            {
                WebweaverUserDictionary[newWebweaverUser.Login] = newWebweaverUser;
            }
            else
            {
                WebweaverUserDictionary.Add(newWebweaverUser.Login, newWebweaverUser);
            }
        }

		public void AddExternalMemberItemClicked(object sender, EventArgs e)
		{
			// Only the exact value "admin" is refused. Any other right, including "admin_admin",
			// opens the external-user dialog and reloads the list if the dialog returns OK.
			if (MainForm.AdminRightInActualInstitution == "admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				JoinExternalUser user = new JoinExternalUser();
				if (user.ShowDialog() == DialogResult.OK)
				{
					this.RenewMemberListView();
				}
				user.Dispose();
			}
		}

		public void AddMemberToClassMenuItemClicked(object sender, EventArgs e)
		{
			// Acts only on the first selected row, even when several are selected. With no
			// selection it does nothing.
			if (MainForm.AdminRightInActualInstitution == "admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if (this.memberListView.SelectedItems.Count != 0)
			{
				AddMembersToGroupOrClass class2;
				// The login column holds the login. A login in braces ("{jdoe}") keeps only what is
				// inside. If there is no "{", IndexOf returns -1, so the cut starts at 0 and the
				// whole string is kept.
				string str = this.memberListView.SelectedItems[0].SubItems[1].Text;
				str = str.Substring(str.IndexOf("{") + 1).TrimEnd(new char[] { '}' });
				(class2 = new AddMembersToGroupOrClass(str)).ShowDialog();
			}
		}

		public void AddMemberToGroupMenuItemClicked(object sender, EventArgs e)
		{
			// Does the same as the class handler: the same right check and the same dialog, given
			// only the login of the first selected row.
			if (MainForm.AdminRightInActualInstitution == "admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if (this.memberListView.SelectedItems.Count != 0)
			{
				AddMembersToGroupOrClass class2;
				string str = this.memberListView.SelectedItems[0].SubItems[1].Text;
				str = str.Substring(str.IndexOf("{") + 1).TrimEnd(new char[] { '}' });
				(class2 = new AddMembersToGroupOrClass(str)).ShowDialog();
			}
		}

		public void AdminClientMoved(object sender, EventArgs e)
		{
			// On MacOS and UNIX only the position is stored. The size there is saved by
			// AdminClientSizeChanged or, on MacOS, locked in the constructor.
			if (WebweaverConfigurationClass.osVersion == "MacOS" || WebweaverConfigurationClass.osVersion == "UNIX")
			{
				PluginClass.XStartPos = Location.X;
				PluginClass.YStartPos = Location.Y;
				PluginClass.SaveSettings();
			}
			else if (!this.formMovedOverBound && (base.WindowState != FormWindowState.Maximized))
			{
				// Only with a single screen is the window pulled back into view. Negative
				// coordinates are clamped to 0. A corner within 20 pixels of the working area's
				// right or bottom edge resets the window to (0, 0). For example, with a working
				// width of 1920, X = 1905 is at least 1900, so the window jumps to the top left.
				if (Screen.AllScreens.Length == 1)
				{
					if (Location.X <= 0)
					{
						Location = new Point(0, Location.Y);
					}
					if (Location.Y <= 0)
					{
						Location = new Point(Location.X, 0);
					}
					Rectangle workingArea = Screen.GetWorkingArea(this);
					if (Location.X >= (workingArea.Width - 20))
					{
						Location = new Point(0, 0);
					}
					if (Location.Y >= (workingArea.Height - 20))
					{
						Location = new Point(0, 0);
					}
				}

                // Size is stored together with position, so a move also saves the current window
                // size.
                PluginClass.XStartPos = Location.X;
				PluginClass.YStartPos = Location.Y;
				PluginClass.XSize = Size.Width;
				PluginClass.YSize = Size.Height;

                PluginClass.SaveSettings();
			}
		}

		/// <summary>
		/// Resizes the member group box and list to fit the form. The list is always 16 pixels
		/// narrower and 24 pixels shorter than the group box.
		/// </summary>
		public void AdminClientSizeChanged(object sender, EventArgs e)
		{
			if (WebweaverConfigurationClass.osVersion == "MacOS")
			{
				// While PluginClass.MacOSSizeChangedMarker is set, the layout is redone but
				// nothing is stored or saved.
				if (PluginClass.MacOSSizeChangedMarker)
				{
					// On MacOS the group box is 240 pixels narrower and 265 pixels shorter than
					// the form. For example, a 1000x700 form gives a 760x435 group box and a
					// 744x411 list.
					this.MainGroupBox.Size = new Size(base.Size.Width - 240, base.Size.Height - 265);
					this.memberListView.Size = new Size(this.MainGroupBox.Width - 0x10, this.MainGroupBox.Height - 0x18);
				}
				else
				{
					PluginClass.XSize = Size.Width;
					PluginClass.YSize = Size.Height;
					PluginClass.IsMaximized = false;
					this.MainGroupBox.Size = new Size(base.Size.Width - 240, base.Size.Height - 265);
					this.memberListView.Size = new Size(this.MainGroupBox.Width - 0x10, this.MainGroupBox.Height - 0x18);
					PluginClass.SaveSettings();
				}
			}
            else if (WebweaverConfigurationClass.osVersion == "UNIX")
			{
				// On UNIX the margins are 56 by 192. The login column stays at 190 pixels and the
				// second column takes the group width minus 292. For example, a 900-pixel form
				// gives an 844-pixel group box and a 552-pixel second column.
				this.MainGroupBox.Size = new Size(base.Size.Width - 56, base.Size.Height - 192);
				this.memberListView.Size = new Size(this.MainGroupBox.Width - 0x10, this.MainGroupBox.Height - 0x18);
				this.memberListView.Columns[0].Width = 190;
				this.memberListView.Columns[1].Width = this.MainGroupBox.Width - 292;
                PluginClass.XStartPos = this.Location.X;
                PluginClass.YStartPos = this.Location.Y;
                PluginClass.XSize = Size.Width;
                PluginClass.YSize = Size.Height;
                PluginClass.SaveSettings();
            }
			else
			{
				// Same layout as UNIX but with a 220-pixel vertical margin.
				this.MainGroupBox.Size = new Size(base.Size.Width - 56, base.Size.Height - 220);
				this.memberListView.Size = new Size(this.MainGroupBox.Width - 0x10, this.MainGroupBox.Height - 0x18);
				this.memberListView.Columns[0].Width = 190;
				this.memberListView.Columns[1].Width = this.MainGroupBox.Width - 292;
				// When maximized, only the flag is stored. This leaves the earlier normal position
				// and size in place for the next start.
				if (base.WindowState == FormWindowState.Maximized)
				{
					PluginClass.IsMaximized = true;
				}
				else
				{
					PluginClass.IsMaximized = false;
					PluginClass.XStartPos = this.Location.X;
					PluginClass.YStartPos = this.Location.Y;
					PluginClass.XSize = Size.Width;
					PluginClass.YSize = Size.Height;
				}
				PluginClass.SaveSettings();
			}
		}

		public void ChangeUserItemClicked(object sender, EventArgs e)
		{
			// Does nothing with no selection. Both the multi-row and single-row paths need exactly
			// "admin_admin".
			if (this.memberListView.SelectedItems.Count != 0)
			{
				if (this.memberListView.SelectedItems.Count > 1)
				{
					if (MainForm.AdminRightInActualInstitution != "admin_admin")
					{
						MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						// -1 means no role has been seen yet. The first matched user sets it, and
						// every later user must have the same RoleNumber. On the first mismatch a
						// message is shown and the method returns without opening any dialog.
						int num = -1;
						List<WebweaverUser> SelectedUsers = new List<WebweaverUser>();
						foreach (ListViewItem item2 in this.memberListView.SelectedItems)
						{
							string login = item2.SubItems[1].Text;
							login = login.Substring(login.IndexOf("{") + 1).TrimEnd(new char[] { '}' });
							// Each row's login is looked up with a linear search of
							// WebweaverUserList. Rows whose login is not found are skipped, and
							// only the first user with a given login is taken.
							foreach (WebweaverUser user in WebweaverUserList)
							{
								if (user.Login == login)
								{
									if (num == -1)
									{
										num = user.RoleNumber;
									}
									else if (num != user.RoleNumber)
									{
										MessageBox.Show(WebweaverResources.GetString("Admin.DiffentRolesSelected.Text"), WebweaverResources.GetString("Admin.DifferentRolesSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										return;
									}
									SelectedUsers.Add(user);
									break;
								}
							}
						}
						// If none of the selected logins were found, no dialog opens.
						if (SelectedUsers.Count > 0)
						{
							ChangeMember member;
							(member = new ChangeMember()).SetForm(SelectedUsers);
							if (member.ShowDialog() == DialogResult.OK)
							{
								this.RenewMemberListView();
							}
							member.Dispose();
						}
					}
				}
				else if (MainForm.AdminRightInActualInstitution != "admin_admin")
				{
					MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					// Handles a single row: the login is extracted and found in the same way. If
					// no user has that login, nothing happens.
					ListViewItem item = this.memberListView.SelectedItems[0];
					ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
					WebweaverUser selectedWebweaverUser = null;
					string login = subItems[1].Text;
					string str = login.Substring(login.IndexOf("{") + 1);
					char[] trimChars = { '}' };
					login = str.TrimEnd(trimChars);
					foreach (WebweaverUser user in WebweaverUserList)
					{
						if (user.Login == login)
						{
							selectedWebweaverUser = user;
							break;
						}
					}
					if (selectedWebweaverUser != null)
					{
						// Any exception from building or showing the dialog is caught and dropped.
						// The list is then not reloaded, and Dispose is not reached.
						try
						{
							ChangeMember member2;
							(member2 = new ChangeMember()).SetForm(selectedWebweaverUser);
							if (member2.ShowDialog() == DialogResult.OK)
							{
								this.RenewMemberListView();
							}
							member2.Dispose();
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
	}
}
