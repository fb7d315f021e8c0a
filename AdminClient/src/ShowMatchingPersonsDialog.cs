/*
 * Shows the candidate pairs between platform accounts and people from the synchronisation file as
 * checkable rows, one list for teachers and one for pupils, and turns the user's choice into
 * public result collections. The constructor fills both lists from four index-keyed dictionaries
 * and stores each pair in the row's Tag as a DictionaryEntry with the WebweaverUser as key.
 * OKButtonClick clears the results, rebuilds them from the rows and the two skip boxes, then hides
 * the form, after which callers read the public fields. A duplicate link stops OK with a message
 * and leaves bShowDialog true.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace AdminClient
{
    public partial class ShowMatchingPersonsDialog :Form
    {
        /// <summary>
        /// Set false by a successful OK and back to true when OK finds a duplicate link; the cancel
        /// button leaves it unchanged.
        /// </summary>
        public bool bShowDialog = true;
        /// <summary>
        /// Kept in step with the SkipTeacher box by its CheckedChanged handler.
        /// </summary>
        public bool bSkipTeacher = false;
        /// <summary>
        /// Filled from checked pupil rows, platform account to file pupil; a platform account can
        /// appear at most once, because Dictionary.Add throws on a repeated key.
        /// </summary>
        public Dictionary<WebweaverUser, LusdPupil> pupilMatchingDictionary = new Dictionary<WebweaverUser, LusdPupil>();
        public Dictionary<WebweaverUser, LusdTeacher> teacherMatchingDictionary = new Dictionary<WebweaverUser, LusdTeacher>();
        /// <summary>
        /// Reverse of teacherMatchingDictionary, so a file teacher can be linked to only one
        /// platform account; it is replaced on each OK unless teachers are skipped.
        /// </summary>
        public Dictionary<LusdTeacher, WebweaverUser> teacherReverseMatchingHashtable = new Dictionary<LusdTeacher, WebweaverUser>();
        /// <summary>
        /// People from the file that no checked row links, left to be created as new.
        /// </summary>
        public List<LusdPupil> newPupilList = new List<LusdPupil>();
        public List<LusdTeacher> newTeacherList = new List<LusdTeacher>();
        /// <summary>
        /// Platform accounts linked by a checked row, or every listed account when that group is
        /// skipped, held as object.
        /// </summary>
        public List<object> removeFromDeletePupilList = new List<object>();
        public List<object> removeFromDeleteTeacherList = new List<object>();

        /// <summary>
        /// Each teacher dictionary and each pupil dictionary must hold the keys 0 to Count-1,
        /// because entry i of one is paired with entry i of the other; a missing key throws
        /// KeyNotFoundException. The ref parameters are only read.
        /// </summary>
        public ShowMatchingPersonsDialog(ref Dictionary<int, WebweaverUser> matchingWebweaverTeacher, ref Dictionary<int, LusdTeacher> matchingLusdTeacher, ref Dictionary<int, WebweaverUser> matchingWebweaverPupil, ref Dictionary<int, LusdPupil> matchingLusdPupil)
        {
            this.bShowDialog = true;
            this.removeFromDeletePupilList = new List<object>();
            this.removeFromDeleteTeacherList = new List<object>();
            this.newPupilList = new List<LusdPupil>();
            this.newTeacherList = new List<LusdTeacher>();
            this.pupilMatchingDictionary = new Dictionary<WebweaverUser, LusdPupil>();
            this.teacherMatchingDictionary = new Dictionary<WebweaverUser, LusdTeacher>();
            this.teacherReverseMatchingHashtable = new Dictionary<LusdTeacher, WebweaverUser>();

            InitializeComponent();
			this.MainLabel.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialogClass.MainLabel.Text");
            this.TeacherGroupBox.Text = MideTec.WebweaverResources.GetString("Admin.RoleId0.Text");
            this.PupilGroupBox.Text = MideTec.WebweaverResources.GetString("Admin.RoleId1.Text");
            this.PlattformNameColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialogClass.PlattformColumnHeader.Text");
            this.FileTableNameColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialogClass.FileTableColumnHeader.Text");
            this.FoundPupilColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialogClass.FoundPupilColumnHeader.Text");
            this.FileTablePupilColumnHeader.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialogClass.FilePupilTableColumnHeader.Text");
            this.OKButton.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialogClass.OKButton.Text");
            this.DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
            this.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialogClassTitle.Text");
            // AutoSize is switched on only when the configured osVersion is exactly "Windows";
            // otherwise the designer sizes stay.
            this.SkipTeacher.AutoSize = (MideTec.WebweaverConfigurationClass.osVersion == "Windows") ? true : false;
            this.SkipTeacher.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialog.SkipTeacher.Text");
            this.SkipPupil.AutoSize = (MideTec.WebweaverConfigurationClass.osVersion == "Windows") ? true : false;
            this.SkipPupil.Text = MideTec.WebweaverResources.GetString("Admin.ShowMatchingPersonsDialog.SkipPupil.Text");
            this.AutoSize = (MideTec.WebweaverConfigurationClass.osVersion == "Windows") ? true : false;
            for (int index = 0; index < matchingWebweaverTeacher.Count; index++)
            {
                WebweaverUser tempWWUser = matchingWebweaverTeacher[index];
                LusdTeacher tempLusdTeacher = matchingLusdTeacher[index];
                // Columns are platform name and login, a link marker, and the file name; the Tag
                // carries the pair, so OK reads it back from the row and not from the row
                // position.
                ListViewItem newListViewItem = new ListViewItem(new string[3] { tempWWUser.FullName + " - " + tempWWUser.Login, " <-> ", tempLusdTeacher.FirstName + " " + tempLusdTeacher.LastName });
                newListViewItem.Checked = false;
                DictionaryEntry tempDict = new DictionaryEntry(tempWWUser, tempLusdTeacher);
                newListViewItem.Tag = tempDict;
                this.TeacherListView.Items.Add(newListViewItem);
            }
            this.TeacherListView.Sort();

            for (int index = 0; index < matchingWebweaverPupil.Count; index++)
            {
                WebweaverUser tempWWUser = matchingWebweaverPupil[index];
                LusdPupil tempLusdPupil = matchingLusdPupil[index];
                // The birthday is taken from the part of Uid after its last dot, with underscores
                // turned into dots, so a Uid ending in ".01_02_2003" gives "01.02.2003"; with no
                // dot LastIndexOf returns -1 and the whole Uid is used.
                string tempBirthday = tempWWUser.Uid.Substring(tempWWUser.Uid.LastIndexOf(".") + 1).Replace('_', '.');
                DateTime date;

                // TryParse uses the current culture; text that does not parse is shown as a
                // placeholder, and the value is only displayed.
                if (!DateTime.TryParse(tempBirthday, out date))
                {
                    tempBirthday = "--.--.----";
                }
                ListViewItem newListViewItem = new ListViewItem(new string[3] { tempWWUser.FullName + "; " + tempBirthday + "; " + tempWWUser.MappingA, " <-> ", tempLusdPupil.FirstName + " " + tempLusdPupil.LastName + "; " + tempLusdPupil.Birthday + "; " + tempLusdPupil.LusdClass.ClassName });
                newListViewItem.Checked = false;
                DictionaryEntry tempDict = new DictionaryEntry(tempWWUser, tempLusdPupil);
                newListViewItem.Tag = tempDict;
                this.PupilListView.Items.Add(newListViewItem);
            }
            this.PupilListView.Sort();
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            // Assumes success; the duplicate paths below set it back to true.
            bShowDialog = false;
            // Every result collection is emptied first, so each click derives the outcome only
            // from the current checks.
            pupilMatchingDictionary.Clear();
            teacherMatchingDictionary.Clear();
            newPupilList.Clear();
            newTeacherList.Clear();
            removeFromDeleteTeacherList.Clear();
            removeFromDeletePupilList.Clear();
            if (!SkipTeacher.Checked)
            {
                // A fresh reverse map for this click; the skip branch leaves the previous one as
                // it is.
                teacherReverseMatchingHashtable = new Dictionary<LusdTeacher, WebweaverUser>();
                for (int i = 0; i < TeacherListView.Items.Count; i++)
                {
                    ListViewItem tempItem = TeacherListView.Items[i];
                    DictionaryEntry tempMatching = (DictionaryEntry)tempItem.Tag;
                    if (tempItem.Checked)
                    {
                        try
                        {
                            // Both Add calls throw on a repeated key, so one platform account
                            // checked against two teachers, or one teacher checked against two
                            // accounts, ends in the catch.
                            teacherMatchingDictionary.Add((WebweaverUser)tempMatching.Key, (LusdTeacher)tempMatching.Value);
                            teacherReverseMatchingHashtable.Add((LusdTeacher)tempMatching.Value, (WebweaverUser)tempMatching.Key);
                            removeFromDeleteTeacherList.Add(tempMatching.Key);
                            // A teacher queued as new by an earlier unchecked row is taken back
                            // once a later checked row links it.
                            if (newTeacherList.Contains((LusdTeacher)tempMatching.Value))
                            {
                                newTeacherList.Remove((LusdTeacher)tempMatching.Value);
                            }
                        }
                        catch
                        {
                            // Returns before Hide, so the form stays open and the partly built
                            // results wait for the next OK to clear them.
                            bShowDialog = true;
                            MessageBox.Show("Sie können einem bereits auf der Plattform angelegten Account nur einen Account aus der Synchronisationsdatei zuweisen", "Doppelte Zuweisung", MessageBoxButtons.OK);
                            return;
                        }

                    }
                    else
                    {
                        LusdTeacher tempTeacher = (LusdTeacher)tempMatching.Value;
                        // An unchecked row queues its teacher only if no earlier checked row
                        // linked that teacher or its platform account and it is not queued yet.
                        // Example: rows (A,T1) checked then (A,T2) unchecked leave T2 out of
                        // newTeacherList; in the reverse order T2 is queued.
                        if (!teacherReverseMatchingHashtable.ContainsKey(tempTeacher) && !newTeacherList.Contains(tempTeacher) && !removeFromDeleteTeacherList.Contains(tempMatching.Key))
                        {
                            newTeacherList.Add(tempTeacher);
                        }
                    }
                }
            }
            else
            {
                // With teachers skipped, every listed platform account is kept from deletion, no
                // teacher from these rows stays queued as new, and teacherMatchingDictionary stays
                // empty.
                for (int i = 0; i < TeacherListView.Items.Count; i++)
                {
                    ListViewItem tempItem = TeacherListView.Items[i];
                    DictionaryEntry tempMatching = (DictionaryEntry)tempItem.Tag;
                    if (!removeFromDeleteTeacherList.Contains(tempMatching.Key))
                    {
                        removeFromDeleteTeacherList.Add(tempMatching.Key);
                    }
                    LusdTeacher tempTeacher = (LusdTeacher)tempMatching.Value;
                    if (newTeacherList.Contains(tempTeacher))
                    {
                        newTeacherList.Remove(tempTeacher);
                    }
                }
            }

            if (!SkipPupil.Checked)
            {
                // For pupils, an unchecked pupil is queued as new only once, and any checked row
                // that links it takes it back.
                Dictionary<LusdPupil, WebweaverUser> tempReverseHashtable = new Dictionary<LusdPupil, WebweaverUser>();
                for (int i = 0; i < PupilListView.Items.Count; i++)
                {
                    ListViewItem tempItem = PupilListView.Items[i];
                    DictionaryEntry tempMatching = (DictionaryEntry)tempItem.Tag;
                    if (tempItem.Checked)
                    {
                        try
                        {
                            // As with teachers, a repeated platform account or file pupil makes
                            // Add throw and ends in the catch.
                            pupilMatchingDictionary.Add((WebweaverUser)tempMatching.Key, (LusdPupil)tempMatching.Value);
                            tempReverseHashtable.Add((LusdPupil)tempMatching.Value, (WebweaverUser)tempMatching.Key);
                            if (!removeFromDeletePupilList.Contains(tempMatching.Key))
                            {
                                removeFromDeletePupilList.Add(tempMatching.Key);
                            }
                            if (newPupilList.Contains((LusdPupil)tempMatching.Value))
                            {
                                newPupilList.Remove((LusdPupil)tempMatching.Value);
                            }
                        }
                        catch
                        {
                            bShowDialog = true;
                            MessageBox.Show("Sie können einem bereits auf der Plattform angelegten Account nur einen Account aus der Synchronisationsdatei zuweisen", "Doppelte Zuweisung", MessageBoxButtons.OK);
                            return;
                        }

                    }
                    else
                    {
                        LusdPupil tempPupil = (LusdPupil)tempMatching.Value;
                        // Unlike the teacher rule, a platform account already linked by a checked
                        // row does not stop this row's pupil from being queued.
                        if (!tempReverseHashtable.ContainsKey(tempPupil) && !newPupilList.Contains(tempPupil))
                        {
                            newPupilList.Add(tempPupil);
                        }
                    }
                }
            }
            else
            {
                // Same as the teacher skip branch: all listed accounts are kept from deletion and
                // pupilMatchingDictionary stays empty.
                for (int i = 0; i < PupilListView.Items.Count; i++)
                {
                    ListViewItem tempItem = PupilListView.Items[i];
                    DictionaryEntry tempMatching = (DictionaryEntry)tempItem.Tag;
                    if (!removeFromDeletePupilList.Contains(tempMatching.Key))
                    {
                        removeFromDeletePupilList.Add(tempMatching.Key);
                    }
                    LusdPupil tempPupil = (LusdPupil)tempMatching.Value;
                    if (newPupilList.Contains(tempPupil))
                    {
                        newPupilList.Remove(tempPupil);
                    }
                }
            }
            // The form is hidden, not closed, so the public results stay readable; DoEvents lets
            // the hide be processed before the handler returns.
            this.Hide();
            Application.DoEvents();
        }

        private void DismissButtonClick(object sender, EventArgs e)
        {
            // Cancel only hides the form; bShowDialog and the results keep the values they had
            // before.
            this.Hide();
            Application.DoEvents();
        }        

		void SkipTeacher_CheckedChanged(object sender, EventArgs e)
		{
			bSkipTeacher = SkipTeacher.Checked;
		}



        
    }
}
