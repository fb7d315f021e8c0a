/*
 * Lets the user choose which of two columns in the additional-member file holds the full name and
 * which holds the class name, and stores the choice through LusdFilesColumnSettings. Stored values
 * are 1-based column numbers, while combo box indexes are 0-based. The code therefore subtracts
 * one when loading a stored number and adds one when saving an index. The constructor loads the
 * stored numbers, or writes the defaults 1 and 2 when loading fails. The OK handler rejects two
 * equal choices and saves only when something changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Timers;

namespace AdminClient
{
    public class LusdSynchronizeAdditionalMemberFileFormat : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created before InitializeComponent and shared by the constructor and the OK handler; its
        /// AdditionalMemberFileFormat dictionary maps the two column keys to 1-based column
        /// numbers.
        /// </summary>
        private LusdFilesColumnSettings columnSettings;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label CompleteLabel;
        private System.Windows.Forms.ComboBox CompleteComboBox;
        private System.Windows.Forms.GroupBox MainGroupBox;
        private System.Windows.Forms.Label MainLabel;
        private System.Windows.Forms.ComboBox AdditinalMemberClassComboBox;
        private System.Windows.Forms.Label ClassLabel;

		public  LusdSynchronizeAdditionalMemberFileFormat()
		{
			//
			// Required for Windows Form Designer support
            columnSettings = new LusdFilesColumnSettings();
			//
			InitializeComponent();

			MainLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.MainLabel.Text");
			MainGroupBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.MainGoupBox.Text");
			CompleteLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.CompleteLabel.Text") + ":";
			OkButton.Text = MideTec.WebweaverResources.GetString("SaveButton.Text");
			DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
			// Both combo boxes get the same two entries, so index 0 stands for the first column
			// and index 1 for the second.
			CompleteComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items1"));
			CompleteComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items2"));
			AdditinalMemberClassComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items1"));
            AdditinalMemberClassComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items2"));
			
			// Columns sets
			try
			{
                // A stored 2 becomes index 1. A missing key, or a stored number above 2, throws an
                // exception, and control then goes to the defaults below.
                CompleteComboBox.SelectedIndex = columnSettings.AdditionalMemberFileFormat["AdditionalMemberCompleteNameColumn"] - 1;
                AdditinalMemberClassComboBox.SelectedIndex = columnSettings.AdditionalMemberFileFormat["AdditionalMemberClassNameColumn"] - 1;
			}
			catch (Exception)
			{
				// The defaults put the full name in column 1 and the class name in column 2. They
				// are saved at once, so the later reads in OkButtonClick find both keys.
				CompleteComboBox.SelectedIndex = 0;
				AdditinalMemberClassComboBox.SelectedIndex = 1;
				// Save
				Dictionary<string, int> defaultSheetFields = new Dictionary<string, int>();
                defaultSheetFields.Add("AdditionalMemberCompleteNameColumn", CompleteComboBox.SelectedIndex+1);
                defaultSheetFields.Add("AdditionalMemberClassNameColumn", AdditinalMemberClassComboBox.SelectedIndex+1);
				columnSettings.AdditionalMemberFileFormat = defaultSheetFields;
				columnSettings.SaveSettings();
			}			
			this.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatFormTitle.Text");
		} 

		// OkButtonClick
		private void OkButtonClick(object sender, System.EventArgs e)
		{
			bool errorSameSelected = false;
			List<int> selectedColumns = new List<int>();
			// With two boxes this amounts to comparing their indexes; picking the first column in
			// both sets the flag.
			selectedColumns.Add(CompleteComboBox.SelectedIndex);
			if (!selectedColumns.Contains(AdditinalMemberClassComboBox.SelectedIndex))
				selectedColumns.Add(AdditinalMemberClassComboBox.SelectedIndex);
			else
				errorSameSelected = true;
		
			if (errorSameSelected)
			{
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.SameColumnsSelected.Text"), MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.SameColumnsSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Setting DialogResult to None keeps a modal form open so the user can correct the
				// choice; OkButton has no DialogResult of its own.
				DialogResult = DialogResult.None;
				return;
			}
			// Save Files if changed
			bool saveSheetData = false;
			// Compares against the stored 1-based numbers; for example, index 1 against a stored 2
			// counts as unchanged.
			if (CompleteComboBox.SelectedIndex != columnSettings.AdditionalMemberFileFormat["AdditionalMemberCompleteNameColumn"]-1) saveSheetData = true;
			if (AdditinalMemberClassComboBox.SelectedIndex != columnSettings.AdditionalMemberFileFormat["AdditionalMemberClassNameColumn"]-1) saveSheetData = true;
			if (saveSheetData)
			{
				// Save
				Dictionary<string, int> defaultSheetFields = new Dictionary<string, int>();
                defaultSheetFields.Add("AdditionalMemberCompleteNameColumn", CompleteComboBox.SelectedIndex + 1);
                defaultSheetFields.Add("AdditionalMemberClassNameColumn", AdditinalMemberClassComboBox.SelectedIndex + 1);
                // Kept so the in-memory settings go back to their earlier values if SaveSettings
                // returns false.
                var previousSheetFields = columnSettings.AdditionalMemberFileFormat;
                columnSettings.AdditionalMemberFileFormat = defaultSheetFields;
				if (columnSettings.SaveSettings())
				{
					DialogResult = DialogResult.OK;
					this.Hide();
				}
				else 
				{
					columnSettings.AdditionalMemberFileFormat = previousSheetFields;
					MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ErrorOnSaving.Text"), MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ErrorOnSaving.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// None keeps the dialog open after the error, so the user can try again or
					// dismiss it.
					DialogResult = DialogResult.None;
				}
			}
			else
			{
				// Nothing changed, so the form closes with OK without writing any settings.
				DialogResult = DialogResult.OK;
				this.Hide();
			}
			Application.DoEvents();
		} // OkButtonClick


		/// <summary>
		/// DismissButton carries DialogResult.Cancel and is also the form's CancelButton, so Escape
		/// has the same effect. A modal caller sees Cancel, and nothing is saved.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
			Application.DoEvents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.MainLabel = new System.Windows.Forms.Label();
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.ClassLabel = new System.Windows.Forms.Label();
            this.AdditinalMemberClassComboBox = new System.Windows.Forms.ComboBox();
            this.CompleteComboBox = new System.Windows.Forms.ComboBox();
            this.CompleteLabel = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(322, 28);
            this.MainLabel.TabIndex = 0;
            this.MainLabel.Text = "Bitte legen Sie die Verwendung der einzelnen Spalten für die Lehrer-Tabelle fest." +
                "";
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.ClassLabel);
            this.MainGroupBox.Controls.Add(this.AdditinalMemberClassComboBox);
            this.MainGroupBox.Controls.Add(this.CompleteComboBox);
            this.MainGroupBox.Controls.Add(this.CompleteLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 51);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(331, 86);
            this.MainGroupBox.TabIndex = 1;
            this.MainGroupBox.TabStop = false;
            this.MainGroupBox.Text = "Tabelle: Zusätzliche Mitglieder";
            // 
            // ClassLabel
            // 
            this.ClassLabel.Location = new System.Drawing.Point(6, 49);
            this.ClassLabel.Name = "ClassLabel";
            this.ClassLabel.Size = new System.Drawing.Size(136, 23);
            this.ClassLabel.TabIndex = 8;
            this.ClassLabel.Text = "Klassenname:";
            this.ClassLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AdditinalMemberClassComboBox
            // 
            this.AdditinalMemberClassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AdditinalMemberClassComboBox.FormattingEnabled = true;
            this.AdditinalMemberClassComboBox.Location = new System.Drawing.Point(143, 49);
            this.AdditinalMemberClassComboBox.Name = "AdditinalMemberClassComboBox";
            this.AdditinalMemberClassComboBox.Size = new System.Drawing.Size(182, 21);
            this.AdditinalMemberClassComboBox.TabIndex = 6;
            // 
            // CompleteComboBox
            // 
            this.CompleteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CompleteComboBox.FormattingEnabled = true;
            this.CompleteComboBox.Location = new System.Drawing.Point(143, 19);
            this.CompleteComboBox.Name = "CompleteComboBox";
            this.CompleteComboBox.Size = new System.Drawing.Size(182, 21);
            this.CompleteComboBox.TabIndex = 5;
            // 
            // CompleteLabel
            // 
            this.CompleteLabel.Location = new System.Drawing.Point(6, 19);
            this.CompleteLabel.Name = "CompleteLabel";
            this.CompleteLabel.Size = new System.Drawing.Size(136, 23);
            this.CompleteLabel.TabIndex = 4;
            this.CompleteLabel.Text = "Nachname, Vorname:";
            this.CompleteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(35, 156);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(100, 23);
            this.OkButton.TabIndex = 2;
            this.OkButton.Text = "Speichern";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(220, 156);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(100, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // LusdSynchronizeAdditionalMemberFileFormat
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(355, 200);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.MainGroupBox);
            this.Controls.Add(this.MainLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LusdSynchronizeAdditionalMemberFileFormat";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronisation - Format Lehrertabelle";
            this.MainGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
