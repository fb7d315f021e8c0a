#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Filestorage.Properties;
using MideTec;


#endregion

namespace Filestorage
{
	public partial class MainForm : Form
	{
	    #region Designer Generated Code

		/// <summary>
		/// Fixed 25px toolbar on top, status strip below; each toolbar label shares its button's
		/// click handler, and tree FullPath uses "/".
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
		    this.MainOptionsPanel = new System.Windows.Forms.Panel();
		    this.SearchLabel = new System.Windows.Forms.Label();
		    this.SearchButton = new System.Windows.Forms.Button();
		    this.Seperator1 = new System.Windows.Forms.PictureBox();
		    this.Seperator3 = new System.Windows.Forms.PictureBox();
		    this.Seperator2 = new System.Windows.Forms.PictureBox();
		    this.Seperator4 = new System.Windows.Forms.PictureBox();
		    this.Seperator5 = new System.Windows.Forms.PictureBox();
		    this.Seperator6 = new System.Windows.Forms.PictureBox();
		    this.Seperator7 = new System.Windows.Forms.PictureBox();
		    this.RefreshFileStructureLabel = new System.Windows.Forms.Label();
		    this.CreateFolderLabel = new System.Windows.Forms.Label();
		    this.UploadFileLabel = new System.Windows.Forms.Label();
		    this.DownloadSelectionLabel = new System.Windows.Forms.Label();
		    this.DeleteSelectionLabel = new System.Windows.Forms.Label();
		    this.ChangeViewLabel = new System.Windows.Forms.Label();
		    this.ChangeFileViewsButton = new System.Windows.Forms.Button();
		    this.DeleteSelectionButton = new System.Windows.Forms.Button();
		    this.DownloadSelectionButton = new System.Windows.Forms.Button();
		    this.UploadFileButton = new System.Windows.Forms.Button();
		    this.CreateFolderButton = new System.Windows.Forms.Button();
		    this.RefreshFileStructureButton = new System.Windows.Forms.Button();
		    this.MainSplitContainer = new System.Windows.Forms.SplitContainer();
		    this.FolderTreeView = new System.Windows.Forms.TreeView();
		    this.FolderViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
		    this.FolderInformationContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.RefreshViewToolStripFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.CreateFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		    this.CopyFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.ChangeFolderDescriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.FolderNotificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.DeleteFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.RenameFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.MoveFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.MoveFolderDirectlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.CopyFolderDirectlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.SearchFileInCurrentFilestorageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.FolderImageList = new System.Windows.Forms.ImageList(this.components);
		    this.fileListView = new MideTec.FileListView();
		    this.FileNameColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileSizeColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileCreatedColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileChangedColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileChangedPersonColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileListViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
		    this.FileInformationContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.RefreshViewToolStripFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.CreateFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		    this.DownloadSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.UploadFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.ChangeDescriptionBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.FileNotificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.DeleteSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.RenameFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.MoveFileDirectlyContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.CopyFileDirectlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.FileImageList = new System.Windows.Forms.ImageList(this.components);
		    this.DetailsFileIconList = new System.Windows.Forms.ImageList(this.components);
		    this.LargeIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.SmallIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.DetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.ListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.ChangeFileListViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
		    this.SmallFileIconList = new System.Windows.Forms.ImageList(this.components);
		    this.RefreshButtonToolTip = new System.Windows.Forms.ToolTip(this.components);
		    this.CreateFolderToolTip = new System.Windows.Forms.ToolTip(this.components);
		    this.DownloadSelectionToolTip = new System.Windows.Forms.ToolTip(this.components);
		    this.DeleteSelectionToolTip = new System.Windows.Forms.ToolTip(this.components);
		    this.ChangeFileViewsToolTip = new System.Windows.Forms.ToolTip(this.components);
		    this.UploadFileToolTip = new System.Windows.Forms.ToolTip(this.components);
		    this.DragDropContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
		    this.DropHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.AbortDropToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.MainStatusStrip = new System.Windows.Forms.StatusStrip();
		    this.StatusText = new System.Windows.Forms.ToolStripStatusLabel();
		    this.mainProgressBar = new System.Windows.Forms.ToolStripProgressBar();
		    this.splitContainer1 = new System.Windows.Forms.SplitContainer();
		    this.splitContainer2 = new System.Windows.Forms.SplitContainer();
		    this.MainOptionsPanel.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator1)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator3)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator2)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator4)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator5)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator6)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator7)).BeginInit();
		    this.MainSplitContainer.Panel1.SuspendLayout();
		    this.MainSplitContainer.Panel2.SuspendLayout();
		    this.MainSplitContainer.SuspendLayout();
		    this.FolderViewContextMenuStrip.SuspendLayout();
		    this.FileListViewContextMenuStrip.SuspendLayout();
		    this.ChangeFileListViewContextMenuStrip.SuspendLayout();
		    this.DragDropContextMenuStrip.SuspendLayout();
		    this.MainStatusStrip.SuspendLayout();
		    this.splitContainer1.Panel1.SuspendLayout();
		    this.splitContainer1.Panel2.SuspendLayout();
		    this.splitContainer1.SuspendLayout();
		    this.splitContainer2.Panel1.SuspendLayout();
		    this.splitContainer2.Panel2.SuspendLayout();
		    this.splitContainer2.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // MainOptionsPanel
		    // 
		    this.MainOptionsPanel.BackColor = System.Drawing.Color.Transparent;
		    this.MainOptionsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.MainOptionsPanel.Controls.Add(this.SearchLabel);
		    this.MainOptionsPanel.Controls.Add(this.SearchButton);
		    this.MainOptionsPanel.Controls.Add(this.Seperator1);
		    this.MainOptionsPanel.Controls.Add(this.Seperator3);
		    this.MainOptionsPanel.Controls.Add(this.Seperator2);
		    this.MainOptionsPanel.Controls.Add(this.Seperator4);
		    this.MainOptionsPanel.Controls.Add(this.Seperator5);
		    this.MainOptionsPanel.Controls.Add(this.Seperator6);
		    this.MainOptionsPanel.Controls.Add(this.Seperator7);
		    this.MainOptionsPanel.Controls.Add(this.RefreshFileStructureLabel);
		    this.MainOptionsPanel.Controls.Add(this.CreateFolderLabel);
		    this.MainOptionsPanel.Controls.Add(this.UploadFileLabel);
		    this.MainOptionsPanel.Controls.Add(this.DownloadSelectionLabel);
		    this.MainOptionsPanel.Controls.Add(this.DeleteSelectionLabel);
		    this.MainOptionsPanel.Controls.Add(this.ChangeViewLabel);
		    this.MainOptionsPanel.Controls.Add(this.ChangeFileViewsButton);
		    this.MainOptionsPanel.Controls.Add(this.DeleteSelectionButton);
		    this.MainOptionsPanel.Controls.Add(this.DownloadSelectionButton);
		    this.MainOptionsPanel.Controls.Add(this.UploadFileButton);
		    this.MainOptionsPanel.Controls.Add(this.CreateFolderButton);
		    this.MainOptionsPanel.Controls.Add(this.RefreshFileStructureButton);
		    this.MainOptionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.MainOptionsPanel.Location = new System.Drawing.Point(0, 0);
		    this.MainOptionsPanel.Name = "MainOptionsPanel";
		    this.MainOptionsPanel.Size = new System.Drawing.Size(1016, 25);
		    this.MainOptionsPanel.TabIndex = 0;
		    // 
		    // SearchLabel
		    // 
		    this.SearchLabel.BackColor = System.Drawing.Color.Transparent;
		    this.SearchLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.SearchLabel.Location = new System.Drawing.Point(715, 3);
		    this.SearchLabel.Name = "SearchLabel";
		    this.SearchLabel.Size = new System.Drawing.Size(80, 16);
		    this.SearchLabel.TabIndex = 13;
		    this.SearchLabel.Text = "Suchen";
		    this.SearchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.SearchLabel.Click += new System.EventHandler(this.SearchButtonClick);
		    this.SearchLabel.MouseEnter += new System.EventHandler(this.SearchLabelMouseEnter);
		    this.SearchLabel.MouseLeave += new System.EventHandler(this.SearchLabelMouseLeave);
		    // 
		    // SearchButton
		    // 
		    this.SearchButton.BackColor = System.Drawing.Color.Transparent;
		    this.SearchButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		    this.SearchButton.FlatAppearance.BorderSize = 0;
		    this.SearchButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.SearchButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.SearchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.SearchButton.Image = ((System.Drawing.Image)(resources.GetObject("SearchButton.Image")));
		    this.SearchButton.Location = new System.Drawing.Point(695, 3);
		    this.SearchButton.Name = "SearchButton";
		    this.SearchButton.Size = new System.Drawing.Size(16, 16);
		    this.SearchButton.TabIndex = 12;
		    this.SearchButton.TabStop = false;
		    this.SearchButton.UseVisualStyleBackColor = false;
		    this.SearchButton.Click += new System.EventHandler(this.SearchButtonClick);
		    // 
		    // Seperator1
		    // 
		    this.Seperator1.Image = global::Filestorage.Properties.Resources.SeperatorPictureBox_BackgroundImage;
		    this.Seperator1.Location = new System.Drawing.Point(115, 0);
		    this.Seperator1.Name = "Seperator1";
		    this.Seperator1.Size = new System.Drawing.Size(2, 25);
		    this.Seperator1.TabIndex = 16;
		    this.Seperator1.TabStop = false;
		    // 
		    // Seperator3
		    // 
		    this.Seperator3.Image = global::Filestorage.Properties.Resources.SeperatorPictureBox_BackgroundImage;
		    this.Seperator3.Location = new System.Drawing.Point(345, 0);
		    this.Seperator3.Name = "Seperator3";
		    this.Seperator3.Size = new System.Drawing.Size(2, 25);
		    this.Seperator3.TabIndex = 15;
		    this.Seperator3.TabStop = false;
		    // 
		    // Seperator2
		    // 
		    this.Seperator2.Image = global::Filestorage.Properties.Resources.SeperatorPictureBox_BackgroundImage;
		    this.Seperator2.Location = new System.Drawing.Point(230, 0);
		    this.Seperator2.Name = "Seperator2";
		    this.Seperator2.Size = new System.Drawing.Size(2, 25);
		    this.Seperator2.TabIndex = 14;
		    this.Seperator2.TabStop = false;
		    // 
		    // Seperator4
		    // 
		    this.Seperator4.Image = global::Filestorage.Properties.Resources.SeperatorPictureBox_BackgroundImage;
		    this.Seperator4.Location = new System.Drawing.Point(460, 0);
		    this.Seperator4.Name = "Seperator4";
		    this.Seperator4.Size = new System.Drawing.Size(2, 25);
		    this.Seperator4.TabIndex = 13;
		    this.Seperator4.TabStop = false;
		    // 
		    // Seperator5
		    // 
		    this.Seperator5.Image = global::Filestorage.Properties.Resources.SeperatorPictureBox_BackgroundImage;
		    this.Seperator5.Location = new System.Drawing.Point(575, 0);
		    this.Seperator5.Name = "Seperator5";
		    this.Seperator5.Size = new System.Drawing.Size(2, 25);
		    this.Seperator5.TabIndex = 12;
		    this.Seperator5.TabStop = false;
		    // 
		    // Seperator6
		    // 
		    this.Seperator6.Image = global::Filestorage.Properties.Resources.SeperatorPictureBox_BackgroundImage;
		    this.Seperator6.Location = new System.Drawing.Point(690, 0);
		    this.Seperator6.Name = "Seperator6";
		    this.Seperator6.Size = new System.Drawing.Size(2, 25);
		    this.Seperator6.TabIndex = 17;
		    this.Seperator6.TabStop = false;
		    // 
		    // Seperator7
		    // 
		    this.Seperator7.Image = global::Filestorage.Properties.Resources.SeperatorPictureBox_BackgroundImage;
		    this.Seperator7.Location = new System.Drawing.Point(805, 0);
		    this.Seperator7.Name = "Seperator7";
		    this.Seperator7.Size = new System.Drawing.Size(2, 25);
		    this.Seperator7.TabIndex = 18;
		    this.Seperator7.TabStop = false;
		    // 
		    // RefreshFileStructureLabel
		    // 
		    this.RefreshFileStructureLabel.BackColor = System.Drawing.Color.Transparent;
		    this.RefreshFileStructureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.RefreshFileStructureLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.RefreshFileStructureLabel.Location = new System.Drawing.Point(25, 3);
		    this.RefreshFileStructureLabel.Name = "RefreshFileStructureLabel";
		    this.RefreshFileStructureLabel.Size = new System.Drawing.Size(80, 16);
		    this.RefreshFileStructureLabel.TabIndex = 1;
		    this.RefreshFileStructureLabel.Text = "Akutalisieren";
		    this.RefreshFileStructureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.RefreshFileStructureLabel.Click += new System.EventHandler(this.RefreshFileStructureButtonClick);
		    this.RefreshFileStructureLabel.MouseEnter += new System.EventHandler(this.RefreshFileStructureLabelMouseEnter);
		    this.RefreshFileStructureLabel.MouseLeave += new System.EventHandler(this.RefreshFileStructureLabelMouseLeave);
		    // 
		    // CreateFolderLabel
		    // 
		    this.CreateFolderLabel.BackColor = System.Drawing.Color.Transparent;
		    this.CreateFolderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.CreateFolderLabel.Location = new System.Drawing.Point(140, 3);
		    this.CreateFolderLabel.Name = "CreateFolderLabel";
		    this.CreateFolderLabel.Size = new System.Drawing.Size(80, 16);
		    this.CreateFolderLabel.TabIndex = 3;
		    this.CreateFolderLabel.Text = "Neuer Ordner";
		    this.CreateFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.CreateFolderLabel.Click += new System.EventHandler(this.CreateFolderButtonClick);
		    this.CreateFolderLabel.MouseEnter += new System.EventHandler(this.CreateFolderLabelMouseEnter);
		    this.CreateFolderLabel.MouseLeave += new System.EventHandler(this.CreateFolderLabelMouseLeave);
		    // 
		    // UploadFileLabel
		    // 
		    this.UploadFileLabel.BackColor = System.Drawing.Color.Transparent;
		    this.UploadFileLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.UploadFileLabel.Location = new System.Drawing.Point(255, 3);
		    this.UploadFileLabel.Name = "UploadFileLabel";
		    this.UploadFileLabel.Size = new System.Drawing.Size(80, 16);
		    this.UploadFileLabel.TabIndex = 5;
		    this.UploadFileLabel.Text = "Hochladen";
		    this.UploadFileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.UploadFileLabel.Click += new System.EventHandler(this.UploadFileButtonClick);
		    this.UploadFileLabel.MouseEnter += new System.EventHandler(this.UploadFileLabelMouseEnter);
		    this.UploadFileLabel.MouseLeave += new System.EventHandler(this.UploadFileLabelMouseLeave);
		    // 
		    // DownloadSelectionLabel
		    // 
		    this.DownloadSelectionLabel.BackColor = System.Drawing.Color.Transparent;
		    this.DownloadSelectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.DownloadSelectionLabel.Location = new System.Drawing.Point(370, 3);
		    this.DownloadSelectionLabel.Name = "DownloadSelectionLabel";
		    this.DownloadSelectionLabel.Size = new System.Drawing.Size(80, 16);
		    this.DownloadSelectionLabel.TabIndex = 7;
		    this.DownloadSelectionLabel.Text = "Herunterladen";
		    this.DownloadSelectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.DownloadSelectionLabel.Click += new System.EventHandler(this.DownloadSelectionButtonClick);
		    this.DownloadSelectionLabel.MouseEnter += new System.EventHandler(this.DownloadSelectionLabelMouseEnter);
		    this.DownloadSelectionLabel.MouseLeave += new System.EventHandler(this.DownloadSelectionLabelMouseLeave);
		    // 
		    // DeleteSelectionLabel
		    // 
		    this.DeleteSelectionLabel.BackColor = System.Drawing.Color.Transparent;
		    this.DeleteSelectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.DeleteSelectionLabel.Location = new System.Drawing.Point(485, 3);
		    this.DeleteSelectionLabel.Name = "DeleteSelectionLabel";
		    this.DeleteSelectionLabel.Size = new System.Drawing.Size(80, 16);
		    this.DeleteSelectionLabel.TabIndex = 9;
		    this.DeleteSelectionLabel.Text = "Löschen";
		    this.DeleteSelectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.DeleteSelectionLabel.Click += new System.EventHandler(this.DeleteSelectionButtonClick);
		    this.DeleteSelectionLabel.MouseEnter += new System.EventHandler(this.DeleteSelectionLabelMouseEnter);
		    this.DeleteSelectionLabel.MouseLeave += new System.EventHandler(this.DeleteSelectionLabelMouseLeave);
		    // 
		    // ChangeViewLabel
		    // 
		    this.ChangeViewLabel.BackColor = System.Drawing.Color.Transparent;
		    this.ChangeViewLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.ChangeViewLabel.Location = new System.Drawing.Point(600, 3);
		    this.ChangeViewLabel.Name = "ChangeViewLabel";
		    this.ChangeViewLabel.Size = new System.Drawing.Size(80, 16);
		    this.ChangeViewLabel.TabIndex = 11;
		    this.ChangeViewLabel.Text = "Ansicht";
		    this.ChangeViewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.ChangeViewLabel.Click += new System.EventHandler(this.ChangeFileViewsButtonClick);
		    this.ChangeViewLabel.MouseEnter += new System.EventHandler(this.ChangeViewLabelMouseEnter);
		    this.ChangeViewLabel.MouseLeave += new System.EventHandler(this.ChangeViewLabelMouseLeave);
		    // 
		    // ChangeFileViewsButton
		    // 
		    this.ChangeFileViewsButton.BackColor = System.Drawing.Color.Transparent;
		    this.ChangeFileViewsButton.FlatAppearance.BorderSize = 0;
		    this.ChangeFileViewsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.ChangeFileViewsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.ChangeFileViewsButton.Image = global::Filestorage.Properties.Resources.ChangeFileViewsButton_BackgroundImage;
		    this.ChangeFileViewsButton.Location = new System.Drawing.Point(580, 3);
		    this.ChangeFileViewsButton.Name = "ChangeFileViewsButton";
		    this.ChangeFileViewsButton.Size = new System.Drawing.Size(16, 16);
		    this.ChangeFileViewsButton.TabIndex = 10;
		    this.ChangeFileViewsButton.TabStop = false;
		    this.ChangeFileViewsButton.UseVisualStyleBackColor = true;
		    this.ChangeFileViewsButton.Click += new System.EventHandler(this.ChangeFileViewsButtonClick);
		    // 
		    // DeleteSelectionButton
		    // 
		    this.DeleteSelectionButton.BackColor = System.Drawing.Color.Transparent;
		    this.DeleteSelectionButton.FlatAppearance.BorderSize = 0;
		    this.DeleteSelectionButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.DeleteSelectionButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.DeleteSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.DeleteSelectionButton.Image = global::Filestorage.Properties.Resources.DeleteSelectionButton_BackgroundImage;
		    this.DeleteSelectionButton.Location = new System.Drawing.Point(465, 3);
		    this.DeleteSelectionButton.Name = "DeleteSelectionButton";
		    this.DeleteSelectionButton.Size = new System.Drawing.Size(16, 16);
		    this.DeleteSelectionButton.TabIndex = 8;
		    this.DeleteSelectionButton.TabStop = false;
		    this.DeleteSelectionButton.UseVisualStyleBackColor = false;
		    this.DeleteSelectionButton.Click += new System.EventHandler(this.DeleteSelectionButtonClick);
		    // 
		    // DownloadSelectionButton
		    // 
		    this.DownloadSelectionButton.BackColor = System.Drawing.Color.Transparent;
		    this.DownloadSelectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		    this.DownloadSelectionButton.FlatAppearance.BorderSize = 0;
		    this.DownloadSelectionButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.DownloadSelectionButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.DownloadSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.DownloadSelectionButton.Image = global::Filestorage.Properties.Resources.DownloadSelectionButton_BackgroundImage;
		    this.DownloadSelectionButton.Location = new System.Drawing.Point(350, 3);
		    this.DownloadSelectionButton.Name = "DownloadSelectionButton";
		    this.DownloadSelectionButton.Size = new System.Drawing.Size(16, 16);
		    this.DownloadSelectionButton.TabIndex = 6;
		    this.DownloadSelectionButton.TabStop = false;
		    this.DownloadSelectionButton.UseVisualStyleBackColor = false;
		    this.DownloadSelectionButton.Click += new System.EventHandler(this.DownloadSelectionButtonClick);
		    // 
		    // UploadFileButton
		    // 
		    this.UploadFileButton.BackColor = System.Drawing.Color.Transparent;
		    this.UploadFileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		    this.UploadFileButton.FlatAppearance.BorderSize = 0;
		    this.UploadFileButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.UploadFileButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.UploadFileButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.UploadFileButton.Image = ((System.Drawing.Image)(resources.GetObject("UploadFileButton.Image")));
		    this.UploadFileButton.Location = new System.Drawing.Point(235, 3);
		    this.UploadFileButton.Name = "UploadFileButton";
		    this.UploadFileButton.Size = new System.Drawing.Size(16, 16);
		    this.UploadFileButton.TabIndex = 4;
		    this.UploadFileButton.TabStop = false;
		    this.UploadFileButton.UseVisualStyleBackColor = false;
		    this.UploadFileButton.Click += new System.EventHandler(this.UploadFileButtonClick);
		    // 
		    // CreateFolderButton
		    // 
		    this.CreateFolderButton.BackColor = System.Drawing.Color.Transparent;
		    this.CreateFolderButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		    this.CreateFolderButton.FlatAppearance.BorderSize = 0;
		    this.CreateFolderButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.CreateFolderButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.CreateFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.CreateFolderButton.Image = global::Filestorage.Properties.Resources.CreateFolderButton_BackgroundImage;
		    this.CreateFolderButton.Location = new System.Drawing.Point(120, 3);
		    this.CreateFolderButton.Name = "CreateFolderButton";
		    this.CreateFolderButton.Size = new System.Drawing.Size(16, 16);
		    this.CreateFolderButton.TabIndex = 2;
		    this.CreateFolderButton.TabStop = false;
		    this.CreateFolderButton.UseVisualStyleBackColor = false;
		    this.CreateFolderButton.Click += new System.EventHandler(this.CreateFolderButtonClick);
		    // 
		    // RefreshFileStructureButton
		    // 
		    this.RefreshFileStructureButton.BackColor = System.Drawing.Color.Transparent;
		    this.RefreshFileStructureButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		    this.RefreshFileStructureButton.FlatAppearance.BorderSize = 0;
		    this.RefreshFileStructureButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.RefreshFileStructureButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.RefreshFileStructureButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.RefreshFileStructureButton.Image = global::Filestorage.Properties.Resources.RefreshFileStructureButton_BackgroundImage;
		    this.RefreshFileStructureButton.Location = new System.Drawing.Point(3, 3);
		    this.RefreshFileStructureButton.Name = "RefreshFileStructureButton";
		    this.RefreshFileStructureButton.Size = new System.Drawing.Size(16, 16);
		    this.RefreshFileStructureButton.TabIndex = 0;
		    this.RefreshFileStructureButton.TabStop = false;
		    this.RefreshFileStructureButton.UseVisualStyleBackColor = false;
		    this.RefreshFileStructureButton.Click += new System.EventHandler(this.RefreshFileStructureButtonClick);
		    // 
		    // MainSplitContainer
		    // 
		    this.MainSplitContainer.BackColor = System.Drawing.SystemColors.Control;
		    this.MainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.MainSplitContainer.Location = new System.Drawing.Point(0, 0);
		    this.MainSplitContainer.Name = "MainSplitContainer";
		    // 
		    // MainSplitContainer.Panel1
		    // 
		    this.MainSplitContainer.Panel1.Controls.Add(this.FolderTreeView);
		    // 
		    // MainSplitContainer.Panel2
		    // 
		    this.MainSplitContainer.Panel2.Controls.Add(this.fileListView);
		    this.MainSplitContainer.Size = new System.Drawing.Size(1016, 464);
		    this.MainSplitContainer.SplitterDistance = 269;
		    this.MainSplitContainer.TabIndex = 1;
		    this.MainSplitContainer.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.MainSplitContainer_SplitterMoving);
		    this.MainSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.MainSplitContainer_SplitterMoved);
		    // 
		    // FolderTreeView
		    // 
		    this.FolderTreeView.AllowDrop = true;
		    this.FolderTreeView.BackColor = System.Drawing.SystemColors.Window;
		    this.FolderTreeView.ContextMenuStrip = this.FolderViewContextMenuStrip;
		    this.FolderTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.FolderTreeView.HideSelection = false;
		    this.FolderTreeView.ImageIndex = 0;
		    this.FolderTreeView.ImageList = this.FolderImageList;
		    this.FolderTreeView.ItemHeight = 18;
		    this.FolderTreeView.LabelEdit = true;
		    this.FolderTreeView.Location = new System.Drawing.Point(0, 0);
		    this.FolderTreeView.Name = "FolderTreeView";
		    this.FolderTreeView.PathSeparator = "/";
		    this.FolderTreeView.SelectedImageIndex = 0;
		    this.FolderTreeView.ShowNodeToolTips = true;
		    this.FolderTreeView.Size = new System.Drawing.Size(269, 464);
		    this.FolderTreeView.TabIndex = 0;
		    this.FolderTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.FolderItemBeforeLabelEdit);
		    this.FolderTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.FolderItemLabelEdited);
		    this.FolderTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FolderTreeViewAfterSelect);
		    this.FolderTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FolderTreeViewDragDrop);
		    this.FolderTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FolderTreeViewDragEnter);
		    this.FolderTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FolderTreeViewKeyDown);
		    this.FolderTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FolderTreeViewMouseDown);
		    // 
		    // FolderViewContextMenuStrip
		    // 
		    this.FolderViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FolderInformationContextMenuItem,
            this.RefreshViewToolStripFolderMenuItem,
            this.CreateFolderContextMenuItem,
            this.toolStripSeparator2,
            this.CopyFolderContextMenuItem,
            this.ChangeFolderDescriptionToolStripMenuItem,
            this.FolderNotificationToolStripMenuItem,
            this.DeleteFolderContextMenuItem,
            this.RenameFolderContextMenuItem,
            this.MoveFolderContextMenuItem,
            this.MoveFolderDirectlyToolStripMenuItem,
            this.CopyFolderDirectlyToolStripMenuItem,
            this.SearchFileInCurrentFilestorageToolStripMenuItem});
		    this.FolderViewContextMenuStrip.Name = "FolderViewContextMenuStrip";
		    this.FolderViewContextMenuStrip.Size = new System.Drawing.Size(308, 274);
		    this.FolderViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.FolderTreeViewContextMenuStripOpening);
		    // 
		    // FolderInformationContextMenuItem
		    // 
		    this.FolderInformationContextMenuItem.Enabled = false;
		    this.FolderInformationContextMenuItem.Name = "FolderInformationContextMenuItem";
		    this.FolderInformationContextMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.FolderInformationContextMenuItem.Text = "Information";
		    this.FolderInformationContextMenuItem.Click += new System.EventHandler(this.FolderInformationContextMenuItemClicked);
		    // 
		    // RefreshViewToolStripFolderMenuItem
		    // 
		    this.RefreshViewToolStripFolderMenuItem.Name = "RefreshViewToolStripFolderMenuItem";
		    this.RefreshViewToolStripFolderMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.RefreshViewToolStripFolderMenuItem.Text = "Aktualisieren";
		    this.RefreshViewToolStripFolderMenuItem.Click += new System.EventHandler(this.RefreshViewToolStripMenuItemClicked);
		    // 
		    // CreateFolderContextMenuItem
		    // 
		    this.CreateFolderContextMenuItem.Enabled = false;
		    this.CreateFolderContextMenuItem.Name = "CreateFolderContextMenuItem";
		    this.CreateFolderContextMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.CreateFolderContextMenuItem.Text = "Ordner hinzufügen";
		    this.CreateFolderContextMenuItem.Click += new System.EventHandler(this.CreateFolderContextMenuItemClick);
		    // 
		    // toolStripSeparator2
		    // 
		    this.toolStripSeparator2.Name = "toolStripSeparator2";
		    this.toolStripSeparator2.Size = new System.Drawing.Size(304, 6);
		    // 
		    // CopyFolderContextMenuItem
		    // 
		    this.CopyFolderContextMenuItem.Enabled = false;
		    this.CopyFolderContextMenuItem.Name = "CopyFolderContextMenuItem";
		    this.CopyFolderContextMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.CopyFolderContextMenuItem.Text = "Ordner herunterladen";
		    this.CopyFolderContextMenuItem.Click += new System.EventHandler(this.CopyFolderContextMenuItemClick);
		    // 
		    // ChangeFolderDescriptionToolStripMenuItem
		    // 
		    this.ChangeFolderDescriptionToolStripMenuItem.Enabled = false;
		    this.ChangeFolderDescriptionToolStripMenuItem.Name = "ChangeFolderDescriptionToolStripMenuItem";
		    this.ChangeFolderDescriptionToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.ChangeFolderDescriptionToolStripMenuItem.Text = "Beschreibung ändern";
		    this.ChangeFolderDescriptionToolStripMenuItem.Click += new System.EventHandler(this.ChangeFolderDescriptionToolStripMenuItemClick);
		    // 
		    // FolderNotificationToolStripMenuItem
		    // 
		    this.FolderNotificationToolStripMenuItem.Enabled = false;
		    this.FolderNotificationToolStripMenuItem.Name = "FolderNotificationToolStripMenuItem";
		    this.FolderNotificationToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.FolderNotificationToolStripMenuItem.Text = "Benachrichtigungen";
		    this.FolderNotificationToolStripMenuItem.Click += new System.EventHandler(this.FolderNotificationToolStripMenuItemClicked);
		    // 
		    // DeleteFolderContextMenuItem
		    // 
		    this.DeleteFolderContextMenuItem.Enabled = false;
		    this.DeleteFolderContextMenuItem.Name = "DeleteFolderContextMenuItem";
		    this.DeleteFolderContextMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.DeleteFolderContextMenuItem.Text = "Ordner löschen";
		    this.DeleteFolderContextMenuItem.Click += new System.EventHandler(this.DeleteFolderContextMenuItemClick);
		    // 
		    // RenameFolderContextMenuItem
		    // 
		    this.RenameFolderContextMenuItem.Enabled = false;
		    this.RenameFolderContextMenuItem.Name = "RenameFolderContextMenuItem";
		    this.RenameFolderContextMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.RenameFolderContextMenuItem.Text = "Ordner umbenennen";
		    this.RenameFolderContextMenuItem.Click += new System.EventHandler(this.RenameFolderContextMenuItemClick);
		    // 
		    // MoveFolderContextMenuItem
		    // 
		    this.MoveFolderContextMenuItem.Enabled = false;
		    this.MoveFolderContextMenuItem.Name = "MoveFolderContextMenuItem";
		    this.MoveFolderContextMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.MoveFolderContextMenuItem.Text = "Ordner auf den lokalen Rechner verschieben";
		    this.MoveFolderContextMenuItem.Click += new System.EventHandler(this.MoveFolderContextMenuItemClick);
		    // 
		    // MoveFolderDirectlyToolStripMenuItem
		    // 
		    this.MoveFolderDirectlyToolStripMenuItem.Enabled = false;
		    this.MoveFolderDirectlyToolStripMenuItem.Name = "MoveFolderDirectlyToolStripMenuItem";
		    this.MoveFolderDirectlyToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.MoveFolderDirectlyToolStripMenuItem.Text = "Ordner in eine Dateiablage verschieben";
		    this.MoveFolderDirectlyToolStripMenuItem.Click += new System.EventHandler(this.MoveFolderDirectlyToolStripMenuItemClick);
		    // 
		    // CopyFolderDirectlyToolStripMenuItem
		    // 
		    this.CopyFolderDirectlyToolStripMenuItem.Name = "CopyFolderDirectlyToolStripMenuItem";
		    this.CopyFolderDirectlyToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.CopyFolderDirectlyToolStripMenuItem.Text = "Ordner in eine Dateiablage kopieren";
		    this.CopyFolderDirectlyToolStripMenuItem.Click += new System.EventHandler(this.CopyFolderDirectToolStripMenuItemClick);
		    // 
		    // SearchFileInCurrentFilestorageToolStripMenuItem
		    // 
		    this.SearchFileInCurrentFilestorageToolStripMenuItem.Name = "SearchFileInCurrentFilestorageToolStripMenuItem";
		    this.SearchFileInCurrentFilestorageToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
		    this.SearchFileInCurrentFilestorageToolStripMenuItem.Text = "Datei in dieser Dateiablage suchen";
		    this.SearchFileInCurrentFilestorageToolStripMenuItem.Click += new System.EventHandler(this.SearchFileInCurrentFilestorageToolStripMenuItemClick);
		    // 
		    // FolderImageList
		    // 
		    this.FolderImageList.Images.Add("folder.png", ((System.Drawing.Image)(resources.GetObject("folder.png"))));
		    this.FolderImageList.Images.Add("folder_open.png", ((System.Drawing.Image)(resources.GetObject("folder_open.png"))));
		    this.FolderImageList.TransparentColor = System.Drawing.Color.Transparent;
		    this.FolderImageList.Images.SetKeyName(0, "folder.png");
		    this.FolderImageList.Images.SetKeyName(1, "folder_open.png");
		    // 
		    // fileListView
		    // 
		    this.fileListView.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
		    this.fileListView.AllowDrop = true;
		    this.fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileNameColumnHeader,
            this.FileSizeColumnHeader,
            this.FileTypeColumnHeader,
            this.FileCreatedColumnHeader,
            this.FileChangedColumnHeader,
            this.FileChangedPersonColumnHeader,
            this.FileDescriptionColumnHeader});
		    this.fileListView.ContextMenuStrip = this.FileListViewContextMenuStrip;
		    this.fileListView.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.fileListView.FullRowSelect = true;
		    this.fileListView.HideSelection = false;
		    this.fileListView.LabelEdit = true;
		    this.fileListView.LargeImageList = this.FileImageList;
		    this.fileListView.Location = new System.Drawing.Point(0, 0);
		    this.fileListView.Name = "fileListView";
		    this.fileListView.ShowGroups = false;
		    this.fileListView.ShowItemToolTips = true;
		    this.fileListView.Size = new System.Drawing.Size(743, 464);
		    this.fileListView.SmallImageList = this.DetailsFileIconList;
		    this.fileListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
		    this.fileListView.TabIndex = 0;
		    this.fileListView.UseCompatibleStateImageBehavior = false;
		    this.fileListView.View = System.Windows.Forms.View.Details;
		    this.fileListView.NewFilesUploaded += new System.EventHandler(this.FileListViewNewFilesUploaded);
		    this.fileListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.FileItemLabelEdited);
		    this.fileListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FileListViewColumnClicked);
		    this.fileListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FileItemDraged);
		    this.fileListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileItemDragEnded);
		    this.fileListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileItemDragEnter);
		    this.fileListView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.FileListViewQueryContinueDrag);
		    this.fileListView.DoubleClick += new System.EventHandler(this.FileListViewDoubleClicked);
		    this.fileListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileListViewKeyDown);
		    // 
		    // FileNameColumnHeader
		    // 
		    this.FileNameColumnHeader.Text = "Dateiname";
		    this.FileNameColumnHeader.Width = 200;
		    // 
		    // FileSizeColumnHeader
		    // 
		    this.FileSizeColumnHeader.Text = "Dateigröße";
		    this.FileSizeColumnHeader.Width = 78;
		    // 
		    // FileTypeColumnHeader
		    // 
		    this.FileTypeColumnHeader.Text = "Typ";
		    this.FileTypeColumnHeader.Width = 100;
		    // 
		    // FileCreatedColumnHeader
		    // 
		    this.FileCreatedColumnHeader.Text = "Erstellt am";
		    this.FileCreatedColumnHeader.Width = 115;
		    // 
		    // FileChangedColumnHeader
		    // 
		    this.FileChangedColumnHeader.Text = "Geändert am";
		    this.FileChangedColumnHeader.Width = 115;
		    // 
		    // FileChangedPersonColumnHeader
		    // 
		    this.FileChangedPersonColumnHeader.Text = "Geändert von";
		    this.FileChangedPersonColumnHeader.Width = 120;
		    // 
		    // FileDescriptionColumnHeader
		    // 
		    this.FileDescriptionColumnHeader.Text = "Beschreibung";
		    this.FileDescriptionColumnHeader.Width = 240;
		    // 
		    // FileListViewContextMenuStrip
		    // 
		    this.FileListViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileInformationContextMenuItem,
            this.RefreshViewToolStripFileMenuItem,
            this.CreateFolderToolStripMenuItem,
            this.toolStripSeparator1,
            this.DownloadSelectionToolStripMenuItem,
            this.UploadFileToolStripMenuItem,
            this.ChangeDescriptionBearbeitenToolStripMenuItem,
            this.FileNotificationToolStripMenuItem,
            this.DeleteSelectionToolStripMenuItem,
            this.RenameFileToolStripMenuItem,
            this.MoveFileDirectlyContextMenuItem,
            this.CopyFileDirectlyToolStripMenuItem});
		    this.FileListViewContextMenuStrip.Name = "FileListViewContextMenuStrip";
		    this.FileListViewContextMenuStrip.Size = new System.Drawing.Size(292, 252);
		    this.FileListViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.FileListViewContextMenuStripOpening);
		    // 
		    // FileInformationContextMenuItem
		    // 
		    this.FileInformationContextMenuItem.Name = "FileInformationContextMenuItem";
		    this.FileInformationContextMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.FileInformationContextMenuItem.Text = "Information";
		    this.FileInformationContextMenuItem.Click += new System.EventHandler(this.FileInformationContextMenuItemClicked);
		    // 
		    // RefreshViewToolStripFileMenuItem
		    // 
		    this.RefreshViewToolStripFileMenuItem.Name = "RefreshViewToolStripFileMenuItem";
		    this.RefreshViewToolStripFileMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.RefreshViewToolStripFileMenuItem.Text = "Aktualisieren";
		    this.RefreshViewToolStripFileMenuItem.Click += new System.EventHandler(this.RefreshViewToolStripMenuItemClicked);
		    // 
		    // CreateFolderToolStripMenuItem
		    // 
		    this.CreateFolderToolStripMenuItem.Name = "CreateFolderToolStripMenuItem";
		    this.CreateFolderToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.CreateFolderToolStripMenuItem.Text = "Ordner erstellen";
		    this.CreateFolderToolStripMenuItem.Click += new System.EventHandler(this.CreateFolderToolStripMenuItemClick);
		    // 
		    // toolStripSeparator1
		    // 
		    this.toolStripSeparator1.Name = "toolStripSeparator1";
		    this.toolStripSeparator1.Size = new System.Drawing.Size(288, 6);
		    // 
		    // DownloadSelectionToolStripMenuItem
		    // 
		    this.DownloadSelectionToolStripMenuItem.Name = "DownloadSelectionToolStripMenuItem";
		    this.DownloadSelectionToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.DownloadSelectionToolStripMenuItem.Text = "Datei herunterladen";
		    this.DownloadSelectionToolStripMenuItem.Click += new System.EventHandler(this.DownloadSelectionToolStripMenuItemClicked);
		    // 
		    // UploadFileToolStripMenuItem
		    // 
		    this.UploadFileToolStripMenuItem.Name = "UploadFileToolStripMenuItem";
		    this.UploadFileToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.UploadFileToolStripMenuItem.Text = "Datei hochladen";
		    this.UploadFileToolStripMenuItem.Click += new System.EventHandler(this.UploadFileToolStripMenuItemClicked);
		    // 
		    // ChangeDescriptionBearbeitenToolStripMenuItem
		    // 
		    this.ChangeDescriptionBearbeitenToolStripMenuItem.Name = "ChangeDescriptionBearbeitenToolStripMenuItem";
		    this.ChangeDescriptionBearbeitenToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.ChangeDescriptionBearbeitenToolStripMenuItem.Text = "Beschreibung bearbeiten";
		    this.ChangeDescriptionBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.ChangeDescriptionBearbeitenToolStripMenuItemClick);
		    // 
		    // FileNotificationToolStripMenuItem
		    // 
		    this.FileNotificationToolStripMenuItem.Enabled = false;
		    this.FileNotificationToolStripMenuItem.Name = "FileNotificationToolStripMenuItem";
		    this.FileNotificationToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.FileNotificationToolStripMenuItem.Text = "Benachrichtigungen";
		    this.FileNotificationToolStripMenuItem.Click += new System.EventHandler(this.FileNotificationToolStripMenuItemClicked);
		    // 
		    // DeleteSelectionToolStripMenuItem
		    // 
		    this.DeleteSelectionToolStripMenuItem.Name = "DeleteSelectionToolStripMenuItem";
		    this.DeleteSelectionToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.DeleteSelectionToolStripMenuItem.Text = "Auswahl löschen";
		    this.DeleteSelectionToolStripMenuItem.Click += new System.EventHandler(this.DeleteSelectionToolStripMenuItemClick);
		    // 
		    // RenameFileToolStripMenuItem
		    // 
		    this.RenameFileToolStripMenuItem.Name = "RenameFileToolStripMenuItem";
		    this.RenameFileToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.RenameFileToolStripMenuItem.Text = "Datei umbenennen";
		    this.RenameFileToolStripMenuItem.Click += new System.EventHandler(this.RenameFileToolStripMenuItemClick);
		    // 
		    // MoveFileDirectlyContextMenuItem
		    // 
		    this.MoveFileDirectlyContextMenuItem.Name = "MoveFileDirectlyContextMenuItem";
		    this.MoveFileDirectlyContextMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.MoveFileDirectlyContextMenuItem.Text = "Datei(en) in eine Dateiablage verschieben";
		    this.MoveFileDirectlyContextMenuItem.Click += new System.EventHandler(this.MoveFileDirectlyContextMenuItemClick);
		    // 
		    // CopyFileDirectlyToolStripMenuItem
		    // 
		    this.CopyFileDirectlyToolStripMenuItem.Name = "CopyFileDirectlyToolStripMenuItem";
		    this.CopyFileDirectlyToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
		    this.CopyFileDirectlyToolStripMenuItem.Text = "Datei lokal kopieren";
		    this.CopyFileDirectlyToolStripMenuItem.Click += new System.EventHandler(this.CopyFileDirectlyToolStripMenuItemClick);
		    // 
		    // FileImageList
		    // 
		    this.FileImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		    this.FileImageList.ImageSize = new System.Drawing.Size(32, 32);
		    this.FileImageList.TransparentColor = System.Drawing.Color.Transparent;
		    // 
		    // DetailsFileIconList
		    // 
		    this.DetailsFileIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		    this.DetailsFileIconList.ImageSize = new System.Drawing.Size(16, 16);
		    this.DetailsFileIconList.TransparentColor = System.Drawing.Color.Transparent;
		    // 
		    // LargeIconsToolStripMenuItem
		    // 
		    this.LargeIconsToolStripMenuItem.CheckOnClick = true;
		    this.LargeIconsToolStripMenuItem.Name = "LargeIconsToolStripMenuItem";
		    this.LargeIconsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
		    this.LargeIconsToolStripMenuItem.Text = "Große Symbole";
		    this.LargeIconsToolStripMenuItem.Click += new System.EventHandler(this.LargeIconsToolStripMenuItemClicked);
		    // 
		    // SmallIconsToolStripMenuItem
		    // 
		    this.SmallIconsToolStripMenuItem.CheckOnClick = true;
		    this.SmallIconsToolStripMenuItem.Name = "SmallIconsToolStripMenuItem";
		    this.SmallIconsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
		    this.SmallIconsToolStripMenuItem.Text = "Kleine Symbole";
		    this.SmallIconsToolStripMenuItem.Click += new System.EventHandler(this.SmallIconsToolStripMenuItemClicked);
		    // 
		    // DetailsToolStripMenuItem
		    // 
		    this.DetailsToolStripMenuItem.CheckOnClick = true;
		    this.DetailsToolStripMenuItem.Name = "DetailsToolStripMenuItem";
		    this.DetailsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
		    this.DetailsToolStripMenuItem.Text = "Details";
		    this.DetailsToolStripMenuItem.Click += new System.EventHandler(this.DetailsToolStripMenuItemClicked);
		    // 
		    // ListToolStripMenuItem
		    // 
		    this.ListToolStripMenuItem.CheckOnClick = true;
		    this.ListToolStripMenuItem.Name = "ListToolStripMenuItem";
		    this.ListToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
		    this.ListToolStripMenuItem.Text = "Liste";
		    this.ListToolStripMenuItem.Click += new System.EventHandler(this.ListToolStripMenuItemClicked);
		    // 
		    // ChangeFileListViewContextMenuStrip
		    // 
		    this.ChangeFileListViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LargeIconsToolStripMenuItem,
            this.SmallIconsToolStripMenuItem,
            this.ListToolStripMenuItem,
            this.DetailsToolStripMenuItem});
		    this.ChangeFileListViewContextMenuStrip.Name = "ChangeFileListViewContextMenuStrip";
		    this.ChangeFileListViewContextMenuStrip.Size = new System.Drawing.Size(156, 92);
		    // 
		    // SmallFileIconList
		    // 
		    this.SmallFileIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		    this.SmallFileIconList.ImageSize = new System.Drawing.Size(16, 16);
		    this.SmallFileIconList.TransparentColor = System.Drawing.Color.Transparent;
		    // 
		    // DragDropContextMenuStrip
		    // 
		    this.DragDropContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DropHereToolStripMenuItem,
            this.AbortDropToolStripMenuItem});
		    this.DragDropContextMenuStrip.Name = "DragDrobContextMenuStrip";
		    this.DragDropContextMenuStrip.Size = new System.Drawing.Size(142, 48);
		    // 
		    // DropHereToolStripMenuItem
		    // 
		    this.DropHereToolStripMenuItem.Name = "DropHereToolStripMenuItem";
		    this.DropHereToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
		    this.DropHereToolStripMenuItem.Text = "Hier ablegen";
		    this.DropHereToolStripMenuItem.Click += new System.EventHandler(this.DropHereToolStripMenuItemClicked);
		    // 
		    // AbortDropToolStripMenuItem
		    // 
		    this.AbortDropToolStripMenuItem.Name = "AbortDropToolStripMenuItem";
		    this.AbortDropToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
		    this.AbortDropToolStripMenuItem.Text = "Abbrechen";
		    this.AbortDropToolStripMenuItem.Click += new System.EventHandler(this.AbortDropToolStripMenuItemClicked);
		    // 
		    // MainStatusStrip
		    // 
		    this.MainStatusStrip.BackColor = System.Drawing.SystemColors.Control;
		    this.MainStatusStrip.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.MainStatusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
		    this.MainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusText,
            this.mainProgressBar});
		    this.MainStatusStrip.Location = new System.Drawing.Point(0, 0);
		    this.MainStatusStrip.Name = "MainStatusStrip";
		    this.MainStatusStrip.Size = new System.Drawing.Size(1016, 21);
		    this.MainStatusStrip.TabIndex = 2;
		    // 
		    // StatusText
		    // 
		    this.StatusText.Name = "StatusText";
		    this.StatusText.Size = new System.Drawing.Size(1001, 16);
		    this.StatusText.Spring = true;
		    this.StatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    // 
		    // mainProgressBar
		    // 
		    this.mainProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		    this.mainProgressBar.Name = "mainProgressBar";
		    this.mainProgressBar.Size = new System.Drawing.Size(140, 15);
		    this.mainProgressBar.Visible = false;
		    // 
		    // splitContainer1
		    // 
		    this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
		    this.splitContainer1.IsSplitterFixed = true;
		    this.splitContainer1.Location = new System.Drawing.Point(0, 0);
		    this.splitContainer1.Name = "splitContainer1";
		    this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
		    // 
		    // splitContainer1.Panel1
		    // 
		    this.splitContainer1.Panel1.Controls.Add(this.MainSplitContainer);
		    // 
		    // splitContainer1.Panel2
		    // 
		    this.splitContainer1.Panel2.Controls.Add(this.MainStatusStrip);
		    this.splitContainer1.Panel2MinSize = 20;
		    this.splitContainer1.Size = new System.Drawing.Size(1016, 489);
		    this.splitContainer1.SplitterDistance = 464;
		    this.splitContainer1.TabIndex = 4;
		    // 
		    // splitContainer2
		    // 
		    this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
		    this.splitContainer2.IsSplitterFixed = true;
		    this.splitContainer2.Location = new System.Drawing.Point(0, 0);
		    this.splitContainer2.Name = "splitContainer2";
		    this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
		    // 
		    // splitContainer2.Panel1
		    // 
		    this.splitContainer2.Panel1.Controls.Add(this.MainOptionsPanel);
		    // 
		    // splitContainer2.Panel2
		    // 
		    this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
		    this.splitContainer2.Size = new System.Drawing.Size(1016, 518);
		    this.splitContainer2.SplitterDistance = 25;
		    this.splitContainer2.TabIndex = 5;
		    // 
		    // MainForm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		    this.ClientSize = new System.Drawing.Size(1016, 518);
		    this.Controls.Add(this.splitContainer2);
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.MinimumSize = new System.Drawing.Size(800, 200);
		    this.Name = "MainForm";
		    this.ShowInTaskbar = false;
		    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		    this.Text = "WebWeaver Desktop - Dateiablage";
		    this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFormClosed);
		    this.LocationChanged += new System.EventHandler(this.FileStorageFormLocationChanged);
		    this.SizeChanged += new System.EventHandler(this.FileStorageFormSizeChanged);
		    this.Click += new System.EventHandler(this.RefreshViewToolStripMenuItemClicked);
		    this.MainOptionsPanel.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator1)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator3)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator2)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator4)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator5)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator6)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.Seperator7)).EndInit();
		    this.MainSplitContainer.Panel1.ResumeLayout(false);
		    this.MainSplitContainer.Panel2.ResumeLayout(false);
		    this.MainSplitContainer.ResumeLayout(false);
		    this.FolderViewContextMenuStrip.ResumeLayout(false);
		    this.FileListViewContextMenuStrip.ResumeLayout(false);
		    this.ChangeFileListViewContextMenuStrip.ResumeLayout(false);
		    this.DragDropContextMenuStrip.ResumeLayout(false);
		    this.MainStatusStrip.ResumeLayout(false);
		    this.MainStatusStrip.PerformLayout();
		    this.splitContainer1.Panel1.ResumeLayout(false);
		    this.splitContainer1.Panel2.ResumeLayout(false);
		    this.splitContainer1.Panel2.PerformLayout();
		    this.splitContainer1.ResumeLayout(false);
		    this.splitContainer2.Panel1.ResumeLayout(false);
		    this.splitContainer2.Panel2.ResumeLayout(false);
		    this.splitContainer2.ResumeLayout(false);
		    this.ResumeLayout(false);

		}
		#endregion
	}
}
