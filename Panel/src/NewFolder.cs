/*
 * Dialog that asks for the name and an optional description of a new folder inside an existing
 * one. The caller creates it, sets dragMode and dropedFolder if needed, and calls a SetForm
 * overload before showing the form; SetForm fills in the localized captions, the readable location
 * path and the owner's display name. OKButtonClick rejects names that contain a slash or
 * backslash. Otherwise it flattens the description, copies the checkbox into the static
 * noFileDescriptionEntering and hides the form; DismissButtonClick only hides it. Because the form
 * is hidden rather than disposed, the public text boxes can still be read afterwards.
 */
namespace Panel
{
	/// <summary>
	/// Dialog form for creating a new folder.
	/// </summary>
	public class NewFolder : System.Windows.Forms.Form
	{
		/// <summary>
		/// Disabled by the designer; only drag mode in SetForm enables it, so outside drag mode the
		/// user cannot tick it.
		/// </summary>
		private System.Windows.Forms.CheckBox NoFileDescriptionsCheckBox;
		/// <summary>
		/// On a fresh form outside drag mode the checkbox stays unticked, so accepting such a
		/// dialog writes false here, whatever an earlier drag dialog stored.
		/// </summary>
		public static bool noFileDescriptionEntering = false;
		private System.Windows.Forms.GroupBox DescriptionGroupBox;
		private System.Windows.Forms.Label PanelLabel;
		public System.Windows.Forms.TextBox DescriptionTextBox;
		private System.Windows.Forms.GroupBox PanelNameGroupBox;
		public System.Windows.Forms.TextBox NewFolderNameTextBox;
		public System.Windows.Forms.TextBox FilePathTextBox;
		private System.Windows.Forms.GroupBox FilePathGroupBox;
		private System.Windows.Forms.GroupBox NewFolderGroupBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		/// <summary>
		/// Both drag fields are read only inside SetForm, so they must be set before it is called;
		/// changes made afterwards do not reach the controls.
		/// </summary>
		public bool dragMode = false;
		/// <summary>
		/// In drag mode this becomes the folder name, and the name box is made read-only so the
		/// user cannot change it.
		/// </summary>
		public string dropedFolder = string.Empty;
    
		/// <summary>
		/// InitializeComponent never assigns it, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Dialog form constructor.
		/// </summary>
		public NewFolder()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// The form gets 30 extra pixels of height on this platform.
			if (MideTec.WebweaverConfigurationClass.osVersion=="MacOS")
				  this.Size=new System.Drawing.Size(this.Size.Width,this.Size.Height+30);

		}

		/// <summary>
		/// Sets up the form with a choosen folder ID.
		/// </summary>
		/// <param name="folderId">The folder where the new folder should be created.</param>
		public void SetForm(string folderId)
		{
			// use dynamic link localisation methode
			this.PanelNameGroupBox.Text=MideTec.WebweaverResources.GetString("Panel.NewFolderForm.PanelNameGroupBox.Text");
			this.FilePathGroupBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");			
			this.NewFolderGroupBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");			
			this.DescriptionGroupBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");	
			this.NoFileDescriptionsCheckBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");	
			this.OKButton.Text=MideTec.WebweaverResources.GetString("OKButton.Text");
			this.DismissButton.Text=MideTec.WebweaverResources.GetString("DismissButton.Text");				
			this.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderFormTitle.Text");			
						
			string tmp=string.Empty;
			// Skips the first two segments and keeps the text after the first comma of each
			// remaining one. A segment without a comma is kept whole, because IndexOf returns -1.
			// For example, "a/b/1,Docs/2,Work" becomes "/Docs/Work".
			string[] tmpList=folderId.Split('/');
			// In drag mode the later Focus call on the description box takes over, because the
			// name box is then fixed.
			this.NewFolderNameTextBox.Focus();			
			
			for (int i=2;i<tmpList.Length;i++)
				tmp+="/"+tmpList[i].Substring(tmpList[i].IndexOf(",")+1);
			// With fewer than three segments nothing is appended, so the root is shown as "/".
			if (string.IsNullOrEmpty(tmp))
				tmp="/";
			// The path box is read-only and out of the tab order, so this text is for display
			// only.
			this.FilePathTextBox.Text=tmp;
			
			// The login of the panel's currently selected folder picks the label, so the panel's
			// selection must already match the target folder's owner when this runs.
			if (Plugin.PluginClass.PanelForm.SelectedFolderLogin==PriveTix.ConfigurationClass.WebweaverConfiguration.username)
			{
				this.PanelLabel.Text=PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
			}
			else
			{
				// If no entry matches, the label keeps its earlier text. If several match, the
				// last one wins.
				foreach (MideTec.MemberOfInstitutionEntry tmpEntry in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
					if (tmpEntry.Login==Plugin.PluginClass.PanelForm.SelectedFolderLogin)
						this.PanelLabel.Text=tmpEntry.FullName;
			}						
			
			//Dragmode
			if (this.dragMode)
			{
				// Drag mode fixes the dropped folder's name and takes the name box out of the tab
				// order, so the description is the first field left to fill.
				this.NoFileDescriptionsCheckBox.Enabled=true;
				this.NewFolderNameTextBox.Text=dropedFolder;
				this.NewFolderNameTextBox.ReadOnly=true;
				this.NewFolderNameTextBox.TabStop=false;
				this.DescriptionTextBox.Focus();
			}
		}

		/// <summary>
		/// Same as SetForm(string), but the owner login is passed in rather than read from the
		/// panel's selected folder.
		/// </summary>
		public void SetForm(string folderId, string folderLogin)
		{
			// use dynamic link localisation methode
			this.PanelNameGroupBox.Text=MideTec.WebweaverResources.GetString("Panel.NewFolderForm.PanelNameGroupBox.Text");
			// Same captions, path rule and drag handling as the overload above; keep the two in
			// step, since they differ only in where the login comes from.
			this.FilePathGroupBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");			
			this.NewFolderGroupBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");			
			this.DescriptionGroupBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");	
			this.NoFileDescriptionsCheckBox.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");	
			this.OKButton.Text=MideTec.WebweaverResources.GetString("OKButton.Text");
			this.DismissButton.Text=MideTec.WebweaverResources.GetString("DismissButton.Text");				
			this.Text=MideTec.WebweaverResources.GetString("Filestorage.NewFolderFormTitle.Text");			
						
			string tmp=string.Empty;
			string[] tmpList=folderId.Split('/');
			this.NewFolderNameTextBox.Focus();			
			
			for (int i=2;i<tmpList.Length;i++)
				tmp+="/"+tmpList[i].Substring(tmpList[i].IndexOf(",")+1);
			if (string.IsNullOrEmpty(tmp))
				tmp="/";
			this.FilePathTextBox.Text=tmp;
			
			// Nothing is read from PluginClass.PanelForm in this overload, so it does not depend
			// on the panel's current selection.
			if (folderLogin==PriveTix.ConfigurationClass.WebweaverConfiguration.username)
			{
				this.PanelLabel.Text=PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
			}
			else
			{
				foreach (MideTec.MemberOfInstitutionEntry tmpEntry in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
					if (tmpEntry.Login==folderLogin)
						this.PanelLabel.Text=tmpEntry.FullName;
			}						
			
			//Dragmode
			if (this.dragMode)
			{
				this.NoFileDescriptionsCheckBox.Enabled=true;
				this.NewFolderNameTextBox.Text=dropedFolder;
				this.NewFolderNameTextBox.ReadOnly=true;
				this.NewFolderNameTextBox.TabStop=false;
				this.DescriptionTextBox.Focus();
			}
		}
        
		/// <summary>
		/// The button is the form's CancelButton and carries DialogResult.Cancel, so Esc ends up
		/// here too; the form is hidden, not closed, and its fields stay readable.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Visible=false;
		}

		/// <summary>
		/// Enter in the name box also lands here, since OKButton is the form's AcceptButton.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			// DialogResult None keeps the dialog open, so the user can correct the name (the OK
			// button carries none: under Mono a button's result closes the dialog before Click runs).
			if (NewFolderNameTextBox.Text.Contains("\\")||NewFolderNameTextBox.Text.Contains("/"))
			{
				// Fully qualified, so it skips Panel.MessageBox; a click handler runs on the
				// window's thread, where that wrapper would call straight through anyway.
				System.Windows.Forms.MessageBox.Show(MideTec.WebweaverResources.GetString("Panel.NewFolderForm.BadFoldername.Text"),MideTec.WebweaverResources.GetString("Panel.NewFolderForm.BadFoldername.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				DialogResult=System.Windows.Forms.DialogResult.None;
			}
			else
			{
				// The description box accepts Return, so its text is passed through ReplaceNewline
				// before the dialog closes.
				this.DescriptionTextBox.Text=MideTec.StringHandler.ReplaceNewline(this.DescriptionTextBox.Text,@" ");
				// This is static, so it is shared by all instances. It is updated only when OK is
				// accepted, so a cancelled dialog leaves the previous value in place.
				noFileDescriptionEntering=NoFileDescriptionsCheckBox.Checked;
				// Set before hiding, so the caller that showed the dialog sees OK when it ends.
				DialogResult=System.Windows.Forms.DialogResult.OK;
				this.Visible=false;
			}
		}

		/// <summary>
		///Zur Bereinigung verwendete Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Initialisiert das Formular.
		/// ACHTUNG: Der Inhalt dieser Funktion kann mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.NewFolderGroupBox = new System.Windows.Forms.GroupBox();
			this.NewFolderNameTextBox = new System.Windows.Forms.TextBox();
			this.FilePathGroupBox = new System.Windows.Forms.GroupBox();
			this.FilePathTextBox = new System.Windows.Forms.TextBox();
			this.PanelNameGroupBox = new System.Windows.Forms.GroupBox();
			this.PanelLabel = new System.Windows.Forms.Label();
			this.DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.DescriptionGroupBox = new System.Windows.Forms.GroupBox();
			this.NoFileDescriptionsCheckBox = new System.Windows.Forms.CheckBox();
			this.NewFolderGroupBox.SuspendLayout();
			this.FilePathGroupBox.SuspendLayout();
			this.PanelNameGroupBox.SuspendLayout();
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
			// PanelNameGroupBox
			// 
			this.PanelNameGroupBox.Controls.Add(this.PanelLabel);
			this.PanelNameGroupBox.Location = new System.Drawing.Point(10, 10);
			this.PanelNameGroupBox.Name = "PanelNameGroupBox";
			this.PanelNameGroupBox.Size = new System.Drawing.Size(359, 40);
			this.PanelNameGroupBox.TabIndex = 0;
			this.PanelNameGroupBox.TabStop = false;
			this.PanelNameGroupBox.Text = "Dateiablage";
			// 
			// PanelLabel
			// 
			this.PanelLabel.Location = new System.Drawing.Point(5, 16);
			this.PanelLabel.Name = "PanelLabel";
			this.PanelLabel.Size = new System.Drawing.Size(347, 21);
			this.PanelLabel.TabIndex = 0;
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
			// NewFolderForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(374, 337);
			this.Controls.Add(this.NoFileDescriptionsCheckBox);
			this.Controls.Add(this.DescriptionGroupBox);
			this.Controls.Add(this.PanelNameGroupBox);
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
			this.PanelNameGroupBox.ResumeLayout(false);
			this.DescriptionGroupBox.ResumeLayout(false);
			this.DescriptionGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
