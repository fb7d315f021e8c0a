/*
 * Lets the user assign each teacher-table field (name, first name, "last name, first name") to one
 * of three file columns, using a shared LusdFilesColumnSettings instance. The constructor fills
 * three identical drop-down lists and preselects them from the stored column numbers. If those are
 * missing or invalid, it writes and saves a default layout. OkButtonClick rejects layouts that use
 * a column twice, saves only when something changed, and restores the previous dictionary if
 * saving fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AdminClient
{
    /// <summary>
    /// Form für Dateiformate-Spalten der Lehrer-Tabelle
    /// </summary>
    public partial class LusdSynchronizeTeacherFileFormat : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the column numbers under the keys "FirstNameColumn", "NameColumn" and
        /// "CompleteColumn". Stored values are 1-based and combo box indices are 0-based, so every
        /// read subtracts 1 and every write adds 1.
        /// </summary>
        private LusdFilesColumnSettings columnSettings;

        #region Konstruktor

        /// <summary>
        /// Konstruktor für ColumnSettings-Form
        /// </summary>
		public LusdSynchronizeTeacherFileFormat()
		{
			columnSettings = new LusdFilesColumnSettings();
			InitializeComponent();

			MainLabel.Text							= MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.MainLabel.Text");
			MainGroupBox.Text						= MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.MainGoupBox.Text");
			FirstNameLabel.Text						= MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.FirstNameLabel.Text") + ":";
			NameLabel.Text							= MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.NameLabel.Text") + ":";
			CompleteLabel.Text						= MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.CompleteLabel.Text") + ":";

			OkButton.Text							= MideTec.WebweaverResources.GetString("SaveButton.Text");
			DismissButton.Text						= MideTec.WebweaverResources.GetString("DismissButton.Text");
            
			// All three boxes get the same three entries in the same order, so index i refers to
			// the same file column in each box; stored value 3, for example, selects index 2.
			FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items1"));
			FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items2"));
			FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items3"));

			NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items1"));
			NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items2"));
			NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items3"));

			CompleteComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items1"));
			CompleteComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items2"));
			CompleteComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ComboBoxColumn.Items3"));

			// A missing key or an out-of-range stored number lands in the catch. Setting
			// SelectedIndex to 3 or more, or below -1, throws with only three items.
			try
			{
				FirstNameComboBox.SelectedIndex = columnSettings.TeacherFileFormatDictionary["FirstNameColumn"] - 1;
				NameComboBox.SelectedIndex      = columnSettings.TeacherFileFormatDictionary["NameColumn"] - 1;
				CompleteComboBox.SelectedIndex  = columnSettings.TeacherFileFormatDictionary["CompleteColumn"] - 1;
			}
			catch (Exception)
			{
				// Even if some boxes were already set from stored values, all three are
				// overwritten with this default. Name takes column 1, first name column 2, and the
				// combined field column 3.
				FirstNameComboBox.SelectedIndex = 1;
				NameComboBox.SelectedIndex      = 0;
				CompleteComboBox.SelectedIndex  = 2;

				Dictionary<string, int> cForm = new Dictionary<string, int>();
				cForm.Add("FirstNameColumn",	FirstNameComboBox.SelectedIndex + 1);
				cForm.Add("NameColumn",			NameComboBox.SelectedIndex + 1);
				cForm.Add("CompleteColumn",		CompleteComboBox.SelectedIndex + 1);
				columnSettings.TeacherFileFormatDictionary   = cForm;
				// Persists the defaults at once, so the dictionary lookups in OkButtonClick find
				// all three keys.
				columnSettings.SaveSettings();
			}

			this.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatFormTitle.Text");
		}

        #endregion

        #region MethodenImplementerung

        /// <summary>
        /// Übernehmen der Änderungen in die ColumnSettings-Tabelle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButtonClick(object sender, EventArgs e)
        {
			// Becomes true when any two boxes share an index; the list collects each distinct
			// index seen so far.
			bool bValuesEqual			= false;

			// Prüfen ob die Spaltenangaben unterschiedlich sind
            List<int> UsedIndex  		= new List<int>();
			UsedIndex.Add(FirstNameComboBox.SelectedIndex);

			// Compares name with first name; the next check compares the combined field with both
			// earlier entries.
			if(!UsedIndex.Contains(NameComboBox.SelectedIndex))
				UsedIndex.Add(NameComboBox.SelectedIndex);
			else
				bValuesEqual			= true;

			if(!UsedIndex.Contains(CompleteComboBox.SelectedIndex))
				UsedIndex.Add(CompleteComboBox.SelectedIndex);
			else
				bValuesEqual			= true;

			if(bValuesEqual)
			{
				MessageBox.Show(	MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.SameColumnsSelected.Text"), 
									MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.SameColumnsSelected.Title"), 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning);
				// OkButton has no DialogResult of its own; None keeps the form open so the user
				// can correct the duplicate.
				this.DialogResult = DialogResult.None;
			}
			else
			{
				bool bSave					= false;

				// Prüfen ob sich Werte geändert haben
				if(FirstNameComboBox.SelectedIndex != (columnSettings.TeacherFileFormatDictionary["FirstNameColumn"] - 1))
					bSave = true;

				// Any one differing index triggers a save; for example, stored 1/2/3 with a
				// first-name selection of index 0 gives 0 != 1.
				if(NameComboBox.SelectedIndex != (columnSettings.TeacherFileFormatDictionary["NameColumn"] - 1))
					bSave = true;

				if(CompleteComboBox.SelectedIndex != (columnSettings.TeacherFileFormatDictionary["CompleteColumn"] - 1))
					bSave = true;

				if(bSave)
				{
					Dictionary<string, int> cForm = new Dictionary<string, int>();
					cForm.Add("FirstNameColumn",	FirstNameComboBox.SelectedIndex + 1);
					cForm.Add("NameColumn",			NameComboBox.SelectedIndex + 1);
					cForm.Add("CompleteColumn",		CompleteComboBox.SelectedIndex + 1);
					// Keeps the old dictionary reference so a failed save leaves the in-memory
					// settings as they were before the click.
					Dictionary<string, int> previous = columnSettings.TeacherFileFormatDictionary;
					columnSettings.TeacherFileFormatDictionary   = cForm;

					if(columnSettings.SaveSettings())
					{
						this.DialogResult = DialogResult.OK;
						this.Hide();
					}
					else
					{
						// Restores the previous mapping while the combo boxes keep the user's
						// choice, so pressing Save again retries with the same values.
						columnSettings.TeacherFileFormatDictionary = previous;
						MessageBox.Show(	MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ErrorOnSaving.Text"), 
											MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ErrorOnSaving.Title"), 
											MessageBoxButtons.OK, 
											MessageBoxIcon.Stop);
						this.DialogResult = DialogResult.None;
					}
				}
				else
				{
					// Nothing changed, so the form closes as OK without writing the settings.
					this.DialogResult = DialogResult.OK;
					this.Hide();				
				}
	            Application.DoEvents();
			}
        }
        
        /// <summary>
        /// Beenden des Formulars
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // DismissButton carries DialogResult.Cancel, so a modal caller already receives
            // Cancel; Hide closes the form without disposing it.
            this.Hide();
            Application.DoEvents();
        }
        #endregion
    }
}
