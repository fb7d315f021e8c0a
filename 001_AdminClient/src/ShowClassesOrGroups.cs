using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MideTec;
using PriveTix;
using static PriveTix.ConfigurationClass;
using Plugin;

namespace AdminClient
{
	/// <summary>
	/// Member list of one group or class (ported from the former ShowGroupsForm and
	/// ShowClassesForm, which differed only in their texts): lists the members from the server and
	/// lets the administrator add members, remove them, change their member rights, copy their
	/// logins and save the list. Every request has the group or class as focus.
	/// </summary>
	public class ShowClassesOrGroups : Form
	{
		public WebweaverUser SelectedGroupOrClass { get; set; }
		public List<WebweaverUser> GroupUserList = new List<WebweaverUser>();

		private bool isClass;
		private System.ComponentModel.IContainer components = null;
		private Label GroupNameLabel;
		private Label ModeratorLabel;
		private ListView MemberListView;
		private ColumnHeader NameColumnHeader;
		private ColumnHeader LoginColumnHeader;
		private ColumnHeader RoleColumnHeader;
		private ContextMenuStrip MainContextMenuStrip;
		private ToolStripMenuItem MemberRightsContextMenuItem;
		private ToolStripMenuItem LeaveContextMenuItem;
		private ToolStripMenuItem CopyLoginNamesToClipboardContextMenuItem;
		private Button AddMemberButton;
		private Button StoreMemberlistButton;
		private Button CloseButton;

		public ShowClassesOrGroups(WebweaverUser groupOrClass)
		{
			InitializeComponent();
			SelectedGroupOrClass = groupOrClass;
			isClass = groupOrClass.RoleNumber == 19;

			Text = WebweaverResources.GetString(isClass ? "Admin.ShowClassesTitle.Text" : "Admin.ShowGroupsFormTitle.Text");
			GroupNameLabel.Text = WebweaverResources.GetString(isClass ? "Admin.ShowClassesForm.GroupNameLabel.Text" : "GroupNameLabel.Text") + ": " + groupOrClass.FullName + " (" + groupOrClass.Login + ")";
			SetModeratorLabel();
			NameColumnHeader.Text = WebweaverResources.GetString("NameColumn.Text");
			LoginColumnHeader.Text = WebweaverResources.GetString("LoginColumnHeader.Text");
			RoleColumnHeader.Text = WebweaverResources.GetString("RoleColumnHeader.Text");
			MemberRightsContextMenuItem.Text = WebweaverResources.GetString(isClass ? "MemberRightsinClassMenuItem.Text" : "MemberRightsInGroupMenuItem.Text");
			LeaveContextMenuItem.Text = WebweaverResources.GetString(isClass ? "LeaveUserFromClassMenuItem.Text" : "LeaveUserFromGroupMenuItem.Text");
			CopyLoginNamesToClipboardContextMenuItem.Text = WebweaverResources.GetString("Admin.ShowClassesForm.CopyLoginNamesToClipboardContextMenuItem.Text");
			AddMemberButton.Text = WebweaverResources.GetString("Admin.ShowGroupsForm.AddMemberButton.Text");
			StoreMemberlistButton.Text = WebweaverResources.GetString("Admin.ShowClasesForm.StoreMemberlistToolStripMenuItem.Text");
			CloseButton.Text = WebweaverResources.GetString("CloseButton.Text");

			// Adding members is refused for the read-only right "admin"; removing them needs
			// "admin_admin", as in the main list.
			AddMemberButton.Enabled = MainForm.AdminRightInActualInstitution != "admin";
			LoadMemberList();
		}

		private void SetModeratorLabel()
		{
			ModeratorLabel.Text = WebweaverResources.GetString("ModeratorLabel.Text") + ": " + SelectedGroupOrClass.Moderator;
		}

		/// <summary>
		/// Fetches all members (page by page while the server answers RESUME) and shows them.
		/// </summary>
		public void LoadMemberList()
		{
			GroupUserList.Clear();
			int offset = 0;
			while (offset >= 0) {
				offset = GetMemberList(offset);
			}
			MemberListView.Items.Clear();
			foreach (WebweaverUser user in GroupUserList) {
				MemberListView.Items.Add(new ListViewItem(new string[] { user.FullName, user.Login, user.Role }));
			}
			MemberListView.Sort();
			StoreMemberlistButton.Enabled = MemberListView.Items.Count > 0;
		}

		/// <summary>
		/// Fetches one page of members into GroupUserList. Returns the offset of the next page, or
		/// -1 when the list is complete or the request failed.
		/// </summary>
		private int GetMemberList(int offset)
		{
			Cursor.Current = Cursors.WaitCursor;
			PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			int nextOffset = -1;
			try {
				string[][][] parameters = new string[4][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", SelectedGroupOrClass.Login);
				parameters[3] = DataTypes.GetUsers(null, offset.ToString(), null, false);

				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				string result = webServiceResponseObject.GetParameterValueFromHashTable("result").ToString();
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result") || result == "RESUME") {
					foreach (Hashtable userHashtable in (ArrayList)webServiceResponseObject.GetParameterValueFromHashTable("users")) {
						GroupUserList.Add(new WebweaverUser(userHashtable));
					}
					if (result == "RESUME") {
						nextOffset = Convert.ToInt32(webServiceResponseObject.GetParameterValueFromHashTable("offset"));
					}
				} else if (result == "RETRY") {
					nextOffset = offset;
				} else {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)webServiceResponseObject.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} catch (Exception) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Cursor.Current = Cursors.Default;
			PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
			return nextOffset;
		}

		/// <summary>
		/// Sends the calls with the group or class as focus. On success the new session id is kept
		/// and true returned; otherwise the server's error or the connection failure is shown.
		/// </summary>
		private bool SendToGroupOrClass(string focusLogin, List<string[][]> calls)
		{
			Cursor.Current = Cursors.WaitCursor;
			PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			bool success = false;
			try {
				string[][][] parameters = new string[3 + calls.Count][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", focusLogin);
				calls.CopyTo(parameters, 3);

				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
					success = true;
				} else {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)webServiceResponseObject.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} catch (Exception) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Cursor.Current = Cursors.Default;
			PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
			return success;
		}

		private List<WebweaverUser> GetSelectedUsers()
		{
			List<WebweaverUser> selectedUsers = new List<WebweaverUser>();
			foreach (ListViewItem item in MemberListView.SelectedItems) {
				foreach (WebweaverUser user in GroupUserList) {
					if (user.Login == item.SubItems[1].Text) {
						selectedUsers.Add(user);
						break;
					}
				}
			}
			return selectedUsers;
		}

		void AddMemberButtonClick(object sender, EventArgs e)
		{
			AddMembersToGroupOrClass addMembersDialog = new AddMembersToGroupOrClass(SelectedGroupOrClass.Login);
			if (addMembersDialog.ShowDialog() == DialogResult.OK) {
				LoadMemberList();
			}
			addMembersDialog.Dispose();
		}

		/// <summary>
		/// Removes the selected members after one question, with one leave_user each. A member who
		/// was the moderator is also taken off as moderator (focus institution).
		/// </summary>
		void LeaveContextMenuItemClick(object sender, EventArgs e)
		{
			List<WebweaverUser> selectedUsers = GetSelectedUsers();
			if (MainForm.AdminRightInActualInstitution != "admin_admin") {
				MessageBox.Show(WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (selectedUsers.Count == 0) {
				return;
			}
			string question = selectedUsers.Count > 1 ? WebweaverResources.GetString("Admin.LeaveAllUsersFromClass.Text") : WebweaverResources.GetString("Admin.LeaveUser.Text1").Replace("%1", selectedUsers[0].Login);
			if (MessageBox.Show(question, WebweaverResources.GetString("Admin.LeaveUser.Title"), MessageBoxButtons.YesNo) != DialogResult.Yes) {
				return;
			}

			List<string[][]> calls = new List<string[][]>();
			foreach (WebweaverUser user in selectedUsers) {
				calls.Add(DataTypes.LeaveUser(user.Login));
			}
			if (SendToGroupOrClass(SelectedGroupOrClass.Login, calls)) {
				foreach (WebweaverUser user in selectedUsers) {
					if (user.Login == SelectedGroupOrClass.Moderator) {
						List<string[][]> moderatorCall = new List<string[][]> { DataTypes.SetUser(SelectedGroupOrClass.Login, string.Empty, string.Empty, string.Empty) };
						if (SendToGroupOrClass(PluginClass.Institution, moderatorCall)) {
							SelectedGroupOrClass.Moderator = string.Empty;
							SetModeratorLabel();
						}
					}
				}
				LoadMemberList();
			}
		}

		/// <summary>
		/// Changes the member rights of the selected members in this group or class. For several
		/// members, rights left at "unchanged" keep each member's own value.
		/// </summary>
		void MemberRightsContextMenuItemClick(object sender, EventArgs e)
		{
			List<WebweaverUser> selectedUsers = GetSelectedUsers();
			if (MainForm.AdminRightInActualInstitution == "admin" || selectedUsers.Count == 0) {
				return;
			}
			MemberRights rightsDialog = new MemberRights(1);
			if (selectedUsers.Count > 1) {
				rightsDialog.SetMemberRights(selectedUsers, SelectedGroupOrClass);
			} else {
				rightsDialog.SetMemberRights(selectedUsers[0], SelectedGroupOrClass);
			}
			if (rightsDialog.ShowDialog() == DialogResult.OK) {
				List<string[][]> calls = new List<string[][]>();
				List<List<string>> newRights = new List<List<string>>();
				foreach (WebweaverUser user in selectedUsers) {
					List<string> rights = ChangeMember.MergeRights(rightsDialog.NewSetRights, user.MemberRights);
					newRights.Add(rights);
					calls.Add(new string[][] { new string[] { "method", "set_user" }, new string[] { "login", user.Login }, new string[] { "member_rights", StringHandler.BuildRightString(rights) } });
				}
				if (SendToGroupOrClass(SelectedGroupOrClass.Login, calls)) {
					for (int i = 0; i < selectedUsers.Count; i++) {
						selectedUsers[i].MemberRights = newRights[i];
					}
				}
			}
			rightsDialog.Dispose();
		}

		/// <summary>
		/// Copies the selected logins, one per line.
		/// </summary>
		void CopyLoginNamesToClipboardContextMenuItemClick(object sender, EventArgs e)
		{
			string logins = string.Empty;
			foreach (WebweaverUser user in GetSelectedUsers()) {
				logins = logins + user.Login + Environment.NewLine;
			}
			if (logins != string.Empty) {
				Clipboard.Clear();
				Clipboard.SetText(logins);
			}
		}

		/// <summary>
		/// Saves the member list as text ("Full name (login)" lines below a header naming the group)
		/// or as CSV ("Name;Login").
		/// </summary>
		void StoreMemberlistButtonClick(object sender, EventArgs e)
		{
			SaveFileDialog memberlistSaveFileDialog = new SaveFileDialog();
			memberlistSaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			memberlistSaveFileDialog.Filter = "Text |*.txt|CSV|*.csv";
			if (memberlistSaveFileDialog.ShowDialog() != DialogResult.OK) {
				return;
			}
			string output;
			if (memberlistSaveFileDialog.FilterIndex == 2) {
				output = "Name;Login" + Environment.NewLine;
				foreach (WebweaverUser user in GroupUserList) {
					output = output + user.FullName.Trim() + ";" + user.Login + Environment.NewLine;
				}
			} else {
				string line = new string('-', 90) + Environment.NewLine;
				output = line + SelectedGroupOrClass.FullName + " (" + SelectedGroupOrClass.Login + ")" + Environment.NewLine + line + Environment.NewLine;
				foreach (WebweaverUser user in GroupUserList) {
					output = output + user.FullName + " (" + user.Login + ")" + Environment.NewLine;
				}
			}
			try {
				File.WriteAllText(memberlistSaveFileDialog.FileName, output.TrimEnd(), System.Text.Encoding.UTF8);
			} catch (Exception) {
				MessageBox.Show(WebweaverResources.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Text"), WebweaverResources.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		void MemberListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			bool selected = MemberListView.SelectedItems.Count > 0;
			CopyLoginNamesToClipboardContextMenuItem.Enabled = selected;
			MemberRightsContextMenuItem.Enabled = selected && MainForm.AdminRightInActualInstitution != "admin";
			LeaveContextMenuItem.Enabled = selected && MainForm.AdminRightInActualInstitution == "admin_admin";
		}

		/// <summary>
		/// Return opens the rights, Delete removes, Ctrl+C copies the logins.
		/// </summary>
		void MemberListViewKeyDown(object sender, KeyEventArgs e)
		{
			if (MemberListView.SelectedItems.Count > 0) {
				if (e.KeyCode == Keys.Return) {
					MemberRightsContextMenuItemClick(sender, e);
				}
				if (e.KeyCode == Keys.Delete) {
					LeaveContextMenuItemClick(sender, e);
				}
				if (e.KeyCode == Keys.C && e.Control) {
					CopyLoginNamesToClipboardContextMenuItemClick(sender, e);
				}
			}
		}

		void MemberListViewColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewItemComparer.CurrentSortedWay = ListViewItemComparer.LastSortedColumn == e.Column && !ListViewItemComparer.CurrentSortedWay;
			ListViewItemComparer.LastSortedColumn = e.Column;
			MemberListView.ListViewItemSorter = new ListViewItemComparer(e.Column);
			MemberListView.Sort();
		}

		void CloseButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.GroupNameLabel = new Label();
			this.ModeratorLabel = new Label();
			this.MemberListView = new ListView();
			this.NameColumnHeader = new ColumnHeader();
			this.LoginColumnHeader = new ColumnHeader();
			this.RoleColumnHeader = new ColumnHeader();
			this.MainContextMenuStrip = new ContextMenuStrip(this.components);
			this.MemberRightsContextMenuItem = new ToolStripMenuItem();
			this.LeaveContextMenuItem = new ToolStripMenuItem();
			this.CopyLoginNamesToClipboardContextMenuItem = new ToolStripMenuItem();
			this.AddMemberButton = new Button();
			this.StoreMemberlistButton = new Button();
			this.CloseButton = new Button();
			this.MainContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// GroupNameLabel
			this.GroupNameLabel.Location = new Point(12, 9);
			this.GroupNameLabel.Size = new Size(510, 18);
			this.GroupNameLabel.AutoEllipsis = true;
			// ModeratorLabel
			this.ModeratorLabel.Location = new Point(12, 29);
			this.ModeratorLabel.Size = new Size(510, 18);
			// MemberListView
			this.MemberListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.MemberListView.Columns.AddRange(new ColumnHeader[] { this.NameColumnHeader, this.LoginColumnHeader, this.RoleColumnHeader });
			this.MemberListView.ContextMenuStrip = this.MainContextMenuStrip;
			this.MemberListView.FullRowSelect = true;
			this.MemberListView.Location = new Point(12, 52);
			this.MemberListView.Size = new Size(510, 300);
			this.MemberListView.Sorting = SortOrder.Ascending;
			this.MemberListView.View = View.Details;
			this.MemberListView.SelectedIndexChanged += new EventHandler(this.MemberListViewSelectedIndexChanged);
			this.MemberListView.DoubleClick += new EventHandler(this.MemberRightsContextMenuItemClick);
			this.MemberListView.KeyDown += new KeyEventHandler(this.MemberListViewKeyDown);
			this.MemberListView.ColumnClick += new ColumnClickEventHandler(this.MemberListViewColumnClick);
			this.NameColumnHeader.Text = "Name";
			this.NameColumnHeader.Width = 180;
			this.LoginColumnHeader.Text = "Login";
			this.LoginColumnHeader.Width = 200;
			this.RoleColumnHeader.Text = "Rolle";
			this.RoleColumnHeader.Width = 110;
			// MainContextMenuStrip
			this.MainContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.MemberRightsContextMenuItem, this.LeaveContextMenuItem, this.CopyLoginNamesToClipboardContextMenuItem });
			this.MemberRightsContextMenuItem.Enabled = false;
			this.MemberRightsContextMenuItem.Text = "Rechte";
			this.MemberRightsContextMenuItem.Click += new EventHandler(this.MemberRightsContextMenuItemClick);
			this.LeaveContextMenuItem.Enabled = false;
			this.LeaveContextMenuItem.Text = "Entfernen";
			this.LeaveContextMenuItem.Click += new EventHandler(this.LeaveContextMenuItemClick);
			this.CopyLoginNamesToClipboardContextMenuItem.Enabled = false;
			this.CopyLoginNamesToClipboardContextMenuItem.Text = "Logins kopieren";
			this.CopyLoginNamesToClipboardContextMenuItem.Click += new EventHandler(this.CopyLoginNamesToClipboardContextMenuItemClick);
			// AddMemberButton
			this.AddMemberButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.AddMemberButton.Location = new Point(12, 362);
			this.AddMemberButton.Size = new Size(150, 23);
			this.AddMemberButton.Text = "Mitglied hinzufügen";
			this.AddMemberButton.Click += new EventHandler(this.AddMemberButtonClick);
			// StoreMemberlistButton
			this.StoreMemberlistButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.StoreMemberlistButton.Location = new Point(170, 362);
			this.StoreMemberlistButton.Size = new Size(150, 23);
			this.StoreMemberlistButton.Text = "Liste speichern";
			this.StoreMemberlistButton.Click += new EventHandler(this.StoreMemberlistButtonClick);
			// CloseButton
			this.CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.CloseButton.Location = new Point(412, 362);
			this.CloseButton.Size = new Size(110, 23);
			this.CloseButton.Text = "Schließen";
			this.CloseButton.Click += new EventHandler(this.CloseButtonClick);
			// ShowClassesOrGroups
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new Size(534, 397);
			this.Controls.Add(this.GroupNameLabel);
			this.Controls.Add(this.ModeratorLabel);
			this.Controls.Add(this.MemberListView);
			this.Controls.Add(this.AddMemberButton);
			this.Controls.Add(this.StoreMemberlistButton);
			this.Controls.Add(this.CloseButton);
			this.MinimumSize = new Size(450, 300);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Mitgliederliste";
			this.MainContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
