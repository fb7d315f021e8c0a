/*
 * Exports member data to spreadsheet files and drives the filter and member-info controls of the
 * main form. The export handler takes a mode from ExportOptions and collects rows through a fresh
 * ExportMemberList. It then passes those rows to Excel2007ImportExport or ODFImportExport, writing
 * either one user-chosen file or a set of per-category files in a chosen folder, named after the
 * selected institution. The filter handler resets and refills the mapping and synchronisation
 * controls from RoleEntry.RoleEntryList and WebweaverUser.MappingList, then calls
 * RenewMemberListView. The info handler matches the selected list row to a WebweaverUserList entry
 * by login and opens a ShowUserInfo window for it, reading shared form state such as
 * memberListView, InstitutionComboBox, FilterComboBox and the searchResultsShowing flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using ImportExport;
using MideTec;
using System.IO.Compression;
using System.Data.Odbc;

namespace AdminClient
{
    public partial class MainForm : Form
    {

        #region Class methods

        /// <summary>
        /// Runs when the export menu item is clicked and does nothing unless the options dialog
        /// returns OK. The three modes are tested with separate if statements, not else-if, so the
        /// flags read from exportOptions alone decide which of the single-file, shown-members and
        /// structure exports run, in that order. Each export collects its data before writing, so
        /// the collection call must finish before any writer is called.
        /// </summary>
        private void ExportMemberListMenuItemClicked(object sender, EventArgs e)
        {
            // The options dialog is created for each click, and its checkbox and radio button
            // states are read after ShowDialog returns. It must therefore stay undisposed until
            // every mode check below has read it.
            ExportOptions exportOptions = new ExportOptions();
            if (exportOptions.ShowDialog() == DialogResult.OK)
            {
                // The flag is read once here but used only by the all-members export; the
                // shown-members export below passes false in its place.
                bool exportRole = exportOptions.ExportRoleCheckBox.Checked;

                // -------------------------
                // Export all users in single file
                // -------------------------
                if (exportOptions.ExportAllMembersInSingleFileRadioButton.Checked)
                {
                    // The filter string holds two entries, so the 1-based FilterIndex is 1 for
                    // .xlsx and 2 for .ods after the dialog closes. The dialog opens in the user's
                    // Personal folder.
                    var saveExportFileDialog = new SaveFileDialog
                    {
                        Filter =
 "Excel 2007 (*.xlsx)|*.xlsx|OpenDocumentFormat Spreadsheed (*.ods)|*.ods",

                        InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                    };

                    if (saveExportFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // A wait cursor and status text are set, and Refresh repaints the form at
                        // once, so the message is visible before the synchronous data collection
                        // and file write keep the UI thread busy.
                        Cursor.Current = Cursors.WaitCursor;
                        SetMainStatusBarText(WebweaverResources.GetString("Admin.GetInformationsForExport.Text"));
                        Refresh();

                        // ExportMemberListIntoOneFile fills export.ExportRows, which both writers
                        // below take as their row source. The role flag from the options dialog is
                        // passed through unchanged.
                        var export = new ExportMemberList();
                        export.ExportMemberListIntoOneFile(exportRole);

                        SetMainStatusBarText(WebweaverResources.GetString("Admin.SaveExportFile.Text"));

                        // FilterIndex 1 writes through the Excel 2007 writer and index 2 through
                        // the ODF writer, both to the path the user picked. The extension typed by
                        // the user does not change which writer is chosen.
                        if (saveExportFileDialog.FilterIndex == 1)
                        {
                            Excel2007ImportExport.WriteUserListToExcelFile(saveExportFileDialog.FileName,
                                export.ExportRows);
                        }
                        if (saveExportFileDialog.FilterIndex == 2)
                        {
                            ODFImportExport.WriteUserListToODFFile(saveExportFileDialog.FileName, export.ExportRows);
                        }

                        // The status bar returns to the ready text only after the chosen writer
                        // has returned.
                        SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));

                        exportOptions.Dispose();
                    }
                }

                // -------------------------
                // Export shown users
                // -------------------------
                if (exportOptions.ExportShownMemberList)
                {
                    // With an empty list view there is nothing to export, so the user is told and
                    // the handler returns before any file dialog opens. The options dialog is
                    // disposed here because the return skips the Dispose at the end of the method.
                    if (memberListView.Items.Count == 0)
                    {
                        MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.NoMembersShownForExport.Text"),
                            WebweaverResources.GetString("Admin.MainForm.NoMembersShownForExport.Title"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        exportOptions.Dispose();
                        return;
                    }

                    // This save dialog uses the same two-entry filter, so FilterIndex again means
                    // 1 for .xlsx and 2 for .ods.
                    var saveExportFileDialog = new SaveFileDialog
                    {
                        Filter =
 "Excel 2007 (*.xlsx)|*.xlsx|OpenDocumentFormat Spreadsheed (*.ods)|*.ods",

                        InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                    };
                    if (saveExportFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The wait cursor and repaint come before the login loop and data
                        // collection, for the same reason as in the single-file branch.
                        Cursor.Current = Cursors.WaitCursor;
                        SetMainStatusBarText(WebweaverResources.GetString("Admin.GetInformationsForExport.Text"));
                        Refresh();

                        var export = new ExportMemberList();
                        // Logins are gathered from the second column (SubItems index 1) of every
                        // row now in the list view, in display order, so only the members
                        // currently listed are exported. The column text is passed whole, without
                        // the brace extraction that InfoContextMenuItemClicked applies to the same
                        // column.
                        List<string> shownMemberLogins = new List<string>();
                        for (var i = 0; i < memberListView.Items.Count; i++)
                        {
                            ListViewItem.ListViewSubItemCollection itemCollection = memberListView.Items[i].SubItems;
                            shownMemberLogins.Add(itemCollection[1].Text.ToString());
                        }

                        // The first argument is fixed to false, so ExportRoleCheckBox has no
                        // effect on this export. ExportSelectedMembersIntoOneFile fills
                        // export.ExportRows from the collected logins.
                        export.ExportSelectedMembersIntoOneFile(false, shownMemberLogins);

                        SetMainStatusBarText(WebweaverResources.GetString("Admin.SaveExportFile.Text"));

                        // When the collected logins produce no rows, no file is written, even
                        // though the user has already confirmed a file name. The status bar still
                        // returns to the ready text below.
                        if (export.ExportRows.Count > 0)
                        {
                            if (saveExportFileDialog.FilterIndex == 1)
                            {
                                Excel2007ImportExport.WriteUserListToExcelFile(saveExportFileDialog.FileName,
                                    export.ExportRows);
                            }
                            if (saveExportFileDialog.FilterIndex == 2)
                            {
                                ODFImportExport.WriteUserListToODFFile(saveExportFileDialog.FileName, export.ExportRows);
                            }
                        }

                        exportOptions.Dispose();

                        SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                    }
                }

                // -------------------------
                // Export all users in structure
                // -------------------------
                if (exportOptions.ExportMembersInInstitutionStructureRadioButton.Checked)
                {

                    // The structure export writes several files, so the user picks a target folder
                    // instead of one file name. The browser starts in the Personal folder, like
                    // the save dialogs above.
                    var folderBrowser = new FolderBrowserDialog {SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal)};

                    if (folderBrowser.ShowDialog() == DialogResult.OK)
                    {
                        // The file format is chosen in a second dialog, and only its
                        // SelectedFileFormat value is used below. If that value is neither "xlsx"
                        // nor "ods", both format branches are skipped and the handler only resets
                        // the cursor and status text.
                        var exportFileFormatDialog = new ExportFileFormatDialog();
                        exportFileFormatDialog.ShowDialog();

                        Cursor.Current = Cursors.WaitCursor;
                        SetMainStatusBarText(WebweaverResources.GetString("Admin.GetInformationsForExport.Text"));
                        Refresh();

                        ExportMemberList export = new ExportMemberList();
                        // ExportMemberListIntoStructure fills export.ExportStructure. Each entry
                        // is a list of rows, read below by the indexes 0 through 6, one per
                        // category file.
                        export.ExportMemberListIntoStructure();

                        SetMainStatusBarText(WebweaverResources.GetString("Admin.SaveExportFiles.Text"));

                        //
                        // Generando un filename para guardar los datos
                        //
                        string structureFileName = InstitutionComboBox.SelectedItem.ToString();
                        // The institution name becomes the common prefix of every file name.
                        // Backslash, slash, colon, asterisk, question mark, double quote, single
                        // quote, angle brackets and the pipe are each replaced with an underscore.
                        // For example, "  North\West <A>" becomes "North_West _A_".
                        structureFileName = structureFileName.Replace("\\", "_");
                        structureFileName = structureFileName.Replace("/", "_");
                        structureFileName = structureFileName.Replace(":", "_");
                        structureFileName = structureFileName.Replace("*", "_");
                        structureFileName = structureFileName.Replace("?", "_");
                        structureFileName = structureFileName.Replace("\"", "_");
                        structureFileName = structureFileName.Replace("'", "_");
                        structureFileName = structureFileName.Replace("<", "_");
                        structureFileName = structureFileName.Replace(">", "_");
                        structureFileName = structureFileName.Replace("|", "_");
                        // Only leading spaces are removed, one per pass. Spaces inside the name or
                        // at its end stay, so " North " becomes "North ", and the file name gets
                        // "North " followed by " - Teacher.xlsx".
                        while (structureFileName.StartsWith(" "))
                            structureFileName = structureFileName.Remove(0, 1);

                        // The variable is reused as a scratch reference. Each category block
                        // points it at one entry of export.ExportStructure only to test that
                        // entry's Count before writing.
                        List< List<  string > > exportMemberLists = new List<List<string>>();

                        // Every category follows one rule. If the target file already exists, the
                        // user is asked whether to overwrite it, and it is written only on Yes. If
                        // it does not exist, it is written without asking. In both cases an empty
                        // row list writes nothing, so a declined or empty category leaves any
                        // existing file as it was. For example, a folder C:\Exports and the prefix
                        // "North_West _A_" give C:\Exports, then
                        // WebweaverResources.directorySeparator, then "North_West _A_ -
                        // Teacher.xlsx".
                        if (exportFileFormatDialog.SelectedFileFormat == "xlsx")
                        {
                            // Index 0 of ExportStructure goes to the " - Teacher" file. The same
                            // path string is built separately for the existence check, the prompt
                            // text and the write.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Teacher.xlsx"))
                            {
                                // The %1 placeholder in the localized prompt is replaced with the
                                // bare file name, not the full path, so the user sees only the
                                // name being overwritten.
                                if (
                                    MessageBox.Show(
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                            .Replace("%1", structureFileName + " - Teacher.xlsx"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes &&
                                    exportFileFormatDialog.SelectedFileFormat == "xlsx")
                                {
                                    // Yes on the prompt writes the Teacher rows if there are any.
                                    // No skips this file and moves on to the Pupils file.
                                    exportMemberLists = export.ExportStructure[0];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Teacher.xlsx", export.ExportStructure[0]);
                                    }
                                }
                            }
                            else if (exportFileFormatDialog.SelectedFileFormat == "xlsx")
                            {
                                // This is reached when no Teacher file exists yet, and the file is
                                // written without a prompt.
                                exportMemberLists = export.ExportStructure[0];
                                if (exportMemberLists.Count > 0)
                                {
                                    Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Teacher.xlsx", export.ExportStructure[0]);
                                }
                            }
                            // Index 1 goes to the " - Pupils" file. Each category has its own
                            // prompt, so answering No to one does not affect the others.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Pupils.xlsx"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Pupils.xlsx"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[1];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Pupils.xlsx", export.ExportStructure[1]);
                                    }
                                }
                            }
                            else
                            {
                                // No Pupils file exists yet, so the Pupils rows from index 1 are
                                // written directly when the list is not empty.
                                exportMemberLists = export.ExportStructure[1];
                                if (exportMemberLists.Count > 0)
                                {
                                    Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Pupils.xlsx", export.ExportStructure[1]);
                                }
                            }
                            // Index 2 goes to the " - Partner" file, handled by the same
                            // overwrite-or-create rule.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Partner.xlsx"))
                            {
                                if (
                                    MessageBox.Show(
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                            .Replace("%1", structureFileName + " - Partner.xlsx"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[2];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Partner.xlsx", export.ExportStructure[2]);
                                    }
                                }
                            }
                            else
                            {
                                // No Partner file exists, so index 2 is written without asking,
                                // provided it holds rows.
                                exportMemberLists = export.ExportStructure[2];
                                if (exportMemberLists.Count > 0)
                                {
                                    Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Partner.xlsx", export.ExportStructure[2]);
                                }
                            }
                            // Index 3 goes to the " - Role 3" file, with the same prompt and
                            // empty-list rule.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Role 3.xlsx"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Role 3.xlsx"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[3];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Role 3.xlsx", export.ExportStructure[3]);
                                    }
                                }
                            }
                            else
                            {
                                // No Role 3 file exists, so index 3 is written directly when it
                                // holds rows.
                                exportMemberLists = export.ExportStructure[3];
                                if (exportMemberLists.Count > 0)
                                {
                                    Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Role 3.xlsx", export.ExportStructure[3]);
                                }
                            }
                            // Index 4 goes to the " - Groups" file.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                Path.DirectorySeparatorChar + structureFileName +
                                                  " - Groups.xlsx"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Groups.xlsx"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[4];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Groups.xlsx", export.ExportStructure[4]);
                                    }
                                }
                            }
                            else
                            {
                                // No Groups file exists, so index 4 is written directly when it
                                // holds rows.
                                exportMemberLists = export.ExportStructure[4];
                                if (exportMemberLists.Count > 0)
                                {
                                    Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Groups.xlsx", export.ExportStructure[4]);
                                }
                            }
                            // Index 5 goes to the " - Classes" file.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Classes.xlsx"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Classes.xlsx"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[5];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Classes.xlsx", export.ExportStructure[5]);
                                    }
                                }
                            }
                            else
                            {
                                // No Classes file exists, so index 5 is written directly when it
                                // holds rows.
                                exportMemberLists = export.ExportStructure[5];
                                if (exportMemberLists.Count > 0)
                                {
                                    Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Classes.xlsx", export.ExportStructure[5]);
                                }
                            }
                            // Index 6 goes to the " - Externals" file, which is the last category
                            // of the xlsx branch.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Externals.xlsx"))
                            {
                                if (
                                    MessageBox.Show(
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                            .Replace("%1", structureFileName + " - Externals.xlsx"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[6];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Externals.xlsx", export.ExportStructure[6]);
                                    }
                                }
                            }
                            else
                            {
                                // No Externals file exists, so index 6 is written directly when it
                                // holds rows, ending the xlsx series.
                                exportMemberLists = export.ExportStructure[6];
                                if (exportMemberLists.Count > 0)
                                {
                                    Excel2007ImportExport.WriteUserListToExcelFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Externals.xlsx", export.ExportStructure[6]);
                                }
                            }
                        }
                        // The ODF branch mirrors the xlsx branch block by block. It uses the same
                        // index-to-suffix pairs (0 Teacher, 1 Pupils, 2 Partner, 3 Role 3, 4
                        // Groups, 5 Classes, 6 Externals), the .ods extension and
                        // ODFImportExport.WriteUserListToODFFile as the writer. Both branches
                        // compare the same SelectedFileFormat value, so at most one of them runs.
                        if (exportFileFormatDialog.SelectedFileFormat == "ods")
                        {
                            // Index 0 goes to " - Teacher.ods". An existing file is overwritten
                            // only after the user confirms.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Teacher.ods"))
                            {
                                if (
                                    MessageBox.Show(
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                            .Replace("%1", structureFileName + " - Teacher.ods"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // On Yes, the Teacher rows are written if the list is not
                                    // empty. On No, this file is skipped and the Pupils file is
                                    // handled next.
                                    exportMemberLists = export.ExportStructure[0];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Teacher.ods", export.ExportStructure[0]);
                                    }
                                }
                            }
                            else
                            {
                                // No Teacher .ods file exists, so index 0 is written without a
                                // prompt when it holds rows.
                                exportMemberLists = export.ExportStructure[0];
                                if (exportMemberLists.Count > 0)
                                {
                                    ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Teacher.ods", export.ExportStructure[0]);
                                }
                            }
                            // Index 1 goes to " - Pupils.ods", following the same prompt and
                            // empty-list rule.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Pupils.ods"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Pupils.ods"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[1];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Pupils.ods", export.ExportStructure[1]);
                                    }
                                }
                            }
                            else
                            {
                                exportMemberLists = export.ExportStructure[1];
                                if (exportMemberLists.Count > 0)
                                {
                                    ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Pupils.ods", export.ExportStructure[1]);
                                }
                            }
                            // Index 2 goes to " - Partner.ods".
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Partner.ods"))
                            {
                                if (
                                    MessageBox.Show(
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                            .Replace("%1", structureFileName + " - Partner.ods"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[2];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Partner.ods", export.ExportStructure[2]);
                                    }
                                }
                            }
                            else
                            {
                                exportMemberLists = export.ExportStructure[2];
                                if (exportMemberLists.Count > 0)
                                {
                                    ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Partner.ods", export.ExportStructure[2]);
                                }
                            }
                            // Index 3 goes to " - Role 3.ods".
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Role 3.ods"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Role 3.ods"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[3];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Role 3.ods", export.ExportStructure[3]);
                                    }
                                }
                            }
                            else
                            {
                                exportMemberLists = export.ExportStructure[3];
                                if (exportMemberLists.Count > 0)
                                {
                                    ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Role 3.ods", export.ExportStructure[3]);
                                }
                            }
                            // Index 4 goes to " - Groups.ods".
                            if (File.Exists(folderBrowser.SelectedPath +  
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Groups.ods"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Groups.ods"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[4];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Groups.ods", export.ExportStructure[4]);
                                    }
                                }
                            }
                            else
                            {
                                exportMemberLists = export.ExportStructure[4];
                                if (exportMemberLists.Count > 0)
                                {
                                    ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Groups.ods", export.ExportStructure[4]);
                                }
                            }
                            // Index 5 goes to " - Classes.ods".
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Classes.ods"))
                            {
                                if (MessageBox.Show(WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                                    .Replace("%1", structureFileName + " - Classes.ods"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[5];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Classes.ods", export.ExportStructure[5]);
                                    }
                                }
                            }
                            else
                            {
                                exportMemberLists = export.ExportStructure[5];
                                if (exportMemberLists.Count > 0)
                                {
                                    ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Classes.ods", export.ExportStructure[5]);
                                }
                            }
                            // Index 6 goes to " - Externals.ods", the last file of the ODF series.
                            if (File.Exists(folderBrowser.SelectedPath + 
                                WebweaverResources.directorySeparator + structureFileName +
                                                  " - Externals.ods"))
                            {
                                if (
                                    MessageBox.Show(
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Text")
                                            .Replace("%1", structureFileName + " - Externals.ods"),
                                        WebweaverResources.GetString("Admin.MainForm.OverrideExportFile.Title"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    exportMemberLists = export.ExportStructure[6];
                                    if (exportMemberLists.Count > 0)
                                    {
                                        ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                            WebweaverResources.directorySeparator + structureFileName +
                                            " - Externals.ods", export.ExportStructure[6]);
                                    }
                                }
                            }
                            else
                            {
                                exportMemberLists = export.ExportStructure[6];
                                if (exportMemberLists.Count > 0)
                                {
                                    ODFImportExport.WriteUserListToODFFile(folderBrowser.SelectedPath + 
                                        WebweaverResources.directorySeparator + structureFileName +
                                        " - Externals.ods", export.ExportStructure[6]);
                                }
                            }
                        }
                        // The cursor and status are reset only after every category file has been
                        // handled, so the wait cursor stays through the whole series of prompts
                        // and writes.
                        exportOptions.Dispose();
                        folderBrowser.Dispose();

                        Cursor.Current = Cursors.Default;

                        SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                    }
                }
            }
            // Disposes the options dialog when the handler finishes by any path that does not
            // return early, including the case where the options dialog was cancelled.
            exportOptions.Dispose();
        }


        #endregion


        #region Form control events

        /// <summary>
        /// Runs when another filter entry is chosen. It first removes the search-results entry from
        /// the filter list, unless that entry is the one just selected. For a selected institution,
        /// and while no search results are shown, it rebuilds the mapping and synchronisation
        /// controls for the chosen role and then reloads the member list.
        /// </summary>
        private void FilterComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // With only one entry in the filter list, the handler returns at once and leaves the
            // controls and member list as they are.
            if (FilterComboBox.Items.Count == 1)
                return;

            // The comparison uses the localized resource text, so the search-results entry is
            // recognised only by that exact string, both here and in the loop below.
            if (FilterComboBox.SelectedItem.ToString() != WebweaverResources.GetString("Admin.MainForm.SearchResults.Text"))
            {
                // Busco en las filas que tiene el combo y si tiene
                // la palabra "Resultados de búsqueda" las borro del combo
                foreach (string tmpString in FilterComboBox.Items)
                {
                    if (tmpString == WebweaverResources.GetString("Admin.MainForm.SearchResults.Text"))
                    {
                        FilterComboBox.Items.Remove(tmpString);
                        // The loop stops right after Remove, so it does not keep enumerating the
                        // Items collection it has just changed. At most one matching entry is
                        // removed per call.
                        break;
                    }
                }
            }
            // InstitutionComboBox index 0 and no selection (index -1) both skip the rebuild below,
            // so in those cases the mapping controls and member list are left unchanged.
            if (InstitutionComboBox.SelectedIndex > 0)
            {

                // While search results are shown, the mapping controls and member list are left
                // untouched, even though a stale search-results entry may already have been
                // removed above.
                if (searchResultsShowing)
                    return;


                // hasMapping ends up true if any role entry whose RoleName equals the filter text
                // allows mappings. The filter text is the selected item cast to string.
                bool hasMapping = false;
                var filter = (string) FilterComboBox.SelectedItem;

                // The mapping controls are reset to the without-mapping option, with both combo
                // boxes disabled, before anything is refilled, so the previous role's mapping
                // choice never carries over.
                WithoutMappingRadioButton.Checked = true;
                MappingAComboBox.Enabled = false;
                MappingBComboBox.Enabled = false;

                // The group box is hidden first, then shown on the first role entry that matches
                // the filter and CanBeSynchronised. Choosing the first filter entry (index 0)
                // shows it on any role entry. With an empty RoleEntryList, the box stays hidden.
                SyncGroupBox.Visible = false;
                foreach (var roleEntry in RoleEntry.RoleEntryList)
                {
                    if (!hasMapping && roleEntry.RoleName == filter && roleEntry.CanHaveMappings)
                        hasMapping = true;

                    // The !Visible test only stops re-evaluation once the box is already shown. It
                    // never hides the box again within the loop.
                    if ((!SyncGroupBox.Visible) &&
                        ((roleEntry.RoleName == filter && roleEntry.CanBeSynchronised) ||
                         FilterComboBox.SelectedIndex == 0))
                        SyncGroupBox.Visible = true;
                }

                if ((hasMapping))
                {
                    MappingAComboBox.Visible = true;
                    MappingGroupBox.Visible = true;
                    // Sorted is switched on while the lists are filled, so the mapping entries end
                    // up in the combo box's sort order, and any text left from the previous role
                    // is cleared.
                    MappingAComboBox.Items.Clear();
                    MappingAComboBox.Text = string.Empty;
                    MappingAComboBox.Sorted = true;
                    MappingBComboBox.Items.Clear();
                    MappingBComboBox.Text = string.Empty;
                    MappingBComboBox.Sorted = true;

                    // The role id for the filter name is the value each MappingEntry.Type is
                    // compared against in the query below.
                    int type = SingleWebweaverUser.GetUserRoleId(filter);

                    // GetMappingList is called before WebweaverUser.MappingList is enumerated, so
                    // the query reads the list in whatever state that call leaves it.
                    WebweaverUser.GetMappingList();
                    foreach (
                        var mapping in
                        from MappingEntry mapping in WebweaverUser.MappingList.Values
                        where mapping.Type == type
                        select mapping)
                    {
                        // SubType 1 entries go to combo box A and SubType 2 entries to combo box
                        // B. Entries with any other SubType appear in neither.
                        if (mapping.SubType == 1)
                            MappingAComboBox.Items.Add(mapping);

                        if (mapping.SubType == 2)
                            MappingBComboBox.Items.Add(mapping);
                    }

                    // Sorting is switched off before the "no mapping" entry is inserted, so Insert
                    // keeps that entry at index 0 instead of placing it by sort order. The items
                    // already added keep their sorted order.
                    MappingAComboBox.Sorted = false;
                    MappingBComboBox.Sorted = false;

                    MappingAComboBox.Items.Insert(0,
                        new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));
                    MappingBComboBox.Items.Insert(0,
                        new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));

                    // Index 0 is the "no mapping" entry, so combo box A starts with no mapping
                    // chosen, even when it holds no real entries.
                    MappingAComboBox.SelectedIndex = 0;

                    OnlyAMappingRadioButton.Checked = false;
                    OnlyAMappingRadioButton.Enabled = true;

                    // A count above 1 means B holds at least one real mapping besides the inserted
                    // "no mapping" entry. For example, two SubType 2 mappings give a count of 3,
                    // so B is shown, its two options are enabled and index 0 is selected. With
                    // none, the count is 1, B stays hidden and those options stay disabled.
                    MappingBComboBox.Visible = (MappingBComboBox.Items.Count > 1);
                    OnlyBMappingRadioButton.Enabled = (MappingBComboBox.Items.Count > 1);
                    BothMappingRadioButton.Enabled = (MappingBComboBox.Items.Count > 1);

                    if (MappingBComboBox.Items.Count > 1)
                        MappingBComboBox.SelectedIndex = 0;
                }
                else
                {
                    // Roles without mappings get their mapping controls hidden. The reset above
                    // has already checked the without-mapping option.
                    MappingAComboBox.Visible = false;
                    MappingGroupBox.Visible = false;
                }

                // RenewMemberListView runs only after the mapping and synchronisation controls
                // have been set for the new filter. The groups and classes menu items are then
                // hidden after each filter change that reaches this point.
                RenewMemberListView();
    
                GroupsMenuItem.Visible = false;
                ClassesMenuItem.Visible = false;
            }
        }
        
        /// <summary>
        /// Shows the licence dialog modally and disposes it once it closes.
        /// </summary>
        private void LicenseMenuItemClicked(object sender, EventArgs e)
        {
            var showLicenses = new ShowLicenses();
            showLicenses.ShowDialog();
            showLicenses.Dispose();
        }


        /// <summary>
        /// Opens a details window for the member selected in the list view. Nothing opens when no
        /// row is selected, when several rows are selected, or when no loaded user has the row's
        /// login.
        /// </summary>
        private void InfoContextMenuItemClicked(object sender, EventArgs e)
        {
            if (memberListView.SelectedItems.Count != 0)
            {
                // The details form is created before the single-selection check, and is filled
                // only after a login match.
                var showUserInfo = new ShowUserInfo();
                ListView.SelectedListViewItemCollection itemCollection = memberListView.SelectedItems;
                // A multiple selection returns here, so details open only when exactly one row is
                // selected.
                if (itemCollection.Count > 1)
                    return;

                ListViewItem.ListViewSubItemCollection subItemCollection = itemCollection[0].SubItems;
                // The login is taken from the second column's text: everything after the first
                // '{', with trailing '}' characters trimmed. For example, "Some Name {abc}" gives
                // "abc". Text without '{' makes IndexOf return -1, so the whole text is used,
                // minus any trailing '}'.
                string tmpArray = subItemCollection[1].Text;
                tmpArray = tmpArray.Substring(tmpArray.IndexOf("{") + 1).TrimEnd('}');

                // Linear scan of WebweaverUserList, comparing Login by exact, case-sensitive
                // string equality. Entries with a different login are skipped.
                for (var i = 0; i < WebweaverUserList.Count; i++)
                {
                    WebweaverUser webweaverUser = WebweaverUserList[i];
                    if (webweaverUser.Login != tmpArray)
                        continue;

                    // The matched user is assigned before SetForm, so the form is filled from that
                    // user. SetForm runs under a wait cursor that is reset to the default
                    // afterwards.
                    showUserInfo.SingleWebweaverUser = webweaverUser;

                    Cursor.Current = Cursors.WaitCursor;
                    showUserInfo.SetForm();
                    Cursor.Current = Cursors.Default;

                    // Show(this) opens the details window without blocking, owned by the main
                    // form, so the main form stays usable while it is open.
                    showUserInfo.Show(this);
                }
            }
        }

        #endregion
    }
}
