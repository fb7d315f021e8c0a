/*
 * Shows a details-view list where one column's value is edited through a drop-down placed over the
 * cell. A mouse press records the item and point under the cursor. The click that follows maps
 * that point to a column, and when that column's header matches the third column's header it moves
 * the shared combo box over the cell. Picking an entry writes the text into the cell and sets the
 * sync mode on the item's tagged SingleSyncObject by comparing the text with resource strings.
 * Enter, Escape or loss of focus hide the editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MideTec;
using ZenreniaResources = MideTec.WebweaverResources;

namespace PimSync
{
	public class EditListView : ListView
	{
		/// <summary>
		/// One editor instance is reused for every row; nothing here adds its items, and the
		/// selection handler only reacts to texts equal to the resource strings it checks.
		/// </summary>
		public ComboBox SyncModeComboBox = new ComboBox();
		/// <summary>
		/// Set by SMKMouseDown and null when the press hit no item; SMKClick then fails its lookup
		/// and shows no editor.
		/// </summary>
		ListViewItem singleItem;
		int X;
		int Y;
		string subItemText;
		/// <summary>
		/// Column chosen by SMKClick; CmbSelected writes into this subitem of singleItem.
		/// </summary>
		int subItemSelected;
		
		public EditListView()
		{
			SyncModeComboBox.Size = new Size(0,0);
			SyncModeComboBox.Location = new Point(0,0);
			this.Controls.AddRange(new Control[] {this.SyncModeComboBox});				
			SyncModeComboBox.SelectedIndexChanged  +=new EventHandler(CmbSelected);			
			SyncModeComboBox.LostFocus += new EventHandler(CmbFocusOver);
			SyncModeComboBox.KeyPress +=new KeyPressEventHandler(CmbKeyPress);
			// A DropDownList only allows listed entries, so the texts compared in CmbSelected are
			// always item strings.
			SyncModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			SyncModeComboBox.Hide();

			this.FullRowSelect = true;
			this.View = View.Details;
			this.MouseDown +=new MouseEventHandler(SMKMouseDown);
			this.Click +=new EventHandler(SMKClick);
			Application.DoEvents();
		}
		
		void CmbKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter or Escape (27) only hides the editor; a selection already made stays applied.
			if(e.KeyChar == '\r' || e.KeyChar == (char)27)
			{
				SyncModeComboBox.Hide();
				Application.DoEvents();
			}
		}
		
		void CmbSelected(object sender, EventArgs e)
		{
			int index = SyncModeComboBox.SelectedIndex;
			if (index >=0 )
			{ 
                string txt = SyncModeComboBox.Items[index].ToString();
			    // Re-selecting the shown value leaves the sync object untouched.
			    if (singleItem.SubItems[subItemSelected].Text != txt)
			    {
				    singleItem.SubItems[subItemSelected].Text = txt;
				    // The item's Tag must hold a SingleSyncObject or this cast throws.
				    SingleSyncObject syn = (SingleSyncObject)singleItem.Tag;			    
                        
                    // Outlook and Thunderbird texts map to the same PIM modes, e.g. the
                    // WriteToThunderbird text gives WriteToPIM; a text matching none changes the
                    // cell but keeps the old mode.
                    if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"))
	                    syn.ActualSyncMode = SyncMode.OverrideOnPIM;
	    			
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"))
	                    syn.ActualSyncMode = SyncMode.NothingToDo;
                    
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"))
	                    syn.ActualSyncMode = SyncMode.WriteToServer;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"))
	                    syn.ActualSyncMode = SyncMode.WriteToPIM;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"))
	                    syn.ActualSyncMode = SyncMode.OverrideOnServer;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"))
	                    syn.ActualSyncMode = SyncMode.DeleteOnServer;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"))
	                    syn.ActualSyncMode = SyncMode.DeleteOnPIM;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"))
	                    syn.ActualSyncMode = SyncMode.NotChangeableOnServer;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text"))
	                    syn.ActualSyncMode = SyncMode.NotWriteableToServer;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"))
	                    syn.ActualSyncMode = SyncMode.NotEarsableOnServer;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"))
	                    syn.ActualSyncMode = SyncMode.WriteToPIM;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"))
	                    syn.ActualSyncMode = SyncMode.OverrideOnPIM;
					
                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"))
	                    syn.ActualSyncMode = SyncMode.DeleteOnPIM;

                    else if(txt == ZenreniaResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"))
	                    syn.ActualSyncMode = SyncMode.NoSync;					
				}
			}
		}

		void CmbFocusOver(object sender, EventArgs e)
		{
			SyncModeComboBox.Hide();
			Application.DoEvents();
		}
		
		void SMKClick(object sender, EventArgs e)
		{
			// X comes from SMKMouseDown, which must run before this click.
			int x0 = X;
			int col0 = 0;
			int col1 = this.Columns[0].Width;

			// Maps X to a column index by the column edges; col0 ends as the left edge of the
			// column found. An X right of the last column matches none, and subItemSelected keeps
			// its previous value.
			for(int x = 0; x < this.Columns.Count; x++)
			{
				// Example: widths 100, 80 and 120 with X = 150; column 0 spans 0–100 and misses,
				// then col0 = 100, col1 = 180, so column 1 is chosen with col0 = 100.
				if ((x0 >= (col0)) && (x0 < (col1)))
				{
					subItemSelected = x;
					break;
				}
				else if (x + 1 < this.Columns.Count)
				{
					col0 = col1;
					col1 = col1 + this.Columns[x + 1].Width;
				}
			}
			// Throws when no item was hit or the item has too few subitems; the click is then
			// ignored.
			try
			{
				subItemText = singleItem.SubItems[subItemSelected].Text;
			}
			catch (Exception)
			{
				return;
			}
			string columnHeaderText = Columns[subItemSelected].Text;
			// Columns are matched by header text, so any column whose header equals the third
			// column's opens the editor too.
			if(columnHeaderText == Columns[2].Text)
			{
				SyncModeComboBox.Size = new Size(this.Columns[2].Width, SyncModeComboBox.Height);
				// The editor lies on the list's parent over the cell: Mono draws a child of the list
				// that is shown later below the list's own item area.
				this.Parent.Controls.Add(SyncModeComboBox);
				// Adding Left and Top turns the cell's offset within the list into the parent's
				// coordinates.
				SyncModeComboBox.Location = new Point(this.Left + col0, this.Top + singleItem.Bounds.Y);
				SyncModeComboBox.Show();
				SyncModeComboBox.BringToFront();
				// Setting Text on a DropDownList selects the matching entry, which can raise
				// SelectedIndexChanged; CmbSelected then finds equal text and does nothing.
				SyncModeComboBox.Text = subItemText;
				SyncModeComboBox.SelectAll();
				SyncModeComboBox.Focus();
			}		
		}
		
		void SMKMouseDown(object sender, MouseEventArgs e)
		{
			// GetItemAt yields null when the point lies on no item.
			this.singleItem = this.GetItemAt(e.X,e.Y);
			X = e.X;
			Y = e.Y;
		}
	}
}
