/*
 * Shows a fixed dialog where the user picks how profiles are imported: search locally installed
 * profiles, either at the standard location or in a chosen folder, or import a profile from a
 * folder. The constructor builds the controls and then replaces their designer texts with
 * localized strings. The checked-changed handlers keep the two path check boxes in opposite
 * states. They enable the folder text box and browse button only while the custom-path box is
 * checked. OK and Cancel only hide the form, and the caller reads the choice from the public
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Webweaver
{
	/// <summary>
	/// Dialog zur auswahl des Importverfahrens für Profile.
	/// </summary>
	public class ChooseProfileImportMethodForPortableForm : Form
	{
		/// <summary>
		/// Public so the calling code can read the chosen option and path after the dialog returns.
		/// </summary>
		public RadioButton CheckForLocalInstalledProfilesRadioButton;
		private RadioButton ImportProfileFromFolderRadioButton;
		private Button OKButton;
		private Button DismissButton;
		public CheckBox UseStandardProfilePathCheckBox;
		public CheckBox OwnProfilePathCheckBox;
		public TextBox OwnFolderTextBox;
		private Button SearchFolderButton;

		public ChooseProfileImportMethodForPortableForm(Form FormOwner)
		{

			InitializeComponent();
			
			// Runs after InitializeComponent, so the dialog is owned by the form that opened it.
			Owner =FormOwner;

			//Übersetzungsanpassungen
			WebweaverResourcesClass _WebweaverResources = new WebweaverResourcesClass(typeof(ChooseProfileImportMethodForPortableForm));

			// Overwrites the German defaults set in InitializeComponent, which must run first or
			// these controls would still be null.
			this.CheckForLocalInstalledProfilesRadioButton.Text = (_WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.CheckForLocalInstalledProfilesRadioButton.Text"));
			this.UseStandardProfilePathCheckBox.Text = (_WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.UseStandardProfilePathCheckBox.Text"));
			this.OwnProfilePathCheckBox.Text = (_WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.OwnProfilePathCheckBox.Text"));
			this.SearchFolderButton.Text = (_WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.SearchFolderButton.Text"));
			this.ImportProfileFromFolderRadioButton.Text = (_WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableForm.ImportProfileFromFolderRadioButton.Text"));
			this.OKButton.Text = (_WebweaverResources.GetString("OKButton.Text"));
			this.DismissButton.Text = (_WebweaverResources.GetString("DismissButton.Text"));			
			this.Text = (_WebweaverResources.GetString("Webweaver.ChooseProfileImportMethodForPortableFormTitle.Text"));

		}

		/// <summary>
		/// Hides rather than disposes, so the public controls stay readable; the outcome comes from
		/// the DialogResult the designer gave this button.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			this.Hide();
		}
		
		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Hide();
		}
		
		
		public void CenterOnParent(Control Parent)
		{
			
			StartPosition = FormStartPosition.Manual;
		}
		
		/// <summary>
		/// Leaving this option disables every path control. Choosing it again enables both check
		/// boxes and sets the folder controls to match the custom-path box.
		/// </summary>
		void CheckForLocalInstalledProfilesRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			if (CheckForLocalInstalledProfilesRadioButton.Checked.Equals(true))
			{
				UseStandardProfilePathCheckBox.Enabled = true;
				OwnProfilePathCheckBox.Enabled = true;
				if (OwnProfilePathCheckBox.Checked.Equals(true))
				{
					OwnFolderTextBox.Enabled = true;
					SearchFolderButton.Enabled = true;
				}
				else
				{
					OwnFolderTextBox.Enabled = false;
					SearchFolderButton.Enabled = false;
				}
			}
			else
			{
				UseStandardProfilePathCheckBox.Enabled = false;
				OwnProfilePathCheckBox.Enabled = false;
				OwnFolderTextBox.Enabled = false;
				SearchFolderButton.Enabled = false;
			}
		}

		
		/// <summary>
		/// Setting the other box fires its handler, which sets this box to the value it already
		/// has. CheckedChanged fires only on a real change, so the exchange stops there. Example:
		/// unchecking this box checks the standard box, whose handler sets this box to false again
		/// with no further event.
		/// </summary>
		void OwnProfilePathCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			if (OwnProfilePathCheckBox.Checked.Equals(true))
			{
				OwnFolderTextBox.Enabled = true;
				SearchFolderButton.Enabled = true;
				UseStandardProfilePathCheckBox.Checked = false;
			}
			else
			{
				OwnFolderTextBox.Enabled = false;
				SearchFolderButton.Enabled = false;
				UseStandardProfilePathCheckBox.Checked = true;
			}
		}
		
		/// <summary>
		/// Mirrors the custom-path handler, so after any change the two boxes end in opposite
		/// states.
		/// </summary>
		void UseStandardProfilePathCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			if (UseStandardProfilePathCheckBox.Checked.Equals(true))
			{
				OwnProfilePathCheckBox.Checked = false;
			}
			else
			{
				OwnProfilePathCheckBox.Checked = true;
			}
		}
		
		void SearchFolderButtonClick(object sender, EventArgs e)
		{
			FolderBrowserDialog MyFolderBrowserdialog = new FolderBrowserDialog();
			MyFolderBrowserdialog.Description = "Bitte wählen Sie den Ordner aus in dem die zu importierenden WebWeaver Desktop Profile abgelegt sind";
			// Only a confirmed selection replaces the text; cancelling keeps any earlier path.
			if (MyFolderBrowserdialog.ShowDialog().Equals(DialogResult.OK))
            {
                OwnFolderTextBox.Text = MyFolderBrowserdialog.SelectedPath;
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
			// ChooseProfileImportMethodForPortableForm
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
			this.Name = "ChooseProfileImportMethodForPortableForm";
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
