/*
 * Drives the panel module's main window. SetForm loads every panel's file structure from the
 * server into FileInformation, ShowFolderTree turns its root folders into a tree of FolderTreeNode
 * objects, and selecting a node sets SelectedFolderLogin and the member right and lists that
 * folder's files through ShowFiles. Folder and file actions from menus, buttons and drag and drop
 * call the static FolderEntry, FileEntry, DownloadThread and UploadThread helpers with the
 * selected login and folder id, then rebuild the tree or the list from FileInformation. A file's
 * folder is its id up to the last '/', and an id without '/' stands for a panel root. The last
 * region lets transfer threads reach the list, icons, cursor, dialogs and status strip through
 * Invoke on the window's thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MideTec;
using Plugin;
using PriveTix;

namespace Panel
{
	/// <summary>
	/// Main window of the panel: one root per panel (own login and each membership with a panel right), the folder
	/// tree of its "panel" folder on the left and the files of the selected folder on the right.
	/// </summary>
	public partial class MainForm : Form
	{
		#region Variables

		/// <summary>
		/// Starts empty and is not assigned anywhere in this class.
		/// </summary>
		public static string TempPath = string.Empty;
		/// <summary>
		/// Nothing clears this flag, so files opened from the panel are always watched for changes.
		/// </summary>
		public static bool IsLicensed = true;
		/// <summary>
		/// Right of the user in the selected panel: "client_admin" in the own panel, else the last
		/// member right starting with "client" in that institution ("" when there is none).
		/// </summary>
		public static string MemberRightsInSelectedFolderLogin = string.Empty;
		/// <summary>
		/// These lists are static, so each exists once in the process and is shared by every
		/// MainForm; this class only fills TempDragedFiles and the three file system lists below.
		/// </summary>
		public static List<string> OpenFileList = new List<string>();
		/// <summary>
		/// Every temp file handed to a drag out of the list is appended here by
		/// FileListViewItemDrag; nothing in this class removes entries.
		/// </summary>
		public static List<string> TempDragedFiles = new List<string>();
		/// <summary>
		/// Logins of the panels to load: the own username first, then each membership login with a
		/// client right, without duplicates. Its order also fixes the order of the roots in the
		/// tree.
		/// </summary>
		public static List<string> AllFileSystems = new List<string>();
		/// <summary>
		/// Together with errorFileSystems this splits AllFileSystems by whether GetFileStructure
		/// succeeded for that login.
		/// </summary>
		public static List<string> DownloadedFileSystems = new List<string>();
		public static List<string> errorFileSystems = new List<string>();
		public static List<SynchronizeFileEntry> SynchronizeFileList = new List<SynchronizeFileEntry>();
		public static List<ThreadObject> FileCheckList = new List<ThreadObject>();
		/// <summary>
		/// File type text per extension, filled when a file of that extension is listed.
		/// </summary>
		public static Dictionary<string, string> WindowsFileDescriptionHashTable = new Dictionary<string, string>();

		/// <summary>
		/// Extensions that are only opened after a question (DownloadRiskyFileExtensions).
		/// </summary>
		private static readonly string[] riskyFileExtensions = { ".exe", ".com", ".bat", ".cmd", ".pif", ".scr", ".msi", ".vbs", ".vbe", ".js", ".jse", ".wsf", ".wsh", ".hta", ".cpl", ".reg", ".jar", ".lnk", ".ps1", ".sh" };

		/// <summary>
		/// Replaced by a new instance on every SetForm; its rootNodes and allFiles are the data
		/// that the tree and the file list are rebuilt from after each change.
		/// </summary>
		public WebweaverFileInformation FileInformation { get; set; }
		/// <summary>
		/// Login of the panel whose node is selected. It stays empty until the first selection,
		/// which is why the create, upload, search and drag handlers return early on an empty
		/// value.
		/// </summary>
		public string SelectedFolderLogin { get; set; }
		/// <summary>
		/// Set only by ShowFiles and already resolved: when the selected node's id has no '/', it
		/// holds the id from GetPanelRootFolderId instead.
		/// </summary>
		public string IdOfCurrentShowedFolder { get; set; }
		/// <summary>
		/// Key (extension, or file id for a miniature) of each picture in the file icon lists, in the
		/// same order.
		/// </summary>
		public List<string> UsedExtensionsList { get; set; }

		/// <summary>
		/// Exposes the designer's folder picture list; the tree uses pictures 0 and 1 for
		/// subfolders and 2 for panel roots.
		/// </summary>
		public ImageList FolderIconList
		{
			get { return folderIconList; }
		}

		/// <summary>
		/// Paths of the last drop, kept until a drop menu item is chosen; both menu handlers reset
		/// it to an empty array so a later choice finds no paths left.
		/// </summary>
		private string[] droppedFiles = new string[0];
		/// <summary>
		/// True only while the DoDragDrop call in FileListViewItemDrag runs, so
		/// FileListViewDragEnter refuses the list's own files.
		/// </summary>
		private bool fileDragStarted;

		/// <summary>
		/// Delegate types for Invoke, so these methods can be called from other threads and run
		/// themselves again on the window's thread.
		/// </summary>
		private delegate FileListView GetFileListViewCallBack();
		private delegate ImageList GetFileIconListCallBack();
		private delegate void IncrementMainProgressBarCallBack();
		private delegate void MainStatusStripRefreshCallBack();
		private delegate void ShowFilesCallBack(string folderId);

		#endregion

		/// <summary>
		/// Sets the state properties, builds the controls, loads every visible text from
		/// WebweaverResources by key and wires the remaining event handlers.
		/// </summary>
		public MainForm()
		{
			SelectedFolderLogin = string.Empty;
			IdOfCurrentShowedFolder = string.Empty;
			UsedExtensionsList = new List<string>();
			FileInformation = new WebweaverFileInformation();
			InitializeComponent();
			// The host's module icon, which GetFileIcon also uses as its first fallback.
			Icon = Webweaver.MainForm.StandardIconForModules;
			// Anchoring keeps the option bar stretched across the width and the split container
			// filling the window when it is resized.
			MainOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			MainSplitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Text = WebweaverResources.GetString("Panel.MainFormTitle.Text");
			RefreshFileStructureLabel.Text = WebweaverResources.GetString("Filestorage.RefreshFileStructureLabel.Text");
			CreateFolderLabel.Text = WebweaverResources.GetString("Filestorage.CreateFolderLabel.Text");
			UploadFileLabel.Text = WebweaverResources.GetString("Filestorage.UploadFileLabel.Text");
			DownloadSelectionLabel.Text = WebweaverResources.GetString("Filestorage.DownloadSelection.Text");
			DeleteSelectionLabel.Text = WebweaverResources.GetString("Filestorage.DeleteSelectionLabel.Text");
			ChangeViewLabel.Text = WebweaverResources.GetString("Filestorage.ChangeViewLabel.Text");
			FolderInformationContextMenuItem.Text = WebweaverResources.GetString("Filestorage.FolderInformationContextMenuItem.Text");
			CreateFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.CreateFolderContextMenuItem.Text");
			CopyFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.CopyFolderContextMenuItem.Text");
			ChangeFolderDescriptionToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.ChangeDescriptionToolStripMenuItem.Text");
			DeleteFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.DeleteFolderContextMenuItem.Text");
			RenameFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.RenameFolderContextMenuItem.Text");
			MoveFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.MoveFolderContextMenuItem.Text");
			MoveFolderDirectlyToolStripMenuItem.Text = WebweaverResources.GetString("Panel.MoveFolderDirectlyToolStripMenuItem.Text");
			CopyFolderDirectlyToolStripMenuItem.Text = WebweaverResources.GetString("Panel.CopyFolderDirectlyToolStripMenuItem.Text");
			SearchFileToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.SearchFileInCurrentFilestorageToolStripMenuItem.Text");
			FileInformationContextMenuItem.Text = WebweaverResources.GetString("Filestorage.FileInformationContextMenuItem.Text");
			RefreshViewToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.RefreshViewToolStripMenuItem.Text");
			CreateFolderToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.CreateFolderToolStripMenuItem.Text");
			DownloadSelectionToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.DownloadSelectionToolStripMenuItem.Text");
			UploadFileToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.UploadFileToolStripMenuItem.Text");
			ChangeDescriptionBearbeitenToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.ChangeDescriptionToolStripMenuItem.Text");
			DeleteSelectionToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.DeleteSelectionToolStripMenuItem.Text");
			RenameFileToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.RenameFileToolStripMenuItem.Text");
			MoveFileDirectlyContextMenuItem.Text = WebweaverResources.GetString("Panel.MoveFileDirectlyContextMenuItem.Text");
			CopyFileDirectllyToolStripMenuItem.Text = WebweaverResources.GetString("Panel.CopyFileDirectlyToolStripMenuItem.Text");
			FileNameColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileNameColumnHeader.Text");
			FileSizeColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileSizeColumnHeader.Text");
			FileTypeColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileTypeColumnHeader.Text");
			FileCreatedColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileCreatedColumnHeader.Text");
			FileChangedColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileChangedColumnHeader.Text");
			FileChangedPersonColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileChangedPersonColumnHeader.Text");
			FileDescriptionColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileDescriptionColumnHeader.Text");
			DetailsToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.DetailsToolStripMenuItem.Text");
			LargeFormatToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.LargeIconsToolStripMenuItem.Text");
			DropHereToolStripMenuItem.Text = WebweaverResources.GetString("Panel.DropHereToolStripMenuItem.Text");
			AbortDropToolStripMenuItem.Text = WebweaverResources.GetString("Panel.AbortDropToolStripMenuItem.Text");
			RefreshButtonToolTip.SetToolTip(RefreshFileStructureButton, WebweaverResources.GetString("Filestorage.RefreshButton.ToolTip.Text"));
			CreateFolderToolTip.SetToolTip(CreateFolderButton, WebweaverResources.GetString("Filestorage.CreateFolderToolTip.Text"));
			UploadFileToolTip.SetToolTip(UploadFileButton, WebweaverResources.GetString("Filestorage.UploadFileToolTip.Text"));
			DownloadSelectionToolTip.SetToolTip(DownloadSelectionButton, WebweaverResources.GetString("Filestorage.DownloadSelectionToolTip.Text"));
			DeleteSelectionToolTip.SetToolTip(DeleteSelectionButton, WebweaverResources.GetString("Filestorage.DeleteSelectionToolTip.Text"));
			ChangeFileViewsToolTip.SetToolTip(ChangeFileViewsButton, WebweaverResources.GetString("Filestorage.ChangeFileViewsToolTip.Text"));
			StatusText.Text = WebweaverResources.GetString("Filestorage.Ready.Text");
			// Default picture for a selected node; ShowFolderTree sets its own indexes on every
			// node it creates.
			folderTreeView.SelectedImageIndex = 1;

			// Items the designer left without handler
			FolderInformationContextMenuItem.Click += FolderInformationContextMenuItemClick;
			FileInformationContextMenuItem.Click += FileInformationContextMenuItemClick;
			RefreshViewToolStripMenuItem.Click += RefreshFileStructureButtonClick;
			DownloadSelectionToolStripMenuItem.Click += DownloadSelectionButtonClick;
			UploadFileToolStripMenuItem.Click += UploadFileButtonClick;
			DetailsToolStripMenuItem.Click += DetailsToolStripMenuItemClick;
			LargeFormatToolStripMenuItem.Click += LargeFormatToolStripMenuItemClick;
			DropHereToolStripMenuItem.Click += DropHereToolStripMenuItemClick;
			AbortDropToolStripMenuItem.Click += AbortDropToolStripMenuItemClick;
			fileListView.DoubleClick += FileListViewDoubleClick;
			fileListView.ItemDrag += FileListViewItemDrag;
			fileListView.DragEnter += FileListViewDragEnter;
			fileListView.DragDrop += FileListViewDragDrop;
			fileListView.AfterLabelEdit += FileListViewAfterLabelEdit;
			fileListView.ColumnClick += FileListViewColumnClick;
			fileListView.NewFilesUploaded += FileListViewNewFilesUploaded;
			folderTreeView.BeforeLabelEdit += FolderTreeViewBeforeLabelEdit;
			folderTreeView.AfterLabelEdit += FolderTreeViewAfterLabelEdit;
			MainSplitContainer.SplitterMoved += MainSplitContainerSplitterMoved;
			// Move and Resize share one handler that writes the geometry to PluginClass.
			Move += MainFormMoveOrResize;
			Resize += MainFormMoveOrResize;
			// Closing by the user is turned into hiding, see MainFormClosing.
			FormClosing += MainFormClosing;
		}

		#region Form

		/// <summary>
		/// Restores the stored geometry, splitter position and list view mode when the window
		/// loads.
		/// </summary>
		private void MainFormLoad(object sender, EventArgs e)
		{
			// Without stored settings the size is 0 and the designer's geometry stays.
			if (PluginClass.XSize > 0 && PluginClass.YSize > 0)
			{
				Location = new Point(PluginClass.XStartPos, PluginClass.YStartPos);
				Size = new Size(PluginClass.XSize, PluginClass.YSize);
			}
			try
			{
				// SplitterDistance throws when the stored value does not fit the current width or
				// the panels' minimum sizes, so a bad value is only logged and the designer's
				// distance stays.
				MainSplitContainer.SplitterDistance = PluginClass.lastSplitterPosition;
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
			}
			// Also ticks the matching view menu item.
			SetFileListViewMode(PluginClass.fileListViewMode);
		}

		private void MainFormMoveOrResize(object sender, EventArgs e)
		{
			// Hidden, minimized and maximized windows are not recorded, so the stored values come
			// from the normal window and a restore brings back the last normal bounds.
			if (!Visible || WindowState != FormWindowState.Normal)
				return;
			PluginClass.XStartPos = Location.X;
			PluginClass.YStartPos = Location.Y;
			PluginClass.XSize = Size.Width;
			PluginClass.YSize = Size.Height;
		}

		private void MainSplitContainerSplitterMoved(object sender, SplitterEventArgs e)
		{
			PluginClass.lastSplitterPosition = MainSplitContainer.SplitterDistance;
		}

		/// <summary>
		/// Closing the window stops the module; the form is kept for the next start.
		/// </summary>
		private void MainFormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a close by the user becomes hiding; a close for shutdown, application exit or
			// any other reason goes ahead.
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			e.Cancel = true;
			Hide();
			// Tells the plugin the module is no longer running.
			PluginClass.PluginState = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Loads the panels (own login and every membership with a "client" right) from the server, creates a missing
		/// "panel" folder and shows the tree again, keeping the selected folder when it still exists.
		/// </summary>
		public void SetForm()
		{
			// The wait cursor and the loading text are shown before the server calls, and the
			// strip is repainted at once because the calls block the window's thread.
			Cursor = Cursors.WaitCursor;
			StatusText.Text = WebweaverResources.GetString("Panel.FileStructureIsLoading.Text");
			mainStatusStrip.Refresh();
			// The selection is saved first because the tree is cleared and rebuilt, and
			// ShowFolderTree selects it again by login and id.
			string login = SelectedFolderLogin;
			string folderId = IdOfCurrentShowedFolder;
			FileInformation = new WebweaverFileInformation();
			// New list objects rather than cleared ones, so code still holding the old lists keeps
			// their previous contents.
			AllFileSystems = new List<string>();
			DownloadedFileSystems = new List<string>();
			errorFileSystems = new List<string>();
			// The own login goes in first, so its root comes first in the tree.
			AllFileSystems.Add(ConfigurationClass.WebweaverConfiguration.username);
			foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
			{
				// Only memberships with a right starting with "client" become panels, and a login
				// listed twice is loaded once.
				if (GetMemberRights(institution.Login) != string.Empty && !AllFileSystems.Contains(institution.Login))
					AllFileSystems.Add(institution.Login);
			}
			foreach (string fileSystem in AllFileSystems)
			{
				// A failed download does not stop the loop: the login goes to errorFileSystems and
				// the next one is tried.
				if (FileInformation.GetFileStructure(fileSystem))
					DownloadedFileSystems.Add(fileSystem);
				else
					errorFileSystems.Add(fileSystem);
				// Runs after each download attempt, for failed logins as well.
				FileInformation.CreateLocalFileSystemStructure(fileSystem);
			}
			// Selects the saved folder again, or the first root when that folder is gone.
			ShowFolderTree(login, folderId);
			StatusText.Text = WebweaverResources.GetString("Filestorage.Ready.Text");
			Cursor = Cursors.Default;
		}

		#endregion

		#region Folder tree

		/// <summary>
		/// Builds the tree from FileInformation.rootNodes and selects the given folder, or the first
		/// root.
		/// </summary>
		private void ShowFolderTree(string login, string folderId)
		{
			// BeginUpdate stops repainting during the rebuild; Clear throws away the old nodes, so
			// any reference to them is stale afterwards.
			folderTreeView.BeginUpdate();
			folderTreeView.Nodes.Clear();
			// The roots in the order of AllFileSystems: a rebuilt root comes last in rootNodes.
			List<FolderData> roots = new List<FolderData>(FileInformation.rootNodes);
			// Sorts by position in AllFileSystems. Example: AllFileSystems [own, A, B] and
			// rootNodes [A, own, B] give own, A, B. A root whose login is not in the list gets -1
			// and sorts before all others.
			roots.Sort(delegate (FolderData x, FolderData y) { return AllFileSystems.IndexOf(x.Login).CompareTo(AllFileSystems.IndexOf(y.Login)); });
			foreach (FolderData root in roots)
			{
				// The constructor puts the login in Name and an empty FolderId, which the next
				// line overwrites with the root folder's own id so CheckForFolderSelection can
				// match it.
				FolderTreeNode rootNode = new FolderTreeNode(root.Login, root.FolderName, root.FolderInformation.Description);
				rootNode.FolderId = root.FolderInformation.Id;
				rootNode.ImageIndex = 2;
				rootNode.SelectedImageIndex = 2;
				// The whole subtree is built before the root is added to the view.
				FindSubFolders(ref rootNode, root);
				folderTreeView.Nodes.Add(rootNode);
			}
			folderTreeView.EndUpdate();
			// Setting SelectedNode raises AfterSelect, which updates the menus and lists the
			// files; with no roots no selection event comes, so the list is emptied here.
			if (!CheckForFolderSelection(login, folderId, folderTreeView.Nodes))
			{
				if (folderTreeView.Nodes.Count > 0)
					folderTreeView.SelectedNode = folderTreeView.Nodes[0];
				else
					fileListView.Items.Clear();
			}
			// Opens the selected node so its subfolders show; does nothing when nothing is
			// selected.
			folderTreeView.SelectedNode?.Expand();
		}

		/// <summary>
		/// Adds a node for each subfolder in the order of FolderEntries and recurses into it before
		/// adding it, so each node arrives with its complete subtree.
		/// </summary>
		public void FindSubFolders(ref FolderTreeNode node, FolderData folder)
		{
			foreach (FolderData subFolder in folder.FolderEntries)
			{
				FolderTreeNode subNode = new FolderTreeNode(subFolder);
				subNode.ImageIndex = 0;
				subNode.SelectedImageIndex = 1;
				FindSubFolders(ref subNode, subFolder);
				node.Nodes.Add(subNode);
			}
		}

		/// <summary>
		/// Selects the node of the folder (login and id) in nodes or below; false if there is none.
		/// </summary>
		public bool CheckForFolderSelection(string login, string folderId, TreeNodeCollection nodes)
		{
			// Searches depth first in display order and the first node matching both login and id
			// wins; the cast in foreach throws on any node that is not a FolderTreeNode.
			foreach (FolderTreeNode node in nodes)
			{
				if (node.FolderLogin == login && node.FolderId == folderId)
				{
					folderTreeView.SelectedNode = node;
					// Expands the ancestors and scrolls so the selected folder is in view after a
					// rebuild.
					node.EnsureVisible();
					return true;
				}
				if (CheckForFolderSelection(login, folderId, node.Nodes))
					return true;
			}
			return false;
		}

		private FolderTreeNode SelectedFolderNode()
		{
			// Null when nothing is selected; each caller in this class checks for that.
			return (FolderTreeNode)folderTreeView.SelectedNode;
		}

		/// <summary>
		/// Runs on every selection, including those made by ShowFolderTree, so login, member right,
		/// menu states and the listed files follow the selected node.
		/// </summary>
		private void FolderTreeViewAfterSelect(object sender, TreeViewEventArgs e)
		{
			FolderTreeNode node = (FolderTreeNode)e.Node;
			// Roots stand for whole panels: they can be shown, downloaded and copied, but not
			// renamed, moved, deleted or given a description.
			bool isRoot = node.Parent == null;
			SelectedFolderLogin = node.FolderLogin;
			MemberRightsInSelectedFolderLogin = GetMemberRights(node.FolderLogin);
			FolderInformationContextMenuItem.Enabled = true;
			CreateFolderContextMenuItem.Enabled = true;
			CopyFolderContextMenuItem.Enabled = true;
			ChangeFolderDescriptionToolStripMenuItem.Enabled = !isRoot;
			DeleteFolderContextMenuItem.Enabled = !isRoot;
			RenameFolderContextMenuItem.Enabled = !isRoot;
			MoveFolderContextMenuItem.Enabled = !isRoot;
			MoveFolderDirectlyToolStripMenuItem.Enabled = !isRoot;
			// Copying to another panel needs at least two loaded panels.
			CopyFolderDirectlyToolStripMenuItem.Enabled = FileInformation.rootNodes.Count > 1;
			ShowFiles(node.FolderId);
		}

		/// <summary>
		/// Example: for a membership with the rights client_read, editor, client_write the result
		/// is client_write, as each later match overwrites the earlier one. A login that is neither
		/// the own name nor a membership gives an empty string, which SetForm reads as no panel.
		/// </summary>
		public static string GetMemberRights(string login)
		{
			if (login == ConfigurationClass.WebweaverConfiguration.username)
				return "client_admin";
			string rights = string.Empty;
			foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
			{
				if (institution.Login != login)
					continue;
				foreach (string right in institution.MemberRights)
				{
					if (right.StartsWith("client"))
						rights = right;
				}
			}
			return rights;
		}

		/// <summary>
		/// A folder picked in SelectFolderInCurrentPanelForm; a root node stands for the panel's
		/// root folder. null when the dialog was cancelled.
		/// </summary>
		private string SelectTargetFolder(string login, bool folderMode)
		{
			SelectFolderInCurrentPanelForm form = new SelectFolderInCurrentPanelForm(login, folderMode);
			// Cancel and an empty pick both give null, which every caller reads as doing nothing.
			if (form.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(form.SelectedFolderId))
				return null;
			// Example: a picked id holding '/' comes back unchanged; a picked root, whose id is
			// the login, is replaced by GetPanelRootFolderId(login), and a null from that lookup
			// is also read as cancelled.
			return form.SelectedFolderId.Contains("/") ? form.SelectedFolderId : FileInformation.GetPanelRootFolderId(login);
		}

		/// <summary>
		/// Offers the other loaded panels; the chosen login is handed to copy.
		/// </summary>
		private void ShowOtherPanelsMenu(Action<string> copy)
		{
			// A new menu is built on each call from the loaded roots, leaving out the selected
			// panel.
			ContextMenuStrip panelMenu = new ContextMenuStrip();
			foreach (FolderData root in FileInformation.rootNodes)
			{
				// Copied into a variable of the loop body so each menu item's delegate hands on
				// its own login.
				string login = root.Login;
				if (login != SelectedFolderLogin)
					panelMenu.Items.Add(root.FolderName, null, delegate { copy(login); });
			}
			panelMenu.Show(Cursor.Position);
		}

		/// <summary>
		/// Creates a subfolder in the folder whose files are shown, then rebuilds the tree with
		/// that folder still selected.
		/// </summary>
		private void CreateFolderButtonClick(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(SelectedFolderLogin))
				return;
			NewFolder form = new NewFolder();
			form.SetForm(IdOfCurrentShowedFolder);
			if (form.ShowDialog(this) != DialogResult.OK)
				return;
			StatusText.Text = WebweaverResources.GetString("Panel.FolderIsCreating.Text");
			mainStatusStrip.Refresh();
			// A null result means nothing was created and the tree is left as it is; the status
			// text goes back to ready either way.
			if (FolderEntry.CreateFolder(IdOfCurrentShowedFolder, SelectedFolderLogin, form.NewFolderNameTextBox.Text, form.DescriptionTextBox.Text) != null)
				ShowFolderTree(SelectedFolderLogin, IdOfCurrentShowedFolder);
			StatusText.Text = WebweaverResources.GetString("Filestorage.Ready.Text");
		}

		private void CreateFolderContextMenuItemClick(object sender, EventArgs e)
		{
			CreateFolderButtonClick(sender, e);
		}

		private void CreateFolderToolStripMenuItemClick(object sender, EventArgs e)
		{
			CreateFolderButtonClick(sender, e);
		}

		private void FolderInformationContextMenuItemClick(object sender, EventArgs e)
		{
			FolderTreeNode node = SelectedFolderNode();
			if (node == null)
				return;
			// A root gets the panel-wide information dialog, which takes no folder id.
			if (node.Parent == null)
			{
				RootFolderInformation rootForm = new RootFolderInformation();
				rootForm.SetForm();
				rootForm.ShowDialog(this);
				return;
			}
			FolderInformation form = new FolderInformation();
			form.SetForm(node.FolderId, node.FolderLogin);
			form.ShowDialog(this);
		}

		/// <summary>
		/// "Download folder": the folder with its subfolders into a chosen local folder.
		/// </summary>
		private void CopyFolderContextMenuItemClick(object sender, EventArgs e)
		{
			FolderTreeNode node = SelectedFolderNode();
			if (node == null)
				return;
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;
			// The download goes into a folder named after the node's label inside the chosen
			// folder; CreateDirectory does nothing when it already exists.
			string localPath = Path.Combine(dialog.SelectedPath, node.Text);
			Directory.CreateDirectory(localPath);
			Cursor = Cursors.WaitCursor;
			// Runs on the window's thread, so the window does not respond until the call returns.
			FolderEntry.DownloadFolder(node.FolderLogin, node.FolderId, localPath, true);
			Cursor = Cursors.Default;
		}

		private void ChangeFolderDescriptionToolStripMenuItemClick(object sender, EventArgs e)
		{
			FolderTreeNode node = SelectedFolderNode();
			if (node == null || node.Parent == null)
				return;
			EnterDescription form = new EnterDescription();
			form.SetForm(node.FolderId, string.Empty, true);
			if (form.ShowDialog(this) != DialogResult.OK)
				return;
			StatusText.Text = WebweaverResources.GetString("Filestorage.FolderDescriptionIsChanging.Text");
			mainStatusStrip.Refresh();
			// Only the tooltip changes on success; the tree is not rebuilt.
			if (FolderEntry.ChangeFolderDescription(node.FolderLogin, node.FolderId, form.DescriptionTextBox.Text))
				node.ToolTipText = form.DescriptionTextBox.Text;
			StatusText.Text = WebweaverResources.GetString("Filestorage.Ready.Text");
		}

		/// <summary>
		/// An empty folder is deleted at once; one with contents only when the settings allow
		/// deleting folders that are not clean.
		/// </summary>
		private void DeleteFolderContextMenuItemClick(object sender, EventArgs e)
		{
			FolderTreeNode node = SelectedFolderNode();
			if (node == null || node.Parent == null)
				return;
			if (MessageBox.Show(WebweaverResources.GetString("Panel.DeleteFolderQuestion.Text").Replace("%1", node.Text), WebweaverResources.GetString("Panel.DeleteQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			bool deleted;
			// ContainsElements chooses between the two server calls; note the argument order
			// differs, login first for DeleteFolderAndSubfolders and folder id first for
			// DeleteFolder.
			if (FileInformation.ContainsElements(node.FolderId, node.FolderLogin))
			{
				if (PluginClass.OnlyDeleteCleanFolders)
				{
					MessageBox.Show(WebweaverResources.GetString("Panel.FolderIsNotEmpty.Text").Replace("%1", node.Text), WebweaverResources.GetString("Panel.FolderIsNotEmpty.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				deleted = FolderEntry.DeleteFolderAndSubfolders(node.FolderLogin, node.FolderId);
			}
			else
			{
				deleted = FolderEntry.DeleteFolder(node.FolderId, node.FolderLogin);
			}
			if (deleted)
				ShowFolderTree(node.FolderLogin, ((FolderTreeNode)node.Parent).FolderId);
		}

		private void RenameFolderContextMenuItemClick(object sender, EventArgs e)
		{
			FolderTreeNode node = SelectedFolderNode();
			// Starting the edit raises BeforeLabelEdit, and finishing it AfterLabelEdit, where the
			// new name is sent.
			if (node != null && node.Parent != null)
				node.BeginEdit();
		}

		private void FolderTreeViewBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// The root stands for the whole panel and keeps its name.
			e.CancelEdit = e.Node.Parent == null;
		}

		private void FolderTreeViewAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			FolderTreeNode node = (FolderTreeNode)e.Node;
			// The tree is built again from the changed data, not from the edited label.
			e.CancelEdit = true;
			// Nothing is sent for a cancelled edit (null label), an empty name, an unchanged name
			// or a root.
			if (string.IsNullOrEmpty(e.Label) || e.Label == node.Text || node.Parent == null)
				return;
			string login = node.FolderLogin;
			string newId = node.FolderId.Substring(0, node.FolderId.LastIndexOf(',') + 1) + e.Label;
			// The rebuild is queued with BeginInvoke so the tree's nodes are not cleared while its
			// own label edit event is still running.
			if (FolderEntry.ChangeFolderName(login, node.FolderId, e.Label))
				BeginInvoke(new MethodInvoker(delegate { ShowFolderTree(login, newId); }));
		}

		private void MoveFolderContextMenuItemClick(object sender, EventArgs e)
		{
			// The context menu entry takes the same path as the direct move.
			MoveFolderDirectlyToolStripMenuItemClick(sender, e);
		}

		/// <summary>
		/// Moves the selected folder to another folder of the same panel.
		/// </summary>
		private void MoveFolderDirectlyToolStripMenuItemClick(object sender, EventArgs e)
		{
			FolderTreeNode node = SelectedFolderNode();
			if (node == null || node.Parent == null)
				return;
			string target = SelectTargetFolder(node.FolderLogin, true);
			// Refuses the folder itself and anything below it. Example with folder p/a: targets
			// p/a and p/a/b are refused, p/ab is allowed because the test adds '/'.
			if (target == null || target == node.FolderId || target.StartsWith(node.FolderId + "/"))
				return;
			// The server call takes an ArrayList of ids; here it holds just the one folder.
			ArrayList folderIds = new ArrayList();
			folderIds.Add(node.FolderId);
			FolderEntry.MoveFoldersDirectly(node.FolderLogin, folderIds, target);
			// Afterwards the target folder is selected, not the moved folder.
			ShowFolderTree(node.FolderLogin, target);
		}

		private void CopyFolderDirectlyToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The login of the chosen panel arrives in CopyFolderToPanel.
			if (SelectedFolderNode() != null)
				ShowOtherPanelsMenu(CopyFolderToPanel);
		}

		private void CopyFolderToPanel(string login)
		{
			FolderTreeNode node = SelectedFolderNode();
			// The target folder is picked in the chosen panel, not in the panel the folder comes
			// from.
			string target = SelectTargetFolder(login, true);
			if (node == null || target == null)
				return;
			Cursor = Cursors.WaitCursor;
			FolderEntry.CopyFolderDirectly(node.FolderId, node.FolderLogin, target, login);
			Cursor = Cursors.Default;
			// The source folder stays selected after the copy.
			ShowFolderTree(node.FolderLogin, node.FolderId);
		}

		private void SearchFileToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(SelectedFolderLogin))
				return;
			// The search dialog gets no arguments from here.
			FileSearch form = new FileSearch();
			form.ShowDialog(this);
		}

		#endregion

		#region File list

		/// <summary>
		/// Lists the files of one folder of the selected panel; a folder id without "/" stands for
		/// the panel's root folder.
		/// </summary>
		public void ShowFiles(string folderId)
		{
			// Marshals to the window's thread so transfer threads can call it; everything below
			// runs only there.
			if (InvokeRequired)
			{
				Invoke(new ShowFilesCallBack(ShowFiles), folderId);
				return;
			}
			// A null id or one without '/' is replaced by GetPanelRootFolderId of the selected
			// login, and a null result from that becomes the empty string.
			if (folderId == null || !folderId.Contains("/"))
				folderId = FileInformation.GetPanelRootFolderId(SelectedFolderLogin) ?? string.Empty;
			IdOfCurrentShowedFolder = folderId;
			fileListView.BeginUpdate();
			fileListView.Items.Clear();
			foreach (FileEntry file in FileInformation.allFiles)
			{
				// A file belongs to the folder whose id is everything before its last '/'.
				// Example: the id p/docs/a.txt gives folder p/docs, so the file shows only while
				// p/docs is listed and only for the file's own login.
				if (file.Login != SelectedFolderLogin || file.Id.Substring(0, file.Id.LastIndexOf('/')) != folderId)
					continue;
				string extension = Path.GetExtension(file.FileName);
				// Must run before the item is built: it adds the extension to
				// WindowsFileDescriptionHashTable, whose indexer below would throw for an unseen
				// extension.
				int imageIndex = GetFileImageIndex(file, extension);
				// Line breaks become spaces so the description fits one cell.
				string description = StringHandler.ReplaceNewline(file.Description, " ");
				// Cells follow the column order name, size, type, created, changed, changed by,
				// description; dates are shown in local time with the general short pattern "g".
				ListViewItem item = new ListViewItem(new string[] {
					file.FileName,
					StringHandler.GetSizeLabel(string.Empty, file.FileSize),
					WindowsFileDescriptionHashTable[extension],
					file.CreationUser.Date.ToLocalTime().ToString("g"),
					file.ModifiedUser.Date.ToLocalTime().ToString("g"),
					file.ModifiedUser.Name,
					description }, imageIndex);
				// Name is the file id, used by SelectFile, SelectedFileIds and the rename; Tag
				// holds the FileEntry for opening, descriptions and copies.
				item.Name = file.Id;
				item.Tag = file;
				// With no description the tooltip falls back to the file name.
				item.ToolTipText = string.IsNullOrEmpty(description) ? file.FileName : description;
				fileListView.Items.Add(item);
			}
			fileListView.EndUpdate();
			// The list was refilled with nothing selected, so the file menu items are reset to
			// match.
			FileListViewSelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Index of the file's picture in both file icon lists: its miniature, or the icon of its
		/// extension; new pictures are added on first use.
		/// </summary>
		private int GetFileImageIndex(FileEntry file, string extension)
		{
			// Data, when present, is read as a picture; bytes that are no picture are only logged
			// and the extension icon is used.
			Image miniature = null;
			if (file.Data != null)
			{
				try
				{
					miniature = Image.FromStream(new MemoryStream(file.Data));
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				}
			}
			if (!WindowsFileDescriptionHashTable.ContainsKey(extension))
				WindowsFileDescriptionHashTable.Add(extension, new FileEntry().CreateWindowsFileDescription(extension));
			// A miniature is keyed by file id, as each differs; other files share one entry per
			// extension. Example: the first .txt file adds index n and every later .txt file gets
			// n again.
			string key = miniature != null ? file.Id : extension;
			int index = UsedExtensionsList.IndexOf(key);
			if (index >= 0)
				return index;
			// Both lists get one picture per key, so an index means the same in each; the details
			// list gets the small extension icon even for a miniature.
			fileIconList.Images.Add(miniature ?? GetFileIcon(extension, false).ToBitmap());
			detailsFileIconList.Images.Add(GetFileIcon(extension, true));
			UsedExtensionsList.Add(key);
			return UsedExtensionsList.Count - 1;
		}

		/// <summary>
		/// Asks for the small or large icon of the extension; on null or an exception the module
		/// icon is returned, or the system application icon when that is null too.
		/// </summary>
		private static Icon GetFileIcon(string extension, bool small)
		{
			try
			{
				Icon icon = small ? FileEntry.GetSmallIconFromExtension(extension) : FileEntry.GetIconFromExtension(extension);
				if (icon != null)
					return icon;
			}
			catch (Exception ex)
			{
				// Outside Windows the icon of WebWeaver.exe is asked for, and Mono reads no icon
				// out of an .exe.
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
			}
			return Webweaver.MainForm.StandardIconForModules ?? SystemIcons.Application;
		}

		/// <summary>
		/// Selects only the item whose Name is the file id and clears every other selection; an
		/// unknown id leaves nothing selected.
		/// </summary>
		public void SelectFile(string fileId)
		{
			foreach (ListViewItem item in fileListView.Items)
			{
				item.Selected = item.Name == fileId;
				if (item.Selected)
					item.EnsureVisible();
			}
			fileListView.Focus();
		}

		/// <summary>
		/// Ids in the order of SelectedItems.
		/// </summary>
		private List<string> SelectedFileIds()
		{
			List<string> fileIds = new List<string>();
			foreach (ListViewItem item in fileListView.SelectedItems)
				fileIds.Add(item.Name);
			return fileIds;
		}

		/// <summary>
		/// Downloads the file into the temp folder and opens it; changes are offered for upload
		/// (DownloadThread, FileChangeCheck). Risky extensions are opened only after a question.
		/// </summary>
		public void OpenFile(FileEntry file)
		{
			// Lower-cased so .EXE and .exe count alike, both in the list and in the stored
			// answers.
			string extension = Path.GetExtension(file.FileName).ToLower();
			if (Array.IndexOf(riskyFileExtensions, extension) >= 0)
			{
				// A stored answer settles it without asking: only "true" opens the file, any other
				// value returns silently.
				if (PluginClass.CheckedRiskyFileExtensionsHashtable.ContainsKey(extension))
				{
					if (PluginClass.CheckedRiskyFileExtensionsHashtable[extension].ToLower() != "true")
						return;
				}
				else
				{
					DownloadRiskyFileExtensions question = new DownloadRiskyFileExtensions();
					bool open = question.ShowDialog(this) == DialogResult.Yes;
					// The answer is stored as "true" or "false" only when the dialog's check box
					// is set; otherwise the question comes again next time.
					if (question.GetAskAgainCheckBoxChecked())
						PluginClass.CheckedRiskyFileExtensionsHashtable[extension] = open.ToString().ToLower();
					if (!open)
						return;
				}
			}
			// Uses the file's own login, not SelectedFolderLogin.
			new DownloadThread(file.Login, file.Id, MainFileEntry.upAndDownloadPartSize, true);
		}

		private void FileListViewDoubleClick(object sender, EventArgs e)
		{
			// Opens only when exactly one file is selected.
			if (fileListView.SelectedItems.Count == 1)
				OpenFile((FileEntry)fileListView.SelectedItems[0].Tag);
		}

		private void FileListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			// Single-file actions need exactly one selected item, the others at least one; copying
			// also needs a second panel.
			int count = fileListView.SelectedItems.Count;
			FileInformationContextMenuItem.Enabled = count == 1;
			DownloadSelectionToolStripMenuItem.Enabled = count > 0;
			ChangeDescriptionBearbeitenToolStripMenuItem.Enabled = count == 1;
			DeleteSelectionToolStripMenuItem.Enabled = count > 0;
			RenameFileToolStripMenuItem.Enabled = count == 1;
			MoveFileDirectlyContextMenuItem.Enabled = count > 0;
			CopyFileDirectllyToolStripMenuItem.Enabled = count > 0 && FileInformation.rootNodes.Count > 1;
		}

		/// <summary>
		/// Raised by the list after an upload; the current folder is listed again.
		/// </summary>
		private void FileListViewNewFilesUploaded(object sender, EventArgs e)
		{
			ShowFiles(IdOfCurrentShowedFolder);
		}

		private void FileListViewColumnClick(object sender, ColumnClickEventArgs e)
		{
			// A second click on the same column turns the order round.
			ListViewItemComparer.CurrentSortedWay = e.Column == ListViewItemComparer.LastSortedColumn && !ListViewItemComparer.CurrentSortedWay;
			// Stored after the direction was computed, so that test saw the previous column; both
			// fields are static and shared by every comparer. Example: a first click on column 2
			// gives false, the next click on 2 gives true, a click on column 3 starts again with
			// false.
			ListViewItemComparer.LastSortedColumn = e.Column;
			fileListView.ListViewItemSorter = new ListViewItemComparer(e.Column);
			fileListView.Sort();
		}

		private void FileInformationContextMenuItemClick(object sender, EventArgs e)
		{
			if (fileListView.SelectedItems.Count != 1)
				return;
			// The dialog is given the file id and disposed once it closes.
			FileInformation form = new FileInformation();
			form.SetForm(fileListView.SelectedItems[0].Name);
			form.ShowDialog(this);
			form.Dispose();
		}

		private void UploadFileButtonClick(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(SelectedFolderLogin))
				return;
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Multiselect = true;
			// Every chosen file goes to the folder whose files are shown.
			if (dialog.ShowDialog(this) == DialogResult.OK)
				UploadFiles(dialog.FileNames, IdOfCurrentShowedFolder);
		}

		private void UploadFiles(string[] files, string folderId)
		{
			StatusText.Text = WebweaverResources.GetString("Filestorage.FilesAreUploading.Text");
			// Each file gets its own UploadThread with the selected login and the target folder
			// id; the status text is not set back here.
			foreach (string file in files)
				new UploadThread(file, SelectedFolderLogin, folderId, string.Empty, -99, false);
		}

		/// <summary>
		/// A dropped folder becomes a new folder (name fixed, description asked once) with its
		/// files and subfolders.
		/// </summary>
		private void UploadFolder(string path, string parentId, bool askDescription)
		{
			string description = string.Empty;
			if (askDescription)
			{
				NewFolder form = new NewFolder();
				form.dragMode = true;
				form.dropedFolder = Path.GetFileName(path);
				form.SetForm(parentId);
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
				description = form.DescriptionTextBox.Text;
			}
			// The new folder takes the local folder's name; a null result ends this branch, so
			// nothing below it is uploaded.
			FolderEntry folder = FolderEntry.CreateFolder(parentId, SelectedFolderLogin, Path.GetFileName(path), description);
			if (folder == null)
				return;
			// Files of this level first, then each subfolder by recursion without asking, so only
			// the dropped folder gets a description and its subfolders an empty one.
			UploadFiles(Directory.GetFiles(path), folder.Id);
			foreach (string subFolder in Directory.GetDirectories(path))
				UploadFolder(subFolder, folder.Id, false);
		}

		/// <summary>
		/// Accepts, as a copy, only file drops while a panel is selected.
		/// </summary>
		private void FileListViewDragEnter(object sender, DragEventArgs e)
		{
			// Files dragged out of this list are not taken back in.
			e.Effect = !fileDragStarted && e.Data.GetDataPresent(DataFormats.FileDrop) && !string.IsNullOrEmpty(SelectedFolderLogin) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void FileListViewDragDrop(object sender, DragEventArgs e)
		{
			// The paths are kept and the drop menu asks what to do; nothing is uploaded before
			// DropHere is chosen.
			droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
			DragDropContextMenuStrip.Show(Cursor.Position);
		}

		private void DropHereToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Targets the folder shown when the choice is made; each dropped folder brings up its
			// own new folder dialog, files upload directly.
			string folderId = IdOfCurrentShowedFolder;
			foreach (string path in droppedFiles)
			{
				if (Directory.Exists(path))
					UploadFolder(path, folderId, true);
				else
					UploadFiles(new string[] { path }, folderId);
			}
			// Cleared so a later menu choice finds no paths left.
			droppedFiles = new string[0];
			// Rebuilds the tree so new folders appear, with the target folder selected again.
			ShowFolderTree(SelectedFolderLogin, folderId);
		}

		private void AbortDropToolStripMenuItemClick(object sender, EventArgs e)
		{
			droppedFiles = new string[0];
		}

		/// <summary>
		/// Dragging files out: they are downloaded into the temp folder and handed on as files.
		/// </summary>
		private void FileListViewItemDrag(object sender, ItemDragEventArgs e)
		{
			// Each selected file is downloaded synchronously before the drag starts; files whose
			// download gives no path are left out, and with none left no drag starts.
			List<string> localFiles = new List<string>();
			foreach (string fileId in SelectedFileIds())
			{
				string localFile = DownloadThread.DownloadFile(fileId, SelectedFolderLogin, 0, MainFileEntry.upAndDownloadPartSize);
				if (!string.IsNullOrEmpty(localFile))
					localFiles.Add(localFile);
			}
			if (localFiles.Count == 0)
				return;
			TempDragedFiles.AddRange(localFiles);
			fileDragStarted = true;
			// DoDragDrop returns only when the drag ends, so fileDragStarted is true for exactly
			// that time.
			fileListView.DoDragDrop(new DataObject(DataFormats.FileDrop, localFiles.ToArray()), DragDropEffects.Copy);
			fileDragStarted = false;
		}

		private void DownloadSelectionButtonClick(object sender, EventArgs e)
		{
			// The selected files go together into one chosen local folder through one
			// DownloadThread.
			if (fileListView.SelectedItems.Count == 0)
				return;
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if (dialog.ShowDialog(this) == DialogResult.OK)
				new DownloadThread(SelectedFolderLogin, SelectedFileIds(), dialog.SelectedPath);
		}

		private void DeleteSelectionButtonClick(object sender, EventArgs e)
		{
			if (fileListView.SelectedItems.Count == 0)
				return;
			// %1 becomes the number of selected files.
			if (MessageBox.Show(WebweaverResources.GetString("Panel.DeleteFilesQuestion.Text").Replace("%1", fileListView.SelectedItems.Count.ToString()), WebweaverResources.GetString("Panel.DeleteQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// Deletes by id in the selected panel, then lists the folder again.
			FileEntry.DeleteFiles(SelectedFileIds(), SelectedFolderLogin);
			ShowFiles(IdOfCurrentShowedFolder);
		}

		private void DeleteSelectionToolStripMenuItemClick(object sender, EventArgs e)
		{
			DeleteSelectionButtonClick(sender, e);
		}

		private void RenameFileToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The edit ends in FileListViewAfterLabelEdit, where the new name is sent.
			if (fileListView.SelectedItems.Count == 1)
				fileListView.SelectedItems[0].BeginEdit();
		}

		private void FileListViewAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// e.Item is the item's index in Items.
			ListViewItem item = fileListView.Items[e.Item];
			// The list is shown again from the changed data, not from the edited label.
			e.CancelEdit = true;
			// Under Mono the Enter that ends the edit stays in the label as a line break.
			string label = e.Label == null ? null : e.Label.TrimEnd('\r', '\n');
			if (string.IsNullOrEmpty(label) || label == item.Text)
				return;
			// Renamed on the server by file id; the list is refilled through BeginInvoke, after
			// the edit event has returned.
			if (FileEntry.ChangeFileName(SelectedFolderLogin, item.Name, label))
				BeginInvoke(new MethodInvoker(delegate { ShowFiles(IdOfCurrentShowedFolder); }));
		}

		private void ChangeDescriptionBearbeitenToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (fileListView.SelectedItems.Count != 1)
				return;
			// The form is prefilled with the current description.
			FileEntry file = (FileEntry)fileListView.SelectedItems[0].Tag;
			EnterDescription form = new EnterDescription();
			form.SetForm(file.Id, file.Description);
			if (form.ShowDialog(this) != DialogResult.OK)
				return;
			StatusText.Text = WebweaverResources.GetString("Filestorage.FileDescriptionIsChanging.Text");
			mainStatusStrip.Refresh();
			// On success the folder is listed again so the new description shows.
			if (FileEntry.ChangeFileDescription(SelectedFolderLogin, file.Id, form.DescriptionTextBox.Text))
				ShowFiles(IdOfCurrentShowedFolder);
			StatusText.Text = WebweaverResources.GetString("Filestorage.Ready.Text");
		}

		/// <summary>
		/// Moves the selected files to another folder of the same panel.
		/// </summary>
		private void MoveFileDirectlyContextMenuItemClick(object sender, EventArgs e)
		{
			if (fileListView.SelectedItems.Count == 0)
				return;
			// The ids are taken before the target dialog opens.
			List<string> fileIds = SelectedFileIds();
			string target = SelectTargetFolder(SelectedFolderLogin, false);
			// Choosing the folder already shown does nothing.
			if (target == null || target == IdOfCurrentShowedFolder)
				return;
			// Moved within the selected panel, then the current folder is listed again without the
			// moved files.
			FileEntry.MoveFilesDirectly(SelectedFolderLogin, new ArrayList(fileIds), target);
			ShowFiles(IdOfCurrentShowedFolder);
		}

		private void CopyFileDirectllyToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (fileListView.SelectedItems.Count > 0)
				ShowOtherPanelsMenu(CopyFilesToPanel);
		}

		/// <summary>
		/// Copies the selected files into a folder of another panel (through session files).
		/// </summary>
		private void CopyFilesToPanel(string login)
		{
			// The selection is read before the target dialog opens.
			List<FileEntry> files = new List<FileEntry>();
			foreach (ListViewItem item in fileListView.SelectedItems)
				files.Add((FileEntry)item.Tag);
			string target = SelectTargetFolder(login, false);
			if (target == null)
				return;
			Cursor = Cursors.WaitCursor;
			foreach (FileEntry file in files)
			{
				// Each file is exported from its own panel and imported into the target folder of
				// the chosen login with its description and Data; the first failure on either step
				// ends the loop, and copies made before it stay.
				string sessionFileId = FileEntry.ExportFileToSessionFiles(file.Id, file.Login);
				if (string.IsNullOrEmpty(sessionFileId))
					break;
				FileEntry copy = FileEntry.ImportSessionFileToFilestorage(sessionFileId, target, file.Description, file.Data, login);
				if (copy == null)
					break;
				// The copy is added to the loaded data so the other panel shows it without a
				// reload.
				FileInformation.allFiles.Add(copy);
				FileInformation.InsertIntoFileStructure(copy, login);
			}
			Cursor = Cursors.Default;
		}

		private void ChangeFileViewsButtonClick(object sender, EventArgs e)
		{
			// The view menu opens 12 pixels right of and below the button's top left corner.
			ChangeFileListViewContextMenuStrip.Show(ChangeFileViewsButton, 12, 12);
		}

		private void DetailsToolStripMenuItemClick(object sender, EventArgs e)
		{
			SetFileListViewMode("details");
		}

		private void LargeFormatToolStripMenuItemClick(object sender, EventArgs e)
		{
			SetFileListViewMode("largeicon");
		}

		/// <summary>
		/// "details" or "largeicon" (the values kept in Panel_module.xml).
		/// </summary>
		private void SetFileListViewMode(string mode)
		{
			// Anything other than "details" counts as large icons. Example: a stored "list" gives
			// large icons, and "largeicon" is written back.
			PluginClass.fileListViewMode = mode == "details" ? "details" : "largeicon";
			fileListView.View = mode == "details" ? View.Details : View.LargeIcon;
			DetailsToolStripMenuItem.Checked = mode == "details";
			LargeFormatToolStripMenuItem.Checked = mode != "details";
		}

		/// <summary>
		/// A full reload: SetForm fetches every panel again and restores the selection.
		/// </summary>
		private void RefreshFileStructureButtonClick(object sender, EventArgs e)
		{
			SetForm();
		}

		/// <summary>
		/// The label is hidden in the designer and nothing gives it a text or target.
		/// </summary>
		private void AdvertiseLinkLabelClick(object sender, EventArgs e)
		{
		}

		#endregion

		#region Labels

		/// <summary>
		/// The hover handlers of the option labels all switch between an underlined and a regular
		/// font of the same face and size, as a link effect.
		/// </summary>
		private void ChangeViewLabelMouseEnter(object sender, EventArgs e)
		{
			ChangeViewLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
		}

		private void ChangeViewLabelMouseLeave(object sender, EventArgs e)
		{
			ChangeViewLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}

		private void DeleteSelectionLabelMouseEnter(object sender, EventArgs e)
		{
			DeleteSelectionLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
		}

		private void DeleteSelectionLabelMouseLeave(object sender, EventArgs e)
		{
			DeleteSelectionLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}

		private void DownloadSelectionLabelMouseEnter(object sender, EventArgs e)
		{
			DownloadSelectionLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
		}

		private void DownloadSelectionLabelMouseLeave(object sender, EventArgs e)
		{
			DownloadSelectionLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}

		private void UploadFileLabelMouseEnter(object sender, EventArgs e)
		{
			UploadFileLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
		}

		private void UploadFileLabelMouseLeave(object sender, EventArgs e)
		{
			UploadFileLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}

		private void CreateFolderLabelMouseEnter(object sender, EventArgs e)
		{
			CreateFolderLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
		}

		private void CreateFolderLabelMouseLeave(object sender, EventArgs e)
		{
			CreateFolderLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}

		private void RefreshFileStructureLabelMouseEnter(object sender, EventArgs e)
		{
			RefreshFileStructureLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
		}

		private void RefreshFileStructureLabelMouseLeave(object sender, EventArgs e)
		{
			RefreshFileStructureLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}

		#endregion

		#region Calls from other threads

		/// <summary>
		/// Returns the list view, fetched on the window's thread when called from another one.
		/// </summary>
		public FileListView GetFileListView()
		{
			if (fileListView.InvokeRequired)
				return (FileListView)Invoke(new GetFileListViewCallBack(GetFileListView));
			return fileListView;
		}

		/// <summary>
		/// The same pattern for the large file icon list.
		/// </summary>
		public ImageList GetFileIconList()
		{
			if (InvokeRequired)
				return (ImageList)Invoke(new GetFileIconListCallBack(GetFileIconList));
			return fileIconList;
		}

		public StatusItem GetMainProgressBar()
		{
			// Wrapped so a transfer thread's changes to the bar go through the window's thread.
			return new StatusItem(mainProgressBar);
		}

		public void IncrementMainProgressBar()
		{
			// Increments on the window's thread and stops at Maximum, so extra calls do not throw.
			if (InvokeRequired)
				Invoke(new IncrementMainProgressBarCallBack(IncrementMainProgressBar));
			else if (mainProgressBar.Value < mainProgressBar.Maximum)
				mainProgressBar.Value++;
		}

		public StatusItem[] MainStatusStripItems()
		{
			// Wraps every item of the strip in order, so entry i matches the strip's item i.
			StatusItem[] items = new StatusItem[mainStatusStrip.Items.Count];
			for (int i = 0; i < items.Length; i++)
				items[i] = new StatusItem(mainStatusStrip.Items[i]);
			return items;
		}

		/// <summary>Shows a transfer thread's dialog on the window's thread, owned by the window, and waits for the answer.</summary>
		public DialogResult ShowOnWindowThread(Form dialog)
		{
			if (InvokeRequired)
				return (DialogResult)Invoke(new Func<Form, DialogResult>(ShowOnWindowThread), dialog);
			// Owned by this window, so the dialog stays above it; the calling thread waits on
			// Invoke for the result.
			return dialog.ShowDialog(this);
		}

		/// <summary>The transfer threads set the wait cursor too; it changes on the window's thread.</summary>
		public override Cursor Cursor
		{
			get { return base.Cursor; }
			// Invoke blocks the calling thread until the cursor has changed.
			set
			{
				if (InvokeRequired)
					Invoke(new Action<Cursor>(SetCursor), value);
				else
					SetCursor(value);
			}
		}

		private void SetCursor(Cursor cursor)
		{
			base.Cursor = cursor;
		}

		public void MainStatusStripRefresh()
		{
			// Repaints the strip at once; called from another thread it waits for the window's
			// thread.
			if (mainStatusStrip.InvokeRequired)
				Invoke(new MainStatusStripRefreshCallBack(MainStatusStripRefresh));
			else
				mainStatusStrip.Refresh();
		}

		/// <summary>
		/// An item of the status strip as the transfer threads get it: each change is made on the window's thread,
		/// where the strip measures, lays out and draws it.
		/// </summary>
		public class StatusItem
		{
			/// <summary>
			/// The wrapped item; Value and Maximum need it to be a ToolStripProgressBar and fail
			/// with a cast error otherwise.
			/// </summary>
			private readonly ToolStripItem item;

			public StatusItem(ToolStripItem item)
			{
				this.item = item;
			}

			public string Text
			{
				get { return item.Text; }
				// Reads come straight from the item on the calling thread; only writes go through
				// Change.
				set { Change(delegate { item.Text = value; }); }
			}

			public bool Visible
			{
				get { return item.Visible; }
				set { Change(delegate { item.Visible = value; }); }
			}

			public int Value
			{
				get { return ((ToolStripProgressBar)item).Value; }
				set { Change(delegate { ((ToolStripProgressBar)item).Value = value; }); }
			}

			public int Maximum
			{
				get { return ((ToolStripProgressBar)item).Maximum; }
				set { Change(delegate { ((ToolStripProgressBar)item).Maximum = value; }); }
			}

			private void Change(MethodInvoker change)
			{
				// Invoke runs through the strip that owns the item and waits until the change is
				// done.
				if (item.Owner.InvokeRequired)
					item.Owner.Invoke(change);
				else
					change();
			}
		}

		#endregion

		#region Control Definitions

		/// <summary>
		/// Controls created by InitializeComponent; folderTreeView is public, the others private.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel MainOptionsPanel;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private PictureBox pictureBox3;
		private PictureBox pictureBox4;
		private PictureBox SeperatorPictureBox;
		private Label RefreshFileStructureLabel;
		private Label CreateFolderLabel;
		private Label UploadFileLabel;
		private Label DownloadSelectionLabel;
		private Label DeleteSelectionLabel;
		private Label ChangeViewLabel;
		private Button ChangeFileViewsButton;
		private Button DeleteSelectionButton;
		private Button DownloadSelectionButton;
		private Button UploadFileButton;
		private Button CreateFolderButton;
		private Button RefreshFileStructureButton;
		private SplitContainer MainSplitContainer;
		public TreeView folderTreeView;
		private ContextMenuStrip FolderViewContextMenuStrip;
		private ToolStripMenuItem FolderInformationContextMenuItem;
		private ToolStripMenuItem CreateFolderContextMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem CopyFolderContextMenuItem;
		private ToolStripMenuItem ChangeFolderDescriptionToolStripMenuItem;
		private ToolStripMenuItem DeleteFolderContextMenuItem;
		private ToolStripMenuItem RenameFolderContextMenuItem;
		private ToolStripMenuItem MoveFolderContextMenuItem;
		private ToolStripMenuItem MoveFolderDirectlyToolStripMenuItem;
		private ToolStripMenuItem CopyFolderDirectlyToolStripMenuItem;
		private ToolStripMenuItem SearchFileToolStripMenuItem;
		private ImageList folderIconList;
		private FileListView fileListView;
		private ColumnHeader FileNameColumnHeader;
		private ColumnHeader FileSizeColumnHeader;
		private ColumnHeader FileTypeColumnHeader;
		private ColumnHeader FileCreatedColumnHeader;
		private ColumnHeader FileChangedColumnHeader;
		private ColumnHeader FileChangedPersonColumnHeader;
		private ColumnHeader FileDescriptionColumnHeader;
		private ContextMenuStrip FileListViewContextMenuStrip;
		private ToolStripMenuItem FileInformationContextMenuItem;
		private ToolStripMenuItem RefreshViewToolStripMenuItem;
		private ToolStripMenuItem CreateFolderToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem DownloadSelectionToolStripMenuItem;
		private ToolStripMenuItem UploadFileToolStripMenuItem;
		private ToolStripMenuItem ChangeDescriptionBearbeitenToolStripMenuItem;
		private ToolStripMenuItem DeleteSelectionToolStripMenuItem;
		private ToolStripMenuItem RenameFileToolStripMenuItem;
		private ToolStripMenuItem MoveFileDirectlyContextMenuItem;
		private ToolStripMenuItem CopyFileDirectllyToolStripMenuItem;
		private ImageList fileIconList;
		private ImageList detailsFileIconList;
		private ToolStripMenuItem DetailsToolStripMenuItem;
		private ContextMenuStrip ChangeFileListViewContextMenuStrip;
		private ToolStripMenuItem LargeFormatToolStripMenuItem;
		private ImageList SmallFileIconList;
		private ToolTip RefreshButtonToolTip;
		private ToolTip CreateFolderToolTip;
		private ToolTip DownloadSelectionToolTip;
		private ToolTip DeleteSelectionToolTip;
		private ToolTip ChangeFileViewsToolTip;
		private ToolTip UploadFileToolTip;
		private ContextMenuStrip DragDropContextMenuStrip;
		private ToolStripMenuItem DropHereToolStripMenuItem;
		private ToolStripMenuItem AbortDropToolStripMenuItem;
		private StatusStrip mainStatusStrip;
		private ToolStripStatusLabel StatusText;
		private ToolStripStatusLabel AdvertiseLinkLabel;
		private ToolStripProgressBar mainProgressBar;

		#endregion
	}
}
