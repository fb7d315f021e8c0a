/*
 * Shows one stored file's details in a reusable dialog and lets its description be edited and
 * saved. SetForm(string) finds the entry in the panel form's allFiles by id and selected folder
 * login, while SetForm(FileEntry) takes it directly. Both rebuild the labels from resource text,
 * fill the fields, pick the type text and icon, and set whether the read and write boxes can
 * change. Editing the description may enable the save button, and saving sends the text through
 * FileEntry.ChangeFileDescription, then updates the list item's tooltip and the change labels.
 * currentFileId, currentDescription and currentFileItem carry state from SetForm to the handlers.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using static PriveTix.ConfigurationClass;
using MideTec;

namespace Panel
{
	/// <summary>
	/// Dialog showing one stored file's details; SetForm must be called before it is shown, and it
	/// can be hidden and shown again.
	/// </summary>
	public class FileInformation : Form
	{
		/// <summary>
		/// Id of the shown file. It is used to find the entry again after saving, and it is passed
		/// to ChangeFileDescription and to the notification dialog.
		/// </summary>
		private string currentFileId;
		/// <summary>
		/// Description as last loaded or saved, in the same newline form the text box shows.
		/// SetDescriptionButtonClick sends nothing while the box still equals it.
		/// </summary>
		private string currentDescription;
		/// <summary>
		/// List item whose tooltip follows a saved description. When it is null, saving still works
		/// but no tooltip changes.
		/// </summary>
		private ListViewItem currentFileItem;
		private TextBox FileNameTextBox;
		private Label FileTypeLabel;
		private PictureBox FileIconPictureBox;
		private TextBox PathTextBox;
		private CheckBox FileReadableCheckBox;
		private CheckBox FileWriteableCheckBox;
		private Label FileNameLabel;
		private Label FileSizeLabel;
		private Label PathLabel;
		private Label DescriptonLabel;
		private TextBox DescriptionTextBox;
		private Button SetDescriptionButton;
		private Label PanelLoginLabel;
		private Label CreationUserLabel;
		private Label CreationTimeLabel;
		private Label ChagendUserLabel;
		private Label ChangeTimeLabel;
		private GroupBox MainGroupBox;
		private System.ComponentModel.IContainer components = null;
		private Button OkButton;
		private Button NotificationButton;
		/// <summary>
		/// Both string fields start empty, so the handlers have strings to compare and pass even
		/// before SetForm has run.
		/// </summary>
		public FileInformation()
		{
			this.currentDescription = string.Empty;
			this.currentFileId = string.Empty;
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Fills the dialog by looking up fileId in allFiles under the selected folder login; needs
		/// at least one selected item in the file list, or SelectedItems[0] throws.
		/// </summary>
		public void SetForm(string fileId)
		{
			this.currentFileId = fileId;
			// This item is only used for the tooltip after saving. The search below matches on
			// fileId, so the item and the id are not checked against each other.
			this.currentFileItem = Plugin.PluginClass.PanelForm.GetFileListView().SelectedItems[0];
			// Each label is reset from its resource text before the matching branch appends ": "
			// and a value. Without this, a second call would give text such as "Created by: X: Y".
			this.FileNameLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
			this.FileSizeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
			this.FileTypeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			this.DescriptonLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			this.SetDescriptionButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
			this.PanelLoginLabel.Text = WebweaverResources.GetString("Panel.FileInformationForm.PanelLoginLabel.Text");
			this.PathLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
			this.CreationUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			this.CreationTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			this.ChagendUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			this.ChangeTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			this.FileReadableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			this.FileWriteableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			this.OkButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.NotificationButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.NotificationButton.Text");
			this.Text = WebweaverResources.GetString("Filestorage.FileInformationFormTitle.Text");
			// There is no break, so every entry is checked. When nothing matches, the text boxes
			// keep whatever an earlier call put there and the labels show only their resource
			// text.
			for (int i = 0; i < Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count; i++)
			{
				FileEntry currentEntry = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
				// Both Id and Login must match, because the same Id can appear under more than one
				// login.
				if (currentEntry.Id == fileId && currentEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
				{
					this.FileNameLabel.Text = this.FileNameLabel.Text + ":";
					this.FileNameTextBox.Text = currentEntry.FileName;
					this.FileSizeLabel.Text = StringHandler.GetSizeLabel(this.FileSizeLabel.Text, currentEntry.FileSize);
					// It is kept in the converted form that the box will show, so the box and
					// currentDescription start equal and saving stays off until the text really
					// changes.
					this.currentDescription = StringHandler.ReplaceNewline(currentEntry.Description, Environment.NewLine);
					this.DescriptionTextBox.Text = this.currentDescription;
					// Subscribed after the text is filled so loading the description does not
					// enable the save button. Each SetForm call adds another handler.
					this.DescriptionTextBox.TextChanged += new EventHandler(this.DescriptionTextBoxTextChanged);
					// For the user's own folder, the label shows userNameInReality and neither
					// read nor write box can be changed.
					if (Plugin.PluginClass.PanelForm.SelectedFolderLogin == WebweaverConfiguration.username)
					{
						this.PanelLoginLabel.Text = this.PanelLoginLabel.Text + ": " + WebweaverConfiguration.userNameInReality;
						this.FileWriteableCheckBox.Enabled = false;
						this.FileReadableCheckBox.Enabled = false;
					}
					else
					{
						// For another folder, the label gets FullName from each institution whose
						// Login equals the selected login. If none matches, the label keeps its
						// bare resource text without ": ".
						foreach (MideTec.MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
						{
							if (currentInstitution.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
							{
								this.PanelLoginLabel.Text = this.PanelLoginLabel.Text + ": " + currentInstitution.FullName;
							}
						}
					}
					string path = string.Empty;
					// The first part (before the leading slash) and the last part (the file name)
					// are skipped, and each folder keeps the text after its first comma, or all of
					// it if there is none. For example, "/12,Docs/34,Reports/a.txt" gives
					// "/Docs/Reports".
					string[] parts = currentEntry.Id.Split(new char[] { '/' });
					for (int f = 1; f < parts.Length - 1; f++)
					{
						path = path + "/" + parts[f].Substring(parts[f].IndexOf(",") + 1);
					}
					if (string.IsNullOrEmpty(path))
					{
						path = "/";
					}
					// Strips StandardPanelPath plus one separator. With a length of 5, the first 6
					// characters go. Throws ArgumentOutOfRangeException if the path is shorter
					// than that.
					path = path.Remove(0, Plugin.PluginClass.StandardPanelPath.Length + 1);
					if (string.IsNullOrEmpty(path))
					{
						path = "/";
					}
					this.PathTextBox.Text = path;
					this.CreationUserLabel.Text = this.CreationUserLabel.Text + ": " + currentEntry.CreationUser.Name;
					// ToLocalTime converts the stored date to the machine's time zone, and "g"
					// formats it as the current culture's short date plus short time, without
					// seconds.
					this.CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + currentEntry.CreationUser.Date.ToLocalTime().ToString("g");
					this.ChagendUserLabel.Text = this.ChagendUserLabel.Text + ": " + currentEntry.ModifiedUser.Name;
					this.ChangeTimeLabel.Text = ChangeTimeLabel.Text + ": " + currentEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
					
					// Only the value 1 ticks a box; any other value leaves it unticked.
					this.FileReadableCheckBox.Checked = currentEntry.Readable == 1;
					this.FileWriteableCheckBox.Checked = currentEntry.Writeable == 1;
					// The extension keeps its leading dot and its case, such as ".PDF".
					string extension = Path.GetExtension(fileId);
					try
					{
						// The exact-case key is tried first, and the lower-case key only if that
						// lookup throws.
						this.FileTypeLabel.Text = this.FileTypeLabel.Text + ": " + MainForm.WindowsFileDescriptionHashTable[extension];
					}
					catch (System.Exception ex)
					{
						// Debug.WriteLine is compiled only into debug builds, so release builds
						// log nothing before the fallback lookup.
						Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
						this.FileTypeLabel.Text = this.FileTypeLabel.Text + ": " + MainForm.WindowsFileDescriptionHashTable[extension.ToLower()];
					}
					// UsedExtensionsList and the icon list share indexes, so both must stay in the
					// same order. If nothing matches exactly, the icon stays empty.
					this.FileIconPictureBox.Image = null;
					// There is no break, so when an extension appears more than once in
					// UsedExtensionsList, the icon at the last matching index wins.
					for (int i2 = 0; i2 < Plugin.PluginClass.PanelForm.UsedExtensionsList.Count; i2++)
					{
						if (Plugin.PluginClass.PanelForm.UsedExtensionsList[i2] == extension)
						{
							this.FileIconPictureBox.Image = Plugin.PluginClass.PanelForm.GetFileIconList().Images[i2];
						}
					}
				}
				// Runs for every entry, not only the matching one. The result depends only on the
				// selected login, so each pass sets the same state.
				if (Plugin.PluginClass.PanelForm.SelectedFolderLogin == WebweaverConfiguration.username)
				{
					this.FileWriteableCheckBox.Enabled = false;
					this.FileReadableCheckBox.Enabled = false;
				}
				else
				{
					foreach (MideTec.MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
					{
						if (currentInstitution.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
						{
							// Rights that include "client_admin" make both boxes changeable, and
							// any other rights lock them. If several institutions match, the last
							// one decides.
							if (currentInstitution.MemberRights.Contains("client_admin"))
							{
								this.FileWriteableCheckBox.Enabled = true;
								this.FileReadableCheckBox.Enabled = true;
							}
							else
							{
								this.FileWriteableCheckBox.Enabled = false;
								this.FileReadableCheckBox.Enabled = false;
							}
						}
					}
				}
			}
			// Disabled last, so only edits made after loading can enable saving.
			this.SetDescriptionButton.Enabled = false;
		}

		/// <summary>
		/// Fills the dialog from an entry already in hand. currentFileItem is cleared here, and the
		/// path is shown without removing StandardPanelPath.
		/// </summary>
		public void SetForm(FileEntry currentEntry)
		{
			this.currentFileId = currentEntry.Id;
			// Without a list item, SetDescriptionButtonClick still saves and refreshes the change
			// labels but leaves every tooltip as it is.
			this.currentFileItem = null;
			this.FileNameLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
			this.FileSizeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
			this.FileTypeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			this.DescriptonLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			this.SetDescriptionButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
			this.PanelLoginLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FilestorageLoginLabel.Text");
			this.PathLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
			this.CreationUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			this.CreationTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			this.ChagendUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			this.ChangeTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			this.FileReadableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			this.FileWriteableCheckBox.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			this.OkButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.NotificationButton.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.NotificationButton.Text");
			this.Text = WebweaverResources.GetString("Filestorage.FileInformationFormTitle.Text");
					// allFiles is not consulted here. The login label and the box states still
					// come from the panel's selected folder login, not from currentEntry.Login.
					this.FileNameLabel.Text = this.FileNameLabel.Text + ":";
					this.FileNameTextBox.Text = currentEntry.FileName;
					this.FileSizeLabel.Text = StringHandler.GetSizeLabel(this.FileSizeLabel.Text, currentEntry.FileSize);
					this.currentDescription = StringHandler.ReplaceNewline(currentEntry.Description, Environment.NewLine);
					this.DescriptionTextBox.Text = this.currentDescription;
					// The handler only sets Enabled to true, so extra runs from repeated
					// subscriptions give the same result.
					this.DescriptionTextBox.TextChanged += new EventHandler(this.DescriptionTextBoxTextChanged);
					if (Plugin.PluginClass.PanelForm.SelectedFolderLogin == WebweaverConfiguration.username)
					{
						this.PanelLoginLabel.Text = this.PanelLoginLabel.Text + ": " + WebweaverConfiguration.userNameInReality;
						this.FileWriteableCheckBox.Enabled = false;
						this.FileReadableCheckBox.Enabled = false;
					}
					else
					{
						foreach (MideTec.MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
						{
							if (currentInstitution.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
							{
								this.PanelLoginLabel.Text = this.PanelLoginLabel.Text + ": " + currentInstitution.FullName;
							}
						}
					}
					string path = string.Empty;
					string[] parts = currentEntry.Id.Split(new char[] { '/' });
					// This uses the same folder-name extraction as the string overload. For
					// example, "/7,Home/a.txt" gives "/Home", and an id with a single slash such
					// as "/a.txt" gives "/".
					for (int f = 1; f < parts.Length - 1; f++)
					{
						path = path + "/" + parts[f].Substring(parts[f].IndexOf(",") + 1);
					}
					if (string.IsNullOrEmpty(path))
					{
						path = "/";
					}
					this.PathTextBox.Text = path;
					this.CreationUserLabel.Text = this.CreationUserLabel.Text + ": " + currentEntry.CreationUser.Name;
					this.CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + currentEntry.CreationUser.Date.ToLocalTime().ToString("g");
					this.ChagendUserLabel.Text = this.ChagendUserLabel.Text + ": " + currentEntry.ModifiedUser.Name;
					this.ChangeTimeLabel.Text = ChangeTimeLabel.Text + ": " + currentEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
					if (currentEntry.Readable == 1)
						this.FileReadableCheckBox.Checked = true;
					if (currentEntry.Writeable == 1)
						this.FileWriteableCheckBox.Checked = true;
					// The extension keeps its leading dot and its case, and is empty if there is
					// none.
					string extension = Path.GetExtension(currentFileId);
					try
					{
						this.FileTypeLabel.Text = this.FileTypeLabel.Text + ": " + MainForm.WindowsFileDescriptionHashTable[extension];
					}
					catch (System.Exception ex)
					{
						Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
						this.FileTypeLabel.Text = this.FileTypeLabel.Text + ": " + MainForm.WindowsFileDescriptionHashTable[extension.ToLower()];
					}
					for (int i2 = 0; i2 < Plugin.PluginClass.PanelForm.UsedExtensionsList.Count; i2++)
					{
						if (Plugin.PluginClass.PanelForm.UsedExtensionsList[i2] == extension)
						{
							this.FileIconPictureBox.Image = Plugin.PluginClass.PanelForm.GetFileIconList().Images[i2];
						}
					}
				
				if (Plugin.PluginClass.PanelForm.SelectedFolderLogin == WebweaverConfiguration.username)
				{
					this.FileWriteableCheckBox.Enabled = false;
					this.FileReadableCheckBox.Enabled = false;
				}
				else
				{
					foreach (MideTec.MemberOfInstitutionEntry currentInstitution in WebweaverConfiguration.memberOfInstitutionsList)
					{
						if (currentInstitution.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
						{
							if (currentInstitution.MemberRights.Contains("client_admin"))
							{
								this.FileWriteableCheckBox.Enabled = false;
								this.FileReadableCheckBox.Enabled = false;
							}
							else
							{
								this.FileWriteableCheckBox.Enabled = false;
								this.FileReadableCheckBox.Enabled = false;
							}
						}
					}
				}
			this.SetDescriptionButton.Enabled = false;
		}

		private void OkButtonClick(object sender, EventArgs e)
		{
			// Hide keeps the instance and its controls alive for reuse. DoEvents lets the owner
			// repaint at once.
			// Setting DialogResult ends ShowDialog; Mono leaves the owner disabled when a modal form is only hidden.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Hide();
			Application.DoEvents();
		}

		/// <summary>
		/// Sends the edited description only when it differs from currentDescription and the rights
		/// check passes. It shows progress in the panel's status strip around the call, then
		/// reloads the file list so the change labels can be refreshed.
		/// </summary>
		private void SetDescriptionButtonClick(object sender, EventArgs e)
		{
			// Unchanged text sends nothing.
			if (this.DescriptionTextBox.Text == this.currentDescription)
			{
				return;
			}
			// Only the exact value "client" is refused here; "client_admin" and any other value go
			// on to the save.
			if (MainForm.MemberRightsInSelectedFolderLogin == "client")
			{
				MessageBox.Show(WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Text"), WebweaverResources.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// The flattened text is used only for the tooltip; the server receives the text with
			// its line breaks.
			string newDescription = StringHandler.ReplaceNewline(this.DescriptionTextBox.Text, " ");
			Plugin.PluginClass.GetPanelForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.FileDescriptionIsChanging.Text");
			Plugin.PluginClass.GetPanelForm().MainStatusStripRefresh();
			// ChangeFileDescription gets the text with its line breaks. On false,
			// currentDescription keeps its old value, so the same text can be sent again, and the
			// status strip is still set back to Ready.
			if (FileEntry.ChangeFileDescription(Plugin.PluginClass.PanelForm.SelectedFolderLogin, this.currentFileId, this.DescriptionTextBox.Text))
			{
				// From here on, a click without further edits returns at the first check.
				this.currentDescription = this.DescriptionTextBox.Text;
				// With no description, the tooltip falls back to the item's own text.
				if (this.currentFileItem != null && string.IsNullOrEmpty(newDescription))
				{
					this.currentFileItem.ToolTipText = this.currentFileItem.Text;
				}
				else if (this.currentFileItem != null)
				{
					this.currentFileItem.ToolTipText = newDescription;
				}
			}
			Plugin.PluginClass.GetPanelForm().MainStatusStripItems()[0].Text = WebweaverResources.GetString("Filestorage.Ready.Text");
			Plugin.PluginClass.GetPanelForm().MainStatusStripRefresh();
			// The labels below start again from the resource text, because their current text
			// already ends with a name or time.
			Plugin.PluginClass.GetPanelForm().ShowFiles(Plugin.PluginClass.PanelForm.IdOfCurrentShowedFolder);
			// allFiles is read after ShowFiles has run. Only an entry matching both the id and the
			// selected login rewrites the two change labels; with no match they keep their earlier
			// text.
			for (int i = 0; i < Plugin.PluginClass.PanelForm.FileInformation.allFiles.Count; i++)
			{
				FileEntry currentEntry = Plugin.PluginClass.PanelForm.FileInformation.allFiles[i];
				if (currentEntry.Id == this.currentFileId && currentEntry.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
				{
					this.ChagendUserLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text") + ": " + currentEntry.ModifiedUser.Name;
					this.ChangeTimeLabel.Text = WebweaverResources.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text") + ": " + currentEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
				}
			}
		}

		/// <summary>
		/// The button is only ever enabled here, never disabled, so typing back the original text
		/// leaves it enabled. The save handler then sends nothing, because the text equals
		/// currentDescription.
		/// </summary>
		private void DescriptionTextBoxTextChanged(object sender, EventArgs e)
		{
			// Members with plain "client" rights can never enable saving. For a file that is not
			// writeable, the rights string must contain "admin", which "client_admin" also does.
			if(MainForm.MemberRightsInSelectedFolderLogin == "client")
				return;
			
			if(this.FileWriteableCheckBox.Checked == false)
			{
				if(MainForm.MemberRightsInSelectedFolderLogin.Contains("admin"))
				{
					this.SetDescriptionButton.Enabled = true;
				}
			}
			else
			{
				this.SetDescriptionButton.Enabled = true;
			}
		}

		/// <summary>
		/// A new notification dialog is made for each click and disposed after ShowDialog returns,
		/// because closing a form shown modally does not dispose it.
		/// </summary>
		private void NotificationButtonClick(object sender, EventArgs e)
		{
			FileNotification fileNotification = new FileNotification();
			fileNotification.SetForm(this.currentFileId);
			fileNotification.ShowDialog();
			fileNotification.Dispose();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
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
			this.OkButton = new System.Windows.Forms.Button();
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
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
			this.PanelLoginLabel = new System.Windows.Forms.Label();
			this.SetDescriptionButton = new System.Windows.Forms.Button();
			this.DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.DescriptonLabel = new System.Windows.Forms.Label();
			this.PathLabel = new System.Windows.Forms.Label();
			this.FileSizeLabel = new System.Windows.Forms.Label();
			this.FileNameLabel = new System.Windows.Forms.Label();
			this.NotificationButton = new System.Windows.Forms.Button();
			this.MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FileIconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(139, 534);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(83, 26);
			this.OkButton.TabIndex = 0;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// MainGroupBox
			// 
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
			this.MainGroupBox.Controls.Add(this.PanelLoginLabel);
			this.MainGroupBox.Controls.Add(this.SetDescriptionButton);
			this.MainGroupBox.Controls.Add(this.DescriptionTextBox);
			this.MainGroupBox.Controls.Add(this.DescriptonLabel);
			this.MainGroupBox.Controls.Add(this.PathLabel);
			this.MainGroupBox.Controls.Add(this.FileSizeLabel);
			this.MainGroupBox.Controls.Add(this.FileNameLabel);
			this.MainGroupBox.Controls.Add(this.NotificationButton);
			this.MainGroupBox.Location = new System.Drawing.Point(13, 6);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(342, 513);
			this.MainGroupBox.TabIndex = 1;
			this.MainGroupBox.TabStop = false;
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
			this.FileIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.FileIconPictureBox.TabIndex = 15;
			this.FileIconPictureBox.TabStop = false;
			// 
			// FileWriteableCheckBox
			// 
			this.FileWriteableCheckBox.Location = new System.Drawing.Point(6, 450);
			this.FileWriteableCheckBox.Name = "FileWriteableCheckBox";
			this.FileWriteableCheckBox.Size = new System.Drawing.Size(321, 31);
			this.FileWriteableCheckBox.TabIndex = 14;
			this.FileWriteableCheckBox.Text = "Schreibrecht";
			this.FileWriteableCheckBox.UseVisualStyleBackColor = true;
			// 
			// FileReadableCheckBox
			// 
			this.FileReadableCheckBox.Location = new System.Drawing.Point(6, 427);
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
			this.ChangeTimeLabel.Location = new System.Drawing.Point(6, 394);
			this.ChangeTimeLabel.Name = "ChangeTimeLabel";
			this.ChangeTimeLabel.Size = new System.Drawing.Size(321, 21);
			this.ChangeTimeLabel.TabIndex = 10;
			this.ChangeTimeLabel.Text = "Geändert am:";
			// 
			// ChagendUserLabel
			// 
			this.ChagendUserLabel.Location = new System.Drawing.Point(6, 373);
			this.ChagendUserLabel.Name = "ChagendUserLabel";
			this.ChagendUserLabel.Size = new System.Drawing.Size(321, 21);
			this.ChagendUserLabel.TabIndex = 9;
			this.ChagendUserLabel.Text = "Geändert von:";
			// 
			// CreationTimeLabel
			// 
			this.CreationTimeLabel.Location = new System.Drawing.Point(6, 342);
			this.CreationTimeLabel.Name = "CreationTimeLabel";
			this.CreationTimeLabel.Size = new System.Drawing.Size(321, 21);
			this.CreationTimeLabel.TabIndex = 8;
			this.CreationTimeLabel.Text = "Erstellt am:";
			// 
			// CreationUserLabel
			// 
			this.CreationUserLabel.Location = new System.Drawing.Point(6, 318);
			this.CreationUserLabel.Name = "CreationUserLabel";
			this.CreationUserLabel.Size = new System.Drawing.Size(321, 24);
			this.CreationUserLabel.TabIndex = 7;
			this.CreationUserLabel.Text = "Erstellt von:";
			// 
			// PanelLoginLabel
			// 
			this.PanelLoginLabel.Location = new System.Drawing.Point(6, 236);
			this.PanelLoginLabel.Name = "PanelLoginLabel";
			this.PanelLoginLabel.Size = new System.Drawing.Size(321, 23);
			this.PanelLoginLabel.TabIndex = 6;
			this.PanelLoginLabel.Text = "Dateiablage:";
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
			// NotificationButton
			// 
			this.NotificationButton.Location = new System.Drawing.Point(6, 484);
			this.NotificationButton.Name = "NotificationButton";
			this.NotificationButton.Size = new System.Drawing.Size(146, 23);
			this.NotificationButton.TabIndex = 18;
			this.NotificationButton.Text = "Benachrichtigungen";
			this.NotificationButton.UseVisualStyleBackColor = true;
			this.NotificationButton.Click += new System.EventHandler(this.NotificationButtonClick);
			// 
			// FileInformationForm
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(363, 570);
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
