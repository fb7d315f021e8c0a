/*
 * Lets the user start this instance either with a stored profile or with the normal start
 * settings. The constructor and NewProfileButtonClick run the same scan of the profiles folder for
 * unlocked .xml files and fill LoginComboBox with their names. After a new profile is created, the
 * list is rebuilt and the name returned by the sub-dialog is selected again. On OK with own
 * settings chosen, the selected name is loaded into the shared
 * PriveTix.ConfigurationClass.WebweaverConfiguration object and stored as its profile. The OK
 * button's DialogResult then reports success to the caller of ShowDialog.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MideTec;

namespace Webweaver
{
  /// <summary>
  /// Shown when another copy is already running. Choosing own settings loads a profile from the
  /// list. Dismiss, or OK with an empty list, ends the whole process.
  /// </summary>
  public class AnotherWebWeaverDesktopApplicationIsStarted : System.Windows.Forms.Form
  {
    /// <summary>
    /// InitializeComponent never assigns this container, which is why Dispose checks it for null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Button NewProfileButton;
    private Button DismissButton;
    private Button OKButton;
    private RadioButton NormalStartRadioButton;
    private Label LoginLabel;
    private ComboBox LoginComboBox;
    private CheckBox ChangeWebWeaverPositionCheckBox;
    private GroupBox OwnSettingsGroupBox;
    private RadioButton UseOwnSettingsForInstanceRadioButton;
    private Label MainLabel;

    /// <summary>
    /// InitializeComponent has to run first. The localized texts below overwrite the designer's
    /// German defaults and would hit null fields otherwise.
    /// </summary>
    public AnotherWebWeaverDesktopApplicationIsStarted()
    {
      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();

      // Load language strings
      MainLabel.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.MainLabel.Text");
      UseOwnSettingsForInstanceRadioButton.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.UseOwnSettingsForInstanceRadioButton.Text");
      OwnSettingsGroupBox.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.OwnSettingsGroupBox.Text");
      LoginLabel.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.LoginLabel.Text");
      NewProfileButton.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.NewProfileButton.Text");
      ChangeWebWeaverPositionCheckBox.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.ChangeWebweaverPositionCheckBox.Text");
      NormalStartRadioButton.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedForm.NormalStartRadioButton.Text");
      OKButton.Text = WebweaverResources.GetString("OKButton.Text");
      DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
      this.Text = WebweaverResources.GetString("Webweaver.AnotherWebweaverDesktopApplicationIsStartedFormTitle.Text");

      // A missing profiles folder or an I/O error throws into the catch. The list then keeps
      // whatever was added before the failure.
      int index = 0;
      try
      {
        // The path is built by plain concatenation, so ConfigFileStorePath must end in a
        // separator. For example, "C:\cfg\" gives "C:\cfg\profiles", but "C:\cfg" would give
        // "C:\cfgprofiles".
        foreach (string sFilename in Directory.GetFiles(WebweaverConfigurationClass.ConfigFileStorePath + "profiles"))
        {
          FileInfo oFile = new FileInfo(sFilename);
          // The extension test is case-sensitive, so files ending in ".XML" are not
          // listed. Locked profile files are skipped as well.
          if (oFile.Extension == ".xml")
          {
            if ((!FileLock.IsLocked(oFile.FullName)))
            {
              // This strips the four-character extension, so "Work.xml" is listed as "Work".
              LoginComboBox.Items.Insert(index, oFile.Name.Substring(0, oFile.Name.Length - 4));
              index = index + 1;
            }
          }
        }
        // Sorting reorders the names already inserted, so index 0 is the alphabetically first
        // name, not the first file found.
        LoginComboBox.Sorted = true;
        // With no unlocked profile this throws. The catch leaves the list empty with nothing
        // selected.
        LoginComboBox.SelectedIndex = 0;

      }
      catch (Exception ex)
      {
        System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
      }
    }

    private void OKButtonClick(object sender, EventArgs e)
    {
      // With the normal start option selected, none of the profile steps run and the dialog only
      // hides.
      if (UseOwnSettingsForInstanceRadioButton.Checked == true)
      {
        // Exit ends the process at once, so ShowDialog never returns to the caller.
        if (LoginComboBox.Items.Count == 0)
        {
          // Close Webweaver if no profiles
          Environment.Exit(1);
        }

        // The selection is the profile name without its extension.
        PriveTix.ConfigurationClass.WebweaverConfiguration.GetUserProfile(LoginComboBox.SelectedItem.ToString());
        PriveTix.ConfigurationClass.WebweaverConfiguration.profile = LoginComboBox.SelectedItem.ToString();
        if (ChangeWebWeaverPositionCheckBox.Checked == true)
        {
          // This runs only after the chosen profile has been loaded and recorded above.
          MainForm.SetWebWeaverDesktopLocationForNewInstance();
        }
      }
      // The button's DialogResult OK ends ShowDialog. DoEvents lets the hidden form vanish from
      // the screen before start-up continues.
      Hide();
      Application.DoEvents();
    }

    /// <summary>
    /// Hiding and pumping messages first removes the window from the screen before the process
    /// ends. Exit code 1 is the same one OK uses when no profile exists.
    /// </summary>
    private void DismissButtonClick(object sender, EventArgs e)
    {
      Hide();
      Application.DoEvents();

      // CancelButton makes Escape click this button, so Escape also exits. Closing from the title
      // bar does not run this handler.
      Environment.Exit(1);
    }

    private void UseOwnSettingsForInstanceRadioButtonCheckedChanged(object sender, EventArgs e)
    {
      // NormalStartRadioButton shares the form as container, so checking it unchecks this button
      // and disables the whole group.
      OwnSettingsGroupBox.Enabled = UseOwnSettingsForInstanceRadioButton.Checked;
    }

    /// <summary>
    /// The sub-dialog is modal, and the list is rebuilt only when it returns OK. A form shown with
    /// ShowDialog is not disposed when it closes, hence the explicit Dispose at the end, which runs
    /// on every path.
    /// </summary>
    private void NewProfileButtonClick(object sender, EventArgs e)
    {
      NewProfileDialog newProfileForm = new NewProfileDialog();

      if (newProfileForm.ShowDialog() == DialogResult.OK)
      {
        int index = 0;
        try
        {
          // Clearing first and restarting index at 0 keeps the rescan from duplicating names
          // already listed. It also drops the previous selection.
          LoginComboBox.Items.Clear();
          foreach (string sFilename in Directory.GetFiles(WebweaverConfigurationClass.ConfigFileStorePath + "profiles"))
          {
            FileInfo oFile = new FileInfo(sFilename);
            if (oFile.Extension == ".xml")
            {
              if ((!FileLock.IsLocked(oFile.FullName)))
              {
                LoginComboBox.Items.Insert(index, oFile.Name.Substring(0, oFile.Name.Length - 4));
                index = index + 1;
              }
            }
          }
          // If Directory.GetFiles throws, the catch leaves the list cleared or only partly
          // refilled.
          LoginComboBox.Sorted = true;

          // This matches by exact name against the stripped file names. With no match, nothing
          // stays selected after Clear.
          for (int i = 0; i < LoginComboBox.Items.Count; i++)
          {
            // This compares with ordinal, case-sensitive string equality. A profile typed as
            // "work" does not match a file listed as "Work".
            if (LoginComboBox.Items[i].ToString() == newProfileForm.newProfileName)
            {
              LoginComboBox.SelectedIndex = i;
            }
          }
        }
        catch (Exception ex)
        {
          System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
        }
      }
      newProfileForm.Dispose();
    }

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only a true disposing call releases the managed container. The finalizer path passes false
      // and leaves managed objects alone before base.Dispose runs.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
    "tem ausgeführt wird. Für die aktuelle Instanz können eigene Einstellungen defin" +
    "iert werden.";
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
