/*
 * Runs the messenger window: the contact list, one read-only tab per conversation partner beside
 * the all-messages tab, the compose box with an optional file, and the list of received files. A
 * poll thread fills Plugin.PluginClass.SessionInformation, and UpdateUI then moves a new contact
 * list into MessengerUserList, redraws the list, and drains RecievedMessageList into the
 * all-messages box and the sender's tab before notifying the user. Sending filters the typed text
 * and hands it to SendMessageThread on a background thread. That thread reaches the progress bar
 * through the static helpers, which find the form via PluginClass.QuickMessengerDialog. Received
 * files are fetched in parts by DownloadSessionFile, and every move, resize or splitter drag of a
 * shown window is saved to the plugin settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PriveTix;
using MideTec;

namespace Quickmessenger
{
	/// <summary>
	/// The Quickmessenger window: the contact list (right), one tab per conversation partner beside
	/// the tab with all messages (left, top), the message to write with an optional file (left,
	/// bottom), the received files and a progress bar for sending.
	/// </summary>
	public class MainForm : Form
	{
		#region Controls
		public SplitContainer MainSplitContainer;
		public SplitContainer SplitContainer1;
		public GroupBox MemberListGroupBox;
		public GroupBox RecievedMessagesGroupBox;
		public GroupBox WriteMessageGroupBox;
		public ListView MemberListView;
		public RichTextBox RecievedMessagesTextBox;
		public RichTextBox WriteMessageTextBox;
		public ListBox DownloadFilesBox;
		public Button Speichern;
		public Button SendButton;
		public Button AttachFileButton;
		public Label AttachedFileLabel;
		public ProgressBar MainProgressBar;
		public ContextMenuStrip MemberContextMenu;
		public ToolStripMenuItem FindMembersContextMenuItem;
		public ToolStripMenuItem AddMemberContextMenuItem;
		public ToolStripMenuItem ShowOnlyOnlineContextMenuItem;
		private TabControl RecievedMessagesTabControl;
		private TabPage AllMessagesTabPage;
		private Panel SendPanel;
		private ImageList MiniatureImageList;
		#endregion

		/// <summary>
		/// Set when the contact list must be drawn again at the next UpdateUI.
		/// </summary>
		public bool RedrawMemberList { get; set; }

		/// <summary>
		/// Set when a contact was added in this window.
		/// </summary>
		public bool UserAdded { get; set; }

		/// <summary>
		/// The poll thread of this login.
		/// </summary>
		public QuickMessengerThread CommThread { get; set; }

		/// <summary>
		/// The last "find members" dialog; its SendMessage sends to several members.
		/// </summary>
		public FindOtherMembers FindMembersForm { get; set; }

		/// <summary>
		/// Path picked in AttachFileButtonClick. Null means no attachment. It is cleared as soon as
		/// a send thread takes it.
		/// </summary>
		private string attachedFilePath;
		/// <summary>
		/// The username the open conversation tabs belong to. It starts null, so the first
		/// SetFormText only records the login.
		/// </summary>
		private string shownLogin;
		/// <summary>
		/// Static, so the Elapsed handler is attached to the shared ConfigurationClass.IconTimer at
		/// most once, even if several MainForm instances are created.
		/// </summary>
		private static bool blinkHandlerAdded;

		public MainForm()
		{
			InitializeComponent();
			SetFormText();
			// Each dimension falls back on its own. For example, XSize 0 and YSize 600 give 792 x
			// 600. OnLoad applies the saved size again, but only when both values are positive.
			Size = new Size(Plugin.PluginClass.XSize > 0 ? Plugin.PluginClass.XSize : 792, Plugin.PluginClass.YSize > 0 ? Plugin.PluginClass.YSize : 564);
			Icon = ConfigurationClass.StandardIconForModules;

			// The poll thread marshals UpdateUI through this window, also while it was never shown.
			IntPtr handle = Handle;
			// The thread object is created here but not started by this constructor.
			CommThread = new QuickMessengerThread();
		}

		private void InitializeComponent()
		{
			MainSplitContainer = new SplitContainer();
			SplitContainer1 = new SplitContainer();
			MemberListGroupBox = new GroupBox();
			RecievedMessagesGroupBox = new GroupBox();
			WriteMessageGroupBox = new GroupBox();
			MemberListView = new ListView();
			RecievedMessagesTabControl = new TabControl();
			AllMessagesTabPage = new TabPage();
			RecievedMessagesTextBox = new RichTextBox();
			WriteMessageTextBox = new RichTextBox();
			DownloadFilesBox = new ListBox();
			Speichern = new Button();
			SendButton = new Button();
			AttachFileButton = new Button();
			AttachedFileLabel = new Label();
			SendPanel = new Panel();
			MainProgressBar = new ProgressBar();
			MemberContextMenu = new ContextMenuStrip();
			FindMembersContextMenuItem = new ToolStripMenuItem();
			AddMemberContextMenuItem = new ToolStripMenuItem();
			ShowOnlyOnlineContextMenuItem = new ToolStripMenuItem();
			MiniatureImageList = new ImageList();
			SuspendLayout();
			// 
			// MainSplitContainer: messages left, contacts right
			// 
			MainSplitContainer.Dock = DockStyle.Fill;
			MainSplitContainer.Orientation = Orientation.Vertical;
			MainSplitContainer.Panel1.Controls.Add(SplitContainer1);
			MainSplitContainer.Panel2.Controls.Add(MemberListGroupBox);
			MainSplitContainer.Size = new Size(784, 520);
			MainSplitContainer.SplitterDistance = 470;
			// 
			// SplitContainer1: received messages above, the message to write below
			// 
			SplitContainer1.Dock = DockStyle.Fill;
			SplitContainer1.Orientation = Orientation.Horizontal;
			SplitContainer1.Panel1.Controls.Add(RecievedMessagesGroupBox);
			SplitContainer1.Panel2.Controls.Add(WriteMessageGroupBox);
			SplitContainer1.Size = new Size(470, 520);
			SplitContainer1.SplitterDistance = 350;
			// 
			// RecievedMessagesGroupBox
			// 
			RecievedMessagesGroupBox.Dock = DockStyle.Fill;
			RecievedMessagesGroupBox.Controls.Add(RecievedMessagesTabControl);
			RecievedMessagesGroupBox.Controls.Add(DownloadFilesBox);
			RecievedMessagesGroupBox.Controls.Add(Speichern);
			RecievedMessagesTabControl.Dock = DockStyle.Fill;
			RecievedMessagesTabControl.ShowToolTips = true;
			RecievedMessagesTabControl.TabPages.Add(AllMessagesTabPage);
			RecievedMessagesTabControl.SelectedIndexChanged += new EventHandler(RecievedMessagesTabControlSelectedIndexChanged);
			AllMessagesTabPage.Controls.Add(RecievedMessagesTextBox);
			RecievedMessagesTextBox.Dock = DockStyle.Fill;
			RecievedMessagesTextBox.ReadOnly = true;
			RecievedMessagesTextBox.BackColor = Color.White;
			DownloadFilesBox.Dock = DockStyle.Bottom;
			DownloadFilesBox.Height = 43;
			DownloadFilesBox.Visible = false;
			Speichern.Dock = DockStyle.Bottom;
			Speichern.Height = 24;
			Speichern.Visible = false;
			Speichern.Click += new EventHandler(SpeichernClick);
			// 
			// WriteMessageGroupBox
			// 
			WriteMessageGroupBox.Dock = DockStyle.Fill;
			WriteMessageGroupBox.Controls.Add(WriteMessageTextBox);
			WriteMessageGroupBox.Controls.Add(SendPanel);
			WriteMessageTextBox.Dock = DockStyle.Fill;
			WriteMessageTextBox.KeyDown += new KeyEventHandler(WriteMessageTextBoxKeyDown);
			SendPanel.Dock = DockStyle.Bottom;
			SendPanel.Height = 30;
			SendPanel.Controls.Add(AttachedFileLabel);
			SendPanel.Controls.Add(AttachFileButton);
			SendPanel.Controls.Add(SendButton);
			AttachFileButton.Dock = DockStyle.Left;
			AttachFileButton.Width = 130;
			AttachFileButton.Click += new EventHandler(AttachFileButtonClick);
			AttachedFileLabel.Dock = DockStyle.Fill;
			AttachedFileLabel.TextAlign = ContentAlignment.MiddleLeft;
			SendButton.Dock = DockStyle.Right;
			SendButton.Width = 100;
			SendButton.Click += new EventHandler(SendButtonClick);
			// 
			// MemberListGroupBox
			// 
			MemberListGroupBox.Dock = DockStyle.Fill;
			MemberListGroupBox.Controls.Add(MemberListView);
			MemberListView.Dock = DockStyle.Fill;
			MemberListView.View = View.Details;
			MemberListView.HeaderStyle = ColumnHeaderStyle.None;
			MemberListView.Columns.Add(string.Empty, 280);
			MemberListView.FullRowSelect = true;
			MemberListView.MultiSelect = false;
			MemberListView.ShowItemToolTips = true;
			MemberListView.SmallImageList = MiniatureImageList;
			MemberListView.ContextMenuStrip = MemberContextMenu;
			MemberListView.DoubleClick += new EventHandler(MemberListViewDoubleClick);
			MiniatureImageList.ImageSize = new Size(24, 24);
			MiniatureImageList.ColorDepth = ColorDepth.Depth32Bit;
			// 
			// MemberContextMenu
			// 
			MemberContextMenu.Items.AddRange(new ToolStripItem[] { FindMembersContextMenuItem, AddMemberContextMenuItem, ShowOnlyOnlineContextMenuItem });
			FindMembersContextMenuItem.Click += new EventHandler(FindMembersContextMenuItemClick);
			AddMemberContextMenuItem.Click += new EventHandler(AddMemberContextMenuItemClick);
			ShowOnlyOnlineContextMenuItem.Click += new EventHandler(ShowOnlyOnlineContextMenuItemClick);
			// 
			// MainProgressBar
			// 
			MainProgressBar.Dock = DockStyle.Bottom;
			MainProgressBar.Height = 14;
			MainProgressBar.Visible = false;
			// 
			// MainForm
			// 
			ClientSize = new Size(784, 530);
			Controls.Add(MainSplitContainer);
			Controls.Add(MainProgressBar);
			StartPosition = FormStartPosition.Manual;
			Name = "MainForm";
			FormClosing += new FormClosingEventHandler(MainFormClosing);
			SizeChanged += new EventHandler(QuickmessengerMoved);
			MainSplitContainer.SplitterMoved += new SplitterEventHandler(SplitterMoved);
			SplitContainer1.SplitterMoved += new SplitterEventHandler(SplitterMoved);
			ResumeLayout(false);
		}

		#region Texts
		/// <summary>
		/// Title (the signed-in user) and all captions in the current language.
		/// </summary>
		public void SetFormText()
		{
			ConfigurationClass configuration = ConfigurationClass.WebweaverConfiguration;
			// Another user logged in: the conversations of the last one go.
			if (shownLogin != configuration.username)
			{
				shownLogin = configuration.username;
				// AllMessagesTabPage is added first in InitializeComponent, so it sits at index 0.
				// Removing index 1 until one page is left keeps only that tab.
				while (RecievedMessagesTabControl.TabPages.Count > 1)
				{
					RecievedMessagesTabControl.TabPages.RemoveAt(1);
				}
				RecievedMessagesTextBox.Clear();
				DownloadFilesBox.Items.Clear();
				DownloadFilesBox.Visible = false;
				Speichern.Visible = false;
			}
			// The title is the plugin name, " - ", the real name, then the login in parentheses.
			Text = WebweaverResources.GetString("Quickmessenger.PluginName.Text") + " - " + configuration.userNameInReality + " (" + configuration.username + ")";
			MemberListGroupBox.Text = WebweaverResources.GetString("Messenger.MemberListGroupBox.Text");
			RecievedMessagesGroupBox.Text = WebweaverResources.GetString("Messenger.RecievedMessagesGroupBox.Text");
			WriteMessageGroupBox.Text = WebweaverResources.GetString("Messenger.WriteMessageGroupBox.Text");
			AllMessagesTabPage.Text = WebweaverResources.GetString("Messenger.AllMessagesTab.Text");
			SendButton.Text = WebweaverResources.GetString("Messenger.SendButton.Text");
			AttachFileButton.Text = WebweaverResources.GetString("Messenger.AttachFileButton.Text");
			Speichern.Text = WebweaverResources.GetString("Messenger.SaveFileButton.Text");
			FindMembersContextMenuItem.Text = WebweaverResources.GetString("Messenger.FindOtherMembersFormTitle.Text");
			AddMemberContextMenuItem.Text = WebweaverResources.GetString("Quickmessenger.AddNewMemberFormTitle.Text");
			ShowOnlyOnlineContextMenuItem.Text = WebweaverResources.GetString("Messenger.FindOtherMembersForm.ShowOnlyOnlineCheckBox.Text");
		}
		#endregion

		#region Tabs
		public TabControl GetRecievedMessagesTabControl()
		{
			return RecievedMessagesTabControl;
		}

		public TabPage GetRecievedMessagesTabControlSelectedTab()
		{
			return RecievedMessagesTabControl.SelectedTab;
		}

		/// <summary>
		/// The conversation tab of a login (ToolTipText = login, Text = real name), created when
		/// missing.
		/// </summary>
		public TabPage OpenConversationTab(string login, string name, bool select)
		{
			TabPage page = null;
			// Tabs are matched by ToolTipText, because Text can carry the unread marker. The loop
			// does not break, so if two tabs hold the same login, the last one is returned.
			foreach (TabPage tp in RecievedMessagesTabControl.TabPages)
			{
				if (tp != AllMessagesTabPage && tp.ToolTipText == login)
				{
					page = tp;
				}
			}
			if (page == null)
			{
				page = new TabPage(name);
				page.ToolTipText = login;
				RichTextBox box = new RichTextBox();
				box.Dock = DockStyle.Fill;
				box.ReadOnly = true;
				box.BackColor = Color.White;
				// A new box takes the shared message font only when one is set. Otherwise it keeps
				// the default font.
				if (QuickmessengerData.messageFont != null)
				{
					box.Font = QuickmessengerData.messageFont;
				}
				// The box is the page's only control. ShowMessage relies on this when it casts
				// Controls[0] to RichTextBox.
				page.Controls.Add(box);
				RecievedMessagesTabControl.TabPages.Add(page);
			}
			if (select)
			{
				RecievedMessagesTabControl.SelectedTab = page;
			}
			return page;
		}

		private void RecievedMessagesTabControlSelectedIndexChanged(object sender, EventArgs e)
		{
			// A tab that is looked at has no unread messages any more.
			TabPage page = RecievedMessagesTabControl.SelectedTab;
			if (page != null)
			{
				// Only the marker with its leading space is removed, so a name that merely
				// contains the marker text elsewhere keeps it.
				page.Text = page.Text.Replace(" " + WebweaverResources.GetString("Messenger.NewMessageMarkerInTab.Text"), string.Empty);
			}
		}

		private static void AppendMessage(RichTextBox box, string header, string text, int color)
		{
			// Mono drops the colours of a box whose window is made after they were set (a window
			// or tab not shown yet): the window is made first.
			IntPtr boxHandle = box.Handle;
			// The caret goes to the end with nothing selected, so the header is appended after the
			// existing text and drawn black.
			box.SelectionStart = box.TextLength;
			box.SelectionLength = 0;
			box.SelectionColor = Color.Black;
			box.AppendText(header);
			// Only the text gets the colour: it is selected after appending, as the send thread does.
			int start = box.TextLength;
			box.AppendText(text + Environment.NewLine);
			box.SelectionStart = start;
			box.SelectionLength = box.TextLength - start;
			// The int is read as 0xAARRGGBB, so the configured value carries its own alpha byte.
			box.SelectionColor = Color.FromArgb(color);
			// Deselecting at the end keeps later appends from inheriting the message colour.
			box.SelectionStart = box.TextLength;
			box.SelectionLength = 0;
			box.ScrollToCaret();
		}
		#endregion

		#region Contacts
		private QuickMessengerUser FindContact(string login)
		{
			QuickMessengerSessionInformation info = Plugin.PluginClass.SessionInformation;
			// A missing session or list gives null, the same as an unknown login. The first
			// contact with an equal login is returned.
			if (info != null && info.MessengerUserList != null)
			{
				foreach (QuickMessengerUser user in info.MessengerUserList)
				{
					if (user != null && user.Login == login)
					{
						return user;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Draws the contact list (sorted by name; offline contacts grey or left out when only
		/// online contacts are shown).
		/// </summary>
		public void ShowMemberList()
		{
			QuickMessengerUser[] users = Plugin.PluginClass.SessionInformation == null ? null : Plugin.PluginClass.SessionInformation.MessengerUserList;
			MemberListView.BeginUpdate();
			MemberListView.Items.Clear();
			// Images are cleared and added again in list order, so Count - 1 is the index of the
			// image just added. Contacts without a thumbnail get no ImageIndex.
			MiniatureImageList.Images.Clear();
			if (users != null)
			{
				// Sort gets a shallow copy, so the session's own array keeps its order even if
				// Sort reorders its argument in place.
				foreach (QuickMessengerUser user in QuickMessengerUser.Sort((QuickMessengerUser[])users.Clone()))
				{
					if (user == null || (Plugin.PluginClass.ShowOnlyOnlineUsers && !user.IsOnline))
					{
						continue;
					}
					ListViewItem item = new ListViewItem(user.RealUserName);
					item.Tag = user;
					item.ToolTipText = user.Login;
					item.ForeColor = user.IsOnline ? Color.Black : Color.Gray;
					if (Plugin.PluginClass.showUserMiniaturePictures && user.ThumbnailImage != null)
					{
						MiniatureImageList.Images.Add(user.ThumbnailImage);
						item.ImageIndex = MiniatureImageList.Images.Count - 1;
					}
					MemberListView.Items.Add(item);
				}
			}
			MemberListView.EndUpdate();
			ShowOnlyOnlineContextMenuItem.Checked = Plugin.PluginClass.ShowOnlyOnlineUsers;
			// Both flags are reset here, so UpdateUI does not draw the list again until the next
			// change.
			RedrawMemberList = false;
			UserAdded = false;
		}

		private void MemberListViewDoubleClick(object sender, EventArgs e)
		{
			if (MemberListView.SelectedItems.Count > 0)
			{
				// Tag holds the QuickMessengerUser that ShowMemberList stored with the item.
				QuickMessengerUser user = (QuickMessengerUser)MemberListView.SelectedItems[0].Tag;
				OpenConversationTab(user.Login, user.RealUserName, true);
				WriteMessageTextBox.Focus();
			}
		}

		private void FindMembersContextMenuItemClick(object sender, EventArgs e)
		{
			// Not modal: the dialog hides itself after sending, and its SendMessage is used after that.
			if (FindMembersForm != null)
			{
				// The previous dialog is disposed before a new one replaces it, so at most one
				// search dialog is kept.
				FindMembersForm.Dispose();
			}
			FindMembersForm = new FindOtherMembers();
			FindMembersForm.Show();
		}

		private void AddMemberContextMenuItemClick(object sender, EventArgs e)
		{
			AddNewMember dialog = new AddNewMember();
			// Both checks are needed: the dialog result alone does not prove that the service
			// returned a user.
			if (dialog.ShowDialog(this) == DialogResult.OK && dialog.NewUser != null)
			{
				QuickMessengerSessionInformation info = Plugin.PluginClass.SessionInformation;
				// The contact array is rebuilt with the new user appended. NewRecievedUserList
				// gets the same array, so if UpdateUI copies it over MessengerUserList before the
				// poll thread supplies another list, the added contact survives.
				List<QuickMessengerUser> users = new List<QuickMessengerUser>(info.MessengerUserList);
				users.Add(dialog.NewUser);
				info.MessengerUserList = users.ToArray();
				info.NewRecievedUserList = info.MessengerUserList;
				UserAdded = true;
				ShowMemberList();
			}
			dialog.Dispose();
		}

		private void ShowOnlyOnlineContextMenuItemClick(object sender, EventArgs e)
		{
			// The toggle is saved at once and the list redrawn. ShowMemberList then syncs the menu
			// check mark.
			Plugin.PluginClass.ShowOnlyOnlineUsers = !Plugin.PluginClass.ShowOnlyOnlineUsers;
			Plugin.PluginClass.SaveSettings();
			ShowMemberList();
		}

		/// <summary>
		/// Windows: a small window for each contact that came online or went offline.
		/// </summary>
		private static void NotifyStatusChanges(QuickMessengerUser[] oldList, QuickMessengerUser[] newList)
		{
			if (WebweaverConfigurationClass.osVersion != "Windows" || !Plugin.PluginClass.ShowStatusChangeInNotifyWindow || oldList == null || newList == null)
			{
				return;
			}
			// Every new entry is compared with every old entry by login. A contact present in only
			// one of the lists raises no window, and one window appears per changed contact.
			foreach (QuickMessengerUser newUser in newList)
			{
				foreach (QuickMessengerUser oldUser in oldList)
				{
					if (newUser != null && oldUser != null && newUser.Login == oldUser.Login && newUser.IsOnline != oldUser.IsOnline)
					{
						TestNotifyWindow.NotifyWindow notify = new TestNotifyWindow.NotifyWindow();
						notify.Text = WebweaverResources.GetString(newUser.IsOnline ? "Messenger.StatusChangeNotifyWindowOnline.Text" : "Messenger.StatusChangeNotifyWindowOffline.Text").Replace("%1", newUser.RealUserName);
						notify.Notify();
					}
				}
			}
		}
		#endregion

		#region Poll results
		/// <summary>
		/// Runs on the window's thread after each poll: takes over a changed contact list, shows
		/// the received messages and tells the user about them.
		/// </summary>
		public static void UpdateUI()
		{
			MainForm form = Plugin.PluginClass.QuickMessengerDialog;
			QuickMessengerSessionInformation info = Plugin.PluginClass.SessionInformation;
			// Also called when the window or session is gone. It then returns without touching
			// anything.
			if (form == null || form.IsDisposed || info == null)
			{
				return;
			}
			if (QuickmessengerData.GUIChange)
			{
				// The flag is cleared first. The old list is passed to NotifyStatusChanges before
				// it is replaced, because after the assignment both lists would be the same.
				QuickmessengerData.GUIChange = false;
				NotifyStatusChanges(info.MessengerUserList, info.NewRecievedUserList);
				info.MessengerUserList = info.NewRecievedUserList;
				form.RedrawMemberList = true;
			}
			if (form.RedrawMemberList || form.UserAdded)
			{
				form.ShowMemberList();
			}
			// The queue is copied first, then exactly that many entries are removed from its
			// front. Messages added to the end after the copy stay for the next call.
			List<QuickMessage> messages = new List<QuickMessage>(info.RecievedMessageList);
			info.RecievedMessageList.RemoveRange(0, messages.Count);
			foreach (QuickMessage message in messages)
			{
				form.ShowMessage(message);
			}
			if (messages.Count > 0)
			{
				// Only the newest message drives the notification. Three messages give one
				// balloon, showing the third message's text.
				form.NotifyNewMessages(messages[messages.Count - 1]);
			}
		}

		private void ShowMessage(QuickMessage message)
		{
			// The login is shown when the sender is not among the contacts.
			string name = message.SenderLogin;
			QuickMessengerUser sender = FindContact(message.SenderLogin);
			if (sender != null)
			{
				name = sender.RealUserName;
			}
			// For example "Anna 14:05: ". The time is the local short time of the current culture.
			string header = name + " " + message.TimeStamp.ToLocalTime().ToShortTimeString() + ": ";
			string text = message.MessageText;
			if (!string.IsNullOrEmpty(message.MessageFileID))
			{
				// The file text follows on a new line only when there is message text. With no
				// text, it stands alone.
				text += (string.IsNullOrEmpty(text) ? string.Empty : Environment.NewLine) + message.MessageFileText;
				// The message object itself is the list item, so SpeichernClick reads its file id
				// and name from it.
				DownloadFilesBox.Items.Add(message);
				DownloadFilesBox.Visible = true;
				Speichern.Visible = true;
			}
			AppendMessage(RecievedMessagesTextBox, header, text, WebweaverConfigurationClass.recieveMessageColor);
			// System messages appear only in the all-messages box and open no tab.
			if (message.SystemMessage)
			{
				return;
			}
			TabPage page = OpenConversationTab(message.SenderLogin, name, false);
			AppendMessage((RichTextBox)page.Controls[0], header, text, WebweaverConfigurationClass.recieveMessageColor);
			string marker = " " + WebweaverResources.GetString("Messenger.NewMessageMarkerInTab.Text");
			// The marker is added when the tab is not being looked at or the window is hidden. The
			// EndsWith check stops several messages from stacking markers.
			if ((page != RecievedMessagesTabControl.SelectedTab || !IsShown()) && !page.Text.EndsWith(marker))
			{
				page.Text += marker;
			}
		}

		private bool IsShown()
		{
			// A window left Visible with Opacity 0 counts as hidden. NotifyNewMessages sets
			// Opacity back to 1 on Windows.
			return Visible && Opacity > 0;
		}

		private void NotifyNewMessages(QuickMessage last)
		{
			// Taken before Show, so the blinking check below uses the state from before the window
			// was opened.
			bool wasShown = IsShown();
			if (Plugin.PluginClass.openWindowAtNewMessages && !wasShown)
			{
				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					Opacity = 1.0;
				}
				Show();
				BringToFront();
				Plugin.PluginClass.PluginState = true;
			}
			// Balloon, blinking tray icon and sound are options of the Windows version.
			if (WebweaverConfigurationClass.osVersion != "Windows")
			{
				return;
			}
			if (Plugin.PluginClass.showNewMessageAsBalloonTip && ConfigurationClass.TrayIcon != null)
			{
				// The balloon timeout is 5000 milliseconds, and it shows the window title with the
				// last message's text.
				ConfigurationClass.TrayIcon.ShowBalloonTip(5000, Text, last.MessageText, ToolTipIcon.Info);
			}
			if (Plugin.PluginClass.showBlinkingIconAtNewMessages && !wasShown && ConfigurationClass.TrayIcon != null)
			{
				if (!blinkHandlerAdded)
				{
					blinkHandlerAdded = true;
					ConfigurationClass.IconTimer.Elapsed += new System.Timers.ElapsedEventHandler(IconTimerElapsed);
				}
				// The timer runs on after this call. Each tick swaps the tray icon in
				// IconTimerElapsed.
				ConfigurationClass.IconTimer.Enabled = true;
			}
			if (Plugin.PluginClass.PLaySoundAtNewMessages)
			{
				SystemSounds.Asterisk.Play();
			}
		}

		private static void IconTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// StartPlugin stops the timer and sets the normal icon again.
			NotifyIconEx trayIcon = ConfigurationClass.TrayIcon;
			// Each tick alternates between the normal icon and the system information icon.
			trayIcon.Icon = trayIcon.Icon == trayIcon.NormalIcon ? SystemIcons.Information : trayIcon.NormalIcon;
		}
		#endregion

		#region Sending
		public void SetWriteMessageTextBox(string text)
		{
			if (InvokeRequired)
			{
				// Invoke blocks the calling thread until the text is set on the window's thread.
				Invoke(new Action<string>(SetWriteMessageTextBox), text);
				return;
			}
			WriteMessageTextBox.Text = text;
		}

		private void WriteMessageTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+Enter sends.
			if (e.KeyCode == Keys.Enter && e.Control)
			{
				// SuppressKeyPress keeps the Enter from adding a line break to the text being
				// sent.
				e.SuppressKeyPress = true;
				SendButtonClick(sender, EventArgs.Empty);
			}
		}

		private void AttachFileButtonClick(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				attachedFilePath = dialog.FileName;
				AttachedFileLabel.Text = Path.GetFileName(attachedFilePath);
			}
			dialog.Dispose();
		}

		/// <summary>
		/// The login to send to: the selected conversation tab, else the selected contact (whose
		/// tab is then opened, so that the sent text lands in it); null when there is none.
		/// </summary>
		private string GetReceiverLogin()
		{
			TabPage page = RecievedMessagesTabControl.SelectedTab;
			if (page != null && page != AllMessagesTabPage)
			{
				return page.ToolTipText;
			}
			if (MemberListView.SelectedItems.Count > 0)
			{
				QuickMessengerUser user = (QuickMessengerUser)MemberListView.SelectedItems[0].Tag;
				OpenConversationTab(user.Login, user.RealUserName, true);
				return user.Login;
			}
			return null;
		}

		private void SendButtonClick(object sender, EventArgs e)
		{
			// The right "messenger" alone allows receiving only.
			if (Plugin.PluginClass.messengerRight == "messenger")
			{
				MessageBox.Show(WebweaverResources.GetString("Messenger.SendingIsNotAvaiable.Text"), WebweaverResources.GetString("Messenger.SendingIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Control characters other than tab and line breaks are dropped.
			StringBuilder text = new StringBuilder();
			foreach (char c in WriteMessageTextBox.Text.Trim())
			{
				if (c == '\t' || c == '\n' || c == '\r' || c > 31)
				{
					text.Append(c);
				}
			}
			// With no text and no file, the click does nothing and shows no message.
			if (text.Length == 0 && string.IsNullOrEmpty(attachedFilePath))
			{
				return;
			}
			string login = GetReceiverLogin();
			if (login == null)
			{
				MessageBox.Show(WebweaverResources.GetString("Messenger.SelectReceiver.Text"), WebweaverResources.GetString("Messenger.SelectReceiver.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			Cursor = Cursors.WaitCursor;
			// The flag is set before the send thread exists.
			Plugin.PluginClass.SessionInformation.ThreadIsInWork = true;
			SendMessageThread sendThread = new SendMessageThread(login, text.ToString(), attachedFilePath, MainProgressBar);
			// The attachment is cleared as soon as the thread has it, whatever the outcome of the
			// send.
			attachedFilePath = null;
			AttachedFileLabel.Text = string.Empty;
			Thread thread = new Thread(new ThreadStart(sendThread.StartSendThread));
			// A background thread does not keep the process alive when the program ends.
			thread.IsBackground = true;
			thread.Start();
		}
		#endregion

		#region Progress bar (callable from any thread)
		private static void OnForm(Action<MainForm> action)
		{
			MainForm form = Plugin.PluginClass.QuickMessengerDialog;
			// A missing or disposed window makes every progress bar call a no-op.
			if (form == null || form.IsDisposed)
			{
				return;
			}
			if (form.InvokeRequired)
			{
				// Invoke runs the action synchronously on the window's thread, passing the form as
				// its argument.
				form.Invoke(action, form);
			}
			else
			{
				action(form);
			}
		}

		public static void MainProgressBarVisible(bool visible)
		{
			OnForm(form => form.MainProgressBar.Visible = visible);
		}

		public static void SetMaximumMainProgressBar(int maximum)
		{
			OnForm(form => form.MainProgressBar.Maximum = maximum);
		}

		public static void SetMainProgressBarValue(int value)
		{
			// Values above Maximum are capped. With Maximum 100, a value of 130 shows 100.
			OnForm(form => form.MainProgressBar.Value = Math.Min(value, form.MainProgressBar.Maximum));
		}

		public static void IncrementMainProgressBar()
		{
			// Increments stop at Maximum instead of throwing.
			OnForm(form => form.MainProgressBar.Value = Math.Min(form.MainProgressBar.Value + 1, form.MainProgressBar.Maximum));
		}
		#endregion

		#region Received files
		private void SpeichernClick(object sender, EventArgs e)
		{
			// Without a selection, the first received file is saved. An empty list does nothing.
			QuickMessage message = (QuickMessage)(DownloadFilesBox.SelectedItem ?? (DownloadFilesBox.Items.Count > 0 ? DownloadFilesBox.Items[0] : null));
			if (message == null)
			{
				return;
			}
			SaveFileDialog dialog = new SaveFileDialog();
			// The received file name is offered as the default.
			dialog.FileName = message.MessageFile;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				Cursor = Cursors.WaitCursor;
				// The download runs on the window's thread, so the window does not respond until
				// it ends.
				bool saved = DownloadSessionFile(message.MessageFileID, dialog.FileName);
				Cursor = Cursors.Default;
				if (!saved)
				{
					MessageBox.Show(WebweaverResources.GetString("Messenger.ConnectionFailure.Text"), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// The entry is removed only after a successful save, so a failed file stays in
					// the list for another try.
					DownloadFilesBox.Items.Remove(message);
					DownloadFilesBox.Visible = DownloadFilesBox.Items.Count > 0;
					Speichern.Visible = DownloadFilesBox.Visible;
				}
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Saves a received file (a session file of the user) to path, fetched in parts of
		/// MainFileEntry.upAndDownloadPartSize; false when a request fails.
		/// </summary>
		public static bool DownloadSessionFile(string id, string path)
		{
			try
			{
				// FileMode.Create truncates an existing file at the chosen path.
				using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					// Size starts at 1 so the loop runs at least once. The real size comes from
					// the first reply.
					long size = 1;
					for (long offset = 0; offset < size; )
					{
						string[][][] dataObject = new string[4][][];
						dataObject[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
						dataObject[1] = DataTypes.SetOptions(string.Empty);
						dataObject[2] = DataTypes.SetFocus("session_files", string.Empty);
						// Each request asks for one part from offset, at most
						// upAndDownloadPartSize bytes long.
						dataObject[3] = new string[][] { new string[] { "method", "get_file" }, new string[] { "id", id }, new string[] { "offset", offset.ToString() }, new string[] { "limit", MainFileEntry.upAndDownloadPartSize.ToString() } };
						HandleWebWeaverWebServiceResponse result = new HandleWebWeaverWebServiceResponse(new WebServiceCaller().RequestFunctionFromWebServiceResultObject(dataObject));
						if (!result.GetParameterBoolFromHashTable("result"))
						{
							return false;
						}
						// The session id from each reply is stored and used by the next request.
						ConfigurationClass.WebweaverConfiguration.sessionId = (string)result.GetParameterValueFromHashTable("session_id");
						Hashtable file = (Hashtable)result.GetParameterValueFromHashTable("file");
						byte[] data = Convert.FromBase64String(file["data"].ToString());
						stream.Write(data, 0, data.Length);
						// With a size of 250000 and a part size of 100000, offsets run 0, 100000,
						// 200000. The third part brings 50000 bytes and offset reaches 250000,
						// ending the loop.
						size = long.Parse(file["size"].ToString());
						offset += data.Length;
						// A reply without bytes ends the loop, so a short file on the server
						// cannot make it request forever.
						if (data.Length == 0)
						{
							break;
						}
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		#region Window
		protected override void OnLoad(EventArgs e)
		{
			// The settings are read after the window was created, so the saved place applies here.
			base.OnLoad(e);
			// The size applies only when both saved values are positive. The location always
			// applies, even 0, 0.
			if (Plugin.PluginClass.XSize > 0 && Plugin.PluginClass.YSize > 0)
			{
				Size = new Size(Plugin.PluginClass.XSize, Plugin.PluginClass.YSize);
			}
			Location = new Point(Plugin.PluginClass.XStartPos, Plugin.PluginClass.YStartPos);
		}

		private void MainFormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing only hides the window (PluginClass.QuickMessengerFrameClosed), unless the
			// program ends.
			if (!WebweaverConfigurationClass.WebWeaverDesktopClosing && e.CloseReason == CloseReason.UserClosing)
			{
				// Other close reasons, such as a system shutdown, close the window normally.
				e.Cancel = true;
			}
		}

		private void SplitterMoved(object sender, SplitterEventArgs e)
		{
			QuickmessengerMoved(sender, e);
		}

		/// <summary>
		/// Saves place, size and splitters of the shown window.
		/// </summary>
		public void QuickmessengerMoved(object sender, EventArgs e)
		{
			// A hidden window saves nothing, so its bounds cannot overwrite the stored ones.
			if (!IsShown())
			{
				return;
			}
			Plugin.PluginClass.IsMaximized = WindowState == FormWindowState.Maximized;
			// Place and size are kept only in the Normal state, so the maximized bounds do not
			// replace the restore bounds.
			if (WindowState == FormWindowState.Normal)
			{
				Plugin.PluginClass.XStartPos = Location.X;
				Plugin.PluginClass.YStartPos = Location.Y;
				Plugin.PluginClass.XSize = Width;
				Plugin.PluginClass.YSize = Height;
			}
			Plugin.PluginClass.lastHorinzontalSplitterPosition = MainSplitContainer.SplitterDistance;
			Plugin.PluginClass.lastVertkalSplitterPosition = SplitContainer1.SplitterDistance;
			// Settings are written on every move, resize and splitter event of a shown window.
			Plugin.PluginClass.SaveSettings();
		}
		#endregion
	}
}
