/*
 * Builds a fixed-size dialog listing a user's quotas for editing. The constructor lays out the
 * designer controls and picks the role's entry from WebweaverUser.MaxQuotasList. For each quota it
 * can show, it adds a row to the group box: a localized label, a text box with the current value
 * in kB, and a label with the role maximum. It then sizes the group box, the buttons and the form
 * to the number of rows added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MideTec;
using PriveTix;

namespace AdminClient
{
    /// <summary>
    /// This class provides the dialog to enter new quotas.
    /// </summary>
    public class NewQuotaDialog : Form
    {
        private IContainer components;
        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets Form dispose
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private GroupBox MainGroupBox;
        private Button DismissButton;
        private Button OKButton;

        /// <summary>
        /// Sets the starting layout only, since the constructor later replaces the group box
        /// height, button positions and form size; Escape triggers DismissButton and Enter triggers
        /// OKButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainGroupBox = new GroupBox();
            this.OKButton = new Button();
            this.DismissButton = new Button();
            this.SuspendLayout();
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(400, 41);
            this.MainGroupBox.TabIndex = 0;
            this.MainGroupBox.TabStop = false;
            this.MainGroupBox.Text = "Quoten";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(33, 71);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(95, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(275, 71);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(95, 23);
            this.DismissButton.TabIndex = 2;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            // 
            // NewQuotaDialogClass
            // 
            this.AcceptButton = OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = DismissButton;
            this.ClientSize = new System.Drawing.Size(425, 106);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MainGroupBox);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewQuotaDialogClass";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Quotenveraltung";
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        /// <param name="role">the role of the user we're editing quotas for.</param>
        /// <param name="quotaHashtable">the quotas of the user we're editing quotas for.</param>
        public NewQuotaDialog(int role, Dictionary<string, string> quotaHashtable)
        {
            InitializeComponent();
            // The loop has no break, so when several entries share the role type the last one
            // wins; if none matches, maxQuotas stays null and the first recognised quota key
            // throws NullReferenceException.
            MaxQuotasEntry maxQuotas = null;
            foreach (MaxQuotasEntry mqe in WebweaverUser.MaxQuotasList)
            {
                if (mqe.Type == role)
                {
                    maxQuotas = mqe;
                }
            }
            // i is the y offset of the next row inside the group box, starting below its caption;
            // n counts only the rows actually added.
            int i = 16;
            int n = 0;
            foreach (KeyValuePair<string, string> kvp in quotaHashtable)
            {
                string hash = kvp.Key;
                // Values are divided by 1024 with integer truncation, so "5242880" shows as 5120
                // and "1500" as 1; Convert.ToInt64 throws FormatException on non-numeric text.
                long qt = Convert.ToInt64(kvp.Value) / 1024;
                long maxQt = 0;
                Label qtLabel = new Label();
                qtLabel.Size = new System.Drawing.Size(80, 22);
                qtLabel.Location = new System.Drawing.Point(10, i);
                qtLabel.Text = hash;
                // Keys are matched by substring in this order, so the first listed name contained
                // in the key picks the label and maximum; a key matching none keeps its raw name
                // and a maximum of 0.
                if (hash.Contains("mail_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.MailQuotaLabel.Text");
                    maxQt = maxQuotas.MaxMailQuota / 1024;
                }
                else if (hash.Contains("file_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.FileQuotaLabel.Text");
                    maxQt = maxQuotas.MaxFileQuota / 1024;
                }
                else if (hash.Contains("web_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("AdminChange.QuotasForm.WebLabel.Text");
                    maxQt = maxQuotas.MaxWebQuota / 1024;
                }
                else if (hash.Contains("wiki_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.WikiLabel.Text");
                    maxQt = maxQuotas.MaxWikiQuota / 1024;
                }
                else if (hash.Contains("image_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.ImageQuotaLabel.Text");
                    maxQt = maxQuotas.MaxImageQuota / 1024;
                }
                else if (hash.Contains("external_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.ExternalQuotaLabel.Text");
                    maxQt = maxQuotas.MaxExternalQuota / 1024;
                }
                else if (hash.Contains("courselets_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.CourseletsQuotaLabel.Text");
                    // Courselets, learning log, forum and blog quotas all take their maximum from
                    // MaxExternalQuota.
                    maxQt = maxQuotas.MaxExternalQuota / 1024;
                }
                else if (hash.Contains("learning_log_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.LearningLogQuotaLabel.Text");
                    maxQt = maxQuotas.MaxExternalQuota / 1024;
                }
                else if (hash.Contains("forum_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.ForumQuotaLabel.Text");
                    maxQt = maxQuotas.MaxExternalQuota / 1024;
                }
                else if (hash.Contains("blog_quota"))
                {
                    qtLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.BlogQuotaLabel.Text");
                    maxQt = maxQuotas.MaxExternalQuota / 1024;
                }
                qtLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                TextBox qtValueBox = new TextBox();
                qtValueBox.Size = new System.Drawing.Size(120, 22);
                qtValueBox.Location = new System.Drawing.Point(95, i);
                qtValueBox.Text = qt.ToString();
                Label maxQtLabel = new Label();
                maxQtLabel.Size = new System.Drawing.Size(160, 22);
                maxQtLabel.Location = new System.Drawing.Point(230, i);
                maxQtLabel.Text = "kB von %1 kB maximal";
                // With a maximum of 5120 the label reads "kB von 5120 kB maximal".
                maxQtLabel.Text = maxQtLabel.Text.Replace("%1", maxQt.ToString());
                maxQtLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

                // A row is added only when the current value is neither 0 nor -1 and a maximum is
                // known, which also drops unrecognised keys; a skipped row leaves i and n
                // unchanged, so shown rows stack 30 pixels apart without gaps.
                if (qt != 0 && qt != -1 && maxQt != 0)
                {
                    MainGroupBox.Controls.Add(maxQtLabel);
                    MainGroupBox.Controls.Add(qtLabel);
                    MainGroupBox.Controls.Add(qtValueBox);
                    i += 30;
                    n++;
                }
            }
            // For n = 3 the group box is 16 + 90 - 1 = 105 high, both buttons sit at y = 129 and
            // the form height becomes 12 + 105 + 12 + 23 + 44 = 196.
            MainGroupBox.Size = new System.Drawing.Size(MainGroupBox.Size.Width, 16 + 30 * n - 1);
            OKButton.Location = new System.Drawing.Point(33, this.MainGroupBox.Size.Height + 12 + 12);
            DismissButton.Location = new System.Drawing.Point(275, this.MainGroupBox.Size.Height + 12 + 12);
            this.Size = new System.Drawing.Size(this.Size.Width, 12 + this.MainGroupBox.Size.Height + 12 + 23 + 44);
        }
    }
}
