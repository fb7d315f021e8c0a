namespace AdminClient {

	partial class ShowAdditionalMember
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.AddMemberButton = new System.Windows.Forms.Button();
			this.ClassColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.CloseButton = new System.Windows.Forms.Button();
			this.CopyLoginNamesToClipboardContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FirstnameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.LastnameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.LeaveContextMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MainContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
			this.MemberListView = new System.Windows.Forms.ListView();
			this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.ViewRightsContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
// 
// MemberListView
// 
			this.MemberListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.LastnameColumnHeader,
									this.FirstnameColumnHeader,
									this.NameColumnHeader,
									this.ClassColumnHeader});
			this.MemberListView.GridLines = true;
			this.MemberListView.Location = new System.Drawing.Point(12, 25);
			this.MemberListView.Name = "MemberListView";
			this.MemberListView.Size = new System.Drawing.Size(659, 154);
			this.MemberListView.TabIndex = 4;
			this.MemberListView.UseCompatibleStateImageBehavior = false;
			this.MemberListView.View = System.Windows.Forms.View.Details;
			this.MemberListView.SelectedIndexChanged += new System.EventHandler(this.MemberListViewSelectedIndexChanged);
// 
// LastnameColumnHeader
// 
			this.LastnameColumnHeader.Text = "Nachname";
			this.LastnameColumnHeader.Width = 160;
// 
// FirstnameColumnHeader
// 
			this.FirstnameColumnHeader.Text = "Vorname";
			this.FirstnameColumnHeader.Width = 160;
// 
// NameColumnHeader
// 
			this.NameColumnHeader.Text = "Name";
			this.NameColumnHeader.Width = 250;
// 
// ClassColumnHeader
// 
			this.ClassColumnHeader.Text = "Klasse";
			this.ClassColumnHeader.Width = 85;
// 
// LeaveContextMenuToolStripMenuItem
// 
			this.LeaveContextMenuToolStripMenuItem.Name = "LeaveContextMenuToolStripMenuItem";
			this.LeaveContextMenuToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
// 
// ViewRightsContextToolStripMenuItem
// 
			this.ViewRightsContextToolStripMenuItem.Name = "ViewRightsContextToolStripMenuItem";
			this.ViewRightsContextToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
// 
// CopyLoginNamesToClipboardContextToolStripMenuItem
// 
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Name = "CopyLoginNamesToClipboardContextToolStripMenuItem";
			this.CopyLoginNamesToClipboardContextToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
// 
// CloseButton
// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(208, 206);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(100, 23);
			this.CloseButton.TabIndex = 6;
			this.CloseButton.Text = "Abbrechen";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
// 
// AddMemberButton
// 
			this.AddMemberButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.AddMemberButton.Location = new System.Drawing.Point(374, 206);
			this.AddMemberButton.Name = "AddMemberButton";
			this.AddMemberButton.Size = new System.Drawing.Size(100, 23);
			this.AddMemberButton.TabIndex = 5;
			this.AddMemberButton.Text = "Fortsetzen";
			this.AddMemberButton.UseVisualStyleBackColor = true;
			this.AddMemberButton.Click += new System.EventHandler(this.AddMemberButton_Click);
// 
// ShowAdditionalMember
// 
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(683, 242);
			this.Controls.Add(this.MemberListView);
			this.Controls.Add(this.AddMemberButton);
			this.Controls.Add(this.CloseButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowAdditionalMember";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Auf Plattform nicht Verfügbar";
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Button AddMemberButton;
		private System.Windows.Forms.ToolStripMenuItem CopyLoginNamesToClipboardContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ViewRightsContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LeaveContextMenuToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip MainContextMenuStrip;
		private System.Windows.Forms.ColumnHeader ClassColumnHeader;
		private System.Windows.Forms.ColumnHeader NameColumnHeader;
		private System.Windows.Forms.ColumnHeader LastnameColumnHeader;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.ListView MemberListView;
		private System.Windows.Forms.ColumnHeader FirstnameColumnHeader;
	}
}
