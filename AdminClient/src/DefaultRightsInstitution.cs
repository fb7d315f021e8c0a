/*
 * A modal WinForms dialog that edits the default rights a role gets, either its own base rights or
 * the rights it receives as a member of another role. Each constructor looks up the role's allowed
 * maximum rights in WebweaverUser.MaxBaseRightsList, splits each entry into a function name and an
 * optional "write" or "admin" level, and matches it against the current defaults to build one
 * RightsFunction row per function. The rows are stacked under the column headers, and the form
 * height and button positions follow the row count. OKButtonClick turns the radio choices back
 * into right strings in NewSetRights, validates them, compares them in order with the defaults and
 * saves only when something differs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
    public partial class DefaultRightsInstitution : Form
    {
        /// <summary>
        /// Result list filled by OKButtonClick; it is cleared and rebuilt on each click, so callers
        /// should read it only after the dialog returns OK.
        /// </summary>
        public List<String> NewSetRights { get; set; }
        private bool adminstrationDeaktivationRemark;
        private bool isInstituiton;
        /// <summary>
        /// One RightsFunction per allowed right, in the order of maxBaseRights; that order sets
        /// both the on-screen rows and the order of NewSetRights.
        /// </summary>
        private List<RightsFunction> avaiableRightsList;
        /// <summary>
        /// The original base-rights defaults, compared position by position in OKButtonClick to
        /// detect changes when not in member mode.
        /// </summary>
        private List<String> baseRights;
        private List<String> maxBaseRights;
        /// <summary>
        /// The original member-rights defaults, used the same way as baseRights but only in member
        /// mode.
        /// </summary>
        private List<String> memberRights;
        /// <summary>
        /// Set to true only by the member-rights constructor; the other constructor leaves it
        /// false, which makes OKButtonClick save base rights instead.
        /// </summary>
        private bool memberRightsMode;
        private int memberRightRoleId;
        private int roleId;

        /// <summary>
        /// Member-rights mode: currentRoleId is the role whose maximum rights bound the choices,
        /// and memberRightsRoleId is the second role whose name fills %2 in the role label and
        /// which is passed on when saving.
        /// </summary>
        public DefaultRightsInstitution(int currentRoleId, int memberRightsRoleId, List<string> defaultMemberRights)
        {
            NewSetRights = new List<String>();
            avaiableRightsList = new List<RightsFunction>();

            // Must run before the resource texts below, since the labels and buttons do not exist
            // until InitializeComponent creates them.
            InitializeComponent();
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            DeactivateLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.DeactivateLabel.Text");
            ActivateLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.ActivateLabel.Text");
            WriteLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.WriteLabel.Text");
            AdminLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.AdminLabel.Text");
            Text = WebweaverResources.GetString("Admin.DefaultRightsInInstitutionFormMemberRightsModeTitle.Text");

            roleId = currentRoleId;
            memberRightRoleId = memberRightsRoleId;
            memberRights = defaultMemberRights;
            memberRightsMode = true;
            // This loop has no break, so if several entries share the role id the last one wins;
            // the role must have an entry, as maxBaseRights is otherwise still null when the next
            // loop reads it.
            foreach (MaxBaseRightsEntry entry in WebweaverUser.MaxBaseRightsList)
            {
                if (entry.type == roleId)
                {
                    maxBaseRights = entry.MaxBaseRightsList;
                }
            }

            // Each allowed right becomes one row; e.g. "calendar_write" gives functionName
            // "calendar" and maxRight "write", while "files" gives functionName "files" and an
            // empty maxRight.
            foreach (String right in maxBaseRights)
            {
                var functionName = String.Empty;
                var maxRight = String.Empty;
                var functionDbName = String.Empty;
                var correctRight = String.Empty;
                var correctRightEntry = false;

                // LastIndexOf finds the final underscore, so only the last segment is treated as a
                // level; a suffix such as "_read" matches neither word and the whole string stays
                // the function name.
                if (!right.Contains("_"))
                {
                    functionName = right;
                }
                else if (right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin"))
                {
                    functionName = right.Substring(0, right.LastIndexOf("_"));
                }
                else
                {
                    functionName = right;
                }

                if (right.Contains("_"))
                {
                    if (right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin"))
                    {
                        maxRight = right.Substring(right.LastIndexOf("_") + 1);
                    }
                }


                // Parses each default right the same way and looks for one with the same function
                // name; if several match, correctRight keeps the level of the last match that
                // carried one.
                foreach (string baseRightEntry in memberRights)
                {
                    if (!baseRightEntry.Contains("_"))
                    {
                        functionDbName = baseRightEntry;
                    }
                    else if (baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("write")
                             || baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("admin"))
                    {
                        functionDbName = baseRightEntry.Substring(0, baseRightEntry.LastIndexOf("_"));
                    }
                    else
                    {
                        functionDbName = baseRightEntry;
                    }

                    // A match without a level suffix still marks the function as granted, leaving
                    // correctRight empty, which stands for plain activation.
                    if (functionDbName == functionName)
                    {
                        correctRightEntry = true;
                        if (baseRightEntry.Contains("_"))
                        {
                            if (baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("write") || baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("admin"))
                            {
                                correctRight = baseRightEntry.Substring(baseRightEntry.LastIndexOf("_") + 1);
                            }
                        }
                    }
                }

                // The order of calls here is kept as shown: name and levels are assigned first,
                // then the label, then either the current right or deactivation, and finally the
                // maximum allowed right.
                RightsFunction rgrp = new RightsFunction();
                rgrp.FunctionName = functionName;
                rgrp.ActualSelectedRight = correctRight;
                rgrp.MaxPossibleRight = maxRight;
                rgrp.SetCorrectLabel();
                // Functions absent from the defaults start as deactivated rather than active.
                if (correctRightEntry)
                {
                    rgrp.SetActualRight(false);
                }
                else
                {
                    rgrp.SetDeactivatedRight();
                }
                rgrp.SetMaxPossibleRight();

                avaiableRightsList.Add(rgrp);
            }

            for (int j = 0; j < avaiableRightsList.Count; j++)
            {
                var fct = avaiableRightsList[j];
                // Rows are 23 pixels apart starting at y = 60, just below the column header
                // labels; three rows land at 60, 83 and 106.
                fct.FunctionGroupBox.Location = new Point(10, j*23 + 60);
                Controls.Add(fct.FunctionGroupBox);
            }
            // The resource text is expected to contain %1 for the current role and %2 for the
            // member role; each is replaced with the name whose RoleId matches.
            RoleLabel.Text = WebweaverResources.GetString("Admin.DefaultRightsInInstitutionForm.RoleLabelMemberRightsMode.Text");
            foreach (RoleEntry entry in RoleEntry.RoleEntryList)
            {
                if (entry.RoleId == roleId)
                {
                    RoleLabel.Text = RoleLabel.Text.Replace("%1", entry.RoleName);
                }
                if (entry.RoleId == memberRightRoleId)
                {
                    RoleLabel.Text = RoleLabel.Text.Replace("%2", entry.RoleName);
                }
            }
            // Height grows with the row count: three rows give 3 * 23 + 150 = 219, and both
            // buttons are moved to 219 - 70 = 149 so they stay under the last row.
            Size = new Size(Size.Width, avaiableRightsList.Count*23 + 150);
            OKButton.Location = new Point(69, Size.Height-70);
            DismissButton.Location = new Point(431, Size.Height-70);
        }

        /// <summary>
        /// Base-rights mode: edits the default base rights of currentRoleId alone; the rest of the
        /// setup matches the member-rights constructor except for the data source and title.
        /// </summary>
        public DefaultRightsInstitution(int currentRoleId, List<String> defaultBaseRights)
        {
            NewSetRights = new List<String>();
            avaiableRightsList = new List<RightsFunction>();

            InitializeComponent();
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            DeactivateLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.DeactivateLabel.Text");
            ActivateLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.ActivateLabel.Text");
            WriteLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.WriteLabel.Text");
            AdminLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.AdminLabel.Text");
            Text = WebweaverResources.GetString("Admin.DefaultRightsInInstitutionFormBaseRightsModeTitle.Text");

            roleId = currentRoleId;
            baseRights = defaultBaseRights;
            // Unlike the member-mode constructor this loop stops at the first matching entry.
            foreach(MaxBaseRightsEntry entry in WebweaverUser.MaxBaseRightsList)
            {
                if(entry.type == currentRoleId)
                {
                    maxBaseRights = entry.MaxBaseRightsList;
                    break;
                }
            }

            foreach (String right in maxBaseRights)
            {
                var correctRightEntry = false;
                var functionName = String.Empty;
                var maxRight = String.Empty;
                var functionDbName = String.Empty;
                var correctRight = String.Empty;

                if (!right.Contains("_"))
                {
                    functionName = right;
                }
                else if (right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin"))
                {
                    functionName = right.Substring(0, right.LastIndexOf("_"));
                }
                else
                {
                    functionName = right;
                }

                if (right.Contains("_"))
                {
                    if (right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin"))
                    {
                        maxRight = right.Substring(right.LastIndexOf("_") + 1);
                    }
                }


                // Matching against the base-rights defaults uses the same parsing and last-match
                // rule as in member mode.
                foreach (string baseRightEntry in baseRights)
                {
                    if (!baseRightEntry.Contains("_"))
                    {
                        functionDbName = baseRightEntry;
                    }
                    else if (baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("write")
                        || baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("admin"))
                    {
                        functionDbName = baseRightEntry.Substring(0, baseRightEntry.LastIndexOf("_"));
                    }
                    else
                    {
                        functionDbName = baseRightEntry;
                    }

                    if (functionDbName == functionName)
                    {
                        correctRightEntry = true;
                        if (baseRightEntry.Contains("_"))
                        {
                            if (baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("write") || baseRightEntry.Substring(baseRightEntry.LastIndexOf("_")).Contains("admin"))
                            {
                                correctRight = baseRightEntry.Substring(baseRightEntry.LastIndexOf("_") + 1);
                            }
                        }
                    }
                    
                }

                RightsFunction rgrp = new RightsFunction();
                rgrp.FunctionName = functionName;
                rgrp.ActualSelectedRight = correctRight;
                rgrp.MaxPossibleRight = maxRight;
                rgrp.SetCorrectLabel();
                if (correctRightEntry)
                {
                    rgrp.SetActualRight(false);
                }
                else
                {
                    rgrp.SetDeactivatedRight();
                }
                rgrp.SetMaxPossibleRight();

                avaiableRightsList.Add(rgrp);
            }

            for (int j = 0; j < avaiableRightsList.Count; j++)
            {
                var fct = avaiableRightsList[j];
                fct.FunctionGroupBox.Location = new Point(10, j*23 + 60);
                Controls.Add(fct.FunctionGroupBox);
            }
            // Only %1 is replaced here, as base-rights mode involves a single role.
            RoleLabel.Text = WebweaverResources.GetString("Admin.DefaultRightsInInstitutionForm.RoleLabelBaseRightsMode.Text");
            foreach (RoleEntry entry in RoleEntry.RoleEntryList)
            {
                if (entry.RoleId == roleId)
                {
                    RoleLabel.Text = RoleLabel.Text.Replace("%1", entry.RoleName);
                }
            }
            Size = new Size(Size.Width, avaiableRightsList.Count*23 + 150);
            OKButton.Location = new Point(69, Size.Height-70);
            DismissButton.Location = new Point(431, Size.Height-70);
        }

        /// <summary>
        /// Builds NewSetRights from the rows, stops if every row is deactivated or if the
        /// admin-deactivation flag is set, and otherwise saves through WebweaverUser only when the
        /// list differs from the original defaults.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            var deactiveRights = 0;
            NewSetRights.Clear();
            // With no rows there is nothing to edit, so the dialog returns OK without saving; Hide
            // plus DoEvents lets the form disappear before control leaves the handler.
            if (avaiableRightsList.Count == 0)
            {
                DialogResult = DialogResult.OK;
                Hide();
                Application.DoEvents();
                return;
            }

            // Each row adds at most one string per checked button: the bare name for active, name
            // + "_write", name + "_admin" or name + "_nochange"; deactivated rows add nothing and
            // are only counted.
            foreach (var fn in avaiableRightsList)
            {
                // Convert WinForm representation to WebWeaver rights vocabulary
                if (fn.FunctionActiveRadioButton.Checked)
                {
                    NewSetRights.Add(fn.FunctionName);
                }
                if (fn.FunctionWriteRadioButton.Checked)
                {
                    NewSetRights.Add(fn.FunctionName + "_write");
                }
                if (fn.FunctionAdminRadioButton.Checked)
                {
                    NewSetRights.Add(fn.FunctionName + "_admin");
                }
                if (fn.FunctionDeactivatedRadioButton.Checked)
                {
                    if (fn.FunctionName == "admin" && isInstituiton)
                    {
                        adminstrationDeaktivationRemark = true;
                    }
                    deactiveRights++;
                }

                // Any exception while reading the no-change button is swallowed, and the row then
                // simply adds no "_nochange" entry.
                try
                {
                    if (fn.FunctionNoChangeRadioButton.Checked)
                    {
                        NewSetRights.Add(fn.FunctionName + "_nochange");
                    }
                }
                catch (Exception)
                {
                }
            }
            // Leaving every function deactivated is refused; DialogResult None keeps the modal
            // dialog open so the user can correct the choice.
            if (deactiveRights == avaiableRightsList.Count)
            {
                MessageBox.Show(WebweaverResources.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Text"),
                                WebweaverResources.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Title"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }

            // The warning text is skipped when the window title contains the import-dialog text,
            // but the dialog stays open in either case.
            if (adminstrationDeaktivationRemark)
            {
                if (!Text.Contains(WebweaverResources.GetString("Admin.NewImportUsersNameInRightsDialog.Text")))
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Text"),
                                    WebweaverResources.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                DialogResult = DialogResult.None;
                return;
            }

            // Base-rights mode: the comparison is positional, so the same rights in a different
            // order count as a change; e.g. ["a", "b_write"] against ["b_write", "a"] would be
            // saved again.
            if (memberRightsMode == false)
            {
                // Check if something changed - if not, return without any message
                var changes = false;
                if (NewSetRights.Count == baseRights.Count)
                {
                    for (int i = 0; i < NewSetRights.Count; i++)
                    {
                        if (NewSetRights[i] != baseRights[i])
                        {
                            changes = true;
                        }
                    }
                }
                else
                {
                    changes = true;
                }

                // Setting DialogResult to OK ends a modal ShowDialog without a Close call, so an
                // unchanged selection returns OK without contacting the server.
                if (changes == false)
                {

                    DialogResult = DialogResult.OK;
                    return;
                }

                // Saves the new defaults for the role; on failure an error is shown and
                // DialogResult None keeps the dialog open for another try.
                if (WebweaverUser.SetNewDefaultBaseRightsForRole(roleId, NewSetRights))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(
                        WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnChangingRights.Text"),
                        WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnChangingRights.Title"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                // Check if something changed - if not, return without any message
                var changes = false;
                if (NewSetRights.Count == memberRights.Count)
                {
                    for (int i = 0; i < NewSetRights.Count; i++)
                    {
                        if (NewSetRights[i] != memberRights[i])
                        {
                            changes = true;
                        }
                    }
                }
                else
                {
                    changes = true;
                }

                if (changes == false)
                {

                    DialogResult = DialogResult.OK;
                    return;
                }

                if (WebweaverUser.SetNewDefaultMemberRightsForRole(roleId, memberRightRoleId, NewSetRights))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(
                        WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnChangingRights.Text"),
                        WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnChangingRights.Title"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Reached by the Abbrechen button and, as the form's CancelButton, by the Escape key;
        /// returns Cancel and leaves NewSetRights unchanged.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
