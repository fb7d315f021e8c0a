/*
 * Searches the cached file entries of the selected file storage for a text and lists the matches,
 * one row per FileEntry with name, storage name, folder path and description. The constructor
 * finds the storage name and login among the file storage form's root nodes. SearchButtonClick
 * clears the list, points FoundItems at it and calls SearchFiles, which filters
 * WebweaverFileInformation.AllFileEntries case-insensitively by name, description or both, as the
 * two mode checkboxes set. Each row keeps its FileEntry in Tag, and the context menu and
 * double-click act on the single selected row through the file storage form. Column clicks sort
 * through static state on ListViewItemComparer, and resizing moves controls by the size change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Webweaver;
using System.Collections;
using System.Collections.Generic;
using Plugin;
using PluginClass = Plugin.PluginClass;
using System.Text;
using MideTec;

namespace Filestorage {
	public class FileSearchForm : Form	{
		/// <summary>
		/// Mirrors SearchFileNameModeCheckBox. Both mode flags start true, matching the checkboxes'
		/// designer state, and with both false SearchFiles adds nothing.
		/// </summary>
		private bool FileSearchMode = true;
		private bool DescriptionSearchMode = true;
		private IContainer components;
		private ColumnHeader FilestorageHeader;
		/// <summary>
		/// Alias of ResultListView.Items, set in SearchButtonClick. SearchFiles adds rows through
		/// it, so it is null until the first search.
		/// </summary>
		private System.Windows.Forms.ListView.ListViewItemCollection FoundItems;
		private GroupBox FileStorageGroupBox;
		private GroupBox SearchItemGroupBox;
		private GroupBox SearchModeGroupBox;
		/// <summary>
		/// Stays empty when no root node matches the selected login, and the storage column then
		/// shows empty text.
		/// </summary>
		private string FileStorageName = "";
		/// <summary>
		/// Logins the search runs for. The constructor adds one entry per root node whose login
		/// matches the selected one; if none matches, a search lists nothing and the label reports
		/// 0 results in 0 storages.
		/// </summary>
		private ArrayList SearchLogins = new ArrayList();
		private CheckBox DescriptionSearchModeCheckBox;
		private CheckBox SearchFileNameModeCheckBox;
		private Label NumberOfResultsLabel;
		private ToolStripMenuItem FileInformationToolStripMenuItem;
		private ToolStripMenuItem ShowFileToolStripMenuItem;
		private ToolStripMenuItem DownloadFileToolStripMenuItem;
		private ToolStripMenuItem OpenFileToolStripMenuItem;
		private ContextMenuStrip ResultContextMenuStrip;
		private ColumnHeader DescriptionColumnHeacer;
		private ColumnHeader FolderPathHeader;
		private ColumnHeader FileNameHeader;
		private Button OKButton;
		private ListView ResultListView;
		private GroupBox ResultGroupBox;
		private Label FilestorageLabel;
		private TextBox SearchFileNameTextBox;
		private Button SearchButton;
		/// <summary>
		/// Last seen width and height of the form. FileSearchFormSizeChanged measures the change
		/// against these and then stores the new values.
		/// </summary>
		private int ActualXSize;
		private int ActualYSize;

		public FileSearchForm(){
			this.InitializeComponent();
			// Resource strings are looked up through this form's type and replace the designer
			// texts.
			Webweaver.WebweaverResourcesClass WWResources = new WebweaverResourcesClass(typeof(Filestorage.FileSearchForm));
			this.FileStorageGroupBox.Text = WWResources.GetString("Filestorage.FileSearchForm.FilestorageGroupBox.Text");
			this.SearchItemGroupBox.Text = WWResources.GetString("Filestorage.FileSearchForm.SearchItemGroupBox.Text");
			this.SearchButton.Text = WWResources.GetString("Filestorage.FileSearchForm.SearchButton.Text");
			this.SearchModeGroupBox.Text = WWResources.GetString("Filestorage.FileSearchForm.SearchModeGroupBox.Text");
			this.SearchFileNameModeCheckBox.Text = WWResources.GetString("Filestorage.FileSearchForm.SearchFileNameModeCheckBox.Text");
			this.DescriptionSearchModeCheckBox.Text = WWResources.GetString("Filestorage.FileSearchForm.DescriptionSearchModeCheckBox.Text");
			this.ResultGroupBox.Text = WWResources.GetString("Filestorage.FileSearchForm.ResultGroupBox.Text");
			this.FileNameHeader.Text = WWResources.GetString("Filestorage.FileSearchForm.FileNameHeader.Text");
			this.FilestorageHeader.Text = WWResources.GetString("Filestorage.FileSearchForm.FilestorageHeader.Text");
			this.FolderPathHeader.Text = WWResources.GetString("Filestorage.FileSearchForm.FolderPathHeader.Text");
			this.DescriptionColumnHeacer.Text = WWResources.GetString("Filestorage.FileSearchForm.DescriptionHeader.Text");
			this.OKButton.Text = WWResources.GetString("OKButton.Text");
			this.OpenFileToolStripMenuItem.Text = WWResources.GetString("Filestorage.FileSearchForm.OpenFileToolStripMenuItem.Text");
			this.ShowFileToolStripMenuItem.Text = WWResources.GetString("Filestorage.FileSearchForm.ShowFileToolStripMenuItem.Text");
			this.DownloadFileToolStripMenuItem.Text = WWResources.GetString("Filestorage.FileSearchForm.DownloadFileToolStripMenuItem.Text");
			this.FileInformationToolStripMenuItem.Text = WWResources.GetString("Filestorage.FileSearchForm.FileInformationToolStripMenuItem.Text");
			this.Text = WWResources.GetString("Filestorage.FileSearchFormTitle.Text");
			// The label keeps its designer text when no root node carries the selected login.
			foreach(FolderData SearchFolder in PluginClass.GetFileStorageForm().FileInformation.RootNodesDictionary.Values) {
				if(SearchFolder.Login.Equals(PluginClass.GetFileStorageForm().SelectedRootFolderLogin)) {
					this.FilestorageLabel.Text = SearchFolder.FolderName+" ("+PluginClass.GetFileStorageForm().SelectedRootFolderLogin+")";
					this.FileStorageName = SearchFolder.FolderName;
					this.SearchLogins.Add(PluginClass.GetFileStorageForm().SelectedRootFolderLogin);
				}
			}
			this.ResultContextMenuStrip.Opening  += new CancelEventHandler(this.ResultContextMenuStripOpening);
			// A double-click on a row does the same as the Open menu entry.
			this.ResultListView.DoubleClick += new EventHandler(this.OpenFileToolStripMenuItemClick);
			this.ResultListView.ColumnClick += new ColumnClickEventHandler(this.ResultListViewColumnClicked);
			this.SizeChanged += new EventHandler(this.FileSearchFormSizeChanged);
			// Recorded after InitializeComponent has set the client size, so the first resize is
			// measured from the designed size.
			this.ActualXSize = this.Size.Width;
			this.ActualYSize = this.Size.Height;
		}

		/// <summary>
		/// Hiding keeps the instance with its last results. The button is also the form's
		/// CancelButton, so Escape ends here too.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e) {
			this.Hide();
		}

		/// <summary>
		/// SearchButton is the AcceptButton, and a disabled button does not click, so Enter starts
		/// a search only while text is present.
		/// </summary>
		void SearchFileNameTextBoxTextChanged(object sender, EventArgs e) {
			if(this.SearchFileNameTextBox.Text.Equals("")) {
				this.SearchButton.Enabled = false;
				return;
			}
			this.SearchButton.Enabled = true;
		}
		
		void SearchButtonClick(object sender, EventArgs e) {
			this.ResultListView.Items.Clear();
			this.FoundItems = this.ResultListView.Items;
			for(int Counter=0;Counter<=this.SearchLogins.Count-1;Counter++) {
				this.SearchFiles(this.SearchLogins[Counter].ToString());
			}
			// Sort uses the comparer set by the last column click. Before any click, it uses the
			// ascending Sorting on item text, which is the file name column.
			this.ResultListView.Sort();
			// %1 becomes the row count and %2 the size of SearchLogins; for example, 3 rows and
			// one login give "3 Ergebnisse gefunden in 1 Dateiablagen".
			this.NumberOfResultsLabel.Text = "%1 Ergebnisse gefunden in %2 Dateiablagen";
			this.NumberOfResultsLabel.Text = this.NumberOfResultsLabel.Text.Replace("%1",this.ResultListView.Items.Count.ToString());
			this.NumberOfResultsLabel.Text = this.NumberOfResultsLabel.Text.Replace("%2",this.SearchLogins.Count.ToString());
			this.NumberOfResultsLabel.Refresh();
			this.NumberOfResultsLabel.Visible = true;
		}

		/// <summary>
		/// Builds the folder part of a file id: element 0 and the last element, the file name, are
		/// dropped, and each element in between keeps the text after its first comma. Example:
		/// "x/1,Docs/2,a.txt" gives "/Docs", while "x/a.txt" loops zero times and gives "/".
		/// </summary>
		private string GetFilePath(string FileId) {
			string ReturnPath = "";
			string FilePath = FileId;
			string[] PathArray = FilePath.Split('/');
			for(int Counter=1;Counter<=PathArray.Length-2;Counter++) {
				ReturnPath += "/"+PathArray[Counter].Substring(PathArray[Counter].IndexOf(",")+1);
			}
			if(ReturnPath.Equals("")) {
				ReturnPath = "/";
			}
			return ReturnPath;
		}
		
		void ResultListViewSelectedIndexChanged(object sender, EventArgs e) {
			if(this.ResultListView.SelectedIndices.Count.Equals(0)) {
				return;
			}
		}

		/// <summary>
		/// Without a selected row the menu does not open. The item handlers still check for exactly
		/// one selected row.
		/// </summary>
		private void ResultContextMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs EvArgs) {
			if(this.ResultListView.SelectedIndices.Count.Equals(0) ){
				EvArgs.Cancel = true;
			}
		}

		/// <summary>
		/// With MultiSelect off, at most one row is selected, and its Tag holds the FileEntry that
		/// SearchFiles put there.
		/// </summary>
		private void OpenFileToolStripMenuItemClick(object sender, EventArgs e) {
			if(this.ResultListView.SelectedItems.Count.Equals(1)) {
				FileEntry SelectedFileEntry = (FileEntry)this.ResultListView.SelectedItems[0].Tag;
				PluginClass.GetFileStorageForm().OpenFile(SelectedFileEntry);
			}
		}

		private void DownloadFileToolStripMenuItemClick(object sender, EventArgs e) {
			if(this.ResultListView.SelectedItems.Count.Equals(1)) {
				FileEntry SelectedFileEntry = (FileEntry)this.ResultListView.SelectedItems[0].Tag;
				FolderBrowserDialog Folder = new FolderBrowserDialog();
				// The folder dialog starts at the user's documents folder.
				Folder.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if(Folder.ShowDialog().Equals(DialogResult.OK)) {
					// On Windows, a target folder without write access ends the action with no
					// message.
					if(WebweaverConfigurationClass.osVersion.Equals("Windows")) {
						UserFileAccessRights AccessRights = new UserFileAccessRights(Folder.SelectedPath);
						if(AccessRights.canWrite().Equals(false)) {
							return;
						}
					}
					List<string> Files = new List<string>();
					Files.Add(SelectedFileEntry.Id);
					// The DownloadThread object is not kept, and this handler neither waits for
					// nor follows the download.
					new DownloadThread(SelectedFileEntry.Login,Files,Folder.SelectedPath);
				}
			}
		}

		private void ShowFileToolStripMenuItemClick(object sender, EventArgs e) {
			if(this.ResultListView.SelectedItems.Count.Equals(1)) {
				FileEntry SelectedFileEntry = (FileEntry)this.ResultListView.SelectedItems[0].Tag;
				// The folder id is the file id up to its last '/'; for example, "x/1,Docs/2,a.txt"
				// gives "x/1,Docs". The tree selection comes first, then the folder's files are
				// shown, then the file is selected among them, and finally the search form hides.
				string FolderId = SelectedFileEntry.Id.Substring(0,SelectedFileEntry.Id.LastIndexOf("/"));
				PluginClass.GetFileStorageForm().CheckForFolderSelection(SelectedFileEntry.Login,FolderId,PluginClass.GetFileStorageForm().GetFolderTreeViewNodes());
				PluginClass.GetFileStorageForm().ShowFiles(FolderId, false);
				PluginClass.GetFileStorageForm().SelectFile(SelectedFileEntry.Id);
				this.Hide();
			}
		}

		private void FileInformationToolStripMenuItemClick(object sender, EventArgs e) {
			if(this.ResultListView.SelectedItems.Count.Equals(1)) {
				FileEntry SelectedFileEntry = (FileEntry)this.ResultListView.SelectedItems[0].Tag;
				// The dialog is modal. After it closes, the cache is searched for the entry with
				// the same id and the selected login, and the row's description column and Tag are
				// replaced from it, so later actions on the row use that entry.
				FileInformation FileInformation = new FileInformation();
				FileInformation.SetForm(SelectedFileEntry);
				FileInformation.ShowDialog();
				FileInformation.Dispose();
				foreach(FileEntry TempFileEntry in WebweaverFileInformation.AllFileEntries.Values) {
					if(TempFileEntry.Login.Equals(PluginClass.GetFileStorageForm().SelectedRootFolderLogin) && TempFileEntry.Id.Equals(SelectedFileEntry.Id)) {
						this.ResultListView.SelectedItems[0].SubItems[3].Text = TempFileEntry.Description;
						this.ResultListView.SelectedItems[0].Tag = TempFileEntry;
						return;
					}
				}
			}
		}

		
		/// <summary>
		/// Worked example: a resize from 680 to 721 pixels wide gives XChange 41. The group boxes,
		/// text box and description column grow by 41, and the search button and mode box move
		/// right by 41. The OK button moves by 721/2 - 680/2 = 360 - 340 = 20, about half the
		/// change. The result box also grows by YChange, and the count label moves down by it.
		/// </summary>
		private void FileSearchFormSizeChanged(object Sender, System.EventArgs EvArgs) {
			int XChange = this.Size.Width-this.ActualXSize;
			int YChange = this.Size.Height-this.ActualYSize;
			this.FileStorageGroupBox.Size = new Size(this.FileStorageGroupBox.Size.Width+XChange,this.FileStorageGroupBox.Size.Height);
			this.SearchModeGroupBox.Location = new Point(this.SearchModeGroupBox.Location.X+XChange,this.SearchModeGroupBox.Location.Y);
			this.SearchItemGroupBox.Size = new Size(this.SearchItemGroupBox.Size.Width+XChange,this.SearchItemGroupBox.Size.Height);
			this.SearchFileNameTextBox.Size = new Size(this.SearchFileNameTextBox.Size.Width+XChange,this.SearchFileNameTextBox.Size.Height);
			this.SearchButton.Location = new Point(this.SearchButton.Location.X+XChange,this.SearchButton.Location.Y);
			this.ResultGroupBox.Size = new Size(this.ResultGroupBox.Size.Width+XChange,this.ResultGroupBox.Size.Height+YChange);
			this.DescriptionColumnHeacer.Width = this.DescriptionColumnHeacer.Width+XChange;
			this.NumberOfResultsLabel.Location = new Point(this.NumberOfResultsLabel.Location.X,this.NumberOfResultsLabel.Location.Y+YChange);
			this.OKButton.Location = new Point(this.OKButton.Location.X+(this.Size.Width/2-this.ActualXSize/2),this.OKButton.Location.Y+YChange);
			this.ActualXSize = this.Size.Width;
			this.ActualYSize = this.Size.Height;
		}

		private void NumberOfResultsLabelClick(object sender, EventArgs e) {
		}
		
		/// <summary>
		/// Unchecking the last active mode clears the search text, which disables the search button
		/// through TextChanged, and it disables the text box. Checking either mode enables the text
		/// box again.
		/// </summary>
		private void SearchFileNameModeCheckBoxCheckedChanged(object sender, EventArgs e) {
			if(this.SearchFileNameModeCheckBox.Checked.Equals(true)) {
				this.FileSearchMode = true;
				this.SearchFileNameTextBox.Enabled = true;
			} else {
				this.FileSearchMode = false;
				if(this.DescriptionSearchModeCheckBox.Checked.Equals(false)) {
					this.SearchFileNameTextBox.Text = "";
					this.SearchFileNameTextBox.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Same rules as the file name mode, applied to descriptions.
		/// </summary>
		private void DescriptionSearchModeCheckBoxCheckedChanged(object sender, EventArgs e) {
			if(this.DescriptionSearchModeCheckBox.Checked.Equals(true)) {
				this.DescriptionSearchMode = true;
				this.SearchFileNameTextBox.Enabled = true;
			} else {
				this.DescriptionSearchMode = false;
				if(this.SearchFileNameModeCheckBox.Checked.Equals(false)) {
					this.SearchFileNameTextBox.Text = "";
					this.SearchFileNameTextBox.Enabled = false;
				}
			}
		}

		/// <summary>
		/// ListViewItemComparer keeps its sort state in static fields shared by all callers.
		/// CurrentSortedWay takes LastSortedWay's value before sorting. After the sort, a click on
		/// the same column as before flips LastSortedWay, so repeated clicks alternate true, false,
		/// true during Sort. A click on another column sorts with the value left over and then sets
		/// LastSortedWay to true.
		/// </summary>
		private void ResultListViewColumnClicked(object Sender, System.Windows.Forms.ColumnClickEventArgs EvArgs) {
			ListViewItemComparer.CurrentSortedWay = ListViewItemComparer.LastSortedWay;
			ListView SenderList = (ListView)Sender;
			SenderList.ListViewItemSorter = new ListViewItemComparer(EvArgs.Column);
			SenderList.Sort();
			if(ListViewItemComparer.LastSortedColumn.Equals(EvArgs.Column)) {
				if(ListViewItemComparer.CurrentSortedWay.Equals(true)) {
					ListViewItemComparer.LastSortedWay = false;
					ListViewItemComparer.CurrentSortedWay = true;
				} else {
					ListViewItemComparer.LastSortedWay = true;
					ListViewItemComparer.CurrentSortedWay = false;
				}
			} else {
				ListViewItemComparer.LastSortedWay = true;
				ListViewItemComparer.CurrentSortedWay = false;
			}
			ListViewItemComparer.LastSortedColumn = EvArgs.Column;
		}

		/// <summary>
		/// Appends rows for cached entries of the selected root folder login. It returns the count
		/// of all rows in FoundItems, including rows from earlier calls in the same search.
		/// Matching lowercases both sides, so "Rep" finds "Report.pdf", and with both modes on, an
		/// entry that matches by name or by description is added once.
		/// </summary>
		private int SearchFiles(string Login) {
			if(this.FileSearchMode.Equals(true) && this.DescriptionSearchMode.Equals(false)) {
				foreach(FileEntry TempFileEntry in WebweaverFileInformation.AllFileEntries.Values) {
					if(TempFileEntry.Login.Equals(PluginClass.GetFileStorageForm().SelectedRootFolderLogin) && TempFileEntry.FileName.ToLower().Contains(this.SearchFileNameTextBox.Text.ToLower())) {
						// The four values follow the column order: file name, storage name, folder
						// path, description.
						string[] Items = new string[4];
						Items[0] = TempFileEntry.FileName;
						Items[1] = this.FileStorageName;
						Items[2] = this.GetFilePath(TempFileEntry.Id);
						Items[3] = TempFileEntry.Description;
						ListViewItem NewItem = new ListViewItem(Items);
						NewItem.Tag = TempFileEntry;
						this.FoundItems.Add(NewItem);
					}
				}
			}
			if(this.FileSearchMode.Equals(false) && this.DescriptionSearchMode.Equals(true)) {
				foreach(FileEntry TempFileEntry in WebweaverFileInformation.AllFileEntries.Values) {
					if(TempFileEntry.Login.Equals(PluginClass.GetFileStorageForm().SelectedRootFolderLogin) && TempFileEntry.Description.ToLower().Contains(this.SearchFileNameTextBox.Text.ToLower())) {
						string[] Items = new string[4];
						Items[0] = TempFileEntry.FileName;
						Items[1] = this.FileStorageName;
						Items[2] = this.GetFilePath(TempFileEntry.Id);
						Items[3] = TempFileEntry.Description;
						ListViewItem NewItem = new ListViewItem(Items);
						NewItem.Tag = TempFileEntry;
						this.FoundItems.Add(NewItem);
					}
				}
			}
			if(this.FileSearchMode.Equals(true) && this.DescriptionSearchMode.Equals(true)) {
				foreach(FileEntry TempFileEntry in WebweaverFileInformation.AllFileEntries.Values) {
					if(TempFileEntry.Login.Equals(PluginClass.GetFileStorageForm().SelectedRootFolderLogin)) {
						if(TempFileEntry.Description.ToLower().Contains(this.SearchFileNameTextBox.Text.ToLower()) || TempFileEntry.FileName.ToLower().Contains(this.SearchFileNameTextBox.Text.ToLower())) {
							string[] Items = new string[4];
							Items[0] = TempFileEntry.FileName;
							Items[1] = this.FileStorageName;
							Items[2] = this.GetFilePath(TempFileEntry.Id);
							Items[3] = TempFileEntry.Description;
							ListViewItem NewItem = new ListViewItem(Items);
							NewItem.Tag = TempFileEntry;
							this.FoundItems.Add(NewItem);
						}
					}
				}
			}
			return this.FoundItems.Count;
		}

		#region Vom Code-generator erzeugter Code
		
		#region Vom Windows Form Designer generierter Code
		
		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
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
		/// Benötigte Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SearchButton = new System.Windows.Forms.Button();
			this.SearchFileNameTextBox = new System.Windows.Forms.TextBox();
			this.FilestorageLabel = new System.Windows.Forms.Label();
			this.ResultGroupBox = new System.Windows.Forms.GroupBox();
			this.ResultListView = new System.Windows.Forms.ListView();
			this.FileNameHeader = new System.Windows.Forms.ColumnHeader();
			this.FilestorageHeader = new System.Windows.Forms.ColumnHeader();
			this.FolderPathHeader = new System.Windows.Forms.ColumnHeader();
			this.DescriptionColumnHeacer = new System.Windows.Forms.ColumnHeader();
			this.ResultContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.OpenFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ShowFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FileInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.NumberOfResultsLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.SearchFileNameModeCheckBox = new System.Windows.Forms.CheckBox();
			this.DescriptionSearchModeCheckBox = new System.Windows.Forms.CheckBox();
			this.SearchModeGroupBox = new System.Windows.Forms.GroupBox();
			this.SearchItemGroupBox = new System.Windows.Forms.GroupBox();
			this.FileStorageGroupBox = new System.Windows.Forms.GroupBox();
			this.ResultGroupBox.SuspendLayout();
			this.ResultContextMenuStrip.SuspendLayout();
			this.SearchModeGroupBox.SuspendLayout();
			this.SearchItemGroupBox.SuspendLayout();
			this.FileStorageGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// SearchButton
			// 
			this.SearchButton.Enabled = false;
			this.SearchButton.Location = new System.Drawing.Point(280, 63);
			this.SearchButton.Name = "SearchButton";
			this.SearchButton.Size = new System.Drawing.Size(120, 23);
			this.SearchButton.TabIndex = 2;
			this.SearchButton.Text = "Suchen";
			this.SearchButton.UseVisualStyleBackColor = true;
			this.SearchButton.Click += new System.EventHandler(this.SearchButtonClick);
			// 
			// SearchFileNameTextBox
			// 
			this.SearchFileNameTextBox.Location = new System.Drawing.Point(8, 28);
			this.SearchFileNameTextBox.Name = "SearchFileNameTextBox";
			this.SearchFileNameTextBox.Size = new System.Drawing.Size(392, 20);
			this.SearchFileNameTextBox.TabIndex = 1;
			this.SearchFileNameTextBox.TextChanged += new System.EventHandler(this.SearchFileNameTextBoxTextChanged);
			// 
			// FilestorageLabel
			// 
			this.FilestorageLabel.Location = new System.Drawing.Point(10, 17);
			this.FilestorageLabel.Name = "FilestorageLabel";
			this.FilestorageLabel.Size = new System.Drawing.Size(527, 23);
			this.FilestorageLabel.TabIndex = 0;
			this.FilestorageLabel.Text = "Dateiablage";
			this.FilestorageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ResultGroupBox
			// 
			this.ResultGroupBox.Controls.Add(this.ResultListView);
			this.ResultGroupBox.Location = new System.Drawing.Point(12, 168);
			this.ResultGroupBox.Name = "ResultGroupBox";
			this.ResultGroupBox.Padding = new System.Windows.Forms.Padding(8);
			this.ResultGroupBox.Size = new System.Drawing.Size(634, 236);
			this.ResultGroupBox.TabIndex = 1;
			this.ResultGroupBox.TabStop = false;
			this.ResultGroupBox.Text = "Ergebnisse";
			// 
			// ResultListView
			// 
			this.ResultListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.FileNameHeader,
									this.FilestorageHeader,
									this.FolderPathHeader,
									this.DescriptionColumnHeacer});
			this.ResultListView.ContextMenuStrip = this.ResultContextMenuStrip;
			this.ResultListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ResultListView.FullRowSelect = true;
			this.ResultListView.GridLines = true;
			this.ResultListView.Location = new System.Drawing.Point(8, 21);
			this.ResultListView.MultiSelect = false;
			this.ResultListView.Name = "ResultListView";
			this.ResultListView.Size = new System.Drawing.Size(618, 207);
			this.ResultListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.ResultListView.TabIndex = 0;
			this.ResultListView.UseCompatibleStateImageBehavior = false;
			this.ResultListView.View = System.Windows.Forms.View.Details;
			this.ResultListView.SelectedIndexChanged += new System.EventHandler(this.ResultListViewSelectedIndexChanged);
			// 
			// FileNameHeader
			// 
			this.FileNameHeader.Text = "Dateiname";
			this.FileNameHeader.Width = 119;
			// 
			// FilestorageHeader
			// 
			this.FilestorageHeader.Text = "Dateiablage";
			this.FilestorageHeader.Width = 117;
			// 
			// FolderPathHeader
			// 
			this.FolderPathHeader.Text = "Pfad";
			this.FolderPathHeader.Width = 171;
			// 
			// DescriptionColumnHeacer
			// 
			this.DescriptionColumnHeacer.Text = "Beschreibung";
			this.DescriptionColumnHeacer.Width = 183;
			// 
			// ResultContextMenuStrip
			// 
			this.ResultContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.OpenFileToolStripMenuItem,
									this.DownloadFileToolStripMenuItem,
									this.ShowFileToolStripMenuItem,
									this.FileInformationToolStripMenuItem});
			this.ResultContextMenuStrip.Name = "ResultContextMenuStrip";
			this.ResultContextMenuStrip.Size = new System.Drawing.Size(155, 92);
			this.ResultContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ResultContextMenuStripOpening);
			// 
			// OpenFileToolStripMenuItem
			// 
			this.OpenFileToolStripMenuItem.Name = "OpenFileToolStripMenuItem";
			this.OpenFileToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.OpenFileToolStripMenuItem.Text = "Öffnen";
			this.OpenFileToolStripMenuItem.Click += new System.EventHandler(this.OpenFileToolStripMenuItemClick);
			// 
			// DownloadFileToolStripMenuItem
			// 
			this.DownloadFileToolStripMenuItem.Name = "DownloadFileToolStripMenuItem";
			this.DownloadFileToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.DownloadFileToolStripMenuItem.Text = "Herunterladen";
			this.DownloadFileToolStripMenuItem.Click += new System.EventHandler(this.DownloadFileToolStripMenuItemClick);
			// 
			// ShowFileToolStripMenuItem
			// 
			this.ShowFileToolStripMenuItem.Name = "ShowFileToolStripMenuItem";
			this.ShowFileToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.ShowFileToolStripMenuItem.Text = "Anzeigen";
			this.ShowFileToolStripMenuItem.Click += new System.EventHandler(this.ShowFileToolStripMenuItemClick);
			// 
			// FileInformationToolStripMenuItem
			// 
			this.FileInformationToolStripMenuItem.Name = "FileInformationToolStripMenuItem";
			this.FileInformationToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.FileInformationToolStripMenuItem.Text = "Informationen";
			this.FileInformationToolStripMenuItem.Click += new System.EventHandler(this.FileInformationToolStripMenuItemClick);
			// 
			// NumberOfResultsLabel
			// 
			this.NumberOfResultsLabel.Location = new System.Drawing.Point(20, 407);
			this.NumberOfResultsLabel.Name = "NumberOfResultsLabel";
			this.NumberOfResultsLabel.Size = new System.Drawing.Size(535, 24);
			this.NumberOfResultsLabel.TabIndex = 1;
			this.NumberOfResultsLabel.Text = "%1 Ergebnisse gefunden";
			this.NumberOfResultsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NumberOfResultsLabel.Visible = false;
			this.NumberOfResultsLabel.Click += new System.EventHandler(this.NumberOfResultsLabelClick);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.OKButton.Location = new System.Drawing.Point(243, 434);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(107, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// SearchFileNameModeCheckBox
			// 
			this.SearchFileNameModeCheckBox.Checked = true;
			this.SearchFileNameModeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.SearchFileNameModeCheckBox.Location = new System.Drawing.Point(6, 12);
			this.SearchFileNameModeCheckBox.Name = "SearchFileNameModeCheckBox";
			this.SearchFileNameModeCheckBox.Size = new System.Drawing.Size(208, 24);
			this.SearchFileNameModeCheckBox.TabIndex = 6;
			this.SearchFileNameModeCheckBox.Text = "in Dateinamen";
			this.SearchFileNameModeCheckBox.UseVisualStyleBackColor = true;
			this.SearchFileNameModeCheckBox.CheckedChanged += new System.EventHandler(this.SearchFileNameModeCheckBoxCheckedChanged);
			// 
			// DescriptionSearchModeCheckBox
			// 
			this.DescriptionSearchModeCheckBox.Checked = true;
			this.DescriptionSearchModeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.DescriptionSearchModeCheckBox.Location = new System.Drawing.Point(6, 38);
			this.DescriptionSearchModeCheckBox.Name = "DescriptionSearchModeCheckBox";
			this.DescriptionSearchModeCheckBox.Size = new System.Drawing.Size(188, 24);
			this.DescriptionSearchModeCheckBox.TabIndex = 7;
			this.DescriptionSearchModeCheckBox.Text = "in Beschreibungen";
			this.DescriptionSearchModeCheckBox.UseVisualStyleBackColor = true;
			this.DescriptionSearchModeCheckBox.CheckedChanged += new System.EventHandler(this.DescriptionSearchModeCheckBoxCheckedChanged);
			// 
			// SearchModeGroupBox
			// 
			this.SearchModeGroupBox.Controls.Add(this.DescriptionSearchModeCheckBox);
			this.SearchModeGroupBox.Controls.Add(this.SearchFileNameModeCheckBox);
			this.SearchModeGroupBox.Location = new System.Drawing.Point(432, 67);
			this.SearchModeGroupBox.Name = "SearchModeGroupBox";
			this.SearchModeGroupBox.Size = new System.Drawing.Size(220, 68);
			this.SearchModeGroupBox.TabIndex = 8;
			this.SearchModeGroupBox.TabStop = false;
			this.SearchModeGroupBox.Text = "Suchbereiche";
			// 
			// SearchItemGroupBox
			// 
			this.SearchItemGroupBox.Controls.Add(this.SearchFileNameTextBox);
			this.SearchItemGroupBox.Controls.Add(this.SearchButton);
			this.SearchItemGroupBox.Location = new System.Drawing.Point(20, 67);
			this.SearchItemGroupBox.Name = "SearchItemGroupBox";
			this.SearchItemGroupBox.Size = new System.Drawing.Size(406, 92);
			this.SearchItemGroupBox.TabIndex = 9;
			this.SearchItemGroupBox.TabStop = false;
			this.SearchItemGroupBox.Text = "Suchbegriff";
			// 
			// FileStorageGroupBox
			// 
			this.FileStorageGroupBox.Controls.Add(this.FilestorageLabel);
			this.FileStorageGroupBox.Location = new System.Drawing.Point(18, 12);
			this.FileStorageGroupBox.Name = "FileStorageGroupBox";
			this.FileStorageGroupBox.Size = new System.Drawing.Size(634, 46);
			this.FileStorageGroupBox.TabIndex = 10;
			this.FileStorageGroupBox.TabStop = false;
			this.FileStorageGroupBox.Text = "Dateiablage";
			// 
			// FileSearchForm
			// 
			this.AcceptButton = this.SearchButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(664, 469);
			this.Controls.Add(this.SearchItemGroupBox);
			this.Controls.Add(this.FileStorageGroupBox);
			this.Controls.Add(this.NumberOfResultsLabel);
			this.Controls.Add(this.ResultGroupBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.SearchModeGroupBox);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(592, 461);
			this.Name = "FileSearchForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dateien suchen";
			this.ResultGroupBox.ResumeLayout(false);
			this.ResultContextMenuStrip.ResumeLayout(false);
			this.SearchModeGroupBox.ResumeLayout(false);
			this.SearchItemGroupBox.ResumeLayout(false);
			this.SearchItemGroupBox.PerformLayout();
			this.FileStorageGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	

		
		#endregion
		#endregion
	}

	/// <summary>
	/// Plain holder of a file count and a folder count for one login, with no behavior of its own.
	/// </summary>
	public class FileStatisticsEntryClass {
		public int NumberOfFiles;
		public int NumberOfFolders;
		public string Login;
	}
}
