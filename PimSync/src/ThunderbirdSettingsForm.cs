/*
 * Settings dialog that links server logins to Thunderbird files for calendar, tasks, notes and
 * address book syncing. SetForm fills each tab's login combo box from the rights held in
 * MainForm.WebweaverConfiguration. Selecting a login raises SelectedIndexChanged, which shows the
 * stored path from Plugin.PluginClass.SyncConfigurationList. Picking a file adds a new
 * SyncObjectClass to TempSyncConfigurationList, and the delete buttons remove entries from
 * SyncConfigurationList; both save at once through SaveSettings. OK and Dismiss only hide the
 * form, so one instance keeps its controls, and the combo boxes stay empty until SetForm runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Webweaver;

namespace PimSync
{
	public class ThunderbirdSettingsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label TasksThunderbirdLabel;
		private System.Windows.Forms.Label CalendarThunderbirdLabel;
		private System.Windows.Forms.Button DeleteTasksThunderbirdPathButton;
		private System.Windows.Forms.Button SelectThunderbirdTasksPathButton;
		private System.Windows.Forms.TextBox ThunderbirdCalendarTextBox;
		private System.Windows.Forms.Button SelectThunderbirdCalendarPathButton;
		private System.Windows.Forms.Button SelectThunderbirdNotesPathButton;
		private System.Windows.Forms.TextBox ThunderbirdNotesTextBox;
		private System.Windows.Forms.Label NotesThunderbirdLabel;
		private System.Windows.Forms.TextBox ThunderbirdTasksPathTextBox;
		private System.Windows.Forms.TextBox ThunderbirdAdressBookTextBox;
		private System.Windows.Forms.Button SelectThunderbirdAdressBookPathButton;
		private System.Windows.Forms.Label AdressBookThunderbirdLabel;
		private System.Windows.Forms.ComboBox TasksLoginComboBox;
		private System.Windows.Forms.Label TasksLoginLabel;
		private System.Windows.Forms.ComboBox NotesLoginComboBox;
		private System.Windows.Forms.Label NotesLoginLabel;
		private System.Windows.Forms.Button DeleteNotesSettingButton;
		private System.Windows.Forms.ComboBox CalendarLoginComboBox;
		private System.Windows.Forms.Label CalendarLoginLabel;
		private System.Windows.Forms.Button DeleteCalendarSettingButton;
		private System.Windows.Forms.TabPage TasksTabPage;
		private System.Windows.Forms.TabPage NotesTabPage;
		private System.Windows.Forms.TabPage CalendarTabPage;
		private System.Windows.Forms.ComboBox AdressBookLoginComboBox;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.Button DeleteAdressBookSettingButton;
		private System.Windows.Forms.TabPage AdressBookTabPage;
		private System.Windows.Forms.TabControl MainTabControl;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		/// <summary>
		/// Designer container released in Dispose; it stays null unless the designer adds
		/// components to it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the controls, replaces their texts with localized ones, hides two tabs and
		/// adjusts the height per OS. Login lists are not filled here.
		/// </summary>
		public ThunderbirdSettingsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Each resource string overwrites a German text set by the designer. This must come
            // after InitializeComponent, because that call creates the controls these lines write
            // to.
            WebweaverResourcesClass Res =new WebweaverResourcesClass(typeof(ThunderbirdSettingsForm));
            this.AdressBookTabPage.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.AddressBookTabPage.Text");
            this.LoginLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.LoginLabel.Text");
            this.AdressBookThunderbirdLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.AddressBookThunderbirdLabel.Text");
            this.SelectThunderbirdAdressBookPathButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdAddressBookPathButton.Text");
            this.DeleteAdressBookSettingButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.DeleteAddressBookSettingsButton.Text");
            this.CalendarTabPage.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.CalendarTabPage.Text");
            this.CalendarLoginLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.CalendarLoginLabel.Text");
            this.CalendarThunderbirdLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.CalendarThunderbirdLabel.Text");
            this.SelectThunderbirdCalendarPathButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdCalendarPathButton.Text");
            this.DeleteCalendarSettingButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.DeleteCalendarSettingsButton.Text");
            this.NotesTabPage.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.NotesTabPage.Text");
            this.NotesLoginLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.NotesLoginLabel.Text");
            this.NotesThunderbirdLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.NotesThunderbirdLabel.Text");
            this.SelectThunderbirdNotesPathButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdNotesPathButton.Text");
            this.DeleteNotesSettingButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.DeleteNotesSettingsButton.Text");
            this.TasksTabPage.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.TasksTabPage.Text");
            this.TasksLoginLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.TasksLoginLabel.Text");
            this.TasksThunderbirdLabel.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.TasksThunderbirdLabel.Text");
            this.SelectThunderbirdTasksPathButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdTasksPathButton.Text");
            this.DeleteTasksThunderbirdPathButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.DeleteTasksSettingsButton.Text");
            this.Text = Res.GetString("PimSync.ThunderbirdSettingsFormTitle.Text");
            this.OKButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.OkButton.Text");
            this.DismissButton.Text = Res.GetString("PimSync.ThunderbirdSettingsForm.DismissButton.Text");
            // The pages are Address book, Calendar, Notes, Tasks. RemoveAt(0) drops Address book,
            // which moves Notes to index 1, so the next call drops Notes. Only Calendar and Tasks
            // stay visible, though SetForm still fills the hidden pages' controls.
            this.MainTabControl.TabPages.RemoveAt(0);
            this.MainTabControl.TabPages.RemoveAt(1);
            // MacPatch,vermutlich Probleme unter MAC
			if(MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				// On MacOS the form is made 15 pixels taller, keeping its width.
				this.Size=new System.Drawing.Size(this.Size.Width,this.Size.Height+15);
			}
            // UNIX gets the same 15 pixel height increase as MacOS.
            if (MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX"))
			{
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 15);				
			}
		}
		/// <summary>
		/// Rebuilds all four login combo boxes from the current rights. Call it before showing the
		/// form, and again to discard displayed changes. Each block clears its list, adds one item
		/// per matching right, selects the first item, or disables the tab's controls when nothing
		/// matched.
		/// </summary>
		public void SetForm()
		{
			//adressbook
			this.AdressBookLoginComboBox.Items.Clear();
			// The user's own login is added once for each base right whose text starts with
			// "address", so two such rights give two identical items.
			for(int i=0;i<=MainForm.WebweaverConfiguration.UserBaseRights.Count-1;i++)
			{
				if(MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("address"))
				{
					AddressBookComboBoxEntryClass addEntry=new AddressBookComboBoxEntryClass();
					addEntry.Login=MainForm.WebweaverConfiguration.Username;
					addEntry.Name=MainForm.WebweaverConfiguration.UserNameInReality;				
					this.AdressBookLoginComboBox.Items.Add(addEntry);
				}
			}
			// Each institution the user belongs to adds its own login and full name, again once
			// per matching member right.
			for(int i=0;i<=MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1;i++)
			{
				MemberOfInstitutionEntryClass entry=MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
				for(int j=0;j<=entry.MemberRights.Count-1;j++)
				{
					if(entry.MemberRights[j].ToString().StartsWith("address"))
					{
						AddressBookComboBoxEntryClass addEntry=new AddressBookComboBoxEntryClass();
						addEntry.Login=entry.Login;
						addEntry.Name=entry.FullName;				
						this.AdressBookLoginComboBox.Items.Add(addEntry);
					}
				}
			}
			// After Items.Clear the index is -1, so setting it to 0 always raises
			// SelectedIndexChanged, which loads the stored Thunderbird path for the first login
			// into the text box.
			if(this.AdressBookLoginComboBox.Items.Count>0)
			{
				this.AdressBookLoginComboBox.SelectedIndex=0;
			}
			// With no items, SelectedItem stays null, and the tab's handlers cast it and read its
			// Login. Disabling the controls keeps those handlers from being started.
			if(this.AdressBookLoginComboBox.Items.Count.Equals(0))
			{
				this.AdressBookLoginComboBox.Enabled=false;
				this.ThunderbirdAdressBookTextBox.Enabled=false;
				this.SelectThunderbirdAdressBookPathButton.Enabled=false;
				this.DeleteAdressBookSettingButton.Enabled=false;
			}
			//calendar
			this.CalendarLoginComboBox.Items.Clear();
			for(int i=0;i<=MainForm.WebweaverConfiguration.UserBaseRights.Count-1;i++)
			{
				if(MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("calendar"))
				{
					CalendarComboBoxEntryClass calEntry=new CalendarComboBoxEntryClass();
					calEntry.Login=MainForm.WebweaverConfiguration.Username;
					calEntry.Name=MainForm.WebweaverConfiguration.UserNameInReality;				
					this.CalendarLoginComboBox.Items.Add(calEntry);
				}
			}
			for(int i=0;i<=MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1;i++)
			{
				MemberOfInstitutionEntryClass entry=MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
				for(int j=0;j<=entry.MemberRights.Count-1;j++)
				{
					if(entry.MemberRights[j].ToString().StartsWith("calendar"))
					{
						CalendarComboBoxEntryClass calEntry=new CalendarComboBoxEntryClass();
						calEntry.Login=entry.Login;
						calEntry.Name=entry.FullName;				
						this.CalendarLoginComboBox.Items.Add(calEntry);
					}
				}
			}
			if(this.CalendarLoginComboBox.Items.Count>0)
			{
				this.CalendarLoginComboBox.SelectedIndex=0;
			}
			if(this.CalendarLoginComboBox.Items.Count.Equals(0))
			{
				this.CalendarLoginComboBox.Enabled=false;
				this.ThunderbirdCalendarTextBox.Enabled=false;
				this.SelectThunderbirdCalendarPathButton.Enabled=false;
				this.DeleteCalendarSettingButton.Enabled=false;
			}
			//notes
			this.NotesLoginComboBox.Items.Clear();
			// Notes offer only the user's own login; institution rights are not consulted here.
			for(int i=0;i<=MainForm.WebweaverConfiguration.UserBaseRights.Count-1;i++)
			{
				if(MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("notes"))
				{
					NotesComboBoxEntryClass notesEntry=new NotesComboBoxEntryClass();
					notesEntry.Login=MainForm.WebweaverConfiguration.Username;
					notesEntry.Name=MainForm.WebweaverConfiguration.UserNameInReality;				
					this.NotesLoginComboBox.Items.Add(notesEntry);
				}
			}
			if(this.NotesLoginComboBox.Items.Count>0)
			{
				this.NotesLoginComboBox.SelectedIndex=0;
			}
			if(this.NotesLoginComboBox.Items.Count.Equals(0))
			{
				this.NotesLoginComboBox.Enabled=false;
				this.ThunderbirdNotesTextBox.Enabled=false;
				this.SelectThunderbirdNotesPathButton.Enabled=false;
				this.DeleteNotesSettingButton.Enabled=false;
			}
			//tasks
			this.TasksLoginComboBox.Items.Clear();
			// Like notes, tasks take only the user's own base rights starting with "tasks".
			for(int i=0;i<=MainForm.WebweaverConfiguration.UserBaseRights.Count-1;i++)
			{
				if(MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("tasks"))
				{
					TasksComboBoxEntryClass tasksEntry=new TasksComboBoxEntryClass();
					tasksEntry.Login=MainForm.WebweaverConfiguration.Username;
					tasksEntry.Name=MainForm.WebweaverConfiguration.UserNameInReality;				
					this.TasksLoginComboBox.Items.Add(tasksEntry);
				}
			}
			if(this.TasksLoginComboBox.Items.Count>0)
			{
				this.TasksLoginComboBox.SelectedIndex=0;
			}
			if(this.TasksLoginComboBox.Items.Count.Equals(0))
			{
				this.TasksLoginComboBox.Enabled=false;
				this.ThunderbirdTasksPathTextBox.Enabled=false;
				this.SelectThunderbirdTasksPathButton.Enabled=false;
				this.DeleteTasksThunderbirdPathButton.Enabled=false;
			}
		}

		#region OK-Dismiss Buttonclick
		/// <summary>
		/// Hiding keeps this instance and its state for the next show. Chosen paths were already
		/// saved when picked, and this saves the settings again.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
			Plugin.PluginClass.SaveSettings();
		}

		/// <summary>
		/// SetForm reloads every list and text box from the stored configuration, so the display
		/// returns to the saved state. Pairings added when a file was picked were saved then and
		/// are not removed here.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
			SetForm();
		}
		#endregion

		#region Adressbuch
		/// <summary>
		/// Shows the stored address book folder for the selected login. The loop does not stop at a
		/// match, so when several entries match login, "address" and "Thunderbird", the last one's
		/// DestinationFolder is shown. Only SyncConfigurationList is searched, not
		/// TempSyncConfigurationList, where the select buttons put new pairings.
		/// </summary>
		private void AdressBookLoginComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ThunderbirdAdressBookTextBox.Text="";
			AddressBookComboBoxEntryClass outEntry=(AddressBookComboBoxEntryClass)this.AdressBookLoginComboBox.SelectedItem;
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(currEntry.Login.Equals(outEntry.Login)&&currEntry.ObjectType.Equals("address")&&currEntry.PIMName.Equals("Thunderbird"))
				{					
					this.ThunderbirdAdressBookTextBox.Text=currEntry.DestinationFolder;
				}
			}
		}

		/// <summary>
		/// Removes the first entry whose Login occurs anywhere in the combo box's displayed text.
		/// ObjectType and PIMName are not checked in this handler. The return right after Remove
		/// keeps the loop from reading indices that the removal shifted.
		/// </summary>
		private void DeleteAdressBookSettingButtonClick(object sender, System.EventArgs e)
		{
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(this.AdressBookLoginComboBox.Text.Contains(currEntry.Login))
				{
					this.ThunderbirdAdressBookTextBox.Text="";
					Plugin.PluginClass.SyncConfigurationList.Remove(currEntry);
					Plugin.PluginClass.SaveSettings();
					return;
				}
			}
		}

		private void SelectThunderbirdAdressBookPathButtonClick(object sender, System.EventArgs e)
		{
			string newPath="";
			string destinationFolderId="";
			this.ThunderbirdAdressBookTextBox.Text=newPath;
			destinationFolderId="";
			SyncObjectClass sObj=new SyncObjectClass();
			sObj.DestinationFolder=newPath;
			sObj.DestinationFolderId=destinationFolderId;
			sObj.ObjectType="address";
			sObj.PIMName="Thunderbird";
			AddressBookComboBoxEntryClass comboEntry=(AddressBookComboBoxEntryClass)this.AdressBookLoginComboBox.SelectedItem;
			sObj.Login=comboEntry.Login;
			sObj.Name=comboEntry.Name;
			Plugin.PluginClass.TempSyncConfigurationList.Add(sObj);
			Plugin.PluginClass.SaveSettings();
		}
		#endregion

		#region Kalender
		private void ThunderbirdCalendarTextBoxTextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Lets the user pick an iCalendar file for the selected calendar login, starting in the
		/// Personal folder. The dialog's result is not read; an empty FileName is the only sign
		/// that nothing was chosen.
		/// </summary>
		private void SelectThunderbirdCalendarPathButtonClick(object sender, System.EventArgs e)
		{
            WebweaverResourcesClass Res =new WebweaverResourcesClass(typeof(ThunderbirdSettingsForm));
			OpenFileDialog selectCalendarDialog=new OpenFileDialog();
			selectCalendarDialog.Filter = "ICalendar (*.ics)|*.ics";
			selectCalendarDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			selectCalendarDialog.ShowDialog();
			// No file chosen: nothing is stored, and the text box keeps its current path.
			if(selectCalendarDialog.FileName.Equals(""))
			{
				
			}
			else
			{
				this.ThunderbirdCalendarTextBox.Text=selectCalendarDialog.FileName;
				// Each pick appends a new pairing rather than replacing one, so choosing twice for
				// one login puts two entries into TempSyncConfigurationList. DestinationFolderId
				// is left empty for file-based targets.
				SyncObjectClass sObj=new SyncObjectClass();
				sObj.DestinationFolder=selectCalendarDialog.FileName;
				sObj.DestinationFolderId="";
				sObj.ObjectType="calendar";
				sObj.PIMName="Thunderbird";
				CalendarComboBoxEntryClass comboEntry=(CalendarComboBoxEntryClass)this.CalendarLoginComboBox.SelectedItem;
				sObj.Login=comboEntry.Login;
				sObj.Name=comboEntry.Name;
				Plugin.PluginClass.TempSyncConfigurationList.Add(sObj);
				Plugin.PluginClass.SaveSettings();
			}
			// Reached on both branches, so the dialog is disposed whether or not a file was
			// chosen.
			selectCalendarDialog.Dispose();
		}

		/// <summary>
		/// Same lookup as the address book handler, matching ObjectType "calendar" and PIMName
		/// "Thunderbird". When several entries match, the last one wins.
		/// </summary>
		private void CalendarLoginComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ThunderbirdCalendarTextBox.Text="";
			CalendarComboBoxEntryClass outEntry=(CalendarComboBoxEntryClass)this.CalendarLoginComboBox.SelectedItem;
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(currEntry.Login.Equals(outEntry.Login)&&currEntry.ObjectType.Equals("calendar")&&currEntry.PIMName.Equals("Thunderbird"))
				{					
					this.ThunderbirdCalendarTextBox.Text=currEntry.DestinationFolder;
				}
			}
		}

		/// <summary>
		/// Unlike the address book and notes handlers, this one also requires PIMName "Thunderbird"
		/// and ObjectType "calendar", so other pairings with a matching login are left alone. Only
		/// the first match is removed before returning.
		/// </summary>
		private void DeleteCalendarSettingButtonClick(object sender, System.EventArgs e)
		{
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(this.CalendarLoginComboBox.Text.Contains(currEntry.Login)&&currEntry.PIMName.Equals("Thunderbird")&&currEntry.ObjectType.Equals("calendar"))
				{
					this.ThunderbirdCalendarTextBox.Text="";
					Plugin.PluginClass.SyncConfigurationList.Remove(currEntry);
					Plugin.PluginClass.SaveSettings();
					return;
				}
			}
		}
		#endregion

		#region Notizen
		/// <summary>
		/// Shows the stored notes folder for the selected login from SyncConfigurationList. When
		/// several entries match, the last one is shown.
		/// </summary>
		private void NotesLoginComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ThunderbirdNotesTextBox.Text="";
			NotesComboBoxEntryClass outEntry=(NotesComboBoxEntryClass)this.NotesLoginComboBox.SelectedItem;
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(currEntry.Login.Equals(outEntry.Login)&&currEntry.ObjectType.Equals("notes")&&currEntry.PIMName.Equals("Thunderbird"))
				{					
					this.ThunderbirdNotesTextBox.Text=currEntry.DestinationFolder;
				}
			}
		}

		private void SelectThunderbirdNotesPathButtonClick(object sender, System.EventArgs e)
		{
			string newPath="";
			string destinationFolderId="";
			WebweaverResourcesClass Res =new WebweaverResourcesClass(typeof(ThunderbirdSettingsForm));
			this.ThunderbirdNotesTextBox.Text=newPath;
			destinationFolderId="";
			SyncObjectClass sObj=new SyncObjectClass();
			sObj.DestinationFolder=newPath;
			sObj.DestinationFolderId=destinationFolderId;
			sObj.ObjectType="notes";
			sObj.PIMName="Thunderbird";
			AddressBookComboBoxEntryClass comboEntry=(AddressBookComboBoxEntryClass)this.AdressBookLoginComboBox.SelectedItem;
			sObj.Login=comboEntry.Login;
			sObj.Name=comboEntry.Name;
			Plugin.PluginClass.TempSyncConfigurationList.Add(sObj);
			Plugin.PluginClass.SaveSettings();
		}

		/// <summary>
		/// Same rule as the address book deletion: the first entry whose Login occurs in the combo
		/// text is removed, with no check of ObjectType or PIMName, then the method returns.
		/// </summary>
		private void DeleteNotesSettingButtonClick(object sender, System.EventArgs e)
		{
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(this.NotesLoginComboBox.Text.Contains(currEntry.Login))
				{
					this.ThunderbirdNotesTextBox.Text="";
					Plugin.PluginClass.SyncConfigurationList.Remove(currEntry);
					Plugin.PluginClass.SaveSettings();
					return;
				}
			}
		}
		#endregion

		#region Aufgaben
		/// <summary>
		/// Fills the tasks path from SyncConfigurationList for entries of type "tasks" and PIM
		/// "Thunderbird". The last match wins, and an empty box means no stored entry.
		/// </summary>
		private void TasksLoginComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ThunderbirdTasksPathTextBox.Text="";
			TasksComboBoxEntryClass outEntry=(TasksComboBoxEntryClass)this.TasksLoginComboBox.SelectedItem;
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(currEntry.Login.Equals(outEntry.Login)&&currEntry.ObjectType.Equals("tasks")&&currEntry.PIMName.Equals("Thunderbird"))
				{					
					this.ThunderbirdTasksPathTextBox.Text=currEntry.DestinationFolder;
				}
			}
		}

		/// <summary>
		/// Task files are picked with the same .ics filter and starting folder as calendars. They
		/// are stored as ObjectType "tasks" for the selected tasks login.
		/// </summary>
		private void SelectThunderbirdTasksPathButtonClick(object sender, System.EventArgs e)
		{
			WebweaverResourcesClass Res =new WebweaverResourcesClass(typeof(ThunderbirdSettingsForm));
			OpenFileDialog selectCalendarDialog=new OpenFileDialog();
			selectCalendarDialog.Filter = "ICalendar (*.ics)|*.ics";
			selectCalendarDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			selectCalendarDialog.ShowDialog();
			// Empty FileName means nothing was picked, so no pairing is added and nothing is
			// saved.
			if(selectCalendarDialog.FileName.Equals(""))
			{
				
			}
			else
			{
				this.ThunderbirdTasksPathTextBox.Text=selectCalendarDialog.FileName;
				SyncObjectClass sObj=new SyncObjectClass();
				sObj.DestinationFolder=selectCalendarDialog.FileName;
				sObj.DestinationFolderId="";
				sObj.ObjectType="tasks";
				sObj.PIMName="Thunderbird";
				TasksComboBoxEntryClass comboEntry=(TasksComboBoxEntryClass)this.TasksLoginComboBox.SelectedItem;
				sObj.Login=comboEntry.Login;
				sObj.Name=comboEntry.Name;
				Plugin.PluginClass.TempSyncConfigurationList.Add(sObj);
				Plugin.PluginClass.SaveSettings();
			}
			// Disposed on both branches, after any save has finished.
			selectCalendarDialog.Dispose();
		}

		/// <summary>
		/// Requires a login found in the combo text, PIMName "Thunderbird" and ObjectType "tasks".
		/// Only the first such entry is removed before returning.
		/// </summary>
		private void DeleteTasksThunderbirdPathButtonClick(object sender, System.EventArgs e)
		{
			for(int i=0;i<=Plugin.PluginClass.SyncConfigurationList.Count-1;i++)
			{
				SyncObjectClass currEntry=(SyncObjectClass)Plugin.PluginClass.SyncConfigurationList[i];
				if(this.TasksLoginComboBox.Text.Contains(currEntry.Login)&&currEntry.PIMName.Equals("Thunderbird")&&currEntry.ObjectType.Equals("tasks"))
				{
					this.ThunderbirdTasksPathTextBox.Text="";
					Plugin.PluginClass.SyncConfigurationList.Remove(currEntry);
					Plugin.PluginClass.SaveSettings();
					return;
				}
			}
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose. The base call runs in
			// every case so the form's own handle is freed.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MainTabControl = new System.Windows.Forms.TabControl();
			this.AdressBookTabPage = new System.Windows.Forms.TabPage();
			this.DeleteAdressBookSettingButton = new System.Windows.Forms.Button();
			this.SelectThunderbirdAdressBookPathButton = new System.Windows.Forms.Button();
			this.ThunderbirdAdressBookTextBox = new System.Windows.Forms.TextBox();
			this.AdressBookThunderbirdLabel = new System.Windows.Forms.Label();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.AdressBookLoginComboBox = new System.Windows.Forms.ComboBox();
			this.CalendarTabPage = new System.Windows.Forms.TabPage();
			this.DeleteCalendarSettingButton = new System.Windows.Forms.Button();
			this.SelectThunderbirdCalendarPathButton = new System.Windows.Forms.Button();
			this.ThunderbirdCalendarTextBox = new System.Windows.Forms.TextBox();
			this.CalendarThunderbirdLabel = new System.Windows.Forms.Label();
			this.CalendarLoginLabel = new System.Windows.Forms.Label();
			this.CalendarLoginComboBox = new System.Windows.Forms.ComboBox();
			this.NotesTabPage = new System.Windows.Forms.TabPage();
			this.DeleteNotesSettingButton = new System.Windows.Forms.Button();
			this.SelectThunderbirdNotesPathButton = new System.Windows.Forms.Button();
			this.ThunderbirdNotesTextBox = new System.Windows.Forms.TextBox();
			this.NotesThunderbirdLabel = new System.Windows.Forms.Label();
			this.NotesLoginLabel = new System.Windows.Forms.Label();
			this.NotesLoginComboBox = new System.Windows.Forms.ComboBox();
			this.TasksTabPage = new System.Windows.Forms.TabPage();
			this.DeleteTasksThunderbirdPathButton = new System.Windows.Forms.Button();
			this.SelectThunderbirdTasksPathButton = new System.Windows.Forms.Button();
			this.ThunderbirdTasksPathTextBox = new System.Windows.Forms.TextBox();
			this.TasksThunderbirdLabel = new System.Windows.Forms.Label();
			this.TasksLoginLabel = new System.Windows.Forms.Label();
			this.TasksLoginComboBox = new System.Windows.Forms.ComboBox();
			this.MainTabControl.SuspendLayout();
			this.AdressBookTabPage.SuspendLayout();
			this.CalendarTabPage.SuspendLayout();
			this.NotesTabPage.SuspendLayout();
			this.TasksTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(64, 224);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.Location = new System.Drawing.Point(329, 224);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 1;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// MainTabControl
			// 
			this.MainTabControl.Controls.Add(this.AdressBookTabPage);
			this.MainTabControl.Controls.Add(this.CalendarTabPage);
			this.MainTabControl.Controls.Add(this.NotesTabPage);
			this.MainTabControl.Controls.Add(this.TasksTabPage);
			this.MainTabControl.Location = new System.Drawing.Point(3, 12);
			this.MainTabControl.Name = "MainTabControl";
			this.MainTabControl.SelectedIndex = 0;
			this.MainTabControl.Size = new System.Drawing.Size(453, 206);
			this.MainTabControl.TabIndex = 2;
			// 
			// AdressBookTabPage
			// 
			this.AdressBookTabPage.Controls.Add(this.DeleteAdressBookSettingButton);
			this.AdressBookTabPage.Controls.Add(this.SelectThunderbirdAdressBookPathButton);
			this.AdressBookTabPage.Controls.Add(this.ThunderbirdAdressBookTextBox);
			this.AdressBookTabPage.Controls.Add(this.AdressBookThunderbirdLabel);
			this.AdressBookTabPage.Controls.Add(this.LoginLabel);
			this.AdressBookTabPage.Controls.Add(this.AdressBookLoginComboBox);
			this.AdressBookTabPage.Location = new System.Drawing.Point(4, 22);
			this.AdressBookTabPage.Name = "AdressBookTabPage";
			this.AdressBookTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.AdressBookTabPage.Size = new System.Drawing.Size(445, 180);
			this.AdressBookTabPage.TabIndex = 0;
			this.AdressBookTabPage.Text = "Adressbuch";
			this.AdressBookTabPage.UseVisualStyleBackColor = true;
			// 
			// DeleteAdressBookSettingButton
			// 
			this.DeleteAdressBookSettingButton.Enabled = false;
			this.DeleteAdressBookSettingButton.Location = new System.Drawing.Point(291, 142);
			this.DeleteAdressBookSettingButton.Name = "DeleteAdressBookSettingButton";
			this.DeleteAdressBookSettingButton.Size = new System.Drawing.Size(138, 23);
			this.DeleteAdressBookSettingButton.TabIndex = 5;
			this.DeleteAdressBookSettingButton.Text = "Einstellung löschen";
			this.DeleteAdressBookSettingButton.UseVisualStyleBackColor = true;
			this.DeleteAdressBookSettingButton.Click += new System.EventHandler(this.DeleteAdressBookSettingButtonClick);
			// 
			// SelectThunderbirdAdressBookPathButton
			// 
			this.SelectThunderbirdAdressBookPathButton.Enabled = false;
			this.SelectThunderbirdAdressBookPathButton.Location = new System.Drawing.Point(291, 97);
			this.SelectThunderbirdAdressBookPathButton.Name = "SelectThunderbirdAdressBookPathButton";
			this.SelectThunderbirdAdressBookPathButton.Size = new System.Drawing.Size(138, 23);
			this.SelectThunderbirdAdressBookPathButton.TabIndex = 4;
			this.SelectThunderbirdAdressBookPathButton.Text = "Pfad auswählen";
			this.SelectThunderbirdAdressBookPathButton.UseVisualStyleBackColor = true;
			this.SelectThunderbirdAdressBookPathButton.Click += new System.EventHandler(this.SelectThunderbirdAdressBookPathButtonClick);
			// 
			// ThunderbirdAdressBookTextBox
			// 
			this.ThunderbirdAdressBookTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.ThunderbirdAdressBookTextBox.Enabled = false;
			this.ThunderbirdAdressBookTextBox.Location = new System.Drawing.Point(117, 61);
			this.ThunderbirdAdressBookTextBox.Name = "ThunderbirdAdressBookTextBox";
			this.ThunderbirdAdressBookTextBox.ReadOnly = true;
			this.ThunderbirdAdressBookTextBox.Size = new System.Drawing.Size(312, 20);
			this.ThunderbirdAdressBookTextBox.TabIndex = 3;
			// 
			// AdressBookThunderbirdLabel
			// 
			this.AdressBookThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
			this.AdressBookThunderbirdLabel.Name = "AdressBookThunderbirdLabel";
			this.AdressBookThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
			this.AdressBookThunderbirdLabel.TabIndex = 2;
			this.AdressBookThunderbirdLabel.Text = "Adressbuch-Ordner";
			this.AdressBookThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LoginLabel
			// 
			this.LoginLabel.Location = new System.Drawing.Point(3, 14);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(110, 23);
			this.LoginLabel.TabIndex = 1;
			this.LoginLabel.Text = "Adressbuch";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AdressBookLoginComboBox
			// 
			this.AdressBookLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AdressBookLoginComboBox.Enabled = false;
			this.AdressBookLoginComboBox.FormattingEnabled = true;
			this.AdressBookLoginComboBox.Location = new System.Drawing.Point(117, 16);
			this.AdressBookLoginComboBox.Name = "AdressBookLoginComboBox";
			this.AdressBookLoginComboBox.Size = new System.Drawing.Size(312, 21);
			this.AdressBookLoginComboBox.TabIndex = 0;
			this.AdressBookLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.AdressBookLoginComboBoxSelectedIndexChanged);
			// 
			// CalendarTabPage
			// 
			this.CalendarTabPage.Controls.Add(this.DeleteCalendarSettingButton);
			this.CalendarTabPage.Controls.Add(this.SelectThunderbirdCalendarPathButton);
			this.CalendarTabPage.Controls.Add(this.ThunderbirdCalendarTextBox);
			this.CalendarTabPage.Controls.Add(this.CalendarThunderbirdLabel);
			this.CalendarTabPage.Controls.Add(this.CalendarLoginLabel);
			this.CalendarTabPage.Controls.Add(this.CalendarLoginComboBox);
			this.CalendarTabPage.Location = new System.Drawing.Point(4, 22);
			this.CalendarTabPage.Name = "CalendarTabPage";
			this.CalendarTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.CalendarTabPage.Size = new System.Drawing.Size(445, 180);
			this.CalendarTabPage.TabIndex = 1;
			this.CalendarTabPage.Text = "Kalender";
			this.CalendarTabPage.UseVisualStyleBackColor = true;
			// 
			// DeleteCalendarSettingButton
			// 
			this.DeleteCalendarSettingButton.Location = new System.Drawing.Point(291, 142);
			this.DeleteCalendarSettingButton.Name = "DeleteCalendarSettingButton";
			this.DeleteCalendarSettingButton.Size = new System.Drawing.Size(138, 23);
			this.DeleteCalendarSettingButton.TabIndex = 11;
			this.DeleteCalendarSettingButton.Text = "Einstellung löschen";
			this.DeleteCalendarSettingButton.UseVisualStyleBackColor = true;
			this.DeleteCalendarSettingButton.Click += new System.EventHandler(this.DeleteCalendarSettingButtonClick);
			// 
			// SelectThunderbirdCalendarPathButton
			// 
			this.SelectThunderbirdCalendarPathButton.Location = new System.Drawing.Point(291, 97);
			this.SelectThunderbirdCalendarPathButton.Name = "SelectThunderbirdCalendarPathButton";
			this.SelectThunderbirdCalendarPathButton.Size = new System.Drawing.Size(138, 23);
			this.SelectThunderbirdCalendarPathButton.TabIndex = 10;
			this.SelectThunderbirdCalendarPathButton.Text = "Datei auswählen";
			this.SelectThunderbirdCalendarPathButton.UseVisualStyleBackColor = true;
			this.SelectThunderbirdCalendarPathButton.Click += new System.EventHandler(this.SelectThunderbirdCalendarPathButtonClick);
			// 
			// ThunderbirdCalendarTextBox
			// 
			this.ThunderbirdCalendarTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.ThunderbirdCalendarTextBox.Location = new System.Drawing.Point(117, 61);
			this.ThunderbirdCalendarTextBox.Name = "ThunderbirdCalendarTextBox";
			this.ThunderbirdCalendarTextBox.ReadOnly = true;
			this.ThunderbirdCalendarTextBox.Size = new System.Drawing.Size(312, 20);
			this.ThunderbirdCalendarTextBox.TabIndex = 9;
			this.ThunderbirdCalendarTextBox.TextChanged += new System.EventHandler(this.ThunderbirdCalendarTextBoxTextChanged);
			// 
			// CalendarThunderbirdLabel
			// 
			this.CalendarThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
			this.CalendarThunderbirdLabel.Name = "CalendarThunderbirdLabel";
			this.CalendarThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
			this.CalendarThunderbirdLabel.TabIndex = 8;
			this.CalendarThunderbirdLabel.Text = "Kalender-Datei";
			this.CalendarThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CalendarLoginLabel
			// 
			this.CalendarLoginLabel.Location = new System.Drawing.Point(3, 14);
			this.CalendarLoginLabel.Name = "CalendarLoginLabel";
			this.CalendarLoginLabel.Size = new System.Drawing.Size(110, 23);
			this.CalendarLoginLabel.TabIndex = 7;
			this.CalendarLoginLabel.Text = "Kalender";
			this.CalendarLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CalendarLoginComboBox
			// 
			this.CalendarLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CalendarLoginComboBox.FormattingEnabled = true;
			this.CalendarLoginComboBox.Location = new System.Drawing.Point(117, 16);
			this.CalendarLoginComboBox.Name = "CalendarLoginComboBox";
			this.CalendarLoginComboBox.Size = new System.Drawing.Size(312, 21);
			this.CalendarLoginComboBox.TabIndex = 6;
			this.CalendarLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.CalendarLoginComboBoxSelectedIndexChanged);
			// 
			// NotesTabPage
			// 
			this.NotesTabPage.Controls.Add(this.DeleteNotesSettingButton);
			this.NotesTabPage.Controls.Add(this.SelectThunderbirdNotesPathButton);
			this.NotesTabPage.Controls.Add(this.ThunderbirdNotesTextBox);
			this.NotesTabPage.Controls.Add(this.NotesThunderbirdLabel);
			this.NotesTabPage.Controls.Add(this.NotesLoginLabel);
			this.NotesTabPage.Controls.Add(this.NotesLoginComboBox);
			this.NotesTabPage.Location = new System.Drawing.Point(4, 22);
			this.NotesTabPage.Name = "NotesTabPage";
			this.NotesTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.NotesTabPage.Size = new System.Drawing.Size(445, 180);
			this.NotesTabPage.TabIndex = 2;
			this.NotesTabPage.Text = "Notizen";
			this.NotesTabPage.UseVisualStyleBackColor = true;
			// 
			// DeleteNotesSettingButton
			// 
			this.DeleteNotesSettingButton.Enabled = false;
			this.DeleteNotesSettingButton.Location = new System.Drawing.Point(291, 142);
			this.DeleteNotesSettingButton.Name = "DeleteNotesSettingButton";
			this.DeleteNotesSettingButton.Size = new System.Drawing.Size(138, 23);
			this.DeleteNotesSettingButton.TabIndex = 17;
			this.DeleteNotesSettingButton.Text = "Einstellung löschen";
			this.DeleteNotesSettingButton.UseVisualStyleBackColor = true;
			this.DeleteNotesSettingButton.Click += new System.EventHandler(this.DeleteNotesSettingButtonClick);
			// 
			// SelectThunderbirdNotesPathButton
			// 
			this.SelectThunderbirdNotesPathButton.Enabled = false;
			this.SelectThunderbirdNotesPathButton.Location = new System.Drawing.Point(291, 97);
			this.SelectThunderbirdNotesPathButton.Name = "SelectThunderbirdNotesPathButton";
			this.SelectThunderbirdNotesPathButton.Size = new System.Drawing.Size(138, 23);
			this.SelectThunderbirdNotesPathButton.TabIndex = 16;
			this.SelectThunderbirdNotesPathButton.Text = "Pfad auswählen";
			this.SelectThunderbirdNotesPathButton.UseVisualStyleBackColor = true;
			this.SelectThunderbirdNotesPathButton.Click += new System.EventHandler(this.SelectThunderbirdNotesPathButtonClick);
			// 
			// ThunderbirdNotesTextBox
			// 
			this.ThunderbirdNotesTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.ThunderbirdNotesTextBox.Enabled = false;
			this.ThunderbirdNotesTextBox.Location = new System.Drawing.Point(117, 61);
			this.ThunderbirdNotesTextBox.Name = "ThunderbirdNotesTextBox";
			this.ThunderbirdNotesTextBox.ReadOnly = true;
			this.ThunderbirdNotesTextBox.Size = new System.Drawing.Size(312, 20);
			this.ThunderbirdNotesTextBox.TabIndex = 15;
			// 
			// NotesThunderbirdLabel
			// 
			this.NotesThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
			this.NotesThunderbirdLabel.Name = "NotesThunderbirdLabel";
			this.NotesThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
			this.NotesThunderbirdLabel.TabIndex = 14;
			this.NotesThunderbirdLabel.Text = "Notizen-Ordner";
			this.NotesThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NotesLoginLabel
			// 
			this.NotesLoginLabel.Location = new System.Drawing.Point(3, 14);
			this.NotesLoginLabel.Name = "NotesLoginLabel";
			this.NotesLoginLabel.Size = new System.Drawing.Size(110, 23);
			this.NotesLoginLabel.TabIndex = 13;
			this.NotesLoginLabel.Text = "Notizen";
			this.NotesLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NotesLoginComboBox
			// 
			this.NotesLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.NotesLoginComboBox.Enabled = false;
			this.NotesLoginComboBox.FormattingEnabled = true;
			this.NotesLoginComboBox.Location = new System.Drawing.Point(117, 16);
			this.NotesLoginComboBox.Name = "NotesLoginComboBox";
			this.NotesLoginComboBox.Size = new System.Drawing.Size(312, 21);
			this.NotesLoginComboBox.TabIndex = 12;
			this.NotesLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.NotesLoginComboBoxSelectedIndexChanged);
			// 
			// TasksTabPage
			// 
			this.TasksTabPage.Controls.Add(this.DeleteTasksThunderbirdPathButton);
			this.TasksTabPage.Controls.Add(this.SelectThunderbirdTasksPathButton);
			this.TasksTabPage.Controls.Add(this.ThunderbirdTasksPathTextBox);
			this.TasksTabPage.Controls.Add(this.TasksThunderbirdLabel);
			this.TasksTabPage.Controls.Add(this.TasksLoginLabel);
			this.TasksTabPage.Controls.Add(this.TasksLoginComboBox);
			this.TasksTabPage.Location = new System.Drawing.Point(4, 22);
			this.TasksTabPage.Name = "TasksTabPage";
			this.TasksTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.TasksTabPage.Size = new System.Drawing.Size(445, 180);
			this.TasksTabPage.TabIndex = 3;
			this.TasksTabPage.Text = "Aufgaben";
			this.TasksTabPage.UseVisualStyleBackColor = true;
			// 
			// DeleteTasksThunderbirdPathButton
			// 
			this.DeleteTasksThunderbirdPathButton.Location = new System.Drawing.Point(291, 142);
			this.DeleteTasksThunderbirdPathButton.Name = "DeleteTasksThunderbirdPathButton";
			this.DeleteTasksThunderbirdPathButton.Size = new System.Drawing.Size(138, 23);
			this.DeleteTasksThunderbirdPathButton.TabIndex = 23;
			this.DeleteTasksThunderbirdPathButton.Text = "Einstellung löschen";
			this.DeleteTasksThunderbirdPathButton.UseVisualStyleBackColor = true;
			this.DeleteTasksThunderbirdPathButton.Click += new System.EventHandler(this.DeleteTasksThunderbirdPathButtonClick);
			// 
			// SelectThunderbirdTasksPathButton
			// 
			this.SelectThunderbirdTasksPathButton.Location = new System.Drawing.Point(291, 97);
			this.SelectThunderbirdTasksPathButton.Name = "SelectThunderbirdTasksPathButton";
			this.SelectThunderbirdTasksPathButton.Size = new System.Drawing.Size(138, 23);
			this.SelectThunderbirdTasksPathButton.TabIndex = 22;
			this.SelectThunderbirdTasksPathButton.Text = "Datei auswählen";
			this.SelectThunderbirdTasksPathButton.UseVisualStyleBackColor = true;
			this.SelectThunderbirdTasksPathButton.Click += new System.EventHandler(this.SelectThunderbirdTasksPathButtonClick);
			// 
			// ThunderbirdTasksPathTextBox
			// 
			this.ThunderbirdTasksPathTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.ThunderbirdTasksPathTextBox.Location = new System.Drawing.Point(117, 61);
			this.ThunderbirdTasksPathTextBox.Name = "ThunderbirdTasksPathTextBox";
			this.ThunderbirdTasksPathTextBox.ReadOnly = true;
			this.ThunderbirdTasksPathTextBox.Size = new System.Drawing.Size(312, 20);
			this.ThunderbirdTasksPathTextBox.TabIndex = 21;
			// 
			// TasksThunderbirdLabel
			// 
			this.TasksThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
			this.TasksThunderbirdLabel.Name = "TasksThunderbirdLabel";
			this.TasksThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
			this.TasksThunderbirdLabel.TabIndex = 20;
			this.TasksThunderbirdLabel.Text = "Aufgaben-Datei";
			this.TasksThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TasksLoginLabel
			// 
			this.TasksLoginLabel.Location = new System.Drawing.Point(3, 14);
			this.TasksLoginLabel.Name = "TasksLoginLabel";
			this.TasksLoginLabel.Size = new System.Drawing.Size(110, 23);
			this.TasksLoginLabel.TabIndex = 19;
			this.TasksLoginLabel.Text = "Aufgaben";
			this.TasksLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TasksLoginComboBox
			// 
			this.TasksLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TasksLoginComboBox.FormattingEnabled = true;
			this.TasksLoginComboBox.Location = new System.Drawing.Point(117, 16);
			this.TasksLoginComboBox.Name = "TasksLoginComboBox";
			this.TasksLoginComboBox.Size = new System.Drawing.Size(312, 21);
			this.TasksLoginComboBox.TabIndex = 18;
			this.TasksLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.TasksLoginComboBoxSelectedIndexChanged);
			// 
			// ThunderbirdSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(458, 255);
			this.Controls.Add(this.MainTabControl);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ThunderbirdSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Thunderbirdeinstellungen";
			this.MainTabControl.ResumeLayout(false);
			this.AdressBookTabPage.ResumeLayout(false);
			this.AdressBookTabPage.PerformLayout();
			this.CalendarTabPage.ResumeLayout(false);
			this.CalendarTabPage.PerformLayout();
			this.NotesTabPage.ResumeLayout(false);
			this.NotesTabPage.PerformLayout();
			this.TasksTabPage.ResumeLayout(false);
			this.TasksTabPage.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
