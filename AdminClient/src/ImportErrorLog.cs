/*
 * Shows a list of import error lines in a read-only text box and lets the user save them to a log
 * file. The list constructor sets the localized captions, fills the text box from the list and
 * keeps the list. The save handler later writes that list below a header with the current date and
 * time. Both buttons are marked with DialogResult.OK, so when the form is shown with ShowDialog,
 * clicking either one also ends that call with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace AdminClient
{
    public class ImportErrorLog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Refers to the same list passed to the list constructor; the parameterless constructor
        /// leaves it null.
        /// </summary>
        private List<string> errorLog;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox ErrorLogTextBox;

        public ImportErrorLog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public ImportErrorLog(List<string> errorLogList)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
            SaveButton.Text = MideTec.WebweaverResources.GetString("Admin.ImportErrorLogClass.SaveButton.Text");
            this.Text = MideTec.WebweaverResources.GetString("Admin.ImportErrorLogClassTitle.Text");
            // TextBox.Lines takes a string array, so the list is copied into one; each list entry
            // becomes one line of text.
            string[] stringLines = new string[errorLogList.Count];
            errorLogList.CopyTo(stringLines);
            ErrorLogTextBox.Lines = stringLines;
            // Puts the caret at the start with nothing selected, so the text does not appear
            // highlighted when the form opens.
            ErrorLogTextBox.Select(0, 0);
            // A reference is kept, not a copy, so entries added to the list later appear in a
            // saved file but not in the text box.
            errorLog = errorLogList;
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            this.Hide();
            Application.DoEvents();
        }

        private void SaveButtonClick(object sender, EventArgs e)
        {
            SaveFileDialog theDialog = new SaveFileDialog();
            // Offers only .log files; StreamWriter opens the chosen path without appending, so an
            // existing file is overwritten.
            theDialog.Filter = "WebWeaver ErrorLog (*.log)|*.log";
            theDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (theDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(theDialog.FileName))
                    {
                        sw.WriteLine("--------------------------------------------------------------------------");
                        sw.WriteLine("WebWeaver Desktop - Errorlog (Member-Import)");
                        // Date and time use the current culture's short formats.
                        sw.WriteLine("Created: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                        sw.WriteLine("--------------------------------------------------------------------------");
                        foreach (string errorLogLine in errorLog)
                        {
                            sw.WriteLine(errorLogLine);
                        }
                        sw.Close();
                    }
                    this.Hide();
                }
                catch (Exception)
                {
                    // Any exception from creating or writing the file is reported only through
                    // this message, and Hide is skipped in that case.
                    MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.SaveError.Text"), MideTec.WebweaverResources.GetString("Admin.SaveError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Application.DoEvents();
            }
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ErrorLogTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ErrorLogTextBox
            // 
            this.ErrorLogTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ErrorLogTextBox.Location = new System.Drawing.Point(12, 12);
            this.ErrorLogTextBox.Multiline = true;
            this.ErrorLogTextBox.Name = "ErrorLogTextBox";
            this.ErrorLogTextBox.ReadOnly = true;
            this.ErrorLogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ErrorLogTextBox.Size = new System.Drawing.Size(383, 302);
            this.ErrorLogTextBox.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(58, 332);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(85, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // SaveButton
            // 
            this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveButton.Location = new System.Drawing.Point(249, 332);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(85, 23);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.Text = "Speichern";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // ImportErrorLogClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(407, 376);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ErrorLogTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportErrorLogClass";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ImportErrorLogClass";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
