/*
 * Holds the main window's shared static state and the delegate types that describe operations on
 * the file list, folder tree, progress bar and status strip, along with click and hover handlers
 * for the toolbar links. The fields and collections are static, so every MainForm instance shares
 * them. Each one starts out empty except the licence flag, which starts true. Each link label's
 * MouseEnter handler swaps in an underlined 7.25-point font, and the matching MouseLeave handler
 * restores the regular one, giving a hyperlink-style hover cue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows.Forms;

using MideTec;

using Microsoft.Win32;


#pragma warning disable IDE0059

namespace Filestorage
{
    public partial class MainForm : Form
    {
        #region Globals

        /// <summary>
        /// Starts true, so the form behaves as licensed until something sets it false; being
        /// static, one value covers all MainForm instances.
        /// </summary>
        private static bool isLicensed = true;

        /// <summary>
        /// Empty rather than null until assigned, so readers can treat an empty string as no login
        /// recorded for the selected folder.
        /// </summary>
        private static string memberRightsInSelectedFolderLogin = string.Empty;

        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it do not throw
        /// before it is assigned.
        /// </summary>
        private static string tempPath = string.Empty;

        /// <summary>
        /// Each delegate type below mirrors one control operation by its signature: the void ones
        /// wrap an action such as adding, clearing or setting, and the others return the control or
        /// collection being read.
        /// </summary>
        private delegate void FileIconListImagesAddCallBack(Icon icon);
        private delegate ImageList.ImageCollection FileIconListImagesCallBack();

        private delegate FileListView FileListViewCallBack();

        private delegate void FileListViewItemsAddRangeCallBack(ListViewItem[] lvia);
        private delegate ListView.ListViewItemCollection FileListViewItemsCallBack();

        private delegate void FileListViewItemsClearCallBack();

        private delegate ListView.SelectedListViewItemCollection FileListViewSelectedItemsCallBack();

        private delegate void FolderTreeViewNodesClearCallBack();

        private delegate TreeView GetFolderTreeViewCallBack();

        private delegate TreeNodeCollection GetFolderTreeViewNodesCallBack();

        private delegate FolderTreeNode GetFolderTreeViewSelectedNodeCallBack();

        private delegate ToolStripProgressBar GetMainProgressBarCallBack();
        /// <summary>
        /// Returns the progress bar's maximum as an int; it pairs with
        /// SetMaximumMainProgressBarCallBack, whose parameter carries the new maximum.
        /// </summary>
        private delegate int GetMaximinMainProgressBarCallBack();

        private delegate void IncrementMainProgressBarCallBack();

        private delegate void MainProgressBarVisibleCallBack(bool bVisible);

        private delegate ToolStripItemCollection MainStatusStripItemsCallBack();
        private delegate void MainStatusStripRefreshCallBack();

        private delegate void SetFolderTreeViewSelectedNodeCallBack(TreeNode tn);
        private delegate void SetMaximumMainProgressBarCallBack(int iMaximun);

        #endregion Globals

        #region Variables

        /// <summary>
        /// Every collection here is created when the type loads, so code can add to it or look
        /// things up without null checks; as statics they last for the life of the process.
        /// </summary>
        private static List<string> allwaysAllowedFileExtensions = new List<string>();

        private static List<string> downloadedFileSystems = new List<string>();

        private static List<string> openFileList = new List<string>();

        private static List<SynchronizeFileEntry> synchronizeFileList = new List<SynchronizeFileEntry>();

        private static List<string> tempDragedFiles = new List<string>();

        private static List<ThreadObject> fileCheckList = new List<ThreadObject>();

        /// <summary>
        /// Keys use the default string comparer, which is case-sensitive, so two keys that differ
        /// only in letter case are separate entries.
        /// </summary>
        private static Dictionary<string, MemberOfInstitutionEntry> allFileSystemsDictionary =
            new Dictionary<string, MemberOfInstitutionEntry>();

        private static Dictionary<string, string> windowsFileDescriptionDictionary = new Dictionary<string, string>();

        #endregion Variables

        #region Common

        private void ChangeFileViewsButtonClick(object sender, EventArgs e)
        {
            // Assigning the menu as the button's ContextMenuStrip first means a right-click on the
            // button also opens the same menu.
            ChangeFileViewsButton.ContextMenuStrip = ChangeFileListViewContextMenuStrip;
            // The coordinates are relative to the button's top-left corner, so the menu opens 12
            // pixels right and 12 pixels down inside the button rather than at the cursor.
            ChangeFileListViewContextMenuStrip.Show(ChangeFileViewsButton, 12, 12);
        }

        private void ChangeViewLabelMouseEnter(object sender, EventArgs e)
        {
            // A new Font is built on each hover, and the last argument is GDI character set 0. The
            // family and size must match the Leave handler so the label only changes style when it
            // toggles.
            ChangeViewLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
        }

        private void ChangeViewLabelMouseLeave(object sender, EventArgs e)
        {
            // Restores the same family and size with the Regular style; keep these values in step
            // with ChangeViewLabelMouseEnter.
            ChangeViewLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// The label handlers that follow repeat the same pattern, underlining on Enter and going
        /// back to regular on Leave, and each pair touches only its own label.
        /// </summary>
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

        private void SearchLabelMouseEnter(object sender, EventArgs e)
        {
            SearchLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// The Search link returns to the regular style when the pointer leaves, matching the font
        /// that SearchLabelMouseEnter set apart from its underline.
        /// </summary>
        private void SearchLabelMouseLeave(object sender, EventArgs e)
        {
            SearchLabel.Font = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        #endregion Common
    }
}
#pragma warning restore IDE0059
