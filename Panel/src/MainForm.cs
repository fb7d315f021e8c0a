/*
 * Builds the file-storage window: toolbar, folder tree, file list, context menus and status bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Panel {
	/// <summary>
	/// Enthält alle Steuerungselemente für die Dateiablage im WebWeaver Panel
	/// </summary>
	public partial class MainForm : Form {
		/// <summary>
		/// Layout stays suspended until every control is configured, then runs at the end.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.MainOptionsPanel = new System.Windows.Forms.Panel();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SeperatorPictureBox = new System.Windows.Forms.PictureBox();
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
			this.folderTreeView = new System.Windows.Forms.TreeView();
			this.FolderViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.FolderInformationContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CreateFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.CopyFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ChangeFolderDescriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RenameFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MoveFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MoveFolderDirectlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyFolderDirectlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SearchFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.folderIconList = new System.Windows.Forms.ImageList(this.components);
			this.fileListView = new MideTec.FileListView();
			this.FileNameColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.FileSizeColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.FileTypeColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.FileCreatedColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.FileChangedColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.FileChangedPersonColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.FileDescriptionColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.FileListViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.FileInformationContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RefreshViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CreateFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.DownloadSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.UploadFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ChangeDescriptionBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RenameFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MoveFileDirectlyContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyFileDirectllyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileIconList = new System.Windows.Forms.ImageList(this.components);
			this.detailsFileIconList = new System.Windows.Forms.ImageList(this.components);
			this.DetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ChangeFileListViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.LargeFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
			this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
			this.StatusText = new System.Windows.Forms.ToolStripStatusLabel();
			this.AdvertiseLinkLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.mainProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.MainOptionsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SeperatorPictureBox)).BeginInit();
			this.MainSplitContainer.Panel1.SuspendLayout();
			this.MainSplitContainer.Panel2.SuspendLayout();
			this.MainSplitContainer.SuspendLayout();
			this.FolderViewContextMenuStrip.SuspendLayout();
			this.FileListViewContextMenuStrip.SuspendLayout();
			this.ChangeFileListViewContextMenuStrip.SuspendLayout();
			this.DragDropContextMenuStrip.SuspendLayout();
			this.mainStatusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainOptionsPanel
			// 
			this.MainOptionsPanel.BackColor = System.Drawing.Color.Transparent;
			this.MainOptionsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MainOptionsPanel.BackgroundImage")));
			this.MainOptionsPanel.Controls.Add(this.pictureBox4);
			this.MainOptionsPanel.Controls.Add(this.pictureBox3);
			this.MainOptionsPanel.Controls.Add(this.pictureBox2);
			this.MainOptionsPanel.Controls.Add(this.pictureBox1);
			this.MainOptionsPanel.Controls.Add(this.SeperatorPictureBox);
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
			this.MainOptionsPanel.Location = new System.Drawing.Point(0, 0);
			this.MainOptionsPanel.Name = "MainOptionsPanel";
			this.MainOptionsPanel.Size = new System.Drawing.Size(690, 27);
			this.MainOptionsPanel.TabIndex = 0;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox4.BackgroundImage")));
			this.pictureBox4.InitialImage = null;
			this.pictureBox4.Location = new System.Drawing.Point(115, 2);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(2, 22);
			this.pictureBox4.TabIndex = 16;
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox3.BackgroundImage")));
			this.pictureBox3.InitialImage = null;
			this.pictureBox3.Location = new System.Drawing.Point(345, 2);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(2, 22);
			this.pictureBox3.TabIndex = 15;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
			this.pictureBox2.InitialImage = null;
			this.pictureBox2.Location = new System.Drawing.Point(230, 2);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(2, 22);
			this.pictureBox2.TabIndex = 14;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(460, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(2, 22);
			this.pictureBox1.TabIndex = 13;
			this.pictureBox1.TabStop = false;
			// 
			// SeperatorPictureBox
			// 
			this.SeperatorPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SeperatorPictureBox.BackgroundImage")));
			this.SeperatorPictureBox.InitialImage = null;
			this.SeperatorPictureBox.Location = new System.Drawing.Point(580, 2);
			this.SeperatorPictureBox.Name = "SeperatorPictureBox";
			this.SeperatorPictureBox.Size = new System.Drawing.Size(2, 22);
			this.SeperatorPictureBox.TabIndex = 12;
			this.SeperatorPictureBox.TabStop = false;
			// 
			// RefreshFileStructureLabel
			// 
			this.RefreshFileStructureLabel.BackColor = System.Drawing.Color.Transparent;
			this.RefreshFileStructureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RefreshFileStructureLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.RefreshFileStructureLabel.Location = new System.Drawing.Point(25, 4);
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
			this.CreateFolderLabel.Location = new System.Drawing.Point(140, 5);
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
			this.UploadFileLabel.Location = new System.Drawing.Point(255, 5);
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
			this.DownloadSelectionLabel.Location = new System.Drawing.Point(370, 5);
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
			this.DeleteSelectionLabel.Location = new System.Drawing.Point(485, 5);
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
			this.ChangeViewLabel.Location = new System.Drawing.Point(605, 5);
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
			this.ChangeFileViewsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ChangeFileViewsButton.FlatAppearance.BorderSize = 0;
			this.ChangeFileViewsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.ChangeFileViewsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.ChangeFileViewsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ChangeFileViewsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ChangeFileViewsButton.Image = ((System.Drawing.Image)(resources.GetObject("ChangeFileViewsButton.Image")));
			this.ChangeFileViewsButton.Location = new System.Drawing.Point(585, 5);
			this.ChangeFileViewsButton.Name = "ChangeFileViewsButton";
			this.ChangeFileViewsButton.Size = new System.Drawing.Size(16, 16);
			this.ChangeFileViewsButton.TabIndex = 10;
			this.ChangeFileViewsButton.TabStop = false;
			this.ChangeFileViewsButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.ChangeFileViewsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this.ChangeFileViewsButton.UseVisualStyleBackColor = true;
			this.ChangeFileViewsButton.Click += new System.EventHandler(this.ChangeFileViewsButtonClick);
			// 
			// DeleteSelectionButton
			// 
			this.DeleteSelectionButton.BackColor = System.Drawing.Color.Transparent;
			this.DeleteSelectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DeleteSelectionButton.BackgroundImage")));
			this.DeleteSelectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.DeleteSelectionButton.FlatAppearance.BorderSize = 0;
			this.DeleteSelectionButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.DeleteSelectionButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.DeleteSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.DeleteSelectionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DeleteSelectionButton.Location = new System.Drawing.Point(465, 5);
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
			this.DownloadSelectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DownloadSelectionButton.BackgroundImage")));
			this.DownloadSelectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.DownloadSelectionButton.FlatAppearance.BorderSize = 0;
			this.DownloadSelectionButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.DownloadSelectionButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.DownloadSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.DownloadSelectionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DownloadSelectionButton.Location = new System.Drawing.Point(350, 5);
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
			this.UploadFileButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("UploadFileButton.BackgroundImage")));
			this.UploadFileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.UploadFileButton.FlatAppearance.BorderSize = 0;
			this.UploadFileButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.UploadFileButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.UploadFileButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.UploadFileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.UploadFileButton.Location = new System.Drawing.Point(235, 5);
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
			this.CreateFolderButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CreateFolderButton.BackgroundImage")));
			this.CreateFolderButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.CreateFolderButton.FlatAppearance.BorderSize = 0;
			this.CreateFolderButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.CreateFolderButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.CreateFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CreateFolderButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.CreateFolderButton.Location = new System.Drawing.Point(120, 5);
			this.CreateFolderButton.Name = "CreateFolderButton";
			this.CreateFolderButton.Size = new System.Drawing.Size(16, 16);
			this.CreateFolderButton.TabIndex = 2;
			this.CreateFolderButton.TabStop = false;
			this.CreateFolderButton.UseVisualStyleBackColor = false;
			this.CreateFolderButton.Click += new System.EventHandler(this.CreateFolderButtonClick);
			// 
			// RefreshFileStructureButton
			// 
			this.RefreshFileStructureButton.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.RefreshFileStructureButton.BackColor = System.Drawing.Color.Transparent;
			this.RefreshFileStructureButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RefreshFileStructureButton.BackgroundImage")));
			this.RefreshFileStructureButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.RefreshFileStructureButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.RefreshFileStructureButton.FlatAppearance.BorderSize = 0;
			this.RefreshFileStructureButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.RefreshFileStructureButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.RefreshFileStructureButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.RefreshFileStructureButton.ForeColor = System.Drawing.Color.Transparent;
			this.RefreshFileStructureButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.RefreshFileStructureButton.Location = new System.Drawing.Point(5, 5);
			this.RefreshFileStructureButton.Margin = new System.Windows.Forms.Padding(0);
			this.RefreshFileStructureButton.MaximumSize = new System.Drawing.Size(16, 16);
			this.RefreshFileStructureButton.MinimumSize = new System.Drawing.Size(16, 16);
			this.RefreshFileStructureButton.Name = "RefreshFileStructureButton";
			this.RefreshFileStructureButton.Size = new System.Drawing.Size(16, 16);
			this.RefreshFileStructureButton.TabIndex = 0;
			this.RefreshFileStructureButton.TabStop = false;
			this.RefreshFileStructureButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.RefreshFileStructureButton.UseVisualStyleBackColor = false;
			this.RefreshFileStructureButton.Click += new System.EventHandler(this.RefreshFileStructureButtonClick);
			// 
			// MainSplitContainer
			// 
			this.MainSplitContainer.BackColor = System.Drawing.SystemColors.Control;
			this.MainSplitContainer.Location = new System.Drawing.Point(0, 25);
			this.MainSplitContainer.Name = "MainSplitContainer";
			// 
			// MainSplitContainer.Panel1
			// 
			this.MainSplitContainer.Panel1.Controls.Add(this.folderTreeView);
			// 
			// MainSplitContainer.Panel2
			// 
			this.MainSplitContainer.Panel2.Controls.Add(this.fileListView);
			this.MainSplitContainer.Size = new System.Drawing.Size(686, 406);
			this.MainSplitContainer.SplitterDistance = 189;
			this.MainSplitContainer.TabIndex = 1;
			// 
			// folderTreeView
			// 
			this.folderTreeView.AllowDrop = true;
			this.folderTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.folderTreeView.ContextMenuStrip = this.FolderViewContextMenuStrip;
			this.folderTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.folderTreeView.HideSelection = false;
			this.folderTreeView.ImageIndex = 0;
			this.folderTreeView.ImageList = this.folderIconList;
			this.folderTreeView.ItemHeight = 18;
			this.folderTreeView.LabelEdit = true;
			this.folderTreeView.Location = new System.Drawing.Point(0, 0);
			this.folderTreeView.Name = "folderTreeView";
			this.folderTreeView.PathSeparator = "/";
			this.folderTreeView.SelectedImageIndex = 0;
			this.folderTreeView.ShowNodeToolTips = true;
			this.folderTreeView.Size = new System.Drawing.Size(189, 406);
			this.folderTreeView.TabIndex = 0;
			this.folderTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FolderTreeViewAfterSelect);
			// 
			// FolderViewContextMenuStrip
			// 
			this.FolderViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FolderInformationContextMenuItem,
            this.CreateFolderContextMenuItem,
            this.toolStripSeparator2,
            this.CopyFolderContextMenuItem,
            this.ChangeFolderDescriptionToolStripMenuItem,
            this.DeleteFolderContextMenuItem,
            this.RenameFolderContextMenuItem,
            this.MoveFolderContextMenuItem,
            this.MoveFolderDirectlyToolStripMenuItem,
            this.CopyFolderDirectlyToolStripMenuItem,
            this.SearchFileToolStripMenuItem});
			this.FolderViewContextMenuStrip.Name = "FolderViewContextMenuStrip";
			this.FolderViewContextMenuStrip.Size = new System.Drawing.Size(242, 230);
			// 
			// FolderInformationContextMenuItem
			// 
			this.FolderInformationContextMenuItem.Enabled = false;
			this.FolderInformationContextMenuItem.Name = "FolderInformationContextMenuItem";
			this.FolderInformationContextMenuItem.Size = new System.Drawing.Size(241, 22);
			this.FolderInformationContextMenuItem.Text = "Information";
			// 
			// CreateFolderContextMenuItem
			// 
			this.CreateFolderContextMenuItem.Enabled = false;
			this.CreateFolderContextMenuItem.Name = "CreateFolderContextMenuItem";
			this.CreateFolderContextMenuItem.Size = new System.Drawing.Size(241, 22);
			this.CreateFolderContextMenuItem.Text = "Ordner hinzufügen";
			this.CreateFolderContextMenuItem.Click += new System.EventHandler(this.CreateFolderContextMenuItemClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(238, 6);
			// 
			// CopyFolderContextMenuItem
			// 
			this.CopyFolderContextMenuItem.Enabled = false;
			this.CopyFolderContextMenuItem.Name = "CopyFolderContextMenuItem";
			this.CopyFolderContextMenuItem.Size = new System.Drawing.Size(241, 22);
			this.CopyFolderContextMenuItem.Text = "Ordner herunterladen";
			this.CopyFolderContextMenuItem.Click += new System.EventHandler(this.CopyFolderContextMenuItemClick);
			// 
			// ChangeFolderDescriptionToolStripMenuItem
			// 
			this.ChangeFolderDescriptionToolStripMenuItem.Name = "ChangeFolderDescriptionToolStripMenuItem";
			this.ChangeFolderDescriptionToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
			this.ChangeFolderDescriptionToolStripMenuItem.Text = "Beschreibung ändern";
			this.ChangeFolderDescriptionToolStripMenuItem.Click += new System.EventHandler(this.ChangeFolderDescriptionToolStripMenuItemClick);
			// 
			// DeleteFolderContextMenuItem
			// 
			this.DeleteFolderContextMenuItem.Enabled = false;
			this.DeleteFolderContextMenuItem.Name = "DeleteFolderContextMenuItem";
			this.DeleteFolderContextMenuItem.Size = new System.Drawing.Size(241, 22);
			this.DeleteFolderContextMenuItem.Text = "Ordner löschen";
			this.DeleteFolderContextMenuItem.Click += new System.EventHandler(this.DeleteFolderContextMenuItemClick);
			// 
			// RenameFolderContextMenuItem
			// 
			this.RenameFolderContextMenuItem.Enabled = false;
			this.RenameFolderContextMenuItem.Name = "RenameFolderContextMenuItem";
			this.RenameFolderContextMenuItem.Size = new System.Drawing.Size(241, 22);
			this.RenameFolderContextMenuItem.Text = "Ordner umbenennen";
			this.RenameFolderContextMenuItem.Click += new System.EventHandler(this.RenameFolderContextMenuItemClick);
			// 
			// MoveFolderContextMenuItem
			// 
			this.MoveFolderContextMenuItem.Enabled = false;
			this.MoveFolderContextMenuItem.Name = "MoveFolderContextMenuItem";
			this.MoveFolderContextMenuItem.Size = new System.Drawing.Size(241, 22);
			this.MoveFolderContextMenuItem.Text = "Ordner verschieben";
			this.MoveFolderContextMenuItem.Click += new System.EventHandler(this.MoveFolderContextMenuItemClick);
			// 
			// MoveFolderDirectlyToolStripMenuItem
			// 
			this.MoveFolderDirectlyToolStripMenuItem.Name = "MoveFolderDirectlyToolStripMenuItem";
			this.MoveFolderDirectlyToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
			this.MoveFolderDirectlyToolStripMenuItem.Text = "Ordner verschieben (lokal)";
			this.MoveFolderDirectlyToolStripMenuItem.Click += new System.EventHandler(this.MoveFolderDirectlyToolStripMenuItemClick);
			// 
			// CopyFolderDirectlyToolStripMenuItem
			// 
			this.CopyFolderDirectlyToolStripMenuItem.Name = "CopyFolderDirectlyToolStripMenuItem";
			this.CopyFolderDirectlyToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
			this.CopyFolderDirectlyToolStripMenuItem.Text = "Ordner in ein Tafelbild kopieren";
			this.CopyFolderDirectlyToolStripMenuItem.Click += new System.EventHandler(this.CopyFolderDirectlyToolStripMenuItemClick);
			// 
			// SearchFileToolStripMenuItem
			// 
			this.SearchFileToolStripMenuItem.Name = "SearchFileToolStripMenuItem";
			this.SearchFileToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
			this.SearchFileToolStripMenuItem.Text = "Datei in dieser Ablage suchen";
			this.SearchFileToolStripMenuItem.Click += new System.EventHandler(this.SearchFileToolStripMenuItemClick);
			// 
			// folderIconList
			// 
			// Mono neither writes nor reads ImageListStreamer resources, so the three icons are kept as single images.
			this.folderIconList.Images.AddRange(new System.Drawing.Image[] { (System.Drawing.Image)resources.GetObject("folder.png"), (System.Drawing.Image)resources.GetObject("folder_open.png"), (System.Drawing.Image)resources.GetObject("root_flipchart.gif") });
			this.folderIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.folderIconList.Images.SetKeyName(0, "folder.png");
			this.folderIconList.Images.SetKeyName(1, "folder_open.png");
			this.folderIconList.Images.SetKeyName(2, "root_flipchart.gif");
			// 
			// fileListView
			// 
			this.fileListView.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
			this.fileListView.AllowDrop = true;
			this.fileListView.BackColor = System.Drawing.Color.White;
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
			this.fileListView.LargeImageList = this.fileIconList;
			this.fileListView.Location = new System.Drawing.Point(0, 0);
			this.fileListView.Name = "fileListView";
			this.fileListView.ShowItemToolTips = true;
			this.fileListView.Size = new System.Drawing.Size(493, 406);
			this.fileListView.SmallImageList = this.detailsFileIconList;
			this.fileListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.fileListView.TabIndex = 0;
			this.fileListView.UseCompatibleStateImageBehavior = false;
			this.fileListView.View = System.Windows.Forms.View.Tile;
			this.fileListView.SelectedIndexChanged += new System.EventHandler(this.FileListViewSelectedIndexChanged);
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
            this.RefreshViewToolStripMenuItem,
            this.CreateFolderToolStripMenuItem,
            this.toolStripSeparator1,
            this.DownloadSelectionToolStripMenuItem,
            this.UploadFileToolStripMenuItem,
            this.ChangeDescriptionBearbeitenToolStripMenuItem,
            this.DeleteSelectionToolStripMenuItem,
            this.RenameFileToolStripMenuItem,
            this.MoveFileDirectlyContextMenuItem,
            this.CopyFileDirectllyToolStripMenuItem});
			this.FileListViewContextMenuStrip.Name = "FileListViewContextMenuStrip";
			this.FileListViewContextMenuStrip.Size = new System.Drawing.Size(285, 230);
			// 
			// FileInformationContextMenuItem
			// 
			this.FileInformationContextMenuItem.Name = "FileInformationContextMenuItem";
			this.FileInformationContextMenuItem.Size = new System.Drawing.Size(284, 22);
			this.FileInformationContextMenuItem.Text = "Information";
			// 
			// RefreshViewToolStripMenuItem
			// 
			this.RefreshViewToolStripMenuItem.Name = "RefreshViewToolStripMenuItem";
			this.RefreshViewToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.RefreshViewToolStripMenuItem.Text = "Aktualisieren";
			// 
			// CreateFolderToolStripMenuItem
			// 
			this.CreateFolderToolStripMenuItem.Name = "CreateFolderToolStripMenuItem";
			this.CreateFolderToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.CreateFolderToolStripMenuItem.Text = "Ordner erstellen";
			this.CreateFolderToolStripMenuItem.Click += new System.EventHandler(this.CreateFolderToolStripMenuItemClick);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(281, 6);
			// 
			// DownloadSelectionToolStripMenuItem
			// 
			this.DownloadSelectionToolStripMenuItem.Name = "DownloadSelectionToolStripMenuItem";
			this.DownloadSelectionToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.DownloadSelectionToolStripMenuItem.Text = "Datei herunterladen";
			// 
			// UploadFileToolStripMenuItem
			// 
			this.UploadFileToolStripMenuItem.Name = "UploadFileToolStripMenuItem";
			this.UploadFileToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.UploadFileToolStripMenuItem.Text = "Datei hochladen";
			// 
			// ChangeDescriptionBearbeitenToolStripMenuItem
			// 
			this.ChangeDescriptionBearbeitenToolStripMenuItem.Name = "ChangeDescriptionBearbeitenToolStripMenuItem";
			this.ChangeDescriptionBearbeitenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.ChangeDescriptionBearbeitenToolStripMenuItem.Text = "Beschreibung bearbeiten";
			this.ChangeDescriptionBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.ChangeDescriptionBearbeitenToolStripMenuItemClick);
			// 
			// DeleteSelectionToolStripMenuItem
			// 
			this.DeleteSelectionToolStripMenuItem.Name = "DeleteSelectionToolStripMenuItem";
			this.DeleteSelectionToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.DeleteSelectionToolStripMenuItem.Text = "Auswahl löschen";
			this.DeleteSelectionToolStripMenuItem.Click += new System.EventHandler(this.DeleteSelectionToolStripMenuItemClick);
			// 
			// RenameFileToolStripMenuItem
			// 
			this.RenameFileToolStripMenuItem.Name = "RenameFileToolStripMenuItem";
			this.RenameFileToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.RenameFileToolStripMenuItem.Text = "Datei umbenennen";
			this.RenameFileToolStripMenuItem.Click += new System.EventHandler(this.RenameFileToolStripMenuItemClick);
			// 
			// MoveFileDirectlyContextMenuItem
			// 
			this.MoveFileDirectlyContextMenuItem.Name = "MoveFileDirectlyContextMenuItem";
			this.MoveFileDirectlyContextMenuItem.Size = new System.Drawing.Size(284, 22);
			this.MoveFileDirectlyContextMenuItem.Text = "Datei in aktuellem Tafelbild verschieben";
			this.MoveFileDirectlyContextMenuItem.Click += new System.EventHandler(this.MoveFileDirectlyContextMenuItemClick);
			// 
			// CopyFileDirectllyToolStripMenuItem
			// 
			this.CopyFileDirectllyToolStripMenuItem.Name = "CopyFileDirectllyToolStripMenuItem";
			this.CopyFileDirectllyToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.CopyFileDirectllyToolStripMenuItem.Text = "Datei in ein Tafelbild kopieren";
			this.CopyFileDirectllyToolStripMenuItem.Click += new System.EventHandler(this.CopyFileDirectllyToolStripMenuItemClick);
			// 
			// fileIconList
			// 
			this.fileIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.fileIconList.ImageSize = new System.Drawing.Size(128, 128);
			this.fileIconList.TransparentColor = System.Drawing.Color.White;
			// 
			// detailsFileIconList
			// 
			this.detailsFileIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.detailsFileIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.detailsFileIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// DetailsToolStripMenuItem
			// 
			this.DetailsToolStripMenuItem.CheckOnClick = true;
			this.DetailsToolStripMenuItem.Name = "DetailsToolStripMenuItem";
			this.DetailsToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
			this.DetailsToolStripMenuItem.Text = "Details";
			// 
			// ChangeFileListViewContextMenuStrip
			// 
			this.ChangeFileListViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LargeFormatToolStripMenuItem,
            this.DetailsToolStripMenuItem});
			this.ChangeFileListViewContextMenuStrip.Name = "ChangeFileListViewContextMenuStrip";
			this.ChangeFileListViewContextMenuStrip.Size = new System.Drawing.Size(137, 48);
			// 
			// LargeFormatToolStripMenuItem
			// 
			this.LargeFormatToolStripMenuItem.Name = "LargeFormatToolStripMenuItem";
			this.LargeFormatToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
			this.LargeFormatToolStripMenuItem.Text = "Großformat";
			// 
			// SmallFileIconList
			// 
			this.SmallFileIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.SmallFileIconList.ImageSize = new System.Drawing.Size(32, 32);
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
			// 
			// AbortDropToolStripMenuItem
			// 
			this.AbortDropToolStripMenuItem.Name = "AbortDropToolStripMenuItem";
			this.AbortDropToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.AbortDropToolStripMenuItem.Text = "Abbrechen";
			// 
			// mainStatusStrip
			// 
			this.mainStatusStrip.BackColor = System.Drawing.SystemColors.Control;
			this.mainStatusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusText,
            this.AdvertiseLinkLabel,
            this.mainProgressBar});
			this.mainStatusStrip.Location = new System.Drawing.Point(0, 434);
			this.mainStatusStrip.Name = "mainStatusStrip";
			this.mainStatusStrip.Size = new System.Drawing.Size(690, 22);
			this.mainStatusStrip.TabIndex = 4;
			// 
			// StatusText
			// 
			this.StatusText.Name = "StatusText";
			this.StatusText.Size = new System.Drawing.Size(675, 17);
			this.StatusText.Spring = true;
			this.StatusText.Text = "StatusText";
			this.StatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AdvertiseLinkLabel
			// 
			this.AdvertiseLinkLabel.IsLink = true;
			this.AdvertiseLinkLabel.Name = "AdvertiseLinkLabel";
			this.AdvertiseLinkLabel.Size = new System.Drawing.Size(0, 17);
			this.AdvertiseLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.AdvertiseLinkLabel.Visible = false;
			this.AdvertiseLinkLabel.Click += new System.EventHandler(this.AdvertiseLinkLabelClick);
			// 
			// mainProgressBar
			// 
			this.mainProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.mainProgressBar.Name = "mainProgressBar";
			this.mainProgressBar.Size = new System.Drawing.Size(140, 16);
			this.mainProgressBar.Visible = false;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(690, 456);
			this.Controls.Add(this.MainSplitContainer);
			this.Controls.Add(this.mainStatusStrip);
			this.Controls.Add(this.MainOptionsPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(694, 483);
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "WebWeaver Desktop - Dateiablage";
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.MainOptionsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SeperatorPictureBox)).EndInit();
			this.MainSplitContainer.Panel1.ResumeLayout(false);
			this.MainSplitContainer.Panel2.ResumeLayout(false);
			this.MainSplitContainer.ResumeLayout(false);
			this.FolderViewContextMenuStrip.ResumeLayout(false);
			this.FileListViewContextMenuStrip.ResumeLayout(false);
			this.ChangeFileListViewContextMenuStrip.ResumeLayout(false);
			this.DragDropContextMenuStrip.ResumeLayout(false);
			this.mainStatusStrip.ResumeLayout(false);
			this.mainStatusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
			
		}
	}
}
