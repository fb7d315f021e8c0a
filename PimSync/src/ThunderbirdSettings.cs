/*
 * Shows a settings form where the user ties logins to Thunderbird targets for calendar and tasks;
 * the address book and notes pages are built but removed in the constructor. The constructor does
 * not call SetForm, so the login lists stay empty until SetForm runs. SetForm fills each list from
 * WebweaverConfiguration rights and selects the first entry, which raises the list's
 * SelectedIndexChanged handler to look up the stored path in PluginClass.syncConfigurationList.
 * Select handlers append a new SyncObject to PluginClass.tempSyncConfigurationList, and delete
 * handlers remove the first match from syncConfigurationList. Each select and delete handler calls
 * PluginClass.SaveSettings at once, and OK and Dismiss only hide the form, so one instance can be
 * shown again.
 */
namespace PimSync
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Plugin;
    using MideTec;
    using static PriveTix.ConfigurationClass;

    /// <summary>
    /// Settings dialog with one tab per data kind. Each tab pairs a login list with a target path
    /// and holds select and delete buttons that save immediately through PluginClass.SaveSettings.
    /// </summary>
    public class ThunderbirdSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Dispose releases this container only when it is not null; InitializeComponent does not
        /// assign it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label TasksThunderbirdLabel;
        private System.Windows.Forms.Label CalendarThunderbirdLabel;
        private System.Windows.Forms.Button DeleteTasksThunderbirdPathButton;
        private System.Windows.Forms.Button SelectThunderbirdTasksPathButton;
        /// <summary>
        /// Read-only display of the calendar file path. It is filled from the matching stored entry
        /// when the login changes, from the dialog after a pick, and cleared by delete.
        /// </summary>
        private System.Windows.Forms.TextBox ThunderbirdCalendarTextBox;
        private System.Windows.Forms.Button SelectThunderbirdCalendarPathButton;
        /// <summary>
        /// Notes path button; it is disabled in the designer and sits on a page the constructor
        /// removes.
        /// </summary>
        private System.Windows.Forms.Button SelectThunderbirdNotesPathButton;
        private System.Windows.Forms.TextBox ThunderbirdNotesTextBox;
        private System.Windows.Forms.Label NotesThunderbirdLabel;
        /// <summary>
        /// Read-only display of the tasks file path, kept in step with the tasks login list the
        /// same way as the calendar box.
        /// </summary>
        private System.Windows.Forms.TextBox ThunderbirdTasksPathTextBox;
        /// <summary>
        /// Address book path box; it starts disabled in the designer, and its page is removed in
        /// the constructor.
        /// </summary>
        private System.Windows.Forms.TextBox ThunderbirdAdressBookTextBox;
        private System.Windows.Forms.Button SelectThunderbirdAdressBookPathButton;
        private System.Windows.Forms.Label AdressBookThunderbirdLabel;
        /// <summary>
        /// Tasks login list. SetForm fills it only with the user's own login, once for each base
        /// right that starts with "tasks".
        /// </summary>
        private System.Windows.Forms.ComboBox TasksLoginComboBox;
        private System.Windows.Forms.Label TasksLoginLabel;
        private System.Windows.Forms.ComboBox NotesLoginComboBox;
        private System.Windows.Forms.Label NotesLoginLabel;
        private System.Windows.Forms.Button DeleteNotesSettingButton;
        /// <summary>
        /// Calendar login list; it holds ComboBoxEntry items for the user and for each institution
        /// that has a right starting with "calendar".
        /// </summary>
        private System.Windows.Forms.ComboBox CalendarLoginComboBox;
        private System.Windows.Forms.Label CalendarLoginLabel;
        private System.Windows.Forms.Button DeleteCalendarSettingButton;
        /// <summary>
        /// Tasks page; after the constructor removes two pages it sits at index 1.
        /// </summary>
        private System.Windows.Forms.TabPage TasksTabPage;
        private System.Windows.Forms.TabPage NotesTabPage;
        /// <summary>
        /// Calendar page; after the two removals it is at index 0 and is shown first.
        /// </summary>
        private System.Windows.Forms.TabPage CalendarTabPage;
        private System.Windows.Forms.ComboBox AdressBookLoginComboBox;
        /// <summary>
        /// Caption of the address book login list; unlike the other login labels, its name has no
        /// tab prefix.
        /// </summary>
        private System.Windows.Forms.Label LoginLabel;
        private System.Windows.Forms.Button DeleteAdressBookSettingButton;
        private System.Windows.Forms.TabPage AdressBookTabPage;
        private System.Windows.Forms.TabControl MainTabControl;
        private System.Windows.Forms.Button DismissButton;
        /// <summary>
        /// Its Click handler sets DialogResult.OK, which ends a ShowDialog call on this form.
        /// </summary>
        private System.Windows.Forms.Button OKButton;

        /// <summary>
        /// Standard dispose pattern: components are released only when called through Dispose
        /// rather than from the finalizer, and the base Form runs its own cleanup in both cases.
        /// </summary>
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
        /// In the designer, the address book and notes controls start disabled while calendar and
        /// tasks start enabled. SetForm disables a tab's controls when it finds no login for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.AdressBookTabPage = new System.Windows.Forms.TabPage();
            this.DeleteAdressBookSettingButton = new System.Windows.Forms.Button();
            this.SelectThunderbirdAdressBookPathButton = new System.Windows.Forms.Button();
            this.ThunderbirdAdressBookTextBox = new System.Windows.Forms.TextBox();
            this.AdressBookThunderbirdLabel = new System.Windows.Forms.Label();
            this.LoginLabel = new System.Windows.Forms.Label();
            this.AdressBookLoginComboBox = new System.Windows.Forms.ComboBox();
            this.CalendarTabPage = new System.Windows.Forms.TabPage();
            this.DeleteCalendarSettingButton = new System.Windows.Forms.Button();
            this.SelectThunderbirdCalendarPathButton = new System.Windows.Forms.Button();
            this.ThunderbirdCalendarTextBox = new System.Windows.Forms.TextBox();
            this.CalendarThunderbirdLabel = new System.Windows.Forms.Label();
            this.CalendarLoginLabel = new System.Windows.Forms.Label();
            this.CalendarLoginComboBox = new System.Windows.Forms.ComboBox();
            this.NotesTabPage = new System.Windows.Forms.TabPage();
            this.DeleteNotesSettingButton = new System.Windows.Forms.Button();
            this.SelectThunderbirdNotesPathButton = new System.Windows.Forms.Button();
            this.ThunderbirdNotesTextBox = new System.Windows.Forms.TextBox();
            this.NotesThunderbirdLabel = new System.Windows.Forms.Label();
            this.NotesLoginLabel = new System.Windows.Forms.Label();
            this.NotesLoginComboBox = new System.Windows.Forms.ComboBox();
            this.TasksTabPage = new System.Windows.Forms.TabPage();
            this.DeleteTasksThunderbirdPathButton = new System.Windows.Forms.Button();
            this.SelectThunderbirdTasksPathButton = new System.Windows.Forms.Button();
            this.ThunderbirdTasksPathTextBox = new System.Windows.Forms.TextBox();
            this.TasksThunderbirdLabel = new System.Windows.Forms.Label();
            this.TasksLoginLabel = new System.Windows.Forms.Label();
            this.TasksLoginComboBox = new System.Windows.Forms.ComboBox();
            this.MainTabControl.SuspendLayout();
            this.AdressBookTabPage.SuspendLayout();
            this.CalendarTabPage.SuspendLayout();
            this.NotesTabPage.SuspendLayout();
            this.TasksTabPage.SuspendLayout();
            this.SuspendLayout();
            // OKButton
            this.OKButton.Location = new System.Drawing.Point(64, 224);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // DismissButton
            this.DismissButton.Location = new System.Drawing.Point(329, 224);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 1;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // MainTabControl
            this.MainTabControl.Controls.Add(this.AdressBookTabPage);
            this.MainTabControl.Controls.Add(this.CalendarTabPage);
            this.MainTabControl.Controls.Add(this.NotesTabPage);
            this.MainTabControl.Controls.Add(this.TasksTabPage);
            this.MainTabControl.Location = new System.Drawing.Point(3, 12);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(453, 206);
            this.MainTabControl.TabIndex = 2;
            // AdressBookTabPage
            this.AdressBookTabPage.Controls.Add(this.DeleteAdressBookSettingButton);
            this.AdressBookTabPage.Controls.Add(this.SelectThunderbirdAdressBookPathButton);
            this.AdressBookTabPage.Controls.Add(this.ThunderbirdAdressBookTextBox);
            this.AdressBookTabPage.Controls.Add(this.AdressBookThunderbirdLabel);
            this.AdressBookTabPage.Controls.Add(this.LoginLabel);
            this.AdressBookTabPage.Controls.Add(this.AdressBookLoginComboBox);
            this.AdressBookTabPage.Location = new System.Drawing.Point(4, 22);
            this.AdressBookTabPage.Name = "AdressBookTabPage";
            this.AdressBookTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AdressBookTabPage.Size = new System.Drawing.Size(445, 180);
            this.AdressBookTabPage.TabIndex = 0;
            this.AdressBookTabPage.Text = "Adressbuch";
            this.AdressBookTabPage.UseVisualStyleBackColor = true;
            // DeleteAdressBookSettingButton
            this.DeleteAdressBookSettingButton.Enabled = false;
            this.DeleteAdressBookSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteAdressBookSettingButton.Name = "DeleteAdressBookSettingButton";
            this.DeleteAdressBookSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteAdressBookSettingButton.TabIndex = 5;
            this.DeleteAdressBookSettingButton.Text = "Einstellung löschen";
            this.DeleteAdressBookSettingButton.UseVisualStyleBackColor = true;
            this.DeleteAdressBookSettingButton.Click += new System.EventHandler(this.DeleteAdressBookSettingButtonClick);
            // SelectThunderbirdAdressBookPathButton
            this.SelectThunderbirdAdressBookPathButton.Enabled = false;
            this.SelectThunderbirdAdressBookPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectThunderbirdAdressBookPathButton.Name = "SelectThunderbirdAdressBookPathButton";
            this.SelectThunderbirdAdressBookPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectThunderbirdAdressBookPathButton.TabIndex = 4;
            this.SelectThunderbirdAdressBookPathButton.Text = "Pfad auswählen";
            this.SelectThunderbirdAdressBookPathButton.UseVisualStyleBackColor = true;
            this.SelectThunderbirdAdressBookPathButton.Click += new System.EventHandler(this.SelectThunderbirdAdressBookPathButtonClick);
            // ThunderbirdAdressBookTextBox
            this.ThunderbirdAdressBookTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ThunderbirdAdressBookTextBox.Enabled = false;
            this.ThunderbirdAdressBookTextBox.Location = new System.Drawing.Point(117, 61);
            this.ThunderbirdAdressBookTextBox.Name = "ThunderbirdAdressBookTextBox";
            this.ThunderbirdAdressBookTextBox.ReadOnly = true;
            this.ThunderbirdAdressBookTextBox.Size = new System.Drawing.Size(312, 20);
            this.ThunderbirdAdressBookTextBox.TabIndex = 3;
            // AdressBookThunderbirdLabel
            this.AdressBookThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
            this.AdressBookThunderbirdLabel.Name = "AdressBookThunderbirdLabel";
            this.AdressBookThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
            this.AdressBookThunderbirdLabel.TabIndex = 2;
            this.AdressBookThunderbirdLabel.Text = "Adressbuch-Ordner";
            this.AdressBookThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // LoginLabel
            this.LoginLabel.Location = new System.Drawing.Point(3, 14);
            this.LoginLabel.Name = "LoginLabel";
            this.LoginLabel.Size = new System.Drawing.Size(110, 23);
            this.LoginLabel.TabIndex = 1;
            this.LoginLabel.Text = "Adressbuch";
            this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // AdressBookLoginComboBox
            this.AdressBookLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AdressBookLoginComboBox.Enabled = false;
            this.AdressBookLoginComboBox.FormattingEnabled = true;
            this.AdressBookLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.AdressBookLoginComboBox.Name = "AdressBookLoginComboBox";
            this.AdressBookLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.AdressBookLoginComboBox.TabIndex = 0;
            this.AdressBookLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.AdressBookLoginComboBoxSelectedIndexChanged);
            // CalendarTabPage
            this.CalendarTabPage.Controls.Add(this.DeleteCalendarSettingButton);
            this.CalendarTabPage.Controls.Add(this.SelectThunderbirdCalendarPathButton);
            this.CalendarTabPage.Controls.Add(this.ThunderbirdCalendarTextBox);
            this.CalendarTabPage.Controls.Add(this.CalendarThunderbirdLabel);
            this.CalendarTabPage.Controls.Add(this.CalendarLoginLabel);
            this.CalendarTabPage.Controls.Add(this.CalendarLoginComboBox);
            this.CalendarTabPage.Location = new System.Drawing.Point(4, 22);
            this.CalendarTabPage.Name = "CalendarTabPage";
            this.CalendarTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CalendarTabPage.Size = new System.Drawing.Size(445, 180);
            this.CalendarTabPage.TabIndex = 1;
            this.CalendarTabPage.Text = "Kalender";
            this.CalendarTabPage.UseVisualStyleBackColor = true;
            // DeleteCalendarSettingButton
            this.DeleteCalendarSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteCalendarSettingButton.Name = "DeleteCalendarSettingButton";
            this.DeleteCalendarSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteCalendarSettingButton.TabIndex = 11;
            this.DeleteCalendarSettingButton.Text = "Einstellung löschen";
            this.DeleteCalendarSettingButton.UseVisualStyleBackColor = true;
            this.DeleteCalendarSettingButton.Click += new System.EventHandler(this.DeleteCalendarSettingButtonClick);
            // SelectThunderbirdCalendarPathButton
            this.SelectThunderbirdCalendarPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectThunderbirdCalendarPathButton.Name = "SelectThunderbirdCalendarPathButton";
            this.SelectThunderbirdCalendarPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectThunderbirdCalendarPathButton.TabIndex = 10;
            this.SelectThunderbirdCalendarPathButton.Text = "Datei auswählen";
            this.SelectThunderbirdCalendarPathButton.UseVisualStyleBackColor = true;
            this.SelectThunderbirdCalendarPathButton.Click += new System.EventHandler(this.SelectThunderbirdCalendarPathButtonClick);
            // ThunderbirdCalendarTextBox
            this.ThunderbirdCalendarTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ThunderbirdCalendarTextBox.Location = new System.Drawing.Point(117, 61);
            this.ThunderbirdCalendarTextBox.Name = "ThunderbirdCalendarTextBox";
            this.ThunderbirdCalendarTextBox.ReadOnly = true;
            this.ThunderbirdCalendarTextBox.Size = new System.Drawing.Size(312, 20);
            this.ThunderbirdCalendarTextBox.TabIndex = 9;
            // CalendarThunderbirdLabel
            this.CalendarThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
            this.CalendarThunderbirdLabel.Name = "CalendarThunderbirdLabel";
            this.CalendarThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
            this.CalendarThunderbirdLabel.TabIndex = 8;
            this.CalendarThunderbirdLabel.Text = "Kalender-Datei";
            this.CalendarThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // CalendarLoginLabel
            this.CalendarLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.CalendarLoginLabel.Name = "CalendarLoginLabel";
            this.CalendarLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.CalendarLoginLabel.TabIndex = 7;
            this.CalendarLoginLabel.Text = "Kalender";
            this.CalendarLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // CalendarLoginComboBox
            this.CalendarLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CalendarLoginComboBox.FormattingEnabled = true;
            this.CalendarLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.CalendarLoginComboBox.Name = "CalendarLoginComboBox";
            this.CalendarLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.CalendarLoginComboBox.TabIndex = 6;
            this.CalendarLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.CalendarLoginComboBoxSelectedIndexChanged);
            // NotesTabPage
            this.NotesTabPage.Controls.Add(this.DeleteNotesSettingButton);
            this.NotesTabPage.Controls.Add(this.SelectThunderbirdNotesPathButton);
            this.NotesTabPage.Controls.Add(this.ThunderbirdNotesTextBox);
            this.NotesTabPage.Controls.Add(this.NotesThunderbirdLabel);
            this.NotesTabPage.Controls.Add(this.NotesLoginLabel);
            this.NotesTabPage.Controls.Add(this.NotesLoginComboBox);
            this.NotesTabPage.Location = new System.Drawing.Point(4, 22);
            this.NotesTabPage.Name = "NotesTabPage";
            this.NotesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.NotesTabPage.Size = new System.Drawing.Size(445, 180);
            this.NotesTabPage.TabIndex = 2;
            this.NotesTabPage.Text = "Notizen";
            this.NotesTabPage.UseVisualStyleBackColor = true;
            // DeleteNotesSettingButton
            this.DeleteNotesSettingButton.Enabled = false;
            this.DeleteNotesSettingButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteNotesSettingButton.Name = "DeleteNotesSettingButton";
            this.DeleteNotesSettingButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteNotesSettingButton.TabIndex = 17;
            this.DeleteNotesSettingButton.Text = "Einstellung löschen";
            this.DeleteNotesSettingButton.UseVisualStyleBackColor = true;
            this.DeleteNotesSettingButton.Click += new System.EventHandler(this.DeleteNotesSettingButtonClick);
            // SelectThunderbirdNotesPathButton
            this.SelectThunderbirdNotesPathButton.Enabled = false;
            this.SelectThunderbirdNotesPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectThunderbirdNotesPathButton.Name = "SelectThunderbirdNotesPathButton";
            this.SelectThunderbirdNotesPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectThunderbirdNotesPathButton.TabIndex = 16;
            this.SelectThunderbirdNotesPathButton.Text = "Pfad auswählen";
            this.SelectThunderbirdNotesPathButton.UseVisualStyleBackColor = true;
            this.SelectThunderbirdNotesPathButton.Click += new System.EventHandler(this.SelectThunderbirdNotesPathButtonClick);
            // ThunderbirdNotesTextBox
            this.ThunderbirdNotesTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ThunderbirdNotesTextBox.Enabled = false;
            this.ThunderbirdNotesTextBox.Location = new System.Drawing.Point(117, 61);
            this.ThunderbirdNotesTextBox.Name = "ThunderbirdNotesTextBox";
            this.ThunderbirdNotesTextBox.ReadOnly = true;
            this.ThunderbirdNotesTextBox.Size = new System.Drawing.Size(312, 20);
            this.ThunderbirdNotesTextBox.TabIndex = 15;
            // NotesThunderbirdLabel
            this.NotesThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
            this.NotesThunderbirdLabel.Name = "NotesThunderbirdLabel";
            this.NotesThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
            this.NotesThunderbirdLabel.TabIndex = 14;
            this.NotesThunderbirdLabel.Text = "Notizen-Ordner";
            this.NotesThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // NotesLoginLabel
            this.NotesLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.NotesLoginLabel.Name = "NotesLoginLabel";
            this.NotesLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.NotesLoginLabel.TabIndex = 13;
            this.NotesLoginLabel.Text = "Notizen";
            this.NotesLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // NotesLoginComboBox
            this.NotesLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NotesLoginComboBox.Enabled = false;
            this.NotesLoginComboBox.FormattingEnabled = true;
            this.NotesLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.NotesLoginComboBox.Name = "NotesLoginComboBox";
            this.NotesLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.NotesLoginComboBox.TabIndex = 12;
            this.NotesLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.NotesLoginComboBoxSelectedIndexChanged);
            // TasksTabPage
            this.TasksTabPage.Controls.Add(this.DeleteTasksThunderbirdPathButton);
            this.TasksTabPage.Controls.Add(this.SelectThunderbirdTasksPathButton);
            this.TasksTabPage.Controls.Add(this.ThunderbirdTasksPathTextBox);
            this.TasksTabPage.Controls.Add(this.TasksThunderbirdLabel);
            this.TasksTabPage.Controls.Add(this.TasksLoginLabel);
            this.TasksTabPage.Controls.Add(this.TasksLoginComboBox);
            this.TasksTabPage.Location = new System.Drawing.Point(4, 22);
            this.TasksTabPage.Name = "TasksTabPage";
            this.TasksTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.TasksTabPage.Size = new System.Drawing.Size(445, 180);
            this.TasksTabPage.TabIndex = 3;
            this.TasksTabPage.Text = "Aufgaben";
            this.TasksTabPage.UseVisualStyleBackColor = true;
            // DeleteTasksThunderbirdPathButton
            this.DeleteTasksThunderbirdPathButton.Location = new System.Drawing.Point(291, 142);
            this.DeleteTasksThunderbirdPathButton.Name = "DeleteTasksThunderbirdPathButton";
            this.DeleteTasksThunderbirdPathButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteTasksThunderbirdPathButton.TabIndex = 23;
            this.DeleteTasksThunderbirdPathButton.Text = "Einstellung löschen";
            this.DeleteTasksThunderbirdPathButton.UseVisualStyleBackColor = true;
            this.DeleteTasksThunderbirdPathButton.Click += new System.EventHandler(this.DeleteTasksThunderbirdPathButtonClick);
            // SelectThunderbirdTasksPathButton
            this.SelectThunderbirdTasksPathButton.Location = new System.Drawing.Point(291, 97);
            this.SelectThunderbirdTasksPathButton.Name = "SelectThunderbirdTasksPathButton";
            this.SelectThunderbirdTasksPathButton.Size = new System.Drawing.Size(138, 23);
            this.SelectThunderbirdTasksPathButton.TabIndex = 22;
            this.SelectThunderbirdTasksPathButton.Text = "Datei auswählen";
            this.SelectThunderbirdTasksPathButton.UseVisualStyleBackColor = true;
            this.SelectThunderbirdTasksPathButton.Click += new System.EventHandler(this.SelectThunderbirdTasksPathButtonClick);
            // ThunderbirdTasksPathTextBox
            this.ThunderbirdTasksPathTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ThunderbirdTasksPathTextBox.Location = new System.Drawing.Point(117, 61);
            this.ThunderbirdTasksPathTextBox.Name = "ThunderbirdTasksPathTextBox";
            this.ThunderbirdTasksPathTextBox.ReadOnly = true;
            this.ThunderbirdTasksPathTextBox.Size = new System.Drawing.Size(312, 20);
            this.ThunderbirdTasksPathTextBox.TabIndex = 21;
            // TasksThunderbirdLabel
            this.TasksThunderbirdLabel.Location = new System.Drawing.Point(6, 61);
            this.TasksThunderbirdLabel.Name = "TasksThunderbirdLabel";
            this.TasksThunderbirdLabel.Size = new System.Drawing.Size(112, 19);
            this.TasksThunderbirdLabel.TabIndex = 20;
            this.TasksThunderbirdLabel.Text = "Aufgaben-Datei";
            this.TasksThunderbirdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // TasksLoginLabel
            this.TasksLoginLabel.Location = new System.Drawing.Point(3, 14);
            this.TasksLoginLabel.Name = "TasksLoginLabel";
            this.TasksLoginLabel.Size = new System.Drawing.Size(110, 23);
            this.TasksLoginLabel.TabIndex = 19;
            this.TasksLoginLabel.Text = "Aufgaben";
            this.TasksLoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // TasksLoginComboBox
            this.TasksLoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TasksLoginComboBox.FormattingEnabled = true;
            this.TasksLoginComboBox.Location = new System.Drawing.Point(117, 16);
            this.TasksLoginComboBox.Name = "TasksLoginComboBox";
            this.TasksLoginComboBox.Size = new System.Drawing.Size(312, 21);
            this.TasksLoginComboBox.TabIndex = 18;
            this.TasksLoginComboBox.SelectedIndexChanged += new System.EventHandler(this.TasksLoginComboBoxSelectedIndexChanged);
            // ThunderbirdSettingsForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 255);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThunderbirdSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Thunderbirdeinstellungen";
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

        /// <summary>
        /// Builds the controls, swaps in resource texts, removes two pages and adjusts the height.
        /// SetForm is not called here, so the login lists and path boxes stay empty until the
        /// caller runs it.
        /// </summary>
        public ThunderbirdSettings()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            this.InitializeComponent();
            // The designer texts are replaced with resource strings. This must follow
            // InitializeComponent, because the controls do not exist before it runs.
            this.AdressBookTabPage.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.AddressBookTabPage.Text");
            // LoginLabel is the login caption of the address book page. The resource keys spell
            // "Address" while the fields spell "Adress", so searching the keys by field name will
            // not find them.
            this.LoginLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.LoginLabel.Text");
            this.AdressBookThunderbirdLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.AddressBookThunderbirdLabel.Text");
            this.SelectThunderbirdAdressBookPathButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdAddressBookPathButton.Text");
            this.DeleteAdressBookSettingButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.DeleteAddressBookSettingsButton.Text");
            this.CalendarTabPage.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.CalendarTabPage.Text");
            this.CalendarLoginLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.CalendarLoginLabel.Text");
            this.CalendarThunderbirdLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.CalendarThunderbirdLabel.Text");
            this.SelectThunderbirdCalendarPathButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdCalendarPathButton.Text");
            this.DeleteCalendarSettingButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.DeleteCalendarSettingsButton.Text");
            this.NotesTabPage.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.NotesTabPage.Text");
            this.NotesLoginLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.NotesLoginLabel.Text");
            this.NotesThunderbirdLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.NotesThunderbirdLabel.Text");
            this.SelectThunderbirdNotesPathButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdNotesPathButton.Text");
            this.DeleteNotesSettingButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.DeleteNotesSettingsButton.Text");
            this.TasksTabPage.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.TasksTabPage.Text");
            this.TasksLoginLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.TasksLoginLabel.Text");
            this.TasksThunderbirdLabel.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.TasksThunderbirdLabel.Text");
            this.SelectThunderbirdTasksPathButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.SelectThunderbirdTasksPathButton.Text");
            this.DeleteTasksThunderbirdPathButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.DeleteTasksSettingsButton.Text");
            // The title key has no ".ThunderbirdSettingsForm." segment, unlike the other keys, and
            // must be kept exactly as written for the lookup to match.
            this.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsFormTitle.Text");
            this.OKButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.OkButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("PimSync.ThunderbirdSettingsForm.DismissButton.Text");
            // Removes the address book page, which sits at index 0. The remaining pages then shift
            // down to Calendar 0, Notes 1, Tasks 2, so the next RemoveAt(1) removes the notes
            // page. Swapping these two calls or changing either index would hide a different tab.
            this.MainTabControl.TabPages.RemoveAt(0);
            // Index 1 is counted after the first removal. In the designer order the notes page was
            // index 2.
            this.MainTabControl.TabPages.RemoveAt(1);
            // On UNIX or MacOS the window is made 15 pixels taller. Its width stays the same.
            if ((WebweaverConfigurationClass.osVersion == "UNIX") || (WebweaverConfigurationClass.osVersion == "MacOS"))
            {
                // Only the height changes: a window 300 pixels tall becomes 315. The comparison is
                // exact and case-sensitive, so any other osVersion value keeps the designer size.
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 15);
            }
        } // ThunderbirdSettings

        /// <summary>
        /// Fill the login lists with the logins that have the matching rights.
        /// </summary>
        public void SetForm()
        {
            // SetForm also runs from DismissButtonClick, so the lists are cleared first to keep
            // entries from being added a second time.
            this.AdressBookLoginComboBox.Items.Clear();
            // Each base right that starts with "address" adds its own entry. A user with two such
            // rights gets the same login listed twice.
            foreach (string baseRight in WebweaverConfiguration.userBaseRights)
            {
                // StartsWith with one string argument compares case-sensitively under the current
                // culture. A right written "Address..." does not match, while any right with the
                // "address" prefix, such as "addressbook", does.
                if (baseRight.StartsWith("address") == true)
                {
                    // The entry carries the Login that the lookup handlers compare and the Name
                    // that the select handlers copy into the SyncObject.
                    ComboBoxEntry comboBoxEntry = new ComboBoxEntry();
                    comboBoxEntry.Login = WebweaverConfiguration.username;
                    comboBoxEntry.Name = WebweaverConfiguration.userNameInReality;
                    this.AdressBookLoginComboBox.Items.Add(comboBoxEntry);
                }
            }
            // Address book and calendar also list institution logins. Notes and tasks only list
            // the user's own login.
            foreach (MemberOfInstitutionEntry entry in WebweaverConfiguration.memberOfInstitutionsList)
            {
                // Each institution right with the prefix adds the institution's Login and
                // FullName. An institution holding "address_read" and "address_write" therefore
                // appears twice.
                foreach (string memberInstitutionRight in entry.MemberRights)
                {
                    if (memberInstitutionRight.StartsWith("address") == true)
                    {
                        ComboBoxEntry comboBoxEntry = new ComboBoxEntry();
                        comboBoxEntry.Login = entry.Login;
                        comboBoxEntry.Name = entry.FullName;
                        this.AdressBookLoginComboBox.Items.Add(comboBoxEntry);
                    }
                }
            }
            if (this.AdressBookLoginComboBox.Items.Count > 0)
            {
                // After Clear the index is -1, so setting it to 0 raises SelectedIndexChanged.
                // That handler fills the path text box for the first login, and the box stays
                // empty without this step.
                this.AdressBookLoginComboBox.SelectedIndex = 0;
            }
            // With no login the list has no selected item. The select and delete handlers cast
            // SelectedItem, so their buttons are switched off to keep them from running.
            if (this.AdressBookLoginComboBox.Items.Count == 0)
            {
                // SetForm only ever switches controls off. No code in this class sets Enabled to
                // true, so the designer value or an earlier disabling stays in force on later
                // calls.
                this.AdressBookLoginComboBox.Enabled = false;
                this.ThunderbirdAdressBookTextBox.Enabled = false;
                this.SelectThunderbirdAdressBookPathButton.Enabled = false;
                this.DeleteAdressBookSettingButton.Enabled = false;
            }
            // The calendar list is built like the address book list, from the user's base rights
            // and from each institution's rights, with the prefix "calendar".
            this.CalendarLoginComboBox.Items.Clear();
            foreach (string baseRight in WebweaverConfiguration.userBaseRights)
            {
                if (baseRight.StartsWith("calendar") == true)
                {
                    ComboBoxEntry comboBoxEntry = new ComboBoxEntry();
                    comboBoxEntry.Login = WebweaverConfiguration.username;
                    comboBoxEntry.Name = WebweaverConfiguration.userNameInReality;
                    this.CalendarLoginComboBox.Items.Add(comboBoxEntry);
                }
            }
            foreach (MemberOfInstitutionEntry entry in WebweaverConfiguration.memberOfInstitutionsList)
            {
                foreach (string memberInstitutionRight in entry.MemberRights)
                {
                    if (memberInstitutionRight.StartsWith("calendar") == true)
                    {
                        ComboBoxEntry comboBoxEntry = new ComboBoxEntry();
                        comboBoxEntry.Login = entry.Login;
                        comboBoxEntry.Name = entry.FullName;
                        this.CalendarLoginComboBox.Items.Add(comboBoxEntry);
                    }
                }
            }
            if (this.CalendarLoginComboBox.Items.Count > 0)
            {
                // Raises CalendarLoginComboBoxSelectedIndexChanged, which loads the stored
                // calendar file for the first login.
                this.CalendarLoginComboBox.SelectedIndex = 0;
            }
            // Same rule as for the address book: with no calendar login, the path and delete
            // controls are disabled.
            if (this.CalendarLoginComboBox.Items.Count == 0)
            {
                this.CalendarLoginComboBox.Enabled = false;
                this.ThunderbirdCalendarTextBox.Enabled = false;
                this.SelectThunderbirdCalendarPathButton.Enabled = false;
                this.DeleteCalendarSettingButton.Enabled = false;
            }
            // The notes list draws only on the user's base rights with the prefix "notes";
            // institution rights are not read for it.
            this.NotesLoginComboBox.Items.Clear();
            foreach (string baseRight in WebweaverConfiguration.userBaseRights)
            {
                if (baseRight.StartsWith("notes") == true)
                {
                    ComboBoxEntry comboBoxEntry = new ComboBoxEntry();
                    comboBoxEntry.Login = WebweaverConfiguration.username;
                    comboBoxEntry.Name = WebweaverConfiguration.userNameInReality;
                    this.NotesLoginComboBox.Items.Add(comboBoxEntry);
                }
            }
            if (this.NotesLoginComboBox.Items.Count > 0)
            {
                // Raises NotesLoginComboBoxSelectedIndexChanged, which shows the stored notes path
                // for the user's login.
                this.NotesLoginComboBox.SelectedIndex = 0;
            }
            if (this.NotesLoginComboBox.Items.Count == 0)
            {
                this.NotesLoginComboBox.Enabled = false;
                this.ThunderbirdNotesTextBox.Enabled = false;
                this.SelectThunderbirdNotesPathButton.Enabled = false;
                this.DeleteNotesSettingButton.Enabled = false;
            }
            // The tasks list likewise reads only the user's base rights, with the prefix "tasks".
            this.TasksLoginComboBox.Items.Clear();
            foreach (string baseRight in WebweaverConfiguration.userBaseRights)
            {
                if (baseRight.StartsWith("tasks") == true)
                {
                    ComboBoxEntry comboBoxEntry = new ComboBoxEntry();
                    comboBoxEntry.Login = WebweaverConfiguration.username;
                    comboBoxEntry.Name = WebweaverConfiguration.userNameInReality;
                    this.TasksLoginComboBox.Items.Add(comboBoxEntry);
                }
            }
            if (this.TasksLoginComboBox.Items.Count > 0)
            {
                // Raises TasksLoginComboBoxSelectedIndexChanged, which loads the stored tasks file
                // for the first login.
                this.TasksLoginComboBox.SelectedIndex = 0;
            }
            // No tasks login means every control on this tab is disabled.
            if (this.TasksLoginComboBox.Items.Count == 0)
            {
                this.TasksLoginComboBox.Enabled = false;
                this.ThunderbirdTasksPathTextBox.Enabled = false;
                this.SelectThunderbirdTasksPathButton.Enabled = false;
                this.DeleteTasksThunderbirdPathButton.Enabled = false;
            }
        } // SetForm

        /// <summary>
        /// Action, if pres OK.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButtonClick(object sender, EventArgs e)
        {
            // The form is hidden, not closed, so it can be shown again. Changes were already saved
            // by the select and delete handlers, and this save runs once more. The dialog result ends
            // the modal run; under Mono a plain Hide leaves the other windows disabled.
            this.DialogResult = DialogResult.OK;
            // Hiding the form before SaveSettings takes it off screen before the save runs.
            this.Hide();
            // Stores the plugin settings again. Each select and delete handler has already called
            // this for its own change.
            PluginClass.SaveSettings();
        } // OKButtonClick

        /// <summary>
        /// Action, if press Dismiss.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // Hides the form instead of closing it so the same instance can be shown again.
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
            // Reloads the lists and text boxes from the stored settings. Picks and deletions are
            // saved as soon as they happen, so this step does not undo them.
            this.SetForm();
            // Lets pending window messages run before the handler returns.
            Application.DoEvents();
        } // DismissButtonClick		

        /// <summary>
        /// Set path to Thundebird adress book folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdressBookLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // The box is cleared first so that a login with no stored entry shows an empty path
            // instead of the previous login's path.
            this.ThunderbirdAdressBookTextBox.Text = String.Empty;
            // The cast needs a selected item. SetForm sets index 0 only when the list has entries,
            // so the handler receives a ComboBoxEntry.
            ComboBoxEntry entry = (ComboBoxEntry)this.AdressBookLoginComboBox.SelectedItem;
            // The loop does not stop at the first match. With several Thunderbird address entries
            // for one login, the last one's DestinationFolder is the one shown.
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                if ((foundObject.Login == entry.Login) && (foundObject.ObjectType == "address") && (foundObject.PIMName == "Thunderbird"))
                {
                    this.ThunderbirdAdressBookTextBox.Text = foundObject.DestinationFolder;
                }
            }
        } // AdressBookLoginComboBoxSelectedIndexChanged

        /// <summary>
        /// Delete setting for Thunderbird adress book.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteAdressBookSettingButtonClick(object sender, EventArgs e)
        {
            // Removing an item and then breaking at once ends the foreach, so the enumeration does
            // not continue over the changed list.
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                if (this.AdressBookLoginComboBox.Text.Contains(foundObject.Login) == true)
                {
                    this.ThunderbirdAdressBookTextBox.Text = String.Empty;
                    PluginClass.syncConfigurationList.Remove(foundObject);
                    PluginClass.SaveSettings();
                    break;
                }
            }
        } // DeleteAdressBookSettingButtonClick

        /// <summary>
        /// Select Thunderbird adress book folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectThunderbirdAdressBookPathButtonClick(object sender, EventArgs e)
        {
            string adressBookFolder = String.Empty;
            string adressBookId = String.Empty;
            this.ThunderbirdAdressBookTextBox.Text = adressBookFolder;
            adressBookId = String.Empty;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = adressBookFolder;
            syncObject.DestinationFolderId = adressBookId;
            syncObject.ObjectType = "address";
            syncObject.PIMName = "Thunderbird";
            ComboBoxEntry entry = (ComboBoxEntry)this.AdressBookLoginComboBox.SelectedItem;
            syncObject.Login = entry.Login;
            syncObject.Name = entry.Name;
            PluginClass.tempSyncConfigurationList.Add(syncObject);
            PluginClass.SaveSettings();
        } // SelectThunderbirdAdressBookPathButtonClick

        /// <summary>
        /// Select Thunderbird calendar file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectThunderbirdCalendarPathButtonClick(object sender, EventArgs e)
        {
            // A new dialog is created on each click and is disposed on both the cancel path and
            // the success path.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Only .ics files are offered, because the target is an iCalendar file.
            openFileDialog.Filter = "ICalendar (*.ics)|*.ics";
            // The dialog opens in the user's personal documents folder.
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The result of ShowDialog is not checked. A new dialog starts with an empty FileName,
            // and Cancel leaves it empty, so the check below is the only thing that keeps a
            // cancelled pick from being stored.
            openFileDialog.ShowDialog();
            // Stops on cancel, so neither the text box nor the stored settings change.
            if (String.IsNullOrEmpty(openFileDialog.FileName))
            {
                openFileDialog.Dispose();
                return;
            }
            // FileName holds the full path of the chosen file, which becomes both the shown text
            // and the stored DestinationFolder.
            this.ThunderbirdCalendarTextBox.Text = openFileDialog.FileName;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = openFileDialog.FileName;
            // A file pick stores no folder id, so DestinationFolderId is left as an empty string.
            syncObject.DestinationFolderId = String.Empty;
            syncObject.ObjectType = "calendar";
            syncObject.PIMName = "Thunderbird";
            // SelectedItem is not null here. This button is disabled when the list is empty, and
            // SetForm otherwise selects index 0.
            ComboBoxEntry entry = (ComboBoxEntry)this.CalendarLoginComboBox.SelectedItem;
            syncObject.Login = entry.Login;
            syncObject.Name = entry.Name;
            // Each pick appends a new entry to tempSyncConfigurationList, and any earlier entry
            // for the same login and type stays in place. The lookup and delete handlers read
            // syncConfigurationList instead.
            PluginClass.tempSyncConfigurationList.Add(syncObject);
            // Saves at once, so the pick is kept even if the form is later dismissed.
            PluginClass.SaveSettings();
            openFileDialog.Dispose();
        } // SelectThunderbirdCalendarPathButtonClick

        /// <summary>
        /// Set path to Thundebird calendar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalendarLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps a login with no stored calendar entry from showing the previous
            // login's file.
            this.ThunderbirdCalendarTextBox.Text = String.Empty;
            ComboBoxEntry entry = (ComboBoxEntry)this.CalendarLoginComboBox.SelectedItem;
            // Every entry is checked without stopping. If several match login, type and PIM, the
            // last one's path is shown.
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                // All three fields must match: the login, the "calendar" type and the PIM name
                // "Thunderbird".
                if ((foundObject.Login == entry.Login) && (foundObject.ObjectType == "calendar") && (foundObject.PIMName == "Thunderbird"))
                {
                    this.ThunderbirdCalendarTextBox.Text = foundObject.DestinationFolder;
                }
            }
        } // CalendarLoginComboBoxSelectedIndexChanged

        /// <summary>
        /// Delete setting for Thunderbird calendar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteCalendarSettingButtonClick(object sender, EventArgs e)
        {
            // The selected item is cast again for each entry. The button is disabled when the list
            // is empty, so SelectedItem is set here.
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                // The entry's login must equal the selected login, and the entry must be a
                // Thunderbird calendar entry. Only the first match is removed.
                if ((foundObject.Login == ((ComboBoxEntry)this.CalendarLoginComboBox.SelectedItem).Login) && (foundObject.PIMName == "Thunderbird") && (foundObject.ObjectType == "calendar"))
                {
                    this.ThunderbirdCalendarTextBox.Text = String.Empty;
                    // The loop must end after this change. The break below keeps the enumeration
                    // from continuing over the changed list.
                    PluginClass.syncConfigurationList.Remove(foundObject);
                    PluginClass.SaveSettings();
                    break;
                }
            }
        } // DeleteCalendarSettingButtonClick

        /// <summary>
        /// Set path to Thundebird notes folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotesLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Same lookup with the type "notes": the box is cleared first, and the last matching
            // entry wins.
            this.ThunderbirdNotesTextBox.Text = String.Empty;
            ComboBoxEntry entry = (ComboBoxEntry)this.NotesLoginComboBox.SelectedItem;
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                if ((foundObject.Login == entry.Login) && (foundObject.ObjectType == "notes") && (foundObject.PIMName == "Thunderbird"))
                {
                    this.ThunderbirdNotesTextBox.Text = foundObject.DestinationFolder;
                }
            }
        } // NotesLoginComboBoxSelectedIndexChanged

        /// <summary>
        /// Select Thunderbird notes folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectThunderbirdNotesPathButtonClick(object sender, EventArgs e)
        {
            string notesFolder = String.Empty;
            string notesId = String.Empty;
            this.ThunderbirdNotesTextBox.Text = notesFolder;
            notesId = String.Empty;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = notesFolder;
            syncObject.DestinationFolderId = notesId;
            syncObject.ObjectType = "notes";
            syncObject.PIMName = "Thunderbird";
            ComboBoxEntry entry = (ComboBoxEntry)this.AdressBookLoginComboBox.SelectedItem;
            syncObject.Login = entry.Login;
            syncObject.Name = entry.Name;
            PluginClass.tempSyncConfigurationList.Add(syncObject);
            PluginClass.SaveSettings();
        } // SelectThunderbirdNotesPathButtonClick

        /// <summary>
        /// Delete setting for Thunderbird notes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteNotesSettingButtonClick(object sender, EventArgs e)
        {
            // As in the address book handler, the first match is removed and saved, and the break
            // ends the loop straight after.
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                if (this.NotesLoginComboBox.Text.Contains(foundObject.Login) == true)
                {
                    this.ThunderbirdNotesTextBox.Text = String.Empty;
                    PluginClass.syncConfigurationList.Remove(foundObject);
                    PluginClass.SaveSettings();
                    break;
                }
            }
        } // DeleteNotesSettingButtonClick

        /// <summary>
        /// Set path to Thundebird tasks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TasksLoginComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // The box is cleared first, so a tasks login with no stored entry shows an empty path.
            this.ThunderbirdTasksPathTextBox.Text = String.Empty;
            ComboBoxEntry entry = (ComboBoxEntry)this.TasksLoginComboBox.SelectedItem;
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                // Same three-part match with "tasks". The last matching entry wins.
                if ((foundObject.Login == entry.Login) && (foundObject.ObjectType == "tasks") && (foundObject.PIMName == "Thunderbird"))
                {
                    this.ThunderbirdTasksPathTextBox.Text = foundObject.DestinationFolder;
                }
            }
        } // TasksLoginComboBoxSelectedIndexChanged		

        /// <summary>
        /// Select Thunderbird tasks file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectThunderbirdTasksPathButtonClick(object sender, EventArgs e)
        {
            // Tasks are picked as .ics files too, with the same filter and start folder as the
            // calendar.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "ICalendar (*.ics)|*.ics";
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Same cancel handling as for the calendar: an empty FileName means nothing was
            // picked, and the method returns before anything is stored.
            openFileDialog.ShowDialog();
            if (String.IsNullOrEmpty(openFileDialog.FileName))
            {
                openFileDialog.Dispose();
                return;
            }
            // The full file path is shown at once and also stored as DestinationFolder.
            this.ThunderbirdTasksPathTextBox.Text = openFileDialog.FileName;
            SyncObject syncObject = new SyncObject();
            syncObject.DestinationFolder = openFileDialog.FileName;
            // As for the calendar, a file pick stores no folder id.
            syncObject.DestinationFolderId = String.Empty;
            syncObject.ObjectType = "tasks";
            syncObject.PIMName = "Thunderbird";
            // The cast relies on SetForm having selected an item, or having disabled this button
            // when no tasks login exists.
            ComboBoxEntry entry = (ComboBoxEntry)this.TasksLoginComboBox.SelectedItem;
            syncObject.Login = entry.Login;
            syncObject.Name = entry.Name;
            // Appends to tempSyncConfigurationList and saves at once, so the pick is stored before
            // OK is pressed.
            PluginClass.tempSyncConfigurationList.Add(syncObject);
            PluginClass.SaveSettings();
            // Disposed here on the success path; the cancel path disposes the dialog before its
            // early return.
            openFileDialog.Dispose();
        } // SelectThunderbirdTasksPathButtonClick

        /// <summary>
        /// Delete setting for Thunderbird tasks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteTasksThunderbirdPathButtonClick(object sender, EventArgs e)
        {
            // If no entry matches the selected login, type and PIM name, the loop ends without
            // removing, clearing or saving anything.
            foreach (SyncObject foundObject in PluginClass.syncConfigurationList)
            {
                // Same matching as for the calendar: selected login, PIM name "Thunderbird" and
                // type "tasks". Only the first match is removed.
                if ((foundObject.Login == ((ComboBoxEntry)this.TasksLoginComboBox.SelectedItem).Login) && (foundObject.PIMName == "Thunderbird") && (foundObject.ObjectType == "tasks"))
                {
                    this.ThunderbirdTasksPathTextBox.Text = String.Empty;
                    // Removing from the list being enumerated is only workable because the break
                    // follows at once.
                    PluginClass.syncConfigurationList.Remove(foundObject);
                    PluginClass.SaveSettings();
                    break;
                }
            }
        } // DeleteTasksThunderbirdPathButtonClick
    } // ThunderbirdSettings
}
