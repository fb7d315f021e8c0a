/*
 * Dialog that lists license keys from the server configuration, keeping for each login only its
 * longest-running key per product. The constructor walks every configured key and routes
 * Administration and Premium keys into two dictionaries keyed by login. For each key it lets
 * KeepLatestLicense decide whether it replaces the stored one. AddLicenseItems then turns each
 * surviving entry into a four-column row, with Administration rows before Premium rows. Keys for
 * any other product are not shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
    public class ShowLicenses : Form
    {
        public ShowLicenses()
        {
            this.InitializeComponent();

            this.LicensesInformationGroupBox.Text = WebweaverResources.GetString("Admin.ShowLicenses.LicensesInformationGroupBox.Text");
            this.LicenseKeyColumnHeader.Text = WebweaverResources.GetString("Admin.ShowLicenses.LicenseKeyColumnHeader.Text");
            this.InstitutionColumnHeader.Text = WebweaverResources.GetString("Admin.ShowLicenses.InstitutionColumnHeader.Text");
            this.ValidColumnHeader.Text = WebweaverResources.GetString("Admin.ShowLicenses.ShowValidColumnHeader.Text");
            this.OKButton.Text= WebweaverResources.GetString("Admin.ShowLicenses.OkButton.Text");
            this.Text = WebweaverResources.GetString("Admin.ShowLicenses.TitleText");

            // Compared against validity strings below to recognise keys that have no end.
            string unlimitedText = WebweaverResources.GetString("Admin.ShowLicencesForm.Unlimited.Text");

            // One dictionary per product, so the same login can appear once as Administration and
            // once as Premium.
            Dictionary<string, LicenseKeyEntry> _webweaverDesktopLicenses = new Dictionary<string, LicenseKeyEntry>();
            Dictionary<string, LicenseKeyEntry> _webweaverDesktopPremiumLicenses = new Dictionary<string, LicenseKeyEntry>();

            for (int i = 0; i < WebweaverConfigurationClass.WebweaverConfiguration.serverLicensesKeys.Count; i++)
            {
                LicenseKeyEntry entry = WebweaverConfigurationClass.WebweaverConfiguration.serverLicensesKeys[i];
                string validTillNow = LicenseKey.GetValitationTime(entry.Key, entry.Login, entry.LicenseKeyFor);

                if (entry.LicenseKeyFor == "WebWeaver Desktop Administration")
                {
                    this.KeepLatestLicense(_webweaverDesktopLicenses, entry, validTillNow, unlimitedText);
                }

                if (entry.LicenseKeyFor == "WebWeaver Desktop Premium")
                {
                    this.KeepLatestLicense(_webweaverDesktopPremiumLicenses, entry, validTillNow, unlimitedText);
                }
            }

            this.AddLicenseItems(_webweaverDesktopLicenses, unlimitedText);
            this.AddLicenseItems(_webweaverDesktopPremiumLicenses, unlimitedText);
        }

        /// <summary>
        /// Keeps at most one entry per login. The first key for a login is stored as is. A later
        /// key replaces it only if the stored key has an end and the new one is unlimited, ends in
        /// a later year, or ends in the same year with a later month. A stored unlimited key is
        /// never replaced, and on a tie the earlier key stays.
        /// </summary>
        private void KeepLatestLicense(Dictionary<string, LicenseKeyEntry> licenses, LicenseKeyEntry entry, string validTillNow, string unlimitedText)
        {
            if (!licenses.ContainsKey(entry.Login))
            {
                licenses.Add(entry.Login, entry);
                return;
            }

            LicenseKeyEntry previousEntry = licenses[entry.Login];
            string validBeforeNow = LicenseKey.GetValitationTime(previousEntry.Key, previousEntry.Login, previousEntry.LicenseKeyFor);

            // Both the localized text and the literal unlimited count as no end for the stored
            // key, which then wins over anything that follows.
            if (validBeforeNow != unlimitedText && validBeforeNow != "unlimited")
            {
                // Validity is read as month, hyphen, year: the part after the first hyphen is the
                // year and the part before it is the month. Text without a hyphen, or with
                // non-numeric parts, throws here.
                int yearBefore = Convert.ToInt32(validBeforeNow.Substring(validBeforeNow.IndexOf("-") + 1));
                int monthBefore = Convert.ToInt32(validBeforeNow.Substring(0, validBeforeNow.IndexOf("-")));

                int yearNow = 9999;
                int monthNow = 12;

                if (validTillNow != unlimitedText)
                {
                    yearNow = Convert.ToInt32(validTillNow.Substring(validTillNow.IndexOf("-") + 1));
                    monthNow = Convert.ToInt32(validTillNow.Substring(0, validTillNow.IndexOf("-")));

                    // Example: against stored month 11 of year 5, new month 2 of year 6 wins by
                    // year, new month 12 of year 5 wins by month, and new month 11 of year 5 keeps
                    // the stored key.
                    if (yearNow > yearBefore)
                    {
                        licenses.Remove(entry.Login);
                        licenses.Add(entry.Login, entry);
                    }
                    else if (yearNow == yearBefore && monthNow > monthBefore)
                    {
                        licenses.Remove(entry.Login);
                        licenses.Add(entry.Login, entry);
                    }
                }
                else
                {
                    // An unlimited new key always beats a stored key that has an end.
                    licenses.Remove(entry.Login);
                    licenses.Add(entry.Login, entry);
                }
            }
        }

        /// <summary>
        /// Adds one ListView row per entry in the dictionary's enumeration order, with columns
        /// product, key, name and validity. Validity is computed again from the key. A bounded
        /// value is shown with its hyphen replaced by a slash, while the unlimited text is shown
        /// unchanged.
        /// </summary>
        private void AddLicenseItems(Dictionary<string, LicenseKeyEntry> licenses, string unlimitedText)
        {
            foreach (LicenseKeyEntry entry in licenses.Values)
            {
                string[] items = new string[] { entry.LicenseKeyFor, entry.Key, entry.Name, "" };
                string valid = LicenseKey.GetValitationTime(entry.Key, entry.Login, entry.LicenseKeyFor);

                if (valid == unlimitedText)
                {
                    items[3] = unlimitedText;
                }
                else
                {
                    items[3] = valid.Replace("-", "/");
                }

                ListViewItem item = new ListViewItem(items);
                this.LicensesListView.Items.Add(item);
            }
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            // The button is also the form's Accept and Cancel button, so Enter and Escape end the
            // dialog too.
            Close();
        }

        private void LicensesListViewColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {

        }

        private void LicensesListViewColumnWithChanging(object sender, ColumnWidthChangingEventArgs e)
        {

        }

        /// <summary>
        /// Benutzte Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.LicensesInformationGroupBox = new System.Windows.Forms.GroupBox();
            this.LicensesListView = new System.Windows.Forms.ListView();
            this.LicenceForColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.LicenseKeyColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.InstitutionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ValidColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.OKButton = new System.Windows.Forms.Button();
            this.LicensesInformationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // licensesInformationGroupBox
            // 
            this.LicensesInformationGroupBox.Controls.Add(this.LicensesListView);
            this.LicensesInformationGroupBox.Location = new System.Drawing.Point(12, 8);
            this.LicensesInformationGroupBox.Name = "LicensesInformationGroupBox";
            this.LicensesInformationGroupBox.Size = new System.Drawing.Size(676, 182);
            this.LicensesInformationGroupBox.TabIndex = 0;
            this.LicensesInformationGroupBox.TabStop = false;
            // 
            // licensesListView
            // 
            this.LicensesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.LicenceForColumnHeader,
            this.LicenseKeyColumnHeader,
            this.InstitutionColumnHeader,
            this.ValidColumnHeader});
            this.LicensesListView.FullRowSelect = true;
            this.LicensesListView.Location = new System.Drawing.Point(6, 19);
            this.LicensesListView.MultiSelect = false;
            this.LicensesListView.Name = "LicensesListView";
            this.LicensesListView.Size = new System.Drawing.Size(664, 157);
            this.LicensesListView.TabIndex = 0;
            this.LicensesListView.UseCompatibleStateImageBehavior = false;
            this.LicensesListView.View = System.Windows.Forms.View.Details;
            // 
            // licenceForColumnHeader
            // 
            this.LicenceForColumnHeader.Text = "";
            this.LicenceForColumnHeader.Width = 202;
            // 
            // licenseKeyColumnHeader
            // 
            this.LicenseKeyColumnHeader.Text = "Lizenz";
            this.LicenseKeyColumnHeader.Width = 208;
            // 
            // institutionColumnHeader
            // 
            this.InstitutionColumnHeader.Text = "Institution";
            this.InstitutionColumnHeader.Width = 147;
            // 
            // validColumnHeader
            // 
            this.ValidColumnHeader.Text = "Gültig bis";
            this.ValidColumnHeader.Width = 81;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OKButton.Location = new System.Drawing.Point(306, 205);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(95, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // ShowLicensesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(700, 240);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.LicensesInformationGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowLicensesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ShowLicencesForm";
            this.LicensesInformationGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader LicenceForColumnHeader;
        private System.Windows.Forms.ColumnHeader InstitutionColumnHeader;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.ColumnHeader ValidColumnHeader;
        private System.Windows.Forms.ColumnHeader LicenseKeyColumnHeader;
        private System.Windows.Forms.ListView LicensesListView;
        private System.Windows.Forms.GroupBox LicensesInformationGroupBox;

        #endregion

    }
}
