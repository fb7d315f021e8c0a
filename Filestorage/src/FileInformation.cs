/*
 * Shows a file's details in a fixed-size dialog and lets the user edit the file's description. One
 * of the two SetForm overloads fills the form: the first finds the entry by id in
 * WebweaverFileInformation.AllFileEntries, and the second is handed the FileEntry directly. Both
 * reset the captions from WebweaverResources and append the values. They then derive the folder
 * path, file type and icon, and decide from the membership rights in the selected root folder
 * whether the description is editable and notifications are reachable. SetDescriptionButtonClick
 * sends a changed description through FileEntry.ChangeFileDescription, updates the main file list
 * and re-reads the changed-by data. NotificationButtonClick opens FileNotification with the right
 * recorded during SetForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MideTec;
using static PriveTix.ConfigurationClass;
using Plugin;

namespace Filestorage
{
	public partial class FileInformation : Form
	{
        /// <summary>
        /// The string fields start empty rather than null, so the comparisons in the click handlers
        /// never see null before SetForm runs; currentFileItem stays null until the string overload
        /// of SetForm assigns it.
        /// </summary>
        public FileInformation()
        {
            currentFileId = string.Empty;
            currentDescription = string.Empty;
            currentFileOwner = string.Empty;
            rightInCurrentFilestorage = string.Empty;
            InitializeComponent();
        }

		/// <summary>
		/// Needs at least one selected item in the main file list view, since SelectedItems[0] is
		/// read unconditionally. If no entry in AllFileEntries has this id under the selected root
		/// folder login, the form keeps bare resource captions with no values.
		/// </summary>
		public void SetForm(string fileId)
		{
			this.currentFileId = fileId;
			currentFileItem = PluginClass.GetFileStorageForm().GetFileListView().SelectedItems[0];

            // Captions are reset from resources before values are appended with ": ", so calling
            // SetForm again on the same instance does not pile up text such as "Size: 10: 10".
            this.FileNameLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
            this.FileSizeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
            FileTypeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			this.DescriptonLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			this.SetDescriptionButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
            this.FileStorageLoginLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FilestorageLoginLabel.Text");
			this.PathLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
            this.InternalLinkLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.InternalLinkLabel.Text") + ":";
            this.URLLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.URLLabel.Text") + ":";
			this.CreationUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			this.CreationTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			this.ChagendUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			this.ChangeTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			this.FileReadableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			this.FileWriteableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			this.NotificationButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.NotificationButton.Text");
			this.OkButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.Text = WebweaverResources.GetString("Filestorage.FileInformationFormTitle.Text");

			// An entry counts only if both its Id and its Login match, because the same id can
			// exist under different root folder logins.
			foreach (FileEntry currentEntry in WebweaverFileInformation.AllFileEntries.Values)
			{
				if ((currentEntry.Id == fileId) &&
				    (currentEntry.Login == PluginClass.GetFileStorageForm().SelectedRootFolderLogin))
				{
					this.currentFileOwner = currentEntry.CreationUser.Login;
                    this.FileNameLabel.Text = this.FileNameLabel.Text + ":";
					this.FileNameTextBox.Text = currentEntry.FileName;
                    this.FileSizeLabel.Text = StringHandler.GetSizeLabel(FileSizeLabel.Text, currentEntry.FileSize);
                    // Stored newlines are normalised to Environment.NewLine so the multiline box
                    // shows separate lines; currentDescription keeps this normalised form and is
                    // what SetDescriptionButtonClick compares the box against.
                    this.currentDescription = StringHandler.ReplaceNewline(currentEntry.Description, Environment.NewLine);
                    this.DescriptionTextBox.Text = this.currentDescription;
					// Subscribed only after the text has been filled in, so loading the
					// description does not itself raise TextChanged and enable the save button.
					this.DescriptionTextBox.TextChanged+= new EventHandler(this.DescriptionTextBoxTextChanged);
					this.InternalLinkTextBox.Text = currentEntry.InternalLink;
					this.URLTextBox.Text = currentEntry.URL;

					// The selected root folder is the user's own storage when its login equals the
					// configured username; the caption then shows userNameInReality, otherwise the
					// FullName of the matching institution from memberOfInstitutionsList.
					if (PluginClass.GetFileStorageForm().SelectedRootFolderLogin == WebweaverConfiguration.username)
					{
						this.FileStorageLoginLabel.Text = this.FileStorageLoginLabel.Text + ": " + WebweaverConfiguration.userNameInReality;
						this.FileWriteableCheckBox.Enabled = false;
						this.FileReadableCheckBox.Enabled = false;
					}
					else
					{
						foreach (MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
						{
							if (currentInstitution.Login == PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
							{
                                this.FileStorageLoginLabel.Text = this.FileStorageLoginLabel.Text + ": " + currentInstitution.FullName;
							}
						}
					}

					// Example: Id "a/12,Docs/34,Reports/b.txt" splits into four segments, and only
					// the middle two are used: "/Docs/Reports". A segment without a comma gives
					// IndexOf -1, so Substring(0) keeps it whole. With two segments or fewer the
					// loop does not run and the path becomes "/".
					string path = string.Empty;
					string[] ids= currentEntry.Id.Split(new char[] {'/'});
					for (int i=1; i<ids.Length-1; i++)
					{
						path = path + "/" + ids[i].Substring (ids[i].IndexOf(",")+1);
					}

					if (string.IsNullOrEmpty(path))
					{
						path = "/";
					}

					this.PathTextBox.Text = path;
					this.CreationUserLabel.Text = this.CreationUserLabel.Text + ": " + currentEntry.CreationUser.Name;
                    this.CreationTimeLabel.Text = this.CreationTimeLabel.Text + ": " + currentEntry.CreationUser.Date.ToLocalTime().ToString ("g");
					this.ChagendUserLabel.Text = this.ChagendUserLabel.Text + ": " + currentEntry.ModifiedUser.Name;
                    this.ChangeTimeLabel.Text = this.ChangeTimeLabel.Text + ": " + currentEntry.ModifiedUser.Date.ToLocalTime().ToString ("g");

					// Both boxes and ReadOnly are reset before the entry's flags are applied, so a
					// reused form keeps nothing from the previous file.
					this.FileReadableCheckBox.Checked = false;
					this.FileWriteableCheckBox.Checked = false;
					this.DescriptionTextBox.ReadOnly = false;
					if (currentEntry.Readable)
					{
						this.FileReadableCheckBox.Checked = true;
					}
					if (currentEntry.Writeable)
					{
						this.FileWriteableCheckBox.Checked = true;
					}
					// GetExtension keeps the dot and the case of the id, e.g. ".PDF". The
					// dictionary is tried with that exact key first, then with the lower-cased
					// key.
					string filetype = Path.GetExtension(fileId);
                    FileTypeLabel.Text = FileTypeLabel.Text + ": ";
					if(!string.IsNullOrEmpty(Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype]))
						FileTypeLabel.Text += Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype];
					else if(!string.IsNullOrEmpty(Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype.ToLower()]))
						FileTypeLabel.Text += Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype.ToLower()];
                    // The icon is the image in FileIconListImages at the extension's position in
                    // UsedExtensionsList; the two lists are read at the same index. No match
                    // leaves the picture box empty.
                    List<string> usedExtensionsList = PluginClass.GetFileStorageForm().UsedExtensionsList;
                    foreach (string extension in usedExtensionsList)
                    {
                        if (extension == filetype)
                        {
                            FileIconPictureBox.Image = PluginClass.GetFileStorageForm().FileIconListImages()[usedExtensionsList.IndexOf(extension)];
                        }
                    }

					// The read and write boxes are disabled on every branch below, so they only
					// display the entry's flags. In the user's own storage the notification button
					// is off as well.
					if (PluginClass.GetFileStorageForm().SelectedRootFolderLogin == WebweaverConfiguration.username)
					{
						this.FileWriteableCheckBox.Enabled = false;
						this.FileReadableCheckBox.Enabled = false;
						this.NotificationButton.Enabled = false;
					}
					else
					{
						foreach (MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
						{
							if (currentInstitution.Login == PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
							{
								// With files_admin, notifications are enabled and the right is
								// recorded for NotificationButtonClick.
								if (currentInstitution.MemberRights.Contains("files_admin"))
								{
									this.FileWriteableCheckBox.Enabled = false;
									this.FileReadableCheckBox.Enabled = false;
									this.NotificationButton.Enabled = true;
									this.rightInCurrentFilestorage = "files_admin";
								}
								else 
								{
									this.FileWriteableCheckBox.Enabled = false;
									this.FileReadableCheckBox.Enabled = false;

									if (currentInstitution.MemberRights.Contains("files_write"))
									{
										// With files_write, only the file's creator gets
										// notifications and an editable description. Anyone else
										// is recorded as "files" and gets a read-only description.
										if (currentEntry.CreationUser.Login == WebweaverConfiguration.username)
										{
											this.NotificationButton.Enabled = true;
											this.rightInCurrentFilestorage = "files_write";
										}
										else
										{
											this.NotificationButton.Enabled = false;
											this.rightInCurrentFilestorage = "files";
											this.DescriptionTextBox.ReadOnly = true;
											// Sets the background explicitly so the read-only box
											// keeps the normal window colour instead of the greyed
											// read-only look.
											this.DescriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
										}
									}
									else
									{
										// Without files_admin or files_write the description is
										// read-only and rightInCurrentFilestorage is not changed
										// here.
										this.NotificationButton.Enabled = false;
										this.DescriptionTextBox.ReadOnly = true;
										this.DescriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
									}
								}
							}
						}
					}
				}
			}

            // The save button stays off until the user edits the description, which
            // DescriptionTextBoxTextChanged then decides on.
            this.SetDescriptionButton.Enabled = false;
		}



		/// <summary>
		/// Fills the form from an entry the caller already holds, without the lookup or the list
		/// view selection. currentFileItem is left as it was, so unless an earlier call set it,
		/// saving a description skips the tooltip and list refresh.
		/// </summary>
		public void SetForm(FileEntry currentEntry)
		{
			this.currentFileId = currentEntry.Id;

			this.FileNameLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
			this.FileSizeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
			this.FileTypeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			this.DescriptonLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			this.SetDescriptionButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
			this.FileStorageLoginLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FilestorageLoginLabel.Text");
			this.PathLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
            this.InternalLinkLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.InternalLinkLabel.Text") + ":";
            this.URLLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.URLLabel.Text") + ":";
			this.CreationUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			this.CreationTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			this.ChagendUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			this.ChangeTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			this.FileReadableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			this.FileWriteableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			this.NotificationButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.NotificationButton.Text");
			this.OkButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.Text = WebweaverResources.GetString("Filestorage.FileInformationFormTitle.Text");

			FileEntry currentEntry2 = currentEntry;
			this.currentFileOwner = currentEntry2.CreationUser.Login;
			this.FileNameLabel.Text = this.FileNameLabel.Text + ":";
			this.FileNameTextBox.Text = currentEntry2.FileName;
			this.FileSizeLabel.Text = StringHandler.GetSizeLabel(FileSizeLabel.Text, currentEntry2.FileSize);
			this.currentDescription = StringHandler.ReplaceNewline(currentEntry2.Description, Environment.NewLine);
            this.DescriptionTextBox.Text = this.currentDescription;
            this.DescriptionTextBox.TextChanged+= new EventHandler(this.DescriptionTextBoxTextChanged);
            this.InternalLinkTextBox.Text = currentEntry.InternalLink;
            this.URLTextBox.Text = currentEntry.URL;

			if (PluginClass.GetFileStorageForm().SelectedRootFolderLogin == WebweaverConfiguration.username)
			{
				this.FileStorageLoginLabel.Text = this.FileStorageLoginLabel.Text + ": " + WebweaverConfiguration.userNameInReality;
				this.FileWriteableCheckBox.Enabled = false;
				this.FileReadableCheckBox.Enabled = false;
			}
			else
			{
				foreach (MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
				{
					if (currentInstitution.Login == PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
					{
                        this.FileStorageLoginLabel.Text = this.FileStorageLoginLabel.Text + ": " + currentInstitution.FullName;
					}
				}
			}

			string path = string.Empty;
			string[] ids= currentEntry2.Id.Split(new char[] {'/'});
			for (int i=1; i<ids.Length-1; i++)
			{
				path = path + "/" + ids[i].Substring (ids[i].IndexOf(",")+1);
			}

			if (string.IsNullOrEmpty(path))
			{
				path = "/";
			}

			this.PathTextBox.Text = path;
			this.CreationUserLabel.Text = this.CreationUserLabel.Text + ": " + currentEntry2.CreationUser.Name;
            this.CreationTimeLabel.Text = this.CreationTimeLabel.Text + ": " + currentEntry2.CreationUser.Date.ToLocalTime().ToString ("g");
			this.ChagendUserLabel.Text = this.ChagendUserLabel.Text + ": " + currentEntry2.ModifiedUser.Name;
            this.ChangeTimeLabel.Text = this.ChangeTimeLabel.Text + ": " + currentEntry2.ModifiedUser.Date.ToLocalTime().ToString ("g");

			this.FileReadableCheckBox.Checked = false;
			this.FileWriteableCheckBox.Checked = false;
			this.DescriptionTextBox.ReadOnly = false;
			if (currentEntry2.Readable)
			{
				this.FileReadableCheckBox.Checked = true;
			}
			if (currentEntry2.Writeable)
			{
				this.FileWriteableCheckBox.Checked = true;
			}

			string filetype = Path.GetExtension(this.currentFileId);
            this.FileTypeLabel.Text = this.FileTypeLabel.Text + ": ";
            // ContainsKey is checked before each lookup here, so an extension missing from the
            // dictionary leaves the caption ending in ": ".
            if (Filestorage.MainForm.WindowsFileDescriptionDictionary.ContainsKey(filetype) && !string.IsNullOrEmpty(Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype]))
                FileTypeLabel.Text += Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype];
            else if(Filestorage.MainForm.WindowsFileDescriptionDictionary.ContainsKey(filetype.ToLower()) && !string.IsNullOrEmpty(Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype.ToLower()]))
                FileTypeLabel.Text += Filestorage.MainForm.WindowsFileDescriptionDictionary[filetype.ToLower()];
            List<string> usedExtensionsList = PluginClass.GetFileStorageForm().UsedExtensionsList;
            foreach (string extension in usedExtensionsList)
            {
                if (extension == filetype)
                {
                    FileIconPictureBox.Image = PluginClass.GetFileStorageForm().FileIconListImages()[usedExtensionsList.IndexOf(extension)];
                }
            }

			if (PluginClass.GetFileStorageForm().SelectedRootFolderLogin == WebweaverConfiguration.username)
			{
				this.FileWriteableCheckBox.Enabled = false;
				this.FileReadableCheckBox.Enabled = false;
				this.NotificationButton.Enabled = false;
			}
			else
			{
				foreach (MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
				{
					if (currentInstitution.Login == PluginClass.GetFileStorageForm().SelectedRootFolderLogin)
					{
						this.FileWriteableCheckBox.Enabled = false;
						this.FileReadableCheckBox.Enabled = false;

						if (currentInstitution.MemberRights.Contains("files_admin"))
						{
							this.NotificationButton.Enabled = true;
							this.rightInCurrentFilestorage = "files_admin";
						}
						else if (currentInstitution.MemberRights.Contains("files_write"))
						{
							// Compares against currentFileOwner, which was set at the start of
							// this method from the entry's CreationUser.Login.
							if (this.currentFileOwner == WebweaverConfiguration.username)
							{
								this.NotificationButton.Enabled = true;
								this.rightInCurrentFilestorage = "files_write";
							}
							else
							{
								this.NotificationButton.Enabled = false;
								this.rightInCurrentFilestorage = "files";
								this.DescriptionTextBox.ReadOnly = true;
								this.DescriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
							}
						}
						else
						{
							this.NotificationButton.Enabled = false;
							this.DescriptionTextBox.ReadOnly = true;
							this.DescriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
						}
					}
				}
			}

            this.SetDescriptionButton.Enabled = false;
		}


		private void OkButtonClick(object sender, EventArgs e)
		{
			// Hide leaves the form undisposed so the instance can be shown again. DoEvents lets
			// the owner repaint straight away.
			// Setting DialogResult ends ShowDialog; Mono leaves the owner disabled when a modal form is only hidden.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Hide();
            System.Windows.Forms.Application.DoEvents();
		}


		/// <summary>
		/// Does nothing when the text equals the last saved description. Users whose rights in the
		/// selected folder are exactly "files" get a message box and no change is sent.
		/// </summary>
		private void SetDescriptionButtonClick(object sender, EventArgs e)
		{
			if (this.DescriptionTextBox.Text == this.currentDescription)
			{
				return;
			}
			if (MainForm.MemberRightsInSelectedFolderLogin == "files")
            {
                MessageBox.Show(WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Text"),
                                WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                return;
            }

            // The flattened copy, with newlines replaced by spaces, is used only for the list item
            // tooltip. The server call receives the text with its newlines.
            string simplifiedFileDescription = StringHandler.ReplaceNewline(this.DescriptionTextBox.Text, " ");
            // The status strip shows the "changing" text during the call and is set back to Ready
            // afterwards, whether or not the change succeeded.
            PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.FileDescriptionIsChanging.Text");
	        PluginClass.GetFileStorageForm().MainStatusStripRefresh();
            // Only when the call reports success does currentDescription take the new text; after
            // a failure the box still differs from it, so pressing the button again retries.
            if (FileEntry.ChangeFileDescription(PluginClass.GetFileStorageForm().SelectedRootFolderLogin, currentFileId, this.DescriptionTextBox.Text))
			{
				this.currentDescription = this.DescriptionTextBox.Text;
				if (currentFileItem != null)
				{
                    // An empty description makes the tooltip fall back to the item's own text, so
                    // the tooltip is never blank.
                    if (string.IsNullOrEmpty(simplifiedFileDescription))
					    currentFileItem.ToolTipText = currentFileItem.Text;
                    else
                        currentFileItem.ToolTipText = simplifiedFileDescription;
					PluginClass.GetFileStorageForm().ShowFiles(PluginClass.GetFileStorageForm().IdOfCurrentShowedFolder, false);
				}
			}
            PluginClass.GetFileStorageForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.Ready.Text");
            PluginClass.GetFileStorageForm().MainStatusStripRefresh();

			// Reads the entry from AllFileEntries again so the changed-by and changed-at labels
			// show what that collection holds after the save. The captions are rebuilt from
			// resources rather than appended to.
			foreach (FileEntry currentEntry in WebweaverFileInformation.AllFileEntries.Values)
			{
				if ((currentEntry.Id == currentFileId) &&
                    (currentEntry.Login == PluginClass.GetFileStorageForm().SelectedRootFolderLogin))
				{
					this.ChagendUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text") + ": " + currentEntry.ModifiedUser.Name;
                    this.ChangeTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text") + ": " + currentEntry.ModifiedUser.Date.ToLocalTime().ToString ("g");
				}
			}
		}


		/// <summary>
		/// Uses MainForm.MemberRightsInSelectedFolderLogin rather than the right recorded in
		/// SetForm. "files" never enables saving. When the file is not writeable, only rights
		/// containing "admin" enable it; otherwise any edit does. Typing the text back does not
		/// disable the button, because the click handler ignores unchanged text.
		/// </summary>
		private void DescriptionTextBoxTextChanged(object sender, EventArgs e)
		{
            if (MainForm.MemberRightsInSelectedFolderLogin == "files")
            {
                return;
            }
			if (!this.FileWriteableCheckBox.Checked)
            {
                if (MainForm.MemberRightsInSelectedFolderLogin.Contains("admin"))
                {
                    this.SetDescriptionButton.Enabled = true;
                }
                return;
            }
			this.SetDescriptionButton.Enabled = true;
		}



		/// <summary>
		/// A new FileNotification is created on each click, shown modally and disposed once it
		/// closes. The two-argument SetForm call with true is made only when SetForm recorded
		/// "files_write" for this file.
		/// </summary>
		void NotificationButtonClick(object sender, EventArgs e)
		{
			FileNotification form = new FileNotification();
			
			if (this.rightInCurrentFilestorage == "files_write")
			{
				form.SetForm (this.currentFileId, true);
			}
			else
			{
				form.SetForm (this.currentFileId);
			}
			form.ShowDialog();
			form.Dispose();
		}

	}
}
