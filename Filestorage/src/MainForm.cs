/*
 * The main window of the file storage module. The constructor builds the designer controls and
 * fills every caption and tooltip from WebweaverResources. It then restores the view mode,
 * position, size and splitter from Plugin.PluginClass settings, and turns drag and drop and some
 * menu items on or off by operating system. A set of accessor methods lets worker threads read and
 * change the file list, folder tree, status strip and progress bar; each accessor checks
 * InvokeRequired and, from a foreign thread, runs itself again through Control.Invoke so the
 * control is touched only on the thread that owns it. Static properties hold lists and
 * dictionaries shared by all instances. Two static helpers copy a file between storage locations
 * through a local temp file, and build a move on top of that copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Plugin;
using PriveTix;
using MideTec;

namespace Filestorage
{
   /// <summary>
   /// Dies ist die Filestorage Hauptklasse.
   /// </summary>
   public partial class MainForm : Form
   {
      private bool newFilestorageNeedToLoadMacOS;
      private bool initFileStorageFormLocation = true;
      private bool nodeSelectedBefore;
      /// <summary>
      /// Starts as an empty string and is set to empty again at the start of the constructor, so
      /// readers can test it for empty rather than null.
      /// </summary>
      private string dragedFolder = string.Empty;

      public bool FileDragStarted { get; set; }
      private bool filestorageRefresh;
      private bool folderDragStarted;
      public bool FileStructureThreadUseEnded { get; set; }
      /// <summary>
      /// Set to an empty string in the constructor, so it is empty, not null, before any folder has
      /// been shown.
      /// </summary>
      public string IdOfCurrentShowedFolder { get; set; }

      // Diese Variable speichert die Login des aktuellen Wurzelordners
      public string SelectedRootFolderLogin { get; set; }

      //Gibt die Benutzerrechte im aktuell ausgewählten Ordner an
      public static string MemberRightsInSelectedFolderLogin
      {
         // The getter and setter only forward to a static backing field, so the value is shared by
         // every MainForm instance in the process and outlives any one window.
         get { return memberRightsInSelectedFolderLogin; }
         set { memberRightsInSelectedFolderLogin = value; }
      }

      private bool dropAborted;
      private bool splitterMoved;
      public ImageList FolderIconList
      {
         // Exposes the designer's folder image list to code outside the form.
         get { return FolderImageList;}
         set { FolderImageList = value; }
      }
      /// <summary>
      /// The getter hands out the shared static list itself, not a copy, so entries added or
      /// removed by any caller are seen by every instance at once.
      /// </summary>
      public static List<string> AllwaysAllowedFileExtensions
      {
         get { return allwaysAllowedFileExtensions; }
         set { allwaysAllowedFileExtensions = value; }
      }

      public static List<string> DownloadedFileSystems
      {
         get { return downloadedFileSystems; }
         set { downloadedFileSystems = value; }
      }

      // Soll die Filestorage Instanz vollständig laufen? (Modul gekauft oder nicht)
      public static bool IsLicensed
      {
         get { return isLicensed; }
         set { isLicensed = value; }
      }

      // Globaler Context für den FileTreeView (wichtig beim Copy/Move File/Folder)
      private List<FolderData> dragedFolderEntriesList;

      /// <summary>
      /// Like the other static lists, this list is returned by reference and the accessors add no
      /// locking, so worker threads and the UI thread work on the same object.
      /// </summary>
      public static List<ThreadObject> FileCheckList
      {
         get { return fileCheckList; }
         set { fileCheckList = value; }
      }

      private List<string> riskyFileExtensionsList;
      public static List<string> OpenFileList
      {
         get { return openFileList; }
         set { openFileList = value;}
      }
      /// <summary>
      /// Instance list, created empty in the constructor before InitializeComponent runs.
      /// </summary>
      public List<string> UsedExtensionsList { get; set; }
      public static List<SynchronizeFileEntry> SynchronizeFileList
      {
         get { return synchronizeFileList; }
         set { synchronizeFileList = value; }
      }
      public static List<string> TempDragedFiles
      {
         get { return tempDragedFiles; }
         set { tempDragedFiles = value; }
      }
      /// <summary>
      /// Assigning a new dictionary through the setter replaces it for every instance at once,
      /// because the backing field is static.
      /// </summary>
      public static Dictionary<string, string> WindowsFileDescriptionDictionary
      {
         get { return windowsFileDescriptionDictionary; }
         set { windowsFileDescriptionDictionary = value; }
      }
      public static Dictionary<string, MemberOfInstitutionEntry> AllFileSystemsDictionary
      {
         get { return allFileSystemsDictionary; }
         set { allFileSystemsDictionary = value; }
      }

      // der String gibt an, wohin die Datei geradgedroppt wurde
      private Dictionary<string, string> createdFilesForDrag;
      /// <summary>
      /// Receives this form instance when the constructor creates it; because that happens after
      /// InitializeComponent, it stays null when that call throws.
      /// </summary>
      public WebweaverFileInformation FileInformation { get; set; }

      /// <summary>
      /// The control fields below are used by the constructor right after InitializeComponent, so
      /// that call must have assigned them before any other member touches them.
      /// </summary>
      private IContainer components;
      private Button SearchButton;
      private Label SearchLabel;
      private ToolStripMenuItem SearchFileInCurrentFilestorageToolStripMenuItem;
      private ToolStripMenuItem CopyFolderDirectlyToolStripMenuItem;
      private ToolStripMenuItem CopyFileDirectlyToolStripMenuItem;
      private ToolStripMenuItem MoveFolderDirectlyToolStripMenuItem;
      private ToolStripMenuItem ChangeFolderDescriptionToolStripMenuItem;
      private ToolStripSeparator toolStripSeparator2;
      private ToolStripMenuItem MoveFileDirectlyContextMenuItem;
      private PictureBox Seperator1;
      private PictureBox Seperator2;
      private PictureBox Seperator3;
      private PictureBox Seperator4;
      private PictureBox Seperator5;
      private PictureBox Seperator6;
      private PictureBox Seperator7;
      private Label CreateFolderLabel;
      private Label RefreshFileStructureLabel;
      private Label DownloadSelectionLabel;
      private Label UploadFileLabel;
      private Label DeleteSelectionLabel;
      private Label ChangeViewLabel;
      private ToolStripProgressBar mainProgressBar;
      private ToolStripStatusLabel StatusText;
      private StatusStrip MainStatusStrip;
      private ContextMenuStrip DragDropContextMenuStrip;
      private ToolStripMenuItem AbortDropToolStripMenuItem;
      private ToolStripMenuItem DropHereToolStripMenuItem;
      private ToolTip UploadFileToolTip;
      private ToolTip ChangeFileViewsToolTip;
      private ToolTip DeleteSelectionToolTip;
      private ToolTip DownloadSelectionToolTip;
      private ToolTip CreateFolderToolTip;
      private ToolTip RefreshButtonToolTip;
      private ImageList SmallFileIconList;
      private ColumnHeader FileChangedPersonColumnHeader;
      private ImageList FolderImageList;
      private ToolStripMenuItem RenameFolderContextMenuItem;
      private ToolStripMenuItem FolderInformationContextMenuItem;
      private ToolStripMenuItem MoveFolderContextMenuItem;
      private ToolStripMenuItem CopyFolderContextMenuItem;
      private ToolStripMenuItem DeleteFolderContextMenuItem;
      private ToolStripMenuItem CreateFolderContextMenuItem;
      private ContextMenuStrip FolderViewContextMenuStrip;
      private ToolStripMenuItem FileInformationContextMenuItem;
      private ContextMenuStrip ChangeFileListViewContextMenuStrip;
      private Button ChangeFileViewsButton;
      private Button DeleteSelectionButton;
      private Button DownloadSelectionButton;
      private Button CreateFolderButton;
      private Button UploadFileButton;
      private Button RefreshFileStructureButton;
      private ToolStripMenuItem UploadFileToolStripMenuItem;
      private ToolStripMenuItem SmallIconsToolStripMenuItem;
      private ToolStripMenuItem RenameFileToolStripMenuItem;
      private ToolStripMenuItem DeleteSelectionToolStripMenuItem;
      private ToolStripMenuItem ChangeDescriptionBearbeitenToolStripMenuItem;
      private ToolStripMenuItem DownloadSelectionToolStripMenuItem;
      private ToolStripSeparator toolStripSeparator1;
      private ToolStripMenuItem CreateFolderToolStripMenuItem;
      private ToolStripMenuItem RefreshViewToolStripFileMenuItem;
      private ToolStripMenuItem RefreshViewToolStripFolderMenuItem;
      private ToolStripMenuItem ListToolStripMenuItem;
      private ToolStripMenuItem LargeIconsToolStripMenuItem;
      private ColumnHeader FileDescriptionColumnHeader;
      private ColumnHeader FileChangedColumnHeader;
      private ColumnHeader FileCreatedColumnHeader;
      private ColumnHeader FileTypeColumnHeader;
      private ImageList DetailsFileIconList;
      private ColumnHeader FileSizeColumnHeader;
      private ColumnHeader FileNameColumnHeader;
      private ToolStripMenuItem DetailsToolStripMenuItem;
      private ContextMenuStrip FileListViewContextMenuStrip;
      private ImageList FileImageList;
      private TreeView FolderTreeView;
      private SplitContainer MainSplitContainer;
      private Panel MainOptionsPanel;
      private ToolStripMenuItem FileNotificationToolStripMenuItem;
      private ToolStripMenuItem FolderNotificationToolStripMenuItem;
      /// <summary>
      /// Most of the thread-marshalling accessors below test this control's InvokeRequired, even
      /// when the member they return belongs to FileImageList.
      /// </summary>
      private FileListView fileListView;
      private SplitContainer splitContainer1;
      private SplitContainer splitContainer2;



      /// <summary>
      /// Konstruktor der Klasse. Es wird hier die gesamte GUI initialisiert
      /// </summary>
      public MainForm()
      {
         // These fields are set before InitializeComponent so that they hold values even if the UI
         // setup further down throws and the exception is caught by the outer catch.
         dragedFolder = string.Empty;
         // Both strings start empty, so comparisons on them work before any root folder or folder
         // has been chosen.
         IdOfCurrentShowedFolder = string.Empty;
         SelectedRootFolderLogin = string.Empty;
         // The working collections are created empty here, so later code can add to them without a
         // null check.
         dragedFolderEntriesList = new List<FolderData>();
         riskyFileExtensionsList = new List<string>();
         UsedExtensionsList = new List<string>();
         createdFilesForDrag = new Dictionary<string, string>();
         // Any exception from here to the end of the block is shown in a message box and
         // swallowed. The constructor still returns a form, which may then lack some captions,
         // view settings or operating-system adjustments.
         try
         {
            InitializeComponent();
            // The options panel sizes itself to its content only when osVersion is exactly
            // "Windows"; for every other value AutoSize is turned off.
            MainOptionsPanel.AutoSize = WebweaverConfigurationClass.osVersion == "Windows";
            FileInformation = new WebweaverFileInformation(this);
            // Switches to DPI-based scaling after the designer layout has been built.
            AutoScaleMode = AutoScaleMode.Dpi;
            // Each caption is looked up by a fixed resource key. Both refresh menu items share one
            // key, and so do the file and folder description items.
            Text = WebweaverResources.GetString("Filestorage.MainFormTitle.Text");
            RefreshFileStructureLabel.Text = WebweaverResources.GetString("Filestorage.RefreshFileStructureLabel.Text");
            CreateFolderLabel.Text = WebweaverResources.GetString("Filestorage.CreateFolderLabel.Text");
            UploadFileLabel.Text = WebweaverResources.GetString("Filestorage.UploadFileLabel.Text");
            DownloadSelectionLabel.Text = WebweaverResources.GetString("Filestorage.DownloadSelection.Text");
            DeleteSelectionLabel.Text = WebweaverResources.GetString("Filestorage.DeleteSelectionLabel.Text");
            ChangeViewLabel.Text = WebweaverResources.GetString("Filestorage.ChangeViewLabel.Text");
            SearchLabel.Text = WebweaverResources.GetString("Filestorage.SearchLabel.Text");
            FileInformationContextMenuItem.Text = WebweaverResources.GetString("Filestorage.FileInformationContextMenuItem.Text");
            RefreshViewToolStripFileMenuItem.Text = WebweaverResources.GetString("Filestorage.RefreshViewToolStripMenuItem.Text");
            RefreshViewToolStripFolderMenuItem.Text = WebweaverResources.GetString("Filestorage.RefreshViewToolStripMenuItem.Text");
            CreateFolderToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.CreateFolderToolStripMenuItem.Text");
            DownloadSelectionToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.DownloadSelectionToolStripMenuItem.Text");
            UploadFileToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.UploadFileToolStripMenuItem.Text");
            ChangeDescriptionBearbeitenToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.ChangeDescriptionToolStripMenuItem.Text");
            FileNotificationToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.FileNotificationToolStripMenuItem.Text");
            DeleteSelectionToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.DeleteSelectionToolStripMenuItem.Text");
            RenameFileToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.RenameFileToolStripMenuItem.Text");
            MoveFileDirectlyContextMenuItem.Text = WebweaverResources.GetString("Filestorage.MoveFileDirectlyCompleteContextMenuItem.Text");
            CopyFileDirectlyToolStripMenuItem.Text = WebweaverResources.GetString("FileStorage.CopyFileDirectlyToolStripMenuItem.Text");
            CreateFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.CreateFolderContextMenuItem.Text");
            DeleteFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.DeleteFolderContextMenuItem.Text");
            RenameFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.RenameFolderContextMenuItem.Text");
            CopyFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.CopyFolderContextMenuItem.Text");
            MoveFolderContextMenuItem.Text = WebweaverResources.GetString("Filestorage.MoveFolderContextMenuItem.Text");
            FolderInformationContextMenuItem.Text = WebweaverResources.GetString("Filestorage.FolderInformationContextMenuItem.Text");
            ChangeFolderDescriptionToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.ChangeDescriptionToolStripMenuItem.Text");
            FolderNotificationToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.FolderNotificationToolStripMenuItem.Text");
            MoveFolderDirectlyToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.MoveFolderDirectlyCompleteToolStripMenuItem.Text");
            CopyFolderDirectlyToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.CopyFolderDirectlyToolStripMenuItem.Text");
            SearchFileInCurrentFilestorageToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.SearchFileInCurrentFilestorageToolStripMenuItem.Text");
            FileNameColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileNameColumnHeader.Text");
            FileTypeColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileTypeColumnHeader.Text");
            FileSizeColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileSizeColumnHeader.Text");
            FileCreatedColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileCreatedColumnHeader.Text");
            FileChangedColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileChangedColumnHeader.Text");
            FileChangedPersonColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileChangedPersonColumnHeader.Text");
            FileDescriptionColumnHeader.Text = WebweaverResources.GetString("Filestorage.FileDescriptionColumnHeader.Text");
            SmallIconsToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.SmallIconsToolStripMenuItem.Text");
            LargeIconsToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.LargeIconsToolStripMenuItem.Text");
            ListToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.ListToolStripMenuItem.Text");
            DetailsToolStripMenuItem.Text = WebweaverResources.GetString("Filestorage.DetailsToolStripMenuItem.Text");
            // The window icon is the common module icon from ConfigurationClass rather than a
            // resource of this form.
            Icon = ConfigurationClass.StandardIconForModules;
            // die ToolTip Strings werden belegt
            RefreshButtonToolTip.SetToolTip(RefreshFileStructureButton, WebweaverResources.GetString("Filestorage.RefreshButton.ToolTip.Text"));
            CreateFolderToolTip.SetToolTip(CreateFolderButton, WebweaverResources.GetString("Filestorage.CreateFolderToolTip.Text"));
            UploadFileToolTip.SetToolTip(UploadFileButton, WebweaverResources.GetString("Filestorage.UploadFileToolTip.Text"));
            DownloadSelectionToolTip.SetToolTip(DownloadSelectionButton, WebweaverResources.GetString("Filestorage.DownloadSelectionToolTip.Text"));
            DeleteSelectionToolTip.SetToolTip(DeleteSelectionButton, WebweaverResources.GetString("Filestorage.DeleteSelectionToolTip.Text"));
            ChangeFileViewsToolTip.SetToolTip(ChangeFileViewsButton, WebweaverResources.GetString("Filestorage.ChangeFileViewsToolTip.Text"));
            // im File Tree müssen die Icons der geökneten Ordner wieder geöffnet angezeigt werden
            FolderTreeView.SelectedImageIndex = 1;


            try
            {
               // Ensures the shared temp folder exists before any download writes into it;
               // CreateDirectory also creates any missing parent folders.
               if (!Directory.Exists(Plugin.PluginClass.TempPath))
                  Directory.CreateDirectory(Plugin.PluginClass.TempPath);
            }
            catch (Exception)
            {
               // A failure here only warns the user, and the constructor carries on with the rest
               // of the setup.
               MessageBox.Show(WebweaverResources.GetString("Filestorage.CannotSetTempPath.Text"), 
                  WebweaverResources.GetString("Filestorage.CannotSetTempPath.Title"));
            }
            // The saved view mode is matched against four lowercase strings; the matching view is
            // applied and its menu item checked. Any other value, including null or different
            // casing, leaves the view as the designer set it, with no view item checked.
            if (Plugin.PluginClass.FileListViewMode == "details")
            {
               fileListView.View = View.Details;
               DetailsToolStripMenuItem.Checked = true;
            }
            else if (Plugin.PluginClass.FileListViewMode == "list")
            {
               fileListView.View = View.List;
               ListToolStripMenuItem.Checked = true;
            }
            else if (Plugin.PluginClass.FileListViewMode == "largeicon")
            {
               fileListView.View = View.LargeIcon;
               LargeIconsToolStripMenuItem.Checked = true;
            }
            else if (Plugin.PluginClass.FileListViewMode == "smallicon")
            {
               fileListView.View = View.SmallIcon;
               SmallIconsToolStripMenuItem.Checked = true;
            }
            // Restores the stored window geometry as given; for example, XStartPos 100 and
            // YStartPos 50 put the top-left corner at (100, 50), and XSize and YSize set the outer
            // size.
            Location = new Point(Plugin.PluginClass.XStartPos, Plugin.PluginClass.YStartPos);
            Size = new Size(Plugin.PluginClass.XSize, Plugin.PluginClass.YSize);

            // Drag- Drop wird nur bei Windws unterstützt oder geht Mono einfach nicht
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
               // Only on Windows is the stored splitter distance restored and the folder drag
               // handler attached; on other systems the splitter keeps its designer value and
               // dragging a folder starts nothing.
               MainSplitContainer.SplitterDistance = Plugin.PluginClass.LastSplitterPositionVertical;
               FolderTreeView.ItemDrag += FolderItemDraged;

            }
            else if (WebweaverConfigurationClass.osVersion == "MacOS")
            {
               // On macOS, drop is switched off on both the file list and the folder tree,
               // renaming a folder from the context menu is disabled, and both background images
               // are removed.
               RenameFolderContextMenuItem.Enabled = false;
               fileListView.AllowDrop = false;
               FolderTreeView.AllowDrop = false;
               BackgroundImage = null;
               MainSplitContainer.BackgroundImage = null;
            }
            else if (WebweaverConfigurationClass.osVersion == "UNIX")
            {
               // On UNIX the List and Small Icons choices are hidden, although a stored mode of
               // "list" or "smallicon" has already been applied above. For an osVersion other than
               // the three tested values, none of these branches runs.
               ListToolStripMenuItem.Visible = false;
               SmallIconsToolStripMenuItem.Visible = false;
               BackgroundImage = null;
               MainSplitContainer.BackgroundImage = null;
            }
         }
         catch (Exception ex)
         {
            // Only the message text is shown; the exception type and stack trace are not
            // displayed.
            MessageBox.Show(ex.Message);
         }
         finally
         {
            // The focus handler and both extension lists are set here, so they are in place even
            // if an earlier setup step throws.
            GotFocus += FileStorageFormGotFocus;
            SetRiskyFileExtensions();
            SetAlwaysAllowedFileExtensions();
         }
      }

      // Die nachfolgenden Callback Methoden werden für den Aufruf von anderen Threads aus verwendet

      // Methode um einen Wert aus dem Filelistview zu auszulesen
      public ImageList.ImageCollection FileIconListImages()
      {
         // Control.Invoke runs the delegate on the UI thread and blocks until it returns. There
         // InvokeRequired is false, so the call takes the direct branch and hands
         // FileImageList.Images back to the waiting worker thread.
         if (fileListView.InvokeRequired)
         {
            FileIconListImagesCallBack callback = FileIconListImages;
            return (ImageList.ImageCollection)Invoke(callback);
         }
         // The result is the live image collection, not a snapshot; adding icons from a worker
         // thread goes through FileIconListImagesAdd.
         return FileImageList.Images;
      }

      // Methode um einen Wert im Filelistview zu setzen
      public void FileIconListImagesAdd(Icon icon)
      {
         if (fileListView.InvokeRequired)
         {
            FileIconListImagesAddCallBack callback = FileIconListImagesAdd;
            // The icon travels as the single element of Invoke's argument array, and the caller
            // waits until it has been added.
            Invoke(callback, icon);
         }
         else
            FileImageList.Images.Add(icon);
      }
      // Methode um einen Wert aus dem Filelistview zu auszulesen
      public FileListView GetFileListView()
      {
         if (fileListView.InvokeRequired)
         {
            FileListViewCallBack callback = GetFileListView;
            return (FileListView)Invoke(callback);
         }
         return fileListView;
      }

      // Methode um einen Wert aus dem Filelistview zu auszulesen
      public ListView.ListViewItemCollection FileListViewItems()
      {
         if (fileListView.InvokeRequired)
         {
            FileListViewItemsCallBack callback = FileListViewItems;
            return (ListView.ListViewItemCollection)Invoke(callback);
         }
         return fileListView.Items;
      }

      // Methode um einen Wert im Filelistview zu setzen
      public void FileListViewItemsAddRange(ListViewItem[] lvia)
      {
         if (fileListView.InvokeRequired)
         {
            FileListViewItemsAddRangeCallBack callback = FileListViewItemsAddRange;
            // The array is wrapped in an object[] so Invoke treats it as one argument. Passed
            // directly, a ListViewItem[] would itself be taken as the argument array, its items
            // would become separate arguments, and they would not match the one-parameter
            // callback.
            Invoke(callback, new object[] { lvia });
         }
         else
            fileListView.Items.AddRange(lvia);
      }

      // Methode um einen Wert im Filelistview zu setzen
      public void FileListViewItemsClear()
      {
         if (fileListView.InvokeRequired)
         {
            FileListViewItemsClearCallBack callback = FileListViewItemsClear;
            // Clearing runs on the UI thread, and the worker thread waits until it is done, so a
            // following AddRange from the same worker sees an empty list.
            Invoke(callback);
         }
         else
            fileListView.Items.Clear();
      }

      // Methode um einen Wert aus dem Filelistview zu auszulesen
      public ListView.SelectedListViewItemCollection FileListViewSelectedItems()
      {
         if (fileListView.InvokeRequired)
         {
            FileListViewSelectedItemsCallBack callback = FileListViewSelectedItems;
            return (ListView.SelectedListViewItemCollection)Invoke(callback);
         }
         // SelectedItems is a live view of the current selection, so its contents change when the
         // user selects other items.
         return fileListView.SelectedItems;
      }

      // Der FileTree (FolderTreeView)
      public void FolderTreeViewNodesClear()
      {
         // The folder tree accessors test FolderTreeView's own InvokeRequired and otherwise use
         // the same re-entry pattern as the file list accessors.
         if (FolderTreeView.InvokeRequired)
         {
            FolderTreeViewNodesClearCallBack callback = FolderTreeViewNodesClear;
            Invoke(callback);
         }
         else
            FolderTreeView.Nodes.Clear();
      }
      public TreeNodeCollection GetFolderTreeViewNodes()
      {
         if (FolderTreeView.InvokeRequired)
         {
            GetFolderTreeViewNodesCallBack callback = GetFolderTreeViewNodes;
            return (TreeNodeCollection)Invoke(callback);
         }
         return FolderTreeView.Nodes;
      }
      public FolderTreeNode GetFolderTreeViewSelectedNode()
      {
         if (FolderTreeView.InvokeRequired)
         {
            GetFolderTreeViewSelectedNodeCallBack callback = GetFolderTreeViewSelectedNode;
            return (FolderTreeNode)Invoke(callback);
         }
         // The cast expects every selectable node to be a FolderTreeNode. A plain TreeNode as the
         // selection throws InvalidCastException, while no selection yields null.
         return (FolderTreeNode)FolderTreeView.SelectedNode;
      }
      public TreeView GetFolderTreeView()
      {
         if (FolderTreeView.InvokeRequired)
         {
            GetFolderTreeViewCallBack callback = GetFolderTreeView;
            return (TreeView)Invoke(callback);
         }
         return FolderTreeView;
      }
      public void SetFolderTreeViewSelectedNode(TreeNode tn)
      {
         if (FolderTreeView.InvokeRequired)
         {
            SetFolderTreeViewSelectedNodeCallBack callback = SetFolderTreeViewSelectedNode;
            // Setting SelectedNode raises the tree's selection events on the UI thread, and Invoke
            // keeps the caller blocked until those handlers have finished.
            Invoke(callback, tn);
         }
         else
            FolderTreeView.SelectedNode = tn;
      }

      //Der StatusStrip (mit WorkerThread Zählern)
      public ToolStripItemCollection MainStatusStripItems()
      {
         if (MainStatusStrip.InvokeRequired)
         {
            MainStatusStripItemsCallBack callback = MainStatusStripItems;
            return (ToolStripItemCollection)Invoke(callback);
         }
         // The returned collection is the strip's live item list.
         return MainStatusStrip.Items;
      }

      // Der ProgressBar am StatusStrip
      public ToolStripProgressBar GetMainProgressBar()
      {
         // Unlike the list and tree accessors, the progress bar accessors test the form's own
         // InvokeRequired, because a ToolStripProgressBar is a strip item and has no
         // InvokeRequired of its own.
         if (InvokeRequired)
         {
            GetMainProgressBarCallBack callback = GetMainProgressBar;
            return (ToolStripProgressBar)Invoke(callback);
         }
         return mainProgressBar;
      }
      // Der ProgressBar am StatusStrip
      public int GetMaximumMainProgressBar()
      {
         if (InvokeRequired)
         {
            GetMaximinMainProgressBarCallBack callback = GetMaximumMainProgressBar;
            // Invoke returns object, so the int Maximum comes back boxed and is unboxed here.
            return (int)Invoke(callback);
         }
         return mainProgressBar.Maximum;
      }

      // Inkrementiert den Wert des Progressbar
      public void IncrementMainProgressBar()
      {
         if (InvokeRequired)
         {
            IncrementMainProgressBarCallBack callback = IncrementMainProgressBar;
            Invoke(callback);
         }
         else
         {
            // When guiMode is false the call does nothing. Otherwise the value rises by one per
            // call, and a value above Maximum makes the ToolStripProgressBar throw
            // ArgumentOutOfRangeException: starting from 0 with Maximum 10, the eleventh call
            // without a reset fails.
            if (WebweaverConfigurationClass.guiMode)
               mainProgressBar.Value++;
         }
      }
      public void MainProgressBarVisible(bool bVisible)
      {
         if (InvokeRequired)
         {
            MainProgressBarVisibleCallBack callback = MainProgressBarVisible;
            Invoke(callback, bVisible);
         }
         else
         {
            // Visibility changes only when guiMode is true, like the other progress bar setters.
            if(WebweaverConfigurationClass.guiMode)
               mainProgressBar.Visible = bVisible;
         }
      }

      // Setzt das Maximum des Progressbar - nötig weil Invoke unter MacOS sehr sehr langsam ist
      public void SetMaximumMainProgressBar(int iMaximun)
      {
         if (InvokeRequired)
         {
            SetMaximumMainProgressBarCallBack callback = SetMaximumMainProgressBar;
            Invoke(callback, iMaximun);
         }
         else
         {
            // A new Maximum below the current Value makes the control lower Value to match.
            if (WebweaverConfigurationClass.guiMode)
               mainProgressBar.Maximum = iMaximun;
         }
      }

      public void MainStatusStripRefresh()
      {
         // Refresh forces an immediate repaint of the strip, and the worker thread is blocked
         // until that repaint has finished.
         if (MainStatusStrip.InvokeRequired)
         {
            MainStatusStripRefreshCallBack callback = MainStatusStripRefresh;
            Invoke(callback);

         }
         else
            MainStatusStrip.Refresh();
      }
      /// <summary>
      /// Copies between storage locations through the local disk: the file is downloaded under
      /// strLogin to a temp path, then that local file is uploaded to strDestination under
      /// destinationLogin with strDescription.
      /// </summary>
      public static FileEntry CopyFile(string strLogin, string strFile, string strDestination, string strDescription, string destinationLogin)
      {
         string tempPath = FileEntry.CreateLocalTempPath(strFile, strLogin);
         // The folder part is everything before the last separator; for example, a temp path
         // ending in "\a\b.txt" gives a folder ending in "\a". A path with no separator gives -1,
         // and Substring then throws ArgumentOutOfRangeException.
         DirectoryInfo dir = new DirectoryInfo(tempPath.Substring(0, tempPath.LastIndexOf(Path.DirectorySeparatorChar)));
         // Create also builds any missing parent folders of the temp path.
         if (!dir.Exists)
            dir.Create();
         // Returns null when the download reports failure; otherwise whatever UploadFile returns
         // is passed on unchanged.
         if (FileEntry.DownloadAndSaveFile(strLogin, strFile, tempPath, false))
         {
            return FileEntry.UploadFile(tempPath, strDestination, destinationLogin, strDescription, false);
         }
         return null;
      }
      // Methode um eine einzelne Datei zu verschieben
      public static FileEntry MoveFile(string strLogin, string strFile, string strDestination, string strDescription, string destinationLogin)
      {
         // A move is a copy followed by a delete. Because && stops early, DeleteFile runs only
         // after a non-null copy came back.
         FileEntry newFile = CopyFile(strLogin, strFile, strDestination, strDescription, destinationLogin);
         // If DeleteFile returns false, the method still returns null although the upload has
         // already happened, so a null result does not mean nothing changed at the destination.
         if (newFile != null && FileEntry.DeleteFile(strFile, strLogin))
            return newFile;
         return null;
      }

   }
}
