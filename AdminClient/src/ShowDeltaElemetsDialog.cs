/*
 * Shows the pending teacher and pupil class-membership changes as two checkable lists and returns
 * the deltas the user left ticked. The constructor builds every row by resolving class logins
 * against MainForm.WebweaverUserList to display names, and keeps a delta marked as matching only
 * when its teacher or pupil is a value in the supplied match dictionary. The two deselect buttons
 * rebuild their list from the stored delta lists with every box unticked. OKButtonClick copies the
 * ticked rows' deltas into SelectedTeacherDeltaList and SelectedPupilDeltaList, which the caller
 * reads after the dialog closes. A SizeChanged handler stretches and moves controls by the change
 * from the last recorded form size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MideTec;

namespace AdminClient
{
	public class ShowDeltaElemetsDialog : System.Windows.Forms.Form
	{
		#region Varibale Deklaration
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader PupilPersonColumnHeader;
		private System.Windows.Forms.ColumnHeader PupilDeltaEventColumnHeader;
		private System.Windows.Forms.ColumnHeader PupilOldClassColumnHeader;
		private System.Windows.Forms.ColumnHeader PupilNewClassColumnHeader;
		private System.Windows.Forms.Button DisablePupilSelectionButton;
		private System.Windows.Forms.Button DisableTeacherSelectionButton;
		private System.Windows.Forms.Label MainLabel;
		private System.Windows.Forms.Label PupilLabel;
		private System.Windows.Forms.ListView PupilListView;
		private System.Windows.Forms.GroupBox PupilsGroupBox;
		private System.Windows.Forms.ColumnHeader OldClassColumnHeader;
		private System.Windows.Forms.ColumnHeader NewClassColumnHeader;
		private System.Windows.Forms.ColumnHeader DeltaEventColumnHeader;
		private System.Windows.Forms.ColumnHeader PersonColumnHeader;
		private System.Windows.Forms.ListView TeacherListView;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Label TeacherLabel;
		private System.Windows.Forms.GroupBox TeacherGroupBox;
		
		/// <summary>
		/// Kept from the constructor so the deselect handlers can rebuild the rows from the same
		/// input.
		/// </summary>
		private List<LusdTeacherDelta> teacherList;
		private List<LusdPupilDelta> pupilList;
		
		/// <summary>
		/// Only the values are consulted, through ContainsValue, to decide whether a matching delta
		/// gets a row.
		/// </summary>
		private Dictionary<WebweaverUser, LusdTeacher> teacherMatchDictionary;
		private Dictionary<WebweaverUser, LusdPupil> pupilMatchDictionary;
		
		/// <summary>
		/// Form size at the last layout pass; ShowDeltaElementsDialogSizeChanged subtracts it from
		/// the new size to get how far to move controls.
		/// </summary>
		private System.Drawing.Size OldSize;
		
		#endregion
		
		#region Public Methods
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout; the texts set here are replaced by resource strings in the constructor,
		/// and the "%1" in the two section labels is replaced only if the resource text also
		/// contains it.
		/// </summary>
		private void InitializeComponent()
		{
			this.TeacherGroupBox = new System.Windows.Forms.GroupBox();
			this.DisableTeacherSelectionButton = new System.Windows.Forms.Button();
			this.TeacherListView = new System.Windows.Forms.ListView();
			this.PersonColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.DeltaEventColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.OldClassColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.NewClassColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.TeacherLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.PupilsGroupBox = new System.Windows.Forms.GroupBox();
			this.DisablePupilSelectionButton = new System.Windows.Forms.Button();
			this.PupilListView = new System.Windows.Forms.ListView();
			this.PupilPersonColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.PupilDeltaEventColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.PupilOldClassColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.PupilNewClassColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.PupilLabel = new System.Windows.Forms.Label();
			this.MainLabel = new System.Windows.Forms.Label();
			this.TeacherGroupBox.SuspendLayout();
			this.PupilsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// TeacherGroupBox
			// 
			this.TeacherGroupBox.Controls.Add(this.DisableTeacherSelectionButton);
			this.TeacherGroupBox.Controls.Add(this.TeacherListView);
			this.TeacherGroupBox.Controls.Add(this.TeacherLabel);
			this.TeacherGroupBox.Location = new System.Drawing.Point(12, 43);
			this.TeacherGroupBox.Name = "TeacherGroupBox";
			this.TeacherGroupBox.Size = new System.Drawing.Size(583, 228);
			this.TeacherGroupBox.TabIndex = 1;
			this.TeacherGroupBox.TabStop = false;
			this.TeacherGroupBox.Text = "Lehrer";
			// 
			// DisableTeacherSelectionButton
			// 
			this.DisableTeacherSelectionButton.Location = new System.Drawing.Point(453, 199);
			this.DisableTeacherSelectionButton.Name = "DisableTeacherSelectionButton";
			this.DisableTeacherSelectionButton.Size = new System.Drawing.Size(124, 23);
			this.DisableTeacherSelectionButton.TabIndex = 2;
			this.DisableTeacherSelectionButton.Text = "Alle abwählen";
			this.DisableTeacherSelectionButton.UseVisualStyleBackColor = true;
			this.DisableTeacherSelectionButton.Click += new System.EventHandler(this.DisableTeacherSelectionButtonClick);
			// 
			// TeacherListView
			// 
			this.TeacherListView.CheckBoxes = true;
			this.TeacherListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.PersonColumnHeader,
				this.DeltaEventColumnHeader,
				this.OldClassColumnHeader,
				this.NewClassColumnHeader
			});
			this.TeacherListView.FullRowSelect = true;
			this.TeacherListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.TeacherListView.Location = new System.Drawing.Point(6, 42);
			this.TeacherListView.MultiSelect = false;
			this.TeacherListView.Name = "TeacherListView";
			this.TeacherListView.ShowGroups = false;
			this.TeacherListView.Size = new System.Drawing.Size(571, 153);
			this.TeacherListView.TabIndex = 1;
			this.TeacherListView.UseCompatibleStateImageBehavior = false;
			this.TeacherListView.View = System.Windows.Forms.View.Details;
			// 
			// PersonColumnHeader
			// 
			this.PersonColumnHeader.Text = "Person";
			this.PersonColumnHeader.Width = 185;
			// 
			// DeltaEventColumnHeader
			// 
			this.DeltaEventColumnHeader.Text = "Ereignis";
			this.DeltaEventColumnHeader.Width = 120;
			// 
			// OldClassColumnHeader
			// 
			this.OldClassColumnHeader.Text = "Alte Klasse";
			this.OldClassColumnHeader.Width = 120;
			// 
			// NewClassColumnHeader
			// 
			this.NewClassColumnHeader.Text = "Neue Klasse";
			this.NewClassColumnHeader.Width = 120;
			// 
			// TeacherLabel
			// 
			this.TeacherLabel.Location = new System.Drawing.Point(6, 16);
			this.TeacherLabel.Name = "TeacherLabel";
			this.TeacherLabel.Size = new System.Drawing.Size(557, 23);
			this.TeacherLabel.TabIndex = 0;
			this.TeacherLabel.Text = "%1 Lehrer werden geändert";
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(116, 580);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(115, 23);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "Fortfahren";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(368, 580);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(115, 23);
			this.DismissButton.TabIndex = 4;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// PupilsGroupBox
			// 
			this.PupilsGroupBox.Controls.Add(this.DisablePupilSelectionButton);
			this.PupilsGroupBox.Controls.Add(this.PupilListView);
			this.PupilsGroupBox.Controls.Add(this.PupilLabel);
			this.PupilsGroupBox.Location = new System.Drawing.Point(12, 284);
			this.PupilsGroupBox.Name = "PupilsGroupBox";
			this.PupilsGroupBox.Size = new System.Drawing.Size(583, 291);
			this.PupilsGroupBox.TabIndex = 2;
			this.PupilsGroupBox.TabStop = false;
			this.PupilsGroupBox.Text = "Schüler";
			// 
			// DisablePupilSelectionButton
			// 
			this.DisablePupilSelectionButton.Location = new System.Drawing.Point(453, 249);
			this.DisablePupilSelectionButton.Name = "DisablePupilSelectionButton";
			this.DisablePupilSelectionButton.Size = new System.Drawing.Size(124, 23);
			this.DisablePupilSelectionButton.TabIndex = 2;
			this.DisablePupilSelectionButton.Text = "Alle abwählen";
			this.DisablePupilSelectionButton.UseVisualStyleBackColor = true;
			this.DisablePupilSelectionButton.Click += new System.EventHandler(this.DisablePupilSelectionButtonClick);
			// 
			// PupilListView
			// 
			this.PupilListView.CheckBoxes = true;
			this.PupilListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.PupilPersonColumnHeader,
				this.PupilDeltaEventColumnHeader,
				this.PupilOldClassColumnHeader,
				this.PupilNewClassColumnHeader
			});
			this.PupilListView.FullRowSelect = true;
			this.PupilListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.PupilListView.Location = new System.Drawing.Point(6, 42);
			this.PupilListView.MultiSelect = false;
			this.PupilListView.Name = "PupilListView";
			this.PupilListView.ShowGroups = false;
			this.PupilListView.Size = new System.Drawing.Size(571, 203);
			this.PupilListView.TabIndex = 1;
			this.PupilListView.UseCompatibleStateImageBehavior = false;
			this.PupilListView.View = System.Windows.Forms.View.Details;
			// 
			// PupilPersonColumnHeader
			// 
			this.PupilPersonColumnHeader.Text = "Person";
			this.PupilPersonColumnHeader.Width = 185;
			// 
			// PupilDeltaEventColumnHeader
			// 
			this.PupilDeltaEventColumnHeader.Text = "Ereignis";
			this.PupilDeltaEventColumnHeader.Width = 120;
			// 
			// PupilOldClassColumnHeader
			// 
			this.PupilOldClassColumnHeader.Text = "Alte Klasse";
			this.PupilOldClassColumnHeader.Width = 120;
			// 
			// PupilNewClassColumnHeader
			// 
			this.PupilNewClassColumnHeader.Text = "Neue Klasse";
			this.PupilNewClassColumnHeader.Width = 120;
			// 
			// PupilLabel
			// 
			this.PupilLabel.Location = new System.Drawing.Point(6, 16);
			this.PupilLabel.Name = "PupilLabel";
			this.PupilLabel.Size = new System.Drawing.Size(557, 23);
			this.PupilLabel.TabIndex = 0;
			this.PupilLabel.Text = "%1 Schüler werden geändert";
			// 
			// MainLabel
			// 
			this.MainLabel.Location = new System.Drawing.Point(18, 9);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(571, 23);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = "Folgende Personen in der Institution sollen eine Änderung in ihrer Klassenzugehö" +
    "rigkeit erfahren.\r\n";
			this.MainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ShowDeltaElemetsDialog
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(607, 618);
			this.Controls.Add(this.MainLabel);
			this.Controls.Add(this.PupilsGroupBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.TeacherGroupBox);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(615, 652);
			this.Name = "ShowDeltaElemetsDialogClass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Zu ändernde Elemente";
			this.TeacherGroupBox.ResumeLayout(false);
			this.PupilsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Starts empty and is appended to only by OKButtonClick, one entry per ticked pupil row.
		/// </summary>
		public List<LusdPupilDelta> SelectedPupilDeltaList { get; set; }
		
		public List<LusdTeacherDelta> SelectedTeacherDeltaList { get; set; }
		
		/// <summary>
		/// InitializeComponent must run first because every control used below is created there.
		/// </summary>
		public ShowDeltaElemetsDialog(List<LusdTeacherDelta> teacherDeltaList, List<LusdPupilDelta> pupilDeltaList, Dictionary<WebweaverUser, LusdTeacher> matchingTeacherDictionary, Dictionary<WebweaverUser, LusdPupil> matchingPupilDictionaty)
		{
			SelectedPupilDeltaList = new List<LusdPupilDelta>();
			SelectedTeacherDeltaList = new List<LusdTeacherDelta>();
			
			InitializeComponent();
			
			MainLabel.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.MainLabel.Text");
			
			TeacherGroupBox.Text = WebweaverResources.GetString("Admin.RoleId0.Text");
			TeacherLabel.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.TeacherLabel.Text");
			
			PersonColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PersonColumnHeader.Text");
			DeltaEventColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.DeltaEventColumnHeader.Text");
			NewClassColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NewClassColumnHeader.Text");
			OldClassColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.OldClassColumnHeader.Text");
			
			DisableTeacherSelectionButton.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.DisableTeacherSelectionButton.Text");
			
			PupilsGroupBox.Text = WebweaverResources.GetString("Admin.RoleId1.Text");
			PupilLabel.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilLabel.Text");
			
			PupilPersonColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilPersonColumnHeader.Text");
			PupilDeltaEventColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilDeltaEventColumnHeader.Text");
			PupilNewClassColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilNewClassColumnHeader.Text");
			PupilOldClassColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilOldClassColumnHeader.Text");
			
			DisablePupilSelectionButton.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.DisablePupilSelectionButton.Text");
			
			OKButton.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.OKButtonButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			
			Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClassTitle.Text");
			
			// Captured after layout and before SizeChanged is hooked, so the first resize is
			// measured against the designed size.
			OldSize = Size;
			
			this.SizeChanged += new System.EventHandler(ShowDeltaElementsDialogSizeChanged);
			
			teacherList = teacherDeltaList;
			pupilList = pupilDeltaList;
			
			teacherMatchDictionary = matchingTeacherDictionary;
			pupilMatchDictionary = matchingPupilDictionaty;
			
			// Each teacher row has four columns: "Last, First", the change text, the old classes
			// and the new classes.
			foreach (LusdTeacherDelta teacherDelta in teacherDeltaList)
			{
				// fill properties
				string[] subitems = new String[] { 
					teacherDelta.TeacherEntry.LastName + ", " + teacherDelta.TeacherEntry.FirstName, 
					WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.TeacherClassChange.Text"),
					string.Empty,
					String.Empty
				};
				
				// Every user whose login equals the class login, ignoring case, adds ", Name";
				// logins with no such user add nothing.
				foreach(string classLogin in teacherDelta.OldClassLogins)
				{
					foreach (WebweaverUser user in MainForm.WebweaverUserList)
					{
						if(user.Login.ToLower() == classLogin.ToLower())
						{
							subitems[2] = subitems[2] + ", " + user.Name;
						}
					}
				}
				
				if(string.IsNullOrEmpty(subitems[2]))
				{
					subitems[2] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
				}
				else
				{
					// Drops the leading comma and the space after it, e.g. ", 5a, 6b" becomes "5a,
					// 6b".
					subitems[2] = subitems[2].Remove(0,1).Trim();
				}
				
				// A new login with no matching user falls back to
				// LusdClasses.GetClassNameFromLogin, and to the raw login if that yields null or
				// empty.
				for(int i = 0;i < teacherDelta.NewClassLogins.Count;i++)
				{
					string newClassLogin = teacherDelta.NewClassLogins[i];
					
					bool aClassIsFound = false;
					
					foreach (WebweaverUser user in MainForm.WebweaverUserList)
					{
						if(user.Login.ToLower() == newClassLogin.ToLower())
						{
							subitems[3] = subitems[3] + ", " + user.Name;
							aClassIsFound = true;
						}
					}
					
					if(!aClassIsFound)
					{
						string newClassName = LusdClasses.GetClassNameFromLogin(newClassLogin);
						
						if(String.IsNullOrEmpty(newClassName))
						{
							subitems[3] = subitems[3] + ", " + newClassLogin;
						}
						else 
						{
							subitems[3] = subitems[3] + ", " + LusdClasses.GetClassNameFromLogin(newClassLogin);
						}
					}
				}
				
				if(string.IsNullOrEmpty(subitems[3]))
				{
					subitems[3] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
				}
				else
				{
					subitems[3] = subitems[3].Remove(0,1).Trim();
				}
				
				ListViewItem item = new ListViewItem(subitems);
				item.Tag = teacherDelta;
				
				// Rows start ticked, so OK without changes selects everything shown.
				item.Checked = true;
				
				// A non-matching delta is always shown; a matching one only if its TeacherEntry is
				// a value in the match dictionary, so filtered deltas can never be selected.
				if(!teacherDelta.IsMatchingTeacher)
				{
					TeacherListView.Items.Add(item);
				}
				else
				{
					if(teacherMatchDictionary.ContainsValue(teacherDelta.TeacherEntry))
						TeacherListView.Items.Add(item);
				}
			}
			
			// Ascending sort on the item text, which is the first column, orders teachers by
			// "Last, First".
			TeacherListView.Sorting = SortOrder.Ascending;
			TeacherListView.Sort();
			// Counts the rows actually shown after filtering, which can be fewer than
			// teacherDeltaList.Count.
			TeacherLabel.Text = TeacherLabel.Text.Replace("%1", TeacherListView.Items.Count.ToString());
			
			// Collects the distinct lowercase class prefixes of the old class logins, the part
			// before '@' (e.g. "5A@x" gives "5a"); logins without '@' group under "---".
			List<string> pupilClassNamesList = new List<string>();
			ListViewItem pupilListItem;
			
			for (int p = 0; p < pupilDeltaList.Count; p++)
			{
				string className = "---";
				
				LusdPupilDelta pupilDelta = pupilDeltaList[p];
				
				if(pupilDelta.OldClassLogin.Contains("@"))
				{
					className = pupilDelta.OldClassLogin.Substring(0, pupilDelta.OldClassLogin.IndexOf('@')).ToLower();
				}
				
				if(!pupilClassNamesList.Contains(className))
				{
					pupilClassNamesList.Add(className);
				}
			}
			
			// Sorting the names fixes the order in which class groups appear in the pupil list.
			pupilClassNamesList.Sort();
			
			for (int cl = 0; cl < pupilClassNamesList.Count; cl++) 
			{
				string className = pupilClassNamesList[cl];
				
				// Suche komplette Liste an SchülerDeltaEinträgen einer Klasse
				List<ListViewItem> pupilDeltasOfClass = new List<ListViewItem>();
				
				// Each class pass scans the whole delta list again and keeps the deltas whose
				// old-login prefix equals that class.
				for (int p = 0; p < pupilDeltaList.Count; p++) 
				{	
					string pupilOldClassName = "---";
					
					LusdPupilDelta pupilDelta = new LusdPupilDelta();
					
					pupilDelta = pupilDeltaList[p];
					
					if(pupilDelta.OldClassLogin.Contains("@"))
					{
						pupilOldClassName = pupilDelta.OldClassLogin.Substring(0, pupilDelta.OldClassLogin.IndexOf('@')).ToLower();
					}
					
					// Names are compared case-insensitively here, and the distinct list above holds
					// lowercase names.
					if(pupilOldClassName == className.ToLower())
					{
						// Fülle Zeilenwerte
						string[] subitems = new String[] { 
							pupilDelta.PupilEntry.LastName + ", " + pupilDelta.PupilEntry.FirstName, 
							WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilClassChange.Text"),
							string.Empty,
							pupilDelta.PupilEntry.LusdClass.ClassName
						};
						
						// Unlike the teacher lookup, this comparison is exact and case-sensitive,
						// and the first matching user's FullName is taken.
						foreach (WebweaverUser user in MainForm.WebweaverUserList)
						{
							if(user.Login == pupilDelta.OldClassLogin)
							{
								subitems[2] = user.FullName;
								break;
							}
						}
						
						if(String.IsNullOrEmpty(subitems[2]))
						{
							subitems[2] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
						}
						
						pupilListItem = new ListViewItem(subitems);
						pupilListItem.Tag = pupilDelta;
						
						pupilListItem.Checked = true;
						
						if(!pupilDelta.IsMatchingPupil)
						{
							pupilDeltasOfClass.Add(pupilListItem);
						}
						else
						{
							if(pupilMatchDictionary.ContainsValue(pupilDelta.PupilEntry))
								pupilDeltasOfClass.Add(pupilListItem);
						}
					}
				}
				
				// Sortiere den Schülerliste der Klasse nach Personennamen und überträgt diese in die GUI
				pupilDeltasOfClass.Sort(new PupilListComparer());
				
				foreach(ListViewItem pupilDeltaListItem in pupilDeltasOfClass)
				{
					PupilListView.Items.Add(pupilDeltaListItem);
				}
			}
			
			PupilLabel.Text = PupilLabel.Text.Replace("%1", PupilListView.Items.Count.ToString());
		}
		
		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// The Cancel DialogResult comes from the button's designer setting; DoEvents lets pending
		/// window messages, such as the repaint after hiding, run before the handler returns.
		/// </summary>
		void DismissButtonClick(object sender, System.EventArgs e)
		{
			Hide();
			Application.DoEvents();
		}
		
		/// <summary>
		/// Reads each row's Tag, which every fill path sets to its delta, and appends the ticked
		/// ones to the public lists.
		/// </summary>
		void OKButtonClick(object sender, System.EventArgs e)
		{
			for (int i = 0; i < TeacherListView.Items.Count; i++) 
			{
				ListViewItem lvitem = TeacherListView.Items[i];
				
				if(lvitem.Checked)
				{
					LusdTeacherDelta teacherDelta = (LusdTeacherDelta)lvitem.Tag;
					SelectedTeacherDeltaList.Add(teacherDelta);
				}
			}
			
			for (int i = 0; i < PupilListView.Items.Count; i++) 
			{
				ListViewItem lvitem = PupilListView.Items[i];
				
				if(lvitem.Checked)
				{
					LusdPupilDelta pupilDelta = (LusdPupilDelta)lvitem.Tag;
					SelectedPupilDeltaList.Add(pupilDelta);
				}
			}
			
			// Set explicitly here, in addition to the OK DialogResult set on the button in
			// InitializeComponent.
			DialogResult = DialogResult.OK;
			
			Hide();
			Application.DoEvents();
		}
		
		/// <summary>
		/// Deselects by clearing and rebuilding all rows unticked, with the same matching filter as
		/// the constructor, so the row count and the label stay valid.
		/// </summary>
		void DisableTeacherSelectionButtonClick(object sender, System.EventArgs e)
		{
			TeacherListView.BeginUpdate();
			
			TeacherListView.Items.Clear();
			
			for (int i = 0; i < teacherList.Count; i++) 
			{
				LusdTeacherDelta teacherDelta = teacherList[i];
				
				// fill properties
				string[] subitems = new String[] { 
					teacherDelta.TeacherEntry.LastName + ", " + teacherDelta.TeacherEntry.FirstName, 
					WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.TeacherClassChange.Text"),
					string.Empty,
					string.Empty
				};
				
				for(int c = 0;c < teacherDelta.OldClassLogins.Count;c++)
				{
					string classLogin = teacherDelta.OldClassLogins[c];
					
					foreach (WebweaverUser user in MainForm.WebweaverUserList)
					{
						if(user.Login.ToLower() == classLogin.ToLower())
						{
							subitems[2] = subitems[2] + ", " + user.Name;
						}
					}
				}
				
				if(string.IsNullOrEmpty(subitems[2]))
				{
					subitems[2] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
				}
				else
				{
					subitems[2] = subitems[2].Remove(0,1).Trim();
				}
				
				for(int ii = 0;ii < teacherDelta.NewClassLogins.Count;ii++)
				{
					string newClassLogin = teacherDelta.NewClassLogins[ii];
					
					bool aClassIsFound = false;
					
					foreach (WebweaverUser user in MainForm.WebweaverUserList)
					{
						// Here both logins are also trimmed before comparing, which the
						// constructor does not do.
						if(user.Login.ToLower().Trim() == newClassLogin.ToLower().Trim())
						{
							subitems[3] = subitems[3] + ", " + user.Name;
							aClassIsFound = true;
						}
					}
					
					// Unmatched new logins always use GetClassNameFromLogin here, with no fallback
					// to the raw login.
					if(!aClassIsFound)
					{
						subitems[3] = subitems[3] + ", " + LusdClasses.GetClassNameFromLogin(newClassLogin);
					}
				}
				
				if(string.IsNullOrEmpty(subitems[3]))
				{
					subitems[3] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
				}
				else
				{
					subitems[3] = subitems[3].Remove(0,1).Trim();
				}
				
				ListViewItem item = new ListViewItem(subitems);
				item.Tag = teacherDelta;
				
				item.Checked = false;
				
				if(!teacherDelta.IsMatchingTeacher)
				{
					TeacherListView.Items.Add(item);
				}
				else
				{
					if(teacherMatchDictionary.ContainsValue(teacherDelta.TeacherEntry))
						TeacherListView.Items.Add(item);
				}
			}
			
			TeacherListView.Sorting = SortOrder.Ascending;
			TeacherListView.Sort();
			
			TeacherListView.EndUpdate();
		}
		
		/// <summary>
		/// Rebuilds the pupil rows unticked, but groups by the lowercased new class name
		/// (PupilEntry.LusdClass.ClassName) instead of the old-login prefix, so the row order can
		/// differ from the initial fill.
		/// </summary>
		void DisablePupilSelectionButtonClick(object sender, System.EventArgs e)
		{			
			PupilListView.BeginUpdate();
			
			PupilListView.Items.Clear();
			
			List<string> pupilClassNamesList = new List<string>();
			
			// Erstelle Liste der möglichen Gruppennamen
			foreach (LusdPupilDelta pupilDelta in pupilList)
			{
				if(!pupilClassNamesList.Contains(pupilDelta.PupilEntry.LusdClass.ClassName.ToLower()))
				{
					pupilClassNamesList.Add(pupilDelta.PupilEntry.LusdClass.ClassName.ToLower());
				}
			}
			
			pupilClassNamesList.Sort();
			
			for (int cl = 0; cl < pupilClassNamesList.Count; cl++) 
			{
				string className = pupilClassNamesList[cl];
				
				// Suche komplette Liste an SchülerDeltaEinträgen einer Klasse
				List<ListViewItem> pupilDeltasOfClass = new List<ListViewItem>();
				
				// Applies the same case-sensitive old-class lookup and the same matching filter as
				// the constructor.
				foreach (LusdPupilDelta pupilDelta in pupilList)
				{
					if(pupilDelta.PupilEntry.LusdClass.ClassName.ToLower() == className.ToLower())
					{
						// Fülle Zeilenwerte
						string[] subitems = new String[] { 
							pupilDelta.PupilEntry.LastName + ", " + pupilDelta.PupilEntry.FirstName, 
							WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilClassChange.Text"),
							string.Empty,
							pupilDelta.PupilEntry.LusdClass.ClassName
						};
						
						foreach (WebweaverUser user in MainForm.WebweaverUserList)
						{
							if(user.Login == pupilDelta.OldClassLogin)
							{
								subitems[2] = user.FullName;
								break;
							}
						}
						
						if(String.IsNullOrEmpty(subitems[2]))
						{
							subitems[2] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
						}
						
						ListViewItem pupilListItem = new ListViewItem(subitems);
						pupilListItem.Tag = pupilDelta;
						
						pupilListItem.Checked = false;
						
						if(!pupilDelta.IsMatchingPupil)
						{
							pupilDeltasOfClass.Add(pupilListItem);
						}
						else
						{
							if(pupilMatchDictionary.ContainsValue(pupilDelta.PupilEntry))
								pupilDeltasOfClass.Add(pupilListItem);
						}
					}
				}
				
				// Sortiere den Schülerliste der Klasse nach Personennamen und überträgt diese in die GUI
				pupilDeltasOfClass.Sort(new PupilListComparer());
				
				for (int i = 0;i < pupilDeltasOfClass.Count;i++)
				{
					PupilListView.Items.Add(pupilDeltasOfClass[i]);
				}
			}
			
			PupilListView.EndUpdate();
		}
		
		/// <summary>
		/// Example: growing the form from 615×652 to 715×702 gives widthDiff 100 and heightDiff 50.
		/// Both group boxes widen by 100, only the pupil box also grows by 50, OK moves down 50,
		/// and Dismiss moves right 100 and down 50.
		/// </summary>
		void ShowDeltaElementsDialogSizeChanged(object sender, System.EventArgs e)
		{
			int widthDiff, heightDiff;
			
			//Berechne Wert um die alles verschoben werden soll wenn die Groesse geändert wird
			widthDiff = Size.Width - OldSize.Width;
			heightDiff = Size.Height - OldSize.Height;
			// Stored at once so the next event measures only its own step, not the total change
			// since opening.
			OldSize = Size;
			
			// Suspends list redraws while the controls are resized; EndUpdate below repaints them
			// once.
			TeacherListView.BeginUpdate();
			PupilListView.BeginUpdate();
			
			TeacherGroupBox.Size = new System.Drawing.Size(TeacherGroupBox.Width + widthDiff, TeacherGroupBox.Height);
			TeacherListView.Size = new System.Drawing.Size(TeacherListView.Width + widthDiff, TeacherListView.Height);
			DisableTeacherSelectionButton.Location = new System.Drawing.Point(DisableTeacherSelectionButton.Location.X + widthDiff, DisableTeacherSelectionButton.Location.Y);

			PupilsGroupBox.Size = new System.Drawing.Size(PupilsGroupBox.Width + widthDiff, PupilsGroupBox.Height + heightDiff);
			PupilListView.Size = new System.Drawing.Size(PupilListView.Width + widthDiff, PupilListView.Height + heightDiff);
			DisablePupilSelectionButton.Location = new System.Drawing.Point(DisablePupilSelectionButton.Location.X + widthDiff, DisablePupilSelectionButton.Location.Y + heightDiff);
			
			OKButton.Location = new System.Drawing.Point(OKButton.Location.X, OKButton.Location.Y + heightDiff);
			DismissButton.Location = new System.Drawing.Point(DismissButton.Location.X + widthDiff, DismissButton.Location.Y + heightDiff);

			TeacherListView.EndUpdate();
			PupilListView.EndUpdate();
		}
		
		#endregion
	}
	
	/// <summary>
	/// Orders list items by their first column with string.Compare, which uses the current culture
	/// and is case-sensitive.
	/// </summary>
	public class PupilListComparer: IComparer<ListViewItem>
	{
		public int Compare(ListViewItem x, ListViewItem y)
		{
			return string.Compare(x.SubItems[0].Text, y.SubItems[0].Text);
		}
	}
}
