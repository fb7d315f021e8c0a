/*
 * Shows one stored file's details in a dialog and lets its description be changed. SetForm(string)
 * searches the panel form's AllFiles by id and selected folder login, while
 * SetForm(FileEntryClass) uses the entry it is given. Both reset the labels from resources, format
 * size, description, path, dates and type, and set the read and write boxes. Typing may enable the
 * save button, and saving sends the text through FileEntryClass.ChangeFileDescription, then
 * refreshes the file list and the change labels. The handlers read CurrentFileId,
 * CurrentDescription and CurrentFileItem, which only SetForm fills.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Webweaver;
using Panel;
using Plugin;

namespace Panel
{
	/// <summary>
	/// The dialog is reusable: OK hides it instead of closing it, so one instance can be filled
	/// again by another SetForm call.
	/// </summary>
	public class FileInformationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox FileNameTextBox;
		private System.Windows.Forms.Label FileTypeLabel;
		private System.Windows.Forms.PictureBox FileIconPictureBox;
		private System.Windows.Forms.TextBox PathTextBox;
		private System.Windows.Forms.CheckBox FileReadableCheckBox;
		private System.Windows.Forms.CheckBox FileWriteableCheckBox;
		private System.Windows.Forms.Label FileNameLabel;
		private System.Windows.Forms.Label FileSizeLabel;
		private System.Windows.Forms.Label PathLabel;
		private System.Windows.Forms.Label DescriptonLabel;
		private System.Windows.Forms.TextBox DescriptionTextBox;
		private System.Windows.Forms.Button SetDescriptionButton;
		private System.Windows.Forms.Label PanelLoginLabel;
		private System.Windows.Forms.Label CreationUserLabel;
		private System.Windows.Forms.Label CreationTimeLabel;
		private System.Windows.Forms.Label ChagendUserLabel;
		private System.Windows.Forms.Label ChangeTimeLabel;
		private System.Windows.Forms.GroupBox MainGroupBox;
		private System.Windows.Forms.Button OkButton;
		
		// local vars
		private string CurrentFileId = "";
		private string CurrentDescription= ""; //wird im textbox "beschreibung" festgelegt in der form
		/// <summary>
		/// Only SetForm(string) sets this; SetForm(FileEntryClass) leaves it as it was. A later
		/// save therefore updates the tooltip of whatever item an earlier SetForm(string) call
		/// stored, or of no item while it is still null.
		/// </summary>
		private ListViewItem CurrentFileItem = null;
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Standard constructor
		/// </summary>
		public FileInformationForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fills the dialog for the AllFiles entry whose Id equals FileId and whose Login equals
		/// the selected folder login. SelectedItems[0] on the file list throws when no item is
		/// selected, so a selection must exist before this is called.
		/// </summary>
		public void SetForm(string FileId)
		{
			// A resource reader bound to this form's type is made anew on each call and supplies
			// every text below.
			WebweaverResourcesClass WWResourcen = new WebweaverResourcesClass(typeof(FileInformationForm));
			
			// sets local var
			CurrentFileId = FileId;
			
			// access the current FileListViewItem
			CurrentFileItem = PluginClass.PanelForm.FileListView.SelectedItems[0];				
			
			// init the labels out of the resources
			FileNameLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
			// Each label goes back to its resource text before the matching branch appends ": "
			// and a value. Without this, a reused form would show text such as "Created by: X: Y".
			FileSizeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
			FileTypeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			DescriptonLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			SetDescriptionButton.Text = WWResourcen.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
			PanelLoginLabel.Text = WWResourcen.GetString("Panel.FileInformationForm.PanelLoginLabel.Text");
			PathLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
			CreationUserLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			CreationTimeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			ChagendUserLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			ChangeTimeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			FileReadableCheckBox.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			FileWriteableCheckBox.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			OkButton.Text = WWResourcen.GetString("OKButton.Text");
			this.Text = WWResourcen.GetString("Filestorage.FileInformationFormTitle.Text");
			
			// Every entry is walked with no break. The rights block after the match test runs once
			// per entry, and if nothing matches, the text boxes keep their values from an earlier
			// call.
			for(int CurrentFile = 0; CurrentFile <= PluginClass.PanelForm.FileInformation.AllFiles.Count - 1; CurrentFile++)
			{
				// temp var
				FileEntryClass FE = (FileEntryClass)PluginClass.PanelForm.FileInformation.AllFiles[CurrentFile];
				
				if(FE.Id.Equals(FileId) && FE.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
				{
					// init field FileNameLabel
					FileNameLabel.Text = FileNameLabel.Text + ":";
					FileNameTextBox.Text = FE.FileName;
					
					// init field FileSizeLabel
					double FileSizeInKBtemp;
					string filegrosse;
					
					// Below 1024 the raw byte count is shown; below 1048576 (1024 * 1024) the size
					// is shown in KB; otherwise in MB. Both use "{0:f}", which gives the culture's
					// default decimals, usually two. For example, 1536 gives 1.50 KB and 3145728
					// gives 3.00 MB.
					if(FE.FileSize < 1024)
						FileSizeLabel.Text = FileSizeLabel.Text + ": " + FE.FileSize + " " + WWResourcen.GetString("Filestorage.Bytes.Text");
					else if(FE.FileSize < 1048576)
					{
						FileSizeInKBtemp = (double)FE.FileSize / 1024;
						FileSizeLabel.Text = FileSizeLabel.Text + ": "
							+ String.Format("{0:f}", FileSizeInKBtemp) + " " + WWResourcen.GetString("Filestorage.KiloBytes.Text");
					}
					else
					{
						FileSizeInKBtemp = (double)FE.FileSize / 1024 / 1024;
						FileSizeLabel.Text = FileSizeLabel.Text + ": "
							+ String.Format("{0:f}", FileSizeInKBtemp) + " " + WWResourcen.GetString("Filestorage.MegaBytes.Text");
					}
					
					// init description
					filegrosse = FE.Description;
					// Each '\n' becomes Environment.NewLine and each '\r' is dropped, so 'a\r\nb'
					// becomes "a" + NewLine + "b", while a lone '\r' as in 'a\rb' simply vanishes,
					// giving "ab".
					string neuestring = "";
					
					for(int i=0; i<=filegrosse.Length-1; i++)
					{
						if(filegrosse[i].Equals('\n'))
						{
							neuestring = neuestring + System.Environment.NewLine;
						}
						else if(!filegrosse[i].Equals('\r'))
							neuestring = neuestring + filegrosse[i].ToString();
					}
					
					// Each SetForm call adds one more subscription, so every edit runs the handler
					// once per earlier call. Since the handler only ever enables the button, the
					// repeats give the same result.
					DescriptionTextBox.Text = neuestring;
					// textbox hier definieren , da er beim festlegen des textes sonst eventhandler aufruft
					DescriptionTextBox.TextChanged += new System.EventHandler(DescriptionTextBoxTextChanged);
					// hier wird die beschreibung festgelegt für spätere abfrage ob geändert wurde
					CurrentDescription = neuestring;
					
					// init PanelLoginLabel
					if(PluginClass.PanelForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
					{
						// For the user's own folder, the label shows the configured real user
						// name.
						PanelLoginLabel.Text = PanelLoginLabel.Text + ": " + Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						// readable und writeable deaktivieren da dover und benutzerordner
						FileWriteableCheckBox.Enabled = false;
						FileReadableCheckBox.Enabled = false;
					}
					else
					{
						// FullName is appended for each institution whose Login matches. With no
						// match, the label keeps its resource text without ": ".
						for(int InstitutionCount = 0; InstitutionCount <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; InstitutionCount++)
						{
							// temp var
							MemberOfInstitutionEntryClass MOIE = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[InstitutionCount];
							
							if(MOIE.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
							{
								PanelLoginLabel.Text = PanelLoginLabel.Text + ": " + MOIE.FullName;
							}
						}
					}
					
					// init PathLabel
					string ShowFolderPath = "";
					// Parts between the first and last slash become folders, each keeping the text
					// after its first comma, or all of it. If StandardPanelPath had length 4,
					// "/1,abc/2,Docs/a.txt" would build "/abc/Docs", and the removal below would
					// leave "Docs".
					string[] ShowPathArray = FE.Id.Split('/');
                    
                    // id of root folder is '/paneldata' -> no path entry
					for(int PathCount = 1; PathCount <= ShowPathArray.Length - 2; PathCount++)
					{
						ShowFolderPath = ShowFolderPath + "/" + ShowPathArray[PathCount].Substring(ShowPathArray[PathCount].IndexOf(",") + 1);
					}
					
					if(ShowFolderPath.Equals(""))
						ShowFolderPath = "/";
					
                    // remove /paneldata/login from path
					ShowFolderPath = ShowFolderPath.Remove(0, PluginClass.StandardPanelPath.Length + 1);
					
					// Remove takes StandardPanelPath.Length + 1 characters. It throws
					// ArgumentOutOfRangeException when the built path, including the "/" fallback,
					// is shorter than that. An exactly equal length leaves an empty string, which
					// is then shown as "/".
					if(ShowFolderPath.Equals(""))
						ShowFolderPath = "/";
					
					PathTextBox.Text = ShowFolderPath;
					
					// init creation user & time label
					CreationUserLabel.Text = CreationUserLabel.Text + ": " + FE.CreationUser.Name;
					// ToLocalTime converts the stored date to the machine's time zone, and "g"
					// gives the current culture's short date and short time.
					CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + FE.CreationUser.Date.ToLocalTime().ToString("g");
					
					// init modified user & time label
					ChagendUserLabel.Text = ChagendUserLabel.Text + ": " + FE.ModifiedUser.Name;
					ChangeTimeLabel.Text = ChangeTimeLabel.Text + ": " + FE.ModifiedUser.Date.ToLocalTime().ToString("g");
					
					// init readable + writeable checkboxes
					if(FE.Readable.Equals(1))
					{
						// The box is ticked only for the value 1; nothing in this method unticks
						// it.
						FileReadableCheckBox.Checked = true;
					}
					if(FE.Writeable.Equals(1))
					{
						FileWriteableCheckBox.Checked = true;
					}
					
					// init type field and fileIcon 
					// read extension and check type where used
					string extension = FileId.LastIndexOf('.') < 0 ? "" : FileId.Substring(FileId.LastIndexOf('.'));
					
					// extension is the text from the last '.' in the whole id, keeping the dot and
					// its case, or empty when there is no dot. If the exact-case lookup or its
					// ToString throws, the lower-case key is tried. Convert.ToString turns a null
					// result into an empty string, so the label can end in ": ".
					try
					{
						FileTypeLabel.Text = FileTypeLabel.Text + ": "
							+ MainForm.WindowsFileDescriptionHashTable[(object)extension].ToString();
						// set icon out of imagelist in accurdance wirh extension list
					}
					catch(Exception)
					{
						FileTypeLabel.Text = FileTypeLabel.Text + ": "
							+ Convert.ToString(MainForm.WindowsFileDescriptionHashTable[(object)extension.ToLower()]);
					}
					
					// UsedExtensionsArrayList and FileIconList.Images share indexes. With no break
					// the last match wins, and with no match the picture keeps its earlier image.
					for(int UsedExtensionCount = 0; UsedExtensionCount <= PluginClass.PanelForm.UsedExtensionsArrayList.Count - 1; UsedExtensionCount++)
					{
						if(PluginClass.PanelForm.UsedExtensionsArrayList[UsedExtensionCount].ToString().Equals(extension))
						{
							FileIconPictureBox.Image = PluginClass.PanelForm.FileIconList.Images[UsedExtensionCount];
						}
					}
				}
				
				///////////////
				// deaktivieren der checkboxen und button für readonly hier
				
				if(PluginClass.PanelForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
				{
					// readable und writeable deaktivieren da dover und benutzerordner
					FileWriteableCheckBox.Enabled = false;
					FileReadableCheckBox.Enabled = false;
				}
				else
				{
					// This runs once per AllFiles entry, not only for the match. The result
					// depends only on the selected login, so every pass leaves the boxes in the
					// same state.
					for(int InstitutionCount = 0; InstitutionCount <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; InstitutionCount++)
					{
						// temp var
						MemberOfInstitutionEntryClass MOIE = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[InstitutionCount];
						
						if(MOIE.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
						{
							if(MOIE.MemberRights.Contains("client_admin"))
							{
								FileWriteableCheckBox.Enabled = false;
								FileReadableCheckBox.Enabled = false;
							}
							else
							{
								FileWriteableCheckBox.Enabled = false;
								FileReadableCheckBox.Enabled = false;
							}
						}
					}
				}
			}// end of search for loop
			
			// disable button
			SetDescriptionButton.Enabled = false;
		}
		
		/// <summary>
		/// Fills the dialog straight from CurrentEntry without searching AllFiles. The path is
		/// shown as built, without removing StandardPanelPath, and CurrentFileItem is left
		/// unchanged.
		/// </summary>
		public void SetForm(FileEntryClass CurrentEntry)
		{
			WebweaverResourcesClass WWResourcen = new WebweaverResourcesClass(typeof(FileInformationForm));
			
			// sets local var
			CurrentFileId = CurrentEntry.Id;
			
			// init the labels out of the resources
			FileNameLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileNameLabel.Text");
			FileSizeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileSizeLabel.Text");
			FileTypeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileTypeLabel.Text");
			DescriptonLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.DescriptionLabel.Text");
			SetDescriptionButton.Text = WWResourcen.GetString("Filestorage.FileInformationForm.SetDescriptionButton.Text");
			PanelLoginLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FilestorageLoginLabel.Text");
			PathLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.PathLabel.Text") + ":";
			CreationUserLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.CreationUserLabel.Text");
			CreationTimeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.CreationTimeLabel.Text");
			ChagendUserLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text");
			ChangeTimeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text");
			FileReadableCheckBox.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileReadableCheckBox.Text");
			FileWriteableCheckBox.Text = WWResourcen.GetString("Filestorage.FileInformationForm.FileWriteableCheckBox.Text");
			OkButton.Text = WWResourcen.GetString("OKButton.Text");
			this.Text = WWResourcen.GetString("Filestorage.FileInformationFormTitle.Text");
			
			FileEntryClass FE = CurrentEntry;
					
			// init field FileNameLabel
			FileNameLabel.Text = FileNameLabel.Text + ":";
			FileNameTextBox.Text = FE.FileName;
					
			//init field FileSizeLabel
			double FileSizeInKBtemp;
			string filegrosse;
					
			// The thresholds are the same as in SetForm(string): for example, 1023 shows as bytes
			// and 1024 as 1.00 KB.
			if(FE.FileSize < 1024)
				FileSizeLabel.Text = FileSizeLabel.Text + ": " + FE.FileSize + " " + WWResourcen.GetString("Filestorage.Bytes.Text");
			else if(FE.FileSize < 1048576)
			{
				FileSizeInKBtemp = (double)FE.FileSize / 1024;
				FileSizeLabel.Text = FileSizeLabel.Text + ": " + String.Format("{0:f}", FileSizeInKBtemp) + " " + WWResourcen.GetString("Filestorage.KiloBytes.Text");
			}
			else
			{
				FileSizeInKBtemp = (double)FE.FileSize / 1024 / 1024;
				FileSizeLabel.Text = FileSizeLabel.Text + ": " + String.Format("{0:f}", FileSizeInKBtemp) + " " + WWResourcen.GetString("Filestorage.MegaBytes.Text");
			}
					
			// init description
			filegrosse = FE.Description;
			string neuestring = "";
					
			// Newlines are handled as in SetForm(string): each '\n' becomes Environment.NewLine
			// and each '\r' is dropped.
			for(int i=0; i<=filegrosse.Length-1; i++)
			{
				if(filegrosse[i].Equals('\n'))
				{
					neuestring = neuestring + System.Environment.NewLine;
				}
				else if(!filegrosse[i].Equals('\r'))
					neuestring = neuestring + filegrosse[i].ToString();
			}
					
			// CurrentDescription gets the same converted text further down, so the box and the
			// stored value start equal and the save handler sees no change until the user types.
			DescriptionTextBox.Text = neuestring;
			// textbox hier definieren , da er beim festlegen des textes sonst eventhandler aufruft
			DescriptionTextBox.TextChanged += new System.EventHandler(DescriptionTextBoxTextChanged);
			// hier wird die beschreibung festgelegt für spätere abfrage ob geändert wurde
			CurrentDescription = neuestring;
					
			// init PanelLoginLabel
			if(PluginClass.PanelForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
			{
				PanelLoginLabel.Text = PanelLoginLabel.Text + ": " + Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
				// readable und writeable deaktivieren da dover und benutzerordner
				FileWriteableCheckBox.Enabled = false;
				FileReadableCheckBox.Enabled = false;
			}
			else
			{
				for(int InstitutionCount = 0; InstitutionCount <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; InstitutionCount++)
				{
					// temp var
					MemberOfInstitutionEntryClass MOIE = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[InstitutionCount];
							
					if(MOIE.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
					{
						PanelLoginLabel.Text = PanelLoginLabel.Text + ": " + MOIE.FullName;
					}
				}
			}
					
			// init PathLabel
			string ShowFolderPath = "";
			// The path is built the same way as in SetForm(string) but kept whole, so
			// "/1,abc/2,Docs/a.txt" is shown as "/abc/Docs", and an id with no folders shows "/".
			string[] ShowPathArray = FE.Id.Split('/');
                    
                    // id of root folder is '/paneldata' -> no path entry
			for(int PathCount = 1; PathCount <= ShowPathArray.Length - 2; PathCount++)
			{
				ShowFolderPath = ShowFolderPath + "/" + ShowPathArray[PathCount].Substring(ShowPathArray[PathCount].IndexOf(",") + 1);
			}
					
			if(ShowFolderPath.Equals(""))
				ShowFolderPath = "/";
					
			PathTextBox.Text = ShowFolderPath;
					
			// init creation user & time label
			CreationUserLabel.Text = CreationUserLabel.Text + ": " + FE.CreationUser.Name;
			CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + FE.CreationUser.Date.ToLocalTime().ToString("g");
					
			// init modified user & time label
			ChagendUserLabel.Text = ChagendUserLabel.Text + ": " + FE.ModifiedUser.Name;
			ChangeTimeLabel.Text = ChangeTimeLabel.Text + ": " + FE.ModifiedUser.Date.ToLocalTime().ToString("g");
					
			// init readable + writeable checkboxes
			if(FE.Readable.Equals(1))
			{
				FileReadableCheckBox.Checked = true;
			}
			if(FE.Writeable.Equals(1))
			{
				FileWriteableCheckBox.Checked = true;
			}
					
			// init type field and fileIcon 
			// read extension and check type where used
			string extension = CurrentFileId.LastIndexOf('.') < 0 ? "" : CurrentFileId.Substring(CurrentFileId.LastIndexOf('.'));
					
			// The lookup order is the same as in SetForm(string): the exact-case key first, and
			// the lower-case key only after an exception.
			try
			{
				FileTypeLabel.Text = FileTypeLabel.Text + ": "
					+ MainForm.WindowsFileDescriptionHashTable[(object)extension].ToString();
				// set icon out of imagelist in accurdance wirh extension list
			}
			catch(Exception)
			{
				FileTypeLabel.Text = FileTypeLabel.Text + ": "
					+ Convert.ToString(MainForm.WindowsFileDescriptionHashTable[(object)extension.ToLower()]);
			}
					
			for(int UsedExtensionCount = 0; UsedExtensionCount <= PluginClass.PanelForm.UsedExtensionsArrayList.Count - 1; UsedExtensionCount++)
			{
				if(PluginClass.PanelForm.UsedExtensionsArrayList[UsedExtensionCount].ToString().Equals(extension))
				{
					FileIconPictureBox.Image = PluginClass.PanelForm.FileIconList.Images[UsedExtensionCount];
				}
			}
			
			///////////////
			// deaktivieren der checkboxen und button für readonly hier
			
			if(PluginClass.PanelForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
			{
				// readable und writeable deaktivieren da dover und benutzerordner
				FileWriteableCheckBox.Enabled = false;
				FileReadableCheckBox.Enabled = false;
			}
			else
			{
				for(int InstitutionCount = 0; InstitutionCount <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1; InstitutionCount++)
				{
					// temp var
					MemberOfInstitutionEntryClass MOIE = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[InstitutionCount];
						
					if(MOIE.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
					{
						if(MOIE.MemberRights.Contains("client_admin"))
						{
							FileWriteableCheckBox.Enabled = false;
							FileReadableCheckBox.Enabled = false;
						}
						else
						{
							FileWriteableCheckBox.Enabled = false;
							FileReadableCheckBox.Enabled = false;
						}
					}
				}
			}
			
			// disable button
			SetDescriptionButton.Enabled = false;
		}
		
		#region Eventhandling
		
		/// <summary>
		/// Methode wird aufgerufen, beim Klick auf den OK-Button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OkButtonClick(object sender, System.EventArgs e)
		{
			// hide the dialog after click to button OK
			this.Hide();
		}

		/// <summary>
		/// Methode wird aufgerufen, beim Klick auf den Set-Beschreibung-Button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetDescriptionButtonClick(object sender, System.EventArgs e)
		{
			// Does nothing when the text equals CurrentDescription, and shows a message for plain
			// "client" rights. Otherwise it saves, updates the tooltip, reloads the file list and
			// refreshes the change labels.
			WebweaverResourcesClass WWResourcen = new WebweaverResourcesClass(typeof(FileInformationForm));
			
			// check if the description has been changed
			if(DescriptionTextBox.Text.Equals(CurrentDescription))
			{
				// do nothing
			}
			else if(MainForm.MemberRightsInSelectedFolderLogin.Equals("client"))
			{
				// show message box, that the user has no rights
				MessageBox.Show(WWResourcen.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Text"),
								WWResourcen.GetString("Filestorage.YouDontHaveTheRightToChangeDescription.Title"),
								MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// change the description
				
				string info = DescriptionTextBox.Text;
				// testinfo is built character by character and used only for the list item's
				// tooltip. ChangeFileDescription is given DescriptionTextBox.Text itself.
				string testinfo = "";
				
				for(int i=0; i<=info.Length-1; i++)
				{
					if(info[i].Equals(0xA))
					{
					}
					else
						testinfo = testinfo + info[i].ToString();
				}
					
				// info to the user
				PluginClass.PanelForm.MainStatusStrip.Items[0].Text = WWResourcen.GetString("Filestorage.FileDescriptionIsChanging.Text");
				// instance refresh to show the info
				PluginClass.PanelForm.MainStatusStrip.Refresh();					
					
				// do the change
				if(FileEntryClass.ChangeFileDescription(PluginClass.PanelForm.SelectedFolderLogin, CurrentFileId, DescriptionTextBox.Text).Equals(true))
				{
					// successful
					if(CurrentFileItem == null)
					{
					}
					else if(testinfo.Equals(""))
						CurrentFileItem.ToolTipText = CurrentFileItem.Text;
					else
						CurrentFileItem.ToolTipText = testinfo;
				}
					
				// info to user
				PluginClass.PanelForm.MainStatusStrip.Items[0].Text = WWResourcen.GetString("Filestorage.Ready.Text");
				// instance refresh to show the info
				PluginClass.PanelForm.MainStatusStrip.Refresh();
				
				// aktualisieren Fileliste
				PluginClass.PanelForm.ShowFiles(PluginClass.PanelForm.IdOfCurrentShowedFolder);
				 
				// ME teile welche eben nach Änderung aktualisiert werden sollen
				for(int CurrentFile = 0; CurrentFile <= PluginClass.PanelForm.FileInformation.AllFiles.Count - 1; CurrentFile++)
				{
					// temp var
					FileEntryClass FE = (FileEntryClass)PluginClass.PanelForm.FileInformation.AllFiles[CurrentFile];
					
					// AllFiles is read after ShowFiles has run. Only the matching entry rewrites
					// the two change labels, starting from the resource text because the current
					// label text already ends with a value.
					if(FE.Id.Equals(CurrentFileId) && FE.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
					{
						ChagendUserLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.ChangedUserLabel.Text") + ": " + FE.ModifiedUser.Name;
						ChangeTimeLabel.Text = WWResourcen.GetString("Filestorage.FileInformationForm.ChangedTimeLabel.Text") + ": "
							+ FE.ModifiedUser.Date.ToLocalTime().ToString("g");
					}
				}
			}
		}
		
		/// <summary>
		/// Methode wird aufgerufen, wenn in der TextBox für die Beschreibung eine Veränderung vorgenommen wird.
		/// </summary>
		/// <param name="Sender"></param>
		/// <param name="EvArgs"></param>
		private void DescriptionTextBoxTextChanged(object Sender, System.EventArgs EvArgs)
		{
			// The button is never disabled here. "client" leaves it unchanged, a file that is not
			// writeable needs rights containing "admin" (which "client_admin" has), and a
			// writeable file enables it for any other rights.
			if(MainForm.MemberRightsInSelectedFolderLogin.Equals("client"))
			{
				// do nothing
			}
			// read only sperre
			else if(FileWriteableCheckBox.Checked.Equals(false))
			{
				if(MainForm.MemberRightsInSelectedFolderLogin.Contains("admin"))
				{
					// admins können auch in readonly dateien änderung vornehmen
					SetDescriptionButton.Enabled = true;
				}
				else
				{
				}
			}
			else
			{
				// enable the "Set Description"-Button
				SetDescriptionButton.Enabled = true;		       	
			}
		}
        
		/// <summary>
		/// Opens a new dialog window with a form to configurate the notification settings of the file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NotificationButtonClick(object sender, EventArgs e)
		{
			// A new notification dialog is made for each click and disposed after ShowDialog
			// returns, because closing a modally shown form does not dispose it.
			FileNotificationForm FNF = new FileNotificationForm();
			FNF.SetForm(CurrentFileId);
			FNF.ShowDialog();
			FNF.Dispose();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
			this.MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FileIconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(139, 504);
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
			this.MainGroupBox.Location = new System.Drawing.Point(13, 6);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(342, 483);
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
			// FileInformationForm
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(363, 540);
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
		#endregion
	}
}
