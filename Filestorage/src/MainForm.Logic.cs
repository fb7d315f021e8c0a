/*
 * Runs the file storage window. It builds one tree root per storage the user can reach: the user's
 * own storage plus each group whose files right is not empty. Each storage is fetched from the
 * server at most once until a refresh. The tree and the file list then show the loaded local
 * structure. SelectedRootFolderLogin, IdOfCurrentShowedFolder and
 * MemberRightsInSelectedFolderLogin are set when a node is selected, and most commands read them.
 * Every command that changes data checks the rights string first, acts on the server, then
 * rebuilds the local structure and the tree or list, because the views are never patched in place.
 * Drag and drop moves entries inside the window through a confirmation menu and uploads entries
 * dropped from outside.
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
    /// Die Bedienung der Dateiablage: Baum der Dateiablagen (eigene + Gruppen mit Dateirecht),
    /// Dateiliste des gewählten Ordners, Werkzeugleiste, Kontextmenüs und Drag &amp; Drop.
    /// </summary>
    public partial class MainForm
    {
        // Ordner, auf den gerade Dateien oder ein Ordner aus dem Baum / der Liste gezogen wurden
        private FolderTreeNode dropTargetNode;
        /// <summary>
        /// Filled lazily by GetFileIconIndex and then reused, so the resource is read only once for
        /// every extension that gets no system icon.
        /// </summary>
        private Image genericFileIcon;

        #region Form

        /// <summary>
        /// Fills the window after Show: one root per file storage of the user (the own one and
        /// every group with a files right), loads the storages not loaded yet and shows the
        /// selected folder (at first the own storage).
        /// </summary>
        public void SetForm()
        {
            // The location and size handlers store the window geometry only while this flag is
            // false. Clearing it here means that from now on moving or resizing the window is
            // written to the settings.
            initFileStorageFormLocation = false;
            // The caller sees a wait cursor while storages are fetched; it is reset at the end of
            // the method.
            Cursor = Cursors.WaitCursor;

            // The dictionary is rebuilt from scratch, so a group whose files right was removed no
            // longer gets a root. The own storage is added first, before any group.
            AllFileSystemsDictionary.Clear();
            MemberOfInstitutionEntry ownFileSystem = new MemberOfInstitutionEntry();
            ownFileSystem.Login = ConfigurationClass.WebweaverConfiguration.username;
            ownFileSystem.FullName = ConfigurationClass.WebweaverConfiguration.userNameInReality;
            AllFileSystemsDictionary.Add(ownFileSystem.Login, ownFileSystem);
            // A group whose login is already in the dictionary is skipped, so Add never meets a
            // duplicate key. A group whose right string is empty means no files right and gets no
            // root.
            foreach (MemberOfInstitutionEntry institution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
            {
                if (!AllFileSystemsDictionary.ContainsKey(institution.Login) && WebweaverFileInformation.GetFilesRight(institution.Login) != string.Empty)
                {
                    AllFileSystemsDictionary.Add(institution.Login, institution);
                }
            }

            // Only logins missing from DownloadedFileSystems are fetched, so calling SetForm again
            // reuses the loaded data. RefreshFileStructureButtonClick empties that list to force
            // every storage to be read again.
            foreach (string login in AllFileSystemsDictionary.Keys)
            {
                if (!DownloadedFileSystems.Contains(login))
                {
                    LoadFileSystem(login);
                }
            }

            // If the remembered storage is no longer reachable, or none was chosen yet, the view
            // falls back to the root of the own storage. The empty id selects a storage root.
            string selectedFolderId = IdOfCurrentShowedFolder;
            if (!AllFileSystemsDictionary.ContainsKey(SelectedRootFolderLogin))
            {
                SelectedRootFolderLogin = ownFileSystem.Login;
                selectedFolderId = string.Empty;
            }
            // Rebuilds every root and selects the remembered folder, or the own root after the
            // fallback above.
            FillFolderTree(SelectedRootFolderLogin, selectedFolderId);
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.Ready.Text"));
            Cursor = Cursors.Default;
        }

        /// <summary>Reads one storage from the server and builds its tree.</summary>
        private void LoadFileSystem(string login)
        {
            // The status text is not reset here; each caller sets the ready text itself when its
            // whole operation is done.
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.FileIsDownloading.Text"));
            // The local structure is rebuilt and the login recorded only when the server read
            // succeeds. After a failure the previous data stays, and because the login is not
            // recorded, the next SetForm tries that storage again.
            if (FileInformation.GetFileStructure(login))
            {
                FileInformation.CreateLocalFileSystemStructure(login);
                // The check keeps the list free of duplicates when a storage that is already
                // loaded is read again by a refresh or by ShowFiles.
                if (!DownloadedFileSystems.Contains(login))
                {
                    DownloadedFileSystems.Add(login);
                }
            }
        }

        /// <summary>Builds the folder tree of all storages and selects the given folder.</summary>
        private void FillFolderTree(string selectLogin, string selectFolderId)
        {
            // Repainting is suspended while all roots are removed and added again, so the tree is
            // drawn once and not once per node.
            FolderTreeView.BeginUpdate();
            FolderTreeViewNodesClear();
            foreach (MemberOfInstitutionEntry fileSystem in AllFileSystemsDictionary.Values)
            {
                // A root carries the storage's login and an empty folder id.
                // CheckForFolderSelection relies on this pair, and the menus use the empty id to
                // tell a root from a folder.
                FolderTreeNode rootNode = new FolderTreeNode(fileSystem.FullName, fileSystem.Login);
                // A storage whose structure could not be loaded still gets a root, but without
                // subfolders.
                if (FileInformation.RootNodesDictionary.ContainsKey(fileSystem.Login))
                {
                    AddSubFolders(rootNode, FileInformation.RootNodesDictionary[fileSystem.Login]);
                }
                FolderTreeView.Nodes.Add(rootNode);
            }
            FolderTreeView.EndUpdate();
            // Selection runs after EndUpdate and searches every root for the requested login and
            // folder.
            CheckForFolderSelection(selectLogin, selectFolderId, FolderTreeView.Nodes);
        }

        /// <summary>Adds the subfolders of folder (sorted by name, recursively) below node.</summary>
        private static void AddSubFolders(FolderTreeNode node, FolderData folder)
        {
            // The dictionary values are copied into a list because the dictionary cannot be
            // sorted. The comparison ignores case by the current culture, so "apple", "Banana",
            // "cherry" come out in that order and not with the capital letter first.
            List<FolderData> subFolders = new List<FolderData>(folder.FolderDataEntries.Values);
            subFolders.Sort(delegate(FolderData x, FolderData y) { return string.Compare(x.FolderName, y.FolderName, StringComparison.CurrentCultureIgnoreCase); });
            foreach (FolderData subFolder in subFolders)
            {
                FolderTreeNode subNode = new FolderTreeNode(subFolder);
                // The children are filled before the node is attached, so the recursion goes as
                // deep as the folder nesting.
                AddSubFolders(subNode, subFolder);
                node.Nodes.Add(subNode);
            }
        }

        /// <summary>Rebuilds the tree of one storage from the loaded entries and shows the folder again.</summary>
        private void RefreshFolderTree(string login, string selectFolderId)
        {
            // Rebuilds the storage from the entries already in memory, without a server read.
            // Callers use this after a change they just made on the server.
            FileInformation.CreateLocalFileSystemStructure(login);
            FillFolderTree(login, selectFolderId);
        }

        /// <summary>Selects the node of a folder (the storage root for "") in the given nodes and their children.</summary>
        public bool CheckForFolderSelection(string login, string folderId, TreeNodeCollection nodes)
        {
            // The search is depth first and only goes below nodes of the same login, so subtrees
            // of other storages are skipped. The first match wins. With folderId "" the storage
            // root itself matches. If nothing matches, the method returns false and the current
            // selection is left as it was.
            foreach (FolderTreeNode node in nodes)
            {
                if (node.FolderLogin == login && node.FolderId == folderId)
                {
                    SetFolderTreeViewSelectedNode(node);
                    node.EnsureVisible();
                    return true;
                }
                if (node.FolderLogin == login && CheckForFolderSelection(login, folderId, node.Nodes))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Selects a file in the list.</summary>
        public void SelectFile(string fileId)
        {
            // Items are matched by Name, which ShowFiles sets to the file id. If no item matches,
            // the list ends with nothing selected.
            fileListView.SelectedItems.Clear();
            foreach (ListViewItem item in fileListView.Items)
            {
                if (item.Name == fileId)
                {
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
            // Focus makes the selection highlight visible at once, instead of the inactive
            // selection colour.
            fileListView.Focus();
        }

        public void SetMainStatusStripText(string text)
        {
            // Upload and download threads call this method. From such a thread it calls itself
            // again on the UI thread and returns, so the label is only touched on the thread that
            // owns it.
            if (MainStatusStrip.InvokeRequired)
            {
                Invoke(new Action<string>(SetMainStatusStripText), text);
                return;
            }
            StatusText.Text = text;
            // The strip is repainted at once, because long work on the UI thread would otherwise
            // keep the new text from being drawn.
            MainStatusStrip.Refresh();
        }

        /// <summary>
        /// Shows the files of a folder of the selected storage in the list; with
        /// reloadFileStructure the storage is read from the server before.
        /// </summary>
        public void ShowFiles(string folderId, bool reloadFileStructure)
        {
            // Can be called from background threads, for example after an upload; the call is
            // moved onto the UI thread in the same way as the status text.
            if (InvokeRequired)
            {
                Invoke(new Action<string, bool>(ShowFiles), folderId, reloadFileStructure);
                return;
            }
            if (reloadFileStructure)
            {
                LoadFileSystem(SelectedRootFolderLogin);
            }
            // The folder is recorded before listing, so later refreshes (focus, finished uploads,
            // edits) show the same folder again.
            IdOfCurrentShowedFolder = folderId;

            List<ListViewItem> items = new List<ListViewItem>();
            // Every loaded file entry of every storage is scanned. Only entries of the selected
            // storage whose parent id equals folderId are kept, so the work grows with the total
            // number of loaded files.
            foreach (FileEntry fileEntry in WebweaverFileInformation.AllFileEntries.Values)
            {
                if (fileEntry.Login != SelectedRootFolderLogin || WebweaverFileInformation.ParentId(fileEntry.Id) != folderId)
                {
                    continue;
                }
                string extension = Path.GetExtension(fileEntry.FileName);
                // Line breaks in a description become spaces, so a multi-line description still
                // fits the single-line cell and tooltip.
                string description = StringHandler.ReplaceNewline(fileEntry.Description, " ");
                // The cell order is name, size, type, created, modified, modifier and description,
                // and it must match the order of the list's columns. Dates are shown in local time
                // in the short date and time pattern ("g") of the current culture.
                ListViewItem item = new ListViewItem(new string[] {
                    fileEntry.FileName,
                    StringHandler.GetSizeLabel(string.Empty, fileEntry.FileSize),
                    GetFileTypeDescription(extension),
                    fileEntry.CreationUser.Date.ToLocalTime().ToString("g"),
                    fileEntry.ModifiedUser.Date.ToLocalTime().ToString("g"),
                    fileEntry.ModifiedUser.Name,
                    description }, GetFileIconIndex(extension));
                // Name holds the file id for SelectFile, and Tag holds the entry that
                // GetSelectedFileEntries reads back.
                item.Name = fileEntry.Id;
                item.Tag = fileEntry;
                // An empty description falls back to the file name, so every item has a tooltip.
                item.ToolTipText = string.IsNullOrEmpty(description) ? fileEntry.FileName : description;
                items.Add(item);
            }
            // The old items are cleared and the new ones added in one batch, while repainting is
            // suspended.
            fileListView.BeginUpdate();
            FileListViewItemsClear();
            FileListViewItemsAddRange(items.ToArray());
            fileListView.EndUpdate();
        }

        /// <summary>
        /// The index of the icon for a file extension in the icon lists (UsedExtensionsList keeps
        /// the same order); a new extension gets its icon (Windows: the one of the system) and its
        /// type description.
        /// </summary>
        private int GetFileIconIndex(string extension)
        {
            // UsedExtensionsList runs parallel to both image lists: each new extension appends one
            // icon to each list and one string to the list, in that order, so an extension's
            // position is also its image index. Adding to one of them alone would shift every
            // later icon.
            if (!UsedExtensionsList.Contains(extension))
            {
                Image icon = null;
                // Only on Windows, and only for a real extension. An empty file with a unique name
                // and that extension is written to the temp folder, and the icon associated with
                // it is read. Any exception on the way leaves icon null, so the generic icon is
                // used.
                if (WebweaverConfigurationClass.osVersion == "Windows" && extension.Length > 0)
                {
                    try
                    {
                        string tempFile = Path.Combine(Path.GetTempPath(), "_temp" + Guid.NewGuid().ToString() + extension);
                        File.WriteAllText(tempFile, string.Empty);
                        icon = Icon.ExtractAssociatedIcon(tempFile).ToBitmap();
                        File.Delete(tempFile);
                    }
                    catch (Exception) { }
                }
                if (icon == null)
                {
                    // The generic icon is read from the form resources on first need and then
                    // shared.
                    if (genericFileIcon == null)
                    {
                        genericFileIcon = (Image)new ComponentResourceManager(typeof(MainForm)).GetObject("file.png");
                    }
                    icon = genericFileIcon;
                }
                FileImageList.Images.Add(icon);
                DetailsFileIconList.Images.Add(icon);
                UsedExtensionsList.Add(extension);
            }
            // The extension is in the list by now, so the index is never -1.
            return UsedExtensionsList.IndexOf(extension);
        }

        /// <summary>The type shown for an extension (WindowsFileDescriptionDictionary, also under the lower-case extension).</summary>
        private static string GetFileTypeDescription(string extension)
        {
            // An unknown extension is described by itself without the dot, in capitals: ".docx"
            // becomes "DOCX", and no extension gives an empty type.
            if (!WindowsFileDescriptionDictionary.ContainsKey(extension))
            {
                WindowsFileDescriptionDictionary[extension] = extension.TrimStart('.').ToUpper();
            }
            // The dictionary compares keys by exact case, so the value is stored again under the
            // lower-case key. After ".PDF" is seen, a lookup for ".pdf" finds "PDF" as well.
            if (!WindowsFileDescriptionDictionary.ContainsKey(extension.ToLower()))
            {
                WindowsFileDescriptionDictionary[extension.ToLower()] = WindowsFileDescriptionDictionary[extension];
            }
            return WindowsFileDescriptionDictionary[extension];
        }

        /// <summary>Extensions of programs and scripts: opening such a file is only done after a question.</summary>
        private void SetRiskyFileExtensions()
        {
            // Entries have no dot and are lower case, matching how OpenFile trims and lowers the
            // extension before the lookup.
            riskyFileExtensionsList = new List<string> { "exe", "com", "bat", "cmd", "pif", "scr", "msi", "vbs", "vbe", "js", "jse", "wsf", "wsh", "hta", "cpl", "reg", "jar", "lnk", "ps1", "sh" };
        }

        /// <summary>Extensions that are opened even without licence (only shown, no writing back).</summary>
        private void SetAlwaysAllowedFileExtensions()
        {
            // Also without dots, in the same form as the risky list.
            AllwaysAllowedFileExtensions = new List<string> { "txt", "pdf", "jpg", "jpeg", "png", "gif", "bmp", "htm", "html" };
        }

        private void FileStorageFormGotFocus(object sender, EventArgs e)
        {
            // uploads running in the background may have changed the folder on screen
            if (!string.IsNullOrEmpty(SelectedRootFolderLogin))
            {
                // Only the list is rebuilt from memory; nothing is read from the server here.
                ShowFiles(IdOfCurrentShowedFolder, false);
            }
        }

        private void MainFormClosed(object sender, CancelEventArgs e)
        {
            // Closing only hides the window, as stopping the plugin does; it ends with the program.
            if (WebweaverConfigurationClass.WebWeaverDesktopClosing)
            {
                // When the whole program is closing, the close goes ahead normally.
                return;
            }
            // The close is cancelled so the form object survives and can be shown again. A failure
            // while saving the settings is swallowed, so the window is still hidden.
            e.Cancel = true;
            try
            {
                PluginClass.SaveSettings();
            }
            catch (Exception) { }
            Hide();
            PluginClass.FilestoragePluginState = false;
            Application.DoEvents();
        }

        private void FileStorageFormLocationChanged(object sender, EventArgs e)
        {
            // Only the normal window state is recorded, so a maximized or minimized window does
            // not overwrite the size and position used for restoring.
            if (!initFileStorageFormLocation && WindowState == FormWindowState.Normal)
            {
                PluginClass.XStartPos = Location.X;
                PluginClass.YStartPos = Location.Y;
            }
        }

        private void FileStorageFormSizeChanged(object sender, EventArgs e)
        {
            if (!initFileStorageFormLocation && WindowState == FormWindowState.Normal)
            {
                PluginClass.XSize = Size.Width;
                PluginClass.YSize = Size.Height;
            }
        }

        private void MainSplitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // Only a drag by the user raises SplitterMoving. This flag therefore keeps changes of
            // SplitterDistance made in code from being stored in the settings.
            splitterMoved = true;
        }

        private void MainSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (splitterMoved)
            {
                // The distance is stored once per drag, then the flag is cleared for the next one.
                PluginClass.LastSplitterPositionVertical = MainSplitContainer.SplitterDistance;
                splitterMoved = false;
            }
        }

        #endregion

        #region Views

        private void SetFileListView(View view, string mode)
        {
            // The view and its settings name are set together. The four check marks follow the
            // view, so exactly one menu item is checked.
            fileListView.View = view;
            PluginClass.FileListViewMode = mode;
            LargeIconsToolStripMenuItem.Checked = view == View.LargeIcon;
            SmallIconsToolStripMenuItem.Checked = view == View.SmallIcon;
            ListToolStripMenuItem.Checked = view == View.List;
            DetailsToolStripMenuItem.Checked = view == View.Details;
        }

        private void LargeIconsToolStripMenuItemClicked(object sender, EventArgs e)
        {
            SetFileListView(View.LargeIcon, "largeicon");
        }

        private void SmallIconsToolStripMenuItemClicked(object sender, EventArgs e)
        {
            SetFileListView(View.SmallIcon, "smallicon");
        }

        private void ListToolStripMenuItemClicked(object sender, EventArgs e)
        {
            SetFileListView(View.List, "list");
        }

        private void DetailsToolStripMenuItemClicked(object sender, EventArgs e)
        {
            SetFileListView(View.Details, "details");
        }

        private void FileListViewColumnClicked(object sender, ColumnClickEventArgs e)
        {
            // a second click on the same column turns the order round
            if (ListViewItemComparer.LastSortedColumn == e.Column)
            {
                ListViewItemComparer.CurrentSortedWay = !ListViewItemComparer.CurrentSortedWay;
            }
            else
            {
                ListViewItemComparer.CurrentSortedWay = false;
                ListViewItemComparer.LastSortedColumn = e.Column;
            }
            // The comparer reads these static values, so they must be set before the sorter is
            // created and Sort runs.
            ListViewItemComparer.LastSortedWay = ListViewItemComparer.CurrentSortedWay;
            fileListView.ListViewItemSorter = new ListViewItemComparer(e.Column);
            fileListView.Sort();
        }

        private void RefreshFileStructureButtonClick(object sender, EventArgs e)
        {
            // Forgetting which storages were loaded makes SetForm fetch every storage from the
            // server again.
            DownloadedFileSystems.Clear();
            SetForm();
        }

        private void RefreshViewToolStripMenuItemClicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SelectedRootFolderLogin))
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            // Only the selected storage is read again. The tree is then rebuilt and the folder on
            // screen is kept selected.
            LoadFileSystem(SelectedRootFolderLogin);
            FillFolderTree(SelectedRootFolderLogin, IdOfCurrentShowedFolder);
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.Ready.Text"));
            Cursor = Cursors.Default;
        }

        private void FileListViewNewFilesUploaded(object sender, EventArgs e)
        {
            ShowFiles(IdOfCurrentShowedFolder, false);
        }

        private void FolderTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            FolderTreeNode node = (FolderTreeNode)e.Node;
            // The storage and its right string are taken from the selected node, so every later
            // rights check refers to that node's storage. Rights differ per storage.
            SelectedRootFolderLogin = node.FolderLogin;
            MemberRightsInSelectedFolderLogin = WebweaverFileInformation.GetFilesRight(node.FolderLogin);
            nodeSelectedBefore = true;
            ShowFiles(node.FolderId, false);
        }

        private void FolderTreeViewMouseDown(object sender, MouseEventArgs e)
        {
            // the context menu works on the node under the mouse
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = FolderTreeView.GetNodeAt(e.X, e.Y);
                if (node != null)
                {
                    FolderTreeView.SelectedNode = node;
                }
            }
        }

        private void FolderTreeViewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete and F2 act on the selected folder, F5 reloads the selected storage.
            if (e.KeyCode == Keys.F5)
                RefreshViewToolStripMenuItemClicked(sender, e);
            else if (e.KeyCode == Keys.Delete)
                DeleteFolderContextMenuItemClick(sender, e);
            else if (e.KeyCode == Keys.F2)
                RenameFolderContextMenuItemClick(sender, e);
        }

        private void FileListViewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the file like a double click; Ctrl+A selects every item.
            if (e.KeyCode == Keys.F5)
                RefreshViewToolStripMenuItemClicked(sender, e);
            else if (e.KeyCode == Keys.Delete)
                DeleteSelectionButtonClick(sender, e);
            else if (e.KeyCode == Keys.F2)
                RenameFileToolStripMenuItemClick(sender, e);
            else if (e.KeyCode == Keys.Enter)
                FileListViewDoubleClicked(sender, e);
            else if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem item in fileListView.Items)
                    item.Selected = true;
            }
        }

        private void FileListViewContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            // Single-file commands need exactly one selected item. Commands on the selection need
            // at least one. Folder-level commands only need a selected storage.
            int selected = fileListView.SelectedItems.Count;
            bool storageSelected = !string.IsNullOrEmpty(SelectedRootFolderLogin);
            FileInformationContextMenuItem.Enabled = selected == 1;
            RefreshViewToolStripFileMenuItem.Enabled = storageSelected;
            CreateFolderToolStripMenuItem.Enabled = storageSelected;
            UploadFileToolStripMenuItem.Enabled = storageSelected;
            DownloadSelectionToolStripMenuItem.Enabled = selected > 0;
            ChangeDescriptionBearbeitenToolStripMenuItem.Enabled = selected == 1;
            // Notifications are offered only for a storage other than the user's own.
            FileNotificationToolStripMenuItem.Enabled = selected == 1 && SelectedRootFolderLogin != ConfigurationClass.WebweaverConfiguration.username;
            DeleteSelectionToolStripMenuItem.Enabled = selected > 0;
            RenameFileToolStripMenuItem.Enabled = selected == 1;
            MoveFileDirectlyContextMenuItem.Enabled = selected > 0;
            CopyFileDirectlyToolStripMenuItem.Enabled = selected > 0;
        }

        private void FolderTreeViewContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            // With no node selected, the menu does not open at all.
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            if (node == null)
            {
                e.Cancel = true;
                return;
            }
            // An empty id marks a storage root. Copying, moving, deleting, renaming and describing
            // apply only to real folders. Renaming is also turned off when the system is reported
            // as MacOS.
            bool isFolder = node.FolderId.Length > 0;
            FolderInformationContextMenuItem.Enabled = true;
            CreateFolderContextMenuItem.Enabled = true;
            CopyFolderContextMenuItem.Enabled = isFolder;
            ChangeFolderDescriptionToolStripMenuItem.Enabled = isFolder;
            FolderNotificationToolStripMenuItem.Enabled = node.FolderLogin != ConfigurationClass.WebweaverConfiguration.username;
            DeleteFolderContextMenuItem.Enabled = isFolder;
            RenameFolderContextMenuItem.Enabled = isFolder && WebweaverConfigurationClass.osVersion != "MacOS";
            MoveFolderContextMenuItem.Enabled = isFolder;
            MoveFolderDirectlyToolStripMenuItem.Enabled = isFolder;
            CopyFolderDirectlyToolStripMenuItem.Enabled = isFolder;
        }

        #endregion

        #region Rights

        /// <summary>The selected files, as entries.</summary>
        private List<FileEntry> GetSelectedFileEntries()
        {
            // Only items whose Tag holds a FileEntry are returned, in the order of the selected
            // items.
            List<FileEntry> fileEntries = new List<FileEntry>();
            foreach (ListViewItem item in FileListViewSelectedItems())
            {
                if (item.Tag is FileEntry)
                {
                    fileEntries.Add((FileEntry)item.Tag);
                }
            }
            return fileEntries;
        }

        /// <summary>True if the user may change an entry created by creatorLogin in the selected storage.</summary>
        private static bool MayChange(string creatorLogin)
        {
            // A right string that contains "admin" anywhere allows every change. Exactly
            // "files_write" allows changes only to entries the user created. "files" or an empty
            // string allows none. For example, "files_write" with creator "other" gives false.
            return MemberRightsInSelectedFolderLogin.Contains("admin")
                || (MemberRightsInSelectedFolderLogin == "files_write" && creatorLogin == ConfigurationClass.WebweaverConfiguration.username);
        }

        /// <summary>True if the user may write into the selected storage; else a message is shown.</summary>
        private static bool MayWrite()
        {
            // Same rules as MayChange without the creator test. When the answer is false, the
            // message is shown here, so callers simply return.
            if (MemberRightsInSelectedFolderLogin.Contains("admin") || MemberRightsInSelectedFolderLogin == "files_write")
            {
                return true;
            }
            MessageBox.Show(WebweaverResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Text"), WebweaverResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>True if a folder and everything in it was created by the user.</summary>
        private static bool CheckForOwnFilesAndFolders(FolderData folder)
        {
            // Checks the files first, then each subfolder's creator and, recursively, its
            // contents. An empty folder gives true.
            foreach (FileEntry fileEntry in folder.FileEntries.Values)
            {
                if (fileEntry.CreationUser.Login != ConfigurationClass.WebweaverConfiguration.username)
                    return false;
            }
            foreach (FolderData subFolder in folder.FolderDataEntries.Values)
            {
                if (subFolder.FolderInformation.CreationUser.Login != ConfigurationClass.WebweaverConfiguration.username || !CheckForOwnFilesAndFolders(subFolder))
                    return false;
            }
            return true;
        }

        /// <summary>The loaded folder (with its files and subfolders) of a folder id, the root for "".</summary>
        private FolderData GetFolderData(string login, string folderId)
        {
            // A storage that is not loaded gives null.
            if (!FileInformation.RootNodesDictionary.ContainsKey(login))
            {
                return null;
            }
            FolderData folder = FileInformation.RootNodesDictionary[login];
            // Folder ids are paths joined by "/". Each step goes down to the child whose id equals
            // the target or is the start of it followed by "/". For "/1,A/2,B" the root step picks
            // "/1,A" (prefix "/1,A/"), and the next step picks "/1,A/2,B". If no child fits, next
            // stays null and the method returns null.
            while (folder != null && folder.FolderInformation.Id != folderId)
            {
                FolderData next = null;
                foreach (FolderData subFolder in folder.FolderDataEntries.Values)
                {
                    if (folderId == subFolder.FolderInformation.Id || folderId.StartsWith(subFolder.FolderInformation.Id + "/"))
                        next = subFolder;
                }
                folder = next;
            }
            return folder;
        }

        #endregion

        #region Create folder, upload, download

        private void CreateFolderButtonClick(object sender, EventArgs e)
        {
            // Needs a selected storage and write right, and MayWrite has already shown its message
            // when the right is missing.
            if (string.IsNullOrEmpty(SelectedRootFolderLogin) || !MayWrite())
            {
                return;
            }
            NewFolder newFolderForm = new NewFolder();
            newFolderForm.SetForm(IdOfCurrentShowedFolder, SelectedRootFolderLogin);
            // A name that is empty after trimming is treated like a cancel.
            if (newFolderForm.ShowDialog() != DialogResult.OK || newFolderForm.GetNewFolderNameTextBoxText().Trim().Length == 0)
            {
                return;
            }
            CreateFolder(newFolderForm.GetNewFolderNameTextBoxText().Trim(), newFolderForm.GetDescriptionTextBoxText());
        }

        /// <summary>Creates a folder in the folder on screen and shows it in the tree.</summary>
        public FolderEntry CreateFolder(string folderName, string description)
        {
            // The folder always goes into the storage and folder currently on screen.
            string login = SelectedRootFolderLogin;
            string parentId = IdOfCurrentShowedFolder;
            // 4096 bytes per folder (index files) must fit into the quota
            if (QuotaEntryData.QuotaList.ContainsKey(login) && QuotaEntryData.QuotaList[login].UsedQuota + 4096 > QuotaEntryData.QuotaList[login].MaxQuota)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.NotEnoughSpaceAvaiableForFolderCreation.Text"), WebweaverResources.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            FolderEntry newFolder = FolderEntry.CreateFolder(parentId, login, folderName, description);
            if (newFolder != null)
            {
                // The tree is rebuilt from memory with the parent selected again. On failure the
                // tree is left as it was.
                RefreshFolderTree(login, parentId);
            }
            return newFolder;
        }

        private void CreateFolderToolStripMenuItemClick(object sender, EventArgs e)
        {
            CreateFolderButtonClick(sender, e);
        }

        private void CreateFolderContextMenuItemClick(object sender, EventArgs e)
        {
            CreateFolderButtonClick(sender, e);
        }

        private void UploadFileButtonClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SelectedRootFolderLogin) || !MayWrite())
            {
                return;
            }
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Several files can be picked; they are all queued into the folder on screen.
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                UploadFiles(openFileDialog.FileNames, SelectedRootFolderLogin, IdOfCurrentShowedFolder);
            }
        }

        private void UploadFileToolStripMenuItemClicked(object sender, EventArgs e)
        {
            UploadFileButtonClick(sender, e);
        }

        /// <summary>
        /// Queues local files for the upload into a folder, after asking for their descriptions
        /// (setting) and checking the free space of the storage. Returns the number of queued files.
        /// </summary>
        public int UploadFiles(string[] filePaths, string login, string folderId)
        {
            int queuedFiles = 0;
            // queuedSize adds up the files accepted in this call. The quota's used value read here
            // does not grow during the loop, so without this sum several files could each fit
            // alone but exceed the quota together.
            long queuedSize = 0;
            foreach (string filePath in filePaths)
            {
                string description = string.Empty;
                // While the description dialog is in use, Abort stops the remaining files. OK
                // takes the typed description. Any other result uploads the file with an empty
                // description.
                if (PluginClass.AlwaysEnterFileDescriptionBeforeUpload && !EnterDescription.EnterNoFurtherDescriptionsthisUploadSession)
                {
                    EnterDescription enterDescription = new EnterDescription();
                    enterDescription.SetForm(filePath);
                    DialogResult result = enterDescription.ShowDialog();
                    if (result == DialogResult.Abort)
                    {
                        break;
                    }
                    if (result == DialogResult.OK)
                    {
                        description = enterDescription.DescriptionTextBox.Text;
                    }
                }

                long fileSize = new FileInfo(filePath).Length;
                // A file that does not fit is skipped with a message, and the next file is still
                // checked. For used 800, maximum 1000 and files of 150 and 100, the first passes
                // (950) and the second fails (800 + 150 + 100 = 1050).
                if (QuotaEntryData.QuotaList.ContainsKey(login) && QuotaEntryData.QuotaList[login].UsedQuota + queuedSize + fileSize > QuotaEntryData.QuotaList[login].MaxQuota)
                {
                    MessageBox.Show(WebweaverResources.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Text"), WebweaverResources.GetString("Filestorage.NotEnoughSpaceAvaiableForUpload.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
                queuedSize = queuedSize + fileSize;
                SetMainStatusStripText(WebweaverResources.GetString("Filestorage.FilesAreUploading.Text"));
                // The upload object is created and not kept. The method returns the number of
                // files queued, not the number that finished.
                new UploadThread(filePath, login, folderId, description, -99, false);
                queuedFiles++;
            }
            return queuedFiles;
        }

        private void DownloadSelectionButtonClick(object sender, EventArgs e)
        {
            // Nothing happens without a selection; the folder dialog starts in the user's
            // documents folder.
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            if (fileEntries.Count == 0)
            {
                return;
            }
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                List<string> fileIds = new List<string>();
                foreach (FileEntry fileEntry in fileEntries)
                {
                    fileIds.Add(fileEntry.Id);
                }
                // All selected ids go to one download object for the selected storage.
                new DownloadThread(SelectedRootFolderLogin, fileIds, folderBrowserDialog.SelectedPath);
            }
        }

        private void DownloadSelectionToolStripMenuItemClicked(object sender, EventArgs e)
        {
            DownloadSelectionButtonClick(sender, e);
        }

        private void FileListViewDoubleClicked(object sender, EventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            // Opening needs exactly one selected file; several selected files are ignored.
            if (fileEntries.Count == 1)
            {
                OpenFile(fileEntries[0]);
            }
        }

        /// <summary>
        /// Downloads a file into the temp folder and opens it; changes are written back by
        /// FileChangeCheck. Programs and scripts are only opened after a question.
        /// </summary>
        public void OpenFile(FileEntry fileEntry)
        {
            // The key is the extension without dot in lower case, so "Setup.EXE" is checked as
            // "exe".
            string extension = Path.GetExtension(fileEntry.FileName).TrimStart('.').ToLower();
            if (riskyFileExtensionsList.Contains(extension))
            {
                // A stored answer is used without asking: "true" opens the file, and any other
                // stored value returns silently.
                if (PluginClass.CheckedRiskyFileExtensionsHashtable.ContainsKey(extension))
                {
                    if (PluginClass.CheckedRiskyFileExtensionsHashtable[extension] != "true")
                        return;
                }
                else
                {
                    DownloadRiskyFileExtensions riskyFileExtensionsForm = new DownloadRiskyFileExtensions();
                    DialogResult result = riskyFileExtensionsForm.ShowDialog();
                    // The answer is stored only when the dialog's check box is ticked. Without it,
                    // the question comes again next time.
                    if (riskyFileExtensionsForm.GetAskAgainCheckBoxChecked())
                        PluginClass.CheckedRiskyFileExtensionsHashtable[extension] = (result == DialogResult.Yes) ? "true" : "false";
                    if (result != DialogResult.Yes)
                        return;
                }
            }
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.FileIsDownloading.Text"));
            // The true flag asks the download to open the file, using the same part size as
            // uploads.
            new DownloadThread(fileEntry.Login, fileEntry.Id, MainFileEntry.upAndDownloadPartSize, true);
        }

        /// <summary>Downloads a folder with its files and subfolders into localPath/folder name.</summary>
        private bool DownloadFolder(FolderData folder, string localPath)
        {
            // Special characters are removed from the folder name before it becomes a local
            // directory. CreateDirectory succeeds if the directory already exists.
            string folderPath = Path.Combine(localPath, FileEntry.RemoveSpecialCharactersFromFileName(folder.FolderName));
            try
            {
                Directory.CreateDirectory(folderPath);
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Text"), WebweaverResources.GetString("Filestorage.ErrorOnLocalFileCreation.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The first file that fails stops the whole download with false. Files written before
            // it stay on disk.
            foreach (FileEntry fileEntry in folder.FileEntries.Values)
            {
                if (!FileEntry.DownloadAndSaveFile(fileEntry.Login, fileEntry.Id, Path.Combine(folderPath, FileEntry.RemoveSpecialCharactersFromFileName(fileEntry.FileName)), true))
                    return false;
            }
            // Subfolders are downloaded below this folder's local path; a failure anywhere below
            // ends the whole download.
            foreach (FolderData subFolder in folder.FolderDataEntries.Values)
            {
                if (!DownloadFolder(subFolder, folderPath))
                    return false;
            }
            return true;
        }

        private void CopyFolderContextMenuItemClick(object sender, EventArgs e)
        {
            CopyOrMoveFolderToLocal(false);
        }

        private void MoveFolderContextMenuItemClick(object sender, EventArgs e)
        {
            CopyOrMoveFolderToLocal(true);
        }

        /// <summary>Downloads the selected folder, and deletes it in the storage afterwards when moving.</summary>
        private void CopyOrMoveFolderToLocal(bool move)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            // Storage roots cannot be copied or moved this way.
            if (node == null || node.FolderId.Length == 0)
            {
                return;
            }
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            // The storage copy is deleted only for a move, and only after every file and subfolder
            // was saved locally.
            if (DownloadFolder(GetFolderData(node.FolderLogin, node.FolderId), folderBrowserDialog.SelectedPath) && move)
            {
                DeleteFolder(node);
            }
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.Ready.Text"));
            Cursor = Cursors.Default;
        }

        #endregion

        #region Delete, rename, description, information

        private void DeleteSelectionButtonClick(object sender, EventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            if (fileEntries.Count == 0)
            {
                return;
            }
            // With no right or read-only right, nothing is deleted and only one message is shown.
            if (MemberRightsInSelectedFolderLogin == "files" || MemberRightsInSelectedFolderLogin == string.Empty)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.NoWriteableRightForFileDeletetion.Text"), WebweaverResources.GetString("Filestorage.NoWriteableRightForFileDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            List<string> fileIds = new List<string>();
            // Files created by someone else are skipped, with one message each, unless the right
            // contains "admin". The rest are deleted together.
            foreach (FileEntry fileEntry in fileEntries)
            {
                if (!MayChange(fileEntry.CreationUser.Login))
                {
                    MessageBox.Show(WebweaverResources.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Text").Replace("%1", fileEntry.FileName), WebweaverResources.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }
                fileIds.Add(fileEntry.Id);
            }
            FileEntry.DeleteFiles(fileIds, SelectedRootFolderLogin, true);
        }

        private void DeleteSelectionToolStripMenuItemClick(object sender, EventArgs e)
        {
            DeleteSelectionButtonClick(sender, e);
        }

        private void DeleteFolderContextMenuItemClick(object sender, EventArgs e)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            if (node == null || node.FolderId.Length == 0)
            {
                return;
            }
            // a folder with contents only when the settings allow deleting folders that are not clean
            FolderData folder = GetFolderData(node.FolderLogin, node.FolderId);
            // The check uses the contents loaded in memory. A folder that cannot be found locally
            // is passed on, and DeleteFolder then refuses it.
            if (PluginClass.OnlyDeleteCleanFolders && folder != null && (folder.FileEntries.Count > 0 || folder.FolderDataEntries.Count > 0))
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.FolderIsNotEmpty.Text").Replace("%1", folder.FolderName), WebweaverResources.GetString("Filestorage.FolderIsNotEmpty.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DeleteFolder(node);
        }

        /// <summary>
        /// Deletes a folder with its contents: not with the right "files"; with "files_write" all
        /// in it must be the user's own.
        /// </summary>
        public bool DeleteFolder(FolderTreeNode node)
        {
            // The right is read for the node's own storage and not for the selected one, because
            // moves call this for folders of any storage.
            string rights = WebweaverFileInformation.GetFilesRight(node.FolderLogin);
            if (rights == "files" || rights == string.Empty)
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.NoWriteableRightForFolderDeletetion.Text"), WebweaverResources.GetString("Filestorage.NoWriteableRightForFolderDeletion.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            FolderData folder = GetFolderData(node.FolderLogin, node.FolderId);
            if (folder == null)
            {
                return false;
            }
            // With "files_write" the folder and everything in it must be the user's own. A right
            // containing "admin" skips this test.
            if (rights == "files_write"
                && (folder.FolderInformation.CreationUser.Login != ConfigurationClass.WebweaverConfiguration.username || !CheckForOwnFilesAndFolders(folder)))
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Text").Replace("%1", folder.FolderName), WebweaverResources.GetString("Filestorage.YouCannotDeleteAFolderOfAnotherUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!FolderEntry.DeleteFolder(node.FolderId, node.FolderLogin))
            {
                return false;
            }
            // The tree is rebuilt with the parent of the deleted folder selected.
            RefreshFolderTree(node.FolderLogin, WebweaverFileInformation.ParentId(node.FolderId));
            return true;
        }

        private void RenameFileToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count == 1)
            {
                // Starts in-place editing; the new name is handled in FileItemLabelEdited.
                fileListView.SelectedItems[0].BeginEdit();
            }
        }

        private void FileItemLabelEdited(object sender, LabelEditEventArgs e)
        {
            // A null label means the edit ended without a change, and a label equal to the old
            // name needs no server call.
            ListViewItem item = fileListView.Items[e.Item];
            FileEntry fileEntry = item.Tag as FileEntry;
            // Under Mono the Enter that ends the edit stays in the label as a line break.
            string label = e.Label == null ? null : e.Label.TrimEnd('\r', '\n');
            if (label == null || fileEntry == null || label == fileEntry.FileName)
            {
                return;
            }
            // Cancelling the edit puts the old name back in the list.
            if (!MayChange(fileEntry.CreationUser.Login))
            {
                e.CancelEdit = true;
                MessageBox.Show(WebweaverResources.GetString("Filestorage.NoReadableRightForFilesRenamingAvaiable.Text"), WebweaverResources.GetString("Filestorage.NoReadableRightForFilesRenamingAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A blank name, a name with a slash or backslash, or a failed server rename restores
            // the old label without a message.
            if (label.Trim().Length == 0 || label.Contains("/") || label.Contains("\\") || FileEntry.ChangeFileName(SelectedRootFolderLogin, fileEntry.Id, label) == null)
            {
                e.CancelEdit = true;
                return;
            }
            // the list is filled again after the edit is finished
            BeginInvoke(new Action<string, bool>(ShowFiles), IdOfCurrentShowedFolder, false);
        }

        private void RenameFolderContextMenuItemClick(object sender, EventArgs e)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            if (node != null && node.FolderId.Length > 0)
            {
                node.BeginEdit();
            }
        }

        private void FolderItemBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The event fires before editing starts, so refused edits never show an edit box.
            FolderTreeNode node = (FolderTreeNode)e.Node;
            // the root of a storage keeps its name
            if (node.FolderId.Length == 0)
            {
                e.CancelEdit = true;
                return;
            }
            FolderData folder = GetFolderData(node.FolderLogin, node.FolderId);
            string rights = WebweaverFileInformation.GetFilesRight(node.FolderLogin);
            // Same rule as MayChange, but read for the node's own storage and for the folder's
            // creator. A folder missing from memory is refused as well.
            if (folder == null || !(rights.Contains("admin") || (rights == "files_write" && folder.FolderInformation.CreationUser.Login == ConfigurationClass.WebweaverConfiguration.username)))
            {
                e.CancelEdit = true;
                MessageBox.Show(WebweaverResources.GetString("Filestorage.NoReadableRightForFoldersRenamingAvaiable.Text"), WebweaverResources.GetString("Filestorage.NoReadableRightForFoldersRenamingAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void FolderItemLabelEdited(object sender, NodeLabelEditEventArgs e)
        {
            FolderTreeNode node = (FolderTreeNode)e.Node;
            // A cancelled or unchanged edit needs nothing.
            if (e.Label == null || e.Label == node.Text)
            {
                return;
            }
            // The same name rules as for files, but here with a message.
            if (e.Label.Trim().Length == 0 || e.Label.Contains("/") || e.Label.Contains("\\"))
            {
                e.CancelEdit = true;
                MessageBox.Show(WebweaverResources.GetString("Filestorage.NewFolderForm.BadFoldername.Text"), WebweaverResources.GetString("Filestorage.NewFolderForm.BadFoldername.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // If the server refuses, the old label stays.
            if (!FolderEntry.ChangeFolderName(node.FolderLogin, node.FolderId, e.Label))
            {
                e.CancelEdit = true;
                return;
            }
            // the folder keeps its number and gets the new name: "/12,Docs" becomes "/12,Letters"
            string newFolderId = node.FolderId.Substring(0, node.FolderId.LastIndexOf(',') + 1) + e.Label;
            // Queued with BeginInvoke so the rebuild runs after this event handler returns and the
            // tree has finished editing the node that the rebuild removes.
            BeginInvoke(new Action<string, string>(RefreshFolderTree), node.FolderLogin, newFolderId);
        }

        private void ChangeDescriptionBearbeitenToolStripMenuItemClick(object sender, EventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            if (fileEntries.Count != 1)
            {
                return;
            }
            // Only one file, and only with the right to change it.
            if (!MayChange(fileEntries[0].CreationUser.Login))
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Text"), WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            EnterDescription enterDescription = new EnterDescription();
            enterDescription.SetForm(fileEntries[0].Id, fileEntries[0].Description);
            // The list is reloaded only when the dialog is confirmed and the server reports
            // success.
            if (enterDescription.ShowDialog() == DialogResult.OK && FileEntry.ChangeFileDescription(SelectedRootFolderLogin, fileEntries[0].Id, enterDescription.DescriptionTextBox.Text))
            {
                ShowFiles(IdOfCurrentShowedFolder, false);
            }
        }

        private void ChangeFolderDescriptionToolStripMenuItemClick(object sender, EventArgs e)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            FolderData folder = node == null ? null : GetFolderData(node.FolderLogin, node.FolderId);
            // Roots have no description of their own, and a folder missing from memory is ignored.
            if (folder == null || node.FolderId.Length == 0)
            {
                return;
            }
            if (!MayChange(folder.FolderInformation.CreationUser.Login))
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Text"), WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            EnterDescription enterDescription = new EnterDescription();
            enterDescription.SetForm(node.FolderId, folder.FolderInformation.Description, true);
            if (enterDescription.ShowDialog() == DialogResult.OK && FolderEntry.ChangeFolderDescription(node.FolderLogin, node.FolderId, enterDescription.DescriptionTextBox.Text))
            {
                // Only the node's tooltip is updated; the tree is not rebuilt.
                node.ToolTipText = enterDescription.DescriptionTextBox.Text;
            }
        }

        private void FileInformationContextMenuItemClicked(object sender, EventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            if (fileEntries.Count == 1)
            {
                FileInformation fileInformation = new FileInformation();
                fileInformation.SetForm(fileEntries[0].Id);
                fileInformation.ShowDialog();
                // The dialog is disposed once it is closed.
                fileInformation.Dispose();
            }
        }

        private void FolderInformationContextMenuItemClicked(object sender, EventArgs e)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            if (node == null)
            {
                return;
            }
            // A root shows the storage information form; a folder shows its own information.
            if (node.FolderId.Length == 0)
            {
                RootFolderInformationForm rootFolderInformation = new RootFolderInformationForm();
                rootFolderInformation.SetForm();
                rootFolderInformation.ShowDialog();
                return;
            }
            FolderInformation folderInformation = new FolderInformation();
            folderInformation.SetForm(node.FolderId, node.FolderLogin);
            folderInformation.ShowDialog();
        }

        private void FileNotificationToolStripMenuItemClicked(object sender, EventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            if (fileEntries.Count != 1)
            {
                return;
            }
            FileNotification fileNotification = new FileNotification();
            // The extra true argument is passed only for exactly "files_write", not for admin
            // rights.
            if (MemberRightsInSelectedFolderLogin == "files_write")
                fileNotification.SetForm(fileEntries[0].Id, true);
            else
                fileNotification.SetForm(fileEntries[0].Id);
            fileNotification.ShowDialog();
        }

        private void FolderNotificationToolStripMenuItemClicked(object sender, EventArgs e)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            if (node == null)
            {
                return;
            }
            if (node.FolderId.Length == 0)
            {
                // The root form opens only when settings for that storage can be read; otherwise
                // the command does nothing.
                if (FileInformation.GetRootNotificationSettings(node.FolderLogin) != null)
                {
                    RootFolderNotification rootFolderNotification = new RootFolderNotification();
                    rootFolderNotification.SetForm(node.FolderLogin);
                    rootFolderNotification.ShowDialog();
                }
                return;
            }
            FolderNotification folderNotification = new FolderNotification();
            if (MemberRightsInSelectedFolderLogin == "files_write")
                folderNotification.SetForm(node.FolderId, true);
            else
                folderNotification.SetForm(node.FolderId);
            folderNotification.ShowDialog();
        }

        private void SearchButtonClick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(SelectedRootFolderLogin))
            {
                // The search form is shown without blocking, and only when a storage is selected.
                new FileSearchForm().Show();
            }
        }

        private void SearchFileInCurrentFilestorageToolStripMenuItemClick(object sender, EventArgs e)
        {
            SearchButtonClick(sender, e);
        }

        #endregion

        #region Move and copy into a storage

        /// <summary>
        /// Lets the user pick a folder of one of the storages (a tree like the one of the window);
        /// returns its node or null.
        /// </summary>
        private FolderTreeNode SelectTargetFolder(string title)
        {
            // A small dialog built in code with its own tree, filled from the same loaded data as
            // the main tree. The returned node therefore belongs to this temporary tree and is
            // used only for its login and folder id.
            Form selectForm = new Form();
            selectForm.Text = title;
            selectForm.ClientSize = new Size(360, 400);
            selectForm.StartPosition = FormStartPosition.CenterParent;
            selectForm.ShowInTaskbar = false;
            selectForm.MinimizeBox = false;
            selectForm.MaximizeBox = false;
            TreeView targetTreeView = new TreeView();
            targetTreeView.SetBounds(8, 8, 344, 348);
            // Image 0 is shown for nodes and image 1 for the selected node; HideSelection false
            // keeps the choice visible while a button has focus.
            targetTreeView.ImageList = FolderImageList;
            targetTreeView.ImageIndex = 0;
            targetTreeView.SelectedImageIndex = 1;
            targetTreeView.HideSelection = false;
            foreach (MemberOfInstitutionEntry fileSystem in AllFileSystemsDictionary.Values)
            {
                FolderTreeNode rootNode = new FolderTreeNode(fileSystem.FullName, fileSystem.Login);
                if (FileInformation.RootNodesDictionary.ContainsKey(fileSystem.Login))
                {
                    AddSubFolders(rootNode, FileInformation.RootNodesDictionary[fileSystem.Login]);
                }
                targetTreeView.Nodes.Add(rootNode);
            }
            // The first root is preselected, so pressing OK without choosing returns that root.
            targetTreeView.SelectedNode = targetTreeView.Nodes[0];
            // the choice is kept as it is made: Mono resets SelectedNode when the dialog closes
            FolderTreeNode selectedNode = (FolderTreeNode)targetTreeView.Nodes[0];
            targetTreeView.AfterSelect += delegate(object sender, TreeViewEventArgs e) { selectedNode = (FolderTreeNode)e.Node; };
            Button okButton = new Button();
            okButton.Text = WebweaverResources.GetString("OKButton.Text");
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(180, 366, 80, 24);
            Button dismissButton = new Button();
            dismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            dismissButton.DialogResult = DialogResult.Cancel;
            dismissButton.SetBounds(270, 366, 80, 24);
            selectForm.Controls.AddRange(new Control[] { targetTreeView, okButton, dismissButton });
            // Enter confirms and Escape cancels through the accept and cancel buttons.
            selectForm.AcceptButton = okButton;
            selectForm.CancelButton = dismissButton;
            if (selectForm.ShowDialog(this) != DialogResult.OK)
            {
                return null;
            }
            return selectedNode;
        }

        /// <summary>True if the user may write into the target folder of a storage; else a message is shown.</summary>
        private static bool MayWriteInto(FolderTreeNode target)
        {
            // Checks the right of the target's storage, which may differ from the storage on
            // screen.
            string rights = WebweaverFileInformation.GetFilesRight(target.FolderLogin);
            if (rights.Contains("admin") || rights == "files_write")
            {
                return true;
            }
            MessageBox.Show(WebweaverResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Text"), WebweaverResources.GetString("Filestorage.NoWriteableRightForFileAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        private void MoveFileDirectlyContextMenuItemClick(object sender, EventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            if (fileEntries.Count > 0)
            {
                // The menu item's text becomes the dialog title, so the user sees which action is
                // being done.
                FolderTreeNode target = SelectTargetFolder(MoveFileDirectlyContextMenuItem.Text);
                if (target != null)
                {
                    MoveOrCopyFiles(fileEntries, target, true);
                }
            }
        }

        private void CopyFileDirectlyToolStripMenuItemClick(object sender, EventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            if (fileEntries.Count > 0)
            {
                FolderTreeNode target = SelectTargetFolder(CopyFileDirectlyToolStripMenuItem.Text);
                if (target != null)
                {
                    MoveOrCopyFiles(fileEntries, target, false);
                }
            }
        }

        /// <summary>
        /// Moves or copies files into a folder. Within a storage a file is moved on the server;
        /// into another storage it is downloaded and uploaded there (and deleted when moving).
        /// </summary>
        public void MoveOrCopyFiles(List<FileEntry> fileEntries, FolderTreeNode target, bool move)
        {
            // Without write right in the target nothing is done; the message is shown by
            // MayWriteInto.
            if (!MayWriteInto(target))
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            foreach (FileEntry fileEntry in fileEntries)
            {
                // Moving also removes the source, so the user must be allowed to change each file.
                // The files come from the list on screen, so the right of the selected storage
                // applies. Copies need no such check.
                if (move && !MayChange(fileEntry.CreationUser.Login))
                {
                    MessageBox.Show(WebweaverResources.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Text").Replace("%1", fileEntry.FileName), WebweaverResources.GetString("Filestorage.YouCannotDeleteAFileOfAnotherUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }
                // Within one storage a move is a single server call. Across storages it goes
                // through MoveFile, and a copy always goes through CopyFile.
                if (move && fileEntry.Login == target.FolderLogin)
                {
                    FileEntry.MoveFileDirectly(fileEntry.Login, fileEntry.Id, target.FolderId);
                }
                else if (move)
                {
                    MoveFile(fileEntry.Login, fileEntry.Id, target.FolderId, fileEntry.Description, target.FolderLogin);
                }
                else
                {
                    CopyFile(fileEntry.Login, fileEntry.Id, target.FolderId, fileEntry.Description, target.FolderLogin);
                }
            }
            // The target storage is rebuilt from memory. When the files came from another storage,
            // that one is rebuilt too. All files come from one list, so the first file's login
            // stands for all of them.
            FileInformation.CreateLocalFileSystemStructure(target.FolderLogin);
            if (fileEntries.Count > 0 && fileEntries[0].Login != target.FolderLogin)
            {
                FileInformation.CreateLocalFileSystemStructure(fileEntries[0].Login);
            }
            // The list on screen is rebuilt because moved files must disappear from it.
            ShowFiles(IdOfCurrentShowedFolder, false);
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.Ready.Text"));
            Cursor = Cursors.Default;
        }

        private void MoveFolderDirectlyToolStripMenuItemClick(object sender, EventArgs e)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            if (node != null && node.FolderId.Length > 0)
            {
                FolderTreeNode target = SelectTargetFolder(MoveFolderDirectlyToolStripMenuItem.Text);
                if (target != null)
                {
                    MoveOrCopyFolder(node, target, true);
                }
            }
        }

        private void CopyFolderDirectToolStripMenuItemClick(object sender, EventArgs e)
        {
            FolderTreeNode node = GetFolderTreeViewSelectedNode();
            if (node != null && node.FolderId.Length > 0)
            {
                FolderTreeNode target = SelectTargetFolder(CopyFolderDirectlyToolStripMenuItem.Text);
                if (target != null)
                {
                    MoveOrCopyFolder(node, target, false);
                }
            }
        }

        /// <summary>
        /// Moves or copies a folder with its contents into another folder. Within a storage a
        /// folder is moved on the server; otherwise the folders are created and the files copied
        /// (and the folder deleted when moving). A folder cannot go into itself.
        /// </summary>
        public bool MoveOrCopyFolder(FolderTreeNode source, FolderTreeNode target, bool move)
        {
            // A folder cannot go into itself or below itself. Source "/1,A" with target "/1,A/2,B"
            // is refused, but "/1,AB" is allowed because the prefix test needs the "/". Across
            // storages no such test is needed.
            if (!MayWriteInto(target) || (source.FolderLogin == target.FolderLogin
                && (target.FolderId == source.FolderId || target.FolderId.StartsWith(source.FolderId + "/"))))
            {
                return false;
            }
            FolderData folder = GetFolderData(source.FolderLogin, source.FolderId);
            if (folder == null)
            {
                return false;
            }
            Cursor = Cursors.WaitCursor;
            bool done;
            // Within one storage a move is a single server call. Otherwise the folder is copied,
            // and when moving, the source is deleted only if the copy fully succeeded. A delete
            // refused by DeleteFolder's rights checks leaves the copy in place and returns false.
            if (move && source.FolderLogin == target.FolderLogin)
            {
                done = FolderEntry.MoveFolderDirectly(source.FolderLogin, source.FolderId, target.FolderId);
            }
            else
            {
                done = CopyFolderDirectly(folder, target.FolderId, target.FolderLogin);
                if (done && move)
                {
                    done = DeleteFolder(source);
                }
                // Only the target storage is rebuilt here; a deleted source is already rebuilt
                // inside DeleteFolder.
                FileInformation.CreateLocalFileSystemStructure(target.FolderLogin);
            }
            // Within one storage the target folder is shown afterwards; otherwise the source's
            // parent is shown.
            RefreshFolderTree(source.FolderLogin, source.FolderLogin == target.FolderLogin ? target.FolderId : WebweaverFileInformation.ParentId(source.FolderId));
            SetMainStatusStripText(WebweaverResources.GetString("Filestorage.Ready.Text"));
            Cursor = Cursors.Default;
            return done;
        }

        /// <summary>Creates the folder in the target folder and copies its files and subfolders into it.</summary>
        private static bool CopyFolderDirectly(FolderData folder, string targetFolderId, string targetLogin)
        {
            // The copy keeps the name and the description. The first failing file or subfolder
            // ends the copy with false and leaves what was already created.
            FolderEntry newFolder = FolderEntry.CreateFolder(targetFolderId, targetLogin, folder.FolderName, folder.FolderInformation.Description);
            if (newFolder == null)
            {
                return false;
            }
            foreach (FileEntry fileEntry in folder.FileEntries.Values)
            {
                if (CopyFile(fileEntry.Login, fileEntry.Id, newFolder.Id, fileEntry.Description, targetLogin) == null)
                    return false;
            }
            foreach (FolderData subFolder in folder.FolderDataEntries.Values)
            {
                // Subfolders go into the new folder's id, so the nesting is rebuilt level by
                // level.
                if (!CopyFolderDirectly(subFolder, newFolder.Id, targetLogin))
                    return false;
            }
            return true;
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// Files dragged out of the list: each gets an empty file in the temp folder that is
        /// filled when they are dropped outside the window (FileListViewQueryContinueDrag).
        /// </summary>
        private void FileItemDraged(object sender, ItemDragEventArgs e)
        {
            List<FileEntry> fileEntries = GetSelectedFileEntries();
            // FileDragStarted also tells the drop handlers that the data comes from this window,
            // so it is set before DoDragDrop and cleared after it. A second drag while one is
            // running is ignored.
            if (FileDragStarted || fileEntries.Count == 0)
            {
                return;
            }
            FileDragStarted = true;
            folderDragStarted = false;
            createdFilesForDrag.Clear();
            List<string> localPaths = new List<string>();
            foreach (FileEntry fileEntry in fileEntries)
            {
                // The empty placeholder gives the drag a real path right away. createdFilesForDrag
                // maps each path to its file id, so the contents can be written on a drop outside,
                // or the entries looked up on a drop inside. A file whose placeholder cannot be
                // created is left out of the drag.
                string localPath = FileEntry.CreateLocalTempPath(fileEntry.Id, fileEntry.Login);
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                    File.Create(localPath).Close();
                }
                catch (Exception)
                {
                    continue;
                }
                createdFilesForDrag[localPath] = fileEntry.Id;
                TempDragedFiles.Add(localPath);
                localPaths.Add(localPath);
            }
            dropAborted = false;
            // DoDragDrop returns only when the drag ends, so the flag below is reset after the
            // drop has been handled.
            fileListView.DoDragDrop(new DataObject(DataFormats.FileDrop, localPaths.ToArray()), DragDropEffects.Copy | DragDropEffects.Move);
            FileDragStarted = false;
        }

        private void FileListViewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                // Escape ends the drag without downloading anything.
                e.Action = DragAction.Cancel;
                return;
            }
            // dropped outside the window: the files get their contents before the target takes them
            if (e.Action == DragAction.Drop && !Bounds.Contains(Control.MousePosition))
            {
                // The placeholders are filled before the drop finishes, so the target receives
                // real contents. The files come from the list on screen, so the selected storage's
                // login is used. Drops inside the window download nothing.
                foreach (KeyValuePair<string, string> createdFile in createdFilesForDrag)
                {
                    FileEntry.DownloadAndSaveFile(SelectedRootFolderLogin, createdFile.Value, createdFile.Key, false);
                }
            }
        }

        /// <summary>A folder dragged in the tree (Windows).</summary>
        private void FolderItemDraged(object sender, ItemDragEventArgs e)
        {
            FolderTreeNode node = e.Item as FolderTreeNode;
            // Storage roots cannot be dragged.
            if (node == null || node.FolderId.Length == 0)
            {
                return;
            }
            folderDragStarted = true;
            // The folder id and its loaded data are kept for DropHereToolStripMenuItemClicked,
            // which runs after the drop menu closes.
            dragedFolder = node.FolderId;
            dragedFolderEntriesList.Clear();
            dragedFolderEntriesList.Add(GetFolderData(node.FolderLogin, node.FolderId));
            FolderTreeView.DoDragDrop(node, DragDropEffects.Move);
        }

        private void FileItemDragEnter(object sender, DragEventArgs e)
        {
            // files from outside are uploaded into the folder on screen
            e.Effect = !FileDragStarted && e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>Files and folders dropped onto the list from outside are uploaded into the folder on screen.</summary>
        private void FileItemDragEnded(object sender, DragEventArgs e)
        {
            // Needs dropped files from outside, a selected storage and write right.
            if (FileDragStarted || !e.Data.GetDataPresent(DataFormats.FileDrop) || string.IsNullOrEmpty(SelectedRootFolderLogin) || !MayWrite())
            {
                return;
            }
            UploadDroppedPaths((string[])e.Data.GetData(DataFormats.FileDrop), SelectedRootFolderLogin, IdOfCurrentShowedFolder);
        }

        /// <summary>
        /// Directories go through FolderDragedIntoFileListView, which creates them and uploads
        /// their contents at once. Plain files are queued through UploadFiles with its quota check.
        /// </summary>
        private void UploadDroppedPaths(string[] paths, string login, string folderId)
        {
            List<string> files = new List<string>();
            foreach (string path in paths)
            {
                if (Directory.Exists(path))
                {
                    FolderDragedIntoFileListView(path, string.Empty, folderId, login);
                }
                else
                {
                    files.Add(path);
                }
            }
            UploadFiles(files.ToArray(), login, folderId);
            // The tree is rebuilt so new folders appear. Files still uploading in the background
            // may appear only after a later refresh.
            RefreshFolderTree(login, folderId);
        }

        private void FolderTreeViewDragEnter(object sender, DragEventArgs e)
        {
            // Both outside files and internal drags are shown as moves over the tree.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) || folderDragStarted ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Dropped onto a folder of the tree: files and folders from this window are moved after
        /// the drop menu (Hier ablegen / Abbrechen), files from outside are uploaded.
        /// </summary>
        private void FolderTreeViewDragDrop(object sender, DragEventArgs e)
        {
            // The drop point arrives in screen coordinates and is turned into tree coordinates. A
            // drop beside the nodes is ignored.
            dropTargetNode = FolderTreeView.GetNodeAt(FolderTreeView.PointToClient(new Point(e.X, e.Y))) as FolderTreeNode;
            if (dropTargetNode == null)
            {
                return;
            }
            if (FileDragStarted || folderDragStarted)
            {
                // Internal drags only open the drop menu here; the move itself runs when "drop
                // here" is chosen.
                DragDropContextMenuStrip.Show(FolderTreeView, FolderTreeView.PointToClient(new Point(e.X, e.Y)));
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop) && MayWriteInto(dropTargetNode))
            {
                UploadDroppedPaths((string[])e.Data.GetData(DataFormats.FileDrop), dropTargetNode.FolderLogin, dropTargetNode.FolderId);
            }
        }

        private void DropHereToolStripMenuItemClicked(object sender, EventArgs e)
        {
            // Nothing happens after an abort or without a stored target.
            if (dropTargetNode == null || dropAborted)
            {
                return;
            }
            if (folderDragStarted)
            {
                // A temporary source node is built from the stored id and the login of the stored
                // folder data, because the dragged node may no longer exist after tree rebuilds.
                FolderTreeNode source = new FolderTreeNode(string.Empty, dragedFolderEntriesList[0].Login);
                source.FolderId = dragedFolder;
                // The flag is cleared first, so a later file drop is not taken for a folder drag.
                folderDragStarted = false;
                MoveOrCopyFolder(source, dropTargetNode, true);
            }
            else
            {
                List<FileEntry> fileEntries = new List<FileEntry>();
                // Ids that are no longer in the loaded entries are skipped. A drop here always
                // moves and never copies.
                foreach (string fileId in createdFilesForDrag.Values)
                {
                    if (WebweaverFileInformation.AllFileEntries.ContainsKey(fileId))
                        fileEntries.Add(WebweaverFileInformation.AllFileEntries[fileId]);
                }
                MoveOrCopyFiles(fileEntries, dropTargetNode, true);
            }
            dropTargetNode = null;
        }

        private void AbortDropToolStripMenuItemClicked(object sender, EventArgs e)
        {
            // Keeps a menu click that still follows from doing anything, and clears the folder
            // drag and the target.
            dropAborted = true;
            folderDragStarted = false;
            dropTargetNode = null;
        }

        #endregion
    }
}
