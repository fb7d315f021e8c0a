/*
 * Shows the login profiles stored as .xml files in a profiles folder under the configuration path,
 * listing each by its file name without the extension. Selecting an item enables the erase,
 * export, edit and login buttons. Creating, editing, erasing and importing change the folder and
 * then rebuild the list by scanning it again, so the list always follows the files on disk. A
 * login choice closes the form with DialogResult.Yes and the chosen name in DoLoginForName.
 * Choosing the profile that is already active while logged in closes with Cancel instead. In
 * portable mode, import can also bulk-copy profiles from another folder.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace Webweaver
{
	/// <summary>
	/// Dialog to create, edit, erase, import, export and choose login profiles.
	/// </summary>
	public class ProfileManagerFormClass : Form
	{
		private Button                EraseProfileButton;
		private Button                HandleProfileButton;
		private Button                NewProfileButton;
		private ListBox               ProfileListBox;
		private Button                ExportProfileButton;
		private Button                ImportProfileButton;
		private Button                LoginAsButton;

		/// <summary>
		/// Folder whose .xml files make up the list; set once in the constructor and scanned again
		/// by every handler that changes profiles.
		/// </summary>
		private string                 XmlFileStorePath  = "";
		/// <summary>
		/// Name of the profile chosen for login; stays empty unless LoginAsButtonClick closes the
		/// form with DialogResult.Yes, which is when a caller should read it.
		/// </summary>
		public  string                  DoLoginForName   = "";

		public ProfileManagerFormClass()
		{
			// Must run first: the steps below use ProfileListBox and overwrite StartPosition, and
			// both are created and set from resources here.
			InitializeComponent();

			// On MacOS this replaces the StartPosition read from resources in InitializeComponent,
			// so it has to come after that call.
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				StartPosition          = FormStartPosition.CenterScreen;
			}

			// A double-click on an item acts like the login button, so it goes through the same
			// check for the active profile.
			ProfileListBox.DoubleClick += new EventHandler(LoginAsButtonClick);

			// On Windows "profiles" is joined straight onto ConfigFileStorePath, elsewhere with a
			// '/'; the handlers then add Path.DirectorySeparatorChar to build file paths inside
			// it.
			if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				XmlFileStorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"profiles";
			}
			else
			{
				XmlFileStorePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"/profiles";
			}

			try
			{
				// read the profile files from directory, ignore files ending with something else as .xml
				int             i       = 0;
				// Directory.GetFiles throws if the folder is missing or unreadable; the catch then
				// shows a message and the list stays empty.
				foreach (string sFile in Directory.GetFiles(XmlFileStorePath))
				{
					FileInfo    fi      = new FileInfo(sFile);
					// Extension includes the dot and Equals is case-sensitive, so "work.xml" is
					// listed but "work.XML" and "work.xml.bak" are not.
					if (fi.Extension.Equals(".xml"))
					{
						// Drops the four-character ".xml" suffix: "work.xml" (8 chars) becomes
						// Substring(0, 4) = "work". Inserting at the running count i appends items
						// in the order GetFiles returns them.
						ProfileListBox.Items.Insert(i, fi.Name.Substring(0, fi.Name.Length - 4));
						i++;
					}
				}
			}
			catch (Exception)
			{
				// nothing to do here, if this goes wrong there goes everything at all
				WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
				MessageBox.Show(wwr.GetString("ProfileManager.ProfileFailure.Text"));
			}
		}

		/// <summary>
		/// Builds the controls and reads nearly every layout property, caption and the starting
		/// Enabled state of the four selection-bound buttons from WebweaverResourcesClass, using
		/// keys of the form "Control.Property" ("$this." for the form), between SuspendLayout and
		/// ResumeLayout. It also wires the button clicks and the list's SelectedIndexChanged to the
		/// handlers below. The form is fixed in size, with no minimize or maximize box and no
		/// taskbar entry.
		/// </summary>
		private void InitializeComponent()
		{
			WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));

			this.ImportProfileButton = new Button();
			this.ExportProfileButton = new Button();
			this.ProfileListBox = new ListBox();
			this.NewProfileButton = new Button();
			this.HandleProfileButton = new Button();
			this.EraseProfileButton = new Button();
			this.LoginAsButton = new Button();
			this.SuspendLayout();
			
			// 
			// ImportProfileButton
			// 
			this.ImportProfileButton.AccessibleDescription = null;
			this.ImportProfileButton.AccessibleName = null;
			this.ImportProfileButton.Anchor = ((AnchorStyles)(wwr.GetObject("ImportProfileButton.Anchor")));
			this.ImportProfileButton.AutoSize = ((bool)(wwr.GetObject("ImportProfileButton.AutoSize")));
			this.ImportProfileButton.AutoSizeMode = ((AutoSizeMode)(wwr.GetObject("ImportProfileButton.AutoSizeMode")));
			this.ImportProfileButton.BackgroundImage = null;
			this.ImportProfileButton.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("ImportProfileButton.BackgroundImageLayout")));
			this.ImportProfileButton.Dock = ((DockStyle)(wwr.GetObject("ImportProfileButton.Dock")));
			this.ImportProfileButton.FlatStyle = ((FlatStyle)(wwr.GetObject("ImportProfileButton.FlatStyle")));
			this.ImportProfileButton.Font = null;
			this.ImportProfileButton.ImageAlign = ((ContentAlignment)(wwr.GetObject("ImportProfileButton.ImageAlign")));
			this.ImportProfileButton.ImageIndex = ((int)(wwr.GetObject("ImportProfileButton.ImageIndex")));
			this.ImportProfileButton.ImageKey = wwr.GetString("ImportProfileButton.ImageKey");
			this.ImportProfileButton.ImeMode = ((ImeMode)(wwr.GetObject("ImportProfileButton.ImeMode")));
			this.ImportProfileButton.Location = ((Point)(wwr.GetObject("ImportProfileButton.Location")));
			this.ImportProfileButton.Name = "ImportProfileButton";
			this.ImportProfileButton.RightToLeft = ((RightToLeft)(wwr.GetObject("ImportProfileButton.RightToLeft")));
			this.ImportProfileButton.Size = ((Size)(wwr.GetObject("ImportProfileButton.Size")));
			this.ImportProfileButton.TabIndex = ((int)(wwr.GetObject("ImportProfileButton.TabIndex")));
			this.ImportProfileButton.Text = wwr.GetString("ImportProfileButton.Text");
			this.ImportProfileButton.TextAlign = ((ContentAlignment)(wwr.GetObject("ImportProfileButton.TextAlign")));
			this.ImportProfileButton.TextImageRelation = ((TextImageRelation)(wwr.GetObject("ImportProfileButton.TextImageRelation")));
			this.ImportProfileButton.Click += new EventHandler(ImportProfileButtonClick);
			// 
			// ExportProfileButton
			// 
			this.ExportProfileButton.AccessibleDescription = null;
			this.ExportProfileButton.AccessibleName = null;
			this.ExportProfileButton.Anchor = ((AnchorStyles)(wwr.GetObject("ExportProfileButton.Anchor")));
			this.ExportProfileButton.AutoSize = ((bool)(wwr.GetObject("ExportProfileButton.AutoSize")));
			this.ExportProfileButton.AutoSizeMode = ((AutoSizeMode)(wwr.GetObject("ExportProfileButton.AutoSizeMode")));
			this.ExportProfileButton.BackgroundImage = null;
			this.ExportProfileButton.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("ExportProfileButton.BackgroundImageLayout")));
			this.ExportProfileButton.Dock = ((DockStyle)(wwr.GetObject("ExportProfileButton.Dock")));
			this.ExportProfileButton.Enabled = ((bool)(wwr.GetObject("ExportProfileButton.Enabled")));
			this.ExportProfileButton.FlatStyle = ((FlatStyle)(wwr.GetObject("ExportProfileButton.FlatStyle")));
			this.ExportProfileButton.Font = null;
			this.ExportProfileButton.ImageAlign = ((ContentAlignment)(wwr.GetObject("ExportProfileButton.ImageAlign")));
			this.ExportProfileButton.ImageIndex = ((int)(wwr.GetObject("ExportProfileButton.ImageIndex")));
			this.ExportProfileButton.ImageKey = wwr.GetString("ExportProfileButton.ImageKey");
			this.ExportProfileButton.ImeMode = ((ImeMode)(wwr.GetObject("ExportProfileButton.ImeMode")));
			this.ExportProfileButton.Location = ((Point)(wwr.GetObject("ExportProfileButton.Location")));
			this.ExportProfileButton.Name = "ExportProfileButton";
			this.ExportProfileButton.RightToLeft = ((RightToLeft)(wwr.GetObject("ExportProfileButton.RightToLeft")));
			this.ExportProfileButton.Size = ((Size)(wwr.GetObject("ExportProfileButton.Size")));
			this.ExportProfileButton.TabIndex = ((int)(wwr.GetObject("ExportProfileButton.TabIndex")));
			this.ExportProfileButton.Text = wwr.GetString("ExportProfileButton.Text");
			this.ExportProfileButton.TextAlign = ((ContentAlignment)(wwr.GetObject("ExportProfileButton.TextAlign")));
			this.ExportProfileButton.TextImageRelation = ((TextImageRelation)(wwr.GetObject("ExportProfileButton.TextImageRelation")));
			this.ExportProfileButton.Click += new EventHandler(ExportProfileButtonClick);
			// 
			// ProfileListBox
			// 
			this.ProfileListBox.AccessibleDescription = null;
			this.ProfileListBox.AccessibleName = null;
			this.ProfileListBox.Anchor = ((AnchorStyles)(wwr.GetObject("ProfileListBox.Anchor")));
			this.ProfileListBox.BackgroundImage = null;
			this.ProfileListBox.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("ProfileListBox.BackgroundImageLayout")));
			this.ProfileListBox.ColumnWidth = ((int)(wwr.GetObject("ProfileListBox.ColumnWidth")));
			this.ProfileListBox.Dock = ((DockStyle)(wwr.GetObject("ProfileListBox.Dock")));
			this.ProfileListBox.Font = null;
			this.ProfileListBox.HorizontalExtent = ((int)(wwr.GetObject("ProfileListBox.HorizontalExtent")));
			this.ProfileListBox.HorizontalScrollbar = ((bool)(wwr.GetObject("ProfileListBox.HorizontalScrollbar")));
			this.ProfileListBox.ImeMode = ((ImeMode)(wwr.GetObject("ProfileListBox.ImeMode")));
			this.ProfileListBox.IntegralHeight = ((bool)(wwr.GetObject("ProfileListBox.IntegralHeight")));
			this.ProfileListBox.ItemHeight = ((int)(wwr.GetObject("ProfileListBox.ItemHeight")));
			this.ProfileListBox.Location = ((Point)(wwr.GetObject("ProfileListBox.Location")));
			this.ProfileListBox.Name = "ProfileListBox";
			this.ProfileListBox.RightToLeft = ((RightToLeft)(wwr.GetObject("ProfileListBox.RightToLeft")));
			this.ProfileListBox.ScrollAlwaysVisible = ((bool)(wwr.GetObject("ProfileListBox.ScrollAlwaysVisible")));
			this.ProfileListBox.Size = ((Size)(wwr.GetObject("ProfileListBox.Size")));
			this.ProfileListBox.TabIndex = ((int)(wwr.GetObject("ProfileListBox.TabIndex")));
			this.ProfileListBox.SelectedIndexChanged += new EventHandler(ProfileListBoxSelectedIndexChanged);
			// 
			// NewProfileButton
			// 
			this.NewProfileButton.AccessibleDescription = null;
			this.NewProfileButton.AccessibleName = null;
			this.NewProfileButton.Anchor = ((AnchorStyles)(wwr.GetObject("NewProfileButton.Anchor")));
			this.NewProfileButton.AutoSize = ((bool)(wwr.GetObject("NewProfileButton.AutoSize")));
			this.NewProfileButton.AutoSizeMode = ((AutoSizeMode)(wwr.GetObject("NewProfileButton.AutoSizeMode")));
			this.NewProfileButton.BackgroundImage = null;
			this.NewProfileButton.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("NewProfileButton.BackgroundImageLayout")));
			this.NewProfileButton.Dock = ((DockStyle)(wwr.GetObject("NewProfileButton.Dock")));
			this.NewProfileButton.FlatStyle = ((FlatStyle)(wwr.GetObject("NewProfileButton.FlatStyle")));
			this.NewProfileButton.Font = null;
			this.NewProfileButton.ImageAlign = ((ContentAlignment)(wwr.GetObject("NewProfileButton.ImageAlign")));
			this.NewProfileButton.ImageIndex = ((int)(wwr.GetObject("NewProfileButton.ImageIndex")));
			this.NewProfileButton.ImageKey = wwr.GetString("NewProfileButton.ImageKey");
			this.NewProfileButton.ImeMode = ((ImeMode)(wwr.GetObject("NewProfileButton.ImeMode")));
			this.NewProfileButton.Location = ((Point)(wwr.GetObject("NewProfileButton.Location")));
			this.NewProfileButton.Name = "NewProfileButton";
			this.NewProfileButton.RightToLeft = ((RightToLeft)(wwr.GetObject("NewProfileButton.RightToLeft")));
			this.NewProfileButton.Size = ((Size)(wwr.GetObject("NewProfileButton.Size")));
			this.NewProfileButton.TabIndex = ((int)(wwr.GetObject("NewProfileButton.TabIndex")));
			this.NewProfileButton.Text = wwr.GetString("NewProfileButton.Text");
			this.NewProfileButton.TextAlign = ((ContentAlignment)(wwr.GetObject("NewProfileButton.TextAlign")));
			this.NewProfileButton.TextImageRelation = ((TextImageRelation)(wwr.GetObject("NewProfileButton.TextImageRelation")));
			this.NewProfileButton.Click += new EventHandler(NewProfileButtonClick);
			// 
			// HandleProfileButton
			// 
			this.HandleProfileButton.AccessibleDescription = null;
			this.HandleProfileButton.AccessibleName = null;
			this.HandleProfileButton.Anchor = ((AnchorStyles)(wwr.GetObject("HandleProfileButton.Anchor")));
			this.HandleProfileButton.AutoSize = ((bool)(wwr.GetObject("HandleProfileButton.AutoSize")));
			this.HandleProfileButton.AutoSizeMode = ((AutoSizeMode)(wwr.GetObject("HandleProfileButton.AutoSizeMode")));
			this.HandleProfileButton.BackgroundImage = null;
			this.HandleProfileButton.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("HandleProfileButton.BackgroundImageLayout")));
			this.HandleProfileButton.Dock = ((DockStyle)(wwr.GetObject("HandleProfileButton.Dock")));
			this.HandleProfileButton.Enabled = ((bool)(wwr.GetObject("HandleProfileButton.Enabled")));
			this.HandleProfileButton.FlatStyle = ((FlatStyle)(wwr.GetObject("HandleProfileButton.FlatStyle")));
			this.HandleProfileButton.Font = null;
			this.HandleProfileButton.ImageAlign = ((ContentAlignment)(wwr.GetObject("HandleProfileButton.ImageAlign")));
			this.HandleProfileButton.ImageIndex = ((int)(wwr.GetObject("HandleProfileButton.ImageIndex")));
			this.HandleProfileButton.ImageKey = wwr.GetString("HandleProfileButton.ImageKey");
			this.HandleProfileButton.ImeMode = ((ImeMode)(wwr.GetObject("HandleProfileButton.ImeMode")));
			this.HandleProfileButton.Location = ((Point)(wwr.GetObject("HandleProfileButton.Location")));
			this.HandleProfileButton.Name = "HandleProfileButton";
			this.HandleProfileButton.RightToLeft = ((RightToLeft)(wwr.GetObject("HandleProfileButton.RightToLeft")));
			this.HandleProfileButton.Size = ((Size)(wwr.GetObject("HandleProfileButton.Size")));
			this.HandleProfileButton.TabIndex = ((int)(wwr.GetObject("HandleProfileButton.TabIndex")));
			this.HandleProfileButton.Text = wwr.GetString("HandleProfileButton.Text");
			this.HandleProfileButton.TextAlign = ((ContentAlignment)(wwr.GetObject("HandleProfileButton.TextAlign")));
			this.HandleProfileButton.TextImageRelation = ((TextImageRelation)(wwr.GetObject("HandleProfileButton.TextImageRelation")));
			this.HandleProfileButton.Click += new EventHandler(HandleProfileButtonClick);
			// 
			// EraseProfileButton
			// 
			this.EraseProfileButton.AccessibleDescription = null;
			this.EraseProfileButton.AccessibleName = null;
			this.EraseProfileButton.Anchor = ((AnchorStyles)(wwr.GetObject("EraseProfileButton.Anchor")));
			this.EraseProfileButton.AutoSize = ((bool)(wwr.GetObject("EraseProfileButton.AutoSize")));
			this.EraseProfileButton.AutoSizeMode = ((AutoSizeMode)(wwr.GetObject("EraseProfileButton.AutoSizeMode")));
			this.EraseProfileButton.BackgroundImage = null;
			this.EraseProfileButton.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("EraseProfileButton.BackgroundImageLayout")));
			this.EraseProfileButton.Dock = ((DockStyle)(wwr.GetObject("EraseProfileButton.Dock")));
			this.EraseProfileButton.Enabled = ((bool)(wwr.GetObject("EraseProfileButton.Enabled")));
			this.EraseProfileButton.FlatStyle = ((FlatStyle)(wwr.GetObject("EraseProfileButton.FlatStyle")));
			this.EraseProfileButton.Font = null;
			this.EraseProfileButton.ImageAlign = ((ContentAlignment)(wwr.GetObject("EraseProfileButton.ImageAlign")));
			this.EraseProfileButton.ImageIndex = ((int)(wwr.GetObject("EraseProfileButton.ImageIndex")));
			this.EraseProfileButton.ImageKey = wwr.GetString("EraseProfileButton.ImageKey");
			this.EraseProfileButton.ImeMode = ((ImeMode)(wwr.GetObject("EraseProfileButton.ImeMode")));
			this.EraseProfileButton.Location = ((Point)(wwr.GetObject("EraseProfileButton.Location")));
			this.EraseProfileButton.Name = "EraseProfileButton";
			this.EraseProfileButton.RightToLeft = ((RightToLeft)(wwr.GetObject("EraseProfileButton.RightToLeft")));
			this.EraseProfileButton.Size = ((Size)(wwr.GetObject("EraseProfileButton.Size")));
			this.EraseProfileButton.TabIndex = ((int)(wwr.GetObject("EraseProfileButton.TabIndex")));
			this.EraseProfileButton.Text = wwr.GetString("EraseProfileButton.Text");
			this.EraseProfileButton.TextAlign = ((ContentAlignment)(wwr.GetObject("EraseProfileButton.TextAlign")));
			this.EraseProfileButton.TextImageRelation = ((TextImageRelation)(wwr.GetObject("EraseProfileButton.TextImageRelation")));
			this.EraseProfileButton.Click += new EventHandler(EraseProfileButtonClick);
			// 
			// LoginAsButton
			// 
			this.LoginAsButton.AccessibleDescription = null;
			this.LoginAsButton.AccessibleName = null;
			this.LoginAsButton.AutoSize = ((bool)(wwr.GetObject("LoginAsButton.AutoSize")));
			this.LoginAsButton.AutoSizeMode = ((AutoSizeMode)(wwr.GetObject("LoginAsButton.AutoSizeMode")));
			this.LoginAsButton.BackgroundImage = null;
			this.LoginAsButton.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("LoginAsButton.BackgroundImageLayout")));
			this.LoginAsButton.Dock = ((DockStyle)(wwr.GetObject("LoginAsButton.Dock")));
			this.LoginAsButton.Enabled = ((bool)(wwr.GetObject("LoginAsButton.Enabled")));
			this.LoginAsButton.FlatStyle = ((FlatStyle)(wwr.GetObject("LoginAsButton.FlatStyle")));
			this.LoginAsButton.Font = null;
			this.LoginAsButton.ImageAlign = ((ContentAlignment)(wwr.GetObject("LoginAsButton.ImageAlign")));
			this.LoginAsButton.ImageIndex = ((int)(wwr.GetObject("LoginAsButton.ImageIndex")));
			this.LoginAsButton.ImageKey = wwr.GetString("LoginAsButton.ImageKey");
			this.LoginAsButton.ImeMode = ((ImeMode)(wwr.GetObject("LoginAsButton.ImeMode")));
			this.LoginAsButton.Location = ((Point)(wwr.GetObject("LoginAsButton.Location")));
			this.LoginAsButton.Name = "LoginAsButton";
			this.LoginAsButton.RightToLeft = ((RightToLeft)(wwr.GetObject("LoginAsButton.RightToLeft")));
			this.LoginAsButton.Size = ((Size)(wwr.GetObject("LoginAsButton.Size")));
			this.LoginAsButton.TabIndex = ((int)(wwr.GetObject("LoginAsButton.TabIndex")));
			this.LoginAsButton.Text = wwr.GetString("LoginAsButton.Text");
			this.LoginAsButton.TextAlign = ((ContentAlignment)(wwr.GetObject("LoginAsButton.TextAlign")));
			this.LoginAsButton.TextImageRelation = ((TextImageRelation)(wwr.GetObject("LoginAsButton.TextImageRelation")));
			this.LoginAsButton.Click += new EventHandler(LoginAsButtonClick);
			// 
			// ProfileManagerFormClass
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.AutoScaleBaseSize = ((Size)(wwr.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(wwr.GetObject("$this.AutoScroll")));
			this.AutoSize = ((bool)(wwr.GetObject("$this.AutoSize")));
			this.AutoSizeMode = ((AutoSizeMode)(wwr.GetObject("$this.AutoSizeMode")));
			this.BackgroundImage = null;
			this.BackgroundImageLayout = ((ImageLayout)(wwr.GetObject("$this.BackgroundImageLayout")));
			this.ClientSize = ((Size)(wwr.GetObject("$this.ClientSize")));
			this.Controls.Add(this.LoginAsButton);
			this.Controls.Add(this.HandleProfileButton);
			this.Controls.Add(this.ExportProfileButton);
			this.Controls.Add(this.ImportProfileButton);
			this.Controls.Add(this.EraseProfileButton);
			this.Controls.Add(this.NewProfileButton);
			this.Controls.Add(this.ProfileListBox);
			this.Font = null;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.ImeMode = ((ImeMode)(wwr.GetObject("$this.ImeMode")));
			this.Location = ((Point)(wwr.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((Size)(wwr.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.Name = "ProfileManagerFormClass";
			this.RightToLeft = ((RightToLeft)(wwr.GetObject("$this.RightToLeft")));
			this.RightToLeftLayout = ((bool)(wwr.GetObject("$this.RightToLeftLayout")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((FormStartPosition)(wwr.GetObject("$this.StartPosition")));
			this.Text = wwr.GetString("Desktop.ProfileManagerFormClassTitle.Text");
			this.ResumeLayout(false);
		}

		private void OkButtonClick(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Keeps the erase, export, edit and login buttons enabled together only while a real item
		/// is selected.
		/// </summary>
		private void ProfileListBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// -1 means no selection, which is also the state after Items.Clear(); the upper-bound
			// test also disables the buttons for an index past the last item.
			if (ProfileListBox.SelectedIndex.Equals(-1) || ProfileListBox.SelectedIndex > ProfileListBox.Items.Count - 1)
			{
				EraseProfileButton.Enabled = false;
				ExportProfileButton.Enabled = false;
				HandleProfileButton.Enabled = false;
				LoginAsButton.Enabled = false;
			}
			else
			{
				EraseProfileButton.Enabled = true;
				ExportProfileButton.Enabled = true;
				HandleProfileButton.Enabled = true;
				LoginAsButton.Enabled = true;
			}
		}

		private void ExportProfileButtonClick(object sender, EventArgs e)
		{
			FolderBrowserDialog     fbd = new FolderBrowserDialog();
			if (fbd.ShowDialog().Equals(DialogResult.OK))
			{
				string    SrcPath;
				string    DestPath;
				try
				{
					// Source and target share the file name, so profile "work" is copied as
					// work.xml into the chosen folder. This File.Copy does not overwrite, so an
					// existing work.xml there leads to the error message.
					SrcPath = XmlFileStorePath + Path.DirectorySeparatorChar + ProfileListBox.SelectedItem.ToString()+ ".xml";
					DestPath = fbd.SelectedPath + Path.DirectorySeparatorChar + ProfileListBox.SelectedItem.ToString() + ".xml";
					File.Copy(SrcPath, DestPath);
				}
				catch (Exception)
				{
					// nothing to do here, if this goes wrong there goes everything at all
					WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
					MessageBox.Show(wwr.GetString("ProfileManager.ProfileExportError.Text"), wwr.GetString("ProfileManager.ProfileExportError.Title"),
					                MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void EraseProfileButtonClick(object sender, EventArgs e)
		{
			WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
			// Refuses to delete the profile named in the configuration while the session reports
			// being logged in; any other profile, or the active one when logged out, goes on to
			// the confirmation.
			if (MainForm.WebweaverConfiguration.Profile.Equals(ProfileListBox.SelectedItem.ToString()) &&
			    MainForm.ServerAuthentification.IsInSystem.Equals(true))
			{
				MessageBox.Show(wwr.GetString("ProfileManagar.ActiveProfileCannotDelete.Text"), wwr.GetString("ProfileManagar.ActiveProfileCannotDelete.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (MessageBox.Show(wwr.GetString("ProfileManager.EraseProfile.Text"), wwr.GetString("ProfileManager.EraseProfile.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
			{
				try
				{
					File.Delete(XmlFileStorePath + Path.DirectorySeparatorChar +
					            ProfileListBox.SelectedItem.ToString() + ".xml");
				}
				catch (Exception)
				{
					MessageBox.Show(wwr.GetString("ProfileManager.ProfileFailure.Text"), wwr.GetString("ProfileManager.ProfilesFailure.Title"),
					                MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			// Reached after a delete and also after the user answers No. Clearing drops the
			// selection, so the four buttons are disabled once the folder has been scanned again.
			ProfileListBox.Items.Clear();
			// re-read the profile files for update of data
			try
			{
				int             i       = 0;
				foreach (string sFile in Directory.GetFiles(XmlFileStorePath))
				{
					FileInfo    fi      = new FileInfo(sFile);
					if (fi.Extension.Equals(".xml"))
					{
						ProfileListBox.Items.Insert(i, fi.Name.Substring(0, fi.Name.Length - 4));
						i++;
					}
				}

				HandleProfileButton.Enabled = false;
				EraseProfileButton.Enabled = false;
				ExportProfileButton.Enabled = false;
				LoginAsButton.Enabled = false;
			}
			catch (Exception)
			{
				// nothing to do here, if this goes wrong there goes everything at all
				wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
				MessageBox.Show(wwr.GetString("ProfileManager.ProfileFailure.Text"), wwr.GetString("ProfileManager.ProfilesFailure.Title"));
			}
		}

		/// <summary>
		/// In portable mode a chooser dialog may lead to a bulk import from a folder via
		/// ImportProfilesFromPath. Otherwise, or when that chooser selects neither folder option,
		/// one file is picked, validated and copied into XmlFileStorePath.
		/// </summary>
		private void ImportProfileButtonClick(object sender, EventArgs e)
		{
			WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));

			if (MainForm.WebweaverConfiguration.IsPortable.Equals(true))
			{
				ChooseProfileImportMethodForPortableForm choosePorfile = new ChooseProfileImportMethodForPortableForm(this);
				choosePorfile.BringToFront();
				choosePorfile.TopMost = true;
				// Cancelling the chooser ends the import. An OK with neither the local radio
				// button nor the own-path check box set falls through to the single-file dialog
				// below.
				if (choosePorfile.ShowDialog().Equals(DialogResult.OK))
				{
					// check for match in installtion directory
					if (choosePorfile.CheckForLocalInstalledProfilesRadioButton.Checked.Equals(true))
					{
						string ProfilePath = "";

						// use standard path ?
						if (choosePorfile.UseStandardProfilePathCheckBox.Checked.Equals(true))
						{
							// windows standard path ?

							if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
							{
								// Uses a fixed profiles folder under the user's application data
								// directory on Windows; if it is missing, a message is shown and
								// the import stops.
								ProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+Path.DirectorySeparatorChar+
								              "RendaVio GmbH"+Path.DirectorySeparatorChar+"WebWeaver Desktop"+Path.DirectorySeparatorChar+"profiles";
								if (! Directory.Exists(ProfilePath))
								{
									// nohing to do here
									wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
									MessageBox.Show(wwr.GetString("ProfileManager.NoStandardProfilePathFound.Text"),
									                wwr.GetString("ProfileManager.NoStandardProfilePathFound.Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}

							// unix standard path ?
							if (! MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
							{
								// On other systems the standard folder is the same one this form
								// lists, built with the same '/' join as in the constructor.
								ProfilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath+"/profiles";
								if (! Directory.Exists(ProfilePath))
								{
									// nohing to do here
									wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
									MessageBox.Show(wwr.GetString("ProfileManager.NoStandardProfilePathFound.Text"),
									                wwr.GetString("ProfileManager.NoStandardProfilePathFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}
						}
						else // use own path ?
						{
							ProfilePath = choosePorfile.OwnFolderTextBox.Text;
							if (! Directory.Exists(ProfilePath))
							{
								// nohing to do here
								wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
								MessageBox.Show(wwr.GetString("ProfileManager.NoCorrectProfilePathEntered.Text"),
								                wwr.GetString("ProfileManager.NoCorrectProfilePathEntered.Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}

						// now read the profiles from given path
						ImportProfilesFromPath(ProfilePath);
						// Returns so that the single-file dialog below is not shown as well.
						return;
					}
					else
					{
						// use own path for reading profiles
						if (choosePorfile.OwnProfilePathCheckBox.Checked.Equals(true))
						{
							string    OwnProfilePath = choosePorfile.OwnFolderTextBox.Text;

							// is the path valid ?
							if (! Directory.Exists(OwnProfilePath))
							{
								// nohing to do here
								wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
								MessageBox.Show(wwr.GetString("ProfileManager.WrongProfileDirectorySet.Text"), wwr.GetString("ProfileManager.WrongProfileDirectorySet.Title"),
								                MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							// now read the profiles from path
							ImportProfilesFromPath(OwnProfilePath);
							return;
						}
					}
				}
				else
				{
					return;
				}
			}

			// Single-file import, reached when not portable or when the portable chooser picked
			// neither folder option.
			OpenFileDialog ofd = new OpenFileDialog();
			// start the import in the user's documents folder
			ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			ofd.Filter = "WebWeaver Desktop Profildateien (*.xml) |*.xml";

			// if user has selected a file
			if (ofd.ShowDialog().Equals(DialogResult.OK))
			{
				if (! ofd.FileName.Equals(""))
				{
					string       ProfileFile = ofd.FileName;
					String       ShortProfileFileName;
					// check if profile is already existant
					for (int i = 0; i <= ProfileListBox.Items.Count - 1; i++)
					{
						// Takes the part after the last separator and drops four characters:
						// "C:\docs\work.xml" gives "work", which is compared with each listed
						// name.
						ShortProfileFileName = ProfileFile.Substring(ProfileFile.LastIndexOf(Path.DirectorySeparatorChar) + 1);
						ShortProfileFileName = ShortProfileFileName.Remove(ShortProfileFileName.Length - 4);

						if (ShortProfileFileName.Equals(ProfileListBox.Items[i].ToString()))
						{
							// Answering No cancels the import; Yes goes on, and the copy below
							// then replaces the local file.
							if (MessageBox.Show(wwr.GetString("ProfileManager.ImportedProflieStillThere.Text"), wwr.GetString("ProfileManager.ImportedProfileStillThere.Title"),
							                    MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.No))
							{
								return;
							}
						}
					}

					// check for a corret WebWeaver profile file
					if (CheckForCorrectWebweaverProfileFile(ProfileFile).Equals(true))
					{
						// now copy the profile to local config directory
						try
						{
							string    FileName = ProfileFile.Substring(ProfileFile.LastIndexOf(Path.DirectorySeparatorChar));
							string    DestFile = XmlFileStorePath + Path.DirectorySeparatorChar + FileName;
							// Overwrite is true, so a confirmed duplicate replaces the existing
							// local profile instead of throwing.
							File.Copy(ProfileFile, DestFile, true);

							// refresh the profilelistbox
							ProfileListBox.Items.Clear();
							// re-read the profile files for update of data
							int        i = 0;
							foreach (string sFile in Directory.GetFiles(XmlFileStorePath))
							{
								FileInfo fi = new FileInfo(sFile);
								if (fi.Extension.Equals(".xml"))
								{
									ProfileListBox.Items.Insert(i, fi.Name.Substring(0, fi.Name.Length - 4));
									i++;
								}
							}

							// The cleared and refilled list has no selection, so the
							// selection-bound buttons are turned off to match.
							HandleProfileButton.Enabled = false;
							EraseProfileButton.Enabled = false;
							ExportProfileButton.Enabled = false;
							LoginAsButton.Enabled = false;
						}
						catch (Exception)
						{
							MessageBox.Show(wwr.GetString("ProfileManager.ProfilesImportFailure.Text"), wwr.GetString("ProfileManager.ProfilesImportFailure.Title"));
						}
					}
					else
					{
						MessageBox.Show(wwr.GetString("ProfileManager.ProfilesImportFailure.Text"), wwr.GetString("ProfileManager.ProfilesImportFailure.Title"));
					}
				}
			}
		}

		/// <summary>
		/// Returns true only if the whole file parses and contains, at any depth, elements with the
		/// local names WebWeaverProfile, ServerName, UserName and Password. Order, nesting and
		/// namespaces are not checked, and any read error gives false.
		/// </summary>
		public bool CheckForCorrectWebweaverProfileFile(string FileName)
		{
			XmlTextReader  xmlr                   = new XmlTextReader(FileName);
			bool           HaveProfileRoot        = false;
			bool           HaveServerNameElement  = false;
			bool           HaveUserNameElement    = false;
			bool           HavePasswordElement    = false;

			// never resolve external entities of the imported file
			xmlr.XmlResolver = null;

			try
			{
				// Each Read moves one node ahead; only element start tags are tested, so text or
				// attributes carrying these names don't count.
				while (xmlr.Read())
				{
					// begin found element
					if (xmlr.NodeType == XmlNodeType.Element)
					{

						// profile root found ?
						if (xmlr.LocalName.Equals("WebWeaverProfile"))
						{
							HaveProfileRoot = true;
						}
						// profile serverpath found ?
						if (xmlr.LocalName.Equals("ServerName"))
						{
							HaveServerNameElement = true;
						}
						// profile username found ?
						if (xmlr.LocalName.Equals("UserName"))
						{
							HaveUserNameElement = true;
						}
						// profile password found ?
						if (xmlr.LocalName.Equals("Password"))
						{
							HavePasswordElement = true;
						}

					}
				}
				xmlr.Close();
			}
			catch (Exception)
			{
				xmlr.Close();
				return false;
			}

			// All four flags must be set; a file missing any one of the elements falls through to
			// false.
			if (HaveProfileRoot)
			{
				if (HaveServerNameElement)
				{
					if (HaveUserNameElement)
					{
						if (HavePasswordElement)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Opens the profile editor without a name, for a new profile; the folder is scanned again
		/// only when the editor returns OK.
		/// </summary>
		private void NewProfileButtonClick(object sender, EventArgs e)
		{
			NewProfileDialogClass    npd = new NewProfileDialogClass();
			npd.TopMost = true;
			if (npd.ShowDialog().Equals(DialogResult.OK))
			{
				// clean and reread profiles
				ProfileListBox.Items.Clear();
				// re-read the profile files for update of data
				try
				{
					int             i       = 0;
					foreach (string sFile in Directory.GetFiles(XmlFileStorePath))
					{
						FileInfo    fi      = new FileInfo(sFile);
						if (fi.Extension.Equals(".xml"))
						{
							ProfileListBox.Items.Insert(i, fi.Name.Substring(0, fi.Name.Length - 4));
							i++;
						}
					}
				}
				catch (Exception)
				{
					// nothing to do here, if this goes wrong there goes everything at all
					WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
					MessageBox.Show(wwr.GetString("ProfileManager.ProfileFailure.Text"), wwr.GetString("ProfileManager.ProfilesFailure.Title"));
				}
			}
		}

		private void HandleProfileButtonClick(object sender, EventArgs e)
		{
			// now call the manage profile dialog with currently selected profile in the manager dialog
			try
			{
				// Passing the selected name opens the editor on that profile; with no selection
				// SelectedItem is null, ToString throws, and the outer catch ends the handler
				// without a message.
				NewProfileDialogClass  npd = new NewProfileDialogClass(ProfileListBox.SelectedItem.ToString());
				npd.TopMost = true;

				if (npd.ShowDialog().Equals(DialogResult.OK))
				{
					// clean and reread profiles
					ProfileListBox.Items.Clear();
					// re-read the profile files for update of data
					try
					{
						int             i       = 0;
						foreach (string sFile in Directory.GetFiles(XmlFileStorePath))
						{
							FileInfo    fi      = new FileInfo(sFile);
							if (fi.Extension.Equals(".xml"))
							{
								ProfileListBox.Items.Insert(i, fi.Name.Substring(0, fi.Name.Length - 4));
								i++;
							}
						}
					}
					catch (Exception)
					{
						// nothing to do here, if this goes wrong there goes everything at all
						WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
						MessageBox.Show(wwr.GetString("ProfileManager.ProfilesFailure.Text"), wwr.GetString("ProfileManager.ProfilesFailure.Title"));
					}
				}
				// deselect the profiles list box and dsiable control buttons to fir up again when the user selects an item from the list box
				ProfileListBox.SelectedIndex = -1;
				// Runs whatever the editor returned. With the selection cleared above, the edit,
				// erase and login buttons stay off until the user selects an item again.
				HandleProfileButton.Enabled = false;
				EraseProfileButton.Enabled = false;
				LoginAsButton.Enabled = false;
			}
			catch (Exception)
			{
				// nothing to do here if selection shows no selected item
			}
		}

		private void LoginAsButtonClick(object sender, EventArgs e)
		{
			// if we kick our self, that does not work !!! Isn't it!
			if (ProfileListBox.SelectedItem != null && MainForm.WebweaverConfiguration.Profile.Equals(ProfileListBox.SelectedItem.ToString()))
			{
				// Picking the profile already active while logged in closes with Cancel, so the
				// caller gets no login request and DoLoginForName keeps its value.
				if (MainForm.ServerAuthentification.IsInSystem.Equals(true))
				{
					DialogResult = DialogResult.Cancel;
					this.Close();
					return;
				}
			}

			// only if something is selected
			if (! ProfileListBox.SelectedIndex.Equals(-1))
			{
				// Yes, together with DoLoginForName, tells the caller which profile to log in as.
				// A double-click with nothing selected does nothing.
				DialogResult = DialogResult.Yes;
				DoLoginForName = ProfileListBox.SelectedItem.ToString();
				this.Close();
			}
		}

		/// <summary>
		/// Collects profile files from a folder, lets ShowImportProfilesForm be confirmed, copies
		/// them into the portable profiles folder and then refreshes the list. Both return paths
		/// give true.
		/// </summary>
		private bool ImportProfilesFromPath(string ProfilePath)
		{
			string[]      tmpOldProfiles = Directory.GetFiles(ProfilePath);
			ArrayList     OldProfiles    = new ArrayList();
			for (int i = 0; i <= tmpOldProfiles.Length - 1; i++)
			{
				// only include files ending with .xml or .wwd
				if (tmpOldProfiles[i].EndsWith(".xml") || tmpOldProfiles[i].EndsWith(".wwd"))
				{
					// EndsWith is case-sensitive here, so only lower-case .xml and .wwd endings
					// are collected, as full paths.
					OldProfiles.Add(tmpOldProfiles[i]);
				}
			}

			// An empty folder only shows an information message; no dialog or copy follows.
			if (OldProfiles.Count.Equals(0))
			{
				WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
				MessageBox.Show(wwr.GetString("ProfileManager.NoProfilesFoundInPath.Text"), wwr.GetString("ProfileManager.NoProfilesFoundInPath.Title"),
				                MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			}

			ShowImportProfilesForm    sipf = new ShowImportProfilesForm(OldProfiles);
			sipf.BringToFront();
			sipf.TopMost = true;
			// Only an OK from the import form starts copying; any other result leaves the files
			// and the list untouched.
			if (sipf.ShowDialog().Equals(DialogResult.OK))
			{
				// Copies go to the profiles folder under PortableConfigPath, while the refresh
				// afterwards scans XmlFileStorePath.
				string      DestPath = MainForm.WebweaverConfiguration.PortableConfigPath+Path.DirectorySeparatorChar+"profiles";
				// import selected profiles
				for (int i = 0; i <= OldProfiles.Count - 1; i ++)
				{
					try
					{
						// This File.Copy does not overwrite, so a file of the same name in the
						// target throws; the catch reports it and the loop goes on with the next
						// file.
						File.Copy(OldProfiles[i].ToString(), DestPath+Path.DirectorySeparatorChar+Path.GetFileName(OldProfiles[i].ToString()));
					}
					catch (Exception)
					{
						// nothing here
						WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
						string tmp = wwr.GetString("ProfileManager.CopyError.Text");
						string fn = Path.GetFileName(OldProfiles[i].ToString());
						// Fills %1 in the message with the file name minus its four-character
						// extension: "home.wwd" gives "home".
						fn = fn.Substring(0, fn.Length-4);
						tmp = tmp.Replace("%1", fn);
						MessageBox.Show(tmp, wwr.GetString("ProfileManager.CopyError.Title"),
						                MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				// update profile list
				ProfileListBox.Items.Clear();
				// re-read the profile files for update of data
				try
				{
					int             i       = 0;
					foreach (string sFile in Directory.GetFiles(XmlFileStorePath))
					{
						FileInfo    fi      = new FileInfo(sFile);
						if (fi.Extension.Equals(".xml"))
						{
							ProfileListBox.Items.Insert(i, fi.Name.Substring(0, fi.Name.Length - 4));
							i++;
						}
					}
				}
				catch (Exception)
				{
					// nothing to do here, if this goes wrong there goes everything at all
					WebweaverResourcesClass wwr = new WebweaverResourcesClass(typeof (ProfileManagerFormClass));
					MessageBox.Show(wwr.GetString("ProfileManager.ProfilesFailure.Text"), wwr.GetString("ProfileManager.ProfilesFailure.Title"));
				}
			}
			return true;
		}
	}
}
