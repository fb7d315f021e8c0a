/*
 * Lists, adds, changes and deletes mapping entries per role. The role combo box offers roles that
 * can have mappings. The chosen name is matched back to a RoleId, and entries in
 * WebweaverUser.MappingList whose Type equals that id fill the first tab's list (SubType 1) or the
 * second tab's list (SubType 2). The new, change and erase handlers refuse users whose right is
 * "admin" and refresh MappingList. They then open NewMapping or ChangeMapping or send a delete
 * request, and rebuild both lists when that succeeds. Change and erase are enabled only while an
 * item on the visible tab is selected.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using MideTec;

using PriveTix;
using static PriveTix.ConfigurationClass;
using Plugin;

namespace AdminClient
{
	/// <summary>
	/// Summary description for ManageMappingForm.
	/// </summary>
	public class ManageMapping : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Names of the selected role's mappings with SubType 1, shown on the first tab.
		/// </summary>
		private System.Windows.Forms.ListBox MappingAListBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button ChangeMappingButton;
		private System.Windows.Forms.Button EraseMappingButton;
		private System.Windows.Forms.Button NewMappingButton;
		/// <summary>
		/// Names of the selected role's mappings with SubType 2, shown on the second tab.
		/// </summary>
		private System.Windows.Forms.ListBox MappingBListBox;
		private System.Windows.Forms.TabPage MappingBTabPage;
		private System.Windows.Forms.TabPage MappingATabPage;
		private System.Windows.Forms.TabControl MappingTabControl;
		private System.Windows.Forms.ComboBox RoleComboBox;
		private System.Windows.Forms.GroupBox RoleGroupBox;

		public ManageMapping()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			RoleGroupBox.Text = WebweaverResources.GetString("RoleGroupBox.Text");
			MappingATabPage.Text = WebweaverResources.GetString("MappingATabPage.Text");
			MappingBTabPage.Text = WebweaverResources.GetString("MappingBTabPage.Text");
			ChangeMappingButton.Text = WebweaverResources.GetString("ChangeMappingButton.Text");
			NewMappingButton.Text = WebweaverResources.GetString("NewMappingButton.Text");
			EraseMappingButton.Text = WebweaverResources.GetString("EraseMappingButton.Text");
			OKButton.Text = WebweaverResources.GetString("Admin.ManageMappingForm.OkButton.Text");
			this.Text = WebweaverResources.GetString("Admin.ManageMappingFormTitle.Text");
			// Only roles flagged CanHaveMappings are offered, so every later name lookup resolves
			// among those roles.
			foreach(RoleEntry re in RoleEntry.RoleEntryList)
			{
				if(re.CanHaveMappings)
				{
					RoleComboBox.Items.Add(re.RoleName);
				}
					
			}
			// No role is selected when no role can have mappings, because the combo box is then
			// empty.
			if(RoleComboBox.Items.Count > 0)
				RoleComboBox.SelectedIndex = 0;
			// Setting SelectedIndex above already raised RoleComboBoxSelectedIndexChanged, because
			// that handler is attached in InitializeComponent. The lists are therefore filled for
			// the first role, from MappingList as it stands, before this point.
			RoleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			ChangeMappingButton.Enabled = false;
			EraseMappingButton.Enabled = false;
			// Both list boxes share one selection handler, and the tab handler clears selections,
			// so the buttons follow the visible tab only.
			MappingTabControl.SelectedIndexChanged += new EventHandler(MappingControlChanged);
			MappingAListBox.SelectedIndexChanged += new EventHandler(MappingListBoxSelectedIndexChanged);
			MappingBListBox.SelectedIndexChanged += new EventHandler(MappingListBoxSelectedIndexChanged);

		}

		/// <summary>
		/// Finds the role id and the selected item's mapping id on the visible tab, then opens
		/// ChangeMapping with name, id and type. On OK it rebuilds both lists from MappingList as
		/// it stands after the dialog, without calling GetMappingList again. The button is enabled
		/// only while an item is selected, and the SelectedItem calls depend on that.
		/// </summary>
		private void ChangeMappingButtonClick(object sender, System.EventArgs e)
		{
			//if logged in as admin you are not allowed to change an existing mapping
			if(MainForm.AdminRightInActualInstitution == "admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			//check the selected tab
			int selectedMappingId = 0;
			int selectedMappingType = 1;
			ChangeMapping cm = null;
			int selectedRoleId = 0;
			// Matches the combo text against role names. With several equal names the last match
			// wins, and with none the id stays 0.
			foreach(RoleEntry re in RoleEntry.RoleEntryList)
			{
				if(RoleComboBox.SelectedItem.ToString() == re.RoleName)
				{
					selectedRoleId = re.RoleId;
				}
			}
			//geth maping list
			WebweaverUser.GetMappingList();
			if(MappingTabControl.SelectedTab.Equals(MappingATabPage))
			{
				// Matches by name within the selected role and tab kind. With no match the id
				// stays 0.
				foreach(MappingEntry me in WebweaverUser.MappingList.Values)
				{
					if(MappingAListBox.SelectedItem.ToString() == me.Name && me.SubType == 1 && me.Type == selectedRoleId)
					{
						selectedMappingId = me.Id;
					}
				}

				// Type 1 stands for the first tab's kind, the same value as SubType 1 in the
				// search above; the else branch uses 2.
				selectedMappingType = 1;
				cm = new ChangeMapping(MappingAListBox.SelectedItem.ToString(),selectedMappingId, selectedMappingType);
			}
			else
			{
				foreach(MappingEntry me in WebweaverUser.MappingList.Values)
				{
					if(MappingBListBox.SelectedItem.ToString() == me.Name && me.SubType == 2 && me.Type == selectedRoleId)
					{
						selectedMappingId = me.Id;
					}
				}
				selectedMappingType = 2;
				cm = new ChangeMapping(MappingBListBox.SelectedItem.ToString(),selectedMappingId, selectedMappingType);
			}
	
			//show new gui
			if (cm.ShowDialog() == DialogResult.OK)
			{
				//clear marppings
				MappingAListBox.Items.Clear();
				MappingBListBox.Items.Clear();
				MappingAListBox.SelectedIndex = -1;
				MappingBListBox.SelectedIndex = -1;
				int roleId = 0;
				foreach(RoleEntry re in RoleEntry.RoleEntryList)
				{
					if(RoleComboBox.SelectedItem.ToString() == re.RoleName)
					{
						roleId = re.RoleId;
					}
				}
				foreach(MappingEntry me in WebweaverUser.MappingList.Values)
				{
					if(me.Type == roleId)
					{
						if(me.SubType == 1)
						{
							MappingAListBox.Items.Add(me.Name);
						}
						else if(me.SubType == 2)
						{
							MappingBListBox.Items.Add(me.Name);
						}						
					}
				}
				// Setting Sorted after filling orders the names alphabetically.
				MappingAListBox.Sorted = true;
				MappingBListBox.Sorted = true;
				EraseMappingButton.Enabled = false;
				ChangeMappingButton.Enabled = false;
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// after its result has been read.
			cm.Dispose();
		}

		/// <summary>
		/// Sends a delete_mapping request for the id with the stored session id and focus on
		/// administration for PluginClass.Institution. A true result removes the entry locally,
		/// reloads MappingList and refills both lists for roleId. RETRY repeats the whole call
		/// recursively with the same arguments for as long as that answer comes back. ERROR or
		/// FATAL shows the server's error text, and any exception shows a generic connection
		/// failure. Afterwards the cursor is reset and the admin status bar reads Ready.
		/// </summary>
		private void DeleteMapping(int mappingId, int roleId)
		{
			try
			{
				string[][][] parameter = {
											// Current Session Id
											DataTypes.SetSession(WebweaverConfiguration.sessionId),

											// Change Options
											DataTypes.SetOptions( String.Empty ),

											// Change Focus
											DataTypes.SetFocus("administration", PluginClass.Institution),

											// ChangeRole
											new string[][] { new string[] {"method", "delete_mapping"},
															new string[] {"id", mappingId.ToString()}}
										};

				PriveTix.WebServiceCaller wsc = new PriveTix.WebServiceCaller();
				PriveTix.HandleWebWeaverWebServiceResponse hwwwwsr = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)wsc.RequestFunctionFromWebServiceResultObject(parameter));
				if(hwwwwsr.GetParameterBoolFromHashTable("result"))
				{
					//delete mapping from mapping list
					foreach(MappingEntry me in WebweaverUser.MappingList.Values)
					{
						if(me.Id == mappingId)
						{
							WebweaverUser.MappingList.Remove(me.Id);
							// The break ends the enumeration right after the removal, so the loop
							// never continues over the collection it has just changed.
							break;
						}
					}
					//update list
					MappingAListBox.Items.Clear();
					MappingBListBox.Items.Clear();
					MappingAListBox.SelectedIndex = -1;
					MappingBListBox.SelectedIndex = -1;
					WebweaverUser.GetMappingList();
					foreach(MappingEntry me in WebweaverUser.MappingList.Values)
					{
						if (me.Type == roleId)
						{
							if(me.SubType == 1)
							{
								MappingAListBox.Items.Add( me.Name );
							}
							else if(me.SubType == 2)
							{
								MappingBListBox.Items.Add( me.Name );
							}
						}
					}
									
					EraseMappingButton.Enabled = false;
					ChangeMappingButton.Enabled = false;
				}
				//no successful result
				else if(hwwwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY")
				{
					DeleteMapping(mappingId, roleId);
				}
				else if(hwwwwsr.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hwwwwsr.GetParameterValueFromHashTable("result").ToString() == "FATAL")
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hwwwwsr.GetParameterValueFromHashTable("error")),  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Keeps this form from closing because of the error.
					DialogResult = DialogResult.None;
				}
			}
			catch(Exception)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
				
			Cursor.Current = Cursors.Default;
			PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
		}

		/// <summary>
		/// Finds the role id and the selected mapping id the same way ChangeMappingButtonClick
		/// does, then asks for confirmation naming the mapping. DeleteMapping runs only when the
		/// user answers OK. If no entry matches, deleteId stays 0 and that id is sent.
		/// </summary>
		private void EraseMappingButtonClick(object sender, System.EventArgs e)
		{
			//if logged in as admin you are not allowed to delete an existing mapping
			if(MainForm.AdminRightInActualInstitution == "admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string deleteName = null;
			int deleteId = 0;
			int selectedRoleId = 0;
			foreach(RoleEntry re in RoleEntry.RoleEntryList)
			{
				if(RoleComboBox.SelectedItem.ToString() == re.RoleName)
				{
					selectedRoleId = re.RoleId;
				}
			}
			WebweaverUser.GetMappingList();
			if(MappingTabControl.SelectedTab.Equals(MappingATabPage))
			{
				deleteName = MappingAListBox.SelectedItem.ToString();
				foreach(MappingEntry me in WebweaverUser.MappingList.Values)
				{
					if(MappingAListBox.SelectedItem.ToString() == me.Name && me.SubType == 1 && me.Type == selectedRoleId)
					{
						deleteId = me.Id;
					}
				}
			}
			else
			{
				deleteName = MappingBListBox.SelectedItem.ToString();
				foreach(MappingEntry me in WebweaverUser.MappingList.Values)
				{
					if(MappingBListBox.SelectedItem.ToString() == me.Name && me.SubType == 2 && me.Type == selectedRoleId)
					{
						deleteId = me.Id;
					}
				}
			}
			// The resource text carries a %1 placeholder, which is replaced by the selected
			// mapping name.
			if(MessageBox.Show(WebweaverResources.GetString("Admin.DeleteMapping.Text1").Replace("%1", deleteName), WebweaverResources.GetString("Admin.DeleteMapping.Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				DeleteMapping(deleteId, selectedRoleId);
			}
			
		}

		/// <summary>
		/// Runs on every tab switch. Resetting both selections raises the list handler with index
		/// -1, which enables nothing, so change and erase stay off until an item on the new tab is
		/// picked.
		/// </summary>
		private void MappingControlChanged(object sender, System.EventArgs e)
		{
			ChangeMappingButton.Enabled = false;
			EraseMappingButton.Enabled = false;
			MappingAListBox.SelectedIndex = -1;
			MappingBListBox.SelectedIndex = -1;
		}

		/// <summary>
		/// Only enables and never disables; disabling is left to the tab handler and the rebuilds.
		/// Example: tab index 1 with list B at index 2 enables both buttons, while list B at -1
		/// leaves them as they are.
		/// </summary>
		private void MappingListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(MappingTabControl.SelectedIndex == 0 && MappingAListBox.SelectedIndex >= 0)
			{
				EraseMappingButton.Enabled = true;
				ChangeMappingButton.Enabled = true;
			}

			if(MappingTabControl.SelectedIndex == 1 && MappingBListBox.SelectedIndex >= 0)
			{
				EraseMappingButton.Enabled = true;
				ChangeMappingButton.Enabled = true;
			}
		}

		/// <summary>
		/// Opens NewMapping for the selected role and the visible tab's kind. On OK it rebuilds
		/// both lists from MappingList without fetching it again.
		/// </summary>
		private void NewMappingButtonClick(object sender, System.EventArgs e)
		{
			//if logged in as admin you are not allowed to add a new mapping
			if(MainForm.AdminRightInActualInstitution == "admin")
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			{
			NewMapping nm = null;
			int roleId = 0;
			foreach(RoleEntry re in RoleEntry.RoleEntryList)
			{
				if(RoleComboBox.SelectedItem.ToString() == re.RoleName)
				{
					roleId = re.RoleId;
				}
			}
			WebweaverUser.GetMappingList();
			// The second argument is 1 when the first tab is visible and 2 otherwise, the same
			// values as the SubType of the two lists.
			nm = new NewMapping(roleId,MappingTabControl.SelectedTab.Equals(MappingATabPage) ? 1 : 2);
			foreach(RoleEntry re in RoleEntry.RoleEntryList)
			{
				if(RoleComboBox.SelectedItem.ToString() == re.RoleName)
				{
					nm.SelectedRoleId = re.RoleId;
				}
			}
			if (nm.ShowDialog() == DialogResult.OK)
			{
					MappingAListBox.Items.Clear();
					MappingBListBox.Items.Clear();
					MappingAListBox.SelectedIndex = -1;
					MappingBListBox.SelectedIndex = -1;
				foreach(RoleEntry re in RoleEntry.RoleEntryList)
				{
					if(RoleComboBox.SelectedItem.ToString() == re.RoleName)
					{
						roleId = re.RoleId;
					}
				}
				foreach(MappingEntry me in WebweaverUser.MappingList.Values)
				{
					if(me.Type == roleId)
					{
						if(me.SubType == 1)
						{
							MappingAListBox.Items.Add(me.Name);
						}
						if(me.SubType == 2)
						{
							MappingBListBox.Items.Add(me.Name);
						}						
					}
				}
				MappingAListBox.Sorted = true;
				MappingBListBox.Sorted = true;
				EraseMappingButton.Enabled = false;
				ChangeMappingButton.Enabled = false;
			}
			nm.Dispose();
			}
		}

		/// <summary>
		/// OKButton is also AcceptButton and CancelButton and carries DialogResult OK, so Enter and
		/// Esc close the form as well.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Rebuilds both lists for the newly chosen role from MappingList as currently held,
		/// without calling GetMappingList. Entries whose SubType is neither 1 nor 2 appear in
		/// neither list. Clearing leaves nothing selected, so change and erase are disabled.
		/// </summary>
		private void RoleComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			MappingAListBox.Items.Clear();
			MappingBListBox.Items.Clear();
			MappingAListBox.SelectedIndex = -1;		
			int roleId = 0;
			foreach(RoleEntry re in RoleEntry.RoleEntryList)
			{
				if(RoleComboBox.SelectedItem.ToString() == re.RoleName)
				{
					roleId = re.RoleId;
				}
			}
			foreach(MappingEntry me in WebweaverUser.MappingList.Values)
			{
				if(me.Type == roleId)
				{
					if(me.SubType == 1)
					{
						MappingAListBox.Items.Add(me.Name);
					}
					if(me.SubType == 2)
					{
						MappingBListBox.Items.Add(me.Name);
					}						
				}
			}
			MappingAListBox.Sorted = true;
			MappingBListBox.Sorted = true;
			EraseMappingButton.Enabled = false;
			ChangeMappingButton.Enabled = false;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.RoleGroupBox = new System.Windows.Forms.GroupBox();
            this.RoleComboBox = new System.Windows.Forms.ComboBox();
            this.NewMappingButton = new System.Windows.Forms.Button();
            this.EraseMappingButton = new System.Windows.Forms.Button();
            this.ChangeMappingButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.MappingTabControl = new System.Windows.Forms.TabControl();
            this.MappingATabPage = new System.Windows.Forms.TabPage();
            this.MappingAListBox = new System.Windows.Forms.ListBox();
            this.MappingBTabPage = new System.Windows.Forms.TabPage();
            this.MappingBListBox = new System.Windows.Forms.ListBox();
            this.RoleGroupBox.SuspendLayout();
            this.MappingTabControl.SuspendLayout();
            this.MappingATabPage.SuspendLayout();
            this.MappingBTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // RoleGroupBox
            // 
            this.RoleGroupBox.Controls.Add(this.RoleComboBox);
            this.RoleGroupBox.Location = new System.Drawing.Point(12, 12);
            this.RoleGroupBox.Name = "RoleGroupBox";
            this.RoleGroupBox.Size = new System.Drawing.Size(336, 70);
            this.RoleGroupBox.TabIndex = 5;
            this.RoleGroupBox.TabStop = false;
            this.RoleGroupBox.Text = "Rolle";
            // 
            // RoleComboBox
            // 
            this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RoleComboBox.FormattingEnabled = true;
            this.RoleComboBox.Location = new System.Drawing.Point(37, 28);
            this.RoleComboBox.Name = "RoleComboBox";
            this.RoleComboBox.Size = new System.Drawing.Size(256, 21);
            this.RoleComboBox.TabIndex = 0;
            this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
            // 
            // NewMappingButton
            // 
            this.NewMappingButton.Location = new System.Drawing.Point(262, 110);
            this.NewMappingButton.Name = "NewMappingButton";
            this.NewMappingButton.Size = new System.Drawing.Size(86, 23);
            this.NewMappingButton.TabIndex = 3;
            this.NewMappingButton.Text = "Neu";
            this.NewMappingButton.UseVisualStyleBackColor = true;
            this.NewMappingButton.Click += new System.EventHandler(this.NewMappingButtonClick);
            // 
            // EraseMappingButton
            // 
            this.EraseMappingButton.Location = new System.Drawing.Point(262, 192);
            this.EraseMappingButton.Name = "EraseMappingButton";
            this.EraseMappingButton.Size = new System.Drawing.Size(86, 23);
            this.EraseMappingButton.TabIndex = 2;
            this.EraseMappingButton.Text = "Löschen";
            this.EraseMappingButton.UseVisualStyleBackColor = true;
            this.EraseMappingButton.Click += new System.EventHandler(this.EraseMappingButtonClick);
            // 
            // ChangeMappingButton
            // 
            this.ChangeMappingButton.Location = new System.Drawing.Point(262, 150);
            this.ChangeMappingButton.Name = "ChangeMappingButton";
            this.ChangeMappingButton.Size = new System.Drawing.Size(86, 23);
            this.ChangeMappingButton.TabIndex = 1;
            this.ChangeMappingButton.Text = "Ändern";
            this.ChangeMappingButton.UseVisualStyleBackColor = true;
            this.ChangeMappingButton.Click += new System.EventHandler(this.ChangeMappingButtonClick);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(146, 236);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(78, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // MappingTabControl
            // 
            this.MappingTabControl.Controls.Add(this.MappingATabPage);
            this.MappingTabControl.Controls.Add(this.MappingBTabPage);
            this.MappingTabControl.Location = new System.Drawing.Point(12, 88);
            this.MappingTabControl.Name = "MappingTabControl";
            this.MappingTabControl.SelectedIndex = 0;
            this.MappingTabControl.Size = new System.Drawing.Size(244, 127);
            this.MappingTabControl.TabIndex = 6;
            // 
            // MappingATabPage
            // 
            this.MappingATabPage.Controls.Add(this.MappingAListBox);
            this.MappingATabPage.Location = new System.Drawing.Point(4, 22);
            this.MappingATabPage.Name = "MappingATabPage";
            this.MappingATabPage.Padding = new System.Windows.Forms.Padding(3);
            this.MappingATabPage.Size = new System.Drawing.Size(236, 101);
            this.MappingATabPage.TabIndex = 0;
            this.MappingATabPage.Text = "Zuordnung A";
            this.MappingATabPage.UseVisualStyleBackColor = true;
            // 
            // MappingAListBox
            // 
            this.MappingAListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MappingAListBox.FormattingEnabled = true;
            this.MappingAListBox.Location = new System.Drawing.Point(3, 3);
            this.MappingAListBox.Name = "MappingListBox";
            this.MappingAListBox.Size = new System.Drawing.Size(230, 95);
            this.MappingAListBox.TabIndex = 0;
            // 
            // MappingBTabPage
            // 
            this.MappingBTabPage.Controls.Add(this.MappingBListBox);
            this.MappingBTabPage.Location = new System.Drawing.Point(4, 22);
            this.MappingBTabPage.Name = "MappingBTabPage";
            this.MappingBTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.MappingBTabPage.Size = new System.Drawing.Size(236, 101);
            this.MappingBTabPage.TabIndex = 1;
            this.MappingBTabPage.Text = "Zuordnung B";
            this.MappingBTabPage.UseVisualStyleBackColor = true;
            // 
            // MappingBListBox
            // 
            this.MappingBListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MappingBListBox.FormattingEnabled = true;
            this.MappingBListBox.Location = new System.Drawing.Point(3, 3);
            this.MappingBListBox.Name = "MappingBListBox";
            this.MappingBListBox.Size = new System.Drawing.Size(230, 95);
            this.MappingBListBox.TabIndex = 0;
            // 
            // ManageMapping
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(364, 277);
            this.Controls.Add(this.MappingTabControl);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ChangeMappingButton);
            this.Controls.Add(this.EraseMappingButton);
            this.Controls.Add(this.NewMappingButton);
            this.Controls.Add(this.RoleGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageMappingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zuordnung verwalten";
            this.RoleGroupBox.ResumeLayout(false);
            this.MappingTabControl.ResumeLayout(false);
            this.MappingATabPage.ResumeLayout(false);
            this.MappingBTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
