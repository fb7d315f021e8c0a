/*
 * A dialog that collects a new folder name and optional description for a place in the file
 * storage. The caller sets DragMode and DropedFolder first, then calls one of the SetForm
 * overloads. SetForm fills the captions, turns the ID path into a readable path and looks up the
 * storage owner's display name. OKButtonClick checks the name, stores the checkbox state in the
 * static NoFileDescriptionEntering and hides the form. Callers can then read the entered text
 * through the two getters, which work from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PriveTix;
using MideTec;
using static PriveTix.ConfigurationClass;

namespace Filestorage  {
  /// <summary>
  /// Description of NewFolderForm.
  /// </summary>
  public class NewFolder : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox NoFileDescriptionsCheckBox;
		private System.Windows.Forms.GroupBox DescriptionGroupBox;
		private System.Windows.Forms.Label FileStorageLabel;
		private System.Windows.Forms.TextBox DescriptionTextBox;
		private System.Windows.Forms.GroupBox FileStorageNameGroupBox;
		private System.Windows.Forms.TextBox NewFolderNameTextBox;
		private System.Windows.Forms.TextBox FilePathTextBox;
		private System.Windows.Forms.GroupBox FilePathGroupBox;
		private System.Windows.Forms.GroupBox NewFolderGroupBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
    /// <summary>
    /// Static, so every instance shares it; only an accepted OK overwrites it, so it keeps the last
    /// accepted checkbox state.
    /// </summary>
    public static Boolean NoFileDescriptionEntering { set; get; }
    /// <summary>
    /// Read only inside SetForm, so it must be set before SetForm is called to take effect.
    /// </summary>
    public Boolean DragMode { set; get; }
    public string Description { set; get; }
    /// <summary>
    /// In drag mode SetForm copies this into the name box and makes the box read-only.
    /// </summary>
    public string DropedFolder { set; get; }
    
    // GetDescriptionTextBoxText Invoking
    private delegate string GetDescriptionTextBoxTextCallback();
    /// <summary>
    /// Called off the UI thread, it re-runs itself through Invoke so the text is read on the form's
    /// thread and that result is returned; on the UI thread it reads the box directly.
    /// </summary>
    public string GetDescriptionTextBoxText() {
      if( this.NewFolderNameTextBox.InvokeRequired) {
        var d = new GetDescriptionTextBoxTextCallback(GetDescriptionTextBoxText);
        return (string)this.Invoke(d);
      } else {
        return DescriptionTextBox.Text;
      }
    }
    
    // GetNewFolderNameTextBoxText Invoking
    private delegate string GetNewFolderNameTextBoxTextCallback();
    /// <summary>
    /// Same marshalling pattern as GetDescriptionTextBoxText, returning the folder name box text.
    /// </summary>
    public string GetNewFolderNameTextBoxText() {
      if( this.NewFolderNameTextBox.InvokeRequired) {
        var d = new GetNewFolderNameTextBoxTextCallback(GetNewFolderNameTextBoxText);
        return (string)this.Invoke(d);
      } else {
        return NewFolderNameTextBox.Text;
      }
    }
    
    /// <summary>
    /// Constructor.
    /// </summary>
    public NewFolder() {
    	// Both start empty, so a drag-mode SetForm without an explicit DropedFolder shows an empty
    	// name.
    	DropedFolder = String.Empty;
    	Description = String.Empty;

			InitializeComponent();

			// Adapt window height only for Mac OS in resource description file (*.sdl) are
			// wrong windows sizes.
			if (WebweaverConfigurationClass.osVersion == "MacOS") {
				// Adds 30 pixels to the height only when the configured OS string is exactly
				// "MacOS".
				Size = new System.Drawing.Size(Size.Width,Size.Height + 30);
			}
    }

    /// <summary>
    /// Set Form localisation
    /// </summary>
    /// <param name="folderId">FileStorage path ID</param>
    public void SetForm(string folderId) {
			FileStorageNameGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.FileStorageNameGroupBox.Text");
			FilePathGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");
			NewFolderGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");
			DescriptionGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");
			NoFileDescriptionsCheckBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");

			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");

			this.Text = WebweaverResources.GetString("Filestorage.NewFolderFormTitle.Text");

			// Set filestorage
			string folderString = String.Empty;
			string filePathWithId = folderId;
			string[] pathWithIDList = filePathWithId.Split('/');

			// set focus to add folder
			NewFolderNameTextBox.Focus();
			
			// Index 0 is skipped, and each later segment keeps only the text after its first
			// comma, for example "/12,Docs/34,Reports" gives "/Docs/Reports". A segment without a
			// comma is kept whole, because IndexOf returns -1 and the substring starts at 0.
			for (int i = 1; i < pathWithIDList.Length; i++) {
    		folderString = folderString + "/" + pathWithIDList[i].Substring(pathWithIDList[i].IndexOf(",") + 1);
    	}
			
			// An empty folderId splits to one empty element, so the loop adds nothing and the root
			// "/" is shown instead.
			if (String.IsNullOrEmpty(folderString)) {
				folderString = "/";
			}
			
			FilePathTextBox.Text = folderString;
			
			// The owner's login comes from the storage form's selected root folder. The current
			// user is shown by real name; otherwise the institution list is searched, the last
			// match wins, and with no match the label keeps its previous text.
			if (Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin == WebweaverConfiguration.username) {
				FileStorageLabel.Text = WebweaverConfiguration.userNameInReality;
			} else {
				foreach(MemberOfInstitutionEntry entry in WebweaverConfiguration.memberOfInstitutionsList) {
					if (entry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin) {
						FileStorageLabel.Text = entry.FullName;
					}
				}
			}
			
			
			// Drag mode enables the skip-descriptions checkbox, which is disabled by default, and
			// moves focus past the locked name box to the description.
			if(DragMode) {
			  NoFileDescriptionsCheckBox.Enabled = true;
			  NewFolderNameTextBox.Text = DropedFolder;
			  NewFolderNameTextBox.ReadOnly = true;
				NewFolderNameTextBox.TabStop = false;
			  DescriptionTextBox.Focus();
			}
    }

	  /// <summary>
   	/// Set Form localisation
   	/// </summary>
   	/// <param name="folderId">FileStorage path ID</param>
    public void SetForm(string folderId, string folderLogin) {
			FileStorageNameGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.FileStorageNameGroupBox.Text");
			FilePathGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");
			NewFolderGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");
			DescriptionGroupBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");
			NoFileDescriptionsCheckBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");

			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");

			this.Text = WebweaverResources.GetString("Filestorage.NewFolderFormTitle.Text");

			// Set filestorage
			string folderString = String.Empty;
			string filePathWithId = folderId;
			string[] pathWithIDList = filePathWithId.Split('/');

			// set focus to add folder
			NewFolderNameTextBox.Focus();
			
			for (int i = 1; i < pathWithIDList.Length; i++) {
    		folderString = folderString + "/" + pathWithIDList[i].Substring(pathWithIDList[i].IndexOf(",") + 1);
    	}
			
			if (String.IsNullOrEmpty(folderString)) {
				folderString = "/";
			}
			
			FilePathTextBox.Text = folderString;
			
			// Same steps as the one-argument overload, except the owner login is taken from
			// folderLogin instead of the storage form's selection.
			if (folderLogin == WebweaverConfiguration.username) {
				FileStorageLabel.Text = WebweaverConfiguration.userNameInReality;
			} else {
				foreach(MemberOfInstitutionEntry entry in WebweaverConfiguration.memberOfInstitutionsList) {
					if (entry.Login == folderLogin) {
						FileStorageLabel.Text = entry.FullName;
					}
				}
			}
			
			
			if(DragMode) {
			  NoFileDescriptionsCheckBox.Enabled = true;
			  NewFolderNameTextBox.Text = DropedFolder;
			  NewFolderNameTextBox.ReadOnly = true;
				NewFolderNameTextBox.TabStop = false;
			  DescriptionTextBox.Focus();
			}
    }
    
    void OKButtonClick(object sender, EventArgs e) {
    	// Both slash kinds are refused. DialogResult None keeps the dialog open for correction (the
    	// OK button carries none: under Mono a button's result closes the dialog before Click runs).
    	if (NewFolderNameTextBox.Text.Contains(@"\") || NewFolderNameTextBox.Text.Contains("/")) {
    		MessageBox.Show(	WebweaverResources.GetString("Filestorage.NewFolderForm.BadFoldername.Text"),
  											WebweaverResources.GetString("Filestorage.NewFolderForm.BadFoldername.Title"),
											 MessageBoxButtons.OK,
								  		MessageBoxIcon.Stop);		
			 		DialogResult = DialogResult.None;
			 		return;
    	}
      
      // The multiline box accepts Return, so line breaks are replaced by spaces to keep the
      // description on one line.
      DescriptionTextBox.Text = StringHandler.ReplaceNewline(DescriptionTextBox.Text, " ");  		
			// Copied to the static property only on accept; cancelling leaves the earlier value
			// unchanged.
			NoFileDescriptionEntering = NoFileDescriptionsCheckBox.Checked;
    	DialogResult = DialogResult.OK;
    	// The form is hidden rather than disposed, so its text can still be read through the
    	// getters afterwards.
    	this.Visible = false;
    }
    
    /// <summary>
    /// This button is also the form's CancelButton and carries DialogResult.Cancel, so pressing
    /// Escape ends here as well.
    /// </summary>
    void DismissButtonClick(object sender, EventArgs e) {
    	this.Visible = false;
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
    	// Owned components are released only on an explicit dispose, not when finalizing.
    	if(disposing) {
    		if (components != null) {
    			components.Dispose();
    		}
    	}
    	base.Dispose(disposing);
    }

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// </summary>
    /// <remarks>
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </remarks>
    private void InitializeComponent() {
    	this.OKButton = new System.Windows.Forms.Button();
    	this.DismissButton = new System.Windows.Forms.Button();
    	this.NewFolderGroupBox = new System.Windows.Forms.GroupBox();
    	this.NewFolderNameTextBox = new System.Windows.Forms.TextBox();
    	this.FilePathGroupBox = new System.Windows.Forms.GroupBox();
    	this.FilePathTextBox = new System.Windows.Forms.TextBox();
    	this.FileStorageNameGroupBox = new System.Windows.Forms.GroupBox();
    	this.FileStorageLabel = new System.Windows.Forms.Label();
    	this.DescriptionTextBox = new System.Windows.Forms.TextBox();
    	this.DescriptionGroupBox = new System.Windows.Forms.GroupBox();
    	this.NoFileDescriptionsCheckBox = new System.Windows.Forms.CheckBox();
    	this.NewFolderGroupBox.SuspendLayout();
    	this.FilePathGroupBox.SuspendLayout();
    	this.FileStorageNameGroupBox.SuspendLayout();
    	this.DescriptionGroupBox.SuspendLayout();
    	this.SuspendLayout();
    	// 
    	// OKButton
    	// 
    	this.OKButton.Location = new System.Drawing.Point(59, 306);
    	this.OKButton.Name = "OKButton";
    	this.OKButton.Size = new System.Drawing.Size(82, 23);
    	this.OKButton.TabIndex = 3;
    	this.OKButton.Text = "OK";
    	this.OKButton.UseVisualStyleBackColor = true;
    	this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
    	// 
    	// DismissButton
    	// 
    	this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    	this.DismissButton.Location = new System.Drawing.Point(232, 306);
    	this.DismissButton.Name = "DismissButton";
    	this.DismissButton.Size = new System.Drawing.Size(79, 23);
    	this.DismissButton.TabIndex = 4;
    	this.DismissButton.Text = "Abbrechen";
    	this.DismissButton.UseVisualStyleBackColor = true;
    	this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
    	// 
    	// NewFolderGroupBox
    	// 
    	this.NewFolderGroupBox.Controls.Add(this.NewFolderNameTextBox);
    	this.NewFolderGroupBox.Location = new System.Drawing.Point(10, 115);
    	this.NewFolderGroupBox.Name = "NewFolderGroupBox";
    	this.NewFolderGroupBox.Size = new System.Drawing.Size(359, 51);
    	this.NewFolderGroupBox.TabIndex = 0;
    	this.NewFolderGroupBox.TabStop = false;
    	this.NewFolderGroupBox.Text = "Neues Verzeichnis";
    	// 
    	// NewFolderNameTextBox
    	// 
    	this.NewFolderNameTextBox.BackColor = System.Drawing.SystemColors.Window;
    	this.NewFolderNameTextBox.Location = new System.Drawing.Point(6, 19);
    	this.NewFolderNameTextBox.Name = "NewFolderNameTextBox";
    	this.NewFolderNameTextBox.Size = new System.Drawing.Size(347, 20);
    	this.NewFolderNameTextBox.TabIndex = 0;
    	// 
    	// FilePathGroupBox
    	// 
    	this.FilePathGroupBox.Controls.Add(this.FilePathTextBox);
    	this.FilePathGroupBox.Location = new System.Drawing.Point(10, 56);
    	this.FilePathGroupBox.Name = "FilePathGroupBox";
    	this.FilePathGroupBox.Size = new System.Drawing.Size(359, 53);
    	this.FilePathGroupBox.TabIndex = 0;
    	this.FilePathGroupBox.TabStop = false;
    	this.FilePathGroupBox.Text = "Position";
    	// 
    	// FilePathTextBox
    	// 
    	this.FilePathTextBox.Location = new System.Drawing.Point(6, 19);
    	this.FilePathTextBox.Name = "FilePathTextBox";
    	this.FilePathTextBox.ReadOnly = true;
    	this.FilePathTextBox.Size = new System.Drawing.Size(347, 20);
    	this.FilePathTextBox.TabIndex = 0;
    	this.FilePathTextBox.TabStop = false;
    	// 
    	// FileStorageNameGroupBox
    	// 
    	this.FileStorageNameGroupBox.Controls.Add(this.FileStorageLabel);
    	this.FileStorageNameGroupBox.Location = new System.Drawing.Point(10, 10);
    	this.FileStorageNameGroupBox.Name = "FileStorageNameGroupBox";
    	this.FileStorageNameGroupBox.Size = new System.Drawing.Size(359, 40);
    	this.FileStorageNameGroupBox.TabIndex = 0;
    	this.FileStorageNameGroupBox.TabStop = false;
    	this.FileStorageNameGroupBox.Text = "Dateiablage";
    	// 
    	// FileStorageLabel
    	// 
    	this.FileStorageLabel.Location = new System.Drawing.Point(5, 16);
    	this.FileStorageLabel.Name = "FileStorageLabel";
    	this.FileStorageLabel.Size = new System.Drawing.Size(347, 21);
    	this.FileStorageLabel.TabIndex = 0;
    	// 
    	// DescriptionTextBox
    	// 
    	this.DescriptionTextBox.AcceptsReturn = true;
    	this.DescriptionTextBox.Location = new System.Drawing.Point(6, 19);
    	this.DescriptionTextBox.Multiline = true;
    	this.DescriptionTextBox.Name = "DescriptionTextBox";
    	this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
    	this.DescriptionTextBox.Size = new System.Drawing.Size(347, 73);
    	this.DescriptionTextBox.TabIndex = 1;
    	// 
    	// DescriptionGroupBox
    	// 
    	this.DescriptionGroupBox.Controls.Add(this.DescriptionTextBox);
    	this.DescriptionGroupBox.Location = new System.Drawing.Point(10, 172);
    	this.DescriptionGroupBox.Name = "DescriptionGroupBox";
    	this.DescriptionGroupBox.Size = new System.Drawing.Size(359, 98);
    	this.DescriptionGroupBox.TabIndex = 1;
    	this.DescriptionGroupBox.TabStop = false;
    	this.DescriptionGroupBox.Text = "Beschreibung";
    	// 
    	// NoFileDescriptionsCheckBox
    	// 
    	this.NoFileDescriptionsCheckBox.Enabled = false;
    	this.NoFileDescriptionsCheckBox.Location = new System.Drawing.Point(16, 276);
    	this.NoFileDescriptionsCheckBox.Name = "NoFileDescriptionsCheckBox";
    	this.NoFileDescriptionsCheckBox.Size = new System.Drawing.Size(346, 24);
    	this.NoFileDescriptionsCheckBox.TabIndex = 2;
    	this.NoFileDescriptionsCheckBox.Text = "Keine Dateibeschreibungen abfragen";
    	this.NoFileDescriptionsCheckBox.UseVisualStyleBackColor = true;
    	// 
    	// NewFolder
    	// 
    	this.AcceptButton = this.OKButton;
    	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    	this.CancelButton = this.DismissButton;
    	this.ClientSize = new System.Drawing.Size(374, 337);
    	this.Controls.Add(this.NoFileDescriptionsCheckBox);
    	this.Controls.Add(this.DescriptionGroupBox);
    	this.Controls.Add(this.FileStorageNameGroupBox);
    	this.Controls.Add(this.FilePathGroupBox);
    	this.Controls.Add(this.NewFolderGroupBox);
    	this.Controls.Add(this.DismissButton);
    	this.Controls.Add(this.OKButton);
    	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
    	this.MaximizeBox = false;
    	this.MinimizeBox = false;
    	this.Name = "NewFolderForm";
    	this.ShowIcon = false;
    	this.ShowInTaskbar = false;
    	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    	this.Text = "Neues Verzeichnis erstellen";
    	this.NewFolderGroupBox.ResumeLayout(false);
    	this.NewFolderGroupBox.PerformLayout();
    	this.FilePathGroupBox.ResumeLayout(false);
    	this.FilePathGroupBox.PerformLayout();
    	this.FileStorageNameGroupBox.ResumeLayout(false);
    	this.DescriptionGroupBox.ResumeLayout(false);
    	this.DescriptionGroupBox.PerformLayout();
    	this.ResumeLayout(false);
    }
  }
}
