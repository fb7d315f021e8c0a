/*
 * Lists one license per login from MainForm.WebweaverConfiguration.ServerLicensesKeys, keeping the
 * entry with the latest expiry. All the work runs in the constructor. It localizes the captions,
 * reduces the entries into a Hashtable keyed by Login, then fills a two-column list view with each
 * kept key and its expiry. Expiry text from LicenseKeyClass.GetValitationTime is treated either as
 * an unlimited marker or as a month and year joined by a dash. The row order follows Hashtable
 * enumeration, not the configuration order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Webweaver;

namespace AdminClient
{
	public class ShowLicensesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ColumnHeader ValidColumnHeader;
		private System.Windows.Forms.ColumnHeader LicenseKeyColumnHeader;
		private System.Windows.Forms.ListView LicensesListView;
		private System.Windows.Forms.GroupBox LicensesInformationGroupBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ShowLicensesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(ShowLicensesForm));

            LicensesInformationGroupBox.Text = resources.GetString("Admin.ShowLicenses.LicensesInformationGroupBox.Text");
            LicenseKeyColumnHeader.Text = resources.GetString("Admin.ShowLicenses.LicenseKeyColumnHeader.Text");
            ValidColumnHeader.Text = resources.GetString("Admin.ShowLicenses.ShowValidColumnHeader.Text");
            OKButton.Text = resources.GetString("Admin.ShowLicenses.OkButton.Text");
            this.Text = resources.GetString("Admin.ShowLicenses.TitleText");
            
            System.Collections.Hashtable AllActiveLicensesHashTable = new Hashtable();
            
            // Walks every configured entry by index and merges it into the table, so a later entry
            // can replace an earlier one for the same login.
            for (int ByteCounter = 0; ByteCounter <= MainForm.WebweaverConfiguration.ServerLicensesKeys.Count - 1; ByteCounter++)
            {
                LicenseKeyEntryClass entry = (LicenseKeyEntryClass)MainForm.WebweaverConfiguration.ServerLicensesKeys[ByteCounter];
                string validenddate = LicenseKeyClass.GetValitationTime(entry.Key, entry.Login, entry.LicenseKeyFor);

                // A login seen for the first time is added directly further down.
                if(AllActiveLicensesHashTable.ContainsKey(entry.Login))
                {
                    LicenseKeyEntryClass entry_compare = (LicenseKeyEntryClass)AllActiveLicensesHashTable[entry.Login];
                    string validenddate_compare = LicenseKeyClass.GetValitationTime(entry_compare.Key, entry_compare.Login, entry_compare.LicenseKeyFor);

                    // Once the stored entry for a login is unlimited, by either the localized text
                    // or the literal "unlimited", no later entry replaces it.
                    if (validenddate_compare.Equals(resources.GetString("Admin.ShowLicencesForm.Unlimited.Text")) || validenddate_compare.Equals("unlimited"))
                    {
                        //Do nothing because license is unlimited
                    }
                    else
                    {
                        // The month is the number before the first dash and the year is the number
                        // after it. Text that is not two numbers around a dash makes
                        // Convert.ToInt32 throw out of the constructor.
                        int PreviousYear = Convert.ToInt32(validenddate_compare.Substring(validenddate_compare.IndexOf("-") + 1));
                        int PreviousMonth = Convert.ToInt32(validenddate_compare.Substring(0, validenddate_compare.IndexOf("-")));

                        int NextYear = 9999;
                        int NextMonth = 12;

                        // A dated candidate is compared by year first, then by month. For example,
                        // with "3-7" stored and "5-7" as the candidate, the years are equal and 5
                        // > 3, so the candidate wins.
                        if (validenddate != resources.GetString("Admin.ShowLicencesForm.Unlimited.Text"))
                        {
                            NextYear = Convert.ToInt32(validenddate.Substring(validenddate.IndexOf("-") + 1));
                            NextMonth = Convert.ToInt32(validenddate.Substring(0, validenddate.IndexOf("-")));

                            if (NextYear > PreviousYear)
                            {
                                // Remove followed by Add replaces the value, because Hashtable.Add
                                // throws if the key already exists.
                                AllActiveLicensesHashTable.Remove(entry.Login);
                                AllActiveLicensesHashTable.Add(entry.Login, entry);
                            }
                            else
                            {
                                // If year and month are both equal, the entry stored first is
                                // kept.
                                if (NextYear == PreviousYear && NextMonth > PreviousMonth)
                                {
                                    AllActiveLicensesHashTable.Remove(entry.Login);
                                    AllActiveLicensesHashTable.Add(entry.Login, entry);
                                }
                            }
                        }
                        else
                        {
                            // An unlimited candidate replaces a dated stored entry.
                            AllActiveLicensesHashTable.Remove(entry.Login);
                            AllActiveLicensesHashTable.Add(entry.Login, entry);
                        }
                    }
                }
                else
                {
                    AllActiveLicensesHashTable.Add(entry.Login, entry);
                }
            }

            foreach (DictionaryEntry HashEntry in AllActiveLicensesHashTable)
            {
                LicenseKeyEntryClass entry = (LicenseKeyEntryClass)HashEntry.Value;

                string[] subitem1 = new string[2];
                subitem1[0] = entry.Key;


                // The expiry is recomputed for the entry that won.
                string validenddate = LicenseKeyClass.GetValitationTime(entry.Key, entry.Login, entry.LicenseKeyFor);

                if (validenddate.Equals(resources.GetString("Admin.ShowLicencesForm.Unlimited.Text")))
                {
                    subitem1[1] = resources.GetString("Admin.ShowLicencesForm.Unlimited.Text");
                }
                else
                {
                    // Dashes are shown as slashes, so "3-7" is displayed as "3/7".
                    subitem1[1] = validenddate.Replace("-", "/");
                }
                ListViewItem item1 = new ListViewItem(subitem1);

                LicensesListView.Items.Add(item1);
            }
        }
		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.LicensesInformationGroupBox = new System.Windows.Forms.GroupBox();
            this.LicensesListView = new System.Windows.Forms.ListView();
            this.LicenseKeyColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ValidColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.OKButton = new System.Windows.Forms.Button();
            this.LicensesInformationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // LicensesInformationGroupBox
            // 
            this.LicensesInformationGroupBox.Controls.Add(this.LicensesListView);
            this.LicensesInformationGroupBox.Location = new System.Drawing.Point(12, 8);
            this.LicensesInformationGroupBox.Name = "LicensesInformationGroupBox";
            this.LicensesInformationGroupBox.Size = new System.Drawing.Size(331, 182);
            this.LicensesInformationGroupBox.TabIndex = 0;
            this.LicensesInformationGroupBox.TabStop = false;
            // 
            // LicensesListView
            // 
            this.LicensesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                this.LicenseKeyColumnHeader,
                                                                                                this.ValidColumnHeader});
            this.LicensesListView.FullRowSelect = true;
            this.LicensesListView.Location = new System.Drawing.Point(6, 19);
            this.LicensesListView.MultiSelect = false;
            this.LicensesListView.Name = "LicensesListView";
            this.LicensesListView.Size = new System.Drawing.Size(319, 157);
            this.LicensesListView.TabIndex = 0;
            this.LicensesListView.UseCompatibleStateImageBehavior = false;
            this.LicensesListView.View = System.Windows.Forms.View.Details;
            // 
            // LicenseKeyColumnHeader
            // 
            this.LicenseKeyColumnHeader.Text = "Lizenz";
            this.LicenseKeyColumnHeader.Width = 208;
            // 
            // ValidColumnHeader
            // 
            this.ValidColumnHeader.Text = "Gültig bis";
            this.ValidColumnHeader.Width = 99;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OKButton.Location = new System.Drawing.Point(128, 196);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(95, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // ShowLicensesForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(355, 231);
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
		#endregion

		/// <summary>
		/// OK is also the form's AcceptButton and CancelButton with DialogResult Cancel, so Enter
		/// and Esc close the form the same way.
		/// </summary>
		void OKButtonClick(object sender, System.EventArgs e)
		{
			Close();
		}

		void LicensesListViewColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
		}

		void LicensesListViewColumnWithChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
		{
		}
    }
}
