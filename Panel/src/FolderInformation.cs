/*
 * Shows the details of one folder taken from the panel's cached folder list, lets the user change
 * its readable and writeable flags and its description, and opens the folder's notification
 * dialog. SetForm must be called after construction and before the form is shown. It sets the
 * localized captions, finds the entry whose id and login both match, fills the controls, and
 * records the starting values in CurrentFolderId, CurrentDescription, ReadableStatus and
 * WriteableStatus. The event handlers compare the controls against those recorded values before
 * sending anything. After a description or notification change, the modified-by labels are re-read
 * from the same cached list.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using MideTec;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace Panel
{
	public class FolderInformation : Form
	{

		#region Variable Definitions

		private Label SizeLabel;
		private Label PanelLabel;
		private GroupBox PanelGroupBox;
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
		/// <summary>
		/// Set by SetForm. Together with the panel's SelectedFolderLogin, it is the key each
		/// handler uses to find the folder again in allFolders and to address server calls.
		/// </summary>
		private string CurrentFolderId = "";
		/// <summary>
		/// Holds the description as shown in the TextBox, after line-break conversion.
		/// ChangeDescriptionButtonClick compares the box against it to detect an edit.
		/// </summary>
		private string CurrentDescription = "";
		/// <summary>
		/// Together with ReadableStatus, holds the flag states last known for the folder.
		/// OKButtonClick sends a change only when a checkbox differs from these.
		/// </summary>
		private bool WriteableStatus = false;
		private bool ReadableStatus = false;
		/// <summary>
		/// Set only in SetForm, and only when the user holds client_admin rights in the institution
		/// that owns the selected login.
		/// </summary>
		private bool OwnerUploadNotificationStatus = false;
		List<NotificationUser> UploadNotificationsUserList = new List<NotificationUser>();
		private Button OKButton;
		private Button NotificationButton;
		private GroupBox MainGroupBox;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor

		public FolderInformation()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// On a MacOS configuration the form keeps its width and grows 30 pixels in height.
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS")) {
				this.Size = new Size(this.Size.Width, this.Size.Height+30);
			}
		}

		#endregion
		
		#region Form Layout

		/// <summary>
		/// Captions are reset from resources first and values are then appended, e.g. "Size: 12
		/// Bytes". If no cached entry matches both id and login, only the captions are set and the
		/// path and description stay empty.
		/// </summary>
		public void SetForm(string ActualFolderId, string ActualFolderLogin) {
		
			Webweaver.WebweaverResourcesClass ResourceManager = new Webweaver.WebweaverResourcesClass(typeof(FolderInformation));
			
			MainGroupBox.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.MainGroupBox.Text");
			PositionLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.PositionLabel.Text");
			DescriptionLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.DescriptionLabel.Text");
			SizeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.SizeLabel.Text");
			CreationUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.CreationUserLabel.Text");
			CreationTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.CreationTimeLabel.Text");
			ModifiedUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text");
			ModifiedTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text");
			PanelGroupBox.Text = ResourceManager.GetString("Panel.FolderInformationForm.PanelGroupBox.Text");
			ReadableCheckBox.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ReadableCheckBox.Text");
			WriteableCheckBox.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.WriteableCheckBox.Text");
			ChangeDescriptionButton.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ChangeDescriptionButton.Text");
			OKButton.Text = ResourceManager.GetString("OKButton.Text");
			NotificationButton.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.NotificationButton.Text");
			
			this.Text = ResourceManager.GetString("Filestorage.FolderInformationFormTitle.Text");

			CurrentFolderId = ActualFolderId;

			for(int i=0; i<=Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count-1; i=i+1) {
			
				FolderEntry FolderEntry = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];

				if(FolderEntry.Id.Equals(ActualFolderId) && FolderEntry.Login.Equals(ActualFolderLogin)) {

					// Path
					string FolderPath = "";
					// The id is split on '/'. The first segment is skipped, and each later segment
					// keeps only the text after its first comma; with no comma IndexOf gives -1,
					// so the whole segment is kept. For example, "root/1,Docs/2,Reports" becomes
					// "/Docs/Reports".
					string[] FolderPathArray = FolderEntry.Id.Split('/');

					for(int q=1; q<=FolderPathArray.Length-1; q=q+1) {
						FolderPath = FolderPath + "/" + FolderPathArray[q].Substring(FolderPathArray[q].IndexOf(",")+1);
					}

					if(FolderPath.Equals("")) {
						FolderPath = "/";
					}

					// Remove the standard path prefix
					FolderPath = FolderPath.Remove(0, Plugin.PluginClass.StandardPanelPath.Length+1);

					PathTextBox.Text = FolderPath;

					string FolderEntryDescriptionFromAllFolders = FolderEntry.Description;
					string FolderEntryDescription = "";

					// Replace "\n" with real "new Line" and drop "\r"
					for(int w=0; w<=FolderEntryDescriptionFromAllFolders.Length-1; w=w+1) {

						if(FolderEntryDescriptionFromAllFolders[w].Equals('\n')) {
							FolderEntryDescription += Environment.NewLine;
						}
						else {
							if(!FolderEntryDescriptionFromAllFolders[w].Equals('\r')) {
								FolderEntryDescription += FolderEntryDescriptionFromAllFolders[w].ToString();
							}
						}
					}

					// Put Description into the TextBox
					DescriptionTextBox.Text = FolderEntryDescription;
					
					// The converted text is stored so that an untouched box compares equal in
					// ChangeDescriptionButtonClick.
					CurrentDescription = FolderEntryDescription;

					// Attached only after the text is filled in, so loading the description does
					// not enable the change button.
					DescriptionTextBox.TextChanged += new EventHandler(DescriptionTextBoxTextChanged);

					// Size
					long ActualFolderSize = WebweaverFileInformation.GetAllFileSizesInFolder(FolderEntry.Id, FolderEntry.Login);

					// Thresholds are 1024 and 1024*1024 bytes, and "{0:f}" gives two decimals. For
					// example, 800 shows as "800", 1536 shows as "1.50" kilobytes, and 3145728
					// shows as "3.00" megabytes.
					if(ActualFolderSize<1024) {
						SizeLabel.Text = SizeLabel.Text + ": " + ActualFolderSize + " " + ResourceManager.GetString ("Filestorage.Bytes.Text");
					}
					else {
						if(ActualFolderSize<1024*1024) {
							double Kilobyte = ActualFolderSize / 1024.0;
							SizeLabel.Text = SizeLabel.Text + ": " + String.Format("{0:f}", Kilobyte) + " " + ResourceManager.GetString ("Filestorage.KiloBytes.Text");
						}
						else {
							double Megabyte = ActualFolderSize / 1024.0 / 1024.0;
							SizeLabel.Text = SizeLabel.Text + ": " + String.Format("{0:f}", Megabyte) + " " + ResourceManager.GetString ("Filestorage.MegaBytes.Text");
						}
					}

					// Users and Times
					CreationUserLabel.Text = CreationUserLabel.Text + ": " + FolderEntry.CreationUser.Name;
					// Stored dates are converted to local time and shown in the "g" pattern, which
					// is short date plus short time.
					CreationTimeLabel.Text = CreationTimeLabel.Text + ": " + FolderEntry.CreationUser.Date.ToLocalTime().ToString("g");
					ModifiedUserLabel.Text = ModifiedUserLabel.Text + ": " + FolderEntry.ModifiedUser.Name;
					ModifiedTimeLabel.Text = ModifiedTimeLabel.Text + ": " + FolderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");

					// CheckBox States
					if(FolderEntry.Readable) {
						ReadableCheckBox.Checked = true;
						ReadableStatus = true;
					}

					if(FolderEntry.Writeable) {
						WriteableCheckBox.Checked = true;
						WriteableStatus = true;
					}

					// Panel and Rights
					if(Plugin.PluginClass.PanelForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
						PanelLabel.Text = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						WriteableCheckBox.Enabled =  false;
						ReadableCheckBox.Enabled = false;
					}
					else {
						for(int q=0; q<=Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1; q=q+1) {

							Webweaver.MemberOfInstitutionEntryClass MemberOfInstitutionsEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[q];

							if(MemberOfInstitutionsEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin)) {
								PanelLabel.Text = MemberOfInstitutionsEntry.FullName;
								// Only client_admin members may edit the flags; any other
								// membership locks both checkboxes.
								if(MemberOfInstitutionsEntry.MemberRights.Contains("client_admin")) {
									WriteableCheckBox.Enabled = true;
									ReadableCheckBox.Enabled = true;
									// Any nonzero value counts as notification switched on.
									if(FolderEntry.OwnerUploadNotification.Equals(0)) {
										OwnerUploadNotificationStatus = false;
									}
									else {
										OwnerUploadNotificationStatus = true;
									}
									UploadNotificationsUserList = FolderEntry.UploadNotificationsList;
								}
								else {
									WriteableCheckBox.Enabled = false;
									ReadableCheckBox.Enabled = false;
								}
							}
						}
					}
					
					// ChangeDescriptionButton
					ChangeDescriptionButton.Enabled = false;
					
				}			
			}
		}

		#endregion
		
		#region Events
		
		// OK Button Click
		void OKButtonClick(object sender, EventArgs e)
		{
		
			// Nothing is sent when both checkboxes still equal the recorded states. Otherwise the
			// states are updated first and then sent with the selected login and folder id. The
			// form closes in both cases.
			if( !(ReadableCheckBox.Checked.Equals(ReadableStatus)) ||
			    !(WriteableCheckBox.Checked.Equals(WriteableStatus)) ) {

				ReadableStatus = ReadableCheckBox.Checked;
				WriteableStatus = WriteableCheckBox.Checked;
							
				FolderEntry.ChangeReadableOrWriteable(Plugin.PluginClass.PanelForm.SelectedFolderLogin,
				                                           CurrentFolderId,
				                                           ReadableStatus,
				                                           WriteableStatus);
			}

			this.Close();
		}

		// ChangeDescriptionButton
		void ChangeDescriptionButtonClick(object sender, EventArgs e)
		{
			Webweaver.WebweaverResourcesClass ResourceManager = new Webweaver.WebweaverResourcesClass(typeof(FolderInformation));

			// An unchanged description does nothing.
			if(DescriptionTextBox.Text.Equals(CurrentDescription)) {
			}
			else {
				// Only the exact rights value "client" is refused with a message; every other
				// rights value goes on to save.
				if(MainForm.MemberRightsInSelectedFolderLogin.Equals("client")) {

					MessageBox.Show(ResourceManager.GetString("Filestorage.YouDontHaveTheRightToChangeFolderDescription.Text"),
					                ResourceManager.GetString("Panel.YouDontHaveTheRightToChangeFolderDescription.Title"),
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Information);
				}
				else {
					string TheSelectedFolderLogin = Plugin.PluginClass.PanelForm.SelectedFolderLogin;
					
					// The first status strip item shows a progress text before the server call and
					// is set back to the ready text at the end.
					Plugin.PluginClass.PanelForm.MainStatusStripItems()[0].Text = ResourceManager.GetString("Filestorage.FolderDescriptionIsChanging.Text");
					Plugin.PluginClass.PanelForm.MainStatusStripRefresh();

					// Changing Description
					string FolderDescription = DescriptionTextBox.Text;
					string CorrectFolderDescription = "";

					// Unlike SetForm, every '\n' and '\r' is removed rather than converted, so
					// "a\r\nb" is sent as "ab".
					for(int i=0; i<=FolderDescription.Length-1; i=i+1) {
					
						if(FolderDescription[i].Equals('\n') || FolderDescription[i].Equals('\r')) {
						}
						else {
							CorrectFolderDescription += FolderDescription[i].ToString();
						}
					}
					
					// Change Folder Description
					if(FolderEntry.ChangeFolderDescription(Plugin.PluginClass.PanelForm.SelectedFolderLogin,
					                                            CurrentFolderId,
					                                            CorrectFolderDescription).Equals(true)) {
						Plugin.PluginClass.PanelForm.folderTreeView.SelectedNode.ToolTipText = CorrectFolderDescription;
					}

					// The labels hold caption plus value, so the caption is fetched again from
					// resources before the cached modifier name and time are appended.
					for(int i=0; i<=Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count-1; i=i+1) {
					
						FolderEntry FolderEntry = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];

						if(FolderEntry.Id.Equals(CurrentFolderId) && FolderEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin)) {

							ModifiedUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text") + ": " + FolderEntry.ModifiedUser.Name;
							ModifiedTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text") + ": " + FolderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
						}
					}
					
					Plugin.PluginClass.PanelForm.MainStatusStripItems()[0].Text = ResourceManager.GetString("Filestorage.Ready.Text");
					Plugin.PluginClass.PanelForm.MainStatusStripRefresh();
				}
			}
		}
	
		// DescriptionTextBox changed
		void DescriptionTextBoxTextChanged(object Sender, EventArgs EvArgs)
		{
			// Enable ChangeDescriptionButton
			if(MainForm.MemberRightsInSelectedFolderLogin.Equals("client")) {
				// Do nothing
			}
			else {
				if(WriteableCheckBox.Checked.Equals(false)) {
					if(MainForm.MemberRightsInSelectedFolderLogin.Contains("admin")) {
						ChangeDescriptionButton.Enabled = true;
					}
					else {
						// Do nothing, because a client can not change the Description when Writeable is not set
					}
				}
				else {
					ChangeDescriptionButton.Enabled = true;
				}
			}
		}

		// Notification Button Click
		void NotificationButtonClick(object sender, EventArgs e)
		{
			// The child dialog is modal. Its ChangesDone flag decides whether the modified-by
			// labels are refreshed from the cache once it closes.
			FolderNotification ActualFolderNotificationForm = new FolderNotification();
			ActualFolderNotificationForm.SetForm(CurrentFolderId);

			ActualFolderNotificationForm.ShowDialog();
			
			if(ActualFolderNotificationForm.ChangesDone.Equals(true)) {
				for(int i=0; i<=Plugin.PluginClass.PanelForm.FileInformation.allFolders.Count-1; i=i+1) {
				
					FolderEntry FolderEntry = Plugin.PluginClass.PanelForm.FileInformation.allFolders[i];

					if(FolderEntry.Id.Equals(CurrentFolderId) && FolderEntry.Login.Equals(Plugin.PluginClass.PanelForm.SelectedFolderLogin)) {

						Webweaver.WebweaverResourcesClass ResourceManager = new Webweaver.WebweaverResourcesClass(typeof(FolderInformation));

						ModifiedUserLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedUserLabel.Text") + ": " + FolderEntry.ModifiedUser.Name;
						ModifiedTimeLabel.Text = ResourceManager.GetString("Filestorage.FolderInformationForm.ModifiedTimeLabel.Text") + ": " + FolderEntry.ModifiedUser.Date.ToLocalTime().ToString("g");
					}
				}
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// after its flag has been read.
			ActualFolderNotificationForm.Dispose();
		}
		
		#endregion
		
		#region Overrides

		/// <summary>
		/// Disposes the designer's component container only when disposing is true, then lets the
		/// base Form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		
		#region Designer Generated Code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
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
			this.PanelGroupBox = new System.Windows.Forms.GroupBox();
			this.PanelLabel = new System.Windows.Forms.Label();
			this.NotificationButton = new System.Windows.Forms.Button();
			this.MainGroupBox.SuspendLayout();
			this.PanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroupBox
			// 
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
			this.MainGroupBox.Controls.Add(this.NotificationButton);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(306, 425);
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Ordner";
			// 
			// SizeLabel
			// 
			this.SizeLabel.Location = new System.Drawing.Point(6, 171);
			this.SizeLabel.Name = "SizeLabel";
			this.SizeLabel.Size = new System.Drawing.Size(294, 23);
			this.SizeLabel.TabIndex = 11;
			this.SizeLabel.Text = "Größe";
			// 
			// NotificationButton
			// 
			this.NotificationButton.Location = new System.Drawing.Point(6, 394);
			this.NotificationButton.Name = "NotificationButton";
			this.NotificationButton.Size = new System.Drawing.Size(146, 23);
			this.NotificationButton.TabIndex = 12;
			this.NotificationButton.Text = "Benachrichtigungen";
			this.NotificationButton.UseVisualStyleBackColor = true;
			this.NotificationButton.Click += new System.EventHandler(this.NotificationButtonClick);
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
			this.OKButton.Location = new System.Drawing.Point(127, 505);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// PanelGroupBox
			// 
			this.PanelGroupBox.Controls.Add(this.PanelLabel);
			this.PanelGroupBox.Location = new System.Drawing.Point(12, 443);
			this.PanelGroupBox.Name = "PanelGroupBox";
			this.PanelGroupBox.Size = new System.Drawing.Size(306, 44);
			this.PanelGroupBox.TabIndex = 2;
			this.PanelGroupBox.TabStop = false;
			this.PanelGroupBox.Text = "Dateiablage";
			// 
			// PanelLabel
			// 
			this.PanelLabel.Location = new System.Drawing.Point(6, 16);
			this.PanelLabel.Name = "PanelLabel";
			this.PanelLabel.Size = new System.Drawing.Size(294, 23);
			this.PanelLabel.TabIndex = 0;
			// 
			// FolderInformation
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(325, 544);
			this.Controls.Add(this.PanelGroupBox);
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
			this.PanelGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
	}
}
