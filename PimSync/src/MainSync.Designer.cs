using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using PriveTix;
using MideTec;
using Plugin;

namespace PimSync
{
    public partial class MainSync : Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components is only created when the designer adds non-control components, so it can
            // be null here.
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
            this.StartSyncButton = new System.Windows.Forms.Button();
            this.StatusGroupBox = new System.Windows.Forms.GroupBox();
            this.StatusTextBox = new System.Windows.Forms.TextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.AddressBooksCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.AddressbooksTabPage = new System.Windows.Forms.TabPage();
            this.CalendarTabPage = new System.Windows.Forms.TabPage();
            this.CalendarsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.NotesTabPage = new System.Windows.Forms.TabPage();
            this.NotesCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.TasksTabPage = new System.Windows.Forms.TabPage();
            this.TasksCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkedListBox2 = new System.Windows.Forms.CheckedListBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkedListBox3 = new System.Windows.Forms.CheckedListBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.checkedListBox4 = new System.Windows.Forms.CheckedListBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.ControlSyncChangesCheckBox = new System.Windows.Forms.CheckBox();
            this.ShowOnlyChangesCheckBox = new System.Windows.Forms.CheckBox();
            this.StatusGroupBox.SuspendLayout();
            this.MainTabControl.SuspendLayout();
            this.AddressbooksTabPage.SuspendLayout();
            this.CalendarTabPage.SuspendLayout();
            this.NotesTabPage.SuspendLayout();
            this.TasksTabPage.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // StartSyncButton
            // 
            this.StartSyncButton.Location = new System.Drawing.Point(215, 268);
            this.StartSyncButton.Name = "StartSyncButton";
            this.StartSyncButton.Size = new System.Drawing.Size(150, 23);
            this.StartSyncButton.TabIndex = 3;
            this.StartSyncButton.Text = "Starte Synchronisierung";
            this.StartSyncButton.UseVisualStyleBackColor = true;
            this.StartSyncButton.Click += new System.EventHandler(this.StartSyncButtonClick);
            // 
            // StatusGroupBox
            // 
            this.StatusGroupBox.Controls.Add(this.StatusTextBox);
            this.StatusGroupBox.Location = new System.Drawing.Point(16, 297);
            this.StatusGroupBox.Name = "StatusGroupBox";
            this.StatusGroupBox.Size = new System.Drawing.Size(565, 152);
            this.StatusGroupBox.TabIndex = 4;
            this.StatusGroupBox.TabStop = false;
            this.StatusGroupBox.Text = "Status";
            // 
            // StatusTextBox
            // 
            this.StatusTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.StatusTextBox.Location = new System.Drawing.Point(6, 19);
            this.StatusTextBox.Multiline = true;
            this.StatusTextBox.Name = "StatusTextBox";
            this.StatusTextBox.ReadOnly = true;
            this.StatusTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.StatusTextBox.Size = new System.Drawing.Size(547, 127);
            this.StatusTextBox.TabIndex = 0;
            this.StatusTextBox.TabStop = false;
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(249, 455);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(87, 23);
            this.CloseButton.TabIndex = 5;
            this.CloseButton.Text = "Schließen";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // AddressBooksCheckedListBox
            // 
            this.AddressBooksCheckedListBox.CheckOnClick = true;
            this.AddressBooksCheckedListBox.ColumnWidth = 1400;
            this.AddressBooksCheckedListBox.FormattingEnabled = true;
            this.AddressBooksCheckedListBox.HorizontalExtent = 500;
            this.AddressBooksCheckedListBox.HorizontalScrollbar = true;
            this.AddressBooksCheckedListBox.Location = new System.Drawing.Point(6, 6);
            this.AddressBooksCheckedListBox.Name = "AddressBooksCheckedListBox";
            this.AddressBooksCheckedListBox.Size = new System.Drawing.Size(547, 154);
            this.AddressBooksCheckedListBox.TabIndex = 0;
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.AddressbooksTabPage);
            this.MainTabControl.Controls.Add(this.CalendarTabPage);
            this.MainTabControl.Controls.Add(this.NotesTabPage);
            this.MainTabControl.Controls.Add(this.TasksTabPage);
            this.MainTabControl.Location = new System.Drawing.Point(12, 12);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(569, 198);
            this.MainTabControl.TabIndex = 0;
            // 
            // AddressbooksTabPage
            // 
            this.AddressbooksTabPage.Controls.Add(this.AddressBooksCheckedListBox);
            this.AddressbooksTabPage.Location = new System.Drawing.Point(4, 22);
            this.AddressbooksTabPage.Name = "AddressbooksTabPage";
            this.AddressbooksTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AddressbooksTabPage.Size = new System.Drawing.Size(561, 172);
            this.AddressbooksTabPage.TabIndex = 0;
            this.AddressbooksTabPage.Text = "Adressbücher";
            this.AddressbooksTabPage.UseVisualStyleBackColor = true;
            // 
            // CalendarTabPage
            // 
            this.CalendarTabPage.Controls.Add(this.CalendarsCheckedListBox);
            this.CalendarTabPage.Location = new System.Drawing.Point(4, 22);
            this.CalendarTabPage.Name = "CalendarTabPage";
            this.CalendarTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CalendarTabPage.Size = new System.Drawing.Size(561, 172);
            this.CalendarTabPage.TabIndex = 1;
            this.CalendarTabPage.Text = "Kalender";
            this.CalendarTabPage.UseVisualStyleBackColor = true;
            // 
            // CalendarsCheckedListBox
            // 
            this.CalendarsCheckedListBox.CheckOnClick = true;
            this.CalendarsCheckedListBox.ColumnWidth = 900;
            this.CalendarsCheckedListBox.FormattingEnabled = true;
            this.CalendarsCheckedListBox.HorizontalExtent = 500;
            this.CalendarsCheckedListBox.HorizontalScrollbar = true;
            this.CalendarsCheckedListBox.Location = new System.Drawing.Point(6, 6);
            this.CalendarsCheckedListBox.Name = "CalendarsCheckedListBox";
            this.CalendarsCheckedListBox.Size = new System.Drawing.Size(547, 154);
            this.CalendarsCheckedListBox.TabIndex = 3;
            // 
            // NotesTabPage
            // 
            this.NotesTabPage.Controls.Add(this.NotesCheckedListBox);
            this.NotesTabPage.Location = new System.Drawing.Point(4, 22);
            this.NotesTabPage.Name = "NotesTabPage";
            this.NotesTabPage.Size = new System.Drawing.Size(561, 172);
            this.NotesTabPage.TabIndex = 2;
            this.NotesTabPage.Text = "Notizen";
            this.NotesTabPage.UseVisualStyleBackColor = true;
            // 
            // NotesCheckedListBox
            // 
            this.NotesCheckedListBox.CheckOnClick = true;
            this.NotesCheckedListBox.ColumnWidth = 900;
            this.NotesCheckedListBox.FormattingEnabled = true;
            this.NotesCheckedListBox.HorizontalExtent = 500;
            this.NotesCheckedListBox.HorizontalScrollbar = true;
            this.NotesCheckedListBox.Location = new System.Drawing.Point(6, 6);
            this.NotesCheckedListBox.Name = "NotesCheckedListBox";
            this.NotesCheckedListBox.Size = new System.Drawing.Size(547, 154);
            this.NotesCheckedListBox.TabIndex = 4;
            // 
            // TasksTabPage
            // 
            this.TasksTabPage.Controls.Add(this.TasksCheckedListBox);
            this.TasksTabPage.Location = new System.Drawing.Point(4, 22);
            this.TasksTabPage.Name = "TasksTabPage";
            this.TasksTabPage.Size = new System.Drawing.Size(561, 172);
            this.TasksTabPage.TabIndex = 3;
            this.TasksTabPage.Text = "Aufgaben";
            this.TasksTabPage.UseVisualStyleBackColor = true;
            // 
            // TasksCheckedListBox
            // 
            this.TasksCheckedListBox.CheckOnClick = true;
            this.TasksCheckedListBox.ColumnWidth = 900;
            this.TasksCheckedListBox.FormattingEnabled = true;
            this.TasksCheckedListBox.HorizontalExtent = 500;
            this.TasksCheckedListBox.HorizontalScrollbar = true;
            this.TasksCheckedListBox.Location = new System.Drawing.Point(6, 6);
            this.TasksCheckedListBox.Name = "TasksCheckedListBox";
            this.TasksCheckedListBox.Size = new System.Drawing.Size(547, 154);
            this.TasksCheckedListBox.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.checkedListBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(561, 210);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Adressbücher";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(6, 165);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(339, 25);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "Änderungen vor Synchronisation kontrollieren";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.ColumnWidth = 900;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.HorizontalExtent = 500;
            this.checkedListBox1.HorizontalScrollbar = true;
            this.checkedListBox1.Location = new System.Drawing.Point(6, 6);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(547, 154);
            this.checkedListBox1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.checkedListBox2);
            this.tabPage2.Controls.Add(this.checkBox2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(561, 210);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Kalender";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // checkedListBox2
            // 
            this.checkedListBox2.CheckOnClick = true;
            this.checkedListBox2.ColumnWidth = 900;
            this.checkedListBox2.FormattingEnabled = true;
            this.checkedListBox2.HorizontalExtent = 500;
            this.checkedListBox2.HorizontalScrollbar = true;
            this.checkedListBox2.Location = new System.Drawing.Point(6, 6);
            this.checkedListBox2.Name = "checkedListBox2";
            this.checkedListBox2.Size = new System.Drawing.Size(547, 154);
            this.checkedListBox2.TabIndex = 3;
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(6, 165);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(339, 25);
            this.checkBox2.TabIndex = 2;
            this.checkBox2.Text = "Änderungen vor Synchronisation kontrollieren";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.checkBox3);
            this.tabPage3.Controls.Add(this.checkedListBox3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(561, 210);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Adressbücher";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(6, 165);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(339, 25);
            this.checkBox3.TabIndex = 1;
            this.checkBox3.Text = "Änderungen vor Synchronisation kontrollieren";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkedListBox3
            // 
            this.checkedListBox3.CheckOnClick = true;
            this.checkedListBox3.ColumnWidth = 900;
            this.checkedListBox3.FormattingEnabled = true;
            this.checkedListBox3.HorizontalExtent = 500;
            this.checkedListBox3.HorizontalScrollbar = true;
            this.checkedListBox3.Location = new System.Drawing.Point(6, 6);
            this.checkedListBox3.Name = "checkedListBox3";
            this.checkedListBox3.Size = new System.Drawing.Size(547, 154);
            this.checkedListBox3.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.checkedListBox4);
            this.tabPage4.Controls.Add(this.checkBox4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(561, 210);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Kalender";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // checkedListBox4
            // 
            this.checkedListBox4.CheckOnClick = true;
            this.checkedListBox4.ColumnWidth = 900;
            this.checkedListBox4.FormattingEnabled = true;
            this.checkedListBox4.HorizontalExtent = 500;
            this.checkedListBox4.HorizontalScrollbar = true;
            this.checkedListBox4.Location = new System.Drawing.Point(6, 6);
            this.checkedListBox4.Name = "checkedListBox4";
            this.checkedListBox4.Size = new System.Drawing.Size(547, 154);
            this.checkedListBox4.TabIndex = 3;
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(6, 165);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(339, 25);
            this.checkBox4.TabIndex = 2;
            this.checkBox4.Text = "Änderungen vor Synchronisation kontrollieren";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // ControlSyncChangesCheckBox
            // 
            this.ControlSyncChangesCheckBox.Location = new System.Drawing.Point(12, 216);
            this.ControlSyncChangesCheckBox.Name = "ControlSyncChangesCheckBox";
            this.ControlSyncChangesCheckBox.Size = new System.Drawing.Size(339, 25);
            this.ControlSyncChangesCheckBox.TabIndex = 1;
            this.ControlSyncChangesCheckBox.Text = "Änderungen vor Synchronisation kontrollieren";
            this.ControlSyncChangesCheckBox.UseVisualStyleBackColor = true;
            this.ControlSyncChangesCheckBox.CheckedChanged += new System.EventHandler(this.ControlSyncChangesCheckBoxCheckedChanged);
            // 
            // ShowOnlyChangesCheckBox
            // 
            this.ShowOnlyChangesCheckBox.Checked = true;
            this.ShowOnlyChangesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowOnlyChangesCheckBox.Enabled = false;
            this.ShowOnlyChangesCheckBox.Location = new System.Drawing.Point(12, 238);
            this.ShowOnlyChangesCheckBox.Name = "ShowOnlyChangesCheckBox";
            this.ShowOnlyChangesCheckBox.Size = new System.Drawing.Size(447, 24);
            this.ShowOnlyChangesCheckBox.TabIndex = 2;
            this.ShowOnlyChangesCheckBox.Text = "Nur zu ändernde Elemente anzeigen";
            this.ShowOnlyChangesCheckBox.UseVisualStyleBackColor = true;
            this.ShowOnlyChangesCheckBox.CheckedChanged += new System.EventHandler(this.ShowOnlyChangesCheckBoxCheckedChanged);
            // 
            // MainSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 490);
            this.Controls.Add(this.ShowOnlyChangesCheckBox);
            this.Controls.Add(this.ControlSyncChangesCheckBox);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.StatusGroupBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.StartSyncButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainSyncForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebWeaver Desktop - PIM Synchronisation";
            this.StatusGroupBox.ResumeLayout(false);
            this.StatusGroupBox.PerformLayout();
            this.MainTabControl.ResumeLayout(false);
            this.AddressbooksTabPage.ResumeLayout(false);
            this.CalendarTabPage.ResumeLayout(false);
            this.NotesTabPage.ResumeLayout(false);
            this.TasksTabPage.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button StartSyncButton;
        private System.Windows.Forms.GroupBox StatusGroupBox;
        private System.Windows.Forms.TextBox StatusTextBox;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.CheckedListBox AddressBooksCheckedListBox;
        private System.Windows.Forms.TabControl MainTabControl;
        private System.Windows.Forms.TabPage AddressbooksTabPage;
        private System.Windows.Forms.TabPage CalendarTabPage;
        private System.Windows.Forms.CheckedListBox CalendarsCheckedListBox;
        private System.Windows.Forms.TabPage NotesTabPage;
        private System.Windows.Forms.TabPage TasksTabPage;
        private System.Windows.Forms.CheckedListBox NotesCheckedListBox;
        private System.Windows.Forms.CheckedListBox TasksCheckedListBox;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.CheckedListBox checkedListBox2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckedListBox checkedListBox3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.CheckedListBox checkedListBox4;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox ControlSyncChangesCheckBox;

        #endregion

        private System.Windows.Forms.CheckBox ShowOnlyChangesCheckBox;

        public bool AutomaticSyncModusActive { get; set; }
        public bool GotIntialized { get; set; }
        public bool NormalViewModus { get; set; }
        public bool ShowOnlyChangedEntries { get; set; }
        public int NumberOfAutomaticSyncs { get; set; }

        public Hashtable AddressEntriesHashtable 
        {
            get { return addressEntriesHashtable; }
            set { addressEntriesHashtable = value; }
        }

        public Hashtable CalendarEntriesHashtable
        {
            get { return calendarEntriesHashtable; }
            set { calendarEntriesHashtable = value; }
        }

        public Hashtable NotesEntriesHashtable
        {
            get { return notesEntriesHashtable; }
            set { notesEntriesHashtable = value; }
        }

        public Hashtable TasksEntriesHashtable
        {
            get { return tasksEntriesHashtable; }
            set { tasksEntriesHashtable = value; }
        }

        /// <summary>
        /// Setting this replaces the list instance. GetContacts adds to whichever list the field
        /// holds at call time.
        /// </summary>
        public List<SingleSyncObject> AddressEntriesList
        {
            get { return addressEntriesList; }
            set { addressEntriesList = value; }
        }

        /// <summary>
        /// Setting this replaces the list instance. GetCalendarDates adds to whichever list the
        /// field holds at call time.
        /// </summary>
        public List<SingleSyncObject> CalendarEntriesList
        {
            get { return calendarEntriesList; }
            set { calendarEntriesList = value; }
        }

        public List<SingleSyncObject> NotesEntriesList
        {
            get { return notesEntriesList; }
            set { notesEntriesList = value; }
        }

        public List<SingleSyncObject> TasksEntriesList
        {
            get { return tasksEntriesList; }
            set { tasksEntriesList = value; }
        }

        public int numberOfActualEntries = 50;

        private Hashtable addressEntriesHashtable = new Hashtable();
        private Hashtable calendarEntriesHashtable = new Hashtable();
        private Hashtable notesEntriesHashtable = new Hashtable();
        private Hashtable tasksEntriesHashtable = new Hashtable();

        private List<SingleSyncObject> addressEntriesList = new List<SingleSyncObject>();
        private List<SingleSyncObject> calendarEntriesList = new List<SingleSyncObject>();
        private List<SingleSyncObject> notesEntriesList = new List<SingleSyncObject>();
        private List<SingleSyncObject> tasksEntriesList = new List<SingleSyncObject>();

        
        public MainSync()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();
            
            // Matches ShowOnlyChangesCheckBox, which the designer creates checked and disabled.
            ShowOnlyChangedEntries = true;
            
            // Beschriftungsübersetzung

            AddressbooksTabPage.Text = WebweaverResources.GetString("PimSync.MainSyncForm.AddressbooksTabPage.Text");
            CalendarTabPage.Text = WebweaverResources.GetString("PimSync.MainSyncForm.CalendarTabPage.Text");
            CloseButton.Text = WebweaverResources.GetString("PimSync.MainSyncForm.CloseButton.Text");
            ControlSyncChangesCheckBox.Text = WebweaverResources.GetString("PimSync.MainSyncForm.ControlSyncChangesCheckBox.Text");
            NotesTabPage.Text = WebweaverResources.GetString("PimSync.MainSyncForm.NotesTabPage.Text");
            TasksTabPage.Text = WebweaverResources.GetString("PimSync.MainSyncForm.TasksTabPage.Text");
            ShowOnlyChangesCheckBox.Text = WebweaverResources.GetString("PimSync.MainSyncForm.ShowOnlyChangesCheckBox.Text");
            StartSyncButton.Text = WebweaverResources.GetString("PimSync.MainSyncForm.StartSyncButton.Text");
            StatusGroupBox.Text = WebweaverResources.GetString("PimSync.MainSyncForm.StatusGroupBox.Text");
            // Like the assignments above, this overwrites a designer caption, so it must run after
            // InitializeComponent.
            this.Text = WebweaverResources.GetString("PimSync.MainSyncFormTitle.Text");
            
            this.Icon = ConfigurationClass.StandardIconForModules;

            // EVENT HANDLER

            this.VisibleChanged += AddressSyncFormVisibleChanged;
            this.Closing += AddressSyncFormClosed;
        }
        
        // EVENT HANDLER

        void CloseButtonClick(object sender, EventArgs e)
        {
            // Hides the form instead of closing it, so the form and the entries it collected
            // remain for the next use. The plugin state flag is cleared before hiding.
            PluginClass.pimSyncPluginState = false;
            this.Hide();
            // Lets the hide be processed at once, before the handler returns.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Fetches the calendar entries for currentLogin from the web service into
        /// calendarEntriesList. Returns true only when the server reports success. The session id
        /// from the response is stored on success and on failure alike.
        /// </summary>
        private bool GetCalendarDates(string currentLogin)
        {
            try
            {
                
                // Request layout in fixed order: session, options, focus, method. The method slot
                // holds a single name/value pair.
                string[][][] rootArray = new string[4][][];
                rootArray[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                rootArray[1] = DataTypes.SetOptions(String.Empty);
                rootArray[2] = DataTypes.SetFocus("calendar", currentLogin);
                rootArray[3] = new string[1][];
                rootArray[3][0] = new string[] {"method", "get_entries"};
                
                WebServiceCaller webServiceCaller = new WebServiceCaller();
                // Exceptions from this call, or from the casts on the response below, end in the
                // catch and a false return without any message.
                HandleWebWeaverWebServiceResponse resultReaderObject = new HandleWebWeaverWebServiceResponse(webServiceCaller.RequestFunctionFromWebServiceResultObject(rootArray));
                
                // This is the success path. On any other outcome the same "result" value is read
                // as text below and compared with RETRY, RESUME, ERROR and FATAL.
                if (resultReaderObject.GetParameterBoolFromHashTable("result"))
                {
                    // Überstandene Pakete vor Sitzungszerstörung schützen
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)resultReaderObject.GetParameterValueFromHashTable("session_id");
                    
                    // Ergebnismenge holen

                    foreach (Hashtable item in (ArrayList)resultReaderObject.GetParameterValueFromHashTable("entries"))
                    {
                        
                        CalendarEntry calendarEntry = CalendarEntry.CreateCalendarEntry(item);

                        // Items that CreateCalendarEntry returns as null are skipped, so the list
                        // can hold fewer entries than the server sent.
                        if (calendarEntry != null)
                        {
                            SingleSyncObject syncObject = new SingleSyncObject(calendarEntry);

                            // Appends to the list as it stands; nothing here clears it, so entries
                            // from earlier calls stay. Items are only added on the success path,
                            // so a retried request does not add them twice.
                            calendarEntriesList.Add(syncObject);
                        }
                    }
                    
                    return true;
                }
                else // failed
                {
                    // Überstandene Pakete vor Sitzungszerstörung schützen
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)resultReaderObject.GetParameterValueFromHashTable("session_id");
                    
                    // Fall 1. HMAC Unstimmigkeit  / Erneute Authentifizierung 
                    if (resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "RETRY" || resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // Retries by calling itself with the same login. The rebuilt request reads
                        // the session id stored just above, so that assignment has to stay before
                        // this call.
                        return GetCalendarDates(currentLogin);
                    }
                    
                    // Fall 2. Paket ist inkorrekt im generellen Sinne
                    if (resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "ERROR" || resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        // Shows the server's error text, then falls through to return false.
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)resultReaderObject.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
                // fehler darf hier (ungefragt) unterdrückt bleiben, da dies immer ein netzwerkfehler ist bzw "unbekannt"
            }
            
            // Reached after an exception, after ERROR or FATAL once the message has been shown,
            // and after any other failure value, which shows nothing at all.
            return false;
        }

        /// <summary>
        /// Fetches the address entries for currentLogin into addressEntriesList. It follows the
        /// same request, session and retry rules as GetCalendarDates.
        /// </summary>
        private bool GetContacts(string currentLogin)
        {
            try
            {
                string[][][] rootArray = new string[4][][];
                rootArray[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                rootArray[1] = DataTypes.SetOptions(String.Empty);
                rootArray[2] = DataTypes.SetFocus("addresses", currentLogin);
                rootArray[3] = new string[1][];
                rootArray[3][0] = new string[] {"method", "get_entries"};
                
                WebServiceCaller webServiceCaller = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse resultReaderObject = new HandleWebWeaverWebServiceResponse(webServiceCaller.RequestFunctionFromWebServiceResultObject(rootArray));
                
                if (resultReaderObject.GetParameterBoolFromHashTable("result"))
                {
                    // Überstandene Pakete vor Sitzungszerstörung schützen
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)resultReaderObject.GetParameterValueFromHashTable("session_id");
                    
                    // Ergebnismenge holen
                    foreach (Hashtable item in (ArrayList)resultReaderObject.GetParameterValueFromHashTable("entries"))
                    {
                        AddressEntry addressEntry = AddressEntry.CreateAddressEntry(item);

                        SingleSyncObject syncObject = new SingleSyncObject(addressEntry);

                        addressEntriesList.Add(syncObject);
                    }
                    
                    return true;
                }
                else // failed
                {
                    // Überstandene Pakete vor Sitzungszerstörung schützen
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)resultReaderObject.GetParameterValueFromHashTable("session_id");
                    
                    // Fall 1. HMAC Unstimmigkeit  / Erneute Authentifizierung 
                    if (resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "RETRY" || resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // Same retry as for calendar entries. The repeated request picks up the
                        // session id stored just above.
                        return GetContacts(currentLogin);
                    }
                    
                    // Fall 2. Paket ist inkorrekt im generellen Sinne
                    if (resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "ERROR" || resultReaderObject.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)resultReaderObject.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
                // fehler darf hier (ungefragt) unterdrückt bleiben, da dies immer ein netzwerkfehler ist bzw "unbekannt"
            }
            
            return false;
        }
    }
}
