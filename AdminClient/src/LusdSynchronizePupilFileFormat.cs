/*
 * A dialog where the user assigns each of five pupil fields (first name, name, birthday, class,
 * class teacher) to one of five columns. The constructor localizes the labels, fills every combo
 * box with the same five column entries, and preselects them from the stored mapping. If reading
 * that mapping throws, it writes and saves a default layout instead. OkButtonClick rejects any
 * layout that uses a column twice, saves only when the selection differs from the stored mapping,
 * and puts the old mapping back if saving fails. Stored values are 1-based column numbers, while
 * combo box indices are 0-based.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AdminClient
{
    /// <summary>
    /// Class representing a form in which the user configures the pupil file format.
    /// </summary>
    public partial class LusdSynchronizePupilFileFormat : Form
    {
        /// <summary>
        /// Holds the shared mapping from field keys ("FirstNameColumn", "NameColumn",
        /// "BirthdayColumn", "ClassNameColumn", "ClassTeacherColumn") to 1-based column numbers.
        /// The constructor and OkButtonClick both read and replace it.
        /// </summary>
        private LusdFilesColumnSettings columnSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public LusdSynchronizePupilFileFormat()
        {
            // Created before InitializeComponent so that PupilFileFormatDictionary can be read as
            // soon as the combo boxes are filled.
            columnSettings = new LusdFilesColumnSettings();

            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            MainLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.MainLabel.Text");
            MainGroupBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.MainGroupBox.Text");
            // A colon is appended here because the resource strings carry only the bare field
            // name.
            FirstNameLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.FirstNameLabel.Text") + ":";
            NameLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.NameLabel.Text") + ":";
            BirthdayLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.BirthdayLabel.Text") + ":";
            ClassLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ClassLabel.Text") + ":";
            ClassTeacherLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ClassTeacherLabel.Text") + ":";

            // Each combo box gets the same five entries in the same order, so item index i always
            // stands for column i + 1. That makes the "- 1" and "+ 1" conversions below consistent
            // across all fields.
            FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items1"));
            FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items2"));
            FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items3"));
            FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items4"));
            FirstNameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items5"));

            NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items1"));
            NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items2"));
            NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items3"));
            NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items4"));
            NameComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items5"));

            BirthdayComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items1"));
            BirthdayComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items2"));
            BirthdayComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items3"));
            BirthdayComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items4"));
            BirthdayComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items5"));

            ClassComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items1"));
            ClassComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items2"));
            ClassComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items3"));
            ClassComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items4"));
            ClassComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items5"));

            ClassTeacherComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items1"));
            ClassTeacherComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items2"));
            ClassTeacherComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items3"));
            ClassTeacherComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items4"));
            ClassTeacherComboBox.Items.Add(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizePupilFileFormatForm.ComboBoxColumn.Items5"));

            //First load column format settings!
            try
            {
                // Each stored 1-based column becomes a 0-based index, for example column 3 becomes
                // index 2. A missing key, or a value whose index falls outside -1..4, throws and
                // sends control to the catch block. A stored 0 gives -1, which clears the
                // selection instead of throwing.
                FirstNameComboBox.SelectedIndex = columnSettings.PupilFileFormatDictionary["FirstNameColumn"] - 1;
                NameComboBox.SelectedIndex = columnSettings.PupilFileFormatDictionary["NameColumn"] - 1;
                BirthdayComboBox.SelectedIndex = columnSettings.PupilFileFormatDictionary["BirthdayColumn"] - 1;
                ClassComboBox.SelectedIndex = columnSettings.PupilFileFormatDictionary["ClassNameColumn"] - 1;
                ClassTeacherComboBox.SelectedIndex = columnSettings.PupilFileFormatDictionary["ClassTeacherColumn"] - 1;
            }
            catch (System.Exception)
            {
                // Any failure resets all five boxes, including those already set above it. The
                // default layout is name 1, first name 2, class 3, birthday 4, class teacher 5.
                FirstNameComboBox.SelectedIndex = 1;
                NameComboBox.SelectedIndex = 0;
                BirthdayComboBox.SelectedIndex = 3;
                ClassComboBox.SelectedIndex = 2;
                ClassTeacherComboBox.SelectedIndex = 4;

                // The defaults are written back as 1-based numbers, for example first name index 1
                // becomes column 2. This gives later reads in OkButtonClick an entry for every
                // key.
                var dic = new Dictionary<string, int>();
                dic.Add("FirstNameColumn", FirstNameComboBox.SelectedIndex + 1);
                dic.Add("NameColumn", NameComboBox.SelectedIndex + 1);
                dic.Add("BirthdayColumn", BirthdayComboBox.SelectedIndex + 1);
                dic.Add("ClassNameColumn", ClassComboBox.SelectedIndex + 1);
                dic.Add("ClassTeacherColumn", ClassTeacherComboBox.SelectedIndex + 1);

                columnSettings.PupilFileFormatDictionary = dic;
                // The result of saving is ignored here. The form opens with the defaults either
                // way.
                columnSettings.SaveSettings();
            }

            //Set Text
            OkButton.Text = MideTec.WebweaverResources.GetString("SaveButton.Text");
            DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
        }

        /// <summary>
        /// Wired to BirthdayLabel's Click event in the designer; it does nothing.
        /// </summary>
        private void BirthdayLabelClick(object sender, System.EventArgs e)
        {

        }

        private void OkButtonClick(object sender, System.EventArgs e)
        {
            // Each selected index is added to the list only if it is not already there, and the
            // flag is set otherwise. Because every box is checked against all earlier distinct
            // indices, any repeated column is caught regardless of which pair repeats. For
            // example, first name 1 and class 1 set the flag when the class box is reached.
            bool sameColumnSelected = false;
            List<int> indices = new List<int>();
            indices.Add(FirstNameComboBox.SelectedIndex);
            if (!indices.Contains(NameComboBox.SelectedIndex))
            {
                indices.Add(NameComboBox.SelectedIndex);
            }
            else
            {
                sameColumnSelected = true;
            }

            if (!indices.Contains(BirthdayComboBox.SelectedIndex))
            {
                indices.Add(BirthdayComboBox.SelectedIndex);
            }
            else
            {
                sameColumnSelected = true;
            }

            if (!indices.Contains(ClassTeacherComboBox.SelectedIndex))
            {
                indices.Add(ClassTeacherComboBox.SelectedIndex);
            }
            else
            {
                sameColumnSelected = true;
            }

            if (!indices.Contains(ClassComboBox.SelectedIndex))
            {
                indices.Add(ClassComboBox.SelectedIndex);
            }
            else
            {
                sameColumnSelected = true;
            }

            // DialogResult is reset to None so the dialog stays open and the user can correct the
            // selection.
            if (sameColumnSelected)
            {
                MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.SameColumnsSelected.Text"), MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.SameColumnsSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.None;
                return;
            }
            else
            {
                // The stored 1-based values are compared with the current 0-based indices. A save
                // happens only if at least one of the five fields changed.
                bool update = false;
                if (FirstNameComboBox.SelectedIndex != (columnSettings.PupilFileFormatDictionary["FirstNameColumn"] - 1)) { update = true; }
                if (NameComboBox.SelectedIndex != (columnSettings.PupilFileFormatDictionary["NameColumn"] - 1)) { update = true; }
                if (BirthdayComboBox.SelectedIndex != (columnSettings.PupilFileFormatDictionary["BirthdayColumn"] - 1)) { update = true; }
                if (ClassComboBox.SelectedIndex != (columnSettings.PupilFileFormatDictionary["ClassNameColumn"] - 1)) { update = true; }
                if (ClassTeacherComboBox.SelectedIndex != (columnSettings.PupilFileFormatDictionary["ClassTeacherColumn"] - 1)) { update = true; }

                if (update)
                {
                    var dic = new Dictionary<string, int>();
                    dic.Add("FirstNameColumn", FirstNameComboBox.SelectedIndex + 1);
                    dic.Add("NameColumn", NameComboBox.SelectedIndex + 1);
                    dic.Add("BirthdayColumn", BirthdayComboBox.SelectedIndex + 1);
                    dic.Add("ClassNameColumn", ClassComboBox.SelectedIndex + 1);
                    dic.Add("ClassTeacherColumn", ClassTeacherComboBox.SelectedIndex + 1);

                    // The in-memory mapping is replaced before saving and restored if the save
                    // fails.
                    var previous = columnSettings.PupilFileFormatDictionary;
                    columnSettings.PupilFileFormatDictionary = dic;

                    // SaveSettings reports success as a bool. On success the dialog ends with OK
                    // and is hidden.
                    if (columnSettings.SaveSettings())
                    {
                        DialogResult = DialogResult.OK;
                        Hide();
                    }
                    else
                    {
                        // The old dictionary is restored so the in-memory mapping still matches
                        // what was last saved. The form then stays open with the user's unsaved
                        // selection.
                        columnSettings.PupilFileFormatDictionary = previous;
                        MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ErrorOnSaving.Text"), MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeTeacherFileFormatForm.ErrorOnSaving.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                    }
                }
                else
                {
                    // Nothing changed, so the dialog closes with OK without writing the settings.
                    DialogResult = DialogResult.OK;
                    Hide();
                }
            }
            // Processes pending window messages so that hiding, or the message box, takes effect
            // before the handler returns.
            Application.DoEvents();
        }

        /// <summary>
        /// The designer gives DismissButton the Cancel DialogResult and makes it the form's
        /// CancelButton. Clicking it or pressing Escape therefore ends the dialog with Cancel. This
        /// handler only hides the form and leaves the stored mapping untouched.
        /// </summary>
        private void DismissButtonClick(object sender, System.EventArgs e)
        {
            Hide();
            Application.DoEvents();
        }

    }
}
