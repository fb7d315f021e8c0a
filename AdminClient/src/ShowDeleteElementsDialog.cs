/*
 * Windows Forms dialog that lists teacher and pupil accounts queued for deletion as checkbox rows,
 * all checked at first, so the user can keep some accounts by unchecking them. The constructor
 * stores both delete lists, builds the controls, swaps in localized texts and fills the two list
 * views. The two "deselect all" handlers rebuild their list view from the stored delete lists with
 * every row unchecked. The OK handler collects the accounts of checked rows into
 * SelectedTeacherList and SelectedPupilList, matching by Login, so the caller should read those
 * lists after the dialog returns OK; they stay empty on cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
    /// <summary>
    /// Shows a dialog that allows to exclude some or all of the persons from deletion
    /// </summary>
    public class ShowDeleteElementsDialog : Form
    {
        private IContainer components;
        private Button DisablePupilSelectionButton;
        private Button DisableTeacherSelectionButton;
        private ColumnHeader PersonNameColumnHeader;
        private ColumnHeader EventColumnHeader;
        private ColumnHeader ClassColumnHeader;
        private Label MainLabel;
        private Label PupilLabel;
        private ListView PupilListView;
        private GroupBox PupilsGroupBox;
        private ColumnHeader OldClassColumnHeader;
        private ColumnHeader DeltaEventColumnHeader;
        private ColumnHeader PersonColumnHeader;
        private ListView TeacherListView;
        private Button DismissButton;
        private Button OKButton;
        private Label TeacherLabel;
        private GroupBox TeacherGroupBox;

        //List of the pupil accounts which are not in our institution anymore
        public List<LusdPersonDelete> AllDeleteListPupils { get; set; }

        //List of our accounts which are not in LUSD anymore
        public List<LusdPersonDelete> AllDeleteListTeacher { get; set; }

        //Accounts which will be deleted
        public List<WebweaverUser> SelectedPupilList { get; set; }

        //Accounts which will be deleted
        public List<WebweaverUser> SelectedTeacherList { get; set; }

        /// <summary>
        /// Create a dialog that allows to exclude some or all of the persons from deletion
        /// </summary>
        /// <param name="teacherDeleteList">List of accounts in the schools database but are no longer part of the LUSD database</param>
        /// <param name="pupilDeleteList">List of accounts in the schools database but are no longer part of the LUSD database</param>
        public ShowDeleteElementsDialog(List<LusdPersonDelete> teacherDeleteList, List<LusdPersonDelete> pupilDeleteList)
        {
            // The handlers later read these properties again, so the OK and deselect actions use
            // whatever lists they hold at that time.
            AllDeleteListPupils = pupilDeleteList;
            AllDeleteListTeacher = teacherDeleteList;
            // Both selected lists start empty and are filled only in OKButtonClick.
            SelectedPupilList = new List<WebweaverUser>();
            SelectedTeacherList = new List<WebweaverUser>();

            // The controls are created here, so this call must come before any of the text
            // assignments below.
            InitializeComponent();
            // Localized resource texts replace the German defaults set in InitializeComponent.
            MainLabel.Text = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClass.MainLabel.Text");
            TeacherGroupBox.Text = WebweaverResources.GetString("Admin.RoleId0.Text");
            TeacherLabel.Text = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClass.TeacherLabel.Text");
            PersonColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PersonColumnHeader.Text");
            DeltaEventColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.DeltaEventColumnHeader.Text");
            OldClassColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.OldClassColumnHeader.Text");
            DisableTeacherSelectionButton.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.DisableTeacherSelectionButton.Text");
            PupilsGroupBox.Text = WebweaverResources.GetString("Admin.RoleId1.Text");
            PupilLabel.Text = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClass.PupilLabel.Text");
            PersonNameColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilPersonColumnHeader.Text");
            EventColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilDeltaEventColumnHeader.Text");
            ClassColumnHeader.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.PupilOldClassColumnHeader.Text");
            DisablePupilSelectionButton.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.DisablePupilSelectionButton.Text");
            OKButton.Text = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.OKButtonButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            Text = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClassTitle.Text");
            // Each teacher becomes one row: full name, a fixed event text, and the old classes.
            // Tag keeps the WebweaverUser that OKButtonClick matches on.
            foreach (LusdPersonDelete lusdPersonDelete in teacherDeleteList)
            {
                string[] listViewItem = new string[3];
                listViewItem[0] = lusdPersonDelete.WebWeaverUserEntry.FullName;
                listViewItem[1] = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClass.TeacherResign.Text");
                listViewItem[2] = string.Empty;
                // Every class value is prefixed with ", ". For classes 5a and 6b the text is ",
                // 5a, 6b". Remove(0, 1) drops the first comma and Trim drops the leading space,
                // which gives "5a, 6b".
                foreach (KeyValuePair<string, string> keyValuePair in lusdPersonDelete.OldClassesHashtable)
                {
                    listViewItem[2] = listViewItem[2] + ", " + keyValuePair.Value;
                }
                if (lusdPersonDelete.OldClassesHashtable.Count > 0)
                    listViewItem[2] = listViewItem[2].Remove(0, 1).Trim();
                // A teacher with no old classes shows the NoClass text instead of an empty cell.
                if (lusdPersonDelete.OldClassesHashtable.Count == 0)
                    listViewItem[2] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
                ListViewItem viewItem = new ListViewItem(listViewItem);
                viewItem.Tag = lusdPersonDelete.WebWeaverUserEntry;
                // Rows start checked, so every listed account is deleted unless the user unchecks
                // it.
                viewItem.Checked = true;
                TeacherListView.Items.Add(viewItem);
            }
            // The ascending sort compares item text, which is the first column (full name).
            TeacherListView.Sorting = SortOrder.Ascending;
            TeacherListView.Sort();
            // The %1 placeholder becomes the number of teacher rows. The deselect handler keeps
            // the same rows, so this count stays correct.
            TeacherLabel.Text = TeacherLabel.Text.Replace("%1", TeacherListView.Items.Count.ToString());
            // Collects each distinct old class name once. Contains is a linear check that keeps
            // duplicates out.
            List<string> stringList = new List<string>();
            foreach (LusdPersonDelete lusdPersonDelete in pupilDeleteList)
            {
                if (!stringList.Contains(lusdPersonDelete.OldClassName))
                    stringList.Add(lusdPersonDelete.OldClassName);
            }
            // The pupil list is grouped by class in this sorted order. Its Sorting property is
            // never set, so the order of insertion below is the order shown.
            stringList.Sort();
            foreach (string str in stringList)
            {
                // For each class, the whole pupil list is scanned again to pick that class's
                // members. The members are then ordered with PupilListComparer before they are
                // appended.
                List<ListViewItem> listViewItemList = new List<ListViewItem>();
                foreach (LusdPersonDelete lusdPersonDelete in pupilDeleteList)
                {
                    if (lusdPersonDelete.OldClassName == str)
                    {
                        string[] listViewItem = new string[3];
                        listViewItem[0] = lusdPersonDelete.WebWeaverUserEntry.FullName;
                        listViewItem[1] = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClass.PupilResign.Text");
                        listViewItem[2] = lusdPersonDelete.OldClassName;
                        ListViewItem viewItem = new ListViewItem(listViewItem);
                        viewItem.Tag = lusdPersonDelete.WebWeaverUserEntry;
                        viewItem.Checked = true;
                        listViewItemList.Add(viewItem);
                    }
                }
                listViewItemList.Sort(new PupilListComparer());
                for (int index = 0; index < listViewItemList.Count; ++index)
                    PupilListView.Items.Add(listViewItemList[index]);
            }
            // Puts the pupil row count into the %1 placeholder, as done for teachers.
            PupilLabel.Text = PupilLabel.Text.Replace("%1", PupilListView.Items.Count.ToString());
        }

        /// <summary>
        /// Releases the used resources.
        /// </summary>
        /// <param name="disposing">true to release managed resources</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called from Dispose() and not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            TeacherGroupBox = new GroupBox();
            DisableTeacherSelectionButton = new Button();
            TeacherListView = new ListView();
            PersonColumnHeader = new ColumnHeader();
            DeltaEventColumnHeader = new ColumnHeader();
            OldClassColumnHeader = new ColumnHeader();
            TeacherLabel = new Label();
            OKButton = new Button();
            DismissButton = new Button();
            PupilsGroupBox = new GroupBox();
            DisablePupilSelectionButton = new Button();
            PupilListView = new ListView();
            PersonNameColumnHeader = new ColumnHeader();
            EventColumnHeader = new ColumnHeader();
            ClassColumnHeader = new ColumnHeader();
            PupilLabel = new Label();
            MainLabel = new Label();
            TeacherGroupBox.SuspendLayout();
            PupilsGroupBox.SuspendLayout();
            SuspendLayout();

            TeacherGroupBox.Controls.Add(DisableTeacherSelectionButton);
            TeacherGroupBox.Controls.Add(TeacherListView);
            TeacherGroupBox.Controls.Add(TeacherLabel);
            TeacherGroupBox.Location = new Point(12, 43);
            TeacherGroupBox.Name = "TeacherGroupBox";
            TeacherGroupBox.Size = new Size(583, 228);
            TeacherGroupBox.TabIndex = 0;
            TeacherGroupBox.TabStop = false;
            TeacherGroupBox.Text = "Lehrer";

            DisableTeacherSelectionButton.Location = new Point(453, 199);
            DisableTeacherSelectionButton.Name = "DisableTeacherSelectionButton";
            DisableTeacherSelectionButton.Size = new Size(124, 23);
            DisableTeacherSelectionButton.TabIndex = 3;
            DisableTeacherSelectionButton.Text = "Alle abwählen";
            DisableTeacherSelectionButton.UseVisualStyleBackColor = true;
            DisableTeacherSelectionButton.Click += DisableTeacherSelectionButtonClick;

            TeacherListView.CheckBoxes = true;
            TeacherListView.Columns.AddRange(new[] { PersonColumnHeader, DeltaEventColumnHeader, OldClassColumnHeader });
            TeacherListView.FullRowSelect = true;
            TeacherListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            TeacherListView.Location = new Point(6, 42);
            TeacherListView.MultiSelect = false;
            TeacherListView.Name = "TeacherListView";
            TeacherListView.ShowGroups = false;
            TeacherListView.Size = new Size(571, 153);
            TeacherListView.TabIndex = 1;
            TeacherListView.UseCompatibleStateImageBehavior = false;
            TeacherListView.View = View.Details;
            PersonColumnHeader.Text = "Person";
            PersonColumnHeader.Width = 210;
            DeltaEventColumnHeader.Text = "Ereignis";
            DeltaEventColumnHeader.Width = 140;
            OldClassColumnHeader.Text = "Alte Klasse";
            OldClassColumnHeader.Width = 160;

            TeacherLabel.Location = new Point(6, 16);
            TeacherLabel.Name = "TeacherLabel";
            TeacherLabel.Size = new Size(557, 23);
            TeacherLabel.TabIndex = 0;
            TeacherLabel.Text = "%1 Lehrer werden entfernt";

            OKButton.DialogResult = DialogResult.OK;
            OKButton.Location = new Point(115, 583);
            OKButton.Name = "OKButton";
            OKButton.Size = new Size(115, 23);
            OKButton.TabIndex = 1;
            OKButton.Text = "Fortfahren";
            OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += OKButtonClick;

            DismissButton.DialogResult = DialogResult.Cancel;
            DismissButton.Location = new Point(370, 583);
            DismissButton.Name = "DismissButton";
            DismissButton.Size = new Size(115, 23);
            DismissButton.TabIndex = 2;
            DismissButton.Text = "Abbrechen";
            DismissButton.UseVisualStyleBackColor = true;
            DismissButton.Click += DismissButtonClick;

            PupilsGroupBox.Controls.Add(DisablePupilSelectionButton);
            PupilsGroupBox.Controls.Add(PupilListView);
            PupilsGroupBox.Controls.Add(PupilLabel);
            PupilsGroupBox.Location = new Point(12, 280);
            PupilsGroupBox.Name = "PupilsGroupBox";
            PupilsGroupBox.Size = new Size(583, 278);
            PupilsGroupBox.TabIndex = 3;
            PupilsGroupBox.TabStop = false;
            PupilsGroupBox.Text = "Schüler";

            DisablePupilSelectionButton.Location = new Point(453, 249);
            DisablePupilSelectionButton.Name = "DisablePupilSelectionButton";
            DisablePupilSelectionButton.Size = new Size(124, 23);
            DisablePupilSelectionButton.TabIndex = 3;
            DisablePupilSelectionButton.Text = "Alle abwählen";
            DisablePupilSelectionButton.UseVisualStyleBackColor = true;
            DisablePupilSelectionButton.Click += DisablePupilSelectionButtonClick;

            PupilListView.CheckBoxes = true;
            PupilListView.Columns.AddRange(new[] { PersonNameColumnHeader, EventColumnHeader, ClassColumnHeader });
            PupilListView.FullRowSelect = true;
            PupilListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            PupilListView.Location = new Point(6, 42);
            PupilListView.MultiSelect = false;
            PupilListView.Name = "PupilListView";
            PupilListView.ShowGroups = false;
            PupilListView.Size = new Size(571, 203);
            PupilListView.TabIndex = 1;
            PupilListView.UseCompatibleStateImageBehavior = false;
            PupilListView.View = View.Details;
            PersonNameColumnHeader.Text = "Person";
            PersonNameColumnHeader.Width = 210;
            EventColumnHeader.Text = "Ereignis";
            EventColumnHeader.Width = 140;
            ClassColumnHeader.Text = "Alte Klasse";
            ClassColumnHeader.Width = 160;

            PupilLabel.Location = new Point(6, 16);
            PupilLabel.Name = "PupilLabel";
            PupilLabel.Size = new Size(557, 23);
            PupilLabel.TabIndex = 0;
            PupilLabel.Text = "%1 Schüler werden entfernt";

            MainLabel.Location = new Point(18, 9);
            MainLabel.Name = "MainLabel";
            MainLabel.Size = new Size(571, 23);
            MainLabel.TabIndex = 4;
            MainLabel.Text = "Folgende Personen sind in Ihren Synchronisationstabellen nicht mehr enthalten und werden aus Ihrer Institution entfernt";
            MainLabel.TextAlign = ContentAlignment.MiddleLeft;
            AcceptButton = OKButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = DismissButton;
            ClientSize = new Size(607, 618);
            Controls.Add(MainLabel);
            Controls.Add(PupilsGroupBox);
            Controls.Add(DismissButton);
            Controls.Add(OKButton);
            Controls.Add(TeacherGroupBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShowDeleteElementsDialogClass";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Zu löschende Elemente";
            TeacherGroupBox.ResumeLayout(false);
            PupilsGroupBox.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Close dialog and cancel the update
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event arguments</param>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so ShowDialog returns Cancel. The selected
            // lists stay empty. DoEvents handles pending messages so the hidden form disappears
            // before the caller continues.
            Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Close dialog and proceed with update
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event arguments</param>
        private void OKButtonClick(object sender, EventArgs e)
        {
            // For each checked teacher row, every entry in AllDeleteListTeacher is checked. Each
            // entry whose Login equals the tagged user's Login is added, so two entries sharing a
            // Login would both be added for each checked row.
            foreach (ListViewItem listViewItem in TeacherListView.Items)
            {
                if (listViewItem.Checked)
                {
                    foreach (LusdPersonDelete lusdPersonDelete in AllDeleteListTeacher)
                    {
                        // The cast relies on every row's Tag being set to a WebweaverUser, as the
                        // constructor and the deselect handler do.
                        if (lusdPersonDelete.WebWeaverUserEntry.Login == ((WebweaverUser)listViewItem.Tag).Login)
                        {
                            SelectedTeacherList.Add(lusdPersonDelete.WebWeaverUserEntry);
                        }
                    }
                }
            }
            // Same matching for pupils: a checked row adds every AllDeleteListPupils entry with
            // the same Login.
            foreach (ListViewItem listViewItem in PupilListView.Items)
            {
                if (listViewItem.Checked)
                {
                    foreach (LusdPersonDelete lusdPersonDelete in AllDeleteListPupils)
                    {
                        if (lusdPersonDelete.WebWeaverUserEntry.Login == ((WebweaverUser)listViewItem.Tag).Login)
                        {
                            SelectedPupilList.Add(lusdPersonDelete.WebWeaverUserEntry);
                        }
                    }
                }
            }
            //Set result to dialog result
            DialogResult = DialogResult.OK;
            // Setting DialogResult makes ShowDialog return OK. Hide and DoEvents then close the
            // form the same way the dismiss handler does.
            Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Uncheck all teacher checkboxes
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event arguments</param>
        private void DisableTeacherSelectionButtonClick(object sender, EventArgs e)
        {
            // BeginUpdate stops redrawing until EndUpdate, so clearing and refilling the list does
            // not flicker row by row.
            TeacherListView.BeginUpdate();
            // Instead of unchecking the existing rows, the list is cleared and rebuilt from
            // AllDeleteListTeacher. This means earlier checks made by the user are lost as well.
            TeacherListView.Items.Clear();
            foreach (LusdPersonDelete lusdPersonDelete in AllDeleteListTeacher)
            {
                // Row text is built exactly as in the constructor, with the old classes joined by
                // commas or replaced by the NoClass text.
                string[] listViewItem = new string[3];
                listViewItem[0] = lusdPersonDelete.WebWeaverUserEntry.FullName;
                listViewItem[1] = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClass.TeacherResign.Text");
                listViewItem[2] = string.Empty;
                foreach (KeyValuePair<string, string> keyValuePair in lusdPersonDelete.OldClassesHashtable)
                {
                    listViewItem[2] = listViewItem[2] + ", " + keyValuePair.Value;
                }
                if (lusdPersonDelete.OldClassesHashtable.Count > 0)
                    listViewItem[2] = listViewItem[2].Remove(0, 1).Trim();
                if (lusdPersonDelete.OldClassesHashtable.Count == 0)
                    listViewItem[2] = WebweaverResources.GetString("Admin.ShowDeltaElementsDialogClass.NoClass.Text");
                ListViewItem viewItem = new ListViewItem(listViewItem);
                viewItem.Tag = lusdPersonDelete.WebWeaverUserEntry;
                // The only difference from the constructor's rows is that the row starts
                // unchecked.
                viewItem.Checked = false;
                TeacherListView.Items.Add(viewItem);
            }
            // The sort is applied again so the rebuilt rows keep the same name order as before.
            TeacherListView.Sorting = SortOrder.Ascending;
            TeacherListView.Sort();
            // Ends the update started above, so the list redraws once with the rebuilt rows.
            TeacherListView.EndUpdate();
        }

        /// <summary>
        /// Uncheck all pupil checkboxes
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event arguments</param>
        private void DisablePupilSelectionButtonClick(object sender, EventArgs e)
        {
            // The pupil list is rebuilt the same way: rows grouped by sorted class name and
            // ordered by PupilListComparer within each class, now all unchecked.
            PupilListView.BeginUpdate();
            PupilListView.Items.Clear();
            List<string> stringList = new List<string>();
            foreach (LusdPersonDelete lusdPersonDelete in AllDeleteListPupils)
            {
                if (!stringList.Contains(lusdPersonDelete.OldClassName))
                    stringList.Add(lusdPersonDelete.OldClassName);
            }
            // The default string sort gives the same class order as the constructor, so the rows
            // come back in the same order.
            stringList.Sort();
            foreach (string str in stringList)
            {
                List<ListViewItem> listViewItemList = new List<ListViewItem>();
                foreach (LusdPersonDelete lusdPersonDelete in AllDeleteListPupils)
                {
                    if (lusdPersonDelete.OldClassName == str)
                    {
                        string[] listViewItem = new string[3];
                        listViewItem[0] = lusdPersonDelete.WebWeaverUserEntry.FullName;
                        listViewItem[1] = WebweaverResources.GetString("Admin.ShowDeleteElementsDialogClass.PupilResign.Text");
                        listViewItem[2] = lusdPersonDelete.OldClassName;
                        ListViewItem viewItem = new ListViewItem(listViewItem);
                        viewItem.Tag = lusdPersonDelete.WebWeaverUserEntry;
                        // Rows start unchecked, so no pupil is deleted unless the user checks it
                        // again before OK.
                        viewItem.Checked = false;
                        listViewItemList.Add(viewItem);
                    }
                }
                listViewItemList.Sort(new PupilListComparer());
                for (int index = 0; index < listViewItemList.Count; ++index)
                    PupilListView.Items.Add(listViewItemList[index]);
            }
            // Ends the update started above, so the list redraws once. PupilLabel is not changed
            // because the row count is the same.
            PupilListView.EndUpdate();
        }
    }
}
