namespace PimSync
{
    partial class OutlookSettings
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Alle verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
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
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.AdressBookTabPage = new System.Windows.Forms.TabPage();
            this.DeleteAdressBookSettingButton = new System.Windows.Forms.Button();
            this.SelectOutlookAdressBookPathButton = new System.Windows.Forms.Button();
            this.OutlookAdressBookTextBox = new System.Windows.Forms.TextBox();
            this.AdressBookOutlookLabel = new System.Windows.Forms.Label();
            this.LoginLabel = new System.Windows.Forms.Label();
            this.AdressBookLoginComboBox = new System.Windows.Forms.ComboBox();
            this.CalendarTabPage = new System.Windows.Forms.TabPage();
            this.DeleteCalendarSettingButton = new System.Windows.Forms.Button();
            this.SelectOutlookCalendarPathButton = new System.Windows.Forms.Button();
            this.OutlookCalendarTextBox = new System.Windows.Forms.TextBox();
            this.CalendarOutlookLabel = new System.Windows.Forms.Label();
            this.CalendarLoginLabel = new System.Windows.Forms.Label();
            this.CalendarLoginComboBox = new System.Windows.Forms.ComboBox();
            this.NotesTabPage = new System.Windows.Forms.TabPage();
            this.DeleteNotesSettingButton = new System.Windows.Forms.Button();
            this.SelectOutlookNotesPathButton = new System.Windows.Forms.Button();
            this.OutlookNotesTextBox = new System.Windows.Forms.TextBox();
            this.NotesOutlookLabel = new System.Windows.Forms.Label();
            this.NotesLoginLabel = new System.Windows.Forms.Label();
            this.NotesLoginComboBox = new System.Windows.Forms.ComboBox();
            this.TasksTabPage = new System.Windows.Forms.TabPage();
            this.DeleteTasksOutlookPathButton = new System.Windows.Forms.Button();
            this.SelectOutlookTasksPathButton = new System.Windows.Forms.Button();
            this.OutlookTasksPathTextBox = new System.Windows.Forms.TextBox();
            this.TasksOutlookLabel = new System.Windows.Forms.Label();
            this.TasksLoginLabel = new System.Windows.Forms.Label();
            this.TasksLoginComboBox = new System.Windows.Forms.ComboBox();
            this.MainTabControl.SuspendLayout();
            this.AdressBookTabPage.SuspendLayout();
            this.CalendarTabPage.SuspendLayout();
            this.NotesTabPage.SuspendLayout();
            this.TasksTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(64, 224);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.Location = new System.Drawing.Point(329, 224);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 1;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.AdressBookTabPage);
            this.MainTabControl.Controls.Add(this.CalendarTabPage);
            this.MainTabControl.Controls.Add(this.NotesTabPage);
            this.MainTabControl.Controls.Add(this.TasksTabPage);
            this.MainTabControl.Location = new System.Drawing.Point(3, 12);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(453, 206);
            this.MainTabControl.TabIndex = 2;
            // 
            // AdressBookTabPage
            // 
            this.AdressBookTabPage.Controls.Add(this.DeleteAdressBookSettingButton);
            this.AdressBookTabPage.Controls.Add(this.SelectOutlookAdressBookPathButton);
            this.AdressBookTabPage.Controls.Add(this.OutlookAdressBookTextBox);
            this.AdressBookTabPage.Controls.Add(this.AdressBookOutlookLabel);
            this.AdressBookTabPage.Controls.Add(this.LoginLabel);
            this.AdressBookTabPage.Controls.Add(this.AdressBookLoginComboBox);
            this.AdressBookTabPage.Location = new System.Drawing.Point(4, 22);
            this.AdressBookTabPage.Name = "AdressBookTabPage";
            this.AdressBookTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AdressBookTabPage.Size = new System.Drawing.Size(445, 180);
            this.AdressBookTabPage.TabIndex = 0;
            this.AdressBookTabPage.Text = "Adressbuch";
            this.AdressBookTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteAdressBookSettingButton
            // 
            this.DeleteAdressBookSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteAdressBookSettingButton.Name = "DeleteAdressBookSettingButton";
            this.DeleteAdressBookSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteAdressBookSettingButton.TabIndex = 5;
            this.DeleteAdressBookSettingButton.Text = "Einstellung löschen";
            this.DeleteAdressBookSettingButton.UseVisualStyleBackColor = true;
            this.DeleteAdressBookSettingButton.Click += new System.EventHandler(this.DeleteAdressBookSettingButtonClick);
            // 
            // SelectOutlookAdressBookPathButton
            // 
            this.SelectOutlookAdressBookPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookAdressBookPathButton.Name = "SelectOutlookAdressBookPathButton";
            this.SelectOutlookAdressBookPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookAdressBookPathButton.TabIndex = 4;
            this.SelectOutlookAdressBookPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookAdressBookPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookAdressBookPathButton.Click += new System.EventHandler(this.SelectOutlookAdressBookPathButtonClick);
            // 
            // OutlookAdressBookTextBox
            // 
            this.OutlookAdressBookTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookAdressBookTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookAdressBookTextBox.Name = "OutlookAdressBookTextBox";
            this.OutlookAdressBookTextBox.ReadOnly = true;
            this.OutlookAdressBookTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookAdressBookTextBox.TabIndex = 3;
            // 
            // AdressBookOutlookLabel
            // 
            this.AdressBookOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.AdressBookOutlookLabel.Name = "AdressBookOutlookLabel";
            this.AdressBookOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.AdressBookOutlookLabel.TabIndex = 2;
            this.AdressBookOutlookLabel.Text = "Adressbuch-Ordner";
            this.AdressBookOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LoginLabel
            // 
            this.LoginLabel.Location = new System.Drawing.Point(3, 14);
            this.LoginLabel.Name = "LoginLabel";
            this.LoginLabel.Size = new System.Drawing.Size(110, 23);
            this.LoginLabel.TabIndex = 1;
            this.LoginLabel.Text = "Adressbuch";
            this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AdressBookLoginComboBox
            // 
            this.AdressBookLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AdressBookLoginComboBox.FormattingEnabled = true;
            this.AdressBookLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.AdressBookLoginComboBox.Name = "AdressBookLoginComboBox";
            this.AdressBookLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.AdressBookLoginComboBox.TabIndex = 0;
            this.AdressBookLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.AdressBookLoginComboBoxSelectedIndexChanged);
            // 
            // CalendarTabPage
            // 
            this.CalendarTabPage.Controls.Add(this.DeleteCalendarSettingButton);
            this.CalendarTabPage.Controls.Add(this.SelectOutlookCalendarPathButton);
            this.CalendarTabPage.Controls.Add(this.OutlookCalendarTextBox);
            this.CalendarTabPage.Controls.Add(this.CalendarOutlookLabel);
            this.CalendarTabPage.Controls.Add(this.CalendarLoginLabel);
            this.CalendarTabPage.Controls.Add(this.CalendarLoginComboBox);
            this.CalendarTabPage.Location = new System.Drawing.Point(4, 22);
            this.CalendarTabPage.Name = "CalendarTabPage";
            this.CalendarTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CalendarTabPage.Size = new System.Drawing.Size(445, 180);
            this.CalendarTabPage.TabIndex = 1;
            this.CalendarTabPage.Text = "Kalender";
            this.CalendarTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteCalendarSettingButton
            // 
            this.DeleteCalendarSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteCalendarSettingButton.Name = "DeleteCalendarSettingButton";
            this.DeleteCalendarSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteCalendarSettingButton.TabIndex = 11;
            this.DeleteCalendarSettingButton.Text = "Einstellung löschen";
            this.DeleteCalendarSettingButton.UseVisualStyleBackColor = true;
            this.DeleteCalendarSettingButton.Click += new System.EventHandler(this.DeleteCalendarSettingButtonClick);
            // 
            // SelectOutlookCalendarPathButton
            // 
            this.SelectOutlookCalendarPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookCalendarPathButton.Name = "SelectOutlookCalendarPathButton";
            this.SelectOutlookCalendarPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookCalendarPathButton.TabIndex = 10;
            this.SelectOutlookCalendarPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookCalendarPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookCalendarPathButton.Click += new System.EventHandler(this.SelectOutlookCalendarPathButtonClick);
            // 
            // OutlookCalendarTextBox
            // 
            this.OutlookCalendarTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookCalendarTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookCalendarTextBox.Name = "OutlookCalendarTextBox";
            this.OutlookCalendarTextBox.ReadOnly = true;
            this.OutlookCalendarTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookCalendarTextBox.TabIndex = 9;
            // 
            // CalendarOutlookLabel
            // 
            this.CalendarOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.CalendarOutlookLabel.Name = "CalendarOutlookLabel";
            this.CalendarOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.CalendarOutlookLabel.TabIndex = 8;
            this.CalendarOutlookLabel.Text = "Kalender-Ordner";
            this.CalendarOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CalendarLoginLabel
            // 
            this.CalendarLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.CalendarLoginLabel.Name = "CalendarLoginLabel";
            this.CalendarLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.CalendarLoginLabel.TabIndex = 7;
            this.CalendarLoginLabel.Text = "Kalender";
            this.CalendarLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CalendarLoginComboBox
            // 
            this.CalendarLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CalendarLoginComboBox.FormattingEnabled = true;
            this.CalendarLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.CalendarLoginComboBox.Name = "CalendarLoginComboBox";
            this.CalendarLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.CalendarLoginComboBox.TabIndex = 6;
            this.CalendarLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.CalendarLoginComboBoxSelectedIndexChanged);
            // 
            // NotesTabPage
            // 
            this.NotesTabPage.Controls.Add(this.DeleteNotesSettingButton);
            this.NotesTabPage.Controls.Add(this.SelectOutlookNotesPathButton);
            this.NotesTabPage.Controls.Add(this.OutlookNotesTextBox);
            this.NotesTabPage.Controls.Add(this.NotesOutlookLabel);
            this.NotesTabPage.Controls.Add(this.NotesLoginLabel);
            this.NotesTabPage.Controls.Add(this.NotesLoginComboBox);
            this.NotesTabPage.Location = new System.Drawing.Point(4, 22);
            this.NotesTabPage.Name = "NotesTabPage";
            this.NotesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.NotesTabPage.Size = new System.Drawing.Size(445, 180);
            this.NotesTabPage.TabIndex = 2;
            this.NotesTabPage.Text = "Notizen";
            this.NotesTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteNotesSettingButton
            // 
            this.DeleteNotesSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteNotesSettingButton.Name = "DeleteNotesSettingButton";
            this.DeleteNotesSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteNotesSettingButton.TabIndex = 17;
            this.DeleteNotesSettingButton.Text = "Einstellung löschen";
            this.DeleteNotesSettingButton.UseVisualStyleBackColor = true;
            this.DeleteNotesSettingButton.Click += new System.EventHandler(this.DeleteNotesSettingButtonClick);
            // 
            // SelectOutlookNotesPathButton
            // 
            this.SelectOutlookNotesPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookNotesPathButton.Name = "SelectOutlookNotesPathButton";
            this.SelectOutlookNotesPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookNotesPathButton.TabIndex = 16;
            this.SelectOutlookNotesPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookNotesPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookNotesPathButton.Click += new System.EventHandler(this.SelectOutlookNotesPathButtonClick);
            // 
            // OutlookNotesTextBox
            // 
            this.OutlookNotesTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookNotesTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookNotesTextBox.Name = "OutlookNotesTextBox";
            this.OutlookNotesTextBox.ReadOnly = true;
            this.OutlookNotesTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookNotesTextBox.TabIndex = 15;
            // 
            // NotesOutlookLabel
            // 
            this.NotesOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.NotesOutlookLabel.Name = "NotesOutlookLabel";
            this.NotesOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.NotesOutlookLabel.TabIndex = 14;
            this.NotesOutlookLabel.Text = "Notizen-Ordner";
            this.NotesOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NotesLoginLabel
            // 
            this.NotesLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.NotesLoginLabel.Name = "NotesLoginLabel";
            this.NotesLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.NotesLoginLabel.TabIndex = 13;
            this.NotesLoginLabel.Text = "Notizen";
            this.NotesLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NotesLoginComboBox
            // 
            this.NotesLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NotesLoginComboBox.FormattingEnabled = true;
            this.NotesLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.NotesLoginComboBox.Name = "NotesLoginComboBox";
            this.NotesLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.NotesLoginComboBox.TabIndex = 12;
            this.NotesLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.NotesLoginComboBoxSelectedIndexChanged);
            // 
            // TasksTabPage
            // 
            this.TasksTabPage.Controls.Add(this.DeleteTasksOutlookPathButton);
            this.TasksTabPage.Controls.Add(this.SelectOutlookTasksPathButton);
            this.TasksTabPage.Controls.Add(this.OutlookTasksPathTextBox);
            this.TasksTabPage.Controls.Add(this.TasksOutlookLabel);
            this.TasksTabPage.Controls.Add(this.TasksLoginLabel);
            this.TasksTabPage.Controls.Add(this.TasksLoginComboBox);
            this.TasksTabPage.Location = new System.Drawing.Point(4, 22);
            this.TasksTabPage.Name = "TasksTabPage";
            this.TasksTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.TasksTabPage.Size = new System.Drawing.Size(445, 180);
            this.TasksTabPage.TabIndex = 3;
            this.TasksTabPage.Text = "Aufgaben";
            this.TasksTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteTasksOutlookPathButton
            // 
            this.DeleteTasksOutlookPathButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteTasksOutlookPathButton.Name = "DeleteTasksOutlookPathButton";
            this.DeleteTasksOutlookPathButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteTasksOutlookPathButton.TabIndex = 23;
            this.DeleteTasksOutlookPathButton.Text = "Einstellung löschen";
            this.DeleteTasksOutlookPathButton.UseVisualStyleBackColor = true;
            this.DeleteTasksOutlookPathButton.Click += new System.EventHandler(this.DeleteTasksOutlookPathButtonClick);
            // 
            // SelectOutlookTasksPathButton
            // 
            this.SelectOutlookTasksPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectOutlookTasksPathButton.Name = "SelectOutlookTasksPathButton";
            this.SelectOutlookTasksPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectOutlookTasksPathButton.TabIndex = 22;
            this.SelectOutlookTasksPathButton.Text = "Outlook Pfad auswählen";
            this.SelectOutlookTasksPathButton.UseVisualStyleBackColor = true;
            this.SelectOutlookTasksPathButton.Click += new System.EventHandler(this.SelectOutlookTasksPathButtonClick);
            // 
            // OutlookTasksPathTextBox
            // 
            this.OutlookTasksPathTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.OutlookTasksPathTextBox.Location = new System.Drawing.Point(117, 61);
            this.OutlookTasksPathTextBox.Name = "OutlookTasksPathTextBox";
            this.OutlookTasksPathTextBox.ReadOnly = true;
            this.OutlookTasksPathTextBox.Size = new System.Drawing.Size(312, 20);
            this.OutlookTasksPathTextBox.TabIndex = 21;
            // 
            // TasksOutlookLabel
            // 
            this.TasksOutlookLabel.Location = new System.Drawing.Point(6, 61);
            this.TasksOutlookLabel.Name = "TasksOutlookLabel";
            this.TasksOutlookLabel.Size = new System.Drawing.Size(112, 19);
            this.TasksOutlookLabel.TabIndex = 20;
            this.TasksOutlookLabel.Text = "Aufgaben-Ordner";
            this.TasksOutlookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TasksLoginLabel
            // 
            this.TasksLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.TasksLoginLabel.Name = "TasksLoginLabel";
            this.TasksLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.TasksLoginLabel.TabIndex = 19;
            this.TasksLoginLabel.Text = "Aufgaben";
            this.TasksLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TasksLoginComboBox
            // 
            this.TasksLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TasksLoginComboBox.FormattingEnabled = true;
            this.TasksLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.TasksLoginComboBox.Name = "TasksLoginComboBox";
            this.TasksLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.TasksLoginComboBox.TabIndex = 18;
            this.TasksLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.TasksLoginComboBoxSelectedIndexChanged);
            // 
            // OutlookSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 251);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutlookSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Outlookeinstellungen";
            this.MainTabControl.ResumeLayout(false);
            this.AdressBookTabPage.ResumeLayout(false);
            this.AdressBookTabPage.PerformLayout();
            this.CalendarTabPage.ResumeLayout(false);
            this.CalendarTabPage.PerformLayout();
            this.NotesTabPage.ResumeLayout(false);
            this.NotesTabPage.PerformLayout();
            this.TasksTabPage.ResumeLayout(false);
            this.TasksTabPage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox OutlookTasksPathTextBox;
        private System.Windows.Forms.Button SelectOutlookTasksPathButton;
        private System.Windows.Forms.Button DeleteTasksOutlookPathButton;
        private System.Windows.Forms.ComboBox TasksLoginComboBox;
        private System.Windows.Forms.Label TasksLoginLabel;
        private System.Windows.Forms.Label TasksOutlookLabel;
        private System.Windows.Forms.ComboBox NotesLoginComboBox;
        private System.Windows.Forms.Label NotesLoginLabel;
        private System.Windows.Forms.Label NotesOutlookLabel;
        private System.Windows.Forms.TextBox OutlookNotesTextBox;
        private System.Windows.Forms.Button SelectOutlookNotesPathButton;
        private System.Windows.Forms.Button DeleteNotesSettingButton;
        private System.Windows.Forms.TextBox OutlookCalendarTextBox;
        private System.Windows.Forms.ComboBox CalendarLoginComboBox;
        private System.Windows.Forms.Label CalendarLoginLabel;
        private System.Windows.Forms.Label CalendarOutlookLabel;
        private System.Windows.Forms.Button SelectOutlookCalendarPathButton;
        private System.Windows.Forms.Button DeleteCalendarSettingButton;
        private System.Windows.Forms.TabPage TasksTabPage;
        private System.Windows.Forms.TabPage NotesTabPage;
        private System.Windows.Forms.TabPage CalendarTabPage;
        private System.Windows.Forms.ComboBox AdressBookLoginComboBox;
        private System.Windows.Forms.Label LoginLabel;
        private System.Windows.Forms.Label AdressBookOutlookLabel;
        private System.Windows.Forms.TextBox OutlookAdressBookTextBox;
        private System.Windows.Forms.Button SelectOutlookAdressBookPathButton;
        private System.Windows.Forms.Button DeleteAdressBookSettingButton;
        private System.Windows.Forms.TabPage AdressBookTabPage;
        private System.Windows.Forms.TabControl MainTabControl;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;

    }
}
