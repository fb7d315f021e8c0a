/*
 * Shows a dialog listing the teachers passed in, one row each with last name, first name, combined
 * name and class, and lets the user continue with OK or dismiss with Cancel. The constructor
 * replaces the designer's fixed captions with resource strings, fills and sorts the list, and
 * attaches the context menu. The selection handler then keeps that menu's items in step with the
 * selection and the current admin right. Column clicks re-sort through a comparer whose direction
 * state is static, so it is shared by every list that uses it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using MideTec;

namespace AdminClient
{
	public partial class ShowAdditionalMember : Form
	{
		/// <summary>
		/// At the end of the constructor this holds the last teacher in the list; with an empty
		/// list it keeps its default value.
		/// </summary>
		private LusdTeacher selectedTeacher { get; set; }

		public ShowAdditionalMember(List<LusdTeacher> alAddionalNotFoundUser)
		{
			InitializeComponent();
			AddMemberButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			// Resource captions override the designer's fixed German texts.
			AddMemberButton.Text = MideTec.WebweaverResources.GetString("Admin.ShowNewImportingElementsDialogClass.OKButton.Text");
			CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			CloseButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
			
			MemberListView.ContextMenuStrip = MainContextMenuStrip;
			
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClassColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.RoleId19.Text");
			LastnameColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.NameLabel.Text");
			FirstnameColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.FirstNameLabel.Text");
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			NameColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.CompleteLabel.Text");
			this.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatFormTitle.Text");
			
			for (int i = 0; i < alAddionalNotFoundUser.Count; i++) 
			{
				selectedTeacher = alAddionalNotFoundUser[i];
				
				string[] itemColumns = new string[] {selectedTeacher.LastName, selectedTeacher.FirstName, selectedTeacher.CombinedName, selectedTeacher.ClassName };
				
				ListViewItem newLVItem = new ListViewItem(itemColumns);
				
				MemberListView.Items.Add(newLVItem);
			}
			MemberListView.Sort();
			
		}
		
		public void ListViewColumnClicked(object sender, ColumnClickEventArgs e) 
		{
			ListView currentView = (ListView)sender;
			currentView.ListViewItemSorter = new ListViewItemComparer(e.Column);
			currentView.Sort();
			// The static flags change only after Sort has run. Clicking the same column again
			// flips LastSortedWay, while a different column sets it to true and CurrentSortedWay
			// to false.
			if (ListViewItemComparer.LastSortedColumn == e.Column) {
				ListViewItemComparer.LastSortedWay = !ListViewItemComparer.LastSortedWay;
			} else {
				ListViewItemComparer.LastSortedWay = true;
				ListViewItemComparer.CurrentSortedWay = false;
			}
			ListViewItemComparer.LastSortedColumn = e.Column;
		}
		
		public void SetTitel(string strTitel)
		{
			this.Text = strTitel;
		}
		
		/**********************************************
		 * UI EventHanler
		 */
		
		void CloseButtonClick(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void MemberListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			// Copy needs any selection; view-rights and leave need a selection and the
			// "admin_admin" right in the current institution.
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Enabled = MemberListView.SelectedItems.Count != 0;
			this.LeaveContextMenuToolStripMenuItem.Enabled = false;
			this.ViewRightsContextToolStripMenuItem.Enabled = false;
			if (MemberListView.SelectedItems.Count > 0)
			{
				this.ViewRightsContextToolStripMenuItem.Enabled = MainForm.AdminRightInActualInstitution == "admin_admin";
				this.LeaveContextMenuToolStripMenuItem.Enabled = MainForm.AdminRightInActualInstitution == "admin_admin";
			}
		}
		
		/// <summary>
		/// The button's DialogResult OK lets the caller tell this close from Cancel.
		/// </summary>
		void AddMemberButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		
	}
}
