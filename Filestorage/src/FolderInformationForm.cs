/*
 * Shows and edits the details of one storage folder in a modal dialog, finding its entry in the
 * storage form's AllFolders list by Id and login. SetForm must run after construction: it loads
 * the localized texts, fills in the path, description, size, creator, modifier and permission
 * boxes, and enables controls based on the member's rights for the selected storage login. The
 * fields CurrentFolderId, CurrentDescription and RightInCurrentFolder carry SetForm's results to
 * the click handlers. Those handlers send permission or description changes to the server, or open
 * FolderNotificationForm. After a change they reload the modified-by labels from the same folder
 * list.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Webweaver;

namespace Filestorage
{
	public class FolderInformationForm : Form
	{
		private IContainer components;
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
		/// Readable and writeable flags as loaded in SetForm and as last sent by OKButtonClick;
		/// OKButtonClick compares the checkboxes with them to decide whether to send. Both stay
		/// false unless the entry's value is 1.
		/// </summary>
		private bool WriteableStatus;
		private bool ReadableStatus;
		/// <summary>
		/// Set only in the files_admin branch of SetForm: 0 gives false, any other value gives
		/// true.
		/// </summary>
		private bool OwnerUploadNotificationStatus;
		
		/// <summary>
		/// Id passed to SetForm; together with SelectedFolderLogin it locates the entry again and
		/// is sent in every server call.
		/// </summary>
		string CurrentFolderId;
		/// <summary>
		/// Description as shown after the newline conversion in SetForm;
		/// ChangeDescriptionButtonClick acts only when the box text differs from it.
		/// </summary>
		string CurrentDescription;
		/// <summary>
		/// Set in SetForm to "files_admin", "files_write" or "files" only when the selected login
		/// is another member's and matches an institution entry; otherwise it stays empty.
		/// NotificationButtonClick opens the restricted mode only for "files_write".
		/// </summary>
		string RightInCurrentFolder;
		/// <summary>
		/// Assigned for every entry the loop visits, before the match test, so while the matching
		/// entry is processed it holds that entry's creation login.
		/// </summary>
		string OwnerOfCurrentFolder;
		/// <summary>
		/// Empty until the files_admin branch replaces it with the entry's notification list.
		/// </summary>
		ArrayList UploadNotificationsUserList;
		
		public FolderInformationForm()
		{
			UploadNotificationsUserList = new ArrayList();
			
			CurrentFolderId =  "";
			CurrentDescription = "";
			RightInCurrentFolder = "";
			OwnerOfCurrentFolder = "";
			
			InitializeComponent();
			
			// if MacOS
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				// Runs after InitializeComponent so the extra 30 pixels are added to the designer
				// height.
				this.Size = new Size(this.Size.Width,this.Size.Height+30);
			}
		}
		
		/// <summary>
		/// Texts come from resources first, and each detail label then gets ": value" appended. If
		/// no entry matches both Id and login, only the texts are set and the other controls keep
		/// their designer states.
		/// </summary>
		public void SetForm(string ActualFolderId, string ActualFolderLogin)
		{
			WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(FolderInformationForm));
			
			MainGroupBox.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.MainGroupBox.Text");
			PositionLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.PositionLabel.Text");
			DescriptionLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.DescriptionLabel.Text");
			SizeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.SizeLabel.Text");
			CreationUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.CreationUserLabel.Text");
			CreationTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.CreationTimeLabel.Text");
			ModifiedUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text");
			ModifiedTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text");
			FileStorageGroupBox.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.FileStorageGroupBox.Text");
			ReadableCheckBox.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ReadableCheckBox.Text");
			WriteableCheckBox.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.WriteableCheckBox.Text");
			ChangeDescriptionButton.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ChangeDescriptionButton.Text");
			NotificationButton.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.NotificationButton.Text");
			OKButton.Text = ResourceManager.GetString("OKButton.Text");
			
			this.Text = ResourceManager.GetString("Filestorage.FolderInformationFormTitle.Text");
			
			CurrentFolderId = ActualFolderId;
			
			for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1;i++)
			{
				FolderEntryClass AllFolderEntry = (FolderEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders[i];
				
				// Taken from each entry before matching, so the files_write check below sees the
				// matched folder's creator.
				OwnerOfCurrentFolder = AllFolderEntry.CreationUser.Login;
				
				if (AllFolderEntry.Id.Equals(ActualFolderId) && AllFolderEntry.Login.Equals(ActualFolderLogin))
				{
					string FolderPath = "";
					
					string Id = AllFolderEntry.Id;
					// The segment before the first '/' is dropped. Each later segment keeps the
					// text after its first comma, or the whole segment when IndexOf returns -1.
					// For example, "r/1,Docs/2,Reports" gives "/Docs/Reports".
					string[] SplittedId = Id.Split('/');
					
					
					// PathSum
					for (int n = 1; n <= SplittedId.Length - 1; n++)
					{
						FolderPath = FolderPath + "/" + SplittedId[n].Substring(SplittedId[n].IndexOf(",") + 1);
					}
					
					if (FolderPath.Equals(""))
					{
						// An Id without '/' produces no segments and is shown as the root.
						FolderPath = "/";
					}
					PathTextBox.Text = FolderPath;
					
					string OldDescription = AllFolderEntry.Description;
					string NewDescription = "";
					
					// NewLineSub
					for (int n=0; n <= OldDescription.Length - 1; n++)
					{
						if (OldDescription[n].Equals('\n'))
						{
							NewDescription = NewDescription + Environment.NewLine;
						}
						else if (!OldDescription[n].Equals('\r'))
						{
							NewDescription = NewDescription + OldDescription[n].ToString();
						}
					}
					
					DescriptionTextBox.Text = NewDescription;
					
					CurrentDescription = NewDescription;
					// Attached only after Text is filled, so loading the description does not
					// enable the change button.
					DescriptionTextBox.TextChanged += new EventHandler(DescriptionTextBoxTextChanged);
					
					// Folder Size
					long AllFileSizesInFolderSum = WebweaverFileInformationClass.GetAllFileSizesInFolder(AllFolderEntry.Id, AllFolderEntry.Login);
						// Below 1024 the size shows as whole bytes. Otherwise "{0:f}" gives two
						// decimals in the current culture: 1536 shows as 1.50 kilobytes, and
						// 5242880 as 5.00 megabytes.
						if (AllFileSizesInFolderSum < 1024)
						{
							SizeLabel.Text = SizeLabel.Text + ": " + AllFileSizesInFolderSum.ToString() + " " + ResourceManager.GetString("Filestorage.Bytes.Text");
						}
						else if (AllFileSizesInFolderSum < 1048576)
						{
							double KiloBytes = (double) AllFileSizesInFolderSum / 1024;
							SizeLabel.Text = SizeLabel.Text + ": " + string.Format("{0:f}",KiloBytes)  + " " + ResourceManager.GetString("Filestorage.KiloBytes.Text");
						}
						else
						{
							double MegaBytes = (double) AllFileSizesInFolderSum / 1024 / 1024;
							SizeLabel.Text = SizeLabel.Text + ": " + string.Format("{0:f}",MegaBytes)  + " " + ResourceManager.GetString("Filestorage.MegaBytes.Text");
						}
					
					CreationUserLabel.Text = CreationUserLabel.Text + ": " + AllFolderEntry.CreationUser.Name;
					// Dates are converted to local time and shown with the short "g" date and time
					// pattern.
					CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + AllFolderEntry.CreationUser.Date.ToLocalTime().ToString("g");
					ModifiedUserLabel.Text = ModifiedUserLabel.Text + ": " + AllFolderEntry.ModifiedUser.Name;
					ModifiedTimeLabel.Text = ModifiedTimeLabel.Text + ": " + AllFolderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
					
					if (AllFolderEntry.Readable.Equals(1))
					{
						ReadableCheckBox.Checked = true;
						ReadableStatus = true;
					}
					
					if (AllFolderEntry.Writeable.Equals(1))
					{
						WriteableCheckBox.Checked = true;
						WriteableStatus = true;
					}
					
					// If selected member is current member
					if (Plugin.PluginClass.FileStorageForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
					{
						FileStorageLabel.Text = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						WriteableCheckBox.Enabled = false;
						ReadableCheckBox.Enabled = false;
						NotificationButton.Enabled = false;
					}
					// If selected member not current member
					else
					{
						// If no institution entry matches the selected login, the checkboxes and
						// notification button keep their enabled designer state and
						// RightInCurrentFolder stays empty.
						for (int n = 0; n <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; n++)
						{
							MemberOfInstitutionEntryClass MemberOfInstitutionEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[n];
							
							if (MemberOfInstitutionEntry.Login.Equals(Plugin.PluginClass.FileStorageForm.SelectedFolderLogin))
							{
								FileStorageLabel.Text = MemberOfInstitutionEntry.FullName;
								
								// MemberRights contains "files_admin"
								if (MemberOfInstitutionEntry.MemberRights.Contains("files_admin"))
								{
									WriteableCheckBox.Enabled = true;
									ReadableCheckBox.Enabled = true;
									NotificationButton.Enabled = true;
									
									
									if (AllFolderEntry.OwnerUploadNotification.Equals(0))
									{
										OwnerUploadNotificationStatus = false;
									}
									else
									{
										OwnerUploadNotificationStatus = true;
									}
									
									UploadNotificationsUserList = AllFolderEntry.UploadNotificationsList;
									RightInCurrentFolder = "files_admin";
								}
								else
								{
									WriteableCheckBox.Enabled = false;
									ReadableCheckBox.Enabled = false;
									
									// MemberRights contains "files_write"
									if (MemberOfInstitutionEntry.MemberRights.Contains("files_write"))
									{
										// A member with write rights may manage notifications only
										// for folders they created.
										if (OwnerOfCurrentFolder.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
										{
											NotificationButton.Enabled = true;
										}
										else
										{
											NotificationButton.Enabled = false;
										}
										
										RightInCurrentFolder = "files_write";
									}
									else
									{
										NotificationButton.Enabled = false;
										RightInCurrentFolder = "files";
									}
								}
							}
						}
					}
					
					// Disabled last, so only a later edit through the TextChanged handler can
					// enable it.
					ChangeDescriptionButton.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Sends both flags in one call when either checkbox differs from its stored state, then
		/// closes in every case.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			// If status of checkboxes has been changed
			if (!ReadableCheckBox.Checked.Equals(ReadableStatus) || !WriteableCheckBox.Checked.Equals(WriteableStatus))
			{
				ReadableStatus = ReadableCheckBox.Checked;
				WriteableStatus = WriteableCheckBox.Checked;
				
				FolderEntryClass.ChangeReadableOrWriteable(Plugin.PluginClass.FileStorageForm.SelectedFolderLogin, CurrentFolderId, ReadableStatus, WriteableStatus);
			}
			
			this.Close();
		}
		
		/// <summary>
		/// Checks rights through MainForm.MemberRightsInSelectedFolderLogin rather than
		/// RightInCurrentFolder. Unchanged text does nothing, and "files" or "files_write" only get
		/// an information message.
		/// </summary>
		void ChangeDescriptionButtonClick(object sender, EventArgs e)
		{
			WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(FolderInformationForm));
			
			// If description has changed
			if (!DescriptionTextBox.Text.Equals(CurrentDescription))
			{
				// If current user has no admin rights
				if (MainForm.MemberRightsInSelectedFolderLogin.Equals("files") || MainForm.MemberRightsInSelectedFolderLogin.Equals("files_write"))
				{
					MessageBox.Show(ResourceManager.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Text"),ResourceManager.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Title"),MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				// If current user has admin rights
				else
				{
					string SelectedFolderLogin;
					
					SelectedFolderLogin = Plugin.PluginClass.FileStorageForm.SelectedFolderLogin;
					
					// Status
					Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = ResourceManager.GetString("Filestorage.FolderDescriptionIsChanging.Text");
					// Refresh paints the status text before the server call, which blocks until it
					// returns.
					Plugin.PluginClass.FileStorageForm.MainStatusStrip.Refresh();
					
					string OldDescription = DescriptionTextBox.Text;
					string NewDescription = "";
					
					// NewLineSub
					for (int n=0; n <= OldDescription.Length - 1; n++)
					{
						// Every '\n' and '\r' is removed, so "a\r\nb" is sent as "ab".
						if (!OldDescription[n].Equals('\n') && !OldDescription[n].Equals('\r'))
						{
							NewDescription = NewDescription + OldDescription[n].ToString();
						}
					}
					
					// If change description was successful
					if (FolderEntryClass.ChangeFolderDescription(Plugin.PluginClass.FileStorageForm.SelectedFolderLogin, CurrentFolderId, NewDescription).Equals(true))
					{
						// The tree node tooltip is updated only on success; the labels below are
						// reloaded either way.
						Plugin.PluginClass.FileStorageForm.FolderTreeView.SelectedNode.ToolTipText = NewDescription;
					}
					
					// Labels are rebuilt from the resource text instead of appended to, so
					// repeated saves do not stack the ": value" parts.
					for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1; i++)
					{
						FolderEntryClass AllFolderEntry = (FolderEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders[i];
						
						if (AllFolderEntry.Id.Equals(CurrentFolderId) && AllFolderEntry.Login.Equals(Plugin.PluginClass.FileStorageForm.SelectedFolderLogin))
						{
							ModifiedUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text") + ": " + AllFolderEntry.ModifiedUser.Name;
							ModifiedTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text") + ": "  + AllFolderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
						}
					}
					
					// Status
					Plugin.PluginClass.FileStorageForm.MainStatusStrip.Items[0].Text = ResourceManager.GetString("Filestorage.Ready.Text");
					Plugin.PluginClass.FileStorageForm.MainStatusStrip.Refresh();
				}
			}
		}
		
		/// <summary>
		/// Rights "files" never enable the button. With the writeable box unchecked, only rights
		/// containing "admin" enable it; with it checked, any other rights do. This handler never
		/// disables the button again.
		/// </summary>
		void DescriptionTextBoxTextChanged(Object Sender, EventArgs EvArgs)
		{
			// If write right
			if (!MainForm.MemberRightsInSelectedFolderLogin.Equals("files"))
			{
				// If membership and readonly
				if (WriteableCheckBox.Checked.Equals(false))
				{
					// If admin right
					if (MainForm.MemberRightsInSelectedFolderLogin.Contains("admin"))
					{
						ChangeDescriptionButton.Enabled = true;
					}
				}
				else
				{
					ChangeDescriptionButton.Enabled = true;
				}
			}
		}
		
		/// <summary>
		/// "files_write" opens the two-argument SetForm, which blocks adding other logins; all
		/// other values use the full dialog.
		/// </summary>
		void NotificationButtonClick(object sender, EventArgs e)
		{
			FolderNotificationForm Dialog = new FolderNotificationForm();
			
			// RightInCurrentFolder = files_write
			if (RightInCurrentFolder.Equals("files_write"))
			{
				Dialog.SetForm(CurrentFolderId, true);
			}
			// Else
			else
			{
				Dialog.SetForm(CurrentFolderId);
			}
			
			// ShowDialog blocks until the dialog closes, and ChangesDone is read afterwards.
			Dialog.ShowDialog();
			
			// If ChangesDone
			if (Dialog.ChangesDone.Equals(true))
			{
				for (int i = 0; i <= Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders.Count - 1;i++)
				{
					FolderEntryClass AllFolderEntry = (FolderEntryClass)Plugin.PluginClass.FileStorageForm.FileInformation.AllFolders[i];
					
					if (AllFolderEntry.Id.Equals(CurrentFolderId) && AllFolderEntry.Login.Equals(Plugin.PluginClass.FileStorageForm.SelectedFolderLogin))
					{
						WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(FolderInformationForm));
						
						ModifiedUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text") + ": " + AllFolderEntry.ModifiedUser.Name;
						ModifiedTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text") + ": "  + AllFolderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
					}
				}
			}
			
			// A form shown with ShowDialog is not disposed on close, so it is released here.
			Dialog.Dispose();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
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
			this.MainGroupBox.SuspendLayout();
			this.FileStorageGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroupBox
			// 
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
			this.MainGroupBox.Size = new System.Drawing.Size(306, 434);
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Ordner";
			// 
			// NotificationButton
			// 
			this.NotificationButton.Location = new System.Drawing.Point(6, 405);
			this.NotificationButton.Name = "NotificationButton";
			this.NotificationButton.Size = new System.Drawing.Size(146, 23);
			this.NotificationButton.TabIndex = 12;
			this.NotificationButton.Text = "Benachrichtigungen";
			this.NotificationButton.UseVisualStyleBackColor = true;
			this.NotificationButton.Click += new System.EventHandler(this.NotificationButtonClick);
			// 
			// SizeLabel
			// 
			this.SizeLabel.Location = new System.Drawing.Point(6, 171);
			this.SizeLabel.Name = "SizeLabel";
			this.SizeLabel.Size = new System.Drawing.Size(294, 23);
			this.SizeLabel.TabIndex = 11;
			this.SizeLabel.Text = "Größe";
			// 
			// WriteableCheckBox
			// 
			this.WriteableCheckBox.Location = new System.Drawing.Point(6, 364);
			this.WriteableCheckBox.Name = "WriteableCheckBox";
			this.WriteableCheckBox.Size = new System.Drawing.Size(294, 24);
			this.WriteableCheckBox.TabIndex = 10;
			this.WriteableCheckBox.Text = "Schreibrecht";
			this.WriteableCheckBox.UseVisualStyleBackColor = true;
			// 
			// ReadableCheckBox
			// 
			this.ReadableCheckBox.Location = new System.Drawing.Point(6, 334);
			this.ReadableCheckBox.Name = "ReadableCheckBox";
			this.ReadableCheckBox.Size = new System.Drawing.Size(294, 24);
			this.ReadableCheckBox.TabIndex = 9;
			this.ReadableCheckBox.Text = "Leserecht";
			this.ReadableCheckBox.UseVisualStyleBackColor = true;
			// 
			// ModifiedTimeLabel
			// 
			this.ModifiedTimeLabel.Location = new System.Drawing.Point(6, 298);
			this.ModifiedTimeLabel.Name = "ModifiedTimeLabel";
			this.ModifiedTimeLabel.Size = new System.Drawing.Size(294, 23);
			this.ModifiedTimeLabel.TabIndex = 8;
			this.ModifiedTimeLabel.Text = "Geändert am";
			// 
			// ModifiedUserLabel
			// 
			this.ModifiedUserLabel.Location = new System.Drawing.Point(6, 275);
			this.ModifiedUserLabel.Name = "ModifiedUserLabel";
			this.ModifiedUserLabel.Size = new System.Drawing.Size(294, 23);
			this.ModifiedUserLabel.TabIndex = 7;
			this.ModifiedUserLabel.Text = "Geändert von";
			// 
			// CreationTimeLabel
			// 
			this.CreationTimeLabel.Location = new System.Drawing.Point(6, 233);
			this.CreationTimeLabel.Name = "CreationTimeLabel";
			this.CreationTimeLabel.Size = new System.Drawing.Size(294, 23);
			this.CreationTimeLabel.TabIndex = 6;
			this.CreationTimeLabel.Text = "Erstellt am";
			// 
			// CreationUserLabel
			// 
			this.CreationUserLabel.Location = new System.Drawing.Point(6, 210);
			this.CreationUserLabel.Name = "CreationUserLabel";
			this.CreationUserLabel.Size = new System.Drawing.Size(294, 23);
			this.CreationUserLabel.TabIndex = 5;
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
			this.DescriptionLabel.Size = new System.Drawing.Size(100, 24);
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
			this.OKButton.Location = new System.Drawing.Point(127, 502);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// FileStorageGroupBox
			// 
			this.FileStorageGroupBox.Controls.Add(this.FileStorageLabel);
			this.FileStorageGroupBox.Location = new System.Drawing.Point(12, 452);
			this.FileStorageGroupBox.Name = "FileStorageGroupBox";
			this.FileStorageGroupBox.Size = new System.Drawing.Size(306, 44);
			this.FileStorageGroupBox.TabIndex = 2;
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
			// FolderInformationForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(325, 533);
			this.Controls.Add(this.FileStorageGroupBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MainGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FolderInformationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ordnerinformationen";
			this.MainGroupBox.ResumeLayout(false);
			this.MainGroupBox.PerformLayout();
			this.FileStorageGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
