/*
 * Runs a dialog that adds members to one group or class, named by its login, through a chained web
 * service request. The user picks one of three sources: a single typed login, users picked from a
 * list filtered by role and by up to two mapping values, or logins read line by line from the
 * clipboard. Every role, mapping-mode and mapping-value change leads to ShowMemberList, which
 * rebuilds the pick list from the shared user list on MainForm. Before sending, the list and
 * clipboard paths fetch the current members through GetMemberList and skip anyone already in the
 * group. Each user the server returns after a successful join is added as a user object and a
 * matching list view row to two public lists, which the caller reads once the dialog hides.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services;
using Webweaver;
using Plugin;


namespace AdminClient
{
	/// <summary>
	/// The two public result lists are only appended to in this class and never cleared, so they
	/// grow with every successful join for as long as this form instance lives.
	/// </summary>
	public class AddMembersToGroupOrClassForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton InsertMembersFromClipboardRadioButton;
		private System.Windows.Forms.Label GroupOrClassLabel;
		private System.Windows.Forms.GroupBox GroupOrClassGroupBox;
		private System.Windows.Forms.RadioButton WithoutMappingRadioButton;
		/// <summary>
		/// Holds InsertMemberListBoxItemClass entries built by ShowMemberList. The designer sets
		/// MultiSimple selection, and the list path sends whatever entries are selected.
		/// </summary>
		private System.Windows.Forms.ListBox MemberListBox;
		private System.Windows.Forms.GroupBox MemberGroupBox;
		private System.Windows.Forms.RadioButton OnlyAMappingRadioButton;
		private System.Windows.Forms.RadioButton OnlyBMappingRadioButton;
		private System.Windows.Forms.RadioButton BothMappingRadioButton;
		/// <summary>
		/// MappingComboBox holds mapping entries of subtype 1 ("A") and MappingBComboBox those of
		/// subtype 2 ("B"). In both, index 0 is a localized placeholder, so any index above 0 means
		/// a real entry.
		/// </summary>
		private System.Windows.Forms.ComboBox MappingComboBox;
		private System.Windows.Forms.ComboBox MappingBComboBox;
		private System.Windows.Forms.GroupBox MappingGroupBox;
		private System.Windows.Forms.GroupBox RoleGroupBox;
		/// <summary>
		/// Index 0 is a localized placeholder inserted by the constructor and real roles start at
		/// index 1, which is why the handlers test SelectedIndex against 0.
		/// </summary>
		private System.Windows.Forms.ComboBox RoleComboBox;
		private System.Windows.Forms.TextBox SingleLoginTextBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.RadioButton ChooseNewMemberFromTextBoxRadioButton;
		private System.Windows.Forms.RadioButton ChoseNewMemberFromListRadioButton;

		/// <summary>
		/// Filled with WebweaverUserClass objects built from the server's join responses, one per
		/// returned user.
		/// </summary>
		public ArrayList NewMembersList = new ArrayList();
		/// <summary>
		/// Parallel to NewMembersList: one three-cell row (full name, login, role) per added user,
		/// in the same order.
		/// </summary>
		public ArrayList NewMemberListViewItemsList = new ArrayList();

		/// <summary>
		/// Filled by GetMemberList with the target's current members. CheckForCurrentMemberships
		/// clears it before fetching; the clipboard path does not.
		/// </summary>
		ArrayList ActualGroupOrClassMemberList = new ArrayList();

		/// <summary>
		/// Login of the group or class that every request focuses on. It is set once in the
		/// constructor.
		/// </summary>
		string GroupOrClassLogin = "";

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Login identifies the target group or class. The constructor localizes all texts, fills
		/// the role list, and looks up the display name for the header label.
		/// </summary>
		public AddMembersToGroupOrClassForm(string Login)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Resource strings are looked up per form type. The keys below are used exactly as
			// stored.
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(AddMembersToGroupOrClassForm));

			this.GroupOrClassGroupBox.Text	= WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.GroupOrClassGroupBox.Text");
			
			this.ChoseNewMemberFromListRadioButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.ChoseNewMemberFromListRadioButton.Text");
			this.RoleGroupBox.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.RoleGroupBox.Text");
			this.MappingGroupBox.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.MappingGroupBox.Text");
			this.BothMappingRadioButton.Text = WebweaverResources.GetString("BothMappingRadioButton.Text");
			this.OnlyAMappingRadioButton.Text	= WebweaverResources.GetString("OnlyAMappingRadioButton.Text");
			this.OnlyBMappingRadioButton.Text	= WebweaverResources.GetString("OnlyBMappingRadioButton.Text");
			this.WithoutMappingRadioButton.Text	= WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.WithoutMappingRadioButton.Text");
			this.MemberGroupBox.Text	= WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.MemberGroupBox.Text");
			
			this.ChooseNewMemberFromTextBoxRadioButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.ChoseNewMemberFromTextBoxRadioButton.Text");
			this.LoginLabel.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.LoginLabel.Text");

			this.InsertMembersFromClipboardRadioButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.InsertMembersFromClipboardRadioButton.Text");

			this.OKButton.Text				= WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.OKButton.Text");
			this.DismissButton.Text			= WebweaverResources.GetString("DismissButton.Text");

			this.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassFormTitle.Text");

			// Copies only roles that can have memberships, excluding role id 16, so the order of
			// RoleComboBox follows RoleArrayList.
			for (int j = 0; j  <= WebweaverUserClass.RoleArrayList.Count - 1; j++) 
			{
				RoleEntryClass Item = (RoleEntryClass)WebweaverUserClass.RoleArrayList[j];

				// add only the Roles that can have members
				if (Item.CanHaveMemberships.Equals(true))
				{
					// and do not add the education role
					if (!Item.RoleId.Equals(16))
					{
						this.RoleComboBox.Items.Add(Item);
					}
				}
			}
			// The placeholder goes in after the loop so that it sits at index 0. Selecting it
			// raises SelectedIndexChanged, whose placeholder branch fills both mapping combos with
			// their "no mapping" entry and leaves the member list empty.
			this.RoleComboBox.Items.Insert(0, WebweaverResources.GetString("Messenger.FindOtherMembersForm.SelectText.Text"));
			this.RoleComboBox.SelectedIndex = 0;

			// Set after the role box is initialized; the role handler that has just run does not
			// read it.
			GroupOrClassLogin = Login;

			// Takes the first user in the shared list whose login matches exactly. If none
			// matches, the label keeps the empty text the designer left it with.
			for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
			{
				WebweaverUserClass Item = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];
						
				if (Item.Login.Equals(GroupOrClassLogin))
				{
					GroupOrClassLabel.Text = Item.FullName + " (" + GroupOrClassLogin +")";
					break;
				}
			}

		}

		/// <summary>
		/// The designer gives OKButton a DialogResult of OK, so the form already holds OK when this
		/// runs. Each helper may lower it to None (keep the dialog open) or Abort. The three mode
		/// buttons share the form as their container, so at most one is checked; if none is,
		/// nothing is sent and the dialog hides as OK. Helpers also call this method again on a
		/// RETRY answer.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			if (this.ChooseNewMemberFromTextBoxRadioButton.Checked.Equals(true))
			{
				AddSingleUserFromTextBoxToGroupOrClass();
			}
			if (this.ChoseNewMemberFromListRadioButton.Checked.Equals(true))
			{
				AddMultipleUsersFromListBoxToGroupOrClass();
			}
			if (this.InsertMembersFromClipboardRadioButton.Checked.Equals(true))
			{
				AddLoginsFromClipboardToGroupOrClass();
			}

			// Hide rather than Close, so the caller can still read NewMembersList after ShowDialog
			// returns. A result of None keeps the dialog open.
			if (!this.DialogResult.Equals(DialogResult.None))
			{
				this.Hide();
			}
		}

		/// <summary>
		/// DismissButton carries DialogResult Cancel, so the caller sees Cancel. Hide keeps the
		/// form object and its result lists readable.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Resetting the role to the placeholder runs the role handler. That clears the member list
		/// and resets both mapping combos, so no list selection stays behind while the typed login
		/// is in use.
		/// </summary>
		private void ChooseNewMemberFromTextBoxRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			if (this.ChooseNewMemberFromTextBoxRadioButton.Checked.Equals(true))
			{
				LoginLabel.Enabled = true;
				SingleLoginTextBox.Enabled = true;
				RoleGroupBox.Enabled = false;
				MappingGroupBox.Enabled = false;
				MemberGroupBox.Enabled = false;
				RoleComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Only the role box is enabled here. The mapping and member groups become enabled once a
		/// role above index 0 is chosen.
		/// </summary>
		private void ChoseNewMemberFromListRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			if (this.ChoseNewMemberFromListRadioButton.Checked.Equals(true))
			{
				RoleGroupBox.Enabled = true;
				LoginLabel.Enabled = false;
				SingleLoginTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// Rebuilds the mapping choices for the chosen role and refreshes the member list. It also
		/// runs from the constructor and from the textbox mode handler whenever they reset the role
		/// to index 0.
		/// </summary>
		private void RoleComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			MemberListBox.Items.Clear();

			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(AddMembersToGroupOrClassForm));

			// A real role: the member list becomes usable, and the mapping controls are set up
			// only if the role supports mappings.
			if (this.RoleComboBox.SelectedIndex > 0)
			{
				this.MemberGroupBox.Enabled = true;

				RoleEntryClass RoleItem = (RoleEntryClass)RoleComboBox.SelectedItem;

				// check if maping comboboxes are required
				if (RoleItem.CanHaveMappings.Equals(true))
				{
					MappingComboBox.Visible = true;
					MappingGroupBox.Visible = true;
					MappingComboBox.Items.Clear();
					MappingComboBox.Text = "";
					// While Sorted is on, each added entry is placed in display-text order.
					MappingComboBox.Sorted = true;

					MappingBComboBox.Items.Clear();
					MappingBComboBox.Text = "";
					MappingBComboBox.Sorted = true;

					int RoleId = RoleItem.RoleId;

					// Keeps only entries whose Type equals the role id. SubType 1 goes to A,
					// SubType 2 to B, and any other subtype is ignored. For example, entries (Type
					// 5, SubType 1), (5, 2) and (6, 1) give role 5 one entry in each combo.
					for (int j = 0; j  <= Webweaver.WebweaverUserClass.MappingArrayList.Count - 1; j++) 
					{
						MappingEntryClass MappingItem = (MappingEntryClass)Webweaver.WebweaverUserClass.MappingArrayList[j];

						if (MappingItem.Type.Equals(RoleId))
						{
							if (MappingItem.SubType.Equals(1))
							{
								this.MappingComboBox.Items.Add(MappingItem);
							}

							if (MappingItem.SubType.Equals(2))
							{
								this.MappingBComboBox.Items.Add(MappingItem);
							}
						}
					}

					// Sorting is switched off before the placeholder is inserted. With sorting on,
					// the inserted text would be placed by sort order instead of at index 0.
					MappingComboBox.Sorted = false;
					MappingBComboBox.Sorted = false;

					MappingComboBox.Items.Insert(0,WebweaverResources.GetString("Admin.NoMapping.Text"));
					MappingBComboBox.Items.Insert(0,WebweaverResources.GetString("Admin.NoMapping.Text"));

					// Raises MappingComboBoxSelectedIndexChanged, so the member list is rebuilt
					// here as well.
					MappingComboBox.SelectedIndex = 0;

					// The placeholder counts as one item, so Count > 1 means at least one real
					// subtype 2 entry exists. Only then are B and the B-based modes offered.
					if (MappingBComboBox.Items.Count > 1)
					{
						MappingBComboBox.Visible = true;

						MappingBComboBox.SelectedIndex = 0;

						OnlyAMappingRadioButton.Enabled = true;
						OnlyBMappingRadioButton.Enabled = true;
						BothMappingRadioButton.Enabled = true;

					}
					else
					{
						// B stays hidden with no index set; after Clear and Insert its
						// SelectedIndex is -1. The B-based modes are disabled, so they cannot be
						// picked here.
						MappingBComboBox.Visible = false;

						if (MappingComboBox.Items.Count > 1)
						{
							OnlyAMappingRadioButton.Enabled = true;
						}
						else
						{
							OnlyAMappingRadioButton.Enabled = false;
						}

						OnlyBMappingRadioButton.Enabled = false;
						BothMappingRadioButton.Enabled = false;
					}

					MappingGroupBox.Enabled = true;
					// Every role change returns the mode to "without". If that button was already
					// checked, no CheckedChanged fires, which is one reason for the ShowMemberList
					// call at the end.
					WithoutMappingRadioButton.Checked = true;

				}
				else
				{
					// The mapping combos keep whatever they held before. With "without" checked,
					// ShowMemberList ignores them.
					this.MappingGroupBox.Enabled = false;
					WithoutMappingRadioButton.Checked = true;
				}
			}
			else
			{
				// The placeholder role is selected: everything is reset, and ShowMemberList will
				// leave the list empty.
				this.MappingGroupBox.Enabled = false;
				this.MemberGroupBox.Enabled = false;
				WithoutMappingRadioButton.Checked = true;

				MappingComboBox.Items.Clear();
				MappingBComboBox.Items.Clear();			

				MappingComboBox.Items.Insert(0,WebweaverResources.GetString("Admin.NoMapping.Text"));
				MappingBComboBox.Items.Insert(0,WebweaverResources.GetString("Admin.NoMapping.Text"));

				MappingComboBox.SelectedIndex = 0;
				MappingBComboBox.SelectedIndex = 0;
			}

			// Guarantees a rebuild even when none of the property changes above raised an event.
			ShowMemberList();
			
		}

		/// <summary>
		/// CheckedChanged fires on both check and uncheck, and these four handlers do not test
		/// Checked. Switching between two modes therefore runs two handlers and rebuilds the list
		/// twice.
		/// </summary>
		private void WithoutMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			MappingComboBox.Enabled = false;
			MappingBComboBox.Enabled = false;
			ShowMemberList();
		}

		/// <summary>
		/// Mode "only A": only the A combo can be changed.
		/// </summary>
		private void OnlyAMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			MappingComboBox.Enabled = true;
			MappingBComboBox.Enabled = false;
			ShowMemberList();		
		}

		/// <summary>
		/// Mode "only B": only the B combo can be changed.
		/// </summary>
		private void OnlyBMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			MappingComboBox.Enabled = false;
			MappingBComboBox.Enabled = true;
			ShowMemberList();		
		}

		/// <summary>
		/// Mode "A and B": both combos can be changed.
		/// </summary>
		private void BothMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			MappingComboBox.Enabled = true;
			MappingBComboBox.Enabled = true;
			ShowMemberList();
		}

		/// <summary>
		/// A different A entry changes the filter, so the list is rebuilt.
		/// </summary>
		private void MappingComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowMemberList();
		}

		/// <summary>
		/// A different B entry changes the filter, so the list is rebuilt.
		/// </summary>
		private void MappingBComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowMemberList();		    	
		}

		/// <summary>
		/// Clears the member list and refills it from MainForm.WebweaverUserList. It keeps users
		/// whose RoleNumber equals the chosen role, then narrows them by the checked mapping mode:
		/// Mapping1Number must equal the selected A entry's Id, Mapping2Number the selected B
		/// entry's Id. Previous selections in the list are lost on every rebuild.
		/// </summary>
		private void ShowMemberList()
		{
			MemberListBox.Items.Clear();

			// With the placeholder role selected, the list stays empty.
			if (!this.RoleComboBox.SelectedIndex.Equals(0))
			{
				RoleEntryClass RoleItem = (RoleEntryClass)this.RoleComboBox.SelectedItem;
	
				if (this.OnlyAMappingRadioButton.Checked.Equals(true))
				{
					// Index 0 (the placeholder) drops the A condition, so every user of the role
					// is listed.
					if (this.MappingComboBox.SelectedIndex > 0)
					{
						MappingEntryClass MappingItemA = (MappingEntryClass)MappingComboBox.SelectedItem;

						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								if (WebweaverUserClassItem.Mapping1Number.Equals(MappingItemA.Id))
								{
									InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
									this.MemberListBox.Items.Add(InsertMemberListBoxItem);
								}
							}
						}
					}
					else
					{
						// no mapping
						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
								this.MemberListBox.Items.Add(InsertMemberListBoxItem);
							}
						}
					}
				}

				if (this.OnlyBMappingRadioButton.Checked.Equals(true))
				{
					// Same as the A case, but using the B combo and Mapping2Number.
					if (this.MappingBComboBox.SelectedIndex > 0)
					{
						MappingEntryClass MappingItemB = (MappingEntryClass)MappingBComboBox.SelectedItem;

						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								if (WebweaverUserClassItem.Mapping2Number.Equals(MappingItemB.Id))
								{
									InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
									this.MemberListBox.Items.Add(InsertMemberListBoxItem);
								}
							}
						}
					}
					else
					{
						// no mapping
						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
								this.MemberListBox.Items.Add(InsertMemberListBoxItem);
							}
						}
					}
				}

				// The four conditions below are mutually exclusive, so at most one block runs.
				// With role 3, A entry Id 7 and the B placeholder, only the "A chosen" block runs
				// and lists users with RoleNumber 3 and Mapping1Number 7. A SelectedIndex of -1
				// matches none of the four and leaves the list empty.
				if (this.BothMappingRadioButton.Checked.Equals(true))
				{
					if (MappingComboBox.SelectedIndex > 0 && MappingBComboBox.SelectedIndex > 0)
					{
						MappingEntryClass MappingItemA = (MappingEntryClass)MappingComboBox.SelectedItem;
						MappingEntryClass MappingItemB = (MappingEntryClass)MappingBComboBox.SelectedItem;

						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								if ((WebweaverUserClassItem.Mapping1Number.Equals(MappingItemA.Id)) && (WebweaverUserClassItem.Mapping2Number.Equals(MappingItemB.Id)))
								{
									InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
									this.MemberListBox.Items.Add(InsertMemberListBoxItem);
								}
							}
						}
					}

					// Only B chosen: a user must match B on Mapping2Number.
					if (MappingComboBox.SelectedIndex.Equals(0) && MappingBComboBox.SelectedIndex > 0)
					{
						MappingEntryClass MappingItemB = (MappingEntryClass)MappingBComboBox.SelectedItem;

						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								if (WebweaverUserClassItem.Mapping2Number.Equals(MappingItemB.Id))
								{
									InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
									this.MemberListBox.Items.Add(InsertMemberListBoxItem);
								}
							}
						}
					}

					// Only A chosen: a user must match A on Mapping1Number.
					if (MappingBComboBox.SelectedIndex.Equals(0) && MappingComboBox.SelectedIndex > 0)
					{
						MappingEntryClass MappingItemA = (MappingEntryClass)MappingComboBox.SelectedItem;

						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								if (WebweaverUserClassItem.Mapping1Number.Equals(MappingItemA.Id))
								{
									InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
									this.MemberListBox.Items.Add(InsertMemberListBoxItem);
								}
							}
						}
					}

					// Both combos on the placeholder: the role alone decides.
					if (MappingBComboBox.SelectedIndex.Equals(0) && MappingComboBox.SelectedIndex.Equals(0))
					{
						for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
						{
							WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

							if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
							{
								InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
								this.MemberListBox.Items.Add(InsertMemberListBoxItem);
							}
						}
					}
				}

				// Mapping values are ignored entirely; every user of the role is listed.
				if (WithoutMappingRadioButton.Checked.Equals(true))
				{
					for (int j = 0; j  <= AdminClient.MainForm.WebweaverUserList.Count - 1; j++) 
					{
						WebweaverUserClass WebweaverUserClassItem = (WebweaverUserClass)AdminClient.MainForm.WebweaverUserList[j];

						if (WebweaverUserClassItem.RoleNumber.Equals(RoleItem.RoleId))
						{
							InsertMemberListBoxItemClass InsertMemberListBoxItem = new InsertMemberListBoxItemClass(WebweaverUserClassItem.Login, WebweaverUserClassItem.FullName);
			
							this.MemberListBox.Items.Add(InsertMemberListBoxItem);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends one join_user request for the typed login. On success, the server's returned user
		/// record is added to the result lists.
		/// </summary>
		private void AddSingleUserFromTextBoxToGroupOrClass()
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(AddMemberToGroupForm));

			// An empty box keeps the dialog open without any message.
			if (this.SingleLoginTextBox.Text.Equals(""))
			{
				DialogResult = DialogResult.None;
			}
			else
			{
				// The login must pass IsEmail as a whole string; otherwise a warning is shown and
				// the dialog stays open.
				if (this.IsEmail(this.SingleLoginTextBox.Text).Equals(false))
				{
					MessageBox.Show(WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Text"), WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					DialogResult = DialogResult.None;
				}
				else
				{
					Cursor.Current = Cursors.WaitCursor;

					HandleWebWeaverWebServiceResponseClass ReturnedObjects = null;

					
					try
					{
						// make a function call with the right server software
						// create the function to call
						string[][][] Request = null;

						// Each outer element is one method call, and each inner element is a
						// name/value pair whose first pair names the method. The calls go in
						// order: restore the session, ask for serialized output, focus on the
						// target group or class as an administration object, then join the user.
						Request = new string[4][][];
			            
						Request[0] = new string[2][];

						Request[0][0] = new string[2];
						Request[0][0][0] = "method";
						Request[0][0][1] = "set_session";

						Request[0][1] = new string[2];
						Request[0][1][0] = "session_id";
						Request[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

						Request[1] = new string[2][];

						Request[1][0] = new string[2];
						Request[1][0][0] = "method";
						Request[1][0][1] = "set_options";
			                
						Request[1][1] = new string[2];
						Request[1][1][0] = "output";
						Request[1][1][1] = "serialized";
			                
						Request[2] = new string[3][];
						
						Request[2][0] = new string[2];
						Request[2][0][0] = "method";
						Request[2][0][1] = "set_focus";

						Request[2][1] = new string[2];
						Request[2][1][0] = "login";
						Request[2][1][1] = this.GroupOrClassLogin;
						
						Request[2][2] = new string[2];
						Request[2][2][0] = "object";
						Request[2][2][1] = "administration";

						Request[3] = new string[2][];

						Request[3][0] = new string[2];
						Request[3][0][0] = "method";
						Request[3][0][1] = "join_user";
			                
						Request[3][1] = new string[2];
						Request[3][1][0] = "login";
						Request[3][1][1] = this.SingleLoginTextBox.Text;

						// call the function
						WebServiceCallerClass ServiceCaller = new WebServiceCallerClass();

						// A thrown exception ends in the generic connection message below.
						// DialogResult becomes Abort, and the dialog still closes.
						ReturnedObjects = new HandleWebWeaverWebServiceResponseClass(ServiceCaller.RequestFunctionFromWebServiceResultObject(Request));

						// Equals(true) holds only for a boxed boolean true, so a string answer
						// such as "RETRY" falls through to the else branch.
						if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals(true))
						{
							// Get session id
		
							string sessionId = (string)ReturnedObjects.GetParameterValueFromHashTable("session_id");

							// The server returns a session id, which replaces the shared one so
							// later requests from anywhere in the client use it.
							Webweaver.MainForm.WebweaverConfiguration.SessionId = sessionId;

							string objectKey = null;

							// Probes keys user_0 through user_20. Absent keys throw and are
							// swallowed one iteration at a time. If several keys hold a Hashtable,
							// the last one wins, because objectKey is overwritten on each match.
							for (int i = 0; i <= 20; i++)
							{
								try
								{
									if (ReturnedObjects.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
									{
										objectKey = "user_" + i.ToString();
									}
										
								}
								catch(Exception)
								{
									// Fehler passiert weil bei einem i kleiner 2 kein Objekt da ist
								}
							}

							System.Collections.Hashtable UserHashtable = (Hashtable)ReturnedObjects.GetParameterValueFromHashTable(objectKey);

							WebweaverUserClass NewWebweaverUserItem = new WebweaverUserClass(UserHashtable);

							// Member rights are read directly from the table and assigned after
							// construction.
							NewWebweaverUserItem.MemberRights = (ArrayList)UserHashtable["member_rights"];

							string [] Row = {NewWebweaverUserItem.FullName, NewWebweaverUserItem.Login, NewWebweaverUserItem.Role};

							// The row holds full name, login and role, in that order.
							ListViewItem NewMemberListViewItem = new ListViewItem(Row);
							this.NewMemberListViewItemsList.Add(NewMemberListViewItem);

							this.NewMembersList.Add(NewWebweaverUserItem);
						}
						else
						{
							// RETRY runs the whole OK handling again for the currently checked
							// mode, including its own Hide. This repeats for as long as the server
							// keeps answering RETRY.
							if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals("RETRY"))
							{
								OKButtonClick(new object(), new System.EventArgs());
							}
							else
							{
								Cursor.Current = Cursors.Arrow;
								
								// Any other answer carries an error code, which is turned into a
								// message. Abort still lets the dialog hide.
								string errorCode = (string)ReturnedObjects.GetParameterValueFromHashTable("error");
					
								MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorCode), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);

								this.DialogResult = DialogResult.Abort;
								
							}
						}

					}
					catch(Exception Eks)
					{
						// Any exception in the block lands here, including failed casts while
						// reading the answer.
						Cursor.Current = Cursors.Arrow;
						
						MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						this.DialogResult = DialogResult.Abort;
					}

					// Restores the cursor on every path through the method.
					Cursor.Current = Cursors.Arrow;

				}
			}
		}

        /// <summary>
        /// Joins every selected list entry that is not already a member, in one request, and adds
        /// each user record the server returns to the result lists.
        /// </summary>
        private void AddMultipleUsersFromListBoxToGroupOrClass()
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(AddMemberToGroupForm));

			// With nothing selected, the dialog stays open without any message.
			if (MemberListBox.SelectedItems.Count.Equals(0))
			{
				DialogResult = DialogResult.None;
			}
			else
			{
				// The status text is on the shared admin form. Refresh paints it before the
				// blocking server calls start.
				PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.CommunicationWithServer.Text");
				PluginClass.AdminForm.MainStatusStrip.Refresh();

				Cursor.Current = Cursors.WaitCursor;

				HandleWebWeaverWebServiceResponseClass ReturnedObjects = null;

				
				// first check if the user already is in the group

				ArrayList NewMemberArrayList = this.CheckForCurrentMemberships();

				// Every selected user is already a member. The method returns with DialogResult
				// still OK, so the dialog hides with nothing added and no message shown.
				if (NewMemberArrayList.Count.Equals(0))
				{
					PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
					PluginClass.AdminForm.MainStatusStrip.Refresh();

					Cursor.Current = Cursors.Arrow;

					return;

				}
				
				try
				{

					// make a function call with the right server software
					// create the function to call
					string[][][] Request = null;

					// Three fixed calls plus one join_user per new member. With two new members
					// the array has 5 blocks, and blocks 3 and 4 join them.
					Request = new string[3 + NewMemberArrayList.Count][][];
					Request[0] = new string[2][];
					Request[1] = new string[2][];
					Request[2] = new string[3][];

					Request[0][0] = new string[2];
					Request[0][0][0] = "method";
					Request[0][0][1] = "set_session";

					Request[0][1] = new string[2];
					Request[0][1][0] = "session_id";
					Request[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

					Request[1][0] = new string[2];
					Request[1][0][0] = "method";
					Request[1][0][1] = "set_options";
			                
					Request[1][1] = new string[2];
					Request[1][1][0] = "output";
					Request[1][1][1] = "serialized";
			                
					Request[2][0] = new string[2];
					Request[2][0][0] = "method";
					Request[2][0][1] = "set_focus";

					Request[2][1] = new string[2];
					Request[2][1][0] = "login";
					Request[2][1][1] = this.GroupOrClassLogin;
						
					Request[2][2] = new string[2];
					Request[2][2][0] = "object";
					Request[2][2][1] = "administration";

					// Block 3+i joins the i-th remaining selected entry, by its login.
					for (int i = 0; i <= NewMemberArrayList.Count - 1; i++)
					{
						Request[3 + i] = new string[2][];

						InsertMemberListBoxItemClass InsertMemberListBoxItem = (InsertMemberListBoxItemClass)NewMemberArrayList[i];

						Request[3+i][0] = new string[2];
						Request[3+i][0][0] = "method";
						Request[3+i][0][1] = "join_user";

						Request[3+i][1] = new string[2];
						Request[3+i][1][0] = "login";
						Request[3+i][1][1] = InsertMemberListBoxItem.Login;
					}

					// call the function
					WebServiceCallerClass ServiceCaller = new WebServiceCallerClass();

					ReturnedObjects = new HandleWebWeaverWebServiceResponseClass(ServiceCaller.RequestFunctionFromWebServiceResultObject(Request));

					if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals(true))
					{
						// Get session id
		
						string sessionId = (string)ReturnedObjects.GetParameterValueFromHashTable("session_id");

						Webweaver.MainForm.WebweaverConfiguration.SessionId = sessionId;

						string objectKey = null;

						// The bound is inclusive, so with N returned parameters the keys user_0
						// through user_N are probed, and every key that holds a Hashtable yields
						// one new member.
						for (int i = 0; i <= ReturnedObjects.GetNumberOfReturnedParameters(); i++)
						{
							try
							{
								if (ReturnedObjects.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									objectKey = "user_" + i.ToString();

									System.Collections.Hashtable UserHashtable = (Hashtable)ReturnedObjects.GetParameterValueFromHashTable(objectKey);

									WebweaverUserClass NewWebweaverUserItem = new WebweaverUserClass(UserHashtable);

									NewWebweaverUserItem.MemberRights = (ArrayList)UserHashtable["member_rights"];

									string [] Row = {NewWebweaverUserItem.FullName, NewWebweaverUserItem.Login, NewWebweaverUserItem.Role};

									ListViewItem NewMemberListViewItem = new ListViewItem(Row);
									this.NewMemberListViewItemsList.Add(NewMemberListViewItem);

									this.NewMembersList.Add(NewWebweaverUserItem);
								}								
							}
							catch(Exception)
							{
								// Fehler passiert weil bei einem i kleiner 2 kein Objekt da ist
							}
						}
					}
					else
					{
						if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals("RETRY"))
						{
							// Same RETRY handling as the single-login path.
							OKButtonClick(new object(), new System.EventArgs());
						}
						else
						{
							Cursor.Current = Cursors.Arrow;
							
							string errorCode = (string)ReturnedObjects.GetParameterValueFromHashTable("error");
				
							MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorCode), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);

							this.DialogResult = DialogResult.Abort;
							
						}
					}

				}
				catch(Exception Eks)
				{
					Cursor.Current = Cursors.Arrow;
						
					MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.DialogResult = DialogResult.Abort;
				}

				// Resets the status text after success, error or exception alike.
				PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				PluginClass.AdminForm.MainStatusStrip.Refresh();

				Cursor.Current = Cursors.Arrow;
			}
		}
		

		/// <summary>
		/// True if the whole text is an address.
		/// </summary>
		public bool IsEmail(string text)
		{
			string EmailExpr = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\z";

			return System.Text.RegularExpressions.Regex.Match(text, EmailExpr).Success;
		}

		/// <summary>
		/// Appends the members of Login to ActualGroupOrClassMemberList, starting at Offset and
		/// following the server's paging by calling itself again. It does not clear the list;
		/// callers do that. It returns false only when this call itself throws. The results of
		/// nested calls are not used, so an ERROR or FATAL answer still returns true.
		/// </summary>
		public bool GetMemberList(string Login, int Offset)
		{
			// On success the wait cursor and the "communicating" status are left for the caller to
			// reset.
			Cursor.Current = Cursors.WaitCursor;

			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(AdminClient.ShowGroupsForm));
			
			PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.CommunicationWithServer.Text");
			PluginClass.AdminForm.MainStatusStrip.Refresh();

			HandleWebWeaverWebServiceResponseClass ReturnedObjects = null;

			// make a user info request call with the right server software
			try
			{
				// create the function to call
				string[][][] Request = null;

				// Same first three calls as the join requests, focused on Login, followed by
				// get_users with the page offset.
				Request = new string[4][][];
			            
				Request[0] = new string[2][];

				Request[0][0] = new string[2];
				Request[0][0][0] = "method";
				Request[0][0][1] = "set_session";

				Request[0][1] = new string[2];
				Request[0][1][0] = "session_id";
				Request[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				Request[1] = new string[2][];

				Request[1][0] = new string[2];
				Request[1][0][0] = "method";
				Request[1][0][1] = "set_options";
			                
				Request[1][1] = new string[2];
				Request[1][1][0] = "output";
				Request[1][1][1] = "serialized";
			                
				Request[2] = new string[3][];
						
				Request[2][0] = new string[2];
				Request[2][0][0] = "method";
				Request[2][0][1] = "set_focus";

				Request[2][1] = new string[2];
				Request[2][1][0] = "login";
				Request[2][1][1] = Login;
						
				Request[2][2] = new string[2];
				Request[2][2][0] = "object";
				Request[2][2][1] = "administration";

				Request[3] = new string[2][];

				Request[3][0] = new string[2];
				Request[3][0][0] = "method";
				Request[3][0][1] = "get_users";
			                
				Request[3][1] = new string[2];
				Request[3][1][0] = "offset";
				Request[3][1][1] = Offset.ToString();

				// call the function
				WebServiceCallerClass ServiceCaller = new WebServiceCallerClass();

				ReturnedObjects = new HandleWebWeaverWebServiceResponseClass(ServiceCaller.RequestFunctionFromWebServiceResultObject(Request));

				if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals(true))
				{
					// Get session id
		
					string sessionId = (string)ReturnedObjects.GetParameterValueFromHashTable("session_id");

					Webweaver.MainForm.WebweaverConfiguration.SessionId = sessionId;

					// The users value is an ArrayList of Hashtables, one per member.
					ArrayList UserArrayList = (ArrayList)ReturnedObjects.GetParameterValueFromHashTable("users");

					for (int i = 0; i <= UserArrayList.Count - 1; i++)
					{
						System.Collections.Hashtable UserHashtable = (Hashtable)UserArrayList[i];

						// Benutzer Liste mit Ergebnissen erstellen
						WebweaverUserClass NewWebweaverUserItem = new WebweaverUserClass(UserHashtable);

						ActualGroupOrClassMemberList.Add(NewWebweaverUserItem);
					}
				}
				else
				{
					// RETRY repeats the same page. The checks below then test the original "RETRY"
					// value, so none of them match.
					if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						GetMemberList(Login, Offset);
					}

					// RESUME means more pages follow. The current page is stored, then the next
					// fetch starts at the offset the server returned. For example, offset 0
					// answered with RESUME and offset "100" leads to GetMemberList(Login, 100),
					// and so on until an answer is true.
					if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						int op = 0;
						ArrayList UserArrayList = (ArrayList)ReturnedObjects.GetParameterValueFromHashTable("users");

						for (int i = 0; i <= UserArrayList.Count - 1; i++)
						{
							System.Collections.Hashtable UserHashtable = (Hashtable)UserArrayList[i];

							// Benutzer Liste mit Ergebnissen erstellen
							WebweaverUserClass NewWebweaverUserItem = new WebweaverUserClass(UserHashtable);

							ActualGroupOrClassMemberList.Add(NewWebweaverUserItem);
						}
						
						// The offset may come back as any value Convert.ToInt32 accepts, such as a
						// numeric string.
						op = System.Convert.ToInt32(ReturnedObjects.GetParameterValueFromHashTable("offset"));
						GetMemberList(Login, op);
					}

					// ERROR and FATAL are handled the same way: reset cursor and status, then show
					// the mapped error message.
					if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						Cursor.Current = Cursors.Arrow;
					
						PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();
						
						string errorCode = (string)ReturnedObjects.GetParameterValueFromHashTable("error");
			
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorCode), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}

					if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						Cursor.Current = Cursors.Arrow;
						PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();
					
						string errorCode = (string)ReturnedObjects.GetParameterValueFromHashTable("error");
			
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorCode), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}

				// Reached for every answer that did not throw, including error answers.
				return true;
			}
			catch(Exception)
			{
				// Network or parse failures end here, after a generic connection message.
				Cursor.Current = Cursors.Arrow;
						
				PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				PluginClass.AdminForm.MainStatusStrip.Refresh();
					
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);

				return false;
			}
		}

		/// <summary>
		/// Returns the selected list entries whose login is not among the current members, using
		/// exact, case-sensitive comparison. For example, selected a, b and c with current member b
		/// returns a and c. If the fetch failed, the member list may be empty or partial, and then
		/// more or all entries pass through.
		/// </summary>
		private ArrayList CheckForCurrentMemberships()
		{
			ArrayList ReturnList = new ArrayList();

			ActualGroupOrClassMemberList.Clear();

			// Fetches the complete member list, following RESUME paging from offset 0.
			GetMemberList(GroupOrClassLogin, 0);

			for (int i = 0; i <= MemberListBox.SelectedItems.Count -1 ; i++)
			{
				InsertMemberListBoxItemClass InsertMemberListBoxItem = (InsertMemberListBoxItemClass)MemberListBox.SelectedItems[i];

				bool Found = false;

				for (int j = 0; j <= ActualGroupOrClassMemberList.Count - 1; j++)
				{
					WebweaverUserClass CurrentMemberUser = (WebweaverUserClass)ActualGroupOrClassMemberList[j];

					if (CurrentMemberUser.Login.Equals(InsertMemberListBoxItem.Login))
					{
						Found = true;
					}
				}

				if (Found.Equals(false))
				{
					// Entries come back as InsertMemberListBoxItemClass items, in selection order.
					ReturnList.Add(InsertMemberListBoxItem);
				}

			}
			return ReturnList;
		}

		/// <summary>
		/// Disables every other input. Unlike the textbox mode, this handler leaves the role
		/// selection as it is.
		/// </summary>
		private void InsertMembersFromClipboardRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			if (this.InsertMembersFromClipboardRadioButton.Checked.Equals(true))
			{
				LoginLabel.Enabled = false;
				SingleLoginTextBox.Enabled = false;
				RoleGroupBox.Enabled = false;
				MappingGroupBox.Enabled = false;
				MemberGroupBox.Enabled = false;
			}
		}

		/// <summary>
		/// Reads clipboard lines, keeps those that contain a known user's login and are not already
		/// members, and joins them in one request.
		/// </summary>
		private void AddLoginsFromClipboardToGroupOrClass()
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(MainForm));

			// read the text from the clipboard
			string ClipboardText = "";

			try
			{
				// Reading the clipboard can throw, for instance while another program holds it
				// open. That case only shows a message, and the dialog still hides as OK.
				ClipboardText = Clipboard.GetText();
			}
			catch(Exception)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.ClipboardIsNotAvaiable.Text"), WebweaverResources.GetString("Admin.ClipboardIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			// Splitting on '\n' alone leaves a trailing '\r' on lines copied with Windows line
			// ends. Those lines are trimmed before they are compared or sent.
			string [] Logins = ClipboardText.Split('\n');

			// Empty clipboard text produces a message and a return; DialogResult stays OK.
			if (ClipboardText.Equals(""))
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NoCorrectClipboardData.Text"), WebweaverResources.GetString("Admin.NoCorrectClipboardData.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			ArrayList LoginsToAddArrayList = new ArrayList();

			// The member list is not cleared here, so members fetched earlier in this form's
			// lifetime also count as current members.
			this.GetMemberList(this.GroupOrClassLogin, 0);

			// Each line is checked against the shared user list. The first user whose login occurs
			// anywhere in the line accepts it, and the inner loop then stops.
			for (int i = 0; i <= Logins.Length - 1; i++)
			{
				for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j++)
				{
					WebweaverUserClass CurrentWebweaverUserItem = (WebweaverUserClass)MainForm.WebweaverUserList[j];

					if (Logins[i].Contains(CurrentWebweaverUserItem.Login))
					{
						// check if the user is already in the group

						bool Found = false;

						for (int k = 0; k <= ActualGroupOrClassMemberList.Count - 1; k++)
						{
							WebweaverUserClass CurrentMemberUser = (WebweaverUserClass)ActualGroupOrClassMemberList[k];

							// Membership compares the trimmed whole line, not the matched login.
							if (CurrentMemberUser.Login.Equals(Logins[i].Trim()))
							{
								Found = true;
							}
						}

						if (Found.Equals(false))
						{
							// Lines are stored untrimmed and trimmed when the request is built.
							// Duplicate lines each produce their own join_user call.
							LoginsToAddArrayList.Add(Logins[i]);
						}

						break;
					}
				}
			}

			// Nothing left to join: an informational message is shown, and the dialog hides as OK.
			if (LoginsToAddArrayList.Count.Equals(0))
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NoLoginsFound.Text"), WebweaverResources.GetString("Admin.NoLoginsFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);				
				return;
			}
			
			

			try
			{

				// make a function call with the right server software
				// create the function to call

				HandleWebWeaverWebServiceResponseClass ReturnedObjects = null;

				string[][][] Request = null;

				// build request
				Request = new string[3 + LoginsToAddArrayList.Count][][];
				// Same layout as the list path: three fixed calls followed by one join_user block
				// per line.
				Request[0] = new string[2][];
				Request[1] = new string[2][];
				Request[2] = new string[3][];

				Request[0][0] = new string[2];
				Request[0][0][0] = "method";
				Request[0][0][1] = "set_session";

				Request[0][1] = new string[2];
				Request[0][1][0] = "session_id";
				Request[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				Request[1][0] = new string[2];
				Request[1][0][0] = "method";
				Request[1][0][1] = "set_options";
			                
				Request[1][1] = new string[2];
				Request[1][1][0] = "output";
				Request[1][1][1] = "serialized";
			                
				Request[2][0] = new string[2];
				Request[2][0][0] = "method";
				Request[2][0][1] = "set_focus";

				Request[2][1] = new string[2];
				Request[2][1][0] = "login";
				Request[2][1][1] = this.GroupOrClassLogin;
						
				Request[2][2] = new string[2];
				Request[2][2][0] = "object";
				Request[2][2][1] = "administration";

				for (int i = 0; i <= LoginsToAddArrayList.Count - 1; i++)
				{
					Request[3 + i] = new string[2][];

					
					Request[3+i][0] = new string[2];
					Request[3+i][0][0] = "method";
					Request[3+i][0][1] = "join_user";

					Request[3+i][1] = new string[2];
					Request[3+i][1][0] = "login";
					// Trimming removes surrounding blanks and any trailing '\r' left by the split.
					Request[3+i][1][1] = LoginsToAddArrayList[i].ToString().Trim();
				}

				// call the function
				WebServiceCallerClass ServiceCaller = new WebServiceCallerClass();

				ReturnedObjects = new HandleWebWeaverWebServiceResponseClass(ServiceCaller.RequestFunctionFromWebServiceResultObject(Request));

				if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals(true))
				{
					// Get session id
		
					string sessionId = (string)ReturnedObjects.GetParameterValueFromHashTable("session_id");

					Webweaver.MainForm.WebweaverConfiguration.SessionId = sessionId;

					string objectKey = null;

					// Same inclusive probing of user_0 through user_N as in the list path.
					for (int i = 0; i <= ReturnedObjects.GetNumberOfReturnedParameters(); i++)
					{
						try
						{
							if (ReturnedObjects.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								objectKey = "user_" + i.ToString();

								System.Collections.Hashtable UserHashtable = (Hashtable)ReturnedObjects.GetParameterValueFromHashTable(objectKey);

								WebweaverUserClass NewWebweaverUserItem = new WebweaverUserClass(UserHashtable);

								NewWebweaverUserItem.MemberRights = (ArrayList)UserHashtable["member_rights"];

								string [] Row = {NewWebweaverUserItem.FullName, NewWebweaverUserItem.Login, NewWebweaverUserItem.Role};

								ListViewItem NewMemberListViewItem = new ListViewItem(Row);
								this.NewMemberListViewItemsList.Add(NewMemberListViewItem);

								this.NewMembersList.Add(NewWebweaverUserItem);
							}								
						}
						catch(Exception)
						{
							// Fehler passiert weil bei einem i kleiner 2 kein Objekt da ist
						}
					}
				}
				else
				{
					if (ReturnedObjects.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// Same RETRY handling as the other paths. The clipboard is read again on
						// the new pass.
						OKButtonClick(new object(), new System.EventArgs());
					}
					else
					{
						Cursor.Current = Cursors.Arrow;
							
						string errorCode = (string)ReturnedObjects.GetParameterValueFromHashTable("error");
				
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(errorCode), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);

						// Error answers set Abort, so the caller can tell failure from success.
						this.DialogResult = DialogResult.Abort;
							
					}
				}

			}
			catch(Exception Eks)
			{
				// This catch does not change DialogResult, so after an exception the dialog hides
				// as OK.
				Cursor.Current = Cursors.Arrow;
						
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

			// Resets the "communicating" status that GetMemberList set earlier.
			PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
			PluginClass.AdminForm.MainStatusStrip.Refresh();

			Cursor.Current = Cursors.Arrow;

		}


		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only when called from Dispose, not from finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Creates and lays out the controls and wires their events. The German design-time texts
		/// are replaced by resource strings in the constructor. Accept and Cancel map Enter and
		/// Escape to the OK and Dismiss buttons, and the mapping, member and login controls start
		/// out disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.ChoseNewMemberFromListRadioButton = new System.Windows.Forms.RadioButton();
			this.ChooseNewMemberFromTextBoxRadioButton = new System.Windows.Forms.RadioButton();
			this.SingleLoginTextBox = new System.Windows.Forms.TextBox();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.RoleComboBox = new System.Windows.Forms.ComboBox();
			this.RoleGroupBox = new System.Windows.Forms.GroupBox();
			this.MappingGroupBox = new System.Windows.Forms.GroupBox();
			this.WithoutMappingRadioButton = new System.Windows.Forms.RadioButton();
			this.MappingBComboBox = new System.Windows.Forms.ComboBox();
			this.MappingComboBox = new System.Windows.Forms.ComboBox();
			this.BothMappingRadioButton = new System.Windows.Forms.RadioButton();
			this.OnlyBMappingRadioButton = new System.Windows.Forms.RadioButton();
			this.OnlyAMappingRadioButton = new System.Windows.Forms.RadioButton();
			this.MemberGroupBox = new System.Windows.Forms.GroupBox();
			this.MemberListBox = new System.Windows.Forms.ListBox();
			this.GroupOrClassGroupBox = new System.Windows.Forms.GroupBox();
			this.GroupOrClassLabel = new System.Windows.Forms.Label();
			this.InsertMembersFromClipboardRadioButton = new System.Windows.Forms.RadioButton();
			this.RoleGroupBox.SuspendLayout();
			this.MappingGroupBox.SuspendLayout();
			this.MemberGroupBox.SuspendLayout();
			this.GroupOrClassGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ChoseNewMemberFromListRadioButton
			// 
			this.ChoseNewMemberFromListRadioButton.Location = new System.Drawing.Point(12, 73);
			this.ChoseNewMemberFromListRadioButton.Name = "ChoseNewMemberFromListRadioButton";
			this.ChoseNewMemberFromListRadioButton.Size = new System.Drawing.Size(531, 24);
			this.ChoseNewMemberFromListRadioButton.TabIndex = 1;
			this.ChoseNewMemberFromListRadioButton.TabStop = true;
			this.ChoseNewMemberFromListRadioButton.Text = "Neue Mitglieder aus Liste auswählen";
			this.ChoseNewMemberFromListRadioButton.UseVisualStyleBackColor = true;
			this.ChoseNewMemberFromListRadioButton.CheckedChanged += new System.EventHandler(this.ChoseNewMemberFromListRadioButtonCheckedChanged);
			// 
			// ChooseNewMemberFromTextBoxRadioButton
			// 
			this.ChooseNewMemberFromTextBoxRadioButton.Location = new System.Drawing.Point(12, 277);
			this.ChooseNewMemberFromTextBoxRadioButton.Name = "ChooseNewMemberFromTextBoxRadioButton";
			this.ChooseNewMemberFromTextBoxRadioButton.Size = new System.Drawing.Size(531, 24);
			this.ChooseNewMemberFromTextBoxRadioButton.TabIndex = 5;
			this.ChooseNewMemberFromTextBoxRadioButton.TabStop = true;
			this.ChooseNewMemberFromTextBoxRadioButton.Text = "Neues Mitglied aus Login hinzufügen";
			this.ChooseNewMemberFromTextBoxRadioButton.UseVisualStyleBackColor = true;
			this.ChooseNewMemberFromTextBoxRadioButton.CheckedChanged += new System.EventHandler(this.ChooseNewMemberFromTextBoxRadioButtonCheckedChanged);
			// 
			// SingleLoginTextBox
			// 
			this.SingleLoginTextBox.Enabled = false;
			this.SingleLoginTextBox.Location = new System.Drawing.Point(114, 307);
			this.SingleLoginTextBox.Name = "SingleLoginTextBox";
			this.SingleLoginTextBox.Size = new System.Drawing.Size(261, 20);
			this.SingleLoginTextBox.TabIndex = 7;
			// 
			// LoginLabel
			// 
			this.LoginLabel.Enabled = false;
			this.LoginLabel.Location = new System.Drawing.Point(42, 304);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(69, 23);
			this.LoginLabel.TabIndex = 6;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(75, 405);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(91, 23);
			this.OKButton.TabIndex = 8;
			this.OKButton.Text = "Hinzufügen";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(386, 405);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(91, 23);
			this.DismissButton.TabIndex = 9;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// RoleComboBox
			// 
			this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RoleComboBox.FormattingEnabled = true;
			this.RoleComboBox.Location = new System.Drawing.Point(6, 19);
			this.RoleComboBox.Name = "RoleComboBox";
			this.RoleComboBox.Size = new System.Drawing.Size(248, 21);
			this.RoleComboBox.TabIndex = 0;
			this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
			// 
			// RoleGroupBox
			// 
			this.RoleGroupBox.Controls.Add(this.RoleComboBox);
			this.RoleGroupBox.Location = new System.Drawing.Point(36, 103);
			this.RoleGroupBox.Name = "RoleGroupBox";
			this.RoleGroupBox.Size = new System.Drawing.Size(274, 48);
			this.RoleGroupBox.TabIndex = 2;
			this.RoleGroupBox.TabStop = false;
			this.RoleGroupBox.Text = "Rolle";
			// 
			// MappingGroupBox
			// 
			this.MappingGroupBox.Controls.Add(this.WithoutMappingRadioButton);
			this.MappingGroupBox.Controls.Add(this.MappingBComboBox);
			this.MappingGroupBox.Controls.Add(this.MappingComboBox);
			this.MappingGroupBox.Controls.Add(this.BothMappingRadioButton);
			this.MappingGroupBox.Controls.Add(this.OnlyBMappingRadioButton);
			this.MappingGroupBox.Controls.Add(this.OnlyAMappingRadioButton);
			this.MappingGroupBox.Enabled = false;
			this.MappingGroupBox.Location = new System.Drawing.Point(36, 157);
			this.MappingGroupBox.Name = "MappingGroupBox";
			this.MappingGroupBox.Size = new System.Drawing.Size(274, 107);
			this.MappingGroupBox.TabIndex = 3;
			this.MappingGroupBox.TabStop = false;
			this.MappingGroupBox.Text = "Zuordnung";
			// 
			// WithoutMappingRadioButton
			// 
			this.WithoutMappingRadioButton.Checked = true;
			this.WithoutMappingRadioButton.Location = new System.Drawing.Point(6, 75);
			this.WithoutMappingRadioButton.Name = "WithoutMappingRadioButton";
			this.WithoutMappingRadioButton.Size = new System.Drawing.Size(109, 24);
			this.WithoutMappingRadioButton.TabIndex = 4;
			this.WithoutMappingRadioButton.TabStop = true;
			this.WithoutMappingRadioButton.Text = "Ohne";
			this.WithoutMappingRadioButton.UseVisualStyleBackColor = true;
			this.WithoutMappingRadioButton.CheckedChanged += new System.EventHandler(this.WithoutMappingRadioButtonCheckedChanged);
			// 
			// MappingBComboBox
			// 
			this.MappingBComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MappingBComboBox.Enabled = false;
			this.MappingBComboBox.FormattingEnabled = true;
			this.MappingBComboBox.Location = new System.Drawing.Point(78, 49);
			this.MappingBComboBox.Name = "MappingBComboBox";
			this.MappingBComboBox.Size = new System.Drawing.Size(176, 21);
			this.MappingBComboBox.TabIndex = 3;
			this.MappingBComboBox.SelectedIndexChanged += new System.EventHandler(this.MappingBComboBoxSelectedIndexChanged);
			// 
			// MappingComboBox
			// 
			this.MappingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MappingComboBox.Enabled = false;
			this.MappingComboBox.FormattingEnabled = true;
			this.MappingComboBox.Location = new System.Drawing.Point(78, 22);
			this.MappingComboBox.Name = "MappingComboBox";
			this.MappingComboBox.Size = new System.Drawing.Size(176, 21);
			this.MappingComboBox.TabIndex = 1;
			this.MappingComboBox.SelectedIndexChanged += new System.EventHandler(this.MappingComboBoxSelectedIndexChanged);
			// 
			// BothMappingRadioButton
			// 
			this.BothMappingRadioButton.Location = new System.Drawing.Point(145, 77);
			this.BothMappingRadioButton.Name = "BothMappingRadioButton";
			this.BothMappingRadioButton.Size = new System.Drawing.Size(109, 24);
			this.BothMappingRadioButton.TabIndex = 5;
			this.BothMappingRadioButton.Text = "A und B";
			this.BothMappingRadioButton.UseVisualStyleBackColor = true;
			this.BothMappingRadioButton.CheckedChanged += new System.EventHandler(this.BothMappingRadioButtonCheckedChanged);
			// 
			// OnlyBMappingRadioButton
			// 
			this.OnlyBMappingRadioButton.Location = new System.Drawing.Point(6, 46);
			this.OnlyBMappingRadioButton.Name = "OnlyBMappingRadioButton";
			this.OnlyBMappingRadioButton.Size = new System.Drawing.Size(66, 24);
			this.OnlyBMappingRadioButton.TabIndex = 2;
			this.OnlyBMappingRadioButton.Text = "nur B";
			this.OnlyBMappingRadioButton.UseVisualStyleBackColor = true;
			this.OnlyBMappingRadioButton.CheckedChanged += new System.EventHandler(this.OnlyBMappingRadioButtonCheckedChanged);
			// 
			// OnlyAMappingRadioButton
			// 
			this.OnlyAMappingRadioButton.Location = new System.Drawing.Point(6, 19);
			this.OnlyAMappingRadioButton.Name = "OnlyAMappingRadioButton";
			this.OnlyAMappingRadioButton.Size = new System.Drawing.Size(66, 24);
			this.OnlyAMappingRadioButton.TabIndex = 0;
			this.OnlyAMappingRadioButton.Text = "nur A";
			this.OnlyAMappingRadioButton.UseVisualStyleBackColor = true;
			this.OnlyAMappingRadioButton.CheckedChanged += new System.EventHandler(this.OnlyAMappingRadioButtonCheckedChanged);
			// 
			// MemberGroupBox
			// 
			this.MemberGroupBox.Controls.Add(this.MemberListBox);
			this.MemberGroupBox.Enabled = false;
			this.MemberGroupBox.Location = new System.Drawing.Point(316, 103);
			this.MemberGroupBox.Name = "MemberGroupBox";
			this.MemberGroupBox.Size = new System.Drawing.Size(227, 161);
			this.MemberGroupBox.TabIndex = 4;
			this.MemberGroupBox.TabStop = false;
			this.MemberGroupBox.Text = "Mitglieder auswählen";
			// 
			// MemberListBox
			// 
			this.MemberListBox.FormattingEnabled = true;
			this.MemberListBox.Location = new System.Drawing.Point(6, 19);
			this.MemberListBox.Name = "MemberListBox";
			this.MemberListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.MemberListBox.Size = new System.Drawing.Size(215, 134);
			this.MemberListBox.TabIndex = 0;
			// 
			// GroupOrClassGroupBox
			// 
			this.GroupOrClassGroupBox.Controls.Add(this.GroupOrClassLabel);
			this.GroupOrClassGroupBox.Location = new System.Drawing.Point(12, 15);
			this.GroupOrClassGroupBox.Name = "GroupOrClassGroupBox";
			this.GroupOrClassGroupBox.Size = new System.Drawing.Size(531, 52);
			this.GroupOrClassGroupBox.TabIndex = 0;
			this.GroupOrClassGroupBox.TabStop = false;
			this.GroupOrClassGroupBox.Text = "Mitglieder hinzufügen zu";
			// 
			// GroupOrClassLabel
			// 
			this.GroupOrClassLabel.Location = new System.Drawing.Point(6, 16);
			this.GroupOrClassLabel.Name = "GroupOrClassLabel";
			this.GroupOrClassLabel.Size = new System.Drawing.Size(519, 33);
			this.GroupOrClassLabel.TabIndex = 0;
			this.GroupOrClassLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InsertMembersFromClipboardRadioButton
			// 
			this.InsertMembersFromClipboardRadioButton.Location = new System.Drawing.Point(12, 344);
			this.InsertMembersFromClipboardRadioButton.Name = "InsertMembersFromClipboardRadioButton";
			this.InsertMembersFromClipboardRadioButton.Size = new System.Drawing.Size(531, 24);
			this.InsertMembersFromClipboardRadioButton.TabIndex = 10;
			this.InsertMembersFromClipboardRadioButton.TabStop = true;
			this.InsertMembersFromClipboardRadioButton.Text = "Neue Mitglieder aus den Logins der Zwischenablage hinzufügen";
			this.InsertMembersFromClipboardRadioButton.UseVisualStyleBackColor = true;
			this.InsertMembersFromClipboardRadioButton.CheckedChanged += new System.EventHandler(this.InsertMembersFromClipboardRadioButtonCheckedChanged);
			// 
			// AddMembersToGroupOrClassForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(555, 450);
			this.Controls.Add(this.InsertMembersFromClipboardRadioButton);
			this.Controls.Add(this.GroupOrClassGroupBox);
			this.Controls.Add(this.MemberGroupBox);
			this.Controls.Add(this.MappingGroupBox);
			this.Controls.Add(this.RoleGroupBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.LoginLabel);
			this.Controls.Add(this.SingleLoginTextBox);
			this.Controls.Add(this.ChooseNewMemberFromTextBoxRadioButton);
			this.Controls.Add(this.ChoseNewMemberFromListRadioButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddMembersToGroupOrClassForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitglieder hinzufügen";
			this.RoleGroupBox.ResumeLayout(false);
			this.MappingGroupBox.ResumeLayout(false);
			this.MemberGroupBox.ResumeLayout(false);
			this.GroupOrClassGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
