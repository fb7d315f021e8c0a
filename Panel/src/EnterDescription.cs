/*
 * Dialog that shows a read-only name and an editable description for a file or folder. A caller
 * fills it with one of the three SetForm overloads and shows it. It then reads the DialogResult
 * that the designer assigns to the buttons (OK, Cancel or Abort) and reads DescriptionTextBox. The
 * first overload serves a local file being uploaded and shows the session checkbox; the other two
 * look up an existing file or folder entry in the panel's FileInformation for the selected login
 * and rebuild its display path. Stored descriptions are converted for multi-line display on load
 * and back to one line when OK is clicked.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using MideTec;
using System.Drawing;
using System.IO;
using System.Threading;

#endregion

namespace Panel
{
	/// <summary>
	/// Description of EnterDescriptionForm.
	/// </summary>
	public class EnterDescription : Form
	{
		/// <summary>
		/// Public so the caller can see or preset its state; toggling it updates the static flag
		/// below.
		/// </summary>
		public CheckBox NoFurtherDescriptionThisUploadSessionCheckBox;

		/// <summary>
		/// Static, so the choice is shared by every instance of the dialog and outlives closing it;
		/// this class only writes it, from the checkbox handler, and never resets it.
		/// </summary>
		public static bool EnterNoFurtherDescriptionsthisUploadSession { get; set; }

		public EnterDescription()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();

			// On MacOS and UNIX the window is made 50 pixels taller than the designer size; folder
			// mode adds another 30.
			if(WebweaverConfigurationClass.osVersion == "MacOS" || WebweaverConfigurationClass.osVersion == "UNIX") this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 50);
		}
		
		/// <summary>
		/// Used for a file about to be uploaded: all captions come from the resources and only the
		/// name part of the local path is shown, so "C:\tmp\a.txt" gives "a.txt".
		/// </summary>
		public void SetForm(string filePath)
		{	
			FileNameGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBox.Text");
			DescriptionGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			NoFurtherDescriptionThisUploadSessionCheckBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.NoFurtherDescriptionThisUploadSessionCheckBox.Text");
			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			CancelUploadButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			this.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionTitleNormal.Text");
			FileNameTextBox.Text = Path.GetFileName(filePath);
			NoFurtherDescriptionThisUploadSessionCheckBox.Visible = true;
			
			
		}
		
		public void SetForm(string fileId, string oldDescription)
		{			
			DescriptionGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			NoFurtherDescriptionThisUploadSessionCheckBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.NoFurtherDescriptionThisUploadSessionCheckBox.Text");
			DismissButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			CancelUploadButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			NoFurtherDescriptionThisUploadSessionCheckBox.Visible = false;
			DismissButton.Visible = false;
			
			// The loop keeps the last entry whose id and login both match; null means the file is
			// not in the loaded list.
			FileEntry entry = null;
			
			foreach (FileEntry item in Plugin.PluginClass.PanelForm.FileInformation.allFiles)
			{
				if(item.Id == fileId && item.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin) entry = item;
			}
			// With no old description and no entry, the form is labelled as in the upload overload
			// and the description box is left as it is.
			if(String.IsNullOrEmpty(oldDescription) && entry == null)
			{
				FileNameGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBox.Text");
				DescriptionGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
				OKButton.Text = WebweaverResources.GetString("OKButton.Text");
				DismissButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
				CancelUploadButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
				this.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionTitleNormal.Text");
				FileNameTextBox.Text = Path.GetFileName(fileId);
			}
			else
			{
				string description = string.Empty;
				if(entry == null)
				{
					description = oldDescription;
					FileNameTextBox.Text = Path.GetFileName(fileId);
				}
				else
				{
					description = entry.Description;
					
					string path = string.Empty;
					
					// Segments from index 2 up to the one before last are folder parts; each keeps
					// the text after its first comma, or all of it if there is no comma. For
					// "a/b/1,Docs/2,Reports/7,r.pdf" this yields "/Docs/Reports" and the box shows
					// "/Docs/Reports/r.pdf"; with no folder segments the path becomes "/" and the
					// box shows "/r.pdf".
					string[] folderIds = fileId.Split('/');
					
					for (int i = 2; i < folderIds.Length - 1; i++) {
						
						path = path + "/" + folderIds[i].Substring(folderIds[i].IndexOf(",") + 1);
						
					}
					
					if(String.IsNullOrEmpty(path)) path= "/";
					
					// Avoids a double slash when the path is the root.
					if(path == "/") FileNameTextBox.Text = path + fileId.Substring(fileId.LastIndexOf(',') + 1);
					else FileNameTextBox.Text = path + "/" + fileId.Substring(fileId.LastIndexOf(',') + 1);
					
					
					this.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionTitleChangeDesription.Text");
					FileNameGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBoxChangeDescription.Text");
				}
				// Passing Environment.NewLine lets the stored description appear as separate lines
				// in the multi-line box; OKButtonClick reverses this with a space.
				DescriptionTextBox.Text = StringHandler.ReplaceNewline(description, Environment.NewLine);
			}
			
		}
		
		/// <summary>
		/// Builds the display path as the entry branch above does, but for a folder found in
		/// allFolders; the title uses the folder-mode resource.
		/// </summary>
		public void SetForm(string folderId, string oldDescription, bool folderMode)
		{
			DescriptionGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			DismissButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			CancelUploadButton.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			NoFurtherDescriptionThisUploadSessionCheckBox.Visible = false;
			DismissButton.Visible = false;
			
			if(WebweaverConfigurationClass.osVersion == "MacOS" || WebweaverConfigurationClass.osVersion == "UNIX")
			{
				
				// Runs on every call, so a reused instance grows by another 30 pixels each time.
				Size = new Size(Size.Width, Size.Height + 30);
				Thread.Sleep(400);
				
			}
			
			FolderEntry entry = null;
			
			foreach (FolderEntry item in Plugin.PluginClass.PanelForm.FileInformation.allFolders)
			{
				if(item.Id == folderId && item.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin) entry = item;
			}
			
			string path = string.Empty;
			
			// entry.Id equals folderId here because the loop matched on it, so the path comes out
			// as in the file overload.
			string[] folderIds = entry.Id.Split('/');
					
			for (int i = 2; i < folderIds.Length - 1; i++) {
						
				path = path + "/" + folderIds[i].Substring(folderIds[i].IndexOf(",") + 1);
						
			}
					
			if(String.IsNullOrEmpty(path)) path= "/";
					
			if(path == "/") FileNameTextBox.Text = path + folderId.Substring(folderId.LastIndexOf(',') + 1);
			else FileNameTextBox.Text = path + "/" + folderId.Substring(folderId.LastIndexOf(',') + 1);
			
			this.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionFormTitle.FolderMode");
			FileNameGroupBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBoxChangeDescription.Text");
			DescriptionTextBox.Text = StringHandler.ReplaceNewline(entry.Description, Environment.NewLine);
	
		}
		
		void OKButtonClick(object sender, EventArgs e)
		{
			this.Visible = false;
			// Newlines become spaces so the caller reads a single-line description once the dialog
			// closes.
			DescriptionTextBox.Text = StringHandler.ReplaceNewline(DescriptionTextBox.Text, " ");
		}
		
		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Visible = false;
		}

		#region Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		void CancelUploadButtonClick(object sender, EventArgs e)
		{
			this.Visible = false;
		}
		
		void NoFurtherDescriptionThisUploadSessionCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Set on every toggle, so the last state the user leaves wins.
			EnterDescription.EnterNoFurtherDescriptionsthisUploadSession = NoFurtherDescriptionThisUploadSessionCheckBox.Checked;
		}
		
		/// <summary>
		/// The buttons' DialogResult values decide what ShowDialog returns: OK gives OK, Dismiss
		/// gives Cancel, and the cancel-upload button gives Abort. Because the description box
		/// accepts Return, Enter adds a line there instead of pressing the accept button.
		/// </summary>
		void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.DescriptionGroupBox = new System.Windows.Forms.GroupBox();
			this.DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.FileNameGroupBox = new System.Windows.Forms.GroupBox();
			this.FileNameTextBox = new System.Windows.Forms.TextBox();
			this.CancelUploadButton = new System.Windows.Forms.Button();
			this.NoFurtherDescriptionThisUploadSessionCheckBox = new System.Windows.Forms.CheckBox();
			this.DescriptionGroupBox.SuspendLayout();
			this.FileNameGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(32, 194);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(87, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(144, 194);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(88, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Überspringen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Visible = false;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// DescriptionGroupBox
			// 
			this.DescriptionGroupBox.Controls.Add(this.DescriptionTextBox);
			this.DescriptionGroupBox.Location = new System.Drawing.Point(14, 66);
			this.DescriptionGroupBox.Name = "DescriptionGroupBox";
			this.DescriptionGroupBox.Size = new System.Drawing.Size(359, 92);
			this.DescriptionGroupBox.TabIndex = 1;
			this.DescriptionGroupBox.TabStop = false;
			this.DescriptionGroupBox.Text = "Beschreibung";
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.AcceptsReturn = true;
			this.DescriptionTextBox.Location = new System.Drawing.Point(6, 19);
			this.DescriptionTextBox.Multiline = true;
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.DescriptionTextBox.Size = new System.Drawing.Size(347, 67);
			this.DescriptionTextBox.TabIndex = 0;
			// 
			// FileNameGroupBox
			// 
			this.FileNameGroupBox.Controls.Add(this.FileNameTextBox);
			this.FileNameGroupBox.Location = new System.Drawing.Point(12, 12);
			this.FileNameGroupBox.Name = "FileNameGroupBox";
			this.FileNameGroupBox.Size = new System.Drawing.Size(359, 48);
			this.FileNameGroupBox.TabIndex = 3;
			this.FileNameGroupBox.TabStop = false;
			this.FileNameGroupBox.Text = "Dateiname";
			// 
			// FileNameTextBox
			// 
			this.FileNameTextBox.Location = new System.Drawing.Point(6, 16);
			this.FileNameTextBox.Name = "FileNameTextBox";
			this.FileNameTextBox.ReadOnly = true;
			this.FileNameTextBox.Size = new System.Drawing.Size(347, 20);
			this.FileNameTextBox.TabIndex = 0;
			// 
			// CancelUploadButton
			// 
			this.CancelUploadButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.CancelUploadButton.Location = new System.Drawing.Point(260, 194);
			this.CancelUploadButton.Name = "CancelUploadButton";
			this.CancelUploadButton.Size = new System.Drawing.Size(93, 23);
			this.CancelUploadButton.TabIndex = 4;
			this.CancelUploadButton.Text = "Abbrechen";
			this.CancelUploadButton.UseVisualStyleBackColor = true;
			this.CancelUploadButton.Click += new System.EventHandler(this.CancelUploadButtonClick);
			// 
			// NoFurtherDescriptionThisUploadSessionCheckBox
			// 
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Location = new System.Drawing.Point(19, 164);
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Name = "NoFurtherDescriptionThisUploadSessionCheckBox";
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Size = new System.Drawing.Size(351, 24);
			this.NoFurtherDescriptionThisUploadSessionCheckBox.TabIndex = 6;
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Text = "keine weiteren Beschreibungen für diesen Upload-Vorgang";
			this.NoFurtherDescriptionThisUploadSessionCheckBox.UseVisualStyleBackColor = true;
			this.NoFurtherDescriptionThisUploadSessionCheckBox.CheckedChanged += new System.EventHandler(this.NoFurtherDescriptionThisUploadSessionCheckBoxCheckedChanged);
			// 
			// EnterDescriptionForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(378, 228);
			this.Controls.Add(this.NoFurtherDescriptionThisUploadSessionCheckBox);
			this.Controls.Add(this.CancelUploadButton);
			this.Controls.Add(this.FileNameGroupBox);
			this.Controls.Add(this.DescriptionGroupBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EnterDescriptionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Datei-Beschreibung erstellen";
			this.DescriptionGroupBox.ResumeLayout(false);
			this.DescriptionGroupBox.PerformLayout();
			this.FileNameGroupBox.ResumeLayout(false);
			this.FileNameGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Public so the caller can read the entered text after the dialog closes.
		/// </summary>
		public TextBox DescriptionTextBox;
		System.ComponentModel.IContainer components = null;

		#endregion

		Button OKButton;
		Button DismissButton;
		GroupBox DescriptionGroupBox;
		Button CancelUploadButton;
		GroupBox FileNameGroupBox;
		TextBox FileNameTextBox;
		
	}
}
