/*
 * A dialog that collects or edits a description for a new upload, an existing file or a folder,
 * with its texts taken from localized resources. Callers first pick one of three SetForm
 * overloads. The one-argument form fills the new-upload layout with the session checkbox. The
 * two-argument form looks up a file entry in the panel's file list, and the three-argument form
 * looks up a folder entry. Both lookups turn the stored id into a readable path and convert stored
 * line breaks for the multiline box, while the button handlers hide the form and each button's
 * DialogResult ends the dialog.
 */
namespace Panel
{
	using System;
	using System.Threading;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Webweaver;
	using Webweaver.Utility;

	public class EnterDescriptionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared by every instance and written only by the checkbox handler, at the moment the box
		/// is toggled, so it keeps the last checked state even if the upload is then cancelled.
		/// </summary>
		public static bool EnterNoFurtherDescriptionsthisUploadSession=false;

		public CheckBox NoFurtherDescriptionThisUploadSessionCheckBox;
		private System.Windows.Forms.Button CancelUploadButton;
		private System.Windows.Forms.TextBox FileNameTextBox;
		private System.Windows.Forms.GroupBox FileNameGroupBox;
		public System.Windows.Forms.TextBox DescriptionTextBox;
		private System.Windows.Forms.GroupBox DescriptionGroupBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;

		private System.ComponentModel.IContainer components = null;

		public EnterDescriptionForm()
		{
			this.InitializeComponent();

			// OSVersion is compared exactly against "MacOS" and "UNIX", and only those values make
			// the form 50 pixels taller than its designer size.
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS") || MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX"))
			{
				this.Size=new Size(this.Size.Width,this.Size.Height+50);
			}
		}

		public void SetForm(string FilePath)
		{
			// A resource reader keyed to this form type is built on each call, and every visible
			// text below is looked up through it.
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(EnterDescriptionForm));

			this.FileNameGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBox.Text");
			this.DescriptionGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.NoFurtherDescriptionThisUploadSessionCheckBox.Text");
			this.OKButton.Text=WebweaverResources.GetString("OKButton.Text");
			this.DismissButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			this.CancelUploadButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			this.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionTitleNormal.Text");

			// Only the last part of the local path is shown, so "C:\data\report.txt" displays as
			// "report.txt".
			this.FileNameTextBox.Text=System.IO.Path.GetFileName(FilePath);

			this.NoFurtherDescriptionThisUploadSessionCheckBox.Visible=true;			 
		}

		public void SetForm(string FileId, string OldDescription)
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(EnterDescriptionForm));

			this.DescriptionGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.NoFurtherDescriptionThisUploadSessionCheckBox.Text");
			this.DismissButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			this.CancelUploadButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");

			this.NoFurtherDescriptionThisUploadSessionCheckBox.Visible=false;
			this.DismissButton.Visible=false;

			FileEntryClass CurrentFileEntry=null;

			// The loop has no break, so if several entries match both the id and the selected
			// login, the last one wins; with no match the entry stays null.
			for(int i=0;i<=Plugin.PluginClass.PanelForm.FileInformation.AllFiles.Count-1;i++)
			{
				FileEntryClass CompareFileEntry=(FileEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFiles[i];

				if(CompareFileEntry.Id.Equals(FileId) && CompareFileEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
				{
					CurrentFileEntry=CompareFileEntry;
				}
			}			
			
			// With an empty old description and no known entry, the dialog falls back to the
			// new-upload texts and shows the id through Path.GetFileName.
			if(OldDescription.Equals("") && CurrentFileEntry==null)
			{
				this.FileNameGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBox.Text");
				this.DescriptionGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
				this.OKButton.Text=WebweaverResources.GetString("OKButton.Text");
				this.DismissButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
				this.CancelUploadButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
				this.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionTitleNormal.Text");

				this.FileNameTextBox.Text=System.IO.Path.GetFileName(FileId); 
			}
			else
			{
				string OldTextOfBox="";
			
				// An unknown entry with a given description still shows that description, but
				// keeps the new-upload title and group texts.
				if(CurrentFileEntry==null)
				{
					OldTextOfBox=OldDescription;
					this.FileNameTextBox.Text=System.IO.Path.GetFileName(FileId);
				}
				else
				{
					OldTextOfBox=CurrentFileEntry.Description;

					string Folders="";
			
					// Segments 0 and 1 and the last segment are skipped, and each remaining
					// segment adds the text after its first comma. Example:
					// "a/b/1,Docs/2,Work/7,report.txt" gives "/Docs/Work", and the name is the
					// text after the id's last comma, so the display is "/Docs/Work/report.txt".
					string[] oldpaths=FileId.Split('/');

					for (int i=2;i<=oldpaths.Length-2;i++)
					{
						Folders=Folders+"/"+oldpaths[i].Substring(oldpaths[i].IndexOf(",")+1);
					}

					// Ids with fewer than four segments have no folder part, so the entry is shown
					// under the root.
					if(Folders.Equals(""))
					{
						Folders="/";
					}

					// The root case skips the extra separator, giving "/report.txt" rather than
					// "//report.txt".
					if(Folders.Equals("/"))
					{
						this.FileNameTextBox.Text=Folders+FileId.Substring(FileId.LastIndexOf(',')+1);
					}
					else
					{					
						this.FileNameTextBox.Text=Folders+"/"+FileId.Substring(FileId.LastIndexOf(',')+1);
					}								

					this.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionTitleChangeDesription.Text");
					this.FileNameGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBoxChangeDescription.Text");
				}
			
				string TextForBox="";

				// Each '\n' becomes Environment.NewLine and each '\r' is dropped, so "a\r\nb" and
				// "a\nb" both become "a", a platform line break, and "b" in the multiline box.
				for (int i=0;i<=OldTextOfBox.Length-1;i++)
				{
					if(OldTextOfBox[i].Equals('\n'))
					{
						TextForBox=TextForBox+Environment.NewLine;					
					}
					else
					{
						if(!OldTextOfBox[i].Equals('\r'))
						{
							TextForBox=TextForBox+OldTextOfBox[i];
						}
					}
				}

				this.DescriptionTextBox.Text=TextForBox;			
			}
		}

		/// <summary>
		/// Folder variant: a folder with this id and the selected login must be present in
		/// AllFolders, because the entry is dereferenced below without a null check.
		/// </summary>
		public void SetForm(string FolderId, string OldDescription, bool FolderMode)
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(EnterDescriptionForm));

			this.DescriptionGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			this.DismissButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			this.CancelUploadButton.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			this.DismissButton.Visible=false;

			if(MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS") || MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX"))
			{
				// Each call adds another 30 pixels on top of the constructor's 50, so after one
				// call the form is 80 pixels taller than its designer size.
				this.Size=new Size(this.Size.Width,this.Size.Height+30);
				System.Threading.Thread.Sleep(400);
			}

			FolderEntryClass CurrentFolderEntry=null;

			// Same last-match lookup as the file variant, here over AllFolders.
			for (int i=0;i<=Plugin.PluginClass.PanelForm.FileInformation.AllFolders.Count-1;i++)
			{
				FolderEntryClass CompareFolderEntry=(FolderEntryClass)Plugin.PluginClass.PanelForm.FileInformation.AllFolders[i];

				if(CompareFolderEntry.Id.Equals(FolderId) && CompareFolderEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin))
				{
					CurrentFolderEntry=CompareFolderEntry;
				}
			}

			string OldTextOfBox="";

			OldTextOfBox=CurrentFolderEntry.Description;
	
			string Folders="";
			
			// The entry's id equals FolderId after the match, so the segment and root rules give
			// the same display as the file variant.
			string[] oldpaths=CurrentFolderEntry.Id.Split('/');

			for (int i=2;i<=oldpaths.Length-2;i++)
			{
				Folders=Folders+"/"+oldpaths[i].Substring(oldpaths[i].IndexOf(",")+1);
			}

			if(Folders.Equals(""))
			{
				Folders="/";
			}

			if(Folders.Equals("/"))
			{
				this.FileNameTextBox.Text=Folders+FolderId.Substring(FolderId.LastIndexOf(',')+1);
			}
			else
			{					
				this.FileNameTextBox.Text=Folders+"/"+FolderId.Substring(FolderId.LastIndexOf(',')+1);
			}								

			this.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionFormTitle.FolderMode");
			this.FileNameGroupBox.Text=WebweaverResources.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBoxChangeDescription.Text");
			
			string TextForBox="";

			// Same line-break conversion as the file variant.
			for (int i=0;i<=OldTextOfBox.Length-1;i++)
			{
				if(OldTextOfBox[i].Equals('\n'))
				{
					TextForBox=TextForBox+Environment.NewLine;					
				}
				else
				{
					if(!OldTextOfBox[i].Equals('\r'))
					{
						TextForBox=TextForBox+OldTextOfBox[i];
					}
				}
			}

			this.DescriptionTextBox.Text=TextForBox;			
		}

		/// <summary>
		/// Hiding the form is the only step the shown code needs here; the OK DialogResult on the
		/// button is what ends ShowDialog.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			this.Visible=false;

			string s=this.DescriptionTextBox.Text;			
			string s2="";

			for (int i=0;i<=s.Length-1;i++)
			{
				if(s[i].Equals((object)10))
				{
				}
				else
				{
					s2=s2+s[i];
				}
			}

			this.DescriptionTextBox.Text=s2;
		}

		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Visible=false;
		}

		/// <summary>
		/// The Abort result set in the designer lets callers tell cancelling the upload apart from
		/// OK.
		/// </summary>
		void CancelUploadButtonClick(object sender, EventArgs e)
		{
			this.Visible=false;			
		}

		void NoFurtherDescriptionThisUploadSessionCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Runs on every toggle, so the static flag mirrors the box at once.
			if(this.NoFurtherDescriptionThisUploadSessionCheckBox.Checked.Equals(true))
			{
				EnterDescriptionForm.EnterNoFurtherDescriptionsthisUploadSession=true;
			}
			else
			{
				EnterDescriptionForm.EnterNoFurtherDescriptionsthisUploadSession=false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// OK returns DialogResult.OK, Dismiss returns Cancel and is also the form's CancelButton,
		/// and CancelUpload returns Abort. Dismiss starts hidden, and the checkbox starts visible.
		/// </summary>
		private void InitializeComponent()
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
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(32, 194);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(87, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(144, 194);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(88, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Überspringen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Visible = false;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			this.DescriptionGroupBox.Controls.Add(this.DescriptionTextBox);
			this.DescriptionGroupBox.Location = new System.Drawing.Point(14, 66);
			this.DescriptionGroupBox.Name = "DescriptionGroupBox";
			this.DescriptionGroupBox.Size = new System.Drawing.Size(359, 92);
			this.DescriptionGroupBox.TabIndex = 1;
			this.DescriptionGroupBox.TabStop = false;
			this.DescriptionGroupBox.Text = "Beschreibung";
			this.DescriptionTextBox.AcceptsReturn = true;
			this.DescriptionTextBox.Location = new System.Drawing.Point(6, 19);
			this.DescriptionTextBox.Multiline = true;
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.DescriptionTextBox.Size = new System.Drawing.Size(347, 67);
			this.DescriptionTextBox.TabIndex = 0;
			this.FileNameGroupBox.Controls.Add(this.FileNameTextBox);
			this.FileNameGroupBox.Location = new System.Drawing.Point(12, 12);
			this.FileNameGroupBox.Name = "FileNameGroupBox";
			this.FileNameGroupBox.Size = new System.Drawing.Size(359, 48);
			this.FileNameGroupBox.TabIndex = 3;
			this.FileNameGroupBox.TabStop = false;
			this.FileNameGroupBox.Text = "Dateiname";
			this.FileNameTextBox.Location = new System.Drawing.Point(6, 16);
			this.FileNameTextBox.Name = "FileNameTextBox";
			this.FileNameTextBox.ReadOnly = true;
			this.FileNameTextBox.Size = new System.Drawing.Size(347, 20);
			this.FileNameTextBox.TabIndex = 0;
			this.CancelUploadButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.CancelUploadButton.Location = new System.Drawing.Point(260, 194);
			this.CancelUploadButton.Name = "CancelUploadButton";
			this.CancelUploadButton.Size = new System.Drawing.Size(93, 23);
			this.CancelUploadButton.TabIndex = 4;
			this.CancelUploadButton.Text = "Abbrechen";
			this.CancelUploadButton.UseVisualStyleBackColor = true;
			this.CancelUploadButton.Click += new System.EventHandler(this.CancelUploadButtonClick);
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Location = new System.Drawing.Point(19, 164);
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Name = "NoFurtherDescriptionThisUploadSessionCheckBox";
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Size = new System.Drawing.Size(351, 24);
			this.NoFurtherDescriptionThisUploadSessionCheckBox.TabIndex = 6;
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Text = "keine weiteren Beschreibungen für diesen Upload-Vorgang";
			this.NoFurtherDescriptionThisUploadSessionCheckBox.UseVisualStyleBackColor = true;
			this.NoFurtherDescriptionThisUploadSessionCheckBox.CheckedChanged += new System.EventHandler(this.NoFurtherDescriptionThisUploadSessionCheckBoxCheckedChanged);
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
	}
}
