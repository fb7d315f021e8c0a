/*
 * Shows a fixed-size dialog that tells the user a newer client version is available and offers the
 * configured update URL as a clickable link. The constructor fills the labels from resources after
 * InitializeComponent has created them. Clicking the link starts a launcher chosen by the
 * OSVersion string, and a failed start shows a warning box. OK only hides the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

namespace Zenrenia {
    public class LinuxUpdateInfoForm : Form {

        private IContainer components;
        private Button OKButton;
        private LinkLabel UpdateLinkLabel;
        private Label MainLabel;

        /// <summary>
        /// Every "%1" in the localized main text is replaced by NewClientVersion, so a resource
        /// text "Version %1 is ready" with "2.0" reads "Version 2.0 is ready".
        /// </summary>
        public LinuxUpdateInfoForm(string NewClientVersion) {
            InitializeComponent();
            Cursor = Cursors.Arrow;

            ZenreniaResourcesClass Resources = new ZenreniaResourcesClass(typeof(AboutForm));

            string MainLabelText = Resources.GetString("Zenrenia.LinuxUpdateInfoForm.MainLabel.Text");
            MainLabelText = MainLabelText.Replace("%1", NewClientVersion);
            // This overwrites the placeholder link text that InitializeComponent sets, so it has
            // to run after that call.
            UpdateLinkLabel.Text = MainForm.ZenreniaConfiguration.LinuxUpdateURL;

            MainLabel.Text = MainLabelText;
            OKButton.Text = Resources.GetString("OKButton.Text");
            Text = Resources.GetString("ZenreNia.LinuxUpdateInfoFormTitle.Text");
            Cursor = Cursors.Arrow;

            
            
        }

        /// <summary>
        /// Hide leaves the form undisposed, so the same instance can be shown again. When the form
        /// is shown modally, the button's DialogResult of Cancel also ends ShowDialog.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e) {
            Hide();
        }

        /// <summary>
        /// The OSVersion string selects how the URL is opened. "Windows" passes the URL itself to
        /// the shell, "UNIX" passes it as an argument to firefox, and "MacOS" passes it to open.
        /// Any other value does nothing. An exception from any Start call reaches the outer catch
        /// and shows the link-failure warning.
        /// </summary>
        private void UpdateLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                    using (Process LinkProcess = new Process()) {
                        LinkProcess.StartInfo.FileName = MainForm.ZenreniaConfiguration.LinuxUpdateURL;
                        LinkProcess.StartInfo.UseShellExecute = true;
                        LinkProcess.Start();
                    }
                }
                if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {
                    Process LinkProcess = new Process();
                    LinkProcess.StartInfo.FileName = "firefox";
                    LinkProcess.StartInfo.Arguments = MainForm.ZenreniaConfiguration.LinuxUpdateURL;
                    LinkProcess.StartInfo.UseShellExecute = true;
                    try {
                        LinkProcess.Start();
                        LinkProcess.Dispose();
                    }
                    catch (Exception) {
                        throw;
                    }
                }
                if (MainForm.ZenreniaConfiguration.OSVersion.Equals("MacOS")) {
                    Process LinkProcess = new Process();
                    LinkProcess.StartInfo.FileName = "open";
                    LinkProcess.StartInfo.Arguments = MainForm.ZenreniaConfiguration.LinuxUpdateURL;
                    LinkProcess.StartInfo.UseShellExecute = true;
                    LinkProcess.Start();
                    LinkProcess.Dispose();
                }
            }
            catch (Exception) {
                ZenreniaResourcesClass Resources = new ZenreniaResourcesClass(typeof(AboutForm));
                MessageBox.Show(Resources.GetString("Zenrenia.AboutForm.CompanyLinkCannotBeStarted.Text"), Resources.GetString("Zenrenia.AboutForm.CompanyLinkCannotBeStarted.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            MainLabel = new Label();
            UpdateLinkLabel = new LinkLabel();
            OKButton = new Button();
            SuspendLayout();
            // 
            // MainLabel
            // 
            MainLabel.Location = new Point(22, 9);
            MainLabel.Name = "MainLabel";
            MainLabel.Size = new Size(463, 22);
            MainLabel.TabIndex = 0;
            MainLabel.Text = "MainLabel";
            MainLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // UpdateLinkLabel
            // 
            UpdateLinkLabel.Location = new Point(22, 42);
            UpdateLinkLabel.Name = "UpdateLinkLabel";
            UpdateLinkLabel.Size = new Size(445, 29);
            UpdateLinkLabel.TabIndex = 1;
            UpdateLinkLabel.TabStop = true;
            UpdateLinkLabel.Text = "http://downloads.example/linux-update.php";
            UpdateLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(UpdateLinkLabelLinkClicked);
            // 
            // OKButton
            // 
            OKButton.DialogResult = DialogResult.Cancel;
            OKButton.Location = new Point(205, 74);
            OKButton.Name = "OKButton";
            OKButton.Size = new Size(96, 23);
            OKButton.TabIndex = 2;
            OKButton.Text = "OK";
            OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += new EventHandler(OKButtonClick);
            // 
            // LinuxUpdateInfoForm
            // 
            AcceptButton = OKButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            CancelButton = OKButton;
            ClientSize = new Size(510, 108);
            Controls.Add(OKButton);
            Controls.Add(UpdateLinkLabel);
            Controls.Add(MainLabel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LinuxUpdateInfoForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ZenreNia Desktop Update-Information";
            ResumeLayout(false);
        }
    }
}
