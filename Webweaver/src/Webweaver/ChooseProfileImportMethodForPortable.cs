/*
 * A dialog that asks how profiles are imported: either search for locally installed profiles, in
 * the standard path or in a folder of the user's choice, or import a profile from a folder. The
 * constructor builds the controls, sets the owner, then replaces the designer's German texts with
 * localized strings. The CheckedChanged handlers keep the two path checkboxes opposite and enable
 * the folder box and browse button only when they apply. OK and Dismiss only hide the form, and
 * the public controls expose the choice afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MideTec;

namespace Webweaver
{
  public class ChooseProfileImportMethodForPortable : System.Windows.Forms.Form
  {
    /// <summary>
    /// InitializeComponent never assigns this container, so Dispose's null check skips it here.
    /// </summary>
    private System.ComponentModel.IContainer components;
    public TextBox OwnFolderTextBox;
    private Button SearchFolderButton;
    public CheckBox OwnProfilePathCheckBox;
    public CheckBox UseStandardProfilePathCheckBox;
    private Button DismissButton;
    private Button OKButton;
    private RadioButton ImportProfileFromFolderRadioButton;
    public RadioButton CheckForLocalInstalledProfilesRadioButton;

    public ChooseProfileImportMethodForPortable(Form formOwner)
    {
      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();
      // Setting Owner keeps this dialog above the given form.
      this.Owner = formOwner;

      // Load language strings
      CheckForLocalInstalledProfilesRadioButton.Text = WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.CheckForLocalInstalledProfilesRadioButton.Text");
      UseStandardProfilePathCheckBox.Text = WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.UseStandardProfilePathCheckBox.Text");
      OwnProfilePathCheckBox.Text = WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.OwnProfilePathCheckBox.Text");
      SearchFolderButton.Text = WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.SearchFolderButton.Text");
      ImportProfileFromFolderRadioButton.Text = WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.ImportProfileFromFolderRadioButton.Text");
      // OK and Dismiss use generic resource keys rather than form-specific ones.
      OKButton.Text = WebweaverResources.GetString("OKButton.Text");
      DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
      this.Text = WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableFormTitle.Text");
    }

    private void OKButtonClick(object sender, EventArgs e)
    {
      // The form is hidden, not closed, so its control state stays readable; the button's
      // DialogResult ends a ShowDialog call.
      Hide();
      // Runs pending window messages before the handler returns.
      Application.DoEvents();
    }
    private void DismissButtonClick(object sender, EventArgs e)
    {
      Hide();
      Application.DoEvents();
    }

    public void CenterOnParent(Control parent)
    {
      this.StartPosition = FormStartPosition.Manual;
    }

    private void CheckForLocalInstalledProfilesRadioButtonCheckedChanged(object sender, EventArgs e)
    {
      // Worked case: with the radio button checked and own path unchecked, both checkboxes are
      // enabled but the folder box and browse button stay disabled.
      UseStandardProfilePathCheckBox.Enabled = CheckForLocalInstalledProfilesRadioButton.Checked;
      OwnProfilePathCheckBox.Enabled = CheckForLocalInstalledProfilesRadioButton.Checked;
      OwnFolderTextBox.Enabled = (CheckForLocalInstalledProfilesRadioButton.Checked) && (OwnProfilePathCheckBox.Checked);
      SearchFolderButton.Enabled = (CheckForLocalInstalledProfilesRadioButton.Checked) && (OwnProfilePathCheckBox.Checked);
    }

    private void OwnProfilePathCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      // These two lines ignore the radio button state.
      OwnFolderTextBox.Enabled = OwnProfilePathCheckBox.Checked;
      SearchFolderButton.Enabled = OwnProfilePathCheckBox.Checked;
      // Setting the other box fires its handler, which sets this box to the value it already
      // holds, so no further event fires and the exchange stops.
      UseStandardProfilePathCheckBox.Checked = !(OwnProfilePathCheckBox.Checked);
    }

    private void UseStandardProfilePathCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      OwnProfilePathCheckBox.Checked = !(UseStandardProfilePathCheckBox.Checked);
    }

    private void SearchFolderButtonClick(object sender, EventArgs e)
    {
      FolderBrowserDialog oDialog = new FolderBrowserDialog();
      oDialog.Description = "Bitte wählen Sie den Ordner aus in dem die zu importierenden WebWeaver Desktop Profile abgelegt sind";
      // On cancel the text box keeps its previous path.
      if (oDialog.ShowDialog() == DialogResult.OK)
      {
        OwnFolderTextBox.Text = oDialog.SelectedPath;
      }
    }

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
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
      this.CheckForLocalInstalledProfilesRadioButton = new System.Windows.Forms.RadioButton();
      this.ImportProfileFromFolderRadioButton = new System.Windows.Forms.RadioButton();
      this.OKButton = new System.Windows.Forms.Button();
      this.DismissButton = new System.Windows.Forms.Button();
      this.UseStandardProfilePathCheckBox = new System.Windows.Forms.CheckBox();
      this.OwnProfilePathCheckBox = new System.Windows.Forms.CheckBox();
      this.OwnFolderTextBox = new System.Windows.Forms.TextBox();
      this.SearchFolderButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // CheckForLocalInstalledProfilesRadioButton
      // 
      this.CheckForLocalInstalledProfilesRadioButton.Location = new System.Drawing.Point(12, 12);
      this.CheckForLocalInstalledProfilesRadioButton.Name = "CheckForLocalInstalledProfilesRadioButton";
      this.CheckForLocalInstalledProfilesRadioButton.Size = new System.Drawing.Size(341, 24);
      this.CheckForLocalInstalledProfilesRadioButton.TabIndex = 0;
      this.CheckForLocalInstalledProfilesRadioButton.TabStop = true;
      this.CheckForLocalInstalledProfilesRadioButton.Text = "nach lokalen installierten Profilen suchen";
      this.CheckForLocalInstalledProfilesRadioButton.UseVisualStyleBackColor = true;
      this.CheckForLocalInstalledProfilesRadioButton.CheckedChanged += new System.EventHandler(this.CheckForLocalInstalledProfilesRadioButtonCheckedChanged);
      // 
      // ImportProfileFromFolderRadioButton
      // 
      this.ImportProfileFromFolderRadioButton.Location = new System.Drawing.Point(12, 129);
      this.ImportProfileFromFolderRadioButton.Name = "ImportProfileFromFolderRadioButton";
      this.ImportProfileFromFolderRadioButton.Size = new System.Drawing.Size(341, 24);
      this.ImportProfileFromFolderRadioButton.TabIndex = 5;
      this.ImportProfileFromFolderRadioButton.TabStop = true;
      this.ImportProfileFromFolderRadioButton.Text = "Profil aus einem Ordner Importieren";
      this.ImportProfileFromFolderRadioButton.UseVisualStyleBackColor = true;
      // 
      // OKButton
      // 
      this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKButton.Location = new System.Drawing.Point(110, 163);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(81, 23);
      this.OKButton.TabIndex = 6;
      this.OKButton.Text = "OK";
      this.OKButton.UseVisualStyleBackColor = true;
      this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
      // 
      // DismissButton
      // 
      this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.DismissButton.Location = new System.Drawing.Point(288, 163);
      this.DismissButton.Name = "DismissButton";
      this.DismissButton.Size = new System.Drawing.Size(81, 23);
      this.DismissButton.TabIndex = 7;
      this.DismissButton.Text = "Abbrechen";
      this.DismissButton.UseVisualStyleBackColor = true;
      this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
      // 
      // UseStandardProfilePathCheckBox
      // 
      this.UseStandardProfilePathCheckBox.Checked = true;
      this.UseStandardProfilePathCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.UseStandardProfilePathCheckBox.Location = new System.Drawing.Point(30, 43);
      this.UseStandardProfilePathCheckBox.Name = "UseStandardProfilePathCheckBox";
      this.UseStandardProfilePathCheckBox.Size = new System.Drawing.Size(327, 24);
      this.UseStandardProfilePathCheckBox.TabIndex = 1;
      this.UseStandardProfilePathCheckBox.Text = "automatische Suche nach Profilen";
      this.UseStandardProfilePathCheckBox.UseVisualStyleBackColor = true;
      this.UseStandardProfilePathCheckBox.CheckedChanged += new System.EventHandler(this.UseStandardProfilePathCheckBoxCheckedChanged);
      // 
      // OwnProfilePathCheckBox
      // 
      this.OwnProfilePathCheckBox.Location = new System.Drawing.Point(30, 73);
      this.OwnProfilePathCheckBox.Name = "OwnProfilePathCheckBox";
      this.OwnProfilePathCheckBox.Size = new System.Drawing.Size(246, 24);
      this.OwnProfilePathCheckBox.TabIndex = 2;
      this.OwnProfilePathCheckBox.Text = "in ausgewähltem Pfad nach Profilen suchen";
      this.OwnProfilePathCheckBox.UseVisualStyleBackColor = true;
      this.OwnProfilePathCheckBox.CheckedChanged += new System.EventHandler(this.OwnProfilePathCheckBoxCheckedChanged);
      // 
      // OwnFolderTextBox
      // 
      this.OwnFolderTextBox.Location = new System.Drawing.Point(30, 103);
      this.OwnFolderTextBox.Name = "OwnFolderTextBox";
      this.OwnFolderTextBox.Size = new System.Drawing.Size(316, 20);
      this.OwnFolderTextBox.TabIndex = 3;
      // 
      // SearchFolderButton
      // 
      this.SearchFolderButton.Location = new System.Drawing.Point(352, 100);
      this.SearchFolderButton.Name = "SearchFolderButton";
      this.SearchFolderButton.Size = new System.Drawing.Size(102, 23);
      this.SearchFolderButton.TabIndex = 4;
      this.SearchFolderButton.Text = "Durchsuchen";
      this.SearchFolderButton.UseVisualStyleBackColor = true;
      this.SearchFolderButton.Click += new System.EventHandler(this.SearchFolderButtonClick);
      // 
      // ChooseProfileImportMethodForPortable
      // 
      this.AcceptButton = this.OKButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.DismissButton;
      this.ClientSize = new System.Drawing.Size(467, 198);
      this.Controls.Add(this.SearchFolderButton);
      this.Controls.Add(this.OwnFolderTextBox);
      this.Controls.Add(this.OwnProfilePathCheckBox);
      this.Controls.Add(this.UseStandardProfilePathCheckBox);
      this.Controls.Add(this.DismissButton);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.ImportProfileFromFolderRadioButton);
      this.Controls.Add(this.CheckForLocalInstalledProfilesRadioButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ChooseProfileImportMethodForPortable";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Import-Möglichkeit wählen";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

  }
}
