/*
 * A Windows Forms dialog that fetches the logged-in user's system messages from the Webweaver web
 * service each time it becomes visible and lists them in a five-column ListView. The fetched
 * SystemMessage objects are kept in SystemMessageList, and ShowSystemMessages rebuilds the view
 * from that list, applying at most one of three mutually exclusive filters: unread only, one
 * sender, or one source. The context menu, the "News" menu and keyboard shortcuts all act on the
 * rows currently shown. They can save those rows as text or CSV, copy them to the clipboard, or
 * delete the selected messages on the server; after a delete the local list is pruned and the view
 * is redrawn. The unread-only choice is written back to the shared configuration, and column
 * sorting uses static state on SystemMessageListViewItemComparer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Webweaver
{
	public class SystemMessagesForm : System.Windows.Forms.Form
		{ 
		private System.Windows.Forms.GroupBox    MainGroupBox;
		/// <summary>
		/// Columns are added in the order New, Date, Source, Sender, Message, so sub-item indices 0
		/// to 4 map to those columns throughout this class.
		/// </summary>
		private System.Windows.Forms.ListView    MainListView;
		private System.Windows.Forms.ColumnHeader NewColumnHeader;
		private System.Windows.Forms.ColumnHeader DateColumnHeader;
		private System.Windows.Forms.ColumnHeader SenderColumnHeader;
		private System.Windows.Forms.ColumnHeader SourceColumnHeader;
		private System.Windows.Forms.ColumnHeader MessageColumnHeader;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.CheckBox ShowOnlyUnreadSystemMessagesCheckBox;
		private System.Windows.Forms.CheckBox ShowOnlyMessagesFromSingleSenderCheckBox;
		private System.Windows.Forms.CheckBox ShowOnlyMessagesFromSingleSourceCheckBox;
		private System.Windows.Forms.ComboBox UserComboBox;
		private System.Windows.Forms.ComboBox SourceComboBox;
		
		private System.ComponentModel.IContainer       components   = null;
		
		/// <summary>
		/// Starts from the saved configuration. The checkbox itself starts unchecked, so the first
		/// time the form is shown, checking it in SystemMessagesFormVisibleChanged raises
		/// CheckedChanged.
		/// </summary>
		private bool      ShowOnlyUnreadSystemMessages = MainForm.WebweaverConfiguration.ShowOnlyUnreadSystemMessages;
		private bool      ShowOnlyMessagesForSingleUser;
		private bool      ShowOnlyMessagesForSingleSource;
		/// <summary>
		/// True when the last render applied no filter. The combo box handlers read it so that
		/// choosing "show all" skips a redraw when the view is already unfiltered.
		/// </summary>
		private bool      ShowAllSystemMessages;
		/// <summary>
		/// Columns are auto-sized only on the first render that has messages; later renders keep
		/// whatever widths the user set.
		/// </summary>
		private bool      ColumnResizeDone;
		/// <summary>
		/// Holds a single image at index 0, the unread marker that ShowSystemMessages assigns to
		/// unread rows.
		/// </summary>
		private ImageList ReadStatusImageList  = new ImageList();
		
		// Kontextmenü
		private ContextMenuStrip    MainContextMenu;
		private ToolStripMenuItem   DeleteSystemmessagesContextMenuItem;
		private ToolStripMenuItem   SaveSystemmessagesContextMenuItem;
		private ToolStripMenuItem   CopySystemmessagesToClipboardContextMenuItem;
		
		// menu
		private MenuStrip MainMenuStrip;
		private ToolStripMenuItem NewsMenuItem;
		private ToolStripMenuItem SaveSystemmessagesMenuItem;
		private ToolStripMenuItem CopySystemmessagesMenuItem;
		private ToolStripMenuItem DeleteSelectedSystemmessagesMenuItem;
		
		/// <summary>
		/// Holds every SystemMessage parsed from the server. ShowSystemMessages, both filter combo
		/// boxes and the delete logic all read it, and DeleteSystemMessages replaces it with a
		/// pruned copy.
		/// </summary>
		private ArrayList                  SystemMessageList = new ArrayList();
		

		//
		//      C'tor
		//
		public SystemMessagesForm()
			{
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			InitializeComponent();
			
			// Localised texts loaded here overwrite the German defaults that InitializeComponent
			// set just before.
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
			
			MainGroupBox.Text                            = WebweaverResources.GetString("Webweaver.SystemMessagesForm.MainGroupBox.Text");
			NewColumnHeader.Text                         = WebweaverResources.GetString("Webweaver.SystemMessagesForm.NewColumnheader.Text");
			DateColumnHeader.Text                        = WebweaverResources.GetString("Webweaver.SystemMessagesForm.DateColumnHeader.Text");
			SenderColumnHeader.Text                      = WebweaverResources.GetString("Webweaver.SystemMessagesForm.SenderColumnHeader.Text");
			SourceColumnHeader.Text                      = WebweaverResources.GetString("Webweaver.SystemMessagesForm.SourceColumnHeader.Text");
			MessageColumnHeader.Text                     = WebweaverResources.GetString("Webweaver.SystemMessagesForm.MessagesColumnHeader.Text");
			ShowOnlyUnreadSystemMessagesCheckBox.Text    = WebweaverResources.GetString("Webweaver.SystemMessagesForm.ShowOnlyUnreadSystemMessagesCheckBox.Text");
			ShowOnlyMessagesFromSingleSenderCheckBox.Text = WebweaverResources.GetString("Webweaver.SystemMessagesForm.ShowOnlyMessagesFromSingleSenderCheckBox.Text");
			ShowOnlyMessagesFromSingleSourceCheckBox.Text = WebweaverResources.GetString("Webweaver.SystemMessagesForm.ShowOnlyMessagesFromSingleSourceCheckBox.Text");
			SaveSystemmessagesContextMenuItem.Text        = WebweaverResources.GetString("Webweaver.SystemMessagesForm.SaveSystemmessagesContextMenuItem.Text");
			CopySystemmessagesToClipboardContextMenuItem.Text = WebweaverResources.GetString("Webweaver.SystemMessagesForm.CopySystemmessagesToClipboardContextMenuItem.Text");
			DeleteSystemmessagesContextMenuItem.Text      = WebweaverResources.GetString("Webweaver.SystemMessagesForm.DeleteSystemmessagesContextMenuItem.Text");
			
			NewsMenuItem.Text = WebweaverResources.GetString("Webweaver.SystemMessagesForm.NewsMenuItem.Text");
			// The main-menu items reuse the context-menu resource keys, so both menus show the
			// same wording.
			SaveSystemmessagesMenuItem.Text = WebweaverResources.GetString("Webweaver.SystemMessagesForm.SaveSystemmessagesContextMenuItem.Text");
			CopySystemmessagesMenuItem.Text = WebweaverResources.GetString("Webweaver.SystemMessagesForm.CopySystemmessagesToClipboardContextMenuItem.Text");
			DeleteSelectedSystemmessagesMenuItem.Text = WebweaverResources.GetString("Webweaver.SystemMessagesform.DeleteSelectedSystemmessagesMenuItem.Text");
			
			OKButton.Text                                = WebweaverResources.GetString("OKButton.Text");
			Text                                         = WebweaverResources.GetString("Webweaver.SystemMessagesFormTitle.Text");
			VisibleChanged                              += new System.EventHandler(this.SystemMessagesFormVisibleChanged);
			MainListView.DoubleClick                    += new System.EventHandler(this.MainListViewDoubleClick); 
			
			MainListView.KeyDown                        += new KeyEventHandler(this.MainListViewKeyDown);
			
			MainListView.ColumnClick                    += new ColumnClickEventHandler(this.MainListViewColumnClick);

			// Anzuzeigenden Image für die ListView laden und der ImageList hinzufügen
			Stream StatusImageStream = Assembly.GetEntryAssembly().GetManifestResourceStream("Webweaver.unread_systemmessage.gif");
			// The embedded GIF is read from the entry assembly's manifest resources and becomes
			// image index 0 in ReadStatusImageList.
			ReadStatusImageList.Images.Add(Image.FromStream(StatusImageStream));
			
			// Kontextmenü
			MainContextMenu.Opening                     += new System.ComponentModel.CancelEventHandler(MainContextMenuOpening);
			
			// Refreshes the enabled state of the menu items just before the drop-down opens. The
			// designer also wires the same handler to the item's Click event.
			NewsMenuItem.DropDownOpening                += new EventHandler(NewsMenuItemClick);
			
			// den Images in der ListView zuordnen
			MainListView.SmallImageList                  = ReadStatusImageList;
			}
		
		
		//
		//      Systemmeldungen abholen und ein Imageobjekt erstellen, das den Status der Systemmeldungen aufzeigt
		//
		private void SystemMessagesFormVisibleChanged(object Sender, System.EventArgs EvArgs) 
			{	
			// VisibleChanged also fires when the form is hidden. Only the transition to visible
			// fetches and renders.
			if (Visible.Equals(true))
				{
				// Messages must be fetched before anything is rendered, because every render reads
				// only SystemMessageList.
				GetSystemMessages(MainForm.WebweaverConfiguration.Username);
				
				// When unread-only is stored, rendering happens through the checkbox's
				// CheckedChanged handler. Setting Checked raises that event only when the value
				// actually changes.
				if (ShowOnlyUnreadSystemMessages.Equals(true))
					{
					// wenn die ungelesenen Systemmeldungen angezeigt werden sollen, kann man nicht verschiedene Nachrichten von verschiedenen Usern anzeigen lassen
					ShowOnlyUnreadSystemMessagesCheckBox.Checked = true;
					}
				else
					{
					// With no stored filter, all fetched messages are shown directly.
					ShowSystemMessages();
					}
				}
			}
		
		
		//
		//      Systemmessages
		//
		private void ShowSystemMessages()
			{
			// überprüfen, ob SystemMessageList leer ist
			if (SystemMessageList.Count.Equals(0))
				{
				// Anzeige löschen
				MainListView.Items.Clear();
				// An empty source list clears the view and leaves ShowAllSystemMessages and the
				// column widths untouched.
				return;
				}
			
			// alle Nachrichten in die Anzeige übernehmen
			
			if (SystemMessageList.Count > 0)
				{
				// Items that pass the filter are collected first, so the ListView is replaced in a
				// single Clear and AddRange.
				ArrayList MainListViewArrayList = new ArrayList();
				
				// Walks SystemMessageList from last to first. Rows are therefore built in reverse
				// arrival order before the final Sort reorders them.
				for (int i = SystemMessageList.Count-1; i >= 0; i--)
					{
					Webweaver.SystemMessage SystemMessage = (Webweaver.SystemMessage)SystemMessageList[i];
					// Slot 0 stays null, so the "New" column shows only the unread image. Slots 1
					// to 4 are date, source, sender and message.
					string[] ForListView = new string[5];
				
					// SendDate is built in GetSystemMessages with an unspecified DateTimeKind, and
					// ToLocalTime treats such values as UTC. For example, a server value of 3600
					// seconds shows as 01:00 on 1 Jan 1970 UTC, converted to local time.
					ForListView[1] = SystemMessage.SendDate.ToLocalTime().ToShortDateString() + " " + 
					                 SystemMessage.SendDate.ToLocalTime().ToShortTimeString();
					
					// überprüfen, ob die Nachricht vom Server kommt oder von einem anderen User
					bool MessageIsFromUser = false;
					
					// A non-empty FromUserLogin marks a message as sent by a user. Any exception
					// while testing it leaves MessageIsFromUser false, so the message is treated
					// as coming from the server.
					try
						{
						if (!SystemMessage.FromUserLogin.Equals(""))
							{
							MessageIsFromUser = true;
							}
						}
					catch (Exception)
						{
						}
						
					// The source column is filled only when the message has a non-empty group
					// login. Otherwise ForListView[2] stays null, which the source filter below
					// relies on.
					try
						{
						if (!SystemMessage.FromGroupLogin.Equals(""))
							{
							ForListView[2] = SystemMessage.FromGroupName;
							}
						}
					catch (Exception)
						{
						}
					
					// Server messages show their Data field in the sender column, and user
					// messages show the sender's display name. The user filter compares against
					// this column.
					if (MessageIsFromUser.Equals(false))
						{
						ForListView[3] = SystemMessage.Data;
						}
					else
						{
						ForListView[3] = SystemMessage.FromUserName;
						}
					ForListView[4] = SystemMessage.MessageText;
					
					ListViewItem Item;
					
					// Image index 0 is the unread marker. Read rows are created without an image
					// index.
					if (SystemMessage.IsUnread.Equals(true))
						{
						Item = new ListViewItem(ForListView, 0);
						}
					else
						{
						Item = new ListViewItem(ForListView);
						}
					
					// The Tag holds the SystemMessage itself. Double-click and delete read the
					// message back from it.
					Item.Tag           = SystemMessage;
					Item.ToolTipText   = SystemMessage.MessageText;
					
					// eventuell Einschränkungen in der Anzeige vornehmen
					if (ShowOnlyUnreadSystemMessages.Equals(true))
						{
						// nur die ausgeben, die noch nicht gelesen wurden
						if (SystemMessage.IsUnread.Equals(true))
							{
							MainListViewArrayList.Add(Item);
							}
						
						// The filters are tested in this order: unread-only first, then single
						// user, then single source. ShowAllSystemMessages becomes true only in the
						// final, unfiltered branch.
						ShowAllSystemMessages = false;
						}
					else if (ShowOnlyMessagesForSingleUser.Equals(true))
						{
						// nur die Nachrichten vom ausgewählten User anzeigen
						if (UserComboBox.SelectedItem.ToString().Equals(ForListView[3]))
							{
							// The combo box lists sender display names, so a match is by name.
							// Server messages whose Data equals that name would match as well.
							MainListViewArrayList.Add(Item);
							}
						
						ShowAllSystemMessages = false;
						}
					else if (ShowOnlyMessagesForSingleSource.Equals(true))
						{
						// nur die Nachrichten von der ausgewählten Quelle anzeigen
						try
							{
							// For messages without a source, ForListView[2] is null. The resulting
							// exception is caught, so those rows are simply left out.
							if (ForListView[2].Equals(SourceComboBox.SelectedItem.ToString()))
								{
								MainListViewArrayList.Add(Item);
								}
							}
						catch (Exception)
							{
							}
						
						ShowAllSystemMessages = false;
						}
					else
						{
						// With no filter active, every message becomes a row.
						MainListViewArrayList.Add(Item);
						ShowAllSystemMessages = true;
						}
					}
					
				// The collected items are copied into an array for AddRange, keeping their order.
				ListViewItem[] Items = new ListViewItem[MainListViewArrayList.Count];

				for (int i = 0; i <= MainListViewArrayList.Count-1; i++)
					{
					ListViewItem Item = (ListViewItem)MainListViewArrayList[i];
					Items[i] = Item;
					}
				
				// The view is cleared just before the new rows are added, so no stale rows remain,
				// even when the filter matched nothing.
				MainListView.Items.Clear();
				MainListView.Items.AddRange(Items);
				
				// Spalten korrigieren
				if (ColumnResizeDone.Equals(false))
					{
					// The "New" column holds only an icon, so it is sized to its header text.
					MainListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
				
					if (MainListViewArrayList.Count > 0)
						{
						// Columns 1 to 4 are sized to their content only when at least one row is
						// present.
						MainListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
						MainListView.Columns[2].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
						MainListView.Columns[3].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
						MainListView.Columns[4].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
						}
					else
						{
						// With no rows, columns 1, 3 and 4 are passed
						// ColumnHeaderAutoResizeStyle.None. Column 2 is not touched.
						MainListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.None);
						MainListView.Columns[3].AutoResize(ColumnHeaderAutoResizeStyle.None);
						MainListView.Columns[4].AutoResize(ColumnHeaderAutoResizeStyle.None);
						}
					
					// Set after the first pass through this block, whether or not rows were
					// present, so later renders never resize again.
					ColumnResizeDone = true;
					}
				
				// Sortierung beibehalten
				MainListView.Sort();
				}
			}
		
		
		//
		//      Request starten
		//
		private ArrayList GetSystemMessages(string Login)
			{	
			ArrayList                            ResultList = new ArrayList();
			HandleWebWeaverWebServiceResponseClass WebServiceResponseClass = null;
			
			// The wait cursor is reset on success, on every non-true result and in the catch
			// block.
			this.Cursor = Cursors.WaitCursor;

			try
				{
				// The request is an array of method groups, each made of key/value pairs. Here it
				// has four groups: set the session, ask for serialized output, focus on the
				// "messages" object for the given login, and call get_messages.
				string[][][] RequestData = null;
				RequestData = new string[4][][];
				RequestData[0] = new string[2][];
				RequestData[1] = new string[2][];
				RequestData[2] = new string[3][];
				RequestData[3] = new string[1][];
				
				RequestData[0][0] = new string[2];
				RequestData[0][0][0] = "method";
				RequestData[0][0][1] = "set_session";

				RequestData[0][1] = new string[2];
				RequestData[0][1][0] = "session_id";
				// The current session id is sent with the request, and a successful reply returns
				// a new one, which is stored below.
				RequestData[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

				RequestData[1][0] = new string[2];
				RequestData[1][0][0] = "method";
				RequestData[1][0][1] = "set_options";

				RequestData[1][1] = new string[2];
				RequestData[1][1][0] = "output";
				RequestData[1][1][1] = "serialized";

				RequestData[2][0] = new string[2];
				RequestData[2][0][0] = "method";
				RequestData[2][0][1] = "set_focus";

				RequestData[2][1] = new string[2];
				RequestData[2][1][0] = "object";
				RequestData[2][1][1] = "messages";

				RequestData[2][2] = new string[2];
				RequestData[2][2][0] = "login";
				RequestData[2][2][1] = Login;

				RequestData[3][0] = new string[2];
				RequestData[3][0][0] = "method";
				RequestData[3][0][1] = "get_messages";
				
				WebServiceCallerClass WebServiceCallerClass = new WebServiceCallerClass();

				// The web service returns a Hashtable, which the response helper wraps so that
				// fields such as "result", "session_id", "messages" and "error" can be read by
				// name.
				WebServiceResponseClass = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCallerClass.RequestFunctionFromWebServiceResultObject(RequestData));
				
				// A successful reply carries the boolean true. Error states arrive as strings
				// instead, which this comparison does not match.
				if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals(true))
					{
					string SessionId = (string)WebServiceResponseClass.GetParameterValueFromHashTable("session_id");
					// The returned session id replaces the stored one, so later requests from any
					// form use it.
					MainForm.WebweaverConfiguration.SessionId = SessionId;
						
					// Each entry in "messages" is a Hashtable describing one message.
					ArrayList Messages = (ArrayList)WebServiceResponseClass.GetParameterValueFromHashTable("messages");
						
					for (int i = 0; i <= Messages.Count-1; i++)
						{
						Hashtable Message = (Hashtable)Messages[i];
							
						Webweaver.SystemMessage SystemMessage = new Webweaver.SystemMessage();
						
						// Only the exact string "0" marks a message as read. Any other value,
						// including an empty one, counts as unread.
						if (Message["is_unread"].ToString().Equals("0"))
							{
							SystemMessage.IsUnread = false;
							}
						else
							{
							SystemMessage.IsUnread = true;
							}
						
						// message_hr is the text that is displayed. "message" and "id" must parse
						// as integers, or the exception aborts the whole fetch into the outer
						// catch.
						SystemMessage.MessageText = Message["message_hr"].ToString();
						SystemMessage.MessageNumber = Convert.ToInt32(Message["message"].ToString());
						// MessageId is the value DeleteSystemMessages sends to the server and uses
						// to prune the local list.
						SystemMessage.MessageId = Convert.ToInt32(Message["id"].ToString());
						
						try
							{
							// The literal string "null" leaves Data unset. A missing key throws,
							// and the exception is swallowed.
							if (!Message["data"].ToString().Equals("null"))
								{
								SystemMessage.Data = Message["data"].ToString();
								}
							}
						catch(Exception)
							{
							}
							
						// überprüfen, ob die Systemmeldung von einem User oder vom Server kommt
						try
							{
							// When there is no "from_user" entry, the null cast makes the next
							// line throw. The catch then leaves the sender fields unset, and the
							// message counts as coming from the server.
							Hashtable FromUser                   = (Hashtable)Message["from_user"];
							SystemMessage.FromUserLogin          = FromUser["login"].ToString();
							SystemMessage.FromUserName           = FromUser["name_hr"].ToString();
							SystemMessage.FromUserRole           = Convert.ToInt32(FromUser["type"].ToString());
							}
						catch (Exception)
							{
							}
						
						try
							{
							// Same handling as the sender block above: without a "from_group"
							// entry, the source fields stay unset.
							Hashtable FromGroup                  = (Hashtable)Message["from_group"];
							SystemMessage.FromGroupLogin         = FromGroup["login"].ToString();
							SystemMessage.FromGroupName          = FromGroup["name_hr"].ToString();
							SystemMessage.FromGroupRole          = Convert.ToInt32(FromGroup["type"].ToString());
							}
						catch (Exception)
							{
							}
						
						// "date" is seconds since the Unix epoch. For example, 86400 becomes 2 Jan
						// 1970 00:00.
						double   SendDateInSeconds              = Convert.ToDouble(Message["date"]);
						DateTime Epoch                          = new DateTime(1970, 1, 1, 0, 0, 0, 0);
						SystemMessage.SendDate                  = Epoch.AddSeconds(SendDateInSeconds);
						
						// Parsed messages are appended to SystemMessageList.
						SystemMessageList.Add(SystemMessage);
						}
					
					this.Cursor = Cursors.Default;
					}
				else
					{
					this.Cursor = Cursors.Default;
		
					// RETRY and RESUME both repeat the whole request recursively with the same
					// login and return its result. No counter limits the repetitions here.
					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
						{
						// Anfrage wiederholen
						return GetSystemMessages(Login);
						}

					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
						{
						return GetSystemMessages(Login);
						}
						
					// ERROR and FATAL are handled the same way: the "error" code is mapped to a
					// localised text and shown in an error box.
					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
						{
						string            ErrorNumber  = (string)WebServiceResponseClass.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass SystemResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
						MessageBox.Show( WebweaverErrorMessagesClass.GetErrorMessage(ErrorNumber), SystemResources.GetString("Messenger.ConnectionFailure.Title"),
										MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						
					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
						{
						string            ErrorNumber  = (string)WebServiceResponseClass.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass SystemResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
						MessageBox.Show( WebweaverErrorMessagesClass.GetErrorMessage(ErrorNumber), SystemResources.GetString("Messenger.ConnectionFailure.Title"),
										MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
					}
				}
				
			catch (Exception Ex)
				{
				// Any exception, whether from transport, casting or integer parsing, is shown with
				// its raw message. Messages parsed before the failure stay in SystemMessageList.
				this.Cursor = Cursors.Default;
				WebweaverResourcesClass SystemResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
				MessageBox.Show( Ex.Message, SystemResources.GetString("Messenger.ConnectionFailure.Title"),
								MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			return ResultList;
			}


		//
		//      Ok Button
		//
		private void OKButtonClick(object sender, System.EventArgs e)
			{
			// Formular schließen
			Close();
			}
		
		
		//
		//      ShowOnlyUnreadSystemMessages CheckBox
		//
		private void ShowOnlyUnreadSystemMessagesCheckBoxCheckedChanged(object sender, System.EventArgs e)
			{
			// Checking unread-only disables both other filter checkboxes and unchecks them. Their
			// handlers then reset and clear the combo boxes, which keeps the three filters
			// mutually exclusive.
			if (ShowOnlyUnreadSystemMessagesCheckBox.Checked.Equals(true))
				{
				ShowOnlyUnreadSystemMessages = true;
				
				ShowOnlyMessagesFromSingleSenderCheckBox.Enabled = false;
				ShowOnlyMessagesFromSingleSourceCheckBox.Enabled = false;
				
				ShowOnlyMessagesFromSingleSenderCheckBox.Checked = false;
				ShowOnlyMessagesFromSingleSourceCheckBox.Checked = false;
				}
			else
				{
				ShowOnlyUnreadSystemMessages = false;
				
				ShowOnlyMessagesFromSingleSenderCheckBox.Enabled = true;
				ShowOnlyMessagesFromSingleSourceCheckBox.Enabled = true;
				}
			
			// The choice is saved at once, so the next time the form opens it starts with the same
			// filter.
			MainForm.WebweaverConfiguration.ShowOnlyUnreadSystemMessages = ShowOnlyUnreadSystemMessages;
			MainForm.WebweaverConfiguration.SaveWebWeaverConfiguration();
			
			// Redraws after the flags are updated. This is also the render path taken when
			// SystemMessagesFormVisibleChanged checks the box.
			ShowSystemMessages();
			}
		
		
		//
		//      Die Auswahl wurde verändert (Auswahl verändert, wenn eine Zeile aktiv wird)
		//
		private void MainListViewSelectedIndexChanged(object sender, System.EventArgs e)
			{
			if (MainListView.SelectedIndices.Count.Equals(0))
				{
				// keine Zeile kann ausgewählt worden sein
				return;
				}
			}
		

		//
		//      Systemmeldung anzeigen
		//
		private void MainListViewDoubleClick(object Sender, System.EventArgs EvArgs)
			{
			// The row's Tag supplies the SystemMessage that is handed to the detail dialog.
			ListViewItem MessageListViewItem = MainListView.SelectedItems[0];
			
			if (MessageListViewItem != null)
				{
				Webweaver.SystemMessage          SystemMessage           = (Webweaver.SystemMessage)MessageListViewItem.Tag;
				Zenrenia.SingleSystemMessageForm SingleSystemMessageForm = new Zenrenia.SingleSystemMessageForm();
				
				SingleSystemMessageForm.SetForm(SystemMessage);
				// The detail form opens modally, so this form waits until it is closed.
				SingleSystemMessageForm.ShowDialog();
				}
			}
		
		
		//
		//      Sortierung der Zeilen - wird von der ListView über ColumnClick ausgelöst
		//
		private void MainListViewColumnClick(object Sender, System.Windows.Forms.ColumnClickEventArgs EvArgs)
			{
			// Neuer Comparer soll noch nicht verwendet werden, daher
			SystemMessageListViewItemComparer.CurrentSortedWay = SystemMessageListViewItemComparer.LastSortedWay;
			
			// Die Liste sortieren
			ListView ListView                       = (ListView)Sender;
			// The comparer is created after CurrentSortedWay has been set to the value the
			// previous click stored in LastSortedWay. That value governs this sort.
			ListView.ListViewItemSorter             = new SystemMessageListViewItemComparer(EvArgs.Column);
			ListView.Sort();
			
			// für das nächste Sortieren eingeben, wie diese Spalte das nächste Mal sortiert werden soll
			if (SystemMessageListViewItemComparer.LastSortedColumn.Equals(EvArgs.Column))
				{
				// Each further click on the same column flips the stored direction: true, false,
				// true and so on. After a click on a different column, LastSortedWay is true, so
				// the next click on that column uses true.
				if (SystemMessageListViewItemComparer.CurrentSortedWay.Equals(true))
					{
					SystemMessageListViewItemComparer.LastSortedWay = false;
					SystemMessageListViewItemComparer.CurrentSortedWay = true;
					}
				else
					{
					SystemMessageListViewItemComparer.LastSortedWay = true;
					SystemMessageListViewItemComparer.CurrentSortedWay = false;
					}
				}
			else
				{
				SystemMessageListViewItemComparer.LastSortedWay = true;
				SystemMessageListViewItemComparer.CurrentSortedWay = false;
				}
			
			// Remembers the column so the next click can tell whether the same column was clicked
			// again.
			SystemMessageListViewItemComparer.LastSortedColumn = EvArgs.Column;
			}
		
		
		//
		//      Systemmeldungen werden nur von einer Person dargestellt
		//
		private void ShowOnlyMessagesFromSingleSenderCheckBoxCheckedChanged(object sender, System.EventArgs e)
			{
			if (ShowOnlyMessagesFromSingleSenderCheckBox.Checked.Equals(true))
				{
				// Sorted is on while the names are added, so they go in alphabetically. It is
				// switched off before the "show all" entry is inserted, so that entry stays at
				// index 0.
				UserComboBox.Enabled = true;
				UserComboBox.Sorted = true;
				
				// liste der Useradressen erstellen
				ArrayList UserList = new ArrayList();
				
				for (int i = 0; i <= SystemMessageList.Count-1; i++)
					{
					Webweaver.SystemMessage SystemMessage = (Webweaver.SystemMessage)SystemMessageList[i];
					
					try
						{
						// Senders are de-duplicated by login, but the display name is what gets
						// listed. Two logins with the same name produce two identical entries.
						if (!SystemMessage.FromUserLogin.Equals("") && (!UserList.Contains(SystemMessage.FromUserLogin)))
							{
							UserList.Add(SystemMessage.FromUserLogin);
							UserComboBox.Items.Add(SystemMessage.FromUserName);
							}
						}
					catch (Exception)
						{
						}
					}
				
				UserComboBox.Sorted = false;
				
				// Einen Eintrag speicher für zum Anzeigen von allen Nachrichten
				WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
				UserComboBox.Items.Insert(0, WebweaverResources.GetString("Webweaver.SystemMessageForm.ShowAll.Text"));				
				
				// Selecting index 0 raises SelectedIndexChanged, which clears
				// ShowOnlyMessagesForSingleUser and redraws only if the view is currently
				// filtered.
				UserComboBox.SelectedIndex = 0;
				
				// Turning on the sender filter switches the source filter off, and that runs the
				// source handler's reset branch.
				ShowOnlyMessagesFromSingleSourceCheckBox.Checked = false;
				}
			else
				{
				UserComboBox.Enabled = false;
				// Index 0 is selected before the items are cleared, so the selection handler still
				// sees the "show all" entry and can redraw the unfiltered list.
				UserComboBox.SelectedIndex = 0;
				
				UserComboBox.Items.Clear();
				
				ShowOnlyMessagesForSingleUser = false;
				}
			}

		
		//
		//      Systemmeldungen werden nur aus einer Quelle angezeigt
		//
		private void ShowOnlyMessagesFromSingleSourceCheckBoxCheckedChanged(object sender, System.EventArgs e)
			{
			if (ShowOnlyMessagesFromSingleSourceCheckBox.Checked.Equals(true))
				{
				// Mirrors the sender filter, but uses group logins and names from the messages'
				// source fields.
				SourceComboBox.Enabled = true;
				SourceComboBox.Sorted = true;
				
				// liste der Groupadressen erstellen
				ArrayList GroupList = new ArrayList();
				
				for (int i = 0; i <= SystemMessageList.Count-1; i++)
					{
					Webweaver.SystemMessage SystemMessage = (Webweaver.SystemMessage)SystemMessageList[i];
					
					try
						{
						// Sources are de-duplicated by group login, and the group's display name
						// is what gets listed.
						if (!SystemMessage.FromGroupLogin.Equals("") && (!GroupList.Contains(SystemMessage.FromGroupLogin)))
							{
							GroupList.Add(SystemMessage.FromGroupLogin);
							SourceComboBox.Items.Add(SystemMessage.FromGroupName);
							}
						}
					catch (Exception)
						{
						}
					}
				
				SourceComboBox.Sorted = false;
				
				// einen Eintrag speichern für das Anzeigen von allen Nachrichten
				WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
				SourceComboBox.Items.Insert(0, WebweaverResources.GetString("Webweaver.SystemMessageForm.ShowAll.Text"));				
				
				SourceComboBox.SelectedIndex = 0;
				
				// Turning on the source filter switches the sender filter off.
				ShowOnlyMessagesFromSingleSenderCheckBox.Checked = false;
				}
			else
				{
				SourceComboBox.Enabled = false;
				// As with the user combo box, index 0 is selected before the items are cleared.
				SourceComboBox.SelectedIndex = 0;
				
				SourceComboBox.Items.Clear();
				
				ShowOnlyMessagesForSingleSource = false;
				}
			}


		//
		//      Wenn ein anderer User ausgewählt wurde, wird hier gehandelt
		//
		private void UserComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
			{
			// checken, ob der Eintrag "Alle anzeigen" ausgewählt wurde
			if (UserComboBox.SelectedIndex > 0)
				{
				// Index 0 is the "show all" entry, so any higher index selects one sender name.
				ShowOnlyMessagesForSingleUser = true;
				}
			else
				{
				ShowOnlyMessagesForSingleUser = false;
				}
			
			if (UserComboBox.SelectedIndex.Equals(0))
				{
				// Returning to "show all" only needs a redraw if the previous render was filtered.
				if (ShowAllSystemMessages.Equals(false))
					{
					ShowSystemMessages();
					}
					// ansonsten brauchen die Nachrichten nicht noch einmal angezeigt zu werden
				}
			else
				{
				ShowSystemMessages();
				}
			}
		
		
		//
		//      Wenn eine andere Sourceadresse ausgewählt wurde, wird hier gehandelt
		//
		private void SourceComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
			{
			// checken, ob der Eintrag "Alle anzeigen" ausgewählt wurde
			if (SourceComboBox.SelectedIndex > 0)
				{
				// Index 0 is the "show all" entry, so any higher index selects one source name.
				ShowOnlyMessagesForSingleSource = true;
				}
			else
				{
				ShowOnlyMessagesForSingleSource = false;
				}
			
			if (SourceComboBox.SelectedIndex.Equals(0))
				{
				// Same shortcut as the user combo box: the view is redrawn only when leaving a
				// filtered state.
				if (ShowAllSystemMessages.Equals(false))
					{
					ShowSystemMessages();
					}
					// ansonsten brauchen die Nachrichten nicht noch einmal angezeigt zu werden
				}
			else
				{
				ShowSystemMessages();
				}
			}
		
		
		//
		//      Zu speichernde Systemnachrichten in Datei speichern
		//
		private void SaveSystemmessagesContextMenuItem1Click(object sender, System.EventArgs e)
			{
			// ein neues SaveFileDialog erstellen
			SaveFileDialog SaveMessagesFileDialog      = new SaveFileDialog();
			
			// FilterIndex is 1-based, so 1 means the text format and 2 means CSV in the loop
			// below.
			SaveMessagesFileDialog.Filter              = "Textdateien (*.txt)|*.txt|CSV-Dateien (*.csv)|*.csv";
			// The dialog starts in the user's personal documents folder.
			SaveMessagesFileDialog.InitialDirectory    = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); 
			
			if (SaveMessagesFileDialog.ShowDialog().Equals(DialogResult.OK))
				{
				// gewählten Dateinamen übernehmen und Systemnachrichten speichern
				
				string SystemmessagesToSave = "";
				
				// Only the rows currently in the ListView are exported, in their displayed order,
				// so active filters and sorting carry over into the file.
				for (int i = 0; i <= MainListView.Items.Count-1; i++)
					{
					Webweaver.SystemMessage Message = (Webweaver.SystemMessage)MainListView.Items[i].Tag;
					
					// Text output separates fields with spaces. The source column is omitted when
					// it is empty, so a server message becomes "date sender message".
					if (SaveMessagesFileDialog.FilterIndex.Equals(1))
						{
						// Leerzeichen bei Txt Datei
						if (!MainListView.Items[i].SubItems[2].Text.Equals(""))
							{
							// Lines end with a bare "\n".
							SystemmessagesToSave = SystemmessagesToSave 
							                     + MainListView.Items[i].SubItems[1].Text + " " 
							                     + MainListView.Items[i].SubItems[2].Text + " "
							                     + MainListView.Items[i].SubItems[3].Text + " "
							                     + MainListView.Items[i].SubItems[4].Text + "\n";
							}
						else
							{
							SystemmessagesToSave = SystemmessagesToSave 
							                     + MainListView.Items[i].SubItems[1].Text + " " 
							                     + MainListView.Items[i].SubItems[3].Text + " "
							                     + MainListView.Items[i].SubItems[4].Text + "\n";
							}
						}
					else
						{
						// Comma bei CSV
						SystemmessagesToSave = SystemmessagesToSave 
						                     + CsvField(MainListView.Items[i].SubItems[1].Text) + ","
						                     + CsvField(MainListView.Items[i].SubItems[2].Text) + ","
						                     + CsvField(MainListView.Items[i].SubItems[3].Text) + ","
						                     + CsvField(MainListView.Items[i].SubItems[4].Text) + "\n";
						}
					}
				
				try
					{
					// The whole file is written in one call. Any failure, such as a bad path or
					// missing access, shows a localised error instead of throwing.
					File.WriteAllText(SaveMessagesFileDialog.FileName, SystemmessagesToSave);
					}
				catch (Exception)
					{
					WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(SystemMessagesForm));
					MessageBox.Show( ResourceManager.GetString("Messenger.SaveMessagesFailure.Text"), ResourceManager.GetString("Messenger.SaveMessagesFailure.Title"),
									  MessageBoxButtons.OK, MessageBoxIcon.Error);									  
					}
				}
			}
		
		
		//
		//      Feld für CSV in Anführungszeichen setzen
		//
		private static string CsvField(string Value)
			{
			// Wraps the value in double quotes and doubles any inner quotes, and a null becomes an
			// empty quoted field. For example, He said "hi" becomes "He said ""hi""".
			return "\"" + (Value ?? "").Replace("\"", "\"\"") + "\"";
			}
		
		
		//
		//      Systemnachrichten in Zwischenablage kopieren
		//
		private void CopySystemmessagesToClipboardContextMenuItemClick(object sender, System.EventArgs e)
			{
			// With no rows shown, nothing is copied and the clipboard is left as it is.
			if (MainListView.Items.Count > 0)
				{
				// alle sichtbaren Systemmeldungen in die Zwischenablage kopieren
				string ClipboardContent = "";
				
				for (int i = 0; i <= MainListView.Items.Count-1; i++)
					{
					Webweaver.SystemMessage Message = (Webweaver.SystemMessage)MainListView.Items[i].Tag;

					// Tabulator beim Kopieren in die Zwischenablage verwenden
					ClipboardContent = ClipboardContent 
					                 + MainListView.Items[i].SubItems[1].Text + "\t"
					                 + MainListView.Items[i].SubItems[2].Text + "\t "
					                 + MainListView.Items[i].SubItems[3].Text + "\t"
					                 + MainListView.Items[i].SubItems[4].Text + "\n";
					}
				
				try
					{
					// Clipboard exceptions, for example when another process holds the clipboard,
					// are swallowed without any message.
					Clipboard.Clear();
					Clipboard.SetText(ClipboardContent);
					}
				catch (Exception)
					{
					}
				}
			}


		//
		//      Anzahl der Systemmeldungen im Kontextmenü überprüfen
		//
		private void MainContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs EvArgs)
			{
			int CountSystemMessages = MainListView.Items.Count;
			
			if (CountSystemMessages.Equals(0))
				{
				// An empty list cancels the context menu, so none of its actions can run without
				// rows.
				EvArgs.Cancel = true;
				}
			
			// ist eine Systemnachricht in der Anzeige ausgewählt worden?
			if (MainListView.SelectedItems.Count.Equals(0))
				{
				// keine Nachricht ausgewählt, dann kann man diese auch nicht löschen
				DeleteSystemmessagesContextMenuItem.Enabled = false;
				}
			else
				{
				// Delete is offered only when at least one row is selected, because deletion works
				// on the selection.
				DeleteSystemmessagesContextMenuItem.Enabled = true;
				}
			}
		
		
		//
		//      Systemmeldungen speichern als Untermenü
		//
		private void SaveSystemmessagesMenuItemClick(object sender, System.EventArgs e)
			{
			// The menu-bar item runs the same save logic as the context menu.
			SaveSystemmessagesContextMenuItem1Click(sender, e);
			}
		
		//
		//      Systemmeldungen in Zwischenablage speichern als Untermenü
		//
		private void CopySystemmessagesMenuItemClick(object sender, System.EventArgs e)
			{
			// The menu-bar item runs the same copy logic as the context menu.
			CopySystemmessagesToClipboardContextMenuItemClick(sender, e);
			}
		
		//
		//      Anzahl der Systemmeldungen im Nachrichtenmenü überprüfen
		//
		private void NewsMenuItemClick(object sender, System.EventArgs e)
			{
			int CountSystemMessages = MainListView.Items.Count;
			
			if (CountSystemMessages.Equals(0))
				{
				// With no rows, save and copy are disabled. The delete item's enabled state is
				// left as it was.
				SaveSystemmessagesMenuItem.Enabled = false;
				CopySystemmessagesMenuItem.Enabled = false;
				}
			else
				{
				SaveSystemmessagesMenuItem.Enabled = true;
				CopySystemmessagesMenuItem.Enabled = true;
			
				// ist eine Systemnachricht in der Anzeige ausgewählt worden?
				if (MainListView.SelectedItems.Count.Equals(0))
					{
					// keine Nachricht ausgewählt, dann kann man diese auch nicht löschen
					DeleteSelectedSystemmessagesMenuItem.Enabled = false;
					}
				else
					{
					// With rows present, delete is enabled only when at least one row is selected.
					DeleteSelectedSystemmessagesMenuItem.Enabled = true;
					}
				}
			}
		
		
		//
		//      gewählte Systemmeldungen löschen
		//
		private void DeleteSystemmessagesContextMenuItemClick(object sender, System.EventArgs e)
			{
			// Delete needs a selection. Without one, the handler does nothing, which also covers
			// the Delete key.
			if (MainListView.SelectedItems.Count > 0)
				{
				// gewählte Systemnachrichten ins ArrayList übernehmen
				ArrayList Id = new ArrayList();
				
				for (int i = 0; i <= MainListView.SelectedItems.Count-1; i++)
					{
					Webweaver.SystemMessage Message = (Webweaver.SystemMessage)MainListView.SelectedItems[i].Tag;
					// The server ids of the selected rows are collected from their Tags, and they
					// are deleted only after the user confirms.
					Id.Add(Message.MessageId);
					}
				
				WebweaverResourcesClass DeleteSystemMessageResourceManager = new WebweaverResourcesClass(typeof(SystemMessagesForm));
				
				if (MessageBox.Show(DeleteSystemMessageResourceManager.GetString("Webweaver.SystemMessagesForm.DeleteSystemmessages.Text"), 
									DeleteSystemMessageResourceManager.GetString("Webweaver.SystemMessagesForm.DeleteSystemmessages.Title"), 
									MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
					{
					// The list is redrawn only after a successful delete, which has already
					// removed the ids from SystemMessageList.
					if (DeleteSystemMessages(Id).Equals(true))
						{
						// Systemmeldungen anzeigen lassen
						ShowSystemMessages();
						}
					}
				}
			}
		
		
		//
		//      Systemmeldungen löschen
		//
		private bool DeleteSystemMessages(ArrayList DeleteIdList)
			{	
			HandleWebWeaverWebServiceResponseClass WebServiceResponseClass = null;
			
			this.Cursor = Cursors.WaitCursor;

			try
				{
				string[][][] RequestData         = null;
				// The request has the same three leading groups as the fetch, plus one
				// delete_message group per id. For example, two ids give five groups, at indices 3
				// and 4.
				RequestData                      = new string[3 + DeleteIdList.Count][][];
				RequestData[0]                   = new string[2][];
				RequestData[1]                   = new string[2][];
				RequestData[2]                   = new string[3][];

				RequestData[0][0]                = new string[2];
				RequestData[0][0][0]             = "method";
				RequestData[0][0][1]             = "set_session";

				RequestData[0][1]                = new string[2];
				RequestData[0][1][0]             = "session_id";
				RequestData[0][1][1]             = MainForm.WebweaverConfiguration.SessionId;

				RequestData[1][0]                = new string[2];
				RequestData[1][0][0]             = "method";
				RequestData[1][0][1]             = "set_options";

				RequestData[1][1]                = new string[2];
				RequestData[1][1][0]             = "output";
				RequestData[1][1][1]             = "serialized";

				RequestData[2][0]                = new string[2];
				RequestData[2][0][0]             = "method";
				RequestData[2][0][1]             = "set_focus";

				RequestData[2][1]                = new string[2];
				RequestData[2][1][0]             = "object";
				RequestData[2][1][1]             = "messages";

				RequestData[2][2]                = new string[2];
				RequestData[2][2][0]             = "login";
				// Unlike the fetch, the login here always comes from the configured Username.
				RequestData[2][2][1]             = MainForm.WebweaverConfiguration.Username;
				
				for (int i = 0; i <= DeleteIdList.Count-1; i++)
					{
					RequestData[3 + i]           = new string[2][];
					RequestData[3 + i][0]        = new string[2];
					RequestData[3 + i][0][0]     = "method";
					RequestData[3 + i][0][1]     = "delete_message";

					RequestData[3 + i][1]        = new string[2];
					RequestData[3 + i][1][0]     = "id";
					RequestData[3 + i][1][1]     = DeleteIdList[i].ToString();
					}

				WebServiceCallerClass WebServiceCallerClass = new WebServiceCallerClass();

				WebServiceResponseClass   = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCallerClass.RequestFunctionFromWebServiceResultObject(RequestData));
				
				if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals(true))
					{
					string SessionId = (string)WebServiceResponseClass.GetParameterValueFromHashTable("session_id");
					// As with the fetch, the returned session id replaces the stored one.
					MainForm.WebweaverConfiguration.SessionId = SessionId;
					
					// SystemMessageList neu füllen
					ArrayList                    UpdatedList         = new ArrayList();
					
					for (int i = 0; i <= SystemMessageList.Count-1; i++)
						{
						Webweaver.SystemMessage SystemMessage = (Webweaver.SystemMessage)SystemMessageList[i];
						
						// Ids are boxed ints, so Contains matches by value. Messages whose id is
						// in the delete list are left out of the new list.
						if (!DeleteIdList.Contains(SystemMessage.MessageId))
							{
							UpdatedList.Add(SystemMessage);
							}
						}
					
					// The pruned copy replaces the list, so the next ShowSystemMessages no longer
					// shows the deleted messages.
					SystemMessageList = UpdatedList;
					
					this.Cursor = Cursors.Default;
					
					return true;
					}
				else
					{
					this.Cursor = Cursors.Default;
		
					// RETRY and RESUME resend the whole delete request recursively with the same
					// ids and return its result.
					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
						{
						// Anfrage wiederholen
						return DeleteSystemMessages(DeleteIdList);
						}

					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
						{
						return DeleteSystemMessages(DeleteIdList);
						}
						
					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
						{
						string            ErrorNumber  = (string)WebServiceResponseClass.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass SystemResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
						MessageBox.Show( WebweaverErrorMessagesClass.GetErrorMessage(ErrorNumber), SystemResources.GetString("Messenger.ConnectionFailure.Title"),
										MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						
					if (WebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
						{
						string            ErrorNumber  = (string)WebServiceResponseClass.GetParameterValueFromHashTable("error");
						WebweaverResourcesClass SystemResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
						MessageBox.Show( WebweaverErrorMessagesClass.GetErrorMessage(ErrorNumber), SystemResources.GetString("Messenger.ConnectionFailure.Title"),
										MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
					
					// Any result other than true ends with false after the error box, if one
					// applies, so the caller does not redraw.
					return false;
					}
				}
				
			catch (Exception Ex)
				{
				this.Cursor = Cursors.Default;
				WebweaverResourcesClass SystemResources = new WebweaverResourcesClass(typeof(SystemMessagesForm));
				MessageBox.Show( Ex.Message, SystemResources.GetString("Messenger.ConnectionFailure.Title"),
								MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				
				// Also reached after an exception, once the error has been shown, so the caller
				// treats it as a failed delete.
				return false;
			}
		
		//
		//      Systemmeldungen löschen Untermenü
		//
		private void DeleteSelectedSystemmessagesMenuItemClick(object sender, System.EventArgs e)
			{
			DeleteSystemmessagesContextMenuItemClick(sender, e);
			}
		
		//
		//      Tastendruckverarbeitung
		//
		private void MainListViewKeyDown(object sender, KeyEventArgs EvArgs)
			{
			// Überprüfen, ob Verknüpfung Systemnachrichten in Zwischenablage kopieren gedrückt worden ist
			if (EvArgs.Control.Equals(true) && EvArgs.KeyCode.Equals(Keys.C))
				{
				// Ctrl+C copies all displayed rows, not only the selected ones.
				CopySystemmessagesToClipboardContextMenuItemClick(sender, EvArgs);
				}
			
			// Überprüfen, ob Delete gedrückt worden ist
			if (EvArgs.KeyCode.Equals(Keys.Delete))
				{
				// The Delete key goes through the menu handler, so the confirmation dialog is
				// still shown.
				DeleteSelectedSystemmessagesMenuItemClick(sender, EvArgs);
				}
			}
		
		//
		//		 Clean-up any resources being used
		//
		protected override void Dispose( bool disposing )
			{
			// Releases the components container, which owns the context menu created in
			// InitializeComponent.
			if( disposing && components != null )
				{
				components.Dispose();
				}
			base.Dispose( disposing );
			}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.MainListView = new System.Windows.Forms.ListView();
			this.NewColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.DateColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.SourceColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.SenderColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.MessageColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.MainContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SaveSystemmessagesContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopySystemmessagesToClipboardContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteSystemmessagesContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.OKButton = new System.Windows.Forms.Button();
			this.ShowOnlyUnreadSystemMessagesCheckBox = new System.Windows.Forms.CheckBox();
			this.ShowOnlyMessagesFromSingleSenderCheckBox = new System.Windows.Forms.CheckBox();
			this.UserComboBox = new System.Windows.Forms.ComboBox();
			this.ShowOnlyMessagesFromSingleSourceCheckBox = new System.Windows.Forms.CheckBox();
			this.SourceComboBox = new System.Windows.Forms.ComboBox();
			this.MainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.NewsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveSystemmessagesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopySystemmessagesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteSelectedSystemmessagesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MainGroupBox.SuspendLayout();
			this.MainContextMenu.SuspendLayout();
			this.MainMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add(this.MainListView);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 27);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(730, 304);
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Systemnachrichten";
			// 
			// MainListView
			// 
			this.MainListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NewColumnHeader,
            this.DateColumnHeader,
            this.SourceColumnHeader,
            this.SenderColumnHeader,
            this.MessageColumnHeader});
			this.MainListView.ContextMenuStrip = this.MainContextMenu;
			this.MainListView.FullRowSelect = true;
			this.MainListView.GridLines = true;
			this.MainListView.Location = new System.Drawing.Point(0, 19);
			this.MainListView.Name = "MainListView";
			this.MainListView.ShowGroups = false;
			this.MainListView.ShowItemToolTips = true;
			this.MainListView.Size = new System.Drawing.Size(724, 279);
			this.MainListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.MainListView.TabIndex = 0;
			this.MainListView.UseCompatibleStateImageBehavior = false;
			this.MainListView.View = System.Windows.Forms.View.Details;
			this.MainListView.SelectedIndexChanged += new System.EventHandler(this.MainListViewSelectedIndexChanged);
			// 
			// NewColumnHeader
			// 
			this.NewColumnHeader.Text = "Neu";
			this.NewColumnHeader.Width = 35;
			// 
			// DateColumnHeader
			// 
			this.DateColumnHeader.Text = "Datum";
			this.DateColumnHeader.Width = 101;
			// 
			// SourceColumnHeader
			// 
			this.SourceColumnHeader.Text = "Quelle";
			this.SourceColumnHeader.Width = 80;
			// 
			// SenderColumnHeader
			// 
			this.SenderColumnHeader.Text = "Von";
			this.SenderColumnHeader.Width = 135;
			// 
			// MessageColumnHeader
			// 
			this.MessageColumnHeader.Text = "Nachricht";
			this.MessageColumnHeader.Width = 322;
			// 
			// MainContextMenu
			// 
			this.MainContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveSystemmessagesContextMenuItem,
            this.CopySystemmessagesToClipboardContextMenuItem,
            this.DeleteSystemmessagesContextMenuItem});
			this.MainContextMenu.Name = "MainContextMenu";
			this.MainContextMenu.Size = new System.Drawing.Size(384, 70);
			// 
			// SaveSystemmessagesContextMenuItem
			// 
			this.SaveSystemmessagesContextMenuItem.Name = "SaveSystemmessagesContextMenuItem";
			this.SaveSystemmessagesContextMenuItem.Size = new System.Drawing.Size(383, 22);
			this.SaveSystemmessagesContextMenuItem.Text = "angezeigte Systemnachrichten speichern";
			this.SaveSystemmessagesContextMenuItem.Click += new System.EventHandler(this.SaveSystemmessagesContextMenuItem1Click);
			// 
			// CopySystemmessagesToClipboardContextMenuItem
			// 
			this.CopySystemmessagesToClipboardContextMenuItem.Name = "CopySystemmessagesToClipboardContextMenuItem";
			this.CopySystemmessagesToClipboardContextMenuItem.Size = new System.Drawing.Size(383, 22);
			this.CopySystemmessagesToClipboardContextMenuItem.Text = "angezeigte Systemnachrichten in die Zwischenablage kopieren";
			this.CopySystemmessagesToClipboardContextMenuItem.Click += new System.EventHandler(this.CopySystemmessagesToClipboardContextMenuItemClick);
			// 
			// DeleteSystemmessagesContextMenuItem
			// 
			this.DeleteSystemmessagesContextMenuItem.Name = "DeleteSystemmessagesContextMenuItem";
			this.DeleteSystemmessagesContextMenuItem.Size = new System.Drawing.Size(383, 22);
			this.DeleteSystemmessagesContextMenuItem.Text = "ausgewählte Systemnachrichten löschen";
			this.DeleteSystemmessagesContextMenuItem.Click += new System.EventHandler(this.DeleteSystemmessagesContextMenuItemClick);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(304, 429);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(112, 23);
			this.OKButton.TabIndex = 6;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// ShowOnlyUnreadSystemMessagesCheckBox
			// 
			this.ShowOnlyUnreadSystemMessagesCheckBox.Location = new System.Drawing.Point(12, 337);
			this.ShowOnlyUnreadSystemMessagesCheckBox.Name = "ShowOnlyUnreadSystemMessagesCheckBox";
			this.ShowOnlyUnreadSystemMessagesCheckBox.Size = new System.Drawing.Size(495, 24);
			this.ShowOnlyUnreadSystemMessagesCheckBox.TabIndex = 1;
			this.ShowOnlyUnreadSystemMessagesCheckBox.Text = "nur ungelesene Systemnachrichten anzeigen";
			this.ShowOnlyUnreadSystemMessagesCheckBox.UseVisualStyleBackColor = true;
			this.ShowOnlyUnreadSystemMessagesCheckBox.CheckedChanged += new System.EventHandler(this.ShowOnlyUnreadSystemMessagesCheckBoxCheckedChanged);
			// 
			// ShowOnlyMessagesFromSingleSenderCheckBox
			// 
			this.ShowOnlyMessagesFromSingleSenderCheckBox.Location = new System.Drawing.Point(12, 362);
			this.ShowOnlyMessagesFromSingleSenderCheckBox.Name = "ShowOnlyMessagesFromSingleSenderCheckBox";
			this.ShowOnlyMessagesFromSingleSenderCheckBox.Size = new System.Drawing.Size(404, 24);
			this.ShowOnlyMessagesFromSingleSenderCheckBox.TabIndex = 2;
			this.ShowOnlyMessagesFromSingleSenderCheckBox.Text = "nur Systemnachrichten von einem bestimmten User anzeigen";
			this.ShowOnlyMessagesFromSingleSenderCheckBox.UseVisualStyleBackColor = true;
			this.ShowOnlyMessagesFromSingleSenderCheckBox.CheckedChanged += new System.EventHandler(this.ShowOnlyMessagesFromSingleSenderCheckBoxCheckedChanged);
			// 
			// UserComboBox
			// 
			this.UserComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.UserComboBox.Enabled = false;
			this.UserComboBox.FormattingEnabled = true;
			this.UserComboBox.Location = new System.Drawing.Point(422, 362);
			this.UserComboBox.Name = "UserComboBox";
			this.UserComboBox.Size = new System.Drawing.Size(202, 21);
			this.UserComboBox.TabIndex = 3;
			this.UserComboBox.SelectedIndexChanged += new System.EventHandler(this.UserComboBoxSelectedIndexChanged);
			// 
			// ShowOnlyMessagesFromSingleSourceCheckBox
			// 
			this.ShowOnlyMessagesFromSingleSourceCheckBox.Location = new System.Drawing.Point(12, 388);
			this.ShowOnlyMessagesFromSingleSourceCheckBox.Name = "ShowOnlyMessagesFromSingleSourceCheckBox";
			this.ShowOnlyMessagesFromSingleSourceCheckBox.Size = new System.Drawing.Size(404, 24);
			this.ShowOnlyMessagesFromSingleSourceCheckBox.TabIndex = 4;
			this.ShowOnlyMessagesFromSingleSourceCheckBox.Text = "nur Systemnachrichten von einer bestimmten Quelle anzeigen";
			this.ShowOnlyMessagesFromSingleSourceCheckBox.UseVisualStyleBackColor = true;
			this.ShowOnlyMessagesFromSingleSourceCheckBox.CheckedChanged += new System.EventHandler(this.ShowOnlyMessagesFromSingleSourceCheckBoxCheckedChanged);
			// 
			// SourceComboBox
			// 
			this.SourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SourceComboBox.Enabled = false;
			this.SourceComboBox.FormattingEnabled = true;
			this.SourceComboBox.Location = new System.Drawing.Point(422, 388);
			this.SourceComboBox.Name = "SourceComboBox";
			this.SourceComboBox.Size = new System.Drawing.Size(202, 21);
			this.SourceComboBox.TabIndex = 5;
			this.SourceComboBox.SelectedIndexChanged += new System.EventHandler(this.SourceComboBoxSelectedIndexChanged);
			// 
			// MainMenuStrip
			// 
			this.MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewsMenuItem});
			this.MainMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.MainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.MainMenuStrip.Name = "MainMenuStrip";
			this.MainMenuStrip.Size = new System.Drawing.Size(754, 24);
			this.MainMenuStrip.TabIndex = 7;
			this.MainMenuStrip.Text = "menuStrip1";
			// 
			// NewsMenuItem
			// 
			this.NewsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveSystemmessagesMenuItem,
            this.CopySystemmessagesMenuItem,
            this.DeleteSelectedSystemmessagesMenuItem});
			this.NewsMenuItem.Name = "NewsMenuItem";
			this.NewsMenuItem.Size = new System.Drawing.Size(76, 20);
			this.NewsMenuItem.Text = "Nachrichten";
			this.NewsMenuItem.Click += new System.EventHandler(this.NewsMenuItemClick);
			// 
			// SaveSystemmessagesMenuItem
			// 
			this.SaveSystemmessagesMenuItem.Name = "SaveSystemmessagesMenuItem";
			this.SaveSystemmessagesMenuItem.Size = new System.Drawing.Size(396, 22);
			this.SaveSystemmessagesMenuItem.Text = "angezeigte Systemnachrichten speichern";
			this.SaveSystemmessagesMenuItem.Click += new System.EventHandler(this.SaveSystemmessagesMenuItemClick);
			// 
			// CopySystemmessagesMenuItem
			// 
			this.CopySystemmessagesMenuItem.Name = "CopySystemmessagesMenuItem";
			this.CopySystemmessagesMenuItem.Size = new System.Drawing.Size(396, 22);
			this.CopySystemmessagesMenuItem.Text = "angezeigte Systemnachrichten in die Zwischenablage übertragen";
			this.CopySystemmessagesMenuItem.Click += new System.EventHandler(this.CopySystemmessagesMenuItemClick);
			// 
			// DeleteSelectedSystemmessagesMenuItem
			// 
			this.DeleteSelectedSystemmessagesMenuItem.Name = "DeleteSelectedSystemmessagesMenuItem";
			this.DeleteSelectedSystemmessagesMenuItem.Size = new System.Drawing.Size(396, 22);
			this.DeleteSelectedSystemmessagesMenuItem.Text = "ausgewählte Systemnachrichten löschen";
			this.DeleteSelectedSystemmessagesMenuItem.Click += new System.EventHandler(this.DeleteSelectedSystemmessagesMenuItemClick);
			// 
			// SystemMessagesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(754, 466);
			this.Controls.Add(this.MainMenuStrip);
			this.Controls.Add(this.ShowOnlyUnreadSystemMessagesCheckBox);
			this.Controls.Add(this.SourceComboBox);
			this.Controls.Add(this.MainGroupBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ShowOnlyMessagesFromSingleSenderCheckBox);
			this.Controls.Add(this.ShowOnlyMessagesFromSingleSourceCheckBox);
			this.Controls.Add(this.UserComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SystemMessagesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop - Systemnachrichten";
			this.MainGroupBox.ResumeLayout(false);
			this.MainContextMenu.ResumeLayout(false);
			this.MainMenuStrip.ResumeLayout(false);
			this.MainMenuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

			}
		}
	}
