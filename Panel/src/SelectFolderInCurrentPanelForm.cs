using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MideTec;
using Plugin;

namespace Panel
{
    /// <summary>
    /// Lets the user select a target folder in the current panel.
    /// </summary>
    public class SelectFolderInCurrentPanelForm : System.Windows.Forms.Form
    {

        #region Variables

        /// <summary>
        /// Treeview of the folders and files in the panel.
        /// </summary>
        private System.Windows.Forms.TreeView FolderTreeView;
        /// <summary>
        /// Label on the form.
        /// </summary>
        private System.Windows.Forms.Label MainLabel;
        /// <summary>
        /// Component designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Button Dismiss on the form.
        /// </summary>
        private System.Windows.Forms.Button DismissButton;
        /// <summary>
        /// Button OK on the form.
        /// </summary>
        private System.Windows.Forms.Button OKButton;
        /// <summary>
        /// The name of the selected folder wherin the files in the folder should be moved.
        /// </summary>
        public string SelectedFolderId = string.Empty;
        
        #endregion


        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectFolderInCurrentPanelForm(string currentLogin)
        {
            InitializeComponent();
            MainLabel.Text = WebweaverResources.GetString("Panel.SelectFolderInCurrentPanelForm.MainLabel.Text");
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            Text = WebweaverResources.GetString("Filestorage.SelectFolderInCurrentPanelFormTitle.Text");
            CreateFolderTreeView(currentLogin);
            // The icon list is assigned after the nodes are built. ImageIndex 0 is used for
            // unselected nodes and SelectedImageIndex 1 for the selected one.
            FolderTreeView.ImageList = PluginClass.PanelForm.FolderIconList;
            FolderTreeView.SelectedImageIndex = 1;
            FolderTreeView.ImageIndex = 0;
            FolderTreeView.ExpandAll();
            // The first node is selected only when a root folder matched currentLogin, because
            // Nodes is otherwise empty.
            if (FolderTreeView.Nodes.Count > 0) FolderTreeView.SelectedNode = FolderTreeView.Nodes[0];
        }

        #endregion


        #region User-defined

        /// <summary>
        /// Creates the folder treeview.
        /// </summary>
        public void CreateFolderTreeView(string currentLogin)
        {
            List<FolderTreeNode> multiRowTreeNodeString = new List<FolderTreeNode>();

            try
            {
                // Only root entries whose Login equals currentLogin become top-level nodes. With
                // no match the tree stays empty.
                foreach (FolderData fdata in PluginClass.PanelForm.FileInformation.rootNodes)
                {
                    if (fdata.Login == currentLogin)
                    {
                        //load the top folders of a selection
                        FolderTreeNode node = new FolderTreeNode(fdata.FolderInformation.Login, fdata.FolderName, fdata.FolderInformation.Description);
                        foreach (FolderData folderData in fdata.FolderEntries)
                        {
                            FolderTreeNode foldernode = new FolderTreeNode(folderData);
                            //get the sub folders and file in each folder
                            PluginClass.PanelForm.FindSubFolders(ref foldernode, folderData);
                            node.Nodes.Add(foldernode);
                        }
                        multiRowTreeNodeString.Add(node);
                    }
                }
                //sort the folders in the treeview
                List<FolderTreeNode> treeNodeSorted = new List<FolderTreeNode>();
                foreach (FolderTreeNode f in multiRowTreeNodeString)
                {
                    treeNodeSorted.Add(f);
                }
                FolderTreeView.Nodes.AddRange(treeNodeSorted.ToArray());
                // Sort orders the nodes once, and resetting Sorted afterwards keeps nodes added
                // later in their insertion order. The copy into treeNodeSorted above does not
                // reorder anything.
                FolderTreeView.Sort(); 
                FolderTreeView.Sorted = false;
            }
            catch (Exception ex)
            {
                // Any failure while building the tree is only written to the debug output, so the
                // dialog can open with a partial or empty tree.
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectFolderInCurrentPanelForm(string currentLogin, bool folderMode)
        {
            InitializeComponent();
            // folderMode only switches the label text between moving a file and moving a folder.
            // Everything else matches the single-argument constructor.
            if (!folderMode) MainLabel.Text = WebweaverResources.GetString("Panel.SelectFolderInCurrentPanelForm.MainLabel.Text");
            else MainLabel.Text = WebweaverResources.GetString("Panel.SelectFolderInCurrentPanelForm.MainLabelForFolder.Text");
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            Text = WebweaverResources.GetString("Filestorage.SelectFolderInCurrentPanelFormTitle.Text");
            CreateFolderTreeView(currentLogin);
            FolderTreeView.ImageList = PluginClass.PanelForm.FolderIconList;
            FolderTreeView.SelectedImageIndex = 1;
            FolderTreeView.ImageIndex = 0;
            FolderTreeView.ExpandAll();
            if (FolderTreeView.Nodes.Count > 0) FolderTreeView.SelectedNode = FolderTreeView.Nodes[0];
        }

        #endregion


        #region Events

        /// <summary>
        /// Handles the Click event of the OKButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OKButtonClick(object sender, EventArgs e)
        {
            FolderTreeNode selectedNode = (FolderTreeNode)FolderTreeView.SelectedNode;
            // The node's Name is returned as the folder id, not its displayed text.
            // SelectedFolderId stays string.Empty unless OK is clicked, so an empty value means
            // the dialog was cancelled.
            if (selectedNode != null) SelectedFolderId = selectedNode.Name;
            // Hide rather than Close keeps the form alive, so the caller can still read
            // SelectedFolderId after the dialog ends.
            this.Hide();
            Application.DoEvents();
        }
        
        /// <summary>
        /// Handles the Click event of the DismissButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // The DialogResult.Cancel set on this button in InitializeComponent is what tells the
            // caller that the dialog was dismissed.
            this.Hide();
            Application.DoEvents();
        }
        
        #endregion


        #region Additional user-defined code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>		
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed here, and only when called from Dispose()
            // rather than from the finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion



        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainLabel = new System.Windows.Forms.Label();
            this.FolderTreeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(33, 318);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(95, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(165, 318);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(95, 23);
            this.DismissButton.TabIndex = 1;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(DismissButtonClick);
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(280, 42);
            this.MainLabel.TabIndex = 2;
            this.MainLabel.Text = "Bitte wählen Sie den Ordner in der aktuellen Dateiablage aus wohin die ausgewählte Datei verschoben werden soll.";
            // 
            // FolderTreeView
            // 
            this.FolderTreeView.Location = new System.Drawing.Point(12, 54);
            this.FolderTreeView.Name = "FolderTreeView";
            this.FolderTreeView.Size = new System.Drawing.Size(280, 239);
            this.FolderTreeView.TabIndex = 3;
            // 
            // SelectFolderInCurrentPanelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 367);
            this.Controls.Add(this.FolderTreeView);
            this.Controls.Add(this.MainLabel);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectFolderInCurrentPanelForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ziel auswählen";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
