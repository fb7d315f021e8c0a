/*
 * A dialog that shows a file or folder name read-only and lets the user type or edit its
 * description. A caller must call one of the three SetForm overloads after construction and before
 * showing the form. Each overload loads label texts through the resource manager and builds the
 * displayed name. Stored descriptions are shown with each '\n' turned into Environment.NewLine and
 * each '\r' dropped. When OK is clicked, every line break is stripped out again, so the caller
 * reads a single-line description back from DescriptionTextBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Filestorage
{
	public class EnterDescription : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Static, so its value is shared by every instance and outlives each dialog. In this class
		/// it is written only by the checkbox handler.
		/// </summary>
		public static bool EnterNoFurtherDescriptionsthisUploadSession;
		
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.CheckBox NoFurtherDescriptionThisUploadSessionCheckBox;
		private System.Windows.Forms.Button CancelUploadButton;
		private System.Windows.Forms.TextBox FileNameTextBox;
		private System.Windows.Forms.GroupBox FileNameGroupBox;
		public System.Windows.Forms.TextBox DescriptionTextBox;
		private System.Windows.Forms.GroupBox DescriptionGroupBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		
		public EnterDescription()
		{
			
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Upload mode: shows only the last part of the local path, so "C:\tmp\a.txt" displays as
		/// "a.txt". The checkbox and the Dismiss button keep their designer visibility.
		/// </summary>
		public void SetForm(string FilePath)
		{
			
			Webweaver.WebweaverResourcesClass objResourceManager;
			objResourceManager = new Webweaver.WebweaverResourcesClass(typeof(EnterDescription));
			//show section for entering new descriptions
			FileNameGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBox.Text");
			DescriptionGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			NoFurtherDescriptionThisUploadSessionCheckBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.NoFurtherDescriptionThisUploadSessionCheckBox.Text");
			OKButton.Text = objResourceManager.GetString("OKButton.Text");
			DismissButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			CancelUploadButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			this.Text = objResourceManager.GetString("Filestorage.EnterDescriptionTitleNormal.Text");
			FileNameTextBox.Text = System.IO.Path.GetFileName(FilePath);
			
		}
		/// <summary>
		/// Edit mode for a file. The description comes from a matching FileEntry, or from
		/// OldDescription when no entry matches. OldDescription must not be null, because Equals is
		/// called on it.
		/// </summary>
		public void SetForm(string FileId, string OldDescription)
		{
			Webweaver.WebweaverResourcesClass objResourceManager;
			objResourceManager = new Webweaver.WebweaverResourcesClass(typeof(EnterDescription));
			//show section for entering new descriptions
			DescriptionGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			NoFurtherDescriptionThisUploadSessionCheckBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.NoFurtherDescriptionThisUploadSessionCheckBox.Text");
			
			DismissButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			CancelUploadButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			DismissButton.Visible = false;
			// On MacOS or UNIX the form grows 30 pixels taller and the calling thread pauses 400
			// ms before going on.
			if ((Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS") == true || Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX") == true))
			{
				this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 30);
				System.Threading.Thread.Sleep(400);
			}
			
			NoFurtherDescriptionThisUploadSessionCheckBox.Visible = false;
			//look if description exists in WebweaverFileInformation
			int i;
			FileEntry FileEntry = null;
			// An entry matches on both id and the login of the selected root folder. If several
			// match, the last one enumerated wins.
			foreach (FileEntry f in WebweaverFileInformation.AllFileEntries.Values)
			{
				if (f.Id.Equals(FileId) && f.Login.Equals(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin))
				{
					FileEntry = f;
				}
			}
			// With no stored text and no entry, the form behaves like upload mode: it shows the
			// plain file name and the normal title, and returns early.
			if (OldDescription.Equals("") && (FileEntry == null))
			{
				//enter new descriptions
				FileNameGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBox.Text");
				DescriptionGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
				OKButton.Text = objResourceManager.GetString("OKButton.Text");
				DismissButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
				CancelUploadButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
				this.Text = objResourceManager.GetString("Filestorage.EnterDescriptionTitleNormal.Text");
				FileNameTextBox.Text = System.IO.Path.GetFileName(FileId);
				return;
			}
			string OldText = "";
			
			if (FileEntry == null)
			{
				//from attribute
				OldText = OldDescription;
				FileNameTextBox.Text = System.IO.Path.GetFileName(FileId);
			}
			else
			{
				//from files.xml
				OldText = FileEntry.Description;
				string PathName = "";
				string[] Paths;

				// Builds the displayed path from the middle segments, keeping only the text after
				// each segment's first comma. Example: "root/1,docs/2,sub/3,a.txt" gives
				// "/docs/sub", then "a.txt" after the last comma, which displays as
				// "/docs/sub/a.txt". A segment without a comma is kept whole, because IndexOf
				// returns -1 and -1 + 1 is 0.
				Paths = FileId.Split(new Char[] {'/'});
				for (i = 1; i <= Paths.Length - 2; i++)
				{
					PathName = PathName + "/" + Paths[i].Substring(Paths[i].IndexOf(",") + 1);
				}
				// An id with no middle segments leaves PathName empty. Setting it to "/" avoids a
				// double slash, so the result is "/a.txt".
				if (PathName.Equals(""))
				{
					PathName = "/";
				}
				if (PathName.Equals("/"))
				{
					FileNameTextBox.Text = PathName + FileId.Substring(FileId.LastIndexOf(',') + 1);
				}
				else
				{
					FileNameTextBox.Text = PathName + "/" + FileId.Substring(FileId.LastIndexOf(',') + 1);
				}
				this.Text = objResourceManager.GetString("Filestorage.EnterDescriptionTitleChangeDesription.Text");
				FileNameGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBoxChangeDescription.Text");
			}
			
			string RealText = "";
			int a;
			// Normalises line breaks for the multiline box. Example: "a\r\nb" becomes "a",
			// Environment.NewLine, "b", and a lone '\r' is removed.
			for (a = 0; a <= OldText.Length - 1; a++)
			{
				if (OldText[a].Equals('\n'))
				{
					RealText += Environment.NewLine;
				}
				else if (!OldText[a].Equals('\r'))
				{
					RealText += OldText[a].ToString();
				}
			}
			DescriptionTextBox.Text = RealText;
			
		}
		/// <summary>
		/// Edit mode for a folder. The FolderMode argument is not read and only selects this
		/// overload. A FolderEntry matching the id and the login must exist, since its Description
		/// and Id are read without a null check.
		/// </summary>
		public void SetForm(string FolderId, string OldDescription, bool FolderMode)
		{
			Webweaver.WebweaverResourcesClass objResourceManager;
			objResourceManager = new Webweaver.WebweaverResourcesClass(typeof(EnterDescription));
			//show section for entering new descriptions
			DescriptionGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DescriptionGroupBox.Text");
			
			DismissButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.DismissButton.Text");
			CancelUploadButton.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.CancelUploadButton.Text");
			DismissButton.Visible = false;
			if ((Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS") == true || Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX") == true))
			{
				this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 30);
				System.Threading.Thread.Sleep(400);
			}
			
			//look if description exists in WebweaverFileInformation
			int i;
			FolderEntry FolderEntry = null;
			foreach (FolderEntry f in WebweaverFileInformation.AllFolderEntries.Values)
			{
				if (f.Id.Equals(FolderId) && f.Login.Equals(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin))
				{
					FolderEntry = f;
				}
			}
			
			string OldText = "";
			
			//from folders.xml
			OldText = FolderEntry.Description;
			string PathName = "";
			string[] Paths;
			
			// Splits FolderEntry.Id but takes the last segment from FolderId. These two are equal
			// because the entry was matched on that id.
			Paths = FolderEntry.Id.Split(new Char[] {'/'});
			for (i = 1; i <= Paths.Length - 2; i++)
			{
				PathName = PathName + "/" + Paths[i].Substring(Paths[i].IndexOf(",") + 1);
			}
			if (PathName.Equals(""))
			{
				PathName = "/";
			}
			if (PathName.Equals("/"))
			{
				FileNameTextBox.Text = PathName + FolderId.Substring(FolderId.LastIndexOf(',') + 1);
			}
			else
			{
				FileNameTextBox.Text = PathName + "/" + FolderId.Substring(FolderId.LastIndexOf(',') + 1);
			}
			this.Text = objResourceManager.GetString("Filestorage.EnterDescriptionFormTitle.FolderMode");
			FileNameGroupBox.Text = objResourceManager.GetString("Filestorage.EnterDescriptionForm.FileNameGroupBoxChangeDescription.Text");
			
			string RealText = "";
			int a;
			for (a = 0; a <= OldText.Length - 1; a++)
			{
				if (OldText[a].Equals('\n'))
				{
					RealText += Environment.NewLine;
				}
				else if (!OldText[a].Equals('\r'))
				{
					RealText += OldText[a].ToString();
				}
			}
			DescriptionTextBox.Text = RealText;
			
		}

		/// <summary>
		/// Hides the form and removes every '\r' and '\n' without putting a space in their place,
		/// so "a\r\nb" is stored as "ab". The designer gives this button DialogResult.OK, which is
		/// what ShowDialog returns to the caller.
		/// </summary>
		private void OKButtonClick(Object sender, EventArgs e)
		{
			this.Visible = false;
			string NewDescription = DescriptionTextBox.Text;
			string AdaptedDescription = "";
			int i;
			for (i = 0; i <= NewDescription.Length - 1; i++)
			{
				if (!NewDescription[i].Equals('\n') && !NewDescription[i].Equals('\r'))
				{
					AdaptedDescription = AdaptedDescription + NewDescription[i].ToString();
				}
			}
			DescriptionTextBox.Text = AdaptedDescription;
		}
		
		/// <summary>
		/// The designer gives this button DialogResult.Cancel, which lets the caller tell a skip
		/// from OK or Abort.
		/// </summary>
		private void DismissButtonClick(Object sender, EventArgs e)
		{
			this.Visible = false;
		}
		
		/// <summary>
		/// Returns DialogResult.Abort. Because this is the form's CancelButton, pressing Escape
		/// ends the dialog the same way.
		/// </summary>
		private void CancelUploadButtonClick(Object sender, EventArgs e)
		{
			this.Visible = false;
		}
		
		/// <summary>
		/// Copies the checkbox state into the static flag, so the choice can still be read after
		/// the dialog is gone.
		/// </summary>
		private void NoFurtherDescriptionThisUploadSessionCheckBoxCheckedChanged(Object sender, EventArgs e)
		{
			if (NoFurtherDescriptionThisUploadSessionCheckBox.Checked.Equals(true))
			{
				EnterNoFurtherDescriptionsthisUploadSession = true;
			}
			else
			{
				EnterNoFurtherDescriptionsthisUploadSession = false;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout with default texts that SetForm replaces. DismissButton starts hidden,
		/// Enter triggers OK, and the form opens centred on its parent.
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
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(32, 189);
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
			this.DismissButton.Location = new System.Drawing.Point(142, 189);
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
			this.CancelUploadButton.Location = new System.Drawing.Point(252, 189);
			this.CancelUploadButton.Name = "CancelUploadButton";
			this.CancelUploadButton.Size = new System.Drawing.Size(93, 23);
			this.CancelUploadButton.TabIndex = 4;
			this.CancelUploadButton.Text = "Abbrechen";
			this.CancelUploadButton.UseVisualStyleBackColor = true;
			this.CancelUploadButton.Click += new System.EventHandler(this.CancelUploadButtonClick);
			// 
			// NoFurtherDescriptionThisUploadSessionCheckBox
			// 
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Location = new System.Drawing.Point(20, 158);
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Name = "NoFurtherDescriptionThisUploadSessionCheckBox";
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Size = new System.Drawing.Size(351, 24);
			this.NoFurtherDescriptionThisUploadSessionCheckBox.TabIndex = 5;
			this.NoFurtherDescriptionThisUploadSessionCheckBox.Text = "keine weiteren Beschreibungen für diesen Upload-Vorgang";
			this.NoFurtherDescriptionThisUploadSessionCheckBox.UseVisualStyleBackColor = true;
			this.NoFurtherDescriptionThisUploadSessionCheckBox.CheckedChanged += new System.EventHandler(this.NoFurtherDescriptionThisUploadSessionCheckBoxCheckedChanged);
			// 
			// EnterDescription
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CancelUploadButton;
			this.ClientSize = new System.Drawing.Size(379, 224);
			this.Controls.Add(this.NoFurtherDescriptionThisUploadSessionCheckBox);
			this.Controls.Add(this.CancelUploadButton);
			this.Controls.Add(this.FileNameGroupBox);
			this.Controls.Add(this.DescriptionGroupBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EnterDescription";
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
