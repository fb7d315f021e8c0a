/*
 * Asks the user, when another instance of the application is already running, whether this
 * instance should start under its own profile or with the standard start settings. The constructor
 * builds the controls, swaps their texts for translated resources and fills the login list from
 * the unlocked .xml files in the shared configuration's profiles folder. OK loads the chosen
 * profile into MainForm.WebweaverConfiguration and may move the new window. Cancel, or OK on an
 * empty list, ends the process with exit code 1. The new-profile button runs the same folder scan
 * again after the profile dialog and selects the new profile.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Webweaver
{
	/// <summary>
	/// Dialog der angezeigt wird wenn Webweaver Desktop bereits gestartet ist.
	/// </summary>
	public class AnotherWebWeaverDesktopApplicationIsStartedForm : Form
	{
		private Label MainLabel;
		private RadioButton UseOwnSettingsForInstanceRadioButton;
		private Label LoginLabel;
		/// <summary>
		/// Holds profile names without the .xml extension; the OK handler passes the selected text
		/// straight to GetUserProfile as the profile name.
		/// </summary>
		private ComboBox LoginComboBox;
		private CheckBox ChangeWebWeaverPositionCheckBox;
		private GroupBox OwnSettingsGroupBox;
		private RadioButton NormalStartRadioButton;
		private Button OKButton;
		private Button DismissButton;
		private Button NewProfileButton;


		public AnotherWebWeaverDesktopApplicationIsStartedForm()
		{
			// Must run first because it creates every control; the translated texts below then
			// overwrite the German designer defaults.
			InitializeComponent();

			//Übersetzungsanpassungen
			WebweaverResourcesClass _WebweaverResources = new WebweaverResourcesClass(typeof(AnotherWebWeaverDesktopApplicationIsStartedForm));

			this.MainLabel.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.MainLabel.Text"));
			this.UseOwnSettingsForInstanceRadioButton.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.UseOwnSettingsForInstanceRadioButton.Text"));
			this.OwnSettingsGroupBox.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.OwnSettingsGroupBox.Text"));
			this.LoginLabel.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.LoginLabel.Text"));
			this.NewProfileButton.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.NewProfileButton.Text"));
			this.ChangeWebWeaverPositionCheckBox.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.ChangeWebweaverPositionCheckBox.Text"));
			this.NormalStartRadioButton.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.NormalStartRadioButton.Text"));
			// The OK and Cancel texts use shared keys without the form prefix.
			this.OKButton.Text = (_WebweaverResources.GetString("OKButton.Text"));
			this.DismissButton.Text = (_WebweaverResources.GetString("DismissButton.Text"));
			this.Text = (_WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedFormTitle.Text"));

			// myCount is the insert position, so entries are appended in directory order and only
			// put in order by Sorted afterwards.
			int myCount=0;
			try
            {
                //alle installierten Profile anzeigen
	    		foreach (string file in System.IO.Directory.GetFiles(MainForm.WebweaverConfiguration.ConfigFileStorePath + System.IO.Path.DirectorySeparatorChar + "profiles"))
	        	{
	        		FileInfo MyFile = new FileInfo(file);
	        		// The extension test is case-sensitive, so a file named Alice.XML is not
	        		// listed.
	        		if (MyFile.Extension.Equals(".xml"))
	        		{
	        			// A profile is listed only when FileLockClass.IsLocked returns false for
	        			// its full path.
	        			if(FileLockClass.IsLocked(MyFile.FullName).Equals(false))
	        			{ 
	        				// Drops the last four characters, the ".xml" extension: "alice.xml"
	        				// becomes "alice".
	        				LoginComboBox.Items.Insert(myCount,MyFile.Name.Substring(0,MyFile.Name.Length-4));
	        				myCount++;
	        			}
	        		}
	        	}
	    		LoginComboBox.Sorted = true;
	    		// With no listed profile this throws ArgumentOutOfRangeException, and the empty
	    		// catch leaves the list empty. A missing profiles folder throws earlier from
	    		// GetFiles and ends in the same catch.
	    		LoginComboBox.SelectedIndex = 0;
			}
			catch (Exception)
            {
            }
			
		}
		
		void OKButtonClick(object sender, EventArgs e)
		{
			// NormalStartRadioButton is never read: when it is the checked option, nothing in the
			// configuration changes and the form is only hidden.
			if(UseOwnSettingsForInstanceRadioButton.Checked.Equals(true))
			{
				if (LoginComboBox.Items.Count.Equals(0))
				{
					// Without any profile to log in with, the process ends here with exit code 1.
					Environment.Exit(1);
				}
				// Loads server, user name, password and HTTPS flag of the chosen profile into the
				// shared configuration. Profile is assigned afterwards, so it ends up as the
				// selected name whatever GetUserProfile did to it.
				MainForm.WebweaverConfiguration.GetUserProfile(LoginComboBox.SelectedItem.ToString());
				MainForm.WebweaverConfiguration.Profile = LoginComboBox.SelectedItem.ToString();
				
				if (ChangeWebWeaverPositionCheckBox.Checked.Equals(true))
				{
					MainForm.SetWebWeaverDesktopLocationForNewInstance();
				}

			}
			// Hides instead of closing; the designer gives this button DialogResult OK, which ends
			// a modal ShowDialog with that result.
			this.Hide();
		}
		
		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Hide();
			// Exit code 1 ends the whole process, so the caller of ShowDialog never sees a Cancel
			// result.
			Environment.Exit(1);
		}
		
		void UseOwnSettingsForInstanceRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons are direct children of the form, so checking either one unchecks
			// the other and fires this handler; the profile controls are usable only while own
			// settings is selected.
			if (UseOwnSettingsForInstanceRadioButton.Checked.Equals(true))
			{
				OwnSettingsGroupBox.Enabled = true;
			}
			else
			{
				OwnSettingsGroupBox.Enabled = false;
			}
		}
		
		
		void OwnSettingsGroupBoxEnter(object sender, EventArgs e)
		{

		}
		
		void NewProfileButtonClick(object sender, EventArgs e)
		{
			
			NewProfileDialogClass MyNewProfileDialog = new NewProfileDialogClass();

			// Only a confirmed dialog triggers a rescan; after a cancel the list stays as it was.
			if (MyNewProfileDialog.ShowDialog().Equals(DialogResult.OK))
			{
				int myCount = 0;
	        	try
	        	{
	        		// The list is rebuilt from the folder with the same filter as the constructor
	        		// so the newly written profile file shows up.
	        		LoginComboBox.Items.Clear();
	        		//alle installierten Profile anzeigen
	    			foreach (string file in System.IO.Directory.GetFiles(MainForm.WebweaverConfiguration.ConfigFileStorePath + System.IO.Path.DirectorySeparatorChar + "profiles"))
	        		{
	        			FileInfo MyFile = new FileInfo(file);
	        			if (MyFile.Extension.Equals(".xml"))
	        			{
	        				if(FileLockClass.IsLocked(MyFile.FullName).Equals(false))
	        				{
	        					LoginComboBox.Items.Insert(myCount,MyFile.Name.Substring(0,MyFile.Name.Length-4));
	        					myCount++;
	        				}
	        			}
	        		}
	    			LoginComboBox.Sorted = true;
	    			
					// Selects the entry equal to NewProfileName. If none matches, for example
					// because that file is locked, nothing is selected after the Clear above.
					for (int i = 0; i <= LoginComboBox.Items.Count-1; i++)
					{
						if (LoginComboBox.Items[i].ToString().Equals(MyNewProfileDialog.NewProfileName))
						{
							LoginComboBox.SelectedIndex = i;
						}
					}


				}
				catch(Exception)
				{
        		}
			}
		}


		#region Vom Designer generierter Code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer's component container is released here; the child controls are
			// disposed by the base Form through its Controls collection.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainLabel = new System.Windows.Forms.Label();
			this.UseOwnSettingsForInstanceRadioButton = new System.Windows.Forms.RadioButton();
			this.OwnSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.ChangeWebWeaverPositionCheckBox = new System.Windows.Forms.CheckBox();
			this.LoginComboBox = new System.Windows.Forms.ComboBox();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.NormalStartRadioButton = new System.Windows.Forms.RadioButton();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.NewProfileButton = new System.Windows.Forms.Button();
			this.OwnSettingsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainLabel
			// 
			this.MainLabel.Location = new System.Drawing.Point(21, 19);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(419, 45);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = "WebWeaver Desktop hat festgestellt dass bereits eine andere Instanz auf Ihrem Sys" +
				"tem ausgeführt wird. Für die aktuelle Instanz können eigene Einstellungen defini" +
				"ert werden.";
			// 
			// UseOwnSettingsForInstanceRadioButton
			// 
			this.UseOwnSettingsForInstanceRadioButton.Checked = true;
			this.UseOwnSettingsForInstanceRadioButton.Location = new System.Drawing.Point(21, 77);
			this.UseOwnSettingsForInstanceRadioButton.Name = "UseOwnSettingsForInstanceRadioButton";
			this.UseOwnSettingsForInstanceRadioButton.Size = new System.Drawing.Size(419, 24);
			this.UseOwnSettingsForInstanceRadioButton.TabIndex = 1;
			this.UseOwnSettingsForInstanceRadioButton.TabStop = true;
			this.UseOwnSettingsForInstanceRadioButton.Text = "Eigene Einstellungen für die aktuelle Instanz verwenden";
			this.UseOwnSettingsForInstanceRadioButton.UseVisualStyleBackColor = true;
			this.UseOwnSettingsForInstanceRadioButton.CheckedChanged += new System.EventHandler(this.UseOwnSettingsForInstanceRadioButtonCheckedChanged);
			// 
			// OwnSettingsGroupBox
			// 
			this.OwnSettingsGroupBox.Controls.Add(this.NewProfileButton);
			this.OwnSettingsGroupBox.Controls.Add(this.ChangeWebWeaverPositionCheckBox);
			this.OwnSettingsGroupBox.Controls.Add(this.LoginComboBox);
			this.OwnSettingsGroupBox.Controls.Add(this.LoginLabel);
			this.OwnSettingsGroupBox.Location = new System.Drawing.Point(40, 107);
			this.OwnSettingsGroupBox.Name = "OwnSettingsGroupBox";
			this.OwnSettingsGroupBox.Size = new System.Drawing.Size(400, 103);
			this.OwnSettingsGroupBox.TabIndex = 2;
			this.OwnSettingsGroupBox.TabStop = false;
			this.OwnSettingsGroupBox.Text = "Eigene Einstellungen";
			this.OwnSettingsGroupBox.Enter += new System.EventHandler(this.OwnSettingsGroupBoxEnter);
			// 
			// ChangeWebWeaverPositionCheckBox
			// 
			this.ChangeWebWeaverPositionCheckBox.Checked = true;
			this.ChangeWebWeaverPositionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChangeWebWeaverPositionCheckBox.Location = new System.Drawing.Point(6, 73);
			this.ChangeWebWeaverPositionCheckBox.Name = "ChangeWebWeaverPositionCheckBox";
			this.ChangeWebWeaverPositionCheckBox.Size = new System.Drawing.Size(388, 24);
			this.ChangeWebWeaverPositionCheckBox.TabIndex = 2;
			this.ChangeWebWeaverPositionCheckBox.Text = "Neue Instanz versetzt anzeigen";
			this.ChangeWebWeaverPositionCheckBox.UseVisualStyleBackColor = true;
			// 
			// LoginComboBox
			// 
			this.LoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LoginComboBox.FormattingEnabled = true;
			this.LoginComboBox.Location = new System.Drawing.Point(119, 19);
			this.LoginComboBox.Name = "LoginComboBox";
			this.LoginComboBox.Size = new System.Drawing.Size(270, 21);
			this.LoginComboBox.TabIndex = 1;
			// 
			// LoginLabel
			// 
			this.LoginLabel.Location = new System.Drawing.Point(6, 19);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(107, 23);
			this.LoginLabel.TabIndex = 0;
			this.LoginLabel.Text = "Login als";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NormalStartRadioButton
			// 
			this.NormalStartRadioButton.Location = new System.Drawing.Point(21, 216);
			this.NormalStartRadioButton.Name = "NormalStartRadioButton";
			this.NormalStartRadioButton.Size = new System.Drawing.Size(419, 24);
			this.NormalStartRadioButton.TabIndex = 3;
			this.NormalStartRadioButton.TabStop = true;
			this.NormalStartRadioButton.Text = "Standardstarteinstellungen für diese Instanz übernehmen";
			this.NormalStartRadioButton.UseVisualStyleBackColor = true;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(67, 246);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(103, 23);
			this.OKButton.TabIndex = 4;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(295, 246);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(103, 23);
			this.DismissButton.TabIndex = 5;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// NewProfileButton
			// 
			this.NewProfileButton.Location = new System.Drawing.Point(271, 46);
			this.NewProfileButton.Name = "NewProfileButton";
			this.NewProfileButton.Size = new System.Drawing.Size(118, 23);
			this.NewProfileButton.TabIndex = 3;
			this.NewProfileButton.Text = "Neues Profil";
			this.NewProfileButton.UseVisualStyleBackColor = true;
			this.NewProfileButton.Click += new System.EventHandler(this.NewProfileButtonClick);
			// 
			// AnotherWebWeaverDesktopApplicationIsStartedForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(454, 284);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.NormalStartRadioButton);
			this.Controls.Add(this.OwnSettingsGroupBox);
			this.Controls.Add(this.UseOwnSettingsForInstanceRadioButton);
			this.Controls.Add(this.MainLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AnotherWebWeaverDesktopApplicationIsStartedForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop Instanz bereits gestartet";
			this.OwnSettingsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
