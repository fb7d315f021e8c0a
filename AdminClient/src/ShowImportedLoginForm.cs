/*
 * Shows a list of logins in a read-only multiline text box and lets the user save the same list to
 * a text file. The constructor builds the displayed text from the list and keeps a reference to
 * the list, which the save handler reads again. Saving writes a header with the current date and
 * time, then one line per entry, and hides the form on success. The OK button also hides the form
 * instead of closing it, so the form is not disposed here.
 */
#region Using directives

using System;
using System.Xml.Xsl;
using System.Xml.XPath;

using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using System.IO;
using Webweaver;

#endregion

namespace AdminClient
{
    public class ShowImportedLoginForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The same ArrayList passed to the constructor, held by reference, so a save writes the
        /// list's contents at save time rather than the text box text.
        /// </summary>
        private System.Collections.ArrayList NewLoginList;

        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox LoginTextBox;

        private System.ComponentModel.IContainer components = null;

        public ShowImportedLoginForm(System.Collections.ArrayList LoginArrayList)
        {
            InitializeComponent();

            // Localized captions overwrite the designer defaults, so this must run after
            // InitializeComponent.
            Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(ShowImportedLoginForm));

            OKButton.Text = resources.GetString("OKButton.Text");
            
            SaveButton.Text = resources.GetString("Admin.ShowImportedLoginForm.SaveButton.Text");

            this.Text = resources.GetString("Admin.ShowImportedLoginFormTitle.Text");

            // Appends each entry's ToString plus a newline; an empty list leaves the text empty.
            // For entries a and b the text becomes a, newline, b, newline.
            for (int LoginArrayCounter = 0; LoginArrayCounter <= LoginArrayList.Count - 1; LoginArrayCounter++)
            {
                LoginTextBox.Text += LoginArrayList[LoginArrayCounter].ToString() + System.Environment.NewLine;
            }

            // Trim drops the newline left after the last entry, along with any leading or trailing
            // whitespace of the first and last entries.
            LoginTextBox.Text = LoginTextBox.Text.Trim();
            
            // Puts the caret at the start with nothing selected, so the text box opens at the top
            // of the list.
            LoginTextBox.SelectionStart = 0;
            LoginTextBox.SelectionLength = 0;

            NewLoginList = LoginArrayList;
        }
                
        /// <summary>
        /// Hides the form rather than closing it, so the form is not disposed.
        /// </summary>
        void Button1Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }
        
        void LoginTextBoxTextChanged(object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Nothing happens if the dialog is cancelled; any exception while writing is caught and
        /// reported in a message box.
        /// </summary>
        void SaveButtonClick(object sender, System.EventArgs e)
        {
            SaveFileDialog SaveLogFile = new SaveFileDialog();

            SaveLogFile.Filter = "Textdatei (*.txt)|*.txt";
            SaveLogFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            if (SaveLogFile.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
            {
                StreamWriter sr = null;
                try
                {
                    // This StreamWriter constructor overwrites an existing file at the chosen
                    // path.
                    sr = new StreamWriter(SaveLogFile.FileName);
                    sr.WriteLine("--------------------------------------------------------------------------");
                    sr.WriteLine("WebWeaver Desktop - Handled Logins");
                    // Date and time use the current culture's short formats.
                    sr.WriteLine("Created: " + System.DateTime.Now.ToShortDateString().ToString() + " " + System.DateTime.Now.ToShortTimeString().ToString());
                    sr.WriteLine("--------------------------------------------------------------------------");

                    for (int LoginArrayCounter = 0; LoginArrayCounter <= NewLoginList.Count - 1; LoginArrayCounter++)
                    {
                        sr.WriteLine(NewLoginList[LoginArrayCounter].ToString());
                    }

                    // The finally block closes the writer again, which also covers a failure after
                    // the file was opened.
                    sr.Close();

                    // Reached only after every line is written, so on an error the form stays
                    // open.
                    this.Hide();

                }
                catch (Exception)
                {
                    // The error texts come from the resources of ImportErrorLogClass, not from
                    // WebweaverResourcesClass.
                    System.Resources.ResourceManager resmgr = new System.Resources.ResourceManager(typeof(ImportErrorLogClass));

                    MessageBox.Show(resmgr.GetString("Admin.SaveError.Text"), resmgr.GetString("Admin.SaveError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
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
        /// The text box is read-only with a vertical scroll bar, OK is wired to Button1Click and
        /// Save to SaveButtonClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoginTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LoginTextBox
            // 
            this.LoginTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.LoginTextBox.Location = new System.Drawing.Point(21, 12);
            this.LoginTextBox.Multiline = true;
            this.LoginTextBox.Name = "LoginTextBox";
            this.LoginTextBox.ReadOnly = true;
            this.LoginTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LoginTextBox.Size = new System.Drawing.Size(325, 251);
            this.LoginTextBox.TabIndex = 0;
            this.LoginTextBox.TextChanged += new System.EventHandler(this.LoginTextBoxTextChanged);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(57, 269);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 22);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.Button1Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(212, 269);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 22);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.Text = "Speichern";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // ShowImportedLoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(358, 303);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.LoginTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowImportedLoginForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Importierte Logins";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
