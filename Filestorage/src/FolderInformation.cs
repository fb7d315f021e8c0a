/*
 * Shows the properties of one folder in a fixed dialog and lets the user change its description,
 * its read and write flags and its notification settings. After construction, SetForm must run
 * before the form is shown: it looks up the entry matching the given ID and login in the shared
 * folder-entry table, fills the labels and decides which controls are enabled from the user's
 * rights on the selected root folder. It stores the folder ID, the loaded flags and the right
 * level in fields. OKButtonClick, ChangeDescriptionButtonClick and NotificationButtonClick later
 * read those fields to send changes and refresh the modified-by labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Filestorage
{
	/// <summary>
	/// Description of FolderInformation.
	/// </summary>
	public class FolderInformation : Form
	{
		/// <summary>
		/// Holds designer-created components so Dispose can release them; it is never assigned
		/// here, so it stays null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private Label InternalLinkLabel;
		private TextBox InternalLinkTextBox;
		private Button NotificationButton;
		private Label SizeLabel;
		private Label FileStorageLabel;
		private GroupBox FileStorageGroupBox;
		private Label PositionLabel;
		private TextBox PathTextBox;
		private Label DescriptionLabel;
		private TextBox DescriptionTextBox;
		private Button ChangeDescriptionButton;
		private Label CreationUserLabel;
		private Label CreationTimeLabel;
		private Label ModifiedUserLabel;
		private Label ModifiedTimeLabel;
		private CheckBox ReadableCheckBox;
		private CheckBox WriteableCheckBox;
		private Button OKButton;
		private GroupBox MainGroupBox;
		/// <summary>
		/// Copied from the entry only when the user holds files_admin rights on the selected root.
		/// </summary>
		private bool ownerUploadNotificationStatus;
		/// <summary>
		/// Baseline read and write flags as loaded by SetForm; OKButtonClick compares the
		/// checkboxes against them to decide whether a change request is needed.
		/// </summary>
		private bool readableStatus;
		private bool writeableStatus;
		/// <summary>
		/// Set by SetForm and used as the key for every later change request and table lookup.
		/// </summary>
		private string currentFolderId = String.Empty;
		/// <summary>
		/// The loaded description with newlines converted for display; ChangeDescriptionButtonClick
		/// does nothing while the box still equals it.
		/// </summary>
		private string currentDescription = String.Empty;
		/// <summary>
		/// One of "files_admin", "files_write" or "files" from the matching membership; it stays
		/// empty when the selected root is the user's own. NotificationButtonClick reads it.
		/// </summary>
		private string rightInCurrentFolder = String.Empty;
		/// <summary>
		/// Overwritten for every entry scanned in SetForm, so when it is read inside the match
		/// branch it holds the matching entry's creator login.
		/// </summary>
		private string ownerOfCurrentFolder = String.Empty;
		private TextBox URLTextBox;
		private Label URLLabel;

		/// <summary>
		/// Dispose the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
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
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.InternalLinkTextBox = new System.Windows.Forms.TextBox();
			this.InternalLinkLabel = new System.Windows.Forms.Label();
			this.NotificationButton = new System.Windows.Forms.Button();
			this.SizeLabel = new System.Windows.Forms.Label();
			this.WriteableCheckBox = new System.Windows.Forms.CheckBox();
			this.ReadableCheckBox = new System.Windows.Forms.CheckBox();
			this.ModifiedTimeLabel = new System.Windows.Forms.Label();
			this.ModifiedUserLabel = new System.Windows.Forms.Label();
			this.CreationTimeLabel = new System.Windows.Forms.Label();
			this.CreationUserLabel = new System.Windows.Forms.Label();
			this.ChangeDescriptionButton = new System.Windows.Forms.Button();
			this.DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.PathTextBox = new System.Windows.Forms.TextBox();
			this.PositionLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.FileStorageGroupBox = new System.Windows.Forms.GroupBox();
			this.FileStorageLabel = new System.Windows.Forms.Label();
			this.URLTextBox = new System.Windows.Forms.TextBox();
			this.URLLabel = new System.Windows.Forms.Label();
			this.MainGroupBox.SuspendLayout();
			this.FileStorageGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add(this.URLTextBox);
			this.MainGroupBox.Controls.Add(this.URLLabel);
			this.MainGroupBox.Controls.Add(this.InternalLinkTextBox);
			this.MainGroupBox.Controls.Add(this.InternalLinkLabel);
			this.MainGroupBox.Controls.Add(this.NotificationButton);
			this.MainGroupBox.Controls.Add(this.SizeLabel);
			this.MainGroupBox.Controls.Add(this.WriteableCheckBox);
			this.MainGroupBox.Controls.Add(this.ReadableCheckBox);
			this.MainGroupBox.Controls.Add(this.ModifiedTimeLabel);
			this.MainGroupBox.Controls.Add(this.ModifiedUserLabel);
			this.MainGroupBox.Controls.Add(this.CreationTimeLabel);
			this.MainGroupBox.Controls.Add(this.CreationUserLabel);
			this.MainGroupBox.Controls.Add(this.ChangeDescriptionButton);
			this.MainGroupBox.Controls.Add(this.DescriptionTextBox);
			this.MainGroupBox.Controls.Add(this.DescriptionLabel);
			this.MainGroupBox.Controls.Add(this.PathTextBox);
			this.MainGroupBox.Controls.Add(this.PositionLabel);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(306, 514);
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Ordner";
			// 
			// InternalLinkTextBox
			// 
			this.InternalLinkTextBox.Location = new System.Drawing.Point(6, 208);
			this.InternalLinkTextBox.Name = "InternalLinkTextBox";
			this.InternalLinkTextBox.ReadOnly = true;
			this.InternalLinkTextBox.Size = new System.Drawing.Size(294, 20);
			this.InternalLinkTextBox.TabIndex = 7;
			// 
			// InternalLinkLabel
			// 
			this.InternalLinkLabel.Location = new System.Drawing.Point(6, 194);
			this.InternalLinkLabel.Name = "InternalLinkLabel";
			this.InternalLinkLabel.Size = new System.Drawing.Size(294, 11);
			this.InternalLinkLabel.TabIndex = 6;
			this.InternalLinkLabel.Text = "Interner Link:";
			// 
			// NotificationButton
			// 
			this.NotificationButton.Location = new System.Drawing.Point(6, 478);
			this.NotificationButton.Name = "NotificationButton";
			this.NotificationButton.Size = new System.Drawing.Size(146, 23);
			this.NotificationButton.TabIndex = 14;
			this.NotificationButton.Text = "Benachrichtigungen";
			this.NotificationButton.UseVisualStyleBackColor = true;
			this.NotificationButton.Click += new System.EventHandler(this.NotificationButtonClick);
			// 
			// SizeLabel
			// 
			this.SizeLabel.Location = new System.Drawing.Point(6, 171);
			this.SizeLabel.Name = "SizeLabel";
			this.SizeLabel.Size = new System.Drawing.Size(294, 23);
			this.SizeLabel.TabIndex = 5;
			this.SizeLabel.Text = "Größe";
			// 
			// WriteableCheckBox
			// 
			this.WriteableCheckBox.Location = new System.Drawing.Point(6, 448);
			this.WriteableCheckBox.Name = "WriteableCheckBox";
			this.WriteableCheckBox.Size = new System.Drawing.Size(294, 24);
			this.WriteableCheckBox.TabIndex = 13;
			this.WriteableCheckBox.Text = "Schreibrecht";
			this.WriteableCheckBox.UseVisualStyleBackColor = true;
			// 
			// ReadableCheckBox
			// 
			this.ReadableCheckBox.Location = new System.Drawing.Point(6, 418);
			this.ReadableCheckBox.Name = "ReadableCheckBox";
			this.ReadableCheckBox.Size = new System.Drawing.Size(294, 25);
			this.ReadableCheckBox.TabIndex = 12;
			this.ReadableCheckBox.Text = "Leserecht";
			this.ReadableCheckBox.UseVisualStyleBackColor = true;
			// 
			// ModifiedTimeLabel
			// 
			this.ModifiedTimeLabel.Location = new System.Drawing.Point(6, 382);
			this.ModifiedTimeLabel.Name = "ModifiedTimeLabel";
			this.ModifiedTimeLabel.Size = new System.Drawing.Size(294, 23);
			this.ModifiedTimeLabel.TabIndex = 11;
			this.ModifiedTimeLabel.Text = "Geändert am";
			// 
			// ModifiedUserLabel
			// 
			this.ModifiedUserLabel.Location = new System.Drawing.Point(6, 359);
			this.ModifiedUserLabel.Name = "ModifiedUserLabel";
			this.ModifiedUserLabel.Size = new System.Drawing.Size(294, 23);
			this.ModifiedUserLabel.TabIndex = 10;
			this.ModifiedUserLabel.Text = "Geändert von";
			// 
			// CreationTimeLabel
			// 
			this.CreationTimeLabel.Location = new System.Drawing.Point(6, 317);
			this.CreationTimeLabel.Name = "CreationTimeLabel";
			this.CreationTimeLabel.Size = new System.Drawing.Size(294, 23);
			this.CreationTimeLabel.TabIndex = 9;
			this.CreationTimeLabel.Text = "Erstellt am";
			// 
			// CreationUserLabel
			// 
			this.CreationUserLabel.Location = new System.Drawing.Point(6, 294);
			this.CreationUserLabel.Name = "CreationUserLabel";
			this.CreationUserLabel.Size = new System.Drawing.Size(294, 23);
			this.CreationUserLabel.TabIndex = 8;
			this.CreationUserLabel.Text = "Erstellt von";
			// 
			// ChangeDescriptionButton
			// 
			this.ChangeDescriptionButton.Enabled = false;
			this.ChangeDescriptionButton.Location = new System.Drawing.Point(115, 145);
			this.ChangeDescriptionButton.Name = "ChangeDescriptionButton";
			this.ChangeDescriptionButton.Size = new System.Drawing.Size(185, 23);
			this.ChangeDescriptionButton.TabIndex = 4;
			this.ChangeDescriptionButton.Text = "Beschreibung ändern";
			this.ChangeDescriptionButton.UseVisualStyleBackColor = true;
			this.ChangeDescriptionButton.Click += new System.EventHandler(this.ChangeDescriptionButtonClick);
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.AcceptsReturn = true;
			this.DescriptionTextBox.Location = new System.Drawing.Point(6, 82);
			this.DescriptionTextBox.Multiline = true;
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.Size = new System.Drawing.Size(294, 57);
			this.DescriptionTextBox.TabIndex = 3;
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.Location = new System.Drawing.Point(6, 55);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(100, 25);
			this.DescriptionLabel.TabIndex = 2;
			this.DescriptionLabel.Text = "Beschreibung";
			this.DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// PathTextBox
			// 
			this.PathTextBox.Location = new System.Drawing.Point(6, 32);
			this.PathTextBox.Name = "PathTextBox";
			this.PathTextBox.ReadOnly = true;
			this.PathTextBox.Size = new System.Drawing.Size(294, 20);
			this.PathTextBox.TabIndex = 1;
			// 
			// PositionLabel
			// 
			this.PositionLabel.Location = new System.Drawing.Point(6, 16);
			this.PositionLabel.Name = "PositionLabel";
			this.PositionLabel.Size = new System.Drawing.Size(100, 13);
			this.PositionLabel.TabIndex = 0;
			this.PositionLabel.Text = "Postition";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(127, 609);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// FileStorageGroupBox
			// 
			this.FileStorageGroupBox.Controls.Add(this.FileStorageLabel);
			this.FileStorageGroupBox.Location = new System.Drawing.Point(12, 550);
			this.FileStorageGroupBox.Name = "FileStorageGroupBox";
			this.FileStorageGroupBox.Size = new System.Drawing.Size(306, 44);
			this.FileStorageGroupBox.TabIndex = 1;
			this.FileStorageGroupBox.TabStop = false;
			this.FileStorageGroupBox.Text = "Dateiablage";
			// 
			// FileStorageLabel
			// 
			this.FileStorageLabel.Location = new System.Drawing.Point(6, 16);
			this.FileStorageLabel.Name = "FileStorageLabel";
			this.FileStorageLabel.Size = new System.Drawing.Size(294, 23);
			this.FileStorageLabel.TabIndex = 0;
			// 
			// URLTextBox
			// 
			this.URLTextBox.Location = new System.Drawing.Point(6, 257);
			this.URLTextBox.Name = "URLTextBox";
			this.URLTextBox.ReadOnly = true;
			this.URLTextBox.Size = new System.Drawing.Size(294, 20);
			this.URLTextBox.TabIndex = 16;
			// 
			// URLLabel
			// 
			this.URLLabel.Location = new System.Drawing.Point(6, 240);
			this.URLLabel.Name = "URLLabel";
			this.URLLabel.Size = new System.Drawing.Size(294, 14);
			this.URLLabel.TabIndex = 15;
			this.URLLabel.Text = "URL:";
			// 
			// FolderInformation
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(325, 647);
			this.Controls.Add(this.FileStorageGroupBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MainGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FolderInformation";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ordnerinformationen";
			this.MainGroupBox.ResumeLayout(false);
			this.MainGroupBox.PerformLayout();
			this.FileStorageGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// The constructor.
		/// </summary>
		public FolderInformation()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// Adds 30 pixels to the form height when the configured OS version string is "MacOS".
			if (MideTec.WebweaverConfigurationClass.osVersion == "MacOS") {
				Size = new Size(Size.Width, Size.Height + 30);
			}
		}
		
		/// <summary>
		/// Prepare the form.
		/// </summary>
		/// <param name="actualFolderId">The ID of the actual folder.</param>
		/// <param name="actualFolderLogin">The login of the actual folder.</param>
		public void SetForm(string actualFolderId, string actualFolderLogin)
		{
			//Festlegen der Sprache ---
			MainGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.MainGroupBox.Text");
			// Replaces the designer's caption texts with localized strings. The labels are
			// appended to further down, so this must run before the entry's values are added.
			PositionLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.PositionLabel.Text");
			DescriptionLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.DescriptionLabel.Text");
			SizeLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.SizeLabel.Text");
			InternalLinkLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FileInformationForm.InternalLinkLabel.Text") + ":";
			CreationUserLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.CreationUserLabel.Text");
			CreationTimeLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.CreationTimeLabel.Text");
			ModifiedUserLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text");
			ModifiedTimeLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text");
			FileStorageGroupBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.FileStorageGroupBox.Text");
			ReadableCheckBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ReadableCheckBox.Text");
			WriteableCheckBox.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.WriteableCheckBox.Text");
			ChangeDescriptionButton.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ChangeDescriptionButton.Text");
			NotificationButton.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.NotificationButton.Text");
			OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
			this.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationFormTitle.Text");
			currentFolderId = actualFolderId;

			foreach (FolderEntry folderEntry in WebweaverFileInformation.AllFolderEntries.Values) {
				ownerOfCurrentFolder = folderEntry.CreationUser.Login;

				if (folderEntry.Id == actualFolderId && folderEntry.Login == actualFolderLogin) {
					string completeFolderPath = string.Empty;
					// Builds the display path from the ID. Segments after the first have the form
					// prefix,name, and only the part after the first comma is kept. Example:
					// "x/1,Docs/2,Sub" becomes "/Docs/Sub". A segment without a comma gives
					// IndexOf -1, so Substring(0) keeps the whole segment.
					string[] completeFolderPathArray = folderEntry.Id.Split('/');
					for (int i = 1; i < completeFolderPathArray.Length; i++) {
						completeFolderPath = completeFolderPath + "/" + completeFolderPathArray[i].Substring(completeFolderPathArray[i].IndexOf(",") + 1);
					}
					
					// An ID with no '/' yields an empty path, which is shown as the root "/".
					if (String.IsNullOrEmpty(completeFolderPath)) {
						completeFolderPath = "/";
					}
						
					PathTextBox.Text = completeFolderPath;
					// Stored descriptions are converted to the platform newline for the multiline
					// box; ChangeDescriptionButtonClick converts them back to spaces before
					// sending.
					currentDescription = MideTec.StringHandler.ReplaceNewline(folderEntry.Description, Environment.NewLine);
					DescriptionTextBox.Text = currentDescription;
					//Die Schaltfläche wird erst bei einer Textänderung aktiviert
					DescriptionTextBox.TextChanged += new EventHandler(DescriptionTextBoxTextChanged);
					long allSize = WebweaverFileInformation.GetAllFileSizesInFolder(folderEntry.Id, folderEntry.Login);
					SizeLabel.Text = MideTec.StringHandler.GetSizeLabel(SizeLabel.Text, allSize);
					CreationUserLabel.Text = CreationUserLabel.Text + ": " + folderEntry.CreationUser.Name;
					CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + folderEntry.CreationUser.Date.ToLocalTime().ToString("g");
					ModifiedUserLabel.Text = ModifiedUserLabel.Text + ": " + folderEntry.ModifiedUser.Name;
					ModifiedTimeLabel.Text = ModifiedTimeLabel.Text + ": " + folderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");

					// The checkboxes start unchecked, so only true values need setting.
					if (folderEntry.Readable) {
						ReadableCheckBox.Checked = true;
						readableStatus = true;
					}
					
					if (folderEntry.Writeable) {
						WriteableCheckBox.Checked = true;
						writeableStatus = true;
					}

					InternalLinkTextBox.Text = folderEntry.InternalLink;
					URLTextBox.Text = folderEntry.URL;

					// When the selected root belongs to the current user, the label shows the
					// user's real name and the flag and notification controls are locked.
					if (Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin == PriveTix.ConfigurationClass.WebweaverConfiguration.username) {
						FileStorageLabel.Text = PriveTix.ConfigurationClass.WebweaverConfiguration.userNameInReality;
						WriteableCheckBox.Enabled = false;
						ReadableCheckBox.Enabled = false;
						NotificationButton.Enabled = false;
					} else {
						// Otherwise the membership whose login matches the selected root decides
						// the right level. With no matching membership, the label and the designer
						// defaults are left as they are.
						foreach (MideTec.MemberOfInstitutionEntry memberOfInstitutionsEntry in PriveTix.ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList) {
							if (memberOfInstitutionsEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin) {
								FileStorageLabel.Text = memberOfInstitutionsEntry.FullName;
								
								if (memberOfInstitutionsEntry.MemberRights.Contains("files_admin")) {
									WriteableCheckBox.Enabled = true;
									ReadableCheckBox.Enabled = true;
									NotificationButton.Enabled = true;
									ownerUploadNotificationStatus = folderEntry.OwnerUploadNotification;
									rightInCurrentFolder = "files_admin";
								} else {
									WriteableCheckBox.Enabled = false;
									ReadableCheckBox.Enabled = false;
									
									if (memberOfInstitutionsEntry.MemberRights.Contains("files_write")) {
										// Users with write rights may manage notifications only on
										// folders they created themselves.
										NotificationButton.Enabled = (ownerOfCurrentFolder == PriveTix.ConfigurationClass.WebweaverConfiguration.username);
										rightInCurrentFolder = "files_write";
									} else {
										NotificationButton.Enabled = false;
										rightInCurrentFolder = "files";
									}
								}
							}
						}
					}

					// Keeps the description button disabled until the user edits the text.
					ChangeDescriptionButton.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Close the form with OK.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			//Readable und Writeable Status verändern
			if (ReadableCheckBox.Checked != readableStatus || WriteableCheckBox.Checked != writeableStatus) {
				// Sends a request only when either checkbox differs from the loaded state, and
				// sends both flags together.
				readableStatus = ReadableCheckBox.Checked;
				writeableStatus = WriteableCheckBox.Checked;
				FolderEntry.ChangeReadableOrWriteable(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, currentFolderId, readableStatus, writeableStatus);
			}

			Close();
		}
		
		/// <summary>
		/// Change the description of a folder.
		/// </summary>
		void ChangeDescriptionButtonClick(object sender, EventArgs e)
		{
			// An unchanged description causes no request.
			if (DescriptionTextBox.Text == currentDescription) {
				return;
			}

			//Nur Leserecht: Nichts ändern dürfen
			if (MainForm.MemberRightsInSelectedFolderLogin == "files") {
				MessageBox.Show(MideTec.WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Text"), MideTec.WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			//Normaler Nutzer
			if (MainForm.MemberRightsInSelectedFolderLogin == "files_write") {
				//In fremden Ordner
				if (WebweaverFileInformation.AllFolderEntries.ContainsKey(currentFolderId)) {
					FolderEntry folderEntry = WebweaverFileInformation.AllFolderEntries[currentFolderId];
					// Write-right users may change only folders they created (compared
					// case-insensitively) or the folder whose ID equals their username. The check
					// is skipped when the ID is missing from the table.
					if (folderEntry.CreationUser.Login.ToLower() != PriveTix.ConfigurationClass.WebweaverConfiguration.username.ToLower() && folderEntry.Id != PriveTix.ConfigurationClass.WebweaverConfiguration.username) {
						MessageBox.Show(MideTec.WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Text"), MideTec.WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}
			}

			string selectedLogin = Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin;

			// Sets the status strip text and refreshes it before the request so the progress
			// message is visible while the call runs; it is reset to ready at 486.
			Plugin.PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = MideTec.WebweaverResources.GetString("Filestorage.FolderDescriptionIsChanging.Text");
			Plugin.PluginClass.GetFileStorageForm().MainStatusStripRefresh();
							
			// Newlines are sent as spaces, so a multiline description is stored as a single line.
			string folderDescription = MideTec.StringHandler.ReplaceNewline(DescriptionTextBox.Text, " ");
			bool isChanged = FolderEntry.ChangeFolderDescription(Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin, currentFolderId, folderDescription);
			if (isChanged) {
				// The tree node's tooltip is updated only when the server reports success.
				Plugin.PluginClass.GetFileStorageForm().GetFolderTreeViewSelectedNode().ToolTipText = folderDescription;
			}
							
			// Re-reads the modified-by user and time from the shared table for the matching ID and
			// selected root login.
			foreach (FolderEntry folderEntry in WebweaverFileInformation.AllFolderEntries.Values) {
				if (folderEntry.Id == currentFolderId && folderEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin) {
					ModifiedUserLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text") + ": " + folderEntry.ModifiedUser.Name;
					ModifiedTimeLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text") + ": " + folderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
				}
			}
			
			Plugin.PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = MideTec.WebweaverResources.GetString("Filestorage.Ready.Text");
			Plugin.PluginClass.GetFileStorageForm().MainStatusStripRefresh();
			
		}
				
		/// <summary>
		/// Activate the change description button.
		/// </summary>
		void DescriptionTextBoxTextChanged(object sender, EventArgs e)
		{
			if (MainForm.MemberRightsInSelectedFolderLogin == "files") {
				return;
			}
			
			// With write rights the button is enabled only when the write checkbox is checked, or
			// when the rights contain "admin".
			if (WriteableCheckBox.Checked == false) {
				if (MainForm.MemberRightsInSelectedFolderLogin.Contains("admin")) {
					ChangeDescriptionButton.Enabled = true;
				}
			} else {
				ChangeDescriptionButton.Enabled = true;
			}
		}

		/// <summary>
		/// Notification
		/// </summary>
		void NotificationButtonClick(object sender, EventArgs e)
		{
			FolderNotification folderNotification = new FolderNotification();
			// Users with plain write rights open the notification dialog with the extra true
			// argument; admins use the one-argument overload.
			if (rightInCurrentFolder == "files_write") {
				folderNotification.SetForm(currentFolderId, true);
			} else {
				folderNotification.SetForm(currentFolderId);
			}
			folderNotification.ShowDialog();
			// Refreshes the modified labels from the shared table only when the dialog reports
			// changes.
			if (folderNotification.ChangesDone) {
				foreach (FolderEntry folderEntry in WebweaverFileInformation.AllFolderEntries.Values) {
					if (folderEntry.Id == currentFolderId && folderEntry.Login == Plugin.PluginClass.GetFileStorageForm().SelectedRootFolderLogin) {
						ModifiedUserLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text") + ": " + folderEntry.ModifiedUser.Name;
						ModifiedTimeLabel.Text = MideTec.WebweaverResources.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text") + ": " + folderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
					}
				}
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is released here.
			folderNotification.Dispose();
		}
	}
}
