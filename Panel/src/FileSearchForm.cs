/*
 * Searches the in-memory file list of the currently selected folder login, by filename or by
 * description, and lets the user act on one hit. The constructor labels the search area from the
 * matching root folder and wires up the context menu and double-click. SearchButtonClick fills the
 * result list with case-insensitive substring matches and stores each FileEntryClass in its item's
 * Tag. The open, download, show and information handlers read that Tag back from the single
 * selected item and pass it to the panel form or a helper class. The OK, open and show actions
 * hide the form rather than close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using ZENDALORWeb.Utils;


namespace Panel
{
	public class FileSearchForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NumberOfResultsLabel;
		private System.Windows.Forms.ToolStripMenuItem FileInformationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ShowFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DownloadFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem OpenFileToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip ResultContextMenuStrip;
		private System.Windows.Forms.ColumnHeader DescriptionColumnHeacer  ;
		private System.Windows.Forms.RadioButton SearchModeFileNameRadioButton;
		private System.Windows.Forms.RadioButton SearchModeDescriptionRadioButton;
		private System.Windows.Forms.Label SearchLabel;		
		private System.Windows.Forms.ColumnHeader FolderPathHeader;
		private System.Windows.Forms.ColumnHeader FileNameHeader;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ListView ResultListView;
		private System.Windows.Forms.GroupBox ResultGroupBox;		
		private System.Windows.Forms.Label FilestorageLabel;
		private System.Windows.Forms.TextBox SearchFileNameTextBox;
		private System.Windows.Forms.Button SearchButton;
		private System.Windows.Forms.GroupBox SearchGroupBox;
		
		/// <summary>
		/// True searches filenames and false searches descriptions. It starts true to match the
		/// filename radio button, which the designer checks by default.
		/// </summary>
		private bool FileSearchMode = true;
		
		private System.ComponentModel.IContainer components = null;
		public FileSearchForm()
		{
			
			InitializeComponent();
			
			// If several root nodes share the selected login, the last one found sets the label.
			for (int Counter = 0 ;  Counter <= Plugin.PluginClass.PanelForm.FileInformation.RootNodes.Count-1; Counter++)
			{
				FolderClass FolderEntry = (FolderClass)Plugin.PluginClass.PanelForm.FileInformation.RootNodes[Counter];
				if (FolderEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
				{
					FilestorageLabel.Text = "Suchbereich " + FolderEntry.FolderName + " (" + Plugin.PluginClass.PanelForm.SelectedFolderLogin + ")" ;					
				}
			}
			
			ResultContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ResultContextMenuStripOpening);
			
			// Double-clicking a result does the same as the Open menu item.
			ResultListView.DoubleClick += new System.EventHandler(this.OpenFileToolStripMenuItemClick);

		}
		
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			// Only hides the form; it is neither closed nor disposed here.
			this.Hide();
		}
		
		private void SearchFileNameTextBoxTextChanged(object sender, System.EventArgs e)
		{
			// The Search button, which is also the form's AcceptButton, is enabled only while the
			// box holds text.
			if (SearchFileNameTextBox.Text.Equals(""))
			{
				SearchButton.Enabled = false;
			}
			else
			{
				SearchButton.Enabled = true;
			}
		}
		
		
		private void SearchButtonClick(object sender, System.EventArgs e)
		{
			ResultListView.Items.Clear();
			// Both branches apply the same rules. Only entries of the selected folder login count,
			// and both sides are lower-cased before comparing, so "Rep" finds "report.pdf".
			if (FileSearchMode.Equals(true))
			{
				for (int Counter = 0 ;  Counter <= Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count-1 ; Counter++)
				{
					FileEntryClass FileEntry = (FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[Counter];
					if (FileEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
					{
						if (FileEntry.FileName.ToLower().Contains(SearchFileNameTextBox.Text.ToLower()))
						{
							// The column order matches the headers: filename, folder path,
							// description. The Tag keeps the entry for the menu handlers.
							string[] Columns = {FileEntry.FileName,GetFilePath(FileEntry.Id),FileEntry.Description};
							ListViewItem NewListViewItem = new ListViewItem(Columns);
							NewListViewItem.Tag = FileEntry;
							ResultListView.Items.Add(NewListViewItem);
						}
					}
				}
			}
			else
			{	
				for (int Counter = 0 ;  Counter <= Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count-1 ; Counter++)
				{
					
					FileEntryClass FileEntry = (FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[Counter];
					if (FileEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
					{
						
						if (FileEntry.Description.ToLower().Contains(SearchFileNameTextBox.Text.ToLower()))
						{
							
							string[] Columns = {FileEntry.FileName,GetFilePath(FileEntry.Id),FileEntry.Description};
							ListViewItem NewListViewItem = new ListViewItem(Columns);
							NewListViewItem.Tag = FileEntry;
							ResultListView.Items.Add(NewListViewItem);
						}
					}
				}
			}
			
			ResultListView.Sort();
			// The placeholder is replaced by the count, so 3 hits give "3 Ergebnisse gefunden".
			// The label stays hidden until the first search.
			NumberOfResultsLabel.Text = "%1 Ergebnisse gefunden";
			NumberOfResultsLabel.Text = NumberOfResultsLabel.Text.Replace("%1",ResultListView.Items.Count.ToString());
			NumberOfResultsLabel.Refresh();
			NumberOfResultsLabel.Visible = true;
			
			
		}
		
		
		/// <summary>
		/// Drops the first and last segments of the id and keeps, from each segment in between, the
		/// text after its first comma. IndexOf gives -1 when there is no comma, so the whole
		/// segment is kept. For example, "a/1,Docs/2,Old/x.txt" splits into four parts and yields
		/// "/Docs/Old", and an id with fewer than three segments yields "/".
		/// </summary>
		private string GetFilePath(string FileId)
		{
			string PathString = "";
			
			string[] Parts = FileId.Split('/');
			for ( int Counter = 1; Counter <= Parts.Length-2 ; Counter++)
			{
				PathString = PathString + "/" + Parts[Counter].Substring(Parts[Counter].IndexOf(",")+1);

			}
			if (PathString.Equals(""))
			{
				PathString = "/";
			}
			return PathString;
		}
		
		private void ResultListViewSelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		
		
		/// <summary>
		/// Sets the mode without reading Checked, even though CheckedChanged also fires when this
		/// button is unchecked.
		/// </summary>
		private void SearchModeFileNameRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			 FileSearchMode = true;
		}
		
		
		/// <summary>
		/// Same pattern as the filename handler, for description mode.
		/// </summary>
		private void SearchModeDescriptionRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			FileSearchMode = false;
			
		}
		
		private void ResultContextMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs EvArgs)
		{
			// Cancelling the opening keeps the menu hidden unless a result is selected.
			// MultiSelect is off, so at most one item can be selected.
			if ( ResultListView.SelectedIndices.Count.Equals(0))
			{
				EvArgs.Cancel = true;
			}
		}
		
		private void OpenFileToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			// This handler and the ones below act only when exactly one result is selected.
			if ( ResultListView.SelectedItems.Count.Equals(1))
			{
				FileEntryClass FileEntry = (FileEntryClass)ResultListView.SelectedItems[0].Tag;
				Plugin.PluginClass.PanelForm.OpenFile(FileEntry);
			    this.Hide();
			}
		}
		
		private void DownloadFileToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			if ( ResultListView.SelectedItems.Count.Equals(1))
			{
				FileEntryClass FileEntry = (FileEntryClass)ResultListView.SelectedItems[0].Tag;
				FolderBrowserDialog BrowseFolderDialog = new FolderBrowserDialog();
				// The folder picker starts in the user's Personal folder.
				BrowseFolderDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal );
				if (BrowseFolderDialog.ShowDialog().Equals(DialogResult.OK)==true)
				{
					// On Windows the chosen folder is checked for write access first. If the check
					// fails, the download is dropped without a message.
					if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
					{
						UserFileAccessRights FileAccessRights = new UserFileAccessRights(BrowseFolderDialog.SelectedPath);
						if ( FileAccessRights.canWrite() == false)
						{
							return;
						}
					}
					// The download takes a list of file ids, here holding only the selected id,
					// together with the entry's login and the target folder.
					ArrayList MessageArrayList = new ArrayList();
					MessageArrayList.Add(FileEntry.Id);
					DownloadThreadClass DownloadThread = new DownloadThreadClass(FileEntry.Login,MessageArrayList, BrowseFolderDialog.SelectedPath);
				}
			}
		}
		
		private void ShowFileToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			if ( ResultListView.SelectedItems.Count.Equals(1))
			{
				FileEntryClass FileEntry = (FileEntryClass)ResultListView.SelectedItems[0].Tag;
				// The folder id is everything before the last slash, so "a/1,Docs/x.txt" gives
				// "a/1,Docs". The panel then selects that folder in its tree, lists its files and
				// highlights the file, in that order.
				string Folder = FileEntry.Id.Substring(0,FileEntry.Id.LastIndexOf("/"));
				Plugin.PluginClass.PanelForm.CheckForFolderSelection ( FileEntry.Login,Folder,Plugin.PluginClass.PanelForm.FolderTreeView.Nodes );
				Plugin.PluginClass.PanelForm.ShowFiles(Folder);
				Plugin.PluginClass.PanelForm.SelectFile(FileEntry.Id);
				this.Hide();
			}
		}
		
		private void FileInformationToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			if ( ResultListView.SelectedItems.Count.Equals(1))
			{
				FileEntryClass FileEntry = (FileEntryClass)ResultListView.SelectedItems[0].Tag;
				// The information dialog runs modally and is disposed right after it closes.
				FileInformationForm FileInformationDialog = new FileInformationForm();
				FileInformationDialog.SetForm(FileEntry);
				FileInformationDialog.ShowDialog();
				FileInformationDialog.Dispose();
				
				// Looks the file up again in AllFiles by login and Id, so the description column
				// and Tag take the entry held there after the dialog. The search stops at the
				// first match.
				for (int Counter = 0 ;  Counter <= Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count-1 ; Counter++)
				{
					
					FileEntryClass NewFileEntry = (FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[Counter];
					if (NewFileEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
					{
						if (NewFileEntry.Id.Equals(FileEntry.Id))
						{
							ResultListView.SelectedItems[0].SubItems[2].Text =  NewFileEntry.Description;
							ResultListView.SelectedItems[0].Tag = NewFileEntry;
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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
		
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SearchGroupBox = new System.Windows.Forms.GroupBox();
			this.SearchModeDescriptionRadioButton = new System.Windows.Forms.RadioButton();
			this.SearchModeFileNameRadioButton = new System.Windows.Forms.RadioButton();
			this.SearchLabel = new System.Windows.Forms.Label();
			this.SearchButton = new System.Windows.Forms.Button();
			this.SearchFileNameTextBox = new System.Windows.Forms.TextBox();
			this.FilestorageLabel = new System.Windows.Forms.Label();
			this.ResultGroupBox = new System.Windows.Forms.GroupBox();
			this.NumberOfResultsLabel = new System.Windows.Forms.Label();
			this.ResultListView = new System.Windows.Forms.ListView();
			this.FileNameHeader = new System.Windows.Forms.ColumnHeader();
			this.FolderPathHeader = new System.Windows.Forms.ColumnHeader();
			this.DescriptionColumnHeacer = new System.Windows.Forms.ColumnHeader();
			this.ResultContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.OpenFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ShowFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FileInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.OKButton = new System.Windows.Forms.Button();
			this.SearchGroupBox.SuspendLayout();
			this.ResultGroupBox.SuspendLayout();
			this.ResultContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// SearchGroupBox
			// 
			this.SearchGroupBox.Controls.Add(this.SearchModeDescriptionRadioButton);
			this.SearchGroupBox.Controls.Add(this.SearchModeFileNameRadioButton);
			this.SearchGroupBox.Controls.Add(this.SearchLabel);
			this.SearchGroupBox.Controls.Add(this.SearchButton);
			this.SearchGroupBox.Controls.Add(this.SearchFileNameTextBox);
			this.SearchGroupBox.Controls.Add(this.FilestorageLabel);
			this.SearchGroupBox.Location = new System.Drawing.Point(12, 12);
			this.SearchGroupBox.Name = "SearchGroupBox";
			this.SearchGroupBox.Size = new System.Drawing.Size(560, 120);
			this.SearchGroupBox.TabIndex = 0;
			this.SearchGroupBox.TabStop = false;
			this.SearchGroupBox.Text = "Suchen";
			// 
			// SearchModeDescriptionRadioButton
			// 
			this.SearchModeDescriptionRadioButton.Location = new System.Drawing.Point(331, 42);
			this.SearchModeDescriptionRadioButton.Name = "SearchModeDescriptionRadioButton";
			this.SearchModeDescriptionRadioButton.Size = new System.Drawing.Size(211, 24);
			this.SearchModeDescriptionRadioButton.TabIndex = 5;
			this.SearchModeDescriptionRadioButton.Text = "in Beschreibungen suchen";
			this.SearchModeDescriptionRadioButton.UseVisualStyleBackColor = true;
			this.SearchModeDescriptionRadioButton.CheckedChanged += new System.EventHandler(this.SearchModeDescriptionRadioButtonCheckedChanged);
			// 
			// SearchModeFileNameRadioButton
			// 
			this.SearchModeFileNameRadioButton.Checked = true;
			this.SearchModeFileNameRadioButton.Location = new System.Drawing.Point(7, 42);
			this.SearchModeFileNameRadioButton.Name = "SearchModeFileNameRadioButton";
			this.SearchModeFileNameRadioButton.Size = new System.Drawing.Size(211, 24);
			this.SearchModeFileNameRadioButton.TabIndex = 4;
			this.SearchModeFileNameRadioButton.TabStop = true;
			this.SearchModeFileNameRadioButton.Text = "in Dateinamen suchen";
			this.SearchModeFileNameRadioButton.UseVisualStyleBackColor = true;
			this.SearchModeFileNameRadioButton.CheckedChanged += new System.EventHandler(this.SearchModeFileNameRadioButtonCheckedChanged);
			// 
			// SearchLabel
			// 
			this.SearchLabel.Location = new System.Drawing.Point(7, 80);
			this.SearchLabel.Name = "SearchLabel";
			this.SearchLabel.Size = new System.Drawing.Size(100, 23);
			this.SearchLabel.TabIndex = 3;
			this.SearchLabel.Text = "Suchbegriff";
			this.SearchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SearchButton
			// 
			this.SearchButton.Enabled = false;
			this.SearchButton.Location = new System.Drawing.Point(434, 81);
			this.SearchButton.Name = "SearchButton";
			this.SearchButton.Size = new System.Drawing.Size(120, 23);
			this.SearchButton.TabIndex = 2;
			this.SearchButton.Text = "Suchen";
			this.SearchButton.UseVisualStyleBackColor = true;
			this.SearchButton.Click += new System.EventHandler(this.SearchButtonClick);
			// 
			// SearchFileNameTextBox
			// 
			this.SearchFileNameTextBox.Location = new System.Drawing.Point(113, 83);
			this.SearchFileNameTextBox.Name = "SearchFileNameTextBox";
			this.SearchFileNameTextBox.Size = new System.Drawing.Size(304, 20);
			this.SearchFileNameTextBox.TabIndex = 1;
			this.SearchFileNameTextBox.TextChanged += new System.EventHandler(this.SearchFileNameTextBoxTextChanged);
			// 
			// FilestorageLabel
			// 
			this.FilestorageLabel.Location = new System.Drawing.Point(6, 16);
			this.FilestorageLabel.Name = "FilestorageLabel";
			this.FilestorageLabel.Size = new System.Drawing.Size(480, 23);
			this.FilestorageLabel.TabIndex = 0;
			this.FilestorageLabel.Text = "Dateiablage";
			this.FilestorageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ResultGroupBox
			// 
			this.ResultGroupBox.Controls.Add(this.NumberOfResultsLabel);
			this.ResultGroupBox.Controls.Add(this.ResultListView);
			this.ResultGroupBox.Location = new System.Drawing.Point(12, 148);
			this.ResultGroupBox.Name = "ResultGroupBox";
			this.ResultGroupBox.Size = new System.Drawing.Size(560, 212);
			this.ResultGroupBox.TabIndex = 1;
			this.ResultGroupBox.TabStop = false;
			this.ResultGroupBox.Text = "Ergebnisse";
			// 
			// NumberOfResultsLabel
			// 
			this.NumberOfResultsLabel.Location = new System.Drawing.Point(7, 185);
			this.NumberOfResultsLabel.Name = "NumberOfResultsLabel";
			this.NumberOfResultsLabel.Size = new System.Drawing.Size(535, 24);
			this.NumberOfResultsLabel.TabIndex = 1;
			this.NumberOfResultsLabel.Text = "%1 Ergebnisse gefunden";
			this.NumberOfResultsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NumberOfResultsLabel.Visible = false;
			// 
			// ResultListView
			// 
			this.ResultListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.FileNameHeader,
									this.FolderPathHeader,
									this.DescriptionColumnHeacer});
			this.ResultListView.ContextMenuStrip = this.ResultContextMenuStrip;
			this.ResultListView.FullRowSelect = true;
			this.ResultListView.GridLines = true;
			this.ResultListView.Location = new System.Drawing.Point(6, 19);
			this.ResultListView.MultiSelect = false;
			this.ResultListView.Name = "ResultListView";
			this.ResultListView.Size = new System.Drawing.Size(548, 163);
			this.ResultListView.TabIndex = 0;
			this.ResultListView.UseCompatibleStateImageBehavior = false;
			this.ResultListView.View = System.Windows.Forms.View.Details;
			this.ResultListView.SelectedIndexChanged += new System.EventHandler(this.ResultListViewSelectedIndexChanged);
			// 
			// FileNameHeader
			// 
			this.FileNameHeader.Text = "Dateiname";
			this.FileNameHeader.Width = 138;
			// 
			// FolderPathHeader
			// 
			this.FolderPathHeader.Text = "Pfad";
			this.FolderPathHeader.Width = 245;
			// 
			// DescriptionColumnHeacer
			// 
			this.DescriptionColumnHeacer.Text = "Beschreibung";
			this.DescriptionColumnHeacer.Width = 131;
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
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.OKButton.Location = new System.Drawing.Point(245, 382);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(107, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// FileSearchForm
			// 
			this.AcceptButton = this.SearchButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(584, 419);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ResultGroupBox);
			this.Controls.Add(this.SearchGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileSearchForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dateien suchen";
			this.SearchGroupBox.ResumeLayout(false);
			this.SearchGroupBox.PerformLayout();
			this.ResultGroupBox.ResumeLayout(false);
			this.ResultContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
