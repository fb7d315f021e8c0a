/*
 * Builds a small fixed dialog that shows the folder-sync flag as a check box. The box's state is
 * copied back to PluginClass.UseFolderSync only when OK is clicked or Enter is pressed. Closing
 * the dialog any other way leaves the flag unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MideTec;
using Plugin;

namespace Filestorage
{
    /// <summary>
    /// Settings window of the folder synchronisation (settings page, button "Ordner-Synchronisation"):
    /// switches PluginClass.UseFolderSync, which the settings file keeps.
    /// </summary>
    public class FolderSyncSettingsStart : Form
    {
        private CheckBox UseFolderSyncCheckBox;
        private Button OKButton;

        public FolderSyncSettingsStart()
        {
            UseFolderSyncCheckBox = new CheckBox();
            UseFolderSyncCheckBox.Location = new Point(12, 12);
            UseFolderSyncCheckBox.Size = new Size(300, 24);
            UseFolderSyncCheckBox.Text = WebweaverResources.GetString("Filestorage.FolderSyncSettingsStart.UseFolderSyncCheckBox.Text");
            // Starts from the current flag, so the box shows the value last written by
            // OKButtonClick.
            UseFolderSyncCheckBox.Checked = PluginClass.UseFolderSync;

            OKButton = new Button();
            OKButton.Location = new Point(237, 45);
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            // In a modal dialog, clicking the button sets the form's result to OK and closes it,
            // and the Click handler still runs.
            OKButton.DialogResult = DialogResult.OK;
            OKButton.Click += new EventHandler(OKButtonClick);

            Text = "Ordner-Synchronisation";
            ClientSize = new Size(324, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = OKButton;
            Controls.Add(UseFolderSyncCheckBox);
            Controls.Add(OKButton);
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            // This is the only place the flag is written; ticking the box alone changes nothing.
            PluginClass.UseFolderSync = UseFolderSyncCheckBox.Checked;
        }
    }
}
