/*
 * Shows a list of imported logins in a read-only text box and lets the user save that list to a
 * text file. The constructor builds the displayed text and keeps a reference to the list for
 * SaveButtonClick. The text box shows a trimmed, lowercased copy, while the saved file gets the
 * list entries unchanged. Both buttons hide the form rather than close it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AdminClient
{
    /// <summary>
    /// Beschreibung für ShowImportedLogin.
    /// </summary>
    public class ShowImportedLogin : System.Windows.Forms.Form
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox LoginTextBox;
        
        #region Windows-Formular-Designercode
        /// <summary>
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(57, 269);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 22);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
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
        /// <summary>
        /// Refers to the caller's list itself, not a copy, so later changes by the caller also
        /// reach the saved file.
        /// </summary>
        private List<string> newLoginList;
        /// <summary>
        /// Benutzerdefinierte Initialisierung. 
        /// Kopiert die übergebenen Werte in die TextBox.
        /// </summary>
        public ShowImportedLogin(List<string> loginList)
        {
            //
            // Required für Windows Form Designer-Unterstützung
            //
            InitializeComponent();
            // Runs after InitializeComponent so the localized captions replace the designer texts
            // instead of being overwritten by them.
            OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
            SaveButton.Text = MideTec.WebweaverResources.GetString("Admin.ShowImportedLoginForm.SaveButton.Text");
            this.Text = MideTec.WebweaverResources.GetString("Admin.ShowImportedLoginFormTitle.Text");
  		    // Joins entries one per line; for example Anna and Bob become Anna, newline, Bob,
  		    // newline, then Trim drops the last line break and ToLower gives anna, newline, bob.
  		    // An empty list leaves the box empty.
  		    for (int x = 0; x < loginList.Count; x++) LoginTextBox.Text = LoginTextBox.Text + loginList[x] + System.Environment.NewLine;
  		    LoginTextBox.Text = LoginTextBox.Text.Trim();
            LoginTextBox.Text = LoginTextBox.Text.ToLower();
            // Places the caret at the start with no text selected.
            LoginTextBox.SelectionStart = 0;
            LoginTextBox.SelectionLength = 0;
            newLoginList = loginList;
        }
        
        private void OKButtonClick(object sender, System.EventArgs e)
        {
            // Hide keeps the form object undisposed; DoEvents handles pending messages so the
            // window vanishes at once.
            Hide();
            Application.DoEvents();
        }
        
        private void SaveButtonClick(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Textdatei (*.txt)|*.txt";
            dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // Nothing is written if the user cancels, and the form stays open.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Overwrites any existing file. It writes a header with the title and a
                    // timestamp in the current culture's short formats, then one line per list
                    // entry.
                    using (StreamWriter fileWriter = new StreamWriter(dlg.FileName))
                    {
                    fileWriter.WriteLine("--------------------------------------------------------------------------");
                    fileWriter.WriteLine("WebWeaver Desktop - Handled Logins");
                    fileWriter.WriteLine("Created: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                    fileWriter.WriteLine("--------------------------------------------------------------------------");
                    for (int x = 0; x < newLoginList.Count; x++) fileWriter.WriteLine(newLoginList[x]);
                    fileWriter.Close();
                    }
                    // Reached only after a successful write. Any exception, including one from
                    // opening the file, shows the localized error and leaves the form visible.
                    Hide();
                    Application.DoEvents();
                    } 
                catch (Exception )
                    {
                    MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.SaveError.Text"), MideTec.WebweaverResources.GetString("Admin.SaveError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error );
                    }            
            }
         }
    }
}
