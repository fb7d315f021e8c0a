/*
 * Shows the details of one file in the selected file storage and lets permitted users edit its
 * description. Either SetForm overload fills the form. It reloads the caption texts from resources
 * and appends each value, builds the folder path from the file id, and looks up the type text and
 * icon by extension. It then uses the user's membership rights to decide whether the description
 * can be edited and whether notifications can be opened. An edit enables the set-description
 * button, whose click sends the text to the server, updates the list item's tooltip, reloads the
 * file list and refreshes the modifier captions. SetForm must run before the form is used, since
 * the handlers read the fields it sets.
 */
namespace Filestorage {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using Plugin;
	using Webweaver;
	
	public class FileInformationForm : Form {
		private IContainer components;
		
		// defining the filestorage-file id to indentify the file for changing the description
		private string CurrentFileId = "";
		// defining the listviewitem to change the text directly
		private ListViewItem CurrentFileItem = null;
		// to see, if the description is really changed
		private string CurrentDescription = "";
		// login name of the filestorage owner (neccessary to get the notifications)
		private string CurrentFileOwner = "";
		// right of the current user in the selected filestorage (neccessary to get the notifications)
		private string RightInCurrentFilestorage = "";
		
		private Label InternalLinkLabel;
		private TextBox InternalLinkTextBox;
		private Button NotificationButton;
		private TextBox FileNameTextBox;
		private Label FileTypeLabel;
		private PictureBox FileIconPictureBox;
		private TextBox PathTextBox;
		/// <summary>
		/// Both right checkboxes only display the entry's Readable and Writeable flags; every
		/// branch of SetForm leaves them disabled, and DescriptionTextBoxTextChanged reads
		/// FileWriteableCheckBox.Checked.
		/// </summary>
		private CheckBox FileReadableCheckBox;
		private CheckBox FileWriteableCheckBox;
		private Label FileNameLabel;
		private Label FileSizeLabel;
		private Label PathLabel;
		private Label DescriptonLabel;
		private TextBox DescriptionTextBox;
		private Button SetDescriptionButton;
		private Label FileStorageLoginLabel;
		private Label CreationUserLabel;
		private Label CreationTimeLabel;
		private Label ChagendUserLabel;
		private Label ChangeTimeLabel;
		private GroupBox MainGroupBox;
		private Button OkButton;

		public FileInformationForm() {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Fills the form for the file whose id is FileId by searching the file storage form's
		/// AllFiles list. It also binds the form to the first selected item of that form's
		/// FileListView, so a saved description can update that item's tooltip.
		/// </summary>
		public void SetForm(string FileId) {
			WebweaverResourcesClass UsedResources = new WebweaverResourcesClass(typeof(Filestorage.FileInformationForm));
			
			CurrentFileId = FileId;
			// Requires at least one selected item in FileListView; indexing an empty selection
			// throws before anything is filled.
			CurrentFileItem = PluginClass.FileStorageForm.FileListView.SelectedItems[0];
			// setting the text in many labels
			FileNameLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
			FileSizeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
			FileTypeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			DescriptonLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			SetDescriptionButton.Text = UsedResources.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
			FileStorageLoginLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FilestorageLoginLabel.Text");
			PathLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
			InternalLinkLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.InternalLinkLabel.Text") + ":";
			CreationUserLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			CreationTimeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			ChagendUserLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			ChangeTimeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			FileReadableCheckBox.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			FileWriteableCheckBox.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			NotificationButton.Text = UsedResources.GetString("Filestorage.FileInformationForm.NotificationButton.Text");
			OkButton.Text = UsedResources.GetString("OKButton.Text");
			this.Text = UsedResources.GetString("Filestorage.FileInformationFormTitle.Text");
			
			// list all files until the given file is in the list,
			// if it is, takeover its information to the form
			for(int n=0;n<=PluginClass.FileStorageForm.FileInformation.AllFiles.Count-1;n++) {
				FileEntryClass CurrentEntry = (FileEntryClass) PluginClass.FileStorageForm.FileInformation.AllFiles[n];
				// An entry matches only when both its Id and its Login equal the selected storage
				// login. If none matches, the captions stay without values; if several match, each
				// appends its values again.
				if((CurrentEntry.Id.Equals(FileId)) && (CurrentEntry.Login.Equals(PluginClass.FileStorageForm.SelectedFolderLogin))) {
					CurrentFileOwner = CurrentEntry.CreationUser.Login;
					// set the file name
					FileNameLabel.Text = FileNameLabel.Text + ":";
					FileNameTextBox.Text = CurrentEntry.FileName;
					// set the file size
					if(CurrentEntry.FileSize<1024) {
						FileSizeLabel.Text = FileSizeLabel.Text + ": " + CurrentEntry.FileSize + " " + UsedResources.GetString("Filestorage.Bytes.Text");
					} else {
						if(CurrentEntry.FileSize<(1024*1024)) {
							double CurrentFileSizeInKB = (double)CurrentEntry.FileSize / 1024;
							FileSizeLabel.Text = FileSizeLabel.Text + ": " + String.Format("{0:f}", CurrentFileSizeInKB) + " " + UsedResources.GetString("Filestorage.KiloBytes.Text");
						} else {
							// Dividing twice by 1024 gives megabytes, e.g. 5,242,880 bytes shows
							// as 5.00 MB; larger files stay in MB, so 2 GiB shows as 2048.00 MB.
							double CurrentFileSizeInMB = (double)CurrentEntry.FileSize / 1024 / 1024;
							FileSizeLabel.Text = FileSizeLabel.Text + ": " + String.Format("{0:f}", CurrentFileSizeInMB) + " " + UsedResources.GetString("Filestorage.MegaBytes.Text");
						}
					}
					// set the description
					string DescriptionFromXMLDocument = CurrentEntry.Description;
					string DescriptionOfCurrentFile = "";
					// Normalises line breaks for the multiline text box: each '\n' becomes
					// Environment.NewLine and each '\r' is dropped, so 'a\r\nb' and 'a\nb' both
					// load as a, line break, b.
					for(int n2=0;n2<=DescriptionFromXMLDocument.Length-1;n2++) {
						if(DescriptionFromXMLDocument[n2].Equals('\n')) {
							DescriptionOfCurrentFile = DescriptionOfCurrentFile + Environment.NewLine;
						} else {
							if(!DescriptionFromXMLDocument[n2].Equals('\r')) {
								DescriptionOfCurrentFile = DescriptionOfCurrentFile + DescriptionFromXMLDocument[n2];
							}
						}
					}
					DescriptionTextBox.Text = DescriptionOfCurrentFile;
					// health the description for looking, if the data is changed
					DescriptionTextBox.TextChanged += new EventHandler(this.DescriptionTextBoxTextChanged);
					// Holds the normalised text; SetDescriptionButtonClick compares the box
					// against it to skip saves that change nothing.
					CurrentDescription = DescriptionOfCurrentFile;
					// set internal link
					InternalLinkTextBox.Text = CurrentEntry.InternalLink;
					// set the filestorage login
					// if the selected filestorage belongs the current user, the institution name must not show
					if(PluginClass.FileStorageForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
						// show the user name in reality
						FileStorageLoginLabel.Text = FileStorageLoginLabel.Text + ": " + Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						FileWriteableCheckBox.Enabled = false;
						FileReadableCheckBox.Enabled = false;
					} else {
						// search the filestorage login name in the members of institution list
						for(int n2=0;n2<=Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1;n2++) {
							// Looks for the membership whose Login equals the selected storage.
							// With no match the caption gets no value; with several, each FullName
							// is appended.
							MemberOfInstitutionEntryClass CurrentEntry2 = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[n2];
							if(CurrentEntry2.Login.Equals(PluginClass.FileStorageForm.SelectedFolderLogin)) {
								FileStorageLoginLabel.Text = FileStorageLoginLabel.Text + ": " + CurrentEntry2.FullName;
							}
						}
					}
					// set the path name
					string PathName = "";
					// The id is split on '/', and the first part and the last part (the file) are
					// skipped. Each folder part keeps only the text after its first comma, so
					// 'x/12,Docs/34,Reports/a.txt' gives '/Docs/Reports'. A part without a comma
					// is kept whole, because IndexOf returns -1 and Substring(0) follows.
					string[] IdArray = CurrentEntry.Id.Split(new char[]{'/'});
					for(int n2=1;n2<=(IdArray.Length-2);n2++) {
						PathName = PathName + "/" + IdArray[n2].Substring(IdArray[n2].IndexOf(",")+1);
					}
					// An id with fewer than three parts yields no folders and shows the root '/'.
					if(PathName.Equals("")) {
						PathName = "/";
					}
					PathTextBox.Text = PathName;
					// Set creation data
					CreationUserLabel.Text = CreationUserLabel.Text + ": " + CurrentEntry.CreationUser.Name;
					// Stored dates are converted to local time and shown with the 'g' pattern, the
					// culture's short date plus short time.
					CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + CurrentEntry.CreationUser.Date.ToLocalTime().ToString("g");
					// Set changer data
					ChagendUserLabel.Text = ChagendUserLabel.Text + ": " + CurrentEntry.ModifiedUser.Name;
					ChangeTimeLabel.Text = ChangeTimeLabel.Text + ": " + CurrentEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
					// Set Filerights
					if(CurrentEntry.Readable.Equals(1)) {
						FileReadableCheckBox.Checked = true;
					}
					if(CurrentEntry.Writeable.Equals(1)) {
						FileWriteableCheckBox.Checked = true;
					}
					// set the extension
					string FileExtension = FileId.LastIndexOf('.') < 0 ? "" : FileId.Substring(FileId.LastIndexOf('.'));
					// If the exact-case lookup throws, the lowercased extension is tried, and its
					// result goes through Convert.ToString instead of ToString.
					try {
						FileTypeLabel.Text = FileTypeLabel.Text + ": " + MainForm.WindowsFileDescriptionHashTable[FileExtension].ToString();
					} catch(Exception) {
						// try it again with extension in lower case
						FileTypeLabel.Text = FileTypeLabel.Text + ": " + Convert.ToString(MainForm.WindowsFileDescriptionHashTable[FileExtension.ToLower()]);
					}
					// set the icon
					for(int n2=0;n2<=PluginClass.FileStorageForm.UsedExtensionsArrayList.Count-1;n2++) {
						if(PluginClass.FileStorageForm.UsedExtensionsArrayList[n2].ToString().Equals(FileExtension)) {
							FileIconPictureBox.Image = PluginClass.FileStorageForm.FileIconList.Images[n2];
						}
					}
					// disable the description for the users, which hasn't write access
					if(PluginClass.FileStorageForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
						FileWriteableCheckBox.Enabled = false;
						FileReadableCheckBox.Enabled = false;
						NotificationButton.Enabled = false;
					} else {
						for(int n2=0;n2<=Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1;n2++) {
							MemberOfInstitutionEntryClass CurrentEntry2 = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[n2];
							if(CurrentEntry2.Login.Equals(PluginClass.FileStorageForm.SelectedFolderLogin)) {
								// files_admin is tested before files_write, so an admin member
								// never reaches the creator check.
								if(CurrentEntry2.MemberRights.Contains("files_admin")) {
									FileWriteableCheckBox.Enabled = false;
									FileReadableCheckBox.Enabled = false;
									NotificationButton.Enabled = true;
									RightInCurrentFilestorage = "files_admin";
								} else {
									FileWriteableCheckBox.Enabled = false;
									FileReadableCheckBox.Enabled = false;
									if(CurrentEntry2.MemberRights.Contains("files_write")) {
										if(CurrentEntry.CreationUser.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
											NotificationButton.Enabled = true;
											RightInCurrentFilestorage = "files_write";
										} else {
											NotificationButton.Enabled = false;
											RightInCurrentFilestorage = "files";
											DescriptionTextBox.ReadOnly = true;
											// A read-only TextBox is drawn grey by default;
											// setting BackColor keeps it looking like the editable
											// box.
											DescriptionTextBox.BackColor = SystemColors.Window;
                        				}
									} else {
										NotificationButton.Enabled = false;
										DescriptionTextBox.ReadOnly = true;
										DescriptionTextBox.BackColor = SystemColors.Window;
									}
								}
							}
						}
					}
				}
			}
			// Always ends disabled, so only an edit through DescriptionTextBoxTextChanged can
			// enable it.
			SetDescriptionButton.Enabled = false;
		}
		
		/// <summary>
		/// Fills the form from an entry passed in directly instead of searching AllFiles.
		/// CurrentFileItem is not set here, so it stays null unless an earlier call set it; a saved
		/// description then skips the tooltip update and list reload. The files_admin branch leaves
		/// RightInCurrentFilestorage unchanged, and NotificationButtonClick treats any value other
		/// than files_write the same way.
		/// </summary>
		public void SetForm(FileEntryClass CurrentEntry) {
			WebweaverResourcesClass UsedResources = new WebweaverResourcesClass(typeof(Filestorage.FileInformationForm));
			
			CurrentFileId = CurrentEntry.Id;
			
			// setting the text in many labels
			FileNameLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
			FileSizeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
			FileTypeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			DescriptonLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			SetDescriptionButton.Text = UsedResources.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
			FileStorageLoginLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.FilestorageLoginLabel.Text");
			PathLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
			InternalLinkLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.InternalLinkLabel.Text") + ":";
			CreationUserLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			CreationTimeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			ChagendUserLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			ChangeTimeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			FileReadableCheckBox.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			FileWriteableCheckBox.Text = UsedResources.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			NotificationButton.Text = UsedResources.GetString("Filestorage.FileInformationForm.NotificationButton.Text");
			OkButton.Text = UsedResources.GetString("OKButton.Text");
			this.Text = UsedResources.GetString("Filestorage.FileInformationFormTitle.Text");
			
			FileEntryClass CurrentEntry2 = CurrentEntry;
			// Stored first because the rights check below compares the creator's login with the
			// current user.
			CurrentFileOwner = CurrentEntry2.CreationUser.Login;
			// set the file name
			FileNameLabel.Text = FileNameLabel.Text + ":";
			FileNameTextBox.Text = CurrentEntry2.FileName;
			// set the file size
			if(CurrentEntry2.FileSize<1024) {
				FileSizeLabel.Text = FileSizeLabel.Text + ": " + CurrentEntry2.FileSize + " " + UsedResources.GetString("Filestorage.Bytes.Text");
			} else {
				if(CurrentEntry2.FileSize<(1024*1024)) {
					double CurrentFileSizeInKB = (double)CurrentEntry2.FileSize / 1024;
					FileSizeLabel.Text = FileSizeLabel.Text + ": " + String.Format("{0:f}", CurrentFileSizeInKB) + " " + UsedResources.GetString("Filestorage.KiloBytes.Text");
				} else {
					double CurrentFileSizeInMB = (double)CurrentEntry2.FileSize / 1024 / 1024;
					FileSizeLabel.Text = FileSizeLabel.Text + ": " + String.Format("{0:f}", CurrentFileSizeInMB) + " " + UsedResources.GetString("Filestorage.MegaBytes.Text");
				}
			}
			// set the description
			string DescriptionFromXMLDocument = CurrentEntry2.Description;
			string DescriptionOfCurrentFile = "";
			for(int n=0;n<=DescriptionFromXMLDocument.Length-1;n++) {
				if(DescriptionFromXMLDocument[n].Equals('\n')) {
					DescriptionOfCurrentFile = DescriptionOfCurrentFile + Environment.NewLine;
				} else {
					if(!DescriptionFromXMLDocument[n].Equals('\r')) {
						DescriptionOfCurrentFile = DescriptionOfCurrentFile + DescriptionFromXMLDocument[n];
					}
				}
			}
			DescriptionTextBox.Text = DescriptionOfCurrentFile;
			// health the description for looking, if the data is changed
			DescriptionTextBox.TextChanged += new EventHandler(this.DescriptionTextBoxTextChanged);
			CurrentDescription = DescriptionOfCurrentFile;
			// set internal link
			InternalLinkTextBox.Text = CurrentEntry.InternalLink;
			// set the filestorage login
			// if the selected filestorage belongs the current user, the institution name must not show
			if(PluginClass.FileStorageForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
				// show the user name in reality
				FileStorageLoginLabel.Text = FileStorageLoginLabel.Text + ": " + Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
				FileWriteableCheckBox.Enabled = false;
				FileReadableCheckBox.Enabled = false;
			} else {
				// search the filestorage login name in the members of institution list
				for(int n=0;n<=Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1;n++) {
					MemberOfInstitutionEntryClass CurrentEntry3 = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[n];
					if(CurrentEntry3.Login.Equals(PluginClass.FileStorageForm.SelectedFolderLogin)) {
						FileStorageLoginLabel.Text = FileStorageLoginLabel.Text + ": " + CurrentEntry3.FullName;
					}
				}
			}
			// set the path name
			string PathName = "";
			string[] IdArray = CurrentEntry.Id.Split(new char[]{'/'});
			for(int n=1;n<=(IdArray.Length-2);n++) {
				PathName = PathName + "/" + IdArray[n].Substring(IdArray[n].IndexOf(",")+1);
			}
			if(PathName.Equals("")) {
				PathName = "/";
			}
			PathTextBox.Text = PathName;
			// Set creation data
			CreationUserLabel.Text = CreationUserLabel.Text + ": " + CurrentEntry2.CreationUser.Name;
			CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + CurrentEntry2.CreationUser.Date.ToLocalTime().ToString("g");
			// Set changer data
			ChagendUserLabel.Text = ChagendUserLabel.Text + ": " + CurrentEntry2.ModifiedUser.Name;
			ChangeTimeLabel.Text = ChangeTimeLabel.Text + ": " + CurrentEntry2.ModifiedUser.Date.ToLocalTime().ToString("g");
			// Set Filerights
			if(CurrentEntry2.Readable.Equals(1)) {
				FileReadableCheckBox.Checked = true;
			}
			if(CurrentEntry2.Writeable.Equals(1)) {
				FileWriteableCheckBox.Checked = true;
			}
			// set the extension
			string FileExtension = CurrentFileId.LastIndexOf('.') < 0 ? "" : CurrentFileId.Substring(CurrentFileId.LastIndexOf('.'));
			try {
				FileTypeLabel.Text = FileTypeLabel.Text + ": " + MainForm.WindowsFileDescriptionHashTable[FileExtension].ToString();
			} catch(Exception) {
				// try it again with extension in lower case
				FileTypeLabel.Text = FileTypeLabel.Text + ": " + Convert.ToString(MainForm.WindowsFileDescriptionHashTable[FileExtension.ToLower()]);
			}
			// set the icon
			for(int n=0;n<=PluginClass.FileStorageForm.UsedExtensionsArrayList.Count-1;n++) {
				if(PluginClass.FileStorageForm.UsedExtensionsArrayList[n].ToString().Equals(FileExtension)) {
					FileIconPictureBox.Image = PluginClass.FileStorageForm.FileIconList.Images[n];
				}
			}
			// disable the description for the users, which hasn't write access
			if(PluginClass.FileStorageForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
				FileWriteableCheckBox.Enabled = false;
				FileReadableCheckBox.Enabled = false;
				NotificationButton.Enabled = false;
			} else {
				for(int n=0;n<=Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1;n++) {
					MemberOfInstitutionEntryClass CurrentEntry3 = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[n];
					if(CurrentEntry3.Login.Equals(PluginClass.FileStorageForm.SelectedFolderLogin)) {
						if(CurrentEntry3.MemberRights.Contains("files_admin")) {
							FileWriteableCheckBox.Enabled = false;
							FileReadableCheckBox.Enabled = false;
							NotificationButton.Enabled = true;
						} else {
							FileWriteableCheckBox.Enabled = false;
							FileReadableCheckBox.Enabled = false;
							if(CurrentEntry3.MemberRights.Contains("files_write")) {
								// Same creator test as the other overload, done through
								// CurrentFileOwner.
								if(CurrentFileOwner.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
									NotificationButton.Enabled = true;
									RightInCurrentFilestorage = "files_write";
								} else {
									NotificationButton.Enabled = false;
									RightInCurrentFilestorage = "files";
									DescriptionTextBox.ReadOnly = true;
									DescriptionTextBox.BackColor = SystemColors.Window;
                        		}
							} else {
								NotificationButton.Enabled = false;
								DescriptionTextBox.ReadOnly = true;
								DescriptionTextBox.BackColor = SystemColors.Window;
							}
						}
					}
				}
			}
			SetDescriptionButton.Enabled = false;
		}
		
		/// <summary>
		/// Hides rather than closes, so the instance and its filled controls remain undisposed.
		/// </summary>
		void OkButtonClick(object sender, System.EventArgs e) {
			this.Hide();
		}
		
		/// <summary>
		/// Saves the edited description to the server for the selected storage, then refreshes the
		/// file list and this form's modifier captions.
		/// </summary>
		void SetDescriptionButtonClick(object sender, System.EventArgs e) {
			WebweaverResourcesClass UsedResources = new WebweaverResourcesClass(typeof(Filestorage.FileInformationForm));
			
			// No request is sent when the text equals the last loaded or saved description. This
			// also covers edits that were typed and then undone, since the TextChanged handler
			// never disables the button.
			if(DescriptionTextBox.Text.Equals(CurrentDescription)) {
				return;
			}
			// Setting the changes in the WebweaverServer
			if(MainForm.MemberRightsInSelectedFolderLogin.Equals("files")) {
				MessageBox.Show(UsedResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Text"), UsedResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string NewDescription = DescriptionTextBox.Text;
			string DescriptionForTooltipText = "";
			// The tooltip copy drops every '\n' (char 10) but keeps '\r', so 'a\r\nb' becomes
			// 'a\rb'.
			for(int n=0;n<=NewDescription.Length-1;n++) {
				if(NewDescription[n]!=10) {
					DescriptionForTooltipText = DescriptionForTooltipText + NewDescription[n];
				}
			}
			// Refresh repaints the status strip at once, so the 'changing' text is visible before
			// ChangeFileDescription runs and returns its result.
			PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = UsedResources.GetString("Filestorage.FileDescriptionIsChanging.Text");
			PluginClass.FileStorageForm.MainStatusStrip.Refresh();
			// The text is sent exactly as shown in the box, with Environment.NewLine breaks.
			bool Changed = FileEntryClass.ChangeFileDescription(PluginClass.FileStorageForm.SelectedFolderLogin, CurrentFileId, DescriptionTextBox.Text);
			// Only a successful save moves CurrentDescription forward, so a failed save can be
			// retried with the same text.
			if(Changed.Equals(true)) {
				CurrentDescription = NewDescription;
			}
			if((Changed.Equals(true)) && CurrentFileItem != null) {
				// An empty description falls back to the item's own text as its tooltip.
				if(DescriptionForTooltipText.Equals("")) {
					CurrentFileItem.ToolTipText = CurrentFileItem.Text;
				} else {
					CurrentFileItem.ToolTipText = DescriptionForTooltipText;
				}
				// Reloads the currently shown folder so the list reflects the change.
				PluginClass.FileStorageForm.ShowFiles(PluginClass.FileStorageForm.IdOfCurrentShowedFolder);
			}
			PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = UsedResources.GetString("Filestorage.Ready.Text");
			PluginClass.FileStorageForm.MainStatusStrip.Refresh();

			// Setting the changes data in the this form
			for(int n=0;n<=PluginClass.FileStorageForm.FileInformation.AllFiles.Count-1;n++) {
				FileEntryClass CurrentEntry = (FileEntryClass) PluginClass.FileStorageForm.FileInformation.AllFiles[n];
				if((CurrentEntry.Id.Equals(CurrentFileId)) && (CurrentEntry.Login.Equals(PluginClass.FileStorageForm.SelectedFolderLogin))) {
					ChagendUserLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text") + ": " + CurrentEntry.ModifiedUser.Name;
					ChangeTimeLabel.Text = UsedResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text")  + ": " + CurrentEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
				}
			}
		}
		
		/// <summary>
		/// Enables the set button after an edit unless the right is exactly 'files'. With the write
		/// checkbox unchecked, only rights containing 'admin' enable it; with it checked, any other
		/// right does. The button is never disabled again here.
		/// </summary>
		private void DescriptionTextBoxTextChanged(object Sender, EventArgs EvArgs) {
			if(MainForm.MemberRightsInSelectedFolderLogin.Equals("files")) {
				return;
			}
			if(FileWriteableCheckBox.Checked.Equals(false)) {
				if(MainForm.MemberRightsInSelectedFolderLogin.Contains("admin")) {
					SetDescriptionButton.Enabled = true;
				}
			} else {
				SetDescriptionButton.Enabled = true;
			}
		}
		
		/// <summary>
		/// Opens the notification dialog for this file, using the two-argument SetForm only when
		/// the recorded right is files_write. ShowDialog blocks until the dialog closes, and the
		/// dialog is disposed afterwards.
		/// </summary>
		void NotificationButtonClick(object sender, System.EventArgs e) {
			FileNotificationForm Window = new FileNotificationForm();
			if(RightInCurrentFilestorage.Equals("files_write")) {
				Window.SetForm(CurrentFileId, true);
			} else {
				Window.SetForm(CurrentFileId);
			}
			Window.ShowDialog();
			Window.Dispose();
		}
		
		/// <summary>
		/// Disposes the component container, if one exists, before the base form.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) { if (components!=null) components.Dispose(); }
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the layout; SetForm replaces the captions set here with resource texts. Both
		/// right checkboxes and the set button start disabled. Because DescriptionTextBox accepts
		/// Return, pressing Enter there adds a line instead of triggering OkButton, the form's
		/// AcceptButton.
		/// </summary>
		private void InitializeComponent() {
			this.OkButton = new System.Windows.Forms.Button();
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.NotificationButton = new System.Windows.Forms.Button();
			this.FileNameTextBox = new System.Windows.Forms.TextBox();
			this.FileTypeLabel = new System.Windows.Forms.Label();
			this.FileIconPictureBox = new System.Windows.Forms.PictureBox();
			this.FileWriteableCheckBox = new System.Windows.Forms.CheckBox();
			this.FileReadableCheckBox = new System.Windows.Forms.CheckBox();
			this.PathTextBox = new System.Windows.Forms.TextBox();
			this.ChangeTimeLabel = new System.Windows.Forms.Label();
			this.ChagendUserLabel = new System.Windows.Forms.Label();
			this.CreationTimeLabel = new System.Windows.Forms.Label();
			this.CreationUserLabel = new System.Windows.Forms.Label();
			this.FileStorageLoginLabel = new System.Windows.Forms.Label();
			this.SetDescriptionButton = new System.Windows.Forms.Button();
			this.DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.DescriptonLabel = new System.Windows.Forms.Label();
			this.PathLabel = new System.Windows.Forms.Label();
			this.FileSizeLabel = new System.Windows.Forms.Label();
			this.FileNameLabel = new System.Windows.Forms.Label();
			this.InternalLinkLabel = new System.Windows.Forms.Label();
			this.InternalLinkTextBox = new System.Windows.Forms.TextBox();
			this.MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FileIconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(140, 570);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(83, 26);
			this.OkButton.TabIndex = 0;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add(this.InternalLinkTextBox);
			this.MainGroupBox.Controls.Add(this.InternalLinkLabel);
			this.MainGroupBox.Controls.Add(this.NotificationButton);
			this.MainGroupBox.Controls.Add(this.FileNameTextBox);
			this.MainGroupBox.Controls.Add(this.FileTypeLabel);
			this.MainGroupBox.Controls.Add(this.FileIconPictureBox);
			this.MainGroupBox.Controls.Add(this.FileWriteableCheckBox);
			this.MainGroupBox.Controls.Add(this.FileReadableCheckBox);
			this.MainGroupBox.Controls.Add(this.PathTextBox);
			this.MainGroupBox.Controls.Add(this.ChangeTimeLabel);
			this.MainGroupBox.Controls.Add(this.ChagendUserLabel);
			this.MainGroupBox.Controls.Add(this.CreationTimeLabel);
			this.MainGroupBox.Controls.Add(this.CreationUserLabel);
			this.MainGroupBox.Controls.Add(this.FileStorageLoginLabel);
			this.MainGroupBox.Controls.Add(this.SetDescriptionButton);
			this.MainGroupBox.Controls.Add(this.DescriptionTextBox);
			this.MainGroupBox.Controls.Add(this.DescriptonLabel);
			this.MainGroupBox.Controls.Add(this.PathLabel);
			this.MainGroupBox.Controls.Add(this.FileSizeLabel);
			this.MainGroupBox.Controls.Add(this.FileNameLabel);
			this.MainGroupBox.Location = new System.Drawing.Point(13, 6);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(342, 558);
			this.MainGroupBox.TabIndex = 1;
			this.MainGroupBox.TabStop = false;
			// 
			// NotificationButton
			// 
			this.NotificationButton.Location = new System.Drawing.Point(6, 529);
			this.NotificationButton.Name = "NotificationButton";
			this.NotificationButton.Size = new System.Drawing.Size(146, 23);
			this.NotificationButton.TabIndex = 18;
			this.NotificationButton.Text = "Benachrichtigungen";
			this.NotificationButton.UseVisualStyleBackColor = true;
			this.NotificationButton.Click += new System.EventHandler(this.NotificationButtonClick);
			// 
			// FileNameTextBox
			// 
			this.FileNameTextBox.Location = new System.Drawing.Point(6, 31);
			this.FileNameTextBox.Name = "FileNameTextBox";
			this.FileNameTextBox.ReadOnly = true;
			this.FileNameTextBox.Size = new System.Drawing.Size(270, 20);
			this.FileNameTextBox.TabIndex = 17;
			// 
			// FileTypeLabel
			// 
			this.FileTypeLabel.Location = new System.Drawing.Point(6, 87);
			this.FileTypeLabel.Name = "FileTypeLabel";
			this.FileTypeLabel.Size = new System.Drawing.Size(317, 23);
			this.FileTypeLabel.TabIndex = 16;
			this.FileTypeLabel.Text = "Typ";
			// 
			// FileIconPictureBox
			// 
			this.FileIconPictureBox.Location = new System.Drawing.Point(295, 31);
			this.FileIconPictureBox.Name = "FileIconPictureBox";
			this.FileIconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.FileIconPictureBox.TabIndex = 15;
			this.FileIconPictureBox.TabStop = false;
			// 
			// FileWriteableCheckBox
			// 
			this.FileWriteableCheckBox.Enabled = false;
			this.FileWriteableCheckBox.Location = new System.Drawing.Point(6, 490);
			this.FileWriteableCheckBox.Name = "FileWriteableCheckBox";
			this.FileWriteableCheckBox.Size = new System.Drawing.Size(321, 31);
			this.FileWriteableCheckBox.TabIndex = 14;
			this.FileWriteableCheckBox.Text = "Schreibrecht";
			this.FileWriteableCheckBox.UseVisualStyleBackColor = true;
			// 
			// FileReadableCheckBox
			// 
			this.FileReadableCheckBox.Enabled = false;
			this.FileReadableCheckBox.Location = new System.Drawing.Point(6, 465);
			this.FileReadableCheckBox.Name = "FileReadableCheckBox";
			this.FileReadableCheckBox.Size = new System.Drawing.Size(336, 28);
			this.FileReadableCheckBox.TabIndex = 13;
			this.FileReadableCheckBox.Text = "Leserecht";
			this.FileReadableCheckBox.UseVisualStyleBackColor = true;
			// 
			// PathTextBox
			// 
			this.PathTextBox.Location = new System.Drawing.Point(6, 275);
			this.PathTextBox.Name = "PathTextBox";
			this.PathTextBox.ReadOnly = true;
			this.PathTextBox.Size = new System.Drawing.Size(330, 20);
			this.PathTextBox.TabIndex = 11;
			// 
			// ChangeTimeLabel
			// 
			this.ChangeTimeLabel.Location = new System.Drawing.Point(6, 432);
			this.ChangeTimeLabel.Name = "ChangeTimeLabel";
			this.ChangeTimeLabel.Size = new System.Drawing.Size(321, 21);
			this.ChangeTimeLabel.TabIndex = 10;
			this.ChangeTimeLabel.Text = "Geändert am:";
			// 
			// ChagendUserLabel
			// 
			this.ChagendUserLabel.Location = new System.Drawing.Point(6, 411);
			this.ChagendUserLabel.Name = "ChagendUserLabel";
			this.ChagendUserLabel.Size = new System.Drawing.Size(321, 21);
			this.ChagendUserLabel.TabIndex = 9;
			this.ChagendUserLabel.Text = "Geändert von:";
			// 
			// CreationTimeLabel
			// 
			this.CreationTimeLabel.Location = new System.Drawing.Point(6, 381);
			this.CreationTimeLabel.Name = "CreationTimeLabel";
			this.CreationTimeLabel.Size = new System.Drawing.Size(321, 21);
			this.CreationTimeLabel.TabIndex = 8;
			this.CreationTimeLabel.Text = "Erstellt am:";
			// 
			// CreationUserLabel
			// 
			this.CreationUserLabel.Location = new System.Drawing.Point(6, 357);
			this.CreationUserLabel.Name = "CreationUserLabel";
			this.CreationUserLabel.Size = new System.Drawing.Size(321, 24);
			this.CreationUserLabel.TabIndex = 7;
			this.CreationUserLabel.Text = "Erstellt von:";
			// 
			// FileStorageLoginLabel
			// 
			this.FileStorageLoginLabel.Location = new System.Drawing.Point(6, 236);
			this.FileStorageLoginLabel.Name = "FileStorageLoginLabel";
			this.FileStorageLoginLabel.Size = new System.Drawing.Size(321, 23);
			this.FileStorageLoginLabel.TabIndex = 6;
			this.FileStorageLoginLabel.Text = "Dateiablage:";
			// 
			// SetDescriptionButton
			// 
			this.SetDescriptionButton.Enabled = false;
			this.SetDescriptionButton.Location = new System.Drawing.Point(163, 199);
			this.SetDescriptionButton.Name = "SetDescriptionButton";
			this.SetDescriptionButton.Size = new System.Drawing.Size(173, 23);
			this.SetDescriptionButton.TabIndex = 5;
			this.SetDescriptionButton.Text = "Beschreibung übernehmen";
			this.SetDescriptionButton.UseVisualStyleBackColor = true;
			this.SetDescriptionButton.Click += new System.EventHandler(this.SetDescriptionButtonClick);
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.AcceptsReturn = true;
			this.DescriptionTextBox.Location = new System.Drawing.Point(6, 129);
			this.DescriptionTextBox.Multiline = true;
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.DescriptionTextBox.Size = new System.Drawing.Size(330, 64);
			this.DescriptionTextBox.TabIndex = 4;
			// 
			// DescriptonLabel
			// 
			this.DescriptonLabel.Location = new System.Drawing.Point(6, 110);
			this.DescriptonLabel.Name = "DescriptonLabel";
			this.DescriptonLabel.Size = new System.Drawing.Size(82, 25);
			this.DescriptonLabel.TabIndex = 3;
			this.DescriptonLabel.Text = "Beschreibung";
			// 
			// PathLabel
			// 
			this.PathLabel.Location = new System.Drawing.Point(6, 259);
			this.PathLabel.Name = "PathLabel";
			this.PathLabel.Size = new System.Drawing.Size(321, 22);
			this.PathLabel.TabIndex = 2;
			this.PathLabel.Text = "Position";
			// 
			// FileSizeLabel
			// 
			this.FileSizeLabel.Location = new System.Drawing.Point(6, 64);
			this.FileSizeLabel.Name = "FileSizeLabel";
			this.FileSizeLabel.Size = new System.Drawing.Size(270, 23);
			this.FileSizeLabel.TabIndex = 1;
			this.FileSizeLabel.Text = "Größe:";
			// 
			// FileNameLabel
			// 
			this.FileNameLabel.AutoEllipsis = true;
			this.FileNameLabel.Location = new System.Drawing.Point(6, 16);
			this.FileNameLabel.Name = "FileNameLabel";
			this.FileNameLabel.Size = new System.Drawing.Size(247, 23);
			this.FileNameLabel.TabIndex = 0;
			this.FileNameLabel.Text = "Dateiname";
			// 
			// InternalLinkLabel
			// 
			this.InternalLinkLabel.Location = new System.Drawing.Point(6, 308);
			this.InternalLinkLabel.Name = "InternalLinkLabel";
			this.InternalLinkLabel.Size = new System.Drawing.Size(321, 22);
			this.InternalLinkLabel.TabIndex = 19;
			this.InternalLinkLabel.Text = "Interner Link:";
			// 
			// InternalLinkTextBox
			// 
			this.InternalLinkTextBox.Location = new System.Drawing.Point(6, 322);
			this.InternalLinkTextBox.Name = "InternalLinkTextBox";
			this.InternalLinkTextBox.ReadOnly = true;
			this.InternalLinkTextBox.Size = new System.Drawing.Size(330, 20);
			this.InternalLinkTextBox.TabIndex = 20;
			// 
			// FileInformationForm
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(363, 608);
			this.Controls.Add(this.MainGroupBox);
			this.Controls.Add(this.OkButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileInformationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dateiinformationen";
			this.MainGroupBox.ResumeLayout(false);
			this.MainGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.FileIconPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
