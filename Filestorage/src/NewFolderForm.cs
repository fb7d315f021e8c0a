/*
 * Runs the dialog for naming a new folder. The caller sets DragMode and DropedFolder, then calls
 * one of the SetForm overloads. SetForm loads the captions, shows the owner's display name, and
 * shows the target position built from a folder id. In drag mode it also fills in the folder name
 * and locks it. On OK, a name containing a slash or backslash is refused and the dialog stays
 * open. Otherwise the description loses its line breaks, the checkbox value is copied to the
 * static NoFileDescriptionEntering, and the form is hidden so the caller can read the public text
 * boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Filestorage
{
	/// <summary>
	/// Neuen Ordner erstellen.
	/// </summary>
	public class NewFolderForm : Form
	{

		/// <summary>
		/// Only SetForm reads DropedFolder and DragMode, so both must be set before it is called.
		/// </summary>
		public string DropedFolder = "";
		public bool DragMode = false;
		private System.ComponentModel.IContainer components;

		private CheckBox NoFileDescriptionsCheckBox;
		private GroupBox DescriptionGroupBox;
		private Label FileStorageLabel;
		public TextBox DescriptionTextBox;
		private GroupBox FileStorageNameGroupBox;
		public TextBox NewFolderNameTextBox;
		public TextBox FilePathTextBox;
		private GroupBox FilePathGroupBox;
		private GroupBox NewFolderGroupBox;
		private Button DismissButton;
		private Button OKButton;
		/// <summary>
		/// This is static, so callers can read the last choice without a reference to the form.
		/// Only OKButtonClick writes it.
		/// </summary>
		public static bool NoFileDescriptionEntering;

		public NewFolderForm()
		{
			InitializeComponent();
			// On MacOS the window is made 30 pixels taller than the designed size.
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS")) {
				Size = new Size(Size.Width, Size.Height + 30);
			}
		}

		/// <summary>
		/// Setzt den Dialog zusammen.
		/// </summary>
		public void SetForm(string FolderId)
		{
			// Ressourcen bereitstellen
			Webweaver.WebweaverResourcesClass WebweaverRes = new Webweaver.WebweaverResourcesClass(typeof(Filestorage.NewFolderForm));
			FileStorageNameGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.FileStorageNameGroupBox.Text");
			FilePathGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");
			NewFolderGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");
			DescriptionGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");
			NoFileDescriptionsCheckBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");
			OKButton.Text = WebweaverRes.GetString("OKButton.Text");
			DismissButton.Text = WebweaverRes.GetString("DismissButton.Text");
			this.Text = WebweaverRes.GetString("Filestorage.NewFolderFormTitle.Text");

			//Zusammensetzen der Dateiposition aus der Ordner-Id(FID) 
			string FilePath = ""; 
				string id = FolderId;
				string[] FileStorageFilePath;
				FileStorageFilePath = id.Split('/');
				NewFolderNameTextBox.Focus();
				// Segment 0 is skipped. Each later segment adds the text after its first comma, or
				// the whole segment when it has no comma, because IndexOf returns -1 and -1+1 is
				// 0. For example, "root/1,Docs/2,Old" gives "/Docs/Old". An id without '/' yields
				// "", which is shown as "/".
				for (int j = 1; j <= FileStorageFilePath.Length - 1; j++) {
					FilePath = FilePath + "/" + FileStorageFilePath[j].Substring(FileStorageFilePath[j].IndexOf(",") + 1);
				}
			if(FilePath.Equals("")) {
				FilePath = "/";
			}
			FilePathTextBox.Text = FilePath;

			// FileStorageLabel erstellen
			//Plugin.PluginClass.FileStorageForm.SelectedFolderLogin beinhaltet den Filestorage-Besitzer
			if (Plugin.PluginClass.FileStorageForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
				FileStorageLabel.Text = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
			} else {
				//für alle Institutionen, die der User angehört wird getestet ob die übereinstimmen 
				// -> wenn dies so ist dann übernehme den Anzeigenamen dieser Institution
				for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++) {
					// If no institution login matches, the label keeps its earlier text. If
					// several match, the last one wins.
					Webweaver.MemberOfInstitutionEntryClass InstitutionEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
					if (InstitutionEntry.Login.Equals(Plugin.PluginClass.FileStorageForm.SelectedFolderLogin)) {
						FileStorageLabel.Text = InstitutionEntry.FullName;
					}
				}
			}

			// Dateibeschreibungen bei Dragop. nicht abfragen
			if (DragMode.Equals(true)) {
				// The checkbox starts disabled and can be used only in drag mode. The read-only
				// name is also left out of the tab order, so input focus goes to the description.
				NoFileDescriptionsCheckBox.Enabled = true;
				NewFolderNameTextBox.Text = DropedFolder;
				NewFolderNameTextBox.ReadOnly = true;
				NewFolderNameTextBox.TabStop = false;
                DescriptionTextBox.Focus();
			}

		}
		/// <summary>
		/// This overload matches the first except that the owner login is passed in instead of
		/// being read from the plug-in's form, so changes must be made to both.
		/// </summary>
		public void SetForm(string FolderId, string FolderLogin)
		{
			// Ressourcen bereitstellen
			Webweaver.WebweaverResourcesClass WebweaverRes = new Webweaver.WebweaverResourcesClass(typeof(Filestorage.NewFolderForm));
			FileStorageNameGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.FileStorageNameGroupBox.Text");
			FilePathGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");
			NewFolderGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");
			DescriptionGroupBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");
			NoFileDescriptionsCheckBox.Text = WebweaverRes.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");
			OKButton.Text = WebweaverRes.GetString("OKButton.Text");
			DismissButton.Text = WebweaverRes.GetString("DismissButton.Text");
			this.Text = WebweaverRes.GetString("Filestorage.NewFolderFormTitle.Text");

			//Zusammensetzen der Dateiposition aus der Ordner-Id(FID) 
			string FilePath = "";
			string id = FolderId;
			string[] FileStorageFilePath;
			FileStorageFilePath = id.Split('/');
			NewFolderNameTextBox.Focus();
			for (int j = 1; j <= FileStorageFilePath.Length - 1; j++) {
				FilePath = FilePath + "/" + FileStorageFilePath[j].Substring(FileStorageFilePath[j].IndexOf(",") + 1);
			}
			if (FilePath.Equals("")) {
				FilePath = "/";
			}
			FilePathTextBox.Text = FilePath;

			// FileStorageLabel erstellen
			//FolderLogin beinhaltet den Filestorage-Besitzer
			if (FolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
				FileStorageLabel.Text = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
			} else {
				//für alle Institutionen, die der User angehört wird getestet ob die übereinstimmen 
				// -> wenn dies so ist dann übernehme den Anzeigenamen dieser Institution
				for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; i++) {
					Webweaver.MemberOfInstitutionEntryClass InstitutionEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
					if (InstitutionEntry.Login.Equals(FolderLogin)) {
						FileStorageLabel.Text = InstitutionEntry.FullName;
					}
				}
			}

			// Dateibeschreibungen bei Dragop. nicht abfragen
			if (DragMode.Equals(true)) {
				NoFileDescriptionsCheckBox.Enabled = true;
				NewFolderNameTextBox.Text = DropedFolder;
				NewFolderNameTextBox.ReadOnly = true;
				NewFolderNameTextBox.TabStop = false;
                DescriptionTextBox.Focus();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// OK and Dismiss carry the OK and Cancel dialog results and are the form's Accept and
		/// Cancel buttons, so Enter and Escape trigger them.
		/// </summary>
		private void InitializeComponent()
		{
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
			NewFolderGroupBox.SuspendLayout();
			FilePathGroupBox.SuspendLayout();
			FileStorageNameGroupBox.SuspendLayout();
			DescriptionGroupBox.SuspendLayout();
			this.SuspendLayout();

			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(59, 306);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(82, 23);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);

			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(232, 306);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(79, 23);
			this.DismissButton.TabIndex = 4;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);

			this.NewFolderGroupBox.Controls.Add(this.NewFolderNameTextBox);
			this.NewFolderGroupBox.Location = new System.Drawing.Point(10, 115);
			this.NewFolderGroupBox.Name = "NewFolderGroupBox";
			this.NewFolderGroupBox.Size = new System.Drawing.Size(359, 51);
			this.NewFolderGroupBox.TabIndex = 0;
			this.NewFolderGroupBox.TabStop = false;
			this.NewFolderGroupBox.Text = "Neues Verzeichnis";
			
			this.NewFolderNameTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.NewFolderNameTextBox.Location = new System.Drawing.Point(6, 19);
			this.NewFolderNameTextBox.Name = "NewFolderNameTextBox";
			this.NewFolderNameTextBox.Size = new System.Drawing.Size(347, 20);
			this.NewFolderNameTextBox.TabIndex = 0;

			this.FilePathGroupBox.Controls.Add(this.FilePathTextBox);
			this.FilePathGroupBox.Location = new System.Drawing.Point(10, 56);
			this.FilePathGroupBox.Name = "FilePathGroupBox";
			this.FilePathGroupBox.Size = new System.Drawing.Size(359, 53);
			this.FilePathGroupBox.TabIndex = 0;
			this.FilePathGroupBox.TabStop = false;
			this.FilePathGroupBox.Text = "Position";
			
			this.FilePathTextBox.Location = new System.Drawing.Point(6, 19);
			this.FilePathTextBox.Name = "FilePathTextBox";
			this.FilePathTextBox.ReadOnly = true;
			this.FilePathTextBox.Size = new System.Drawing.Size(347, 20);
			this.FilePathTextBox.TabIndex = 0;
			this.FilePathTextBox.TabStop = false;

			this.FileStorageNameGroupBox.Controls.Add(this.FileStorageLabel);
			this.FileStorageNameGroupBox.Location = new System.Drawing.Point(10, 10);
			this.FileStorageNameGroupBox.Name = "FileStorageNameGroupBox";
			this.FileStorageNameGroupBox.Size = new System.Drawing.Size(359, 40);
			this.FileStorageNameGroupBox.TabIndex = 0;
			this.FileStorageNameGroupBox.TabStop = false;
			this.FileStorageNameGroupBox.Text = "Dateiablage";
			
			this.FileStorageLabel.Location = new System.Drawing.Point(5, 16);
			this.FileStorageLabel.Name = "FileStorageLabel";
			this.FileStorageLabel.Size = new System.Drawing.Size(347, 21);
			this.FileStorageLabel.TabIndex = 0;

			this.DescriptionTextBox.AcceptsReturn = true;
			this.DescriptionTextBox.Location = new System.Drawing.Point(6, 19);
			this.DescriptionTextBox.Multiline = true;
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.DescriptionTextBox.Size = new System.Drawing.Size(347, 73);
			this.DescriptionTextBox.TabIndex = 1;

			this.DescriptionGroupBox.Controls.Add(this.DescriptionTextBox);
			this.DescriptionGroupBox.Location = new System.Drawing.Point(10, 172);
			this.DescriptionGroupBox.Name = "DescriptionGroupBox";
			this.DescriptionGroupBox.Size = new System.Drawing.Size(359, 98);
			this.DescriptionGroupBox.TabIndex = 1;
			this.DescriptionGroupBox.TabStop = false;
			this.DescriptionGroupBox.Text = "Beschreibung";

			this.NoFileDescriptionsCheckBox.Enabled = false;
			this.NoFileDescriptionsCheckBox.Location = new System.Drawing.Point(16, 276);
			this.NoFileDescriptionsCheckBox.Name = "NoFileDescriptionsCheckBox";
			this.NoFileDescriptionsCheckBox.Size = new System.Drawing.Size(346, 24);
			this.NoFileDescriptionsCheckBox.TabIndex = 2;
			this.NoFileDescriptionsCheckBox.Text = "Keine Dateibeschreibungen abfragen";
			this.NoFileDescriptionsCheckBox.UseVisualStyleBackColor = true;
			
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
			NewFolderGroupBox.ResumeLayout(false);
			NewFolderGroupBox.PerformLayout();
			FilePathGroupBox.ResumeLayout(false);
			FilePathGroupBox.PerformLayout();
			FileStorageNameGroupBox.ResumeLayout(false);
			DescriptionGroupBox.ResumeLayout(false);
			DescriptionGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		
		void OKButtonClick(object sender, EventArgs e)
		{
			Webweaver.WebweaverResourcesClass WebweaverRes;
			// Setting DialogResult to None cancels the OK result the button would give, so the
			// form stays open for a new name.
			if (NewFolderNameTextBox.Text.Contains("\\") || NewFolderNameTextBox.Text.Contains("/")) {
				WebweaverRes = new Webweaver.WebweaverResourcesClass(typeof(NewFolderForm));

				MessageBox.Show(WebweaverRes.GetString("Filestorage.NewFolderForm.BadFoldername.Text"), 
				                WebweaverRes.GetString("Filestorage.NewFolderForm.BadFoldername.Title"), 
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
			} else {
				// neue Zeilenumbrüche aus der Dateibeschreibung entfernen
				string _DescriptionText = DescriptionTextBox.Text;
				string _DescriptionText2 = "";
				// Every CR and LF is dropped, and the lines are joined directly. For example,
				// "a\r\nb" becomes "ab".
				for (int j = 0; j <= _DescriptionText.Length - 1; j++) {
					char c = _DescriptionText[j];
					if (!c.Equals('\n') && !c.Equals('\r')) {
						_DescriptionText2 = _DescriptionText2 + _DescriptionText[j];
					}
				}
				DescriptionTextBox.Text = _DescriptionText2; 
				NoFileDescriptionEntering = NoFileDescriptionsCheckBox.Checked;
				// In this branch the button's OK result stands, unlike the refused-name case
				// above.
				this.Visible = false;
			}

		}
		void DismissButtonClick(object sender, EventArgs e)
		{
			// Dismiss only hides the form. The button itself carries the Cancel result.
			this.Visible = false;
		}
	}
}
