/*
 * Shows the members of one class in a list view and lets an administrator change that membership
 * on the server. It loads the members when the form is built, adds members through a dialog or
 * from clipboard text, removes one or several members, edits member rights, copies logins and
 * saves the list as text or CSV. Every server action builds a jagged string array of method
 * blocks: set_session, set_options, set_focus and then the action itself. It sends that array
 * through WebServiceCallerClass and branches on the "result" value of the response.
 * AllItemsArrayList holds the ListViewItems and ClassUserList holds the matching user objects. The
 * remove, rights and clipboard handlers change the view and these lists only after the server
 * answers true. Rights checks read MainForm.AdminRightInActualInstitution, and progress text goes
 * to the main admin form's status bar.
 */
namespace AdminClient
{
	#region import
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.IO;

	using Webweaver;

	using Plugin;
	#endregion import

	/// <summary>
	/// Zusammenfassung für ShowClassesForm.
	/// </summary>
	public class ShowClassesForm : System.Windows.Forms.Form
	{
		#region fields

		private System.Windows.Forms.ToolStripMenuItem StoreMemberlistToolStripMenuItem;
		private System.Windows.Forms.Button AddMemberButton;
		private System.Windows.Forms.Label SeparatorLabel;
		private System.Windows.Forms.ToolStripMenuItem CopyLoginNamesToClipboardContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ViewRightsContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LeaveContextMenuToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip MainContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem InsertLoginNamesFromClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem MemberRightsInGroupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LeaveUserFromGroupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AddMemberToGroupToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader RoleColumnHeader;
		private System.Windows.Forms.ColumnHeader LoginColumnHeader;
		private System.Windows.Forms.ColumnHeader NameColumnHeader;
		private System.Windows.Forms.ToolStripMenuItem MemberToolStripMenuItem;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.ListView MemberListView;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label ModeratorLabel;
		private System.Windows.Forms.Label GroupNameLabel;
		private System.Windows.Forms.MenuStrip MainMenuStrip;

		/// <summary>
		/// ListViewItems for the class members, one per member. The constructor and the add-member
		/// handler fill the list view from this list with AddRange, so an item that is missing here
		/// is missing from the view after the next rebuild.
		/// </summary>
		public ArrayList AllItemsArrayList = new ArrayList();
		/// <summary>
		/// WebweaverUserClass objects for the members, including their member_rights lists.
		/// Handlers find a member here by comparing Login, not by position, because entries are
		/// moved to the end when rights change. The saved member list is written from this list, in
		/// its order, not in the view's order.
		/// </summary>
		public ArrayList ClassUserList = new ArrayList();

		/// <summary>
		/// The class whose members are shown. Its Login is the set_focus target of every request
		/// here except moderator removal, and its Moderator is compared with each removed login.
		/// </summary>
		public WebweaverUserClass SelectedClass;

		#endregion fields

		#region constructor

		/// <summary>
		/// Builds the form for the given class: it localizes all texts, stores Group as
		/// SelectedClass, wires the list view events, loads the members from the server and puts
		/// them into the view.
		/// </summary>
		public ShowClassesForm( WebweaverUserClass Group )
		{
			// Must run before the lines below, because they set texts on controls that
			// InitializeComponent creates.
			InitializeComponent();

			// The resources are looked up through the ShowGroupsForm type, so this form's texts
			// come from that form's resource set.
			WebweaverResourcesClass Resources = new WebweaverResourcesClass(typeof(ShowGroupsForm) );
			ModeratorLabel.Text = Resources.GetString("ModeratorLabel.Text");
			// Set here and extended below with ": " and the class name. For example, a label text
			// "Class" and a FullName "7a" give "Class: 7a".
			GroupNameLabel.Text = Resources.GetString("Admin.ShowClassesForm.GroupNameLabel.Text");
			MemberToolStripMenuItem.Text = Resources.GetString("menuItem1.Text");
			AddMemberToGroupToolStripMenuItem.Text = Resources.GetString("AddMemberToClassMenuItem.Text");
			LeaveUserFromGroupToolStripMenuItem.Text = Resources.GetString("LeaveUserFromClassMenuItem.Text");
			MemberRightsInGroupToolStripMenuItem.Text = Resources.GetString("MemberRightsinClassMenuItem.Text");
			InsertLoginNamesFromClipboardToolStripMenuItem.Text = Resources.GetString("Admin.ShowClassesForm.InsertLoginNamesFromClipboardContextMenuItem.Text");
			StoreMemberlistToolStripMenuItem.Text = Resources.GetString("Admin.ShowClasesForm.StoreMemberlistToolStripMenuItem.Text");
			// The context menu reuses the keys of the main menu items, so the leave and rights
			// entries read the same in both menus.
			LeaveContextMenuToolStripMenuItem.Text = Resources.GetString("LeaveUserFromClassMenuItem.Text");
			ViewRightsContextToolStripMenuItem.Text = Resources.GetString("MemberRightsinClassMenuItem.Text");
			CopyLoginNamesToClipboardContextToolStripMenuItem.Text = Resources.GetString("Admin.ShowClassesForm.CopyLoginNamesToClipboardContextMenuItem.Text");
			NameColumnHeader.Text = Resources.GetString("NameColumn.Text");
			LoginColumnHeader.Text = Resources.GetString("LoginColumnHeader.Text");
			RoleColumnHeader.Text = Resources.GetString("RoleColumnHeader.Text");
			AddMemberButton.Text = Resources.GetString("Admin.ShowGroupsForm.AddMemberButton.Text");
			CloseButton.Text = Resources.GetString("CloseButton.Text");
			
			this.Text = Resources.GetString("Admin.ShowClassesTitle.Text");
			// SelectedClass must be set before GetMemberList runs, because that method puts
			// SelectedClass.Login into its set_focus block.
			this.SelectedClass = Group;			
			GroupNameLabel.Text = GroupNameLabel.Text + ": " + SelectedClass.FullName;
			ModeratorLabel.Text = ModeratorLabel.Text + ": " + SelectedClass.Moderator;

			MemberListView.FullRowSelect = true;
			// A column click installs a new comparer for that column. A double click opens the
			// rights editor through the same handler as the menu item.
			MemberListView.ColumnClick +=new ColumnClickEventHandler(this.ListViewColumnClicked);
			MemberListView.DoubleClick +=new EventHandler(this.MemberRightsInGroupToolStripMenuItemClick);
			// KeyDown maps Enter, Delete and the Ctrl shortcuts to the menu handlers.
			MemberListView.KeyDown +=new KeyEventHandler(this.MemberListViewKeyDown);

			// GetMemberList fills AllItemsArrayList and ClassUserList but does not put items into
			// the view. That is done on the next lines from the array.
			GetMemberList(0);
			

			// ToArray with typeof(ListViewItem) returns a typed array for AddRange. It would throw
			// InvalidCastException if the list held any other type.
			ListViewItem[] MyItems = (ListViewItem[])AllItemsArrayList.ToArray(typeof(ListViewItem));
			MemberListView.Items.AddRange(MyItems);

			// Sort applies the list view's current sorter or its Sorting setting.
			MemberListView.Sort();

			// Saving is offered only when at least one member was loaded. This is the only place
			// in this code that sets the item's Enabled state, so later adds or removals do not
			// change it.
			if (MemberListView.Items.Count > 0)
				StoreMemberlistToolStripMenuItem.Enabled = true;
			else
				StoreMemberlistToolStripMenuItem.Enabled = false;
		}
		#endregion constructor

		#region method GetMemberList
		/// <summary>
		/// Requests the users of the class starting at Offset. For each user it builds a
		/// WebweaverUserClass and a three-column ListViewItem (full name, login, role) and appends
		/// them to ClassUserList and AllItemsArrayList. A "RESUME" result carries one batch plus
		/// the next offset, and the method calls itself to fetch the rest. "RETRY" repeats the same
		/// offset. It returns false only when an exception is caught; ERROR and FATAL show a
		/// message and still return true.
		/// </summary>
		public bool GetMemberList(int Offset)
		{
			// Cursor.Current shows the wait cursor during the blocking web call. Later lines set
			// it back before messages are shown.
			Cursor.Current = Cursors.WaitCursor;

			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(ShowGroupsForm) );
			PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.CommunicationWithServer.Text");
			// Refresh paints the status text at once. The request below blocks the UI thread, so
			// the normal paint would not appear until it finishes.
			PluginClass.AdminForm.MainStatusStrip.Refresh();

			ArrayList GroupArrayList = new ArrayList();
			// Only the view is cleared here. AllItemsArrayList and ClassUserList are appended to
			// and not cleared by this method.
			MemberListView.Items.Clear();

			HandleWebWeaverWebServiceResponseClass WebWeaverResponse = null;


			#region ########   get_groups  ########
			try
			{
				string[][][] WebWeaverCommand = null;

				// Each block is an array of [key, value] pairs whose first pair names the method.
				// Block 2 has three pairs because set_focus takes both a login and an object.
				WebWeaverCommand = new String[4][][];
				WebWeaverCommand[0] = new String[2][];
				WebWeaverCommand[1] = new String[2][];
				WebWeaverCommand[2] = new String[3][];
				WebWeaverCommand[3] = new String[2][];
				WebWeaverCommand[0][0] = new String[2];
				WebWeaverCommand[0][0][0] = "method";
				WebWeaverCommand[0][0][1] = "set_session";
				WebWeaverCommand[0][1] = new String[2];
				WebWeaverCommand[0][1][0] = "session_id";
				// Sends the session id stored in the shared configuration. A successful response
				// replaces it with the id the server returns.
				WebWeaverCommand[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				WebWeaverCommand[1][0] = new String[2];
				WebWeaverCommand[1][0][0] = "method";
				WebWeaverCommand[1][0][1] = "set_options";
				WebWeaverCommand[1][1] = new String[2];
				WebWeaverCommand[1][1][0] = "output";
				// Asks for serialized output. The caller turns this into the Hashtable that is
				// cast on the response line.
				WebWeaverCommand[1][1][1] = "serialized";

				WebWeaverCommand[2][0] = new String[2];
				WebWeaverCommand[2][0][0] = "method";
				WebWeaverCommand[2][0][1] = "set_focus";
				WebWeaverCommand[2][1] = new String[2];
				WebWeaverCommand[2][1][0] = "login";
				// Setting the focus to the class login with object "administration" makes
				// get_users list the users of this class.
				WebWeaverCommand[2][1][1] = SelectedClass.Login;
				WebWeaverCommand[2][2] = new String[2];
				WebWeaverCommand[2][2][0] = "object";
				WebWeaverCommand[2][2][1] = "administration";

				WebWeaverCommand[3][0] = new String[2];
				WebWeaverCommand[3][0][0] = "method";
				WebWeaverCommand[3][0][1] = "get_users";
				WebWeaverCommand[3][1] = new String[2];
				WebWeaverCommand[3][1][0] = "offset";
				// The offset is sent as a decimal string: "0" on the first call, and the server's
				// own value on each RESUME call.
				WebWeaverCommand[3][1][1] = Offset.ToString();

				WebServiceCallerClass WebService = new WebServiceCallerClass();
				// The cast to Hashtable throws InvalidCastException if the caller returns anything
				// else. The catch below then handles it as a connection failure.
				WebWeaverResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(WebWeaverCommand));

				

				// "result" is the boolean true on success and a status string otherwise.
				// Equals(true) on a string is false, so every string status goes to the else
				// branch.
				if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)WebWeaverResponse.GetParameterValueFromHashTable("session_id");
					// Later requests must use the session id the server just returned.
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					// "users" is expected as an ArrayList of Hashtables, one per user. Each one is
					// passed to the WebweaverUserClass constructor.
					ArrayList OutputArray = (ArrayList)WebWeaverResponse.GetParameterValueFromHashTable("users");

					for(int Counter = 0; Counter <= OutputArray.Count -1; Counter++)
					{
						Hashtable SingleParameter = (Hashtable)OutputArray[Counter];
						WebweaverUserClass MyClass = new WebweaverUserClass(SingleParameter);
						
						// Keeps the rights from the response on the user object. The single and
						// multi rights editors read them from ClassUserList.
						MyClass.MemberRights = (ArrayList)SingleParameter["member_rights"];
						
						// The subitem order matches the columns Name, Login, Role. Every handler
						// reads the login from SubItems[1], so this order must not change.
						string[] SubItemsArray = new string[3];
						SubItemsArray[0] = MyClass.FullName;
						SubItemsArray[1] = MyClass.Login;
						SubItemsArray[2] = MyClass.Role;

						ListViewItem MyItem = new ListViewItem(SubItemsArray);

						AllItemsArrayList.Add(MyItem);
						ClassUserList.Add(MyClass);
						Cursor.Current = Cursors.Arrow;
					
					}

					// Reached after every user has been added, so the ready text replaces the
					// communication text.
					PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
					PluginClass.AdminForm.MainStatusStrip.Refresh();


				}
				else
				{
					// Calls itself with the same Offset. The nested call adds its users to the
					// same two lists.
					if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						GetMemberList(Offset);

					}
					

					// A partial batch: its users are added first, then the next page is requested.
					// For example, a response with offset 50 leads to GetMemberList(50), whose
					// block 3 then sends "50".
					if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						int Counter;
						ArrayList OutputArray = (ArrayList)WebWeaverResponse.GetParameterValueFromHashTable("users");
						for(Counter = 0; Counter <= OutputArray.Count -1; Counter++)
						{
							Hashtable SingleParameter = (Hashtable)OutputArray[Counter];
							WebweaverUserClass MyClass = new WebweaverUserClass(SingleParameter);
				
							string[] SubItemsArray = new string[3];
							SubItemsArray[0] = MyClass.FullName;
							SubItemsArray[1] = MyClass.Login;
							SubItemsArray[2] = MyClass.Role;

							ListViewItem MyItem = new ListViewItem(SubItemsArray);

							AllItemsArrayList.Add(MyItem);
							ClassUserList.Add(MyClass);
						}

						// Convert.ToInt32 accepts a boxed number or a numeric string. Anything
						// else throws FormatException, which the catch below handles.
						int MyOffset = Convert.ToInt32(WebWeaverResponse.GetParameterValueFromHashTable("offset"));
						GetMemberList(MyOffset);
					
					}
					// ERROR and FATAL are handled the same way: the cursor and status are
					// restored, and the "error" code is turned into text by
					// WebweaverErrorMessagesClass.
					if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						Cursor.Current = Cursors.Arrow;

						PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();

						string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	


					}

					if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
					
						Cursor.Current = Cursors.Arrow;

						PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();

						string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	

					}
					

				}

				// Every path without an exception ends here, so the status bar always finishes on
				// the ready text before true is returned.
				PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				PluginClass.AdminForm.MainStatusStrip.Refresh();
				return true;
			}
			catch(Exception)
			{
				// Any exception from building the command, calling the service or casting the
				// response ends here. It shows a generic connection message and returns false.
				Cursor.Current = Cursors.Arrow;

				PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
				PluginClass.AdminForm.MainStatusStrip.Refresh();

				MessageBox.Show( WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}			
			#endregion ####### get_groups  ########


		}
		#endregion method GetMemberList

		/// <summary>
		/// CloseButton is also the form's CancelButton and has DialogResult.Cancel, so Esc closes
		/// the form the same way.
		/// </summary>
		private void CloseButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Users whose institution right is exactly "admin" get a warning instead of the dialog.
		/// Otherwise AddMembersToGroupOrClassForm opens for this class. On OK its two result lists
		/// are read in pairs by index, so NewMemberListViewItemsList must hold at least as many
		/// entries as NewMembersList, in the same order.
		/// </summary>
		private void AddMemberToGroupToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			// This handler looks up its resources through the MainForm type, not ShowGroupsForm.
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(MainForm));

			if(MainForm.AdminRightInActualInstitution.Equals("admin"))
			{
				MessageBox.Show( WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Text"), WebweaverResources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);	
			}
			else
			{
				// The dialog gets only the class login. What it sends to the server happens inside
				// that form.
				AddMembersToGroupOrClassForm NewForm = new AddMembersToGroupOrClassForm(SelectedClass.Login);

				if(NewForm.ShowDialog().Equals(DialogResult.OK))
				{

					for(int Counter = 0; Counter <= NewForm.NewMembersList.Count -1; Counter++)
					{
						ListViewItem NewMemberListViewItem = (ListViewItem)NewForm.NewMemberListViewItemsList[Counter];
						WebweaverUserClass NewMember = (WebweaverUserClass)NewForm.NewMembersList[Counter];

						// The new member goes into both lists, so later lookups by login and the
						// saved member list include it.
						ClassUserList.Add(NewMember);
						AllItemsArrayList.Add(NewMemberListViewItem);

						// The view is cleared and refilled from AllItemsArrayList for each new
						// member. After the loop it shows exactly the items in that list, sorted.
						ListViewItem[] MyItems = (ListViewItem[])AllItemsArrayList.ToArray(typeof(ListViewItem));
						MemberListView.Items.Clear();
						MemberListView.Items.AddRange(MyItems);
						MemberListView.Sort();
					}

				}
			}
		}

		/// <summary>
		/// Removes the selected members from the class, but only for users whose institution right
		/// is exactly "admin_admin". With no selection it returns, and with several selected it
		/// passes the collection to LeaveSeveralUsersFromGroup. A single member is confirmed, sent
		/// as one leave_user call, and removed locally only after the server answers true.
		/// </summary>
		private void LeaveUserFromGroupToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			// The selection is read once here and used after the confirmation dialog.
			ListView.SelectedListViewItemCollection MyCollection = MemberListView.SelectedItems;
			
			WebweaverResourcesClass Resources = new WebweaverResourcesClass(typeof(ShowGroupsForm) );

			if(!MainForm.AdminRightInActualInstitution.Equals("admin_admin"))
			{
				MessageBox.Show( Resources.GetString("Admin.NotCorrectRightForFunction.Text"), Resources.GetString("Admin.NotCorrectRightForFunction.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);	

			}
			else
			{

				// Returns silently when nothing is selected. The Delete key reaches this handler
				// only when something is selected, because MemberListViewKeyDown checks first.
				if(MyCollection.Count.Equals(0))
				{

					return;
				}

				// Several selected members are sent in one request with one confirmation. A single
				// member goes through the path below.
				if(MyCollection.Count > 1)
				{

					LeaveSeveralUsersFromGroup(MyCollection);
				}
				else
				{
				
				
					ListViewItem MyItem = MyCollection[0];
					ListViewItem.ListViewSubItemCollection MySubItems = MyItem.SubItems;
					// The login is taken from the second column, the Login column.
					string LoginName = MySubItems[1].Text;
					// Keeps the text after the first '{'. For example, "Full Name {abc}" becomes
					// "abc}". Without a brace, IndexOf gives -1, so Substring(0) keeps the whole
					// text.
					LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
					// Removes the trailing braces, so "abc}" becomes "abc". A bare login such as
					// "abc" is unchanged.
					LoginName = LoginName.TrimEnd(new char[]{'}'});

					string Question = Resources.GetString("Admin.LeaveUser.Text1");
					// The "%1" placeholder in the resource text is replaced by the login shown in
					// the question.
					Question = Question.Replace("%1",LoginName);

					// Only Yes continues. No or closing the box leaves the member and the lists
					// unchanged.
					if(MessageBox.Show(Question, Resources.GetString("Admin.LeaveUser.Title"), MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
					{
						Cursor.Current = Cursors.WaitCursor;

						PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.CommunicationWithServer.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();

						HandleWebWeaverWebServiceResponseClass WebWeaverResponse = null;

						#region ####### leave_group  ########

						try
						{
							string[][][] WebWeaverCommand = null;

							WebWeaverCommand = new String[4][][];
							WebWeaverCommand[0] = new String[2][];
							WebWeaverCommand[1] = new String[2][];
							WebWeaverCommand[2] = new String[3][];
							WebWeaverCommand[3] = new String[2][];
							WebWeaverCommand[0][0] = new String[2];
							WebWeaverCommand[0][0][0] = "method";
							WebWeaverCommand[0][0][1] = "set_session";
							WebWeaverCommand[0][1] = new String[2];
							WebWeaverCommand[0][1][0] = "session_id";
							WebWeaverCommand[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

							WebWeaverCommand[1][0] = new String[2];
							WebWeaverCommand[1][0][0] = "method";
							WebWeaverCommand[1][0][1] = "set_options";
							WebWeaverCommand[1][1] = new String[2];
							WebWeaverCommand[1][1][0] = "output";
							WebWeaverCommand[1][1][1] = "serialized";

							WebWeaverCommand[2][0] = new String[2];
							WebWeaverCommand[2][0][0] = "method";
							WebWeaverCommand[2][0][1] = "set_focus";
							WebWeaverCommand[2][1] = new String[2];
							WebWeaverCommand[2][1][0] = "login";
							WebWeaverCommand[2][1][1] = this.SelectedClass.Login;
							WebWeaverCommand[2][2] = new String[2];
							WebWeaverCommand[2][2][0] = "object";
							WebWeaverCommand[2][2][1] = "administration";

							WebWeaverCommand[3][0] = new String[2];
							WebWeaverCommand[3][0][0] = "method";
							// The action block has two pairs: the method and the login to remove
							// from the focused class.
							WebWeaverCommand[3][0][1] = "leave_user";
							WebWeaverCommand[3][1] = new String[2];
							WebWeaverCommand[3][1][0] = "login";
							WebWeaverCommand[3][1][1] = LoginName;
						

							WebServiceCallerClass WebService = new WebServiceCallerClass();
							WebWeaverResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(WebWeaverCommand));

							if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals(true))
							{
								
								// Removal is by object reference, so the same ListViewItem that is
								// in the view is taken out of AllItemsArrayList.
								AllItemsArrayList.Remove(MyItem);
								ListViewItem[] MyItems = (ListViewItem[])AllItemsArrayList.ToArray(typeof(ListViewItem));
								// The item is removed from the view directly instead of rebuilding
								// the view from AllItemsArrayList.
								MemberListView.Items.Remove(MyItem);
								MemberListView.Refresh();
							
								for(int Counter = 0; Counter <= ClassUserList.Count-1; Counter++)
								{
									WebweaverUserClass MyUser =(WebweaverUserClass)ClassUserList[Counter];
									// Only an exact login match is removed.
									if(MyUser.Login.Equals(LoginName))
									{
										// After RemoveAt the next entry moves to this index.
										// Decrementing Counter makes the loop test that entry too,
										// so every entry with this login is removed.
										ClassUserList.RemoveAt(Counter);
										Counter--;
									}
									
								}

								// If the removed login was the class moderator, a second request
								// clears the moderator. The label then shows only its prefix
								// followed by ":".
								if(SelectedClass.Moderator.Equals(LoginName))
								{
									LeaveAsModeratorFromClass(SelectedClass.Login);
									ModeratorLabel.Text = Resources.GetString("ModeratorLabel.Text") + ":";
								}
								
							
								// The cursor and status are reset only on the true path. The error
								// paths below set their own values.
								Cursor.Current = Cursors.Arrow;
								PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
								PluginClass.AdminForm.MainStatusStrip.Refresh();

							}
							else
							{
								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
								{
								
								}
						

								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
								{

								}

								// The server's error code is shown as text through
								// WebweaverErrorMessagesClass. The member stays in the view and in
								// both lists.
								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
								{
									Cursor.Current = Cursors.Arrow;

									PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.CommunicationWithServer.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();

									string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	


								}

								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
								{
									Cursor.Current = Cursors.Arrow;

									string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
									
									PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.CommunicationWithServer.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();

									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	

								}

							}

						}
						catch(Exception)
						{
							// An exception from the request or the response handling shows the
							// generic connection message.
							Cursor.Current = Cursors.Arrow;

							PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.CommunicationWithServer.Text");
							PluginClass.AdminForm.MainStatusStrip.Refresh();

							MessageBox.Show( Resources.GetString("Admin.ConnectionFailure.Text"), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}


						#endregion ####### leave _group  ########

					
					}
				}

			}
		}

		/// <summary>
		/// The copy entry follows the selection alone. The leave and rights entries in both menus
		/// are enabled only when something is selected and the institution right is exactly
		/// "admin_admin". The designer starts all of them disabled.
		/// </summary>
		private void MemberListViewSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(MemberListView.SelectedItems.Count != 0)
			{
				CopyLoginNamesToClipboardContextToolStripMenuItem.Enabled = true;
				
				if(MainForm.AdminRightInActualInstitution.Equals("admin_admin"))
				{
					MemberRightsInGroupToolStripMenuItem.Enabled = true;
					ViewRightsContextToolStripMenuItem.Enabled = true;
					LeaveContextMenuToolStripMenuItem.Enabled = true;
					LeaveUserFromGroupToolStripMenuItem.Enabled = true;
				}
				else
				{
					MemberRightsInGroupToolStripMenuItem.Enabled = false;
					ViewRightsContextToolStripMenuItem.Enabled = false;
					LeaveContextMenuToolStripMenuItem.Enabled = false;
					LeaveUserFromGroupToolStripMenuItem.Enabled = false;
				}
			}
			else
			{
				LeaveUserFromGroupToolStripMenuItem.Enabled = false;
				MemberRightsInGroupToolStripMenuItem.Enabled = false;
				ViewRightsContextToolStripMenuItem.Enabled = false;
				LeaveContextMenuToolStripMenuItem.Enabled = false;
				CopyLoginNamesToClipboardContextToolStripMenuItem.Enabled = false;

			}
		}

		/// <summary>
		/// Edits member rights. Users whose institution right is exactly "admin" get no action.
		/// With one member selected, MemberRightsForm(1) edits that user and one set_user call
		/// sends the comma-joined rights. With several selected, MemberRightsForm(2) edits them
		/// all, and "nochange" entries are resolved per user. One request then carries a set_user
		/// block for each user.
		/// </summary>
		private void MemberRightsInGroupToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass Resources = new WebweaverResourcesClass(typeof(ShowGroupsForm) );
			if(MainForm.AdminRightInActualInstitution.Equals("admin"))
			{
			}
			else
			{

				// Returns when nothing is selected, for example after an Enter press or double
				// click that left no selection.
				if(MemberListView.SelectedItems.Count.Equals(0))
				{
					return;
				}
				// Single selection.
				if(MemberListView.SelectedItems.Count.Equals(1))
				{
					WebweaverUserClass SelectedUserMemberInformations = null;
					
					ListView.SelectedListViewItemCollection MyCollection = MemberListView.SelectedItems;
					
					ListViewItem MyItem = MyCollection[0];
					ListViewItem.ListViewSubItemCollection MySubItems = MyItem.SubItems;
					// Same login extraction as in the leave handler: text after '{' with trailing
					// '}' removed, or the whole text if there is no brace.
					string LoginName = MySubItems[1].Text;
					LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
					LoginName = LoginName.TrimEnd(new char[]{'}'});

					// The loop does not break, so if ClassUserList held the login twice, the last
					// match would be used.
					for(int Counter = 0; Counter <= ClassUserList.Count-1; Counter++)
					{
						WebweaverUserClass MyUser =(WebweaverUserClass)ClassUserList[Counter];
						if(MyUser.Login.Equals(LoginName))
						{
							SelectedUserMemberInformations = MyUser;
						}
					}

					// Mode 1 shows the editor for a single user. SetMemberRights gets that user's
					// object and the class.
					MemberRightsForm Mrf = new MemberRightsForm(1);
					Mrf.SetMemberRights(SelectedUserMemberInformations, SelectedClass);
					if(Mrf.ShowDialog().Equals(DialogResult.OK))
					{
						string SelectedRights = "";
						// Joins the chosen rights with commas. For example, "a" and "b" become
						// "a,b," and then "a,b" after TrimEnd. An empty selection gives "".
						for(int Counter = 0; Counter <= Mrf.NewSetRights.Count-1; Counter++)
						{
							SelectedRights = SelectedRights + Mrf.NewSetRights[Counter].ToString() + ",";
						}
						SelectedRights = SelectedRights.TrimEnd(new char[]{','});

						
						HandleWebWeaverWebServiceResponseClass WebWeaverResponse = null;

						#region ####### set_users  ########

						try
						{
							PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.CommunicationWithServer.Text");
							PluginClass.AdminForm.MainStatusStrip.Refresh();
							Cursor.Current = Cursors.WaitCursor;

							string[][][] WebWeaverCommand = null;

							WebWeaverCommand = new String[4][][];
							WebWeaverCommand[0] = new String[2][];
							WebWeaverCommand[1] = new String[2][];
							WebWeaverCommand[2] = new String[3][];
							// The action block has three pairs here: method, login and
							// member_rights.
							WebWeaverCommand[3] = new String[3][];
							WebWeaverCommand[0][0] = new String[2];
							WebWeaverCommand[0][0][0] = "method";
							WebWeaverCommand[0][0][1] = "set_session";
							WebWeaverCommand[0][1] = new String[2];
							WebWeaverCommand[0][1][0] = "session_id";
							WebWeaverCommand[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

							WebWeaverCommand[1][0] = new String[2];
							WebWeaverCommand[1][0][0] = "method";
							WebWeaverCommand[1][0][1] = "set_options";
							WebWeaverCommand[1][1] = new String[2];
							WebWeaverCommand[1][1][0] = "output";
							WebWeaverCommand[1][1][1] = "serialized";

							WebWeaverCommand[2][0] = new String[2];
							WebWeaverCommand[2][0][0] = "method";
							WebWeaverCommand[2][0][1] = "set_focus";
							WebWeaverCommand[2][1] = new String[2];
							WebWeaverCommand[2][1][0] = "login";
							WebWeaverCommand[2][1][1] = SelectedClass.Login;
							WebWeaverCommand[2][2] = new String[2];
							WebWeaverCommand[2][2][0] = "object";
							WebWeaverCommand[2][2][1] = "administration";

							WebWeaverCommand[3][0] = new String[2];
							WebWeaverCommand[3][0][0] = "method";
							WebWeaverCommand[3][0][1] = "set_user";
							WebWeaverCommand[3][1] = new String[2];
							WebWeaverCommand[3][1][0] = "login";
							WebWeaverCommand[3][1][1] = SelectedUserMemberInformations.Login;
							WebWeaverCommand[3][2] = new String[2];
							WebWeaverCommand[3][2][0] = "member_rights";
							// All of the user's rights go in one comma-separated value.
							WebWeaverCommand[3][2][1] = SelectedRights;
				

							WebServiceCallerClass WebService = new WebServiceCallerClass();
							WebWeaverResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(WebWeaverCommand));

							

							if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals(true))
							{
								// Removes the old object and adds the same object back with the
								// new rights at the end of the list, so the list order changes but
								// the login stays unique.
								for(int Counter = 0; Counter <= ClassUserList.Count-1; Counter++)
								{
									WebweaverUserClass MyUser =(WebweaverUserClass)ClassUserList[Counter];
									if(MyUser.Login.Equals(SelectedUserMemberInformations.Login))
									{
										ClassUserList.Remove(MyUser);
										SelectedUserMemberInformations.MemberRights = Mrf.NewSetRights;
										ClassUserList.Add(SelectedUserMemberInformations);
									}
								}

								// The status and cursor are reset only on success. The error
								// branches below do the same before showing their message.
								PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
								PluginClass.AdminForm.MainStatusStrip.Refresh();
								Cursor.Current = Cursors.Arrow;
							}
							else
							{
								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
								{

								}
								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
								{

								}
								// ERROR and FATAL show the mapped server error. The local rights
								// stay as they were.
								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
								{
									PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									Cursor.Current = Cursors.Arrow;
									string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
								}

								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
								{
									string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
									PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									Cursor.Current = Cursors.Arrow;
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
								}

							}
						}
						catch(Exception Ax)
						{
							// An exception shows the generic connection message, and the local
							// rights stay as they were.
							PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
							Cursor.Current = Cursors.Arrow;

							MessageBox.Show( Resources.GetString("Admin.ConnectionFailure.Text"), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						#endregion ####### set_users  ########
					}
				}

				// Multi selection.
				if(MemberListView.SelectedItems.Count > 1)
				{
					// Several members are selected. Each selected login is matched against
					// ClassUserList, and every match goes into UserArray.
					ListView.SelectedListViewItemCollection MyCollection = MemberListView.SelectedItems;
					ArrayList UserArray = new ArrayList();
					int HighestRolePerm = -1;

					for(int Counter = 0; Counter <= MyCollection.Count-1; Counter++)
					{
						ListViewItem MyItem = MyCollection[Counter];
						ListViewItem.ListViewSubItemCollection MySubItems = MyItem.SubItems;
						string LoginName = MySubItems[1].Text;
						LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
						LoginName = LoginName.TrimEnd(new char[]{'}'});

						// Each matching entry is added, so UserArray gets one entry for each time
						// the login appears in ClassUserList.
						for(int Counter2 = 0; Counter2 <= ClassUserList.Count-1; Counter2++)
						{
							WebweaverUserClass MyUser =(WebweaverUserClass)ClassUserList[Counter2];
							if(MyUser.Login.Equals(LoginName))
							{
								if(HighestRolePerm.Equals(-1))
								{
									HighestRolePerm = MyUser.RoleNumber; // Set highest role if this is the first user. 
					
								}
								else
								{
								}
								UserArray.Add(MyUser);

							}
						}
					}

					// Mode 2 shows the editor for several users at once. Its result may contain
					// rights ending in "nochange".
					MemberRightsForm Mrf = new MemberRightsForm(2);
					Mrf.SetMemberRights(UserArray, SelectedClass);
					if(Mrf.ShowDialog().Equals(DialogResult.OK))
					{
						// AtAllSelected holds one rights string per UserArray entry, at the same
						// index. Both the request blocks and the success update read it by that
						// index.
						ArrayList AtAllSelected = new ArrayList(); 
						for (int Counter = 0; Counter <= UserArray.Count-1; Counter++)
						{
							WebweaverUserClass MyUser = (WebweaverUserClass)UserArray[Counter];
							string SelectedRights = "";
							for(int CounterRights = 0; CounterRights <= Mrf.NewSetRights.Count-1; CounterRights++)
							{
								string Right = Mrf.NewSetRights[CounterRights].ToString();
								// A right ending in "nochange" keeps the user's current values for
								// that kind of right. Every current right that starts with the
								// text before the last '_' is copied. For example,
								// "files_nochange" gives the prefix "files", so an existing
								// "files_read" is kept for that user.
								if(!Right.EndsWith("nochange"))
								{
									SelectedRights = SelectedRights + Mrf.NewSetRights[CounterRights].ToString() + ",";
								}
								else
								{
									ArrayList RightsArray = MyUser.MemberRights;
									for(int CounterRights2 = 0; CounterRights2 <= RightsArray.Count-1; CounterRights2++)
									{
										if(RightsArray[CounterRights2].ToString().StartsWith(Right.Substring(0, Right.LastIndexOf("_"))))
										{
											SelectedRights = SelectedRights + RightsArray[CounterRights2].ToString() + ",";
										}
									}
								}
							}
							
							// Removes the trailing comma. A user with nothing selected and no
							// matching current rights gets "".
							SelectedRights = SelectedRights.TrimEnd(new char[]{','});
							AtAllSelected.Add(SelectedRights);
						}
						
						HandleWebWeaverWebServiceResponseClass WebWeaverResponse = null;

						#region ####### set_users  ########

						try
						{
							PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.CommunicationWithServer.Text");
							PluginClass.AdminForm.MainStatusStrip.Refresh();
							Cursor.Current = Cursors.WaitCursor;

							string[][][] WebWeaverCommand = null;

							// Three fixed blocks plus one set_user block per user. For example, 3
							// users give 6 blocks, with the users at indices 3 to 5.
							WebWeaverCommand = new String[3 + UserArray.Count][][];
							WebWeaverCommand[0] = new String[2][];
							WebWeaverCommand[1] = new String[2][];
							WebWeaverCommand[2] = new String[3][];
							WebWeaverCommand[0][0] = new String[2];
							WebWeaverCommand[0][0][0] = "method";
							WebWeaverCommand[0][0][1] = "set_session";
							WebWeaverCommand[0][1] = new String[2];
							WebWeaverCommand[0][1][0] = "session_id";
							WebWeaverCommand[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

							WebWeaverCommand[1][0] = new String[2];
							WebWeaverCommand[1][0][0] = "method";
							WebWeaverCommand[1][0][1] = "set_options";
							WebWeaverCommand[1][1] = new String[2];
							WebWeaverCommand[1][1][0] = "output";
							WebWeaverCommand[1][1][1] = "serialized";

							WebWeaverCommand[2][0] = new String[2];
							WebWeaverCommand[2][0][0] = "method";
							WebWeaverCommand[2][0][1] = "set_focus";
							WebWeaverCommand[2][1] = new String[2];
							WebWeaverCommand[2][1][0] = "login";
							WebWeaverCommand[2][1][1] = SelectedClass.Login;
							WebWeaverCommand[2][2] = new String[2];
							WebWeaverCommand[2][2][0] = "object";
							WebWeaverCommand[2][2][1] = "administration";

							for(int Counter = 0; Counter <= UserArray.Count -1; Counter ++)
							{
						
								WebweaverUserClass MyUser = (WebweaverUserClass)UserArray[Counter];

								// Block 3+Counter belongs to UserArray[Counter] and takes its
								// rights from AtAllSelected[Counter].
								WebWeaverCommand[3+Counter] = new String[3][];
								WebWeaverCommand[3+Counter][0] = new String[2];
								WebWeaverCommand[3+Counter][0][0] = "method";
								WebWeaverCommand[3+Counter][0][1] = "set_user";
								WebWeaverCommand[3+Counter][1] = new String[2];
								WebWeaverCommand[3+Counter][1][0] = "login";
								WebWeaverCommand[3+Counter][1][1] = MyUser.Login;
								WebWeaverCommand[3+Counter][2] = new String[2];
								WebWeaverCommand[3+Counter][2][0] = "member_rights";
								WebWeaverCommand[3+Counter][2][1] = AtAllSelected[Counter].ToString();
					
							}

							WebServiceCallerClass WebService = new WebServiceCallerClass();
							WebWeaverResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(WebWeaverCommand));

							

							// The server accepts or rejects the whole request. On true every
							// user's local rights are replaced.
							if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals(true))
							{
								for(int Counter = 0; Counter <= UserArray.Count-1; Counter++)
								{
									WebweaverUserClass MyUser = (WebweaverUserClass)UserArray[Counter];

									// Remove and Add move each user object to the end of
									// ClassUserList.
									ClassUserList.Remove(MyUser);
									// Turns the rights string back into a list. For example, "a,b"
									// becomes the entries "a" and "b".
									string[] Rights = AtAllSelected[Counter].ToString().Split(new char[]{','});
									ArrayList RightsList = new ArrayList();
									for(int Counter2 = 0; Counter2 <= Rights.Length-1; Counter2++)
									{
										RightsList.Add(Rights[Counter2]);
									}
									MyUser.MemberRights = RightsList;
									ClassUserList.Add(MyUser);
									
			
								}

								// Resets the status and cursor once every user in the request has
								// been updated.
								PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
								PluginClass.AdminForm.MainStatusStrip.Refresh();
								Cursor.Current = Cursors.Arrow;
							}
							else
							{
								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
								{

								}

								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
								{

								}
								// ERROR and FATAL show the mapped server error. No user's local
								// rights are changed.
								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
								{
									PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									Cursor.Current = Cursors.Arrow;
									string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
								}

								if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
								{
									string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
									PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
									PluginClass.AdminForm.MainStatusStrip.Refresh();
									Cursor.Current = Cursors.Arrow;
									MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
								}

							}
						}
						catch(Exception Ax)
						{
							// An exception shows the generic connection message, and no user's
							// local rights are changed.
							PluginClass.AdminForm.MainStatusBar.Text = Resources.GetString("Admin.Ready.Text");
							Cursor.Current = Cursors.Arrow;

							MessageBox.Show( Resources.GetString("Admin.ConnectionFailure.Text"), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						#endregion ####### set_users  ########
					}

				}

			}
		}

		/// <summary>
		/// Each click installs a new ListViewItemComparerClass for the clicked column. Assigning
		/// ListViewItemSorter already sorts, and Sort runs the comparer again.
		/// </summary>
		public void ListViewColumnClicked(Object Sender, ColumnClickEventArgs EvArgs)
		{	

			ListView MyListView = (ListView)Sender;

			//Set the ListViewItemSorter property to a new ListViewItemComparer 
			//object. Setting this property immediately sorts the 
			//ListView using the ListViewItemComparer object.
			MyListView.ListViewItemSorter = new ListViewItemComparerClass(EvArgs.Column);
			MyListView.Sort();

			// The comparer's static fields record the column and flip the direction after the
			// sort, so the next click sees the flipped value. 1 becomes 0, and any other value
			// becomes 1.
			ListViewItemComparerClass.LastSortedColumn = EvArgs.Column;
			if(ListViewItemComparerClass.LastSortedWay.Equals(1))
			{
				ListViewItemComparerClass.LastSortedWay = 0;
			}
			else
			{
				ListViewItemComparerClass.LastSortedWay = 1;
			}
		}

		/// <summary>
		/// Removes several members in one request after a single confirmation. There is one
		/// leave_user block per selected login. On true each login is taken out of the view,
		/// AllItemsArrayList and ClassUserList, and the moderator is cleared if it was among them.
		/// Any other result shows the server's "error" text.
		/// </summary>
		private void LeaveSeveralUsersFromGroup(ListView.SelectedListViewItemCollection DeleteUsersList)
		{
			// The wait cursor and communication status are set before the confirmation question is
			// asked.
			Cursor.Current = Cursors.WaitCursor;
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(MainForm));
			PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.CommunicationWithServer.Text");
			PluginClass.AdminForm.MainStatusStrip.Refresh();

			// The question text has no placeholder, so it does not list the logins.
			string Question = WebweaverResources.GetString("Admin.LeaveAllUsersFromClass.Text");

			
			if(MessageBox.Show( Question, WebweaverResources.GetString("Admin.LeaveUser.Title"), MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
			{
				HandleWebWeaverWebServiceResponseClass WebWeaverResponse = null;
				
				ArrayList DeletedList = new ArrayList();

				try
				{
					string[][][] WebWeaverCommand = null;

					// Three fixed blocks plus one per selected item. For example, 4 selected
					// members give 7 blocks.
					WebWeaverCommand = new String[3 + DeleteUsersList.Count][][];
					WebWeaverCommand[0] = new String[2][];
					WebWeaverCommand[1] = new String[2][];
					WebWeaverCommand[2] = new String[3][];

					WebWeaverCommand[0][0] = new String[2];
					WebWeaverCommand[0][0][0] = "method";
					WebWeaverCommand[0][0][1] = "set_session";
					WebWeaverCommand[0][1] = new String[2];
					WebWeaverCommand[0][1][0] = "session_id";
					WebWeaverCommand[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

					WebWeaverCommand[1][0] = new String[2];
					WebWeaverCommand[1][0][0] = "method";
					WebWeaverCommand[1][0][1] = "set_options";
					WebWeaverCommand[1][1] = new String[2];
					WebWeaverCommand[1][1][0] = "output";
					WebWeaverCommand[1][1][1] = "serialized";

					WebWeaverCommand[2][0] = new String[2];
					WebWeaverCommand[2][0][0] = "method";
					WebWeaverCommand[2][0][1] = "set_focus";
					WebWeaverCommand[2][1] = new String[2];
					WebWeaverCommand[2][1][0] = "login";
					WebWeaverCommand[2][1][1] = SelectedClass.Login;
					WebWeaverCommand[2][2] = new String[2];
					WebWeaverCommand[2][2][0] = "object";
					WebWeaverCommand[2][2][1] = "administration";

					for(int Counter = 0; Counter <= DeleteUsersList.Count-1; Counter++)
					{
						ListViewItem MyItem = DeleteUsersList[Counter];
						ListViewItem.ListViewSubItemCollection MySubItems = MyItem.SubItems;
						string LoginName = MySubItems[1].Text;
						// Same extraction as elsewhere: text after the first '{' with trailing '}'
						// removed, or the whole text if there is no brace.
						LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
						LoginName = LoginName.TrimEnd(new char[]{'}'});

						WebWeaverCommand[3+Counter] = new String[2][];
						WebWeaverCommand[3+Counter][0] = new String[2];
						WebWeaverCommand[3+Counter][0][0] = "method";
						WebWeaverCommand[3+Counter][0][1] = "leave_user";
						WebWeaverCommand[3+Counter][1] = new String[2];
						WebWeaverCommand[3+Counter][1][0] = "login";
						WebWeaverCommand[3+Counter][1][1] = LoginName;
					
						// DeletedList keeps the logins in the same order as the leave_user blocks.
						// The success path uses it to find what to remove.
						DeletedList.Add(LoginName);
					}
					
					WebServiceCallerClass WebService = new WebServiceCallerClass();
					WebWeaverResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(WebWeaverCommand));

					// Only the boolean true removes anything locally. Strings such as RETRY,
					// RESUME, ERROR or FATAL all go to the error message below.
					if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals(true))
					{
								
						for(int Counter = 0; Counter <= DeletedList.Count-1; Counter++)
						{
							for(int Counter2 = 0; Counter2 <= MemberListView.Items.Count-1; Counter2++)
							{
								ListViewItem MyItem = MemberListView.Items[Counter2];
								ListViewItem.ListViewSubItemCollection MySubItems = MyItem.SubItems;
								string LoginName = MySubItems[1].Text;

								// Compares the raw Login column text with the extracted login. The
								// two are equal when the column holds the bare login.
								if(LoginName.Equals(DeletedList[Counter].ToString()))
								{
									MemberListView.Items.Remove(MyItem);
									AllItemsArrayList.Remove(MyItem);
								}

							}
											
							for(int Counter3 = 0; Counter3 <= ClassUserList.Count-1; Counter3++)
							{
								WebweaverUserClass MyUser =(WebweaverUserClass)ClassUserList[Counter3];
								if(MyUser.Login.Equals(DeletedList[Counter].ToString()))
								{
									ClassUserList.Remove(MyUser);
								}
										
							}

							// Each removed login is compared with the class moderator. A match
							// clears the moderator on the server and resets the label.
							if(SelectedClass.Moderator.Equals(DeletedList[Counter].ToString()))
							{
								LeaveAsModeratorFromClass(SelectedClass.Login);
								ModeratorLabel.Text = WebweaverResources.GetString("ModeratorLabel.Text") + ":";
							}
										
								
						}
							
						// Cursor and status are reset after every removed login has been
						// processed.
						Cursor.Current = Cursors.Arrow;
						PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();

					}
					else
					{
						// Every result other than true shows the "error" value from the response
						// as mapped text.
						Cursor.Current = Cursors.Arrow;

						PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
						PluginClass.AdminForm.MainStatusStrip.Refresh();

						string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	

					}

				}
				catch(Exception)
				{
					// An exception shows the generic connection message, and nothing is removed
					// locally.
					Cursor.Current = Cursors.Arrow;

					PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
					PluginClass.AdminForm.MainStatusStrip.Refresh();

					WebweaverResourcesClass Resources = new WebweaverResourcesClass(typeof(MainForm));

					MessageBox.Show( Resources.GetString("Admin.ConnectionFailure.Text"), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}


			}
		}

		/// <summary>
		/// Copies the logins of the selected rows to the clipboard, one per line.
		/// </summary>
		private void CopyLoginNamesToClipboardContextToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			ArrayList LoginArray = new ArrayList();

			ListView.SelectedListViewItemCollection MyCollection = MemberListView.SelectedItems;
			if(MyCollection.Count > 0)
			{
				for(int Counter = 0; Counter <= MyCollection.Count -1; Counter++)
				{
					ListViewItem MyItem = MyCollection[Counter];
					ListViewItem.ListViewSubItemCollection MySubItems = MyItem.SubItems;
					string LoginName = MySubItems[1].Text;
					LoginName = LoginName.Substring(LoginName.IndexOf("{")+1);
					// Same extraction as elsewhere: text after the first '{' with trailing '}'
					// removed, or the whole text if there is no brace.
					LoginName = LoginName.TrimEnd(new char[]{'}'});

					LoginArray.Add(LoginName);
				}

				string ClipBoardString = "";
				for(int Counter = 0; Counter <= LoginArray.Count-1; Counter++)
				{
					// Each login is followed by a newline, the last one too. For example, two
					// logins a and b give "a", newline, "b", newline.
					ClipBoardString = ClipBoardString + LoginArray[Counter].ToString() + System.Environment.NewLine;
				}
				// Clipboard.SetText rejects an empty string. Because a newline follows every
				// login, the text here is never empty.
				Clipboard.Clear();
				Clipboard.SetText(ClipBoardString);
		
			}
		}

		/// <summary>
		/// Reads text from the clipboard and finds every login of MainForm.WebweaverUserList in it.
		/// Logins that are already members, or that were already found, are skipped. The rest are
		/// sent as one request with a join_user block per login. On true each returned user is
		/// added to the view and to both lists, and a message reports how many logins were sent.
		/// </summary>
		private void InsertLoginNamesFromClipboardToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass Resources = new WebweaverResourcesClass(typeof(MainForm));

			string ClipBoardContents = "";
			try
			{
				// Clipboard.GetText can throw when the clipboard cannot be opened. The catch
				// reports that and leaves the handler.
				ClipBoardContents = Clipboard.GetText();

			}
			catch(Exception)
			{
				MessageBox.Show( Resources.GetString("Admin.ClipboardIsNotAvaiable.Text"), Resources.GetString("Admin.ClipboardIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Lines are split on '\n' only. A '\r' left by Windows line ends is removed later by
			// the word separators.
			string[] Names = ClipBoardContents.Split(new char[]{'\n'});
			
			// Empty text gets an error message and no request is sent.
			if(ClipBoardContents.Equals(""))
			{
				MessageBox.Show( Resources.GetString("Admin.NoCorrectClipboardData.Text"), Resources.GetString("Admin.NoCorrectClipboardData.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{

				ArrayList UserList = new ArrayList();
				for(int Counter = 0; Counter <= Names.Length-1; Counter ++)
				{

					// Every line is tested against every known user, so the work grows with lines
					// times known users.
					for(int Counter2 = 0; Counter2 <= MainForm.WebweaverUserList.Count-1; Counter2 ++)
					{
						WebweaverUserClass MyUser = (WebweaverUserClass)MainForm.WebweaverUserList[Counter2];
						// A line counts when one of its words equals a known login, so a line
						// "Name (login)" counts as well. Each login is added only once.
						if(Array.IndexOf(Names[Counter].Split(new char[]{' ', '\t', '\r', '(', ')', ';', ','}), MyUser.Login) >= 0)
						{
							bool UserIsAlreadyMemberOfGroup = false;
							for(int Counter3 = 0; Counter3 <= ClassUserList.Count-1; Counter3++)
							{
								WebweaverUserClass MyMember = (WebweaverUserClass)ClassUserList[Counter3];
								// A login that is already a member of the class is skipped.
								if(MyMember.Login.Equals(MyUser.Login))
								{
									UserIsAlreadyMemberOfGroup = true;
								}
							}
							// Adds a login only if it is not already a class member and not
							// already collected from an earlier line.
							if(UserIsAlreadyMemberOfGroup.Equals(false) && !UserList.Contains(MyUser.Login))
							{
							
								UserList.Add(MyUser.Login);
							}
							
						}

					}
					
				}


				// If no usable login is found, an information message is shown and no request is
				// sent.
				if(UserList.Count.Equals(0))
				{
					MessageBox.Show( Resources.GetString("Admin.NoLoginsFound.Text"), Resources.GetString("Admin.NoLoginsFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{

					Cursor.Current = Cursors.WaitCursor;

					HandleWebWeaverWebServiceResponseClass WebWeaverResponse = null;

					#region ####### join_user  ########
					try
					{
						string[][][] WebWeaverCommand = null;

						// Three fixed blocks plus one join_user block per collected login, in
						// UserList order.
						WebWeaverCommand = new String[3 + UserList.Count][][];
						WebWeaverCommand[0] = new String[2][];
						WebWeaverCommand[1] = new String[2][];
						WebWeaverCommand[2] = new String[3][];
						
						WebWeaverCommand[0][0] = new String[2];
						WebWeaverCommand[0][0][0] = "method";
						WebWeaverCommand[0][0][1] = "set_session";
						WebWeaverCommand[0][1] = new String[2];
						WebWeaverCommand[0][1][0] = "session_id";
						WebWeaverCommand[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

						WebWeaverCommand[1][0] = new String[2];
						WebWeaverCommand[1][0][0] = "method";
						WebWeaverCommand[1][0][1] = "set_options";
						WebWeaverCommand[1][1] = new String[2];
						WebWeaverCommand[1][1][0] = "output";
						WebWeaverCommand[1][1][1] = "serialized";

						WebWeaverCommand[2][0] = new String[2];
						WebWeaverCommand[2][0][0] = "method";
						WebWeaverCommand[2][0][1] = "set_focus";
						WebWeaverCommand[2][1] = new String[2];
						WebWeaverCommand[2][1][0] = "login";
						WebWeaverCommand[2][1][1] = SelectedClass.Login;
						WebWeaverCommand[2][2] = new String[2];
						WebWeaverCommand[2][2][0] = "object";
						WebWeaverCommand[2][2][1] = "administration";

						for(int Counter = 0; Counter <= UserList.Count-1; Counter ++)
						{
						
							WebWeaverCommand[3+Counter] = new String[2][];
							WebWeaverCommand[3+Counter][0] = new String[2];
							WebWeaverCommand[3+Counter][0][0] = "method";
							WebWeaverCommand[3+Counter][0][1] = "join_user";
							WebWeaverCommand[3+Counter][1] = new String[2];
							WebWeaverCommand[3+Counter][1][0] = "login";
							WebWeaverCommand[3+Counter][1][1] = UserList[Counter].ToString();
					
						}

						WebServiceCallerClass WebService = new WebServiceCallerClass();
						WebWeaverResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(WebWeaverCommand));

						if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals(true))
						{
							// A successful answer carries a new session id, and it replaces the
							// stored one.
							string SessionId = (string)WebWeaverResponse.GetParameterValueFromHashTable("session_id");
							Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

							string QueryItemName = null;
							// Returned users are read from keys "user_0", "user_1" and so on, up
							// to the number of returned parameters. Any entry that is not a
							// Hashtable, or that makes the lookup throw, is skipped by the empty
							// inner catch.
							for(int Counter = 0; Counter <= WebWeaverResponse.GetNumberOfReturnedParameters()-1; Counter ++)
							{
								try
								{
									// The type is checked by comparing its full name as a string
									// with "System.Collections.Hashtable".
									if(WebWeaverResponse.GetParameterValueFromHashTable("user_" + Counter).GetType().ToString().Equals("System.Collections.Hashtable"))
									{
										QueryItemName = "user_" + Counter;
										Hashtable SingleParameterHashTable =(Hashtable)WebWeaverResponse.GetParameterValueFromHashTable(QueryItemName);

										WebweaverUserClass MyClass = new WebweaverUserClass(SingleParameterHashTable);
										// Keeps the member_rights from the response, so the rights
										// editor can show them for the new member.
										MyClass.MemberRights = (ArrayList)SingleParameterHashTable["member_rights"];
						
										string[] SubItemsArray = new string[3];
										SubItemsArray[0] = MyClass.FullName;
										SubItemsArray[1] = MyClass.Login;
										SubItemsArray[2] = MyClass.Role;

										ListViewItem MyItem = new ListViewItem(SubItemsArray);	
										// New members go into the ListView, AllItemsArrayList and
										// ClassUserList.
										MemberListView.Items.Add(MyItem);
										AllItemsArrayList.Add(MyItem);
										ClassUserList.Add(MyClass);

									}
								}
								catch(Exception Ax)
								{

								}
							}
							// The "%1" placeholder is replaced by the count.
							string Message = Resources.GetString("Admin.NewMembersFromClipboardInserted.Text");
							// The count reported is the number of logins sent, not the number of
							// users returned.
							Message = Message.Replace("%1",UserList.Count.ToString());
							
							Cursor.Current = Cursors.Arrow;
							
							MessageBox.Show( Message, Resources.GetString("Admin.NewMembersFromClipboardInserted.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							// RETRY runs the whole handler again. It reads the clipboard anew and
							// collects the logins again before sending.
							if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
							{
								InsertLoginNamesFromClipboardToolStripMenuItemClick(sender, e);
							}
						

							if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
							{

							}

							// ERROR and FATAL show the mapped server error, and nothing is added
							// locally.
							if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
							{
								Cursor.Current = Cursors.Arrow;

								string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
								MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	
							}

							if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
							{
					
								Cursor.Current = Cursors.Arrow;

								string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
								MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	

							}

						}

					}
					catch(Exception Ax)
					{
						// An exception shows the generic connection message.
						Cursor.Current = Cursors.Arrow;
						MessageBox.Show( Resources.GetString("Admin.ConnectionFailure.Text"), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

					}

					#endregion ####### join_user  ########
				}
			}

		}

		/// <summary>
		/// Context menu entry. The rights check and selection handling are in the main leave
		/// handler.
		/// </summary>
		private void LeaveContextMenuToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			LeaveUserFromGroupToolStripMenuItemClick(sender,e);
		}

		/// <summary>
		/// Context menu entry. It also runs the main rights handler, including its rights check.
		/// </summary>
		private void ViewRightsContextToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			MemberRightsInGroupToolStripMenuItemClick(sender,e);
		}

		/// <summary>
		/// Clears the moderator field of the given class login. The request is focused on
		/// PluginClass.Institution and sends set_user with an empty "moderator" value. On true the
		/// user with that login in MainForm.WebweaverUserList gets Moderator set to "" and is moved
		/// to the end of that list. RETRY and RESUME call the method again with the same login. Any
		/// other result shows the "error" text.
		/// </summary>
		private void LeaveAsModeratorFromClass(string Login)
		{
			Cursor.Current = Cursors.WaitCursor;

			HandleWebWeaverWebServiceResponseClass WebWeaverResponse = null;

			// This method takes its message texts from the UserMembershipFormClass resources.
			WebweaverResourcesClass Resources = new WebweaverResourcesClass(typeof(UserMembershipFormClass) );
				
			#region ####### set_user  ########

			try
			{
				string[][][] WebWeaverCommand = null;

				WebWeaverCommand = new String[4][][];
				WebWeaverCommand[0] = new String[2][];
				WebWeaverCommand[1] = new String[2][];
				WebWeaverCommand[2] = new String[3][];
				WebWeaverCommand[3] = new String[3][];
				WebWeaverCommand[0][0] = new String[2];
				WebWeaverCommand[0][0][0] = "method";
				WebWeaverCommand[0][0][1] = "set_session";
				WebWeaverCommand[0][1] = new String[2];
				WebWeaverCommand[0][1][0] = "session_id";
				WebWeaverCommand[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				WebWeaverCommand[1][0] = new String[2];
				WebWeaverCommand[1][0][0] = "method";
				WebWeaverCommand[1][0][1] = "set_options";
				WebWeaverCommand[1][1] = new String[2];
				WebWeaverCommand[1][1][0] = "output";
				WebWeaverCommand[1][1][1] = "serialized";

				WebWeaverCommand[2][0] = new String[2];
				WebWeaverCommand[2][0][0] = "method";
				WebWeaverCommand[2][0][1] = "set_focus";
				WebWeaverCommand[2][1] = new String[2];
				WebWeaverCommand[2][1][0] = "login";
				// The focus here is the institution, not the class, because the class is changed
				// as a user entry of the institution.
				WebWeaverCommand[2][1][1] = PluginClass.Institution;
				WebWeaverCommand[2][2] = new String[2];
				WebWeaverCommand[2][2][0] = "object";
				WebWeaverCommand[2][2][1] = "administration";

				WebWeaverCommand[3][0] = new String[2];
				WebWeaverCommand[3][0][0] = "method";
				WebWeaverCommand[3][0][1] = "set_user";
				WebWeaverCommand[3][1] = new String[2];
				WebWeaverCommand[3][1][0] = "login";
				WebWeaverCommand[3][1][1] = Login;
				WebWeaverCommand[3][2] = new String[2];
				WebWeaverCommand[3][2][0] = "moderator";
				// An empty value clears the moderator.
				WebWeaverCommand[3][2][1] = "";

				WebServiceCallerClass WebService = new WebServiceCallerClass();
				WebWeaverResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(WebWeaverCommand));

				

				if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)WebWeaverResponse.GetParameterValueFromHashTable("session_id");
					// The new session id is stored before the local list is updated.
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					// The loop stops at the first user with the login, so Remove and Add run at
					// most once and the changed list is not iterated further.
					for(int Counter = 0; Counter <= MainForm.WebweaverUserList.Count-1; Counter++)
					{
						WebweaverUserClass WebweaverInformations = (WebweaverUserClass)MainForm.WebweaverUserList[Counter];
						if(WebweaverInformations.Login.Equals(Login))
						{
							MainForm.WebweaverUserList.Remove(WebweaverInformations);
							WebweaverInformations.Moderator = "";
							MainForm.WebweaverUserList.Add(WebweaverInformations);
							break;
						}
					}
				}
				else
				{
					if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// RETRY and RESUME both repeat the same request through recursion.
						LeaveAsModeratorFromClass(Login);

					}
					

					else if(WebWeaverResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						LeaveAsModeratorFromClass(Login);
					
					}

					else
					{
						// Every status other than true, RETRY or RESUME, including ERROR and
						// FATAL, shows the mapped "error" text.
						Cursor.Current = Cursors.Arrow;

						string WebweaverError = (string)WebWeaverResponse.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(WebweaverError), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);	

					}
					

				}

				
			}
			catch(Exception Ax)
			{						
				// An exception shows the generic connection message. MainForm.WebweaverUserList
				// stays unchanged.
				Cursor.Current = Cursors.Arrow;

				MessageBox.Show( Resources.GetString("Admin.ConnectionFailure.Text"), Resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			#endregion ####### set_user  ########
		}

		/// <summary>
		/// Context menu entry for the clipboard import. It runs the main menu handler.
		/// </summary>
		private void InsertLoginNamesFromClipboardContextToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			InsertLoginNamesFromClipboardToolStripMenuItemClick(sender, e);
		}

		/// <summary>
		/// The button runs the same handler as the "add member" menu item, including its rights
		/// check.
		/// </summary>
		private void AddMemberButtonClick(object sender, System.EventArgs e)
		{
			AddMemberToGroupToolStripMenuItemClick(sender,e);
		}

		/// <summary>
		/// Saves the member list from ClassUserList to a file chosen in a SaveFileDialog that
		/// starts in the user's documents folder. Filter 1 writes a text file in UTF-16 with a
		/// header naming the class. Filter 2 writes semicolon-separated CSV in UTF-8.
		/// </summary>
		private void StoreMemberlistToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(ShowGroupsForm) );

			SaveFileDialog SdF = new SaveFileDialog();
			SdF.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// The filter string holds two pairs: "Text |*.txt" is FilterIndex 1 and "CSV|*.csv" is
			// FilterIndex 2. FilterIndex counts from 1.
			SdF.Filter = "Text |*.txt|CSV|*.csv";
			
			
			if(SdF.ShowDialog().Equals(DialogResult.OK))
			{
				Cursor.Current = Cursors.WaitCursor;
				// Any other index writes nothing, but the cursor is still reset below.
				if(SdF.FilterIndex.Equals(1))
				{
					string OutFileString = "";

					for(int Counter = 0 ; Counter <= ClassUserList.Count-1; Counter ++)
					{
						WebweaverUserClass  App = (WebweaverUserClass)ClassUserList[Counter];
				
						// One line per member in the form "Full Name (login)", in ClassUserList
						// order.
						OutFileString = OutFileString + App.FullName + " (" + App.Login + ")" + Environment.NewLine;
				
					}

					// The header is a dash line, the class as "FullName (Login)", another dash
					// line and an empty line.
					string HeaderString = "------------------------------------------------------------------------------------------" + Environment.NewLine;
					HeaderString = HeaderString + SelectedClass.FullName + " (" + SelectedClass.Login + ")" + Environment.NewLine;
					HeaderString = HeaderString + "------------------------------------------------------------------------------------------" + Environment.NewLine;
					HeaderString = HeaderString + Environment.NewLine;

					try
					{
						// Write a string to a file.
						File.WriteAllText(SdF.FileName, HeaderString + OutFileString.TrimEnd(new char[]{}), System.Text.Encoding.Unicode);
				
					}
					catch(Exception)
					{
						// A write failure, such as a bad path or missing access, shows a message.
						// The form stays open.
						MessageBox.Show( WebweaverResources.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Text"), WebweaverResources.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						
					}





				}

				if(SdF.FilterIndex.Equals(2))
				{
					// ;-separated CSV.
					string OutFileString = "Name" + ";" + "Login" + Environment.NewLine;

					for(int Counter = 0 ; Counter <= ClassUserList.Count-1; Counter ++)
					{
						WebweaverUserClass  App = (WebweaverUserClass)ClassUserList[Counter];
				
						// The full name is trimmed. For example, a member "Full Name" with login
						// "abc" gives the line "Full Name;abc".
						OutFileString = OutFileString + App.FullName.Trim() + ";" + App.Login + Environment.NewLine;
				
					}
					// Write a string to a file.
					try
					{
						// An empty TrimEnd array trims whitespace, which removes the final
						// newline. A write error shows a message.
						File.WriteAllText(SdF.FileName, OutFileString.TrimEnd(new char[]{}), System.Text.Encoding.UTF8);
					}
					catch(Exception)
					{
						// A write failure shows the same message as for the text file.
						MessageBox.Show( WebweaverResources.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Text"), WebweaverResources.GetString("Admin.ShowGroupsForm.CannotWriteMemberListFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

				}
				// Resets the cursor for both filters once the file write is done.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Enter opens the rights editor, Delete removes members and Ctrl+C copies logins, but only
		/// when something is selected. Ctrl+E saves the list and Ctrl+V imports from the clipboard
		/// with or without a selection. The handlers are called directly, so the menu items'
		/// Enabled states do not apply here.
		/// </summary>
		private void MemberListViewKeyDown(object Sender, System.Windows.Forms.KeyEventArgs EvArgs)
		{
			if(MemberListView.SelectedItems.Count > 0)
			{
				if(EvArgs.KeyCode.Equals(Keys.Return))
				{
					this.MemberRightsInGroupToolStripMenuItemClick(Sender,new EventArgs());
				}

				if(EvArgs.KeyCode.Equals(Keys.Delete))
				{
					this.LeaveContextMenuToolStripMenuItemClick(Sender,new EventArgs());
				}
				
				if(EvArgs.KeyCode.Equals(Keys.C) && EvArgs.Control)
				{
					this.CopyLoginNamesToClipboardContextToolStripMenuItemClick(Sender,new EventArgs());
				}


			}
			
			// Ctrl+E saves the member list even when the list is empty.
			if(EvArgs.KeyCode.Equals(Keys.E) && EvArgs.Control)
			{
				this.StoreMemberlistToolStripMenuItemClick(Sender,new EventArgs());
			}
			
			if(EvArgs.KeyCode.Equals(Keys.V) && EvArgs.Control)
			{
				this.InsertLoginNamesFromClipboardContextToolStripMenuItemClick(Sender,new EventArgs());
			}
		
		}
			
			
		#region " Windows Form-Designer generierter Code "

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only when called from Dispose(true), not from a
			// finalizer.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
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
			this.CloseButton.Location = new System.Drawing.Point(202, 264);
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
			// ShowClassesForm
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
			this.Name = "ShowClassesForm";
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

		#endregion

		
	
	
	}
}
