/*
 * Shows the members of one group or class in a form and lets an administrator add, remove, export
 * and change the rights of members through batched web service requests. The constructor loads
 * every page of members through GetMemberList into AllItemsArrayList and GroupUserList, and these
 * two lists then back the list view. Later actions change the server first, and they change those
 * lists and the view only when the reply's result is true. Each request starts with the same three
 * calls, which send the shared session id, ask for serialized output and focus on the selected
 * group. Most successful replies store a new session id for the next request. Menu items, context
 * menu items, buttons and keys all lead into the same handlers.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Webweaver;
using Plugin;
using PluginClass = Plugin.PluginClass;

#endregion

namespace AdminClient
{
	/// <summary>
	/// The form is bound to the one group passed to its constructor. Its state lives in
	/// SelectedGroup and in two lists that the handlers keep in step with the list view by hand.
	/// </summary>
	public class ShowClassesOrGroups : System.Windows.Forms.Form
	{
		/// <summary>
		/// This item is enabled only when the first load produced at least one row. Ctrl+E calls
		/// its handler directly, so export by key does not depend on this Enabled state.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem StoreMemberlistToolStripMenuItem;
		/// <summary>
		/// Its Login is the focus of every request in this form except the one in
		/// LeaveAsModeratorFromGroup, which focuses on the institution. Its FullName and Moderator
		/// fill the two header labels, and Moderator is compared with each removed login.
		/// </summary>
		public WebweaverUser SelectedGroup;
		/// <summary>
		/// Holds the ListViewItem rows. The view is rebuilt from this list after members are added,
		/// so a row removed from the view must also be removed here or it comes back on the next
		/// rebuild.
		/// </summary>
		public ArrayList AllItemsArrayList = new ArrayList();
		/// <summary>
		/// Holds the WebweaverUser objects of the members. It is searched by login to find the user
		/// for the rights dialog, to skip existing members on paste, and to write the export file.
		/// Its order does not follow the view's order.
		/// </summary>
		public ArrayList GroupUserList = new ArrayList();
		private System.Windows.Forms.Button AddMemberButton;
		private System.Windows.Forms.Label SeparatorLabel;
		
		private ToolStripMenuItem CopyLoginNamesToClipboardContextToolStripMenuItem;
		private ToolStripMenuItem ViewRightsContextToolStripMenuItem;
		private ToolStripMenuItem LeaveContextMenuToolStripMenuItem;
		private ContextMenuStrip MainContextMenuStrip;
		private ToolStripMenuItem InsertLoginNamesFromClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem MemberRightsInGroupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LeaveUserFromGroupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AddMemberToGroupToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader RoleColumnHeader;
		private System.Windows.Forms.ColumnHeader LoginColumnHeader;
		private System.Windows.Forms.ColumnHeader NameColumnHeader;
		private System.Windows.Forms.ToolStripMenuItem MemberToolStripMenuItem;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.ListView MemberListView;
		private System.Windows.Forms.Label ModeratorLabel;
		private System.Windows.Forms.Label GroupNameLabel;
		private System.Windows.Forms.MenuStrip MainMenuStrip;
		/// <summary>
		/// Owns the context menu strip created in InitializeComponent and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Group must not be null, because its FullName, Moderator and Login are read during
		/// construction. InitializeComponent has to run first, since every later line touches
		/// controls it creates.
		/// </summary>
		public ShowClassesOrGroups(WebweaverUser Group)
		{
			InitializeComponent();
			// The localized texts replace the designer's texts by key. Some keys are used twice,
			// so a main menu item and its context menu twin always show the same text.
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(ShowClassesOrGroups));
			ModeratorLabel.Text = Resource.GetString("ModeratorLabel.Text");
			GroupNameLabel.Text = Resource.GetString("GroupNameLabel.Text");
			MemberToolStripMenuItem.Text = Resource.GetString("menuItem1.Text");
			AddMemberToGroupToolStripMenuItem.Text = Resource.GetString("AddMemberToGroupMenuItem.Text");
			LeaveUserFromGroupToolStripMenuItem.Text = Resource.GetString("LeaveUserFromGroupMenuItem.Text");
			MemberRightsInGroupToolStripMenuItem.Text = Resource.GetString("MemberRightsInGroupMenuItem.Text");
			InsertLoginNamesFromClipboardToolStripMenuItem.Text = Resource.GetString("Admin.ShowClassesForm.InsertLoginNamesFromClipboardContextMenuItem.Text");
			StoreMemberlistToolStripMenuItem.Text = Resource.GetString("Admin.ShowClasesForm.StoreMemberlistToolStripMenuItem.Text");
			LeaveContextMenuToolStripMenuItem.Text = Resource.GetString("LeaveUserFromGroupMenuItem.Text");
			ViewRightsContextToolStripMenuItem.Text = Resource.GetString("MemberRightsInGroupMenuItem.Text");
			CopyLoginNamesToClipboardContextToolStripMenuItem.Text = Resource.GetString("Admin.ShowClassesForm.CopyLoginNamesToClipboardContextMenuItem.Text");
			
			NameColumnHeader.Text = Resource.GetString("NameColumn.Text");
			LoginColumnHeader.Text = Resource.GetString("LoginColumnHeader.Text");
			RoleColumnHeader.Text = Resource.GetString("RoleColumnHeader.Text");
			
			AddMemberButton.Text = Resource.GetString("Admin.ShowGroupsForm.AddMemberButton.Text");
			
			CloseButton.Text = Resource.GetString("CloseButton.Text");
			this.Text = Resource.GetString("Admin.ShowGroupsFormTitle.Text");
			
			
			//Initialisieren der Variablen
			SelectedGroup = Group;
			
			//Initialisieren der Textfelder																														
			GroupNameLabel.Text = GroupNameLabel.Text + ": " + SelectedGroup.FullName; //Zeigt den Gruppennamen an	
			// The resource text gets the value appended after a colon. For example, a resource
			// text "Moderator" and a moderator "abc" give "Moderator: abc". When the moderator
			// leaves, the label is later reset to the resource text plus ":" alone.
			ModeratorLabel.Text = ModeratorLabel.Text + ": " + SelectedGroup.Moderator; //Zeigt den Gruppenmoderator an
			
			//Initialisieren des ListView
			MemberListView.FullRowSelect = true;
			
			// These handlers are wired here and not in InitializeComponent. A double-click opens
			// the rights dialog, just as the Return key does in MemberListViewKeyDown.
			MemberListView.ColumnClick += new ColumnClickEventHandler(this.ListViewColumnClicked);
			MemberListView.DoubleClick += new System.EventHandler(this.MemberRightsInGroupToolStripMenuItemClick);
			MemberListView.KeyDown += new KeyEventHandler(MemberListViewKeyDown);
			
			// GetMemberList fills only the two lists and clears the view, so the rows are added to
			// the view right after it returns. Its bool result is ignored here. After a failure
			// the lists are empty, or partly filled if some pages had already arrived.
			GetMemberList(0);
			
			// ToArray with typeof(ListViewItem) requires every element of AllItemsArrayList to be
			// a ListViewItem; any other element throws InvalidCastException.
			ListViewItem[] Items = (ListViewItem[])this.AllItemsArrayList.ToArray(typeof(ListViewItem));
			this.MemberListView.Items.AddRange(Items);
			this.MemberListView.Sort();
			
			// Export is offered only when the first load produced rows. Members added later do not
			// change this flag.
			if(this.MemberListView.Items.Count>0){
				StoreMemberlistToolStripMenuItem.Enabled = true;
			} else {
				StoreMemberlistToolStripMenuItem.Enabled = false;
			}
		}
		/// <summary>
		/// Fetches one page of members, starting at Offset, and appends it to AllItemsArrayList and
		/// GroupUserList. A result of RESUME appends the page and calls itself with the offset from
		/// the reply. RETRY calls itself again with the same offset, and ERROR or FATAL show the
		/// server's message. For example, offset 0 answered with RESUME, 50 users and offset 50
		/// appends those users and then asks again from 50. A final true ends the chain. The method
		/// returns false only when an exception is caught, so a server error still returns true.
		/// </summary>
		public bool GetMemberList(int Offset)
		{
			// The status text goes to the plugin's admin form. Refresh repaints the strip at once,
			// so the message shows before the synchronous call blocks the form.
			Cursor.Current = Cursors.WaitCursor;
			
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(ShowClassesOrGroups));
			
			PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
			PluginClass.AdminForm.MainStatusStrip.Refresh();
			
			ArrayList ReturnArrayList = new ArrayList();
			
			// Only the view is cleared. The two lists keep their entries, which is how the pages
			// from recursive calls accumulate there.
			this.MemberListView.Items.Clear();
			
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceresponse = null;
			try
			{
				// Each inner array is one call, made of key and value pairs with "method" first,
				// and the whole set is sent in one request. Session, output format and focus come
				// before get_users, so the user query runs against the selected group.
				string[][][] RequestData = null;
			RequestData = new string[][][]
				{
					new string[][]{new string[]{"method", "set_session"}, new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}},
					new string[][]{new string[]{"method", "set_options"}, new string[]{"output", "serialized"}},  
					new string[][]{new string[]{"method", "set_focus"}, new string[]{"login", SelectedGroup.Login}, new string[]{"object", "administration"}},
					new string[][]{new string[]{"method", "get_users"}, new string[]{"offset", Offset.ToString()}}
				};
				
				WebServiceCallerClass WebserviceCaller = new WebServiceCallerClass();
				// The reply is cast to Hashtable. A reply of any other type throws, and the catch
				// below handles it.
				HandleWebWeaverWebServiceresponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebserviceCaller.RequestFunctionFromWebServiceResultObject(RequestData));
				
				// On success the result value is the boolean true, and otherwise it is one of the
				// status strings checked below. A missing result makes Equals run on null, and the
				// exception ends in the catch.
				if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					// The new session id goes into the shared configuration, because the
					// set_session call of every later request reads it from there.
					string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					
					ArrayList UserArrayList = (ArrayList)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("users");
					// Each user hashtable becomes both a WebweaverUser and a three-column row of
					// Name, Login and Role. Other handlers read the login back from column 1.
					for(int i=0; i<=UserArrayList.Count-1; i++)
					{
						Hashtable UserHashtable = (Hashtable)UserArrayList[i];
						WebweaverUser User = new WebweaverUser(UserHashtable);
						String[] Items = new string[3];
						Items[0] = User.FullName;
						Items[1] = User.Login;
						Items[2] = User.Role;
						ListViewItem NewItem = new ListViewItem(Items);
						
						AllItemsArrayList.Add(NewItem);
						GroupUserList.Add(User);
						Cursor.Current = Cursors.Arrow;
					}
					PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
					PluginClass.AdminForm.MainStatusStrip.Refresh();
				} else {
					// The same offset is requested again, with no limit on the number of tries.
					// The chain stops only when the server answers with something other than
					// RETRY.
					if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						GetMemberList(Offset);
					}
					
					// Like the success path, this appends the page, but it then continues from the
					// offset the server sent back instead of stopping.
					if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						int NewOffset = 0;
						ArrayList UserArrayList = (ArrayList)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("users");
						for(int i=0; i<=UserArrayList.Count-1; i++)
						{
							Hashtable UserHashtable = (Hashtable)UserArrayList[i];
							WebweaverUser User = new WebweaverUser(UserHashtable);
							String[] Items = new string[3];
							Items[0] = User.FullName;
							Items[1] = User.Login;
							Items[2] = User.Role;
							ListViewItem NewItem = new ListViewItem(Items);
							
							AllItemsArrayList.Add(NewItem);
							GroupUserList.Add(User);
						}
						// Convert.ToInt32 throws on a missing or non-numeric offset. The catch
						// then returns false, and the rows appended so far stay in the lists.
						NewOffset = Convert.ToInt32(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("offset"));
						GetMemberList(NewOffset);
					}
					
					// ERROR and FATAL are handled alike. The reply's error code is turned into
					// text by WebweaverErrorMessagesClass and shown in a dialog.
					if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						Cursor.Current = Cursors.Arrow;
						PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();
						
						string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					
					if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						Cursor.Current = Cursors.Arrow;
						PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();
						
						string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				// Resets the status bar after every non-exception path, including the ones that
				// already reset it.
				PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
				PluginClass.AdminForm.MainStatusStrip.Refresh();
				
				return true;
			} catch (Exception) {
				Cursor.Current = Cursors.Arrow;
				PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
				PluginClass.AdminForm.MainStatusStrip.Refresh();
				MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
		/// <summary>
		/// CloseButton is also the form's CancelButton with DialogResult Cancel, so the Escape key
		/// closes the form too.
		/// </summary>
		void CloseButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Refuses when the admin right is exactly "admin" and opens the add dialog for any other
		/// value. The resource texts here are read under the MainForm type.
		/// </summary>
		void AddMemberToGroupToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(MainForm));
			if(MainForm.AdminRightInActualInstitution.Equals("admin")==true){
				MessageBox.Show(Resource.GetString("Admin.NotCorrectRightForFunction.Text"), Resource.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else {
				AddMembersToGroupOrClass AddMemberForm = new AddMembersToGroupOrClass(SelectedGroup.Login);
				// The dialog's NewMembersList and NewMemberListViewItemsList are read with the
				// same index, so both must have the same length and order. A shorter item list
				// throws.
				if(AddMemberForm.ShowDialog().Equals(DialogResult.OK))
				{
					for(int i=0; i<=AddMemberForm.NewMembersList.Count-1; i++)
					{
						ListViewItem NewMemberListViewItem = (ListViewItem)AddMemberForm.NewMemberListViewItemsList[i];
						WebweaverUser NewMember = (WebweaverUser)AddMemberForm.NewMembersList[i];
						GroupUserList.Add(NewMember);
						AllItemsArrayList.Add(NewMemberListViewItem);
						
						// The view is rebuilt from AllItemsArrayList on every pass, so earlier
						// rows and the new row stay together, and it is sorted again each time.
						ListViewItem[] Items = (ListViewItem[])AllItemsArrayList.ToArray(typeof(ListViewItem));
						MemberListView.Items.Clear();
						MemberListView.Items.AddRange(Items);
						MemberListView.Sort();
					}
				}
			}
		}
		
		/// <summary>
		/// Removing members requires the right "admin_admin", and any other value shows a warning.
		/// With nothing selected the handler returns quietly. With several rows selected, the work
		/// goes to LeaveSeveralUsersFromGroup. With one row, the user confirms and a single
		/// leave_user request is sent.
		/// </summary>
		void LeaveUserFromGroupToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection DeleteUsersList = this.MemberListView.SelectedItems;
			
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(ShowClassesOrGroups));
			if(MainForm.AdminRightInActualInstitution.Equals("admin_admin")==false){
				MessageBox.Show(Resource.GetString("Admin.NotCorrectRightForFunction.Text"), Resource.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else {
				if(DeleteUsersList.Count.Equals(0)==true){return;}
				
				if(DeleteUsersList.Count>1){
					LeaveSeveralUsersFromGroup(DeleteUsersList);
				} else {
					ListViewItem Item1 = DeleteUsersList[0];
					ListViewItem.ListViewSubItemCollection Collection1 = Item1.SubItems;
					// The login is taken from column 1. Any text up to and including the first "{"
					// is dropped, and trailing "}" characters are trimmed. For example, "{abc}"
					// gives "abc". A plain "abc" stays unchanged, because IndexOf returns -1 and
					// the Substring then starts at 0.
					string LoginName = Collection1[1].Text;
					LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
					LoginName = LoginName.TrimEnd('}');
					
					string QuestionString = Resource.GetString("Admin.LeaveUser.Text1");
					// The "%1" in the localized question is replaced by the login.
					QuestionString = QuestionString.Replace("%1", LoginName);
					
					if(MessageBox.Show(QuestionString, Resource.GetString("Admin.LeaveUser.Title"), MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
					{
						Cursor.Current = Cursors.WaitCursor;
						
						PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();
						
						HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceresponse = null;
						try
						{
							string[][][] RequestData = null;
						RequestData = new string[][][]
							{
								new string[][]{new string[]{"method", "set_session"}, new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}},
								new string[][]{new string[]{"method", "set_options"}, new string[]{"output", "serialized"}},  
								new string[][]{new string[]{"method", "set_focus"}, new string[]{"login", SelectedGroup.Login}, new string[]{"object", "administration"}},
								new string[][]{new string[]{"method", "leave_user"}, new string[]{"login", LoginName}},
							};
							
							WebServiceCallerClass WebserviceCaller = new WebServiceCallerClass();
							HandleWebWeaverWebServiceresponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebserviceCaller.RequestFunctionFromWebServiceResultObject(RequestData));
							
							if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals(true))
							{
								// The row is removed from the backing list as well as from the
								// view, so AddMemberToGroupToolStripMenuItemClick does not restore
								// it when it rebuilds the view.
								AllItemsArrayList.Remove(Item1);
								ListViewItem[] Items = (ListViewItem[])AllItemsArrayList.ToArray(typeof(ListViewItem));
								MemberListView.Items.Remove(Item1);
								this.MemberListView.Refresh();
								
								for(int i=0; i<=(GroupUserList.Count-1); i++)
								{
									WebweaverUser RemoveUser = (WebweaverUser)GroupUserList[i];
									// Only an exact login match is removed.
									if(RemoveUser.Login.Equals(LoginName))
									{
										GroupUserList.RemoveAt(i);
										i--;
									}
								}
								
								//Moderator des Raumes entfernen
								if(this.SelectedGroup.Moderator.Equals(LoginName)==true){
									// When the removed member was the moderator, the moderator
									// entry is cleared on the server as well, and the label loses
									// the name.
									LeaveAsModeratorFromGroup(this.SelectedGroup.Login);
									this.ModeratorLabel.Text = Resource.GetString("ModeratorLabel.Text") + ":";
								}
								
								Cursor.Current = Cursors.Arrow;
								PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
								PluginClass.AdminForm.MainStatusStrip.Refresh();
							} else {
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
								{
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
								{
								}
								
								// The reply's error code is shown as text. The status bar keeps
								// its "communicating" message on this path.
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
								{
									Cursor.Current = Cursors.Arrow;
									
									PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									
									string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
								{
									Cursor.Current = Cursors.Arrow;
									string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
									
									PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
						} catch (Exception) {
							Cursor.Current = Cursors.Arrow;
							
							PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
							PluginClass.AdminForm.MainStatusStrip.Refresh();
							
							MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Copy is enabled for any selection. Leave and rights, in both the main menu and the
		/// context menu, are enabled only with the "admin_admin" right. An empty selection disables
		/// all five items, which matches the disabled state set in InitializeComponent.
		/// </summary>
		void MemberListViewSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(MemberListView.SelectedItems.Count!=0){
				CopyLoginNamesToClipboardContextToolStripMenuItem.Enabled = true;
				
				if(MainForm.AdminRightInActualInstitution.Equals("admin_admin")==true)
				{
					this.MemberRightsInGroupToolStripMenuItem.Enabled = true;
					ViewRightsContextToolStripMenuItem.Enabled = true;
					LeaveContextMenuToolStripMenuItem.Enabled = true;
					this.LeaveUserFromGroupToolStripMenuItem.Enabled = true;
				} else {
					this.MemberRightsInGroupToolStripMenuItem.Enabled = false;
					ViewRightsContextToolStripMenuItem.Enabled = false;
					LeaveContextMenuToolStripMenuItem.Enabled = false;
					this.LeaveUserFromGroupToolStripMenuItem.Enabled = false;
				}
			} else {
				this.LeaveUserFromGroupToolStripMenuItem.Enabled = false;
				this.MemberRightsInGroupToolStripMenuItem.Enabled = false;
				ViewRightsContextToolStripMenuItem.Enabled = false;
				LeaveContextMenuToolStripMenuItem.Enabled = false;
				CopyLoginNamesToClipboardContextToolStripMenuItem.Enabled = false;
			}
		}
		
		/// <summary>
		/// Does nothing when the admin right is exactly "admin". Otherwise, one selected row opens
		/// the single-user rights form and sends one set_user call. Several rows open the
		/// multi-user form and send one set_user call per user in one request.
		/// </summary>
		void MemberRightsInGroupToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(ShowClassesOrGroups));
			if(MainForm.AdminRightInActualInstitution.Equals("admin")==true){
			} else {
				if(MemberListView.SelectedItems.Count.Equals(0)==true){return;}
				if(MemberListView.SelectedItems.Count==1)
				{
					//Userobjekt holen
					WebweaverUser OldUser = null;
					
					ListView.SelectedListViewItemCollection Members = this.MemberListView.SelectedItems;
					ListViewItem Item = Members[0];
					ListViewItem.ListViewSubItemCollection Collection = Item.SubItems;
					string Login = Collection[1].Text;
					Login = Login.Substring(Login.IndexOf("{")+1);
					Login = Login.TrimEnd('}');
					
					// Linear search by login, in which the last match wins. If nothing matches,
					// OldUser stays null, and reading OldUser.Login inside the try below then ends
					// in the connection message.
					for(int i=0; i<=(GroupUserList.Count-1); i++)
					{
						WebweaverUser User = (WebweaverUser)GroupUserList[i];
						if(User.Login.Equals(Login))
						{
							OldUser = User;
						}
					}
					
					MemberRights UserRightsForm = new MemberRights(1);
					UserRightsForm.SetMemberRights(OldUser, SelectedGroup);
					if(UserRightsForm.ShowDialog().Equals(DialogResult.OK))
					{
						// Joins the chosen rights with commas. For example, ["a","b"] gives "a,b",
						// and an empty list gives "".
						string WebweaverMemberRights = "";
						for(int i=0; i<=(UserRightsForm.NewSetRights.Count-1); i++)
						{
							WebweaverMemberRights = WebweaverMemberRights + UserRightsForm.NewSetRights[i].ToString() + ",";
						}
						WebweaverMemberRights = WebweaverMemberRights.TrimEnd(',');
						
						//Nachricht an Webserver
						HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceresponse = null;
						try
						{
							PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
							PluginClass.AdminForm.MainStatusStrip.Refresh();
					
							Cursor.Current = Cursors.WaitCursor;
							string[][][] RequestData = null;
						RequestData = new string[][][]
							{
								new string[][]{new string[]{"method", "set_session"}, new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}},
								new string[][]{new string[]{"method", "set_options"}, new string[]{"output", "serialized"}},  
								new string[][]{new string[]{"method", "set_focus"}, new string[]{"login", SelectedGroup.Login}, new string[]{"object", "administration"}},
								new string[][]{new string[]{"method", "set_user"}, new string[]{"login", OldUser.Login}, new string[]{"member_rights", WebweaverMemberRights}},
							};
							
							WebServiceCallerClass WebserviceCaller = new WebServiceCallerClass();
							HandleWebWeaverWebServiceresponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebserviceCaller.RequestFunctionFromWebServiceResultObject(RequestData));
							
							if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals(true))
							{
								
								
								// Replaces the stored user with the same object carrying the new
								// rights. The updated entry ends up at the end of GroupUserList.
								for(int i=0; i<=(GroupUserList.Count-1); i++)
								{
									WebweaverUser OldUser2 = (WebweaverUser)GroupUserList[i];
									if(OldUser2.Login.Equals(OldUser.Login))
									{
										GroupUserList.Remove(OldUser2);
										OldUser.MemberRights = UserRightsForm.NewSetRights;
										GroupUserList.Add(OldUser);
									}
								}
								
								PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
					PluginClass.AdminForm.MainStatusStrip.Refresh();
					Cursor.Current = Cursors.Arrow;
							} else {
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
								{
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
								{
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
								{
									PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									Cursor.Current = Cursors.Arrow;
									string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
								{
									string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
									
									PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									
									Cursor.Current = Cursors.Arrow;
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
						} catch (Exception Ex) {
							PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
							
							Cursor.Current = Cursors.Arrow;
							MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				// This is a separate check, not an else. It runs only when more than one row is
				// selected, so a single selection handled above never reaches it.
				if(MemberListView.SelectedItems.Count>1)
				{
					ListView.SelectedListViewItemCollection Members = this.MemberListView.SelectedItems;
					List<WebweaverUser> UserArrayList = new List<WebweaverUser>();
					int YourRole = -1;
					//die gewählten Nutzer holen
					for(int i=0; i<=(Members.Count-1); i++)
					{
						ListViewItem Item = Members[i];
						ListViewItem.ListViewSubItemCollection Collection = Item.SubItems;
						string Login = Collection[1].Text;
						Login = Login.Substring(Login.IndexOf("{")+1);
						Login = Login.TrimEnd('}');
						
						// Every GroupUserList entry with a matching login is added, so duplicate
						// entries for one login produce duplicate set_user calls.
						for(int i2=0; i2<=(GroupUserList.Count-1); i2++)
						{
							WebweaverUser OldUser = (WebweaverUser)GroupUserList[i2];
							if(OldUser.Login.Equals(Login))
							{
								if(YourRole.Equals(-1))
								{
									YourRole = OldUser.RoleNumber;
								}
								UserArrayList.Add(OldUser);
							}
						}
					}
					
					MemberRights UserRightsForm = new MemberRights(2);
					UserRightsForm.SetMemberRights(UserArrayList, SelectedGroup);
					if(UserRightsForm.ShowDialog().Equals(DialogResult.OK))
					{
						//Userrechte holen
						ArrayList NewUserRights = new ArrayList();
						// Builds one rights string per user, in the same order as UserArrayList,
						// so that NewUserRights[i] belongs to UserArrayList[i].
						for(int i=0; i<=(UserArrayList.Count-1); i++)
						{
							WebweaverUser OldUser = (WebweaverUser)UserArrayList[i];
							
							string WebweaverMemberRights = "";
							for(int i2=0; i2<=(UserRightsForm.NewSetRights.Count-1); i2++)
							{
								string NewSetRightsString = UserRightsForm.NewSetRights[i2].ToString();
								// A right ending in "nochange" keeps the user's existing rights
								// that share its prefix. For example, "abc_nochange" has the
								// prefix "abc", so an existing "abc_1" is copied over unchanged,
								// while other new rights are taken as they are.
								if(NewSetRightsString.EndsWith("nochange"))
								{
									List<string> ExistingRights = OldUser.MemberRights;
									for(int i3=0; i3<=(ExistingRights.Count-1); i3++)
									{
										// The prefix is everything before the last underscore, so
										// "abc_def_nochange" gives "abc_def".
										string WebweaverClassChangeParameter = NewSetRightsString.Substring(0, NewSetRightsString.LastIndexOf("_"));
										if(ExistingRights[i3].ToString().StartsWith(WebweaverClassChangeParameter))
										{
											WebweaverMemberRights = WebweaverMemberRights + ExistingRights[i3].ToString() + ",";
										}
									}
								}else{
									WebweaverMemberRights = WebweaverMemberRights + UserRightsForm.NewSetRights[i2].ToString() + ",";
								}
							}
							WebweaverMemberRights = WebweaverMemberRights.TrimEnd(',');
							NewUserRights.Add(WebweaverMemberRights);
						}
						HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceresponse = null;
						try
						{
							PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
							PluginClass.AdminForm.MainStatusStrip.Refresh();
						
							Cursor.Current = Cursors.WaitCursor;
							
							//Nachricht an Webserver
							string[][][] RequestData = null;
							// The array is sized to 3 fixed calls plus one set_user per user, and
							// user i sits at index 3+i.
							RequestData = new string[3+UserArrayList.Count][][];
							RequestData[0] = new string[][]{new string[]{"method", "set_session"}, new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}};
							RequestData[1] = new string[][]{new string[]{"method", "set_options"}, new string[]{"output", "serialized"}};
							RequestData[2] = new string[][]{new string[]{"method", "set_focus"}, new string[]{"login", SelectedGroup.Login}, new string[]{"object", "administration"}};
							
							for(int i=0; i<=(UserArrayList.Count-1); i++)
							{
								WebweaverUser User = (WebweaverUser)UserArrayList[i];
								RequestData[3+i] = new string[][]{new string[]{"method","set_user"}, new string[]{"login", User.Login}, new string[]{"member_rights", NewUserRights[i].ToString()}};
							}
							
							
							WebServiceCallerClass WebserviceCaller = new WebServiceCallerClass();
							HandleWebWeaverWebServiceresponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebserviceCaller.RequestFunctionFromWebServiceResultObject(RequestData));
							
							if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals(true))
							{
								string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
								Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
								
								// Updates the local copies by splitting each rights string on
								// commas. For example, "a,b" gives ["a","b"]. An empty string
								// gives a list with one empty entry.
								for(int i=0; i<=(UserArrayList.Count-1); i++)
								{
									WebweaverUser OldUser = (WebweaverUser)UserArrayList[i];
									GroupUserList.Remove(OldUser);
									
									string[] WebweaverMemberRightsStringArray = NewUserRights[i].ToString().Split(',');
									
									List<string> WebweaverMemberRights = new List<string>();
									for(int i3=0; i3<=(WebweaverMemberRightsStringArray.Length-1); i3++)
									{
										WebweaverMemberRights.Add(WebweaverMemberRightsStringArray[i3]);
									}
									OldUser.MemberRights = WebweaverMemberRights;
									
									GroupUserList.Add(OldUser);
								}
								
								PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
								PluginClass.AdminForm.MainStatusStrip.Refresh();
								Cursor.Current = Cursors.Arrow;
							} else {
								// On every result other than true, the session id from the reply
								// is still stored before any message is shown.
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
								{
									string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
									Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
								{
									string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
									Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
								{
									string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
									Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
									
									PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									Cursor.Current = Cursors.Arrow;
									string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								
								if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
								{
									string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
									Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
									
									string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
									
									PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									Cursor.Current = Cursors.Arrow;
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
						} catch (Exception Ex) {
							PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
							Cursor.Current = Cursors.Arrow;
							MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sorts by the clicked column and records the column; a second click on the same column
		/// reverses the order (the comparer reads CurrentSortedWay).
		/// </summary>
		public void ListViewColumnClicked(object Sender, ColumnClickEventArgs EvArgs)
		{
			// LastSortedColumn still holds the previous column when this line runs. Starting at
			// column 0, a click on column 1 sets false, a second click on 1 sets true and a third
			// sets false. Changing to another column always starts at false.
			ListViewItemComparer.CurrentSortedWay = ListViewItemComparer.LastSortedColumn == EvArgs.Column && !ListViewItemComparer.CurrentSortedWay;
			ListView ListView = (ListView)Sender;
			ListView.ListViewItemSorter = new ListViewItemComparer(EvArgs.Column);
			ListView.Sort();
			
			// Recorded after sorting, so the next click compares against this column.
			// LastSortedWay flips on every click, whatever the column.
			ListViewItemComparer.LastSortedColumn = EvArgs.Column;
			if(ListViewItemComparer.LastSortedWay.Equals(true)){
				ListViewItemComparer.LastSortedWay = false;
			}else{
				ListViewItemComparer.LastSortedWay = true;
			}
		}
		
		
		/// <summary>
		/// Asks once for all selected members and sends one request with one leave_user call per
		/// login. On success it updates the view, both lists and the moderator label. The status
		/// bar shows "communicating" even while the question is open. The resource texts are read
		/// under the MainForm type.
		/// </summary>
		private void LeaveSeveralUsersFromGroup(ListView.SelectedListViewItemCollection DeleteUsersList)
		{
			Cursor.Current = Cursors.WaitCursor;
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(MainForm));
			
			PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.CommunicationWithServer.Text");
			PluginClass.AdminForm.MainStatusStrip.Refresh();
			
			string QuestionString = Resource.GetString("Admin.LeaveAllUsersFromClass.Text");
			if(MessageBox.Show(QuestionString, Resource.GetString("Admin.LeaveUser.Title"), MessageBoxButtons.YesNo ).Equals(DialogResult.Yes))
			{
				HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceresponse = null;
				
				ArrayList DeleteUsersArrayList = new ArrayList();
				
				try
				{
					string[][][] RequestData = null;
					RequestData = new string[3+DeleteUsersList.Count][][];
					RequestData[0] = new string[][]{new string[]{"method", "set_session"}, new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}};
					RequestData[1] = new string[][]{new string[]{"method", "set_options"}, new string[]{"output", "serialized"}};
					RequestData[2] = new string[][]{new string[]{"method", "set_focus"}, new string[]{"login", SelectedGroup.Login}, new string[]{"object", "administration"}};
					
					// The logins are taken from column 1 the same way as in the single case, and
					// they are kept in DeleteUsersArrayList in selection order, for use after the
					// reply.
					for(int i=0; i<=(DeleteUsersList.Count-1); i++)
					{
						ListViewItem Item = DeleteUsersList[i];
						ListViewItem.ListViewSubItemCollection Collection = Item.SubItems;
						string LoginName = Collection[1].Text;
						LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
						LoginName = LoginName.TrimEnd('}');
						
						RequestData[3+i] = new string[][]{new string[]{"method", "leave_user"}, new string[]{"login", LoginName}};
						DeleteUsersArrayList.Add(LoginName);
					}
					
					WebServiceCallerClass WebserviceCaller = new WebServiceCallerClass();
					HandleWebWeaverWebServiceresponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebserviceCaller.RequestFunctionFromWebServiceResultObject(RequestData));
					
					// On success each removed login is dropped from the view, from
					// AllItemsArrayList and from GroupUserList. The moderator entry is cleared
					// when it matches.
					if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals(true))
					{
						string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						
						for(int i=0; i<=(DeleteUsersArrayList.Count-1); i++)
						{
							for(int i2=0; i2<=(MemberListView.Items.Count-1); i2++)
							{
								ListViewItem Item2 = MemberListView.Items[i2];
								ListViewItem.ListViewSubItemCollection Collection2 = Item2.SubItems;
								string Login2 = Collection2[1].Text;
								if(Login2.Equals(DeleteUsersArrayList[i].ToString()))
								{
									MemberListView.Items.Remove(Item2);
									AllItemsArrayList.Remove(Item2);
								}
							}
							for(int i2=0; i2<=(GroupUserList.Count-1); i2++)
							{
								WebweaverUser RemoveUser = (WebweaverUser)GroupUserList[i2];
								if(RemoveUser.Login.Equals(DeleteUsersArrayList[i].ToString()))
								{
									GroupUserList.Remove(RemoveUser);
								}
							}
							//Moderator des Raumes entfernen
							if(this.SelectedGroup.Moderator.Equals(DeleteUsersArrayList[i].ToString())==true){
								LeaveAsModeratorFromGroup(this.SelectedGroup.Login);
								this.ModeratorLabel.Text = Resource.GetString("ModeratorLabel.Text") + ":";
							}
						}
						
						Cursor.Current = Cursors.Arrow;
						PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();
					} else {
						Cursor.Current = Cursors.Arrow;
						PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();
						string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				} catch (Exception) {
					Cursor.Current = Cursors.Arrow;
					PluginClass.AdminForm.MainStatusBar.Text = Resource.GetString("Admin.Ready.Text");
					PluginClass.AdminForm.MainStatusStrip.Refresh();
					WebweaverResourcesClass WebweaverResource = new WebweaverResourcesClass(typeof(MainForm));
					MessageBox.Show(WebweaverResource.GetString("Admin.ConnectionFailure.Text"), WebweaverResource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		/// <summary>
		/// Copies the selected logins, one per line, each followed by Environment.NewLine,
		/// including the last. For example, two logins give "a\r\nb\r\n" on Windows. The paste
		/// handler below reads this format back.
		/// </summary>
		void CopyLoginNamesToClipboardContextToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			ArrayList InsertLoginList = new ArrayList();
			
			ListView.SelectedListViewItemCollection MarkedLoginNames = MemberListView.SelectedItems;
			if(MarkedLoginNames.Count>0)
			{
				for(int i=0; i<=(MarkedLoginNames.Count-1); i++)
				{
					ListViewItem Item = MarkedLoginNames[i];
					ListViewItem.ListViewSubItemCollection Collection = Item.SubItems;
					string LoginName = Collection[1].Text;
					LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
					LoginName = LoginName.TrimEnd('}');
					InsertLoginList.Add(LoginName);
				}
				
				string TextString = "";
				for(int i=0; i<=(InsertLoginList.Count-1); i++)
				{
					TextString = TextString + InsertLoginList[i].ToString() + System.Environment.NewLine;
				}
				Clipboard.Clear();
				Clipboard.SetText(TextString);
			}
		}
		
		/// <summary>
		/// Adds members from clipboard text, one login per line. Lines are split on '\n' only, so a
		/// "\r" left by Windows line ends stays on the line until the word split below.
		/// </summary>
		void InsertLoginNamesFromClipboardToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(MainForm));
			String Text = "";
			
			try{
				// Clipboard.GetText can throw, for example when another process holds the
				// clipboard. The handler then shows a message and stops.
				Text = Clipboard.GetText();
			}catch(Exception RxE){
				MessageBox.Show(Resource.GetString("Admin.ClipboardIsNotAvaiable.Text"), Resource.GetString("Admin.ClipboardIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			String[] LoginStringArray = Text.Split('\n');
			// Empty clipboard text is rejected before any search. Splitting "" would still give
			// one empty line.
			if(Text.Equals(""))
			{
				MessageBox.Show(Resource.GetString("Admin.NoCorrectClipboardData.Text"), Resource.GetString("Admin.NoCorrectClipboardData.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			} else {
				//Prüfen welche vorhanden sind
				ArrayList NewMemberArrayList = new ArrayList();
				// For each pasted line, every known user from MainForm.WebweaverUserList is
				// tested, and each hit is checked against GroupUserList. Only logins known there
				// can be added.
				for(int i=0; i<=(LoginStringArray.Length-1); i++)
				{
					// Example: the line "First Last (abc)\r" splits into "First", "Last", "",
					// "abc", "" and "", so the user with login "abc" matches.
					for(int i2=0; i2<=(MainForm.WebweaverUserList.Count-1); i2++)
					{
						WebweaverUser User = (WebweaverUser)MainForm.WebweaverUserList[i2];
						// A line is taken when one of its words equals a known login, so a line
						// "Name (login)" counts as well, and skipped when that login is a current
						// member. Each login is added only once.
						if(Array.IndexOf(LoginStringArray[i].Split(new char[]{' ', '\t', '\r', '(', ')', ';', ','}), User.Login) >= 0)
						{
							//schon in der RaumUserList?
							bool LoginFoundInLocalUserList = false;
							for(int i3=0; i3<=(this.GroupUserList.Count-1); i3++)
							{
								WebweaverUser MemberUser = (WebweaverUser)this.GroupUserList[i3];
								if(MemberUser.Login.Equals(User.Login))
								{
									LoginFoundInLocalUserList = true;
								}
							}
							if(LoginFoundInLocalUserList.Equals(false) && !NewMemberArrayList.Contains(User.Login))
							{
								NewMemberArrayList.Add(User.Login);
							}
						}
					}
				}
				
				//Auswerten der neuen Nutzer
				if(NewMemberArrayList.Count.Equals(0))
				{
					// When no new login is found, an information message is shown and no request
					// is sent.
					MessageBox.Show(Resource.GetString("Admin.NoLoginsFound.Text"), Resource.GetString("Admin.NoLoginsFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				} else {
					Cursor.Current = Cursors.WaitCursor;
					
					HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceresponse = null;
					try
					{
						string[][][] RequestData = null;
						// Sends one join_user call per collected login, after the three fixed
						// calls.
						RequestData = new string[3+NewMemberArrayList.Count][][];
						RequestData[0] = new string[][]{new string[]{"method", "set_session"}, new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}};
						RequestData[1] = new string[][]{new string[]{"method", "set_options"}, new string[]{"output", "serialized"}};
						RequestData[2] = new string[][]{new string[]{"method", "set_focus"}, new string[]{"login", SelectedGroup.Login}, new string[]{"object", "administration"}};
						
						for(int i=0; i<=(NewMemberArrayList.Count-1); i++)
						{
							RequestData[3+i] = new string[][]{new string[]{"method", "join_user"}, new string[]{"login", NewMemberArrayList[i].ToString()}};
						}
						
						WebServiceCallerClass WebserviceCaller = new WebServiceCallerClass();
						HandleWebWeaverWebServiceresponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebserviceCaller.RequestFunctionFromWebServiceResultObject(RequestData));
						
						if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals(true))
						{
							string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
							Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
							
							string NewUserKey = null;
							// Probes the keys "user_0" up to "user_n-1", where n is the number of
							// returned parameters. For example, three parameters give user_0,
							// user_1 and user_2. A key whose value is not a Hashtable is skipped.
							// An exception for one key is swallowed, so the other keys are still
							// read.
							for(int i=0; i<=(HandleWebWeaverWebServiceresponse.GetNumberOfReturnedParameters()-1); i++)
							{
								try{
									if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable")==true)
									{
										NewUserKey = "user_" + i.ToString();
										
										Hashtable NewGroupMemberHashTable = (Hashtable)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable(NewUserKey);
										WebweaverUser NewUser = new WebweaverUser(NewGroupMemberHashTable);
										String[] Items = new string[3];
										Items[0] = NewUser.FullName;
										Items[1] = NewUser.Login;
										Items[2] = NewUser.Role;
										ListViewItem NewItem = new ListViewItem(Items);
										// New rows go into the list view and into
										// AllItemsArrayList, so they are kept when the view is
										// rebuilt from that list.
										MemberListView.Items.Add(NewItem);
										AllItemsArrayList.Add(NewItem);
										
										GroupUserList.Add(NewUser);
									}
								}catch(Exception Ex){}
							}
							
							Cursor.Current = Cursors.Arrow;
							string MemberInTextString = Resource.GetString("Admin.NewMembersFromClipboardInserted.Text");
							// The "%1" is replaced by the number of logins sent, not by the number
							// of users read back from the reply.
							MemberInTextString = MemberInTextString.Replace("%1",NewMemberArrayList.Count.ToString());
							MessageBox.Show(MemberInTextString, Resource.GetString("Admin.NewMembersFromClipboardInserted.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						} else {
							if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
							{
								// The whole handler runs again, which reads the clipboard and
								// builds the request anew.
								this.InsertLoginNamesFromClipboardToolStripMenuItemClick(sender, e);
							}
							
							if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
							{
							}
							
							if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
							{
								Cursor.Current = Cursors.Arrow;
								string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
								MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							
							if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
							{
								Cursor.Current = Cursors.Arrow;
								string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
								MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					} catch (Exception Ex) {
						Cursor.Current = Cursors.Arrow;
						MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}
		
		void LeaveContextMenuToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			LeaveUserFromGroupToolStripMenuItemClick(sender, e);
		}
		
		void ViewRightsContextToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			MemberRightsInGroupToolStripMenuItemClick(sender, e);
		}
		
		/// <summary>
		/// Clears the moderator entry of the group whose login is given. The request focuses on
		/// PluginClass.Institution and sends set_user with an empty moderator. On success the
		/// matching user in MainForm.WebweaverUserList gets an empty Moderator. RETRY and RESUME
		/// call the method again. Any other non-true result shows the error. The resource texts are
		/// read under the UserMembership type.
		/// </summary>
		private void LeaveAsModeratorFromGroup(string Login)
		{
			Cursor.Current = Cursors.WaitCursor;
			
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceresponse = null;
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(UserMembership));
			
			try
			{
				string[][][] RequestData = null;
			RequestData = new string[][][]
				{
					new string[][]{new string[]{"method", "set_session"}, new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}},
					new string[][]{new string[]{"method", "set_options"}, new string[]{"output", "serialized"}},  
					new string[][]{new string[]{"method", "set_focus"}, new string[]{"login", PluginClass.Institution}, new string[]{"object", "administration"}},
					new string[][]{new string[]{"method", "set_user"}, new string[]{"login", Login}, new string[]{"moderator", ""}},
				};
				
				WebServiceCallerClass WebserviceCaller = new WebServiceCallerClass();
				HandleWebWeaverWebServiceresponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebserviceCaller.RequestFunctionFromWebServiceResultObject(RequestData));
				
				if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					
					for(int i=0; i<=MainForm.WebweaverUserList.Count-1; i++)
					{
						WebweaverUser OldUser = (WebweaverUser)MainForm.WebweaverUserList[i];
						if(OldUser.Login.Equals(Login))
						{
							// The entry is removed and added back, which moves it to the end of
							// the shared list. The loop stops at the first match, so it never runs
							// on with a shifted index.
							MainForm.WebweaverUserList.Remove(OldUser);
							OldUser.Moderator = "";
							MainForm.WebweaverUserList.Add(OldUser);
							break;
						}
					}
				} else {
					if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						LeaveAsModeratorFromGroup(Login);
					}
					else if(HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						LeaveAsModeratorFromGroup(Login);
					}
					else
					{
						Cursor.Current = Cursors.Arrow;
						string ErrorMessageNumber = (string)HandleWebWeaverWebServiceresponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageNumber), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			} catch (Exception Ex) {
				Cursor.Current = Cursors.Arrow;
				MessageBox.Show(Resource.GetString("Admin.ConnectionFailure.Text"), Resource.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		void InsertLoginNamesFromClipboardContextToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			InsertLoginNamesFromClipboardToolStripMenuItemClick(sender, e);
		}
		
		void AddMemberButtonClick(object sender, System.EventArgs e)
		{
			AddMemberToGroupToolStripMenuItemClick(sender, e);
		}
		
		/// <summary>
		/// Writes GroupUserList, not the view, to a file chosen by the user. The dialog's first
		/// filter writes plain text and the second writes semicolon-separated values.
		/// </summary>
		void StoreMemberlistToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass Resource = new WebweaverResourcesClass(typeof(ShowClassesOrGroups));
			
			SaveFileDialog XmppMemberlistSaveFileDialog = new SaveFileDialog();    
			XmppMemberlistSaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// FilterIndex counts from 1, so 1 means the "Text" entry and 2 means the "CSV" entry.
			XmppMemberlistSaveFileDialog.Filter = "Text |*.txt|CSV|*.csv";
			if(XmppMemberlistSaveFileDialog.ShowDialog().Equals(DialogResult.OK)){
				
				Cursor.Current = Cursors.WaitCursor;
				
				if(XmppMemberlistSaveFileDialog.FilterIndex.Equals(1))
				{
					string Output = "";
					for(int i=0; i<=(GroupUserList.Count-1); i++)
					{
						WebweaverUser MemberUser = (WebweaverUser)GroupUserList[i];

						// Each member is written as "FullName (Login)". For example, "First Last
						// (abc)".
						Output = Output + MemberUser.FullName + " (" + MemberUser.Login + ")" + System.Environment.NewLine;
					}
					string HeaderText = "------------------------------------------------------------------------------------------" + System.Environment.NewLine +
										"" + SelectedGroup.FullName + " (" + SelectedGroup.Login + ")" + System.Environment.NewLine +
										"------------------------------------------------------------------------------------------" + System.Environment.NewLine + System.Environment.NewLine;
					// TrimEnd with an empty char array trims trailing white space, which drops the
					// final line break. Encoding.Unicode writes UTF-16 little endian with a byte
					// order mark.
					string ContentString = HeaderText + Output.TrimEnd(new char[] { });
					try
					{
						File.WriteAllText(XmppMemberlistSaveFileDialog.FileName, ContentString, System.Text.Encoding.Unicode);
					}
					catch(Exception Ex)
					{
						MessageBox.Show(Resource.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Text"), Resource.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					
				}
				
				if(XmppMemberlistSaveFileDialog.FilterIndex.Equals(2))
				{
					// Writes a header line, then one "Name;Login" row per member, for example
					// "First Last;abc". Names are trimmed first.
					string Output = "Name;Login" + System.Environment.NewLine;
					for(int i=0; i<=(GroupUserList.Count-1); i++)
					{
						WebweaverUser MemberUser = (WebweaverUser)GroupUserList[i];
						Output = Output + MemberUser.FullName.Trim() + ";" + MemberUser.Login + System.Environment.NewLine;
					}
					
					try
					{
						// Written as UTF-8 with a byte order mark. A write error shows a message.
						File.WriteAllText(XmppMemberlistSaveFileDialog.FileName, Output.TrimEnd(new char[] { }), System.Text.Encoding.UTF8);
					}
					catch(Exception Ex)
					{
						MessageBox.Show(Resource.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Text"), Resource.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				// The cursor is reset only when the dialog returned OK. On cancel it was never
				// changed.
				Cursor.Current = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Return, Delete and Ctrl+C act only on a selection, and they open rights, remove members
		/// and copy logins respectively. Ctrl+E and Ctrl+V work without one. The handlers are
		/// called directly, so the Enabled state of the menu items is not checked, although the
		/// handlers make their own rights checks.
		/// </summary>
		void MemberListViewKeyDown(object Sender, KeyEventArgs EvArgs)
		{
			if(MemberListView.SelectedItems.Count>0){
				if(EvArgs.KeyCode.Equals(Keys.Return))
				{
					this.MemberRightsInGroupToolStripMenuItemClick(Sender, new EventArgs());
				}
				if(EvArgs.KeyCode.Equals(Keys.Delete))
				{
					LeaveContextMenuToolStripMenuItemClick(Sender, new EventArgs());
				}
				if(EvArgs.KeyCode.Equals(Keys.C) && EvArgs.Control)
				{
					CopyLoginNamesToClipboardContextToolStripMenuItemClick(Sender, new EventArgs());
				}
			}
			
			// Export by key also runs when the initial load gave no rows and the menu item is
			// disabled.
			if(EvArgs.KeyCode.Equals(Keys.E) && EvArgs.Control)
			{
				StoreMemberlistToolStripMenuItemClick(Sender, new EventArgs());
			}
			
			if(EvArgs.KeyCode.Equals(Keys.V) && EvArgs.Control)
			{
				InsertLoginNamesFromClipboardContextToolStripMenuItemClick(Sender, new EventArgs());
			}
		}
		/// <summary>
		/// Disposes the components container, which owns the context menu, before the base form
		/// releases the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {	
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the controls, the layout and the handler wiring. The leave, rights, copy and
		/// export items start disabled, and the selection handler and the constructor enable them
		/// later. Texts set here are overwritten by the constructor's localized strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.MemberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AddMemberToGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LeaveUserFromGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MemberRightsInGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.InsertLoginNamesFromClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.StoreMemberlistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GroupNameLabel = new System.Windows.Forms.Label();
			this.ModeratorLabel = new System.Windows.Forms.Label();
			this.MemberListView = new System.Windows.Forms.ListView();
			this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.LoginColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.RoleColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.MainContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.LeaveContextMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ViewRightsContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyLoginNamesToClipboardContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SeparatorLabel = new System.Windows.Forms.Label();
			this.AddMemberButton = new System.Windows.Forms.Button();
			this.MainMenuStrip.SuspendLayout();
			this.MainContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainMenuStrip
			// 
			this.MainMenuStrip.BackColor = System.Drawing.SystemColors.Control;
			this.MainMenuStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.MemberToolStripMenuItem});
			this.MainMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
			this.MainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.MainMenuStrip.Name = "MainMenuStrip";
			this.MainMenuStrip.Size = new System.Drawing.Size(511, 21);
			this.MainMenuStrip.TabIndex = 0;
			this.MainMenuStrip.Text = "menuStrip1";
			// 
			// MemberToolStripMenuItem
			// 
			this.MemberToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.AddMemberToGroupToolStripMenuItem,
									this.LeaveUserFromGroupToolStripMenuItem,
									this.MemberRightsInGroupToolStripMenuItem,
									this.InsertLoginNamesFromClipboardToolStripMenuItem,
									this.StoreMemberlistToolStripMenuItem});
			this.MemberToolStripMenuItem.Name = "MemberToolStripMenuItem";
			this.MemberToolStripMenuItem.Size = new System.Drawing.Size(65, 17);
			this.MemberToolStripMenuItem.Text = "Mitglieder";
			// 
			// AddMemberToGroupToolStripMenuItem
			// 
			this.AddMemberToGroupToolStripMenuItem.Name = "AddMemberToGroupToolStripMenuItem";
			this.AddMemberToGroupToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.AddMemberToGroupToolStripMenuItem.Text = "Mitglied hinzufügen";
			this.AddMemberToGroupToolStripMenuItem.Click += new System.EventHandler(this.AddMemberToGroupToolStripMenuItemClick);
			// 
			// LeaveUserFromGroupToolStripMenuItem
			// 
			this.LeaveUserFromGroupToolStripMenuItem.Enabled = false;
			this.LeaveUserFromGroupToolStripMenuItem.Name = "LeaveUserFromGroupToolStripMenuItem";
			this.LeaveUserFromGroupToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.LeaveUserFromGroupToolStripMenuItem.Text = "Mitglieder aus Gruppe entfernen";
			this.LeaveUserFromGroupToolStripMenuItem.Click += new System.EventHandler(this.LeaveUserFromGroupToolStripMenuItemClick);
			// 
			// MemberRightsInGroupToolStripMenuItem
			// 
			this.MemberRightsInGroupToolStripMenuItem.Enabled = false;
			this.MemberRightsInGroupToolStripMenuItem.Name = "MemberRightsInGroupToolStripMenuItem";
			this.MemberRightsInGroupToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.MemberRightsInGroupToolStripMenuItem.Text = "Mitgliedsrechte in der Gruppe";
			this.MemberRightsInGroupToolStripMenuItem.Click += new System.EventHandler(this.MemberRightsInGroupToolStripMenuItemClick);
			// 
			// InsertLoginNamesFromClipboardToolStripMenuItem
			// 
			this.InsertLoginNamesFromClipboardToolStripMenuItem.Name = "InsertLoginNamesFromClipboardToolStripMenuItem";
			this.InsertLoginNamesFromClipboardToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.InsertLoginNamesFromClipboardToolStripMenuItem.Text = "Login aus der Zwischenablage der Gruppe hinzufügen";
			this.InsertLoginNamesFromClipboardToolStripMenuItem.Click += new System.EventHandler(this.InsertLoginNamesFromClipboardToolStripMenuItemClick);
			// 
			// StoreMemberlistToolStripMenuItem
			// 
			this.StoreMemberlistToolStripMenuItem.Enabled = false;
			this.StoreMemberlistToolStripMenuItem.Name = "StoreMemberlistToolStripMenuItem";
			this.StoreMemberlistToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.StoreMemberlistToolStripMenuItem.Text = "Mitgliederliste speichern";
			this.StoreMemberlistToolStripMenuItem.Click += new System.EventHandler(this.StoreMemberlistToolStripMenuItemClick);
			// 
			// GroupNameLabel
			// 
			this.GroupNameLabel.Location = new System.Drawing.Point(24, 24);
			this.GroupNameLabel.Name = "GroupNameLabel";
			this.GroupNameLabel.Size = new System.Drawing.Size(475, 23);
			this.GroupNameLabel.TabIndex = 2;
			this.GroupNameLabel.Text = "Gruppe:";
			this.GroupNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ModeratorLabel
			// 
			this.ModeratorLabel.Location = new System.Drawing.Point(24, 47);
			this.ModeratorLabel.Name = "ModeratorLabel";
			this.ModeratorLabel.Size = new System.Drawing.Size(475, 23);
			this.ModeratorLabel.TabIndex = 3;
			this.ModeratorLabel.Text = "Login des Moderators:";
			this.ModeratorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MemberListView
			// 
			this.MemberListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.NameColumnHeader,
									this.LoginColumnHeader,
									this.RoleColumnHeader});
			this.MemberListView.ContextMenuStrip = this.MainContextMenuStrip;
			this.MemberListView.GridLines = true;
			this.MemberListView.Location = new System.Drawing.Point(12, 73);
			this.MemberListView.Name = "MemberListView";
			this.MemberListView.Size = new System.Drawing.Size(487, 154);
			this.MemberListView.TabIndex = 4;
			this.MemberListView.UseCompatibleStateImageBehavior = false;
			this.MemberListView.View = System.Windows.Forms.View.Details;
			this.MemberListView.SelectedIndexChanged += new System.EventHandler(this.MemberListViewSelectedIndexChanged);
			// 
			// NameColumnHeader
			// 
			this.NameColumnHeader.Text = "Name";
			this.NameColumnHeader.Width = 161;
			// 
			// LoginColumnHeader
			// 
			this.LoginColumnHeader.Text = "Login";
			this.LoginColumnHeader.Width = 214;
			// 
			// RoleColumnHeader
			// 
			this.RoleColumnHeader.Text = "Rolle";
			this.RoleColumnHeader.Width = 85;
			// 
			// MainContextMenuStrip
			// 
			this.MainContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.LeaveContextMenuToolStripMenuItem,
									this.ViewRightsContextToolStripMenuItem,
									this.CopyLoginNamesToClipboardContextToolStripMenuItem});
			this.MainContextMenuStrip.Name = "MainContextMenuStrip";
			this.MainContextMenuStrip.Size = new System.Drawing.Size(328, 70);
			// 
			// LeaveContextMenuToolStripMenuItem
			// 
			this.LeaveContextMenuToolStripMenuItem.Enabled = false;
			this.LeaveContextMenuToolStripMenuItem.Name = "LeaveContextMenuToolStripMenuItem";
			this.LeaveContextMenuToolStripMenuItem.Size = new System.Drawing.Size(327, 22);
			this.LeaveContextMenuToolStripMenuItem.Text = "Mitglied aus der Gruppe entfernen";
			this.LeaveContextMenuToolStripMenuItem.Click += new System.EventHandler(this.LeaveContextMenuToolStripMenuItemClick);
			// 
			// ViewRightsContextToolStripMenuItem
			// 
			this.ViewRightsContextToolStripMenuItem.Enabled = false;
			this.ViewRightsContextToolStripMenuItem.Name = "ViewRightsContextToolStripMenuItem";
			this.ViewRightsContextToolStripMenuItem.Size = new System.Drawing.Size(327, 22);
			this.ViewRightsContextToolStripMenuItem.Text = "Mitgliedsrechte in der Gruppe";
			this.ViewRightsContextToolStripMenuItem.Click += new System.EventHandler(this.ViewRightsContextToolStripMenuItemClick);
			// 
			// CopyLoginNamesToClipboardContextToolStripMenuItem
			// 
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Enabled = false;
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Name = "CopyLoginNamesToClipboardContextToolStripMenuItem";
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Size = new System.Drawing.Size(327, 22);
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Text = "Markierte Logins in die Zwischenablage übertragen";
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Click += new System.EventHandler(this.CopyLoginNamesToClipboardContextToolStripMenuItemClick);
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(204, 264);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(100, 23);
			this.CloseButton.TabIndex = 6;
			this.CloseButton.Text = "Schließen";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
			// 
			// SeparatorLabel
			// 
			this.SeparatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SeparatorLabel.Location = new System.Drawing.Point(0, 22);
			this.SeparatorLabel.Name = "SeparatorLabel";
			this.SeparatorLabel.Size = new System.Drawing.Size(516, 2);
			this.SeparatorLabel.TabIndex = 1;
			// 
			// AddMemberButton
			// 
			this.AddMemberButton.Location = new System.Drawing.Point(368, 233);
			this.AddMemberButton.Name = "AddMemberButton";
			this.AddMemberButton.Size = new System.Drawing.Size(131, 23);
			this.AddMemberButton.TabIndex = 5;
			this.AddMemberButton.Text = "Mitglieder hinzufügen";
			this.AddMemberButton.UseVisualStyleBackColor = true;
			this.AddMemberButton.Click += new System.EventHandler(this.AddMemberButtonClick);
			// 
			// ShowGroupsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(511, 299);
			this.Controls.Add(this.AddMemberButton);
			this.Controls.Add(this.SeparatorLabel);
			this.Controls.Add(this.MemberListView);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.MainMenuStrip);
			this.Controls.Add(this.GroupNameLabel);
			this.Controls.Add(this.ModeratorLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowGroupsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ShowGroupsForm";
			this.MainMenuStrip.ResumeLayout(false);
			this.MainMenuStrip.PerformLayout();
			this.MainContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
