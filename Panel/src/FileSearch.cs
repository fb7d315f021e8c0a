/*
 * Provides a search dialog over the file list that the panel form keeps for the currently selected
 * folder login, matching a term against either file names or descriptions. A search rebuilds the
 * result list from PanelForm.FileInformation.allFiles and sorts it; each row keeps its FileEntry
 * in Tag. The context menu and double-click act on that stored entry: open it, download it, reveal
 * it in the panel's folder tree, or show its information. The radio buttons only set
 * fileSearchMode, which SearchButtonClick reads on each run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MideTec;

namespace Panel
{
	public class FileSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// Starts true to match the file-name radio button, which InitializeComponent sets as
		/// checked.
		/// </summary>
		private bool fileSearchMode;
		private System.Windows.Forms.Label NumberOfResultsLabel;
		private System.Windows.Forms.ToolStripMenuItem FileInformationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ShowFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DownloadFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem OpenFileToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip ResultContextMenuStrip;
		private System.Windows.Forms.ColumnHeader DescriptionColumnHeacer;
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
		private System.ComponentModel.IContainer components = null;
		
		public FileSearch()
		{
			fileSearchMode = true;
			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Shows the folder name of the root node whose login matches the selected login; if
			// several match, the last one wins, and if none match the label keeps its designer
			// text.
			foreach(FolderData login in Plugin.PluginClass.PanelForm.FileInformation.rootNodes)
				if (login.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
					FilestorageLabel.Text = "Suchbereich " + login.FolderName + " (" + Plugin.PluginClass.PanelForm.SelectedFolderLogin + ")";
			
			ResultContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ResultContextMenuStripOpening);
			// Double-clicking a row goes through the same path as the "open" menu item.
			ResultListView.DoubleClick += new System.EventHandler(this.OpenFileToolStripMenuItemClick);
		}
		
		void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
			// Lets pending window messages run so the hide takes effect before the handler
			// returns.
			System.Windows.Forms.Application.DoEvents();
		}
		
		void SearchFileNameTextBoxTextChanged(object sender, System.EventArgs e)
		{
			// Keeps an empty search term from being submitted.
			SearchButton.Enabled = !string.IsNullOrEmpty(SearchFileNameTextBox.Text);
		}
		
		/// <summary>
		/// Rebuilds the result list from scratch on each search, keeping only files of the selected
		/// login.
		/// </summary>
		void SearchButtonClick(object sender, System.EventArgs e)
		{
			ResultListView.Items.Clear();
			
			if (fileSearchMode)
			{
				for (int i = 0; i < Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count; i++)
				{
					FileEntry allFilesEntry = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
					if (allFilesEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
					{
						// Lower-casing both sides makes this a case-insensitive substring test, so
						// "rep" matches "Report.PDF".
						if (allFilesEntry.FileName.ToLower().Contains(SearchFileNameTextBox.Text.ToLower()))
						{
							string[] resultEntry = {allFilesEntry.FileName, GetFilePath(allFilesEntry.Id), allFilesEntry.Description};
							System.Windows.Forms.ListViewItem resultListItem = new System.Windows.Forms.ListViewItem(resultEntry);
							resultListItem.Tag = allFilesEntry;
							ResultListView.Items.Add(resultListItem);
						}
					}
				}
			}
			else
				for (int i = 0; i < Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count; i++)
				{
					FileEntry allFilesEntry = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
					if (allFilesEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
					{
						if (allFilesEntry.Description.ToLower().Contains(SearchFileNameTextBox.Text.ToLower()))
						{
							string[] resultEntry = {allFilesEntry.FileName, GetFilePath(allFilesEntry.Id), allFilesEntry.Description};
							System.Windows.Forms.ListViewItem resultListItem = new System.Windows.Forms.ListViewItem(resultEntry);
							resultListItem.Tag = allFilesEntry;
							ResultListView.Items.Add(resultListItem);
						}
					}
				}
			
			// The default sorter orders by item text, which is the file name column. Sorting is
			// switched off again after one sort so the list is not re-sorted later.
			ResultListView.Sorting = SortOrder.Ascending;
			ResultListView.Sort();
			ResultListView.Sorting = SortOrder.None;
			
			// The template is set again before the replace because a previous search has already
			// replaced "%1", so Replace would find nothing. With 3 rows the label reads "3
			// Ergebnisse gefunden".
			NumberOfResultsLabel.Text = "%1 Ergebnisse gefunden";
			NumberOfResultsLabel.Text = NumberOfResultsLabel.Text.Replace("%1",ResultListView.Items.Count.ToString());
			NumberOfResultsLabel.Refresh();
			NumberOfResultsLabel.Visible = true;
		}
		
		/// <summary>
		/// Builds a display path from a slash-separated id, dropping the first and the last segment
		/// and keeping the text after the first comma of each middle segment.
		/// "r/1,Docs/2,Reports/f" becomes "/Docs/Reports". A segment without a comma is kept whole,
		/// because IndexOf gives -1 and +1 yields 0. An id with no middle segment gives "/".
		/// </summary>
		string GetFilePath(string fileId)
		{
			string retVal = string.Empty;
			string[] parts = fileId.Split(new char[]{'/'});
			for (int i=1; i<parts.Length-1; i++)
				retVal += "/" + parts[i].Substring(parts[i].IndexOf(",") + 1);
			if (string.IsNullOrEmpty(retVal)) retVal = "/";
			return retVal;
		}
		
		void SearchModeFileNameRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			fileSearchMode = true;
		}
		
		void SearchModeDescriptionRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			fileSearchMode = false;
		}
		
		void ResultContextMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Suppresses the menu when no row is selected, so every menu action below has a row to
			// act on; MultiSelect is off, so at most one row is selected.
			if (ResultListView.SelectedIndices.Count == 0) e.Cancel = true;
		}
		
		void OpenFileToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			if (ResultListView.SelectedItems.Count == 1)
			{
				Plugin.PluginClass.PanelForm.OpenFile((FileEntry)ResultListView.SelectedItems[0].Tag);
				// Setting DialogResult ends ShowDialog; Mono leaves the owner disabled when a modal form is only hidden.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Hide();
				System.Windows.Forms.Application.DoEvents();
			}
		}
		
		void DownloadFileToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			if (ResultListView.SelectedItems.Count == 1) {
				FileEntry selectedFile = (FileEntry)ResultListView.SelectedItems[0].Tag;
				System.Windows.Forms.FolderBrowserDialog downloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
				// Starts the folder picker in the user's personal folder.
				downloadBrowserDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if (downloadBrowserDialog.ShowDialog() == DialogResult.OK) {
					// The write-permission check runs only when the configured OS is "Windows"; a
					// failed check or a cancelled picker ends the handler without downloading.
					switch (MideTec.WebweaverConfigurationClass.osVersion) {
							case "Windows": {
								UserFileAccessRights userFileAccessRights = new UserFileAccessRights(downloadBrowserDialog.SelectedPath);
								if (!userFileAccessRights.canWrite()) {
									return;
								}
								break;
							}
					}
				} else {
					return;
				}
				List<string> fileList = new List<string>();
				// The download takes a list of ids, so the single selected file is wrapped in one.
				fileList.Add(selectedFile.Id);
				DownloadThread downloadThread = new DownloadThread(selectedFile.Login, fileList, downloadBrowserDialog.SelectedPath);
			}
		}
		
		
		void ShowFileToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			if (ResultListView.SelectedItems.Count == 1)
			{
				FileEntry selectedFile = (FileEntry)ResultListView.SelectedItems[0].Tag;
				// The folder id is the file id up to its last '/', so "r/1,Docs/f" gives
				// "r/1,Docs". The id must contain a '/', or Substring throws.
				string folderId = selectedFile.Id.Substring(0,selectedFile.Id.LastIndexOf("/"));
				// Selects the folder in the tree first, then lists its files, then selects the
				// file. SelectFile relies on ShowFiles having filled the file view.
				Plugin.PluginClass.PanelForm.CheckForFolderSelection(selectedFile.Login,folderId,Plugin.PluginClass.PanelForm.folderTreeView.Nodes);
				Plugin.PluginClass.PanelForm.ShowFiles(folderId);
				Plugin.PluginClass.PanelForm.SelectFile(selectedFile.Id);
				// Setting DialogResult ends ShowDialog; Mono leaves the owner disabled when a modal form is only hidden.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Hide();
				System.Windows.Forms.Application.DoEvents();
			}
		}
		
		void FileInformationToolStripMenuItemClick(object sender, System.EventArgs e)
		{
			if (ResultListView.SelectedItems.Count == 1)
			{
				FileEntry selectedFile = (FileEntry)ResultListView.SelectedItems[0].Tag;
				
				FileInformation fileInformationForm = new FileInformation();
				fileInformationForm.SetForm(selectedFile);
				fileInformationForm.ShowDialog();
				fileInformationForm.Dispose();
				
				// Looks the entry up again by id after the dialog closes, so the description
				// column and Tag reflect what allFiles holds now. The search stops at the first
				// match.
				for (int i = 0; i < Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count; i++)
				{
					FileEntry allFilesEntry = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
					if (allFilesEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
					{
						if (allFilesEntry.Id == selectedFile.Id)
						{
							ResultListView.SelectedItems[0].SubItems[2].Text = allFilesEntry.Description;
							ResultListView.SelectedItems[0].Tag = allFilesEntry;
							break;
						}
					}
				}
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires their events. OKButton is both CancelButton
		/// and a Cancel DialogResult button, so Escape and OK end the dialog the same way.
		/// </summary>
		void InitializeComponent() {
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
	}
}
