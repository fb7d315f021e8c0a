/*
 * Lists the user's profiles, which are the .xml files in a profiles folder, and lets the user
 * create, edit, delete, import, export or choose one to log in with. The constructor fills the
 * list box from the folder, and each action that changes files empties the box and reads the
 * folder again, so the list always reflects the disk rather than a cached copy. Selecting an entry
 * enables the per-profile buttons. Login ends the dialog with DialogResult.Yes and stores the
 * chosen name in doLoginForName, which the caller reads after the dialog closes; choosing the
 * active, logged-in profile closes it with Cancel instead.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MideTec;

namespace Webweaver
{
  /// <summary>
  /// Dialog for Profile Management
  /// </summary>
  public class ProfileManager : Form
  {
    /// <summary>
    /// Export, erase, edit and login work on the list box's SelectedItem;
    /// ProfileListBoxSelectedIndexChanged enables them only while a row is selected.
    /// </summary>
    private Button eraseProfileButton;
    private Button handleProfileButton;
    private Button newProfileButton;
    private Button exportProfileButton;
    private Button importProfileButton;
    private ListBox profileListBox;
    private Button LoginAsButton;

    /// <summary>
    /// speichert das letzte Profil, mit welchem sich der Nutzer einloggen wollte.
    /// </summary>
    public string doLoginForName = string.Empty;

    /// <summary>
    /// Folder scanned for profile files; every refresh, delete, export and file-dialog import
    /// builds its paths from it.
    /// </summary>
    private string xmlFileStorePath = string.Empty;

    public ProfileManager()
    {
      // Must run first, because it creates the controls that the following lines subscribe to and
      // relabel.
      this.InitializeComponent();

      // Only the "MacOS" value changes the start position; other systems keep the position loaded
      // from resources.
      if (WebweaverConfigurationClass.osVersion == "MacOS") this.StartPosition = FormStartPosition.CenterScreen;

      //als event registrieren, wenn man auf ein Feld doppelklickt, loggt sich der Benutzer als der angeklickte User ein!
      this.profileListBox.DoubleClick += this.LoginAsButtonClick;

      this.Text = WebweaverResources.GetString("ProfileContextMenuItem.Text");
      this.newProfileButton.Text = WebweaverResources.GetString("NewProfileButton.Text");
      this.handleProfileButton.Text = WebweaverResources.GetString("HandleProfileButton.Text");
      this.eraseProfileButton.Text = WebweaverResources.GetString("EraseProfileButton.Text");
      this.importProfileButton.Text = WebweaverResources.GetString("ImportProfileButton.Text");
      this.exportProfileButton.Text = WebweaverResources.GetString("ExportProfileButton.Text");
      this.LoginAsButton.Text = WebweaverResources.GetString("LoginAsButton.Text");

      // "profiles" is appended without a separator, so this relies on ConfigFileStorePath already
      // ending in one.
      this.xmlFileStorePath = WebweaverConfigurationClass.ConfigFileStorePath + @"profiles";
      try
      {
        // Insert at the running counter appends in the order Directory.GetFiles returns the files,
        // so the list order follows the file system, not the alphabet.
        int profileCounter = 0;
        foreach (string fileName in Directory.GetFiles(this.xmlFileStorePath))
        {
          var fi = new FileInfo(fileName);
          // The extension check is case-sensitive, so "work.XML" is not listed.
          if (fi.Extension == ".xml")
          {
            // Cuts the last four characters to drop ".xml"; for example "work.xml" (length 8)
            // becomes Substring(0, 4) = "work".
            this.profileListBox.Items.Insert(profileCounter, fi.Name.Substring(0, fi.Name.Length - 4));
            profileCounter++;
          }
        }
      }
      catch (Exception ex)
      {
                // A missing or unreadable profiles folder lands here; the dialog still opens, with
                // whatever entries were added before the failure.
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
        MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfileFailure.Text"));
      }
    }

    /// <summary>
    /// Builds the controls and applies size, position and text from the form's resource file under
    /// the given keys; the constructor later overwrites the texts with localized strings. Click and
    /// SelectedIndexChanged handlers are wired here, and the list's DoubleClick is wired in the
    /// constructor.
    /// </summary>
    private void InitializeComponent()
    {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProfileManager));
            this.importProfileButton = new System.Windows.Forms.Button();
            this.exportProfileButton = new System.Windows.Forms.Button();
            this.profileListBox = new System.Windows.Forms.ListBox();
            this.newProfileButton = new System.Windows.Forms.Button();
            this.handleProfileButton = new System.Windows.Forms.Button();
            this.eraseProfileButton = new System.Windows.Forms.Button();
            this.LoginAsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // importProfileButton
            // 
            resources.ApplyResources(this.importProfileButton, "ImportProfileButton");
            this.importProfileButton.Name = "ImportProfileButton";
            this.importProfileButton.Click += new System.EventHandler(this.ImportProfileButtonClick);
            // 
            // exportProfileButton
            // 
            resources.ApplyResources(this.exportProfileButton, "ExportProfileButton");
            this.exportProfileButton.Name = "ExportProfileButton";
            this.exportProfileButton.Click += new System.EventHandler(this.ExportProfileButtonClick);
            // 
            // profileListBox
            // 
            resources.ApplyResources(this.profileListBox, "ProfileListBox");
            this.profileListBox.Name = "ProfileListBox";
            this.profileListBox.SelectedIndexChanged += new System.EventHandler(this.ProfileListBoxSelectedIndexChanged);
            // 
            // newProfileButton
            // 
            resources.ApplyResources(this.newProfileButton, "NewProfileButton");
            this.newProfileButton.Name = "NewProfileButton";
            this.newProfileButton.Click += new System.EventHandler(this.NewProfileButtonClick);
            // 
            // handleProfileButton
            // 
            resources.ApplyResources(this.handleProfileButton, "HandleProfileButton");
            this.handleProfileButton.Name = "HandleProfileButton";
            this.handleProfileButton.Click += new System.EventHandler(this.HandleProfileButtonClick);
            // 
            // eraseProfileButton
            // 
            resources.ApplyResources(this.eraseProfileButton, "EraseProfileButton");
            this.eraseProfileButton.Name = "EraseProfileButton";
            this.eraseProfileButton.Click += new System.EventHandler(this.EraseProfileButtonClick);
            // 
            // LoginAsButton
            // 
            resources.ApplyResources(this.LoginAsButton, "LoginAsButton");
            this.LoginAsButton.Name = "LoginAsButton";
            this.LoginAsButton.Click += new System.EventHandler(this.LoginAsButtonClick);
            // 
            // ProfileManager
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.LoginAsButton);
            this.Controls.Add(this.handleProfileButton);
            this.Controls.Add(this.exportProfileButton);
            this.Controls.Add(this.importProfileButton);
            this.Controls.Add(this.eraseProfileButton);
            this.Controls.Add(this.newProfileButton);
            this.Controls.Add(this.profileListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProfileManager";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

    }
    #region Eventhandling

    private void OkButtonClick(object sender, EventArgs e)
    {
      this.Close();
    }

    private void ProfileListBoxSelectedIndexChanged(object sender, EventArgs e)
    {
      // SelectedIndex is -1 when nothing is selected; the second test also excludes an index
      // beyond the current item count.
      var setEnabled = this.profileListBox.SelectedIndex != -1 && this.profileListBox.SelectedIndex < this.profileListBox.Items.Count;
      this.eraseProfileButton.Enabled = setEnabled;
      this.exportProfileButton.Enabled = setEnabled;
      this.handleProfileButton.Enabled = setEnabled;
      this.LoginAsButton.Enabled = setEnabled;
    }

    private void ExportProfileButtonClick(object sender, EventArgs e)
    {
      var dlg = new FolderBrowserDialog();
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        try
        {
          // Source and target share the same file name, so the exported file keeps the profile's
          // name.
          string sPath = this.xmlFileStorePath + WebweaverResources.directorySeparator + this.profileListBox.SelectedItem.ToString() + ".xml";
          string dPath = dlg.SelectedPath + WebweaverResources.directorySeparator + this.profileListBox.SelectedItem.ToString() + ".xml";

          // Copying without overwrite throws if that file already exists in the chosen folder, and
          // the catch below then reports an export error.
          File.Copy(sPath, dPath);
        }
        catch (Exception ex)
        {
                    System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
          MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfileExportError.Text"), WebweaverResources.GetString("ProfileManager.ProfileExportError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void EraseProfileButtonClick(object sender, EventArgs e)
    {
      // The active profile can only be erased while nobody is logged in; otherwise the method
      // stops before the confirmation and leaves the list untouched.
      if (PriveTix.ConfigurationClass.WebweaverConfiguration.profile == this.profileListBox.SelectedItem.ToString() && PriveTix.ConfigurationClass.SingleServerAuthentification.IsInSystem)
      {
        MessageBox.Show(WebweaverResources.GetString("ProfileManagar.ActiveProfileCannotDelete.Text"), WebweaverResources.GetString("ProfileManagar.ActiveProfileCannotDelete.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      else
      {
        // Answering No skips the delete but still falls through to the refresh below.
        if (MessageBox.Show(WebweaverResources.GetString("ProfileManager.EraseProfile.Text"), WebweaverResources.GetString("ProfileManager.EraseProfile.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          try
          {
            File.Delete(this.xmlFileStorePath + WebweaverResources.directorySeparator + this.profileListBox.SelectedItem + ".xml");
          }
          catch (Exception ex)
          {
                        System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            // A failed delete returns before the refresh, so the list and the button states stay
            // as they were.
            return;
          }
        }
      }
      this.profileListBox.Items.Clear();
      try
      {
        int profileCounter = 0;
        foreach (string fileName in Directory.GetFiles(this.xmlFileStorePath))
        {
          var fi = new FileInfo(fileName);
          if (fi.Extension == ".xml")
          {
            this.profileListBox.Items.Insert(profileCounter, fi.Name.Substring(0, fi.Name.Length - 4));
            profileCounter++;
          }
        }
        // Clearing Items drops the selection, so the per-profile buttons are disabled by hand to
        // match.
        this.handleProfileButton.Enabled = false;
        this.eraseProfileButton.Enabled = false;
        this.exportProfileButton.Enabled = false;
        this.LoginAsButton.Enabled = false;
      }
      catch (Exception ex)
      {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
        MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfileFailure.Text"), WebweaverResources.GetString("ProfileManager.ProfilesFailure.Title"));
      }
    }

    private void ImportProfileButtonClick(object sender, EventArgs e)
    {
      // Portable installations first ask where to import from. If the user picks neither option
      // and confirms, control falls through to the single-file dialog below.
      if (MideTec.WebweaverConfigurationClass.IsPortable)
      {
        ChooseProfileImportMethodForPortable choseDlg = new ChooseProfileImportMethodForPortable(this);
        choseDlg.BringToFront();
        choseDlg.TopMost = true;

        if (choseDlg.ShowDialog() == DialogResult.OK)
        {
          // First mode: import every profile from a local installation, either from its standard
          // per-OS folder or from a folder the user typed.
          if (choseDlg.CheckForLocalInstalledProfilesRadioButton.Checked)
          {
            String checkPath = String.Empty;
            if (choseDlg.UseStandardProfilePathCheckBox.Checked)
            {
              if (WebweaverConfigurationClass.osVersion == "Windows")
              {
                // The standard folder on Windows is a fixed subfolder of the roaming
                // application-data folder.
                checkPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + WebweaverResources.directorySeparator + @"RendaVio GmbH" + Path.DirectorySeparatorChar + "WebWeaver Desktop" + Path.DirectorySeparatorChar + "profiles";

                if (!Directory.Exists(checkPath))
                {
                  MessageBox.Show(WebweaverResources.GetString("ProfileManager.NoStandardProfilePathFound.Text"), WebweaverResources.GetString("ProfileManager.NoStandardProfilePathFound.Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return;
                }
              }
              else if (WebweaverConfigurationClass.osVersion == "UNIX" || WebweaverConfigurationClass.osVersion == "MacOS")
              {
                // On "UNIX" and "MacOS" the same lookup uses a different fixed subfolder under
                // application data. Any other osVersion leaves checkPath empty.
                checkPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/RendaVio/profiles";

                if (!Directory.Exists(checkPath))
                {
                  MessageBox.Show(WebweaverResources.GetString("ProfileManager.NoStandardProfilePathFound.Text"), WebweaverResources.GetString("ProfileManager.NoStandardProfilePathFound.Títle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return;
                }
              }
            }
            else
            {
              checkPath = choseDlg.OwnFolderTextBox.Text;

              if (!Directory.Exists(checkPath))
              {
                MessageBox.Show(WebweaverResources.GetString("ProfileManager.NoCorrectProfilePathEntered.Text"), WebweaverResources.GetString("ProfileManager.NoCorrectProfilePathEntered.Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
              }
            }

            //Profile importieren
            ImportProfilesFromPath(checkPath);
            return;
          }
          else if (choseDlg.OwnProfilePathCheckBox.Checked)
          {
            String checkPath = choseDlg.OwnFolderTextBox.Text;

            if (!Directory.Exists(checkPath))
            {
              MessageBox.Show(WebweaverResources.GetString("ProfileManager.WrongProfileDirectorySet.Text"), WebweaverResources.GetString("ProfileManager.WrongProfileDirectorySet.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }

            //Profile importieren
            ImportProfilesFromPath(checkPath);
            return;
          }
        }
        else
        {
          return;
        }
      }

      //In die WebWeaver-Installation

      OpenFileDialog openDlg = new OpenFileDialog();
      openDlg.InitialDirectory = Environment.SpecialFolder.Personal.ToString();
      openDlg.Filter = "WebWeaver Desktop Profildateien (*.xml) |*.xml";

      if (openDlg.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(openDlg.FileName))
      {
        // Non-portable installs, and portable ones where neither mode was chosen, import a single
        // file picked here.
        String fileName = openDlg.FileName;

        //gucken, ob Profil schon da ist!
        for (int i = 0; i < profileListBox.Items.Count; i++)
        {
          // Takes the file name after the last separator and removes its last four characters;
          // "C:\x\home.xml" gives "home". The value does not depend on i, so it is the same on
          // every pass.
          string checkName = fileName.Substring(fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
          checkName = checkName.Remove(checkName.Length - 4);

          // A name match asks whether to continue; No aborts the import, while Yes goes on and
          // overwrites the existing file, because the copy below uses overwrite true.
          if (checkName == profileListBox.Items[i].ToString())
          {
            if (MessageBox.Show(WebweaverResources.GetString("ProfileManager.ImportedProflieStillThere.Text"), WebweaverResources.GetString("ProfileManager.ImportedProfileStillThere.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
              return;
          }
        }

        //Gucken, ob es sich um das richtige XML-File handelt
        if (CheckForCorrectWebweaverProfileFile(fileName))
        {
          try
          {
            // LastIndexOf is used with the separator itself, so shortFileName keeps that leading
            // separator, and it is copied into the profiles folder under the same file name.
            string shortFileName = fileName.Substring(fileName.LastIndexOf(WebweaverResources.directorySeparator));
            string destFile = this.xmlFileStorePath + WebweaverResources.directorySeparator + shortFileName;

            File.Copy(fileName, destFile, true);

            // Clears and rebuilds the list from disk so the imported profile shows up, then
            // disables the per-profile buttons because the selection is gone.
            this.profileListBox.Items.Clear();
            int profileCounter = 0;
            foreach (string folderFileName in Directory.GetFiles(this.xmlFileStorePath))
            {
              var fi = new FileInfo(folderFileName);
              if (fi.Extension == ".xml")
              {
                this.profileListBox.Items.Insert(profileCounter, fi.Name.Substring(0, fi.Name.Length - 4));
                profileCounter++;
              }
            }

            this.handleProfileButton.Enabled = false;
            this.eraseProfileButton.Enabled = false;
            this.exportProfileButton.Enabled = false;
            this.LoginAsButton.Enabled = false;
          }
          catch (Exception ex)
          {
                          System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfilesImportFailure.Text"), WebweaverResources.GetString("ProfileManager.ProfilesImportFailure.Title"));
          }
        }
        else
        {
          MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfilesImportFailure.Text"), WebweaverResources.GetString("ProfileManager.ProfilesImportFailure.Title"));
        }
      }
    }

    /// <summary>
    /// Returns true only if the file contains at least one element with each of the local names
    /// WebWeaverProfile, ServerName, UserName and Password. Their nesting and order are not
    /// checked, so a file with those four elements anywhere passes. Malformed XML, or a file that
    /// cannot be opened, makes Read throw, and the method returns false.
    /// </summary>
    public bool CheckForCorrectWebweaverProfileFile(string fileName)
    {
      bool webWeaverProfile = false;
      bool serverName = false;
      bool userName = false;
      bool password = false;

      XmlTextReader reader = new XmlTextReader(fileName);
      // With no resolver, the reader does not fetch external DTDs or entities the file refers to.
      reader.XmlResolver = null;

      try
      {
        while (reader.Read())
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (reader.LocalName == "WebWeaverProfile") webWeaverProfile = true;
            if (reader.LocalName == "ServerName") serverName = true;
            if (reader.LocalName == "UserName") userName = true;
            if (reader.LocalName == "Password") password = true;
          }
        }
        reader.Close();
      }
      catch (Exception ex)
      {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
        return false;
      }
      // All four flags must be set; for example, a file that lacks a Password element returns
      // false even if the other three are present.
      return webWeaverProfile && serverName && userName && password;
    }

    private void NewProfileButtonClick(object sender, EventArgs e)
    {
      // The parameterless dialog creates a new profile; the list is rebuilt only when that dialog
      // returns OK.
      NewProfileDialog newProfileDialog = new NewProfileDialog();
      newProfileDialog.TopMost = true;
      if (newProfileDialog.ShowDialog() == DialogResult.OK)
      {
        this.profileListBox.Items.Clear();
        try
        {
          int profileCounter = 0;
          foreach (string fileName in Directory.GetFiles(this.xmlFileStorePath))
          {
            var fi = new FileInfo(fileName);
            if (fi.Extension == ".xml")
            {
              this.profileListBox.Items.Insert(profileCounter, fi.Name.Substring(0, fi.Name.Length - 4));
              profileCounter++;
            }
          }
        }
        catch (Exception ex)
        {
                    System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
          MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfileFailure.Text"), WebweaverResources.GetString("ProfileManager.ProfilesFailure.Title"));
        }
        // Items.Clear drops the selection without the SelectedIndexChanged event
        this.ProfileListBoxSelectedIndexChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Opens the same dialog as NewProfileButtonClick, but passes the selected name, so it edits
    /// that profile. A missing selection throws in the constructor call, and that exception is
    /// caught at the bottom of the method.
    /// </summary>
    private void HandleProfileButtonClick(object sender, EventArgs e)
    {
      try
      {
        var newProfileDialog = new NewProfileDialog(this.profileListBox.SelectedItem.ToString());
        newProfileDialog.TopMost = true;
        if (newProfileDialog.ShowDialog() == DialogResult.OK)
        {
          this.profileListBox.Items.Clear();
          try
          {
            int profileCounter = 0;
            foreach (string fileName in Directory.GetFiles(this.xmlFileStorePath))
            {
              var fi = new FileInfo(fileName);
              if (fi.Extension == ".xml")
              {
                this.profileListBox.Items.Insert(profileCounter, fi.Name.Substring(0, fi.Name.Length - 4));
                profileCounter++;
              }
            }
          }
          catch (Exception ex)
          {
            System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfilesFailure.Text"), WebweaverResources.GetString("ProfileManager.ProfilesFailure.Title"));
          }
        }

        // Runs whether or not the dialog returned OK, so the user must select a profile again
        // after editing.
        this.profileListBox.SelectedIndex = -1;
        this.handleProfileButton.Enabled = false;
        this.eraseProfileButton.Enabled = false;
        this.LoginAsButton.Enabled = false;
      }
      catch (Exception ex)
      {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
        }
    }

    /// <summary>
    /// Also called on a list double-click. With no selection it does nothing and the dialog stays
    /// open.
    /// </summary>
    private void LoginAsButtonClick(object sender, EventArgs e)
    {
      if (this.profileListBox.SelectedItem != null)
      {
        // The selected profile is already active and logged in, so closing with Cancel tells the
        // caller that nothing needs to change. If it is active but nobody is logged in, the code
        // continues to the normal login path.
        if (PriveTix.ConfigurationClass.WebweaverConfiguration.profile == this.profileListBox.SelectedItem.ToString())
        {
          if (PriveTix.ConfigurationClass.SingleServerAuthentification.IsInSystem)
          {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            return;
          }
        }
        if (this.profileListBox.SelectedIndex != -1)
        {
          this.DialogResult = DialogResult.Yes;
          this.doLoginForName = this.profileListBox.SelectedItem.ToString();
          this.Close();
        }
      }
    }

    /// <summary>
    /// Collects the .xml and .wwd files directly in profilePath (no subfolders; the EndsWith test
    /// is case-sensitive) and asks the user to confirm them in ShowImportProfiles. After OK, every
    /// collected file is copied and the list is rebuilt. It returns true on every path that does
    /// not throw.
    /// </summary>
    private bool ImportProfilesFromPath(string profilePath)
    {
      String[] foundFiles = Directory.GetFiles(profilePath);

      //Profildateien im Verzeichnis sammeln
      StringCollection profileFiles = new StringCollection();

      for (int i = 0; i < foundFiles.Length; i++)
      {
        if (foundFiles[i].EndsWith(".xml") || foundFiles[i].EndsWith(".wwd"))
        {
          profileFiles.Add(foundFiles[i]);
        }
      }

      // With no matching files, the user only gets a notice; nothing is copied and the list is
      // unchanged.
      if (profileFiles.Count == 0)
      {
        MessageBox.Show(WebweaverResources.GetString("ProfileManager.NoProfilesFoundInPath.Text"), WebweaverResources.GetString("ProfileManager.NoProfilesFoundInPath.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        return true;
      }

      ShowImportProfiles impProfileDialog = new ShowImportProfiles(profileFiles);
      impProfileDialog.BringToFront();
      impProfileDialog.TopMost = true;

      if (impProfileDialog.ShowDialog() == DialogResult.OK)
      {
        //Profile kopieren

        string storePath = PriveTix.ConfigurationClass.WebweaverConfiguration.portableConfigPath + WebweaverResources.directorySeparator + "profiles";

        // Each file is copied separately, so one failure is reported and the loop goes on with the
        // remaining files.
        for (int profileCount = 0; profileCount < profileFiles.Count; profileCount++)
        {
          try
          {
            // Copying without overwrite throws when a file of that name already exists in the
            // target, which leads to the per-file error below.
            File.Copy(profileFiles[profileCount].ToString(), storePath + WebweaverResources.directorySeparator + Path.GetFileName(profileFiles[profileCount].ToString()));
          }
          catch (Exception ex)
          {
            System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            string profileFileName = Path.GetFileName(profileFiles[profileCount].ToString());
            // %1 in the localized text is replaced by the file name without its four-character
            // extension; "home.wwd" shows as "home".
            MessageBox.Show(WebweaverResources.GetString("ProfileManager.CopyError.Text").Replace("%1", profileFileName.Substring(0, profileFileName.Length - 4)), WebweaverResources.GetString("ProfileManager.CopyError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }

        // The rebuilt list shows only .xml files, so copied .wwd files do not appear in it.
        this.profileListBox.Items.Clear();

        try
        {
          int profileCounter = 0;
          foreach (string fileName in Directory.GetFiles(this.xmlFileStorePath))
          {
            var fi = new FileInfo(fileName);
            if (fi.Extension == ".xml")
            {
              this.profileListBox.Items.Insert(profileCounter, fi.Name.Substring(0, fi.Name.Length - 4));
              profileCounter++;
            }
          }
        }
        catch (Exception ex)
        {
                    System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
          MessageBox.Show(WebweaverResources.GetString("ProfileManager.ProfilesFailure.Text"), WebweaverResources.GetString("ProfileManager.ProfilesFailure.Title"));
        }
      }
      return true;
    }

    #endregion
 
  }
}
