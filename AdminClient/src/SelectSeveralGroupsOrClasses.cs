/*
 * Shows groups (role 18) and classes (role 19) as a checked list and turns the ticked entries into
 * a result list when OK is pressed. The parameterless constructor lists every such user from
 * MainForm.WebweaverUserList, and OK maps each ticked text back to logins in
 * SelectedGroupsAndClasses. The constructor taking a user list shows only those users, and OK
 * copies the ticked texts into DeleteGroupsAndClasses. Each entry reads as full name plus a
 * translated role suffix in parentheses, with the sorted groups first and then the sorted classes.
 * The caller reads the public lists after the dialog closes.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AdminClient
{
	/// <summary>
	/// Dieses Formular erlaubt die Auswahl von mehreren Gruppen oder Klassen.
	/// </summary>
	public partial class SelectSeveralGroupsOrClasses : Form
	{
        /// <summary>
        /// Filled only when bShowAll is false, and with display texts such as "Name (suffix)", not
        /// logins; the parameterless constructor leaves it null.
        /// </summary>
        public List<string> DeleteGroupsAndClasses { get; set; }
        /// <summary>
        /// Filled only when bShowAll is true, with the logins of the ticked entries.
        /// </summary>
        public List<string> SelectedGroupsAndClasses { get; set; }
        public List<string> ShowedGroupLogins { get; set; }
        public List<string> ShowedClassesLogins { get; set; }
        /// <summary>
        /// Decides what OK produces: true from the parameterless constructor, false from the list
        /// constructor.
        /// </summary>
        private bool bShowAll = true;

		/// <summary>
		/// Dieser Konstruktor baut die Gruppen und Klassenliste auf. Über diese kann dann aus den Klassen 
        /// und Gruppen selektiert werdcn.
		/// </summary>
		public SelectSeveralGroupsOrClasses()
        {
            SelectedGroupsAndClasses = new List<string>();
			ShowedGroupLogins = new List<string>();
			ShowedClassesLogins = new List<string>();
            // 
            // Standard Initialisierung
			InitializeComponent();
            // 
            // Texte übersetzen
            DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
            OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
            SelectAll.Text = MideTec.WebweaverResources.GetString("Admin.SelectSeveralGroupsOrClasses.SelectAllCheckBox.Text");
            SelectSeveralGroupsAndClassesLabel.Text = MideTec.WebweaverResources.GetString("Admin.SelectServeralGroupsOrClassesForm.SelectSeveralGroupsAndClassesLabel.Text");
            this.Text = MideTec.WebweaverResources.GetString("Admin.SelectSeveralGroupsOrClassesFormTitle.Text");
            // 
            // Ermittlung Betriebssystemversion
            if (MideTec.WebweaverConfigurationClass.osVersion == "UNIX")
            {
                // Takes 25 pixels off the designer height, so 448 becomes 423.
                ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height - 25);
            }
			List<string> GroupStrings = new List<string>();
			List<string> ClassesStrings = new List<string>();
			// Users with any role other than 18 or 19 are left out.
			foreach (WebweaverUser user in MainForm.WebweaverUserList)
			{
				if (user.RoleNumber == 18)
				{
					GroupStrings.Add(user.FullName + " (" + MideTec.WebweaverResources.GetString("Admin.RoleId18.Text") + ")");
		}
				if (user.RoleNumber == 19)
				{
					ClassesStrings.Add(user.FullName + " (" + MideTec.WebweaverResources.GetString("Admin.RoleId19.Text") + ")");
		}
			}		
			// Each list is sorted on its own, so every group comes before every class; within one
			// list all entries share the same suffix.
			GroupStrings.Sort();
			ClassesStrings.Sort();
			foreach (string str in GroupStrings)
			{
				GroupOrClassCheckedListBox.Items.Add(str);
		}
			foreach (string str in ClassesStrings)
			{
				GroupOrClassCheckedListBox.Items.Add(str);
		}		
		}

        // 
        // Konstruktor zum neuen Einpflegen der Mitglieder in Gruppen, dazu muss man
        // eine Liste mit den einzufügenden Mitgliedern übergeben.
		public SelectSeveralGroupsOrClasses(List<WebweaverUser> webweaverClassList)
        {
            // Switches OK to copying item texts instead of resolving logins.
            bShowAll = false;
            DeleteGroupsAndClasses = new List<string>();
            SelectedGroupsAndClasses = new List<string>();
			ShowedGroupLogins = new List<string>();
			ShowedClassesLogins = new List<string>();
            // 
            // Standard Initialisierung
			InitializeComponent();
            // 
            // Texte übersetzen
            this.Text = MideTec.WebweaverResources.GetString("Admin.SelectSeveralGroupsOrClassesFormTitle.Text");
            SelectSeveralGroupsAndClassesLabel.Text = MideTec.WebweaverResources.GetString("Admin.SelectServeralGroupsOrClassesForm.SelectSeveralGroupsAndClassesLabel.Text");
            OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
            // 
            // Autosize bei CheckBox auf Windows umschalten
            SelectAll.AutoSize = (MideTec.WebweaverConfigurationClass.osVersion == "Windows");

			List<string> GroupStrings = new List<string>();
			List<string> ClassesStrings = new List<string>();

            // 
            // Gruppen und Klassen trennen
            if (webweaverClassList.Count > 0)
            {
                // Only the passed users are shown here, not the global user list.
                foreach (WebweaverUser user in webweaverClassList)
                {
                    if (user.RoleNumber == 18)
                    {
                        GroupStrings.Add(user.FullName + " (" + MideTec.WebweaverResources.GetString("Admin.RoleId18.Text") + ")");
                    }
                    if (user.RoleNumber == 19)
                    {
                        ClassesStrings.Add(user.FullName + " (" + MideTec.WebweaverResources.GetString("Admin.RoleId19.Text") + ")");
                    }
                }
            }

            // 
            // Kamellsiche Sortierung
			GroupStrings.Sort();
            ClassesStrings.Sort();
            // 
            // Gruppen und Klassen in das ListObject einfügen
            
            for (int i = 0; i < GroupStrings.Count; i++)
            {
                GroupOrClassCheckedListBox.Items.Add(GroupStrings[i]);
            }
            for (int i = 0; i < ClassesStrings.Count; i++)
            {
                GroupOrClassCheckedListBox.Items.Add(ClassesStrings[i]);
            }
		}
        // 
        // Setzt den SelectSeveralGroupsAndClassesLabel.
		public void SetSelectSeveralGroupsAndClassesLabel(string strTest)
        {
            // The constructors set this text, so call this afterwards to replace it.
            this.SelectSeveralGroupsAndClassesLabel.Text = strTest;
		}

        // 
        // Setzt den SelectSeveralGroupsAndClassesTitel.
        public void SetSelectSeveralGroupsAndClassesTitel(string strTest)
        {
            // As with the label, this overrides the translated title only when called after
            // construction.
            this.Text = strTest;
        }

        // 
        // Geeignetes Hide bei DismissButtonClick.
        void DismissButtonClick(object sender, EventArgs e)
        {
            this.Hide();
            Application.DoEvents();
        }

        // 
        // Übernimmt die ausgewählten Gruppen und Klassen.
        void OKButtonClick(object sender, EventArgs e)
        {
            // The form is hidden before the ticked entries are read; the OK button's designer
            // DialogResult is what ends ShowDialog.
            this.Hide();
            Application.DoEvents();
            // Logins already collected in this click, so that no login is added twice.
            List<string> tmpStringList = new List<string>();
			CheckedListBox.CheckedItemCollection strCheckedObjCol = this.GroupOrClassCheckedListBox.CheckedItems;
			for (int i = 0; i < strCheckedObjCol.Count; i++)
			{
                // 
                // Über alle ausgewählten Objekte iterieren.
			    if (bShowAll)
			    {
					// The name with its role suffix must equal the item text, so with users "Bio"
					// and "Bio 2", both role 18, the item for "Bio 2" adds only that login.
					foreach (WebweaverUser u in MainForm.WebweaverUserList)
					{
                        // 
                        // Bestimmen das Element
					    if (strCheckedObjCol[i].ToString().Contains(u.FullName))
					    {
							// The role must match the suffix, so a group and a class with the same
							// full name resolve to their own logins.
							if (strCheckedObjCol[i].ToString() == u.FullName + " (" + MideTec.WebweaverResources.GetString("Admin.RoleId19.Text") + ")" && u.RoleNumber == 19)
							{
								if (tmpStringList.Contains(u.Login))
								{
									// If two users share a full name and role, the first matching
									// item adds both logins; the second item meets an already
									// collected login and stops scanning the user list.
									break;
								}
                            SelectedGroupsAndClasses.Add(u.Login);
								tmpStringList.Add(u.Login);
							}
							if (strCheckedObjCol[i].ToString() == u.FullName + " (" + MideTec.WebweaverResources.GetString("Admin.RoleId18.Text") + ")" && u.RoleNumber == 18)
							{
								if (tmpStringList.Contains(u.Login))
								{
									break;
								}
                            SelectedGroupsAndClasses.Add(u.Login);
								tmpStringList.Add(u.Login);
							}
						}
					}
				}
				else
				{
					// The whole display text is stored, suffix included.
					DeleteGroupsAndClasses.Add(strCheckedObjCol[i].ToString());
				}
			}
		}

        private void selectAll_CheckedChanged(object sender, EventArgs e)
        {
 
            // Checking the box ticks every entry, and unchecking clears every entry, including
            // ones ticked by hand.
            for (int i = 0; i < GroupOrClassCheckedListBox.Items.Count; i++)
            {
                GroupOrClassCheckedListBox.SetItemCheckState(i, (SelectAll.Checked ? CheckState.Checked : CheckState.Unchecked));
            }
            // Repaints the list after the states have been set in bulk.
            GroupOrClassCheckedListBox.Refresh();
        }

	}
}
